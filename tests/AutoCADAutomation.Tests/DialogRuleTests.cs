/*
 * Checks rules the program's own dialogs keep. One test covers which answer of the apply and
 * checkout alerts is remembered with "don't show again". Another covers how the settings form
 * saves to the current user's registry, reloads in a new form and deletes it on defaults. A third
 * checks that the pickers' formatted strings reach the XML and split back. Answer drives a modal
 * dialog from inside its own message loop; static flags and registry keys outlive a test, so each
 * test resets them at its end.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar.Controls;
using Microsoft.Win32;
using Xceed.Grid;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // The rules the own dialogs hold that the jobs rest on.
    public class DialogRuleTests
    {
        // Shows the dialog modally, ticks "don't show again" and clicks the answer.
        static void Answer(Form alert, string button)
        {
            // The handler removes itself on first use, so a later ShowDialog of the same form is
            // not answered automatically.
            EventHandler click = null;
            click = (s, e) =>
            {
                alert.VisibleChanged -= click;
                // BeginInvoke posts the tick and click so they run inside ShowDialog's modal loop,
                // after the dialog has become visible.
                alert.BeginInvoke((Action)(() =>
                {
                    ((CheckBoxX)Ui.Get(alert, "chkDontShowAgain")).Checked = true;
                    Ui.Click(alert, button);
                }));
            };
            alert.VisibleChanged += click;
            // Blocks until the posted click closes the dialog.
            alert.ShowDialog();
        }

        [Fact]
        public void Alerts_RememberDontShowAgain_OnlyWithTheAnswerThatSkipsThem()
        {
            Ui.Run(() =>
            {
                try
                {
                    var apply = new frmApplyAlert();
                    // No with the box ticked is not remembered for the apply alert.
                    Answer(apply, "btnNo_Click");
                    Assert.True(apply.bNo);
                    Assert.False(frmApplyAlert.bDontShowAgain);
                    // Yes on the same form clears the earlier No, and it is the answer that sets
                    // the static flag.
                    Answer(apply, "btnYes_Click");
                    Assert.True(apply.bYes && !apply.bNo);
                    Assert.True(frmApplyAlert.bDontShowAgain);
                    apply.ShowDialog();   // closed unanswered: no answer left from before
                    Assert.False(apply.bYes || apply.bNo);

                    // The checkout alert remembers the opposite answer: No, not Yes.
                    var checkout = new frmCheckoutConfirmAlert();
                    Answer(checkout, "btnYes_Click");
                    Assert.True(checkout.bYes);
                    Assert.False(frmCheckoutConfirmAlert.bDontShowAgain);
                    Answer(checkout, "btnNo_Click");
                    Assert.True(checkout.bNo && !checkout.bYes);
                    Assert.True(frmCheckoutConfirmAlert.bDontShowAgain);
                }
                finally { frmApplyAlert.bDontShowAgain = frmCheckoutConfirmAlert.bDontShowAgain = false; }
            });
        }

        /// <summary>
        /// Registry path under the current user where the settings form keeps its values; the
        /// settings test deletes this whole tree at its end.
        /// </summary>
        const string Root = @"SOFTWARE\FENROTOR World\SSMPropEditor";

        [Fact]
        public void Settings_SavedUnderTheMainFormsKeys_ReloadedByTheNext_DefaultsDeleteThem()
        {
            Ui.Run(() =>
            {
                var settings = new frmSettings();
                settings.Show();
                ((CheckBoxX)Ui.Get(settings, "chkShowTooltips")).Checked = false;
                ((CheckBoxX)Ui.Get(settings, "chkShowTreeTooltips")).Checked = false;
                ((CheckBoxX)Ui.Get(settings, "chkBackupWithoutAsking")).Checked = true;
                var format = (ComboBox)Ui.Get(settings, "cboDateFormat");
                // "%" is not a usable date format, so OK must refuse and save nothing.
                format.Text = "%";
                Ui.Click(settings, "btnOK_Click");
                Assert.Equal("yes", settings.strShowTooltips);   // an invalid format keeps everything
                format.Text = "dd.MM.yyyy";
                Ui.Click(settings, "btnOK_Click");

                // The tooltip choice is stored as "yes"/"no" in the ToolTips subkey, the tree
                // tooltip flag as a bool in the root key that reads back as "False".
                Assert.Equal("no", Registry.CurrentUser.OpenSubKey(Root + @"\ToolTips").GetValue("strShowTooltips"));
                Assert.Equal("False", Registry.CurrentUser.OpenSubKey(Root).GetValue("bShowSheetSetTreeTooltip").ToString());
                // A newly constructed form already holds what the first one saved.
                var next = new frmSettings();
                Assert.Equal("no", next.strShowTooltips);
                Assert.False(next.bShowSheetSetTreeViewTooltips);
                // Backing up without asking is stored as backup type 1; defaults give 0.
                Assert.Equal(1, next.iBackFileType);
                Assert.Equal("dd.MM.yyyy", next.DateFormat);

                // Answers the confirmation that resetting to defaults asks.
                Ui.Answers.Enqueue(DialogResult.Yes);
                Ui.Click(next, "btnDefaultSettings_Click");
                Assert.True(next.bRegDeleted);
                Assert.Null(Registry.CurrentUser.OpenSubKey(Root + @"\ToolTips"));
                var fresh = new frmSettings();
                Assert.Equal("yes", fresh.strShowTooltips);
                Assert.Equal(0, fresh.iBackFileType);
                Assert.Equal("", fresh.DateFormat);
                settings.Dispose();
                // Removes what is left so other tests start from defaults; false keeps a missing
                // key from throwing.
                Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            });
        }

        /// <summary>
        /// First row whose property cell is exactly the name; First throws if there is none.
        /// </summary>
        static Xceed.Grid.DataRow Row(GridControl grid, string name) =>
            grid.DataRows.Cast<Xceed.Grid.DataRow>().First(r => (string)r.Cells[0].Value == name);

        // What each picker hands back is written into the sheet-set grid cell, saved into the
        // XML and shown again in the same form, which the picker splits back into the choice.
        [Fact]
        public void PickerValues_LandInTheXml_AndSplitBackIntoTheChoice()
        {
            Ui.Run(() =>
            {
                var doc = GridRuleTests.Sample();
                // Five fresh grids that ShowSheetSetProperties fills and SaveSheetSetProperties
                // reads back, always passed in the same order.
                var grids = Enumerable.Range(0, 5).Select(i => new GridControl()).ToArray();
                var sheetSet = new clsShowSheetSetProperties { strDstPathName = "/sets/Sample.dst" };
                sheetSet.ShowSheetSetProperties(doc, true, grids[0], grids[1], grids[2], grids[3], grids[4]);

                // The template path holds parentheses, so the later split must not cut at "(x86)".
                string template = frmSheetCreationTemplate.FormatTemplate("D (24x36)", "/t/Program (x86)/a.dwt");
                // A named block is written as name(path), an unnamed one as the bare path, and the
                // blank entry is dropped: "Tag(/b/c.dwg);/b/d.dwg".
                string callouts = frmCalloutBlocks.JoinBlocks(new[] { frmCalloutBlocks.FormatBlock("Tag", "/b/c.dwg"), " ", frmCalloutBlocks.FormatBlock("", "/b/d.dwg") });
                // Locations are trimmed and empty ones dropped before joining with semicolons.
                string models = frmModelView.JoinLocations(new[] { " /m/one.dwg ", "", "/m/two.dwg" });
                Assert.Equal("Tag(/b/c.dwg);/b/d.dwg", callouts);
                Assert.Equal("/m/one.dwg;/m/two.dwg", models);
                Row(grids[3], "Sheet creation template").Cells[1].Value = template;
                Row(grids[0], "Callout blocks").Cells[1].Value = callouts;
                Row(grids[0], "Model view").Cells[1].Value = models;
                sheetSet.SaveSheetSetProperties(doc, grids[0], grids[1], grids[2], grids[3], grids[4]);

                XmlNode layout = doc.SelectSingleNode("//AcSmSheetSet/AcSmAcDbLayoutReference[@propname='DefDwtLayout']");
                Assert.Equal("D (24x36)", layout.SelectSingleNode("AcSmProp[@propname='Name']").InnerText);
                Assert.Equal("/t/Program (x86)/a.dwt", layout.SelectSingleNode("AcSmProp[@propname='FileName']").InnerText);
                // The unnamed block has no Name property, so ?. yields null and its pair reads
                // "|/b/d.dwg".
                Assert.Equal(new[] { "Tag|/b/c.dwg", "|/b/d.dwg" }, doc.SelectNodes("//AcSmCalloutBlocks/AcSmAcDbBlockRecordReference").Cast<XmlNode>()
                    .Select(b => b.SelectSingleNode("AcSmProp[@propname='Name']")?.InnerText + "|" + b.SelectSingleNode("AcSmProp[@propname='FileName']").InnerText));

                // Refills the grids from the saved XML, so the splits work on what was written
                // rather than on the strings set above.
                sheetSet.ShowSheetSetProperties(doc, true, grids[0], grids[1], grids[2], grids[3], grids[4]);
                frmSheetCreationTemplate.SplitTemplate((string)Row(grids[3], "Sheet creation template").Cells[1].Value, out string name, out string path);
                Assert.Equal(new[] { "D (24x36)", "/t/Program (x86)/a.dwt" }, new[] { name, path });
                Assert.Equal(new[] { "Tag(/b/c.dwg)", "/b/d.dwg" }, frmCalloutBlocks.SplitBlocks((string)Row(grids[0], "Callout blocks").Cells[1].Value));
                Assert.Equal(new[] { "/m/one.dwg", "/m/two.dwg" }, frmModelView.SplitLocations((string)Row(grids[0], "Model view").Cells[1].Value));
            });
        }
    }
}
