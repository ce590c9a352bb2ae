/*
 * Shows a list of missing drawing files, one path per line, in a read-only resizable text box, and
 * closes with DialogResult.OK when Close is pressed.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace AutoCADAutomation.All_Forms
{
    public partial class frmMissingFilesDialog : Form
    {
        public frmMissingFilesDialog(List<string> missingFiles)
        {
            InitializeComponent();

            this.Text = "Missing DWG Files";
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.Sizable;

            // Populate text box with missing files
            if (missingFiles != null && missingFiles.Count > 0)
            {
                txtMissingFiles.Text = string.Join(Environment.NewLine, missingFiles);
            }

           
            // The button already returns OK through its designer DialogResult; this handler sets
            // the same result and closes the form itself.
            btnClose.Click += btnClose_Click;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
