/*
 * Shows a localized message with one Close button; Load fills the title, message and button text
 * from the AutoCADAutomation.Localization resources.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace AutoCADAutomation
{
    /// <summary>
    /// The first-run message, shown once from SSMPropEditor_Load when the FirstRun registry value
    /// is not yet 1.
    /// </summary>
    public class frmEmail : DevComponents.DotNetBar.Office2007Form
    {
        private System.ComponentModel.IContainer components;
        private LabelX lblFirstRun;
        private ButtonX btnClose;

        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #region Constructor
        public frmEmail()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void frmEmail_Load(object sender, EventArgs e)
        {
            this.TitleText = m_ResourceManager.GetString("SSMPropEditor");
            this.lblFirstRun.Text = m_ResourceManager.GetString("FirstRunMessage");
            this.btnClose.Text = m_ResourceManager.GetString("Close");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // No result is set, so closing is the only outcome the caller can observe.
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
        /// btnClose is both AcceptButton and CancelButton, so Enter and Escape both close the form;
        /// unlike the checkout and model view dialogs, the control box is left on.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFirstRun = new LabelX();
            this.btnClose = new ButtonX();
            this.SuspendLayout();
            // 
            // lblFirstRun
            // 
            this.lblFirstRun.Location = new System.Drawing.Point(12, 12);
            this.lblFirstRun.Name = "lblFirstRun";
            this.lblFirstRun.Size = new System.Drawing.Size(400, 60);
            this.lblFirstRun.TabIndex = 0;
            this.lblFirstRun.Text = "Welcome to SSMPropEditor. Open a sheet set (.dst) to view and edit its properties. The Help menu links to the documentation and the product website.";
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = AccessibleRole.PushButton;
            this.btnClose.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnClose.Location = new System.Drawing.Point(337, 82);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // frmEmail
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 116);
            this.Controls.Add(this.lblFirstRun);
            this.Controls.Add(this.btnClose);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEmail";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SSMPropEditor";
            this.Load += new EventHandler(this.frmEmail_Load);
            this.ResumeLayout(false);
        }
    }
}
