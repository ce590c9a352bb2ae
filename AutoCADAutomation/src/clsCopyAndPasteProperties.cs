using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace AutoCADAutomation
{
    /// <summary>
    /// Holds the DataTables that copy and paste move between grids, one table per property group.
    /// Form1 reassigns every field to a new empty table when a set is closed.
    /// The sheet tables dtSheetProperties and dtSheetCustomProperties, the tree advTreeCopyPaste,
    /// strDstPathNamePaste and the look-up of a copied value by its localized name come from
    /// ClsSheetIndexingPast. PasteProperties writes the copied values into the sheet set XML.
    /// </summary>
    public class clsCopyAndPasteProperties : ClsSheetIndexingPast
    {
         public DataTable dtSheetSetProp = new DataTable();
         public DataTable dtProjectControl = new DataTable();
         public DataTable dtSheetCustom = new DataTable();
         public DataTable dtSheetCreation = new DataTable();
         public DataTable dtSheetSetCustom = new DataTable();
         public DataTable dtSubsetProperties = new DataTable();

        /// <summary>
        /// Resource key of each sheet grid row that is pasted, then the propname it is written to,
        /// then the older propname that is written in place when the sheet holds that one instead.
        /// Path and layout rows are not pasted: they belong to one drawing.
        /// </summary>
        private static readonly string[,] SheetPropNames =
        {
            { "SheetTitle", "Title", "Title" },
            { "SheetNumber", "Number", "Number" },
            { "description", "Desc", "Description" },
            { "revisionNumber", "RevisionNumber", "RevisionNumber" },
            { "revisionDate", "RevisionDate", "RevisionDate" },
            { "purpose", "IssuePurpose", "Purpose" },
            { "category", "Category", "Category" }
        };

        /// <summary>
        /// Sheet set and project control rows, by the labels the paste from another sheet set uses
        /// (SSMPropEditor.CreateNewTagsToPasteProperties), and the AcSmProp under AcSmSheetSet each
        /// is written to.
        /// </summary>
        private static readonly Dictionary<string, string> SheetSetPropNames = new Dictionary<string, string>
        {
            { "Description", "Desc" },
            { "Project name", "ProjectName" },
            { "Project number", "ProjectNumber" },
            { "Project phase", "ProjectPhase" },
            { "Project milestone", "ProjectMilestone" }
        };

        /// <summary>
        /// Writes the copied values onto the nodes selected in advTreeCopyPaste: sheet rows
        /// (dtSheetProperties, dtSheetCustomProperties) onto each selected sheet, subset rows
        /// (dtSubsetProperties) onto each selected subset, and sheet set rows (dtSheetSetProp,
        /// dtProjectControl, dtSheetSetCustom, dtSheetCustom) onto the sheet set when its root node
        /// is selected. A value equal to the "varies" text is not written. Custom properties that a
        /// sheet lacks are added only after the user agrees; at the sheet set they are added
        /// directly, as the paste from another sheet set does. dtSheetCreation (sheet storage
        /// location and template) is not written, like the path rows of sheets.
        /// </summary>
        /// <param name="XmlDoc"></param> Current XML
        /// <param name="dtsAllSheetData"></param> Tables of the selected sheets (not needed here: the XML is read directly)
        /// <param name="gridShtCustom"></param> Sheet custom property grid of the sheet set
        /// <param name="gridShtSetCustom"></param> Sheet set custom property grid
        /// <param name="gridSheet"></param> Sheet property grid
        /// <param name="gridSheetCustom"></param> Sheet custom property grid
        /// <param name="gridSubset"></param> Subset property grid, showing the selected subsets
        public void PasteProperties(XmlDocument XmlDoc, DataSet dtsAllSheetData, Xceed.Grid.GridControl gridShtCustom, Xceed.Grid.GridControl gridShtSetCustom,
                                    Xceed.Grid.GridControl gridSheet, Xceed.Grid.GridControl gridSheetCustom, Xceed.Grid.GridControl gridSubset)
        {
            List<string> lstSheetIds = new List<string>();
            List<string> lstSubsetIds = new List<string>();
            bool bSheetSetSelected = false;
            foreach (DevComponents.AdvTree.Node N in this.advTreeCopyPaste.SelectedNodes)
            {
                TreeTagItem tItem = N.Tag as TreeTagItem;
                if (N.ImageIndex == 0)
                {
                    bSheetSetSelected = true;
                }
                else if (tItem == null)
                {
                    continue;
                }
                else if (N.ImageIndex == 1)
                {
                    lstSubsetIds.Add(tItem.UniqueId);
                }
                else if (N.ImageIndex == 2 || N.ImageIndex == 14)
                {
                    lstSheetIds.Add(tItem.UniqueId);
                }
            }
            string strVaries = m_ResourceManager.GetString("varies");

            // Sheets
            List<XmlNode> lstMissingOwners = new List<XmlNode>();
            List<DataRow> lstMissingRows = new List<DataRow>();
            List<string> lstMissingNames = new List<string>();
            foreach (XmlNode xmlSheet in XmlDoc.SelectNodes(".//AcSmSheet"))
            {
                if (xmlSheet.Attributes["ID"] == null || !lstSheetIds.Contains(xmlSheet.Attributes["ID"].Value.Trim()))
                {
                    continue;
                }
                for (int i = 0; i < SheetPropNames.GetLength(0); i++)
                {
                    string strValue = GetPropertyValue(m_ResourceManager.GetString(SheetPropNames[i, 0]), this.dtSheetProperties);
                    if (this.strPropertyNameFromCopy == string.Empty || strValue == strVaries)
                    {
                        continue;
                    }
                    XmlNode xmlProp = FindProp(xmlSheet, SheetPropNames[i, 1]) ?? FindProp(xmlSheet, SheetPropNames[i, 2]);
                    if (xmlProp == null)
                    {
                        xmlProp = AddProp(XmlDoc, xmlSheet, SheetPropNames[i, 1], "8");
                    }
                    xmlProp.InnerText = strValue;
                }
                // "Include for publish" is shown as yes or no; no is stored as DoNotPlot -1, yes by
                // having no DoNotPlot, as the save of the sheet grid does.
                string strPublish = GetPropertyValue(m_ResourceManager.GetString("Includeforpublish"), this.dtSheetProperties);
                if (this.strPropertyNameFromCopy != string.Empty)
                {
                    XmlNode xmlDoNotPlot = FindProp(xmlSheet, "DoNotPlot");
                    if (strPublish == m_ResourceManager.GetString("no"))
                    {
                        if (xmlDoNotPlot == null)
                        {
                            xmlDoNotPlot = AddProp(XmlDoc, xmlSheet, "DoNotPlot", "2");
                        }
                        xmlDoNotPlot.InnerText = "-1";
                    }
                    else if (strPublish == m_ResourceManager.GetString("yes") && xmlDoNotPlot != null)
                    {
                        xmlSheet.RemoveChild(xmlDoNotPlot);
                    }
                }
                foreach (DataRow row in this.dtSheetCustomProperties.Rows)
                {
                    if (row[1].ToString() == strVaries)
                    {
                        continue;
                    }
                    if (!SetCustomValue(XmlDoc, xmlSheet, row[0].ToString(), row[1].ToString()))
                    {
                        lstMissingOwners.Add(xmlSheet);
                        lstMissingRows.Add(row);
                        if (!lstMissingNames.Contains(row[0].ToString()))
                        {
                            lstMissingNames.Add(row[0].ToString());
                        }
                    }
                }
            }
            if (lstMissingNames.Count > 0)
            {
                if (DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("PropertyNotExist") + " '" + string.Join(", ", lstMissingNames) + "'" + m_ResourceManager.GetString("DoYouWantPasteAnyway"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    for (int i = 0; i < lstMissingRows.Count; i++)
                    {
                        AddCustomValue(XmlDoc, lstMissingOwners[i], lstMissingRows[i][0].ToString(), lstMissingRows[i][1].ToString(), "2");
                    }
                }
            }

            // Subsets: the copied rows are put into the subset grid, which shows the selected
            // subsets, and the grid is saved to them the same way Apply saves it.
            if (lstSubsetIds.Count > 0 && gridSubset != null && gridSubset.DataRows.Count > 0 && this.dtSubsetProperties.Rows.Count > 0)
            {
                foreach (DataRow row in this.dtSubsetProperties.Rows)
                {
                    foreach (Xceed.Grid.DataRow gridRow in gridSubset.DataRows)
                    {
                        if (Convert.ToString(gridRow.Cells[0].Value) == row[0].ToString())
                        {
                            gridRow.Cells[1].Value = row[1].ToString();
                            break;
                        }
                    }
                }
                clsShowSubsetProperties.SaveSubsetProperties(XmlDoc, gridSubset, lstSubsetIds);
            }

            // Sheet set
            XmlNode xmlSheetSet = XmlDoc.SelectSingleNode(".//AcSmSheetSet");
            if (bSheetSetSelected && xmlSheetSet != null)
            {
                foreach (DataTable dtSheetSet in new DataTable[] { this.dtSheetSetProp, this.dtProjectControl })
                {
                    foreach (DataRow row in dtSheetSet.Rows)
                    {
                        if (!SheetSetPropNames.ContainsKey(row[0].ToString()) || row[1].ToString() == strVaries)
                        {
                            continue;
                        }
                        string strPropName = SheetSetPropNames[row[0].ToString()];
                        XmlNode xmlProp = FindProp(xmlSheetSet, strPropName);
                        if (xmlProp == null)
                        {
                            xmlProp = AddProp(XmlDoc, xmlSheetSet, strPropName, "8");
                        }
                        xmlProp.InnerText = row[1].ToString();
                    }
                }
                // Flags 1 marks a custom property of the sheet set, 2 one that its sheets carry.
                foreach (DataRow row in this.dtSheetSetCustom.Rows)
                {
                    if (!SetCustomValue(XmlDoc, xmlSheetSet, row[0].ToString(), row[1].ToString()))
                    {
                        AddCustomValue(XmlDoc, xmlSheetSet, row[0].ToString(), row[1].ToString(), "1");
                    }
                }
                foreach (DataRow row in this.dtSheetCustom.Rows)
                {
                    if (!SetCustomValue(XmlDoc, xmlSheetSet, row[0].ToString(), row[1].ToString()))
                    {
                        AddCustomValue(XmlDoc, xmlSheetSet, row[0].ToString(), row[1].ToString(), "2");
                    }
                }
            }

            SSMPropEditor.bSave = true;
        }

        /// <summary>
        /// The first AcSmProp child of xmlOwner with that propname, or null.
        /// </summary>
        private static XmlNode FindProp(XmlNode xmlOwner, string strPropName)
        {
            foreach (XmlNode xmlChild in xmlOwner.ChildNodes)
            {
                if (xmlChild.Name == "AcSmProp" && xmlChild.Attributes["propname"] != null && xmlChild.Attributes["propname"].Value == strPropName)
                {
                    return xmlChild;
                }
            }
            return null;
        }

        private static XmlNode AddProp(XmlDocument XmlDoc, XmlNode xmlOwner, string strPropName, string strVt)
        {
            XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
            xmlElement.SetAttribute("propname", strPropName);
            xmlElement.SetAttribute("vt", strVt);
            xmlOwner.AppendChild(xmlElement);
            return xmlElement;
        }

        /// <summary>
        /// Writes the value of the custom property named strName in the AcSmCustomPropertyBag of
        /// xmlOwner, adding its Value child when it has none. False when the property is not there.
        /// </summary>
        private static bool SetCustomValue(XmlDocument XmlDoc, XmlNode xmlOwner, string strName, string strValue)
        {
            foreach (XmlNode xmlBag in xmlOwner.ChildNodes)
            {
                if (xmlBag.Name != "AcSmCustomPropertyBag")
                {
                    continue;
                }
                foreach (XmlNode xmlCustom in xmlBag.ChildNodes)
                {
                    if (xmlCustom.Name == "AcSmCustomPropertyValue" && xmlCustom.Attributes["propname"] != null && xmlCustom.Attributes["propname"].Value == strName)
                    {
                        XmlNode xmlValue = FindProp(xmlCustom, "Value") ?? AddProp(XmlDoc, xmlCustom, "Value", "8");
                        xmlValue.InnerText = strValue;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Appends a custom property with its Flags and Value to the AcSmCustomPropertyBag of
        /// xmlOwner, creating the bag when there is none, with the clsids the program writes
        /// everywhere else.
        /// </summary>
        private static void AddCustomValue(XmlDocument XmlDoc, XmlNode xmlOwner, string strName, string strValue, string strFlags)
        {
            XmlNode xmlBag = null;
            foreach (XmlNode xmlChild in xmlOwner.ChildNodes)
            {
                if (xmlChild.Name == "AcSmCustomPropertyBag")
                {
                    xmlBag = xmlChild;
                    break;
                }
            }
            if (xmlBag == null)
            {
                XmlElement xmlNewBag = XmlDoc.CreateElement("AcSmCustomPropertyBag");
                xmlNewBag.SetAttribute("clsid", "g4D103908-8C86-4D95-BBF4-68B9A7B00731");
                xmlNewBag.SetAttribute("ID", "g" + Guid.NewGuid().ToString().ToUpper());
                xmlNewBag.SetAttribute("propname", "CustomPropertyBag");
                xmlNewBag.SetAttribute("vt", "13");
                xmlOwner.AppendChild(xmlNewBag);
                xmlBag = xmlNewBag;
            }
            XmlElement xmlCustom = XmlDoc.CreateElement("AcSmCustomPropertyValue");
            xmlCustom.SetAttribute("clsid", "g8D22A2A4-1777-4D78-84CC-69EF741FE954");
            xmlCustom.SetAttribute("ID", "g" + Guid.NewGuid().ToString().ToUpper());
            xmlCustom.SetAttribute("propname", strName);
            xmlCustom.SetAttribute("vt", "13");
            xmlBag.AppendChild(xmlCustom);
            AddProp(XmlDoc, xmlCustom, "Flags", "3").InnerText = strFlags;
            AddProp(XmlDoc, xmlCustom, "Value", "8").InnerText = strValue;
        }
    }
}
