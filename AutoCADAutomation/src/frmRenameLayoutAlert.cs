/*
 * Shows a small yes/no confirmation, and the caller reads the outcome from the public bYes and bNo
 * flags after the form closes. Before showing it, the caller may set lblRenameText to a resource
 * key. On load, the label, title and button captions are all filled from the Localization
 * resources. For German UI cultures, the form and its controls are resized and moved to fit the
 * longer text.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;
using DevComponents.DotNetBar;

namespace AutoCADAutomation
{
    public  class frmRenameLayoutAlert : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Holds a resource key looked up on load, not the text shown.
        /// </summary>
        public string lblRenameText { get; set; }
        /// <summary>
        /// Both flags start false and each button sets exactly one of them true, so both false
        /// means neither button's handler ran.
        /// </summary>
        public bool bYes;
        public bool bNo;

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.LabelX lblDoYouWantToRenameLyt;
        private DevComponents.DotNetBar.ButtonX btnRenamelytNo;
        private DevComponents.DotNetBar.ButtonX btnRenamelytYes;
        private System.Windows.Forms.PictureBox pictureBox2;

        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());


        #region Constructor
        public frmRenameLayoutAlert()
        {
            InitializeComponent();

            bYes = false;
            bNo = false;
         }
        #endregion

        #region Events
        /// <summary>
        /// Also runs on Esc, because this button is the form's CancelButton; it carries
        /// DialogResult Cancel from the designer.
        /// </summary>
        private void btnRenamelytNo_Click(object sender, EventArgs e)
        {
            bYes = false;
            bNo = true;

            this.Close();
        }

        /// <summary>
        /// Also runs on Enter, because it is the AcceptButton; the button has no DialogResult of
        /// its own, so bYes is what marks a yes answer.
        /// </summary>
        private void btnRenamelytYes_Click(object sender, EventArgs e)
        {
            bYes = true;
            bNo = false;
            this.Close();
        }

        private void frmRenameLayoutAlert_Load(object sender, EventArgs e)
        {
            this.TitleText = m_ResourceManager.GetString("SSMPropEditor");
            // Null or empty falls back to the default rename question.
            if (string.IsNullOrEmpty(this.lblRenameText))
            {
                this.lblDoYouWantToRenameLyt.Text = m_ResourceManager.GetString("DoYouWantToRenameLyt");
            }
            else
            {
                this.lblDoYouWantToRenameLyt.Text = m_ResourceManager.GetString(this.lblRenameText);
            }

            this.btnRenamelytYes.Text = m_ResourceManager.GetString("yes");
            this.btnRenamelytNo.Text = m_ResourceManager.GetString("no");


          // Matches any culture whose name begins with de, such as de-DE or de-AT.
          if( CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
            {
                // Exact key comparison: a null lblRenameText also shows the default question but
                // takes the else layout.
                if (this.lblRenameText == "DoYouWantToRenameLyt")
                {
                    this.MinimumSize = new System.Drawing.Size(300, 133);
                    this.MaximumSize = new System.Drawing.Size(480, 133);
                    this.Size = new System.Drawing.Size(480, 133);
                    this.lblDoYouWantToRenameLyt.Size = new System.Drawing.Size(480, 23);
                    this.lblDoYouWantToRenameLyt.Location = new System.Drawing.Point(65, 11);
                    this.btnRenamelytYes.Location = new System.Drawing.Point(150, 51);
                    this.btnRenamelytNo.Location = new System.Drawing.Point(220, 51);
                }
                else
                {
                    // Other messages get a wider maximum width, with the label and buttons shifted
                    // further right.
                    this.MinimumSize = new System.Drawing.Size(300, 133);
                    this.MaximumSize = new System.Drawing.Size(600, 133);
                    this.Size = new System.Drawing.Size(480, 133);
                    this.lblDoYouWantToRenameLyt.Size = new System.Drawing.Size(480, 23);
                    this.lblDoYouWantToRenameLyt.Location = new System.Drawing.Point(75, 11);
                    this.btnRenamelytYes.Location = new System.Drawing.Point(165, 51);
                    this.btnRenamelytNo.Location = new System.Drawing.Point(245, 51);
                }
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
            this.lblDoYouWantToRenameLyt = new DevComponents.DotNetBar.LabelX();
            this.btnRenamelytNo = new DevComponents.DotNetBar.ButtonX();
            this.btnRenamelytYes = new DevComponents.DotNetBar.ButtonX();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDoYouWantToRenameLyt
            // 
            this.lblDoYouWantToRenameLyt.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblDoYouWantToRenameLyt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblDoYouWantToRenameLyt.Location = new System.Drawing.Point(55, 11);
            this.lblDoYouWantToRenameLyt.Name = "lblDoYouWantToRenameLyt";
            this.lblDoYouWantToRenameLyt.Size = new System.Drawing.Size(391, 29);
            this.lblDoYouWantToRenameLyt.TabIndex = 0;
            this.lblDoYouWantToRenameLyt.Text = "Do you want to proceed to rename the layout in the actual drawing files?";
            // 
            // btnRenamelytNo
            // 
            this.btnRenamelytNo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRenamelytNo.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnRenamelytNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnRenamelytNo.Location = new System.Drawing.Point(234, 50);
            this.btnRenamelytNo.Name = "btnRenamelytNo";
            this.btnRenamelytNo.Size = new System.Drawing.Size(65, 23);
            this.btnRenamelytNo.TabIndex = 2;
            this.btnRenamelytNo.Text = "No";
            this.btnRenamelytNo.Click += new System.EventHandler(this.btnRenamelytNo_Click);
            // 
            // btnRenamelytYes
            // 
            this.btnRenamelytYes.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRenamelytYes.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnRenamelytYes.Location = new System.Drawing.Point(164, 50);
            this.btnRenamelytYes.Name = "btnRenamelytYes";
            this.btnRenamelytYes.Size = new System.Drawing.Size(65, 23);
            this.btnRenamelytYes.TabIndex = 1;
            this.btnRenamelytYes.Text = "Yes";
            this.btnRenamelytYes.Click += new System.EventHandler(this.btnRenamelytYes_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = AutoCADAutomation.Properties.Resources.SSMPropEditor;
            this.pictureBox2.Location = new System.Drawing.Point(9, 14);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(33, 32);
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            // 
            // frmRenameLayoutAlert
            // 
            this.AcceptButton = this.btnRenamelytYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnRenamelytNo;
            this.ClientSize = new System.Drawing.Size(419, 94);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.btnRenamelytNo);
            this.Controls.Add(this.btnRenamelytYes);
            this.Controls.Add(this.lblDoYouWantToRenameLyt);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(680, 133);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(435, 133);
            this.Name = "frmRenameLayoutAlert";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FENROTOR SSMPropEditor";
            this.Load += new System.EventHandler(this.frmRenameLayoutAlert_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
