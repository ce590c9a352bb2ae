/*
 * Drives the Options dialog, licence activation, theme and colour choice, the update check and the
 * help links through their handlers on a shown main form. Dialogs are answered through hooks that
 * act only on the form they expect. What a test saves goes to the current user's registry under
 * Root, and a new form is started to read it back. Each test deletes the keys and values it wrote
 * in a finally block; otherwise the next test would start from those settings and not from the
 * defaults.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Microsoft.Win32;
using Xunit;

namespace AutoCADAutomation.Tests
{
    // H1-H5: the Options dialog, licence activation, theme and colour, the update check and the
    // help links. What is saved is read back by a new main form, as at the next start.
    public class SettingsTests
    {
        /// <summary>
        /// The application's key under HKEY_CURRENT_USER, where settings, recent files and the
        /// licence state are kept.
        /// </summary>
        const string Root = @"SOFTWARE\FENROTOR World\SSMPropEditor";

        /// <summary>
        /// Shows a main form with no file to open; DoEvents runs the handlers queued by showing it
        /// before the test goes on.
        /// </summary>
        static SSMPropEditor Start()
        {
            Program.argument = "";
            var form = new SSMPropEditor();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Raises the click of a named DotNetBar item, as the side menu or ribbon would.
        /// </summary>
        static void Click(object form, string item) => Get<BaseItem>(form, item).RaiseClick();

        static T Get<T>(object form, string name) => (T)Ui.Get(form, name);

        [Fact]
        public void Options_SavedWithOk_AreReadAtTheNextStart()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst());
                // Acts only on the Options dialog; clearing the hook first keeps any dialog it
                // opens from being handled again.
                Ui.Dialogs = f =>
                {
                    if (!(f is frmSettings)) return false;
                    Ui.Dialogs = null;
                    Get<CheckBoxX>(f, "chkShowTooltips").Checked = false;
                    Get<CheckBoxX>(f, "chkShowTreeTooltips").Checked = false;
                    Get<CheckBoxX>(f, "chkBackupWithoutAsking").Checked = true;
                    Get<CheckBoxX>(f, "chkViewDrawingPreview").Checked = false;
                    Get<CheckBoxX>(f, "chkEnableVault").Checked = true;
                    Get<ComboBox>(f, "cboDateFormat").Text = "dd.MM.yyyy";
                    Ui.Click(f, "btnOK_Click");
                    return true;
                };
                try
                {
                    Click(form, "sideNavOptions");
                    // The tooltip and preview choices take effect at once on the open form.
                    Assert.False(Get<SuperTooltip>(form, "superTooltipSSM2").Enabled);
                    Assert.False(Get<Control>(form, "previewPanel").Visible);
                    SampleSet.Close(form);

                    Ui.Shown.Clear();
                    string dst = SampleSet.MakeDst();
                    // A new set opened by a new form, which reads the settings back as at the next
                    // start.
                    var again = SampleSet.Open(dst);
                    var settings = Get<frmSettings>(again, "frmSettings");
                    // Backing up without asking is stored as backup type 1, and the tooltip choice
                    // as the text no.
                    Assert.Equal(("no", 1, false, false, "dd.MM.yyyy"), (settings.strShowTooltips, settings.iBackFileType,
                        settings.bShowSheetSetTreeViewTooltips, settings.bViewDrawingPreview, settings.DateFormat));
                    Assert.False(Get<SuperTooltip>(again, "superTooltipSSM2").Enabled);
                    Assert.False((bool)Ui.Get(again, "bShowSheetSetTreeTooltip"));
                    Assert.False(Get<Control>(again, "previewPanel").Visible);
                    // Enabling the vault shows the open-from-vault item.
                    Assert.True(Get<BaseItem>(again, "sideNavOpenFromVault").Visible);
                    // The backup was made on opening, and no message mentioned it.
                    Assert.True(File.Exists(Path.ChangeExtension(dst, ".bak")));
                    Assert.DoesNotContain(Ui.Shown, s => s.Contains("Sample.bak"));
                    SampleSet.Close(again);
                }
                finally
                {
                    Ui.Dialogs = null;
                    // Removes every key and value the dialog saved, so later tests start from the
                    // defaults.
                    foreach (string key in new[] { "ToolTips", "BackupCanBeCreated", "AdvancePaths", "ShowFoundPath" })
                        Registry.CurrentUser.DeleteSubKeyTree(Root + "\\" + key, false);
                    using (var root = Registry.CurrentUser.OpenSubKey(Root, true))
                        foreach (string value in new[] { "bShowSheetSetTreeTooltip", "bViewDrawingPreview", "DateFormat", "bEnableVault" })
                            root.DeleteValue(value, false);
                }
            });
        }

        [Fact]
        public void Options_RefuseABadDateFormat_AndDefaultSettingsDeleteWhatWasSaved()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst());
                Ui.Shown.Clear();
                string refused = "SSMPropEditor: The date format is not valid.";
                bool clicked = false;
                // OK with a format DateTime cannot use: the message shows and the dialog stays open.
                Ui.Dialogs = f =>
                {
                    if (!(f is frmSettings)) return false;
                    if (!clicked)
                    {
                        clicked = true;
                        Get<CheckBoxX>(f, "chkShowTooltips").Checked = false;
                        // A lone percent sign is not a usable custom date format in .NET, so
                        // formatting a date with it throws.
                        Get<ComboBox>(f, "cboDateFormat").Text = "%";
                        // OK is queued with BeginInvoke, so the click runs inside the dialog's own
                        // message loop after the dialog is shown.
                        f.BeginInvoke((Action)(() => Ui.Click(f, "btnOK_Click")));
                    }
                    return !Ui.Shown.Contains(refused);
                };
                try { Click(form, "sideNavOptions"); }
                finally { Ui.Dialogs = null; }
                Assert.Equal(refused, Ui.Shown[0]);
                Assert.StartsWith("Options: ", Ui.Shown[1]);
                // Nothing was saved: the setting is empty and the registry holds no DateFormat
                // value.
                Assert.Equal(string.Empty, Get<frmSettings>(form, "frmSettings").DateFormat);
                Assert.Null(Registry.GetValue("HKEY_CURRENT_USER\\" + Root, "DateFormat", null));

                // Default settings, confirmed: every saved setting goes, the recent files too.
                Assert.NotEqual(string.Empty, Get<Control>(form, "btnRecent1").Text);
                clicked = false;
                // The first time the dialog appears, a click on Default settings is queued;
                // clicked keeps it from being queued again.
                Ui.Dialogs = f =>
                {
                    if (!(f is frmSettings)) return false;
                    if (!clicked) f.BeginInvoke((Action)(() => Ui.Click(f, "btnDefaultSettings_Click")));
                    return clicked = true;
                };
                // This Yes confirms the reset.
                Ui.Answers.Enqueue(DialogResult.Yes);
                try { Click(form, "sideNavOptions"); }
                finally { Ui.Dialogs = null; }
                Assert.Equal(string.Empty, Get<Control>(form, "btnRecent1").Text);
                // The main form saves the two options it always saves after the dialog, now the defaults.
                Assert.Null(Registry.CurrentUser.OpenSubKey(Root + @"\RecButtonNames"));
                // Only FirstRun is left as a value at the key's root.
                Assert.Equal(new[] { "FirstRun" }, Registry.CurrentUser.OpenSubKey(Root).GetValueNames());
                Assert.Equal("yes", Registry.GetValue(@"HKEY_CURRENT_USER\" + Root + @"\ToolTips", "strShowTooltips", null));
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void ActivateLicense_RefusesTheKey_AndStaysNotRegistered()
        {
            Ui.Run(() =>
            {
                var form = SampleSet.Open(SampleSet.MakeDst());
                Ui.Shown.Clear();
                string asked = null;
                Ui.Dialogs = f =>
                {
                    // The activation prompt is recognised by its text box; the text typed into it
                    // is not a valid key.
                    var box = f.Controls.OfType<TextBox>().FirstOrDefault();
                    if (box == null) return false;
                    Ui.Dialogs = null;
                    asked = f.Text;
                    box.Text = "typed text";
                    f.DialogResult = DialogResult.OK;
                    return true;
                };
                try { Click(form, "sideNavActivateLicense"); }
                finally { Ui.Dialogs = null; }
                Assert.Equal("License Activation", asked);
                // The refusal is reported and the form stays unregistered, so Apply stays
                // disabled.
                Assert.Contains(Ui.Shown, s => s.StartsWith("License Activation: Not registered"));
                Assert.False((bool)Ui.Get(form, "regOK"));
                Assert.False(Get<BaseItem>(form, "btnApply").Enabled);
                SampleSet.Close(form);
            });
        }

        [Fact]
        public void CustomColourAndTheme_AreKeptAtTheNextStart()
        {
            Ui.Run(() =>
            {
                // Starts and ends without a saved custom colour, so a leftover value cannot decide
                // the result.
                Registry.CurrentUser.DeleteSubKeyTree(Root + @"\FormBackColor2", false);
                try
                {
                    var form = Start();
                    Ui.Shown.Clear();
                    // The colour the picker's dialog returns becomes its SelectedColor.
                    Get<ColorPickerDropDown>(form, "colorPickerCustom").SelectedColor = Color.Teal;
                    // The next form finds this colour again, so it has been stored by the time
                    // this form is disposed.
                    form.Dispose();

                    form = Start();
                    var picker = Get<ColorPickerDropDown>(form, "colorPickerCustom");
                    Assert.Equal(Color.Teal.ToArgb(), picker.SelectedColor.ToArgb());
                    // A saved custom colour also comes back checked, with no error message at
                    // start.
                    Assert.True(picker.Checked);
                    Assert.DoesNotContain(Ui.Shown, s => s.Contains("Error"));

                    // Choosing a theme replaces the custom colour: after a restart the theme is
                    // checked and applied, and the picker is empty.
                    Click(form, "buttonStyleOffice2010Blue");
                    form.Dispose();

                    form = Start();
                    Assert.True(Get<ButtonItem>(form, "buttonStyleOffice2010Blue").Checked);
                    Assert.Equal(eStyle.Office2010Blue, StyleManager.Style);
                    Assert.Equal(Color.Empty, Get<ColorPickerDropDown>(form, "colorPickerCustom").SelectedColor);
                    form.Dispose();
                }
                finally { Registry.CurrentUser.DeleteSubKeyTree(Root + @"\FormBackColor2", false); }
            });
        }

        [Fact]
        public void CheckForUpdate_WithoutNetwork_ShowsTheError()
        {
            Ui.Run(() =>
            {
                var form = Start();
                Ui.Shown.Clear();
                // No network is reachable, so the request fails; the first message is the error
                // and the second names the WebException.
                Click(form, "buttonCheckForUpdate");
                Assert.StartsWith("SSMPropEditor: Error: ", Ui.Shown[0]);
                Assert.Contains("WebException", Ui.Shown[1]);
                form.Dispose();
            });
        }

        [Fact]
        public void HelpLinks_StartTheWebsiteAndTheDocumentationAddresses()
        {
            Ui.Run(() =>
            {
                // Mono starts an address with the shell by first running it as a program found on
                // PATH; a script under that name in a folder put first on PATH records the call.
                string bin = Ui.TempDir(), log = Path.Combine(bin, "started.txt");
                // For each page, a script is placed under a folder path that repeats the address
                // split at its slashes, starting with a folder named https:. Running the address
                // as a relative path from bin therefore finds it, and the script appends the path
                // it was started as.
                foreach (string page in new[] { "ssmpropeditor", "ssmpropeditor-documentation" })
                {
                    string script = Path.Combine(bin, "https:", "vendor.example", page);
                    Directory.CreateDirectory(Path.GetDirectoryName(script));
                    File.WriteAllText(script, "#!/bin/sh\necho \"$0\" >> '" + log + "'\n");
                    // The script must be executable to run; chmod runs without the shell, and the
                    // test waits for it to finish.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x \"" + script + "\"") { UseShellExecute = false }).WaitForExit();
                }
                string path = Environment.GetEnvironmentVariable("PATH");
                // Puts bin first so these scripts are found before anything else on PATH.
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                var form = SampleSet.Open(SampleSet.MakeDst());
                try
                {
                    Click(form, "btnJTBSSM");
                    Click(form, "btnJTBSSMDoc");
                    // The programs start asynchronously, so the test waits until both lines are in
                    // the log.
                    Ui.WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 2, 10);
                }
                finally { Environment.SetEnvironmentVariable("PATH", path); }
                // The text before https: is cut off, and ordering by length puts the shorter
                // address first whichever run finished first.
                Assert.Equal(new[] { "https://vendor.example/ssmpropeditor", "https://vendor.example/ssmpropeditor-documentation" },
                    File.ReadAllLines(log).Select(l => l.Substring(l.IndexOf("https:"))).OrderBy(l => l.Length));
                SampleSet.Close(form);
            });
        }
    }
}
