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
        // Clicks the button of the report dialog once (after the timer tick, so the dialog it
        // opens is seen too), hands that dialog to last and closes it; the report dialog is then
        // answered Cancel.
        static Func<Form, bool> ClickThen(string button, Action<Form> last)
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
                last(f);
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
        public void CreateGridReport_OffersTheSavedStyles()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst());
                SelectSheetSet(form);
                string styles = Application.UserAppDataPath + @"\Xceed report styles\";
                if (Directory.Exists(styles)) Directory.Delete(styles, true);
                Form designer = null;
                string[] offered = null;
                string title = null;
                Ui.Dialogs = ClickThen("btnSheetsetProperties_Click", f =>
                {
                    designer = f;
                    title = f.Controls.OfType<TextBox>().Single().Text;
                    offered = f.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
                });
                try { ((ButtonItem)Ui.Get(form, "btnCreateGridReport")).RaiseClick(); }
                finally { Ui.Dialogs = null; }

                Assert.IsType<GenerateReportForm>(designer);
                Assert.Equal("Sheet Set Properties", title);
                Assert.Equal(8, Directory.GetFiles(styles, "*.xml").Length);
                Assert.Equal(new[] { "(Grid)", "Contemporary", "CorporateAerated", "CorporateCompact", "CorporateConfidential",
                    "CorporateLined", "SoftGray", "SteelBlue", "Typewriter" }, offered);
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
