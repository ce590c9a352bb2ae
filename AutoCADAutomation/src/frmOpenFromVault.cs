/*
 * Shows a picker that loads the Vault folder hierarchy into a tree and lets the user choose a DSS
 * file from it. On load, the root folder from clsVaultIntegration becomes the single top node.
 * AddChildFolders then walks every subfolder recursively, adding folder nodes and then DSS file
 * nodes, and each node's Tag holds its Vault Folder or File object. Open reads the selected node's
 * Tag and stores a chosen file in the static clsVaultIntegration.RootFile. It then sets
 * DialogResult, so the caller reads RootFile after an OK result.
 */
using Autodesk.Connectivity.WebServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using AutoCADAutomation.All_Classes;
using File = Autodesk.Connectivity.WebServices.File;

namespace AutoCADAutomation
{
    public class frmOpenFromVault : DevComponents.DotNetBar.Office2007Form
    {
        private System.ComponentModel.IContainer components;
        private DevComponents.AdvTree.AdvTree advTvVaultFolders;
        private DevComponents.AdvTree.Node node1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.ButtonX btnOpen;
        private DevComponents.DotNetBar.ButtonX btnClose;
        private DevComponents.DotNetBar.LabelX lblMessage;
        private System.Windows.Forms.FolderBrowserDialog fbdLocalFolder;

        /// <summary>
        /// Single Vault access object used for every folder and file query made while building the
        /// tree.
        /// </summary>
        clsVaultIntegration vaultIntegration = new clsVaultIntegration();
        /// <summary>
        /// Extension compared against file names, without the dot and ignoring case, to decide
        /// which files appear in the tree.
        /// </summary>
        private string _DssExtension = "DSS";
        /// <summary>
        /// Supplies the localized message text and the caption key used by the error boxes.
        /// </summary>
        public System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());
        public System.Resources.ResourceManager m_ResourceManager2 = new System.Resources.ResourceManager("AutoCADAutomation.SSMPropEditor", Assembly.GetExecutingAssembly());

        #region Constructor
        public frmOpenFromVault()
        {
            InitializeComponent();
        }
        #endregion

        #region Events


