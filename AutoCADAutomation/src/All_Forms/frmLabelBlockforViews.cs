/*
 * Lets the user name a drawing file, by typing or browsing, and optionally pick one block
 * definition inside it, then returns the choice in strLabelValue. The caller sets
 * strPrevLabelValue before the form loads; Load shows the path from it and fills the tree, and
 * after the form closes the caller reads strLabelValue. OK writes either the bare path or
 * "Block(path)", the same form Load takes apart. AssignNode fills the tree with the file's block
 * names, the radio buttons switch the tree on or off, and the panel's SizeChanged handler resizes
 * the tree and moves the buttons in fixed steps.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace AutoCADAutomation.All_Forms
{
    public partial class frmLabelBlockforViews : Form
    {
        /// <summary>
        /// Set by the caller before the form loads; it is parsed for the initial text and returned
        /// unchanged on Cancel.
        /// </summary>
        public string strPrevLabelValue = string.Empty;
        private string strPath = string.Empty;
        public bool bOkClicked;
        /// <summary>
        /// Result for the caller, written only by OK with an existing file or by Cancel.
        /// </summary>
        public string strLabelValue = string.Empty;
        /// <summary>
        /// Last file name taken from the browse dialog; it is copied into the text box after each
        /// accepted dialog.
        /// </summary>
        public string sbrLabelBlockValues = string.Empty;
        /// <summary>
        /// Looks up the "AutoCADAutomation.Localization" resources in this assembly; every caption
        /// set in Load comes from here.
        /// </summary>
        private ResourceManager m_ResourceManager = new ResourceManager("AutoCADAutomation." + "Localization", Assembly.GetExecutingAssembly());
        public frmLabelBlockforViews()
        {
            InitializeComponent();
        }


        private void FrmLabelBlockforViews_Load(object sender, EventArgs e)
        {
            rbtnSelectBlock.Checked = true;
            rbtnChooseBlock.Checked = false;
            // These captions replace the designer texts; a key with no resource makes GetString
            // return null, which leaves that caption blank.
            this.Text = m_ResourceManager.GetString("LabelBlockforView");
            lblDrawingFileName.Text = m_ResourceManager.GetString("LabelBlockDrawingFileName");
            btnOK.Text = m_ResourceManager.GetString("OKbutton");
            btnCancel.Text = m_ResourceManager.GetString("Cancel");
            rbtnSelectBlock.Text = m_ResourceManager.GetString("Selectthedrawingfileasablock");
            rbtnChooseBlock.Text = m_ResourceManager.GetString("Chooseblockinthedrawingfile");
            // Called directly so the tree is disabled and cleared even when Checked was already
            // true and setting it raised no CheckedChanged event.
            rbtnSelectBlock_CheckedChanged(null, null);
          
            // A previous value of the form "Block(path)", which OK writes back, shows only the
            // path, e.g. "Title(C:\a.dwg)" gives "C:\a.dwg". The text after the first "(" is used,
            // so the box and the existence check below both see the path alone; strPrevLabelValue
            // stays as it came in, for Cancel.
            if (strPrevLabelValue.Contains("(") & strPrevLabelValue.EndsWith(")"))
            {
                string[] strValues = strPrevLabelValue.Split('(');
                // Trim removes every leading and trailing ")", e.g. the piece "C:\a.dwg)" becomes
                // "C:\a.dwg".
                txtDrawingFileName.Text = strValues[1].Trim(')');
            }
            else
            {
                // A value with no block part, such as one saved in select mode, is shown whole.
                txtDrawingFileName.Text = strPrevLabelValue;
            }

            // With no existing file the tree keeps the designer's single empty node.
            if (System.IO.File.Exists(txtDrawingFileName.Text))
            {
                AssignNode(txtDrawingFileName.Text);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Without an existing file the form stays open and strLabelValue is not changed.
            if (File.Exists(txtDrawingFileName.Text))
            {
                // Line breaks become ";" and trailing separators are dropped, e.g. "C:\a.dwg\r\n"
                // becomes "C:\a.dwg;" and then "C:\a.dwg".
                strLabelValue = txtDrawingFileName.Text.Replace("\r\n", ";").Trim().TrimEnd(';');
                if (!rbtnSelectBlock.Checked)
                {
                    // In choose mode the path is wrapped with the selected node's string form,
                    // e.g. "Door(C:\a.dwg)"; with no node selected the null becomes empty text,
                    // giving "(C:\a.dwg)".
                    strLabelValue = adTreeChooseBlock.SelectedNode?.ToString() + "(" + strLabelValue + ")";
                }
                this.Close();
               
            }
            else
            {
                // Shown modal to this form, with the "ValidPath" text and the "SSMPropEditor"
                // caption.
                MessageBoxEx.Show(this, m_ResourceManager.GetString("ValidPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
      
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The value is handed back as it came in.
            strLabelValue = strPrevLabelValue;
            this.Close();
        }

        private void BtnBrowse_Click(object sender, EventArgs e)
        {
       // Only .dwg and .dwt files are offered, with .dwg as the first filter.
       FileDialogforLabel.Filter = "AutoCAD Drawing (*.dwg)|*.dwg|AutoCAD Drawing Template (*.dwt)|*.dwt";
            //FileDialog For Label Block Values and it will open by path 
            FileDialogforLabel.Title = m_ResourceManager.GetString("SelectDrawing");
            if (FileDialogforLabel.ShowDialog() == DialogResult.OK)
            {
                // With an empty name sbrLabelBlockValues keeps its earlier value, and that value
                // is then written into the box.
                if (FileDialogforLabel.FileName != string.Empty)
                {
                    sbrLabelBlockValues = FileDialogforLabel.FileName.ToString();
                    if (File.Exists(FileDialogforLabel.FileName))
                    {
                        AssignNode(FileDialogforLabel.FileName.ToString());

                    }
                }
                txtDrawingFileName.Text = string.Empty;
                txtDrawingFileName.Text = sbrLabelBlockValues;
            }
        }

        /// <summary>
        /// Select mode greys out the tree and drops its selection, so going back to choose mode
        /// needs a new pick.
        /// </summary>
        private void rbtnSelectBlock_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnSelectBlock.Checked)
            {
                adTreeChooseBlock.Enabled = false;
                adTreeChooseBlock.BackgroundStyle.BackColor = Color.Transparent;
                adTreeChooseBlock.SelectedNode = null;
            }
            else
            {
                adTreeChooseBlock.Enabled = true;
                adTreeChooseBlock.BackgroundStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Clicking the box rebuilds the tree from whatever path is typed there, which lets a typed
        /// path load blocks without browsing.
        /// </summary>
        private void txtDrawingFileName_Click(object sender, EventArgs e)
        {
            if (File.Exists(txtDrawingFileName.Text))
            {
                AssignNode(txtDrawingFileName.Text);
            }                 
        }

        /// <summary>
        /// Public; it replaces the whole tree with the block names that
        /// JTBW_AutoCAD.Commands.GetBlockDefinitions returns for the path, giving each node the
        /// name as text, Name and tooltip. BeginUpdate and EndUpdate keep the tree from repainting
        /// for each added node.
        /// </summary>
        public void AssignNode(string strBlockPath)
        {
            adTreeChooseBlock.BeginUpdate();
            adTreeChooseBlock.Visible = true;
            // Clearing first keeps blocks of an earlier file from staying in the list.
            adTreeChooseBlock.Nodes.Clear();
            List<string> lstString = JTBW_AutoCAD.Commands.GetBlockDefinitions(strBlockPath);
            foreach (string strValues in lstString)
            {
                // Names that contain "|" are not listed.
                if (!strValues.Contains("|"))
                {
                    Node BlockValues = new Node(strValues.ToString());
                    BlockValues.Name = strValues.ToString();
                    BlockValues.Tooltip = strValues.ToString();
                    adTreeChooseBlock.Nodes.Add(BlockValues);
                }
            }
            adTreeChooseBlock.EndUpdate();
        }
        /// <summary>
        /// The branches are tested top down and the first match wins; heights go in 20-pixel bands,
        /// e.g. a panel height of 330 falls in the "&lt;= 340" band, so the tree gets height 120
        /// and both buttons move to y 265. Only the Y of the buttons changes, and X stays as it is.
        /// </summary>
        private void panelLabelBlockforViews_SizeChanged(object sender, EventArgs e)
        {
            if (panelLabelBlockforViews.Height <= 300)
            {
                adTreeChooseBlock.Height = 80;
                btnOK.Location = new Point(btnOK.Location.X, 205);
                btnCancel.Location = new Point(btnCancel.Location.X, 205);
            }
            else if (panelLabelBlockforViews.Height <= 320)
            {
                adTreeChooseBlock.Height = 100;
                btnOK.Location = new Point(btnOK.Location.X, 225);
                btnCancel.Location = new Point(btnCancel.Location.X, 225);
            }
            
            else if (panelLabelBlockforViews.Height <= 340)
            {
                adTreeChooseBlock.Height = 120;
                btnOK.Location = new Point(btnOK.Location.X, 265);
                btnCancel.Location = new Point(btnCancel.Location.X, 265);
            }
            
            else if (panelLabelBlockforViews.Height <= 360)
            {
                adTreeChooseBlock.Height = 140;
                btnOK.Location = new Point(btnOK.Location.X, 285);
                btnCancel.Location = new Point(btnCancel.Location.X, 285);
            }
            
            else if (panelLabelBlockforViews.Height <= 380)
            {
                adTreeChooseBlock.Height = 160;
                btnOK.Location = new Point(btnOK.Location.X, 300);
                btnCancel.Location = new Point(btnCancel.Location.X, 300);
            }
            
            else if (panelLabelBlockforViews.Height <= 400)
            {
                adTreeChooseBlock.Height = 180;
                btnOK.Location = new Point(btnOK.Location.X, 320);
                btnCancel.Location = new Point(btnCancel.Location.X, 320);
            }
            
            else if (panelLabelBlockforViews.Height <= 420)
            {
                adTreeChooseBlock.Height = 200;
                btnOK.Location = new Point(btnOK.Location.X, 340);
                btnCancel.Location = new Point(btnCancel.Location.X, 340);
            }
            
            else if (panelLabelBlockforViews.Height <= 440)
            {
            
                adTreeChooseBlock.Height = 220;
                btnOK.Location = new Point(btnOK.Location.X, 360);
                btnCancel.Location = new Point(btnCancel.Location.X, 360);
            }
            
            else if (panelLabelBlockforViews.Height <= 460)
            {
                adTreeChooseBlock.Height = 240;
                btnOK.Location = new Point(btnOK.Location.X, 380);
                btnCancel.Location = new Point(btnCancel.Location.X, 380);
            }
            
            else if (panelLabelBlockforViews.Height <= 480)
            {
                adTreeChooseBlock.Height = 260;
                btnOK.Location = new Point(btnOK.Location.X, 400);
                btnCancel.Location = new Point(btnCancel.Location.X, 400);
            }
            
            else if (panelLabelBlockforViews.Height <= 500)
            {
                adTreeChooseBlock.Height = 280;
                btnOK.Location = new Point(btnOK.Location.X, 420);
                btnCancel.Location = new Point(btnCancel.Location.X, 420);
            }
            
            // Widths are chosen in the same way, first match winning, e.g. a width of 600 passes
            // every test up to "<= 625" and sets the tree width to 560.
            if (panelLabelBlockforViews.Width <= 500)
            {
                adTreeChooseBlock.Width = 450;
            }
            
            else if(panelLabelBlockforViews.Width <= 525)
            {
                adTreeChooseBlock.Width = 460;
            }
            
            else if (panelLabelBlockforViews.Width <= 550)
            {
                adTreeChooseBlock.Width = 470;
            }
            
            else if (panelLabelBlockforViews.Width <= 525)
            {
                adTreeChooseBlock.Width = 480;
            }
            
            else if (panelLabelBlockforViews.Width <= 550)
            {
                adTreeChooseBlock.Width = 500;
            }
            
            else if (panelLabelBlockforViews.Width <= 575)
            {
                adTreeChooseBlock.Width = 520;
            }
            
            else if (panelLabelBlockforViews.Width <= 570)
            {
                adTreeChooseBlock.Width = 540;
            }
            
            else if (panelLabelBlockforViews.Width <= 625)
            {
                adTreeChooseBlock.Width = 560;
            }
            
            else if (panelLabelBlockforViews.Width <= 650)
            {
                adTreeChooseBlock.Width = 580;
            }
            
            else if (panelLabelBlockforViews.Width <= 675)
            {
                adTreeChooseBlock.Width = 600;
            }
            
            else if (panelLabelBlockforViews.Width <= 700)
            {
                adTreeChooseBlock.Width = 620;
            }
            
            else if (panelLabelBlockforViews.Width <= 725)
            {
                adTreeChooseBlock.Width = 640;
            }
            
            else if (panelLabelBlockforViews.Width <= 750)
            {
                adTreeChooseBlock.Width = 690;
            }
            
            else if (panelLabelBlockforViews.Width >= 760)
            {
                adTreeChooseBlock.Width = 730;
            }
        }
    }
}
