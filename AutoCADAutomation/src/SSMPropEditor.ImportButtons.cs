/*
 * Three button handlers of the sheet set property editor read values from files and push them into
 * the open drawing through Doc and helper classes. Subset data comes from columns A and B of the
 * first Excel worksheet as property/value pairs. Sheet data comes from a worksheet whose headers
 * sit on row 2: each later row is turned into its own property/value table, run through the rename
 * rules, and passed to ImportDataSheet. Sheet set data comes from lines returned by
 * ImportSheetSetData, split on tabs. Each handler reads its input fully into DataTables before
 * calling the import helper, then refreshes the affected grids; the sheet import also sets the
 * shared fields strOldLytNameTemp and bIsImported.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using AutoCADAutomation.All_Classes;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using Xceed.Grid;
using System.Windows.Forms.VisualStyles;
using OfficeOpenXml;
using DataRow = System.Data.DataRow;
using DataColumn = System.Data.DataColumn;
 
namespace AutoCADAutomation
{
    public partial class SSMPropEditor
    {
        #region Public Methods        
        #region Button Event Handle

        /// <summary>
        /// Imports subset properties. The handler reads property/value pairs from the first
        /// worksheet and adds an empty boolean Copy column. It hands the table to
        /// ImportSubsetValues and, when the subset grid is showing rows, redraws it for the current
        /// subset. A blank path, a workbook without worksheets or an empty sheet ends the method
        /// early, and those returns inside the try skip the closing "ends" log entry.
        /// </summary>
        private void btnImportSubsetDataFromExcel_Click(object sender, EventArgs e)
        {
            //Log Tracking for tracing the error   
            ClsLogError.TrackAutoChart("PathCheck: btnImportSubsetDataFromExcel_Click(): starts", DateTime.Now.ToString());
            {
                //Log Tracking for tracing the error  
                try
                {
                    // Ask for import File
                    String selectedPath = getExcelFilename().ToString().Trim();
                    // A blank path after trimming ends the handler before any file is opened.
                    if (String.IsNullOrEmpty(selectedPath))
                        return;

                    // tbl gets two string columns, named by the PropertyStr and ValueStr resource
                    // texts, once the worksheet checks have passed.
                    DataTable tbl = new DataTable();
                    int rCnt = 0, cCnt = 0;

                    using (ExcelPackage excelPkg = new ExcelPackage())
                    {
                        // FileShare.ReadWrite lets the file be read even while another process,
                        // such as Excel, has it open for writing. The stream is only needed for
                        // Load, so it is disposed before the worksheets are read.
                        using (FileStream stream = File.Open(selectedPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            excelPkg.Load(stream);
                        }

                        // A workbook without worksheets gets a warning and the handler returns
                        // without importing anything.
                        if (excelPkg.Workbook.Worksheets == null || excelPkg.Workbook.Worksheets.Count == 0)
                        {
                            MessageBoxEx.Show(this, "The Excel file does not contain any worksheets.",
                                m_ResourceManager.GetString("SSMPropEditor"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        }

                        // Only the first worksheet is read; any further sheets in the workbook are
                        // ignored.
                        var wsht = excelPkg.Workbook.Worksheets.First();

                        // Dimension is null when the worksheet has no used cells, and the row loop
                        // below depends on its Start and End rows.
                        if (wsht.Dimension == null)
                        {
                            MessageBoxEx.Show(this, "The Excel worksheet is empty. Please ensure the file contains data.",
                                m_ResourceManager.GetString("SSMPropEditor"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        }

                        string propStr = m_ResourceManager.GetString("PropertyStr");
                        string valStr = m_ResourceManager.GetString("ValueStr");
                        tbl.Columns.Add(propStr);
                        tbl.Columns.Add(valStr);

                        // Read rows from Excel, skip empty rows
                        int startRow = wsht.Dimension.Start.Row;
                        // The loop spans only the used range, which need not begin at row 1; for a
                        // used range covering rows 3 to 10, exactly those eight rows are read.
                        int endRow = wsht.Dimension.End.Row;

                        for (int r = startRow; r <= endRow; r++)
                        {
                            // Text gives the displayed text of the cell. Only columns A and B are
                            // read, so anything in column C or beyond is ignored.
                            var aVal = wsht.Cells[r, 1].Text?.Trim();
                            var bVal = wsht.Cells[r, 2].Text?.Trim();

                            // Rows blank in both columns are skipped, while a row with a value
                            // only in column B is kept with an empty property name.
                            if (string.IsNullOrEmpty(aVal) && string.IsNullOrEmpty(bVal))
                                continue;

                            // Header and section title rows are dropped: a row is skipped when
                            // column A equals, ignoring case, the PropertyStr resource text,
                            // "Subset Properties" or "Subset Custom Properties". Only column A is
                            // compared, so a property with one of these names is also skipped.
                            if (string.Equals(aVal, propStr, StringComparison.OrdinalIgnoreCase) ||
                                string.Equals(aVal, "Subset Properties", StringComparison.OrdinalIgnoreCase) ||
                                string.Equals(aVal, "Subset Custom Properties", StringComparison.OrdinalIgnoreCase))
                                continue;

                            DataRow row = tbl.NewRow();
                            // The ?? fallbacks store an empty string instead of null when a cell's
                            // Text is null.
                            row[propStr] = aVal ?? string.Empty;
                            row[valStr] = bVal ?? string.Empty;
                            tbl.Rows.Add(row);
                        }
                    }

                    clsShowSubsetProperties objclsShowSubsetPropeties = new clsShowSubsetProperties();
                    DataTable dt = objclsShowSubsetPropeties.getTableStructure();
                    rCnt = tbl.Rows.Count;
                    cCnt = tbl.Columns.Count;

                    try
                    {
                        // The Copy column is added after all rows are read, so every imported row
                        // holds DBNull in it. dt is then replaced by a copy of tbl with all three
                        // columns, and that copy is the table passed to ImportSubsetValues.
                        tbl.Columns.Add(m_ResourceManager.GetString("Copy"), Type.GetType("System.Boolean"));
                        dt = tbl.Copy();
                        objclsShowSubsetPropeties.ImportSubsetValues(Doc, dt);
                        // The grid is redrawn only when it already shows rows and a current subset
                        // ID is found; otherwise the values reach the document but the grid keeps
                        // its old content.
                        if (gridSubsetProperties != null && gridSubsetProperties.DataRows.Count > 0)
                        {
                            string subsetID = GetCurrentSubsetId();
                            if (!string.IsNullOrEmpty(subsetID))
                            {
                                objclsShowSubsetPropeties.ShowSubsetProperties(Doc, btnApply.Enabled, subsetID, gridSubsetProperties);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from importing or redrawing end here without a message or log
                        // entry, so they never reach the outer handler below.
                        ex.ToString();
                    }
                }
                catch (Exception ex)
                {
                    // Errors from opening or reading the workbook are shown in full and logged
                    // with their source, message and stack trace.
                    MessageBoxEx.Show("Error Occured:btnImportSubsetDataFromExcel_Click()->" + ex.ToString());
                    //Log Tracking for tracing the error
                    ClsLogError.TrackAutoChart("SSMPropEditor->btnImportSubsetDataFromExcel_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                };
            }
            //Log Tracking for tracing the error   
            ClsLogError.TrackAutoChart("PathCheck: btnImportSubsetDataFromExcel_Click(): ends", DateTime.Now.ToString());
        }
        

        // Responsible for importing Sheet Properties from Excel
        private void btnImportSheetDataFromExcel_Click(object sender, EventArgs e)
        {
            // Before importing, if regOK and bSave are both set, the user is asked whether to save
            // changes to the sheet set named in strSheetSetName. Yes runs the save button handler
            // first, while No and Cancel both let the import continue.
            if (regOK && bSave && MessageBoxEx.Show($"{m_ResourceManager.GetString("SaveChangesSS")} \"{strSheetSetName}\"?", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                btnSaveQAT_Click(btnSaveQAT, EventArgs.Empty);
            // Logging for tracking 
            ClsLogError.TrackAutoChart("PathCheck: btnImportSheetDataFromExcel_Click(): starts", DateTime.Now.ToString());
            // Sheet import path: row 2 of the first worksheet gives the property names, and each
            // later row becomes one property/value table. Tables that have a sheet ID are
            // collected into resultDataSet and applied together by ImportDataSheet.
            try
            {
                string strPropertyStr = m_ResourceManager.GetString("PropertyStr");
                string strValueStr = m_ResourceManager.GetString("ValueStr");
                string strFileLayoutPath = m_ResourceManager.GetString("FileLayoutPath");
                string strFileLayoutName = m_ResourceManager.GetString("FileLayoutName");
                string strSheetIdKey = m_ResourceManager.GetString("SheetID");

                // Store current destination layout BEFORE importing
                StoreDstAsOldLayoutProperties();
                // Remember the current layout name from the property grid
                if (gridControl1?.DataRows.Count > 0)
                {
                    // Scans the current property grid for the row whose property name matches the
                    // FileLayoutName resource text, compared case-insensitively through ToUpper,
                    // and keeps that row's value in strOldLytNameTemp. The first match wins, and
                    // the field keeps its earlier value if no row matches.
                    foreach (var data in gridControl1.DataRows)
                    {
                        if (((CellRow)data).Cells[strPropertyStr].Value.ToString().ToUpper() == strFileLayoutName.ToUpper())
                        {
                            strOldLytNameTemp = ((CellRow)data).Cells[strValueStr].Value.ToString();
                            break;
                        }
                    }
                }
                // Ask for excel file
                String strSelPath = getExcelFilename()?.Trim();
                // The ?. operator lets a null file name fall through to this blank check and
                // return quietly; the finally block still writes the "ends" log entry.
                if (String.IsNullOrEmpty(strSelPath))
                {
                    return;
                }

                // resultDataSet collects one table per imported sheet row, while single_excel
                // mirrors the worksheet with one column per header cell.
                var resultDataSet = new System.Data.DataSet();
                var single_excel = new System.Data.DataTable();

                using (var package = new ExcelPackage()) //Create new Excel File
                {
                    using (var stream = File.Open(strSelPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        package.Load(stream);
                        // A workbook without worksheets gets a warning and nothing is imported.
                        if (package.Workbook.Worksheets == null || package.Workbook.Worksheets.Count == 0)
                        {
                            MessageBoxEx.Show(this, "The Excel file does not contain any worksheets.",
                                m_ResourceManager.GetString("SSMPropEditor"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        }

                        var worksheet = package.Workbook.Worksheets.First();
                        
                        // An unused worksheet has a null Dimension and is rejected before any
                        // column is built.
                        if (worksheet.Dimension == null)
                        {
                            MessageBoxEx.Show(this, "The Excel worksheet is empty. Please ensure the file contains data.",
                                m_ResourceManager.GetString("SSMPropEditor"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        }
                        
                        // Row 1 is never read: headers are expected on row 2 and data from row 3
                        // on, so a sheet whose used range ends at row 1 has no header row to build
                        // columns from.
                        if (worksheet.Dimension.End.Row < 2)
                        {
                            MessageBoxEx.Show(this, "The Excel worksheet does not have enough rows. Expected header row at row 2.",
                                m_ResourceManager.GetString("SSMPropEditor"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        }

                        //Create Data Column first        
                        foreach (var firstRowCell in worksheet.Cells[2, 1, 2, worksheet.Dimension.End.Column])
                        {
                            // Blank header cells get a positional name, so column 5 becomes
                            // "Column5". A repeated header gets "_Custom" appended, so headers
                            // "X", "X" become columns "X" and "X_Custom". The custom sheet ID
                            // lookup further down relies on this suffix.
                            string colName = string.IsNullOrWhiteSpace(firstRowCell.Text)
                                ? $"Column{firstRowCell.Start.Column}"
                                : firstRowCell.Text;

                            if (single_excel.Columns.Contains(colName))
                            {
                                colName = $"{colName}_Custom";
                            }

                            single_excel.Columns.Add(colName);
                        }

                        //Add cell data
                        for (var rowNum = 3; rowNum <= worksheet.Dimension.End.Row; rowNum++)
                        {
                            // Reads every row from row 3 to the last used row; a used range ending
                            // at row 6 gives four data rows, including rows that are wholly blank.
                            var wsRow = worksheet.Cells[rowNum, 1, rowNum, worksheet.Dimension.End.Column];
                            DataRow row = single_excel.NewRow();

                            foreach (var cell in wsRow)
                            {
                                // Each cell is placed by its own column number, with column 1
                                // going to index 0, so values stay aligned with their headers. The
                                // bounds check drops cells beyond the header columns.
                                int colIndex = cell.Start.Column - 1;
                                if (colIndex >= 0 && colIndex < single_excel.Columns.Count)
                                {
                                    row[colIndex] = cell.Text;
                                }
                            }

                            single_excel.Rows.Add(row);
                        }
                    }
                }
                int iRowsCount = single_excel.Rows.Count;
                int iColumnCount = single_excel.Columns.Count;

                // A sheet with exactly two columns is rejected with the SelectSheetSetNotSheetData
                // warning before any row is processed.
                if (iColumnCount == 2)
                {
                    MessageBoxEx.Show(this, $"{m_ResourceManager.GetString("SelectSheetSetNotSheetData")}", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //array to hold column names for verification later
                string[] columnNames = single_excel.Columns.Cast<DataColumn>()
                                                .Select(c => c.ColumnName)
                                                .ToArray();

                //Create datatable to store Excel data 
                for (int i = 0; i < iRowsCount; i++)
                {
                    // Each worksheet row is turned on its side into a fresh table from
                    // getTableStructure, with one row per column: the header becomes the property
                    // and the cell text the value. For headers "Subset", "X" and cells "S1", "5",
                    // the table gets rows (Subset, S1) and (X, 5).
                    bool bIsSheetFound = false;
                    DataTable dataTable = clsShowSHeetSetProperties.getTableStructure();
                    for (int j = 0; j < iColumnCount; j++)
                    {
                        string strFirstColumnData = columnNames[j];

                        // Unfilled cells hold DBNull, whose ToString gives an empty string, so
                        // every value stored is a string.
                        string strSecondColumnData = single_excel.Rows[i][j]?.ToString() ?? "";

                        //Validation for possible unsupported characters within file name & workaround
                        if ((strFirstColumnData == strFileLayoutPath) && (VerifyFilenameFormat(strSecondColumnData)))
                        {
                            if (!suppressValidationPopups)
                            {
                                MessageBoxEx.Show(this, m_ResourceManager.GetString("UnsupportedCharacters")+" \\ < > ? \" : * | `", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            strSecondColumnData = RemoveUnSupportedChar(strSecondColumnData, false);
                        }
                        // The "Subset" header match is exact and case sensitive.
                        if (strFirstColumnData == "Subset")
                        {
                            bIsSheetFound = true;
                        }

                        DataRow dataRow = dataTable.NewRow();
                        dataRow[strPropertyStr] = strFirstColumnData;
                        dataRow[strValueStr] = strSecondColumnData;
                        dataTable.Rows.Add(dataRow);
                    }

                    //Abort the process if the data does not have a Subset column
                    if (!bIsSheetFound)
                    {
                        // A missing "Subset" column aborts the whole import before ImportDataSheet
                        // runs. Because every row shares the same columns, this happens on the
                        // first row, and nothing is imported.
                        MessageBoxEx.Show(this, $"Invalid excel file. You are importing old version exported excel file", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Apply Rename Rules Service
                    // Column 1 = field name ("Property"), Column 2 = value ("Value")
                    string strSheetId    = dataTable.AsEnumerable()
                        .Where(d => d.Field<string>(strPropertyStr).Equals(strSheetIdKey, StringComparison.OrdinalIgnoreCase))
                        .Select(d => d.Field<string>(strValueStr))
                        .FirstOrDefault();

                    // Check for a custom sheet ID column (stored with the _Custom suffix)
                    string strSheetIdCustomKey = strSheetIdKey + "_Custom";
                    // The standard sheet ID and its "_Custom" variant are both looked up ignoring
                    // case; FirstOrDefault gives null when there is no such column.
                    string strSheetIdCustom = dataTable.AsEnumerable()
                        .Where(d => d.Field<string>(strPropertyStr).Equals(strSheetIdCustomKey, StringComparison.OrdinalIgnoreCase))
                        .Select(d => d.Field<string>(strValueStr))
                        .FirstOrDefault();

                    // Rename rules run only for rows with a non-blank standard sheet ID. The four
                    // values are found by fixed property names, ignoring case: "Sheet number",
                    // "Sheet Title", "File Name" and the FileLayoutName resource text. Any that
                    // are missing become empty strings.
                    if (!string.IsNullOrWhiteSpace(strSheetId))
                    {
                        string sheetNumberKey = "Sheet number";
                        string sheetTitleKey = "Sheet Title";
                        string fileNameKey = "File Name";
                        string layoutKey = strFileLayoutName;

                        string strSheetNumber = dataTable.AsEnumerable()
                           .Where(r => r.Field<string>(strPropertyStr).Equals(sheetNumberKey, StringComparison.OrdinalIgnoreCase))
                           .Select(r => r.Field<string>(strValueStr))
                           .FirstOrDefault() ?? "";

                        string strSheetTitle = dataTable.AsEnumerable()
                           .Where(r => r.Field<string>(strPropertyStr).Equals(sheetTitleKey, StringComparison.OrdinalIgnoreCase))
                           .Select(r => r.Field<string>(strValueStr))
                           .FirstOrDefault() ?? "";

                        string strLayoutName = dataTable.AsEnumerable()
                            .Where(r => r.Field<string>(strPropertyStr).Equals(layoutKey, StringComparison.OrdinalIgnoreCase))
                            .Select(r => r.Field<string>(strValueStr))
                            .FirstOrDefault() ?? "";

                        string strPDF_FileName = dataTable.AsEnumerable()
                            .Where(r => r.Field<string>(strPropertyStr).Equals(fileNameKey, StringComparison.OrdinalIgnoreCase))
                            .Select(r => r.Field<string>(strValueStr))
                            .FirstOrDefault() ?? "";

                        // ApplyRenameRules takes the four values by ref and may rewrite them in
                        // place; the loop below writes the results back into the table.
                        AutoCADAutomation.All_Classes.RenameRuleService.ApplyRenameRules(
                            ref strSheetNumber, ref strSheetTitle, ref strLayoutName, ref strPDF_FileName);

                        // Use the custom sheet ID if found (imported as the standard sheet ID)
                        if (!string.IsNullOrWhiteSpace(strSheetIdCustom))
                        {
                            // Only the first row carrying the "_Custom" key is changed, so
                            // ImportDataSheet receives that value under the standard sheet ID
                            // name.
                            foreach (DataRow row in dataTable.Rows)
                            {
                                if (row[strPropertyStr].ToString().Equals(strSheetIdCustomKey, StringComparison.OrdinalIgnoreCase))
                                {
                                    row[strPropertyStr] = strSheetIdKey;   // Rename to standard sheet ID
                                    row[strValueStr] = strSheetIdCustom;    // Use custom value
                                    break;
                                }
                            }
                        }

                        // Update the DataTable with renamed values (this eliminates need to modify excel data)
                        foreach (DataRow row in dataTable.Rows)
                        {
                            // Every row whose property matches one of the four names, ignoring
                            // case, receives the renamed value. A name with no row in the table
                            // has nothing to update, so its empty default is never added.
                            string field = row[strPropertyStr].ToString();

                            if (field.Equals(sheetNumberKey, StringComparison.OrdinalIgnoreCase))
                            {
                                row[strValueStr] = strSheetNumber; // Update with renamed value
                            }
                            if (field.Equals(sheetTitleKey, StringComparison.OrdinalIgnoreCase))
                            {
                                row[strValueStr] = strSheetTitle; // Update with renamed value
                            }
                            if (field.Equals(layoutKey, StringComparison.OrdinalIgnoreCase))
                            {
                                row[strValueStr] = strLayoutName; // Update with renamed value
                            }
                            if (field.Equals(fileNameKey, StringComparison.OrdinalIgnoreCase))
                            {
                                row[strValueStr] = strPDF_FileName; // Update with renamed value
                            }
                        }
                    }

                    // Tables with a blank standard sheet ID are left out of resultDataSet without
                    // any message. This test uses the ID read before the custom substitution, so
                    // such a row is dropped even when it has a custom ID.
                    if (!string.IsNullOrWhiteSpace(strSheetId))
                    {
                        resultDataSet.Tables.Add(dataTable);
                    }
                }

                // ImportDataSheet applies all collected tables at once, and its result is stored
                // in the field bIsImported; file info status is updated only when it reports
                // success. With no data rows, the loop never runs and an empty data set is passed.
                bIsImported = ImportDataSheet(resultDataSet);
                if (bIsImported)
                {
                    UpdateFileInfoStatus(resultDataSet);
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading, validating or importing is shown in full and logged
                // with its source, message and stack trace.
                MessageBoxEx.Show("Error Occurred: btnImportSheetDataFromExcel_Click() -> " + ex.ToString());
                //Log Tracking for tracing the error
                ClsLogError.TrackAutoChart("SSMPropEditor->btnImportSheetDataFromExcel_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END");
            }
            finally
            {
                // bIsImported is cleared on every exit, including errors and early returns, so it
                // is true only from ImportDataSheet to the end of this handler.
                if (bIsImported)
                {
                    bIsImported = false;
                }
                //Log Tracking for tracing the error   
                ClsLogError.TrackAutoChart("PathCheck: btnImportSheetDataFromExcel_Click(): ends", DateTime.Now.ToString());
            }
        }

        // Responsible for importing SheetSetProperties from .txt
        private void btnImportSheetSetDataFromText_Click(object sender, EventArgs e)
        {
            // Imports sheet set properties from the tab-separated lines returned by
            // ImportSheetSetData. An empty list, or either validation warning below, ends the
            // handler before the closing "ends" log entry is written.
            ClsLogError.TrackAutoChart("PathCheck: btnImportSheetSetDataFromText_Click(): starts", DateTime.Now.ToString());
            string strSelPath = strSheetSetName;

            // Ask for input file
            List<string> lstImportSheetSetWithTab = ImportSheetSetData();
            if (lstImportSheetSetWithTab.Count == 0)
            {
                return;
            }

            try
            {
                // The number of fields on the first line decides the format: more than three gets
                // the SelectSheetDataNotSheetSet warning, exactly two gets the old-version
                // warning, and one or three fields continue. A first line of "A\tB\tC" passes.
                string[] words = lstImportSheetSetWithTab[0].Split('\t');
                if (words.Count() > 3)
                {
                    MessageBoxEx.Show(this, m_ResourceManager.GetString("SelectSheetDataNotSheetSet"),m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (words.Count() == 2)
                {
                    MessageBoxEx.Show(this, $"Invalid text file. You are importing old version exported text file", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch
            {
                // A failure during this check is only logged, and the import goes on.
                ClsLogError.TrackAutoChart("PathCheck: btnImportSheetSetDataFromText_Click(): error in validation", DateTime.Now.ToString());
            }


            try
            {
                // Pack all data into data table
       

                DataTable dataTable = clsShowSHeetSetProperties.getTableStructure();

               
                // Blank lines, lines without a tab and the literal header "Property\tValue" are
                // skipped, as are lines whose second field matches the TotalNoSheet resource text.
                foreach (var row in lstImportSheetSetWithTab)
                {
                   
                    if (string.IsNullOrWhiteSpace(row)) continue;
                    if (!row.Contains('\t')) continue; // skip malformed
                    if (row.Trim().Equals("Property\tValue", StringComparison.OrdinalIgnoreCase))
                        continue; // skip header line

                    string[] arr = row.Split('\t');

                     //skip the content if the text contains total no of sheets
                     if (arr.Length >= 2 &&
                         arr[1].Trim().Equals(m_ResourceManager.GetString("TotalNoSheet"), StringComparison.OrdinalIgnoreCase))
                     {
                         continue;
                     }
                     //retain the original format for supporting file cotnaining property + value
                     if (arr.Length == 2)
                     {
                         string key = arr[0].Trim();
                         string value = arr[1].Trim();

                         if (string.IsNullOrEmpty(key)) continue;

                         var dataRow = dataTable.NewRow();
                         dataTable.Rows.Add(setValue(dataRow, key, value));
                     }

                     //cope with default sheet set props having sheet name, sheet data, property
                     else if (arr.Length >= 3)
                     {
                         string key = arr[1].Trim();
                         string value = arr[2].Trim();

                         if (string.IsNullOrEmpty(key)) continue;

                         var dataRow = dataTable.NewRow();
                         dataTable.Rows.Add(setValue(dataRow, key, value));
                     }
                }

                // Import data
                clsShowSHeetSetProperties.ImportSheetValues(Doc, dataTable);

                // Grid control events suspend
                try
                {
                    try
                    {
                        // Grid handlers are detached so that clearing and rebuilding the five
                        // grids does not run resize or current cell and row handlers on half-built
                        // grids; the finally block reattaches each one.
                        gridControl1.CurrentColumnChanged -= new System.EventHandler(gridControl1_CurrentColumnChanged);
                        gridSheetSetProp.Resize -= new System.EventHandler(gridSheetSetProp_Resize);
                        gridSheetSetProp.CurrentCellChanged -= new System.EventHandler(gridSheetSetProp_CurrentCellChanged);
                        gridSheetSetProp.CurrentRowChanged -= new System.EventHandler(gridSheetSetProp_CurrentRowChanged);

                        gridProjectControl.Resize -= new System.EventHandler(gridProjectControl_Resize);
                        gridProjectControl.CurrentCellChanged -= new System.EventHandler(gridProjectControl_CurrentCellChanged);
                        gridProjectControl.CurrentRowChanged -= new System.EventHandler(gridProjectControl_CurrentRowChanged);

                        gridSheetCustomProp.Resize -= new System.EventHandler(gridSheetCustomProp_Resize);
                        gridSheetCustomProp.CurrentCellChanged -= new System.EventHandler(gridSheetCustomProp_CurrentCellChanged);
                        gridSheetCustomProp.CurrentRowChanged -= new System.EventHandler(gridSheetCustomProp_CurrentRowChanged);

                        gridSheetCreation.Resize -= new System.EventHandler(gridSheetCreation_Resize);
                        gridSheetCreation.CurrentCellChanged -= new System.EventHandler(gridSheetCreation_CurrentCellChanged);
                        gridSheetCreation.CurrentRowChanged -= new System.EventHandler(gridSheetCreation_CurrentRowChanged);

                        gridSheetSetCustomProp.Resize -= new System.EventHandler(gridSheetSetCustomProp_Resize);
                        gridSheetSetCustomProp.CurrentCellChanged -= new System.EventHandler(gridSheetSetCustomProp_CurrentCellChanged);
                        gridSheetSetCustomProp.CurrentRowChanged -= new System.EventHandler(gridSheetSetCustomProp_CurrentRowChanged);

                        // Rows are cleared before columns, then ShowSheetSetProperties rebuilds
                        // all five grids from the document.
                        gridSheetSetProp.DataRows.Clear();
                        gridProjectControl.DataRows.Clear();
                        gridSheetCustomProp.DataRows.Clear();
                        gridSheetCreation.DataRows.Clear();
                        gridSheetSetCustomProp.DataRows.Clear();

                        gridSheetSetProp.Columns.Clear();
                        gridProjectControl.Columns.Clear();
                        gridSheetCustomProp.Columns.Clear();
                        gridSheetCreation.Columns.Clear();
                        gridSheetSetCustomProp.Columns.Clear();

                        // Show sheet set properties
                        clsShowSHeetSetProperties.ShowSheetSetProperties(Doc, btnApply.Enabled, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp);

                        SheetSetEditingButtons();

                        // The third column (index 2) of each grid is shown or hidden together with
                        // enabling the Check All and Uncheck All buttons, following
                        // chkShowCopyCheckboxes. The Count > 2 guards skip grids that were built
                        // with fewer columns.
                        if (!chkShowCopyCheckboxes.Checked)
                        {
                            btnCheckAll.Enabled = false;
                            btnUnCheckAll.Enabled = false;

                            if (gridSheetSetProp.Columns.Count > 2) gridSheetSetProp.Columns[2].Visible = false;
                            if (gridProjectControl.Columns.Count > 2) gridProjectControl.Columns[2].Visible = false;
                            if (gridSheetCustomProp.Columns.Count > 2) gridSheetCustomProp.Columns[2].Visible = false;
                            if (gridSheetCreation.Columns.Count > 2) gridSheetCreation.Columns[2].Visible = false;
                            if (gridSheetSetCustomProp.Columns.Count > 2) gridSheetSetCustomProp.Columns[2].Visible = false;
                        }
                        else
                        {
                            btnCheckAll.Enabled = true;
                            btnUnCheckAll.Enabled = true;
                            if (gridSheetSetProp.Columns.Count > 2) gridSheetSetProp.Columns[2].Visible = true;
                            if (gridProjectControl.Columns.Count > 2) gridProjectControl.Columns[2].Visible = true;
                            if (gridSheetCustomProp.Columns.Count > 2) gridSheetCustomProp.Columns[2].Visible = true;
                            if (gridSheetCreation.Columns.Count > 2) gridSheetCreation.Columns[2].Visible = true;
                            if (gridSheetSetCustomProp.Columns.Count > 2) gridSheetSetCustomProp.Columns[2].Visible = true;
                        }
                    }
                    catch { }
                }
                finally
                {
                    // Each handler detached above is attached again here, whether or not the
                    // rebuild succeeded.
                    gridControl1.CurrentColumnChanged += new System.EventHandler(gridControl1_CurrentColumnChanged);
                    gridSheetSetProp.Resize += new System.EventHandler(gridSheetSetProp_Resize);
                    gridSheetSetProp.CurrentCellChanged += new System.EventHandler(gridSheetSetProp_CurrentCellChanged);
                    gridSheetSetProp.CurrentRowChanged += new System.EventHandler(gridSheetSetProp_CurrentRowChanged);

                    gridProjectControl.Resize += new System.EventHandler(gridProjectControl_Resize);
                    gridProjectControl.CurrentCellChanged += new System.EventHandler(gridProjectControl_CurrentCellChanged);
                    gridProjectControl.CurrentRowChanged += new System.EventHandler(gridProjectControl_CurrentRowChanged);

                    gridSheetCustomProp.Resize += new System.EventHandler(gridSheetCustomProp_Resize);
                    gridSheetCustomProp.CurrentCellChanged += new System.EventHandler(gridSheetCustomProp_CurrentCellChanged);
                    gridSheetCustomProp.CurrentRowChanged += new System.EventHandler(gridSheetCustomProp_CurrentRowChanged);

                    gridSheetCreation.Resize += new System.EventHandler(gridSheetCreation_Resize);
                    gridSheetCreation.CurrentCellChanged += new System.EventHandler(gridSheetCreation_CurrentCellChanged);
                    gridSheetCreation.CurrentRowChanged += new System.EventHandler(gridSheetCreation_CurrentRowChanged);

                    gridSheetSetCustomProp.Resize += new System.EventHandler(gridSheetSetCustomProp_Resize);
                    gridSheetSetCustomProp.CurrentCellChanged += new System.EventHandler(gridSheetSetCustomProp_CurrentCellChanged);
                    gridSheetSetCustomProp.CurrentRowChanged += new System.EventHandler(gridSheetSetCustomProp_CurrentRowChanged);

                    // The resize handlers are called once by hand with a null sender, because any
                    // resize during the rebuild happened while they were detached.
                    gridSheetSetProp_Resize(null, System.EventArgs.Empty);
                    gridProjectControl_Resize(null, System.EventArgs.Empty);
                    gridSheetCustomProp_Resize(null, System.EventArgs.Empty);
                    gridSheetCreation_Resize(null, System.EventArgs.Empty);
                    gridSheetSetCustomProp_Resize(null, System.EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                // Failures while building the table or importing are shown and logged; in that
                // case the grids are not rebuilt.
                MessageBoxEx.Show("Error Occurred: btnImportSheetSetDataFromText_Click() -> " + ex.ToString());
                //Log Tracking for tracing the error
                ClsLogError.TrackAutoChart("SSMPropEditor->btnImportSheetSetDataFromText_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            //Log Tracking for tracing the error   
            ClsLogError.TrackAutoChart("PathCheck: btnImportSheetSetDataFromText_Click(): ends", DateTime.Now.ToString());
        }

        #endregion
        #endregion
    }
}
