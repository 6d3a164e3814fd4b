/*
 * A Word task pane with two tabs: a tree of phrase bank categories and a list of writing ideas. On
 * Load, the tree is built from a JSON file. getWritingIdeas fills the list from an index search
 * and switches to its tab. Choosing a leaf node or a list item passes that text to phraseTemplates
 * on the current results pane, docking the pane before the call and floating it after.
 * currentIdeasList is kept in step with listBoxWI so a selected index maps straight to its idea
 * text.
 */
namespace LordaRen
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Net.Http;
  using System.Drawing;
  using System.Speech.Synthesis;
  using System.Windows.Forms;
  using AddinExpress.MSO;
  using AddinExpress.WD;
  using Word = Microsoft.Office.Interop.Word;
  using O2S.Components.PDF4NET;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Linq;

  public partial class PhrasebankWordTaskPane : AddinExpress.WD.ADXWordTaskPane
  {
    private ResultsWordTaskPaneNew resultsTaskPane;

    /// <summary>
    /// Holds a category name and the names of its subcategories, built from one top-level property
    /// of the phrase bank JSON.
    /// </summary>
    public class Categories
    {
      public string cat_name;
      public List<string> sub_cats = new List<string>();
      public Categories(string cat_name, List<string> sub_cats)
      {
        this.cat_name = cat_name;
        this.sub_cats = sub_cats;
      }
    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPhasebank;
    private System.Windows.Forms.TabPage tabWritingideas;
    private System.Windows.Forms.TreeView treeView;
    private System.Windows.Forms.ListBox listBoxWI;
    /// <summary>
    /// Holds the same strings, in the same order, as listBoxWI.Items, so the selection handler can
    /// look up a text by index.
    /// </summary>
    private List<string> currentIdeasList = new List<string>();

    public PhrasebankWordTaskPane()
    {
      InitializeComponent();
    }

    private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // Only leaf nodes open templates, so selecting a category that has subcategories does
      // nothing. A category with no subcategories counts as a leaf.
      if (treeView.SelectedNode.Nodes.Count == 0)
      {
        ResultsWordTaskPaneNew thisTaskPane = (ResultsWordTaskPaneNew) ((AddinModule)AddinModule).adxWordTaskPanesCollectionResults.CurrentTaskPaneInstance;
        // The results pane is docked and hidden while phraseTemplates fills it, then shown and set
        // to floating.
        thisTaskPane.RegionState = ADXRegionState.adxRegionStateDocked;
        thisTaskPane.Hide();
        
        thisTaskPane.phraseTemplates(treeView.SelectedNode.Text, true);

        thisTaskPane.Show();
        thisTaskPane.RegionState = ADXRegionState.adxRegionStateFloating;
      }
  }

    private void PhrasebankWordTaskPane_Load(object sender, EventArgs e)
    {
      // One node a category with one child a subcategory, in the order of the phrase bank file.
      JObject data = JObject.Parse(System.IO.File.ReadAllText(LuceneLib.addinPath(GlobalVariables.PHRASEBANK_DATA_FILE)));
      // Each top-level property must have a JSON object as its value, or the cast throws. For
      // example, {"Comparing": {"Similarity": {}, "Difference": {}}} gives a "Comparing" node with
      // two children.
      List<Categories> categories = data.Properties().Select(cat => new Categories(cat.Name, ((JObject)cat.Value).Properties().Select(sub => sub.Name).ToList())).ToList();
      foreach (Categories category in categories)
        treeView.Nodes.Add(category.cat_name, category.cat_name).Nodes.AddRange(category.sub_cats.Select(sub => new TreeNode(sub)).ToArray());
    }

    /// <summary>
    /// Applies the configured font to the tree and returns to the Phrase Bank tab.
    /// </summary>
    public void setFirstTab()
    {
      treeView.Font = new Font(GlobalVariables.PB_FONT, GlobalVariables.PB_SIZE, FontStyle.Regular);
      this.tabControl1.SelectedTab = tabControl1.TabPages[0];
    }
    
    public void getWritingIdeas(string selectText)
    {
      List<string> ideasList = LuceneLib.searchIdeas(selectText, GlobalVariables.PHRASEBANK_INDEX_FOLDER, GlobalVariables.WORDNET_INDEX_FOLDER, 100);

      // Both lists are cleared and refilled together so their indexes stay aligned.
      listBoxWI.Items.Clear();
      currentIdeasList.Clear();

      listBoxWI.Font = new Font(GlobalVariables.PB_FONT, GlobalVariables.PB_SIZE, FontStyle.Regular);
      foreach (string idea in ideasList)
      {
        listBoxWI.Items.Add(idea);
        currentIdeasList.Add(idea);
      }

      this.tabControl1.SelectedTab = tabControl1.TabPages[1];
    }

    private void listBoxWI_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Returns on -1, which is what the list reports when nothing is selected, for example after
      // Items.Clear.
      if (listBoxWI.SelectedIndex < 0 || listBoxWI.SelectedIndex >= currentIdeasList.Count)
        return;

      ResultsWordTaskPaneNew thisTaskPane = (ResultsWordTaskPaneNew)((AddinModule)AddinModule).adxWordTaskPanesCollectionResults.CurrentTaskPaneInstance;
      thisTaskPane.RegionState = ADXRegionState.adxRegionStateDocked;
      // Unlike the tree handler, this one does not hide the pane, and it floats the pane before
      // showing it.
      thisTaskPane.phraseTemplates(currentIdeasList[listBoxWI.SelectedIndex], true);

      thisTaskPane.RegionState = ADXRegionState.adxRegionStateFloating;
      thisTaskPane.Show();
    }

    private void PhrasebankWordTaskPane_ADXAfterTaskPaneShow(object sender, AddinExpress.WD.ADXAfterTaskPaneShowEventArgs e)
    {
    }

    /// <summary>
    ///  Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhrasebankWordTaskPane));
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPhasebank = new System.Windows.Forms.TabPage();
      this.treeView = new System.Windows.Forms.TreeView();
      this.tabWritingideas = new System.Windows.Forms.TabPage();
      this.listBoxWI = new System.Windows.Forms.ListBox();
      this.tabControl1.SuspendLayout();
      this.tabPhasebank.SuspendLayout();
      this.tabWritingideas.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPhasebank);
      this.tabControl1.Controls.Add(this.tabWritingideas);
      this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl1.Location = new System.Drawing.Point(0, 0);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(507, 1102);
      this.tabControl1.TabIndex = 0;
      // 
      // tabPhasebank
      // 
      this.tabPhasebank.Controls.Add(this.treeView);
      this.tabPhasebank.Location = new System.Drawing.Point(8, 39);
      this.tabPhasebank.Name = "tabPhasebank";
      this.tabPhasebank.Padding = new System.Windows.Forms.Padding(3);
      this.tabPhasebank.Size = new System.Drawing.Size(491, 1059);
      this.tabPhasebank.TabIndex = 0;
      this.tabPhasebank.Text = "Phrase Bank";
      this.tabPhasebank.UseVisualStyleBackColor = true;
      // 
      // treeView
      // 
      this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.treeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.treeView.Location = new System.Drawing.Point(3, 3);
      this.treeView.Name = "treeView";
      this.treeView.Size = new System.Drawing.Size(485, 1053);
      this.treeView.TabIndex = 0;
      this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
      // 
      // tabWritingideas
      // 
      this.tabWritingideas.Controls.Add(this.listBoxWI);
      this.tabWritingideas.Location = new System.Drawing.Point(8, 39);
      this.tabWritingideas.Name = "tabWritingideas";
      this.tabWritingideas.Padding = new System.Windows.Forms.Padding(3);
      this.tabWritingideas.Size = new System.Drawing.Size(491, 1059);
      this.tabWritingideas.TabIndex = 1;
      this.tabWritingideas.Text = "Writing Ideas";
      this.tabWritingideas.UseVisualStyleBackColor = true;
      // 
      // listBoxWI
      // 
      this.listBoxWI.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listBoxWI.FormattingEnabled = true;
      this.listBoxWI.Location = new System.Drawing.Point(3, 3);
      this.listBoxWI.Name = "listBoxWI";
      this.listBoxWI.Size = new System.Drawing.Size(485, 1053);
      this.listBoxWI.TabIndex = 0;
      this.listBoxWI.SelectedIndexChanged += new System.EventHandler(this.listBoxWI_SelectedIndexChanged);
      // 
      // PhrasebankWordTaskPane
      // 
      this.ClientSize = new System.Drawing.Size(507, 1102);
      this.Controls.Add(this.tabControl1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "PhrasebankWordTaskPane";
      this.Text = "Phrase Bank";
      this.ADXAfterTaskPaneShow += new AddinExpress.WD.ADXAfterTaskPaneShowEventHandler(this.PhrasebankWordTaskPane_ADXAfterTaskPaneShow);
      this.Load += new System.EventHandler(this.PhrasebankWordTaskPane_Load);
      this.tabControl1.ResumeLayout(false);
      this.tabPhasebank.ResumeLayout(false);
      this.tabWritingideas.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
