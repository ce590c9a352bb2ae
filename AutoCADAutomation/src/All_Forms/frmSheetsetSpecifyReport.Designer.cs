using System;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Reporting;
using DevComponents.DotNetBar;
using System.Globalization;
using System.Drawing.Printing;
using System.Reflection;
using System.Resources;

namespace AutoCADAutomation.All_Forms
{
    public class frmSheetsetSpecifyReport : Office2007Form
    {
        #region Variable Declaration
        public Xceed.Grid.DataRow dataRowTemplate1 = new Xceed.Grid.DataRow();
        public Xceed.Grid.GridControl gridSheetSetProp = new Xceed.Grid.GridControl();
        public Xceed.Grid.GridControl gridSheetSetCustomProp = new Xceed.Grid.GridControl();
        public Xceed.Grid.GridControl gridSheetCreation = new Xceed.Grid.GridControl();
        public Xceed.Grid.GridControl gridProjectControl = new Xceed.Grid.GridControl();
        public Xceed.Grid.GroupByRow groupByRow1 = new Xceed.Grid.GroupByRow();
        public Xceed.Grid.ColumnManagerRow columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
        public bool bCreateGridReport = false;
        public bool bReportPreview = false;
        public Xceed.Grid.GridControl gridSheetCustomProp = new Xceed.Grid.GridControl();
        public Xceed.Grid.DataRow dataRowTemplate2 = new Xceed.Grid.DataRow();
        public Xceed.Grid.GroupByRow groupByRow2 = new Xceed.Grid.GroupByRow();
        public Xceed.Grid.ColumnManagerRow columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();

        System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());
        #endregion
        #region Private Variable Declaration
        private static readonly string StylesFolder = Application.UserAppDataPath + @"\Xceed report styles\";