        private void frmOpenFromVault_Load(object sender, EventArgs e)
        {
            try
            {
                this.advTvVaultFolders.Refresh();
                // Removes the designer's placeholder node1 before the real Vault tree is built.
                this.advTvVaultFolders.Nodes.Clear();

                Folder rootFolder = this.vaultIntegration.GetFolderRoot();

                // The root shows FullName while child folders show Name, so only the top node
                // displays a full path.
                Node rootNode = new Node(rootFolder.FullName);
                rootNode.Tag = rootFolder;
                rootNode.ExpandVisibility = eNodeExpandVisibility.Auto;
                this.advTvVaultFolders.Nodes.Add(rootNode);

                // Builds the whole tree eagerly before the form is shown; an exception from a
                // folder query inside it lands in the catch below.
                AddChildFolders(rootNode);

                // Selects the root so SelectedNode is set even if Open is clicked before the user
                // picks anything.
                this.advTvVaultFolders.SelectedNode = this.advTvVaultFolders.Nodes[0];
            }
            catch (Exception ex)
            {
                // Failures show the full exception text to the user and also log its source,
                // message and stack trace.
                MessageBoxEx.Show("Error Occured:frmOpenFromVault_Load() " + ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                ClsLogError.TrackAutoChart("frmOpenFromVault->frmOpenFromVault_Load(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Recursively fills parentNode from the Folder in its Tag: first subfolders, each expanded
        /// depth-first, then the folder's DSS files, so child folder nodes come before file nodes.
        /// Each folder costs two Vault queries, so load time grows with the number of folders.
        /// </summary>
        private void AddChildFolders(Node parentNode)
        {
            Folder rootFolder = (Folder)parentNode.Tag;

            // A null result means no subfolders; exceptions here are not caught locally and
            // propagate to the Load handler.
            Folder[] nodeFolders = this.vaultIntegration.GetFoldersByParentId(rootFolder.Id);

            if (nodeFolders != null)
            {
                foreach (Folder nodeFolder in nodeFolders)
                {
                    Node childNode = new Node(nodeFolder.Name);
                    childNode.Tag = nodeFolder;
                    childNode.ExpandVisibility = eNodeExpandVisibility.Auto;
                    parentNode.Nodes.Add(childNode);

                    AddChildFolders(childNode);
                }
            }

            File[] nodeFiles = this.vaultIntegration.GetFilesFromVault(rootFolder.Id);

            if (nodeFiles != null)
            {
                try
                {
                    // Takes the text after the last dot: for plan.DSS, LastIndexOf gives 4 and
                    // Substring(5) gives DSS, which matches. A name with no dot gives index -1, so
                    // the whole name is compared.
                    List<File> _DSS = nodeFiles.Where(x => x.Name.Substring(x.Name.LastIndexOf('.') + 1).Equals(_DssExtension, StringComparison.OrdinalIgnoreCase)).ToList();

                    if (_DSS.Count > 0)
                    {
                        foreach (File nodeFile in _DSS)
                        {
                            Node childNode = new Node(nodeFile.Name);
                            childNode.Tag = nodeFile;
                            childNode.ExpandVisibility = eNodeExpandVisibility.Auto;
                            parentNode.Nodes.Add(childNode);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while filtering is only logged and does not stop the rest of the
                    // tree from loading.
                    ClsLogError.TrackAutoChart("SSMPropEditor->open From vault(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

                }
            }
        }



        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Accepts only nodes whose Tag is a Vault File. A folder node makes the cast throw, and so
        /// does having no selected node; both cases end in the SelectDSS message and leave the
        /// dialog open.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {


            try
            {
                File rootFile = (File)this.advTvVaultFolders.SelectedNode.Tag;

                if (rootFile != null)
                {
                    // RootFile is static, so the choice outlives this form and is what the caller
                    // reads after OK.
                    clsVaultIntegration.RootFile = rootFile;
                    // Setting DialogResult on a modal form closes it and makes ShowDialog return
                    // this value.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    // A node with a null Tag clears any earlier choice, so the caller sees no file
                    // after Cancel.
                    clsVaultIntegration.RootFile = null;
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            catch (Exception)
            {

                MessageBoxEx.Show(m_ResourceManager.GetString("SelectDSS"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion Events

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOpenFromVault));
            this.advTvVaultFolders = new DevComponents.AdvTree.AdvTree();
            this.node1 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.btnOpen = new DevComponents.DotNetBar.ButtonX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.lblMessage = new DevComponents.DotNetBar.LabelX();
            this.fbdLocalFolder = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.advTvVaultFolders)).BeginInit();
            this.SuspendLayout();
            // 
            // advTvVaultFolders
            // 
            this.advTvVaultFolders.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTvVaultFolders.AllowDrop = true;
            this.advTvVaultFolders.BackColor = System.Drawing.SystemColors.Window;
            this.advTvVaultFolders.BackgroundStyle.Class = "TreeBorderKey";
            this.advTvVaultFolders.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.advTvVaultFolders.LicenseKey = "YOUR-ADVTREE-LICENSE-KEY";
            this.advTvVaultFolders.Location = new System.Drawing.Point(12, 11);
            this.advTvVaultFolders.Name = "advTvVaultFolders";
            this.advTvVaultFolders.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node1});
            this.advTvVaultFolders.NodesConnector = this.nodeConnector1;
            this.advTvVaultFolders.NodeStyle = this.elementStyle1;
            this.advTvVaultFolders.PathSeparator = ";";
            this.advTvVaultFolders.Size = new System.Drawing.Size(360, 270);
            this.advTvVaultFolders.Styles.Add(this.elementStyle1);
            this.advTvVaultFolders.TabIndex = 2;
            // 
            // node1
            // 
            this.node1.Expanded = true;
            this.node1.Name = "node1";
            this.node1.Text = "node1";
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // btnOpen
            // 
            this.btnOpen.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOpen.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOpen.Location = new System.Drawing.Point(211, 283);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 20);
            this.btnOpen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOpen.TabIndex = 4;
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClose.Location = new System.Drawing.Point(297, 283);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 20);
            this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblMessage.Location = new System.Drawing.Point(153, 248);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 0);
            this.lblMessage.TabIndex = 6;
            // 
            // frmOpenFromVault
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(389, 307);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.advTvVaultFolders);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(405, 345);
            this.MinimumSize = new System.Drawing.Size(405, 345);
            this.Name = "frmOpenFromVault";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VaultExplorer";
            this.Load += new System.EventHandler(this.frmOpenFromVault_Load);
            ((System.ComponentModel.ISupportInitialize)(this.advTvVaultFolders)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
