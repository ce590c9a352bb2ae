/*
 * Shows a small dialog from which the user picks one of two grid reports, "Sheet Prop" backed by
 * gridControl1 or "Sheet Custom Prop" backed by gridControl2. The caller fills those public grids
 * and sets bCreateGridReport and bReportPreview before showing the form, and those two flags
 * decide what a button does. In one mode the button opens GenerateReportForm on the chosen grid.
 * In the other it styles that grid for printing, opens a landscape print preview, then resets the
 * styling. The constructor writes the built-in Xceed report style sheets to a per-user folder, and
 * Load localizes the captions and adjusts the button layout for some cultures.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xceed.Grid.Reporting;
using Xceed.Grid;

namespace AutoCADAutomation
{
	/// <summary>
	/// Modal report picker with fixed size, no control box and no taskbar entry. Its behaviour
	/// depends entirely on the public grids and flags the caller sets before showing it.
	/// </summary>
	public class frmSpecifyReport : Office2007Form
	{
		/// <summary>
		/// Looks up the localized captions by key in frmSpecifyReport_Load.
		/// </summary>
		System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", System.Reflection.Assembly.GetExecutingAssembly());
		
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Grid for the "Sheet Prop" report. The caller populates it, and btnSheetProperties_Click
		/// reads it and temporarily restyles it together with columnManagerRow1.
		/// </summary>
		public GridControl gridControl1 = new GridControl();
		public Xceed.Grid.DataRow dataRowTemplate1 = new Xceed.Grid.DataRow();
		public Xceed.Grid.GroupByRow groupByRow1 = new Xceed.Grid.GroupByRow();
		/// <summary>
		/// Header row of gridControl1. Its report style is changed only for the preview and reset
		/// afterwards.
		/// </summary>
		public Xceed.Grid.ColumnManagerRow columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
		/// <summary>
		/// Grid for the "Sheet Custom Prop" report, handled by btnSheetCustomProp_Click together
		/// with columnManagerRow2.
		/// </summary>
		public GridControl gridControl2 = new GridControl();
		public Xceed.Grid.DataRow dataRowTemplate2 = new Xceed.Grid.DataRow();
		public Xceed.Grid.GroupByRow groupByRow2 = new Xceed.Grid.GroupByRow();
		public Xceed.Grid.ColumnManagerRow columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();

		/// <summary>
		/// Mode flags. A click acts only when exactly one of them is true: bCreateGridReport alone
		/// opens GenerateReportForm, and bReportPreview alone opens a print preview. If both are
		/// true or both are false, the buttons do nothing.
		/// </summary>
		public bool bCreateGridReport;
		public bool bReportPreview;

        private PictureBox pictureBox1;
        private LabelX lblWhatReportSee;
		private ButtonX btnCancel;
        private ButtonX btnSheetCustomProp;
    private ButtonX btnSheetProperties;


		/// <summary>
		/// Per-user folder for the saved style sheets. It ends in a backslash so file names can be
		/// appended directly, and it is passed to GenerateReportForm.
		/// </summary>
		private static readonly string StylesFolder = System.Windows.Forms.Application.UserAppDataPath + @"\Xceed report styles\";

		public frmSpecifyReport()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			// CreateDirectory does nothing if the folder already exists. Any failure here, in
			// creating the folder or writing any of the XML files, is swallowed so the dialog
			// still opens, possibly with some style files missing.
			try
			{
				System.IO.Directory.CreateDirectory(StylesFolder);

				Xceed.Grid.Reporting.ReportStyleSheet.Contemporary.Save(StylesFolder + "Contemporary.xml", true);
				Xceed.Grid.Reporting.ReportStyleSheet.CorporateAerated.Save(StylesFolder + "CorporateAerated.xml", true);
				Xceed.Grid.Reporting.ReportStyleSheet.CorporateCompact.Save(StylesFolder + "CorporateCompact.xml", true);
				Xceed.Grid.Reporting.ReportStyleSheet.CorporateConfidential.Save(StylesFolder + "CorporateConfidential.xml", true);
				Xceed.Grid.Reporting.ReportStyleSheet.CorporateLined.Save(StylesFolder + "CorporateLined.xml", true);
				Xceed.Grid.Reporting.ReportStyleSheet.SoftGray.Save(StylesFolder + "SoftGray.xml", true);
				Xceed.Grid.Reporting.ReportStyleSheet.SteelBlue.Save(StylesFolder + "SteelBlue.xml", true);
				Xceed.Grid.Reporting.ReportStyleSheet.Typewriter.Save(StylesFolder + "Typewriter.xml", true);
			}
			catch{}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes designer components only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSpecifyReport));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblWhatReportSee = new DevComponents.DotNetBar.LabelX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnSheetCustomProp = new DevComponents.DotNetBar.ButtonX();
            this.btnSheetProperties = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(6, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(49, 51);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // lblWhatReportSee
            // 
            this.lblWhatReportSee.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblWhatReportSee.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWhatReportSee.Location = new System.Drawing.Point(60, 5);
            this.lblWhatReportSee.Name = "lblWhatReportSee";
            this.lblWhatReportSee.Size = new System.Drawing.Size(337, 32);
            this.lblWhatReportSee.TabIndex = 0;
            this.lblWhatReportSee.Text = "Please click which report you want to see.";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(321, 41);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(76, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSheetCustomProp
            // 
            this.btnSheetCustomProp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSheetCustomProp.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnSheetCustomProp.Location = new System.Drawing.Point(209, 41);
            this.btnSheetCustomProp.Name = "btnSheetCustomProp";
            this.btnSheetCustomProp.Size = new System.Drawing.Size(107, 23);
            this.btnSheetCustomProp.TabIndex = 2;
            this.btnSheetCustomProp.Text = "Sheet Custom Prop";
            this.btnSheetCustomProp.Click += new System.EventHandler(this.btnSheetCustomProp_Click);
            // 
            // btnSheetProperties
            // 
            this.btnSheetProperties.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSheetProperties.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnSheetProperties.Location = new System.Drawing.Point(96, 41);
            this.btnSheetProperties.Name = "btnSheetProperties";
            this.btnSheetProperties.Size = new System.Drawing.Size(107, 23);
            this.btnSheetProperties.TabIndex = 1;
            this.btnSheetProperties.Text = "Sheet Prop";
            this.btnSheetProperties.Click += new System.EventHandler(this.btnSheetProperties_Click);
            // 
            // frmSpecifyReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(404, 73);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSheetCustomProp);
            this.Controls.Add(this.btnSheetProperties);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblWhatReportSee);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(420, 111);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 111);
            this.Name = "frmSpecifyReport";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FENROTOR SSMPropEditor";
            this.Load += new System.EventHandler(this.frmSpecifyReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets localized captions, then for French, German, Italian, Spanish and Polish UI
		/// cultures replaces the designer button layout with one sized for the longer captions.
		/// </summary>
		private void frmSpecifyReport_Load(object sender, System.EventArgs e)
		{
            // Fixed screen coordinates, set after the form is created.
            this.Location = new Point(280, 300);

            TitleText = m_ResourceManager.GetString("SSMPropEditor");
			lblWhatReportSee.Text = m_ResourceManager.GetString("ReportOption");
			btnSheetProperties.Text = m_ResourceManager.GetString("SheetProp");
			btnSheetCustomProp.Text = m_ResourceManager.GetString("SheetCustomProp");
			btnCancel.Text = m_ResourceManager.GetString("Cancel");
			
            // CurrentUICulture.ToString() yields a name such as "fr-CA", so the prefix test
            // matches every regional variant of the language. Only 96 and 120 DPI (100% and 125%)
            // have layouts, so at any other DPI the designer layout stays.
            if(System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("fr")|| System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
            {
                if (CreateGraphics().DpiX == 96f && CreateGraphics().DpiY == 96f)//100% Size
                {
                    AutoScaleDimensions = new SizeF(5f, 13f);
                    // MaximumSize is raised so the form is no longer capped at the designer's 420
                    // by 111. The three buttons sit side by side: at 96 DPI they span x 115 to
                    // 242, 253 to 385 and 397 to 470.
                    this.MaximumSize = new System.Drawing.Size(690, 211);
                    this.Height = 117;
                    btnSheetProperties.Size = new Size(127, 26);
                    btnSheetProperties.Location = new Point(115, 43);
                    btnSheetCustomProp.Size = new Size(132, 26);
                    btnSheetCustomProp.Location = new Point(253, 43);
                    btnCancel.Size = new Size(73, 26);
                    btnCancel.Location = new Point(397, 43);
                }
                else if (CreateGraphics().DpiX == 120f && CreateGraphics().DpiY == 120f)//125%size 
                {
                    this.MaximumSize = new System.Drawing.Size(545, 161);
                    this.Height = 111;
                    btnSheetProperties.Size = new Size(135, 30);
                    btnSheetProperties.Location = new Point(115, 43);
                    btnSheetCustomProp.Size = new Size(159, 30);
                    btnSheetCustomProp.Location = new Point(258, 43);
                    btnCancel.Size = new Size(65, 30);
                    btnCancel.Location = new Point(425, 43);
                }
            }
            else if (System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("it") || System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("es")|| System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("pl"))
            {
                if (CreateGraphics().DpiX == 96f && CreateGraphics().DpiY == 96f)//100% Size
                {
                    AutoScaleDimensions = new SizeF(5f, 13f);
                    this.MaximumSize = new System.Drawing.Size(690, 211);
                    this.Height = 117;
                    btnSheetProperties.Size = new Size(127, 26);
                    btnSheetProperties.Location = new Point(115, 43);
                    btnSheetCustomProp.Size = new Size(132, 26);
                    btnSheetCustomProp.Location = new Point(253, 43);
                    btnCancel.Size = new Size(73, 26);
                    btnCancel.Location = new Point(397, 43);
                }
                else if (CreateGraphics().DpiX == 120f && CreateGraphics().DpiY == 120f)//125%size 
                {
                    this.MaximumSize = new System.Drawing.Size(545, 161);
                    this.Height = 111;
                    btnSheetProperties.Size = new Size(135, 30);
                    btnSheetProperties.Location = new Point(115, 43);
                    btnSheetCustomProp.Size = new Size(159, 30);
                    btnSheetCustomProp.Location = new Point(258, 43);
                    btnCancel.Size = new Size(65, 30);
                    btnCancel.Location = new Point(425, 43);
                }
            }
        }

		/// <summary>
		/// Produces the "Sheet Properties" report from gridControl1 in whichever mode the flags
		/// select.
		/// </summary>
		private void btnSheetProperties_Click(object sender, System.EventArgs e)
		{
			if (bCreateGridReport && !bReportPreview)
			{
				// An empty grid opens nothing and shows no message.
				if (gridControl1.DataRows.Count > 0)
				{
					gridControl1.ReportSettings.Title = "Sheet Properties";
					// The using block disposes the dialog once its modal session ends.
					using (GenerateReportForm dlg = new GenerateReportForm(gridControl1, StylesFolder))
                    {
                        dlg.ShowDialog();
                    }
				}
			}
			else if (!bCreateGridReport && bReportPreview)
			{
				gridControl1.ReportSettings.Title = "Sheet Properties";
				Font ft = new Font("Arial", 9f);
				gridControl1.ReportStyle.Font = ft;
				columnManagerRow1.ReportStyle.RepeatOnEachPage = true;
				columnManagerRow1.ReportStyle.BackColor = Color.DarkGray;
				columnManagerRow1.ReportStyle.ForeColor = Color.White;
				columnManagerRow1.ReportStyle.Font = new Font("Verdana", 10f, FontStyle.Bold);
				columnManagerRow1.ReportStyle.WordWrap = true;
				// Header cells wrap and the row height adjusts so long column names stay readable,
				// and the row repeats on every printed page.
				columnManagerRow1.ReportStyle.RowHeightExpansion = RowHeightExpansion.AdjustToFitCellContents;
				columnManagerRow1.ReportStyle.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				columnManagerRow1.ReportStyle.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;

				foreach (Xceed.Grid.Group group in gridControl1.Groups)
				{
					// Asks the report to avoid splitting a group across pages.
					group.ReportStyle.KeepTogether = true;
                }

				gridControl1.ReportStyle.SummaryRow.Font = new Font(ft, FontStyle.Bold | FontStyle.Italic);
				gridControl1.ReportStyle.SummaryRow.TopBorder.Thickness = ReportLineThickness.ThickLineBorder;

				// Adds two group-level styles: index 0 styles the outermost grouping level and
				// index 1 the next. These two adds come before the indexed accesses below.
				gridControl1.ReportStyle.GroupLevels.Add(new Xceed.Grid.Reporting.GroupReportStyle());
				gridControl1.ReportStyle.GroupLevels.Add(new Xceed.Grid.Reporting.GroupReportStyle());

				gridControl1.ReportStyle.GroupLevels[0].HeaderRow.Font = new Font("Franklin Gothic Medium", 16);
				gridControl1.ReportStyle.GroupLevels[0].TopMargin = 20;
				gridControl1.ReportStyle.GroupLevels[1].HeaderRow.Font = new Font("Franklin Gothic Medium", 14);

				foreach (Xceed.Grid.DataRow dataRow in gridControl1.DataRows)
				{
					dataRow.ReportStyle.RowHeightExpansion = RowHeightExpansion.ExpandToFitCellContents;
					// Data rows may grow to fit their contents, but only up to 0.75 inch, which is
					// 75 hundredths of an inch.
					dataRow.ReportStyle.RowHeightExpansionLimit = UnitConverter.ToHundredthsOfAnInch(0.75, Unit.Inch);
				}

				Report m_report = new Report(gridControl1);

				m_report.ReportStyleSheet.PageHeader.BottomBorder.Thickness = ReportLineThickness.ThinLineBorder;
				m_report.ReportStyleSheet.PageHeader.BottomMargin = 5;
				m_report.ReportStyleSheet.PageHeader.Font = new Font(gridControl1.ReportStyle.Font.FontFamily, 12, FontStyle.Bold);
				m_report.ReportStyleSheet.PageHeader.LeftElement.TextFormat = "%Title%";
				// The right header shows the page number padded to three digits (page 7 prints as
				// "007") and, below it, the current date and time in the general short format.
				m_report.ReportStyleSheet.PageHeader.RightElement.TextFormat = "Page : %Page format=000%" + Environment.NewLine + "Date : %DateTime format=g%";
				
				System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();
				// A new PrinterSettings starts from the default printer, and only its orientation
				// is changed, to landscape.
				settings.DefaultPageSettings.Landscape = true;

				// Whether the preview succeeds or throws, the finally block calls ResetReportStyle
				// on every object styled above, so later reports start from the grid's own styles.
				try { m_report.PrintPreview(settings); }
				finally
				{
					gridControl1.ResetReportStyle();
					columnManagerRow1.ResetReportStyle();
					foreach (Xceed.Grid.Group group in gridControl1.Groups)
					{
						group.ResetReportStyle();
					}
					foreach (Xceed.Grid.DataRow dataRow in gridControl1.DataRows)
					{
						dataRow.ResetReportStyle();
					}
				}
			}
		}

		/// <summary>
		/// Same flow as btnSheetProperties_Click, but for gridControl2, columnManagerRow2 and the
		/// "Sheet Custom Properties" title.
		/// </summary>
		private void btnSheetCustomProp_Click(object sender, System.EventArgs e)
		{
			if (bCreateGridReport && !bReportPreview)
			{
				// With no data rows the click does nothing.
				if (gridControl2.DataRows.Count > 0)
				{
					gridControl2.ReportSettings.Title = "Sheet Custom Properties";

					using (GenerateReportForm dlg = new GenerateReportForm(gridControl2, StylesFolder))
                    {
                        dlg.ShowDialog();
                    }
				}
			}
			else if (!bCreateGridReport && bReportPreview)
			{
				// Styling applied here is undone in the finally block after the preview.
				gridControl2.ReportSettings.Title = "Sheet Custom Properties";
				var ft = new Font("Arial", 9);
				gridControl2.ReportStyle.Font = ft;
				columnManagerRow2.ReportStyle.RepeatOnEachPage = true;
				columnManagerRow2.ReportStyle.BackColor = Color.DarkGray;
				columnManagerRow2.ReportStyle.ForeColor = Color.White;
				columnManagerRow2.ReportStyle.Font = new Font("Verdana", 10, FontStyle.Bold);
				columnManagerRow2.ReportStyle.WordWrap = true;
				columnManagerRow2.ReportStyle.RowHeightExpansion = RowHeightExpansion.AdjustToFitCellContents;
				columnManagerRow2.ReportStyle.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				columnManagerRow2.ReportStyle.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;

				foreach (Xceed.Grid.Group group in gridControl2.Groups)
				{
					group.ReportStyle.KeepTogether = true;
                }

				gridControl2.ReportStyle.SummaryRow.Font = new Font(ft, FontStyle.Bold | FontStyle.Italic);
				gridControl2.ReportStyle.SummaryRow.TopBorder.Thickness = ReportLineThickness.ThickLineBorder;

				gridControl2.ReportStyle.GroupLevels.Add(new GroupReportStyle());
				gridControl2.ReportStyle.GroupLevels.Add(new GroupReportStyle());

                gridControl2.ReportStyle.GroupLevels[0].HeaderRow.Font = new Font("Franklin Gothic Medium", 16);
				gridControl2.ReportStyle.GroupLevels[0].TopMargin = 20;
				gridControl2.ReportStyle.GroupLevels[1].HeaderRow.Font = new Font("Franklin Gothic Medium", 14);

				foreach (Xceed.Grid.DataRow dataRow in gridControl2.DataRows)
				{
					dataRow.ReportStyle.RowHeightExpansion = RowHeightExpansion.ExpandToFitCellContents;
					// Data rows are capped at 75 hundredths of an inch, as for the other report.
					dataRow.ReportStyle.RowHeightExpansionLimit = UnitConverter.ToHundredthsOfAnInch(0.75, Unit.Inch);
				}

				Report m_report = new Report(gridControl2);

				m_report.ReportStyleSheet.PageHeader.BottomBorder.Thickness = ReportLineThickness.ThinLineBorder;
				m_report.ReportStyleSheet.PageHeader.BottomMargin = 5;
				m_report.ReportStyleSheet.PageHeader.Font = new Font(gridControl2.ReportStyle.Font.FontFamily, 12, FontStyle.Bold);
				m_report.ReportStyleSheet.PageHeader.LeftElement.TextFormat = "%Title%";
				m_report.ReportStyleSheet.PageHeader.RightElement.TextFormat = "Page : %Page format=000%" + Environment.NewLine + "Date : %DateTime format=g%";

				System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();
				settings.DefaultPageSettings.Landscape = true;

				// The finally block runs even if the preview fails, so the grid's styling is
				// always reset.
				try { m_report.PrintPreview(settings); }
				finally
				{
					gridControl2.ResetReportStyle();
					columnManagerRow2.ResetReportStyle();
					foreach (Xceed.Grid.Group group in gridControl2.Groups)
					{
						group.ResetReportStyle();
					}
					foreach (Xceed.Grid.DataRow dataRow in gridControl2.DataRows)
					{
						dataRow.ResetReportStyle();
					}
				}
			}
		}

		/// <summary>
		/// btnCancel also has DialogResult.Cancel and is the form's CancelButton, so Escape closes
		/// the dialog through this same handler.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
