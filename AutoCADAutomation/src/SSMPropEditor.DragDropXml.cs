/*
 * Moves sheet-set XML nodes for drag and drop inside the XML document held in Doc. The two removal
 * methods take the dragged items in NodeName_Pair, each mapping a label to a node kind. They
 * detach the matching AcSmSheet or AcSmSubset nodes from Doc and append each one's OuterXml to the
 * caller's strNodestring. The insert method parses such a string back into a fragment and places
 * it after an anchor node among the drop target's siblings, so removal must run before the
 * matching insertion. The second removal method also reads the dSelectedHashID field and reads and
 * writes the strSubsetNode cache field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Layout;
using DevComponents.Editors.DateTimeAdv;
using DevComponents.DotNetBar.Controls;

using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region Drag_And_Drop_Function

        /// <summary>
        /// Walks every pair in NodeName_Pair and removes from Doc each node whose label matches the
        /// pair's key, adding the removed markup to strNodestring. getSheetName picks which node
        /// list is searched in _File mode, and the pair's value picks how labels are formed. A
        /// getSheetName other than AcSmSheet or AcSmSubset removes nothing and leaves strNodestring
        /// as it was.
        /// </summary>
        void RemoveChilds_of_Selected_AcSmSubset_Sheet_Drag_And_Drop(Dictionary<string, string> NodeName_Pair, dynamic siblingNodes, ref string strNodestring, string getSheetName)
        {
            String strfilename = String.Empty;
            try
            {
                if (getSheetName == "AcSmSheet")
                {
                    // The ".//" path selects AcSmSheet elements at any depth, so sheets nested
                    // inside subsets are candidates too.
                    XmlNodeList FilePath = Doc.SelectNodes(".//AcSmSheet");
                    if (FilePath.Count == 0)
                        FilePath = Doc.SelectNodes(".//AcSmSheet");
                    foreach (KeyValuePair<string, string> item in NodeName_Pair)
                    {
                        if (item.Value == _Sheet)
                        {
                            // In _Sheet mode the key is compared with the raw inner XML of every
                            // child of every sibling node, and a match on any child removes the
                            // whole sibling node.
                            foreach (XmlNode subNode in siblingNodes)
                            {
                                strfilename = String.Empty;
                                foreach (XmlNode child in subNode.ChildNodes)
                                {
                                    var number = child.InnerXml.ToString();
                                    if (item.Key == number)
                                    {
                                        // The node is detached first and its OuterXml is read
                                        // afterwards; the markup is the same. strNodestring is
                                        // built by plain concatenation, so several removed nodes
                                        // end up side by side with no wrapping element.
                                        subNode.ParentNode.RemoveChild(subNode);
                                        strNodestring = strNodestring + subNode.OuterXml.ToString();
                                    }
                                }

                            }
                        }
                        else if (item.Value == _File)
                        {
                            // In _File mode each sheet's label is rebuilt from its Title and
                            // Number properties and compared with the key, for example Number
                            // "A-101" and Title "Plan" give "A-101 - Plan".
                            foreach (XmlNode subNode in FilePath)
                            {
                                strfilename = String.Empty;
                                int count = 0; //To restrict the title to be taken
                                int rev = 0;
                                string Numbers = String.Empty; //To store the value of Numbers together from the string strfilename
                                string Title = String.Empty; //To store the value of Title not using any other count.
                                string TitleOnly = String.Empty;

                                foreach (XmlNode child in subNode.ChildNodes)
                                {
                                    // Every child of a candidate node must carry a propname
                                    // attribute; a child without one makes the indexer return
                                    // null, the Value access throws, and the catch below ends the
                                    // whole method.
                                    if (child.Attributes["propname"].Value.ToString() == "Title" || child.Attributes["propname"].Value.ToString() == "Number")
                                    {
                                        // count stays at 1 after the first Title child, so only
                                        // the first Title property goes into the label and later
                                        // ones are ignored.
                                        if (count == 0 && child.Attributes["propname"].Value == "Title")
                                        {
                                            if (!String.IsNullOrEmpty(Title))
                                            {
                                                Title = Title + " - " + child.InnerXml.ToString();
                                            }
                                            else
                                            {
                                                Title = child.InnerXml.ToString();
                                            }
                                            count++;
                                        }
                                        else if (child.Attributes["propname"].Value == "Number")
                                        {
                                            rev++;
                                            if (!String.IsNullOrEmpty(Numbers))
                                            {
                                                // All Number properties are gathered in document
                                                // order, joined with commas, for example "1,2".
                                                Numbers = Numbers + "," + child.InnerXml.ToString();
                                            }
                                            else
                                            {
                                                Numbers = child.InnerXml.ToString();
                                            }
                                        }

                                    }
                                }

                                if (!(String.IsNullOrEmpty(Numbers)))
                                {
                                    // Only the last Number is kept: "1,2" splits into two parts
                                    // and TitleOnly becomes "2", giving the label "2 - Plan".
                                    string[] NumberCheck = Numbers.Split(',');
                                    TitleOnly = NumberCheck[NumberCheck.Length - 1];
                                }
                                // A node missing either a Title or a Number keeps an empty label,
                                // so it can only match a pair whose key is the empty string.
                                if (!(String.IsNullOrEmpty(Title)) && !(String.IsNullOrEmpty(TitleOnly)))
                                {
                                    strfilename = TitleOnly + " - " + Title;
                                }
                                if (item.Key == strfilename)
                                {
                                    subNode.ParentNode.RemoveChild(subNode);
                                    strNodestring = strNodestring + subNode.OuterXml.ToString();
                                    // The break stops at the first matching node, so each key
                                    // removes at most one node in this mode.
                                    break;
                                }
                            }
                        }

                    }
                }
                else if (getSheetName == "AcSmSubset")
                {
                    // Subsets are searched here; when the document has no AcSmSubset at all the
                    // sheets are searched instead.
                    XmlNodeList FilePath = Doc.SelectNodes(".//AcSmSubset");
                    if (FilePath.Count == 0)
                        FilePath = Doc.SelectNodes(".//AcSmSheet");
                    foreach (KeyValuePair<string, string> item in NodeName_Pair)
                    {
                        if (item.Value == _Sheet)
                        {
                            foreach (XmlNode subNode in siblingNodes)
                            {
                                strfilename = String.Empty;
                                foreach (XmlNode child in subNode.ChildNodes)
                                {
                                    var number = child.InnerXml.ToString();
                                    if (item.Key == number)
                                    {
                                        subNode.ParentNode.RemoveChild(subNode);
                                        strNodestring = strNodestring + subNode.OuterXml.ToString();
                                    }
                                }
                            }
                        }
                        else if (item.Value == _File)
                        {
                            // The same label rule runs on each subset node's own Title and Number
                            // property children.
                            foreach (XmlNode subNode in FilePath)
                            {
                                strfilename = String.Empty;
                                int count = 0; //To restrict the title to be taken
                                int rev = 0;
                                string Numbers = String.Empty; //To store the value of Numbers together from the string strfilename
                                string Title = String.Empty; //To store the value of Title not using any other count.
                                string TitleOnly = String.Empty;

                                foreach (XmlNode child in subNode.ChildNodes)
                                {
                                    if (child.Attributes["propname"].Value.ToString() == "Title" || child.Attributes["propname"].Value.ToString() == "Number")
                                    {
                                        if (count == 0 && child.Attributes["propname"].Value == "Title")
                                        {
                                            if (!String.IsNullOrEmpty(Title))
                                            {
                                                Title = Title + " - " + child.InnerXml.ToString();
                                            }
                                            else
                                            {
                                                Title = child.InnerXml.ToString();
                                            }
                                            count++;
                                        }
                                        else if (child.Attributes["propname"].Value == "Number")
                                        {
                                            rev++;
                                            if (!String.IsNullOrEmpty(Numbers))
                                            {
                                                Numbers = Numbers + "," + child.InnerXml.ToString();
                                            }
                                            else
                                            {
                                                Numbers = child.InnerXml.ToString();
                                            }
                                        }
                                    }
                                }

                                if (!(String.IsNullOrEmpty(Numbers)))
                                {
                                    string[] NumberCheck = Numbers.Split(',');
                                    TitleOnly = NumberCheck[NumberCheck.Length - 1];
                                }
                                if (!(String.IsNullOrEmpty(Title)) && !(String.IsNullOrEmpty(TitleOnly)))
                                {
                                    strfilename = TitleOnly + " - " + Title;
                                }
                                if (item.Key == strfilename)
                                {
                                    subNode.ParentNode.RemoveChild(subNode);
                                    strNodestring = strNodestring + subNode.OuterXml.ToString();
                                    // As above, only the first subset whose label matches the key
                                    // is removed for this pair.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown to the user and not rethrown; nodes removed before the
                // failure stay out of Doc and their markup stays in strNodestring.
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: RemoveChilds_of_Selected_AcSmSubset_Sheet_Drag_And_Drop() -> " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes every dragged item in NodeName_Pair from Doc, or takes it from the strSubsetNode
        /// cache, and appends its markup to strNodestring. Sheets are matched by label and by ID
        /// hash, subsets by a child's inner XML. When the drop target is the sheet set, sheets
        /// inside a dragged subset are pulled into the cache. Each pair is handled once, and the
        /// FuncEnd label moves on to the next pair.
        /// </summary>
        void Remove_Selected_AcSmSubset_Sheet_Drag_And_Drop(Dictionary<string, string> NodeName_Pair, dynamic siblingNodes, ref string strNodestring, string getSheetName)
        {
            String strfilename = String.Empty;
            String hashValue = String.Empty;
            try
            {
                foreach (KeyValuePair<string, string> item in NodeName_Pair)
                {
                    // A linear scan of dSelectedHashID finds the hash stored for this key; the
                    // first entry with an equal key wins.
                    foreach (KeyValuePair<string, string> valuePair in dSelectedHashID)
                    {
                        if (valuePair.Key == item.Key)
                        {
                            hashValue = valuePair.Value;
                            break;
                        }
                    }
                    // This branch compares with the literal "AcSmSheet", not _Sheet, and its
                    // continue at the end means sheet pairs never reach the subset code below.
                    if (item.Value == "AcSmSheet")
                    {
                        // The cache is checked before the document. The test is Contains, so a key
                        // "A-101" finds a cached label such as "A-101 - Plan". A used entry is
                        // removed, so it is handed out only once.
                        for (int i = 0; i < strSubsetNode.Count; i++)
                        {
                            if (strSubsetNode.Keys.ElementAt(i).Contains(item.Key))
                            {
                                strNodestring = strNodestring + strSubsetNode.Values.ElementAt(i).ToString();
                                strSubsetNode.Remove(strSubsetNode.Keys.ElementAt(i));
                                // goto FuncEnd skips the rest of this pair's work and moves
                                // straight on to the next pair.
                                goto FuncEnd;
                            }
                        }

                        XmlNodeList FilePath = Doc.SelectNodes(".//AcSmSheet");
                        if (FilePath.Count == 0)
                            FilePath = Doc.SelectNodes(".//AcSmSheet");
                        foreach (XmlNode subNode in FilePath)
                        {
                            strfilename = String.Empty;
                            int count = 0; //To restrict the title to be taken
                            int rev = 0;
                            string Numbers = String.Empty; //To store the value of Numbers together from the string strfilename
                            string Title = String.Empty; //To store the value of Title not using any other count.
                            string TitleOnly = String.Empty;
                            string hashValue1 = String.Empty;
                            // Every AcSmSheet element must carry an ID attribute; its trimmed
                            // value is compared with the hash found above.
                            hashValue1 = subNode.Attributes["ID"].Value.ToString().Trim();

                            foreach (XmlNode child in subNode.ChildNodes)
                            {
                                if (child.Attributes["propname"].Value.ToString() == "Title" || child.Attributes["propname"].Value.ToString() == "Number")
                                {
                                    if (count == 0 && child.Attributes["propname"].Value == "Title")
                                    {
                                        if (!String.IsNullOrEmpty(Title))
                                        {
                                            // Title uses InnerText while Numbers uses InnerXml, so
                                            // a title stored as "A &amp; B" is compared as "A &
                                            // B", but a number keeps its escaped markup.
                                            Title = Title + " - " + child.InnerText.ToString();
                                        }
                                        else
                                        {
                                            Title = child.InnerText.ToString();
                                        }
                                        count++;
                                    }
                                    else if (child.Attributes["propname"].Value == "Number")
                                    {
                                        rev++;
                                        if (!String.IsNullOrEmpty(Numbers))
                                        {
                                            Numbers = Numbers + "," + child.InnerXml.ToString();
                                        }
                                        else
                                        {
                                            Numbers = child.InnerXml.ToString();
                                        }
                                    }

                                }
                            }
                            if (!(String.IsNullOrEmpty(Numbers)))
                            {
                                string[] NumberCheck = Numbers.Split(',');
                                TitleOnly = NumberCheck[NumberCheck.Length - 1];
                            }
                            // Unlike the first method, a sheet with a Title but no Number still
                            // gets a label, the Title alone.
                            if (!(String.IsNullOrEmpty(Title)))
                            {
                                if (!(String.IsNullOrEmpty(TitleOnly)))
                                {
                                    strfilename = TitleOnly + " - " + Title;
                                }
                                else
                                {
                                    strfilename = Title;
                                }
                            }
                            // Both the label and the ID hash must agree, so two sheets sharing the
                            // same "Number - Title" are told apart by their ID.
                            if (item.Key == strfilename && hashValue == hashValue1)
                            {
                                subNode.ParentNode.RemoveChild(subNode);
                                strNodestring = strNodestring + subNode.OuterXml.ToString();
                                goto FuncEnd;
                            }
                        }
                        // No sheet matched, so this pair adds nothing and the loop takes the next
                        // pair.
                        continue;
                    }
                    // Subsets are looked up again for each pair, falling back to all sheets when
                    // the document has no subset.
                    XmlNodeList subsetOrSheetNodes = Doc.SelectNodes(".//AcSmSubset");
                    if (subsetOrSheetNodes.Count == 0)
                        subsetOrSheetNodes = Doc.SelectNodes(".//AcSmSheet");
                    // Same matching as the _Sheet mode of the first method: any child of a sibling
                    // whose inner XML equals the key removes that sibling.
                    if (item.Value == _Sheet)
                    {
                        foreach (XmlNode subNode in siblingNodes)
                        {
                            strfilename = String.Empty;
                            foreach (XmlNode child in subNode.ChildNodes)
                            {
                                var number = child.InnerXml.ToString();
                                if (item.Key == number)
                                {
                                    subNode.ParentNode.RemoveChild(subNode);
                                    strNodestring = strNodestring + subNode.OuterXml.ToString();
                                }
                            }
                        }
                    }

                    else if (item.Value == "AcSmSubset")
                    {
                        // A subset is found when any direct child has inner XML equal to the key,
                        // and the first such subset ends the pair.
                        foreach (XmlNode item1 in subsetOrSheetNodes)
                        {
                            foreach (XmlNode child in item1.ChildNodes)
                            {
                                if (item.Key == child.InnerXml.ToString())
                                {
                                    // When dropping at sheet-set level, sheets inside the dragged
                                    // subset whose "Number - Title" contains any dragged sheet key are
                                    // first taken out of it and cached under that label. This
                                    // keeps them from being carried inside the subset's XML and
                                    // lets a later sheet key reuse them from the cache.
                                    if (getSheetName == "AcSmSheetSet")
                                    {
                                        // ToList takes a snapshot of the children, so removing
                                        // sheets from item1 inside this loop does not disturb the
                                        // enumeration.
                                        foreach (XmlNode subChild in item1.ChildNodes.Cast<XmlNode>().ToList())
                                        {
                                            if (subChild.Name == "AcSmSheet")
                                            {
                                                string tempTitle = String.Empty;
                                                string strnumber = String.Empty;
                                                string withoutNumberAndTitle = String.Empty;
                                                foreach (XmlNode attributeNode in subChild.ChildNodes)
                                                {
                                                    // Only the first Title and the first Number AcSmProp
                                                    // children of the sheet are kept, both read as text.
                                                    if (attributeNode.Name == "AcSmProp" &&
                                                    attributeNode.Attributes["propname"].Value.ToString() == "Title"
                                                    && String.IsNullOrEmpty(tempTitle))
                                                    {
                                                        tempTitle = attributeNode.InnerText.ToString();

                                                    }
                                                    else if (attributeNode.Name == "AcSmProp" &&
                                                    attributeNode.Attributes["propname"].Value.ToString() == "Number"
                                                    && String.IsNullOrEmpty(strnumber))
                                                    {
                                                        strnumber = attributeNode.InnerText.ToString();
                                                    }
                                                }
                                                // The separator is always added, so a sheet with
                                                // Number "A-101" and no Title gets the label "A-101
                                                // - ".
                                                withoutNumberAndTitle = strnumber + " - " + tempTitle;
                                                for (int j = 0; j < NodeName_Pair.Count; j++)
                                                {
                                                    string draggedKey = NodeName_Pair.Keys.ElementAt(j);
                                                    // Only pairs whose value is "AcSmSheet" are tested,
                                                    // and their key needs only to appear somewhere in
                                                    // the sheet's label. The cache is used only for a
                                                    // sheet pair handled after this subset pair; an
                                                    // earlier sheet pair searched Doc directly instead.
                                                    if (NodeName_Pair.Values.ElementAt(j) == "AcSmSheet" && withoutNumberAndTitle.Contains(draggedKey))
                                                    {
                                                        subChild.ParentNode.RemoveChild(subChild);
                                                        // The cached markup is read after the sheet has left
                                                        // the subset, and the label becomes the key that the
                                                        // sheet branch above searches with Contains.
                                                        strSubsetNode.Add(withoutNumberAndTitle, subChild.OuterXml.ToString());
                                                        break;
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    // The subset is detached after its cached sheets were taken
                                    // out, so its OuterXml no longer contains them.
                                    item1.ParentNode.RemoveChild(item1);
                                    strNodestring = strNodestring + item1.OuterXml.ToString();
                                    goto FuncEnd;
                                }
                            }
                        }
                    }
                // The label sits at the end of the loop body, so each goto FuncEnd ends only the
                // current pair, not the method.
                FuncEnd:;
                }
            }
            catch (Exception ex)
            {
                // As in the first method, the error is only shown; work done on earlier pairs
                // stays in Doc, strNodestring and the cache.
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: RemoveChilds_of_Selected_AcSmSubset_Sheet_Drag_And_Drop() -> " + ex.ToString());
            }
        }

        /// <summary>
        /// Parses strxml as a fragment and inserts it right after the first anchor node found in
        /// siblingNodes: AcSmViewCategories for a sheet set, otherwise AcSmFileReference; with no anchor
        /// it goes at the end of the parent of siblingNodes. isSheetSet becomes false when the insertion
        /// happens.
        /// </summary>
        void Insert_RemoveChilds_In_SelectedOrder_Using_DragAndDrop(dynamic siblingNodes, string getSheetName, string strxml, ref bool isSheetSet)
        {
            // CopiedNode also serves as the found flag: it stays null until an anchor receives the
            // fragment, which triggers the append fallback after the loop.
            XmlNode CopiedNode = null;
            try
            {
                // siblingNodes is enumerated as XmlNode items, and for the fallback below it must
                // actually be an XmlNodeList.
                foreach (XmlNode node in siblingNodes)
                {
                    if (getSheetName == "AcSmSheetSet")
                    {
                        // An anchor needs both a propname attribute and the right element name; a
                        // node of the right name without propname is skipped.
                        if (node.Attributes["propname"] != null && node.Name == "AcSmViewCategories")
                        {
                            CopiedNode = node;
                            // A document fragment is used because strxml may hold several
                            // top-level elements joined by the removal methods. InsertAfter places
                            // all of them, in their original order, right after the anchor.
                            XmlDocumentFragment fragment = Doc.CreateDocumentFragment();
                            fragment.InnerXml = strxml;

                            node.ParentNode.InsertAfter(fragment, CopiedNode);
                            isSheetSet = false;
                            break;
                        }
                    }
                    else if (getSheetName == "AcSmSubset")
                    {
                        // For a subset target the anchor is searched one level down, among the
                        // children of each sibling node.
                        foreach (XmlNode innernode in node.ChildNodes)
                        {
                            if (innernode.Attributes["propname"] != null && innernode.Name == "AcSmFileReference")
                            {
                                CopiedNode = innernode;
                                XmlDocumentFragment fragment = Doc.CreateDocumentFragment();
                                fragment.InnerXml = strxml;

                                innernode.ParentNode.InsertAfter(fragment, CopiedNode);
                                isSheetSet = false;
                                // This break leaves the inner loop; the check below then ends
                                // the outer loop, so only the first anchor gets the fragment.
                                break;
                            }
                        }
                        if (CopiedNode != null)
                            break;
                    }
                    else if (getSheetName == "AcSmSheet")
                    {
                        // For a sheet target the sibling node itself must be the AcSmFileReference
                        // anchor.
                        if (node.Attributes["propname"] != null && node.Name == "AcSmFileReference")
                        {
                            CopiedNode = node;
                            XmlDocumentFragment fragment = Doc.CreateDocumentFragment();
                            fragment.InnerXml = strxml;

                            node.ParentNode.InsertAfter(fragment, CopiedNode);
                            isSheetSet = false;
                            break;
                        }
                    }
                    else if (getSheetName != "AcSmSubset" && getSheetName != "AcSmSheetSet" &&
                        getSheetName != "AcSmSheet")
                    {
                        if (node.Attributes["propname"] != null && node.Name == "AcSmFileReference")
                        {
                            CopiedNode = node;
                            XmlDocumentFragment fragment = Doc.CreateDocumentFragment();
                            fragment.InnerXml = strxml;

                            node.ParentNode.InsertAfter(fragment, CopiedNode);
                            isSheetSet = false;
                            break;
                        }
                    }
                }
                // With no anchor found the fragment is appended as the last child of the first
                // sibling's parent. With an empty list the indexer yields null, the call throws,
                // and the catch reports it with isSheetSet unchanged.
                if (CopiedNode == null)
                {
                    XmlDocumentFragment fragment = Doc.CreateDocumentFragment();
                    fragment.InnerXml = strxml;
                    ((XmlNodeList)siblingNodes)[0].ParentNode.AppendChild(fragment);
                    isSheetSet = false;
                }
            }
            catch (Exception ex)
            {
                // The error is shown and not rethrown; if strxml is not well-formed XML, parsing
                // it into the fragment throws and nothing is inserted.
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: Insert_RemoveChilds_In_SelectedOrder_Number_Title() -> " + ex.ToString());
            }
        }

        #endregion
    }

}
