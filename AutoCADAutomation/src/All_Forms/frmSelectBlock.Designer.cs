namespace AutoCADAutomation.All_Forms
{
    partial class frmSelectBlock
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
            this.btnBrowse = new DevComponents.DotNetBar.ButtonX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.txtDrawingFileName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblDrawingFileName = new DevComponents.DotNetBar.LabelX();
            this.FileDialogforLabel = new System.Windows.Forms.OpenFileDialog();
            this.panelSelectBlock = new System.Windows.Forms.Panel();
            this.rbtnSelectBlock = new System.Windows.Forms.RadioButton();
            this.rbtnChooseBlock = new System.Windows.Forms.RadioButton();
            this.adTreeSelectBlock = new DevComponents.AdvTree.AdvTree();
            this.node6 = new DevComponents.AdvTree.Node();
            this.nodeConnector6 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle6 = new DevComponents.DotNetBar.ElementStyle();
            ((System.ComponentModel.ISupportInitialize)(this.adTreeSelectBlock)).BeginInit();
            this.panelSelectBlock.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnBrowse.Location = new System.Drawing.Point(400, 29);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(28, 20);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnOK.Location = new System.Drawing.Point(245, 200);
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
            this.btnCancel.Location = new System.Drawing.Point(335, 200);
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
            this.txtDrawingFileName.Size = new System.Drawing.Size(372, 20);
            this.txtDrawingFileName.TabIndex = 1;
            this.txtDrawingFileName.Click += new System.EventHandler(this.txtDrawingFileName_Click);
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
            // 
            // panelSelectBlock
            // 
            this.panelSelectBlock.Controls.Add(this.rbtnSelectBlock);
            this.panelSelectBlock.Controls.Add(this.rbtnChooseBlock);
            this.panelSelectBlock.Controls.Add(this.lblDrawingFileName);
            this.panelSelectBlock.Controls.Add(this.txtDrawingFileName);
            this.panelSelectBlock.Controls.Add(this.btnCancel);
            this.panelSelectBlock.Controls.Add(this.btnOK);
            this.panelSelectBlock.Controls.Add(this.btnBrowse);
            this.panelSelectBlock.Controls.Add(this.adTreeSelectBlock);
            this.panelSelectBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSelectBlock.Location = new System.Drawing.Point(0, 0);
            this.panelSelectBlock.Name = "panelSelectBlock";
            this.panelSelectBlock.Size = new System.Drawing.Size(432, 200);
            this.panelSelectBlock.TabIndex = 6;
            this.panelSelectBlock.SizeChanged += new System.EventHandler(this.panelSelectBlock_SizeChanged);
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
            this.rbtnSelectBlock.CheckedChanged += new System.EventHandler(this.rbtnSelectBlock_CheckedChanged);
            // 
            // rbtnChooseBlock
            // 
            this.rbtnChooseBlock.AutoSize = true;
            this.rbtnChooseBlock.Location = new System.Drawing.Point(13, 85);
            this.rbtnChooseBlock.Name = "rbtnChooseBlock";
            this.rbtnChooseBlock.Size = new System.Drawing.Size(180, 17);
            this.rbtnChooseBlock.TabIndex = 7;
            this.rbtnChooseBlock.TabStop = true;
            this.rbtnChooseBlock.Text = "Choose block in the drawing file";
            this.rbtnChooseBlock.UseVisualStyleBackColor = true;
            // 
            // adTreeSelectBlock
            // 
            this.adTreeSelectBlock.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.adTreeSelectBlock.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.adTreeSelectBlock.BackgroundStyle.Class = "TreeBorderKey";
            this.adTreeSelectBlock.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.adTreeSelectBlock.DragDropEnabled = false;
            this.adTreeSelectBlock.ExpandWidth = 0;
            this.adTreeSelectBlock.LicenseKey = "YOUR-ADVTREE-LICENSE-KEY";
            this.adTreeSelectBlock.Location = new System.Drawing.Point(13, 120);
            this.adTreeSelectBlock.Name = "adTreeSelectBlock";
            this.adTreeSelectBlock.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node6});
            this.adTreeSelectBlock.NodesConnector = this.nodeConnector6;
            this.adTreeSelectBlock.NodeStyle = this.elementStyle6;
            this.adTreeSelectBlock.PathSeparator = ";";
            this.adTreeSelectBlock.SelectionFocusAware = false;
            this.adTreeSelectBlock.Visible = true;
            this.adTreeSelectBlock.Styles.Add(this.elementStyle6);
            this.adTreeSelectBlock.Size = new System.Drawing.Size(450, 70);
            this.adTreeSelectBlock.TabIndex = 2;
            // 
            // node6
            // 
            this.node6.Name = "node6";
            // 
            // elementStyle6
            // 
            this.elementStyle6.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle6.Name = "elementStyle6";
            this.elementStyle6.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // frmSelectBlock
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(432, 200);
            this.ControlBox = false;
            this.Controls.Add(this.panelSelectBlock);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(780, 500);
            this.MinimumSize = new System.Drawing.Size(500, 290);
            this.Name = "frmSelectBlock";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Block";
            this.Load += new System.EventHandler(this.frmSelectBlock_Load);
            this.panelSelectBlock.ResumeLayout(false);
            this.panelSelectBlock.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.adTreeSelectBlock)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.ButtonX btnBrowse;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.TextBoxX txtDrawingFileName;
        private DevComponents.DotNetBar.LabelX lblDrawingFileName;
        private System.Windows.Forms.Panel panelSelectBlock;
        private System.Windows.Forms.OpenFileDialog FileDialogforLabel;
        private System.Windows.Forms.RadioButton rbtnSelectBlock;
        private System.Windows.Forms.RadioButton rbtnChooseBlock;
        private DevComponents.AdvTree.AdvTree adTreeSelectBlock;
        private DevComponents.AdvTree.Node node6;
        private DevComponents.AdvTree.NodeConnector nodeConnector6;
        private DevComponents.DotNetBar.ElementStyle elementStyle6;
    }
}
