/*
 * Holds the program's options in fields that are loaded from the current user's registry when the
 * dialog is constructed. The fields are copied into the checkboxes and the date box each time the
 * dialog becomes visible. They are copied back and saved only after OK passes the date format
 * check. Most flags are saved through clsSaveSettingsToRegistry, while the tree tooltip flag and
 * the date format are written directly on the root key. Default settings wipes the whole root,
 * rewrites FirstRun, resets the fields and the static flags held by other classes, and closes with
 * OK plus two flags the caller can test. The controls are built in code, and their texts are
 * replaced from the localization resources on Load.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace AutoCADAutomation
{
    /// <summary>
    /// The Options dialog. The main form keeps one instance: its fields hold the current options
    /// from construction on, read from the registry keys the main form and
    /// clsSaveSettingsToRegistry use, and OK saves them there. "Default settings" deletes every
    /// saved setting of the program.
    /// </summary>
    public class frmSettings : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Root key under HKEY_CURRENT_USER. ReadValue appends a subkey name to it, and
        /// btnDefaultSettings_Click deletes the whole tree below it.
        /// </summary>
        private const string RegistryRoot = @"SOFTWARE\FENROTOR World\SSMPropEditor";

        /// <summary>
        /// Set only by Default settings and never cleared in this class, so it stays true on this
        /// instance for any later showing.
        /// </summary>
        public bool bDefaultSettingsClicked;
        /// <summary>
        /// Optional. When it is set, OnVisibleChanged attaches the default-settings tooltip through
        /// it each time the dialog is shown.
        /// </summary>
        public SuperTooltip superTooltipFromSSM;
        /// <summary>
        /// Set together with bDefaultSettingsClicked, and only after the registry tree was deleted
        /// and FirstRun rewritten.
        /// </summary>
        public bool bRegDeleted;
        /// <summary>"yes" or "no".</summary>
        public string strShowTooltips = "yes";
        /// <summary>
        /// Backup of the .dst when a sheet set is opened: 0 asks first, 1 makes it without asking.
        /// </summary>
        public int iBackFileType = 0;
        public bool bShowSheetSetTreeViewTooltips = true;
        /// <summary>
        /// Set by OK when "advanced paths" or "show found path" changed; the grids read both from
        /// the registry when they are next filled.
        /// </summary>
        public bool bAdvanceCHKChanged;
        public bool bViewDrawingPreview = true;
        /// <summary>
        /// The .NET date format of "paste date". Empty means yyyy-MM-dd.
        /// </summary>
        public string DateFormat = string.Empty;

        /// <summary>
        /// btnOK_Click compares these with the checkboxes to compute bAdvanceCHKChanged, so they
        /// must still hold the old values at that point.
        /// </summary>
        private bool bAdvancePaths;
        private bool bShowFoundPath;
        // Read where Save, the Vault ribbon group, the title and the grids' TAB key read them.
        private bool bReNameLayout;
        private bool bReNameActualFile;
        private bool bEnableVault;
        private bool bSheetSetpath;
        private bool bTABMovement;

        private System.ComponentModel.IContainer components;
        private CheckBoxX chkShowTooltips;
        private CheckBoxX chkShowTreeTooltips;
        private CheckBoxX chkBackupWithoutAsking;
        private CheckBoxX chkAdvancePaths;
        private CheckBoxX chkShowFoundPath;
        private CheckBoxX chkViewDrawingPreview;
        private CheckBoxX chkReNameLayout;
        private CheckBoxX chkReNameActualFile;
        private CheckBoxX chkEnableVault;
        private CheckBoxX chkSheetSetpath;
        private CheckBoxX chkTABMovement;
        private LabelX lblDateFormat;
        private ComboBox cboDateFormat;
        private ButtonX btnDefaultSettings;
        private ButtonX btnOK;
        private ButtonX btnCancel;

        /// <summary>
        /// GetString returns null for a name missing from the resources, which leaves that
        /// control's text empty.
        /// </summary>
        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #region Constructor
        public frmSettings()
        {
            InitializeComponent();
            // Reading here rather than on Load makes the fields valid before the dialog is ever
            // shown, so they can be read right after construction.
            ReadSettingsFromRegistry();
        }
        #endregion

        #region Settings
        /// <summary>
        /// A format is accepted when DateTime can format with it; empty stands for yyyy-MM-dd.
        /// </summary>
        public static bool IsValidDateFormat(string format)
        {
            // Null or empty is accepted because an empty DateFormat means the yyyy-MM-dd default.
            if (string.IsNullOrEmpty(format))
            {
                return true;
            }
            try
            {
                // Formatting the current time is the test. An unknown single-letter specifier such
                // as "x" throws FormatException, while most other text formats as literals and
                // passes.
                DateTime.Now.ToString(format);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a stored value, or null when its key or value is missing.
        /// </summary>
        private static object ReadValue(string subKey, string valueName)
        {
            // An empty subKey reads from the root key itself, as the tree tooltip flag and
            // DateFormat do.
            string keyPath = subKey == string.Empty ? RegistryRoot : RegistryRoot + "\\" + subKey;
            // OpenSubKey opens the key read-only and returns null when it does not exist. The
            // using block closes it.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                return key == null ? null : key.GetValue(valueName);
            }
        }

        /// <summary>
        /// Missing or unreadable values keep the defaults of the fields.
        /// </summary>
        private void ReadSettingsFromRegistry()
        {
            // One try covers all the reads, so a value that fails to convert also skips every read
            // after it, leaving those fields at their defaults.
            try
            {
                object value = ReadValue("ToolTips", "strShowTooltips");
                if (value != null)
                {
                    // Anything other than "no" counts as "yes", so the field only ever holds those
                    // two values.
                    strShowTooltips = value.ToString() == "no" ? "no" : "yes";
                }
                value = ReadValue("BackupCanBeCreated", "bCanBeCreated");
                if (value != null)
                {
                    // The stored number is taken as is. ShowSettings checks the box only for 1, so
                    // any other value shows as asking first.
                    iBackFileType = Convert.ToInt32(value);
                }
                value = ReadValue(string.Empty, "bShowSheetSetTreeTooltip");
                if (value != null)
                {
                    // Stored as text such as "True". Convert.ToBoolean on a string parses it
                    // case-insensitively and throws on any other text.
                    bShowSheetSetTreeViewTooltips = Convert.ToBoolean(value.ToString());
                }
                value = ReadValue("AdvancePaths", "bAdvancePaths");
                if (value != null)
                {
                    bAdvancePaths = Convert.ToBoolean(value.ToString());
                }
                value = ReadValue("ShowFoundPath", "bShowFoundPath");
                if (value != null)
                {
                    bShowFoundPath = Convert.ToBoolean(value.ToString());
                }
                value = ReadValue(string.Empty, "bViewDrawingPreview");
                if (value != null)
                {
                    bViewDrawingPreview = Convert.ToBoolean(value.ToString());
                }
                // Unlike the reads above, a missing value here sets the field to false. The ??
                // supplies a boxed false, and a stored string is parsed by
                // Convert.ToBoolean(object).
                bReNameLayout = Convert.ToBoolean(ReadValue("ReNameLayout", "bReNameLayout") ?? false);
                bReNameActualFile = Convert.ToBoolean(ReadValue("ReNameActualFile", "bReNameActualFile") ?? false);
                bEnableVault = Convert.ToBoolean(ReadValue(string.Empty, "bEnableVault") ?? false);
                bSheetSetpath = Convert.ToBoolean(ReadValue(string.Empty, "bSheetSetpath") ?? false);
                bTABMovement = Convert.ToBoolean(ReadValue("TABMovement", "bTABMovement") ?? false);
                value = ReadValue(string.Empty, "DateFormat");
                // A stored format that fails IsValidDateFormat is ignored, so DateFormat keeps its
                // empty default.
                if (value != null && IsValidDateFormat(value.ToString()))
                {
                    DateFormat = value.ToString();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the dialog still opens with whatever fields were
                // read before the failure.
                All_Classes.ClsLogError.TrackAutoChart("frmSettings->ReadSettingsFromRegistry(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// The tree tooltip flag and the date format go straight onto the root key, where the main
        /// form's Load reads the tree tooltip flag.
        /// </summary>
        private void SaveSettingsToRegistry()
        {
            clsSaveSettingsToRegistry.SetShowTooltipsCheckBox(strShowTooltips);
            clsSaveSettingsToRegistry.SetCreateBackupCheckBox(iBackFileType);
            clsSaveSettingsToRegistry.SetShowAdvancePathsCheckBox(bAdvancePaths);
            clsSaveSettingsToRegistry.SetShowFoundPathCheckBox(bShowFoundPath);
            clsSaveSettingsToRegistry.SetViewDrawingPreviewCheckBox(bViewDrawingPreview);
            clsSaveSettingsToRegistry.SetRenameLayoutCheckBox(bReNameLayout);
            clsSaveSettingsToRegistry.SetReNameActualFileCheckBox(bReNameActualFile);
            clsSaveSettingsToRegistry.SetEnableVaultCheckBox(bEnableVault);
            clsSaveSettingsToRegistry.SetSheetSetpathCheckBox(bSheetSetpath);
            clsSaveSettingsToRegistry.SetTABMovementCheckBox(bTABMovement);
            // Updates the static copy on SSMPropEditor immediately, so it matches the saved value
            // without a registry read.
            SSMPropEditor.bTABMovement = bTABMovement;
            // CreateSubKey opens the root for writing and recreates it if Default settings deleted
            // it.
            using (RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(RegistryRoot))
            {
                // SetValue stores a bool as its text, "True" or "False", in a string value, which
                // the Convert.ToBoolean read parses back.
                rootKey.SetValue("bShowSheetSetTreeTooltip", bShowSheetSetTreeViewTooltips);
                // An empty DateFormat is stored as an empty string, and reading it back gives the
                // default format.
                rootKey.SetValue("DateFormat", DateFormat);
            }
        }

        private void ShowSettings()
        {
            chkShowTooltips.Checked = strShowTooltips == "yes";
            chkShowTreeTooltips.Checked = bShowSheetSetTreeViewTooltips;
            // Any iBackFileType other than 1 shows unchecked, and OK then saves it as 0.
            chkBackupWithoutAsking.Checked = iBackFileType == 1;
            chkAdvancePaths.Checked = bAdvancePaths;
            chkShowFoundPath.Checked = bShowFoundPath;
            chkViewDrawingPreview.Checked = bViewDrawingPreview;
            chkReNameLayout.Checked = bReNameLayout;
            chkReNameActualFile.Checked = bReNameActualFile;
            chkEnableVault.Checked = bEnableVault;
            chkSheetSetpath.Checked = bSheetSetpath;
            chkTABMovement.Checked = bTABMovement;
            // The empty format is shown as its default text, which OK turns back into an empty
            // string.
            cboDateFormat.Text = string.IsNullOrEmpty(DateFormat) ? "yyyy-MM-dd" : DateFormat;
        }
        #endregion

        #region Events
        private void frmSettings_Load(object sender, EventArgs e)
        {
            // Replaces the English texts set in InitializeComponent. Load fires only once, before
            // the first showing, so the texts are set once.
            this.TitleText = m_ResourceManager.GetString("Options");
            this.chkShowTooltips.Text = m_ResourceManager.GetString("ShowTooltips");
            this.chkShowTreeTooltips.Text = m_ResourceManager.GetString("ShowSheetSetTreeTooltips");
            this.chkBackupWithoutAsking.Text = m_ResourceManager.GetString("BackupWithoutAsking");
            this.chkAdvancePaths.Text = m_ResourceManager.GetString("AdvancePaths");
            this.chkShowFoundPath.Text = m_ResourceManager.GetString("ShowFoundPath");
            this.chkViewDrawingPreview.Text = m_ResourceManager.GetString("ViewDrawingPreview");
            this.chkReNameLayout.Text = m_ResourceManager.GetString("RenameLayoutsOnSave");
            this.chkReNameActualFile.Text = m_ResourceManager.GetString("RenameDrawingFilesOnSave");
            this.chkEnableVault.Text = m_ResourceManager.GetString("EnableVault");
            this.chkSheetSetpath.Text = m_ResourceManager.GetString("SheetSetPathInTitle");
            this.chkTABMovement.Text = m_ResourceManager.GetString("TABMovement");
            this.lblDateFormat.Text = m_ResourceManager.GetString("PasteDateFormat");
            this.btnDefaultSettings.Text = m_ResourceManager.GetString("DefaultSettings");
            this.btnOK.Text = m_ResourceManager.GetString("OKbutton");
            this.btnCancel.Text = m_ResourceManager.GetString("Cancel");
        }

        /// <summary>
        /// The same instance is shown each time, so the controls are set from the fields whenever
        /// it is shown; Cancel therefore drops any change.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Controls are refreshed only when the dialog becomes visible, not when it is hidden.
            if (this.Visible)
            {
                ShowSettings();
                if (superTooltipFromSSM != null)
                {
                    // The tooltip is rebuilt on every showing from the same resource strings the
                    // confirmation message box uses.
                    superTooltipFromSSM.SetSuperTooltip(btnDefaultSettings, new SuperTooltipInfo(m_ResourceManager.GetString("DefaultSettings"), "", m_ResourceManager.GetString("DefaultSettingsConfirm"), null, null, eTooltipColor.System));
                }
            }
            base.OnVisibleChanged(e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The trimmed text is both validated and saved, so leading or trailing spaces never
            // reach the stored format.
            string format = cboDateFormat.Text.Trim();
            if (!IsValidDateFormat(format))
            {
                MessageBoxEx.Show(m_ResourceManager.GetString("InvalidDateFormat"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning without setting DialogResult keeps the dialog open with the user's
                // edits and leaves every field as it was.
                return;
            }
            // Must run before the fields are overwritten below. For example, a field that is false
            // with its box now checked gives true, while checking and then unchecking the box
            // before OK gives false.
            bAdvanceCHKChanged = chkAdvancePaths.Checked != bAdvancePaths || chkShowFoundPath.Checked != bShowFoundPath;

            strShowTooltips = chkShowTooltips.Checked ? "yes" : "no";
            bShowSheetSetTreeViewTooltips = chkShowTreeTooltips.Checked;
            iBackFileType = chkBackupWithoutAsking.Checked ? 1 : 0;
            bAdvancePaths = chkAdvancePaths.Checked;
            bShowFoundPath = chkShowFoundPath.Checked;
            bViewDrawingPreview = chkViewDrawingPreview.Checked;
            bReNameLayout = chkReNameLayout.Checked;
            bReNameActualFile = chkReNameActualFile.Checked;
            bEnableVault = chkEnableVault.Checked;
            bSheetSetpath = chkSheetSetpath.Checked;
            bTABMovement = chkTABMovement.Checked;
            // The default text is stored as empty, so "yyyy-MM-dd" and empty mean the same. Any
            // other valid text, such as "dd.MM.yyyy", is stored as typed.
            DateFormat = format == "yyyy-MM-dd" ? string.Empty : format;
            try
            {
                // A save failure is reported, but the dialog still closes with OK and the fields
                // already changed, so this instance can hold values the registry lacks.
                SaveSettingsToRegistry();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Setting DialogResult closes a dialog shown with ShowDialog, which then returns OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Deletes every saved setting (window layout, recent files, options, Vault folder) and
        /// returns to the defaults. FirstRun is written back so the first-run message stays away.
        /// </summary>
        private void btnDefaultSettings_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes leaves both the registry and the fields untouched.
            if (MessageBoxEx.Show(m_ResourceManager.GetString("DefaultSettingsConfirm"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                // Passing false suppresses the exception when the root is missing. Every subkey
                // and value under the root is removed.
                Registry.CurrentUser.DeleteSubKeyTree(RegistryRoot, false);
                // Registry.SetValue with a full path recreates the root key and stores FirstRun as
                // a DWORD 1.
                Registry.SetValue("HKEY_CURRENT_USER\\" + RegistryRoot, "FirstRun", 1, RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure the fields and flags keep their values, and the dialog stays open.
                return;
            }
            // Computed from the old values before the reset. It is true when either path option
            // was on, since both become false.
            bAdvanceCHKChanged = bAdvancePaths || bShowFoundPath;
            // These values match the field initializers and the false that
            // ReadSettingsFromRegistry uses for missing values.
            strShowTooltips = "yes";
            iBackFileType = 0;
            bShowSheetSetTreeViewTooltips = true;
            bAdvancePaths = false;
            bShowFoundPath = false;
            bViewDrawingPreview = true;
            DateFormat = string.Empty;
            bReNameLayout = bReNameActualFile = bEnableVault = bSheetSetpath = bTABMovement = false;
            SSMPropEditor.bTABMovement = false;
            // Static flags held by other forms are reset too, because they live outside this
            // instance's fields.
            frmApplyAlert.bDontShowAgain = false;
            frmCheckoutConfirmAlert.bDontShowAgain = false;

            bDefaultSettingsClicked = true;
            bRegDeleted = true;
            // Closes with OK without calling SaveSettingsToRegistry, so the root holds only
            // FirstRun at this point. The two flags above let the caller tell this case from a
            // normal OK.
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one option row 380 wide and 23 high at left 12. InitializeComponent passes tops
        /// 26 apart, from 10 to 270, with the tab order following the top.
        /// </summary>
        private CheckBoxX NewCheckBox(string name, string text, int top, int tabIndex)
        {
            CheckBoxX checkBox = new CheckBoxX();
            checkBox.Location = new System.Drawing.Point(12, top);
            checkBox.Name = name;
            checkBox.Size = new System.Drawing.Size(380, 23);
            checkBox.TabIndex = tabIndex;
            checkBox.Text = text;
            return checkBox;
        }

        /// <summary>
        /// All buttons share the bottom row at y 358, placed by left and width. For example, OK at
        /// 236 with width 75 ends at 311, leaving 6 pixels before Cancel at 317.
        /// </summary>
        private ButtonX NewButton(string name, string text, int left, int width, int tabIndex, EventHandler click)
        {
            ButtonX button = new ButtonX();
            button.AccessibleRole = AccessibleRole.PushButton;
            button.ColorTable = eButtonColor.OrangeWithBackground;
            button.Location = new System.Drawing.Point(left, 358);
            button.Name = name;
            button.Size = new System.Drawing.Size(width, 23);
            button.TabIndex = tabIndex;
            button.Text = text;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The date combo box keeps the default editable style, so formats beyond the five listed
        /// can be typed, and OK checks them.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkShowTooltips = NewCheckBox("chkShowTooltips", "Show tooltips", 10, 0);
            this.chkShowTreeTooltips = NewCheckBox("chkShowTreeTooltips", "Show tooltips in the sheet set tree", 36, 1);
            this.chkBackupWithoutAsking = NewCheckBox("chkBackupWithoutAsking", "Back up the sheet set (.bak) on open without asking", 62, 2);
            this.chkAdvancePaths = NewCheckBox("chkAdvancePaths", "Show advanced paths", 88, 3);
            this.chkShowFoundPath = NewCheckBox("chkShowFoundPath", "Show found path", 114, 4);
            this.chkViewDrawingPreview = NewCheckBox("chkViewDrawingPreview", "View drawing preview", 140, 5);
            this.chkReNameLayout = NewCheckBox("chkReNameLayout", "Rename layouts in the drawings on save", 166, 6);
            this.chkReNameActualFile = NewCheckBox("chkReNameActualFile", "Rename drawing files on save", 192, 7);
            this.chkEnableVault = NewCheckBox("chkEnableVault", "Enable Vault", 218, 8);
            this.chkSheetSetpath = NewCheckBox("chkSheetSetpath", "Show the sheet set path in the title", 244, 9);
            this.chkTABMovement = NewCheckBox("chkTABMovement", "TAB moves to the next row", 270, 10);
            this.lblDateFormat = new LabelX();
            this.cboDateFormat = new ComboBox();
            this.btnDefaultSettings = NewButton("btnDefaultSettings", "Default settings", 12, 110, 13, this.btnDefaultSettings_Click);
            this.btnOK = NewButton("btnOK", "OK", 236, 75, 14, this.btnOK_Click);
            this.btnCancel = NewButton("btnCancel", "Cancel", 317, 75, 15, this.btnCancel_Click);
            this.SuspendLayout();
            // 
            // lblDateFormat
            // 
            this.lblDateFormat.Location = new System.Drawing.Point(12, 300);
            this.lblDateFormat.Name = "lblDateFormat";
            this.lblDateFormat.Size = new System.Drawing.Size(200, 23);
            this.lblDateFormat.TabIndex = 11;
            this.lblDateFormat.Text = "Date format of paste date";
            // 
            // cboDateFormat
            // 
            this.cboDateFormat.Items.AddRange(new object[] { "yyyy-MM-dd", "dd.MM.yyyy", "dd/MM/yyyy", "MM/dd/yyyy", "d MMMM yyyy" });
            this.cboDateFormat.Location = new System.Drawing.Point(218, 301);
            this.cboDateFormat.Name = "cboDateFormat";
            this.cboDateFormat.Size = new System.Drawing.Size(174, 21);
            this.cboDateFormat.TabIndex = 12;
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 392);
            this.ControlBox = false;
            this.Controls.Add(this.chkShowTooltips);
            this.Controls.Add(this.chkShowTreeTooltips);
            this.Controls.Add(this.chkBackupWithoutAsking);
            this.Controls.Add(this.chkAdvancePaths);
            this.Controls.Add(this.chkShowFoundPath);
            this.Controls.Add(this.chkViewDrawingPreview);
            this.Controls.Add(this.chkReNameLayout);
            this.Controls.Add(this.chkReNameActualFile);
            this.Controls.Add(this.chkEnableVault);
            this.Controls.Add(this.chkSheetSetpath);
            this.Controls.Add(this.chkTABMovement);
            this.Controls.Add(this.lblDateFormat);
            this.Controls.Add(this.cboDateFormat);
            this.Controls.Add(this.btnDefaultSettings);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new EventHandler(this.frmSettings_Load);
            this.ResumeLayout(false);
        }
    }
}
