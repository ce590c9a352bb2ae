/*
 * Runs keyboard-driven find and replace over the sheet set document. Ctrl+F or Ctrl+H opens one
 * shared find dialog, and each action in that dialog raises an event that is routed by the search
 * scope. On the route that reaches FindReplace, a Replace All first rewrites AcSmProp values in
 * the XML document Doc through FindReplaceAll; the property grids are then walked sheet by sheet,
 * moving the tree selection and recursing onto the next sheet node. The selected sheet IDs, copied
 * tree nodes, found-node index and per-grid row indexes persist between presses, so a later press
 * resumes where the last one stopped. That state is cleared when a sheet-by-sheet search finishes
 * or the dialog is closed, and after any action other than Find Next the edited values are saved.
 */
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using Xceed.Grid;
using Xceed.Editors;
using Xceed.Grid.Editors;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FilePathFormatting;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using AcContDM = Autodesk.Connectivity.WebServices;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using System.Collections;
using Xceed.Grid.Reporting;
using AutoCADAutomation.All_Classes;
using Ookii.Dialogs;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {

        /// <summary>
        /// Ctrl+F and Ctrl+H both open the same dialog. A dialog kept from earlier is shown again
        /// with its state intact. Only a new dialog resets gridName and gRowIndex and subscribes to
        /// CalEvents, so the handler is attached once per dialog instance. Show(this) makes the
        /// dialog owned by this form without blocking it.
        /// </summary>
        private void SSMPropEditor_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control == true)
                {
                    if (e.KeyCode == Keys.F || e.KeyCode == Keys.H)
                    {
                        if (frmFindAndReplace != null)
                        {
                            frmFindAndReplace.Show(this);
                        }
                        else
                        {
                            gridName = string.Empty;
                            gRowIndex = 0;
                            frmFindAndReplace = new AutoCADAutomation.frmFindReplace();
                            frmFindAndReplace.CalEvents += new EventHandler(frmFindAndReplace_CalEvents);
                            frmFindAndReplace.Show(this);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->SSMPropEditor_KeyDown(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                MessageBoxEx.Show("Error Occured: SSMPropEditor_KeyDown() ->" + ex.ToString());
            }
        }

        #region Find and Replace
        /// <summary>
        /// Runs for every action the dialog reports through strKeyEvent. Cancel and Close tear the
        /// session down. Otherwise the scope string strFindWhere chooses the routine, and Replace
        /// All in a sheet scope calls resetFindandReplaceVariables afterwards. Every action other
        /// than Find Next then saves the edited values.
        /// </summary>
        private void frmFindAndReplace_CalEvents(object sender, EventArgs e)
        {
            try
            {
                if (frmFindAndReplace == null)
                    return;

                // bWordFound starts false for each dialog action.
                bWordFound = false;

                string strKeyCode = frmFindAndReplace.strKeyEvent;

                // Dropping the dialog reference makes the next Ctrl+F build a fresh dialog.
                // Clearing the sheet lists and node copies, and setting iFoundNodeIndex to -1,
                // makes the next search run its setup step instead of resuming.
                if (strKeyCode.ToUpper().Trim() == "CANCEL" || strKeyCode.ToUpper().Trim() == "CLOSE")
                {
                    col = Color.Empty;
                    frmFindAndReplace = null;
                    arlFindReplSelectedSheetIds.Clear();
                    arlFindReplSelectedSheetNodes.Clear();
                    nodeColSelectedFindRepl.Clear();
                    iFoundNodeIndex = -1;
                    return;
                }

                // Only Find Next is blocked on empty search text. Replace All with empty text
                // reaches ReplaceWithOptions, which leaves values unchanged.
                if (strKeyCode == "FindNext")
                {
                    // The text is trimmed, so a search made only of spaces counts as empty.
                    if (string.IsNullOrEmpty(frmFindAndReplace.txtFindWhat.Text.Trim().ToString()))
                    {
                        MessageBoxEx.Show(this, SSMPropEditor.m_ResourceManager.GetString("SearchTextNotEmpty"), SSMPropEditor.m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                if (frmFindAndReplace != null)
                {
                    // The comparison is upper-cased and trimmed, so the values "EveryWhere",
                    // "SelectedSheets" and "SheetSet" written by FindReplace map onto these cases.
                    // EVERYWHERE, and any other value, takes the default branch.
                    switch (frmFindAndReplace.strFindWhere.ToUpper().Trim())
                    {
                        case "SELECTEDSHEETS":
                            FindReplace_SelectedSheets();

                            if (frmFindAndReplace.strKeyEvent.ToString().ToUpper().Trim() == "REPLACEALL")
                            {
                                 // resetFindandReplaceVariables is called only after Replace All;
                                 // Find Next leaves the shared state alone so the next press
                                 // continues from it.
                                 this.resetFindandReplaceVariables();
                            }

                            break;
                        case "SHEETSET":
                            FindReplace_SheetSet();

                            if (frmFindAndReplace.strKeyEvent.ToString().ToUpper().Trim() == "REPLACEALL")
                            {
                                this.resetFindandReplaceVariables();
                            }
                            break;
                        default:
                            FindReplace();
                            // strOldFindKey, which FindReplace sets at the start of a session, is
                            // cleared after every pass through the default branch.
                            strOldFindKey = string.Empty;
                            break;
                    }

                    // Saving is skipped for Find Next and done for every other action. The test
                    // reads strFindWhere after the routine ran, and FindReplace may have rewritten
                    // that value.
                    if (frmFindAndReplace.strKeyEvent.Trim().ToUpper() != "FINDNEXT")
                    {

                        // The sheet set grids are saved when the scope is the sheet set, or when
                        // searching everywhere while the root tree node is selected.
                        // SaveAllProperties(false) handles every other case.
                        if ((frmFindAndReplace.strFindWhere.ToUpper().Trim() == "SHEETSET") || (frmFindAndReplace.strFindWhere.ToUpper().Trim() == "EVERYWHERE" && advTree1.SelectedNode.Equals(advTree1.Nodes[0])))
                        {

                            clsShowSHeetSetProperties.SaveSheetSetProperties(Doc, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp);
                        }
                        else
                        {
                            SaveAllProperties(false);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->frmFindAndReplace_CalEvents(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                MessageBoxEx.Show("Error Occured: frmFindAndReplace_CalEvents() ->" + ex.ToString());
            }
        }

        #region ReplaceAll
        /// <summary>
        /// Applies the replacement directly to the XML document Doc for every sheet whose ID is in
        /// arlFindReplSelectedSheetIds, without going through the grids. Search and replace text
        /// are trimmed, so leading or trailing spaces never take part. The filter strFindProperty
        /// decides which AcSmProp elements are touched. FindReplace calls this at the start of a
        /// Replace All session, before it walks the grids.
        /// </summary>
        public void FindReplaceAll()
        {
            clsFindReplace objclsFindReplace = new clsFindReplace();

            string strEventKey = frmFindAndReplace.strKeyEvent;
            string strFind = frmFindAndReplace.txtFindWhat.Text.Trim().ToString();
            string strReplace = frmFindAndReplace.txtReplaceWith.Text.Trim().ToString();

            bool chkMatch = frmFindAndReplace.chkMatchCase.Checked;
            bool chkWholeWord = frmFindAndReplace.chkMatchWhole.Checked;
            bool chkBegin = frmFindAndReplace.chkMatchBegin.Checked;
            bool chkEnd = frmFindAndReplace.chkMatchEnd.Checked;
            try
            {
                if (arlFindReplSelectedSheetIds.Count != 0)
                {

                    // Every sheet element is collected once and then scanned again for each
                    // selected ID. A sheet listed twice therefore has the replacement applied
                    // twice, the second time to text that was already replaced.
                    XmlNodeList xmlSheets = Doc.SelectNodes(".//AcSmSheet");

                    for (int setIndex = 0; setIndex < arlFindReplSelectedSheetIds.Count; setIndex++)
                    {
                        foreach (XmlNode xmln in xmlSheets)
                        {
                            // IDs are compared as trimmed, case-sensitive strings. A sheet element
                            // without an ID attribute throws, which ends the whole scan in the
                            // catch below; edits already made to Doc stay.
                            if (xmln.Attributes["ID"].Value.ToString().Trim() == arlFindReplSelectedSheetIds[setIndex].ToString().Trim())
                            {
                                // ".//" picks up properties nested at any depth under the sheet.
                                // The parent test below limits edits to properties held directly
                                // by a layout reference, the sheet itself or a custom property
                                // value.
                                foreach (XmlNode xmlnNode in xmln.SelectNodes(".//AcSmProp"))
                                {
                                    XmlNode parent = xmlnNode.ParentNode;

                                    if (parent.Name == "AcSmAcDbLayoutReference" || parent.Name == "AcSmSheet" || parent.Name == "AcSmCustomPropertyValue")
                                    {
                                        string strPropName = xmlnNode.Attributes["propname"].Value;
                                        string strInnerText = string.Empty;

                                        // FLAGS properties are never edited in any mode.
                                        if (strPropName.Trim().ToUpper() == "FLAGS")
                                        {
                                            continue;
                                        }

                                        strInnerText = xmlnNode.InnerText.ToString();

                                        // "All" applies no filter; its empty branch lets the value
                                        // fall through to the replacement below.
                                        if (frmFindAndReplace.strFindProperty == "All")
                                        {

                                        }
                                        else if (frmFindAndReplace.strFindProperty == "Selected")
                                        {


                                            // When the property name is VALUE, the name of its
                                            // custom property is matched against the checked list.
                                            if (strPropName.Trim().ToUpper() == "VALUE")
                                            {
                                                XmlNode parentnode = xmlnNode.ParentNode;
                                                string strTempPropName = parentnode.Attributes["propname"].Value;
                                                if (IsCheckedToFind(strTempPropName))
                                                {

                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                // Properties other than VALUE are matched by their
                                                // own propname.
                                                if (IsCheckedToFind(strPropName) == false)
                                                {
                                                    continue;
                                                }
                                            }

                                        }
                                        else if (frmFindAndReplace.strFindProperty == "AllExceptPath")
                                        {
                                            // A value counts as a path when it contains a
                                            // backslash, which also covers the .\ and :\ forms.
                                            // Values with no backslash fall through to the
                                            // ordinary replacement below.
                                            if ((string.IsNullOrEmpty(strInnerText) || strInnerText.Contains(@".\") || strInnerText.Contains(@":\") || strInnerText.Contains(@"\")) == true)
                                            {
                                                if (string.IsNullOrEmpty(strInnerText))
                                                {
                                                    continue;
                                                }

                                                // Only the file-name part is changed and the
                                                // directory is kept. For example,
                                                // "C:\Dwg\abc-01.dwg" with "abc" replaced by "xyz"
                                                // becomes "C:\Dwg\xyz-01.dwg". This branch does not
                                                // set bIsSearchFound.
                                                string strDir = System.IO.Path.GetDirectoryName(strInnerText);

                                                string strNewFileName = ReplaceWithOptions(Path.GetFileName(strInnerText), strFind, strReplace, chkMatch, chkWholeWord);
                                                string strNewPath = System.IO.Path.Combine(strDir, strNewFileName);

                                                xmlnNode.InnerText = strNewPath;

                                                continue;


                                            }
                                        }//end else if                            

                                        // Every mode that reaches this point replaces
                                        // case-insensitively unless Match Case is ticked, and only
                                        // whole words when Match Whole is ticked. For example,
                                        // finding "abc" in "xABCy" with replacement "Q" and no
                                        // option gives "xQy". bIsSearchFound
                                        // then records that at least one property changed.
                                        string strNewValue = ReplaceWithOptions(strInnerText, strFind, strReplace, chkMatch, chkWholeWord);
                                        // Only changed values are written back. bIsSearchFound is
                                        // never set back to false here, so one change anywhere
                                        // keeps it true.
                                        if (strNewValue != strInnerText)
                                        {
                                            xmlnNode.InnerText = strNewValue;
                                            bIsSearchFound = true;
                                        }
                                    }//end If parentnode is AcSmAcDbLayoutReference
                                }//end For Each xmlnNode
                            }//end If Found Sheet ID = Xml Sheet ID
                        }//end for Each xmlnSheets
                    }//end For SetIndex
                }//end If No of selected Sheets !=0
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->FindReplaceAll(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                MessageBoxEx.Show("Error Occured: FindReplaceAll() ->" + ex.ToString());
            }
        }
        #endregion

        #region Case Insensitive String Replace Function
        /// <summary>
        /// Escaping makes every character of findWhat literal, so "1.0" does not match "150". The
        /// replacement, however, is read as a .NET substitution pattern, so "$0" in replaceWith
        /// inserts the matched text. An empty original or an empty findWhat comes back unchanged.
        /// </summary>
        public static string ReplaceCaseInsensitive(string original, string findWhat, string replaceWith)
        {
            if (string.IsNullOrEmpty(original) || string.IsNullOrEmpty(findWhat))
            {
                return original;
            }

            return Regex.Replace(original, Regex.Escape(findWhat), replaceWith, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Uses the same literal matching as ReplaceCaseInsensitive, with case sensitivity and
        /// whole-word matching chosen by the caller. A null or empty original, or an empty
        /// findWhat, returns the original as is.
        /// </summary>
        private static string ReplaceWithOptions(string original, string findWhat, string replaceWith, bool matchCase, bool wholeWord)
        {
            if (string.IsNullOrEmpty(original) || string.IsNullOrEmpty(findWhat))
            {
                return original;
            }
            // The lookarounds require that no letter, digit or underscore sits directly before or
            // after the match. Whole-word "abc" therefore matches in "abc-1" and "x abc" but not
            // in "abcd" or "x_abc".
            string pattern = wholeWord ? @"(?<!\w)" + Regex.Escape(findWhat) + @"(?!\w)" : Regex.Escape(findWhat);
            return Regex.Replace(original, pattern, replaceWith, matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
        }
        #endregion

        #region Selected
        /// <summary>
        /// Tells whether a property name belongs to the checked list strSelectedLst that
        /// FindReplace builds. The test is a case-insensitive substring check, not equality: a
        /// checked entry "SHEETNUMBER" accepts the property name "Number". An empty list rejects
        /// every name.
        /// </summary>
        private bool IsCheckedToFind(string strPropName)
        {
            for (int i = 0; i < strSelectedLst.Count; i++)
            {
                String selectedName = strSelectedLst[i];

                // An entry containing the upper-case text FILEPATH has it swapped for FileName
                // before comparing. The entry "ABCFILEPATH" thus becomes "ABCFILENAME" after
                // upper-casing and accepts the property "FileName".
                String replacedSelectedName = selectedName.Contains("FILEPATH") ? selectedName.Replace("FILEPATH", "FileName") : selectedName;

                String upperCasedName = replacedSelectedName.ToUpper();

                if (upperCasedName.Contains(strPropName.ToUpper()))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #endregion

        #region Find and Replace - Resx

        /// <summary>
        /// Looks up the resource key whose text equals strValue, ignoring case and surrounding
        /// spaces, among resources for the current UI culture, falling back to parent cultures.
        /// With several matching keys the last one enumerated wins; with none the result is an
        /// empty string. FindReplace uses it to turn a gridControl1 row label back into its
        /// resource key.
        /// </summary>
        public string getResxNodeText(string strValue, string strGridName)
        {
            string resxName = string.Empty;
            foreach (DictionaryEntry entry in m_ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true))
            {

                if (Convert.ToString(entry.Value).ToUpper().Trim() == strValue.Trim().ToUpper())
                {
                    resxName = Convert.ToString(entry.Key);
                }
            }
            return resxName;
        }

        private string GetResxNameByValue(string value)
        {
            string name = string.Empty;
            int k = -1;
            //Create lists to add values
            List<string> valLst = new List<string>();
            string[] valSet = new string[500];
            List<string> nameLst = new List<string>();
            string[] nameSet = new string[500];

            try
            {
                //Create an entry for each resource in the Resource Manager
                foreach (DictionaryEntry entry in m_ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true))
                {
                    // k indexes two arrays of 500 slots. A resource set with more entries throws
                    // here, and the catch below logs that; slots never filled stay null through
                    // the sorts.
                    k = k + 1;
                    valSet[k] = entry.Key.ToString();
                    nameSet[k] = entry.Value.ToString();
                }
                //Sort alphabetically the resources and resource values
                Array.Sort(valSet, StringComparer.InvariantCulture);
                Array.Sort(nameSet);

            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->GetResxNameByValue(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                MessageBoxEx.Show("Error Occured: GetResxNameByValue() ->" + ex.ToString());
            }

            return name;
        }
        #endregion



        #region FindReplace ALL

        /// <summary>
        /// Runs one Find Next or Replace All pass. The first call of a session, when
        /// arlFindReplSelectedSheetIds is empty, records the search text, builds the
        /// checked-property list and collects the sheets and tree nodes to visit. Later calls skip
        /// that setup and resume from iFoundNodeIndex and iGrdIndexes. The loop shows one node's
        /// properties and searches its grids. When every searched grid finishes, the search
        /// recurses onto the next qualifying sheet node; once nothing is left it reports the
        /// outcome and clears the session lists.
        /// </summary>
        public void FindReplace()
        {
            string strKeyCode = string.Empty;
            try
            {
                // The scope and property filter are re-read from the check boxes on every call; if
                // no box in a group is checked, the previous string stays.
                if (frmFindAndReplace.chkEverywhere.Checked)
                    frmFindAndReplace.strFindWhere = "EveryWhere";
                else if (frmFindAndReplace.chkSelectedSheets.Checked)
                    frmFindAndReplace.strFindWhere = "SelectedSheets";
                else if (frmFindAndReplace.chkSheetSet.Checked)
                    frmFindAndReplace.strFindWhere = "SheetSet";

                if (frmFindAndReplace.chkPropAll.Checked)
                    frmFindAndReplace.strFindProperty = "All";
                else if (frmFindAndReplace.chkPropSelected.Checked)
                    frmFindAndReplace.strFindProperty = "Selected";
                else if (frmFindAndReplace.chkPropAllExceptPaths.Checked)
                    frmFindAndReplace.strFindProperty = "AllExceptPath";

                int index = 0;
                int counter = 0;


                // An empty ID list marks the start of a session. The list is cleared again when a
                // sheet-by-sheet search ends, so the next press starts over.
                if (arlFindReplSelectedSheetIds.Count == 0)
                {
                    strOldFindKey = frmFindAndReplace.txtFindWhat.Text.Trim().ToString();
                    strFindKeyMemory = frmFindAndReplace.txtFindWhat.Text.Trim().ToString();
                    strReplaceKeyMemory = frmFindAndReplace.txtReplaceWith.Text.Trim().ToString();

                    // The checked list is rebuilt only when the filter is Selected; with the other
                    // filters it stays empty.
                    strSelectedLst.Clear();
                    strSelectedCellNameLst.Clear();
                    int selectedIndex = -1;
                    if (frmFindAndReplace.strFindProperty.ToUpper().Trim() == "SELECTED")
                    {
                        // Positions 0 and 1 hold the two sheet grids and 2 to 6 the sheet set
                        // grids. The SHEETSET scope reads only positions 2 to 6, and every other
                        // scope reads only 0 and 1.
                        Xceed.Grid.GridControl[] gridControls = new Xceed.Grid.GridControl[] { this.gridControl1, this.gridControl2, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp };
                        for (int selectedGrid = 0; selectedGrid < gridControls.Count(); selectedGrid++)
                        {
                            if (frmFindAndReplace.strFindWhere.ToUpper().Trim() == "SHEETSET")
                            {
                                if (selectedGrid < 2)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (selectedGrid > 1)
                                {
                                    continue;
                                }
                            }
                            Xceed.Grid.GridControl grd1 = gridControls[selectedGrid];

                            for (int i = 0; i < grd1.DataRows.Count; i++)
                            {
                                // A row counts as chosen when its third cell converts to true or
                                // the row itself is selected. Each chosen row also clears the
                                // eight leave flags.
                                if (Convert.ToBoolean(((CellRow)grd1.DataRows[i]).Cells[2].Value) || Convert.ToBoolean(((Row)grd1.DataRows[i]).IsSelected))
                                {
                                    bAlertShowed = false;
                                    bFirstGridLeave = false;
                                    bSecondGridLeave = false;
                                    bSheetSetLeave = false;
                                    bProjControlLeave = false;
                                    bSheetCustomLeave = false;
                                    bSheetcreationleave = false;
                                    bSheetSetCustomLeave = false;
                                    selectedIndex = selectedIndex + 1;
                                    // For gridControl1, the label in the first cell is turned into
                                    // its resource key and upper-cased, so IsCheckedToFind
                                    // compares against key names. The other grids contribute their
                                    // label text as is, and strSelectedCellNameLst keeps the
                                    // labels for every grid.
                                    if (grd1.Name.ToUpper().Trim().ToString() != "GRIDCONTROL1")
                                    {
                                        strSelectedLst.Add(Convert.ToString(((Xceed.Grid.CellRow)grd1.DataRows[i]).Cells[0].Value));
                                    }
                                    else
                                    {
                                        string resx = getResxNodeText((Convert.ToString(((Xceed.Grid.CellRow)grd1.DataRows[i]).Cells[0].Value)), grd1.Name);
                                        strSelectedLst.Add(resx.ToUpper().ToString());
                                    }
                                    strSelectedCellNameLst.Add(Convert.ToString(((Xceed.Grid.CellRow)grd1.DataRows[i]).Cells[0].Value));
                                }
                            }
                        }
                    }

                    // The root is selected with both tree handlers detached, so the selection
                    // changes without running them. The handlers are re-attached before the menu
                    // handler is called directly.
                    if (frmFindAndReplace.strFindWhere.ToUpper().Trim() == "EVERYWHERE")
                    {
                        this.advTree1.AfterNodeSelect -= this.advTree1_AfterNodeSelect_1;
                        this.advTree1.BeforeNodeSelect -= this.advTree1_BeforeNodeSelect;
                        advTree1.SelectedNode = advTree1.Nodes[0];
                        this.advTree1.AfterNodeSelect += this.advTree1_AfterNodeSelect_1;
                        this.advTree1.BeforeNodeSelect += this.advTree1_BeforeNodeSelect;
                        this.selectAllSheetsInThisSubsetToolStripMenuItem_Click(new object(), new EventArgs());
                    }
                    else if (frmFindAndReplace.strFindWhere.ToUpper().Trim() == "SELECTEDSHEETS")
                    {
                        // The selected nodes are copied into an array and added to the selection.
                        // The after-select handler is then invoked directly with null event
                        // arguments.
                        NodeCollection nc = advTree1.SelectedNodes;
                        Node[] Nd = new Node[nc.Count];
                        nc.CopyTo(Nd);
                        advTree1.SelectedNodes.AddRange(Nd);
                        advTree1_AfterNodeSelect_1(new object(), null);
                    }
                    else if (frmFindAndReplace.strFindWhere.ToUpper().Trim() == "SHEETSET")
                    {
                        // Makes the root node the first entry of nodeColSelectedFindRepl when
                        // searching the sheet set.
                        if (nodeColSelectedFindRepl.Count == 0)
                        {
                            nodeColSelectedFindRepl.Add(advTree1.Nodes[0]);
                        }
                    }
                    // arrSelectedSheetIDs and arrSelectedNodes are read with the same index, so
                    // entry j of each must describe the same sheet.
                    for (int j = 0; j < arrSelectedSheetIDs.Count; j++)
                    {
                        arlFindReplSelectedSheetIds.Add(arrSelectedSheetIDs[j]);
                        arlFindReplSelectedSheetNodes.Add(arrSelectedNodes[j]);
                    }
                    // A deep copy of the root is appended first, then a copy of each selected node
                    // in selection order.
                    if (advTree1.SelectedNodes.Count > 0)
                    {
                        Node nd = this.advTree1.Nodes[0];
                        nodeColSelectedFindRepl.Add(nd.DeepCopy());
                        for (int i = 0; i < advTree1.SelectedNodes.Count; i++)
                        {
                            nodeColSelectedFindRepl.Add(advTree1.SelectedNodes[i].DeepCopy());
                        }
                    }
                    // Replace All edits the XML first, and only when the replacement text is
                    // non-empty. An empty replacement skips FindReplaceAll and goes straight to
                    // the grid walk.
                    if (frmFindAndReplace.strKeyEvent.ToString().ToUpper().Trim() == "REPLACEALL" && !string.IsNullOrEmpty(frmFindAndReplace.txtReplaceWith.Text.Trim().ToString()))
                    {
                        FindReplaceAll();
                    }
                    // counter = 1 records that this call set up a sheet list, and the SHEETSET
                    // branch of the loop reads it to start from the root. The first ID becomes the
                    // current sheet, and the first stored node is selected with the tree handlers
                    // detached.
                    if (arlFindReplSelectedSheetIds.Count != 0)
                    {
                        counter = 1;
                        strFindReplCurrentSheetId = arlFindReplSelectedSheetIds[0].ToString();
                        this.advTree1.SelectedNodes.Clear();
                        this.advTree1.Refresh();
                        this.advTree1.AfterNodeSelect -= this.advTree1_AfterNodeSelect_1;
                        this.advTree1.BeforeNodeSelect -= this.advTree1_BeforeNodeSelect;
                        this.advTree1.SelectedNodes.Add(nodeColSelectedFindRepl[0]);
                        this.advTree1.AfterNodeSelect += this.advTree1_AfterNodeSelect_1;
                        this.advTree1.BeforeNodeSelect += this.advTree1_BeforeNodeSelect;
                    }
                }
                // Each pass shows one node and searches its grids. The loop repeats only when an
                // everywhere search moves on to the sheet set; otherwise it ends with a break or a
                // return.
                while (true)
                {
                    if (frmFindAndReplace.strFindWhere.ToUpper().Trim() == "SHEETSET")
                    {
                        if (counter == 1)
                        {
                            this.advTree1.SelectedNodes.Clear();
                            this.advTree1.Refresh();
                            this.advTree1.AfterNodeSelect -= this.advTree1_AfterNodeSelect_1;
                            this.advTree1.BeforeNodeSelect -= this.advTree1_BeforeNodeSelect;
                            advTree1.SelectedNodes.Add(advTree1.Nodes[0]);
                            this.advTree1.AfterNodeSelect += this.advTree1_AfterNodeSelect_1;
                            this.advTree1.BeforeNodeSelect += this.advTree1_BeforeNodeSelect;
                        }
                    }
                    // index starts at 1, meaning nothing stopped the search on this node; it drops
                    // to 0 when a grid search stops.
                    index = 1;
                    // iFoundNodeIndex -1 means no node has been visited yet, and it becomes 0. A
                    // stored value re-selects that node copy, clearing the selection first only
                    // for position 0, and scrolls it into view when it is in range.
                    if (iFoundNodeIndex != -1)
                    {
                        if (iFoundNodeIndex == 0)
                            this.advTree1.SelectedNodes.Clear();
                        if (iFoundNodeIndex < nodeColSelectedFindRepl.Count)
                        {
                            advTree1.SelectedNodes.Add(nodeColSelectedFindRepl[iFoundNodeIndex]);
                            nodeColSelectedFindRepl[iFoundNodeIndex].EnsureVisible();
                        }
                    }
                    else
                    {
                        iFoundNodeIndex = 0;
                    }

                    this.advTree1.BeforeNodeSelect -= this.advTree1_BeforeNodeSelect;
                    this.advTree1.AfterNodeSelect -= this.advTree1_AfterNodeSelect_1;
                    // If nothing ended up selected while stored nodes exist, the first one is
                    // selected before ShowProperties runs.
                    if (this.advTree1.SelectedNodes.Count == 0 && nodeColSelectedFindRepl.Count > 0)
                    {
                        advTree1.SelectedNodes.Add(nodeColSelectedFindRepl[0]);
                        nodeColSelectedFindRepl[0].EnsureVisible();
                    }
                    this.advTree1.AfterNodeSelect += this.advTree1_AfterNodeSelect_1;
                    this.advTree1.BeforeNodeSelect += this.advTree1_BeforeNodeSelect;
                    ShowProperties();
                    // When all seven grids are empty nothing is searched and index stays 1.
                    if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0 || gridSheetSetProp.DataRows.Count > 0 || gridProjectControl.DataRows.Count > 0 || gridSheetCustomProp.DataRows.Count > 0 || gridSheetCreation.DataRows.Count > 0 || gridSheetSetCustomProp.DataRows.Count > 0)
                    {
                        strKeyCode = frmFindAndReplace.strKeyEvent;
                        Xceed.Grid.GridControl[] gridControlArray = new Xceed.Grid.GridControl[] { this.gridControl1, this.gridControl2, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp };
                        bool[] boolArray = new bool[] { true, true, true, true, true, true, true };
                        // The sheet grids take precedence: if either of the first two has rows,
                        // only they are searched; otherwise only positions 2 to 6 are. Find
                        // receives the grid's flag and its saved row index by reference. A false
                        // flag ends the walk and leaves that grid's index as Find set it, so the
                        // next press resumes there. A grid that finishes true has its index reset
                        // to -1.
                        for (int k = 0; k < gridControlArray.Length; k++)
                        {
                            if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0)
                            {
                                if (k > 1)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (k < 2)
                                {
                                    continue;
                                }
                            }
                            if (gridControlArray[k].DataRows.Count > 0)
                            {
                                Find(gridControlArray[k], ref boolArray[k], ref iGrdIndexes[k]);
                            }
                            if (!boolArray[k])
                                break;
                            iGrdIndexes[k] = -1;
                        }
                        // Every searched grid finished, so the next sheet is sought. ln is the
                        // position after the current ID: with IDs [A, B, C] and current A, ln is
                        // 1, and nodeColSelectedFindRepl[1] becomes the candidate node.
                        if (!boolArray.Contains(false))
                        {
                            if (arlFindReplSelectedSheetIds.Count != 0)
                            {
                                int ln = arlFindReplSelectedSheetIds.IndexOf(strFindReplCurrentSheetId) + 1;
                                if (ln < nodeColSelectedFindRepl.Count)
                                {
                                    int iFindLastIndex = iFoundNodeIndex == -1 ? 0 : iFoundNodeIndex;
                                    // The loop tests the same node, nodeColSelectedFindRepl[ln],
                                    // on every turn. It breaks when iFindLastIndex is the last
                                    // position and acts only on the turn where the counter equals
                                    // ln. Only a node whose ImageIndex is 2 or 14 is moved to;
                                    // otherwise the loop ends without moving and the search
                                    // finishes below.
                                    for (int fileName = iFindLastIndex; fileName < nodeColSelectedFindRepl.Count; fileName++)
                                    {
                                        Node nd = nodeColSelectedFindRepl[ln];
                                        if (iFindLastIndex.Equals(nodeColSelectedFindRepl.Count - 1))
                                        {
                                            break;
                                        }
                                        if (nd.ImageIndex == 2 || nd.ImageIndex == 14)
                                        {
                                            if (ln == fileName)
                                            {
                                                // Moving on clears the selection and advances the
                                                // current sheet ID when ln is still inside the ID
                                                // list. It resets all seven grid row indexes to -1,
                                                // so the next sheet is searched from its start, and
                                                // points iFoundNodeIndex at the new node. The
                                                // recursive call skips setup because the ID list is
                                                // not empty, so each further sheet adds one level of
                                                // recursion.
                                                this.advTree1.SelectedNodes.Clear();
                                                this.advTree1.Refresh();
                                                bIsNodeChanged = true;
                                                if (ln < arlFindReplSelectedSheetIds.Count)
                                                {
                                                    strFindReplCurrentSheetId = arlFindReplSelectedSheetIds[ln].ToString();
                                                }
                                                for (int i = 0; i < 7; i++)
                                                {
                                                    iGrdIndexes[i] = -1;
                                                }
                                                iFoundNodeIndex = ln;
                                                {
                                                    this.FindReplace();
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A grid search stopped on this node, so the pass ends below with the
                            // session state kept for the next press.
                            index = 0;
                        }
                    }

                    // For the two sheet scopes, index 1 means the last node was searched through,
                    // so the session ends here.
                    if (frmFindAndReplace.strFindWhere.ToUpper().Trim() == "SHEETSET" || frmFindAndReplace.strFindWhere.ToUpper().Trim() == "SELECTEDSHEETS")
                    {

                        if (index == 1)
                        {
                            // The scope strings are restored from the check boxes, undoing any
                            // switch to SheetSet made for an everywhere search.
                            if (frmFindAndReplace.chkEverywhere.Checked)
                                frmFindAndReplace.strFindWhere = "EveryWhere";
                            else if (frmFindAndReplace.chkSelectedSheets.Checked)
                                frmFindAndReplace.strFindWhere = "SelectedSheets";
                            else if (frmFindAndReplace.chkSheetSet.Checked)
                                frmFindAndReplace.strFindWhere = "SheetSet";

                            if (frmFindAndReplace.chkPropAll.Checked)
                                frmFindAndReplace.strFindProperty = "All";
                            else if (frmFindAndReplace.chkPropSelected.Checked)
                                frmFindAndReplace.strFindProperty = "Selected";
                            else if (frmFindAndReplace.chkPropAllExceptPaths.Checked)
                                frmFindAndReplace.strFindProperty = "AllExceptPath";


                            // With no replacement text and nothing found, SearchNotFound is shown.
                            // With no replacement text and SearchWordIndex set, it is cleared and
                            // Finishedsearching is shown. With both find and replace text set,
                            // FindReplacecompleted is shown; replacement text with empty find text
                            // shows nothing.
                            if (bIsSearchFound == false && string.IsNullOrEmpty(strReplaceKeyMemory))
                            {
                                MessageBoxEx.Show(this, SSMPropEditor.m_ResourceManager.GetString("SearchNotFound"), SSMPropEditor.m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else if (SearchWordIndex != null & string.IsNullOrEmpty(strReplaceKeyMemory))
                            {
                                SearchWordIndex.Clear();
                                MessageBoxEx.Show(SSMPropEditor.m_ResourceManager.GetString("Finishedsearching"), SSMPropEditor.m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else if (!string.IsNullOrEmpty(strFindKeyMemory) && !string.IsNullOrEmpty(strReplaceKeyMemory))
                            {
                                MessageBoxEx.Show(this, SSMPropEditor.m_ResourceManager.GetString("FindReplacecompleted"), SSMPropEditor.m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            // Clearing the ID list and stored nodes makes the next call start a
                            // new session; iFoundNodeIndex is set to 0 here, not -1.
                            bIsSearchFound = false;
                            iFoundNodeIndex = 0;

                            if (arlFindReplSelectedSheetIds.Count != 0)
                            {
                                arlFindReplSelectedSheetIds.Clear();
                                nodeColSelectedFindRepl.Clear();
                            }
                            return;
                        }
                    }
                    else if (frmFindAndReplace.strFindWhere.ToUpper().Trim() == "EVERYWHERE")
                    {
                        // Once the sheets are done, an everywhere search switches the scope to
                        // SheetSet and runs the loop again under the SheetSet rules. When that
                        // pass ends with index 1, the check-box re-read puts the scope back.
                        if (index == 1)
                        {
                            frmFindAndReplace.strFindWhere = "SheetSet";
                            continue;
                        }
                    }
                    // Reached when index is 0 or the scope matches none of the three names; the
                    // session state stays so the next Find Next resumes.
                    break;
                }
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->FindReplace(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                MessageBoxEx.Show("Error Occured: FindReplace() ->" + ex.ToString());
            }
        }
        #endregion

    }
}
