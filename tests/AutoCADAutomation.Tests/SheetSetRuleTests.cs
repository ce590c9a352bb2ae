/*
 * Drives clsShowSheetSetProperties the way the main form does, on the sample XML from
 * GridRuleTests. Show fills five new grids from the document, Save writes their cells back, and
 * Value finds a cell by the property name in its first column, so each test reads and edits the
 * grids as a user would before it checks the XML. The round-trip tests compare whole OuterXml
 * strings, so any change that the show-save or export-import path makes to an untouched element
 * makes them fail. The layout rename test needs no UI and checks only the error text that each
 * missing prerequisite leaves on the ClsLayoutInfo.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using AutoCADAutomation.All_Classes;
using Xceed.Grid;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // The sheet set's own properties through clsShowSheetSetProperties, called as the main form
    // calls it: the five grids, the export tables, the import table and the layout rename.
    public class SheetSetRuleTests
    {
        static GridControl[] Show(clsShowSheetSetProperties sheetSet, XmlDocument doc)
        {
            // Every caller passes this same array to Save, so a cell edited in g[k] is written
            // back from the grid it was shown in.
            var g = Enumerable.Range(0, 5).Select(i => new GridControl()).ToArray();
            sheetSet.ShowSheetSetProperties(doc, true, g[0], g[1], g[2], g[3], g[4]);
            return g;
        }

        static void Save(clsShowSheetSetProperties sheetSet, XmlDocument doc, GridControl[] g) =>
            sheetSet.SaveSheetSetProperties(doc, g[0], g[1], g[2], g[3], g[4]);

        /// <summary>
        /// First throws if no row's first cell holds the name, so a renamed property fails here and
        /// not at a later assertion. The Cell itself is returned so that callers can both read and
        /// assign its Value.
        /// </summary>
        static Cell Value(GridControl grid, string name) =>
            grid.DataRows.Cast<Xceed.Grid.DataRow>().First(r => (string)r.Cells[0].Value == name).Cells[1];

        /// <summary>
        /// Only direct children of an AcSmSheetSet element are matched, which is why the
        /// sheet-level check builds its own XPath.
        /// </summary>
        static string Text(XmlDocument doc, string path) => doc.SelectSingleNode("//AcSmSheetSet/" + path).InnerText;

        [Fact]
        public void ShowThenSave_LeavesTheXml_AnEditLandsInItsElement()
        {
            Ui.Run(() =>
            {
                var doc = GridRuleTests.Sample();
                // Captured before Show so that the first Save can be shown to change nothing when
                // no cell was edited.
                string before = doc.OuterXml;
                var sheetSet = new clsShowSheetSetProperties { strDstPathName = Path.Combine(Ui.TempDir(), "Sample.dst") };
                var g = Show(sheetSet, doc);
                Assert.Equal("Harbour Office", Value(g[1], "Project name").Value);
                Save(sheetSet, doc, g);
                // With no edits, a show-then-save must leave the serialized document byte for byte
                // as it was.
                Assert.Equal(before, doc.OuterXml);

                Value(g[1], "Project phase").Value = "Tender";
                Value(g[4], "Client").Value = "Port Authority";
                Value(g[2], "Checked By").Value = "RS";
                Save(sheetSet, doc, g);
                Assert.Equal("Tender", Text(doc, "AcSmProp[@propname='ProjectPhase']"));
                // An unedited property next to the edited one keeps its sample value.
                Assert.Equal("Stage 2", Text(doc, "AcSmProp[@propname='ProjectMilestone']"));
                Assert.Equal("Port Authority", Text(doc, "AcSmCustomPropertyBag/AcSmCustomPropertyValue[@propname='Client']/AcSmProp[@propname='Value']"));
                Assert.Equal("RS", Text(doc, "AcSmCustomPropertyBag/AcSmCustomPropertyValue[@propname='Checked By']/AcSmProp[@propname='Value']"));
                // The sheet's own Checked By keeps its value, so the set-level edit lands only in
                // the set's bag.
                Assert.Equal("JD", doc.SelectSingleNode("//AcSmSheet/AcSmCustomPropertyBag/AcSmCustomPropertyValue[@propname='Checked By']/AcSmProp[@propname='Value']").InnerText);
            });
        }

        // The import gets the rows of all five export tables in one table (SSMPropEditor.ExportImportButtons.cs).
        [Fact]
        public void ExportThenImport_GivesTheSameXml_ARowTheSetLacksIsSkipped()
        {
            Ui.Run(() =>
            {
                var doc = GridRuleTests.Sample();
                string original = doc.OuterXml;
                var sheetSet = new clsShowSheetSetProperties { strDstPathName = Path.Combine(Ui.TempDir(), "Sample.dst") };
                // Five empty tables that getSheetValues fills through ref, one for each grid's
                // rows.
                DataTable a = new DataTable(), b = new DataTable(), c = new DataTable(), d = new DataTable(), e = new DataTable();
                sheetSet.getSheetValues(doc, ref a, ref b, ref c, ref d, ref e, true);

                var import = sheetSet.getTableStructure();
                // The rows are copied before any edit, so the import table carries the original
                // values, taken by column position.
                foreach (DataTable t in new[] { a, b, c, d, e })
                    foreach (System.Data.DataRow r in t.Rows) import.Rows.Add(r[0], r[1], r[2]);
                import.Rows.Add("Not a property of this set", "x", true);

                var g = Show(sheetSet, doc);
                // One edit in each of four grids, so the import has to restore values across all
                // of them.
                Value(g[0], "Description").Value = "Changed";
                Value(g[1], "Project number").Value = "P-999";
                Value(g[4], "Client").Value = "Someone else";
                Value(g[3], "Prompt for template").Value = "Yes";
                Save(sheetSet, doc, g);
                Assert.NotEqual(original, doc.OuterXml);

                // The extra row names no property of the set; the equality below shows that it was
                // skipped and nothing was added or changed.
                sheetSet.ImportSheetValues(doc, import);
                Assert.Equal(original, doc.OuterXml);
            });
        }

        [Fact]
        public void RenameLayout_SaysWhatIsMissing_DrawingOrConsole()
        {
            string dir = Ui.TempDir();
            string dwg = Path.Combine(dir, "A-101.dwg");
            var sheetSet = new clsShowSheetSetProperties();

            var info = new ClsLayoutInfo { strOldLytName = "Layout1", strNewLytName = "A-101 Plan", strDrawingLocation = dwg };
            // No file exists at the path yet, so the drawing check fails first and reports the
            // path in quotes.
            sheetSet.RenameLayoutOnDrawingFile(info);
            Assert.False(info.RenameStatus);
            Assert.Equal("Drawing file not found: \"" + dwg + "\"", info.strLytRnmErrorDesc);

            // An empty file is enough to pass the existence check, which moves the failure on to
            // the console check.
            File.WriteAllText(dwg, "");
            // A static of the form, so this value also holds for later tests in the same process.
            SSMPropEditor.strAcCoreConsolePath = string.Empty;
            sheetSet.RenameLayoutOnDrawingFile(info);
            Assert.False(info.RenameStatus);
            Assert.Equal("AutoCAD console (accoreconsole.exe) not found: layout \"Layout1\" in \"" + dwg + "\" was not renamed", info.strLytRnmErrorDesc);
        }
    }
}
