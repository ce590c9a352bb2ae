/*
 * Keeps a list of callout block entries that the user adds to from a drawing file and trims by
 * removing items, then turns the list back into one ";"-joined string. Showing the form parses
 * strPrevCalloutValue with SplitBlocks into lstBlocks. Browse, or leaving the path box, fills
 * lstDrawingBlocks. Add builds entries with FormatBlock, from the path alone or from each selected
 * block. OK joins the list with JoinBlocks into strBlocksValue. The static helpers hold the whole
 * value format and touch no form state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace AutoCADAutomation
{
    /// <summary>
    /// Edits the sheet set's list of callout blocks. Each entry is either a drawing path (the
    /// drawing file used as a block) or "Block(path)" (a block defined in that drawing), as
    /// frmLabelBlockforViews writes it, and the entries are joined by ";". The caller sets
    /// strPrevCalloutValue, shows the form and writes strBlocksValue back without a check, so
    /// Cancel hands back the previous value.
    /// </summary>
    public class frmCalloutBlocks : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Input set by the caller before showing; null is read as empty.
        /// </summary>
        public string strPrevCalloutValue = string.Empty;
        /// <summary>
        /// Result read after closing. It equals the input unless OK was pressed.
        /// </summary>
        public string strBlocksValue = string.Empty;

        private System.ComponentModel.IContainer components;
        private LabelX lblBlocks;
        private ListBox lstBlocks;
        private ButtonX btnRemove;
        private LabelX lblDrawingFileName;
        private TextBoxX txtDrawingFileName;
        private ButtonX btnBrowse;
        private CheckBoxX rbtnSelectBlock;
        private CheckBoxX rbtnChooseBlock;
        private ListBox lstDrawingBlocks;
        private ButtonX btnAdd;
        private ButtonX btnOK;
        private ButtonX btnCancel;

        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #region Constructor
        public frmCalloutBlocks()
        {
            InitializeComponent();
        }
        #endregion

        #region Value format
        /// <summary>
        /// Splits a callout value into its entries: pieces between ";" are trimmed and blank ones
        /// dropped, e.g. "Tag(C:\a.dwg); ;C:\b.dwg" gives "Tag(C:\a.dwg)" and "C:\b.dwg".
        /// </summary>
        public static List<string> SplitBlocks(string value)
        {
            List<string> entries = new List<string>();
            // Null and empty both give an empty list, so a sheet set with no value shows an empty
            // list.
            if (string.IsNullOrEmpty(value))
            {
                return entries;
            }
            foreach (string piece in value.Split(';'))
            {
                if (piece.Trim() != string.Empty)
                {
                    entries.Add(piece.Trim());
                }
            }
            return entries;
        }

        /// <summary>
        /// Joins the entries with ";", leaving out blank ones.
        /// </summary>
        public static string JoinBlocks(IEnumerable<string> entries)
        {
            List<string> kept = new List<string>();
            foreach (string entry in entries)
            {
                // Null entries are skipped and kept ones are trimmed again, so the result never
                // has spaces around the separators.
                if (entry != null && entry.Trim() != string.Empty)
                {
                    kept.Add(entry.Trim());
                }
            }
            // With no kept entries the result is an empty string; for example, two blank items
            // join to "".
            return string.Join(";", kept);
        }

        /// <summary>
        /// One entry: the drawing path alone when no block is named, else "Block(path)".
        /// </summary>
        public static string FormatBlock(string blockName, string drawingPath)
        {
            // For example, ("Tag", "C:\a.dwg") gives "Tag(C:\a.dwg)", while a null or empty name
            // gives just the path.
            if (string.IsNullOrEmpty(blockName))
            {
                return drawingPath;
            }
            return blockName + "(" + drawingPath + ")";
        }
        #endregion

        #region Events
        private void frmCalloutBlocks_Load(object sender, EventArgs e)
        {
            this.TitleText = m_ResourceManager.GetString("CalloutBlocks");
            this.lblBlocks.Text = m_ResourceManager.GetString("CalloutBlocks");
            this.btnRemove.Text = m_ResourceManager.GetString("Remove");
            this.lblDrawingFileName.Text = m_ResourceManager.GetString("LabelBlockDrawingFileName");
            this.rbtnSelectBlock.Text = m_ResourceManager.GetString("Selectthedrawingfileasablock");
            this.rbtnChooseBlock.Text = m_ResourceManager.GetString("Chooseblockinthedrawingfile");
            this.btnAdd.Text = m_ResourceManager.GetString("Add");
            this.btnOK.Text = m_ResourceManager.GetString("OKbutton");
            this.btnCancel.Text = m_ResourceManager.GetString("Cancel");
        }

        /// <summary>
        /// The same instance is shown for each edit, so the list starts from strPrevCalloutValue
        /// each time it is shown, and that value is also the result until OK is pressed.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                strBlocksValue = strPrevCalloutValue ?? string.Empty;
                lstBlocks.Items.Clear();
                foreach (string entry in SplitBlocks(strBlocksValue))
                {
                    lstBlocks.Items.Add(entry);
                }
                txtDrawingFileName.Text = string.Empty;
                lstDrawingBlocks.Items.Clear();
                // If rbtnSelectBlock was unchecked, checking it runs its CheckedChanged handler,
                // which unchecks the other choice and disables lstDrawingBlocks.
                rbtnSelectBlock.Checked = true;
            }
            base.OnVisibleChanged(e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = "AutoCAD Drawing (*.dwg)|*.dwg|AutoCAD Drawing Template (*.dwt)|*.dwt";
                fileDialog.Title = m_ResourceManager.GetString("SelectDrawing");
                // Only an OK choice changes the path; cancelling keeps the text and the block list
                // as they were.
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtDrawingFileName.Text = fileDialog.FileName;
                    LoadDrawingBlocks();
                }
            }
        }

        private void txtDrawingFileName_Leave(object sender, EventArgs e)
        {
            // Runs each time focus leaves the box, edited or not, clearing and refilling the block
            // list.
            LoadDrawingBlocks();
        }

        /// <summary>
        /// Lists the blocks defined in the drawing, leaving out names with "|" (external
        /// references), as frmLabelBlockforViews does.
        /// </summary>
        private void LoadDrawingBlocks()
        {
            lstDrawingBlocks.Items.Clear();
            // A path that does not exist, including an empty one, leaves the block list empty
            // without a message.
            if (!File.Exists(txtDrawingFileName.Text))
            {
                return;
            }
            foreach (string blockName in JTBW_AutoCAD.Commands.GetBlockDefinitions(txtDrawingFileName.Text))
            {
                if (!blockName.Contains("|"))
                {
                    lstDrawingBlocks.Items.Add(blockName);
                }
            }
        }

        /// <summary>
        /// The two choices act as radio buttons: checking one clears the other. As in
        /// frmLabelBlockforViews, blocks are chosen whenever the whole-file choice is not checked.
        /// </summary>
        private void rbtnSelectBlock_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnSelectBlock.Checked)
            {
                rbtnChooseBlock.Checked = false;
            }
            // Only this handler sets Enabled. When rbtnChooseBlock is checked, it clears
            // rbtnSelectBlock, whose handler then runs and enables the list.
            lstDrawingBlocks.Enabled = !rbtnSelectBlock.Checked;
        }

        private void rbtnChooseBlock_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnChooseBlock.Checked)
            {
                rbtnSelectBlock.Checked = false;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string drawingPath = txtDrawingFileName.Text.Trim();
            // The path must exist when Add is pressed; the listed block names are not checked
            // against the file again.
            if (!File.Exists(drawingPath))
            {
                MessageBoxEx.Show(m_ResourceManager.GetString("ValidPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            List<string> newEntries = new List<string>();
            // If blocks are being chosen but none is selected, nothing is added and no message is
            // shown.
            if (!rbtnSelectBlock.Checked)
            {
                foreach (object blockName in lstDrawingBlocks.SelectedItems)
                {
                    newEntries.Add(FormatBlock(blockName.ToString(), drawingPath));
                }
            }
            else
            {
                newEntries.Add(FormatBlock(string.Empty, drawingPath));
            }
            foreach (string entry in newEntries)
            {
                // The items are strings, so Contains compares exactly and case-sensitively. An
                // entry is never listed twice, but paths that differ only in case both are.
                if (!lstBlocks.Items.Contains(entry))
                {
                    lstBlocks.Items.Add(entry);
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so Remove then does nothing.
            if (lstBlocks.SelectedIndex >= 0)
            {
                lstBlocks.Items.RemoveAt(lstBlocks.SelectedIndex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> entries = new List<string>();
            // Items keep their list order, so the value lists entries in the order they were
            // loaded and added.
            foreach (object item in lstBlocks.Items)
            {
                entries.Add(item.ToString());
            }
            strBlocksValue = JoinBlocks(entries);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // strBlocksValue still holds the value copied when the form was shown.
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
        /// lstDrawingBlocks starts disabled and lets several blocks be selected with Shift and
        /// Ctrl. Esc clicks Cancel, and since there is no AcceptButton, Enter does not press OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBlocks = new LabelX();
            this.lstBlocks = new ListBox();
            this.btnRemove = new ButtonX();
            this.lblDrawingFileName = new LabelX();
            this.txtDrawingFileName = new TextBoxX();
            this.btnBrowse = new ButtonX();
            this.rbtnSelectBlock = new CheckBoxX();
            this.rbtnChooseBlock = new CheckBoxX();
            this.lstDrawingBlocks = new ListBox();
            this.btnAdd = new ButtonX();
            this.btnOK = new ButtonX();
            this.btnCancel = new ButtonX();
            this.SuspendLayout();
            // 
            // lblBlocks
            // 
            this.lblBlocks.Location = new System.Drawing.Point(12, 8);
            this.lblBlocks.Name = "lblBlocks";
            this.lblBlocks.Size = new System.Drawing.Size(360, 23);
            this.lblBlocks.TabIndex = 0;
            this.lblBlocks.Text = "Callout blocks";
            // 
            // lstBlocks
            // 
            this.lstBlocks.HorizontalScrollbar = true;
            this.lstBlocks.IntegralHeight = false;
            this.lstBlocks.Location = new System.Drawing.Point(12, 34);
            this.lstBlocks.Name = "lstBlocks";
            this.lstBlocks.Size = new System.Drawing.Size(360, 110);
            this.lstBlocks.TabIndex = 1;
            // 
            // btnRemove
            // 
            this.btnRemove.AccessibleRole = AccessibleRole.PushButton;
            this.btnRemove.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnRemove.Location = new System.Drawing.Point(381, 34);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // lblDrawingFileName
            // 
            this.lblDrawingFileName.Location = new System.Drawing.Point(12, 152);
            this.lblDrawingFileName.Name = "lblDrawingFileName";
            this.lblDrawingFileName.Size = new System.Drawing.Size(360, 23);
            this.lblDrawingFileName.TabIndex = 3;
            this.lblDrawingFileName.Text = "Drawing file name";
            // 
            // txtDrawingFileName
            // 
            this.txtDrawingFileName.Location = new System.Drawing.Point(12, 177);
            this.txtDrawingFileName.Name = "txtDrawingFileName";
            this.txtDrawingFileName.Size = new System.Drawing.Size(360, 20);
            this.txtDrawingFileName.TabIndex = 4;
            this.txtDrawingFileName.Leave += new EventHandler(this.txtDrawingFileName_Leave);
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleRole = AccessibleRole.PushButton;
            this.btnBrowse.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnBrowse.Location = new System.Drawing.Point(381, 175);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 5;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // rbtnSelectBlock
            // 
            this.rbtnSelectBlock.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            this.rbtnSelectBlock.Location = new System.Drawing.Point(12, 203);
            this.rbtnSelectBlock.Name = "rbtnSelectBlock";
            this.rbtnSelectBlock.Size = new System.Drawing.Size(360, 23);
            this.rbtnSelectBlock.TabIndex = 6;
            this.rbtnSelectBlock.Text = "Select the drawing file as a block";
            this.rbtnSelectBlock.CheckedChanged += new EventHandler(this.rbtnSelectBlock_CheckedChanged);
            // 
            // rbtnChooseBlock
            // 
            this.rbtnChooseBlock.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            this.rbtnChooseBlock.Location = new System.Drawing.Point(12, 229);
            this.rbtnChooseBlock.Name = "rbtnChooseBlock";
            this.rbtnChooseBlock.Size = new System.Drawing.Size(360, 23);
            this.rbtnChooseBlock.TabIndex = 7;
            this.rbtnChooseBlock.Text = "Choose blocks in the drawing file";
            this.rbtnChooseBlock.CheckedChanged += new EventHandler(this.rbtnChooseBlock_CheckedChanged);
            // 
            // lstDrawingBlocks
            // 
            this.lstDrawingBlocks.Enabled = false;
            this.lstDrawingBlocks.IntegralHeight = false;
            this.lstDrawingBlocks.Location = new System.Drawing.Point(12, 255);
            this.lstDrawingBlocks.Name = "lstDrawingBlocks";
            this.lstDrawingBlocks.SelectionMode = SelectionMode.MultiExtended;
            this.lstDrawingBlocks.Size = new System.Drawing.Size(360, 110);
            this.lstDrawingBlocks.TabIndex = 8;
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleRole = AccessibleRole.PushButton;
            this.btnAdd.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnAdd.Location = new System.Drawing.Point(381, 255);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 9;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = AccessibleRole.PushButton;
            this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(297, 375);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(381, 375);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmCalloutBlocks
            // 
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 408);
            this.ControlBox = false;
            this.Controls.Add(this.lblBlocks);
            this.Controls.Add(this.lstBlocks);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lblDrawingFileName);
            this.Controls.Add(this.txtDrawingFileName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.rbtnSelectBlock);
            this.Controls.Add(this.rbtnChooseBlock);
            this.Controls.Add(this.lstDrawingBlocks);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCalloutBlocks";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Callout Blocks";
            this.Load += new EventHandler(this.frmCalloutBlocks_Load);
            this.ResumeLayout(false);
        }
    }
}
