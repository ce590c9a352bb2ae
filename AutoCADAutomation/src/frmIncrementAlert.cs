/*
 * Shows a read-only list of failure entries supplied by the caller. The caller fills the public
 * arlIncrementErrors and then shows the form. On each showing the list box is rebuilt from that
 * list, and OK, Enter or Escape closes it.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace AutoCADAutomation
{
    /// <summary>
    /// Lists the values that could not be incremented, one "sheet - Value: value" entry a line.
    /// clsIncrementValue keeps one instance, fills arlIncrementErrors and shows it modally.
    /// </summary>
    public class frmIncrementAlert : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Entries are plain objects, and the list box displays each one's ToString(). The form
        /// never clears this list, so the caller must empty it between runs or old entries show
        /// again.
        /// </summary>
        public ArrayList arlIncrementErrors = new ArrayList();

        private System.ComponentModel.IContainer components;
        private LabelX lblIncrementErrors;
        private ListBox lstIncrementErrors;
        private ButtonX btnOK;

        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #region Constructor
        public frmIncrementAlert()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void frmIncrementAlert_Load(object sender, EventArgs e)
        {
            this.TitleText = m_ResourceManager.GetString("IncrementValue");
            this.lblIncrementErrors.Text = m_ResourceManager.GetString("IncrementErrors");
            this.btnOK.Text = m_ResourceManager.GetString("OKbutton");
        }

        /// <summary>
        /// The list is refilled each time the form is shown, because the same instance is shown
        /// again after each increment.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                // Clearing first keeps entries from a previous showing from being listed twice.
                lstIncrementErrors.Items.Clear();
                foreach (object error in arlIncrementErrors)
                {
                    lstIncrementErrors.Items.Add(error);
                }
            }
            base.OnVisibleChanged(e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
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
        /// The border style stays at the resizable default. The anchors let the list grow with the
        /// window and keep OK at the bottom right, and MinimumSize stops the window shrinking below
        /// 300 by 200.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblIncrementErrors = new LabelX();
            this.lstIncrementErrors = new ListBox();
            this.btnOK = new ButtonX();
            this.SuspendLayout();
            // 
            // lblIncrementErrors
            // 
            this.lblIncrementErrors.Location = new System.Drawing.Point(12, 9);
            this.lblIncrementErrors.Name = "lblIncrementErrors";
            this.lblIncrementErrors.Size = new System.Drawing.Size(400, 23);
            this.lblIncrementErrors.TabIndex = 0;
            this.lblIncrementErrors.Text = "These values could not be incremented:";
            // 
            // lstIncrementErrors
            // 
            this.lstIncrementErrors.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstIncrementErrors.HorizontalScrollbar = true;
            this.lstIncrementErrors.IntegralHeight = false;
            this.lstIncrementErrors.Location = new System.Drawing.Point(12, 35);
            this.lstIncrementErrors.Name = "lstIncrementErrors";
            this.lstIncrementErrors.Size = new System.Drawing.Size(400, 180);
            this.lstIncrementErrors.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = AccessibleRole.PushButton;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(337, 224);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // frmIncrementAlert
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 256);
            this.Controls.Add(this.lblIncrementErrors);
            this.Controls.Add(this.lstIncrementErrors);
            this.Controls.Add(this.btnOK);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "frmIncrementAlert";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Increment Value";
            this.Load += new EventHandler(this.frmIncrementAlert_Load);
            this.ResumeLayout(false);
        }
    }
}
