using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace AutoCADAutomation.All_Forms
{
    partial class frmMissingFilesDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }




        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.txtMissingFiles = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(368, 491);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(65, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            // 
            // txtMissingFiles
            // 
            this.txtMissingFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMissingFiles.Location = new System.Drawing.Point(0, 0);
            this.txtMissingFiles.Multiline = true;
            this.txtMissingFiles.Name = "txtMissingFiles";
            this.txtMissingFiles.ReadOnly = true;
            this.txtMissingFiles.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMissingFiles.Size = new System.Drawing.Size(800, 526);
            this.txtMissingFiles.TabIndex = 6;
            // 
            // frmMissingFilesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(194,217,247);
            this.ClientSize = new System.Drawing.Size(800, 526);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtMissingFiles);
            this.Name = "frmMissingFilesDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Missing DWG Files ";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevComponents.DotNetBar.ButtonX btnClose;
        private TextBox txtMissingFiles;
    }
}
