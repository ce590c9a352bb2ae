using System;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace AutoCADAutomation
{
    /// <summary>
    /// Small modeless "please wait" window shown while the Vault work runs on the UI thread. The
    /// caller shows, moves and hides the same instance.
    /// </summary>
    public class frmDisplayProgress : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// How the window gets painted. The caller blocks the UI thread right after Show, so
        /// OnShownDoEvents, the one style the callers use, paints the window and pumps the pending
        /// messages each time it is shown.
        /// </summary>
        public enum LoadStyle
        {
            OnShownDoEvents
        }

        private System.ComponentModel.IContainer components;
        private LabelX lblPleaseWait;

        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #region Constructor
        public frmDisplayProgress(LoadStyle style)
        {
            InitializeComponent();
            this.TitleText = m_ResourceManager.GetString("SSMPropEditor");
            this.lblPleaseWait.Text = m_ResourceManager.GetString("PleaseWait");
        }
        #endregion

        #region Events
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                this.Refresh();
                Application.DoEvents();
            }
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

        private void InitializeComponent()
        {
            this.lblPleaseWait = new LabelX();
            this.SuspendLayout();
            // 
            // lblPleaseWait
            // 
            this.lblPleaseWait.Location = new System.Drawing.Point(20, 20);
            this.lblPleaseWait.Name = "lblPleaseWait";
            this.lblPleaseWait.Size = new System.Drawing.Size(240, 23);
            this.lblPleaseWait.TabIndex = 0;
            this.lblPleaseWait.Text = "Please wait...";
            // 
            // frmDisplayProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 63);
            this.ControlBox = false;
            this.Controls.Add(this.lblPleaseWait);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDisplayProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SSMPropEditor";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
