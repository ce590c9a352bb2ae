using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using DevComponents.DotNetBar;
using OfficeOpenXml;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // Export tab and Import tab: sheet, sheet-set and subset data to and from
    // text and .xlsx files, chosen in the save and open dialogs.
    public class ExportImportTests
    {
        static void Press(SSMPropEditor form, string button) => ((ButtonItem)Ui.Get(form, button)).RaiseClick();

        // Presses the button and types the file name into the file dialog it opens.
        static string WithFile(SSMPropEditor form, string button, string file)
        {
            Ui.FileNames.Clear();
            Ui.FileNames.Enqueue(file);
            Press(form, button);
            Assert.Empty(Ui.FileNames);
            return file;
        }

        static string DocXml(SSMPropEditor form) => ((XmlDocument)Ui.Get(form, "Doc")).DocumentElement.OuterXml;

        static string[] Lines(string txt) => File.ReadAllLines(txt, Encoding.Unicode);

        static ExcelWorksheet Sheet(ExcelPackage p) => p.Workbook.Worksheets.First();

        static string[] Row(ExcelWorksheet ws, int r) =>
            Enumerable.Range(1, ws.Dimension.End.Column).Select(c => ws.Cells[r, c].Text).ToArray();

        // Changes a value in an exported file the way a user edits it.
        static void Edit(string file, string from, string to)
        {
            if (file.EndsWith(".txt")) { File.WriteAllText(file, File.ReadAllText(file).Replace(from, to), Encoding.Unicode); return; }
            using (var p = new ExcelPackage(new FileInfo(file)))
            {
                foreach (var c in Sheet(p).Cells[Sheet(p).Dimension.Address].Where(c => c.Text == from)) c.Value = to;
                p.Save();
            }
        }

        static void Run(Action<SSMPropEditor, string> test, bool licensed = false)
        {
            Ui.Run(() =>
            {
                string dst = SampleSet.MakeDst();
                var form = SampleSet.Open(dst, licensed);
                Ui.Shown.Clear();
                try { test(form, Path.GetDirectoryName(dst)); }
                finally { SampleSet.Close(form); }
            });
        }

        [Fact]
        public void SheetDataToText_WritesTheHeaderAndOneLinePerSheet()
        {
            Run((form, dir) =>
            {
                // A-101's bag holds a property beside its custom property values.
                var bag = ((XmlDocument)Ui.Get(form, "Doc")).SelectSingleNode("//AcSmCustomPropertyBag[@ID='{00000000-0000-0000-0000-000000000103}']");
                bag.AppendChild(bag.FirstChild.FirstChild.Clone());
                var lines = Lines(WithFile(form, "btnExportSheetDataToText", Path.Combine(dir, "s.txt")));
                Assert.Equal("Internal ID (do not edit)" + string.Concat(Enumerable.Repeat("\tSheet Properties", 17)) + "\tCustom Properties", lines[0]);
                Assert.StartsWith("Sheet ID\tSheet number\tSheet title\tDescription\tInclude for Publish", lines[1]);
                Assert.Equal(6, lines.Length);
                Assert.StartsWith("{00000000-0000-0000-0000-000000000201}\tS-201\tFoundation Plan\tFoundations\tNo\t1\t", lines[4]);
                Assert.EndsWith("\tStructural\tS-201.dwg\tS-201 Foundation Plan\t.\\\t.\\\t \t \t \t \tMK", lines[4]);
            });
        }

        [Fact]
        public void SheetDataToExcel_WritesTheSameTableToAWorkbook()
        {
            Run((form, dir) =>
            {
                using (var p = new ExcelPackage(new FileInfo(WithFile(form, "btnExportSheetDataToExcel", Path.Combine(dir, "s.xlsx")))))
                {
                    var ws = Sheet(p);
                    Assert.Equal(new[] { "Internal ID (do not edit)", "Sheet Properties" }, Row(ws, 1).Take(2));
                    Assert.Equal("Custom Properties", ws.Cells[1, 19].Text);
                    Assert.Equal("Checked By", ws.Cells[2, 19].Text);
                    Assert.Equal(new[] { "{00000000-0000-0000-0000-000000000211}", "S-202", "Roof Framing" }, Row(ws, 6).Take(3));
                    Assert.Equal("MK", ws.Cells[6, 19].Text);
                }
            });
        }

        [Fact]
        public void SheetSetDataToText_WritesEachTableWithItsProperties()
        {
            Run((form, dir) =>
            {
                var lines = Lines(WithFile(form, "btnExportSheetSetDataToText", Path.Combine(dir, "ss.txt")));
                Assert.Equal(new[] { "Sheet Set Properties", "Property\tValue", "Name\tSample" }, lines.Take(3));
                Assert.Contains("Project name\tHarbour Office", lines);
                Assert.Contains("Sheet Set Custom Properties", lines);
                Assert.Contains("Client\tHarbour Board", lines);
                Assert.Contains(Ui.Shown, m => m.Contains("exported successfully"));
                Ui.Shown.Clear();
                Press(form, "btnExportSheetSetDataToText");   // the save dialog cancelled: no file, no success
                Assert.DoesNotContain(Ui.Shown, m => m.Contains("exported successfully"));
            });
        }

        [Fact]
        public void SheetSetDataToExcel_WritesTableNamePropertyAndValue()
        {
            Run((form, dir) =>
            {
                using (var p = new ExcelPackage(new FileInfo(WithFile(form, "btnExportSheetSetDataToExcel", Path.Combine(dir, "ss.xlsx")))))
                {
                    var rows = Enumerable.Range(1, Sheet(p).Dimension.End.Row).Select(r => Row(Sheet(p), r)).ToList();
                    Assert.Equal(new[] { "", "Property", "Value" }, rows[0]);
                    Assert.Contains(rows, r => r.SequenceEqual(new[] { "Project Control Properties", "Project name", "Harbour Office" }));
                    Assert.Contains(rows, r => r.SequenceEqual(new[] { "Sheet Set Custom Properties", "Client", "Harbour Board" }));
                }
            });
        }

        [Fact]
        public void SubsetDataToText_WritesEverySubset()
        {
            Run((form, dir) =>
            {
                var lines = Lines(WithFile(form, "btnExportSubsetDataToText", Path.Combine(dir, "sub.txt")));
                Assert.Equal(new[] { "Subset Properties", "Property\tValue", "Subset Name\tArchitectural", "Description\tPlans" }, lines.Take(4));
                int s = Array.IndexOf(lines, "Subset Name\tStructural");
                Assert.True(s > 0);
                Assert.Equal("Description\tFrames", lines[s + 1]);
                Ui.Shown.Clear();
                Press(form, "btnExportSubsetDataToText");   // the save dialog cancelled: no success
                Assert.DoesNotContain(Ui.Shown, m => m.Contains("exported successfully"));
            });
        }

        [Fact]
        public void SubsetDataToExcel_WritesEverySubset()
        {
            Run((form, dir) =>
            {
                using (var p = new ExcelPackage(new FileInfo(WithFile(form, "btnExportSubsetDataToExcel", Path.Combine(dir, "sub.xlsx")))))
                {
                    var rows = Enumerable.Range(1, Sheet(p).Dimension.End.Row).Select(r => Row(Sheet(p), r)).ToList();
                    Assert.Equal(new[] { "Property", "Value" }, rows[1]);
                    int s = rows.FindIndex(r => r.SequenceEqual(new[] { "Subset Name", "Structural" }));
                    Assert.Equal(new[] { "Description", "Frames" }, rows[s + 1]);
                }
            });
        }

        // An exported file, with one value changed, imported again: the sheet set is as it
        // was but for that value (compared as XML). Subsets carry the two properties their grid
        // writes (Publish Sheets in Subset, Prompt for Template) as they do once applied.
        [Theory]
        [InlineData("btnExportSheetDataToText", "btnImportSheetDataFromText", "s.txt", "Foundations", "Footings")]
        [InlineData("btnExportSheetDataToExcel", "btnImportSheetDataFromExcel", "s.xlsx", "Roof Framing", "Roof Plan")]
        [InlineData("btnExportSheetSetDataToText", "btnImportSheetSetDataFromText", "ss.txt", "Harbour Office", "Harbour Tower")]
        [InlineData("btnExportSheetSetDataToExcel", "btnImportSheetSetDataFromExcel", "ss.xlsx", "Harbour Board", "Port Board")]
        [InlineData("btnExportSubsetDataToText", "btnImportSubsetDataFromText", "sub.txt", "Frames", "Steel")]
        [InlineData("btnExportSubsetDataToExcel", "btnImportSubsetDataFromExcel", "sub.xlsx", "Plans", "Layouts")]
        public void ImportOfAnEditedExport_ChangesOnlyTheEditedValue(string export, string import, string file, string from, string to)
        {
            Run((form, dir) =>
            {
                var doc = (XmlDocument)Ui.Get(form, "Doc");
                foreach (XmlElement subset in doc.SelectNodes("//AcSmSubset"))
                    foreach (string prop in new[] { "DwfType", "PromptForTemplate" })
                    {
                        var e = (XmlElement)subset.InsertAfter(doc.CreateElement("AcSmProp"), subset.SelectSingleNode("AcSmProp[@propname='Desc']"));
                        e.SetAttribute("propname", prop); e.SetAttribute("vt", "8"); e.InnerText = "No";
                    }
                string before = DocXml(form);
                Edit(WithFile(form, export, Path.Combine(dir, file)), from, to);
                WithFile(form, import, Path.Combine(dir, file));
                Assert.Equal(before.Replace(">" + from + "<", ">" + to + "<"), DocXml(form));
                Assert.NotEqual(before, DocXml(form));
            });
        }

        [Fact]
        public void SheetImports_RejectAFileWithoutTheSubsetColumn_ASheetNotInTheSet_OrSheetDataForTheSet()
        {
            Run((form, dir) =>
            {
                string before = DocXml(form);
                string txt = WithFile(form, "btnExportSheetDataToText", Path.Combine(dir, "s.txt"));
                string xlsx = WithFile(form, "btnExportSheetDataToExcel", Path.Combine(dir, "s.xlsx"));
                WithFile(form, "btnImportSheetSetDataFromText", txt);
                Assert.Contains("The file holds sheet data. Select a file exported as sheet set data.", Ui.Shown.Last());
                Edit(txt, "\tSubset\t", "\tGroup\t");
                WithFile(form, "btnImportSheetDataFromText", txt);
                Assert.Contains("You are importing old version exported text file", Ui.Shown.Last());
                Edit(xlsx, "{00000000-0000-0000-0000-000000000101}", "{00000000-0000-0000-0000-000000000999}");
                WithFile(form, "btnImportSheetDataFromExcel", xlsx);
                Assert.Contains("The file holds no sheets of this sheet set", Ui.Shown.Last());
                Assert.Equal(before, DocXml(form));
            });
        }

        // The text import reads the lines that follow the export's "Internal ID (do not edit)"
        // header, wherever it stands, and nothing from a file without it.
        [Fact]
        public void SheetTextImport_ReadsWhatFollowsTheInternalIdHeader()
        {
            Run((form, dir) =>
            {
                string before = DocXml(form);
                string txt = WithFile(form, "btnExportSheetDataToText", Path.Combine(dir, "s.txt"));
                Edit(txt, "Foundations", "Footings");
                Edit(txt, "Internal ID (do not edit)", "Internal ID");
                WithFile(form, "btnImportSheetDataFromText", txt);
                Assert.Equal(before, DocXml(form));
                Edit(txt, "Internal ID", "Sheets of Sample\r\nInternal ID (do not edit)");
                WithFile(form, "btnImportSheetDataFromText", txt);
                Assert.Equal(before.Replace(">Foundations<", ">Footings<"), DocXml(form));
            });
        }

        // With "rename layout/drawing file to match the sheet title" set, the Excel import renames
        // an edited sheet's layout and file. A renamed sheet whose drawing lookup fails (here on a
        // relative path of "\") is listed in the missing-drawings dialog.
        [Fact]
        public void ExcelSheetImport_AppliesTheRenameRules_AndListsDrawingsItCannotFind()
        {
            Run((form, dir) =>
            {
                SSMPropEditor.bchkLSheetTitle = SSMPropEditor.bchkLPrefixwithSheetnumber = SSMPropEditor.bchkDSheetTitle = true;
                try
                {
                    string xlsx = WithFile(form, "btnExportSheetDataToExcel", Path.Combine(dir, "s.xlsx"));
                    Edit(xlsx, "Roof Framing", "Roof Plan");
                    WithFile(form, "btnImportSheetDataFromExcel", xlsx);
                    var layout = ((XmlDocument)Ui.Get(form, "Doc")).SelectSingleNode("//AcSmSheet[@ID='{00000000-0000-0000-0000-000000000211}']/AcSmAcDbLayoutReference");
                    Assert.Equal("S-202 Roof Plan", layout.SelectSingleNode("AcSmProp[@propname='Name']").InnerText);
                    Assert.Equal(".\\Roof Plan.dwg", layout.SelectSingleNode("AcSmProp[@propname='FileName']").InnerText);
                    Assert.DoesNotContain(Ui.Shown, s => s.StartsWith("Missing DWG Files"));
                    Edit(xlsx, "Roof Plan", "Roof Framing Plan");
                    Edit(xlsx, ".\\", "\\");
                    WithFile(form, "btnImportSheetDataFromExcel", xlsx);
                    Assert.Contains(Ui.Shown, s => s.StartsWith("Missing DWG Files") && s.Contains("S-202-Roof Framing Plan (Roof Framing Plan.dwg)"));
                }
                finally { SSMPropEditor.bchkLSheetTitle = SSMPropEditor.bchkLPrefixwithSheetnumber = SSMPropEditor.bchkDSheetTitle = false; }
            });
        }
    }
}
