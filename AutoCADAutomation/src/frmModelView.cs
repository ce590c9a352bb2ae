/*
 * Edits one ";"-separated list of folders. SplitLocations turns strModelViewValues into list rows
 * each time the form is shown, and Add and Remove change the rows. OK rebuilds the string with
 * JoinLocations into strValue and sets bOkClicked. Both helpers trim and drop blanks, so splitting
 * and then joining normalizes a value, e.g. "C:\A ;;" becomes "C:\A".
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace AutoCADAutomation
{
    /// <summary>
    /// Edits the sheet set's model view (resource drawing) locations. The value is the list of
    /// locations joined by ";", the form SheetSetModelViewHelper writes to and reads from the XML.
    /// The caller sets strModelViewValues, shows the form and, when bOkClicked, takes strValue.
    /// </summary>
    public class frmModelView : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Read only when the form becomes visible, so it must be set before each showing; changing
        /// it while the form is open has no effect.
        /// </summary>
        public string strModelViewValues = string.Empty;
        /// <summary>
        /// Reset to false on every showing, so a stale OK from an earlier edit is never read;
        /// Escape runs Cancel and also leaves it false.
        /// </summary>
        public bool bOkClicked;
        /// <summary>
        /// The last value accepted with OK. Cancel leaves it as it was.
        /// </summary>
        public string strValue = string.Empty;

        private System.ComponentModel.IContainer components;
        private LabelX lblLocations;
        private ListBox lstLocations;
        private ButtonX btnAdd;
        private ButtonX btnRemove;
        private ButtonX btnOK;
        private ButtonX btnCancel;

        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #region Constructor
        public frmModelView()
        {
            InitializeComponent();
        }
        #endregion

        #region Value format
        /// <summary>
        /// Splits a model view value into its locations: pieces between ";" are trimmed and blank
        /// ones dropped, e.g. " C:\A ; ;C:\B" gives "C:\A" and "C:\B".
        /// </summary>
        public static List<string> SplitLocations(string value)
        {
            List<string> locations = new List<string>();
            // Null and empty both give an empty list, so a property with no value opens with no
            // rows.
            if (string.IsNullOrEmpty(value))
            {
                return locations;
            }
            foreach (string piece in value.Split(';'))
            {
                if (piece.Trim() != string.Empty)
                {
                    locations.Add(piece.Trim());
                }
            }
            return locations;
        }

        /// <summary>
        /// Joins locations with ";" after trimming them, leaving out blank ones.
        /// </summary>
        public static string JoinLocations(IEnumerable<string> locations)
        {
            List<string> kept = new List<string>();
            foreach (string location in locations)
            {
                // Null entries are skipped rather than trimmed, and an input with nothing kept
                // joins to an empty string.
                if (location != null && location.Trim() != string.Empty)
                {
                    kept.Add(location.Trim());
                }
            }
            return string.Join(";", kept);
        }
        #endregion

        #region Events
        private void frmModelView_Load(object sender, EventArgs e)
        {
            this.TitleText = m_ResourceManager.GetString("ModelView");
            this.lblLocations.Text = m_ResourceManager.GetString("ModelViewLocations");
            this.btnAdd.Text = m_ResourceManager.GetString("Add");
            this.btnRemove.Text = m_ResourceManager.GetString("Remove");
            this.btnOK.Text = m_ResourceManager.GetString("OKbutton");
            this.btnCancel.Text = m_ResourceManager.GetString("Cancel");
        }

        /// <summary>
        /// The same instance is shown for each edit, so the list is refilled from
        /// strModelViewValues each time it is shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                bOkClicked = false;
                lstLocations.Items.Clear();
                foreach (string location in SplitLocations(strModelViewValues))
                {
                    lstLocations.Items.Add(location);
                }
            }
            base.OnVisibleChanged(e);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The using block disposes the folder dialog after each Add, whether or not a folder
            // was chosen.
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                // Contains compares whole strings exactly, so a path that differs only in letter
                // case or a trailing backslash is added as a new row; rows loaded from
                // strModelViewValues are not checked against each other.
                if (folderDialog.ShowDialog(this) == DialogResult.OK && !lstLocations.Items.Contains(folderDialog.SelectedPath))
                {
                    lstLocations.Items.Add(folderDialog.SelectedPath);
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no row is selected, and Remove then does nothing.
            if (lstLocations.SelectedIndex >= 0)
            {
                lstLocations.Items.RemoveAt(lstLocations.SelectedIndex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> locations = new List<string>();
            foreach (object item in lstLocations.Items)
            {
                // Every row was added as a string, so ToString gives back the path as shown.
                locations.Add(item.ToString());
            }
            // JoinLocations trims and drops blanks again, so strValue is in the form
            // SplitLocations reads back on the next showing.
            strValue = JoinLocations(locations);
            bOkClicked = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only the flag is cleared; the caller must test it before reading strValue.
            bOkClicked = false;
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
        /// ControlBox is off, so the window has no close box; the only ways out are OK and Cancel,
        /// or Enter and Escape through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLocations = new LabelX();
            this.lstLocations = new ListBox();
            this.btnAdd = new ButtonX();
            this.btnRemove = new ButtonX();
            this.btnOK = new ButtonX();
            this.btnCancel = new ButtonX();
            this.SuspendLayout();
            // 
            // lblLocations
            // 
            this.lblLocations.Location = new System.Drawing.Point(12, 8);
            this.lblLocations.Name = "lblLocations";
            this.lblLocations.Size = new System.Drawing.Size(360, 23);
            this.lblLocations.TabIndex = 0;
            this.lblLocations.Text = "Model view locations:";
            // 
            // lstLocations
            // 
            this.lstLocations.HorizontalScrollbar = true;
            this.lstLocations.IntegralHeight = false;
            this.lstLocations.Location = new System.Drawing.Point(12, 34);
            this.lstLocations.Name = "lstLocations";
            this.lstLocations.Size = new System.Drawing.Size(360, 160);
            this.lstLocations.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleRole = AccessibleRole.PushButton;
            this.btnAdd.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnAdd.Location = new System.Drawing.Point(381, 34);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.AccessibleRole = AccessibleRole.PushButton;
            this.btnRemove.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnRemove.Location = new System.Drawing.Point(381, 63);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = AccessibleRole.PushButton;
            this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(297, 203);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(381, 203);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmModelView
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 236);
            this.ControlBox = false;
            this.Controls.Add(this.lblLocations);
            this.Controls.Add(this.lstLocations);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmModelView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Model View";
            this.Load += new EventHandler(this.frmModelView_Load);
            this.ResumeLayout(false);
        }
    }
}
