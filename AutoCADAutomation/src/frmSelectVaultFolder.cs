/*
 * Loads the whole Vault folder tree into an AdvTree when the form loads, starting at the root
 * folder and recursing through each folder's children. Every node keeps its Folder in Tag, which
 * is how both the recursion and the OK button get back to the Vault object. OK accepts only a node
 * carrying a Folder, writes its Id and FullName to the static fields, and ends the dialog with
 * DialogResult.OK. Cancel ends it without touching those fields.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using AutoCADAutomation.All_Classes;

namespace AutoCADAutomation
{
    /// <summary>
    /// Picks the Vault folder that receives a sheet set checked in for the first time. It shows
    /// the store's folder tree and, on OK, hands the folder back through the statics
    /// clsVaultIntegration.SelectedFolderID and SelectedRootPath.
    /// </summary>
    public class frmSelectVaultFolder : DevComponents.DotNetBar.Office2007Form
    {
        private System.ComponentModel.IContainer components;
        private LabelX lblSelectFolder;
        private AdvTree advTvVaultFolders;
        private ButtonX btnOK;
        private ButtonX btnCancel;

        /// <summary>
        /// One clsVaultIntegration per form; every folder query made during Load goes through it.
        /// </summary>
        clsVaultIntegration vaultIntegration = new clsVaultIntegration();
        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #region Constructor
        public frmSelectVaultFolder()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void frmSelectVaultFolder_Load(object sender, EventArgs e)
        {
            this.TitleText = m_ResourceManager.GetString("SSMPropEditor");
            this.lblSelectFolder.Text = m_ResourceManager.GetString("SelectVaultFolder");
            this.btnOK.Text = m_ResourceManager.GetString("OKbutton");
            this.btnCancel.Text = m_ResourceManager.GetString("Cancel");
            try
            {
                // BeginUpdate holds off repainting while the tree is built; the matching EndUpdate
                // sits in finally so the tree redraws even if a Vault call throws.
                this.advTvVaultFolders.BeginUpdate();
                this.advTvVaultFolders.Nodes.Clear();

                Folder rootFolder = this.vaultIntegration.GetFolderRoot();
                // The root node is labelled with the folder's FullName, child nodes only with
                // their Name.
                Node rootNode = new Node(rootFolder.FullName);
                rootNode.Tag = rootFolder;
                this.advTvVaultFolders.Nodes.Add(rootNode);
                // The tree is filled eagerly, one GetFoldersByParentId call per folder, before the
                // form appears.
                AddChildFolders(rootNode);
                rootNode.Expand();

                this.advTvVaultFolders.SelectedNode = rootNode;
            }
            catch (Exception ex)
            {
                // After an error the form still opens, holding whatever nodes were added before
                // the failure.
                MessageBoxEx.Show("Error Occured:frmSelectVaultFolder_Load() " + ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ClsLogError.TrackAutoChart("frmSelectVaultFolder->frmSelectVaultFolder_Load(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            finally
            {
                this.advTvVaultFolders.EndUpdate();
            }
        }

        /// <summary>
        /// Adds the subfolders of the node's folder, depth first. Files are not shown.
        /// </summary>
        private void AddChildFolders(Node parentNode)
        {
            Folder parentFolder = (Folder)parentNode.Tag;
            Folder[] childFolders = this.vaultIntegration.GetFoldersByParentId(parentFolder.Id);
            // A null array is treated as having no subfolders, which ends the recursion on this
            // branch.
            if (childFolders == null)
            {
                return;
            }
            foreach (Folder childFolder in childFolders)
            {
                Node childNode = new Node(childFolder.Name);
                childNode.Tag = childFolder;
                parentNode.Nodes.Add(childNode);
                // Recursion depth equals the depth of the folder tree.
                AddChildFolders(childNode);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Node selectedNode = this.advTvVaultFolders.SelectedNode;
            // A node whose Tag is not a Folder counts as no selection.
            Folder selectedFolder = selectedNode == null ? null : selectedNode.Tag as Folder;
            if (selectedFolder == null)
            {
                // The dialog stays open until a folder is chosen or Cancel is pressed.
                MessageBoxEx.Show(m_ResourceManager.GetString("SelectVaultFolder"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Both statics are set before DialogResult, so the caller can read them as soon as
            // ShowDialog returns OK; Cancel leaves their previous values in place.
            clsVaultIntegration.SelectedFolderID = selectedFolder.Id;
            clsVaultIntegration.SelectedRootPath = selectedFolder.FullName;
            // Setting DialogResult on a modal form closes it and becomes the value ShowDialog
            // returns.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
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
            this.lblSelectFolder = new LabelX();
            this.advTvVaultFolders = new AdvTree();
            this.btnOK = new ButtonX();
            this.btnCancel = new ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.advTvVaultFolders)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSelectFolder
            // 
            this.lblSelectFolder.Location = new System.Drawing.Point(12, 8);
            this.lblSelectFolder.Name = "lblSelectFolder";
            this.lblSelectFolder.Size = new System.Drawing.Size(360, 23);
            this.lblSelectFolder.TabIndex = 0;
            this.lblSelectFolder.Text = "Select the Vault folder for the sheet set.";
            // 
            // advTvVaultFolders
            // 
            this.advTvVaultFolders.AccessibleRole = AccessibleRole.Outline;
            this.advTvVaultFolders.BackColor = System.Drawing.SystemColors.Window;
            this.advTvVaultFolders.Location = new System.Drawing.Point(12, 34);
            this.advTvVaultFolders.Name = "advTvVaultFolders";
            this.advTvVaultFolders.PathSeparator = "/";
            this.advTvVaultFolders.Size = new System.Drawing.Size(360, 250);
            this.advTvVaultFolders.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = AccessibleRole.PushButton;
            this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(216, 292);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(297, 292);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmSelectVaultFolder
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 324);
            this.ControlBox = false;
            this.Controls.Add(this.lblSelectFolder);
            this.Controls.Add(this.advTvVaultFolders);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectVaultFolder";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SSMPropEditor";
            this.Load += new EventHandler(this.frmSelectVaultFolder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.advTvVaultFolders)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
