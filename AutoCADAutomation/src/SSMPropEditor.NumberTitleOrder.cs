/*
 * Reorders sheet-set XML by display key. The sibling subsets or sheets after a dragged node are
 * collected and naturally sorted, then removed from Doc in that order while their markup is
 * appended to one string. GetNodeAll_SheetOrder_Number_Title builds the keys and calls
 * RemoveChilds_of_Selected_AcSmSubset_SheetOrder_Number_Title, which fills the ref string
 * strNodestring in sorted order. Insert_RemoveChilds_In_SelectedOrder_Number_Title parses such
 * text as a fragment and puts it back, so the nodes come back in the new order. The lookup helpers
 * find the dragged node's sibling list and set getSheetName, which decides whether subsets or
 * sheets are handled. Form fields such as Doc, _Key, blnAsc and blnDesc carry state between these
 * calls, and each XML method shows errors in a message box instead of throwing.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using DevComponents.Editors;
using DevComponents.Editors.ComboTree;
using DevComponents.Editors.DateTimeAdv;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {

        /// <summary>
        /// Walks the sibling nodes in siblingNodes and gathers the display keys of every AcSmSubset and
        /// AcSmSheet that comes after the node whose Name equals strNode, sorts those keys, then
        /// hands them to RemoveChilds_of_Selected_AcSmSubset_SheetOrder_Number_Title. getSheetName
        /// gets the element name of the first matching child, and strNodestring collects the
        /// removed XML.
        /// </summary>
        private void GetNodeAll_SheetOrder_Number_Title(Object siblingNodes, string strNode, string parentNode, ref string strNodestring, ref string getSheetName)
        {
            // blnnode turns true on the sibling whose Name property matches strNode and never
            // turns back, so every later sibling is considered; isfilefound makes getSheetName
            // record only the first AcSmSubset or AcSmSheet seen after that point.
            bool blnnode = false;
            // Maps each display key to its tag, _Sheet for subsets and _File for sheets; keys must
            // be distinct, so a later sibling with an equal key makes Add throw, the inner catch
            // swallows it, and only the first one is kept.
            Dictionary<string, string> dictSheetName = new Dictionary<string, string>();
            List<string> lstNumber = new List<string>();
            bool isfilefound = false;
            try
            {
                // siblingNodes is typed as Object and must be enumerable as XmlNode items; any other
                // type fails the cast and ends up in the outer catch.
                foreach (XmlNode xn in (IEnumerable)siblingNodes)
                {
                    // Attributes is null for non-element nodes such as text or comments; this test
                    // sits outside the inner try, so such a sibling throws to the outer catch and
                    // the whole reorder is abandoned.
                    if (xn.Attributes["propname"] != null)
                    {
                        // Commas are stripped and ends trimmed from strNode only, e.g. "A-101, "
                        // becomes "A-101", while InnerXml is compared as it stands, so whitespace
                        // around the text in the XML prevents a match.
                        if (xn.Attributes["propname"].Value == "Name" && xn.InnerXml.ToString() == strNode.Replace(",", "").Trim())
                        {
                            blnnode = true;
                        }
                    }
                    // Any exception inside this block, such as a child without attributes or a
                    // duplicate key, skips the rest of the current sibling; the catch keeps
                    // blnnode true so collection goes on with the next sibling.
                    try
                    {
                        if (blnnode)
                        {
                            if (xn.Name.ToString() == "AcSmSubset" || xn.Name.ToString() == "AcSmSheet")
                            {
                                if (!isfilefound)
                                {
                                    // getSheetName picks the branch taken later by the remove and
                                    // insert steps, so a mix of subsets and sheets is handled as
                                    // whichever kind came first.
                                    getSheetName = xn.Name.ToString();
                                    isfilefound = true;
                                }

                                string strSheet = string.Empty;
                                int countNo = 0;
                                int countTitle = 0;
                                string strTitle = string.Empty;
                                string strNumber = string.Empty;
                                string lastNumber = string.Empty;
                                string strNodepath = string.Empty;
                                // Children are scanned in document order; for a subset only its
                                // Name property is used, for a sheet the Title and Number
                                // properties build the key.
                                foreach (XmlNode xypnode in xn)
                                {
                                    if (xn.Name.ToString() == "AcSmSubset" && xypnode.Attributes["propname"] != null)
                                    {
                                        if (xypnode.Attributes["propname"].Value == "Name")
                                        {

                                            // The subset's Name text is the key and _Sheet its
                                            // tag; _Key is a shared field and still holds _Sheet
                                            // when the later Add for this sibling runs.
                                            dictSheetName.Add(xypnode.InnerXml.ToString(), _Sheet);
                                            _Key = _Sheet;
                                        }
                                    }

                                    if (xn.Name.ToString() == "AcSmSheet" && xypnode.Attributes["propname"] != null)
                                    {
                                        if (xypnode.Attributes["propname"].Value == "Title" || xypnode.Attributes["propname"].Value == "Number")
                                        {
                                            // countTitle closes this branch after the first Title
                                            // property, so a sheet with two Title properties is
                                            // keyed by the first one only.
                                            if (countTitle == 0)
                                            {
                                                if (xypnode.Attributes["propname"].Value == "Title")
                                                {
                                                    if (!string.IsNullOrEmpty(strTitle))
                                                        strTitle = strTitle + " - " + xypnode.InnerXml.ToString();
                                                    else
                                                        strTitle = xypnode.InnerXml.ToString();
                                                    countTitle++;
                                                }
                                            }//end if(countTitle == 0)

                                            if (xypnode.Attributes["propname"].Value == "Number")
                                            {

                                                // All Number values are joined with commas so that
                                                // only the last one is kept further down.
                                                countNo += 1;
                                                if (!string.IsNullOrEmpty(strNumber))
                                                {
                                                    strNumber = strNumber + "," + xypnode.InnerXml.ToString();

                                                }
                                                else
                                                {
                                                    strNumber = xypnode.InnerXml.ToString();

                                                }

                                            }//end if(xypnode.Attributes["propname"].Value == "Number")


                                            // _Key switches to _File only when the sheet has a
                                            // Title or Number; a sheet with neither keeps whatever
                                            // tag _Key held from an earlier sibling.
                                            _Key = _File;
                                        }

                                    }//if (xn.Name.ToString() == "AcSmSheet" && xypnode.Attributes["propname"] != null)

                                }//end foreach (XmlNode xypnode in xn)

                                if (!string.IsNullOrEmpty(strNumber))
                                {

                                    // Example: Number properties "A1" then "A2" give "A1,A2" and
                                    // lastNumber "A2"; a single Number "1,5" is split too, giving
                                    // "5".
                                    string[] strNo = strNumber.Split(',');
                                    lastNumber = strNo[strNo.Length - 1];
                                }


                                // Key forms: Number "A2" and Title "Plan" give "A2 - Plan"; with
                                // only one of them the key is that value alone; with neither
                                // strSheet stays empty.
                                if (!string.IsNullOrEmpty(strTitle) && !string.IsNullOrEmpty(lastNumber))
                                {
                                    strSheet = lastNumber + " - " + strTitle;
                                }
                                else if (!(string.IsNullOrEmpty(strTitle) && string.IsNullOrEmpty(lastNumber)))
                                {
                                    if (string.IsNullOrEmpty(strTitle))
                                        strSheet = lastNumber;
                                    else if (string.IsNullOrEmpty(lastNumber))
                                        strSheet = strTitle;
                                }

                                // For a subset strSheet is still empty, so the first subset adds
                                // the empty key; each later subset hits a duplicate here and
                                // throws into the inner catch, after its Name key was already
                                // stored.
                                dictSheetName.Add(strSheet, _Key);


                            }//end if (xn.Name.ToString() == "AcSmSubset" || xn.Name.ToString() == "AcSmSheet")

                        }//end if(blnnode)
                    }
                    catch
                    {
                        blnnode = true;
                    }
                }

                foreach (KeyValuePair<string, string> kvp in dictSheetName)
                {
                    // Empty keys come from subsets and from sheets with neither Title nor Number;
                    // they are left out of the sort and so are never removed or moved.
                    if (kvp.Key != "")
                    {
                        lstNumber.Add(kvp.Key);
                    }
                }

                // Both branches sort ascending. With blnDesc set and blnAsc clear, the sorted list
                // is then reversed.
                if (blnAsc)
                {
                    // NaturalSort serves as the IComparer<string> for List.Sort and is disposed
                    // right after the sort.
                    using (NaturalSort objNaturalSort = new NaturalSort())
                    {
                        lstNumber.Sort(objNaturalSort);
                    }

                }
                else
                {
                    using (NaturalSort objNaturalSort = new NaturalSort())
                    {

                        lstNumber.Sort(objNaturalSort);
                        if (blnDesc)
                            lstNumber.Reverse();


                    }
                }

                // The rebuilt dictionary keeps insertion order here because it is only added to.
                // Every entry keeps the tag it was collected with, so subsets and sheets are still
                // told apart by their tag.
                Dictionary<string, string> dictSheetTag = dictSheetName;
                dictSheetName = new Dictionary<string, string>();
                for (int i = 0; i < lstNumber.Count; i++)
                {
                    // Every key in lstNumber came from dictSheetTag, so this lookup cannot miss;
                    // the new dictionary holds the same pairs, added in sorted order.
                    dictSheetName.Add(lstNumber[i], dictSheetTag[lstNumber[i]]);
                }




              // The order of dictSheetName is the order in which nodes are removed and their XML
              // appended to strNodestring.
              RemoveChilds_of_Selected_AcSmSubset_SheetOrder_Number_Title(dictSheetName,siblingNodes,ref strNodestring,getSheetName,strNode);
            }
            catch (Exception ex)
            {

                // The callee catches its own errors, so anything caught here happened before any
                // node was removed, and Doc and strNodestring are unchanged.
                MessageBoxEx.Show("Error Occured: GetNodeAll_SheetOrder_Number_Title() -> " + ex.ToString());

            }

        }
        /// <summary>
        /// Removes the nodes named in NodeName_Pair from Doc in the dictionary's order and appends
        /// each removed node's OuterXml to strNodestring, so the string lists them in that order.
        /// Subset entries tagged _Sheet are found among siblingNodes by a child whose text equals
        /// the key. Sheet entries tagged _File are found by rebuilding each candidate sheet's key
        /// the same way GetNodeAll_SheetOrder_Number_Title does. Nothing happens unless
        /// getSheetName is "AcSmSubset" or "AcSmSheet".
        /// </summary>
        private void RemoveChilds_of_Selected_AcSmSubset_SheetOrder_Number_Title(Dictionary<string,string> NodeName_Pair, Object siblingNodes, ref string strNodestring, string getSheetName, string strNode)
        {
            string strSheetNo = string.Empty;

            try
            {
                // With subsets in play, sheet candidates are every AcSmSheet directly under any
                // AcSmSubset anywhere in Doc, not only those among siblingNodes.
                if (getSheetName == "AcSmSubset")
                {
                    XmlNodeList xnodeList = Doc.SelectNodes(".//AcSmSubset/AcSmSheet");
                    foreach (KeyValuePair<string, string> kvp in NodeName_Pair)
                    {

                        //AcSmSubset
                        if (kvp.Value == _Sheet)
                        {
                            foreach (XmlNode xn in (IEnumerable)siblingNodes)
                            {
                                XmlNode xnode = (XmlNode)xn;
                                strSheetNo = string.Empty;

                                // Any child whose text equals the key counts, not only the Name
                                // property, so a subset with another property holding that text is
                                // removed too.
                                foreach (XmlNode item in xnode.ChildNodes)
                                {

                                    string innervalue = ((XmlNode)item).InnerXml.ToString();

                                    if (kvp.Key == innervalue)
                                    {

                                        // The node leaves Doc here; from now on its markup exists
                                        // only in strNodestring until it is inserted again.
                                        xnode.ParentNode.RemoveChild(xnode);
                                       strNodestring = strNodestring + xnode.OuterXml.ToString();

                                    }
                                }
                            }
                        }
                        else if (kvp.Value == _File)
                        {
                            //AcSmSheet
                            foreach (XmlNode xn in xnodeList)
                            {
                                // This rebuild must give exactly the key format from
                                // GetNodeAll_SheetOrder_Number_Title, first Title plus last
                                // Number, or the sheet is never found.
                                strSheetNo = string.Empty;
                                int countNo = 0;
                                int countTitle = 0;
                                string strTitle = string.Empty;
                                string strNumber = string.Empty;
                                string lastNumber = string.Empty;

                                foreach (XmlNode item in xn.ChildNodes)
                                {

                                    // Every child of a candidate sheet needs a propname attribute;
                                    // a child without one throws, the outer catch shows a message,
                                    // and the remaining pairs are not processed.
                                    if (((XmlNode)item).Attributes["propname"].Value.ToString() == "Title" || ((XmlNode)item).Attributes["propname"].Value.ToString() == "Number")
                                    {
                                        if (countTitle == 0)
                                        {
                                            if (((XmlNode)item).Attributes["propname"].Value == "Title")
                                            {
                                                if (!string.IsNullOrEmpty(strTitle))
                                                    strTitle = strTitle + " - " + ((XmlNode)item).InnerXml.ToString();
                                                else
                                                    strTitle = ((XmlNode)item).InnerXml.ToString();
                                                countTitle++;
                                            }
                                        }//end if(countTitle == 0)

                                        if (((XmlNode)item).Attributes["propname"].Value == "Number")
                                        {

                                            countNo += 1;
                                            if (!string.IsNullOrEmpty(strNumber))
                                            {
                                                strNumber = strNumber + "," + ((XmlNode)item).InnerXml.ToString();

                                            }
                                            else
                                            {
                                                strNumber = ((XmlNode)item).InnerXml.ToString();

                                            }

                                        }//end if(((XmlNode)item).Attributes["propname"].Value == "Number")
                                    }


                                }

                                if (!string.IsNullOrEmpty(strNumber))
                                {

                                    string[] strNo = strNumber.Split(',');
                                    lastNumber = strNo[strNo.Length - 1];
                                }

                                if (!string.IsNullOrEmpty(strTitle) && !string.IsNullOrEmpty(lastNumber))
                                {
                                    strSheetNo = lastNumber + " - " + strTitle;
                                }
                                else if (!(string.IsNullOrEmpty(strTitle) && string.IsNullOrEmpty(lastNumber)))
                                {
                                    if (string.IsNullOrEmpty(strTitle))
                                        strSheetNo = lastNumber;
                                    if (string.IsNullOrEmpty(lastNumber))
                                        strSheetNo = strTitle;
                                }

                                if (kvp.Key == strSheetNo)
                                {
                                    xn.ParentNode.RemoveChild(xn);
                                    strNodestring = strNodestring + xn.OuterXml.ToString();
                                    // break stops at the first sheet with this key, so one pair
                                    // removes at most one sheet.
                                    break;
                                }

                            }


                        }

                    }

                }

                if (getSheetName == "AcSmSheet")
                {
                    // Here the candidates are only the AcSmSheet children of the parent of the
                    // first item in siblingNodes; siblingNodes must be an XmlNodeList, or the cast
                    // throws into the catch.
                    XmlNodeList xnodeList1 = ((XmlNodeList)siblingNodes)[0].ParentNode.SelectNodes("AcSmSheet");
                    foreach (KeyValuePair<string, string> kvp in NodeName_Pair)
                    {

                        //AcSmSubset
                        if (kvp.Value == _Sheet)
                        {
                            foreach (XmlNode xn in (IEnumerable)siblingNodes)
                            {
                                XmlNode xnode = (XmlNode)xn;
                                strSheetNo = string.Empty;

                                // Same match rule as the subset branch above: any child whose text
                                // equals the key.
                                foreach (XmlNode item in xnode.ChildNodes)
                                {

                                    string innervalue = ((XmlNode)item).InnerXml.ToString();

                                    if (kvp.Key == innervalue)
                                    {

                                        xnode.ParentNode.RemoveChild(xnode);
                                        strNodestring = strNodestring + xnode.OuterXml.ToString();

                                    }
                                }
                            }
                        }
                        else if (kvp.Value == _File)
                        {
                            //AcSmSheet
                            foreach (XmlNode xn in xnodeList1)
                            {
                                strSheetNo = string.Empty;
                                int countNo = 0;
                                int countTitle = 0;
                                string strTitle = string.Empty;
                                string strNumber = string.Empty;
                                string lastNumber = string.Empty;

                                foreach (XmlNode item in xn.ChildNodes)
                                {

                                    if (((XmlNode)item).Attributes["propname"].Value.ToString() == "Title" || ((XmlNode)item).Attributes["propname"].Value.ToString() == "Number")
                                    {
                                        if (countTitle == 0)
                                        {
                                            if (((XmlNode)item).Attributes["propname"].Value == "Title")
                                            {
                                                if (!string.IsNullOrEmpty(strTitle))
                                                    strTitle = strTitle + " - " + ((XmlNode)item).InnerXml.ToString();
                                                else
                                                    strTitle = ((XmlNode)item).InnerXml.ToString();
                                                countTitle++;
                                            }
                                        }//end if(countTitle == 0)

                                        if (((XmlNode)item).Attributes["propname"].Value == "Number")
                                        {

                                            countNo += 1;
                                            if (!string.IsNullOrEmpty(strNumber))
                                            {
                                                strNumber = strNumber + "," + ((XmlNode)item).InnerXml.ToString();

                                            }
                                            else
                                            {
                                                strNumber = ((XmlNode)item).InnerXml.ToString();

                                            }

                                        }//end if(((XmlNode)item).Attributes["propname"].Value == "Number")
                                    }


                                }

                                if (!string.IsNullOrEmpty(strNumber))
                                {

                                    string[] strNo = strNumber.Split(',');
                                    lastNumber = strNo[strNo.Length - 1];
                                }

                                if (!string.IsNullOrEmpty(strTitle) && !string.IsNullOrEmpty(lastNumber))
                                {
                                    strSheetNo = lastNumber + " - " + strTitle;
                                }
                                else if (!(string.IsNullOrEmpty(strTitle) && string.IsNullOrEmpty(lastNumber)))
                                {
                                    if (string.IsNullOrEmpty(strTitle))
                                        strSheetNo = lastNumber;
                                    if (string.IsNullOrEmpty(lastNumber))
                                        strSheetNo = strTitle;
                                }

                                if (kvp.Key == strSheetNo)
                                {
                                    xn.ParentNode.RemoveChild(xn);
                                    strNodestring = strNodestring + xn.OuterXml.ToString();
                                    break;
                                }

                            }


                        }

                    }

                }



            }
            catch (Exception ex)
            {

                // Nodes removed before the exception stay removed and their XML stays in
                // strNodestring; only the remaining pairs are skipped.
                MessageBoxEx.Show("Error Occured: RemoveChilds_of_Selected_AcSmSubset_SheetOrder_Number_Title() -> " + ex.ToString());
            }


        }

        /// <summary>
        /// Puts the XML text collected in strxml back as a fragment, placed right after the first
        /// suitable AcSmFileReference node, and then clears isSheetSet. strxml must parse as a
        /// well-formed fragment against Doc, otherwise the InnerXml assignment throws. With no such
        /// node it goes at the end of the subset.
        /// </summary>
        private void Insert_RemoveChilds_In_SelectedOrder_Number_Title(Object siblingNodes, string getSheetName, string strxml, ref bool isSheetSet, string strNode)
        {

            // node records whether an insertion point was found; if it stays null the fragment is
            // appended instead.
            XmlNode node = null;
            try
            {
                foreach (XmlNode xn in (IEnumerable)siblingNodes)
                {
                    if (getSheetName == "AcSmSubset")
                    {
                        // For subsets this first test reads the propname attribute's value, while
                        // the AcSmSheet test below reads the element name.
                        if (xn.Attributes["propname"] != null && xn.Attributes["propname"].Value.ToString() == "AcSmFileReference")
                        {
                            node = (XmlNode)xn;
                            XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                            xfrag.InnerXml = strxml;
                            // Inserting a fragment inserts its children in the order of the text,
                            // so the sorted order built in strNodestring becomes the document
                            // order.
                            xn.ParentNode.InsertAfter(xfrag, node);
                            isSheetSet = false;
                            break;
                        }

                    }
                    else if (getSheetName == "AcSmSheet")
                    {
                        if (xn.Attributes["propname"] != null && xn.Name == "AcSmFileReference")
                        {
                            node = (XmlNode)xn;
                            XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                            xfrag.InnerXml = strxml;
                            xn.ParentNode.InsertAfter(xfrag, node);
                            isSheetSet = false;
                            break;
                        }

                    }
                    // Runs for each subset sibling that failed the first test: it matches an
                    // AcSmFileReference element whose parent's second child has text equal to the
                    // cleaned strNode.
                    if (getSheetName == "AcSmSubset")
                    {
                        if (xn.Attributes["propname"] != null && strNode.Replace(",", "").Trim() == xn.ParentNode.FirstChild.NextSibling.InnerText.ToString() && xn.Name == "AcSmFileReference")
                        {
                            node = (XmlNode)xn;
                            XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                            xfrag.InnerXml = strxml;
                            xn.ParentNode.InsertAfter(xfrag, node);

                            isSheetSet = false;
                            break;
                        }

                    }
                }
                // With no insertion point the fragment goes after the parent's last child; if
                // siblingNodes is empty its first item is null and the access throws into the
                // catch.
                if (node == null)
                {
                    XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                    xfrag.InnerXml = strxml;
                    ((XmlNodeList)siblingNodes)[0].ParentNode.AppendChild(xfrag);
                    isSheetSet = false;
                }
            }
            catch (Exception ex)
            {

                // On failure the removed XML is not inserted and isSheetSet keeps its incoming
                // value.
                MessageBoxEx.Show("Error Occured: Insert_RemoveChilds_In_SelectedOrder_Number_Title() -> " + ex.ToString());
            }
        }


    
        /// <summary>
        /// Finds the sheet-set property whose text matches strNode, points siblingNodes at that
        /// property's siblings, and sets isSheetSet. getSheetName1 becomes the element name of the
        /// first sibling whose Name matches _DraggedNodeParent, or _AcSmSheet if none does.
        /// </summary>
        private void Selected_AcSmSubset_Sheet_Drag_And_Drop_IsSheetSet(string strNode, ref Object siblingNodes, ref string getSheetName1, ref bool isSheetSet)
        {
            try
            {
                int blnIsNodeFound = 0;

                // Candidates are the direct AcSmProp children of any AcSmSheetSet element in Doc.
                XmlNodeList xnodeList = Doc.SelectNodes(".//AcSmSheetSet/AcSmProp");


                Dictionary<string, string> nodeName_pair = new Dictionary<string, string>();

                if (blnIsNodeFound == 0)
                {
                    foreach (XmlNode xn in xnodeList)
                    {

                        // Any property whose trimmed text equals the cleaned strNode matches,
                        // whatever its propname.
                        if (strNode.Replace(",", "").Trim() == xn.InnerXml.ToString().Trim())
                        {
                            isSheetSet = true;
                            // siblingNodes becomes the ChildNodes list of the sheet set element
                            // itself, which the later steps walk and edit.
                            siblingNodes = xn.ParentNode.ChildNodes;


                            bool myIsNodeFound = false;

                            foreach (XmlNode xn1 in  (IEnumerable)siblingNodes)
                            {
                                if (xn1.Attributes["propname"] != null)
                                {
                                    if (xn1.Attributes["propname"].Value == "Name" && xn1.InnerXml.ToString() == _DraggedNodeParent.Replace(",", "").Trim())
                                    {
                                        if (xn1.Name.ToString() == "AcSmSubset" || xn1.Name.ToString() == "AcSmSheet")
                                        {
                                            if (!myIsNodeFound)
                                            {
                                                getSheetName1 = xn1.Name.ToString();

                                                myIsNodeFound = true;
                                            }

                                        }
                                    }
                                }


                                // The fallback runs for each sibling, so an empty getSheetName1
                                // becomes _AcSmSheet at the first one; a later match still
                                // overwrites it because myIsNodeFound is still false then. A
                                // non-empty value passed in is kept unless a match replaces it.
                                if (string.IsNullOrEmpty(getSheetName1))
                                    getSheetName1 = _AcSmSheet;
                            }

                            // Only the first matching property is used.
                            break;
                        }
                    }


                }
            }
            catch (Exception ex)
            {

                // Shows only the message text, while the log entry made through
                // ClsLogError.TrackAutoChart also gets the source and stack trace.
                MessageBoxEx.Show("Error Occured: Selected_AcSmSubset_Sheet_Drag_And_Drop_IsSheetSet() ->" + ex.Message);
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->Selected_AcSmSubset_Sheet_Drag_And_Drop_IsSheetSet(): ", ex.Source + " ==> "
                          + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }

        /// <summary>
        /// Sets getSheetName to the parent element name of a Name property under an AcSmSubset
        /// whose text equals the cleaned strNode; given the XPath, that name can only be
        /// "AcSmSubset". With no match getSheetName keeps the value passed in.
        /// </summary>
        private void To_Find_Dragged_Node_Is_SubSet(string strNode, ref string getSheetName)
        {
            try
            {
                XmlNodeList xnodeList22 = Doc.SelectNodes(".//AcSmSubset/AcSmProp");

                foreach (XmlNode xn in xnodeList22)
                {


                    // The first test trims the XML text and the second does not, so both pass only
                    // when the property's text has no surrounding whitespace.
                    if (strNode.Replace(",", "").Trim() == xn.InnerXml.ToString().Trim())
                    {
                        if (xn.Attributes["propname"] != null && xn.Attributes["propname"].Value == "Name" && xn.InnerXml.ToString() == strNode.Replace(",", "").Trim())
                        {
                            if (xn.ParentNode.Name.ToString() == "AcSmSubset" || xn.ParentNode.Name.ToString() == "AcSmSheet")
                            {
                                getSheetName = xn.ParentNode.Name.ToString();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: To_Find_Dragged_Node_Is_SubSet() -> " + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->To_Find_Dragged_Node_Is_SubSet(): ", ex.Source + " ==> "
                           + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }



        /// <summary>
        /// Sets getSheetName1 to "AcSmSheetSet" when a sheet set's Name property matches the
        /// cleaned strNode; otherwise it is left unchanged.
        /// </summary>
        private void To_Find_Dragged_Node_Is_SheetSet(string strNode, ref string getSheetName1)
        {
            try
            {
                XmlNodeList xnodeList = Doc.SelectNodes(".//AcSmSheetSet/AcSmProp");
                // blnNodeFound stays true once set, so after one Name match any later sheet-set
                // property with the same text also passes the check below; the result is the same
                // "AcSmSheetSet" either way.
                bool blnNodeFound = false;

                foreach (XmlNode xn in xnodeList)
                {

                    if (strNode.Replace(",", "").Trim() == xn.InnerXml.ToString().Trim())
                    {
                        if (xn.Attributes["propname"] != null && xn.Attributes["propname"].Value == "Name" && xn.InnerXml.ToString() == strNode.Replace(",", "").Trim())
                        {
                            blnNodeFound = true;
                        }


                        if (blnNodeFound && xn.ParentNode.Name.ToString() == "AcSmSheetSet")
                        {
                            getSheetName1 = xn.ParentNode.Name.ToString();

                        }

                    }
                }
            }
            catch (Exception ex)
            {

                MessageBoxEx.Show("Error Occured: To_Find_Dragged_Node_Is_SheetSet() ->" + ex.Message);
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->To_Find_Dragged_Node_Is_SheetSet(): ", ex.Source + " ==> "
                          + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }

        }

        /// <summary>
        /// Like the IsSheetSet variant, but with no break: siblingNodes ends up holding the siblings of
        /// the last matching property. getSheetName1 is left unchanged.
        /// </summary>
        private void Selected_AcSmSubset_Sheet_Drag_And_Drop_To_Root(string strNode, ref Object siblingNodes, ref string getSheetName1, ref bool isSheetSet)
        {
            try
            {
                int blnIsNodeFound = 0;

                XmlNodeList xnodeList = Doc.SelectNodes(".//AcSmSheetSet/AcSmProp");

                Dictionary<string, string> nodeName_pair = new Dictionary<string, string>();

                string lastNumber = string.Empty;

                if (blnIsNodeFound == 0)
                {
                    foreach (XmlNode xn in xnodeList)
                    {

                        // Matching uses the trimmed text of any property, whatever its propname,
                        // and isSheetSet stays true once any property matches.
                        if (strNode.Replace(",", "").Trim() == xn.InnerXml.ToString().Trim())
                        {
                            isSheetSet = true;
                            siblingNodes = xn.ParentNode.ChildNodes;

                        }
                    }


                }
            }
            catch (Exception ex)
            {

                MessageBoxEx.Show("Error Occured: Selected_AcSmSubset_Sheet_Drag_And_Drop_To_Root() ->" + ex.Message);
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->Selected_AcSmSubset_Sheet_Drag_And_Drop_To_Root()(): ", ex.Source + " ==> "
                          + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        

        /// <summary>
        /// Shown fires once, when the form is first displayed, so CheckVersion runs once per form,
        /// called with true.
        /// </summary>
        private void SSMPropEditor_Shown(object sender, EventArgs e)
        {
            CheckVersion(true);
        }
        /// <summary>
        /// Toggles the side panel; only when the panel becomes visible does it restore its size
        /// from a per-user registry key, or save a default size there.
        /// </summary>
        private void office2007StartButton1_Click(object sender, EventArgs e)
        {
            sideNav1.Visible = !sideNav1.Visible;
            if (sideNav1.Visible)
            {
                RegistryKey FileMenuSubKeyName = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\FileMenuResize");
                // OpenSubKey returns null when the key does not exist yet; that first-run case is
                // handled in the else branch.
                if (FileMenuSubKeyName != null)
                {
                    var kWidth = FileMenuSubKeyName.GetValue("FileMenuSizeWidth");
                    var kHeight = FileMenuSubKeyName.GetValue("FileMenuSizeHeight");

                    // Both values must exist; if either is missing the panel keeps its current
                    // size and nothing is written.
                    if (kWidth != null && kHeight != null)
                    {
                        // SetValue stored the values as ints, so Convert.ToInt32 reads them back
                        // directly.
                        sideNav1.Size = new Size(Convert.ToInt32(kWidth), Convert.ToInt32(kHeight));


                    }

                }
                else
                {
                    // First run: the height is fixed at 260 and the width kept, e.g. a panel of
                    // width W stores W and 260, and the next opening takes the restore branch.
                    sideNav1.Height = 260;
                    RegistryKey FileMenuKeyName = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\FileMenuResize");
                    FileMenuKeyName.SetValue("FileMenuSizeWidth", sideNav1.Width);
                    FileMenuKeyName.SetValue("FileMenuSizeHeight", sideNav1.Height);
                }

            }
        }

    }


}
