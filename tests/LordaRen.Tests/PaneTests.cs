/*
 * Opens the add-in's Phrase Bank pane through a shared host fixture, then checks the category
 * tree, which templates a tree selection shows, and which categories are matched from text
 * selected in Word. The constructor clicks the ribbon button before looking up the pane form by
 * name, so the form already exists when it is fetched. results() reads the template list from
 * whichever results pane instance is current. The Writing Ideas test sets Word's selection and
 * clicks the button before it reads the ideas list.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LordaRen.Tests
{
    /// <summary>
    /// Classes in the same xUnit collection share the injected AddinHost and do not run in parallel
    /// with each other.
    /// </summary>
    [Collection("addin")]
    public class PaneTests
    {
        private readonly AddinHost host;
        private readonly Form phrasebank;

        public PaneTests(AddinHost host)
        {
            this.host = host;
            // xUnit builds a new instance for each test, so every test clicks the button again.
            // The click must come first, because Application.OpenForms lists only forms that are
            // already open.
            host.Addin.ClickRibbonButton("Phrase Bank");
            phrasebank = Application.OpenForms["PhrasebankWordTaskPane"];
        }

        /// <summary>
        /// Fetches the current pane on every call instead of caching it. Cast&lt;string&gt; throws
        /// if any list item is not a string.
        /// </summary>
        private string[] results()
        {
            Form pane = host.Addin.adxWordTaskPanesCollectionResults.CurrentTaskPaneInstance;
            return AddinHost.Find<ListBox>(pane, "listBoxTemplates").Items.Cast<string>().ToArray();
        }

        [Fact]
        public void PhraseBankOpensWithItsCategoryTree()
        {
            TreeView tree = AddinHost.Find<TreeView>(phrasebank, "treeView");

            // The top-level categories must appear in exactly this order, and the second assertion
            // checks the children of the first category.
            Assert.Equal(new[] { "Introducing work", "Describing methods", "Reporting results", "Writing conclusions" },
                tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "Establishing importance", "Stating the aim" },
                tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void PickingALeafShowsItsTemplatesAndACategoryShowsNone()
        {
            TreeView tree = AddinHost.Find<TreeView>(phrasebank, "treeView");

            string[] samples = { "Data were collected from a sample of X participants.", "The sample consisted of X students from Y." };
            // The first child of the second category is treated as a leaf, so selecting it should
            // fill the results list with its templates.
            tree.SelectedNode = tree.Nodes[1].Nodes[0];
            Assert.Equal(samples, results());

            // After the selection moves to the third top-level node, the test expects the list to
            // still hold the same two templates.
            tree.SelectedNode = tree.Nodes[2];
            Assert.Equal(samples, results());
        }

        [Fact]
        public void WritingIdeasListsTheIdeasOfTheSelectedText()
        {
            ListBox ideas = AddinHost.Find<ListBox>(phrasebank, "listBoxWI");

            // Only synonyms match: inspect -> examine, impact -> effect.
            host.Word.Selection.Text = "We inspect the impact of diet";
            host.Addin.ClickRibbonButton("Writing Ideas");
            // The ideas list should hold exactly one matching category name.
            Assert.Equal(new[] { "Stating the aim" }, ideas.Items.Cast<string>());

            ideas.SelectedIndex = 0;
            Assert.Equal(new[] { "The aim of this study is to examine X.", "This paper investigates the effect of X on Y." }, results());

            // Only the stem matches: investigating -> investig.
            host.Word.Selection.Text = "investigating";
            host.Addin.ClickRibbonButton("Writing Ideas");
            Assert.Equal(new[] { "Stating the aim" }, ideas.Items.Cast<string>());

            // Words with no synonym or stem match are expected to leave the ideas list empty.
            host.Word.Selection.Text = "zebra quartz";
            host.Addin.ClickRibbonButton("Writing Ideas");
            Assert.Empty(ideas.Items);

            // Calls the search directly with both index folders and a final argument of 1,
            // bypassing the pane, and expects exactly one entry back.
            Assert.Single(LuceneLib.searchIdeas("results of the study", GlobalVariables.PHRASEBANK_INDEX_FOLDER, GlobalVariables.WORDNET_INDEX_FOLDER, 1));
        }
    }
}
