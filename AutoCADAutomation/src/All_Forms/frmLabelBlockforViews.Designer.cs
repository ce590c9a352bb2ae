using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace  AutoCADAutomation.All_Forms 
{
    partial class frmLabelBlockforViews
    {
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
            this.btnBrowse = new DevComponents.DotNetBar.ButtonX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.txtDrawingFileName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblDrawingFileName = new DevComponents.DotNetBar.LabelX();
            this.FileDialogforLabel = new System.Windows.Forms.OpenFileDialog();
            this.panelLabelBlockforViews = new System.Windows.Forms.Panel();
            this.rbtnSelectBlock = new System.Windows.Forms.RadioButton();
            this.rbtnChooseBlock = new System.Windows.Forms.RadioButton();
            this.adTreeChooseBlock = new DevComponents.AdvTree.AdvTree();
            this.node6 = new DevComponents.AdvTree.Node();
            this.nodeConnector6 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle6 = new DevComponents.DotNetBar.ElementStyle();
            this.panelLabelBlockforViews.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.adTreeChooseBlock)).BeginInit();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnBrowse.Location = new System.Drawing.Point(416, 29);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(28, 20);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(BtnBrowse_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnOK.Location = new System.Drawing.Point(265, 205);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(356, 205);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtDrawingFileName
            // 
            this.txtDrawingFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDrawingFileName.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.txtDrawingFileName.Border.Class = "TextBoxBorder";
            this.txtDrawingFileName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtDrawingFileName.DisabledBackColor = System.Drawing.Color.White;
            this.txtDrawingFileName.ForeColor = System.Drawing.Color.Black;
            this.txtDrawingFileName.Location = new System.Drawing.Point(13, 29);
            this.txtDrawingFileName.MaximumSize = new System.Drawing.Size(920, 20);
            this.txtDrawingFileName.MaxLength = 33767;
            this.txtDrawingFileName.MinimumSize = new System.Drawing.Size(370, 20);
            this.txtDrawingFileName.Name = "txtDrawingFileName";
            this.txtDrawingFileName.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDrawingFileName.Size = new System.Drawing.Size(392, 20);
            this.txtDrawingFileName.TabIndex = 1;
            this.txtDrawingFileName.Click += new System.EventHandler(txtDrawingFileName_Click);
            //

            // lblDrawingFileName
            // 
            // 
            // 
            // 
            this.lblDrawingFileName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblDrawingFileName.Location = new System.Drawing.Point(13, 3);
            this.lblDrawingFileName.Name = "lblDrawingFileName";
            this.lblDrawingFileName.Size = new System.Drawing.Size(252, 20);
            this.lblDrawingFileName.TabIndex = 0;
            this.lblDrawingFileName.Text = "Enter the drawing file name:";

            // panelLabelBlockforViews
            // 
            this.panelLabelBlockforViews.Controls.Add(this.rbtnSelectBlock);
            this.panelLabelBlockforViews.Controls.Add(this.rbtnChooseBlock);
            this.panelLabelBlockforViews.Controls.Add(this.lblDrawingFileName);
            this.panelLabelBlockforViews.Controls.Add(this.txtDrawingFileName);
            this.panelLabelBlockforViews.Controls.Add(this.btnCancel);
            this.panelLabelBlockforViews.Controls.Add(this.btnOK);
            this.panelLabelBlockforViews.Controls.Add(this.btnBrowse);
            this.panelLabelBlockforViews.Controls.Add(this.adTreeChooseBlock);
            this.panelLabelBlockforViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLabelBlockforViews.Location = new System.Drawing.Point(0, 0);
            this.panelLabelBlockforViews.Name = "panelLabelBlockforViews";
            this.panelLabelBlockforViews.Size = new System.Drawing.Size(452, 196);
            this.panelLabelBlockforViews.TabIndex = 6;
            this.panelLabelBlockforViews.SizeChanged += new EventHandler(panelLabelBlockforViews_SizeChanged);
            // 
            // rbtnSelectBlock
            // 
            this.rbtnSelectBlock.AutoSize = true;
            this.rbtnSelectBlock.Location = new System.Drawing.Point(13, 61);
            this.rbtnSelectBlock.Name = "rbtnSelectBlock";
            this.rbtnSelectBlock.Size = new System.Drawing.Size(181, 17);
            this.rbtnSelectBlock.TabIndex = 6;
            this.rbtnSelectBlock.TabStop = true;
            this.rbtnSelectBlock.Text = "Select the drawing file as a block";
            this.rbtnSelectBlock.UseVisualStyleBackColor = true;
            this.rbtnSelectBlock.CheckedChanged += new EventHandler(rbtnSelectBlock_CheckedChanged);
            // 
            // rbtnChooseBlock
            // 
            this.rbtnChooseBlock.AutoSize = true;
            this.rbtnChooseBlock.Location = new System.Drawing.Point(13, 85);
            this.rbtnChooseBlock.Name = "rbtnChooseBlock";
            this.rbtnChooseBlock.Size = new System.Drawing.Size(175, 17);
            this.rbtnChooseBlock.TabIndex = 7;
            this.rbtnChooseBlock.TabStop = true;
            this.rbtnChooseBlock.Text = "Choose block in the drawing file";
            this.rbtnChooseBlock.UseVisualStyleBackColor = true;
            //
            // adTreeChooseBlock
            // 
            this.adTreeChooseBlock.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            // 
            // 
            // 
            this.adTreeChooseBlock.BackgroundStyle.Class = "TreeBorderKey";
            this.adTreeChooseBlock.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.adTreeChooseBlock.DragDropEnabled = false;
            this.adTreeChooseBlock.ExpandWidth = 0;
            this.adTreeChooseBlock.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.adTreeChooseBlock.Location = new System.Drawing.Point(13, 120);
            this.adTreeChooseBlock.Name = "adTreeChooseBlock";
            this.adTreeChooseBlock.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node6});
            this.adTreeChooseBlock.NodesConnector = this.nodeConnector6;
            this.adTreeChooseBlock.NodeStyle = this.elementStyle6;
            this.adTreeChooseBlock.PathSeparator = ";";
            this.adTreeChooseBlock.SelectionFocusAware = false;
            this.adTreeChooseBlock.Visible = true;
            this.adTreeChooseBlock.Styles.Add(this.elementStyle6);
            this.adTreeChooseBlock.Size = new System.Drawing.Size(450, 70);
            this.adTreeChooseBlock.TabIndex = 2;

            this.node6.Name = "node6";

            // 
            // elementStyle6
            // 
            this.elementStyle6.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle6.Name = "elementStyle6";
            this.elementStyle6.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // frmLabelBlockforViews
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(452, 196);
            this.ControlBox = false;
            this.Controls.Add(this.panelLabelBlockforViews);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(780, 500);
            this.MinimumSize = new System.Drawing.Size(500, 290);
            this.Name = "frmLabelBlockforViews";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Label Block for View";
            this.Load += new System.EventHandler(FrmLabelBlockforViews_Load);  
           
            this.panelLabelBlockforViews.ResumeLayout(false);
            this.panelLabelBlockforViews.PerformLayout();             
            ((System.ComponentModel.ISupportInitialize)(this.adTreeChooseBlock)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevComponents.DotNetBar.ButtonX btnBrowse;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private IContainer components = null;

        private DevComponents.DotNetBar.Controls.TextBoxX txtDrawingFileName;
        private DevComponents.DotNetBar.LabelX lblDrawingFileName;
        private Panel panelLabelBlockforViews;
        private OpenFileDialog FileDialogforLabel;
        private RadioButton rbtnSelectBlock;
        private RadioButton rbtnChooseBlock;
        private DevComponents.AdvTree.AdvTree adTreeChooseBlock;
        private DevComponents.AdvTree.Node node6;
        private DevComponents.AdvTree.NodeConnector nodeConnector6;
        private DevComponents.DotNetBar.ElementStyle elementStyle6;
    }
}
