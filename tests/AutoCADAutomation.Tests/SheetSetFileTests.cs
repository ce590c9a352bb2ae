/*
 * Runs the main form's file jobs by calling each handler on a form holding a fresh copy of the
 * sample set. These jobs are opening, recent files, drag and drop, apply, save with renaming,
 * cancel, close, exit, lock and unlock, and the tree menu's open commands. Results are checked
 * where they land: the .dst on disk, the .dbl lock file beside it, the recent-file entries in the
 * registry and the messages shown. Queued answers and button names reply to questions in the order
 * they are asked, so each test queues exactly the replies its step needs and clears the record of
 * messages before the step it checks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using Xceed.Grid;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // Jobs A1-A11: open (dialog, recent list, drag and drop), apply, save, cancel, close, exit,
    // lock/unlock and the tree menu's open commands, each through its handler with the sample.
    public class SheetSetFileTests
    {
        /// <summary>
        /// The application's registry key under HKEY_CURRENT_USER.
        /// </summary>
        const string Key = @"SOFTWARE\FENROTOR World\SSMPropEditor";
        /// <summary>
        /// ID of sheet A-101 in the sample set, the sheet every edit here goes to.
        /// </summary>
        const string Sheet101 = "{00000000-0000-0000-0000-000000000101}";

        /// <summary>
        /// The sheet property grid of the main form.
        /// </summary>
        static GridControl SheetGrid(SSMPropEditor form) => (GridControl)Ui.Get(form, "gridControl1");

        static void SelectSheet(SSMPropEditor form)
        {
            SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
            // DoEvents lets the selection handler fill the property grids before they are read.
            Application.DoEvents();
        }

        // Selects sheet A-101 and types a value into a row of its property grid, as a user would.
        static void Edit(SSMPropEditor form, string property, string value)
        {
            SelectSheet(form);
            var row = SheetGrid(form).DataRows.Cast<DataRow>().First(r => (string)r.Cells[0].Value == property);
            SheetGrid(form).CurrentCell = row.Cells[1];
            row.Cells[1].Value = value;
        }

        /// <summary>
        /// Returns the text of the first property with that propname anywhere under sheet A-101 in
        /// the .dst on disk, or null if there is none. Reading the file rather than the form's
        /// document proves that the write happened.
        /// </summary>
        static string Prop(string dst, string name) =>
            SampleSet.Xml(dst).SelectSingleNode($"//AcSmSheet[@ID='{Sheet101}']//AcSmProp[@propname='{name}']")?.InnerText;

        static SSMPropEditor Start()
        {
            // No file is passed, so the form starts with no set open.
            Program.argument = "";
            var form = new SSMPropEditor();
            form.Show();
            return form;
        }

        /// <summary>
        /// Queues replies for the message boxes in the given order and clears the record of shown
        /// messages, so the assertions see only what the next step shows.
        /// </summary>
        static void Answer(params DialogResult[] answers)
        {
            Ui.Answers.Clear();
            foreach (var a in answers) Ui.Answers.Enqueue(a);
            Ui.Shown.Clear();
        }

        [Fact]
        public void Open_TheChosenDst_ShowsItLocksItAndListsItAsRecent()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = Start();
                // The open-file dialog will return this path.
                Ui.FileNames.Enqueue(dst);
                Ui.Click(form, "btnOpenQAT_Click");
                // The tree is filled after the click returns, so the test waits for it.
                Ui.WaitFor(() => SampleSet.Tree(form).Nodes.Count > 0);
                Application.DoEvents();
                Assert.Same(SampleSet.Tree(form).Nodes[0], SampleSet.Find(form, "Sample"));
                Assert.Contains("Sample.dst", form.Text);
                // Opening writes a lock file beside the set that names the current user.
                Assert.Contains("UserName=" + Environment.UserName, File.ReadAllText(Path.ChangeExtension(dst, ".dbl")));
                // The recent list is stored under RecentDocPath, with the file name as the value
                // name and the full path as its data.
                Assert.Equal(dst, Registry.CurrentUser.OpenSubKey(Key + @"\RecentDocPath").GetValue("Sample.dst"));
                // The button text carries the &1 keyboard accelerator before the file name.
                Assert.Equal("&1. Sample.dst", ((Control)Ui.Get(form, "btnRecent1")).Text);
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void Recent_ReopensTheListedDst()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                SampleSet.Close(SampleSet.Open(dst));
                // Removes any lock left from the first opening, so the reopen starts unlocked.
                File.Delete(Path.ChangeExtension(dst, ".dbl"));
                var form = Start();
                Ui.Call(form, "btnRecent1_Click", Ui.Get(form, "btnRecent1"), EventArgs.Empty);
                Assert.Equal(dst, Ui.Get(form, "strfn"));
                // The root shows the sample's two subsets.
                Assert.Equal(2, SampleSet.Tree(form).Nodes[0].Nodes.Count);
                // The set was not opened read-only.
                Assert.False((bool)Ui.Get(form, "openRO"));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void Recent_AMissingDst_IsTakenOffTheListOnYes_AndTheRestShowsAtTheNextStart()
        {
            Ui.Run(() =>
            {
                string kept = SampleSet.MakeDst();
                string dst = Path.Combine(Ui.TempDir(), "Other.dst");
                File.Copy(kept, dst);
                SampleSet.Close(SampleSet.Open(kept));
                File.Delete(Path.ChangeExtension(kept, ".dbl"));
                // Other.dst is opened last, so it heads the list and is the file btnRecent1 tries.
                SampleSet.Close(SampleSet.Open(dst));
                File.Delete(dst);
                var form = Start();
                // Yes answers the question whether to take the missing file off the list.
                Answer(DialogResult.Yes);
                Ui.Call(form, "btnRecent1_Click", Ui.Get(form, "btnRecent1"), EventArgs.Empty);
                Assert.Contains(Ui.Shown, s => s.Contains("is not found"));
                Assert.DoesNotContain("Other.dst", ((Control)Ui.Get(form, "btnRecent1")).Text);
                Assert.Null(Registry.CurrentUser.OpenSubKey(Key + @"\RecentDocPath").GetValue("Other.dst"));
                SampleSet.Close(form);
                form = Start();
                // The remaining Sample.dst moves up to first place, and the second button is
                // empty.
                Assert.Equal("&1. Sample.dst", ((Control)Ui.Get(form, "btnRecent1")).Text);
                Assert.Equal("", ((Control)Ui.Get(form, "btnRecent2")).Text);
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void DragAndDrop_OnTheFormAndOnTheTree_OpensTheDroppedDst()
        {
            Ui.Run(() =>
            {
                string first = SampleSet.MakeDst();
                string second = Path.Combine(Ui.TempDir(), "Other.dst");
                File.Copy(first, second);
                var form = Start();
                foreach (var (target, dst) in new[] { ("SSMPropEditor", first), ("advTree1", second) })
                {
                    var data = new DataObject();
                    // The data carries the path both as a file drop and under FileName.
                    data.SetData(DataFormats.FileDrop, new[] { dst });
                    data.SetData("FileName", new[] { dst });
                    var drag = new DragEventArgs(data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
                    // DragEnter must accept the data as a copy; otherwise the drop would be
                    // refused.
                    Ui.Call(form, target + "_DragEnter", form, drag);
                    Assert.Equal(DragDropEffects.Copy, drag.Effect);
                    Ui.Call(form, target + "_DragDrop", form, drag);
                    Assert.Equal(dst, Ui.Get(form, "strfn"));
                    // Each drop replaces the open set rather than adding a second root.
                    Assert.Single(SampleSet.Tree(form).Nodes);
                    Assert.True(File.Exists(Path.ChangeExtension(dst, ".dbl")));
                }
                // The tree drop closed the first set: its lock is released.
                Assert.False(File.Exists(Path.ChangeExtension(first, ".dbl")));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void Apply_WritesTheEditedSheetCellAndSubsetCellToTheDst()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                Edit(form, "Description", "Ground floor, revised");
                // The last row, Layout, shows whole in the group's own height: a click there edits it.
                var grid = SheetGrid(form);
                var view = (DataGridView)Ui.Get(grid, "view");
                // Index of the Layout row, which is also its row in the DataGridView behind the
                // grid.
                int layout = grid.DataRows.Cast<DataRow>().ToList().FindIndex(r => (string)r.Cells[0].Value == "Layout");
                // With cutOverflow true, the rectangle is the cell's visible part; containing it
                // whole in the client area shows the cell is not clipped.
                var cell = view.GetCellDisplayRectangle(1, layout, true);
                Assert.True(view.ClientRectangle.Contains(cell));
                // The protected mouse handlers are invoked by reflection for a left click 4 pixels
                // inside the cell, which makes it the current cell.
                foreach (string step in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(DataGridView).GetMethod(step, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 4, cell.Y + 4, 0) });
                // The Layout row is stored as the sheet's Name property, as the check below shows.
                grid.CurrentCell.Value = "A-101 Level 0 Plan";
                Answer();
                // With no replies queued, Apply must ask nothing and show nothing.
                Ui.Click(form, "btnApply_Click");
                Assert.Empty(Ui.Shown);
                Assert.Equal("Ground floor, revised", Prop(dst, "Desc"));
                Assert.Equal("A-101 Level 0 Plan", Prop(dst, "Name"));
                // The lock is still held after the write.
                Assert.Contains("UserName=" + Environment.UserName, File.ReadAllText(Path.ChangeExtension(dst, ".dbl")));

                EditSubset(form, "Frames D1");
                Ui.Click(form, "btnApply_Click");
                // A subset edit reaches the .dst through the same Apply.
                Assert.Equal("Frames D1", SubsetDescription(SampleSet.Xml(dst)));
                SampleSet.Close(form);
            });
        }

        // Selects subset Structural and types a new Description, as a user would.
        static void EditSubset(SSMPropEditor form, string value)
        {
            SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "Structural");
            Application.DoEvents();
            var subset = (GridControl)Ui.Get(form, "gridSubsetProperties");
            var row = subset.DataRows.Cast<DataRow>().First(r => (string)r.Cells[0].Value == "Description");
            subset.CurrentCell = row.Cells[1];
            row.Cells[1].Value = value;
        }

        /// <summary>
        /// Finds the subset by a property whose text is Structural, its name, and returns its
        /// description.
        /// </summary>
        static string SubsetDescription(System.Xml.XmlDocument doc) =>
            doc.SelectSingleNode("//AcSmSubset[AcSmProp='Structural']/AcSmProp[@propname='Desc']").InnerText;

        // A subset edit, or one of a sheet-set custom property, then a click on another node: the
        // apply question is asked, as for a sheet, and Yes keeps the edit in the document (the
        // .dst is written at Apply).
        [Fact]
        public void LeavingAnEditedSubset_AsksToApply_YesKeepsTheEdit()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                EditSubset(form, "Frames D1");
                Answer();
                // The apply question is answered with its Yes button.
                Ui.Buttons.Enqueue("btnYes");
                SelectSheet(form);
                Assert.Contains(Ui.Shown, m => m.Contains("Do you want to apply the changes made to the properties?"));
                // Yes puts the edit in the form's in-memory document; the .dst is not written
                // until Apply.
                Assert.Equal("Frames D1", SubsetDescription((System.Xml.XmlDocument)Ui.Get(form, "Doc")));

                SampleSet.Tree(form).SelectedNode = SampleSet.Tree(form).Nodes[0];   // an edit of a sheet-set custom property too
                Application.DoEvents();
                var custom = (GridControl)Ui.Get(form, "gridSheetSetCustomProp");
                // The first row of the sheet-set custom property grid.
                custom.CurrentCell = custom.DataRows[0].Cells[1];
                custom.DataRows[0].Cells[1].Value = "Port Authority";
                Answer();
                Ui.Buttons.Enqueue("btnYes");
                SelectSheet(form);
                Assert.Contains(Ui.Shown, m => m.Contains("Do you want to apply the changes made to the properties?"));
                // The edit lands in the sheet set's own custom property bag.
                Assert.Equal("Port Authority", ((System.Xml.XmlDocument)Ui.Get(form, "Doc")).SelectSingleNode("//AcSmSheetSet/AcSmCustomPropertyBag/AcSmCustomPropertyValue/AcSmProp[@propname='Value']").InnerText);
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void Save_RenamesTheLayoutThroughTheCadConsoleAndTheDrawingFile()
        {
            Ui.Run(() =>
            {
                // Run from another folder, and (the layout alone renamed) from the set's folder,
                // where the drawing is found by the relative name the set holds.
                foreach (bool fromSetFolder in new[] { false, true })
                {
                    // A temporary AutoCAD folder holding the console program; the form finds it
                    // through the AcadLocation value written next.
                    string acad = Ui.TempDir(), startFolder = Environment.CurrentDirectory;
                    File.Copy(SampleSet.DataFile("../accoreconsole.exe"), Path.Combine(acad, "accoreconsole.exe"));
                    using (var k = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4101:409")) k.SetValue("AcadLocation", acad);
                    // Both renaming options are on, so Save offers to rename the layout and the
                    // drawing file.
                    using (var k = Registry.CurrentUser.CreateSubKey(Key + @"\ReNameLayout")) k.SetValue("bReNameLayout", true);
                    using (var k = Registry.CurrentUser.CreateSubKey(Key + @"\ReNameActualFile")) k.SetValue("bReNameActualFile", true);
                    string dst = SampleSet.MakeDst();
                    string dir = Path.GetDirectoryName(dst);
                    // The drawing file the sheet refers to, under the name the set holds relative
                    // to its folder.
                    File.WriteAllText(Path.Combine(dir, "A-101.dwg"), "drawing");
                    // Run from the set's folder, the relative name resolves without being joined
                    // to that folder.
                    if (fromSetFolder) Environment.CurrentDirectory = dir;
                    var form = SampleSet.Open(dst, licensed: true);
                    try
                    {
                        Edit(form, "Layout", "A-101 Level 0 Plan");
                        // The drawing file is renamed only in the first pass.
                        if (!fromSetFolder) Edit(form, "File Name", "A-101 Level 0.dwg");
                        Answer();
                        // Two Yes replies are queued; the second pass uses only the first, as only
                        // the layout question is asked.
                        Ui.Buttons.Enqueue("btnRenamelytYes");
                        Ui.Buttons.Enqueue("btnRenamelytYes");
                        Ui.Click(form, "btnSaveQAT_Click");
                        // The questions asked (the drawing file's only when its name changed); the
                        // console ran on the drawing (a failed run shows "could not be renamed").
                        Assert.Equal(fromSetFolder ? 1 : 2, Ui.Shown.Count);
                        Assert.Equal("A-101 Level 0 Plan", Prop(dst, "Name"));
                        if (!fromSetFolder)
                        {
                            Assert.Equal("A-101 Level 0.dwg", Prop(dst, "FileName"));
                            Assert.True(File.Exists(Path.Combine(dir, "A-101 Level 0.dwg")));
                            Assert.False(File.Exists(Path.Combine(dir, "A-101.dwg")));
                            // The file rename leaves a temporary copy of the set's XML in the temp
                            // folder.
                            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "Sample temp.xml")));
                        }
                    }
                    finally
                    {
                        // Restores the working folder and removes every key the pass wrote, so the
                        // second pass and later tests start from a clean registry.
                        Environment.CurrentDirectory = startFolder;
                        Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Autodesk");
                        Registry.CurrentUser.DeleteSubKeyTree(Key + @"\ReNameLayout");
                        Registry.CurrentUser.DeleteSubKeyTree(Key + @"\ReNameActualFile");
                        SampleSet.Close(form);
                    }
                }
            });
        }

        [Fact]
        public void Cancel_DropsTheUnappliedEdit()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                Edit(form, "Description", "Not kept");
                Ui.Click(form, "BtnCancel_Click");
                // Cancel reloads the sheet's eleven rows from the document; the third row,
                // Description, shows its saved value again.
                Assert.Equal(11, SheetGrid(form).DataRows.Count);
                Assert.Equal("Ground floor", SheetGrid(form).DataRows[2].Cells[1].Value);
                // Apply after Cancel writes the unchanged value, which shows the edit was dropped
                // and not just hidden.
                Ui.Click(form, "btnApply_Click");
                Assert.Equal("Ground floor", Prop(dst, "Desc"));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void Close_AsksToSave_YesWritesTheDst_NoLeavesIt()
        {
            Ui.Run(() =>
            {
                // Both close commands are run: Yes saves the edit, and No leaves the saved value.
                foreach (var (handler, answer, expected) in new[] {
                    ("sideNavCloseSheet_Click", DialogResult.Yes, "Closed"),
                    ("closeSheetToolStripMenuItem_Click", DialogResult.No, "Ground floor") })
                {
                    string dst = SampleSet.MakeDst();
                    var form = SampleSet.Open(dst, licensed: true);
                    Edit(form, "Description", "Closed");
                    Answer(answer);
                    Ui.Click(form, handler);
                    Assert.Contains(Ui.Shown, s => s.Contains("Save changes to sheet set \"Sample\"?"));
                    // Either answer closes the set, empties the tree and releases the lock.
                    Assert.Empty(SampleSet.Tree(form).Nodes);
                    Assert.False(File.Exists(Path.ChangeExtension(dst, ".dbl")));
                    Assert.Equal(expected, Prop(dst, "Desc"));
                    SampleSet.Close(form);
                }
            });
        }

        [Fact]
        public void Exit_AsksToSave_YesWritesTheDst_AndStoresTheSettings()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed: true);
                // Removes the stored menu size, so the check below proves that Exit wrote it.
                Registry.CurrentUser.DeleteSubKeyTree(Key + @"\FileMenuResize", false);
                Edit(form, "Description", "Saved on exit");
                Answer(DialogResult.Yes);
                Ui.Click(form, "sideNavExit_Click");
                Assert.True(form.IsDisposed);
                Assert.Contains(Ui.Shown, s => s.Contains("Save changes to sheet set \"Sample\"?"));
                Assert.Equal("Saved on exit", Prop(dst, "Desc"));
                Assert.False(File.Exists(Path.ChangeExtension(dst, ".dbl")));
                // Exit also removes the temporary XML copy of the set.
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "Sample.xml")));
                Assert.NotNull(Registry.CurrentUser.OpenSubKey(Key + @"\FileMenuResize").GetValue("FileMenuSizeWidth"));
                // Exit stores the recent button labels by their position.
                Assert.EndsWith("1. Sample.dst", (string)Registry.CurrentUser.OpenSubKey(Key + @"\RecButtonNames").GetValue("1"));
            });
        }

        [Fact]
        public void LockUnlock_TogglesTheLockFileAndEditing()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                string dbl = Path.ChangeExtension(dst, ".dbl");
                var form = SampleSet.Open(dst, licensed: true);
                var button = (ButtonItem)Ui.Get(form, "btnLockUnLock");
                SSMPropEditor.bSave = true;                 // unsaved changes: Cancel at the save question keeps the lock
                Ui.Click(form, "btnLockUnLock_Click");
                Assert.True(File.Exists(dbl));
                Assert.Equal("Unlock", button.Text);
                SSMPropEditor.bSave = false;
                // Unlocking deletes the lock file, makes the grid read-only and disables Apply.
                Ui.Click(form, "btnLockUnLock_Click");
                Assert.False(File.Exists(dbl));
                Assert.True(SheetGrid(form).ReadOnly);
                Assert.False(((ButtonItem)Ui.Get(form, "btnApply")).Enabled);
                Assert.Equal("Lock", button.Text);
                // Locking again writes the lock with the current user and enables Apply.
                Ui.Click(form, "btnLockUnLock_Click");
                Assert.Contains("UserName=" + Environment.UserName, File.ReadAllText(dbl));
                Assert.True(((ButtonItem)Ui.Get(form, "btnApply")).Enabled);
                Assert.Equal("Unlock", button.Text);
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void Open_ADstLockedByAnotherUser_IsReadOnlyAndKeepsTheirLock()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                string dbl = Path.ChangeExtension(dst, ".dbl");
                // A lock written by another user on another machine.
                File.WriteAllText(dbl, "[UserInfo]\r\nUserName=someone\r\nMachine=elsewhere");
                Answer();
                var form = SampleSet.Open(dst);
                // The set opens read-only, the user is told it is locked, and the other user's
                // lock file is left as it was.
                Assert.True((bool)Ui.Get(form, "openRO"));
                Assert.Contains(Ui.Shown, s => s.Contains("locked"));
                Assert.Contains("UserName=someone", File.ReadAllText(dbl));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void TreeMenu_HandsTheDstTheDrawingAndItsFolderToExplorer()
        {
            Ui.Run(() =>
            {
                // explorer.exe is not on this machine: a stand-in on PATH records what it is given.
                string bin = Ui.TempDir(), log = Path.Combine(bin, "args.txt");
                // The script prints each argument it receives on its own line of the log.
                File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\nprintf '%s\\n' \"$@\" >> '" + log + "'\n");
                Process.Start("chmod", "+x " + Path.Combine(bin, "explorer.exe")).WaitForExit();
                string path = Environment.GetEnvironmentVariable("PATH");
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                string dst = SampleSet.MakeDst();
                // The trailing slash lets the expected arguments be built by joining strings.
                string dir = Path.GetDirectoryName(dst) + "/";
                File.WriteAllText(Path.Combine(dir, "A-101.dwg"), "drawing");
                var form = SampleSet.Open(dst);
                try
                {
                    Answer();
                    // Open sheet set passes the .dst path, Open passes the drawing's path after
                    // /n,/e, and Open folder passes the set's folder.
                    Ui.Click(form, "openSheetSetToolStripMenuItem_Click");
                    SelectSheet(form);
                    Ui.Click(form, "openToolStripMenuItem_Click");
                    Ui.Click(form, "openFolderToolStripMenuItem_Click");
                    // The programs start asynchronously, so the test waits for all three lines.
                    Ui.WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 3, 10);
                    // No message was shown, so every path was found.
                    Assert.Empty(Ui.Shown);
                    Assert.Equal(new[] { dst, "/n,/e," + dir + "A-101.dwg", dir }, File.ReadAllLines(log));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("PATH", path);
                    SampleSet.Close(form);
                }
            });
        }
    }
}
