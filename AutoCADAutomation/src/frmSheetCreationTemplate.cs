/*
 * Edits one sheet creation template value in its "Layout(path)" form. On each showing the previous
 * value is split into a layout box and a path box, and Browse fills the path from an open-file
 * dialog. OK checks that the file exists and the layout is not blank before joining the two back
 * together. FormatTemplate and SplitTemplate are static, so the text form can be built and parsed
 * without showing the dialog.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace AutoCADAutomation
{
    /// <summary>
    /// Chooses the sheet creation template: a layout in a drawing or template file, written
    /// "Layout(path)" as the grid shows it. The caller sets strPrevSheetCreationTemplate, shows
    /// the form and clears the cell when strTemplateValue is empty, so Cancel hands back the
    /// previous value.
    /// </summary>
    public class frmSheetCreationTemplate : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Input from the caller. Null is treated as empty when the form is shown.
        /// </summary>
        public string strPrevSheetCreationTemplate = string.Empty;
        /// <summary>
        /// Output. It is overwritten from strPrevSheetCreationTemplate on every showing, which
        /// discards any result from an earlier showing.
        /// </summary>
        public string strTemplateValue = string.Empty;

        private System.ComponentModel.IContainer components;
        private LabelX lblDrawingFileName;
        private TextBoxX txtDrawingFileName;
        private ButtonX btnBrowse;
        private LabelX lblLayoutName;
        private TextBoxX txtLayoutName;
        private ButtonX btnOK;
        private ButtonX btnCancel;

        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #region Constructor
        public frmSheetCreationTemplate()
        {
            InitializeComponent();
        }
        #endregion

        #region Value format
        /// <summary>
        /// Joins a layout name and a drawing path as "Layout(path)".
        /// </summary>
        public static string FormatTemplate(string layoutName, string drawingPath)
        {
            // No escaping is done. SplitTemplate undoes this by relying on the final ")" and
            // balanced brackets, so "A1" and "C:\x.dwt" give "A1(C:\x.dwt)".
            return layoutName + "(" + drawingPath + ")";
        }

        /// <summary>
        /// Splits "Layout(path)" at the "(" that matches the closing ")" at the end, so brackets
        /// inside either part are kept: "D (24x36)(C:\Program Files (x86)\a.dwt)" gives the layout
        /// "D (24x36)" and the path "C:\Program Files (x86)\a.dwt". A value without that form is
        /// taken as a path with no layout.
        /// </summary>
        public static void SplitTemplate(string value, out string layoutName, out string drawingPath)
        {
            layoutName = string.Empty;
            // The trimmed input starts out as the path, so a plain path comes back unchanged with
            // an empty layout.
            drawingPath = (value ?? string.Empty).Trim();
            if (!drawingPath.EndsWith(")"))
            {
                return;
            }
            // Scans from the end: each ")" adds a level and each "(" removes one, and the "(" that
            // brings depth back to 0 pairs with the final ")". For "A (1)(B)", the ")" at index 7
            // gives depth 1 and the "(" at index 5 gives 0, so the layout is "A (1)" and the path
            // is "B". If no "(" matches, as in "a.dwt)", the loop ends with an empty layout and
            // the whole text as the path.
            int depth = 0;
            for (int i = drawingPath.Length - 1; i >= 0; i--)
            {
                if (drawingPath[i] == ')')
                {
                    depth++;
                }
                else if (drawingPath[i] == '(')
                {
                    depth--;
                    if (depth == 0)
                    {
                        layoutName = drawingPath.Substring(0, i).Trim();
                        // A length of Length - i - 2 drops both the "(" at i and the closing ")"
                        // at the end.
                        drawingPath = drawingPath.Substring(i + 1, drawingPath.Length - i - 2).Trim();
                        return;
                    }
                }
            }
        }
        #endregion

        #region Events
        private void frmSheetCreationTemplate_Load(object sender, EventArgs e)
        {
            // Replaces the English texts set in InitializeComponent. Load runs only before the
            // first showing.
            this.TitleText = m_ResourceManager.GetString("SheetCreationTemplate");
            this.lblDrawingFileName.Text = m_ResourceManager.GetString("LabelBlockDrawingFileName");
            this.lblLayoutName.Text = m_ResourceManager.GetString("FileLayoutName");
            this.btnOK.Text = m_ResourceManager.GetString("OKbutton");
            this.btnCancel.Text = m_ResourceManager.GetString("Cancel");
        }

        /// <summary>
        /// The same instance is shown for each edit, so the fields start from
        /// strPrevSheetCreationTemplate each time it is shown, and that value is also the result
        /// until OK is pressed.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                strTemplateValue = strPrevSheetCreationTemplate ?? string.Empty;
                string layoutName;
                string drawingPath;
                SplitTemplate(strTemplateValue, out layoutName, out drawingPath);
                txtLayoutName.Text = layoutName;
                txtDrawingFileName.Text = drawingPath;
            }
            base.OnVisibleChanged(e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                // Templates come first in the filter, so they are the type selected when the file
                // dialog opens.
                fileDialog.Filter = "AutoCAD Drawing Template (*.dwt)|*.dwt|AutoCAD Drawing (*.dwg)|*.dwg";
                fileDialog.Title = m_ResourceManager.GetString("SelectDrawing");
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the path box changes here. The layout name is always typed by hand.
                    txtDrawingFileName.Text = fileDialog.FileName;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The path is checked before the layout name. File.Exists returns false for an empty
            // or malformed path instead of throwing.
            if (!File.Exists(txtDrawingFileName.Text.Trim()))
            {
                MessageBoxEx.Show(m_ResourceManager.GetString("ValidPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (txtLayoutName.Text.Trim() == string.Empty)
            {
                MessageBoxEx.Show(m_ResourceManager.GetString("LayoutNameNotEmpty"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Both parts are stored trimmed, so "  A1 " and "C:\x.dwt" give "A1(C:\x.dwt)".
            strTemplateValue = FormatTemplate(txtLayoutName.Text.Trim(), txtDrawingFileName.Text.Trim());
            // Close on a form shown with ShowDialog hides it without disposing it, so the instance
            // can be shown again.
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // strTemplateValue keeps the value set when the form was shown, which is the previous
            // template.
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

        private void InitializeComponent()
        {
            this.lblDrawingFileName = new LabelX();
            this.txtDrawingFileName = new TextBoxX();
            this.btnBrowse = new ButtonX();
            this.lblLayoutName = new LabelX();
            this.txtLayoutName = new TextBoxX();
            this.btnOK = new ButtonX();
            this.btnCancel = new ButtonX();
            this.SuspendLayout();
            // 
            // lblDrawingFileName
            // 
            this.lblDrawingFileName.Location = new System.Drawing.Point(12, 8);
            this.lblDrawingFileName.Name = "lblDrawingFileName";
            this.lblDrawingFileName.Size = new System.Drawing.Size(360, 23);
            this.lblDrawingFileName.TabIndex = 0;
            this.lblDrawingFileName.Text = "Drawing file name";
            // 
            // txtDrawingFileName
            // 
            this.txtDrawingFileName.Location = new System.Drawing.Point(12, 33);
            this.txtDrawingFileName.Name = "txtDrawingFileName";
            this.txtDrawingFileName.Size = new System.Drawing.Size(360, 20);
            this.txtDrawingFileName.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleRole = AccessibleRole.PushButton;
            this.btnBrowse.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnBrowse.Location = new System.Drawing.Point(381, 31);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // lblLayoutName
            // 
            this.lblLayoutName.Location = new System.Drawing.Point(12, 60);
            this.lblLayoutName.Name = "lblLayoutName";
            this.lblLayoutName.Size = new System.Drawing.Size(360, 23);
            this.lblLayoutName.TabIndex = 3;
            this.lblLayoutName.Text = "Layout name";
            // 
            // txtLayoutName
            // 
            this.txtLayoutName.Location = new System.Drawing.Point(12, 85);
            this.txtLayoutName.Name = "txtLayoutName";
            this.txtLayoutName.Size = new System.Drawing.Size(360, 20);
            this.txtLayoutName.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = AccessibleRole.PushButton;
            this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(297, 118);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(381, 118);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmSheetCreationTemplate
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 152);
            this.ControlBox = false;
            this.Controls.Add(this.lblDrawingFileName);
            this.Controls.Add(this.txtDrawingFileName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblLayoutName);
            this.Controls.Add(this.txtLayoutName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSheetCreationTemplate";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sheet Creation Template";
            this.Load += new EventHandler(this.frmSheetCreationTemplate_Load);
            this.ResumeLayout(false);
        }
    }
}
