/*
 * Moves sheet-set and subset property data between the editor and files. Two methods write each
 * DataTable of a DataSet to a UTF-16 tab-separated text file, and one writes the same kind of
 * tables to an Excel sheet through EPPlus. Two import methods read a chosen text file back as a
 * list of trimmed lines. The text exports get their path through getFilePath() and
 * saveFileDialog1, then clear arrSelectedNodes and the passed DataSet's tables, so the caller must
 * rebuild both before exporting again; the imports share openFileDialog1 and read only when
 * advTree1 has nodes.
 */
using AutoCADAutomation.All_Classes;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using OfficeOpenXml.Style;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Ookii.Dialogs;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region export
        /// <summary>
        /// Writes each table as a block: its TableName, a "Property\tValue" header, one line per
        /// non-blank property/value pair, then a blank line, and after all blocks one total line.
        /// Cells are looked up by the localized column names from the "PropertyStr" and "ValueStr"
        /// resources, so the tables must carry columns with exactly those names.
        /// </summary>
        private void ExportSheetSetDataToText(System.Data.DataSet dtsFileData)
        {
            try
            {
                // An empty DataSet only shows the "SheetNoAvail" message and writes nothing. A
                // null DataSet throws here and reaches the outer catch, which logs and rethrows.
                if (dtsFileData.Tables.Count != 0)
                {
                    StreamWriter streamWriter = null;

                    try
                    {
                        // When getFilePath() returns false the method returns at once, but the
                        // finally block below still runs, so the selected nodes and the DataSet's
                        // tables are cleared even though no file is written.
                        if (!getFilePath())
                        {
                            return;
                        }
                        // FileMode.Create overwrites an existing file. Encoding.Unicode writes
                        // UTF-16 little-endian with a byte-order mark, which the StreamReader in
                        // the import methods detects on its own.
                        streamWriter = new StreamWriter(new FileStream(saveFileDialog1.FileName.ToString(), FileMode.Create, FileAccess.Write, FileShare.ReadWrite), Encoding.Unicode);

                        // Keys are "tableName:property" compared ignoring case, so within one
                        // table only the first row for a property is written, while the same
                        // property can appear again under another table. For example, rows
                        // "Title"/"A" and "title"/"B" in table "S1" give only "Title\tA".
                        var uniqueSheetProperties = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                        for (int i = 0; i < dtsFileData.Tables.Count; i++)
                        {
                            System.Data.DataTable dtblExportData = dtsFileData.Tables[i];
                            string str = dtblExportData.TableName;

                            streamWriter.WriteLine(str);

                            streamWriter.WriteLine("Property\tValue");

                            for (int k = 0; k < dtblExportData.Rows.Count; k++)
                            {
                                // Any exception while reading one row drops that row silently, and
                                // the loop goes on with the next one.
                                try
                                {
                                    DataRow dtrow = dtblExportData.Rows[k];
                                    // Both cells are trimmed before the blank check, so values
                                    // made only of spaces count as empty and the written text
                                    // carries no surrounding whitespace.
                                    string strProperty = dtrow[m_ResourceManager.GetString("PropertyStr")]?.ToString().Trim();
                                    string strValue = dtrow[m_ResourceManager.GetString("ValueStr")]?.ToString().Trim();

                                    // Skipped rows never enter the key set, so a later non-blank
                                    // row for the same property in the same table can still be
                                    // written.
                                    if (string.IsNullOrWhiteSpace(strProperty) || string.IsNullOrWhiteSpace(strValue))
                                        continue;

                                    string key = $"{str}:{strProperty}";

                                    if (!uniqueSheetProperties.Contains(key))
                                    {
                                        streamWriter.WriteLine(strProperty + "\t" + strValue);
                                        uniqueSheetProperties.Add(key);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            streamWriter.WriteLine();
                        }

                        // The closing line starts with a tab, so the label and the count from
                        // GetAllSheetCount() fall into the second and third tab-separated columns.
                        streamWriter.WriteLine(string.Format("\t{0}\t{1}", m_ResourceManager.GetString("TotalNoSheet"), GetAllSheetCount()));
                    }
                    catch (System.Exception ex)
                    {
                        MessageBoxEx.Show(ex.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"));
                    }
                    finally
                    {
                        try
                        {
                            if (streamWriter != null)
                            {
                                // Closing the writer flushes the buffered text and releases the
                                // underlying FileStream.
                                streamWriter.Close();
                                MessageBoxEx.Show(m_ResourceManager.GetString("ExportSSDataSuc") + ".", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            // This runs on every path through the inner try, including the early
                            // return after a cancelled path choice.
                            arrSelectedNodes.Clear();
                            dtsFileData.Tables.Clear();
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("SheetNoAvail"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
                // Errors outside the inner try, such as a null DataSet, are shown with the full
                // exception text, logged through ClsLogError.TrackAutoChart, and then rethrown to
                // the caller.
                MessageBoxEx.Show("Error Occurred: ExportSheetSetDataToText() ->" + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->ExportSheetSetDataToText(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                throw;
            }
        }

        /// <summary>
        /// Same layout as the sheet-set export, each subset's rows starting at its "Subset Name" row,
        /// and no closing total line.
        /// </summary>
        private void ExportSubsetDataToText(System.Data.DataSet dtsFileData)
        {
            try
            {
                if (dtsFileData.Tables.Count != 0)
                {
                    StreamWriter streamWriter = null;

                    try
                    {
                        // Get export path
                        if (!getFilePath())
                        {
                            return;
                        }

                        streamWriter = new StreamWriter(
                            new FileStream(saveFileDialog1.FileName.ToString(), FileMode.Create, FileAccess.Write, FileShare.ReadWrite),
                            Encoding.Unicode
                        );

                        // Comparison again ignores case, but here the key's prefix follows the
                        // current "Subset Name" value rather than staying fixed to the table name.
                        var uniqueProperties = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                        // Loop through all tables (subsets)
                        for (int i = 0; i < dtsFileData.Tables.Count; i++)
                        {
                            System.Data.DataTable dtblExportData = dtsFileData.Tables[i];
                            string subsetName = dtblExportData.TableName;

                            streamWriter.WriteLine(subsetName);

                            streamWriter.WriteLine("Property\tValue");

                            for (int k = 0; k < dtblExportData.Rows.Count; k++)
                            {
                                try
                                {
                                    DataRow dtrow = dtblExportData.Rows[k];
                                    string strProperty = dtrow[m_ResourceManager.GetString("PropertyStr")]?.ToString().Trim();
                                    string strValue = dtrow[m_ResourceManager.GetString("ValueStr")]?.ToString().Trim();

                                    if (string.IsNullOrWhiteSpace(strProperty) || string.IsNullOrWhiteSpace(strValue))
                                        continue;

                                    // Use subset-specific unique key; each subset's rows begin
                                    // with its "Subset Name" row.
                                    if (strProperty == "Subset Name") subsetName = strValue;
                                    // Before a "Subset Name" row the prefix is the TableName; from
                                    // that row on it is the subset's name, and it resets to
                                    // TableName at the next table. Example: table "T1" with
                                    // ("Subset Name","Doors") and ("Title","X") yields keys
                                    // "Doors:Subset Name" and "Doors:Title". A later table with
                                    // the same "Subset Name" shares those keys, so its rows for
                                    // properties already written under that name are dropped.
                                    string key = $"{subsetName}:{strProperty}";

                                    if (!uniqueProperties.Contains(key))
                                    {
                                        streamWriter.WriteLine(strProperty + "\t" + strValue);
                                        uniqueProperties.Add(key);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            streamWriter.WriteLine();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBoxEx.Show(ex.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"));
                    }
                    finally
                    {
                        try
                        {
                            if (streamWriter != null)
                            {
                                streamWriter.Close();
                                MessageBoxEx.Show(m_ResourceManager.GetString("ExportSSDataSuc") + ".", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            // As in the sheet-set export, clearing happens even when no file was
                            // chosen.
                            arrSelectedNodes.Clear();
                            dtsFileData.Tables.Clear();
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("SheetNoAvail"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
                // The exception is shown, logged and rethrown, so the caller must handle it.
                MessageBoxEx.Show("Error Occurred: ExportSubsetDataToText() ->" + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->ExportSubsetDataToText(): ",
                    $"{ex.Source} ==> {ex.Message} ==> {ex.StackTrace} ==> END ");
                throw;
            }
        }
        #endregion

        #region Import
        /// <summary>
        /// Lets the user pick a .txt file and returns its lines in file order, each trimmed, with
        /// blank lines kept as empty strings. The list is empty when the dialog is cancelled, the
        /// tree has no nodes, the file no longer exists, or reading fails before the first line.
        /// </summary>
        private System.Collections.Generic.List<string> ImportSubsetData()
        {
            System.Collections.Generic.List<string> listStr = new System.Collections.Generic.List<string>();
            try
            {
                //Set the filter to look for txt files.
                openFileDialog1.DereferenceLinks = true;
                openFileDialog1.Filter = "txt " + m_ResourceManager.GetString("files") + "|*.txt";
                openFileDialog1.FileName = string.Empty;
                var dialogResult = openFileDialog1.ShowDialog();
                // strBrowsedFiledPath gets strfn whatever the dialog result was, before that
                // result is checked.
                strBrowsedFiledPath = strfn;

                if (dialogResult.Equals(DialogResult.OK))
                {
                    // Don't read the file if the tree has no nodes.
                    if (advTree1.Nodes.Count > 0)
                    {
                        if (File.Exists(openFileDialog1.FileName))
                        {
                            // FileShare.ReadWrite lets the file be read while another process
                            // holds it open for writing.
                            using (FileStream objFs = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                // StreamReader detects a byte-order mark, so files written by the
                                // UTF-16 exports above are decoded correctly; without a mark it
                                // reads UTF-8.
                                using (StreamReader objSR = new StreamReader(objFs))
                                {
                                    string strReadableLines;
                                    while ((strReadableLines = objSR.ReadLine()) != null)
                                    {
                                        listStr.Add(strReadableLines.Trim());
                                    }
                                }
                            }
                        }
                    }
                }
                return listStr;
            }
            catch (System.Exception ex)
            {
                // The error is shown and logged, and any lines read before the failure are still
                // returned.
                MessageBoxEx.Show("Error Occured: ImportSubsetData() ->" + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->ImportSubsetData(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                return listStr;
            }
        }
        #endregion Import

        #region ExportExcel
        /// <summary>
        /// Writes every table of dsData that has rows into one worksheet named "Subset Properties",
        /// stacked top to bottom in columns A and B. Unlike the text exports it neither trims
        /// values nor drops duplicate properties, and it has no catch, so EPPlus and file errors
        /// reach the caller.
        /// </summary>
        public void ExporttoExcelEPPlus_Subset(System.Data.DataSet dsData, string strFilePath)
        {
            FileInfo excelFile = new FileInfo(strFilePath);
            // The existing file is deleted so the package starts from an empty workbook; a fresh
            // FileInfo is created because the old instance keeps its cached Exists value.
            if (excelFile.Exists)
            {
                excelFile.Delete();
                excelFile = new FileInfo(strFilePath);
            }


            using (ExcelPackage package = new ExcelPackage(excelFile))
            {
                var worksheet = package.Workbook.Worksheets.Add("Subset Properties");
                int currentRow = 1;

                for (int tblIndex = 0; tblIndex < dsData.Tables.Count; tblIndex++)
                {
                    var table = dsData.Tables[tblIndex];
                    // A table with no rows gets no title or header, but a table whose rows are all
                    // blank still gets both.
                    if (table.Rows.Count == 0) continue;

                    // Write table header
                    worksheet.Cells[currentRow, 1].Value = table.TableName;
                    worksheet.Cells[currentRow, 1, currentRow, 2].Merge = true;
                    worksheet.Cells[currentRow, 1].Style.Font.Bold = true;
                    currentRow++;

                    // Write column headers
                    worksheet.Cells[currentRow, 1].Value = m_ResourceManager.GetString("PropertyStr");
                    worksheet.Cells[currentRow, 2].Value = m_ResourceManager.GetString("ValueStr");
                    worksheet.Cells[currentRow, 1, currentRow, 2].Style.Font.Bold = true;
                    currentRow++;

                    // Write table rows
                    foreach (DataRow row in table.Rows)
                    {
                        // DBNull converts to an empty string, so such cells fail the blank check
                        // below and the row is left out without using up a sheet row.
                        var propertyValue = row[m_ResourceManager.GetString("PropertyStr")]?.ToString() ?? string.Empty;
                        var valueValue = row[m_ResourceManager.GetString("ValueStr")]?.ToString() ?? string.Empty;

                        // Skip output if property or value is empty
                        if (!string.IsNullOrWhiteSpace(propertyValue) && !string.IsNullOrWhiteSpace(valueValue))
                        {
                            worksheet.Cells[currentRow, 1].Value = propertyValue;
                            worksheet.Cells[currentRow, 2].Value = valueValue;
                            currentRow++;
                        }
                    }

                    // Add space between tables if there are more tables
                    bool hasMoreTables = false;
                    // Looks ahead for a later table that has rows, so a blank spacer row goes only
                    // between blocks and never after the last one. Example: blocks with 3 and 2
                    // written rows fill rows 1–5, leave row 6 blank, fill rows 7–10, and
                    // currentRow ends at 11.
                    for (int nextTblIndex = tblIndex + 1; nextTblIndex < dsData.Tables.Count; nextTblIndex++)
                    {
                        if (dsData.Tables[nextTblIndex].Rows.Count > 0)
                        {
                            hasMoreTables = true;
                            break;
                        }
                    }

                    if (hasMoreTables)
                    {
                        currentRow += 1; // Add space between tables
                    }
                }

                // Apply formatting
                if (currentRow > 1)
                {
                    // Borders cover every cell from row 1 to the last written row in columns A and
                    // B, spacer rows included; in the example above that is A1:B10.
                    var dataRange = worksheet.Cells[1, 1, currentRow - 1, 2];
                    dataRange.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    dataRange.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    dataRange.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    dataRange.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                }

                // Header styling
                var headerColor = System.Drawing.ColorTranslator.FromHtml("#0070C0");
                // Only rows 1 and 2, the first block's title and column-header rows, get the blue
                // fill and centring; later blocks' titles and headers stay merely bold. This
                // styling runs even when no table was written.
                using (var headerRange = worksheet.Cells[1, 1, 2, 2])
                {
                    headerRange.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    headerRange.Style.Fill.BackgroundColor.SetColor(headerColor);
                    headerRange.Style.Font.Color.SetColor(System.Drawing.Color.White);
                    headerRange.Style.Font.Bold = true;
                    headerRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    headerRange.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }

                // Auto-fitting runs over the used range only when EPPlus reports one.
                if (worksheet.Dimension != null)
                {
                    worksheet.Cells[worksheet.Dimension.Address].AutoFitColumns();
                }

                // Save the workbook
                package.Save();
                package.Workbook.Dispose();
                worksheet.Dispose();

            }

        }
        #endregion

        #region ExportActiveSubsetData
        /// <summary>
        /// Returns the UniqueId of the first selected node when its ImageIndex is 1 and its Tag is
        /// a TreeTagItem. No selection, any other node, or an exception while reading yields an
        /// empty string, so callers must test for empty.
        /// </summary>
        private string GetCurrentSubsetId()
        {
            try
            {
                if (advTree1.SelectedNodes != null && advTree1.SelectedNodes.Count > 0)
                {
                    DevComponents.AdvTree.Node oSelectedNode = advTree1.SelectedNodes[0];
                    if (oSelectedNode != null && oSelectedNode.ImageIndex == 1 && oSelectedNode.Tag != null && oSelectedNode.Tag is TreeTagItem)
                    {
                        return ((TreeTagItem)oSelectedNode.Tag).UniqueId;
                    }
                }
            }
            catch
            {
                // If reading fails, return empty string
            }
            return string.Empty;

        }
        #endregion ExportActiveSubsetData

        #region ImportSheetSetData
        /// <summary>
        /// Works exactly as ImportSubsetData does, with the same dialog settings, the same
        /// strBrowsedFiledPath assignment, the same trimmed lines and the same empty-list results;
        /// only the text of its error message and log entry differs.
        /// </summary>
        private System.Collections.Generic.List<string> ImportSheetSetData()
        {
            System.Collections.Generic.List<string> listStr = new System.Collections.Generic.List<string>();
            try
            {
                //Set the filter to look for txt files.
                openFileDialog1.DereferenceLinks = true;
                openFileDialog1.Filter = "txt " + m_ResourceManager.GetString("files") + "|*.txt";
                openFileDialog1.FileName = string.Empty;
                var dialogResult = openFileDialog1.ShowDialog();
                strBrowsedFiledPath = strfn;

                if (dialogResult.Equals(DialogResult.OK))
                {
                    // Don't read the file if the tree has no nodes.
                    if (advTree1.Nodes.Count > 0)
                    {
                        if (File.Exists(openFileDialog1.FileName))
                        {
                            using (FileStream objFs = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                using (StreamReader objSR = new StreamReader(objFs))
                                {
                                    string strReadableLines;
                                    while ((strReadableLines = objSR.ReadLine()) != null)
                                    {
                                        listStr.Add(strReadableLines.Trim());
                                    }
                                }
                            }
                        }
                    }
                }
                return listStr;
            }
            catch (System.Exception ex)
            {
                MessageBoxEx.Show("Error Occured: ImportSheetSetData() ->" + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->ImportSheetSetData(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                return listStr;
            }
        }
        #endregion
    }
}
