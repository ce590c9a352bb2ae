/*
 * Edits a sample sheet set through the form's property grids, toolbar handlers and dialogs, then
 * presses Apply and reads the saved .dst back as XML to check what was written. Ui.OnModal holds
 * actions that answer the modal dialogs the form opens, and Ui.Answers holds results for its
 * message boxes. Both are queued before the click that opens them. Controls are driven by calling
 * protected handlers such as OnClick and OnKeyDown through reflection, or by setting CurrentCell
 * and cell values as a click would. Copy and paste go through a per-user registry key, so a later
 * form can paste what an earlier one copied.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Xceed.Grid;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // Editing the property grids (licensed: the editing buttons are enabled).
    public class EditTests
    {
        static GridControl Grid(SSMPropEditor form, string name) => (GridControl)Ui.Get(form, name);

        /// <summary>
        /// The first row whose column 0 holds the property name; First throws when the grid has no
        /// such row.
        /// </summary>
        static CellRow Row(GridControl g, string property) =>
            g.DataRows.Cast<CellRow>().First(r => Convert.ToString(r.Cells[0].Value) == property);

        /// <summary>
        /// Reads one property of the sheet with that Number from the saved file. When no node
        /// matches, SelectSingleNode returns null and InnerText throws.
        /// </summary>
        static string Sheet(string dst, string number, string prop) =>
            SampleSet.Xml(dst).SelectSingleNode("//AcSmSheet[AcSmProp[@propname='Number']='" + number + "']/AcSmProp[@propname='" + prop + "']").InnerText;

        /// <summary>
        /// The control and all its descendants, depth first, each parent before its children.
        /// </summary>
        static IEnumerable<Control> All(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));

        /// <summary>
        /// Raises Click through the protected OnClick, so the button's handlers run without a mouse
        /// or a keyboard press.
        /// </summary>
        static void Press(Control button) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });

        static void Ok(Form f) => Press((Control)Ui.Get(f, "btnOK"));

        // Picks the path in the stock folder or file dialog and presses OK (Open).
        static Action<Form> Choose(string path) => f =>
        {
            // The folder dialog is recognised by its inner FolderBrowserTreeView, whose
            // parentDialog field holds the FolderBrowserDialog. Setting SelectedPath there gives
            // the path OK returns.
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
            // The cell is made current and put into edit, so its editor and side button are placed
            // on the grid.
            g.CurrentCell = cell;
            cell.EnterEdit();
            // The answer is queued before the press, because the picker opens modally inside it.
            Ui.OnModal.Enqueue(answer);
            // Single throws unless exactly one text editor is on the grid.
            Press(g.Controls.OfType<Xceed.Editors.WinTextBox>().Single().SideButtons[0]);
        }

        static string SetProp(XmlDocument doc, string element, string prop) =>
            doc.SelectSingleNode("/AcSmDatabase/AcSmSheetSet/" + element + "/AcSmProp[@propname='" + prop + "']").InnerText;

        [Fact]
        public void ThePickersOfTheSheetSetCells_WriteTheChosenValuesAtApply_CancelKeepsAValue()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst(), dir = Path.GetDirectoryName(dst);
                // A Sheets folder and a template file beside the .dst, for the pickers to choose.
                string sheets = Directory.CreateDirectory(Path.Combine(dir, "Sheets")).FullName, dwt = Path.Combine(dir, "New.dwt");
                // A text drawing with one block, Tag, which the block picker lists as its first
                // node and Apply writes as the block name.
                File.WriteAllText(dwt, "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nTag\n0\nENDBLK\n0\nENDSEC\n0\nEOF\n");
                var form = SampleSet.Open(dst, licensed: true);
                // Selecting the root node shows the sheet set grids.
                SampleSet.Tree(form).SelectedNode = SampleSet.Tree(form).Nodes[0];
                GridControl creation = Grid(form, "gridSheetCreation"), set = Grid(form, "gridSheetSetProp");
                // Row 0 of the creation grid takes a folder; row 1 takes a drawing and a layout
                // name, A1.
                Pick(creation, 0, Choose(sheets));
                Pick(creation, 1, f => { ((TextBox)Ui.Get(f, "txtDrawingFileName")).Text = dwt; ((TextBox)Ui.Get(f, "txtLayoutName")).Text = "A1"; Ok(f); });
                // Row 4 of the set grid picks a block. Choosing the block radio button and
                // clicking the file box loads the drawing's blocks into the tree.
                Pick(set, 4, f =>
                {
                    ((TextBox)Ui.Get(f, "txtDrawingFileName")).Text = dwt;
                    ((RadioButton)Ui.Get(f, "rbtnChooseBlock")).Checked = true;
                    Ui.Call(f, "txtDrawingFileName_Click", f, EventArgs.Empty);
                    var blocks = (DevComponents.AdvTree.AdvTree)Ui.Get(f, "adTreeChooseBlock");
                    blocks.SelectedNode = blocks.Nodes[0];
                    Ok(f);
                });
                Pick(set, 4, f => Ui.Click(f, "btnCancel_Click"));   // Cancel keeps the block and its drawing
                // Row 5: the drawing is added with Add before OK, and Apply writes it as the
                // callout block drawing.
                Pick(set, 5, f => { ((TextBox)Ui.Get(f, "txtDrawingFileName")).Text = dwt; Ui.Click(f, "btnAdd_Click"); Ok(f); });
                // Row 6 uses the stock file dialog, and its path becomes the page setup drawing.
                Pick(set, 6, Choose(dwt));
                Ui.OnModal.Enqueue(f => { ((ListBox)Ui.Get(f, "lstLocations")).Items.Add(sheets); Ok(f); });
                // Setting CurrentCell on row 3 opens its dialog without Pick. The empty queue
                // afterwards shows the queued answer was used.
                set.CurrentCell = set.DataRows[3].Cells[1];      // the model view cell opens its dialog
                Assert.Empty(Ui.OnModal);

                Ui.Click(form, "btnApply_Click");
                var doc = SampleSet.Xml(dst);
                // TrimEnd accepts the stored folder with or without a trailing slash.
                Assert.Equal(sheets, SetProp(doc, "AcSmFileReference[@propname='NewSheetLocation']", "FileName").TrimEnd('/'));
                Assert.Equal("A1|" + dwt, SetProp(doc, "AcSmAcDbLayoutReference", "Name") + "|" + SetProp(doc, "AcSmAcDbLayoutReference", "FileName"));
                Assert.Equal("Tag|" + dwt, SetProp(doc, "AcSmAcDbBlockRecordReference", "Name") + "|" + SetProp(doc, "AcSmAcDbBlockRecordReference", "FileName"));
                Assert.Equal(dwt, SetProp(doc, "AcSmCalloutBlocks/AcSmAcDbBlockRecordReference", "FileName"));
                Assert.Equal(dwt, SetProp(doc, "AcSmFileReference[@propname='AltPageSetups']", "FileName"));
                // The resource list keeps its existing Model.dwg entry and gains the Sheets folder
                // after it.
                Assert.Equal("Model.dwg," + sheets, string.Join(",", doc.SelectNodes("//AcSmResources/AcSmFileReference/AcSmProp").Cast<XmlNode>().Select(n => n.InnerText)));
                SampleSet.Close(form);
            });
        }

        // Tab as the part of the grid that has the focus gets it: the editor shown over the cell,
        // else the view (as from the view's own editing box).
        static void Tab(GridControl g)
        {
            // Any control on the grid other than its DataGridView counts as the open editor;
            // SingleOrDefault throws if there are two.
            var editor = g.Controls.Cast<Control>().SingleOrDefault(c => !(c is DataGridView));
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            if (editor == null)
                typeof(DataGridView).GetMethod("ProcessDialogKey", flags).Invoke(Ui.Get(g, "view"), new object[] { Keys.Tab });
            else
            {
                var preview = new PreviewKeyDownEventArgs(Keys.Tab);
                // PreviewKeyDown must mark Tab as an input key. Otherwise Windows Forms uses Tab
                // to move focus and the editor never gets KeyDown.
                typeof(Control).GetMethod("OnPreviewKeyDown", flags).Invoke(editor, new object[] { preview });
                Assert.True(preview.IsInputKey);
                typeof(Control).GetMethod("OnKeyDown", flags).Invoke(editor, new object[] { new KeyEventArgs(Keys.Tab) });
            }
        }

        // TAB movement (Options): Tab from a Value cell goes on to the next editable Value cell,
        // through a cell with its own editor, and from the last row round to the first; from the
        // last row with no editable Value cell the current cell stays.
        [Fact]
        public void TabMovement_GoesToTheNextEditableValue_AndStopsWhereNoneIsLeft()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst(), licensed: true);
                SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                var sheet = Grid(form, "gridControl1");
                // The static option is set inside try and cleared in finally, so other tests run
                // with it off.
                SSMPropEditor.bTABMovement = true;
                try
                {
                    sheet.Focus();
                    // The walk starts from Sheet title. After Layout it wraps round to Sheet
                    // number, the tenth stop.
                    Row(sheet, "Sheet title").Cells[1].EnterEdit();
                    var walked = new List<string>();
                    for (int i = 0; i < 10; i++)
                    {
                        Tab(sheet);
                        // Every stop is in the Value column.
                        Assert.Equal("Value", sheet.CurrentCell.FieldName);
                        walked.Add((string)sheet.CurrentCell.ParentRow.Cells[0].Value);
                    }
                    Assert.Equal(new[] { "Description", "Include for Publish", "Revision number", "Revision date", "Purpose", "Category", "Expected Path", "File Name", "Layout", "Sheet number" }, walked);

                    var grid = Grid(form, "gridProjectControl");
                    Ui.Answers.Enqueue(DialogResult.No);    // not saved
                    Ui.Click(form, "btnLockUnLock_Click");   // locked: no Value cell can be edited
                    // Another node and then the root again, so the project grid is filled while
                    // the form is locked.
                    SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "Structural");
                    SampleSet.Tree(form).SelectedNode = SampleSet.Tree(form).Nodes[0];
                    var last = grid.DataRows[grid.DataRows.Count - 1];
                    grid.CurrentCell = last.Cells[1];
                    // Moving to the last row's property cell stays there. With no editable Value
                    // cell left, the current cell is not moved on.
                    grid.CurrentCell = last.Cells[0];
                    Assert.Same(last.Cells[0], grid.CurrentCell);
                }
                finally { SSMPropEditor.bTABMovement = false; }
                SampleSet.Close(form);
            }, 60);
        }

        [Fact]
        public void PastesTodaysDateInTheChosenFormat_IntoTheSelectedRow()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                var grid = Grid(form, "gridControl1");
                var row = Row(grid, "Revision date");
                grid.Focus();
                // The Revision date row is made current and selected, so the paste goes into it.
                grid.CurrentCell = row.Cells[1];
                ((Xceed.Grid.DataRow)row).IsSelected = true;
                ((frmSettings)Ui.Get(form, "frmSettings")).DateFormat = "dd.MM.yyyy";
                Ui.Click(form, "btnPastedate_Click");
                Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), row.Cells[1].Value);
                Ui.Click(form, "btnApply_Click");
                // Apply writes the pasted grid value to the sheet's RevisionDate.
                Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), Sheet(dst, "A-101", "RevisionDate"));
                SampleSet.Close(form);
            });
        }

        // A click on the copy check box of the row.
        static void Check(GridControl g, string property)
        {
            g.Focus();
            // Column 2 holds the copy check box, ticked here by setting its value as a click
            // would.
            g.CurrentCell = Row(g, property).Cells[2];
            g.CurrentCell.Value = true;
        }

        /// <summary>
        /// One value per sheet in document order, each read by the path relative to that sheet.
        /// </summary>
        static string Sheets(XmlDocument doc, string path) =>
            string.Join(",", doc.SelectNodes("//AcSmSheet").Cast<XmlNode>().Select(s => s.SelectSingleNode(path).InnerText));

        static SSMPropEditor CopyFromA101(string dst)
        {
            // A-101 is opened with the copy check boxes shown. Purpose in the sheet grid and
            // Checked By in the custom property grid are ticked, then copied. The open form is
            // returned for the caller to go on with and close.
            var form = SampleSet.Open(dst, licensed: true);
            ((DevComponents.DotNetBar.CheckBoxItem)Ui.Get(form, "chkShowCopyCheckboxes")).Checked = true;
            SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
            Check(Grid(form, "gridControl1"), "Purpose");
            Check(Grid(form, "gridControl2"), "Checked By");
            Ui.Click(form, "btnCopyProperties_Click");
            return form;
        }

        [Fact]
        public void CopiesTheCheckedRowsToTheRegistry()
        {
            Ui.Run(() =>
            {
                var form = CopyFromA101(SampleSet.MakeDst());
                // Copy writes a per-user registry key: per grid, a row count, then a FieldN and
                // ValueN pair for each ticked row.
                var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\GridValuesToBePasted");
                Assert.Equal("Sample", key.GetValue("FromDSTName"));
                // Purpose is stored by its stored value IssuePurpose_Review, not the Review the
                // grid shows. The set grid had no ticked rows, so its count is 0.
                Assert.Equal(new object[] { 1, "Purpose", "IssuePurpose_Review", 1, "Checked By", "JD", 0 },
                    new[] { "gridControl1RowCount", "gridControl1Field0", "gridControl1Value0", "gridControl2RowCount", "gridControl2Field0", "gridControl2Value0", "gridSheetSetPropRowCount" }
                        .Select(n => key.GetValue(n)));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void PastesOntoOtherSheets_ASubset_AndTheSheetsOfAnotherSheetSet()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = CopyFromA101(dst);
                var tree = SampleSet.Tree(form);
                tree.SelectedNodes.Clear();                             // nothing selected: nothing happens
                Ui.Shown.Clear();
                Ui.Click(form, "btnPasteProperties_Click");
                Assert.Empty(Ui.Shown);
                Action select = () =>
                {
                    tree.SelectedNode = SampleSet.Find(form, "A-102 - First Floor Plan");
                    tree.SelectedNodes.Add(SampleSet.Find(form, "S-201 - Foundation Plan"));
                };
                select();
                Ui.OnModal.Enqueue(f => Ui.Click(f, "btnYes_Click"));   // apply the pending changes, if asked
                Ui.Answers.Enqueue(DialogResult.No);                     // not onto the selected items: nothing is pasted
                Ui.Click(form, "btnPasteProperties_Click");
                // Unused answers are dropped so they cannot answer a later dialog.
                Ui.OnModal.Clear();
                Assert.Contains(Ui.Shown, m => m.Contains("Do you want to paste the properties to the selected items?"));
                Ui.Click(form, "btnApply_Click");
                // In document order A-101, A-102, S-201, S-202: nothing was pasted, so S-201 keeps
                // Tender.
                Assert.Equal("Review,Review,Tender,Tender", Sheets(SampleSet.Xml(dst), "AcSmProp[@propname='IssuePurpose']"));

                select();
                Ui.OnModal.Enqueue(f => Ui.Click(f, "btnYes_Click"));   // apply the pending changes
                // Yes pastes onto A-102 and S-201, and the Apply below writes it.
                Ui.Answers.Enqueue(DialogResult.Yes);                    // paste onto all selected sheets
                Ui.Click(form, "btnPasteProperties_Click");

                tree.SelectedNode = SampleSet.Find(form, "Structural");
                // A subset's copy holds the subset grid's ticked Description only, and it is
                // pasted onto Architectural once the pending changes are applied.
                Check(Grid(form, "gridSubsetProperties"), "Description");
                Ui.Click(form, "btnCopyProperties_Click");
                tree.SelectedNode = SampleSet.Find(form, "Architectural");
                Ui.OnModal.Enqueue(f => Ui.Click(f, "btnYes_Click"));
                Ui.Click(form, "btnPasteProperties_Click");
                Ui.Click(form, "btnApply_Click");
                var doc = SampleSet.Xml(dst);
                // S-201 now holds Review, and S-202, never selected, keeps Tender.
                Assert.Equal("Review,Review,Review,Tender", Sheets(doc, "AcSmProp[@propname='IssuePurpose']"));
                // The pasted Checked By reaches the first three sheets, and S-202 keeps MK.
                Assert.Equal("JD,JD,JD,MK", Sheets(doc, ".//AcSmCustomPropertyValue/AcSmProp[@propname='Value']"));
                // Both subsets now share Structural's description.
                Assert.Equal("Frames,Frames", string.Join(",", doc.SelectNodes("//AcSmSubset/AcSmProp[@propname='Desc']").Cast<XmlNode>().Select(n => n.InnerText)));
                SampleSet.Close(form);

                // Another sheet set, opened later, pastes what the registry holds.
                form = CopyFromA101(SampleSet.MakeDst());
                SampleSet.Close(form);
                string other = SampleSet.MakeDst();
                form = SampleSet.Open(other, licensed: true);
                SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "S-202 - Roof Framing");
                Ui.Click(form, "btnPasteProperties_Click");
                Ui.Click(form, "btnApply_Click");
                doc = SampleSet.Xml(other);
                // Only S-202, the fourth sheet, changes in the other set.
                Assert.Equal("Review,Review,Tender,Review", Sheets(doc, "AcSmProp[@propname='IssuePurpose']"));
                Assert.Equal("JD,JD,MK,JD", Sheets(doc, ".//AcSmCustomPropertyValue/AcSmProp[@propname='Value']"));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void ShowsTheCopyCheckBoxes_ChecksAndUnchecksAllRowsOfTheGrid()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst(), licensed: true);
                SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                var show = (DevComponents.DotNetBar.CheckBoxItem)Ui.Get(form, "chkShowCopyCheckboxes");
                var grid = Grid(form, "gridControl1");
                // Column 2, the copy check boxes, starts hidden; showing it also enables Check
                // All.
                Assert.False(grid.Columns[2].Visible);
                show.Checked = true;
                Assert.True(grid.Columns[2].Visible && ((DevComponents.DotNetBar.ButtonItem)Ui.Get(form, "btnCheckAll")).Enabled);
                grid.Focus();
                // The grid is focused with a current cell, as a user would have clicked into it
                // before Check All.
                grid.CurrentCell = grid.DataRows[0].Cells[1];
                Ui.Click(form, "btnCheckAll_Click");
                Assert.All(grid.DataRows.Cast<CellRow>(), r => Assert.Equal(true, r.Cells[2].Value));
                Ui.Click(form, "btnUnCheckAll_Click");
                Assert.All(grid.DataRows.Cast<CellRow>(), r => Assert.Equal(false, r.Cells[2].Value));
                show.Checked = false;
                Assert.False(grid.Columns[2].Visible);
                SampleSet.Close(form);
            });
        }

        // A click on the value cell of the row.
        static void Click(GridControl g, string property)
        {
            g.Focus();
            var row = Row(g, property);
            // The row is made current and selected; the toolbar commands act on it.
            g.CurrentCell = row.Cells[1];
            ((Xceed.Grid.DataRow)row).IsSelected = true;
        }

        /// <summary>
        /// One property of every sheet, in document order, from the saved file.
        /// </summary>
        static string Numbers(string dst, string prop) =>
            string.Join(",", SampleSet.Xml(dst).SelectNodes("//AcSmSheet/AcSmProp[@propname='" + prop + "']").Cast<XmlNode>().Select(n => n.InnerText));

        [Fact]
        public void IndexesTheSheetNumbers_WithPrefixStartStepPaddingSuffix()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                Click(Grid(form, "gridControl1"), "Sheet number");
                // Prefix X-, start 10, step 5, three digits, suffix b: the numbered sheets get 10,
                // 15, 20 in turn, i.e. X-010b, X-015b, X-020b.
                Ui.OnModal.Enqueue(f =>
                {
                    ((TextBox)Ui.Get(f, "txtPrefix")).Text = "X-";
                    ((TextBox)Ui.Get(f, "txtSuffix")).Text = "b";
                    ((NumericUpDown)Ui.Get(f, "nUpDownStartNumber")).Value = 10;
                    ((NumericUpDown)Ui.Get(f, "nUpDownIncrement")).Value = 5;
                    ((NumericUpDown)Ui.Get(f, "nUpDownPadding")).Value = 3;
                    ((CheckBox)Ui.Get(f, "rbAllSheets")).Checked = true;
                    Ui.Click(f, "btnOK_Click");
                });
                // Confirms the change in the next dialog the form opens.
                Ui.OnModal.Enqueue(f => Ui.Click(f, "btnYes_Click"));
                Ui.Click(form, "btnSheetIndex_Click");
                Ui.Click(form, "btnApply_Click");
                Assert.Equal("X-010b,X-015b,S-201,X-020b", Numbers(dst, "Number"));   // S-201 is not for publish
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void PastesTheTotalAndTheSelectedSheetCount_WithAndWithoutSheetsNotForPublish()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst(), licensed: true);
                var tree = SampleSet.Tree(form);
                tree.SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                // A-101 and S-201 are selected, and S-201 is not for publish.
                tree.SelectedNodes.Add(SampleSet.Find(form, "S-201 - Foundation Plan"));
                var grid = Grid(form, "gridControl1");
                var total = (DevComponents.DotNetBar.ButtonItem)Ui.Get(form, "btnSheetCount");
                var selected = (DevComponents.DotNetBar.ButtonItem)Ui.Get(form, "btnPasteSelectedSheetcount");
                Func<string> category = () => (string)Row(grid, "Category").Cells[1].Value;
                // Each count is pasted into the clicked Category cell.
                Click(grid, "Category");
                total.RaiseClick();
                // Total 3 is the four sheets less S-201, and selected 1 is A-101 alone.
                Assert.Equal("3", category());
                selected.RaiseClick();
                Assert.Equal("1", category());
                ((DevComponents.DotNetBar.CheckBoxItem)Ui.Get(form, "chkSheetswithNoPublish")).Checked = true;
                total.RaiseClick();
                // With sheets not for publish counted, S-201 is included: 4 and 2.
                Assert.Equal("4", category());
                selected.RaiseClick();
                Assert.Equal("2", category());
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void IncrementsEachSelectedSheetsValue_AndListsWhatCannotBeIncremented()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst(), alert = null;
                // The list file beside the .dst gives the sequence 1, 2, 3, and a value becomes
                // the entry after it.
                File.WriteAllLines(Path.Combine(Path.GetDirectoryName(dst), "increment_value.txt"), new[] { "1", "2", "3" });
                var form = SampleSet.Open(dst, licensed: true);
                var tree = SampleSet.Tree(form);
                tree.SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                tree.SelectedNodes.Add(SampleSet.Find(form, "S-202 - Roof Framing"));
                Click(Grid(form, "gridControl1"), "Revision number");
                // The error list is read and the dialog closed by setting its DialogResult.
                Ui.OnModal.Enqueue(f => { alert = string.Join(";", ((ListBox)Ui.Get(f, "lstIncrementErrors")).Items.Cast<object>()); f.DialogResult = DialogResult.OK; });
                Ui.Click(form, "btnIncrementValue_Click");
                Assert.Equal("S-202 - Roof Framing - Value: 3", alert);      // the last entry of the list
                Ui.Click(form, "btnApply_Click");
                // A-101's 1 became 2. S-202's 3 is the last entry with nothing after it, so it
                // stays and is listed.
                Assert.Equal("2,2,1,3", Numbers(dst, "RevisionNumber"));
                tree.SelectedNode = SampleSet.Find(form, "Structural");       // a subset's value, not in the list
                Click(Grid(form, "gridSubsetProperties"), "Description");
                Ui.Click(form, "btnIncrementValue_Click");
                Ui.Click(form, "btnApply_Click");
                // Frames is not in the list, so its last character is counted up: s becomes t.
                Assert.Equal("Framet", SampleSet.Xml(dst).SelectSingleNode("//AcSmSubset[AcSmProp='Structural']/AcSmProp[@propname='Desc']").InnerText);
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void CtrlFOpensFindAndReplace_ReplacesAllInTheSelectedSheets_AndInTheSheetSet()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                var tree = SampleSet.Tree(form);
                tree.SelectedNode = SampleSet.Find(form, "S-201 - Foundation Plan");
                // Ctrl+F goes through the form's KeyDown handler, which shows the find form
                // without making it modal.
                Ui.Call(form, "SSMPropEditor_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.F));
                var find = (frmFindReplace)Ui.Get(form, "frmFindAndReplace");
                Assert.True(find.Visible && !find.Modal);
                ((CheckBox)Ui.Get(find, "chkSelectedSheets")).Checked = true;
                find.txtFindWhat.Text = "Tender";
                find.txtReplaceWith.Text = "Bid";
                Ui.Click(find, "btnReplaceAll_Click");

                tree.SelectedNode = SampleSet.Find(form, "S-202 - Roof Framing");   // a sheet: the scope is the set
                ((CheckBox)Ui.Get(find, "chkSheetSet")).Checked = true;
                find.txtFindWhat.Text = "Harbour";
                find.txtReplaceWith.Text = "Port";
                Ui.Click(find, "btnReplaceAll_Click");

                tree.SelectedNode = SampleSet.Find(form, "S-201 - Foundation Plan");
                ((CheckBox)Ui.Get(find, "chkSelectedSheets")).Checked = true;
                find.chkMatchCase.Checked = true;                  // Match Case holds in the sheets too
                // With match case, bid does not find Bid, so S-201 keeps Bid.
                find.txtFindWhat.Text = "bid";
                find.txtReplaceWith.Text = "Draft";
                Ui.Click(find, "btnReplaceAll_Click");
                Ui.Click(find, "btnCancel_Click");
                Ui.Click(form, "btnApply_Click");
                var doc = SampleSet.Xml(dst);
                Assert.Equal("Review,Review,Bid,Tender", Numbers(dst, "IssuePurpose"));
                // Harbour was replaced both in the project name and in the set's custom value.
                Assert.Equal("Port Office|Port Board", SetProp(doc, ".", "ProjectName") + "|" + SetProp(doc, "AcSmCustomPropertyBag/AcSmCustomPropertyValue", "Value"));
                SampleSet.Close(form);
            });
        }

        // The property (column 0) and value (column 1) of the cell of these grids that Find highlights.
        static string Highlighted(SSMPropEditor form, int column, params string[] grids) =>
            grids.SelectMany(n => Grid(form, n).DataRows.Cast<CellRow>()).Where(r => r.Cells[1].BackColor == System.Drawing.Color.Yellow)
                .Select(r => Convert.ToString(r.Cells[column].Value)).SingleOrDefault() ?? "none";

        [Fact]
        public void EverywhereFromASheet_FindNextStepsThroughTheSheets_ReplaceStartsANewPass()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                var tree = SampleSet.Tree(form);
                tree.SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                Ui.Call(form, "SSMPropEditor_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.F));
                var find = (frmFindReplace)Ui.Get(form, "frmFindAndReplace");
                find.txtFindWhat.Text = "Review";                   // Everywhere is the default scope
                foreach (string sheet in new[] { "A-101 - Ground Floor Plan", "A-102 - First Floor Plan" })
                {
                    // Each Find Next selects the next sheet with a match and highlights its
                    // Purpose value.
                    Ui.Click(find, "btnFindNext_Click");
                    Assert.Same(SampleSet.Find(form, sheet), tree.SelectedNode);   // the tree's own node
                    Assert.Equal("Purpose", Highlighted(form, 0, "gridControl1"));
                }
                Ui.Shown.Clear();
                Ui.Click(find, "btnFindNext_Click");
                // A third Find Next finds no more and shows exactly one message.
                Assert.Contains("Finished searching the sheet set", Ui.Shown.Single());
                find.txtReplaceWith.Text = "Final";
                Ui.Click(find, "btnReplace_Click");                 // from the first match again
                Ui.Click(find, "btnCancel_Click");
                Ui.Click(form, "btnApply_Click");
                // Only A-101, the first match, was replaced.
                Assert.Equal("Final,Review,Tender,Tender", Numbers(dst, "IssuePurpose"));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void FindOptions_MatchCase_WholeProperty_OneOfWholeBeginEnd()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                SampleSet.Tree(form).SelectedNode = SampleSet.Tree(form).Nodes[0];
                Ui.Call(form, "SSMPropEditor_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.F));
                var find = (frmFindReplace)Ui.Get(form, "frmFindAndReplace");
                // Scope: the sheet set only. next() returns the value highlighted in any of the
                // five set grids.
                find.chkSheetSet.Checked = true;
                Func<string, string> next = text =>
                {
                    find.txtFindWhat.Text = text;
                    Ui.Click(find, "btnFindNext_Click");
                    return Highlighted(form, 1, "gridSheetSetProp", "gridProjectControl", "gridSheetCustomProp", "gridSheetCreation", "gridSheetSetCustomProp");
                };
                find.chkMatchCase.Checked = true;
                // Match case: the lower-case text finds nothing.
                Assert.Equal("none", next("harbour office"));
                Assert.Equal("Harbour Office", next("Harbour Office"));
                find.chkMatchCase.Checked = false;
                find.chkMatchWhole.Checked = true;
                // Whole property: part of a value does not match.
                Assert.Equal("none", next("Harbour"));
                find.chkMatchCase.Checked = true;                   // the whole value in its own case
                Assert.Equal("none", next("harbour board"));
                find.chkMatchCase.Checked = false;
                Assert.Equal("Harbour Board", next("harbour board"));
                find.chkMatchBegin.Checked = true;                  // clears whole
                Assert.False(find.chkMatchWhole.Checked);
                // Begin: "sheet set" lies inside "Sample sheet set", not at its start.
                Assert.Equal("none", next("sheet set"));
                Assert.Equal("Sample sheet set", next("sample s"));
                find.chkMatchBegin.Checked = false;
                find.chkMatchCase.Checked = true;                   // Replace All keeps to the case too
                find.txtFindWhat.Text = "harbour";
                find.txtReplaceWith.Text = "Port";
                Ui.Click(find, "btnReplaceAll_Click");
                Ui.Click(find, "btnCancel_Click");
                Ui.Click(form, "btnApply_Click");
                // With match case on, harbour matches nothing, so the project name is unchanged.
                Assert.Equal("Harbour Office", SetProp(SampleSet.Xml(dst), ".", "ProjectName"));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void CopyNeedsOneNode_PasteNeedsACopy()
        {
            Ui.Run(() =>
            {
                // The key is removed first so paste finds no earlier copy; false means no error
                // when it is absent.
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\FENROTOR World\SSMPropEditor\GridValuesToBePasted", false);
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                var tree = SampleSet.Tree(form);
                tree.SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                tree.SelectedNodes.Add(SampleSet.Find(form, "A-102 - First Floor Plan"));
                Ui.Shown.Clear();
                // Copy with two nodes selected writes nothing to the registry.
                Ui.Click(form, "btnCopyProperties_Click");
                Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\GridValuesToBePasted"));
                Ui.Click(form, "btnPasteProperties_Click");
                Assert.Equal(2, Ui.Shown.Count);     // cannot copy; copy first
                Ui.Click(form, "btnApply_Click");
                // The file is unchanged.
                Assert.Equal("Review,Review,Tender,Tender", Numbers(dst, "IssuePurpose"));
                SampleSet.Close(form);
            });
        }
    }
}
