/*
 * Shows a fixed Yes/No prompt with localized text and records the answer in two instance flags and
 * one static flag. Load fills in the strings, and each showing clears the answer. The button
 * handlers set the flags before closing, so the caller reads them only after the form has closed.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace AutoCADAutomation
{
    /// <summary>
    /// Asks whether the pending property changes are applied. The caller reads bYes and bNo after
    /// it closes. When bDontShowAgain is set, callers apply without asking, so the check box is
    /// remembered only together with Yes.
    /// </summary>
    public class frmApplyAlert : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Static, so one choice covers every instance for the rest of the process. Only
        /// btnYes_Click writes it.
        /// </summary>
        public static bool bDontShowAgain = false;
        public bool bYes;
        public bool bNo;

        private System.ComponentModel.IContainer components;
        private LabelX lblApplyChanges;
        private CheckBoxX chkDontShowAgain;
        private ButtonX btnYes;
        private ButtonX btnNo;

        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #region Constructor
        public frmApplyAlert()
        {
            InitializeComponent();

            bYes = false;
            bNo = false;
        }
        #endregion

        #region Events
        private void frmApplyAlert_Load(object sender, EventArgs e)
        {
            this.TitleText = m_ResourceManager.GetString("SSMPropEditor");
            this.lblApplyChanges.Text = m_ResourceManager.GetString("ApplyPendingChanges");
            this.chkDontShowAgain.Text = m_ResourceManager.GetString("DontAskAgainApply");
            this.btnYes.Text = m_ResourceManager.GetString("yes");
            this.btnNo.Text = m_ResourceManager.GetString("no");
        }

        /// <summary>
        /// The form is kept and shown again, so each showing starts with no answer; closing it
        /// without a button (Alt+F4) then leaves both flags false.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                bYes = false;
                bNo = false;
            }
            base.OnVisibleChanged(e);
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            bYes = true;
            bNo = false;
            // Copied on every Yes, so pressing Yes with the box cleared also turns off an earlier
            // choice.
            bDontShowAgain = chkDontShowAgain.Checked;
            this.Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            bYes = false;
            // No leaves bDontShowAgain as it was, even when the box is checked.
            bNo = true;
            this.Close();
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
        /// Through AcceptButton and CancelButton, Enter clicks Yes and Esc clicks No, so both keys
        /// still go through the handlers that set the flags. ControlBox is off, so the title bar
        /// has no close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblApplyChanges = new LabelX();
            this.chkDontShowAgain = new CheckBoxX();
            this.btnYes = new ButtonX();
            this.btnNo = new ButtonX();
            this.SuspendLayout();
            // 
            // lblApplyChanges
            // 
            this.lblApplyChanges.Location = new System.Drawing.Point(12, 11);
            this.lblApplyChanges.Name = "lblApplyChanges";
            this.lblApplyChanges.Size = new System.Drawing.Size(390, 32);
            this.lblApplyChanges.TabIndex = 0;
            this.lblApplyChanges.Text = "Do you want to apply the changes made to the properties?";
            // 
            // chkDontShowAgain
            // 
            this.chkDontShowAgain.Location = new System.Drawing.Point(12, 46);
            this.chkDontShowAgain.Name = "chkDontShowAgain";
            this.chkDontShowAgain.Size = new System.Drawing.Size(390, 23);
            this.chkDontShowAgain.TabIndex = 1;
            this.chkDontShowAgain.Text = "Don't ask again: always apply the changes";
            // 
            // btnYes
            // 
            this.btnYes.AccessibleRole = AccessibleRole.PushButton;
            this.btnYes.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnYes.Location = new System.Drawing.Point(137, 78);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(65, 23);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "Yes";
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.AccessibleRole = AccessibleRole.PushButton;
            this.btnNo.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnNo.Location = new System.Drawing.Point(212, 78);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(65, 23);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "No";
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // 
            // frmApplyAlert
            // 
            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnNo;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 112);
            this.ControlBox = false;
            this.Controls.Add(this.lblApplyChanges);
            this.Controls.Add(this.chkDontShowAgain);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmApplyAlert";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SSMPropEditor";
            this.Load += new EventHandler(this.frmApplyAlert_Load);
            this.ResumeLayout(false);
        }
    }
}
