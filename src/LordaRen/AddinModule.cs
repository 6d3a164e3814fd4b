/*
 * InitializeComponent, called from the constructor, adds the two ribbon buttons, the pane manager
 * and both pane collections to the inherited components container, points both collections at the
 * manager and hooks the click and start-up handlers. Both click handlers work through
 * PhrasebankPane, the Phrase Bank collection's current pane: one shows it on its first tab, the
 * other passes Word's selection text to getWritingIdeas.
 */
namespace LordaRen
{
  using System;
  using AddinExpress.MSO;
  using Word = Microsoft.Office.Interop.Word;

  /// <summary>
  /// The add-in's module, which Word loads: it builds the missing indexes at start-up, holds the
  /// Phrase Bank and Results panes and handles the Phrase Bank and Writing Ideas ribbon buttons.
  /// </summary>
  public class AddinModule : ADXAddinModule
  {
    private ADXRibbonButton adxRibbonButtonPhraseBank;
    private ADXRibbonButton adxRibbonButtonWritingIdeas;
    private AddinExpress.WD.ADXWordTaskPanesManager adxWordTaskPanesManager1;
    public AddinExpress.WD.ADXWordTaskPanesCollectionItem adxWordTaskPanesCollectionPhrasebank;
    public AddinExpress.WD.ADXWordTaskPanesCollectionItem adxWordTaskPanesCollectionResults;

    public AddinModule()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The new modifier hides the base property; the cast gives null when the registered module is
    /// not an AddinModule.
    /// </summary>
    public static new AddinModule CurrentInstance
    {
      get { return ADXAddinModule.CurrentInstance as AddinModule; }
    }

    public Word.Application WordApp
    {
      get { return HostApplication as Word.Application; }
    }

    private PhrasebankWordTaskPane PhrasebankPane
    {
      get { return (PhrasebankWordTaskPane)adxWordTaskPanesCollectionPhrasebank.CurrentTaskPaneInstance; }
    }

    private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
    {
      LuceneLib.createMissingIndexes();
    }

    private void adxRibbonButtonPhraseBank_OnClick(object sender, EventArgs e)
    {
      PhrasebankPane.Show();
      PhrasebankPane.setFirstTab();
    }

    private void adxRibbonButtonWritingIdeas_OnClick(object sender, EventArgs e)
    {
      PhrasebankPane.Show();
      PhrasebankPane.getWritingIdeas(WordApp.Selection.Text);
    }

    private void InitializeComponent()
    {
      this.adxRibbonButtonPhraseBank = new ADXRibbonButton(this.components);
      this.adxRibbonButtonWritingIdeas = new ADXRibbonButton(this.components);
      this.adxWordTaskPanesManager1 = new AddinExpress.WD.ADXWordTaskPanesManager(this.components);
      this.adxWordTaskPanesCollectionPhrasebank = new AddinExpress.WD.ADXWordTaskPanesCollectionItem(this.components);
      this.adxWordTaskPanesCollectionResults = new AddinExpress.WD.ADXWordTaskPanesCollectionItem(this.components);
      // 
      // adxRibbonButtonPhraseBank
      // 
      this.adxRibbonButtonPhraseBank.Caption = "Phrase Bank";
      this.adxRibbonButtonPhraseBank.OnClick += new EventHandler(this.adxRibbonButtonPhraseBank_OnClick);
      // 
      // adxRibbonButtonWritingIdeas
      // 
      this.adxRibbonButtonWritingIdeas.Caption = "Writing Ideas";
      this.adxRibbonButtonWritingIdeas.OnClick += new EventHandler(this.adxRibbonButtonWritingIdeas_OnClick);
      // 
      // adxWordTaskPanesManager1
      // 
      this.adxWordTaskPanesManager1.AddinModule = this;
      this.adxWordTaskPanesCollectionPhrasebank.TaskPanesManager = this.adxWordTaskPanesManager1;
      this.adxWordTaskPanesCollectionPhrasebank.TaskPaneClass = typeof(PhrasebankWordTaskPane);
      this.adxWordTaskPanesCollectionResults.TaskPanesManager = this.adxWordTaskPanesManager1;
      this.adxWordTaskPanesCollectionResults.TaskPaneClass = typeof(ResultsWordTaskPaneNew);
      // 
      // AddinModule
      // 
      this.AddinStartupComplete += new EventHandler(this.AddinModule_AddinStartupComplete);
    }
  }
}
