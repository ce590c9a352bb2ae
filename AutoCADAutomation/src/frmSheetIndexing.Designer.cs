using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace AutoCADAutomation
{
    partial class frmSheetIndexing : Office2007Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Panel panelIndex;
        private DevComponents.DotNetBar.Controls.GroupPanel grbSheetIndex;
        private System.Windows.Forms.Panel panelGroupBox;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkSheetwithNopublish;
        private DevComponents.DotNetBar.LabelX lblSelectedProp;
        public DevComponents.DotNetBar.Controls.CheckBoxX rbSelectedSheets;
        public DevComponents.DotNetBar.Controls.CheckBoxX rbAllSheets;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private NumericUpDown nUpDownPadding;
        private SuperTooltip superTooltipSSM;
        private TextBoxX txtSuffix;
        private TextBoxX txtPrefix;
        private NumericUpDown nUpDownIncrement;
        private NumericUpDown nUpDownStartNumber;
        private DevComponents.DotNetBar.LabelX lblSuffix;
        private DevComponents.DotNetBar.LabelX lblPrefix;
        private DevComponents.DotNetBar.LabelX lblIncrement;
        private DevComponents.DotNetBar.LabelX lblStartNumber;
        private DevComponents.DotNetBar.LabelX lblPadding;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(frmSheetIndexing));
   this.panelIndex = new System.Windows.Forms.Panel();
   this.grbSheetIndex = new DevComponents.DotNetBar.Controls.GroupPanel();
   this.panelGroupBox = new System.Windows.Forms.Panel();
   this.chkSheetwithNopublish = new DevComponents.DotNetBar.Controls.CheckBoxX();
   this.lblSelectedProp = new DevComponents.DotNetBar.LabelX();
   this.rbSelectedSheets = new DevComponents.DotNetBar.Controls.CheckBoxX();
   this.rbAllSheets = new DevComponents.DotNetBar.Controls.CheckBoxX();
   this.btnCancel = new DevComponents.DotNetBar.ButtonX();
   this.btnOK = new DevComponents.DotNetBar.ButtonX();
   this.nUpDownPadding = new System.Windows.Forms.NumericUpDown();
   this.txtSuffix = new DevComponents.DotNetBar.Controls.TextBoxX();
   this.txtPrefix = new DevComponents.DotNetBar.Controls.TextBoxX();
   this.nUpDownIncrement = new System.Windows.Forms.NumericUpDown();
   this.nUpDownStartNumber = new System.Windows.Forms.NumericUpDown();
   this.lblSuffix = new DevComponents.DotNetBar.LabelX();
   this.lblPrefix = new DevComponents.DotNetBar.LabelX();
   this.lblIncrement = new DevComponents.DotNetBar.LabelX();
   this.lblStartNumber = new DevComponents.DotNetBar.LabelX();
   this.lblPadding = new DevComponents.DotNetBar.LabelX();
   this.superTooltipSSM = new DevComponents.DotNetBar.SuperTooltip();
   this.panelIndex.SuspendLayout();
   this.grbSheetIndex.SuspendLayout();
   this.panelGroupBox.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.nUpDownPadding)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.nUpDownIncrement)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.nUpDownStartNumber)).BeginInit();
   this.SuspendLayout();
   // panelIndex
   this.panelIndex.BackColor = System.Drawing.Color.Transparent;
   this.panelIndex.Controls.Add(this.grbSheetIndex);
   this.panelIndex.Controls.Add(this.btnCancel);
   this.panelIndex.Controls.Add(this.btnOK);
   this.panelIndex.Controls.Add(this.nUpDownPadding);
   this.panelIndex.Controls.Add(this.txtSuffix);
   this.panelIndex.Controls.Add(this.txtPrefix);
   this.panelIndex.Controls.Add(this.nUpDownIncrement);
   this.panelIndex.Controls.Add(this.nUpDownStartNumber);
   this.panelIndex.Controls.Add(this.lblSuffix);
   this.panelIndex.Controls.Add(this.lblPrefix);
   this.panelIndex.Controls.Add(this.lblIncrement);
   this.panelIndex.Controls.Add(this.lblStartNumber);
   this.panelIndex.Controls.Add(this.lblPadding);
   this.panelIndex.Dock = System.Windows.Forms.DockStyle.Fill;
   this.panelIndex.Location = new System.Drawing.Point(0, 0);
   this.panelIndex.Name = "panelIndex";
   this.panelIndex.Size = new System.Drawing.Size(279, 312);
   this.panelIndex.TabIndex = 0;
   // grbSheetIndex
   this.grbSheetIndex.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
   this.grbSheetIndex.BackColor = System.Drawing.Color.Transparent;
   this.grbSheetIndex.CanvasColor = System.Drawing.SystemColors.Control;
   this.grbSheetIndex.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
   this.grbSheetIndex.Controls.Add(this.panelGroupBox);
   this.grbSheetIndex.DisabledBackColor = System.Drawing.Color.Empty;
   this.grbSheetIndex.Location = new System.Drawing.Point(13, 10);
   this.grbSheetIndex.Name = "grbSheetIndex";
   this.grbSheetIndex.Size = new System.Drawing.Size(253, 132);
   this.grbSheetIndex.Style.BackColorGradientAngle = 90;
   this.grbSheetIndex.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
   this.grbSheetIndex.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
   this.grbSheetIndex.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
   this.grbSheetIndex.Style.BorderBottomWidth = 1;
   this.grbSheetIndex.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
   this.grbSheetIndex.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
   this.grbSheetIndex.Style.BorderLeftWidth = 1;
   this.grbSheetIndex.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
   this.grbSheetIndex.Style.BorderRightWidth = 1;
   this.grbSheetIndex.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
   this.grbSheetIndex.Style.BorderTopWidth = 1;
   this.grbSheetIndex.Style.CornerDiameter = 4;
   this.grbSheetIndex.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
   this.grbSheetIndex.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
   this.grbSheetIndex.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
   this.grbSheetIndex.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
   this.grbSheetIndex.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.grbSheetIndex.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.grbSheetIndex.TabIndex = 28;
   this.grbSheetIndex.Text = "Sheet to index";
   // panelGroupBox
   this.panelGroupBox.BackColor = System.Drawing.Color.Transparent;
   this.panelGroupBox.Controls.Add(this.chkSheetwithNopublish);
   this.panelGroupBox.Controls.Add(this.lblSelectedProp);
   this.panelGroupBox.Controls.Add(this.rbSelectedSheets);
   this.panelGroupBox.Controls.Add(this.rbAllSheets);
   this.panelGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
   this.panelGroupBox.Location = new System.Drawing.Point(0, 0);
   this.panelGroupBox.Name = "panelGroupBox";
   this.panelGroupBox.Size = new System.Drawing.Size(247, 111);
   this.panelGroupBox.TabIndex = 0;
   // chkSheetwithNopublish
   this.chkSheetwithNopublish.BackColor = System.Drawing.Color.Transparent;
   this.chkSheetwithNopublish.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.chkSheetwithNopublish.Location = new System.Drawing.Point(3, 85);
   this.chkSheetwithNopublish.Name = "chkSheetwithNopublish";
   this.chkSheetwithNopublish.Size = new System.Drawing.Size(251, 23);
   this.chkSheetwithNopublish.TabIndex = 7;
   this.chkSheetwithNopublish.Text = "Include sheets with \'No Publish\'";
   this.chkSheetwithNopublish.CheckedChanged += new System.EventHandler(this.chkSheetwithNopublish_CheckedChanged);
   // lblSelectedProp
   this.lblSelectedProp.BackColor = System.Drawing.Color.Transparent;
   this.lblSelectedProp.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.lblSelectedProp.Location = new System.Drawing.Point(3, 3);
   this.lblSelectedProp.Name = "lblSelectedProp";
   this.lblSelectedProp.Size = new System.Drawing.Size(251, 23);
   this.lblSelectedProp.TabIndex = 4;
   this.lblSelectedProp.Text = "Selected Property : ";
   // rbSelectedSheets
   this.rbSelectedSheets.BackColor = System.Drawing.Color.Transparent;
   this.rbSelectedSheets.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.rbSelectedSheets.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
   this.rbSelectedSheets.Location = new System.Drawing.Point(3, 56);
   this.rbSelectedSheets.Name = "rbSelectedSheets";
   this.rbSelectedSheets.Size = new System.Drawing.Size(251, 23);
   this.rbSelectedSheets.TabIndex = 6;
   this.rbSelectedSheets.Text = "Selected Sheets";
   this.rbSelectedSheets.CheckedChanged += new System.EventHandler(this.rbSelectedSheets_CheckedChanged);
   // rbAllSheets
   this.rbAllSheets.BackColor = System.Drawing.Color.Transparent;
   this.rbAllSheets.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.rbAllSheets.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
   this.rbAllSheets.Location = new System.Drawing.Point(3, 27);
   this.rbAllSheets.Name = "rbAllSheets";
   this.rbAllSheets.Size = new System.Drawing.Size(251, 23);
   this.rbAllSheets.TabIndex = 5;
   this.rbAllSheets.Text = "All Sheets";
   this.rbAllSheets.CheckedChanged += new System.EventHandler(this.rbAllSheets_CheckedChanged);
   // btnCancel
   this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
   this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
   this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
   this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   this.btnCancel.Location = new System.Drawing.Point(192, 285);
   this.btnCancel.Name = "btnCancel";
   this.btnCancel.Size = new System.Drawing.Size(75, 23);
   this.btnCancel.TabIndex = 27;
   this.btnCancel.Text = "Cancel";
   // btnOK
   this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
   this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
   this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
   this.btnOK.Location = new System.Drawing.Point(111, 285);
   this.btnOK.Name = "btnOK";
   this.btnOK.Size = new System.Drawing.Size(75, 23);
   this.btnOK.TabIndex = 26;
   this.btnOK.Text = "OK";
   this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
   // nUpDownPadding
   this.nUpDownPadding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
   this.nUpDownPadding.Location = new System.Drawing.Point(221, 177);
   this.nUpDownPadding.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
   this.nUpDownPadding.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
   this.nUpDownPadding.Name = "nUpDownPadding";
   this.nUpDownPadding.Size = new System.Drawing.Size(46, 20);
   this.superTooltipSSM.SetSuperTooltip(this.nUpDownPadding, new DevComponents.DotNetBar.SuperTooltipInfo("Minimum value length", "", "Pad value with leading zeros to a specific minimum value length. Determine how many" +
            " digits at least you want the value to display. Include any leading digits in thi" +
            "s number.", null, null, DevComponents.DotNetBar.eTooltipColor.System));
   this.nUpDownPadding.TabIndex = 19;
   this.nUpDownPadding.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
   this.nUpDownPadding.ValueChanged += new System.EventHandler(this.nUpDownPadding_ValueChanged);
   // txtSuffix
   this.txtSuffix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
   this.txtSuffix.BackColor = System.Drawing.Color.White;
   this.txtSuffix.Border.Class = "TextBoxBorder";
   this.txtSuffix.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.txtSuffix.DisabledBackColor = System.Drawing.Color.White;
   this.txtSuffix.ForeColor = System.Drawing.Color.Black;
   this.txtSuffix.Location = new System.Drawing.Point(178, 257);
   this.txtSuffix.MaxLength = 50;
   this.txtSuffix.Name = "txtSuffix";
   this.txtSuffix.Size = new System.Drawing.Size(89, 20);
   this.txtSuffix.TabIndex = 25;
   // txtPrefix
   this.txtPrefix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
   this.txtPrefix.BackColor = System.Drawing.Color.White;
   this.txtPrefix.Border.Class = "TextBoxBorder";
   this.txtPrefix.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.txtPrefix.DisabledBackColor = System.Drawing.Color.White;
   this.txtPrefix.ForeColor = System.Drawing.Color.Black;
   this.txtPrefix.Location = new System.Drawing.Point(178, 231);
   this.txtPrefix.MaxLength = 50;
   this.txtPrefix.Name = "txtPrefix";
   this.txtPrefix.Size = new System.Drawing.Size(89, 20);
   this.txtPrefix.TabIndex = 23;
   // nUpDownIncrement
   this.nUpDownIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
   this.nUpDownIncrement.Location = new System.Drawing.Point(178, 205);
   this.nUpDownIncrement.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
   this.nUpDownIncrement.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
   this.nUpDownIncrement.Name = "nUpDownIncrement";
   this.nUpDownIncrement.Size = new System.Drawing.Size(89, 20);
   this.nUpDownIncrement.TabIndex = 21;
   this.nUpDownIncrement.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
   this.nUpDownIncrement.ValueChanged += new System.EventHandler(this.nUpDownIncrement_ValueChanged);
   // nUpDownStartNumber
   this.nUpDownStartNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
   this.nUpDownStartNumber.Location = new System.Drawing.Point(178, 150);
   this.nUpDownStartNumber.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
   this.nUpDownStartNumber.Name = "nUpDownStartNumber";
   this.nUpDownStartNumber.Size = new System.Drawing.Size(89, 20);
   this.nUpDownStartNumber.TabIndex = 17;
   this.nUpDownStartNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
   this.nUpDownStartNumber.ValueChanged += new System.EventHandler(this.nUpDownStartNumber_ValueChanged);
   // lblSuffix
   this.lblSuffix.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.lblSuffix.Location = new System.Drawing.Point(12, 254);
   this.lblSuffix.Name = "lblSuffix";
   this.lblSuffix.Size = new System.Drawing.Size(154, 23);
   this.lblSuffix.TabIndex = 24;
   this.lblSuffix.Text = "Suffix : ";
   // lblPrefix
   this.lblPrefix.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.lblPrefix.Location = new System.Drawing.Point(12, 228);
   this.lblPrefix.Name = "lblPrefix";
   this.lblPrefix.Size = new System.Drawing.Size(154, 23);
   this.lblPrefix.TabIndex = 22;
   this.lblPrefix.Text = "Prefix : ";
   // lblIncrement
   this.lblIncrement.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.lblIncrement.Location = new System.Drawing.Point(12, 202);
   this.lblIncrement.Name = "lblIncrement";
   this.lblIncrement.Size = new System.Drawing.Size(154, 23);
   this.lblIncrement.TabIndex = 20;
   this.lblIncrement.Text = "Increment : ";
   // lblStartNumber
   this.lblStartNumber.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.lblStartNumber.Location = new System.Drawing.Point(12, 147);
   this.lblStartNumber.Name = "lblStartNumber";
   this.lblStartNumber.Size = new System.Drawing.Size(154, 23);
   this.lblStartNumber.TabIndex = 16;
   this.lblStartNumber.Text = "Start Number : ";
   // lblPadding
   this.lblPadding.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
   this.lblPadding.Location = new System.Drawing.Point(12, 174);
   this.lblPadding.Name = "lblPadding";
   this.lblPadding.Size = new System.Drawing.Size(154, 23);
   this.superTooltipSSM.SetSuperTooltip(this.lblPadding, new DevComponents.DotNetBar.SuperTooltipInfo("Minimum value length", "", "Pad value with leading zeros to a specific minimum value length. Determine how many" +
            " digits at least you want the value to display. Include any leading digits in thi" +
            "s number.", null, null, DevComponents.DotNetBar.eTooltipColor.System));
   this.lblPadding.TabIndex = 18;
   this.lblPadding.Text = "Minimum value length : ";
   // superTooltipSSM
   this.superTooltipSSM.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.System);
   this.superTooltipSSM.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
   this.superTooltipSSM.ShowTooltipImmediately = true;
   // frmSheetIndexing
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.ClientSize = new System.Drawing.Size(279, 312);
   this.ControlBox = false;
   this.Controls.Add(this.panelIndex);
   this.DoubleBuffered = true;
   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
   this.Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject("$this.Icon")));
   this.MaximizeBox = false;
   this.MaximumSize = new System.Drawing.Size(295, 351);
   this.MinimizeBox = false;
   this.MinimumSize = new System.Drawing.Size(295, 351);
   this.Name = "frmSheetIndexing";
   this.ShowInTaskbar = false;
   this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
   this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
   this.Text = "Sheet Indexing";
   this.Load += new System.EventHandler(this.frmSheetIndexing_Load);
   this.panelIndex.ResumeLayout(false);
   this.grbSheetIndex.ResumeLayout(false);
   this.panelGroupBox.ResumeLayout(false);
   ((System.ComponentModel.ISupportInitialize)(this.nUpDownPadding)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.nUpDownIncrement)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.nUpDownStartNumber)).EndInit();
   this.ResumeLayout(false);

}

        #endregion
    }
}
