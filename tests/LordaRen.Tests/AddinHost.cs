using System.Linq;
using System.Windows.Forms;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace LordaRen.Tests
{
    /// <summary>
    /// The add-in connected to the stand-in Word, as the example host joins them; the tests share it
    /// and run one at a time.
    /// </summary>
    public class AddinHost
    {
        public readonly Word.Application Word = new Word.Application();
        public readonly AddinModule Addin = new AddinModule();

        public AddinHost()
        {
            Addin.ConnectToHost(Word);
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }
    }

    [CollectionDefinition("addin")]
    public class AddinCollection : ICollectionFixture<AddinHost> { }
}
