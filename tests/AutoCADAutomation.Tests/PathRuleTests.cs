using System.IO;
using AutoCADAutomation.All_Classes;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // The drawing preview joins the sheet's drawing name with the sheet set's folder through
    // DwgPathHelper, and reads the embedded thumbnail with ThumbnailReader.
    public class PathRuleTests
    {
        [Fact]
        public void SafeCombine_PutsTheFileNameInTheFolderOfTheBase()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sets");
            Assert.Equal(Path.Combine(dir, "A-01.dwg"), DwgPathHelper.SafeCombine(Path.Combine(dir, "Project.dst"), "sub/A-01.dwg"));
            Assert.Equal("/abs/B-02.dwg", DwgPathHelper.SafeCombine(dir, "/abs/B-02.dwg|DWG|Gen R04"));
            Assert.Equal("C-03.dwg", DwgPathHelper.SafeCombine("", "C-03.dwg"));
        }

        [Fact]
        public void ThumbnailReader_ReturnsNullForAFileWithoutPreview()
        {
            string f = Path.GetTempFileName();
            var bytes = new byte[64];
            bytes[13] = 0; // stream table at offset 20, holding 0 streams
            File.WriteAllBytes(f, bytes);
            try { Assert.Null(ThumbnailReader.GetBitmap(f)); }
            finally { File.Delete(f); }
        }
    }
}
