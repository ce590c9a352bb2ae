/*
 * Reorders the subsets and sheets inside the sheet set XML held in Doc, then saves it to xmlpath.
 * UpdateXml tries up to three passes keyed on strNode. A match on a sheet set property reorders
 * the top-level subsets and sheets. A match on a subset property reorders that subset's children;
 * the second pass also checks parentNode, and the third pass does not. Each reorder gathers names
 * or titles, sorts them unless blnAsc is false and blnDesc is true, cuts the matching elements out
 * while concatenating their OuterXml in list order, and re-inserts that text as one fragment after
 * an anchor node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using VDF = Autodesk.DataManagement.Client.Framework;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        //Update existing XML values for AcSmProp and AcSmSheet
        public void UpdateXml(string strNode = "", string parentNode = "")
        {
            // Set once a pass matches strNode, and later passes test it before running;
            // Insert_RemoveChilds_In_SelectedOrder clears it again after it inserts.
            bool isSheetSet = false;

            // Always false here, so the first pass always runs; it turns true only when strNode
            // matches a sheet set property, and it then gates the re-insert below.
            bool blnSheetEdit = false;
            xmlUpdated1 = false;   // set when the second pass handles the subset; the third pass then does not run

            string myXmlPath = xmlpath;
            try
            {
                //==================AcSmSheetSet.AcSmProp.Check================================               

                XmlNodeList myNode = Doc.SelectNodes(".//AcSmSheetSet/AcSmProp");
                // Props of every AcSmSubset at any depth; the second and third passes search these
                // for strNode.
                XmlNodeList mySubsetNodes = Doc.SelectNodes(".//AcSmSubset/AcSmProp");
                // Props of every sheet at any depth, used to gather the sheet values that belong
                // to a matched subset.
                XmlNodeList mySheetNodes = Doc.SelectNodes(".//AcSmSheet/AcSmProp");

                XmlNode acsmsheetSetNode = Doc.DocumentElement;
                var searchResult1 = new List<object>();
                List<string> Nodeand = new List<string>();
                List<string> strLSearchProp = new List<string>();

                // Collects the OuterXml of removed elements in the order they are cut out, which
                // becomes their order once they are re-inserted.
                string strNodestring = string.Empty;
                //Get AcSmSheetSet Node and AcSmProp child count XmlNodes.
                XmlNodeList accSheetSetProps = Doc.SelectNodes(".//AcSmSheetSet");

                //To find strSearchProp in AcSmSheetSet XML and remove/re-order AcSmSubsets.

                if (blnSheetEdit == false)
                {
                    // First pass: strNode, with commas removed and trimmed, is compared with each
                    // sheet set prop's inner XML; for example "Project, A" becomes "Project A"
                    // before the compare.
                    foreach (XmlNode item in myNode)
                    {
                        if (strNode.Replace(",", "").Trim() == item.InnerXml.ToString().Trim())
                        {
                            blnSheetEdit = true;
                            isSheetSet = true;
                            // Only direct children of AcSmSheetSet are selected, so elements
                            // nested inside subsets stay where they are.
                            XmlNodeList accSheetSetSubSets = Doc.SelectNodes(".//AcSmSheetSet/AcSmSubset");
                            XmlNodeList accSheetSetSheets = Doc.SelectNodes(".//AcSmSheetSet/AcSmSheet");
                            foreach (XmlNode mySubNode in mySubsetNodes)
                            {
                                // A subset prop's grandparent is the element that holds the
                                // subset, so this keeps names of subsets placed directly in the
                                // sheet set and skips nested ones.
                                if (mySubNode.Attributes["propname"].Value.ToString() == "Name")
                                {
                                    if (mySubNode.ParentNode.ParentNode.Name.ToString() != "AcSmSubset")
                                    {
                                        Nodeand.Add(mySubNode.InnerText.ToString());
                                    }
                                }
                            }


                            foreach (var sheetNode in accSheetSetSheets)
                            {
                                // Each child of a sheet is read for a propname attribute; a child
                                // without one makes this lookup throw, which ends the update in
                                // the outer catch before the save.
                                foreach (XmlNode item1 in ((XmlNode)sheetNode).ChildNodes)
                                {
                                    if (item1.Attributes["propname"].Value.ToString() == "Title")
                                    {
                                        if (item1.ParentNode.ParentNode.Name.ToString() != "AcSmSubset")
                                        {
                                            Nodeand.Add(item1.InnerText.ToString());
                                        }

                                    }
                                }
                            }
                            // The list is sorted when blnAsc is set or blnDesc is not; with blnAsc
                            // false and blnDesc true the collected order is kept, subsets first
                            // and then sheets in document order.
                            if (blnAsc)
                            {
                                using (var alphaNumComparer = new NaturalSort())
                                {
                                    Nodeand.Sort(alphaNumComparer);
                                }
                            }
                            else if (!blnDesc)
                            {
                                using (var alphaNumComparer = new NaturalSort())
                                {
                                    Nodeand.Sort(alphaNumComparer);
                                }
                            }

                            // For each name in list order, any top-level subset or sheet with a
                            // child whose inner XML equals it is cut out and its XML appended;
                            // with Nodeand ["S2", "S1"], S2's XML comes first, so S2 is
                            // re-inserted ahead of S1.
                            foreach (var itm in Nodeand)
                            {
                                // Walks a copied list, so RemoveChild does not change which nodes
                                // are visited.
                                foreach (XmlNode accSheetSetSubSet in accSheetSetSubSets.Cast<XmlNode>().ToList())
                                {
                                    foreach (XmlNode item1 in accSheetSetSubSet.ChildNodes)
                                    {
                                        string myInnerXml = item1.InnerXml.ToString();

                                        // The ParentNode test keeps a node from being removed and
                                        // appended twice: once removed it has no parent, so a
                                        // second matching child or a repeated name skips it.
                                        if (itm == myInnerXml && accSheetSetSubSet.ParentNode != null)
                                        {
                                            accSheetSetSubSet.ParentNode.RemoveChild(accSheetSetSubSet);

                                            strNodestring += accSheetSetSubSet.OuterXml.ToString();
                                        }
                                    }
                                }

                                foreach (XmlNode accSheetSetSheet in accSheetSetSheets.Cast<XmlNode>().ToList())
                                {
                                    foreach (XmlNode item1 in accSheetSetSheet.ChildNodes)
                                    {
                                        string myInnerXml = item1.InnerXml.ToString();

                                        if (itm == myInnerXml && accSheetSetSheet.ParentNode != null)
                                        {
                                            accSheetSetSheet.ParentNode.RemoveChild(accSheetSetSheet);

                                            strNodestring += accSheetSetSheet.OuterXml.ToString();
                                        }
                                    }
                                }
                            }


                            break; //No need to search further after found sheetset node                      

                        }


                    }

                    //Insert the removed nodes after AcSmViewCategories
                    if (blnSheetEdit)
                    {
                        // The collected subsets and sheets go back right after AcSmViewCategories,
                        // or at the end of the sheet set when it has none.
                        XmlNode accSheetSetSubSet = Doc.SelectSingleNode(".//AcSmSheetSet");
                        //loop AcSmSheetSet child nodes
                        XmlNode reqNode = null;
                        foreach (XmlNode item1 in accSheetSetSubSet.ChildNodes)
                        {
                            //verify if it is "AcSmViewCategories" node
                            if (item1.Name == "AcSmViewCategories")
                            {
                                reqNode = item1;
                                // The fragment parses the concatenated XML back into elements and
                                // inserts them in one step, in the order of strNodestring; an
                                // empty string inserts nothing.
                                XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                                xfrag.InnerXml = strNodestring;
                                accSheetSetSubSet.InsertAfter(xfrag, reqNode);

                                break;

                            }
                        }
                        if (reqNode == null)
                        {
                            XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                            xfrag.InnerXml = strNodestring;
                            accSheetSetSubSet.AppendChild(xfrag);
                        }
                    }


                }
                // Second pass, run when strNode matched no sheet set prop: it needs a subset prop
                // equal to strNode, and also parentNode, comma-stripped and trimmed, equal to the
                // inner text of the second child of the element holding that subset.
                if (isSheetSet == false)
                {
                    foreach (XmlNode item in mySubsetNodes)
                    {
                        if (strNode.Replace(",", "").Trim() == item.InnerXml.ToString().Trim() && parentNode.Replace(",", "").Trim() == item.ParentNode.ParentNode.FirstChild.NextSibling.InnerText.ToString())
                        {

                            isSheetSet = true;
                            // Gathers every non-Desc prop value of sheets whose holding element
                            // has a first AcSmProp equal to strNode, so one sheet can add several
                            // values.
                            foreach (XmlNode item1 in mySheetNodes)
                            {
                                if (item1.Attributes["propname"].Value.ToString().Trim() != "Desc")
                                {
                                    if (item1.ParentNode.ParentNode.SelectSingleNode("AcSmProp").InnerXml.ToString() == strNode.Replace(",", "").Trim())
                                    {
                                        Nodeand.Add(item1.InnerXml.ToString());
                                    }
                                }
                            }

                            // When sheet values were found, the subset's own children are
                            // reordered here; otherwise Update_XML_AcSmSubset_Changes finds the
                            // children to move through GetNodeAll.
                            if (Nodeand.Count > 0)
                            {
                                if (blnAsc)
                                {
                                    using (var alphaNumComparer = new NaturalSort())
                                    {
                                        Nodeand.Sort(alphaNumComparer);
                                    }
                                }
                                else if (!blnDesc)
                                {
                                    using (var alphaNumComparer = new NaturalSort())
                                    {
                                        Nodeand.Sort(alphaNumComparer);
                                    }
                                }

                                string strNodestring1 = string.Empty;

                                // strNodestring1 comes back holding the type of the last subset or
                                // sheet child, and that value picks the anchor rule used by the
                                // insert.
                                RemoveChilds_of_Selected_AcSmSubset(Nodeand, item.ParentNode.ChildNodes, ref strNodestring, ref strNodestring1);

                                Insert_RemoveChilds_In_SelectedOrder(item.ParentNode.ChildNodes, strNodestring1, strNodestring, ref isSheetSet, strNode);
                                // Marks the subset as handled, so the third pass is skipped even
                                // after the insert clears isSheetSet.
                                xmlUpdated1 = true;

                                break;
                            }
                            else
                            {
                                string strNodestring1 = string.Empty;

                                // strNodestring and strNodestring1 go in by value, so XML cut out
                                // in that call does not reach strNodestring in this method.
                                Update_XML_AcSmSubset_Changes(item.ParentNode.ChildNodes, strNode, parentNode, strNodestring, strNodestring1, ref isSheetSet);

                                xmlUpdated1 = true;

                                break;
                            }

                        }



                    }
                    //Add method in SSM needs the AcSmFileReference option to insert exactly next to it. That's why this coding was added.
                    if (isSheetSet)
                    {
                        // Reached only when a subset matched and isSheetSet is still set, meaning
                        // the insert call did not clear it; strNodestring then goes after the
                        // first AcSmFileReference of the first top-level subset, and nothing is
                        // inserted if that subset has none.
                        XmlNode accSubset = Doc.SelectSingleNode(".//AcSmSheetSet/AcSmSubset");
                        //loop AcSmSubset child nodes
                        XmlNode reqNode = null;
                        foreach (XmlNode item1 in accSubset.ChildNodes)
                        {
                            //verify if it is "AcSmFileReference" node
                            if (item1.Name == "AcSmFileReference")
                            {
                                reqNode = item1;
                                XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                                xfrag.InnerXml = strNodestring;
                                accSubset.InsertAfter(xfrag, reqNode);

                                break;

                            }
                        }
                    }

                }

                // Third pass, run only when no earlier pass matched: the same subset search
                // without the parentNode check, and it leaves xmlUpdated1 unset.
                if (isSheetSet == false && xmlUpdated1 == false)
                {
                    foreach (XmlNode item in mySubsetNodes)
                    {
                        if (strNode.Replace(",", "").Trim() == item.InnerXml.ToString().Trim())
                        {

                            isSheetSet = true;
                            foreach (XmlNode item1 in mySheetNodes)
                            {
                                if (item1.Attributes["propname"].Value.ToString().Trim() != "Desc")
                                {
                                    if (item1.ParentNode.ParentNode.SelectSingleNode("AcSmProp").InnerXml.ToString() == strNode.Replace(",", "").Trim())
                                    {
                                        Nodeand.Add(item1.InnerXml.ToString());
                                    }
                                }
                            }

                            if (Nodeand.Count > 0)
                            {
                                if (blnAsc)
                                {
                                    using (var alphaNumComparer = new NaturalSort())
                                    {
                                        Nodeand.Sort(alphaNumComparer);
                                    }
                                }
                                else if (!blnDesc)
                                {
                                    using (var alphaNumComparer = new NaturalSort())
                                    {
                                        Nodeand.Sort(alphaNumComparer);
                                    }
                                }

                                string strNodestring1 = string.Empty;

                                RemoveChilds_of_Selected_AcSmSubset(Nodeand, item.ParentNode.ChildNodes, ref strNodestring, ref strNodestring1);

                                Insert_RemoveChilds_In_SelectedOrder(item.ParentNode.ChildNodes, strNodestring1, strNodestring, ref isSheetSet, strNode);

                                break;
                            }
                            else
                            {
                                string strNodestring1 = string.Empty;

                                // strNodestring is passed by value here as well, so changes made
                                // inside this call stay there.
                                Update_XML_AcSmSubset_Changes_SheetOrder_Sheet_Title(item.ParentNode.ChildNodes, strNode, parentNode, strNodestring, strNodestring1, ref isSheetSet);

                                break;
                            }

                        }



                    }
                }

                // Saved once after all passes, even when nothing matched; an exception above skips
                // the save, though edits already made to Doc stay in memory.
                SaveXMLDoc(Doc, xmlpath, false);

            }
            catch (Exception ex)
            {
                // ex.ToString() includes the stack trace in the message.
                MessageBoxEx.Show("Error Occured: UpdateXml() -> " + ex.ToString());
            }

        }

        /// <summary>
        /// Once a node whose Name property equals strNode is seen, checkMatch stays true. Every
        /// later subset and sheet in siblingNodes is then collected, not just the matching one.
        /// </summary>
        private void GetNodeAll(dynamic siblingNodes, string strNode, string parentNode, ref string strNodestring, ref string getSheetName)
        {

            // Example: children [Name prop equal to strNode, AcSmFileReference, sheet titled "B",
            // subset named "A"] collect ["B", "A"] and set getSheetName to "AcSmSheet".
            bool checkMatch = false;
            List<string> Nodeand = new List<string>();
            List<string> strLSearchProp = new List<string>();

            // Ensures only the first collected subset or sheet sets getSheetName.
            bool searchNode = false;

            try
            {
                foreach (XmlNode node in siblingNodes)
                {
                    if (node.Attributes["propname"] != null)
                    {

                        // Only a node whose propname is Name and whose inner XML equals the
                        // comma-stripped, trimmed strNode starts collection.
                        if (node.Attributes["propname"].Value == "Name")
                        {
                            if (node.InnerXml.ToString() == strNode.Replace(",", "").Trim())
                            {
                                checkMatch = true;

                            }
                        }
                    }

                    try
                    {
                        if (checkMatch)
                        {


                            if (node.Name.ToString() == "AcSmSubset" || node.Name.ToString() == "AcSmSheet")
                            {

                                if (!searchNode)
                                {
                                    getSheetName = node.Name.ToString();
                                    var mySelectedNodePrevRow = node.PreviousSibling;


                                    searchNode = true;
                                }
                                // Only direct children are read: Name props for a subset and Title
                                // props for a sheet, each added as its inner XML.
                                foreach (XmlNode item in node)
                                {
                                    if (node.Name.ToString() == "AcSmSubset")
                                    {
                                        if (item.Attributes["propname"] != null)
                                        {
                                            if (item.Attributes["propname"].Value == "Name")
                                            {
                                                Nodeand.Add(item.InnerXml.ToString());
                                            }
                                        }
                                    }
                                    else if (node.Name.ToString() == "AcSmSheet")
                                    {
                                        if (item.Attributes["propname"] != null)
                                        {
                                            if (item.Attributes["propname"].Value == "Title")
                                            {
                                                if (item.Attributes["propname"] != null)
                                                {
                                                    Nodeand.Add(item.InnerXml.ToString());
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                    catch
                    {
                        // Any exception here comes from inside the checkMatch branch, so
                        // collection stays on and the loop moves to the next node.
                        checkMatch = true;
                    }
                }

                //Order by Alpha
                if (blnAsc)
                {
                    using (var alphaNumComparer = new NaturalSort())
                    {
                        Nodeand.Sort(alphaNumComparer);
                    }
                }
                else if (!blnDesc)
                {
                    using (var alphaNumComparer = new NaturalSort())
                    {
                        Nodeand.Sort(alphaNumComparer);
                    }
                }
                RemoveChilds_of_Selected_AcSmSubset(Nodeand, siblingNodes, ref strNodestring);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: GetNodeAll() -> " + ex.ToString());
            }

        }

        /// <summary>
        /// Chains GetNodeAll and the insert; strxml and getSheetName are local copies that
        /// GetNodeAll fills by ref and the insert then reads.
        /// </summary>
        private void Update_XML_AcSmSubset_Changes(dynamic siblingNodes, string strNode, string parentNode, string strxml, string getSheetName, ref bool isSheetSet)
        {
            try
            {
                GetNodeAll(siblingNodes, strNode, parentNode, ref strxml, ref getSheetName);

                // getSheetName, if GetNodeAll collected anything, holds the first collected
                // element's type and picks the anchor rule; otherwise it keeps the value passed
                // in.
                Insert_RemoveChilds_In_SelectedOrder(siblingNodes, getSheetName, strxml, ref isSheetSet, strNode);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: Update_XML_AcSmSubset_Changes() -> " + ex.ToString());
            }
        }

        /// <summary>
        /// For each name in order, removes the matching subset (by Name) or sheet (by Title) from
        /// siblingNodes and appends its XML. The appended text then follows the list order.
        /// </summary>
        private void RemoveChilds_of_Selected_AcSmSubset(List<string> Nodeand, dynamic siblingNodes, ref string strNodestring, ref string getSheetName)
        {
            try
            {
                // Example: with siblings ordered A10 then A2 and the list ["A2", "A10"], A2's XML
                // is appended first, so the insert puts A2 ahead of A10.
                foreach (var itm in Nodeand)
                {
                    foreach (XmlNode node in siblingNodes)
                    {


                        if (node.Name.ToString() == "AcSmSubset")
                        {
                            // This is set for every subset or sheet visited, matched or not. It
                            // ends up holding the type of the last such element in siblingNodes.
                            getSheetName = "AcSmSubset";
                            foreach (XmlNode item in node)
                            {
                                if (item.Attributes["propname"] != null)
                                {
                                    if (item.Attributes["propname"].Value == "Name")
                                    {
                                        string innerXml = item.InnerXml.ToString();
                                        if (innerXml == itm)
                                        {
                                            strNodestring += node.OuterXml.ToString();
                                            // The matched node leaves the document, so later names
                                            // in the list cannot match it again.
                                            node.ParentNode.RemoveChild(node);
                                        }
                                    }

                                }
                            }
                        }

                        if (node.Name.ToString() == "AcSmSheet")
                        {
                            getSheetName = "AcSmSheet";
                            foreach (XmlNode item in node)
                            {
                                if (item.Attributes["propname"] != null)
                                {
                                    if (item.Attributes["propname"].Value == "Title")
                                    {
                                        if (item.Attributes["propname"] != null)
                                        {
                                            // OwnerElement.Name requires the Title prop to be an
                                            // AcSmProp element; a Title attribute on any other
                                            // child does not count.
                                            if (item.Attributes["propname"].OwnerElement.Name == "AcSmProp" && item.Attributes["propname"].Value == "Title")
                                            {
                                                string innerXml = item.InnerXml.ToString();
                                                if (innerXml == itm)
                                                {
                                                    strNodestring += node.OuterXml.ToString();
                                                    node.ParentNode.RemoveChild(node);
                                                }
                                            }
                                        }
                                    }

                                }


                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: RemoveChilds_of_Selected_AcSmSubset() -> " + ex.ToString());
            }


        }

        /// <summary>
        /// Inserts strxml once, after the first child that qualifies as the AcSmFileReference
        /// anchor, or at the end of the subset when none does. isSheetSet is cleared to tell the
        /// caller the insert happened.
        /// </summary>
        private void Insert_RemoveChilds_In_SelectedOrder(dynamic siblingNodes, string getSheetName, string strxml, ref bool isSheetSet, string strNode)
        {

            // Stays null when no anchor qualifies, which sends strxml to the end of the parent
            // instead.
            XmlNode reqNode = null;
            try
            {
                foreach (XmlNode item1 in siblingNodes)
                {
                    
                        // For a subset, this branch anchors on a child whose propname attribute
                        // value is AcSmFileReference, whatever its element name.
                        if (getSheetName == "AcSmSubset" && item1.Attributes["propname"] != null && item1.Attributes["propname"].Value.ToString() == "AcSmFileReference")
                        {
                            reqNode = item1;
                            XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                            xfrag.InnerXml = strxml;
                            item1.ParentNode.InsertAfter(xfrag, reqNode);
                            // Clearing isSheetSet tells UpdateXml the insert happened, so its own
                            // insert after AcSmFileReference does not run.
                            isSheetSet = false;
                            break;

                        }
                        else if (getSheetName == "AcSmSheet" && item1.Attributes["propname"] != null && item1.Name == "AcSmFileReference")
                        {
                            reqNode = item1;
                            XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                            xfrag.InnerXml = strxml;
                            item1.ParentNode.InsertAfter(xfrag, reqNode);
                            isSheetSet = false;
                            break;
                        }
                        else if (getSheetName == "AcSmSubset" && item1.Attributes["propname"] != null && strNode.Replace(",", "").Trim() == item1.ParentNode.FirstChild.NextSibling.InnerText.ToString() && item1.Name == "AcSmFileReference")
                        {
                            reqNode = item1;
                            XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                            xfrag.InnerXml = strxml;
                            item1.ParentNode.InsertAfter(xfrag, reqNode);
                            isSheetSet = false;
                            break;
                        }

                    
                }
                // With no anchor, strxml is appended after the last child of the parent of the
                // first node in siblingNodes.
                if (reqNode == null)
                {
                    XmlDocumentFragment xfrag = Doc.CreateDocumentFragment();
                    xfrag.InnerXml = strxml;
                    ((XmlNodeList)siblingNodes)[0].ParentNode.AppendChild(xfrag);
                    isSheetSet = false;
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: Insert_RemoveChilds_In_SelectedOrder() -> " + ex.ToString());
            }
        }
    }
}
