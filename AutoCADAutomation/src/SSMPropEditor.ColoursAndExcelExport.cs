using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Microsoft.Win32;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using AutoCADAutomation.All_Classes;
using OfficeOpenXml.Style;
using OfficeOpenXml.Table;
using OfficeOpenXml;
using Color = System.Drawing.Color;
using OfficeOpenXml.DataValidation;



namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region UI Design
        public void SetColorTable(bool IsOutline)
        {
            try
            {
                if (IsOutline == true)
                {
                    this.BtnCancel.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnApply.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnLockUnLock.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnIncrementValue.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnCopyProperties.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnPasteProperties.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnSheetIndex.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnPasteSelectedSheetcount.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnSheetCount.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnPastedate.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnVaultLogout.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnVaultCheckIn.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnVaultCheckOut.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnLogin.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnRefreshVault.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnFind.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnCheckAll.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnUnCheckAll.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnExportSheetDataToText.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnExportSheetDataToExcel.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnExportSheetSetDataToText.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnExportSheetSetDataToExcel.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnReportPreview.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnCreateGridReport.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnImportSheetDataFromText.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnImportSheetDataFromExcel.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnImportSheetSetDataFromText.ColorTable = eButtonColor.OrangeWithBackground;
                    this.btnImportSheetSetDataFromExcel.ColorTable = eButtonColor.OrangeWithBackground;
                }
                else
                {
                    this.BtnCancel.ColorTable = eButtonColor.Orange;
                    this.btnApply.ColorTable = eButtonColor.Orange;
                    this.btnLockUnLock.ColorTable = eButtonColor.Orange;
                    this.btnIncrementValue.ColorTable = eButtonColor.Orange;
                    this.btnCopyProperties.ColorTable = eButtonColor.Orange;
                    this.btnPasteProperties.ColorTable = eButtonColor.Orange;
                    this.btnSheetIndex.ColorTable = eButtonColor.Orange;
                    this.btnPasteSelectedSheetcount.ColorTable = eButtonColor.Orange;
                    this.btnSheetCount.ColorTable = eButtonColor.Orange;
                    this.btnPastedate.ColorTable = eButtonColor.Orange;
                    this.btnVaultLogout.ColorTable = eButtonColor.Orange;
                    this.btnVaultCheckIn.ColorTable = eButtonColor.Orange;
                    this.btnVaultCheckOut.ColorTable = eButtonColor.Orange;
                    this.btnLogin.ColorTable = eButtonColor.Orange;
                    this.btnRefreshVault.ColorTable = eButtonColor.Orange;
                    this.btnFind.ColorTable = eButtonColor.Orange;
                    this.btnCheckAll.ColorTable = eButtonColor.Orange;
                    this.btnUnCheckAll.ColorTable = eButtonColor.Orange;
                    this.btnExportSheetDataToText.ColorTable = eButtonColor.Orange;
                    this.btnExportSheetDataToExcel.ColorTable = eButtonColor.Orange;
                    this.btnExportSheetSetDataToText.ColorTable = eButtonColor.Orange;
                    this.btnExportSheetSetDataToExcel.ColorTable = eButtonColor.Orange;
                    this.btnReportPreview.ColorTable = eButtonColor.Orange;
                    this.btnCreateGridReport.ColorTable = eButtonColor.Orange;
                    this.btnImportSheetDataFromText.ColorTable = eButtonColor.Orange;
                    this.btnImportSheetDataFromExcel.ColorTable = eButtonColor.Orange;
                    this.btnImportSheetSetDataFromText.ColorTable = eButtonColor.Orange;
                    this.btnImportSheetSetDataFromExcel.ColorTable = eButtonColor.Orange;
                }
            }
            catch (Exception exx)
            {
                MessageBoxEx.Show("Error Occured:SetColorTable()->" + exx.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->SetColorTable(): ", exx.Source + " ==> " + exx.Message + " ==> " + exx.StackTrace + " ==> END ");
            }
        }
        public void EnableVaultSettings()
        {
            RegistryKey runbalek = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor");

            if (runbalek != null)
            {
                var JtbSsmSetting = runbalek.GetValue("bEnableVault");
                if (JtbSsmSetting != null)
                {

                    bool bEnableVault = Convert.ToBoolean(runbalek.GetValue("bEnableVault", false).ToString());
                    this.ribValut.Visible = bEnableVault;
                    this.sideNavOpenFromVault.Visible = bEnableVault;
                    this.sideNavSetWorkingFolder.Visible = bEnableVault;
                }
            }
            else
            {
                this.ribValut.Visible = this.sideNavOpenFromVault.Visible = this.sideNavSetWorkingFolder.Visible = false;
            }

        }

        #endregion UI Design

        #region Export Import to Excel
        public void ExporttoExcelEPPlus(DataSet dsData, string strFilePath)
        {

            FileInfo newFile = new FileInfo(strFilePath);

            if (newFile.Exists)
            {
                newFile.Delete();
                newFile = new FileInfo(strFilePath);
            }
            using (var package = new ExcelPackage(newFile))
            {


                ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("SSM PropEditor");


                int NoOfRow = dsData.Tables[0].Rows.Count;
                int NoOfCol = dsData.Tables[0].Columns.Count;
                int ntable = dsData.Tables.Count;


                System.Drawing.Color headerColor = System.Drawing.ColorTranslator.FromHtml("#0070C0");
                System.Drawing.Color headerColor2 = System.Drawing.ColorTranslator.FromHtml("#00B050");

                worksheet.Cells[1, 1].Value = "Internal ID (do not edit)";


                worksheet.Cells[1, 2, 1, 18].Merge = true;
                worksheet.Cells[1, 2].Value = "Sheet Properties";
                ApplyHeaderStyle(worksheet.Cells[1, 2, 1, 18], headerColor);

                if (NoOfRow > 18)
                {
                    worksheet.Cells[1, 19, 1, NoOfRow].Merge = true;
                    worksheet.Cells[1, 19].Value = "Custom Properties";
                    ApplyHeaderStyle(worksheet.Cells[1, 19, 1, NoOfRow], headerColor2);
                }
                for (int i = 1; i <= NoOfRow; i++)
                {
                    string strColumnName = dsData.Tables[0].Rows[i - 1][m_ResourceManager.GetString("PropertyStr")].ToString();
                    worksheet.Cells[2, i].Value = strColumnName;
                }

                ApplyHeaderStyle(worksheet.Cells[2, 1, 2, 18], headerColor, true);

                if (NoOfRow > 18)
                {
                    ApplyHeaderStyle(worksheet.Cells[2, 19, 2, NoOfRow], headerColor2, true);
                }

                for (int rowno = 0; rowno < ntable; rowno++)
                {

                    int ncolumn = dsData.Tables[rowno].Rows.Count;
                    for (int x = 0; x < ncolumn; x++)
                    {
                        var cellValue = dsData.Tables[rowno].Rows[x][m_ResourceManager.GetString("ValueStr")];


                        worksheet.Cells[rowno + 3, x + 1].Value = System.Convert.ToString(cellValue);


                    }
                }
                ApplyColumnStyle(worksheet, NoOfRow, worksheet.Dimension.End.Row);
                worksheet.Cells[worksheet.Dimension.Address].Style.Locked = false;
                worksheet.Cells[1, 1, worksheet.Dimension.End.Row, 1].Style.Locked = true;
                worksheet.Protection.IsProtected = true;
                worksheet.Protection.AllowAutoFilter = true;
                worksheet.Protection.AllowSort = true;
                worksheet.Protection.AllowFormatCells = true;
                worksheet.Protection.AllowFormatColumns = true;
                worksheet.Protection.AllowFormatRows = true;
                worksheet.Protection.AllowInsertColumns = true;
                worksheet.Protection.AllowDeleteColumns = true;
                worksheet.Cells[2, 1, 2, NoOfRow].AutoFilter = true;
                worksheet.View.FreezePanes(3, 4);
                var cellRange = worksheet.Cells[worksheet.Dimension.Address];
                cellRange.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                cellRange.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                cellRange.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                cellRange.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                worksheet.HeaderFooter.OddHeader.CenteredText = "&24&U&\"Arial,Regular Bold\" - Export To Excel Application";
                var strFileName = Path.GetFileNameWithoutExtension(strFilePath);
                package.Workbook.Properties.Title = strFileName;
                package.Workbook.Properties.SetCustomPropertyValue("AssemblyName", "EPPlus");

                worksheet.Cells.AutoFitColumns();
                package.Save();
                package.Workbook.Dispose();
                worksheet.Dispose();
            }
        }



        private void ApplyHeaderStyle(ExcelRange range, System.Drawing.Color bgColor, bool applyFilter = false)
        {
            range.Style.Font.Bold = true;
            range.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            range.Style.Fill.BackgroundColor.SetColor(bgColor);
            range.Style.Font.Color.SetColor(System.Drawing.Color.White);
            range.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;

            if (applyFilter)
            {
                range.AutoFilter = true;
            }
        }
        private void ApplyColumnStyle(ExcelWorksheet worksheet, int colCount, int rowCount)
        {

            ExcelRange firstFiveCells = worksheet.Cells[1, 1, 2, 1];
            firstFiveCells.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            firstFiveCells.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.Red);
            firstFiveCells.Style.Font.Color.SetColor(System.Drawing.Color.White);
            firstFiveCells.Style.Font.Bold = true; // Apply bold font

            ExcelRange firstColumnCells = worksheet.Cells[3, 1, rowCount, 1];
            firstColumnCells.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            firstColumnCells.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.White);
            firstColumnCells.Style.Font.Color.SetColor(System.Drawing.Color.Red);
        }
        public void ExporttoExcelEPPlus_SheetSet(DataSet dsData, string strFilePath)
        {
            FileInfo newFile = new FileInfo(strFilePath);

            if (newFile.Exists)
            {
                newFile.Delete();
                newFile = new FileInfo(strFilePath);
            }
            using (var package = new ExcelPackage(newFile))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("SSM PropEditor");

                worksheet.Cells[1, 2].Value = dsData.Tables[0].Columns[0].ColumnName.Trim();
                worksheet.Cells[1, 3].Value = dsData.Tables[0].Columns[1].ColumnName.Trim();

                int ntable = dsData.Tables.Count;
                DataTable dt = new DataTable();

                int rowno = 2;

                for (int i = 0; ntable > i; i++)
                {
                    dt = dsData.Tables[i];
                    worksheet.Cells[rowno, 1].Value = dt.TableName.ToString();
                    int tableStartRow = rowno;

                    for (int x = 0; x < dt.Rows.Count; x++)
                    {
                        worksheet.Cells[rowno, 2].Value = dt.Rows[x][0].ToString();
                        worksheet.Cells[rowno, 3].Formula = "@";
                        worksheet.Cells[rowno, 3].Value = dt.Rows[x][1].ToString();


                        if (rowno == 3)
                        {
                            worksheet.Cells[rowno, 2, rowno, 3].Style.Font.Color.SetColor(System.Drawing.Color.Red);
                        }

                        rowno++;
                    }


                    if (rowno - tableStartRow > 0)
                    {

                        ExcelRange cellRange = worksheet.Cells[tableStartRow, 1, rowno - 1, 1];

                        if (tableStartRow > 3)
                        {
                            cellRange = worksheet.Cells[tableStartRow, 1, rowno - 1, 1];
                            cellRange.Merge = true;
                        }
                        else
                        {
                            cellRange = worksheet.Cells[4, 1, rowno - 1, 1];
                            cellRange.Merge = true;

                            var fillCell = worksheet.Cells[2, 1, 2, 1];
                            fillCell.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            fillCell.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.Pink);
                            fillCell.Style.Font.Color.SetColor(System.Drawing.Color.White);
                        }

                        cellRange.Value = dt.TableName.ToString();
                        cellRange.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        cellRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
                        cellRange.Style.Font.Bold = true;

                        System.Drawing.Color headerColor = System.Drawing.Color.White;
                        if (dt.TableName == "Sheet Set Properties")
                        {
                            headerColor = System.Drawing.Color.Pink;
                        }
                        else if (dt.TableName == "Project Control Properties")
                        {
                            headerColor = System.Drawing.Color.Cyan;
                        }
                        else if (dt.TableName == "Sheet Custom Properties")
                        {
                            headerColor = System.Drawing.Color.Green;
                        }
                        else if (dt.TableName == "Sheet Creation Properties")
                        {
                            headerColor = System.Drawing.Color.Gray;
                        }
                        else if (dt.TableName == "Sheet Set Custom Properties")
                        {
                            headerColor = System.Drawing.Color.Goldenrod;
                        }

                        cellRange.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                        cellRange.Style.Fill.BackgroundColor.SetColor(headerColor);
                        cellRange.Style.Font.Color.SetColor(System.Drawing.Color.White);
                    }
                }

                if (worksheet.Cells[3, 2].Value != null && worksheet.Cells[3, 2].Value.ToString() == "Sheet set data file")
                {
                    var cell = worksheet.Cells[3, 1];
                    cell.Value = "Sheet Set Properties (Read Only)";
                    cell.Style.Font.Bold = true;
                    cell.Style.Font.Color.SetColor(System.Drawing.Color.White);
                    cell.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.Red);
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    cell.Style.Border.BorderAround(ExcelBorderStyle.Thin, System.Drawing.Color.Black);
                    worksheet.Cells["A3:A3"].Merge = true;
                }

                int columncount = 3;
                using (ExcelRange row1CellRange = worksheet.Cells[1, 1, 1, columncount])
                {
                    row1CellRange.Style.Font.Bold = true;
                    row1CellRange.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    row1CellRange.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.Blue);
                    row1CellRange.Style.Font.Color.SetColor(System.Drawing.Color.White);
                }
                worksheet.View.FreezePanes(2, 2);
                worksheet.Cells[1, 1, rowno - 1, columncount].AutoFilter = true;

                //Add Drop Down
                for (int i = 2; i <= worksheet.Dimension.End.Row; i++)
                {
                    ExcelRange cell = worksheet.Cells[i, 2];
                    if (cell.Value != null && cell.Value.ToString().Trim() == "Prompt for template")
                    {
                        ExcelRange firstColumnCells = worksheet.Cells[i, 3];
                        var validation = worksheet.DataValidations.AddListValidation(firstColumnCells.Address);
                        validation.ShowErrorMessage = true;
                        validation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        validation.ErrorTitle = "Invalid Option";
                        validation.Error = "Only 'Yes' or 'No' is allowed.";
                        validation.Formula.Values.Add("Yes");
                        validation.Formula.Values.Add("No");
                        break;
                    }
                }
                worksheet.Cells.AutoFitColumns();
                worksheet.Column(1).Width = 30;
                worksheet.View.ShowGridLines = true;
                worksheet.HeaderFooter.OddHeader.CenteredText = "&24&U&\"Arial,Regular Bold\"  - Export To Excel Application ";
                worksheet.Cells[worksheet.Dimension.Address].Style.Locked = false;
                worksheet.Cells[3, 1, 3, 3].Style.Locked = true;
                worksheet.Protection.IsProtected = true;
                worksheet.Protection.AllowAutoFilter = true;
                worksheet.Protection.AllowSort = true;
                worksheet.Protection.AllowFormatCells = true;
                worksheet.Protection.AllowFormatColumns = true;
                worksheet.Protection.AllowFormatRows = true;
                worksheet.Protection.AllowInsertColumns = true;
                worksheet.Protection.AllowDeleteColumns = true;
                var strFileName = Path.GetFileNameWithoutExtension(strFilePath);
                package.Workbook.Properties.Title = strFileName;
                package.Workbook.Properties.SetCustomPropertyValue("AssemblyName", "EPPlus");

                package.Save();
                package.Workbook.Dispose();
                worksheet.Dispose();
            }
        }

        #endregion Export Import to Excel
    }
}
