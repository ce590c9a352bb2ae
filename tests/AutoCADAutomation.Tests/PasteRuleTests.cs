/*
 * Checks three behaviours without a main form. The first pastes copied sheet and custom properties
 * onto only the sheets selected in a tree. The second lists a drawing's blocks for the view label
 * picker, and the third appends a logged error to a file in the temp folder. The paste test feeds
 * clsCopyAndPasteProperties its tables and tree directly and reads the outcome from the XML
 * document alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using AutoCADAutomation.All_Classes;
using AutoCADAutomation.All_Forms;
using DevComponents.AdvTree;
using Xceed.Grid;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // Paste properties, the drawing's block list and the error log.
    public class PasteRuleTests
    {
        /// <summary>
        /// A tree node for one sheet; its tag carries the sheet's ID, which the paste uses to find
        /// each selected sheet's AcSmSheet in the document.
        /// </summary>
        static Node SheetNode(string id) =>
            new Node(id) { ImageIndex = 2, Tag = new TreeTagItem { DisplayValue = id, UniqueId = id } };

        // The copy puts each checked row of the sheet grids into the tables by its label and
        // value (SSMPropEditor.CopyProperties.cs); the paste writes them onto the selected sheets.
        [Fact]
        public void Paste_OntoTwoSelectedSheets_WritesBoth_LeavesUncheckedAndOthersAlone()
        {
            Ui.Run(() =>
            {
                var doc = GridRuleTests.Sample();
                var paste = new clsCopyAndPasteProperties();
                paste.dtSheetProperties.Columns.Add("Property");
                paste.dtSheetProperties.Columns.Add("Value");
                paste.dtSheetProperties.Rows.Add("Revision number", "7");
                paste.dtSheetCustomProperties.Columns.Add("Property");
                paste.dtSheetCustomProperties.Columns.Add("Value");
                paste.dtSheetCustomProperties.Rows.Add("Checked By", "QA");

                var tree = new AdvTree { MultiSelect = true };
                // The two sheets come from different subsets, so the paste must find each by ID
                // and not by position under one subset.
                string first = "{00000000-0000-0000-0000-000000000101}", second = "{00000000-0000-0000-0000-000000000211}";
                Node a = SheetNode(first), b = SheetNode(second);
                // The third node is in the tree but not selected, and must be left alone.
                tree.Nodes.AddRange(new[] { a, b, SheetNode("{00000000-0000-0000-0000-000000000111}") });
                tree.SelectedNodes.Add(a);
                tree.SelectedNodes.Add(b);
                paste.advTreeCopyPaste = tree;
                // The grids are empty and the DataSet is null; the rows to paste come from the two
                // tables.
                paste.PasteProperties(doc, null, new GridControl(), new GridControl(), new GridControl(), new GridControl(), new GridControl());

                string Prop(string id, string name) => doc.SelectSingleNode("//AcSmSheet[@ID='" + id + "']/AcSmProp[@propname='" + name + "']").InnerText;
                string Custom(string id) => doc.SelectSingleNode("//AcSmSheet[@ID='" + id + "']//AcSmCustomPropertyValue[@propname='Checked By']/AcSmProp[@propname='Value']").InnerText;
                // The selected sheets get revision 7 and QA; the unselected one keeps its 2 and
                // JD.
                Assert.Equal(new[] { "7", "7", "2" }, new[] { Prop(first, "RevisionNumber"), Prop(second, "RevisionNumber"), Prop("{00000000-0000-0000-0000-000000000111}", "RevisionNumber") });
                Assert.Equal(new[] { "QA", "QA", "JD" }, new[] { Custom(first), Custom(second), Custom("{00000000-0000-0000-0000-000000000111}") });
                // Title and revision date had no rows in the tables, so both selected sheets keep
                // their own values.
                Assert.Equal(new[] { "Ground Floor Plan", "Roof Framing" }, new[] { Prop(first, "Title"), Prop(second, "Title") });
                Assert.Equal(new[] { "2026-01-10", "2026-03-01" }, new[] { Prop(first, "RevisionDate"), Prop(second, "RevisionDate") });
            });
        }

        // The "label block for views" picker lists the blocks of the chosen drawing, leaving out
        // those of external references.
        [Fact]
        public void BlockList_OfASmallDxf_LeavesOutExternalReferenceBlocks()
        {
            Ui.Run(() =>
            {
                string dxf = Path.Combine(Ui.TempDir(), "Blocks.dxf");
                // A minimal ASCII DXF, with group codes and values on alternate lines and block
                // names under code 2 in the BLOCKS section. Site|Tree has a vertical bar, as
                // AutoCAD names a block that belongs to an external reference, and is the one left
                // out.
                File.WriteAllLines(dxf, new[]
                {
                    "0", "SECTION", "2", "HEADER", "0", "ENDSEC",
                    "0", "SECTION", "2", "BLOCKS",
                    "0", "BLOCK", "8", "0", "2", "ViewTitle", "0", "ENDBLK",
                    "0", "BLOCK", "8", "0", "2", "Site|Tree", "0", "ENDBLK",
                    "0", "BLOCK", "8", "0", "2", "Callout", "0", "ENDBLK",
                    "0", "ENDSEC", "0", "EOF"
                });
                using (var picker = new frmLabelBlockforViews())
                {
                    picker.AssignNode(dxf);
                    var tree = (AdvTree)Ui.Get(picker, "adTreeChooseBlock");
                    Assert.Equal(new[] { "ViewTitle", "Callout" }, tree.Nodes.Cast<Node>().Select(n => n.Text));
                    // This file is never written, so the second call must clear the earlier list
                    // rather than keep it.
                    picker.AssignNode(Path.Combine(Path.GetDirectoryName(dxf), "Binary.dwg"));
                    Assert.Empty(tree.Nodes.Cast<Node>());
                }
            });
        }

        [Fact]
        public void LoggedError_IsAppendedToTheLogInTemp()
        {
            string log = Path.Combine(Path.GetTempPath(), "SSMPropEditor.log");
            // A new GUID makes the message unique, so lines left in the shared log by earlier runs
            // cannot satisfy the check.
            string mark = Guid.NewGuid().ToString("N");
            ClsLogError.TrackAutoChart("RuleTests->Fails(): ", "boom " + mark);
            Assert.Contains(File.ReadAllLines(log), l => l.Contains("RuleTests->Fails():") && l.EndsWith("boom " + mark));
        }
    }
}
