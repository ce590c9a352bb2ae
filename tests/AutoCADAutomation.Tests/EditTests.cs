using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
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

        static IEnumerable<Control> All(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));

        static void Press(Control button) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });

        static void Ok(Form f) => Press((Control)Ui.Get(f, "btnOK"));

        // Picks the path in the stock folder or file dialog and presses OK (Open).
        static Action<Form> Choose(string path) => f =>
        {
            var tree = All(f).FirstOrDefault(c => c.GetType().Name == "FolderBrowserTreeView");
            if (tree != null) ((FolderBrowserDialog)Ui.Get(tree, "parentDialog")).SelectedPath = path;
            else All(f).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
            Press(All(f).OfType<Button>().First(b => b.Text == "OK" || b.Text == "Open"));
        };

        // Opens the value cell's editor the way a click on it would and clicks its "..." button;
        // the picker that opens is answered by the given action.
        static void Pick(GridControl g, int row, Action<Form> answer)
        {
            g.Focus();
            var cell = g.DataRows[row].Cells[1];
            g.CurrentCell = cell;
            cell.EnterEdit();
            Ui.Actions.Enqueue(answer);
            Press(g.Controls.OfType<Xceed.Editors.WinTextBox>().Single().SideButtons[0]);
        }

        static string SetProp(XmlDocument doc, string element, string prop) =>
            doc.SelectSingleNode("/AcSmDatabase/AcSmSheetSet/" + element + "/AcSmProp[@propname='" + prop + "']").InnerText;

        [Fact]
        public void D1_ThePickersOfTheSheetSetCells_WriteTheChosenValuesAtApply()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst(), dir = Path.GetDirectoryName(dst);
                string sheets = Directory.CreateDirectory(Path.Combine(dir, "Sheets")).FullName, dwt = Path.Combine(dir, "New.dwt");
                File.WriteAllText(dwt, "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nTag\n0\nENDBLK\n0\nENDSEC\n0\nEOF\n");
                var form = SampleSet.Open(dst, licensed: true);
                SampleSet.Tree(form).SelectedNode = SampleSet.Tree(form).Nodes[0];
                GridControl creation = Grid(form, "gridSheetCreation"), set = Grid(form, "gridSheetSetProp");
                Pick(creation, 0, Choose(sheets));
                Pick(creation, 1, f => { ((TextBox)Ui.Get(f, "txtDrawingFileName")).Text = dwt; ((TextBox)Ui.Get(f, "txtLayoutName")).Text = "A1"; Ok(f); });
                Pick(set, 4, f =>
                {
                    ((TextBox)Ui.Get(f, "txtDrawingFileName")).Text = dwt;
                    ((RadioButton)Ui.Get(f, "rbtnChooseBlock")).Checked = true;
                    Ui.Call(f, "txtDrawingFileName_Click", f, EventArgs.Empty);
                    var blocks = (DevComponents.AdvTree.AdvTree)Ui.Get(f, "adTreeChooseBlock");
                    blocks.SelectedNode = blocks.Nodes[0];
                    Ok(f);
                });
                Pick(set, 5, f => { ((TextBox)Ui.Get(f, "txtDrawingFileName")).Text = dwt; Ui.Click(f, "btnAdd_Click"); Ok(f); });
                Pick(set, 6, Choose(dwt));
                Ui.Actions.Enqueue(f => { ((ListBox)Ui.Get(f, "lstLocations")).Items.Add(sheets); Ok(f); });
                set.CurrentCell = set.DataRows[3].Cells[1];      // the model view cell opens its dialog
                Assert.Empty(Ui.Actions);

                Ui.Click(form, "btnApply_Click");
                var doc = SampleSet.Xml(dst);
                Assert.Equal(sheets, SetProp(doc, "AcSmFileReference[@propname='NewSheetLocation']", "FileName").TrimEnd('/'));
                Assert.Equal("A1|" + dwt, SetProp(doc, "AcSmAcDbLayoutReference", "Name") + "|" + SetProp(doc, "AcSmAcDbLayoutReference", "FileName"));
                Assert.Equal("Tag|" + dwt, SetProp(doc, "AcSmAcDbBlockRecordReference", "Name") + "|" + SetProp(doc, "AcSmAcDbBlockRecordReference", "FileName"));
                Assert.Equal(dwt, SetProp(doc, "AcSmCalloutBlocks/AcSmAcDbBlockRecordReference", "FileName"));
                Assert.Equal(dwt, SetProp(doc, "AcSmFileReference[@propname='AltPageSetups']", "FileName"));
                Assert.Equal("Model.dwg," + sheets, string.Join(",", doc.SelectNodes("//AcSmResources/AcSmFileReference/AcSmProp").Cast<XmlNode>().Select(n => n.InnerText)));
                SampleSet.Close(form);
            });
        }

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
