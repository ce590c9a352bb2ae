/*
 * Lets the user pick a drawing file and either return that file's path or a block defined inside
 * it. The user browses for or types a path; when that path exists, AssignNode fills the tree with
 * the drawing's block names. The radio buttons decide whether the tree is usable. On OK, the
 * result is built into the public strSelectBlocksValue for the caller to read after the form
 * closes. The panel's SizeChanged handler resizes the tree and moves the buttons in fixed steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Reflection;


namespace AutoCADAutomation.All_Forms
{
    public partial class frmSelectBlock : Form
    {
       

        #region Private Members

        /// <summary>
        /// Looks up every user-visible caption by key from the "AutoCADAutomation.Localization"
        /// resources in this assembly, replacing the designer's English text at load.
        /// </summary>
        private readonly System.Resources.ResourceManager m_ResourceManager = new ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());
        /// <summary>
        /// The result read by the caller: either the drawing path, or "block(path)" when a block is
        /// chosen. It stays empty if the user cancels before any successful OK.
        /// </summary>
        public string strSelectBlocksValue = string.Empty;

        #endregion

        #region constructor

        public frmSelectBlock()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Captions are set here rather than in the designer, so missing resource keys would leave
        /// controls with whatever GetString returns.
        /// </summary>
        private void frmSelectBlock_Load(object sender, EventArgs e)
        {
            this.Text = m_ResourceManager.GetString("SelectBlock");
            lblDrawingFileName.Text = m_ResourceManager.GetString("LabelBlockDrawingFileName");
            rbtnChooseBlock.Text = m_ResourceManager.GetString("Chooseblockinthedrawingfile");
            btnOK.Text = m_ResourceManager.GetString("OKbutton");
            btnCancel.Text = m_ResourceManager.GetString("Cancel");
            rbtnSelectBlock.Text = m_ResourceManager.GetString("Selectthedrawingfileasablock");
            // Defaults to returning the whole drawing. Both radio buttons share a panel, so
            // checking either one also raises rbtnSelectBlock's CheckedChanged.
            rbtnSelectBlock.Checked = true;
            rbtnChooseBlock.Checked = false;
            txtDrawingFileName.Text = string.Empty;
            // The handler is called directly so the tree starts disabled and unselected, whether
            // or not the assignment above raised the event.
            rbtnSelectBlock_CheckedChanged(null, null);
            // The text was just emptied, so this always clears the tree. That drops the designer's
            // blank placeholder node.
            if (String.IsNullOrEmpty(txtDrawingFileName.Text))
                adTreeSelectBlock.Nodes.Clear();
        }

        /// <summary>
        /// OK only takes effect for a path that exists on disk. Otherwise an error box is shown and
        /// the form stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(txtDrawingFileName.Text))
            {
                // Line breaks become ';' separators, and surrounding spaces and trailing
                // separators are removed. For example, "a.dwg\r\n" becomes "a.dwg;", and then
                // "a.dwg".
                strSelectBlocksValue = txtDrawingFileName.Text.Replace("\r\n", ";").Trim().TrimEnd(';');

                if (rbtnSelectBlock.Checked == false)
                {
                    // In choose mode the value is rebuilt from the selected node followed by the
                    // path in parentheses. With no node selected, C# concatenates null as empty,
                    // so the value begins with "(".
                    strSelectBlocksValue = adTreeSelectBlock.SelectedNode + "(" + txtDrawingFileName.Text + ")";
                }

                this.Close();
            }
            else
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(this, m_ResourceManager.GetString("ValidPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
     
        /// <summary>
        /// Closes without touching strSelectBlocksValue.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The path is written to the text box before its existence is checked. Blocks are loaded
        /// only if the file is really there.
        /// </summary>
        private void BtnBrowse_Click(object sender, System.EventArgs e)
        {
            // Offers only .dwg drawings and .dwt templates.
            FileDialogforLabel.Filter = "AutoCAD Drawing (*.dwg)|*.dwg|AutoCAD Drawing Template (*.dwt)|*.dwt";
            FileDialogforLabel.Title = m_ResourceManager.GetString("SelectDrawing");
            if (FileDialogforLabel.ShowDialog() == DialogResult.OK)
            {
                txtDrawingFileName.Text = FileDialogforLabel.FileName.ToString();
                if (System.IO.File.Exists(FileDialogforLabel.FileName))
                    AssignNode(FileDialogforLabel.FileName.ToString());
            }
        }

        /// <summary>
        /// The tree is only usable in choose mode. Leaving that mode also clears the selection, so
        /// a stale block cannot affect a later OK in choose mode.
        /// </summary>
        private void rbtnSelectBlock_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnSelectBlock.Checked==true)
            {
              adTreeSelectBlock.Enabled = false;
              adTreeSelectBlock.BackgroundStyle.BackColor = Color.Transparent;
                adTreeSelectBlock.SelectedNode = null;
            }
            else
            {
                adTreeSelectBlock.Enabled = true;
               adTreeSelectBlock.BackgroundStyle.BackColor = Color.White;
            }

        }

        /// <summary>
        /// A click on the text box acts as a refresh: a typed or pasted path that exists reloads
        /// the block list.
        /// </summary>
        private void txtDrawingFileName_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(txtDrawingFileName.Text))
            {
                AssignNode(txtDrawingFileName.Text);
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Replaces the tree's contents with one flat node per block name returned for the drawing.
        /// Each node's text, Name and tooltip are all the block name. Calling it again discards the
        /// previous list.
        /// </summary>
        public void AssignNode(string strBlockPath)
        {
            // BeginUpdate and EndUpdate keep the tree from repainting for each added node.
            adTreeSelectBlock.BeginUpdate();
            this.adTreeSelectBlock.Visible = true;
            this.adTreeSelectBlock.Nodes.Clear();
            List<string> strBlocks = JTBW_AutoCAD.Commands.GetBlockDefinitions(strBlockPath);
            foreach (string Block in strBlocks)
            {
                // Names containing '|' are skipped. AutoCAD uses this form for blocks that belong
                // to external references.
                if (!Block.Contains("|"))
                {

                    DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node(Block.ToString());
                    node.Name = Block.ToString();
                    node.Tooltip = Block.ToString();
                    this.adTreeSelectBlock.Nodes.Add(node);

                }
            }
            adTreeSelectBlock.EndUpdate();
        }
        #endregion

        /// <summary>
        /// Resizes by lookup instead of anchoring. The first matching height band sets the tree
        /// height and the buttons' Y position, keeping each button's X. For example, a panel height
        /// of 310 fails the 300 test and matches 320, giving a tree height of 100 and buttons at Y
        /// 225. Heights above 500 change nothing.
        /// </summary>
        private void panelSelectBlock_SizeChanged(object sender, EventArgs e)
        {


            if (this.panelSelectBlock.Height <= 300)
            {
                this.adTreeSelectBlock.Height = 80;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 205);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 205);
            }
            else if (this.panelSelectBlock.Height <= 320)
            {
                this.adTreeSelectBlock.Height = 100;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 225);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 225);
            }
            else if (this.panelSelectBlock.Height <= 340)
            {
                this.adTreeSelectBlock.Height = 120;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 265);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 265);
            }
            else if (this.panelSelectBlock.Height <= 360)
            {
                this.adTreeSelectBlock.Height = 140;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 285);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 285);
            }
            else if (this.panelSelectBlock.Height <= 380)
            {
                this.adTreeSelectBlock.Height = 160;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 300);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 300);
            }
            else if (this.panelSelectBlock.Height <= 400)
            {
                this.adTreeSelectBlock.Height = 180;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 320);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 320);
            }
            else if (this.panelSelectBlock.Height <= 420)
            {
                this.adTreeSelectBlock.Height = 200;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 340);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 340);
            }
            else if (this.panelSelectBlock.Height <= 440)
            {
                this.adTreeSelectBlock.Height = 220;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 360);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 360);
            }
            else if (this.panelSelectBlock.Height <= 460)
            {
                this.adTreeSelectBlock.Height = 240;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 380);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 380);
            }
            else if (this.panelSelectBlock.Height <= 480)
            {
                this.adTreeSelectBlock.Height = 260;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 400);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 400);
            }
            else if (this.panelSelectBlock.Height <= 500)
            {
                this.adTreeSelectBlock.Height = 280;
                this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, 420);
                this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, 420);
            }

            // Width is chosen independently by the first matching band. For example, a width of
            // 600 fails every test up to 575 and the 570 test, then matches 625, giving 560.
            // Widths from 751 to 759 match no band and leave the width unchanged.
            if (this.panelSelectBlock.Width <= 500)
            {
                this.adTreeSelectBlock.Width = 450;
            }
            else if (this.panelSelectBlock.Width <= 525)
            {
                this.adTreeSelectBlock.Width = 460;
            }
            else if (this.panelSelectBlock.Width <= 550)
            {
                this.adTreeSelectBlock.Width = 470;
            }
            else if (this.panelSelectBlock.Width <= 525)
            {
                this.adTreeSelectBlock.Width = 480;
            }
            else if (this.panelSelectBlock.Width <= 550)
            {
                this.adTreeSelectBlock.Width = 500;
            }
            else if (this.panelSelectBlock.Width <= 575)
            {
                this.adTreeSelectBlock.Width = 520;
            }
            else if (this.panelSelectBlock.Width <= 570)
            {
                this.adTreeSelectBlock.Width = 540;
            }
            else if (this.panelSelectBlock.Width <= 625)
            {
                this.adTreeSelectBlock.Width = 560;
            }
            else if (this.panelSelectBlock.Width <= 650)
            {
                this.adTreeSelectBlock.Width = 580;
            }
            else if (this.panelSelectBlock.Width <= 675)
            {
                this.adTreeSelectBlock.Width = 600;
            }
            else if (this.panelSelectBlock.Width <= 700)
            {
                this.adTreeSelectBlock.Width = 620;
            }
            else if (this.panelSelectBlock.Width <= 725)
            {
                this.adTreeSelectBlock.Width = 640;
            }
            else if (this.panelSelectBlock.Width <= 750)
            {
                this.adTreeSelectBlock.Width = 690;
            }
            else if (this.panelSelectBlock.Width >= 760)
            {
                this.adTreeSelectBlock.Width = 730;
            }
        }
       
    }
}
