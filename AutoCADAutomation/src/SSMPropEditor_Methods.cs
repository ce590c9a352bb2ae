using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

using Xceed.Grid;
using Xceed.Editors;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Ookii.Dialogs;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;

using ACET = Autodesk.Connectivity.WebServices;
using VDF = Autodesk.DataManagement.Client.Framework;
using VAF = Autodesk.DataManagement.Client.Framework.Vault.Forms;
using DataRow = System.Data.DataRow;



namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        private void chkShowCopyCheckboxes_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            if (chkShowCopyCheckboxes.Checked == false)
            {
                if(string.IsNullOrEmpty(strdstPath) == false)
                {
                    btnCheckAll.Enabled = false;
                    btnUnCheckAll.Enabled = false;
                    btnCheckAll.Checked = false;
                    btnUnCheckAll.Checked = false;
                }
                if (gridSheetSetProp.Columns.Count > 0)
                {
                    gridSheetSetProp.Columns[2].Visible = false;
                }
                if (gridProjectControl.Columns.Count > 0)
                {
                    gridProjectControl.Columns[2].Visible = false;
                }
                if (gridSheetCustomProp.Columns.Count > 0)
                {
                    gridSheetCustomProp.Columns[2].Visible = false;
                }
                if (gridSheetCreation.Columns.Count > 0)
                {
                    gridSheetCreation.Columns[2].Visible = false;
                }
                if (gridSheetSetCustomProp.Columns.Count > 0)
                {
                    gridSheetSetCustomProp.Columns[2].Visible = false;
                }
                if (gridControl1.Columns.Count > 0)
                {
                    this.gridControl1.Columns[2].Visible = false;
                }
                if (gridControl2.Columns.Count > 0)
                {
                    this.gridControl2.Columns[2].Visible = false;
                }
                if (this.gridSubsetProperties.Columns.Count > 0)
                {
                    this.gridSubsetProperties.Columns[2].Visible = false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(strdstPath) == false)
                {
                    if(openRO == false)
                    {
                        btnCheckAll.Enabled = true;
                        btnUnCheckAll.Enabled = true;
                    }
                }
                if (gridSheetSetProp.Columns.Count > 0)
                {
                    gridSheetSetProp.Columns[2].Visible = true;
                }
                if (gridProjectControl.Columns.Count > 0)
                {
                    gridProjectControl.Columns[2].Visible = true;
                }
                if (gridSheetCustomProp.Columns.Count > 0)
                {
                    gridSheetCustomProp.Columns[2].Visible = true;
                }
                if (gridSheetCreation.Columns.Count > 0)
                {
                    gridSheetCreation.Columns[2].Visible = true;
                }
                if (gridSheetSetCustomProp.Columns.Count > 0)
                {
                    gridSheetSetCustomProp.Columns[2].Visible = true;
                }
                if (gridControl1.Columns.Count > 0)
                {
                    this.gridControl1.Columns[2].Visible = true;
                }
                if (this.gridControl2.Columns.Count > 0)
                {
                    this.gridControl2.Columns[2].Visible = true;
                }
                if (this.gridSubsetProperties.Columns.Count > 0)
                {
                    this.gridSubsetProperties.Columns[2].Visible = true;
                }
            }
            ExpandLastColumn();
            ExpandLastColumnProperties();
            ExpandLastColumnSheetShetRegion();
        }

        private void chkSheetswithNoPublish_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            if (chkSheetswithNoPublish.Checked)
            {
                XmlNodeList nodes = Doc.SelectNodes(".//AcSmSheet");
                iSheetCount = nodes.Count;
                btnSheetCount.Text = m_ResourceManager.GetString("PasteSheetCount") + iSheetCount.ToString();

                iSelectedSheetCount = arrSelectedNodes.Count;
                btnPasteSelectedSheetcount.Text = m_ResourceManager.GetString("PasteSelectedSheetCount") + iSelectedSheetCount.ToString();
                btnPasteSelectedSheetcount.Refresh();
            }
            else
            {
                iSheetCount = GetAllSheetCount(); 
                btnSheetCount.Text = m_ResourceManager.GetString("PasteSheetCount") + iSheetCount.ToString();

                iSelectedSheetCount = GetSelectedSheetCount();
                btnPasteSelectedSheetcount.Text = m_ResourceManager.GetString("PasteSelectedSheetCount") + iSelectedSheetCount.ToString();
                btnPasteSelectedSheetcount.Refresh();
            }
            btnSheetCount.Refresh();
            btnPasteSelectedSheetcount.Refresh();
        }
        private void DataExportToText()   //Export
        {
            List<Node> nodes = new List<Node>();
            try
            {
                if (arrSheetIds.Count <= 0)
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("SheetNoAvail"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                saveFileDialog1.Filter = m_ResourceManager.GetString("TextFiles") + "|*.txt";
                saveFileDialog1.FileName = strSheetSetName + " " + m_ResourceManager.GetString("Sheets") + ".txt";
                saveFileDialog1.FileName = ReplaceInvalidFileNameChars(saveFileDialog1.FileName);
                DialogResult result = saveFileDialog1.ShowDialog();
                if (!(result.Equals(DialogResult.OK)))
                {
                    return;
                }

                StreamWriter writer = null;
                ExportSheetDataList();
                if (dtsFileData.Tables.Count != 0)
                {
                    try
                    {
                        writer = new StreamWriter(new FileStream(saveFileDialog1.FileName.ToString(), FileMode.Create, FileAccess.Write, FileShare.ReadWrite), Encoding.Unicode);

                        string sHeaderRow = @"Internal ID (do not edit)";
                        int iColumncount = dtsFileData.Tables[0].Rows.Count;
                        for (int iCountCol = 2; iCountCol <= 18; iCountCol++)
                        {
                            sHeaderRow = sHeaderRow + "\t" + @"Sheet Properties";
                        }
                        if (iColumncount > 18)
                        {
                            for (int iCountCol = 19; iCountCol <= iColumncount; iCountCol++)
                            {
                                sHeaderRow = sHeaderRow + "\t" + @"Custom Properties";
                            }
                        }
                        writer.WriteLine(sHeaderRow);

                        string sTableHeaderRow = @"";
                        for (int i = 0; i < dtsFileData.Tables[0].Rows.Count; i++)
                        {
                            string sTableHeaderData = dtsFileData.Tables[0].Rows[i][m_ResourceManager.GetString("PropertyStr")].ToString().Trim();
                            if (sTableHeaderRow == @"")
                            {
                                sTableHeaderRow = sTableHeaderData;
                            }
                            else
                            {
                                sTableHeaderRow = sTableHeaderRow + "\t" + sTableHeaderData;
                            }
                        }
                        writer.WriteLine(sTableHeaderRow);

                        for (int i = 0; i < dtsFileData.Tables.Count; i++)
                        {
                            string txt = @"";
                            for (int j = 0; j < dtsFileData.Tables[i].Rows.Count; j++)
                            {
                                string sPritngtext = dtsFileData.Tables[i].Rows[j][m_ResourceManager.GetString("ValueStr")].ToString();
                                txt = txt + Convert.ToString((j == 0) ? "" : "\t") + ((string.IsNullOrEmpty(sPritngtext)) ? " " : sPritngtext);
                            }
                            writer.WriteLine(txt);
                        }

                    }
                    catch (Exception ex)
                    {
                        MessageBoxEx.Show(ex.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"));
                    }
                    finally
                    {
                        try
                        {
                            writer.Close();
                            arrSelectedNodes.Clear();
                            dtsFileData.Tables.Clear();
                            nodes.Clear();
                        }
                        catch { }
                    }
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("SheetNoAvail"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                try
                {
                    writer.Close();
                    MessageBoxEx.Show(m_ResourceManager.GetString("ExportSucc") + ".", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    arrSelectedNodes.Clear();
                    dtsFileData.Tables.Clear();
                    nodes.Clear();
                }
                catch { }
                
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: DataExportToText() ->" + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->DataExportToText(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        private void ExportSheetDataList()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                DataRow newPropRow, newRow;
                string strLabel = string.Empty;
                string strTextData = string.Empty;

                string sSheetID = String.Empty;
                string sFilName = String.Empty;
                string sFilePath = String.Empty;

                dtsFileData.Tables.Clear();
                foreach (XmlNode node in Doc.SelectNodes(".//AcSmSheet"))
                {
                    bool blnPurpose = false, blnDesc = false, blnCategory = false, blnRevisionDate = false, blnRevisionNumber = false;
                    bool blnSheetNumber = false, blnSheetTitle = false, blnFilePath = false, blnFileLayoutPath = false, blnFileLayoutName = false;
                    bool blnEnviron_FileName = false, blnLocal_FileName = false, blnRelative_FileName = false, blnSpecialFolder_FileName = false, blnUnc_FileName = false;

                    bool blnDoNotPlot = false;

                    sSheetID = string.Empty;
                    sSheetID = node.Attributes["ID"].Value.ToString().Trim();
                    XmlNode SheetcustomprojNode = node;
                    string strCustomProjNode = SheetcustomprojNode.FirstChild.Name.ToString();

                    DataTable dtcurrentSheet = new DataTable();
                    dtcurrentSheet.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    dtcurrentSheet.Columns.Add(m_ResourceManager.GetString("ValueStr"));

                    DataTable dtcurrentSheetprops = new DataTable();
                    dtcurrentSheetprops.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    dtcurrentSheetprops.Columns.Add(m_ResourceManager.GetString("ValueStr"));

                    newPropRow = dtcurrentSheetprops.NewRow();
                    newRow = dtcurrentSheet.NewRow();

                    strLabel = m_ResourceManager.GetString("SheetID");
                    strTextData = sSheetID;

                    newRow[0] = strLabel.ToString();
                    newRow[1] = strTextData.ToString();
                    dtcurrentSheet.Rows.Add(newRow);

                    foreach (XmlNode childNode in node)
                    {
                        if (childNode.Name == "AcSmCustomPropertyBag")
                        {
                            foreach (XmlNode custNode in childNode)
                            {
                                if (custNode.Name == "AcSmCustomPropertyValue")
                                {
                                    string strLable = custNode.Attributes["propname"].Value;
                                    newPropRow = dtcurrentSheetprops.NewRow();
                                    newPropRow[0] = strLable.ToString();

                                    foreach (XmlNode valNode in custNode.ChildNodes)
                                    {
                                        if (valNode.Attributes["propname"].Value == "Value")
                                        {
                                            string strVal = valNode.InnerText.ToString();
                                            newPropRow[1] = strVal.ToString();
                                        }
                                    }
                                    dtcurrentSheetprops.Rows.Add(newPropRow);
                                }
                            }
                        }
                        else if (childNode.Name == "AcSmAcDbLayoutReference")
                        {
                            string Relative_FileNameValue = String.Empty;
                            string Unc_FileNameValue = String.Empty;
                            string SpecialFolder_FileNameValue = String.Empty;
                            string Environ_FileNameValue = String.Empty;
                            string Local_FileNameValue = String.Empty;
                            sFilName = string.Empty;
                            sFilePath = string.Empty;

                            foreach (XmlNode valNode in childNode)
                            {
                                if (valNode.Name == "AcSmProp" && valNode.Attributes["propname"].Value == "Environ_FileName" && !blnEnviron_FileName)
                                {
                                    blnEnviron_FileName = ExportDataAdd(dtcurrentSheet, "Environ_FileName", valNode);
                                    Environ_FileNameValue = valNode.InnerText;
                                }
                                else if (valNode.Name == "AcSmProp" && valNode.Attributes["propname"].Value == "Local_FileName" && !blnLocal_FileName)
                                {
                                    blnLocal_FileName = ExportDataAdd(dtcurrentSheet, "Local_FileName", valNode);
                                    Local_FileNameValue = valNode.InnerText;
                                }
                                else if (valNode.Name == "AcSmProp" && valNode.Attributes["propname"].Value == "Relative_FileName" && !blnRelative_FileName)
                                {
                                    blnRelative_FileName = ExportDataAdd(dtcurrentSheet, "Relative_FileName", valNode);
                                    Relative_FileNameValue = valNode.InnerText;
                                }
                                else if (valNode.Name == "AcSmProp" && valNode.Attributes["propname"].Value == "SpecialFolder_FileName" && !blnSpecialFolder_FileName)
                                {
                                    blnSpecialFolder_FileName = ExportDataAdd(dtcurrentSheet, "SpecialFolder_FileName", valNode);
                                    SpecialFolder_FileNameValue = valNode.InnerText;
                                }
                                else if (valNode.Name == "AcSmProp" && valNode.Attributes["propname"].Value == "Unc_FileName" && !blnUnc_FileName && string.IsNullOrEmpty(valNode.InnerText) == false)
                                {
                                    blnUnc_FileName = ExportDataAdd(dtcurrentSheet, "Unc_FileName", valNode);
                                    Unc_FileNameValue = valNode.InnerText;
                                }


                                else if (valNode.Name == "AcSmProp" && valNode.Attributes["propname"].Value == "Name" && !blnFileLayoutName)
                                    blnFileLayoutName = ExportDataAdd(dtcurrentSheet, "FileLayoutName", valNode);
                                else if (valNode.Name == "AcSmProp" && valNode.Attributes["propname"].Value == "FileName" && !blnFilePath)
                                {
                                    sFilName = string.Empty;
                                    sFilePath = string.Empty;
                                    string sFileNameData = valNode.InnerText.ToString();

                                    // Split the file name.
                                    int fileNameSplitIndex = Math.Max(sFileNameData.LastIndexOf('\\'), sFileNameData.LastIndexOf('/'));
                                    if (fileNameSplitIndex >= 0)
                                    {
                                        sFilePath = sFileNameData.Substring(0, fileNameSplitIndex + 1);
                                        sFilName = sFileNameData.Substring(fileNameSplitIndex + 1);
                                    }
                                    else
                                    {
                                        sFilName = sFileNameData;
                                        sFilePath = string.Empty;
                                    }

                                    // Keep the UNC prefix of network file names.
                                    if (sFileNameData.StartsWith("\\\\") && !sFilePath.StartsWith("\\\\"))
                                    {
                                        sFilePath = "\\\\" + sFilePath.TrimStart('\\');
                                    }

                                    newRow = dtcurrentSheet.NewRow();
                                    newRow[0] = m_ResourceManager.GetString("FileLayoutPath");
                                    newRow[1] = sFilName.ToString();
                                    dtcurrentSheet.Rows.Add(newRow);
                                    newRow = dtcurrentSheet.NewRow();
                                    newRow[0] = m_ResourceManager.GetString("FilePath");
                                    newRow[1] = sFilePath.ToString();
                                    dtcurrentSheet.Rows.Add(newRow);

                                    blnFileLayoutPath = true;
                                    blnFilePath = true;
                                }
                            }

                            if (string.IsNullOrEmpty(sFilName))
                            {
                                if (!string.IsNullOrEmpty(Relative_FileNameValue))
                                    sFilName = FindFileName(Relative_FileNameValue);
                                else if (!string.IsNullOrEmpty(Unc_FileNameValue))
                                    sFilName = FindFileName(Unc_FileNameValue);
                                else if (!string.IsNullOrEmpty(SpecialFolder_FileNameValue))
                                    sFilName = FindFileName(SpecialFolder_FileNameValue);
                                else if (!string.IsNullOrEmpty(Environ_FileNameValue))
                                    sFilName = FindFileName(Environ_FileNameValue);
                                else if (!string.IsNullOrEmpty(Local_FileNameValue))
                                    sFilName = FindFileName(Local_FileNameValue);
                                else
                                    sFilName = string.Empty;
                            }
                        }
                        else if (childNode.Attributes["propname"].Value == "Title" && !blnSheetTitle)
                        {
                            blnSheetTitle = ExportDataAdd(dtcurrentSheet, "SheetTitle", childNode);
                        }
                        else if (childNode.Attributes["propname"].Value == "Number" && !blnSheetNumber)
                        {
                            blnSheetNumber = ExportDataAdd(dtcurrentSheet, "SheetNumber", childNode);
                        }
                        else if (childNode.Attributes["propname"].Value == "Category" && !blnCategory)
                        {
                            blnCategory = ExportDataAdd(dtcurrentSheet, "category", childNode);
                        }
                        else if (childNode.Attributes["propname"].Value == "Description" || childNode.Attributes["propname"].Value == "Desc" && !blnDesc)
                        {
                            blnDesc = ExportDataAdd(dtcurrentSheet, "description", childNode);
                        }
                        else if ((childNode.Attributes["propname"].Value == "Purpose" || childNode.Attributes["propname"].Value == "IssuePurpose") && !blnPurpose)
                        {
                            blnPurpose = ExportDataAdd(dtcurrentSheet, "purpose", childNode);
                        }
                        else if (childNode.Attributes["propname"].Value == "RevisionDate" && !blnRevisionDate)
                        {
                            blnRevisionDate = ExportDataAdd(dtcurrentSheet, "revisionDate", childNode);
                        }
                        else if (childNode.Attributes["propname"].Value == "RevisionNumber" && !blnRevisionNumber)
                        {
                            blnRevisionNumber = ExportDataAdd(dtcurrentSheet, "revisionNumber", childNode);
                        }
                        else if (childNode.Attributes["propname"].Value == "DoNotPlot" && !blnDoNotPlot)
                        {
                            newRow = dtcurrentSheet.NewRow();
                            newRow[0] = m_ResourceManager.GetString("Includeforpublish");
                            if (childNode.InnerText.ToString() == "-1")
                            {
                                newRow[1] = m_ResourceManager.GetString("no");
                            }
                            else
                            {
                                newRow[1] = m_ResourceManager.GetString("yes");
                            }
                            dtcurrentSheet.Rows.Add(newRow);
                            blnDoNotPlot = true;
                        }
                    }

                    if (!blnCategory)
                    {
                        blnCategory = ExportDataAddEmptyData(dtcurrentSheet, "category");
                    }

                    if (!blnDesc)
                    {
                        blnDesc = ExportDataAddEmptyData(dtcurrentSheet, "description");
                    }

                    if (!blnDoNotPlot)
                    {
                        newRow = dtcurrentSheet.NewRow();
                        newRow[0] = m_ResourceManager.GetString("Includeforpublish");
                        newRow[1] = m_ResourceManager.GetString("yes");
                        dtcurrentSheet.Rows.Add(newRow);
                        blnDoNotPlot = true;
                    }

                    if (!blnPurpose)
                    {
                        blnPurpose = ExportDataAddEmptyData(dtcurrentSheet, "purpose");
                    }
                    if (!blnRevisionDate)
                    {
                        blnRevisionDate = ExportDataAddEmptyData(dtcurrentSheet, "revisionDate");
                    }
                    if (!blnRevisionNumber)
                    {
                        blnRevisionNumber = ExportDataAddEmptyData(dtcurrentSheet, "revisionNumber");
                    }
                    if (!blnSheetNumber)
                    {
                        blnSheetNumber = ExportDataAddEmptyData(dtcurrentSheet, "SheetNumber");
                    }
                    if (!blnSheetTitle)
                    {
                        blnSheetTitle = ExportDataAddEmptyData(dtcurrentSheet, "SheetTitle");
                    }
                    if (!blnFilePath)
                    {
                        blnFilePath = ExportDataAddEmptyData(dtcurrentSheet, "FilePath");
                    }
                    if (!blnFileLayoutPath)
                    {
                        blnFileLayoutPath = ExportDataAddEmptyData(dtcurrentSheet, "FileLayoutPath");
                    }
                    if (!blnFileLayoutName)
                    {
                        blnFileLayoutName = ExportDataAddEmptyData(dtcurrentSheet, "FileLayoutName");
                    }
                    if (!blnEnviron_FileName)
                    {
                        blnEnviron_FileName = ExportDataAddEmptyData(dtcurrentSheet, "Environ_FileName");
                    }
                    if (!blnLocal_FileName)
                    {
                        blnLocal_FileName = ExportDataAddEmptyData(dtcurrentSheet, "Local_FileName");
                    }
                    if (!blnRelative_FileName)
                    {
                        blnRelative_FileName = ExportDataAddEmptyData(dtcurrentSheet, "Relative_FileName");
                    }
                    if (!blnSpecialFolder_FileName)
                    {
                        blnSpecialFolder_FileName = ExportDataAddEmptyData(dtcurrentSheet, "SpecialFolder_FileName");
                    }
                    if (!blnUnc_FileName)
                    {
                        blnUnc_FileName = ExportDataAddEmptyData(dtcurrentSheet, "Unc_FileName");
                    }

                    string strSubsetName = string.Empty;
                    if (node.ParentNode.Name == "AcSmSubset")
                    {
                        for (XmlNode source = node.ParentNode; source != null && source.Name == "AcSmSubset"; source = source.ParentNode)
                        {

                            foreach (XmlNode source1 in source.ChildNodes)
                            {
                                try
                                {
                                    if (source1.Attributes["propname"].Value == "Name")
                                    {
                                        if (string.IsNullOrEmpty(strSubsetName))
                                        {
                                            strSubsetName = source1.InnerText.ToString();
                                        }
                                        else
                                        {
                                            strSubsetName = source1.InnerText.ToString() + @"\" + strSubsetName;
                                        }
                                        break;
                                    }
                                }
                                catch { ;}
                            }
                        }
                    }
                    newRow = dtcurrentSheet.NewRow();
                    strLabel = "Subset";
                    if (strSubsetName == string.Empty)
                    {
                        strTextData = string.Empty;
                    }
                    else
                    {
                        strTextData = strSubsetName;
                    }
                    newRow[0] = strLabel.ToString();
                    newRow[1] = strTextData.ToString();
                    dtcurrentSheet.Rows.Add(newRow);

                    DataView view = new DataView(dtcurrentSheet);
                    view.Sort = m_ResourceManager.GetString("PropertyStr");
                    DataTable dtsheetsorted = view.ToTable();

                    DataTable dtNewSheetModified = new DataTable();
                    dtNewSheetModified.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    dtNewSheetModified.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 12);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 13);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 14);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 1);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 5);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 11);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 10);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 8);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 0);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 16);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 3);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 6);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 4);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 9);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 2);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 7);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 15);
                    AddDataRowToTable(dtNewSheetModified, dtsheetsorted, 17);

                    dtcurrentSheetprops = dtcopyproperties(dtNewSheetModified, dtcurrentSheetprops);
                    dtsFileData.Tables.Add(dtcurrentSheetprops);
                }
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: ExportSheetDataList() ->" + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->ExportSheetDataList(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        private bool ExportDataAdd(System.Data.DataTable dtsheet1, string NodeName, XmlNode childNode)
        {
            try
            {
                DataRow newRow = dtsheet1.NewRow();
                newRow[0] = m_ResourceManager.GetString(NodeName);
                if (!(string.IsNullOrEmpty(NodeName)))
                {
                    if (NodeName.Equals("Environ_FileName") || NodeName.Equals("Local_FileName") || NodeName.Equals("Relative_FileName") || NodeName.Equals("SpecialFolder_FileName") || NodeName.Equals("Unc_FileName"))
                    {
                        if (NodeName.Equals("Environ_FileName"))
                        {
                            string sUserPath = string.Empty;
                            sUserPath = Environment.ExpandEnvironmentVariables("%USERPROFILE%");

                            if (childNode.InnerText.ToString().Replace("%USERPROFILE%", sUserPath).Contains(sUserPath))
                            {
                                newRow[1] = PathStringExist(EditPathString(childNode.InnerText.ToString().Replace("%USERPROFILE%", sUserPath)));
                            }
                            else
                            {
                                sUserPath = string.Empty;
                                sUserPath = Environment.ExpandEnvironmentVariables("%ProgramFiles%");

                                if (childNode.InnerText.ToString().Replace("%ProgramFiles%", sUserPath).Contains(sUserPath))
                                {
                                    newRow[1] = PathStringExist(EditPathString(childNode.InnerText.ToString().Replace("%ProgramFiles%", sUserPath)));
                                }
                                else
                                {
                                    sUserPath = Environment.ExpandEnvironmentVariables("%HOMEDRIVE%");

                                    if (childNode.InnerText.ToString().Replace("%HOMEDRIVE%", sUserPath).Contains(sUserPath))
                                    {
                                        newRow[1] = PathStringExist(EditPathString(childNode.InnerText.ToString().Replace("%HOMEDRIVE%", sUserPath)));
                                    }
                                    else
                                    {
                                        newRow[1] = PathStringExist(EditPathString(childNode.InnerText.ToString()));
                                    }
                                }
                            }
                        }
                        else if (NodeName.Equals("SpecialFolder_FileName"))
                        {
                            string sMyDocumentPath = string.Empty;
                            string sProgramFilePath = string.Empty;
                            
                            sMyDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            sProgramFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

                            string sChildNodeInnerText = childNode.InnerText.ToString().Replace("$(CSIDL_PERSONAL)", sMyDocumentPath);
                            sChildNodeInnerText = sChildNodeInnerText.Replace("$(CSIDL_PROGRAM_FILES)", sProgramFilePath);

                            if (sChildNodeInnerText.Contains(sMyDocumentPath))
                            {
                                newRow[1] = PathStringExist(EditPathString(childNode.InnerText.ToString().Replace("$(CSIDL_PERSONAL)", sMyDocumentPath)));
                            }
                            else if(sChildNodeInnerText.Contains(sProgramFilePath))
                            {
                                newRow[1] = PathStringExist(EditPathString(childNode.InnerText.ToString().Replace("$(CSIDL_PROGRAM_FILES)", sProgramFilePath)));
                            }
                            else
                            {
                                newRow[1] = PathStringExist(EditPathString(childNode.InnerText.ToString()));
                            }
                        }
                        else
                        {
                            if ((!string.IsNullOrEmpty(childNode.InnerText.ToString()) && !childNode.InnerText.ToString().Trim().Equals(@"\") && !childNode.InnerText.ToString().Trim().Equals(@"\\") && PathStringExist(EditPathString(childNode.InnerText.ToString())) != null))
                            {
                                newRow[1] = PathStringExist(EditPathString(childNode.InnerText.ToString()));
                            }
                            else
                            {
                                newRow[1] = PathStringExist(EditPathString(childNode.InnerText.ToString()));
                            }
                        }
                    }
                    else
                    {
                        newRow[1] = childNode.InnerText.ToString();
                    }
                }
                else
                {
                    newRow[1] = childNode.InnerText.ToString();
                }
                dtsheet1.Rows.Add(newRow);
                return true;
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: ExportDataAdd() ->" + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->ExportDataAdd(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                throw ex;
            }
        }
        private bool ExportDataAddEmptyData(System.Data.DataTable dtsheet1, string NodeName)
        {
            try
            {
                DataRow newRow = dtsheet1.NewRow();
                newRow[0] = m_ResourceManager.GetString(NodeName);
                newRow[1] = string.Empty; ;
                dtsheet1.Rows.Add(newRow);
                return true;
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: EprortDataAddEmptyData() ->" + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->EprortDataAddEmptyData(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                throw ex;
            }
        }
        private void AddDataRowToTable(System.Data.DataTable dtNewSheetModified, DataTable SourceTable, int iRow)
        {
            try
            {
                DataRow dr = dtNewSheetModified.NewRow();
                dr[0] = SourceTable.Rows[iRow][0].ToString();
                dr[1] = SourceTable.Rows[iRow][1].ToString();
                dtNewSheetModified.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: AddDataRowToTable() ->" + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->AddDataRowToTable(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                throw ex;
            }
        }
        private DataTable dtcopyproperties(DataTable dtsheet, DataTable dtsheetcust)
        {
            for (int i = 0; i < dtsheetcust.Rows.Count; i++)
            {
                dtsheet.ImportRow(dtsheetcust.Rows[i]);
            }
            return dtsheet;
        }
        private bool getFilePath()
        {
            saveFileDialog1.Filter = m_ResourceManager.GetString("TextFiles") + "|*.txt";
            saveFileDialog1.FileName = strSheetSetName + " " + m_ResourceManager.GetString("SheetSet") + ".txt";
            saveFileDialog1.FileName = ReplaceInvalidFileNameChars(saveFileDialog1.FileName);
            DialogResult result = saveFileDialog1.ShowDialog();
            if (!(result.Equals(DialogResult.OK)))
            {
                return false;
            }
            return true;
        }
    }
}
