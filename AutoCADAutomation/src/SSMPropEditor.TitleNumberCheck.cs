/*
 * Writes the sheet title and sheet number typed into the property grid into the AcSmSheet elements
 * of the loaded sheet set XML (Doc) for each selected sheet, then renames the matching tree nodes.
 * For each selected sheet it first collects the "Number - Title" labels of the sheets in the same
 * subset or at the sheet set root. If the grid's combined value repeats one of those labels, the
 * sheet is skipped; otherwise Title and Number elements are updated or created. GetPropertyValue
 * supplies every grid value by matching a name in the first column. The work relies on parallel
 * selection lists and flags held as form fields, and the file also holds an exclude-name lookup, a
 * file delete and an XML conversion hand-off.
 */
#region "using"
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Data;
using System.Text;
using Xceed.Grid;
using DevComponents.DotNetBar;
using Xceed.Editors;
using DevComponents.AdvTree;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

using Autodesk.Connectivity.WebServices;


using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;

using Autodesk.DataManagement.Client.Framework;
using VDF = Autodesk.DataManagement.Client.Framework;
#endregion
namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region
        /// <summary>
        /// this method is responsible to write the sheet title and sheet number from the grid into the selected sheets and update their tree nodes.
        /// </summary>
        private void GetShtNamesSsetSelShtandSaveTitleNo()
        {
            // isFind turns true once any selected sheet is found in the write pass and is never
            // reset inside the loop, so it only gates the tree refresh.
            bool isFind = false;
            // These flags are cleared once before the loop; the closing "CannotSaveUnique" message
            // shows only if bCannotbeSaved is true at the end.
            bCannotbeSaved = false;
            bsheetTitle = false;
            bsheetNumber = false;
            try
            {
                // Runs before any selection list is read, so the lists indexed below reflect the
                // current selection.
                NewlySelectedNodes();
                // Both queries return every AcSmSheet at any depth; SheetSets is used to gather
                // sibling labels and CompareSheets to find the sheet that is written.
                XmlNodeList SheetSets = Doc.SelectNodes(".//AcSmSheet");
                XmlNodeList CompareSheets = Doc.SelectNodes(".//AcSmSheet");
                // nodecount indexes arrSelectedNodes, arrSelectedSheetIDs, ArrSelSheetText and
                // arrNewSelectedNodes together, so those lists must line up entry by entry.
                for (int nodecount = 0; nodecount < arrSelectedNodes.Count; nodecount++)
                {
                    string strPropName = string.Empty;
                    string strPropValue = string.Empty;
                    string strPropStoredValue = string.Empty;
                    string strTitle = string.Empty;
                    string strNumber = string.Empty;
                    string strreadTitleNo = string.Empty;
                    string strN;
                    try
                    {
                        // If arrSelectedSheetIDs is shorter than arrSelectedNodes the exception is
                        // swallowed and strHashNo keeps the previous iteration's ID, because it is
                        // a field.
                        strN = arrSelectedNodes[nodecount].ToString();
                        strHashNo = arrSelectedSheetIDs[nodecount].ToString();
                    }
                    catch {}

                    foreach (XmlNode sheetsNode in SheetSets)
                    {
                        // Matching uses the trimmed ID attribute; any exception in this loop goes
                        // to the outer catch, which ends the work for all remaining selected
                        // sheets.
                        if (sheetsNode.Attributes["ID"].Value.ToString().Trim() == strHashNo)
                        {
                            // A sheet inside a subset: every AcSmSheet child of that subset, the
                            // selected sheet included, contributes one label.
                            if (sheetsNode.ParentNode.Name.ToString() == "AcSmSubset")
                            {
                                XmlNode SubSet = sheetsNode.ParentNode;
                                foreach (XmlNode SS in SubSet)
                                {
                                    if (SS.Name == "AcSmSheet")
                                    {
                                        // strTitle and strNumber are declared once per selected
                                        // sheet, so a sibling without a Title or Number property
                                        // carries over the previous sibling's value.
                                        foreach (XmlNode sheetProp in SS)
                                        {
                                            if (sheetProp.Attributes["propname"].Value=="Title")
                                            {
                                                strTitle = sheetProp.InnerText.ToString();
                                            }
                                            if (sheetProp.Attributes["propname"].Value == "Number")
                                            {
                                                strNumber  = sheetProp.InnerText.ToString();
                                            }
                                        }
                                        // Label example: Number "A-101" and Title "Plan" give
                                        // "A-101 - Plan"; an empty number gives just "Plan". The
                                        // tree nodes use the same format, which lets
                                        // FindNodeByText below locate them.
                                        if(string.IsNullOrEmpty(strNumber))
                                        {
                                            strreadTitleNo = strTitle;
                                        }
                                        else
                                        {
                                            strreadTitleNo = strNumber  + " - " + strTitle;
                                        }
                                        ArrAllSheetTextinSubset.Add(strreadTitleNo.ToString());
                                    }
                                }
                                // Only the first sheet whose ID matches is used to collect labels.
                                break;
                            }
                            else if (sheetsNode.ParentNode.Name.ToString() == "AcSmSheetSet")
                            {
                                // A sheet directly under the sheet set root: only root-level
                                // sheets are gathered, not sheets nested in subsets.
                                XmlNode SheetSet = sheetsNode.ParentNode;
                                foreach (XmlNode Ss in SheetSet)
                                {
                                    if (Ss.Name == "AcSmSheet" && Ss.ParentNode.Name == "AcSmSheetSet")
                                    {
                                        foreach (XmlNode sheetProp in Ss)
                                        {
                                            if (sheetProp.Attributes["propname"].Value == "Title")
                                            {
                                                strTitle = sheetProp.InnerText.ToString();
                                            }
                                            if (sheetProp.Attributes["propname"].Value == "Number")
                                            {
                                                strNumber  = sheetProp.InnerText.ToString();
                                            }
                                        }
                                        if(string.IsNullOrEmpty(strNumber))
                                        {
                                            strreadTitleNo = strTitle;
                                        }
                                        else
                                        {
                                            strreadTitleNo = strNumber + " - "  + strTitle;
                                        }
                                        ArrAllSheetTextinSubset.Add(strreadTitleNo.ToString());
                                    }
                                }
                                break;
                            }
                            else
                            {
                                // Any other parent adds no labels, so the duplicate check below
                                // sees only what ArrAllSheetTextinSubset already held.
                                break;
                            }
                        }
                    }
                    string strTobecheck;
                    strTobecheck = "";
                    if(ArrSelSheetText.Count > 0)
                    {
                        // When ArrSelSheetText is not empty it needs an entry at nodecount; a
                        // shorter list throws into the outer catch.
                        strTobecheck = ArrSelSheetText[nodecount].ToString();
                    }                    
                    // With a single selection bNotVaries is set, which lets the sheet's own label
                    // be removed below.
                    if (arrSelectedNodes.Count == 1)
                    {
                        bNotVaries = true;
                    }
                    if (arrNewSelectedNodes.Count > 0)
                    {
                        // When the recorded text matches the arrNewSelectedNodes entry and
                        // bInnertextNumber, bInnertextTitle or bNotVaries is set, one occurrence
                        // of the sheet's own label is removed so it cannot count as a duplicate of
                        // itself.
                        if (strTobecheck == arrNewSelectedNodes[nodecount].ToString())
                        {
                            if (bInnertextNumber || bInnertextTitle || bNotVaries)
                            {
                                try
                                {
                                    ArrAllSheetTextinSubset.Remove(ArrSelSheetText[nodecount]);
                                }
                                #region "catch"
                                catch { }
                                #endregion
                            }
                        }
                    }
                    // The count test holds for any list, so this branch runs whenever
                    // ArrSelSheetText has entries.
                    if (ArrAllSheetTextinSubset.Count >= 0 && ArrSelSheetText.Count > 0)
                    {
                        // Example: grid Number "A-101" and Title "Plan" form "A-101 - Plan"; if
                        // that equals strTobecheck and the label is still in the sibling list
                        // after the own-label removal, the sheet is not written and its text is
                        // appended, comma-terminated, to strSheetNameGiven.
                        if (Convert.ToBoolean(ArrAllSheetTextinSubset.Contains(strTobecheck.ToString())) && GetPropertyValue(m_ResourceManager.GetString("SheetNumber")) + " - " + GetPropertyValue(m_ResourceManager.GetString("SheetTitle")) == strTobecheck.ToString())
                        {
                            strSheetNameGiven.Append(ArrSelSheetText[nodecount].ToString() + ",");
                            bCannotbeSaved = false;
                            bsheetTitle = true;
                            bsheetNumber = true;
                        }
                        else
                        {
                            string strPropnameinCompare = string.Empty;
                            string ReadonlySheetTitle = string.Empty;
                            // The write pass finds the same ID again in the second node list and
                            // edits that element's property children in place.
                            foreach (XmlNode Compare in CompareSheets)
                            {
                                if (Compare.Attributes["ID"].Value.ToString().Trim() == strHashNo)
                                {
                                    string strtobeSavedTitle = string.Empty;
                                    string strreadTitle = string.Empty;
                                    string strtobeSavedNo = string.Empty;
                                    string strreadTitleNo1 = string.Empty;
                                    isFind = true;
                                    // From here the two flags record whether this sheet already
                                    // has Title and Number elements, which decides below whether
                                    // they must be created.
                                    bsheetTitle = false;
                                    bsheetNumber = false;
                                    XmlNode Target = Compare;
                                    foreach (XmlNode Compared in Target)
                                    {
                                        // strtobeSavedTitle keeps the old text for finding the
                                        // tree node and strreadTitle takes the new one. A blank
                                        // grid title leaves the element unchanged and shows a
                                        // message, and a value equal to the "varies" resource
                                        // string also leaves it unchanged.
                                        if (Compared.Attributes["propname"].Value == "Title")
                                        {
                                            bsheetTitle = true;
                                            strPropnameinCompare = m_ResourceManager.GetString("SheetTitle");
                                            ReadonlySheetTitle = GetPropertyValue(strPropnameinCompare);
                                            strtobeSavedTitle = Compared.InnerText;
                                            strreadTitle = Compared.InnerText;
                                            if (!ReadonlySheetTitle.Trim().Equals(string.Empty))
                                            {
                                                if (ReadonlySheetTitle != m_ResourceManager.GetString("varies"))
                                                {
                                                    Compared.InnerText = ReadonlySheetTitle;
                                                    strreadTitle = ReadonlySheetTitle;
                                                }
                                            }
                                            else
                                            {
                                                DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("SheetTitleValue"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            }
                                        }
                                        else if (Compared.Attributes["propname"].Value == "Number")
                                        {
                                            // Unlike the title, the number has no blank check, so
                                            // an empty grid number is written into the element.
                                            bsheetNumber = true;
                                            strPropnameinCompare = m_ResourceManager.GetString("SheetNumber");
                                            ReadonlySheetTitle = GetPropertyValue(strPropnameinCompare);
                                            strtobeSavedNo = Compared.InnerText;
                                            strreadTitleNo1 = Compared.InnerText;
                                            if (ReadonlySheetTitle != m_ResourceManager.GetString("varies"))
                                            {
                                                Compared.InnerText = ReadonlySheetTitle;
                                                strreadTitleNo1 = ReadonlySheetTitle;
                                            }
                                        }
                                    }
                                    // Without a Title element one is appended as an AcSmProp with
                                    // propname "Title" and the vt attribute shown, but only when
                                    // the grid title is non-blank and not the "varies" string.
                                    // Because it is appended last, LastChild is the new element
                                    // that receives the text.
                                    if (!bsheetTitle)
                                    {
                                        strPropnameinCompare = m_ResourceManager.GetString("SheetTitle");
                                        ReadonlySheetTitle = GetPropertyValue(strPropnameinCompare);
                                        if (!ReadonlySheetTitle.Trim().Equals(string.Empty) && ReadonlySheetTitle != m_ResourceManager.GetString("varies"))
                                        {
                                            XmlElement element = Doc.CreateElement("AcSmProp");
                                            element.SetAttribute("propname", "Title");
                                            element.SetAttribute("vt", "8");
                                            XmlText text = Doc.CreateTextNode(ReadonlySheetTitle);
                                            Target.AppendChild(element);
                                            Target.LastChild.AppendChild(text);
                                            strreadTitle = ReadonlySheetTitle;
                                        }
                                    }
                                    // The Number element is created the same way under the same
                                    // non-blank and non-"varies" conditions.
                                    if (!bsheetNumber)
                                    {
                                        strPropnameinCompare = m_ResourceManager.GetString("SheetNumber");
                                        ReadonlySheetTitle = GetPropertyValue(strPropnameinCompare);
                                        if (!ReadonlySheetTitle.Trim().Equals(string.Empty) && ReadonlySheetTitle != m_ResourceManager.GetString("varies"))
                                        {
                                            XmlElement element = Doc.CreateElement("AcSmProp");
                                            element.SetAttribute("propname", "Number");
                                            element.SetAttribute("vt", "8");
                                            XmlText text = Doc.CreateTextNode(ReadonlySheetTitle);
                                            Target.AppendChild(element);
                                            Target.LastChild.AppendChild(text);
                                            strreadTitleNo1 = ReadonlySheetTitle;
                                        }
                                    }

                                    {
                                        // The node is looked up by the sheet's old label and
                                        // renamed to the new one; for example, old "A-101 - Plan"
                                        // with grid number "A-102" becomes "A-102 - Plan". If no
                                        // node carries the old text, the tree is left as it is.
                                        Node nd1 = null;
                                        if (string.IsNullOrEmpty(strtobeSavedNo))
                                        {
                                            nd1 = advTree1.FindNodeByText(strtobeSavedTitle);
                                        }
                                        else
                                        {
                                            nd1 = advTree1.FindNodeByText(strtobeSavedNo + " - " + strtobeSavedTitle);
                                        }
                                        if (nd1 != null)
                                        {
                                            if (string.IsNullOrEmpty(strreadTitleNo1))
                                            {
                                                nd1.Text = strreadTitle;
                                            }
                                            else
                                            {
                                                nd1.Text = strreadTitleNo1 + " - " + strreadTitle;
                                            }
                                        }
                                    }
                                    // Only the first element with this ID is updated.
                                    break;
                                }
                            }
                            // Because isFind is not reset, every later selected sheet that reaches
                            // this branch also triggers a full refresh.
                            if (isFind)
                            {
                                advTree1.RefreshItems();
                                advTree1.RecalcLayout();
                                advTree1.Refresh();
                            }
                        }
                        // The label list is cleared here only when ArrSelSheetText has entries;
                        // otherwise labels keep accumulating across the selected sheets.
                        ArrAllSheetTextinSubset.Clear();
                    }
                }
                // Both lists are emptied after every selected sheet has been handled, so they must
                // be filled again before the next call.
                ArrSelSheetText.Clear();
                arrNewSelectedNodes.Clear();
                if (bCannotbeSaved)
                {
                    DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("CannotSaveUnique"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            catch (Exception ex)
            {
                // Failures are only logged; any edits already made to Doc and to tree nodes before
                // the exception remain.
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->GetShtNamesSsetSelShtandSaveTitleNo(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }

        }

        /// <summary>
        /// Scans every grid data row and compares the text of column 0 with PropertyName; the
        /// column 1 text of the last matching row is returned. The result is empty when nothing
        /// matches or the value cell is null. The inner loop runs once, with r fixed at 0.
        /// </summary>
        private string GetPropertyValue(string PropertyName)
        {
            string strProName = string.Empty;
            try
            {
                for (int cell = 0; cell < gridControl1.DataRows.Count; cell++)
                {
                    for (int r = 0; r < 1; r++)
                    {
                        // A row whose name cell is null throws here; the catch shows and logs the
                        // error and returns whatever value was found up to that row.
                        if (gridControl1.DataRows[cell].Cells[r].Value.ToString() == PropertyName)
                        {
                            if (gridControl1.DataRows[cell].Cells[r + 1].Value != null)
                            {
                                strProName = gridControl1.DataRows[cell].Cells[r + 1].Value.ToString();
                            }
                        }
                    }
                }
            }
            catch  (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-GetPropertyValue()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->GetPropertyValue(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            return strProName;
        }

        /// <summary>
        /// Walks the grid rows with the same column 0 name match as GetPropertyValue and copies the
        /// column 1 text of a matching row into the PropertyValue parameter. A null value cell is
        /// not tested first, so it raises an exception that is shown and logged.
        /// </summary>
        private string SetPropertyValueOnGrid(string PropertyName, string PropertyValue)
        {
            string strProName = string.Empty;
            try
            {
                for (int cell = 0; cell < gridControl1.DataRows.Count; cell++)
                {
                    for (int r = 0; r < 1; r++)
                    {
                        if (gridControl1.DataRows[cell].Cells[r].Value.ToString() == PropertyName)
                        {
                            PropertyValue = gridControl1.DataRows[cell].Cells[r + 1].Value.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-SetPropertyValueOnGrid()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->SetPropertyValueOnGrid(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            } 
            if (PropertyName == "Relative_FileName")
            {
                string strrName = string.Empty;
            }

            return strProName;
        }
        /// <summary>
        /// Returns true only when NodeName exactly equals one of the listed sheet set element
        /// names; string == compares ordinally and is case-sensitive, so "acsmprop" is not
        /// excluded.
        /// </summary>
        private static bool IsInExcludeList(string NodeName)
        {
            string[] ExcludeList = { "AcSmSheetViews", "AcSmCustomPropertyBag", "AcSmAcDbLayoutReference", "AcSmCalloutBlocks", "AcSmAcDbBlockRecordReference", "AcSmProp", "AcSmFileReference", "AcSmProjectPointLocations", "AcSmPublishOptions", "AcSmResources", "AcSmSheetSelSets", "AcSmViewCategories", "AcSmNamedAcDbObjectReference" };
            for (int i = 0; i < ExcludeList.Length; i++)
            {
                if (NodeName == ExcludeList[i])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Method to delete previously generated xml
        /// </summary>
        private void DeletePreviousXml(string strdeleteprexml)
        {
            try
            {
                // File.Delete does not throw when the file is absent but does throw for a locked
                // file, a missing folder or a bad path; such failures show the DeleteXml message
                // instead of propagating.
                System.IO.File.Delete(strdeleteprexml);
            }
            catch
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("DeleteXml"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// method responsible to convert Xml to DST
        /// </summary>
        private string ConvertDSTTOXML(string strxmlpath, string strdstpath)
        {
            try
            {
                // Any open fstream is closed before conversion, and errors while closing are
                // ignored.
                if (fstream != null)
                {
                    fstream.Close();
                }

            }
            catch { }

            // A new converter is created for each call; it receives strxmlpath and the strfn
            // field, and its returned string goes back to the caller.
            ClassDSTXML ObjWatchersClass = new ClassDSTXML();

            return ObjWatchersClass.XMLtoDST(strxmlpath, strfn);
        }
        #endregion
    }
}
