/*
 * Drives the sheet set editor form through its tree and property grids as a user would. Each test
 * builds a sample .dst file, sometimes after changing its XML, and opens it in the form. It then
 * selects tree nodes, calls menu handlers or raises mouse events on the tree, and checks grid
 * values, the tree's child order or the XML read back from the file. The helpers reduce the checks
 * to short comma-joined strings: a grid cell read by property name, a node's child sheet numbers,
 * and a subset's sheet order on disk. Several tests read the file before and after Apply to show
 * when a change is written.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xceed.Grid;
using Xunit;
using Node = DevComponents.AdvTree.Node;

namespace AutoCADAutomation.Tests
{
    // The tree and the property grids, used the way a user selects, clicks and drags.
    public class BrowseTests
    {
        /// <summary>
        /// Looks the grid up by its field name on the form and casts it, so each test names the
        /// grid it reads.
        /// </summary>
        static GridControl Grid(SSMPropEditor form, string name) => (GridControl)Ui.Get(form, name);

        /// <summary>
        /// Finds the first data row whose column 0 holds the property name and returns its column 1
        /// as text. First throws when no row has that name, so a missing property fails the test.
        /// Convert.ToString turns a null value into an empty string.
        /// </summary>
        static string Value(GridControl g, string property) =>
            Convert.ToString(g.DataRows.Cast<CellRow>().First(r => Convert.ToString(r.Cells[0].Value) == property).Cells[1].Value);

        /// <summary>
        /// Joins the first five characters of each child's second cell, in the tree's current
        /// order: a label such as "A-101 - Ground Floor Plan" gives "A-101". Substring throws for a
        /// shorter label.
        /// </summary>
        static string Texts(Node n) => string.Join(",", n.Nodes.Cast<Node>().Select(c => c.Cells[1].Text.Substring(0, 5)));

        /// <summary>
        /// Reads the saved file back as XML and lists, in document order, the Number of each sheet
        /// directly under the subset with that Name. This is the order on disk, e.g. "A-101,A-102".
        /// </summary>
        static string Order(string dst, string subset) =>
            string.Join(",", SampleSet.Xml(dst).SelectNodes("//AcSmSubset[AcSmProp[@propname='Name']='" + subset + "']/AcSmSheet/AcSmProp[@propname='Number']")
                .Cast<XmlNode>().Select(n => n.InnerText));

        // The sample, changed before it is turned into Sample.dst.
        static string MakeDst(Action<XmlDocument> change)
        {
            var doc = new XmlDocument();
            doc.Load(SampleSet.DataFile("Sample.xml"));
            change(doc);
            string dir = Ui.TempDir(), xml = Path.Combine(dir, "Sample.xml"), dst = Path.Combine(dir, "Sample.dst");
            doc.Save(xml);
            // The converter writes the binary set beside its XML copy in the same temp folder, and
            // the returned .dst path is what the tests open.
            new ClassDSTXML().XMLtoDST(xml, dst);
            return dst;
        }

        // The sample with the sheet set's description before its name: the layout in which the
        // sorts find a subset by the name of its container (read from the container's second child).
        static string MakeDstDescFirst() => MakeDst(doc =>
        {
            var set = doc.SelectSingleNode("//AcSmSheetSet");
            // PrependChild moves the existing Desc node, because a node already in the document is
            // taken from its old place, so Name is no longer the set's first property.
            set.PrependChild(set.SelectSingleNode("AcSmProp[@propname='Desc']"));
        });

        // A point on the tree row that shows the node.
        static Point At(SSMPropEditor form, Node n)
        {
            var tree = SampleSet.Tree(form);
            // Scans the tree downward every second pixel at x = 60 and returns the first point
            // that hits the node. The node must be on a row in the tree's visible area, or this
            // throws.
            for (int y = 1; y < tree.Height; y += 2)
                if (tree.GetNodeAt(new Point(60, y)) == n) return new Point(60, y);
            throw new InvalidOperationException("node not shown");
        }

        /// <summary>
        /// Calls Control's protected OnMouseDown, OnMouseMove or OnMouseUp on the tree by
        /// reflection. The tree's own handlers run for one click at the given point without the
        /// real cursor moving.
        /// </summary>
        static void Mouse(SSMPropEditor form, string what, MouseButtons button, Point p) =>
            typeof(Control).GetMethod("On" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(SampleSet.Tree(form), new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });

        /// <summary>
        /// Keeps the message loop running on the test's thread for the given time, so timers and
        /// posted messages can fire; a plain Sleep would hold them back.
        /// </summary>
        static void Pump(int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        [Fact]
        public void ShowsASheet_SeveralSheetsWithVaries_ASubset_AndTheSheetSet()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst(), licensed: true);
                var tree = SampleSet.Tree(form);
                // A-101's bag holds a property beside its custom property values.
                var bag = ((XmlDocument)Ui.Get(form, "Doc")).SelectSingleNode("//AcSmCustomPropertyBag[@ID='{00000000-0000-0000-0000-000000000103}']");
                // The clone is added to the form's in-memory document after opening, so it only
                // affects what the form reads when A-101 is selected next.
                bag.AppendChild(bag.FirstChild.FirstChild.Clone());
                tree.SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                Assert.Equal("A-101", Value(Grid(form, "gridControl1"), "Sheet number"));
                Assert.Equal("JD", Value(Grid(form, "gridControl2"), "Checked By"));

                // Adding a second node makes a multi-selection. Values that differ between the two
                // sheets show *VARIES*, and a shared value such as Purpose shows as is.
                tree.SelectedNodes.Add(SampleSet.Find(form, "A-102 - First Floor Plan"));
                var sheets = Grid(form, "gridControl1");
                Assert.Equal(11, sheets.DataRows.Count);
                Assert.Equal("*VARIES*", Value(sheets, "Sheet number"));
                Assert.Equal("*VARIES*", Value(sheets, "Revision date"));
                Assert.Equal("Review", Value(sheets, "Purpose"));
                Assert.Equal("JD", Value(Grid(form, "gridControl2"), "Checked By"));

                // A subset node fills the subset grid instead of the sheet grids.
                tree.SelectedNode = SampleSet.Find(form, "Structural");
                Assert.Equal("Frames", Value(Grid(form, "gridSubsetProperties"), "Description"));

                // The root node is the sheet set, whose project and custom property grids are then
                // filled.
                tree.SelectedNode = tree.Nodes[0];
                Assert.Equal("Harbour Office", Value(Grid(form, "gridProjectControl"), "Project name"));
                Assert.Equal("Harbour Board", Value(Grid(form, "gridSheetSetCustomProp"), "Client"));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void TheSheetSetPanelScrollsToTheRowOfItsLastGroup()
        {
            Ui.Run(() =>
            {
                // Four sheet custom properties: at the start size the groups the program docks at
                // the top are taller than their panel.
                var form = SampleSet.Open(MakeDst(doc =>
                {
                    var checkedBy = doc.SelectSingleNode("//AcSmSheetSet/AcSmCustomPropertyBag/AcSmCustomPropertyValue[@propname='Checked By']");
                    // The IDs get 17, 18 and 19 in turn, because id++ yields the value and then
                    // counts up, so each copy has its own ID.
                    int id = 17;
                    foreach (string name in new[] { "Drawn By", "Approved By", "Scale" })
                    {
                        var copy = (XmlElement)checkedBy.CloneNode(true);
                        copy.SetAttribute("propname", name);
                        copy.SetAttribute("ID", "{00000000-0000-0000-0000-0000000000" + id++ + "}");
                        checkedBy.ParentNode.AppendChild(copy);
                    }
                }), licensed: true);
                var panel = (Panel)Ui.Get(form, "panelSheetSetProp");
                Assert.All(panel.Controls.Cast<DevComponents.DotNetBar.ExpandablePanel>(), g => Assert.True(g.Expanded));
                // The three copies plus Checked By make 4 rows.
                Assert.Equal(4, Grid(form, "gridSheetCustomProp").DataRows.Count);
                // Scrolling to VerticalScroll.Maximum brings the panel to its bottom.
                panel.AutoScrollPosition = new Point(0, panel.VerticalScroll.Maximum);
                var view = (DataGridView)Ui.Get(Grid(form, "gridSheetSetCustomProp"), "view");
                // The value cell (column 1) of the first row of the last group's inner view, in
                // screen coordinates.
                var client = view.RectangleToScreen(view.GetCellDisplayRectangle(1, 0, true));
                // The cell must lie inside the client area of every control from the view up to
                // the panel, i.e. it is really visible after the scroll; the control's name is the
                // failure message.
                for (Control c = view; c != panel.Parent; c = c.Parent)
                    Assert.True(c.ClientRectangle.Contains(c.RectangleToClient(client)), c.Name);
                SampleSet.Close(form);
            });
        }

        // A drawing-like file: the stream table (at 20 + the int at 13) lists one image stream
        // (type 6) that holds a PNG of the given size.
        static void WriteDrawingWithThumbnail(string path, int width, int height)
        {
            byte[] png;
            using (var bmp = new Bitmap(width, height))
            using (var ms = new MemoryStream()) { bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png); png = ms.ToArray(); }
            // 64 header bytes, zero except the fields set below, followed by the PNG. The given
            // width and height let a test recognise the image once it is read back.
            var bytes = new byte[64 + png.Length];
            bytes[20] = 2;                                   // two streams listed
            bytes[21] = 6;                                   // the first is an image
            BitConverter.GetBytes(64).CopyTo(bytes, 22);     // at offset 64
            // The PNG's length follows its offset.
            BitConverter.GetBytes(png.Length).CopyTo(bytes, 26);
            png.CopyTo(bytes, 64);
            File.WriteAllBytes(path, bytes);
        }

        [Fact]
        public void PreviewsTheThumbnailOfTheDrawing_OrRunsTheConverterWithDwgAndPng()
        {
            // The drawing files sit beside the .dst and are named after the sheet numbers, where
            // the form looks for them, as the assert on A-102 shows.
            string dst = SampleSet.MakeDst(), dir = Path.GetDirectoryName(dst);
            WriteDrawingWithThumbnail(Path.Combine(dir, "A-101.dwg"), 7, 5);
            File.WriteAllBytes(Path.Combine(dir, "A-102.dwg"), new byte[64]);   // no thumbnail
            string script = Path.Combine(dir, "conv.sh"), args = Path.Combine(dir, "args.txt");
            WriteDrawingWithThumbnail(Path.Combine(dir, "made.bin"), 1, 1);
            // The script writes its two arguments, joined with |, to args.txt and copies made.bin
            // without its first 64 bytes, i.e. the 1x1 PNG, to its second argument.
            File.WriteAllText(script, "#!/bin/sh\necho \"$1|$2\" > '" + args + "'\n" +
                "dd if='" + Path.Combine(dir, "made.bin") + "' of=\"$2\" bs=1 skip=64 2>/dev/null\n");
            // chmod makes the script runnable, so this test needs a Unix-like shell with chmod and
            // dd.
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            // The form fills the {dwg} and {png} placeholders. The finally block clears the
            // variable so later tests do not run the script.
            Environment.SetEnvironmentVariable("SSM_PREVIEW_PNG_CONVERTER", script + " {dwg} {png}");
            try
            {
                Ui.Run(() =>
                {
                    var form = SampleSet.Open(dst);
                    var tree = SampleSet.Tree(form);
                    var picture = (PictureBox)Ui.Get(form, "picturePreview");
                    tree.SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
                    // A-101.dwg holds a thumbnail, so its 7x5 PNG is shown without the converter.
                    Assert.Equal(new Size(7, 5), picture.Image.Size);

                    tree.SelectedNode = SampleSet.Find(form, "A-102 - First Floor Plan");
                    // A-102.dwg has none, so the converter got the drawing and a PNG path of the
                    // same name beside it.
                    Assert.Equal(Path.Combine(dir, "A-102.dwg") + "|" + Path.Combine(dir, "A-102.png"), File.ReadAllText(args).Trim());
                    // The 1x1 image is the PNG the script wrote, read back by the form.
                    Assert.Equal(new Size(1, 1), picture.Image.Size);

                    tree.SelectedNode = SampleSet.Find(form, "Architectural");
                    // A subset has no drawing, so the preview is emptied.
                    Assert.Null(picture.Image);
                    SampleSet.Close(form);
                });
            }
            finally { Environment.SetEnvironmentVariable("SSM_PREVIEW_PNG_CONVERTER", null); }
        }

        [Fact]
        public void CollapsesExpandsAndSelectsAllSheetsOfASubset()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst(), licensed: true);
                var tree = SampleSet.Tree(form);
                var arch = SampleSet.Find(form, "Architectural");
                Ui.Click(form, "hideAllSheetsToolStripMenuItem_Click");
                Assert.False(arch.Expanded);
                Ui.Click(form, "showAllSheetsToolStripMenuItem_Click");
                Assert.True(arch.Expanded && SampleSet.Find(form, "Structural").Expanded);

                tree.SelectedNode = arch;
                Ui.Click(form, "selectAllSheetsInThisSubsetToolStripMenuItem_Click");
                // The selection becomes the subset's sheets in tree order, and the sheet grid
                // shows them as a multi-selection.
                Assert.Equal(new[] { "A-101", "A-102" }, tree.SelectedNodes.Cast<Node>().Select(n => n.Cells[1].Text.Substring(0, 5)));
                Assert.Equal("*VARIES*", Value(Grid(form, "gridControl1"), "Sheet title"));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void SortsByTitle_ByNumberAndTitle_AndDragsASheet_TheOrderIsWrittenAtApply()
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();   // its subsets have no file reference to put the sheets after
                var form = SampleSet.Open(dst, licensed: true);
                var tree = SampleSet.Tree(form);
                var arch = SampleSet.Find(form, "Architectural");
                tree.SelectedNode = arch;
                Ui.Click(form, "sortBySheetTitleToolStripMenuItem_Click");   // First Floor before Ground Floor
                Assert.Equal("A-102,A-101", Texts(arch));
                // The file keeps the old order until Apply.
                Assert.Equal("A-101,A-102", Order(dst, "Architectural"));
                Ui.Click(form, "btnApply_Click");
                Assert.Equal("A-102,A-101", Order(dst, "Architectural"));
                arch = SampleSet.Find(form, "Architectural");   // Apply with a subset selected builds the tree again

                // A second sort of the same subset turns the direction; another subset first.
                tree.SelectedNode = SampleSet.Find(form, "Structural");
                Ui.Click(form, "sortBySheetTitleToolStripMenuItem_Click");
                tree.SelectedNode = arch;
                Ui.Click(form, "sortBySheetNumberAndTitleToolStripMenuItem_Click");
                // Ascending by number: the direction did not turn, because Structural was sorted
                // in between.
                Assert.Equal("A-101,A-102", Texts(arch));

                // S-202 dropped on A-101 goes right after it.
                Point from = At(form, SampleSet.Find(form, "S-202 - Roof Framing")), to = At(form, SampleSet.Find(form, "A-101 - Ground Floor Plan"));
                // A press, a move of 20 pixels that starts the drag, and a release over A-101's
                // row.
                Mouse(form, "MouseDown", MouseButtons.Left, from);
                Mouse(form, "MouseMove", MouseButtons.Left, new Point(from.X, from.Y - 20));
                Mouse(form, "MouseUp", MouseButtons.Left, to);
                Assert.Equal("A-101,S-202,A-102", Texts(arch));
                // No Apply after the drop: the moved sheet is already in the file, under
                // Architectural and gone from Structural.
                Assert.Equal("A-101,S-202,A-102", Order(dst, "Architectural"));
                Assert.Equal("S-201", Order(dst, "Structural"));
                SampleSet.Close(form);
            });
        }

        // In Architectural the number order is not the title order. The last sort is of Structural,
        // so that the (static) name of the node sorted last differs from the one the test above sorts first.
        [Fact]
        public void SortsASubsetFoundUnderItsContainer_AndTheSheetSet_KeepingEverySheet_WithoutErrors()
        {
            Ui.Run(() =>
            {
                string dst = MakeDstDescFirst();
                var form = SampleSet.Open(dst, licensed: true);
                var tree = SampleSet.Tree(form);
                var arch = SampleSet.Find(form, "Architectural");
                // Ui.Shown collects the messages the form shows. It is cleared here so the final
                // Empty check covers only these sorts and applies.
                Ui.Shown.Clear();
                tree.SelectedNode = arch;
                Ui.Click(form, "sortBySheetNumberAndTitleToolStripMenuItem_Click");
                Ui.Click(form, "btnApply_Click");
                Assert.Equal("A-101,A-102", Texts(arch));
                Assert.Equal("A-101,A-102", Order(dst, "Architectural"));

                tree.SelectedNode = tree.Nodes[0];   // the sample has no AcSmViewCategories to put them after
                Ui.Click(form, "sortBySheetTitleToolStripMenuItem_Click");
                Ui.Click(form, "btnApply_Click");
                // 4 sheets still sit in subsets after the whole set is sorted: none lost or
                // doubled.
                Assert.Equal(4, SampleSet.Xml(dst).SelectNodes("//AcSmSubset/AcSmSheet").Count);

                tree.SelectedNode = SampleSet.Find(form, "Structural");
                Ui.Click(form, "sortBySheetTitleToolStripMenuItem_Click");
                Ui.Click(form, "btnApply_Click");
                Assert.Equal("S-201,S-202", Order(dst, "Structural"));
                // No message was shown in any of the three sort-and-apply rounds.
                Assert.Empty(Ui.Shown);
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void HoveringASheetShowsItsTooltip()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst());
                // A move with no button over A-102's row counts as a hover.
                Mouse(form, "MouseMove", MouseButtons.None, At(form, SampleSet.Find(form, "A-102 - First Floor Plan")));
                // The tooltip comes after a delay, so the message loop runs for a second.
                Pump(1000);
                var window = (Form)Ui.Get(form, "sheetTooltipWindow");
                Assert.True(window.Visible);
                string text = (string)Ui.Get(form, "currentTooltipText");
                Assert.Contains("Sheet: A-102 - First Floor Plan", text);
                Assert.Contains("Checked By: JD", text);
                // The tree's mouse-leave handler is called directly, and it hides the window.
                Ui.Call(form, "advTree1_MouseLeave", form, EventArgs.Empty);
                Assert.False(window.Visible);
                SampleSet.Close(form);
            });
        }
    }
}
