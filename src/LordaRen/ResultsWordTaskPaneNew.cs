namespace LordaRen
{
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Windows.Forms;
  using Lucene.Net.Index;
  using Lucene.Net.Search;
  using Lucene.Net.Store;

  /// <summary>
  /// Shows the phrase templates that the phrase bank index holds for one idea.
  /// </summary>
  public class ResultsWordTaskPaneNew : AddinExpress.WD.ADXWordTaskPane
  {
    private ListBox listBoxTemplates;

    public ResultsWordTaskPaneNew()
    {
      this.listBoxTemplates = new ListBox();
      this.listBoxTemplates.Dock = DockStyle.Fill;
      this.listBoxTemplates.Name = "listBoxTemplates";
      this.listBoxTemplates.Font = new Font(GlobalVariables.PB_FONT, GlobalVariables.PB_SIZE, FontStyle.Regular);
      this.ClientSize = new Size(507, 400);
      this.StartPosition = FormStartPosition.Manual;
      this.Location = new Point(520, 0);
      this.Controls.Add(this.listBoxTemplates);
      this.Name = "ResultsWordTaskPaneNew";
      this.Text = "Results";
    }

    /// <summary>
    /// Lists the templates stored under the idea name, in the order of the data file; with
    /// clearList the list is emptied first.
    /// </summary>
    public void phraseTemplates(string name, bool clearList)
    {
      if (clearList)
        listBoxTemplates.Items.Clear();
      using (FSDirectory dir = FSDirectory.Open(new DirectoryInfo(LuceneLib.addinPath(GlobalVariables.PHRASEBANK_INDEX_FOLDER))))
      using (DirectoryReader reader = DirectoryReader.Open(dir))
      {
        IndexSearcher searcher = new IndexSearcher(reader);
        foreach (ScoreDoc hit in searcher.Search(new TermQuery(new Term("idea", name)), null, reader.MaxDoc + 1, Sort.INDEXORDER).ScoreDocs)
          listBoxTemplates.Items.Add(searcher.Doc(hit.Doc).Get("contents"));
      }
    }
  }
}
