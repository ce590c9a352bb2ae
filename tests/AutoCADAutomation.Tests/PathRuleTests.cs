/*
 * Pins four small rules with plain inputs. They cover joining a drawing name with the set's folder
 * and reading the preview image from a drawing's header. They also cover ordering sheet nodes by
 * number, and naming a layout and drawing file from a sheet's number and title. The sort and
 * rename rules read static flags on SSMPropEditor, so each test that sets them resets them in a
 * finally block for the tests after it.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using AutoCADAutomation.All_Classes;
using DevComponents.AdvTree;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // The drawing preview joins the sheet's drawing name with the sheet set's folder through
    // DwgPathHelper, and reads the embedded thumbnail with ThumbnailReader. The tree sorts order
    // sheet numbers through CompareNaturalSort; the Excel sheet import names layouts and files
    // through RenameRuleService.
    public class PathRuleTests
    {
        [Fact]
        public void SafeCombine_PutsTheFileNameInTheFolderOfTheBase()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sets");
            // The base is a .dst file, so its folder is used, and any folder in the drawing name
            // is dropped: only A-01.dwg lands in it.
            Assert.Equal(Path.Combine(dir, "A-01.dwg"), DwgPathHelper.SafeCombine(Path.Combine(dir, "Project.dst"), "sub/A-01.dwg"));
            // A rooted name is kept as it stands, and the text from the first vertical bar on is
            // cut off.
            Assert.Equal("/abs/B-02.dwg", DwgPathHelper.SafeCombine(dir, "/abs/B-02.dwg|DWG|Gen R04"));
            // With an empty base, the file name comes back alone.
            Assert.Equal("C-03.dwg", DwgPathHelper.SafeCombine("", "C-03.dwg"));
        }

        [Fact]
        public void ThumbnailReader_ReturnsNullForAFileWithoutPreview()
        {
            string f = Path.GetTempFileName();
            // All 64 bytes are zero, so the table offset read at 13 is 0 and the count read at 20
            // is 0.
            var bytes = new byte[64];
            bytes[13] = 0; // stream table at offset 20, holding 0 streams
            File.WriteAllBytes(f, bytes);
            try { Assert.Null(ThumbnailReader.GetBitmap(f)); }
            finally { File.Delete(f); }
        }

        // The layout GetBitmap parses: at 13 the offset of the stream table (from 20); there a
        // count byte, then entries of type byte, offset and size; a type 6 entry is a PNG image.
        [Fact]
        public void ThumbnailReader_ReadsThePngPreviewStream()
        {
            byte[] png;
            using (var image = new Bitmap(3, 2))
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                png = ms.ToArray();
            }
            string f = Path.GetTempFileName();
            using (var w = new BinaryWriter(File.Create(f)))
            {
                w.Write(new byte[13]);
                // This int takes bytes 13 to 16, and the three bytes below fill 17 to 19, so the
                // count byte sits at 20.
                w.Write(0);                      // table right at 20
                w.Write(new byte[3]);
                w.Write((byte)2);                // two streams: a header, then the image
                // Each entry is 9 bytes: a type byte, a 4-byte offset and a 4-byte size; this
                // first one is type 1 with zero offset and size.
                w.Write((byte)1); w.Write(0); w.Write(0);
                w.Write((byte)6); w.Write(39); w.Write(png.Length);
                w.Write(png);                    // at 20 + 1 + 2 * 9 = 39
            }
            try
            {
                // A 3 by 2 size proves the bytes at 39 were decoded as the PNG written above.
                using (var thumb = ThumbnailReader.GetBitmap(f))
                    Assert.Equal(new Size(3, 2), thumb.Size);
            }
            finally { File.Delete(f); }
        }

        /// <summary>
        /// Sorts the names as child nodes with the comparer the sheet tree uses; each tag's
        /// DisplayValue carries the same text as its node.
        /// </summary>
        static string[] SortedSheets(params string[] names)
        {
            var parent = new Node();
            foreach (string n in names)
                parent.Nodes.Add(new Node(n) { Tag = new TreeTagItem { DisplayValue = n } });
            parent.Nodes.Sort(new AdvTreeSortTitleNumberIComparer());
            return parent.Nodes.Cast<Node>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void SheetNumberSort_NumbersByValue_LettersByText_FlagTurnsTheOrder()
        {
            try
            {
                SSMPropEditor.iSortFlag = 1;
                // With flag 1, numbers compare by value, so A-9 comes before A-10 and A-100, and
                // the letter part decides between A and B.
                Assert.Equal(new[] { "A-9 - Plan", "A-10 - Plan", "A-100 - Site", "B-2 - Roof" },
                    SortedSheets("A-10 - Plan", "B-2 - Roof", "A-9 - Plan", "A-100 - Site"));
                SSMPropEditor.iSortFlag = 0;
                // Flag 0 gives the exact reverse order.
                Assert.Equal(new[] { "B-2 - Roof", "A-100 - Site", "A-10 - Plan", "A-9 - Plan" },
                    SortedSheets("A-10 - Plan", "B-2 - Roof", "A-9 - Plan", "A-100 - Site"));
            }
            finally { SSMPropEditor.iSortFlag = 0; }
        }

        /// <summary>
        /// Applies the rename rules to a layout named Layout1 and a file named old.dwg and returns
        /// only their new names; any change to the number and title is dropped.
        /// </summary>
        static string[] Rename(string number, string title)
        {
            string layout = "Layout1", file = "old.dwg";
            RenameRuleService.ApplyRenameRules(ref number, ref title, ref layout, ref file);
            return new[] { layout, file };
        }

        [Fact]
        public void RenameRules_TitleWithOrWithoutNumber_OnlyWhereChecked()
        {
            try
            {
                // With no flag set, neither name changes.
                Assert.Equal(new[] { "Layout1", "old.dwg" }, Rename("A-1", "Plan"));
                SSMPropEditor.bchkLSheetTitle = true;
                // The layout takes the title with its spaces trimmed.
                Assert.Equal(new[] { "Plan", "old.dwg" }, Rename("A-1", " Plan "));
                SSMPropEditor.bchkLPrefixwithSheetnumber = SSMPropEditor.bchkDSheetTitle = SSMPropEditor.bchkDPrefixwithSheetnumber = true;
                // With the prefix and drawing-file flags, the number leads the title after one
                // space, and the file name gets the .dwg extension.
                Assert.Equal(new[] { "A-1 Plan", "A-1 Plan.dwg" }, Rename("A-1", "Plan"));
                // A blank number adds no prefix and no leading space.
                Assert.Equal(new[] { "Plan", "Plan.dwg" }, Rename(" ", "Plan"));
            }
            finally
            {
                SSMPropEditor.bchkLSheetTitle = SSMPropEditor.bchkLPrefixwithSheetnumber = false;
                SSMPropEditor.bchkDSheetTitle = SSMPropEditor.bchkDPrefixwithSheetnumber = false;
            }
        }
    }
}
