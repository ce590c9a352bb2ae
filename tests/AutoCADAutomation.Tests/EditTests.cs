using System;
using System.Linq;
using Xceed.Grid;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // Jobs D1-D9: editing the property grids (licensed: the editing buttons are enabled).
    public class EditTests
    {
        static GridControl Grid(SSMPropEditor form, string name) => (GridControl)Ui.Get(form, name);

        static CellRow Row(GridControl g, string property) =>
            g.DataRows.Cast<CellRow>().First(r => Convert.ToString(r.Cells[0].Value) == property);

        static string Sheet(string dst, string number, string prop) =>
            SampleSet.Xml(dst).SelectSingleNode("//AcSmSheet[AcSmProp[@propname='Number']='" + number + "']/AcSmProp[@propname='" + prop + "']").InnerText;

        [Fact]
        public void D6_PastesTodaysDateInTheChosenFormat_IntoTheSelectedRow()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                var grid = Grid(form, "gridControl1");
                var row = Row(grid, "Revision date");
                grid.Focus();
                grid.CurrentCell = row.Cells[1];
                ((Xceed.Grid.DataRow)row).IsSelected = true;
                ((frmSettings)Ui.Get(form, "frmSettings")).DateFormat = "dd.MM.yyyy";
                Ui.Click(form, "btnPastedate_Click");
                Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), row.Cells[1].Value);
                Ui.Click(form, "btnApply_Click");
                Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), Sheet(dst, "A-101", "RevisionDate"));
                SampleSet.Close(form);
            });
        }
    }
}