        private LabelX lblWhatReportSee;
        private ButtonX btnCancel;
        private ButtonX btnshtsetSheetCustomProp;
        private ButtonX btnProjectControl;
        private ButtonX btnSheetsetCustomProp;
        private ButtonX btnSheetsetProperties;
        private ButtonX btnSheetCreation;
        private PictureBox pictureBox1;
        private System.ComponentModel.IContainer components;
        #endregion
        public frmSheetsetSpecifyReport()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            try
            {
                Directory.CreateDirectory(StylesFolder);

                ReportStyleSheet.Contemporary.Save(StylesFolder + "Contemporary.xml", true);
                ReportStyleSheet.CorporateAerated.Save(StylesFolder + "CorporateAerated.xml", true);
                ReportStyleSheet.CorporateCompact.Save(StylesFolder + "CorporateCompact.xml", true);
                ReportStyleSheet.CorporateConfidential.Save(StylesFolder + "CorporateConfidential.xml", true);
                ReportStyleSheet.CorporateLined.Save(StylesFolder + "CorporateLined.xml", true);
                ReportStyleSheet.SoftGray.Save(StylesFolder + "SoftGray.xml", true);
                ReportStyleSheet.SteelBlue.Save(StylesFolder + "SteelBlue.xml", true);
                ReportStyleSheet.Typewriter.Save(StylesFolder + "Typewriter.xml", true);
            }
            catch
            {
            }
            }

        private void frmSheetsetSpecifyReport_Load(object sender, System.EventArgs e)
        {
            Location = new Point(280, 300);
            TitleText = m_ResourceManager.GetString("SSMPropEditor");
            lblWhatReportSee.Text = m_ResourceManager.GetString("ReportOption");
            btnSheetsetProperties.Text = m_ResourceManager.GetString("SheetsetProp");
            btnSheetsetCustomProp.Text = m_ResourceManager.GetString("SheetsetCustomProp");
            btnshtsetSheetCustomProp.Text = m_ResourceManager.GetString("ShtsetSheetCustomProp");
            btnSheetCreation.Text = m_ResourceManager.GetString("Sheetcreation1");
            btnProjectControl.Text = m_ResourceManager.GetString("ProjectControl");
            btnCancel.Text = m_ResourceManager.GetString("Cancel");
            if(CultureInfo.CurrentUICulture.ToString().StartsWith("fr") || CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
            {
            if (this.CreateGraphics().DpiX == 96 && this.CreateGraphics().DpiY == 96)
            {
                AutoScaleDimensions = new SizeF(3.8f, 13f);
                this.MaximumSize = new Size(800, 421);
                this.Height = 111;
                btnSheetsetProperties.Size = new Size(95, 24);
                btnSheetsetProperties.Location = new Point(130, 43);
                btnSheetsetCustomProp.Size = new Size(133, 24);
                btnSheetsetCustomProp.Location = new Point(232, 43);
                btnshtsetSheetCustomProp.Size = new Size(112, 24);
                btnshtsetSheetCustomProp.Location = new Point(372, 43);
                btnSheetCreation.Size = new Size(94, 24);
                btnSheetCreation.Location = new Point(490, 43);
                btnProjectControl.Size = new Size(100, 24);
                btnProjectControl.Location = new Point(592, 43);
                btnCancel.Size = new Size(70, 24);
                btnCancel.Location = new Point(699, 43);
                return;
            }
            if (this.CreateGraphics().DpiX == 120 && this.CreateGraphics().DpiY == 120)
            {
                this.MaximumSize = new Size(890, 421);
                this.Height = 111;
                btnSheetsetProperties.Size = new Size(104, 29);
                btnSheetsetProperties.Location = new Point(148, 43);
                btnSheetsetCustomProp.Size = new Size(153, 29);
                btnSheetsetCustomProp.Location = new Point(260, 43);
                btnshtsetSheetCustomProp.Size = new Size(124, 29);
                btnshtsetSheetCustomProp.Location = new Point(422, 43);
                btnSheetCreation.Size = new Size(101, 29);
                btnSheetCreation.Location = new Point(555, 43);
                btnProjectControl.Size = new Size(110, 29);
                btnProjectControl.Location = new Point(665, 43);
                btnCancel.Size = new Size(76, 29);
                btnCancel.Location = new Point(784, 43);
                return;
            }
            }
            else if(CultureInfo.CurrentUICulture.ToString().StartsWith("it") || CultureInfo.CurrentUICulture.ToString().StartsWith("es") || CultureInfo.CurrentUICulture.ToString().StartsWith("pl"))
            {
                if (this.CreateGraphics().DpiX == 96 && this.CreateGraphics().DpiY == 96)
                {
                    AutoScaleDimensions = new SizeF(3.8f, 13f);
                    this.MaximumSize = new Size(800, 421);
                    this.Height = 111;
                    btnSheetsetProperties.Size = new Size(95, 24);
                    btnSheetsetProperties.Location = new Point(130, 43);
                    btnSheetsetCustomProp.Size = new Size(133, 24);
                    btnSheetsetCustomProp.Location = new Point(232, 43);
                    btnshtsetSheetCustomProp.Size = new Size(112, 24);
                    btnshtsetSheetCustomProp.Location = new Point(372, 43);
                    btnSheetCreation.Size = new Size(94, 24);
                    btnSheetCreation.Location = new Point(490, 43);
                    btnProjectControl.Size = new Size(100, 24);
                    btnProjectControl.Location = new Point(592, 43);
                    btnCancel.Size = new Size(70, 24);
                    btnCancel.Location = new Point(699, 43);
                    return;
                }
                if (this.CreateGraphics().DpiX == 120 && this.CreateGraphics().DpiY == 120)
                {
                    this.MaximumSize = new Size(890, 421);
                    this.Height = 111;
                    btnSheetsetProperties.Size = new Size(104, 29);
                    btnSheetsetProperties.Location = new Point(148, 43);
                    btnSheetsetCustomProp.Size = new Size(153, 29);
                    btnSheetsetCustomProp.Location = new Point(260, 43);
                    btnshtsetSheetCustomProp.Size = new Size(124, 29);
                    btnshtsetSheetCustomProp.Location = new Point(422, 43);
                    btnSheetCreation.Size = new Size(101, 29);
                    btnSheetCreation.Location = new Point(555, 43);
                    btnProjectControl.Size = new Size(110, 29);
                    btnProjectControl.Location = new Point(665, 43);
                    btnCancel.Size = new Size(76, 29);
                    btnCancel.Location = new Point(784, 43);
                    return;
                }
            }
        }

        private void btnSheetsetProperties_Click(object sender, System.EventArgs e)
        {
            if(bCreateGridReport == true && bReportPreview == false)
            {
                if (gridSheetSetProp.DataRows.Count > 0)
                {
                    gridSheetSetProp.ReportSettings.Title = "Sheet Set Properties";
                    using (GenerateReportForm objFrmBaseReport = new GenerateReportForm(gridSheetSetProp, StylesFolder))
                    {
                        objFrmBaseReport.ShowDialog();
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("NoDataAvailable"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if(bCreateGridReport == false && bReportPreview == true)
            {
                if (gridSheetSetProp.DataRows.Count > 0)
                {
                    gridSheetSetProp.ReportSettings.Title = "Sheet Set Properties";

                    Font l_headerFont = new System.Drawing.Font("Arial", 9);

                    gridSheetSetProp.ReportStyle.Font = l_headerFont;

                    columnManagerRow1.ReportStyle.RepeatOnEachPage = true;

                    columnManagerRow1.ReportStyle.BackColor = System.Drawing.Color.DarkGray;
                    columnManagerRow1.ReportStyle.ForeColor = System.Drawing.Color.White;
                    columnManagerRow1.ReportStyle.Font = new Font("Verdana", (float)10, FontStyle.Bold);
                    columnManagerRow1.ReportStyle.WordWrap = true;
                    columnManagerRow1.ReportStyle.RowHeightExpansion = RowHeightExpansion.MultipleLines;
                    columnManagerRow1.ReportStyle.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    columnManagerRow1.ReportStyle.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;

                    foreach (Xceed.Grid.Group l_Group in gridSheetSetProp.Groups)
                    {
                        l_Group.ReportStyle.KeepTogether = true;
                    }

                    // set up report style for summary rows
                    ((GroupReportStyle)gridSheetSetProp.ReportStyle).SummaryRow.Font = new Font(l_headerFont, FontStyle.Bold | FontStyle.Italic);
                    ((GroupReportStyle)gridSheetSetProp.ReportStyle).SummaryRow.TopBorder.Thickness = ReportLineThickness.Medium;

                    // Add report styles for the groups to show that group header and summary rows
                    ((GridReportStyle)gridSheetSetProp.ReportStyle).GroupLevels.Add(new GroupReportStyle());
                    ((GridReportStyle)gridSheetSetProp.ReportStyle).GroupLevels.Add(new GroupReportStyle());

                    // set the font of the first group level to a larger size
                    ((GridReportStyle)gridSheetSetProp.ReportStyle).GroupLevels[0].HeaderRow.Font = new Font("Franklin Gothic Medium", 16);
                    ((GridReportStyle)gridSheetSetProp.ReportStyle).GroupLevels[0].TopMargin = 20;

                    // set the font of the second group level to a larger size
                    ((GridReportStyle)gridSheetSetProp.ReportStyle).GroupLevels[1].HeaderRow.Font = new Font("Franklin Gothic Medium", 14);

                    // for each data row in the grid
                    foreach (Xceed.Grid.DataRow l_DataRow in gridSheetSetProp.DataRows)
                    {
                        l_DataRow.ReportStyle.RowHeightExpansion = RowHeightExpansion.ExpandLast;
                        l_DataRow.ReportStyle.RowHeightExpansionLimit = UnitConverter.ToHundredthsOfAnInch(0.75, Unit.Inch);
                    }

                    Xceed.Grid.Reporting.Report l_Report = new Xceed.Grid.Reporting.Report(gridSheetSetProp);
                    l_Report.ReportStyleSheet.PageHeader.BottomBorder.Thickness = ReportLineThickness.Thin;
                    l_Report.ReportStyleSheet.PageHeader.BottomMargin = 5;
                    l_Report.ReportStyleSheet.PageHeader.Font = new Font(gridSheetSetProp.ReportStyle.Font.FontFamily, 12.0f, FontStyle.Bold);
                    l_Report.ReportStyleSheet.PageHeader.LeftElement.TextFormat = @"%Title%";
                    l_Report.ReportStyleSheet.PageHeader.RightElement.TextFormat = @"Page : %Page format=000%" + Environment.NewLine + "Date : %DateTime format=g%";

                    PrinterSettings l_PrinterSettings = new PrinterSettings();

                    // Print in Landscape
                    l_PrinterSettings.DefaultPageSettings.Landscape = true;

                    try
                    {
                        // preview the report
                        l_Report.PrintPreview(l_PrinterSettings);
                    }
                    finally
                    {
                        gridSheetSetProp.ResetReportStyle();
                        columnManagerRow1.ResetReportStyle();
                        foreach (Xceed.Grid.Group l_Group in gridSheetSetProp.Groups)
                        {
                            l_Group.ResetReportStyle();
                        }

                        foreach (Xceed.Grid.DataRow l_DataRow in gridSheetSetProp.DataRows)
                        {
                            l_DataRow.ResetReportStyle();
                        }
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("NoDataAvailable"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void btnSheetsetCustomProp_Click(object sender, System.EventArgs e)
        {
            if (bCreateGridReport == true && bReportPreview == false)
            {
                if (gridSheetSetCustomProp.DataRows.Count > 0)
                {
                    gridSheetSetCustomProp.ReportSettings.Title = "Sheet Set Custom Properties";
                    using (GenerateReportForm objFrmBaseReport = new GenerateReportForm(gridSheetSetCustomProp, StylesFolder))
                    {
                        objFrmBaseReport.ShowDialog();
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("NoDataAvailable"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if (bCreateGridReport == false && bReportPreview == true)
            {
                if (gridSheetSetCustomProp.DataRows.Count > 0)
                {
                    gridSheetSetCustomProp.ReportSettings.Title = "Sheet Set Custom Properties";

                    Font l_headerFont = new System.Drawing.Font("Arial", 9);

                    gridSheetSetCustomProp.ReportStyle.Font = l_headerFont;

                    columnManagerRow1.ReportStyle.RepeatOnEachPage = true;

                    columnManagerRow1.ReportStyle.BackColor = System.Drawing.Color.DarkGray;
                    columnManagerRow1.ReportStyle.ForeColor = System.Drawing.Color.White;
                    columnManagerRow1.ReportStyle.Font = new Font("Verdana", (float)10, FontStyle.Bold);
                    columnManagerRow1.ReportStyle.WordWrap = true;
                    columnManagerRow1.ReportStyle.RowHeightExpansion = RowHeightExpansion.MultipleLines;
                    columnManagerRow1.ReportStyle.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    columnManagerRow1.ReportStyle.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;

                    foreach (Xceed.Grid.Group l_Group in gridSheetSetCustomProp.Groups)
                    {
                        l_Group.ReportStyle.KeepTogether = true;
                    }

                    // set up report style for summary rows
                    ((GroupReportStyle)gridSheetSetCustomProp.ReportStyle).SummaryRow.Font = new Font(l_headerFont, FontStyle.Bold | FontStyle.Italic);
                    ((GroupReportStyle)gridSheetSetCustomProp.ReportStyle).SummaryRow.TopBorder.Thickness = ReportLineThickness.Medium;

                    // Add report styles for the groups to show that group header and summary rows
                    ((GridReportStyle)gridSheetSetCustomProp.ReportStyle).GroupLevels.Add(new GroupReportStyle());
                    ((GridReportStyle)gridSheetSetCustomProp.ReportStyle).GroupLevels.Add(new GroupReportStyle());

                    // set the font of the first group level to a larger size
                    ((GridReportStyle)gridSheetSetCustomProp.ReportStyle).GroupLevels[0].HeaderRow.Font = new Font("Franklin Gothic Medium", 16);
                    ((GridReportStyle)gridSheetSetCustomProp.ReportStyle).GroupLevels[0].TopMargin = 20;

                    // set the font of the second group level to a larger size
                    ((GridReportStyle)gridSheetSetCustomProp.ReportStyle).GroupLevels[1].HeaderRow.Font = new Font("Franklin Gothic Medium", 14);

                    // for each data row in the grid
                    foreach (Xceed.Grid.DataRow l_DataRow in gridSheetSetCustomProp.DataRows)
                    {
                        l_DataRow.ReportStyle.RowHeightExpansion = RowHeightExpansion.ExpandLast;
                        l_DataRow.ReportStyle.RowHeightExpansionLimit = UnitConverter.ToHundredthsOfAnInch(0.75, Unit.Inch);
                    }

                    Xceed.Grid.Reporting.Report l_Report = new Xceed.Grid.Reporting.Report(gridSheetSetCustomProp);
                    l_Report.ReportStyleSheet.PageHeader.BottomBorder.Thickness = ReportLineThickness.Thin;
                    l_Report.ReportStyleSheet.PageHeader.BottomMargin = 5;
                    l_Report.ReportStyleSheet.PageHeader.Font = new Font(gridSheetSetCustomProp.ReportStyle.Font.FontFamily, 12.0f, FontStyle.Bold);
                    l_Report.ReportStyleSheet.PageHeader.LeftElement.TextFormat = @"%Title%";
                    l_Report.ReportStyleSheet.PageHeader.RightElement.TextFormat = @"Page : %Page format=000%" + Environment.NewLine + "Date : %DateTime format=g%";

                    PrinterSettings l_PrinterSettings = new PrinterSettings();

                    // Print in Landscape
                    l_PrinterSettings.DefaultPageSettings.Landscape = true;

                    try
                    {
                        // preview the report
                        l_Report.PrintPreview(l_PrinterSettings);
                    }
                    finally
                    {
                        gridSheetSetCustomProp.ResetReportStyle();
                        columnManagerRow1.ResetReportStyle();
                        foreach (Xceed.Grid.Group l_Group in gridSheetSetCustomProp.Groups)
                        {
                            l_Group.ResetReportStyle();
                        }

                        foreach (Xceed.Grid.DataRow l_DataRow in gridSheetSetCustomProp.DataRows)
                        {
                            l_DataRow.ResetReportStyle();
                        }
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("NoDataAvailable"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void btnshtsetSheetCustomProp_Click(object sender, System.EventArgs e)
        {
            if (bCreateGridReport == true && bReportPreview == false)
            {
                if (gridSheetCustomProp.DataRows.Count > 0)
                {
                    gridSheetCustomProp.ReportSettings.Title = "Sheet Custom Properties";
                    using (GenerateReportForm objFrmBaseReport = new GenerateReportForm(gridSheetCustomProp, StylesFolder))
                    {
                        objFrmBaseReport.ShowDialog();
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("NoDataAvailable"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if (bCreateGridReport == false && bReportPreview == true)
            {
                if (gridSheetCustomProp.DataRows.Count > 0)
                {
                    gridSheetCustomProp.ReportSettings.Title = "Sheet Custom Properties";

                    Font l_headerFont = new System.Drawing.Font("Arial", 9);

                    gridSheetCustomProp.ReportStyle.Font = l_headerFont;

                    columnManagerRow1.ReportStyle.RepeatOnEachPage = true;

                    columnManagerRow1.ReportStyle.BackColor = System.Drawing.Color.DarkGray;
                    columnManagerRow1.ReportStyle.ForeColor = System.Drawing.Color.White;
                    columnManagerRow1.ReportStyle.Font = new Font("Verdana", (float)10, FontStyle.Bold);
                    columnManagerRow1.ReportStyle.WordWrap = true;
                    columnManagerRow1.ReportStyle.RowHeightExpansion = RowHeightExpansion.MultipleLines;
                    columnManagerRow1.ReportStyle.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    columnManagerRow1.ReportStyle.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;

                    foreach (Xceed.Grid.Group l_Group in gridSheetCustomProp.Groups)
                    {
                        l_Group.ReportStyle.KeepTogether = true;
                    }

                    // set up report style for summary rows
                    ((GroupReportStyle)gridSheetCustomProp.ReportStyle).SummaryRow.Font = new Font(l_headerFont, FontStyle.Bold | FontStyle.Italic);
                    ((GroupReportStyle)gridSheetCustomProp.ReportStyle).SummaryRow.TopBorder.Thickness = ReportLineThickness.Medium;

                    // Add report styles for the groups to show that group header and summary rows
                    ((GridReportStyle)gridSheetCustomProp.ReportStyle).GroupLevels.Add(new GroupReportStyle());
                    ((GridReportStyle)gridSheetCustomProp.ReportStyle).GroupLevels.Add(new GroupReportStyle());

                    // set the font of the first group level to a larger size
                    ((GridReportStyle)gridSheetCustomProp.ReportStyle).GroupLevels[0].HeaderRow.Font = new Font("Franklin Gothic Medium", 16);
                    ((GridReportStyle)gridSheetCustomProp.ReportStyle).GroupLevels[0].TopMargin = 20;

                    // set the font of the second group level to a larger size
                    ((GridReportStyle)gridSheetCustomProp.ReportStyle).GroupLevels[1].HeaderRow.Font = new Font("Franklin Gothic Medium", 14);

                    // for each data row in the grid
                    foreach (Xceed.Grid.DataRow l_DataRow in gridSheetCustomProp.DataRows)
                    {
                        l_DataRow.ReportStyle.RowHeightExpansion = RowHeightExpansion.ExpandLast;
                        l_DataRow.ReportStyle.RowHeightExpansionLimit = UnitConverter.ToHundredthsOfAnInch(0.75, Unit.Inch);
                    }

                    Xceed.Grid.Reporting.Report l_Report = new Xceed.Grid.Reporting.Report(gridSheetCustomProp);
                    l_Report.ReportStyleSheet.PageHeader.BottomBorder.Thickness = ReportLineThickness.Thin;
                    l_Report.ReportStyleSheet.PageHeader.BottomMargin = 5;
                    l_Report.ReportStyleSheet.PageHeader.Font = new Font(gridSheetCustomProp.ReportStyle.Font.FontFamily, 12.0f, FontStyle.Bold);
                    l_Report.ReportStyleSheet.PageHeader.LeftElement.TextFormat = @"%Title%";
                    l_Report.ReportStyleSheet.PageHeader.RightElement.TextFormat = @"Page : %Page format=000%" + Environment.NewLine + "Date : %DateTime format=g%";

                    PrinterSettings l_PrinterSettings = new PrinterSettings();

                    // Print in Landscape
                    l_PrinterSettings.DefaultPageSettings.Landscape = true;

                    try
                    {
                        // preview the report
                        l_Report.PrintPreview(l_PrinterSettings);
                    }
                    finally
                    {
                        gridSheetCustomProp.ResetReportStyle();
                        columnManagerRow1.ResetReportStyle();
                        foreach (Xceed.Grid.Group l_Group in gridSheetCustomProp.Groups)
                        {
                            l_Group.ResetReportStyle();
                        }

                        foreach (Xceed.Grid.DataRow l_DataRow in gridSheetCustomProp.DataRows)
                        {
                            l_DataRow.ResetReportStyle();
                        }
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("NoDataAvailable"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void btnSheetCreation_Click(object sender, System.EventArgs e)
        {
            if (bCreateGridReport == true && bReportPreview == false)
            {
                if (gridSheetCreation.DataRows.Count > 0)
                {
                    gridSheetCreation.ReportSettings.Title = "Sheet Creation";
                    using (GenerateReportForm objFrmBaseReport = new GenerateReportForm(gridSheetCreation, StylesFolder))
                    {
                        objFrmBaseReport.ShowDialog();
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("NoDataAvailable"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if (bCreateGridReport == false && bReportPreview == true)
            {
                if (gridSheetCreation.DataRows.Count > 0)
                {
                    gridSheetCreation.ReportSettings.Title = "Sheet Creation";

                    Font l_headerFont = new System.Drawing.Font("Arial", 9);

                    gridSheetCreation.ReportStyle.Font = l_headerFont;

                    columnManagerRow1.ReportStyle.RepeatOnEachPage = true;

                    columnManagerRow1.ReportStyle.BackColor = System.Drawing.Color.DarkGray;
                    columnManagerRow1.ReportStyle.ForeColor = System.Drawing.Color.White;
                    columnManagerRow1.ReportStyle.Font = new Font("Verdana", (float)10, FontStyle.Bold);
                    columnManagerRow1.ReportStyle.WordWrap = true;
                    columnManagerRow1.ReportStyle.RowHeightExpansion = RowHeightExpansion.MultipleLines;
                    columnManagerRow1.ReportStyle.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    columnManagerRow1.ReportStyle.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;

                    foreach (Xceed.Grid.Group l_Group in gridSheetCreation.Groups)
                    {
                        l_Group.ReportStyle.KeepTogether = true;
                    }

                    // set up report style for summary rows
                    ((GroupReportStyle)gridSheetCreation.ReportStyle).SummaryRow.Font = new Font(l_headerFont, FontStyle.Bold | FontStyle.Italic);
                    ((GroupReportStyle)gridSheetCreation.ReportStyle).SummaryRow.TopBorder.Thickness = ReportLineThickness.Medium;

                    // Add report styles for the groups to show that group header and summary rows
                    ((GridReportStyle)gridSheetCreation.ReportStyle).GroupLevels.Add(new GroupReportStyle());
                    ((GridReportStyle)gridSheetCreation.ReportStyle).GroupLevels.Add(new GroupReportStyle());

                    // set the font of the first group level to a larger size
                    ((GridReportStyle)gridSheetCreation.ReportStyle).GroupLevels[0].HeaderRow.Font = new Font("Franklin Gothic Medium", 16);
                    ((GridReportStyle)gridSheetCreation.ReportStyle).GroupLevels[0].TopMargin = 20;

                    // set the font of the second group level to a larger size
                    ((GridReportStyle)gridSheetCreation.ReportStyle).GroupLevels[1].HeaderRow.Font = new Font("Franklin Gothic Medium", 14);

                    // for each data row in the grid
                    foreach (Xceed.Grid.DataRow l_DataRow in gridSheetCreation.DataRows)
                    {
                        l_DataRow.ReportStyle.RowHeightExpansion = RowHeightExpansion.ExpandLast;
                        l_DataRow.ReportStyle.RowHeightExpansionLimit = UnitConverter.ToHundredthsOfAnInch(0.75, Unit.Inch);
                    }

                    Xceed.Grid.Reporting.Report l_Report = new Xceed.Grid.Reporting.Report(gridSheetCreation);
                    l_Report.ReportStyleSheet.PageHeader.BottomBorder.Thickness = ReportLineThickness.Thin;
                    l_Report.ReportStyleSheet.PageHeader.BottomMargin = 5;
                    l_Report.ReportStyleSheet.PageHeader.Font = new Font(gridSheetCreation.ReportStyle.Font.FontFamily, 12.0f, FontStyle.Bold);
                    l_Report.ReportStyleSheet.PageHeader.LeftElement.TextFormat = @"%Title%";
                    l_Report.ReportStyleSheet.PageHeader.RightElement.TextFormat = @"Page : %Page format=000%" + Environment.NewLine + "Date : %DateTime format=g%";

                    PrinterSettings l_PrinterSettings = new PrinterSettings();

                    // Print in Landscape
                    l_PrinterSettings.DefaultPageSettings.Landscape = true;

                    try
                    {
                        // preview the report
                        l_Report.PrintPreview(l_PrinterSettings);
                    }
                    finally
                    {
                        gridSheetCreation.ResetReportStyle();
                        columnManagerRow1.ResetReportStyle();
                        foreach (Xceed.Grid.Group l_Group in gridSheetCreation.Groups)
                        {
                            l_Group.ResetReportStyle();
                        }

                        foreach (Xceed.Grid.DataRow l_DataRow in gridSheetCreation.DataRows)
                        {
                            l_DataRow.ResetReportStyle();
                        }
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("NoDataAvailable"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void btnProjectControl_Click(object sender, System.EventArgs e)
        {
            if (bCreateGridReport == true && bReportPreview == false)
            {
                if (gridProjectControl.DataRows.Count > 0)
                {
                    gridProjectControl.ReportSettings.Title = "Project Control";
                    using (GenerateReportForm objFrmBaseReport = new GenerateReportForm(gridProjectControl, StylesFolder))
                    {
                        objFrmBaseReport.ShowDialog();
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("NoDataAvailable"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if (bCreateGridReport == false && bReportPreview == true)
            {
                if (gridProjectControl.DataRows.Count > 0)
                {
                    gridProjectControl.ReportSettings.Title = "Project Control";

                    Font l_headerFont = new System.Drawing.Font("Arial", 9);

                    gridProjectControl.ReportStyle.Font = l_headerFont;

                    columnManagerRow1.ReportStyle.RepeatOnEachPage = true;

                    columnManagerRow1.ReportStyle.BackColor = System.Drawing.Color.DarkGray;
                    columnManagerRow1.ReportStyle.ForeColor = System.Drawing.Color.White;
                    columnManagerRow1.ReportStyle.Font = new Font("Verdana", (float)10, FontStyle.Bold);
                    columnManagerRow1.ReportStyle.WordWrap = true;
                    columnManagerRow1.ReportStyle.RowHeightExpansion = RowHeightExpansion.MultipleLines;
                    columnManagerRow1.ReportStyle.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    columnManagerRow1.ReportStyle.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;

                    foreach (Xceed.Grid.Group l_Group in gridProjectControl.Groups)
                    {
                        l_Group.ReportStyle.KeepTogether = true;
                    }

                    // set up report style for summary rows
                    ((GroupReportStyle)gridProjectControl.ReportStyle).SummaryRow.Font = new Font(l_headerFont, FontStyle.Bold | FontStyle.Italic);
                    ((GroupReportStyle)gridProjectControl.ReportStyle).SummaryRow.TopBorder.Thickness = ReportLineThickness.Medium;

                    // Add report styles for the groups to show that group header and summary rows
                    ((GridReportStyle)gridProjectControl.ReportStyle).GroupLevels.Add(new GroupReportStyle());
                    ((GridReportStyle)gridProjectControl.ReportStyle).GroupLevels.Add(new GroupReportStyle());

                    // set the font of the first group level to a larger size
                    ((GridReportStyle)gridProjectControl.ReportStyle).GroupLevels[0].HeaderRow.Font = new Font("Franklin Gothic Medium", 16);
                    ((GridReportStyle)gridProjectControl.ReportStyle).GroupLevels[0].TopMargin = 20;

                    // set the font of the second group level to a larger size
                    ((GridReportStyle)gridProjectControl.ReportStyle).GroupLevels[1].HeaderRow.Font = new Font("Franklin Gothic Medium", 14);

                    // for each data row in the grid
                    foreach (Xceed.Grid.DataRow l_DataRow in gridProjectControl.DataRows)
                    {
                        l_DataRow.ReportStyle.RowHeightExpansion = RowHeightExpansion.ExpandLast;
                        l_DataRow.ReportStyle.RowHeightExpansionLimit = UnitConverter.ToHundredthsOfAnInch(0.75, Unit.Inch);
                    }

                    Xceed.Grid.Reporting.Report l_Report = new Xceed.Grid.Reporting.Report(gridProjectControl);
                    l_Report.ReportStyleSheet.PageHeader.BottomBorder.Thickness = ReportLineThickness.Thin;
                    l_Report.ReportStyleSheet.PageHeader.BottomMargin = 5;
                    l_Report.ReportStyleSheet.PageHeader.Font = new Font(gridProjectControl.ReportStyle.Font.FontFamily, 12.0f, FontStyle.Bold);
                    l_Report.ReportStyleSheet.PageHeader.LeftElement.TextFormat = @"%Title%";
                    l_Report.ReportStyleSheet.PageHeader.RightElement.TextFormat = @"Page : %Page format=000%" + Environment.NewLine + "Date : %DateTime format=g%";

                    PrinterSettings l_PrinterSettings = new PrinterSettings();

                    // Print in Landscape
                    l_PrinterSettings.DefaultPageSettings.Landscape = true;

                    try
                    {
                        // preview the report
                        l_Report.PrintPreview(l_PrinterSettings);
                    }
                    finally
                    {
                        gridProjectControl.ResetReportStyle();
                        columnManagerRow1.ResetReportStyle();
                        foreach (Xceed.Grid.Group l_Group in gridProjectControl.Groups)
                        {
                            l_Group.ResetReportStyle();
                        }

                        foreach (Xceed.Grid.DataRow l_DataRow in gridProjectControl.DataRows)
                        {
                            l_DataRow.ResetReportStyle();
                        }
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("NoDataAvailable"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoCADAutomation.All_Forms.frmSheetsetSpecifyReport));
            this.lblWhatReportSee = new DevComponents.DotNetBar.LabelX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnSheetsetCustomProp = new DevComponents.DotNetBar.ButtonX();
            this.btnSheetsetProperties = new DevComponents.DotNetBar.ButtonX();
            this.btnshtsetSheetCustomProp = new DevComponents.DotNetBar.ButtonX();
            this.btnProjectControl = new DevComponents.DotNetBar.ButtonX();
            this.btnSheetCreation = new DevComponents.DotNetBar.ButtonX();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWhatReportSee
            // 
            this.lblWhatReportSee.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblWhatReportSee.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWhatReportSee.Location = new System.Drawing.Point(82, 5);
            this.lblWhatReportSee.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.lblWhatReportSee.Name = "lblWhatReportSee";
            this.lblWhatReportSee.Size = new System.Drawing.Size(578, 32);
            this.lblWhatReportSee.TabIndex = 0;
            this.lblWhatReportSee.Text = "Please click which report you want to see.";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(614, 41);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSheetsetCustomProp
            // 
            this.btnSheetsetCustomProp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSheetsetCustomProp.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnSheetsetCustomProp.Location = new System.Drawing.Point(481, 41);
            this.btnSheetsetCustomProp.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btnSheetsetCustomProp.Name = "btnSheetsetCustomProp";
            this.btnSheetsetCustomProp.Size = new System.Drawing.Size(130, 23);
            this.btnSheetsetCustomProp.TabIndex = 5;
            this.btnSheetsetCustomProp.Text = "Sheet Set Custom Prop";
            this.btnSheetsetCustomProp.Click += new System.EventHandler(this.btnSheetsetCustomProp_Click);
            // 
            // btnSheetsetProperties
            // 
            this.btnSheetsetProperties.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSheetsetProperties.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnSheetsetProperties.Location = new System.Drawing.Point(78, 41);
            this.btnSheetsetProperties.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btnSheetsetProperties.Name = "btnSheetsetProperties";
            this.btnSheetsetProperties.Size = new System.Drawing.Size(110, 23);
            this.btnSheetsetProperties.TabIndex = 7;
            this.btnSheetsetProperties.Text = "Sheetset Properties";
            this.btnSheetsetProperties.Click += new System.EventHandler(this.btnSheetsetProperties_Click);
            // 
            // btnshtsetSheetCustomProp
            // 
            this.btnshtsetSheetCustomProp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnshtsetSheetCustomProp.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnshtsetSheetCustomProp.Location = new System.Drawing.Point(373, 41);
            this.btnshtsetSheetCustomProp.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btnshtsetSheetCustomProp.Name = "btnshtsetSheetCustomProp";
            this.btnshtsetSheetCustomProp.Size = new System.Drawing.Size(105, 23);
            this.btnshtsetSheetCustomProp.TabIndex = 9;
            this.btnshtsetSheetCustomProp.Text = "Sheet Custom Prop";
            this.btnshtsetSheetCustomProp.Click += new System.EventHandler(this.btnshtsetSheetCustomProp_Click);
            // 
            // btnProjectControl
            // 
            this.btnProjectControl.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnProjectControl.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnProjectControl.Location = new System.Drawing.Point(191, 41);
            this.btnProjectControl.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btnProjectControl.Name = "btnProjectControl";
            this.btnProjectControl.Size = new System.Drawing.Size(86, 23);
            this.btnProjectControl.TabIndex = 2;
            this.btnProjectControl.Text = "Project Control";
            this.btnProjectControl.Click += new System.EventHandler(this.btnProjectControl_Click);
            // 
            // btnSheetCreation
            // 
            this.btnSheetCreation.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSheetCreation.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnSheetCreation.Location = new System.Drawing.Point(280, 41);
            this.btnSheetCreation.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btnSheetCreation.Name = "btnSheetCreation";
            this.btnSheetCreation.Size = new System.Drawing.Size(90, 23);
            this.btnSheetCreation.TabIndex = 3;
            this.btnSheetCreation.Text = "Sheet Creation";
            this.btnSheetCreation.Click += new System.EventHandler(this.btnSheetCreation_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(49, 51);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // frmSheetsetSpecifyReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(693, 73);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnProjectControl);
            this.Controls.Add(this.btnSheetsetCustomProp);
            this.Controls.Add(this.btnSheetsetProperties);
            this.Controls.Add(this.btnSheetCreation);
            this.Controls.Add(this.btnshtsetSheetCustomProp);
            this.Controls.Add(this.lblWhatReportSee);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(709, 111);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(709, 111);
            this.Name = "frmSheetsetSpecifyReport";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FENROTOR SSMPropEditor";
            this.Load += new System.EventHandler(this.frmSheetsetSpecifyReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
