/*
 * Tests three grid rules against a fresh copy of the sample sheet set. The first steps a value in
 * the sheet-set grid. The second shows and saves properties across several subsets. The third
 * numbers sheets with a prefix, start, step, padding and suffix. Each test builds its own grids
 * and documents, so no test sees another's edits. The sheet-index test sets static ClsDataObject
 * options and puts them back in a finally block, since every test in the run shares them.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Xceed.Grid;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // The rules under the grid jobs: increment value (clsIncrementValue), the subset grid
    // (clsShowSubsetProperties) and sheet indexing (ClsSheetIndexingPast).
    public class GridRuleTests
    {
        /// <summary>
        /// IDs of the two subsets in Sample.xml; the XPath helpers below match them against the ID
        /// attribute of AcSmSubset.
        /// </summary>
        const string Architectural = "{00000000-0000-0000-0000-000000000100}";
        const string Structural = "{00000000-0000-0000-0000-000000000200}";

        /// <summary>
        /// Loads Sample.xml anew on every call, so edits made by one test never reach another;
        /// PasteRuleTests reuses it for the same reason.
        /// </summary>
        public static XmlDocument Sample()
        {
            var doc = new XmlDocument();
            doc.Load(SampleSet.DataFile("Sample.xml"));
            return doc;
        }

        // A grid with the one property row the sheet-set grid shows, its value cell current.
        static GridControl OneRowGrid(string value)
        {
            var grid = new GridControl();
            grid.Columns.Add(new Column("Property", typeof(string)));
            grid.Columns.Add(new Column("Value", typeof(string)));
            var row = grid.DataRows.AddNew();
            row.Cells[0].Value = "Project phase";
            row.Cells[1].Value = value;
            row.EndEdit();
            // Leaves the value cell current; the incremented value is read back from this same
            // cell.
            grid.CurrentCell = row.Cells[1];
            return grid;
        }

        /// <summary>
        /// Runs one increment on a one-row sheet-set grid and returns the new value. The browse
        /// path only supplies a folder: an increment_value.txt there turns the step into a list
        /// lookup. The flag, with the grid in the third of the eight argument places, makes the
        /// sheet-set grid the one changed; the other seven places share one empty grid.
        /// </summary>
        static string Increment(string dir, string value)
        {
            var grid = OneRowGrid(value);
            var inc = new clsIncrementValue { strBrowseTextBox = Path.Combine(dir, "Sample.dst"), bSheetSetGridClicked = true };
            GridControl other = new GridControl();
            inc.IncrementValue(other, other, grid, other, other, other, other, other);
            return (string)grid.DataRows[0].Cells[1].Value;
        }

        [Fact]
        public void Increment_StepsNumbersLettersAndMixed_OrTakesTheNextLineOfTheList()
        {
            Ui.Run(() =>
            {
                string dir = Ui.TempDir();
                // Worked steps: 9 carries into a new digit, giving 10; in A-19 only the trailing
                // number moves, giving A-20; in A9 the carry runs from the digit into the letter,
                // giving B0; in az it runs between lowercase letters, giving ba.
                Assert.Equal("10", Increment(dir, "9"));
                Assert.Equal("A-20", Increment(dir, "A-19"));
                Assert.Equal("B0", Increment(dir, "A9"));
                Assert.Equal("ba", Increment(dir, "az"));
                Assert.Equal("a", Increment(dir, "0"));

                // Once the list file sits beside the set, a value found on one line becomes the
                // next line's text. The quotes round Review are dropped both when matching and in
                // the result. C2 is on no line, so it still steps as a value.
                File.WriteAllLines(Path.Combine(dir, "increment_value.txt"), new[] { "Draft", "\"Review\"", "Final" });
                Assert.Equal("Review", Increment(dir, "Draft"));
                Assert.Equal("Final", Increment(dir, "Review"));
                Assert.Equal("C3", Increment(dir, "C2"));
            });
        }

        /// <summary>
        /// Value cell of the first row whose label equals name; First throws if no row has that
        /// label, which fails the test.
        /// </summary>
        static string Row(GridControl grid, string name) =>
            (string)grid.DataRows.Cast<Xceed.Grid.DataRow>().First(r => (string)r.Cells[0].Value == name).Cells[1].Value;

        /// <summary>
        /// Text of one property of one subset, found by the subset's ID attribute and the
        /// property's propname.
        /// </summary>
        static string Prop(XmlDocument doc, string id, string prop) =>
            doc.SelectSingleNode("//AcSmSubset[@ID='" + id + "']/AcSmProp[@propname='" + prop + "']").InnerText;

        [Fact]
        public void Subset_ShowsVariesAcrossSubsets_AndSavesAnEditToEachSelected()
        {
            Ui.Run(() =>
            {
                var doc = Sample();
                var grid = new GridControl();
                var subsets = new clsShowSubsetProperties();
                // With two subsets selected, a row whose values differ between them shows Varies
                // rather than either value.
                subsets.ShowSubsetProperties(doc, true, new[] { Architectural, Structural }, grid);
                Assert.Equal("Varies", Row(grid, "Subset Name"));
                Assert.Equal("Varies", Row(grid, "Description"));

                // Only Description is edited; Subset Name still shows Varies.
                grid.DataRows.Cast<Xceed.Grid.DataRow>().First(r => (string)r.Cells[0].Value == "Description").Cells[1].Value = "Drawings";
                var desc = doc.SelectSingleNode("//AcSmSubset[@ID='" + Architectural + "']/AcSmProp[@propname='Desc']");
                desc.ParentNode.RemoveChild(desc);   // a subset without a description gets its own, its sheets keep theirs
                // Saving writes the edited row to both subsets. Rows still showing Varies leave
                // each subset's own value, as the Name checks below show, and the sheet's Desc
                // under the subset is not touched.
                clsShowSubsetProperties.SaveSubsetProperties(doc, grid, new[] { Architectural, Structural });
                Assert.Equal("Drawings", Prop(doc, Architectural, "Desc"));
                Assert.Equal("Ground floor", doc.SelectSingleNode("//AcSmSheet/AcSmProp[@propname='Desc']").InnerText);
                Assert.Equal("Drawings", Prop(doc, Structural, "Desc"));
                Assert.Equal("Architectural", Prop(doc, Architectural, "Name"));
                Assert.Equal("Structural", Prop(doc, Structural, "Name"));

                // The single-ID overload shows one subset's own values, here including the saved
                // description.
                subsets.ShowSubsetProperties(doc, true, Structural, grid);
                Assert.Equal("Structural", Row(grid, "Subset Name"));
                Assert.Equal("Drawings", Row(grid, "Description"));
            });
        }

        // The copy table holds the checked row of the sheet grid by its label (SetValuestoClsSheetIndexing).
        [Fact]
        public void SheetIndex_WritesPrefixStartStepSuffix_SkipsSheetsNotForPublish()
        {
            Ui.Run(() =>
            {
                var doc = Sample();
                var index = new ClsSheetIndexingPast();
                // The copy tables hold rows by label and value; one sheet row and one custom row
                // are enough here.
                index.dtSheetProperties.Columns.Add("Property");
                index.dtSheetProperties.Columns.Add("Value");
                index.dtSheetProperties.Rows.Add("Sheet number", "A-101");
                index.dtSheetCustomProperties.Columns.Add("Property");
                index.dtSheetCustomProperties.Columns.Add("Value");
                index.dtSheetCustomProperties.Rows.Add("Checked By", "MK");   // a custom row gets its sheet's index too
                try
                {
                    // AllSheet with SelectedSheet off numbers every sheet that goes to publish, in
                    // document order.
                    ClsDataObject.AllSheet = true;
                    ClsDataObject.SelectedSheet = false;
                    ClsDataObject.Prefix = "X-";
                    ClsDataObject.StartNumber = 10;
                    ClsDataObject.Increment = 5;
                    ClsDataObject.padding = 3;
                    ClsDataObject.Suffix = "b";
                    // The DataSet and grids are empty; the values to write come from the two
                    // tables and the static options.
                    index.PasteProperties(doc, new DataSet(), new GridControl(), new GridControl());
                    // Worked numbers: start 10, step 5 and padding 3 give 010 and 015, and with
                    // the prefix and suffix these become X-010b and X-015b. The third sheet is not
                    // for publish, keeps S-201 and takes no number, so the fourth gets X-020b.
                    // Joining every Number property of a sheet also proves that each sheet holds
                    // exactly one.
                    Assert.Equal(new[] { "X-010b", "X-015b", "S-201", "X-020b" },
                        doc.SelectNodes("//AcSmSheet").Cast<XmlNode>().Select(s =>
                            string.Join("|", s.SelectNodes("AcSmProp[@propname='Number']").Cast<XmlNode>().Select(n => n.InnerText))));
                    // Skip(1) leaves out the first Checked By value in document order, so the
                    // other four line up with the four sheets. The indexed sheets get their
                    // sheet's number and the skipped one shows MK.
                    Assert.Equal(new[] { "X-010b", "X-015b", "MK", "X-020b" },
                        doc.SelectNodes("//AcSmCustomPropertyValue[@propname='Checked By']/AcSmProp[@propname='Value']").Cast<XmlNode>().Skip(1).Select(n => n.InnerText));
                }
                finally
                {
                    // Puts the shared static options back to the values the other tests expect.
                    ClsDataObject.AllSheet = false;
                    ClsDataObject.SelectedSheet = true;
                    ClsDataObject.Prefix = ClsDataObject.Suffix = string.Empty;
                    ClsDataObject.StartNumber = ClsDataObject.Increment = 1;
                    ClsDataObject.padding = 0;
                }
            });
        }
    }
}
