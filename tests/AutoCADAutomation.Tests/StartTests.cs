/*
 * Starts the main form in two ways. With an empty Program.argument it shows the unregistered title
 * and hides the export and import ribbon tabs. With a sample .dst opened through SampleSet it
 * builds the sheet set tree and fills the set's grid. Private fields are read through Ui.Get.
 */
using System.Linq;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Xceed.Grid;
using Xunit;

namespace AutoCADAutomation.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartWithoutAFile_RunsTheLicenceCheck_NotRegistered()
        {
            Ui.Run(() =>
            {
                // Static and shared across tests, so it is reset here in case an earlier test left
                // a path in it.
                Program.argument = "";
                var form = new SSMPropEditor();
                form.Show();
                Assert.Contains("Not registered", form.Text);
                Assert.False((bool)Ui.Get(form, "regOK"));
                Assert.False(((BaseItem)Ui.Get(form, "rbnTabExport")).Visible);
                Assert.False(((BaseItem)Ui.Get(form, "ribTabImport")).Visible);
                form.Dispose();
            });
        }

        [Fact]
        public void StartWithADst_ShowsTheTreeAndTheSheetSetGrid()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst());
                var root = SampleSet.Tree(form).Nodes[0];
                Assert.Equal(2, root.Nodes.Count);
                // The sample has two subsets that hold four sheets between them.
                Assert.Equal(4, root.Nodes.Cast<Node>().Sum(s => s.Nodes.Count));
                // Selecting the root is what fills gridSheetSetProp, and its first row holds the
                // set's name.
                SampleSet.Tree(form).SelectedNode = root;
                var grid = (GridControl)Ui.Get(form, "gridSheetSetProp");
                Assert.Equal("Sample", grid.DataRows[0].Cells[1].Value);
                Assert.False(((BaseItem)Ui.Get(form, "ribTabImport")).Visible);   // Import is for a licensed copy
                SampleSet.Close(form);
            });
        }
    }
}
