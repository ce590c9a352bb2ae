/*
 * Keeps the sheet-set XML in step with the property grids when a sheet's file name or folder
 * changes, selects sheet nodes in the tree in bulk, and exports per-sheet property tables to an
 * Excel workbook through EPPlus. SetPropertyValue rewrites one AcSmProp node per call, chosen by
 * its propname, by joining a directory part to a file name and passing the node to
 * WritePathValuesInXMLFile. UpdateFileInfoStatus pairs each property table with the
 * objFileNameInfo entry at the same position, refreshes that entry from Doc through
 * UpdateFileNameInfo when the layout path differs, calls ChangeFileName, then saves Doc to xmlpath
 * and calls AllSheetID. The methods share the form's Doc, objFileNameInfo, strBrowsedFiledPath,
 * gridControl1 and advTree1, and each treats the localized "varies" string as a value it must not
 * write into a path.
 */
#pragma warning disable CS0169 // field is never used
#pragma warning disable IDE1006 // Naming Styles

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq; 
using System.Text;
using System.Windows.Forms;
using System.Xml;
using AutoCADAutomation.All_Classes;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using Microsoft.Win32;
using OfficeOpenXml;
using Xceed.Grid;
using Xceed.Utils.Collections;
using ListBase = Xceed.Utils.Collections.ListBase;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region Events
        /// <summary>
        /// Handles the Environ_FileName, FileName and Relative_FileName properties and leaves any
        /// other node untouched. Whatever the caller passes in strCmnPropName and strcmnPropValue
        /// is overwritten before use, because each branch reloads them from the grid.
        /// strExpectedPath is the target folder. Any exception is shown and logged but not
        /// rethrown, so the node can be left half updated.
        /// </summary>
        void SetPropertyValue(XmlNode SVChildNode, string strFileName, string strCmnPropName, string strcmnPropValue, string strExpectedPath)
        {
            try
            {
                // Environ_FileName values hold paths written with %USERPROFILE%, %ProgramFiles% or
                // %HOMEDRIVE% tokens rather than the expanded folders.
                if (SVChildNode.Name == "AcSmProp" && SVChildNode.Attributes["propname"].Value == "Environ_FileName")
                {
                    // When both the new name and the stored text are concrete, the file name is
                    // swapped first. The helpers derive the directory part from the stored text,
                    // and strFileName is appended to it, so the later branches read the renamed
                    // text.
                    if (!String.IsNullOrEmpty(strFileName) && strFileName != m_ResourceManager.GetString("varies")
                        && !String.IsNullOrEmpty(SVChildNode.InnerText) && SVChildNode.InnerText != m_ResourceManager.GetString("varies"))
                    {
                        SVChildNode.InnerText = PathStringExist(EditPathString(SVChildNode.InnerText)) + strFileName;
                    }
                    // The common value is read from the grid by its localized property name.
                    strCmnPropName = m_ResourceManager.GetString("Environ_FileName");
                    strcmnPropValue = GetPropertyValue(strCmnPropName);
                    string strCurrentUserProfileDir = string.Empty;
                    // The expanded profile folder is kept so the branches below can turn an
                    // absolute result back into its %USERPROFILE% token.
                    strCurrentUserProfileDir = Environment.ExpandEnvironmentVariables("%USERPROFILE%");

                    // PrevGridValue.EditExpectedPath marks that the user edited the expected
                    // folder, so the new directory comes from strExpectedPath rather than from the
                    // grid's common value.
                    if (PrevGridValue.EditExpectedPath && !String.IsNullOrEmpty(strFileName) && !String.IsNullOrEmpty(strExpectedPath))
                    {
                        if (strExpectedPath != m_ResourceManager.GetString("varies"))
                        {
                            string strFilePath = string.Empty;
                            // Only the first token found is expanded, in the order USERPROFILE,
                            // ProgramFiles, HOMEDRIVE. If the text has no token, strFilePath stays
                            // empty.
                            if (SVChildNode.InnerText.Contains("%USERPROFILE%"))
                            {
                                strFilePath = SVChildNode.InnerText.Replace("%USERPROFILE%", Environment.ExpandEnvironmentVariables("%USERPROFILE%"));
                            }
                            else if (SVChildNode.InnerText.Contains("%ProgramFiles%"))
                            {
                                strFilePath = SVChildNode.InnerText.Replace("%ProgramFiles%", Environment.ExpandEnvironmentVariables("%ProgramFiles%"));
                            }
                            else if (SVChildNode.InnerText.Contains("%HOMEDRIVE%"))
                            {
                                strFilePath = SVChildNode.InnerText.Replace("%HOMEDRIVE%", Environment.ExpandEnvironmentVariables("%HOMEDRIVE%"));
                            }

                            // SamePathReturn with the "EnvironPath" mode gives the directory
                            // string that the sheet file name is appended to below.
                            strcmnPropValue = SamePathReturn(strFilePath, strExpectedPath, "EnvironPath");
                            if (strcmnPropValue.Contains(strCurrentUserProfileDir))
                            {
                                SVChildNode.InnerText = strcmnPropValue.Replace(strCurrentUserProfileDir, "%USERPROFILE%") + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                            }
                            else if (strcmnPropValue.Contains("\\"))
                            {
                                // The same variable is reused to hold the expanded Program Files
                                // folder for the next test.
                                strCurrentUserProfileDir = string.Empty;
                                strCurrentUserProfileDir = Environment.ExpandEnvironmentVariables("%ProgramFiles%");
                                if (strcmnPropValue.Contains(strCurrentUserProfileDir))
                                {
                                    SVChildNode.InnerText = strcmnPropValue.Replace(strCurrentUserProfileDir, "%ProgramFiles%") + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                                }
                                else
                                {
                                    strCurrentUserProfileDir = string.Empty;
                                    strCurrentUserProfileDir = Environment.ExpandEnvironmentVariables("%HOMEDRIVE%");
                                    if (strcmnPropValue.Contains(strCurrentUserProfileDir))
                                    {
                                        SVChildNode.InnerText = strcmnPropValue.Replace(strCurrentUserProfileDir, "%HOMEDRIVE%") + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                                    }
                                    else
                                    {
                                        // No known root matched, so the absolute directory is kept
                                        // without a token.
                                        SVChildNode.InnerText = strcmnPropValue + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                                    }
                                }
                            }
                            else
                                SVChildNode.InnerText = string.Empty;
                        }
                    }
                    else if (!String.IsNullOrEmpty(strFileName) && !String.IsNullOrEmpty(strcmnPropValue))
                    {
                        if (strcmnPropValue != m_ResourceManager.GetString("varies"))
                        {
                            // Here strCurrentUserProfileDir still holds the expanded profile
                            // folder set before the branch split.
                            if (strcmnPropValue.Contains(strCurrentUserProfileDir))
                            {
                                SVChildNode.InnerText = strcmnPropValue.Replace(strCurrentUserProfileDir, "%USERPROFILE%") + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                            }
                            else
                            {
                                strCurrentUserProfileDir = string.Empty;
                                strCurrentUserProfileDir = Environment.ExpandEnvironmentVariables("%ProgramFiles%");
                                if (strcmnPropValue.Contains(strCurrentUserProfileDir))
                                {
                                    SVChildNode.InnerText = strcmnPropValue.Replace(strCurrentUserProfileDir, "%ProgramFiles%") + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                                }
                                else
                                {
                                    strCurrentUserProfileDir = string.Empty;
                                    strCurrentUserProfileDir = Environment.ExpandEnvironmentVariables("%HOMEDRIVE%");
                                    if (strcmnPropValue.Contains(strCurrentUserProfileDir))
                                    {
                                        SVChildNode.InnerText = strcmnPropValue.Replace(strCurrentUserProfileDir, "%HOMEDRIVE%") + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                                    }
                                    else
                                    {
                                        SVChildNode.InnerText = strcmnPropValue + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                                    }
                                }
                            }
                        }
                    }
                    else if (strcmnPropValue != m_ResourceManager.GetString("varies"))
                    {
                        // Only when gridControl1 holds exactly 17 or 18 rows and the common value
                        // is empty is the whole property node removed from its parent sheet,
                        // rather than merely emptied.
                        if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                        {
                            if (string.IsNullOrEmpty(strcmnPropValue))
                            {
                                if (SVChildNode.ParentNode != null)
                                    SVChildNode.ParentNode.RemoveChild(SVChildNode);
                            }
                        }
                    }
                    // The node is passed on even if it was just detached from its parent, using
                    // "Environ_FileName" as both the property and the value key.
                    WritePathValuesInXMLFile(SVChildNode, "Environ_FileName", "Environ_FileName");
                }
                else if (SVChildNode.Name == "AcSmProp" && SVChildNode.Attributes["propname"].Value == "FileName")
                {
                    if (!String.IsNullOrEmpty(strFileName) && strFileName != m_ResourceManager.GetString("varies")
                        && !String.IsNullOrEmpty(SVChildNode.InnerText) && SVChildNode.InnerText != m_ResourceManager.GetString("varies"))
                    {
                        // A new name containing "/" replaces the whole stored text as it stands,
                        // instead of being joined to the existing directory.
                        if (strFileName.Contains("/"))
                        {
                            SVChildNode.InnerText = strFileName;
                        }
                        else
                        {
                            SVChildNode.InnerText = PathStringExist(EditPathString(SVChildNode.InnerText)) + strFileName;
                        }
                    }
                    // The common directory for this branch is read under the "FilePath" resource
                    // key, not under "FileName".
                    strCmnPropName = m_ResourceManager.GetString("FilePath");
                    strcmnPropValue = GetPropertyValue(strCmnPropName);
                    if (PrevGridValue.EditExpectedPath && !String.IsNullOrEmpty(strFileName) && !String.IsNullOrEmpty(strExpectedPath))
                    {
                        if (strExpectedPath != m_ResourceManager.GetString("varies"))
                        {
                            // The expected folder is used as the directory prefix directly, with
                            // no token handling.
                            SVChildNode.InnerText = strExpectedPath + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                        }
                    }
                    else if (!String.IsNullOrEmpty(strFileName) && !String.IsNullOrEmpty(strcmnPropValue))
                    {
                        if (strcmnPropValue != m_ResourceManager.GetString("varies"))
                        {
                            SVChildNode.InnerText = strcmnPropValue + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                        }
                    }
                    else if (strFileName != m_ResourceManager.GetString("varies") && strcmnPropValue != m_ResourceManager.GetString("varies"))
                    {
                        if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                        {
                            SVChildNode.InnerText = string.Empty;
                        }
                    }
                    WritePathValuesInXMLFile(SVChildNode, "FileName", "FilePath");
                }
                else if (SVChildNode.Name == "AcSmProp" && SVChildNode.Attributes["propname"].Value == "Relative_FileName")
                {
                    // Unlike the two branches above, strFileName is not tested for emptiness here,
                    // so an empty name leaves only the directory part.
                    if (!SVChildNode.InnerText.Equals(string.Empty) && strFileName != m_ResourceManager.GetString("varies") 
                        && !String.IsNullOrEmpty(SVChildNode.InnerText) && SVChildNode.InnerText != m_ResourceManager.GetString("varies"))
                    {
                        SVChildNode.InnerText = PathStringExist(EditPathString(SVChildNode.InnerText)) + strFileName;
                    }
                    strCmnPropName = m_ResourceManager.GetString("Relative_FileName");
                    strcmnPropValue = GetPropertyValue(strCmnPropName);
                    // A relative path is computed only for a concrete expected folder. Otherwise
                    // the final else copies the grid's common value unchanged.
                    if (!String.IsNullOrEmpty(strExpectedPath) && strExpectedPath != m_ResourceManager.GetString("varies"))
                    {
                        // A capacity of 260 matches the MAX_PATH buffer that the Win32
                        // PathRelativePathTo call writes its result into.
                        StringBuilder sb = new StringBuilder(260);
                        // original is the directory the relative path starts from. It is derived
                        // from the browsed path by the same helpers used for the file-name swap.
                        string original = PathStringExist(EditPathString(strBrowsedFiledPath));
                        string path1 = string.Empty;
                        if (PrevGridValue.EditExpectedPath && !String.IsNullOrEmpty(strFileName) && !String.IsNullOrEmpty(strExpectedPath))
                        {
                            // The current directory is pointed at the browsed path so that
                            // FileInfo resolves a relative strExpectedPath against it, not against
                            // the process's starting folder.
                            SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                            path1 = new FileInfo(strExpectedPath).FullName;
                            // The first call compares upper-cased copies as a test. A non-zero
                            // return means a relative path exists, and the second call then
                            // rebuilds it with the original casing into the same buffer. A zero
                            // return, for example from D:\Sets\ to C:\Drawings\ where there is no
                            // common root, clears the value.
                            if (PathRelativePathTo(sb, original.ToUpper(), FILE_ATTRIBUTE_NORMAL, path1.ToUpper(), FILE_ATTRIBUTE_NORMAL) != 0)
                            {
                                PathRelativePathTo(sb, original, FILE_ATTRIBUTE_NORMAL, path1, FILE_ATTRIBUTE_NORMAL);
                                SVChildNode.InnerText = EditPathString(sb.ToString()) + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                            }
                            else
                                SVChildNode.InnerText = string.Empty;
                        }
                        else if (!String.IsNullOrEmpty(strFileName) && !String.IsNullOrEmpty(strcmnPropValue))
                        {
                            if (strcmnPropValue != m_ResourceManager.GetString("varies"))
                            {
                                // The same relative-path calculation is applied, with the grid's
                                // common value as the target folder instead of the edited expected
                                // path.
                                SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                path1 = new FileInfo(strcmnPropValue).FullName;
                                if (PathRelativePathTo(sb, original.ToUpper(), FILE_ATTRIBUTE_NORMAL, path1.ToUpper(), FILE_ATTRIBUTE_NORMAL) != 0)
                                {
                                    PathRelativePathTo(sb, original, FILE_ATTRIBUTE_NORMAL, path1, FILE_ATTRIBUTE_NORMAL);
                                    SVChildNode.InnerText = EditPathString(sb.ToString()) + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                                }
                                else
                                {
                                    SVChildNode.InnerText = string.Empty;
                                }
                            }
                        }
                        else if (strFileName != m_ResourceManager.GetString("varies") && strcmnPropValue != m_ResourceManager.GetString("varies"))
                        {
                            // The same 17-or-18-row rule as the other branches clears the value
                            // when no concrete folder is available.
                            if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                            {
                                SVChildNode.InnerText = string.Empty;
                            }
                        }
                    }
                    else if (!String.IsNullOrEmpty(strcmnPropValue) && strcmnPropValue != m_ResourceManager.GetString("varies"))
                    {
                        SVChildNode.InnerText = strcmnPropValue + GetCurrentSheetFileName(strFileName, SVChildNode.InnerText);
                    }
                    WritePathValuesInXMLFile(SVChildNode, "Relative_FileName", "Relative_FileName");
                }
            }

            catch (Exception ex)
            {
                // The error is shown over this form and also logged with its stack trace.
                // Execution then returns to the caller.
                MessageBoxEx.Show(this, ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ClsLogError.TrackAutoChart("SSMPropEditor->SetPropertyValue(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Walks the tree depth first and adds every node whose ImageIndex is 2 or 14 to the
        /// selection, scrolling or expanding so each one is visible. It recurses into all children
        /// whatever their image, so matching nodes under any parent are reached.
        /// </summary>
        private void selectSubNodes(DevComponents.AdvTree.NodeCollection NodeColl)
        {
            foreach (DevComponents.AdvTree.Node n in NodeColl)
            {
                if (n.ImageIndex == 2 || n.ImageIndex == 14)
                {
                    advTree1.SelectedNodes.Add(n);
                    n.EnsureVisible();
                }
                selectSubNodes(n.Nodes);
            }
        }

        /// <summary>
        /// The selection handlers are detached before the bulk add so they do not run once per
        /// node, and _isBulkSelecting is raised while this happens. The finally block re-attaches
        /// them even if the walk throws, then prunes non-sheet selections and refreshes. It calls
        /// the after-select handler once with null arguments, so that handler must accept a null
        /// EventArgs.
        /// </summary>
        private void SelectAllSheet(DevComponents.AdvTree.NodeCollection nodeColl)
        {
            try
            {
                _isBulkSelecting = true;
                advTree1.BeforeNodeSelect -= advTree1_BeforeNodeSelect;
                advTree1.AfterNodeSelect -= advTree1_AfterNodeSelect_1;
                advTree1.SelectedNodes.Clear();

                selectSubNodes(nodeColl);
            }
            finally
            {
                advTree1.BeforeNodeSelect += advTree1_BeforeNodeSelect;
                advTree1.AfterNodeSelect += advTree1_AfterNodeSelect_1;
                _isBulkSelecting = false;
                RemoveNonSheetSelections();
                advTree1.Refresh();

                //Trigger update once manually after bulk
                advTree1_AfterNodeSelect_1(this, null);
            }
        }

        // Recursively select all visible sheet nodes
        private void SelectSubNodesSafe(NodeCollection nodes)
        {
            // Unlike selectSubNodes, this method skips hidden nodes, does not call EnsureVisible
            // and descends only into nodes that have children. It does not detach the selection
            // handlers itself.
            foreach (Node node in nodes)
            {
                if (node.ImageIndex == 2 || node.ImageIndex == 14)
                {
                    if (node.Visible)
                    {
                        advTree1.SelectedNodes.Add(node);
                    }
                }

                if (node.HasChildNodes)
                {
                    SelectSubNodesSafe(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Writes into the two columns named by the localized PropertyStr and ValueStr resources,
        /// and returns the same row so calls can be chained.
        /// </summary>
        private System.Data.DataRow setValue(System.Data.DataRow DR, string strPropert, string strProValue)
        {
            DR[m_ResourceManager.GetString("PropertyStr")] = strPropert;
            DR[m_ResourceManager.GetString("ValueStr")] = strProValue;
            return DR;
        }

        /// <summary>
        /// Returns an empty string when the dialog is cancelled. DereferenceLinks makes a chosen
        /// .lnk shortcut return its target file.
        /// </summary>
        private string getExcelFilename()
        {
            openFileDialog1.DereferenceLinks = true; //follow .lnk shortcut files
            openFileDialog1.Title = "Select Excel spreadsheet";
            openFileDialog1.Filter = "Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*";
            openFileDialog1.FileName = string.Empty;
            if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK) return string.Empty;
            return openFileDialog1.FileName;
        }

        /// <summary>
        /// The suggested name is the sheet set name plus the suffix, passed through
        /// ReplaceInvalidFileNameChars. For example, "Plant:1" with suffix "Sheets" becomes
        /// "Plant_1 Sheets.xlsx". Returns an empty string on cancel.
        /// </summary>
        private string SaveFile(string suffix)
        {
            saveFileDialog1.Title = "Select Excel spreadsheet";
            saveFileDialog1.Filter = "Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*";
            saveFileDialog1.FileName = ReplaceInvalidFileNameChars(strSheetSetName + " " + suffix + ".xlsx");

            if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK) return string.Empty;
            return saveFileDialog1.FileName;
        }

        /// <summary>
        /// Removes the listed characters rather than replacing them, so "A/B:C" becomes "ABC". With
        /// onlyInvalidPath set, ";" and "=" are removed as well.
        /// </summary>
        private string RemoveUnSupportedChar(string strFileName, bool onlyInvalidPath = false)
        {
            string[] invalidChars = new string[] { };
            if (!onlyInvalidPath)
            {
                invalidChars = new string[] { "<", ">", "?", "\"", "*", "|", ":", "`", "\\", "/" };
            }
            else
            {
                invalidChars = new string[] { "<", ">", "?", ";", "\"", "*", "|", ":", "`", "\\", "/", "=" };
            }

            foreach (string currentString in invalidChars)
            {
                strFileName = strFileName.Replace(currentString, string.Empty);
            }
            return strFileName;
        }

        /// <summary>
        /// Row 1 of the sheet holds the property names from the first column of Tables[0]. Row j+1
        /// holds the values of table j-1, one column per property. The cursor i walks a table's
        /// rows and advances only on a name match, so a table that lacks a property gets an empty
        /// cell and its later values stay aligned. For example, with header [Name, Number, Title]
        /// and table rows [Name, Title], Number is left blank and Title lands in column 3.
        /// </summary>
        private void GetValuesToExcel1(DataSet dtsFileData)
        {
            try
            {
                // If the dialog is cancelled, the empty name makes the FileInfo constructor throw,
                // and the outer handler logs it, so no workbook is written.
                string filename = SaveFile(m_ResourceManager.GetString("Sheets"));
                FileInfo fileInfo = new FileInfo(filename);
                if (fileInfo.Exists)
                {
                    // An existing file is deleted first because ExcelPackage opens a file that
                    // exists instead of starting a new workbook.
                    fileInfo.Delete();
                    fileInfo = new FileInfo(filename);
                }
                using (ExcelPackage package = new ExcelPackage(fileInfo))
                {
                    ExcelWorksheet worksheet = package.Workbook.Worksheets.Add(@"SSM PropEditor");// Creation of new excel sheet
                    ExcelRange range = worksheet.Cells[1, 1, 1, dtsFileData.Tables.Count];

                    // Sized to one slot per table plus one by the row count of Tables[0]. Only its
                    // first row, the header names, is filled and read back.
                    string[,] arrSheetDetails = new string[dtsFileData.Tables.Count + 1, dtsFileData.Tables[0].Rows.Count];
                    try
                    {
                        // The loop runs to Tables.Count inclusive, giving one header pass plus one
                        // pass per table.
                        for (int j = 0; j <= dtsFileData.Tables.Count; j++)
                        {
                            for (int k = 0, i = 0; k < dtsFileData.Tables[0].Rows.Count;k++)
                            {
                                try
                                {
                                    if (j == 0)
                                    {
                                        arrSheetDetails[0, k] = dtsFileData.Tables[j].Rows[k][0].ToString().Trim();
                                        worksheet.Cells[j + 1, k + 1].Value = arrSheetDetails[0, k];
                                        i++;
                                    }
                                    else if (Convert.ToString(arrSheetDetails[0,k]) == Convert.ToString(dtsFileData.Tables[j-1].Rows[i][0]))
                                    {
                                        worksheet.Cells[j + 1, k + 1].Value = dtsFileData.Tables[j - 1].Rows[i][1].ToString();
                                        i++;
                                    }
                                    else
                                        worksheet.Cells[j + 1, k + 1].Value = string.Empty;
                                }
                                catch(Exception)
                                {
                                    worksheet.Cells[j + 1, k + 1].Value = string.Empty;
                                }
                            }                            
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Autofitcolumns for all cells
                    worksheet.Cells.AutoFitColumns();
                    // Header of the Excel sheet
                    worksheet.View.PageLayoutView = true;
                    // These are Excel header codes for a 24-point, underlined Arial bold centre
                    // header.
                    worksheet.HeaderFooter.OddHeader.CenteredText = "&24&U&\"Arial,Regular Bold\"" + "  - Export To Excel Application ";
                    package.Workbook.Properties.Title = "SampleExcelFileCreation";
                    package.Workbook.Properties.SetCustomPropertyValue("AssemblyName", "EPPlus");
                    // Save and Dispose of the Package object here
                    package.Save();
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged, with no message box shown.
                ClsLogError.TrackAutoChart("SSMPropEditor->GetValuesToExcel(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        
        /// <summary>
        /// Does nothing when no file-name records exist. The rename handling runs only when the
        /// bReNameActualFile value under the current user's registry key is true. A missing key
        /// counts as false, and then only AllSheetID runs.
        /// </summary>
        private void UpdateFileInfoStatus(DataSet DSSheetProp)
        {
            if (objFileNameInfo.Count == 0)
                return;

            try
            {
                RegistryKey OpenSubKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\ReNameActualFile");
                bool IsReNameEnabled = (OpenSubKey != null ? Convert.ToBoolean(OpenSubKey.GetValue("bReNameActualFile", false)) : false);
                if (IsReNameEnabled)
                {
                    int idx = 0;
                    foreach (DataTable Table in DSSheetProp.Tables)
                    {
                        // Tables and records are paired by position, and the loop stops at
                        // whichever list is shorter.
                        if (idx >= objFileNameInfo.Count) break;

                        // Builds a DataTable.Select filter that matches the row whose property
                        // column equals the localized FileLayoutPath name. Column 1 of that row
                        // holds the current value.
                        string sPropertyStr = m_ResourceManager.GetString("PropertyStr") + " = '" + m_ResourceManager.GetString("FileLayoutPath") + "'";
                        System.Data.DataRow[] drFiltered = Table.Select(sPropertyStr);

                        if (drFiltered.Length > 0)
                        {
                            string currentFileName = drFiltered[0][1]?.ToString().Trim();
                            string originalFileName = objFileNameInfo[idx].OrignalFileName?.Trim();

                            // The names are compared after trimming and without regard to case, so
                            // a change in letter case alone is not treated as a rename.
                            if (!string.Equals(originalFileName, currentFileName, StringComparison.OrdinalIgnoreCase))
                            {
                                // The record is refreshed from the XML before it is flagged and
                                // ChangeFileName runs, so that call sees the current paths.
                                UpdateFileNameInfo(ref objFileNameInfo, idx);

                                //Mark as REnamed or Moved
                                objFileNameInfo[idx].PathChanged = true;

                                //Log the rename operation
                                ClsLogError.TrackAutoChart("Rename Info", $"File at index {idx} renamed from '{originalFileName}' to '{currentFileName}'");

                                ChangeFileName();
                            }
                        }
                        idx++;
                    }
                    //Save the XML document if changes were made
                    string sIsSaved = SaveXMLDoc(Doc, xmlpath, false);
                    if (!string.IsNullOrEmpty(sIsSaved))
                    {
                        ClsLogError.TrackAutoChart("UpdateFileInfoStatus", "XML document saved to " + xmlpath);
                    }
                    // AllSheetID runs on both paths after the rename pass.
                    AllSheetID();
                }
                else
                {
                    AllSheetID();
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown and logged, and AllSheetID is skipped when the exception
                // occurs before it.
                MessageBoxEx.Show(this, ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ClsLogError.TrackAutoChart("SSMPropEditor->UpdateFileInfoStatus", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Finds the AcSmSheet whose ID matches the record's SheetID and reads the AcSmProp values
        /// under its layout reference into the record's Current fields. It then sets
        /// CurrentFileName from the first path kind whose original value contains ".dwg", in the
        /// order full, Environ, relative, special folder, UNC, local. Only the first matching sheet
        /// is processed.
        /// </summary>
        private void UpdateFileNameInfo(ref List<clsFileNameInfo> FileNameInfo, int Index)
        {
            try
            {
                foreach (XmlNode AcSmSubset in Doc.SelectNodes(".//AcSmSheet"))
                {
                    // Sheets with a blank ID are skipped. A sheet with no ID attribute throws, and
                    // the error is reported by the catch below.
                    if (AcSmSubset.Attributes["ID"].Value.ToString().Trim() != string.Empty
                        && FileNameInfo[Index].SheetID.Equals(AcSmSubset.Attributes["ID"].Value.ToString().Trim()))
                    {
                        XmlNodeList AcSMPropNode = AcSmSubset.SelectNodes("AcSmProp");
                        foreach (XmlNode SVChildNode in AcSmSubset.SelectNodes("AcSmAcDbLayoutReference//AcSmProp"))
                        {
                            if (SVChildNode.Attributes["propname"].Value == "Name")
                            {
                                FileNameInfo[Index].CurrentFileName = SVChildNode.InnerText.Trim();                                
                            }
                            else if (SVChildNode.Attributes["propname"].Value == "FileName")
                            {
                                FileNameInfo[Index].CurrentFullPath = SVChildNode.InnerText.Trim();
                            }
                            else if (SVChildNode.Attributes["propname"].Value == "Environ_FileName"
                                    && !SVChildNode.InnerText.Trim().Equals(string.Empty) &&!SVChildNode.InnerText.Contains(m_ResourceManager.GetString("varies")))
                            {
                                string strFilePath = string.Empty;
                                // All three tokens are expanded here, unlike SetPropertyValue,
                                // which expands only the first one it finds.
                                strFilePath = SVChildNode.InnerText.Trim().Replace("%USERPROFILE%", Environment.ExpandEnvironmentVariables("%USERPROFILE%"));
                                strFilePath = strFilePath.Replace("%ProgramFiles%", Environment.ExpandEnvironmentVariables("%ProgramFiles%"));
                                strFilePath = strFilePath.Replace("%HOMEDRIVE%", Environment.ExpandEnvironmentVariables("%HOMEDRIVE%"));
                                FileNameInfo[Index].CurrentEnvironPath = strFilePath;
                            }
                            else if(SVChildNode.Attributes["propname"].Value == "Relative_FileName")
                            {
                                // The current directory is switched to the browsed path so that
                                // FileInfo resolves a value such as ..\A.dwg against it. It is
                                // then restored to strOrginalCurrentDirectory.
                                SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                if (!SVChildNode.InnerText.Trim().Equals(string.Empty) && !SVChildNode.InnerText.Contains(m_ResourceManager.GetString("varies")))
                                {
                                    FileInfo fi = new FileInfo(SVChildNode.InnerText.Trim());
                                    FileNameInfo[Index].CurrentRelativePath = fi.FullName;
                                }
                                SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
                            }
                            else if (SVChildNode.Attributes["propname"].Value == "SpecialFolder_FileName")
                            {
                                string strFilePath = string.Empty;
                                // The CSIDL placeholders are mapped to the Documents and Program
                                // Files folders. An empty value is stored as empty because no
                                // emptiness check is made here.
                                strFilePath = SVChildNode.InnerText.Trim().Replace("$(CSIDL_PERSONAL)", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                                strFilePath = strFilePath.Replace("$(CSIDL_PROGRAM_FILES)", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                                FileNameInfo[Index].CurrentSpecialPath = strFilePath;
                            }
                            else if (SVChildNode.Attributes["propname"].Value == "Unc_FileName" && !SVChildNode.InnerText.Trim().Equals(string.Empty)
                                && !SVChildNode.InnerText.Contains(m_ResourceManager.GetString("varies")))
                            {
                                FileNameInfo[Index].CurrentUNCPath = SVChildNode.InnerText.Trim();
                            }
                            else if (SVChildNode.Attributes["propname"].Value == "Local_FileName" && !SVChildNode.InnerText.Trim().Equals(string.Empty) 
                                && !SVChildNode.InnerText.Contains(m_ResourceManager.GetString("varies")))
                            {
                                FileNameInfo[Index].CurrentLocalPath = SVChildNode.InnerText.Trim();
                            }
                        }

                        // The test ignores case, so an original path ending in .DWG also selects
                        // this path kind. If no kind matches, CurrentFileName keeps the value read
                        // from the Name property.
                        if (!FileNameInfo[Index].OrginalFullPath.Equals(string.Empty) && FileNameInfo[Index].OrginalFullPath.ToLower().Contains(".dwg"))
                        {
                            FileNameInfo[Index].CurrentFileName = Path.GetFileName(FileNameInfo[Index].CurrentFullPath);
                            break;
                        }
                        else if (!FileNameInfo[Index].OrginalEnvironPath.Equals(string.Empty) && FileNameInfo[Index].OrginalEnvironPath.ToLower().Contains(".dwg"))
                        {
                            FileNameInfo[Index].CurrentFileName = Path.GetFileName(FileNameInfo[Index].CurrentEnvironPath);
                            break;
                        }
                        else if (!FileNameInfo[Index].OrginalRelativePath.Equals(string.Empty) && FileNameInfo[Index].OrginalRelativePath.ToLower().Contains(".dwg"))
                        {
                            FileNameInfo[Index].CurrentFileName = Path.GetFileName(FileNameInfo[Index].CurrentRelativePath);
                        }
                        else if (!FileNameInfo[Index].OrginalSpecialPath.Equals(string.Empty) && FileNameInfo[Index].OrginalSpecialPath.ToLower().Contains(".dwg"))
                        {
                            FileNameInfo[Index].CurrentFileName = Path.GetFileName(FileNameInfo[Index].CurrentSpecialPath);
                        }
                        else if (!FileNameInfo[Index].OrginalUNCPath.Equals(string.Empty) && FileNameInfo[Index].OrginalUNCPath.ToLower().Contains(".dwg"))
                        {
                            FileNameInfo[Index].CurrentFileName = Path.GetFileName(FileNameInfo[Index].CurrentUNCPath);
                        }
                        else if (!FileNameInfo[Index].OrginalLocalPath.Equals(string.Empty) && FileNameInfo[Index].OrginalLocalPath.ToLower().Contains(".dwg"))
                        {
                            FileNameInfo[Index].CurrentFileName = Path.GetFileName(FileNameInfo[Index].CurrentLocalPath);
                        }
                        // This stops the search after the first sheet with a matching ID,
                        // whichever file-name branch was taken.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ClsLogError.TrackAutoChart("SSMPropEditor->UpdateFileNameInfo(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
       
        /// <summary>
        /// Replaces every character that Path.GetInvalidFileNameChars lists, including both slash
        /// kinds, with '_'. The result is therefore a single file name and not a path.
        /// </summary>
        string ReplaceInvalidFileNameChars(string fn)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fn = fn.Replace(c, '_');
            }
            return fn;
        }

        /// <summary>
        /// Returns true, after telling the user, when the layout-name row's value is empty. It
        /// returns false when the grid has no rows or an error occurs.
        /// </summary>
        private bool CheckIsLayoutNameEmpty()
        {
            bool IsLayoutNameEmpty = false;
            try
            {
                if (gridControl1 != null && gridControl1.DataRows.Count > 0)
                {
                    // Grid handlers are detached while EndEdit commits the pending cell edit, so
                    // that the commit does not trigger them. They are re-attached straight after.
                    gridControl1.CurrentCellChanged -= new EventHandler(gridControl1_CurrentCellChanged);
                    gridControl1.CurrentColumnChanged -= new EventHandler(gridControl1_CurrentColumnChanged);
                    gridControl1.SelectedRowsChanged -= new EventHandler(gridControl1_SelectedRowsChanged);
                    gridControl1.Enter -= new EventHandler(GridEnterEvent);
                    gridControl1.Resize -= new EventHandler(gridControl1_Resize);

                    gridControl1.CurrentCell.ParentRow.EndEdit();

                    gridControl1.CurrentCellChanged += new EventHandler(gridControl1_CurrentCellChanged);
                    gridControl1.CurrentColumnChanged += new EventHandler(gridControl1_CurrentColumnChanged);
                    gridControl1.SelectedRowsChanged += new EventHandler(gridControl1_SelectedRowsChanged);
                    gridControl1.Enter += new EventHandler(GridEnterEvent);
                    gridControl1.Resize += new EventHandler(gridControl1_Resize);

                    foreach (Xceed.Grid.DataRow boundNode in gridControl1.DataRows)
                    {
                        // The layout-name row is found by comparing the localized property names
                        // without regard to case.
                        if (((CellRow)(boundNode)).Cells[m_ResourceManager.GetString("PropertyStr").ToString()].Value.ToString().ToUpper() == m_ResourceManager.GetString("FileLayoutName").ToString().ToUpper())
                        {
                            
                            // The trimmed value is written back into the cell before the emptiness
                            // check runs.
                            string strLayoutName = ((CellRow)(boundNode)).Cells[m_ResourceManager.GetString("ValueStr").ToString()].Value.ToString();
                            ((CellRow)(boundNode)).Cells[m_ResourceManager.GetString("ValueStr").ToString()].Value = strLayoutName.Trim();

                            if (string.IsNullOrEmpty(strLayoutName))
                            {
                                MessageBoxEx.Show(m_ResourceManager.GetString("LayoutNameNotEmpty"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                IsLayoutNameEmpty = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown with the full exception text and logged, and the method then
                // returns false.
                MessageBoxEx.Show("Error Occured:CheckIsLayoutNameEmpty():" + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->CheckIsLayoutNameEmpty(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }

            return IsLayoutNameEmpty;
        }

        /// <summary>
        /// Maps the name held in strSelectedGrid to its grid control. A null or unknown name
        /// returns null, so callers must check the result.
        /// </summary>
        private GridControl GetCurrentGrid()
        {
            GridControl Grid = null;
            try
            {
                if (strSelectedGrid == "gridControl1")
                {
                    Grid = gridControl1;
                }
                else if (strSelectedGrid == "gridControl2")
                {
                    Grid = gridControl2;
                }
                else if (strSelectedGrid == "gridSheetSetCustomProp")
                {
                    Grid = gridSheetSetCustomProp;
                }
                else if (strSelectedGrid == "gridSheetCreation")
                {
                    Grid = gridSheetCreation;
                }
                else if (strSelectedGrid == "gridSheetCustomProp")
                {
                    Grid = gridSheetCustomProp;
                }
                else if (strSelectedGrid == "gridProjectControl")
                {
                    Grid = gridProjectControl;
                }
                else if (strSelectedGrid == "gridSheetSetProp")
                {
                    Grid = gridSheetSetProp;
                }
                else if (strSelectedGrid == "gridSubsetProperties")
                {
                    Grid = gridSubsetProperties;
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured:GetCurrentGrid():" + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->GetCurrentGrid(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            return Grid;
        }

        #endregion
    }
}
