/*
 * Offers a small dialog for choosing which of two grid reports to preview for printing. The caller
 * fills the public gridControl1 and gridControl2 fields before showing the form. Each report
 * button then opens its grid's print preview, and Cancel closes the dialog. On load, the title,
 * prompt and captions are replaced by localized strings.
 */
using DevComponents.DotNetBar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Xceed.Grid;

namespace AutoCADAutomation
{
    public class frmSpecifyPrintReport : Office2007Form
    {
        public bool bCreateGridReport;

        public bool bReportPreview;

        private IContainer components;

        private ButtonX btnCancelPrint;

        private ButtonX btnSheetCustomPropPrint;

        private ButtonX btnSheetPropertiesPrint;

        private PictureBox pictureBox1;

        private LabelX lblWhatReportPrint;

        /// <summary>
        /// The grids are never added to the form's Controls, so they are only printed, not shown
        /// here.
        /// </summary>
        public GridControl gridControl1 = new GridControl();

        public DataRow dataRowTemplate1 = new DataRow();

        public GroupByRow groupByRow1 = new GroupByRow();

        public ColumnManagerRow columnManagerRow1 = new ColumnManagerRow();

        public GridControl gridControl2 = new GridControl();

        public DataRow dataRowTemplate2 = new DataRow();

        public GroupByRow groupByRow2 = new GroupByRow();

        public ColumnManagerRow columnManagerRow2 = new ColumnManagerRow();

        /// <summary>
        /// Looks up strings in "AutoCADAutomation.Localization" in this assembly; a missing key
        /// makes GetString return null.
        /// </summary>
        private ResourceManager m_ResourceManager = new ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        public frmSpecifyPrintReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after InitializeComponent, so these localized captions override the designer's
        /// default English texts.
        /// </summary>
        private void frmSpecifyPrintReport_Load(object sender, EventArgs e)
        {
            base.TitleText = m_ResourceManager.GetString("SSMPropEditor");
            lblWhatReportPrint.Text = m_ResourceManager.GetString("ReportOption");
            btnSheetPropertiesPrint.Text = m_ResourceManager.GetString("SheetProp");
            btnSheetCustomPropPrint.Text = m_ResourceManager.GetString("SheetCustomProp");
            btnCancelPrint.Text = m_ResourceManager.GetString("Cancel");
        }

        private void btnSheetPropertiesPrint_Click(object sender, EventArgs e)
        {
            // The dialog stays open after the preview, so the user can also preview the other
            // report.
            gridControl1.PrintPreview();
        }

        private void btnSheetCustomPropPrint_Click(object sender, EventArgs e)
        {
            gridControl2.PrintPreview();
        }

        private void btnCancelPrint_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is off, so btnCancelPrint closes the dialog; as CancelButton it also answers
        /// Esc with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmSpecifyPrintReport));
            btnCancelPrint = new DevComponents.DotNetBar.ButtonX();
            btnSheetCustomPropPrint = new DevComponents.DotNetBar.ButtonX();
            btnSheetPropertiesPrint = new DevComponents.DotNetBar.ButtonX();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            lblWhatReportPrint = new DevComponents.DotNetBar.LabelX();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            btnCancelPrint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btnCancelPrint.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnCancelPrint.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancelPrint.Location = new System.Drawing.Point(323, 42);
            btnCancelPrint.Name = "btnCancelPrint";
            btnCancelPrint.Size = new System.Drawing.Size(76, 23);
            btnCancelPrint.TabIndex = 3;
            btnCancelPrint.Text = "Cancel";
            btnCancelPrint.Click += new System.EventHandler(btnCancelPrint_Click);
            btnSheetCustomPropPrint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btnSheetCustomPropPrint.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnSheetCustomPropPrint.Location = new System.Drawing.Point(210, 42);
            btnSheetCustomPropPrint.Name = "btnSheetCustomPropPrint";
            btnSheetCustomPropPrint.Size = new System.Drawing.Size(107, 23);
            btnSheetCustomPropPrint.TabIndex = 2;
            btnSheetCustomPropPrint.Text = "Sheet Custom Prop";
            btnSheetCustomPropPrint.Click += new System.EventHandler(btnSheetCustomPropPrint_Click);
            btnSheetPropertiesPrint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btnSheetPropertiesPrint.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnSheetPropertiesPrint.Location = new System.Drawing.Point(97, 42);
            btnSheetPropertiesPrint.Name = "btnSheetPropertiesPrint";
            btnSheetPropertiesPrint.Size = new System.Drawing.Size(107, 23);
            btnSheetPropertiesPrint.TabIndex = 1;
            btnSheetPropertiesPrint.Text = "Sheet Prop";
            btnSheetPropertiesPrint.Click += new System.EventHandler(btnSheetPropertiesPrint_Click);
            pictureBox1.Image = (System.Drawing.Image)componentResourceManager.GetObject("pictureBox1.Image");
            pictureBox1.Location = new System.Drawing.Point(5, 7);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(49, 51);
            pictureBox1.TabIndex = 13;
            pictureBox1.TabStop = false;
            lblWhatReportPrint.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lblWhatReportPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblWhatReportPrint.Location = new System.Drawing.Point(58, 4);
            lblWhatReportPrint.Name = "lblWhatReportPrint";
            lblWhatReportPrint.Size = new System.Drawing.Size(341, 32);
            lblWhatReportPrint.TabIndex = 0;
            lblWhatReportPrint.Text = "Please click which report you want to print.";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = btnCancelPrint;
            base.ClientSize = new System.Drawing.Size(404, 73);
            base.ControlBox = false;
            base.Controls.Add(btnCancelPrint);
            base.Controls.Add(btnSheetCustomPropPrint);
            base.Controls.Add(btnSheetPropertiesPrint);
            base.Controls.Add(pictureBox1);
            base.Controls.Add(lblWhatReportPrint);
            DoubleBuffered = true;
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MaximumSize = new System.Drawing.Size(420, 111);
            base.MinimizeBox = false;
            base.MinimumSize = new System.Drawing.Size(420, 111);
            base.Name = "frmSpecifyPrintReport";
            base.ShowInTaskbar = false;
            base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            base.Text = "FENROTOR SSMPropEditor";
            base.Load += new System.EventHandler(frmSpecifyPrintReport_Load);
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
