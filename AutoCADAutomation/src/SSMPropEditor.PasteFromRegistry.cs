/*
 * Pastes property values saved under a per-user registry key into the sheet set XML held in Doc.
 * CreateNewTagsToPasteProperties drives the work. It first calls
 * GetStoredValuesForPastingFromRegistry to rebuild the shared static DataTables on
 * clsCopyAndPasteProperties, then reads the existing custom-property layout with
 * GetOldClsIdsAndFieldNames. It writes custom properties through CreatePropertyXMLTags, which asks
 * checkAndDeleteIfFieldAlreadyExist whether an existing entry can take a value instead of gaining
 * a duplicate. Sheet name/value pairs go to chosen sheets through PasteSheetPropertiesAcrossDST,
 * and project and description values land on the sheet set's own AcSmProp children. Each method
 * catches, shows and logs its own exceptions.
 */
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Connectivity.WebService.Util;
using VDF = Autodesk.DataManagement.Client.Framework;
using Vault = Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.PropertyDefinitions;
using System.Resources;
using Microsoft.Win32;
using Autodesk.Connectivity.WebService.Ext;
using AutoCADAutomation.All_Classes;
namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        /// <summary>
        /// Rebuilds the eight static tables on clsCopyAndPasteProperties from the registry. Each
        /// grid is stored as a row count plus numbered pairs. For example, with
        /// gridSheetSetPropRowCount = 2 the loop reads
        /// gridSheetSetPropField0/gridSheetSetPropValue0 and
        /// gridSheetSetPropField1/gridSheetSetPropValue1 into two rows of dtSheetSetProp.
        /// </summary>
        private void GetStoredValuesForPastingFromRegistry()
        {
            try
            {

                // read specific key from registry
                RegistryKey RegKeyRead = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\GridValuesToBePasted");
                // A missing count value defaults to 0, so that grid's table ends up with no
                // columns and no rows. Note the mapping: gridControl1 feeds dtSheetProperties and
                // gridControl2 feeds dtSheetCustomProperties.
                int gridControl1RowCount = Convert.ToInt32(RegKeyRead.GetValue("gridControl1RowCount", 0));
                int gridControl2RowCount = Convert.ToInt32(RegKeyRead.GetValue("gridControl2RowCount", 0));
                int gridSheetSetPropRowCount = Convert.ToInt32(RegKeyRead.GetValue("gridSheetSetPropRowCount", 0));
                int gridProjectControlRowCount = Convert.ToInt32(RegKeyRead.GetValue("gridProjectControlRowCount", 0));
                int gridSheetCustomPropRowCount = Convert.ToInt32(RegKeyRead.GetValue("gridSheetCustomPropRowCount", 0));
                int gridSheetCreationRowCount = Convert.ToInt32(RegKeyRead.GetValue("gridSheetCreationRowCount", 0));
                int gridSheetSetCustomPropRowCount = Convert.ToInt32(RegKeyRead.GetValue("gridSheetSetCustomPropRowCount", 0));
                int gridSubsetPropertiesRowCount = Convert.ToInt32(RegKeyRead.GetValue("gridSubsetPropertiesRowCount", 0));


                // New tables replace whatever an earlier paste left in the static fields, so rows
                // never accumulate from one paste to the next.
                clsCopyAndPasteProperties.dtSheetSetProp = new DataTable();
                clsCopyAndPasteProperties.dtProjectControl = new DataTable();
                clsCopyAndPasteProperties.dtSheetCustom = new DataTable();
                clsCopyAndPasteProperties.dtSheetCreation = new DataTable();
                clsCopyAndPasteProperties.dtSheetSetCustom = new DataTable();
                clsCopyAndPasteProperties.dtSheetProperties = new DataTable();
                clsCopyAndPasteProperties.dtSheetCustomProperties = new DataTable();
                clsCopyAndPasteProperties.dtSubsetProperties = new DataTable();

                clsCopyAndPasteProperties.dtSheetSetProp.Clear();
                clsCopyAndPasteProperties.dtProjectControl.Clear();
                clsCopyAndPasteProperties.dtSheetCustom.Clear();
                clsCopyAndPasteProperties.dtSheetCreation.Clear();
                clsCopyAndPasteProperties.dtSheetSetCustom.Clear();
                clsCopyAndPasteProperties.dtSheetProperties.Clear();
                clsCopyAndPasteProperties.dtSheetCustomProperties.Clear();
                clsCopyAndPasteProperties.dtSubsetProperties.Clear();


                // Columns are added only when rows follow. Their names come from the PropertyStr
                // and ValueStr resources, the same names PasteSheetPropertiesAcrossDST reads the
                // columns back by, so the two must stay in step.
                if (gridSheetSetPropRowCount > 0)
                {
                    clsCopyAndPasteProperties.dtSheetSetProp.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetSetProp.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    for (int j = 0; j < gridSheetSetPropRowCount; j++)
                    {
                        DataRow drTemp;
                        drTemp = clsCopyAndPasteProperties.dtSheetSetProp.NewRow();
                        // Convert.ToString turns a missing registry value (null) into an empty
                        // string, so a gap in the numbering yields a row with empty text rather
                        // than an exception.
                        drTemp[0] = Convert.ToString(RegKeyRead.GetValue("gridSheetSetPropField" + j)).ToString();
                        drTemp[1] = Convert.ToString(RegKeyRead.GetValue("gridSheetSetPropValue" + j)).ToString();
                        clsCopyAndPasteProperties.dtSheetSetProp.Rows.Add(drTemp);
                    }
                }
                if (gridProjectControlRowCount > 0)
                {
                    clsCopyAndPasteProperties.dtProjectControl.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtProjectControl.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    for (int j = 0; j < gridProjectControlRowCount; j++)
                    {
                        DataRow drTemp;
                        drTemp = clsCopyAndPasteProperties.dtProjectControl.NewRow();
                        drTemp[0] = Convert.ToString(RegKeyRead.GetValue("gridProjectControlField" + j)).ToString();
                        drTemp[1] = Convert.ToString(RegKeyRead.GetValue("gridProjectControlValue" + j)).ToString();
                        clsCopyAndPasteProperties.dtProjectControl.Rows.Add(drTemp);
                    }
                }
                if (gridSheetCustomPropRowCount > 0)
                {
                    clsCopyAndPasteProperties.dtSheetCustom.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetCustom.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    for (int j = 0; j < gridSheetCustomPropRowCount; j++)
                    {
                        DataRow drTemp;
                        drTemp = clsCopyAndPasteProperties.dtSheetCustom.NewRow();
                        drTemp[0] = Convert.ToString(RegKeyRead.GetValue("gridSheetCustomPropField" + j)).ToString();
                        drTemp[1] = Convert.ToString(RegKeyRead.GetValue("gridSheetCustomPropValue" + j)).ToString();
                        clsCopyAndPasteProperties.dtSheetCustom.Rows.Add(drTemp);
                    }
                }
                if (gridSheetCreationRowCount > 0)
                {
                    clsCopyAndPasteProperties.dtSheetCreation.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetCreation.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    for (int j = 0; j < gridSheetCreationRowCount; j++)
                    {
                        DataRow drTemp;
                        drTemp = clsCopyAndPasteProperties.dtSheetCreation.NewRow();
                        drTemp[0] = Convert.ToString(RegKeyRead.GetValue("gridSheetCreationField" + j)).ToString();
                        drTemp[1] = Convert.ToString(RegKeyRead.GetValue("gridSheetCreationValue" + j)).ToString();
                        clsCopyAndPasteProperties.dtSheetCreation.Rows.Add(drTemp);
                    }
                }
                if (gridSheetSetCustomPropRowCount > 0)
                {
                    clsCopyAndPasteProperties.dtSheetSetCustom.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetSetCustom.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    for (int j = 0; j < gridSheetSetCustomPropRowCount; j++)
                    {
                        DataRow drTemp;
                        drTemp = clsCopyAndPasteProperties.dtSheetSetCustom.NewRow();
                        drTemp[0] = Convert.ToString(RegKeyRead.GetValue("gridSheetSetCustomPropField" + j)).ToString();
                        drTemp[1] = Convert.ToString(RegKeyRead.GetValue("gridSheetSetCustomPropValue" + j)).ToString();
                        clsCopyAndPasteProperties.dtSheetSetCustom.Rows.Add(drTemp);
                    }
                }
                // gridControl1 is the grid of sheet properties; its rows later go through
                // PasteSheetPropertiesAcrossDST, which expects each value in name_value form.
                if (gridControl1RowCount > 0)
                {
                    clsCopyAndPasteProperties.dtSheetProperties.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetProperties.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    for (int j = 0; j < gridControl1RowCount; j++)
                    {
                        DataRow drTemp;
                        drTemp = clsCopyAndPasteProperties.dtSheetProperties.NewRow();
                        drTemp[0] = Convert.ToString(RegKeyRead.GetValue("gridControl1Field" + j)).ToString();
                        drTemp[1] = Convert.ToString(RegKeyRead.GetValue("gridControl1Value" + j)).ToString();
                        clsCopyAndPasteProperties.dtSheetProperties.Rows.Add(drTemp);
                    }
                }
                if (gridControl2RowCount > 0)
                {
                    clsCopyAndPasteProperties.dtSheetCustomProperties.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetCustomProperties.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    for (int j = 0; j < gridControl2RowCount; j++)
                    {
                        DataRow drTemp;
                        drTemp = clsCopyAndPasteProperties.dtSheetCustomProperties.NewRow();
                        drTemp[0] = Convert.ToString(RegKeyRead.GetValue("gridControl2Field" + j)).ToString();
                        drTemp[1] = Convert.ToString(RegKeyRead.GetValue("gridControl2Value" + j)).ToString();
                        clsCopyAndPasteProperties.dtSheetCustomProperties.Rows.Add(drTemp);
                    }
                }
                if (gridSubsetPropertiesRowCount > 0)
                {
                    clsCopyAndPasteProperties.dtSubsetProperties.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSubsetProperties.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    for (int j = 0; j < gridSubsetPropertiesRowCount; j++)
                    {
                        DataRow drTemp;
                        drTemp = clsCopyAndPasteProperties.dtSubsetProperties.NewRow();
                        drTemp[0] = Convert.ToString(RegKeyRead.GetValue("gridSubsetPropertiesField" + j)).ToString();
                        drTemp[1] = Convert.ToString(RegKeyRead.GetValue("gridSubsetPropertiesValue" + j)).ToString();
                        clsCopyAndPasteProperties.dtSubsetProperties.Rows.Add(drTemp);
                    }
                }


            }
            catch (Exception ex)
            {
                // The error is shown and logged here and not rethrown, so
                // CreateNewTagsToPasteProperties carries on with the tables as they stand.
                MessageBoxEx.Show("Error Occured: GetStoredValuesForPastingFromRegistry() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->GetStoredValuesForPastingFromRegistry(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Reads the first AcSmCustomPropertyBag under the sheet set. The bag's clsid goes to
        /// strMainClsId and the first AcSmCustomPropertyValue's clsid to strInnerClsId. Each
        /// property name goes to lstStrShtSetProp when its Flags child is "1", or to lstStrShtProp
        /// when it is "2". Properties with any other flag or no Flags child are left out.
        /// </summary>
        private void GetOldClsIdsAndFieldNames(ref string strMainClsId, ref string strInnerClsId, ref List<string> lstStrShtSetProp, ref List<string> lstStrShtProp)
        {
            try
            {
                // If Doc has no AcSmSheetSet element, SelectSingleNode returns null and the loop
                // throws into the catch, leaving the ref arguments as passed in.
                foreach (XmlNode xmlNode in Doc.SelectSingleNode(".//AcSmSheetSet").ChildNodes)
                {
                    if (xmlNode.Name == "AcSmCustomPropertyBag")
                    {
                        strMainClsId = xmlNode.Attributes["clsid"].Value.ToString();
                        foreach (XmlNode propNode in xmlNode.ChildNodes)
                        {
                            if (propNode.Name == "AcSmCustomPropertyValue")
                            {
                                // Keeps the first clsid seen; a caller passing a non-empty
                                // strInnerClsId keeps its own value.
                                strInnerClsId = string.IsNullOrEmpty(strInnerClsId) ? propNode.Attributes["clsid"].Value.ToString() : strInnerClsId;
                                foreach (XmlNode innerNode in propNode.ChildNodes)
                                {
                                    if (innerNode.Name == "AcSmProp" && innerNode.Attributes["propname"].Value == "Flags")
                                    {
                                        // Flags 1 marks a sheet-set property and 2 a sheet
                                        // property; these are the same codes CreatePropertyXMLTags
                                        // writes through its strInnerText argument.
                                        if (innerNode.InnerText.ToString() == "1")
                                        {
                                            lstStrShtSetProp.Add(propNode.Attributes["propname"].Value.ToString());
                                        }
                                        else if (innerNode.InnerText.ToString() == "2")
                                        {
                                            lstStrShtProp.Add(propNode.Attributes["propname"].Value.ToString());
                                        }
                                    }
                                }

                            }
                        }
                        // Only the first bag is read; any later bag under the sheet set is
                        // ignored.
                        break;
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: GetOldClsIdsAndFieldNames() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->GetOldClsIdsAndFieldNames(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Applies the stored values to Doc in a fixed order. First come sheet-set and sheet custom
        /// properties, written on the sheet set and then on every sheet. After an optional
        /// confirmation come sheet properties, then project and description fields. Changes made
        /// before the confirmation stay in Doc even if the user declines.
        /// </summary>
        private void CreateNewTagsToPasteProperties()
        {
            try
            {

                // If there is no AcSmSheetSet, xmlSheetSet is null and the loop below throws into
                // the catch before anything is changed.
                XmlNode xmlSheetSet = Doc.SelectSingleNode(".//AcSmSheetSet");

                bool bIsPropertyTagExist = false;
                XmlNode xmlCustomPropertyBag = null;
                foreach (XmlNode xmlNode in xmlSheetSet.ChildNodes)
                {
                    if (xmlNode.Name == "AcSmCustomPropertyBag")
                    {
                        bIsPropertyTagExist = true;
                        xmlCustomPropertyBag = xmlNode;
                        break;
                    }
                }


                // Errors inside are handled there, so the rest of this method runs with whatever
                // tables exist afterwards.
                GetStoredValuesForPastingFromRegistry();
                {
                    XmlNode xmlCalloutBlocks = null;
                    // The callout blocks node is the anchor after which a new sheet-set bag is
                    // inserted; if there is none the variable stays null.
                    foreach (XmlNode xmlNode in xmlSheetSet.ChildNodes)
                    {
                        if (xmlNode.Name == "AcSmCalloutBlocks")
                        {
                            xmlCalloutBlocks = xmlNode;
                            break;
                        }
                    }
                    string strMainClsId = string.Empty;
                    string strInnerClsId = string.Empty;
                    List<string> lstStrShtSetProp = new List<string>();

                    List<string> lstStrShtPropAlreadyPresent = new List<string>();

                    // The two name lists decide, in CreatePropertyXMLTags, which pasted rows may
                    // update an existing entry rather than add a new one.
                    GetOldClsIdsAndFieldNames(ref strMainClsId, ref strInnerClsId, ref lstStrShtSetProp, ref lstStrShtPropAlreadyPresent);
                    // Both clsids end up as these fixed strings whatever the file held. Every bag
                    // and property value created below is stamped with them.
                    if (strMainClsId != "g4D103908-8C86-4D95-BBF4-68B9A7B00731")
                    {
                        strMainClsId = "g4D103908-8C86-4D95-BBF4-68B9A7B00731";
                    }
                    if (strInnerClsId != "g8D22A2A4-1777-4D78-84CC-69EF741FE954")
                    {
                        strInnerClsId = "g8D22A2A4-1777-4D78-84CC-69EF741FE954";
                    }

                    if (!bIsPropertyTagExist)
                    {
                        XmlElement xmlCustomPropertyBagElement = Doc.CreateElement("AcSmCustomPropertyBag");
                        xmlCustomPropertyBagElement.SetAttribute("clsid", strMainClsId);
                        xmlCustomPropertyBagElement.SetAttribute("ID", "g" + System.Guid.NewGuid().ToString().ToUpper());
                        xmlCustomPropertyBagElement.SetAttribute("propname", "CustomPropertyBag");
                        xmlCustomPropertyBagElement.SetAttribute("vt", "13");
                        // XmlNode.InsertAfter with a null reference node inserts at the start of
                        // the child list, so without callout blocks the bag becomes the first
                        // child of the sheet set.
                        xmlSheetSet.InsertAfter(xmlCustomPropertyBagElement, xmlCalloutBlocks);
                        // put node after a child
                        xmlCustomPropertyBag = xmlCustomPropertyBagElement;
                    }
                    // Database summary info for Sheet Set
                    CreatePropertyXMLTags(xmlCustomPropertyBag, clsCopyAndPasteProperties.dtSheetSetCustom, "1", strMainClsId, strInnerClsId, lstStrShtSetProp, true);
                    // Database summary info for Sheet
                    CreatePropertyXMLTags(xmlCustomPropertyBag, clsCopyAndPasteProperties.dtSheetCustom, "2", strMainClsId, strInnerClsId, lstStrShtPropAlreadyPresent, true);
                    // Database summary info for selected Sheets only
                    if (clsCopyAndPasteProperties.dtSheetCustom != null && clsCopyAndPasteProperties.dtSheetCustom.Rows.Count > 0)
                    {
                        // Runs only when there are sheet custom rows. Selected sheets (ID in
                        // arrSelectedSheetIDs) get the pasted values. The other sheets receive the
                        // same property names with empty values, so every sheet carries the
                        // definitions.
                        XmlNodeList xmlNodeList = Doc.SelectNodes(".//AcSmSheet");
                        foreach (XmlNode xmlSheet in xmlNodeList)
                        {
                            // Each AcSmSheet is expected to have an ID attribute; one without
                            // throws here and the catch ends the whole paste at this point.
                            string strSheetID = xmlSheet.Attributes["ID"].Value.ToString();
                            bool bSelectedSheet = arrSelectedSheetIDs.Contains(strSheetID);
                            bool bIsPropertyTagExistForSheet = false;
                            XmlNode xmlCustomPropertyBagSheet = null;
                            foreach (XmlNode xmlNode in xmlSheet.ChildNodes)
                            {
                                if (xmlNode.Name == "AcSmCustomPropertyBag")
                                {
                                    bIsPropertyTagExistForSheet = true;
                                    xmlCustomPropertyBagSheet = xmlNode;
                                    break;
                                }
                            }
                            if (!bIsPropertyTagExistForSheet)
                            {
                                XmlElement xmlCustomPropertyBagElement = Doc.CreateElement("AcSmCustomPropertyBag");
                                xmlCustomPropertyBagElement.SetAttribute("clsid", strMainClsId);
                                xmlCustomPropertyBagElement.SetAttribute("ID", "g" + System.Guid.NewGuid().ToString().ToUpper());
                                xmlCustomPropertyBagElement.SetAttribute("propname", "CustomPropertyBag");
                                xmlCustomPropertyBagElement.SetAttribute("vt", "13");
                                // Unlike the sheet-set bag, a new sheet bag is appended as the
                                // last child of the sheet.
                                xmlSheet.AppendChild(xmlCustomPropertyBagElement);
                                // put node after a child
                                xmlCustomPropertyBagSheet = xmlCustomPropertyBagElement;
                            }

                            // Names already in this sheet's bag join the shared list, which grows
                            // across sheets and already holds the sheet-level names from the
                            // sheet-set bag. A listed name only triggers a lookup in this sheet's
                            // bag, and a miss there still creates a new entry.
                            foreach (XmlNode xmlNode in xmlSheet)
                            {
                                if (xmlNode.Name == "AcSmCustomPropertyBag")
                                {
                                    foreach (XmlNode childNode in xmlNode)
                                    {
                                        if (childNode.Name == "AcSmCustomPropertyValue")
                                        {
                                            lstStrShtPropAlreadyPresent.Add(childNode.Attributes["propname"].Value.ToString());
                                        }
                                    }
                                }

                            }
                            // Update database summary info for individual Sheet only
                            CreatePropertyXMLTags(xmlCustomPropertyBagSheet, clsCopyAndPasteProperties.dtSheetCustom, "2", strMainClsId, strInnerClsId, lstStrShtPropAlreadyPresent, bSelectedSheet);
                        }
                    }
                    bool bIsAllSheetsToBeCheckd = false;
                    // Selecting the root tree node means pasting to every sheet. Any answer but
                    // Yes returns here, with the custom-property changes above already in Doc.
                    if (advTree1.SelectedNode == advTree1.Nodes[0])
                    {
                        if (MessageBoxEx.Show(m_ResourceManager.GetString("PasteAllSheets"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) != DialogResult.Yes)
                        {
                            return;
                        }
                        bIsAllSheetsToBeCheckd = true;
                    }
                    // Sheet properties
                    if (clsCopyAndPasteProperties.dtSheetProperties != null && clsCopyAndPasteProperties.dtSheetProperties.Rows.Count > 0)
                    {
                        // Each sheet goes through PasteSheetPropertiesAcrossDST when pasting to
                        // all sheets; otherwise only sheets whose ID is in arrSelectedSheetIDs are
                        // updated.
                        XmlNodeList xmlNodeList = Doc.SelectNodes(".//AcSmSheet");
                        foreach (XmlNode xmlSheet in xmlNodeList)
                        {
                            if (bIsAllSheetsToBeCheckd)
                            {
                                PasteSheetPropertiesAcrossDST(xmlSheet, clsCopyAndPasteProperties.dtSheetProperties);
                            }
                            else
                            {
                                string strSheetID = xmlSheet.Attributes["ID"].Value.ToString();
                                if (arrSelectedSheetIDs.Contains(strSheetID) && clsCopyAndPasteProperties.dtSheetProperties != null && clsCopyAndPasteProperties.dtSheetProperties.Rows.Count > 0)
                                {
                                    PasteSheetPropertiesAcrossDST(xmlSheet, clsCopyAndPasteProperties.dtSheetProperties);
                                }
                            }
                        }
                    }
                    // sheet set prop and project details
                    foreach (XmlNode item in xmlSheetSet.ChildNodes)
                    {
                        // Only direct AcSmProp children of the sheet set are updated, and rows
                        // match by display label. For example, the row ("Project number", "P-17")
                        // sets the AcSmProp whose propname is ProjectNumber to "P-17". Labels
                        // other than the four checked here are ignored.
                        if (item.Name == "AcSmProp")
                        {
                            if (clsCopyAndPasteProperties.dtProjectControl.Rows.Count > 0)
                            {
                                for (int j = 0; j < clsCopyAndPasteProperties.dtProjectControl.Rows.Count; j++)
                                {
                                    // If several rows carry the same label, the last one wins
                                    // because each match overwrites InnerText.
                                    if (clsCopyAndPasteProperties.dtProjectControl.Rows[j][0].ToString() == "Project milestone" && item.Attributes["propname"].Value == "ProjectMilestone")
                                    {
                                        item.InnerText = clsCopyAndPasteProperties.dtProjectControl.Rows[j][1].ToString();
                                    }
                                    if (clsCopyAndPasteProperties.dtProjectControl.Rows[j][0].ToString() == "Project name" && item.Attributes["propname"].Value == "ProjectName")
                                    {
                                        item.InnerText = clsCopyAndPasteProperties.dtProjectControl.Rows[j][1].ToString();
                                    }
                                    if (clsCopyAndPasteProperties.dtProjectControl.Rows[j][0].ToString() == "Project number" && item.Attributes["propname"].Value == "ProjectNumber")
                                    {
                                        item.InnerText = clsCopyAndPasteProperties.dtProjectControl.Rows[j][1].ToString();
                                    }
                                    if (clsCopyAndPasteProperties.dtProjectControl.Rows[j][0].ToString() == "Project phase" && item.Attributes["propname"].Value == "ProjectPhase")
                                    {
                                        item.InnerText = clsCopyAndPasteProperties.dtProjectControl.Rows[j][1].ToString();
                                    }
                                }
                            }
                            // Only the Description row of the sheet-set table is used, and it is
                            // written to the Desc property.
                            if (clsCopyAndPasteProperties.dtSheetSetProp.Rows.Count > 0)
                            {
                                for (int k = 0; k < clsCopyAndPasteProperties.dtSheetSetProp.Rows.Count; k++)
                                {
                                    if (clsCopyAndPasteProperties.dtSheetSetProp.Rows[k][0].ToString() == "Description" && item.Attributes["propname"].Value == "Desc")
                                    {
                                        item.InnerText = clsCopyAndPasteProperties.dtSheetSetProp.Rows[k][1].ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: CreateNewTagsToPasteProperties() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->CreateNewTagsToPasteProperties(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Writes name/value pairs into one sheet node. Each entry of the table's ValueStr column
        /// is split on '_'. For example, "Title_Ground floor" gives name Title and value "Ground
        /// floor", while "A_B_C" (three parts) or text without '_' is skipped. Matching AcSmProp
        /// children are overwritten, and names with no match get a new AcSmProp appended to the
        /// sheet.
        /// </summary>
        private void PasteSheetPropertiesAcrossDST(XmlNode xmlSheet, DataTable dtTemp)
        {
            try
            {
                List<string> lstStrPropNameField = new List<string>();
                List<string> lstStrPropValueField = new List<string>();
                List<string> lstStrFinalPropName = new List<string>();
                List<string> lstStrFinalPropValue = new List<string>();

                (from r in dtTemp.AsEnumerable()
                 select r.Field<string>(m_ResourceManager.GetString("PropertyStr"))).ToList();
                lstStrPropValueField = (from r in dtTemp.AsEnumerable()
                                        select r.Field<string>(m_ResourceManager.GetString("ValueStr"))).ToList();
                // lstStrPropNameField and lstStrFinalPropName are filled in step, so equal indexes
                // pair a name with its value. With duplicate names IndexOf finds the first, so the
                // first pair's value is used.
                for (int i = 0; i < lstStrPropValueField.Count; i++)
                {
                    string[] strArr = lstStrPropValueField[i].Split('_');
                    if (strArr.Count() == 2)
                    {
                        lstStrPropNameField.Add(strArr[0]);
                        lstStrFinalPropName.Add(strArr[1]);
                    }
                }
                // Direct children with a matching propname are overwritten, and the children of an
                // AcSmAcDbLayoutReference are checked the same way one level deeper.
                // lstStrFinalPropValue records each name found so it is not appended again below.
                foreach (XmlNode xmlNode in xmlSheet.ChildNodes)
                {
                    if (xmlNode.Name == "AcSmAcDbLayoutReference")
                    {
                        foreach (System.Xml.XmlNode xmlNodeInner in xmlNode.ChildNodes)
                        {
                            string strPropName = xmlNodeInner.Attributes["propname"].Value.ToString();
                            if (lstStrPropNameField.Contains(strPropName))
                            {
                                lstStrFinalPropValue.Add(strPropName);
                                int propLstIndex = lstStrPropNameField.IndexOf(strPropName);

                                xmlNodeInner.InnerText = lstStrFinalPropName[propLstIndex].ToString();
                            }
                        }
                    }
                    // Every direct child of the sheet, layout reference included, is expected to
                    // have a propname attribute. One without it throws, and the catch ends the
                    // pass for this sheet with earlier changes kept.
                    string xmlNodePropName = xmlNode.Attributes["propname"].Value.ToString();
                    if (lstStrPropNameField.Contains(xmlNodePropName))
                    {
                        lstStrFinalPropValue.Add(xmlNodePropName);

                        int propLstIndex = lstStrPropNameField.IndexOf(xmlNodePropName);
                        xmlNode.InnerText = lstStrFinalPropName[propLstIndex].ToString();
                    }
                }
                // Names found nowhere become new AcSmProp elements at the end of the sheet. For
                // example, with pairs Title and Client where only Title existed, one Client
                // element is added.
                foreach (string str in lstStrPropNameField)
                {
                    if (!lstStrFinalPropValue.Contains(str))
                    {
                        XmlElement xmlCustomPropertyValue = Doc.CreateElement("AcSmProp");
                        xmlCustomPropertyValue.SetAttribute("propname", str);
                        xmlCustomPropertyValue.SetAttribute("vt", "8");
                        string strTemp = lstStrFinalPropName[lstStrPropNameField.IndexOf(str)];
                        xmlCustomPropertyValue.InnerText = strTemp;
                        xmlSheet.AppendChild(xmlCustomPropertyValue);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: PasteSheetPropertiesAcrossDST() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->PasteSheetPropertiesAcrossDST(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Looks for the first AcSmCustomPropertyValue under xmlNode whose propname equals
        /// strFieldName. It returns 1 when that entry has an AcSmProp child named Value,
        /// overwriting its text only when bIsValueToBePasted is true. It returns 0 when no entry
        /// matches, the matching entry has no Value child, or an exception occurs. Nothing is
        /// removed from the XML.
        /// </summary>
        private int checkAndDeleteIfFieldAlreadyExist(XmlNode xmlNode, string strFieldName, string strFieldValue, bool bIsValueToBePasted)
        {
            int bReturn = 0;
            try
            {
                foreach (System.Xml.XmlNode xmlNodePropValue in xmlNode.ChildNodes)
                {
                    if (xmlNodePropValue.Name == "AcSmCustomPropertyValue" && xmlNodePropValue.Attributes["propname"].Value == strFieldName)
                    {
                        foreach (System.Xml.XmlNode propertiesNode in xmlNodePropValue)
                        {
                            if (propertiesNode.Name == "AcSmProp" && propertiesNode.Attributes["propname"].Value == "Value")
                            {
                                if (bIsValueToBePasted)
                                {
                                    propertiesNode.InnerText = strFieldValue;
                                }
                                bReturn = 1;
                                break;
                            }
                        }
                        // Only the first matching entry is examined; later entries with the same
                        // name are never checked.
                        return bReturn;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: checkAndDeleteIfFieldAlreadyExist() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->checkAndDeleteIfFieldAlreadyExist(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            return bReturn;
        }
        /// <summary>
        /// Adds one AcSmCustomPropertyValue, with Flags and Value children, to xmlNode for each
        /// table row unless an existing entry can take the value. For example, for row ("Revision",
        /// "C"): if Revision is in lstFieldNames and xmlNode has a Revision entry with a Value
        /// child, that entry is updated and nothing is added. If Revision is not listed, a new
        /// entry is appended even when one exists.
        /// </summary>
        public void CreatePropertyXMLTags(XmlNode xmlNode, DataTable dtTemp, string strInnerText, string strMainClsId, string strClsId, List<string> lstFieldNames, bool bIsValueToBePasted)
        {
            try
            {
                // A table built from a zero count has no rows, so nothing is written for it.
                for (int j = 0; j < dtTemp.Rows.Count; j++)
                {
                    // The || short-circuits, so checkAndDeleteIfFieldAlreadyExist runs, and may
                    // overwrite a value, only for names in lstFieldNames.
                    if (!lstFieldNames.Contains(dtTemp.Rows[j][0].ToString()) || checkAndDeleteIfFieldAlreadyExist(xmlNode, dtTemp.Rows[j][0].ToString(), dtTemp.Rows[j][1].ToString(), bIsValueToBePasted) != 1)
                    {
                        XmlElement xmlPropValue = Doc.CreateElement("AcSmCustomPropertyValue");
                        xmlPropValue.SetAttribute("clsid", strClsId);
                        xmlPropValue.SetAttribute("ID", "g" + System.Guid.NewGuid().ToString().ToUpper());
                        xmlPropValue.SetAttribute("propname", dtTemp.Rows[j][0].ToString());
                        xmlPropValue.SetAttribute("vt", "13");
                        XmlElement xmlFlags = Doc.CreateElement("AcSmProp");
                        xmlFlags.SetAttribute("propname", "Flags");
                        xmlFlags.SetAttribute("vt", "3");
                        // strInnerText becomes the Flags text: "1" for sheet-set and "2" for sheet
                        // properties in the calls above, the same codes GetOldClsIdsAndFieldNames
                        // sorts by.
                        xmlFlags.InnerText = strInnerText;
                        xmlPropValue.AppendChild(xmlFlags);
                        XmlElement xmlPropValueInner = Doc.CreateElement("AcSmProp");
                        xmlPropValueInner.SetAttribute("propname", "Value");
                        xmlPropValueInner.SetAttribute("vt", "8");
                        // With bIsValueToBePasted false the entry gets an empty Value, which is
                        // how unselected sheets receive the definition without the data.
                        string strTemp = bIsValueToBePasted ? dtTemp.Rows[j][1].ToString() : "";
                        xmlPropValueInner.InnerText = strTemp;
                        xmlPropValue.AppendChild(xmlPropValueInner);
                        xmlNode.AppendChild(xmlPropValue);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: CreatePropertyXMLTags() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->CreatePropertyXMLTags(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
    }
}
