/*
 * Reorders the subsets and sheets of the sheet-set XML held in Doc and saves the result to
 * xmlpath. UpdateXml_Sortedby_SheetNumber_And_Title receives the selected node's label and its
 * parent's label. If the label names the sheet set, it sorts the top-level subsets and sheets by
 * name or "Number - Title" key, according to blnAsc or blnDesc. It then detaches them, serializes
 * them in that order and inserts them again as one block. If the label names a subset, that
 * subset's children go to Update_XML_AcSmSubset_Changes_SheetOrder_Number_Title, which chains a
 * gathering call and an insertion call. Failures are shown in message boxes and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.ColorPicker;
using DevComponents.Editors;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.Grid.Events;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency;
using VDF = Autodesk.DataManagement.Client.Framework;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region RemoveChilds_of_Selected_AcSmSubset
        /// <summary>
        /// Pulls the named subsets and sheets out of siblingNodes and appends their XML to
        /// strNodestring. The outer loop runs over names and the inner loop over siblings, so the
        /// string follows Nodeand's order rather than document order: for Nodeand ["B","A"], B's
        /// XML comes before A's. Each match is detached from its parent. On an exception a message
        /// box is shown, and strNodestring keeps whatever was appended before the failure.
        /// </summary>
        private void RemoveChilds_of_Selected_AcSmSubset(List<string> Nodeand, dynamic siblingNodes, ref string strNodestring)
        {
            try
            {
                foreach (var itemPOP in Nodeand)
                {
                    foreach (dynamic CurrentNode in siblingNodes)
                    {
                        XmlNode CurrentNodesApecify = (XmlNode)CurrentNode;
                        // Subsets are matched by their "Name" property and sheets by their "Title"
                        // property. Any other element under siblingNodes is passed over.
                        if (CurrentNodesApecify.Name.ToString() == "AcSmSubset")
                        //Remove node of match count if it is found  below AcSmSubset and proceed with Remove only
                        {
                            foreach (var childnodesspecify in CurrentNodesApecify)
                            {
                                XmlNode childnodesApecify = (XmlNode)childnodesspecify;
                                // Children without a propname attribute are skipped. The Name
                                // value is compared by exact inner XML with no trimming, so "Plan
                                // " does not match "Plan".
                                if (childnodesApecify.Attributes["propname"] != null && childnodesApecify.Attributes["propname"].Value == "Name")
                                {
                                    if (childnodesApecify.InnerXml.ToString() == itemPOP.ToString())
                                    {
                                        strNodestring = strNodestring + CurrentNodesApecify.OuterXml.ToString(); //creating the sequnced name list and get into Function Insert_RemoveChilds_In_SelectedOrder() to create sorted nodes 
                                        CurrentNodesApecify.ParentNode.RemoveChild(CurrentNodesApecify);
                                    }
                                }
                            }
                        }
                        if (CurrentNodesApecify.Name.ToString() == "AcSmSheet")
                        {
                            foreach (var childnodesspecify in CurrentNodesApecify)
                            {
                                XmlNode childnodesApecify = (XmlNode)childnodesspecify;
                                // The Title property must sit on an AcSmProp element to count. As
                                // with subsets, the comparison is exact.
                                if (childnodesApecify.Attributes["propname"] != null
                                    && childnodesApecify.Attributes["propname"].OwnerElement.Name == "AcSmProp" 
                                    && childnodesApecify.Attributes["propname"].Value == "Title")
                                {
                                    if (childnodesApecify.InnerXml.ToString() == itemPOP.ToString())
                                    {
                                        strNodestring = strNodestring + CurrentNodesApecify.OuterXml.ToString(); //creating the sequnced name list and get into Function Insert_RemoveChilds_In_SelectedOrder() to create sorted nodes 
                                        CurrentNodesApecify.ParentNode.RemoveChild(CurrentNodesApecify);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception bdbbe)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: RemoveChilds_of_Selected_AcSmSubset() -> " + bdbbe.ToString());
            }
        }
        #endregion

        #region UpdateXml_Sortedby_SheetNumber_And_Title
        /// <summary>
        /// strNode is the selected node's label and parentNode its parent's label; both have commas
        /// stripped and are trimmed before comparing, so "Sheet Set 1," compares as "Sheet Set 1".
        /// Up to three passes run: the whole sheet set, then a subset whose parent also matches,
        /// then a subset matched by name alone. The document is saved even when nothing matched. An
        /// exception skips the save.
        /// </summary>
        public void UpdateXml_Sortedby_SheetNumber_And_Title(string strNode = "", string parentNode = "")
        {
            // inSheets marks that strNode named the sheet set, which skips the subset pass.
            // isParentSet marks that a pass matched; it guards the reinsertion and the third pass.
            bool inSheets = false, isParentSet = false;
            xmlUpdated = false;   // set when the second pass handles the subset; the third pass then does not run

            try
            {
                // The leading ".//" makes each list include properties at any depth: those of the
                // sheet set, of every subset, and of every sheet.
                XmlNodeList lstprojName       = Doc.SelectNodes(".//AcSmSheetSet/AcSmProp");
                XmlNodeList matchupachsubset  = Doc.SelectNodes(".//AcSmSubset/AcSmProp");
                XmlNodeList matchupachsheetset = Doc.SelectNodes(".//AcSmSheet/AcSmProp");
                // Maps each sort key to its kind: _Sheet for a subset name, _File for a sheet key.
                // Add throws on a repeated key, so two top-level subsets or sheets with the same
                // key send the method to the catch block. That happens before any node is moved
                // and before saving.
                Dictionary<String, String> getlistSortorder = new Dictionary<String, String>();
                string strxml = string.Empty;
                string getSheetName = string.Empty;

                if (!inSheets)
                {
                    foreach (XmlNode node in lstprojName)
                    {
                        if (strNode.Replace(",", "").Trim() == node.InnerXml.ToString().Trim())
                        {
                            inSheets = true; isParentSet = true;
                            XmlNodeList lstSubset = Doc.SelectNodes(".//AcSmSheetSet/AcSmSubset");
                            XmlNodeList lstSheet = Doc.SelectNodes(".//AcSmSheetSet/AcSmSheet");

                            //FOR SORTING SELECTED SHEET THROUGH Sheet # and Title
                            foreach (XmlNode node1 in matchupachsubset)
                            {
                                // A property whose grandparent is not an AcSmSubset belongs to a
                                // subset that is not nested in another subset. Only those subset
                                // names are added.
                                if (node1.Attributes["propname"].Value.ToString() == "Name" && (node1.ParentNode.ParentNode.Name.ToString() != "AcSmSubset"))//If it equal to Subset then it is not sheet and get into insert selected Subset the sorted way
                                {
                                    getlistSortorder.Add(node1.InnerText.ToString(), _Sheet);
                                }
                            }
                            //FOR SORTING SELECTED SHEET THROUGH Sheet # and Title

                            //FOR SORTING CHILD SHEET ORDER//
                            foreach (XmlNode item in lstSheet)
                            {
                                // Reset for each sheet so one sheet's key does not run into the
                                // next.
                                getSheetName = string.Empty;
                                foreach (XmlNode childnode in item.ChildNodes)
                                {
                                    // Number and Title values are joined with " - " in the order
                                    // they appear among the sheet's children: Number "A-101"
                                    // before Title "Plan" gives "A-101 - Plan". A sheet with
                                    // neither property gets an empty key, is left out and stays
                                    // where it is.
                                    if (childnode.Attributes["propname"] != null && (childnode.Attributes["propname"].Value.ToString() == "Title" || childnode.Attributes["propname"].Value.ToString() == "Number")
                                        )//Checking if the nodes are from Sheet
                                    {
                                        if (childnode.ParentNode.ParentNode.Name.ToString() != "AcSmSubset")//If it equal to subset then it is not sheet and get into insert selected Subset the sorted way
                                        {
                                            if (!String.IsNullOrEmpty(getSheetName))
                                                getSheetName = getSheetName + " - " + childnode.InnerXml.ToString();//Getting Sheet no
                                            else
                                                getSheetName = childnode.InnerXml.ToString();//Getting Sheet no
                                        }
                                    }
                                }
                                if (!String.IsNullOrEmpty(getSheetName))
                                {
                                    getlistSortorder.Add(getSheetName, _File);
                                }
                            }
                            //FOR SORTING CHILD SHEET ORDER//


                            if (blnAsc)//Get the SORTED WAIT ORDERBY ASC
                            {
                                // The default string comparer orders the whole key, with subsets
                                // and sheets mixed together, and compares digits character by
                                // character, so "A-10 - X" precedes "A-2 - Y". Entries are
                                // re-added in sorted order and walked below in enumeration order.
                                // With neither flag set they stay as collected: subsets first,
                                // then sheets.
                                var sorted = getlistSortorder.OrderBy(P => P.Key);
                                getlistSortorder = new Dictionary<string, string>();
                                foreach (var dicitem in sorted)
                                {
                                    getlistSortorder.Add(dicitem.Key, dicitem.Value);
                                }
                            }
                            else if (blnDesc)//Get the SORTED WAIT ORDERBY DESC
                            {
                                var sorted = getlistSortorder.OrderByDescending(P => P.Key);
                                getlistSortorder = new Dictionary<string, string>();
                                foreach (var dicitem in sorted)
                                {
                                    getlistSortorder.Add(dicitem.Key, dicitem.Value);
                                }
                            }
                            // For each key in turn the matching node is detached and its XML is
                            // appended to strxml, so strxml lists the nodes in sorted order.
                            foreach (KeyValuePair<String, String> item in getlistSortorder)
                            {
                                if (item.Value == _Sheet)
                                {
                                    // A top-level subset matches when any of its children has
                                    // inner XML equal to the key, not only its Name property.
                                    foreach (XmlNode node1 in lstSubset)
                                    {
                                        foreach (var item1 in node1.ChildNodes)
                                        {
                                            string valuegetinnerxml = ((XmlNode)item1).InnerXml.ToString();
                                            if (item.Key == valuegetinnerxml)
                                            {
                                                node1.ParentNode.RemoveChild(node1);
                                                strxml += node1.OuterXml.ToString();//creating the sequnced name list 
                                            }
                                        }
                                    }
                                }
                                else if (item.Value == _File)
                                {
                                    // The key is reset for each sheet in lstSheet and is built from
                                    // that sheet's own properties only.
                                    foreach (XmlNode node1 in lstSheet)
                                    {
                                        // Rebuilds the key exactly as during collection so it can
                                        // be compared with the dictionary key.
                                        getSheetName = string.Empty;
                                        foreach (XmlNode childnode in node1.ChildNodes)
                                        {
                                            if (childnode.Attributes["propname"] != null && (childnode.Attributes["propname"].Value.ToString() == "Title" || childnode.Attributes["propname"].Value.ToString() == "Number")
                                                  )//Checking if the nodes are from Sheet
                                            {
                                                // Once node1 is detached its ParentNode is null, so
                                                // its remaining children fail this check. That keeps
                                                // the same sheet from being removed and appended a
                                                // second time.
                                                if (childnode.ParentNode.ParentNode != null)
                                                {
                                                    if (childnode.ParentNode.ParentNode.Name.ToString() != "AcSmSubset")
                                                    {
                                                        if (!String.IsNullOrEmpty(getSheetName))
                                                            getSheetName = getSheetName + " - " + childnode.InnerXml.ToString();//Getting Sheet title
                                                        else
                                                            getSheetName = childnode.InnerXml.ToString();//Getting Sheet title
                                                    }
                                                    // The comparison runs after each Number or Title
                                                    // child is read. A key built from a single property
                                                    // therefore matches as soon as that property is
                                                    // seen.
                                                    if (item.Key == getSheetName)
                                                    {
                                                        node1.ParentNode.RemoveChild(node1);
                                                        strxml += node1.OuterXml.ToString();//creating the sequnced name list 
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Only the first sheet-set property whose text equals strNode is
                            // handled.
                            break;
                        }
                    }
                    if (isParentSet)
                    {
                        // The sorted XML goes back directly after AcSmViewCategories, or at the
                        // end of AcSmSheetSet when it has none.
                        XmlNode singleNode = Doc.SelectSingleNode(".//AcSmSheetSet");
                        XmlNode getnextsibling = null;
                        foreach (XmlNode itemnode in singleNode.ChildNodes)
                        {
                            if (itemnode.Name == "AcSmViewCategories")
                            {
                                getnextsibling = itemnode;
                                XmlDocumentFragment xmlFragment = Doc.CreateDocumentFragment();
                                // Parsing strxml into a fragment recreates the sorted nodes inside
                                // Doc. An empty strxml inserts nothing.
                                xmlFragment.InnerXml = strxml;
                                singleNode.InsertAfter(xmlFragment, getnextsibling);
                                break;
                            }
                        }
                        if (getnextsibling == null)
                        {
                            XmlDocumentFragment xmlFragment = Doc.CreateDocumentFragment();
                            xmlFragment.InnerXml = strxml;
                            singleNode.AppendChild(xmlFragment);
                        }
                    }
                }
                // Second pass, where strNode names a subset. The parent check compares parentNode
                // with the inner text of the second child node of the element that holds the
                // subset. This way a subset with the same name under another parent does not
                // match.
                if (!inSheets)
                {
                    List<string> getsubsetOrderlist = new List<string>();
                    foreach (XmlNode node1 in matchupachsubset)
                    {
                        if (strNode.Replace(",", "").Trim() == node1.InnerXml.ToString().Trim() &&
                            parentNode.Replace(",", "").Trim() == node1.ParentNode.ParentNode.FirstChild.NextSibling.InnerText.ToString())
                        {
                            isParentSet = true;

                            // Collects the text of every property except Desc from sheets whose
                            // holding element's first AcSmProp equals strNode, that is, sheets
                            // directly inside a subset with that name.
                            foreach (XmlNode item in matchupachsheetset)
                            {
                                if (item.Attributes["propname"].Value.ToString().Trim() != "Desc" && item.ParentNode.ParentNode.SelectSingleNode("AcSmProp").InnerXml.ToString() == strNode.Replace(",", "").Trim())
                                {
                                    getsubsetOrderlist.Add(item.InnerXml.ToString());
                                }
                            }

                            if (getsubsetOrderlist.Count > 0)
                            {
                                if (blnAsc)//Get the SORTED WAIT ORDERBY ASC
                                {
                                    using (NaturalSort nc = new NaturalSort())
                                    {
                                        getsubsetOrderlist.Sort(nc);
                                    }
                                }
                                else if (blnDesc)
                                {
                                    using (NaturalSort nc = new NaturalSort())
                                    {
                                        getsubsetOrderlist.Sort(nc);
                                        getsubsetOrderlist.Reverse();
                                    }
                                }

                                string Namebkp = string.Empty;
                                // node1's parent is the matched AcSmSubset, so its own children
                                // are handed over. strxml is still empty because the sheet-set
                                // branch did not run. isParentSet goes by ref and the callee may
                                // change it.
                                Update_XML_AcSmSubset_Changes_SheetOrder_Number_Title(node1.ParentNode.ChildNodes, strNode, parentNode, strxml, Namebkp, ref isParentSet);
                                // Setting xmlUpdated keeps the third pass from handling the same
                                // selection again, whatever the callee left in isParentSet.
                                xmlUpdated = true;
                                break;
                            }
                            else
                            {
                                string getsheetstring = string.Empty;
                                Update_XML_AcSmSubset_Changes_SheetOrder_Number_Title(node1.ParentNode.ChildNodes, strNode, parentNode, strxml, getsheetstring, ref isParentSet);
                                xmlUpdated = true;
                                break;
                            }
                        }
                    }
                }
                // Third pass: the subset is matched by name only, ignoring parentNode, and the
                // first match is used. It runs only when neither earlier pass matched.
                if (!isParentSet && !xmlUpdated)
                {
                    List<string> getsubsetOrderlist = new List<string>();
                    foreach (XmlNode node1 in matchupachsubset)
                    {
                        if (strNode.Replace(",", "").Trim() == node1.InnerXml.ToString().Trim())
                        {
                            isParentSet = true;

                            foreach (XmlNode item in matchupachsheetset)
                            {
                                if (item.Attributes["propname"].Value.ToString().Trim() != "Desc" && item.ParentNode.ParentNode.SelectSingleNode("AcSmProp").InnerXml.ToString() == strNode.Replace(",", "").Trim())
                                {
                                    getsubsetOrderlist.Add(item.InnerXml.ToString());
                                }
                            }

                            string Namebkp = string.Empty;
                            Update_XML_AcSmSubset_Changes_SheetOrder_Number_Title(node1.ParentNode.ChildNodes, strNode, parentNode, strxml, Namebkp, ref isParentSet);
                            break;
                        }
                    }
                }

                // Reached whenever no exception occurred, including when no pass matched.
                SaveXMLDoc(Doc, xmlpath, false); //save it
                    
            }
            catch (Exception abe)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: UpdateXml_Sortedby_SheetNumber_And_Title() -> " + abe.ToString());
            }
        }
        #endregion

        #region Update_XML_AcSmSubset_Changes_SheetOrder_Number_Title if selected node is not Subset
        /// <summary>
        /// strxml and getSheetName go by ref to GetNodeAll_SheetOrder_Number_Title, and their
        /// resulting values are then passed to Insert_RemoveChilds_In_SelectedOrder_Number_Title.
        /// The second call therefore sees what the first produced. strxml is a local copy, so
        /// changes to it do not reach the caller, while isSheetSet writes back to the caller's
        /// flag. If the first call throws, the second is skipped and a message box is shown.
        /// </summary>
        private void Update_XML_AcSmSubset_Changes_SheetOrder_Number_Title(dynamic siblingNodes, string strNode, string parentNode, string strxml, string getSheetName, ref bool isSheetSet)
        {
            try
            {
                GetNodeAll_SheetOrder_Number_Title(siblingNodes, strNode, parentNode, ref strxml, ref getSheetName);
                Insert_RemoveChilds_In_SelectedOrder_Number_Title(siblingNodes, getSheetName, strxml, ref isSheetSet, strNode);
            }
            catch (Exception cdb)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: UpdateXml_Sortedby_SheetNumber_And_Title() -> " + cdb.ToString());
            }
        }
        #endregion

        #region Update_XML_AcSmSubset_Changes_SheetOrder_Sheet_Title if selected node is not Subset
        /// <summary>
        /// The same two-step chain, but gathering with GetNodeAll; the insertion step is shared
        /// with the Number/Title variant.
        /// </summary>
        private void Update_XML_AcSmSubset_Changes_SheetOrder_Sheet_Title(dynamic siblingNodes, string strNode, string parentNode, string strxml, string getSheetName, ref bool isSheetSet)
        {
            try
            {
                GetNodeAll(siblingNodes, strNode, parentNode, ref strxml, ref getSheetName);
                Insert_RemoveChilds_In_SelectedOrder_Number_Title(siblingNodes, getSheetName, strxml, ref isSheetSet, strNode);
            }
            catch (Exception cdd)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: UpdateXml_Sortedby_SheetNumber_And_Title() -> " + cdd.ToString());
            }
        }
        #endregion
    }
}
