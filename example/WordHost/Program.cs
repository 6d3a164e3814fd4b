// The host's part only, as Word plays it when it loads the add-in: WordHost ["selected text"] [document.docx]
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

static class Program
{
    static void Main(string[] args)
    {
        Word.Application word = new Word.Application();
        if (args.Length > 1)
        {
            // Missing.Value fills each optional Open parameter so Word uses its default; only the
            // path in args[1] is passed.
            object fileName = args[1], missing = System.Reflection.Missing.Value;
            word.Documents.Open(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
        }
        if (args.Length > 0)
            word.Selection.Text = args[0];

        // ConnectToHost raises AddinStartupComplete, so any missing index is built before the
        // first button click.
        LordaRen.AddinModule addin = new LordaRen.AddinModule();
        addin.ConnectToHost(word);
        addin.ClickRibbonButton("Phrase Bank");
        // Writing Ideas runs only for selected text that is not blank.
        if (word.Selection.Text.Trim() != "")
            addin.ClickRibbonButton("Writing Ideas");

        // Run returns when this pane's window is closed.
        Application.Run(Application.OpenForms["PhrasebankWordTaskPane"]);
    }
}
