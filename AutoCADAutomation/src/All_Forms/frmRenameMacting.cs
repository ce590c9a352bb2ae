/*
 * A settings dialog with two groups of check boxes, one for renaming layouts and one for renaming
 * drawing files. The constructor reads each box's saved state from registry subkeys under the
 * current user. Each later change to a box is copied to a static field on SSMPropEditor and passed
 * to clsSaveSettingsToRegistry right away, so OK and Cancel only close the form. In each group the
 * sheet-title box controls its prefix box.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AutoCADAutomation.All_Forms
{
    public class frmRenameMacting : DevComponents.DotNetBar.Office2007Form
    {
        private const string RegistryKeyPath = @"SOFTWARE\\FENROTOR World\\SSMPropEditor";
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.LabelX lblRename;
        private DevComponents.DotNetBar.LabelX lblRenameDrawingfile;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkLSheetTitle;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkLPrefixwithSheetnumber;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkDSheetTitle;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkDPrefixwithSheetnumber;
        private DevComponents.DotNetBar.ButtonX frmRenameOk;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        public frmRenameMacting()
        {
            InitializeComponent();

            // Loading must follow InitializeComponent, because the check boxes and their
            // CheckedChanged handlers only exist after it runs. Setting Checked here can fire
            // those handlers, which also pushes the loaded values into SSMPropEditor.
            LoadRegistrySettings();
        }
        public void LoadRegistrySettings()
        {
            // Load Rename Layout settings from the registry
            RegistryKey keyll = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RenameLayoutToMatch");
            RegistryKey keylf = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RenameFileToMatch");
            if (keyll != null)
            {
                // The title is set before the prefix, so the title handler has already set the
                // prefix box's Enabled state.
                chkLSheetTitle.Checked = System.Convert.ToBoolean(keyll.GetValue("bLSheetTitle", false).ToString());
                chkLPrefixwithSheetnumber.Checked = System.Convert.ToBoolean(keyll.GetValue("bLPrefixwithSheetnumber", false).ToString());
            }

            // Load Rename Drawing File settings from the registry
            if (keylf != null)
            {
                chkDSheetTitle.Checked = System.Convert.ToBoolean(keylf.GetValue("bDSheetTitle", false).ToString());
                chkDPrefixwithSheetnumber.Checked = System.Convert.ToBoolean(keylf.GetValue("bDPrefixwithSheetnumber", false).ToString());
            }
        }
        private void frmRenameOk_Click(object sender, EventArgs e)
        {
            // Close the form
            this.Close();
        }

        private void frmRenameCancel_Click(object sender, EventArgs e)
        {
            // Close the form
            this.Close();
        }
        private void chkLSheetTitle_CheckedChanged(object sender, EventArgs e)
        {

            SSMPropEditor.bchkLSheetTitle = chkLSheetTitle.Checked;
            clsSaveSettingsToRegistry.SetLayoutSheetTiltleCheckBox(chkLSheetTitle.Checked);
            // For example, unchecking the title disables the prefix box and sets it to false. That
            // change fires the prefix handler, which stores false too.
            chkLPrefixwithSheetnumber.Enabled = chkLSheetTitle.Checked;
            if (!chkLSheetTitle.Checked)
            {
                chkLPrefixwithSheetnumber.Checked = false;
            }
        }

        private void chkLPrefixwithSheetnumber_CheckedChanged(object sender, EventArgs e)
        {
            SSMPropEditor.bchkLPrefixwithSheetnumber = chkLPrefixwithSheetnumber.Checked;
            clsSaveSettingsToRegistry.SetLayoutPrefixwithSheetnumber(chkLPrefixwithSheetnumber.Checked);
        }

        private void chkDSheetTitle_CheckedChanged(object sender, EventArgs e)
        {
            SSMPropEditor.bchkDSheetTitle = chkDSheetTitle.Checked;
            clsSaveSettingsToRegistry.SetDrawingfileSheetTiltleCheckBox(chkDSheetTitle.Checked);
            chkDPrefixwithSheetnumber.Enabled = chkDSheetTitle.Checked;
            if (!chkDSheetTitle.Checked)
            {
                chkDPrefixwithSheetnumber.Checked = false;
            }
        }

        private void chkDPrefixwithSheetnumber_CheckedChanged(object sender, EventArgs e)
        {
            SSMPropEditor.bchkDPrefixwithSheetnumber = chkDPrefixwithSheetnumber.Checked;
            clsSaveSettingsToRegistry.SetDrawingFilePrefixwithSheetnumber(chkDPrefixwithSheetnumber.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Minimum and maximum sizes are equal, so the dialog can't be resized. With ControlBox
        /// off, the OK and Cancel buttons are the only on-form way to close it.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblRename = new DevComponents.DotNetBar.LabelX();
            this.lblRenameDrawingfile = new DevComponents.DotNetBar.LabelX();
            this.chkLSheetTitle = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkLPrefixwithSheetnumber = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkDSheetTitle = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkDPrefixwithSheetnumber = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.frmRenameOk = new DevComponents.DotNetBar.ButtonX();
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // lblRename
            // 
            this.lblRename.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRename.Location = new System.Drawing.Point(13, 12);
            this.lblRename.Name = "lblRename";
            this.lblRename.Size = new System.Drawing.Size(146, 23);
            this.lblRename.TabIndex = 0;
            this.lblRename.Text = "Rename layout to match:";
            // 
            // lblRenameDrawingfile
            // 
            this.lblRenameDrawingfile.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRenameDrawingfile.Location = new System.Drawing.Point(298, 12);
            this.lblRenameDrawingfile.Name = "lblRenameDrawingfile";
            this.lblRenameDrawingfile.Size = new System.Drawing.Size(171, 23);
            this.lblRenameDrawingfile.TabIndex = 1;
            this.lblRenameDrawingfile.Text = "Rename drawing file to match:";
            // 
            // chkLSheetTitle
            // 
            this.chkLSheetTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkLSheetTitle.Location = new System.Drawing.Point(13, 41);
            this.chkLSheetTitle.Name = "chkLSheetTitle";
            this.chkLSheetTitle.Size = new System.Drawing.Size(100, 23);
            this.chkLSheetTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkLSheetTitle.TabIndex = 2;
            this.chkLSheetTitle.Text = "Sheet title";
            this.chkLSheetTitle.CheckedChanged += new System.EventHandler(this.chkLSheetTitle_CheckedChanged);
            // 
            // chkLPrefixwithSheetnumber
            // 
            this.chkLPrefixwithSheetnumber.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkLPrefixwithSheetnumber.Location = new System.Drawing.Point(13, 70);
            this.chkLPrefixwithSheetnumber.Name = "chkLPrefixwithSheetnumber";
            this.chkLPrefixwithSheetnumber.Size = new System.Drawing.Size(151, 23);
            this.chkLPrefixwithSheetnumber.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkLPrefixwithSheetnumber.TabIndex = 3;
            this.chkLPrefixwithSheetnumber.Text = "Prefix with sheet number";
            this.chkLPrefixwithSheetnumber.CheckedChanged += new System.EventHandler(this.chkLPrefixwithSheetnumber_CheckedChanged);
            // 
            // chkDSheetTitle
            // 
            this.chkDSheetTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkDSheetTitle.Location = new System.Drawing.Point(298, 41);
            this.chkDSheetTitle.Name = "chkDSheetTitle";
            this.chkDSheetTitle.Size = new System.Drawing.Size(100, 23);
            this.chkDSheetTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkDSheetTitle.TabIndex = 4;
            this.chkDSheetTitle.Text = "Sheet title";
            this.chkDSheetTitle.CheckedChanged += new System.EventHandler(this.chkDSheetTitle_CheckedChanged);
            // 
            // chkDPrefixwithSheetnumber
            // 
            this.chkDPrefixwithSheetnumber.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkDPrefixwithSheetnumber.Location = new System.Drawing.Point(298, 70);
            this.chkDPrefixwithSheetnumber.Name = "chkDPrefixwithSheetnumber";
            this.chkDPrefixwithSheetnumber.Size = new System.Drawing.Size(155, 23);
            this.chkDPrefixwithSheetnumber.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkDPrefixwithSheetnumber.TabIndex = 5;
            this.chkDPrefixwithSheetnumber.Text = "Prefix with sheet number";
            this.chkDPrefixwithSheetnumber.CheckedChanged += new System.EventHandler(this.chkDPrefixwithSheetnumber_CheckedChanged);
            // 
            // frmRenameOk
            // 
            this.frmRenameOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.frmRenameOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.frmRenameOk.Location = new System.Drawing.Point(197, 113);
            this.frmRenameOk.Name = "frmRenameOk";
            this.frmRenameOk.Size = new System.Drawing.Size(75, 23);
            this.frmRenameOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.frmRenameOk.TabIndex = 6;
            this.frmRenameOk.Text = "OK";
            this.frmRenameOk.Click += new System.EventHandler(this.frmRenameOk_Click);
            // 
            // buttonX2
            // 
            this.buttonX2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX2.Location = new System.Drawing.Point(333, 113);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Size = new System.Drawing.Size(75, 23);
            this.buttonX2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX2.TabIndex = 7;
            this.buttonX2.Text = "Cancel";
            this.buttonX2.Click += new System.EventHandler(this.frmRenameCancel_Click);
            // 
            // frmRenameMacting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 147);
            this.ControlBox = false;
            this.Controls.Add(this.buttonX2);
            this.Controls.Add(this.frmRenameOk);
            this.Controls.Add(this.chkDPrefixwithSheetnumber);
            this.Controls.Add(this.chkDSheetTitle);
            this.Controls.Add(this.chkLPrefixwithSheetnumber);
            this.Controls.Add(this.chkLSheetTitle);
            this.Controls.Add(this.lblRenameDrawingfile);
            this.Controls.Add(this.lblRename);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(531, 186);
            this.MinimumSize = new System.Drawing.Size(531, 186);
            this.Name = "frmRenameMacting";
            this.Text = "Rename & Renumber Sheet";
            this.ResumeLayout(false);
        }

    }
}
