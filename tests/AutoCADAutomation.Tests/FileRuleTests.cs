/*
 * Checks two file rules against real files and the current user's registry. ClassDSTXML turns a
 * .dst into XML and back, returning an empty string on success or a message when it refuses.
 * addRecentFilenames keeps recent sheet sets on nine buttons and stores each path under its file
 * name.
 */
using System.IO;
using System.Linq;
using AutoCADAutomation.All_Classes;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // The .dst byte encoding (ClassDSTXML) and the recent sheet set list (addRecentFilenames).
    public class FileRuleTests
    {
        [Fact]
        public void DstToXmlAndBack_GivesEveryByteBack_SameOrMissingFilesAreRefused()
        {
            string dir = Ui.TempDir();
            string dst = Path.Combine(dir, "a.dst"), xml = Path.Combine(dir, "a.xml"), back = Path.Combine(dir, "b.dst");
            var c = new ClassDSTXML();

            // Holds every byte value once, so a round trip that drops or alters any byte fails the
            // equality below.
            byte[] all = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(dst, all);
            Assert.Equal("", c.DSTtoXML(dst, xml));
            Assert.Equal("", c.XMLtoDST(xml, back));
            Assert.Equal(all, File.ReadAllBytes(back));

            // The sample set must convert to exactly the bytes of the stored Sample.xml, which
            // fixes the output format and not just reversibility.
            string sample = SampleSet.MakeDst(dir);
            Assert.Equal("", c.DSTtoXML(sample, xml));
            Assert.Equal(File.ReadAllBytes(SampleSet.DataFile("Sample.xml")), File.ReadAllBytes(xml));

            Assert.Equal("The files must be different", c.DSTtoXML(dst, dst));
            Assert.Equal("The files must be different", c.XMLtoDST(xml, xml));
            string missing = Path.Combine(dir, "none.dst");
            Assert.Equal(missing + " does not exist", c.DSTtoXML(missing, xml));
            Assert.Equal(missing + " does not exist", c.XMLtoDST(missing, back));
        }

        // Opening a set puts it first on the nine recent buttons; a button's text, less its
        // "N. " prefix, names the stored path its click opens (SSMPropEditor.btnRecent1_Click).
        [Fact]
        public void RecentList_NewestFirst_NineAtMost_EachButtonFindsItsPath()
        {
            Ui.Run(() =>
            {
                var buttons = Enumerable.Range(0, 9).Select(i => new ButtonX()).ToArray();
                string dir = Ui.TempDir();
                // Ten adds overflow nine buttons, so S1 falls off; re-adding S5 moves it to the
                // front without a duplicate.
                for (int i = 1; i <= 10; i++)
                    addRecentFilenames.UpdateRecentDSTFiles("S" + i + ".dst", Path.Combine(dir, "S" + i + ".dst"), buttons);
                addRecentFilenames.UpdateRecentDSTFiles("S5.dst", Path.Combine(dir, "S5.dst"), buttons);
                Assert.Equal(new[] { "S5", "S10", "S9", "S8", "S7", "S6", "S4", "S3", "S2" }.Select((s, i) => "&" + (i + 1) + ". " + s + ".dst"),
                    buttons.Select(b => b.Text));

                addRecentFilenames.LoadRecentSheetSets(buttons);
                using (var paths = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RecentDocPath"))
                {
                    Assert.All(buttons, b =>
                    {
                        // The prefix "&1. " is four characters, so Remove(0, 3) leaves " S5.dst"
                        // and Trim gives "S5.dst"; this holds only for one-digit numbers, which
                        // nine buttons keep.
                        string name = b.Text.Remove(0, 3).Trim();
                        Assert.Equal(Path.Combine(dir, name), paths.GetValue(name));
                    });
                }
                // Clears the whole settings key so the next run starts empty; false means no error
                // if it is already gone.
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\FENROTOR World\SSMPropEditor", false);
            });
        }
    }
}
