using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AutoCADAutomation.All_Forms;
using DevComponents.DotNetBar;
using Xceed.Grid.Reporting;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // G1 and G2: the Export tab's report buttons (there in read-only mode too, as here, not
    // registered), with the sheet set selected (the sheet grids empty), open the sheet set
    // report dialog; its "Sheet Set Properties" button designs or previews the report of the
    // sheet set grid.
    public class ReportTests
    {
        // Clicks the button of the report dialog once (after the timer tick, so the dialogs it
        // opens are seen too) and hands those to next; each is closed when next returns false.
        // The report dialog is then answered Cancel.
        static Func<Form, bool> ClickThen(string button, Func<Form, bool> next)
        {
            bool clicked = false;
            return f =>
            {
                if (f is frmSheetsetSpecifyReport)
                {
                    if (clicked) return false;
                    clicked = true;
                    f.BeginInvoke((Action)(() => Ui.Click(f, button)));
                    return true;
                }
                if (next(f)) return true;
                f.DialogResult = DialogResult.Cancel;
                return true;
            };
        }

        static void SelectSheetSet(SSMPropEditor form)
        {
            SampleSet.Tree(form).SelectedNode = SampleSet.Tree(form).Nodes[0];
            Ui.WaitFor(() => ((Xceed.Grid.GridControl)Ui.Get(form, "gridSheetSetProp")).DataRows.Count > 0);
        }

        [Fact]
        public void CreateGridReport_OffersTheSavedStyles_AndPreviewsWithOne()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst());
                SelectSheetSet(form);
                string styles = Application.UserAppDataPath + @"\Xceed report styles\";
                if (Directory.Exists(styles)) Directory.Delete(styles, true);
                string title = null, preview = null;
                string[] offered = null;
                // The designer offers the saved styles; one is picked and previewed.
                Ui.Dialogs = ClickThen("btnSheetsetProperties_Click", f =>
                {
                    if (!(f is GenerateReportForm)) { preview = f.Text; return false; }
                    if (offered != null) return preview == null;
                    title = f.Controls.OfType<TextBox>().Single().Text;
                    var list = f.Controls.OfType<ListBox>().Single();
                    offered = list.Items.Cast<string>().ToArray();
                    list.SelectedItem = "SteelBlue";
                    f.BeginInvoke((Action)(() => f.Controls.OfType<Button>().First(b => b.Text == "Preview").PerformClick()));
                    return true;
                });
                try { ((ButtonItem)Ui.Get(form, "btnCreateGridReport")).RaiseClick(); }
                finally { Ui.Dialogs = null; }

                Assert.Equal("Sheet Set Properties", title);
                Assert.Equal(8, Directory.GetFiles(styles, "*.xml").Length);
                Assert.Equal(new[] { "(Grid)", "Contemporary", "CorporateAerated", "CorporateCompact", "CorporateConfidential",
                    "CorporateLined", "SoftGray", "SteelBlue", "Typewriter" }, offered);
                Assert.Equal("Print preview - Sheet Set Properties", preview);
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void ReportPreview_DrawsTheGridOnLandscapePages_WithoutAPrinter()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst());
                SelectSheetSet(form);
                Ui.Shown.Clear();
                string title = null;
                System.Drawing.Size[] pages = null;
                Ui.Dialogs = ClickThen("btnSheetsetProperties_Click", f =>
                {
                    title = f.Text;
                    pages = f.Controls[0].Controls.OfType<PictureBox>().Select(p => p.Image.Size).ToArray();
                    return false;
                });
                try { ((ButtonItem)Ui.Get(form, "btnReportPreview")).RaiseClick(); }
                finally { Ui.Dialogs = null; }

                Assert.Equal("Print preview - Sheet Set Properties", title);
                Assert.Single(pages);
                Assert.True(pages[0].Width > pages[0].Height);
                Assert.DoesNotContain(Ui.Shown, s => s.Contains("Error"));
                SampleSet.Close(form);
            });
        }
    }
}
