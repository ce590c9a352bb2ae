/*
 * Runs the stepwise find and replace of the property editor over two scopes: the sheets selected
 * in the tree, searched in the first two grids, and the sheet set root node, searched in the other
 * five grids. Each call does one step. On a new find text it resets the shared search state,
 * records the chosen property rows and keeps deep copies of the selected tree nodes, then reloads
 * the grids with ShowProperties and has Find process each grid in turn. Find either stops at the
 * next match not yet reported, leaving a per-grid row cursor in iGrdIndexes and a cell key in
 * SearchWordIndex, or replaces every match. When the grids hold no more matches, the sheet scope
 * moves to the next sheet node by calling itself, and a finished search shows a message and resets
 * the counters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using AutoCADAutomation.All_Classes;
using DevComponents.DotNetBar.Controls;
using Xceed.Editors.Internal;
using Xceed.Grid;
using Xceed.Grid.Editors;
using System.ComponentModel;
using System.Xml.Serialization;
using Autodesk.Connectivity.WebServicesTools;
using System.Data.Common;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency;
using Xceed.Grid.Collections;
using System.Linq.Expressions;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Performs one Find Next, Replace or Replace All step over the sheets selected in the
        /// tree, searching gridControl1 and gridControl2 only. The call returns after the first new
        /// match, after recursing into the next sheet, or after showing the end-of-search message.
        /// </summary>
        public void FindReplace_SelectedSheets()
        {
            try
            {
                //For clear the cache if new search action is started
                if (strOldFindKey.Trim().ToUpper().ToString() != frmFindAndReplace.txtFindWhat.Text.Trim().ToUpper().ToString())
                {
                    // -1 marks that no sheet position has been reached yet; later in this call it
                    // becomes 0.
                    iFoundNodeIndex = -1;
                    strOldFindKey = string.Empty;
                    col = Color.Empty;
                    arlFindReplSelectedSheetIds.Clear();
                    arlFindReplSelectedSheetNodes.Clear();
                    nodeColSelectedFindRepl.Clear();

                    // The first checked option wins, in the order All, Selected, AllExceptPath. If
                    // none is checked, strFindProperty keeps its old value. Find reads this string
                    // to decide which rows to skip.
                    if (frmFindAndReplace.chkPropAll.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "All";
                    }
                    else if (frmFindAndReplace.chkPropSelected.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "Selected";
                    }
                    else if (frmFindAndReplace.chkPropAllExceptPaths.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "AllExceptPath";
                    }
                }

                // Start-of-search setup. It runs when the find text changed above, or when an
                // earlier search ended by clearing strOldFindKey. On later steps the lists already
                // hold the sheets, and this block is skipped.
                if (arlFindReplSelectedSheetIds.Count == 0 && string.IsNullOrEmpty(strOldFindKey))
                {
                    //For keeping previous search value.
                    strOldFindKey = frmFindAndReplace.txtFindWhat.Text.Trim().ToString();
                    // The find and replace texts are kept as they were at the start, and the
                    // end-of-search message below chooses between completed and not found from
                    // them.
                    strFindKeyMemory = frmFindAndReplace.txtFindWhat.Text.Trim().ToString();
                    strReplaceKeyMemory = frmFindAndReplace.txtReplaceWith.Text.Trim().ToString();

                    // strSelectedLst receives display text, and strSelectedCellNameLst receives
                    // the raw cell-0 names that Find compares against.
                    strSelectedLst.Clear();
                    strSelectedCellNameLst.Clear();

                    // In Selected mode only the rows the user picked are searched. In this scope
                    // the picks come from array entries 0 and 1, and a row counts when its third
                    // cell is checked or the row is selected.
                    if (frmFindAndReplace.strFindProperty.ToUpper().Trim() == "SELECTED")
                    {
                        GridControl[] grdArray = { gridControl1, gridControl2, gridSheetSetProp, gridProjectControl, gridSheetCustomProp,
                        gridSheetCreation, gridSheetSetCustomProp};

                        for (int iGrd = 0; iGrd < grdArray.Count(); iGrd++)
                        {
                            if (iGrd <= 1)
                            {
                                GridControl grdTmp = grdArray[iGrd];
                                for (int iRow = 0; iRow < grdTmp.DataRows.Count; iRow++)
                                {
                                    if (Convert.ToBoolean(grdTmp.DataRows[iRow].Cells[2].Value) || Convert.ToBoolean(grdTmp.DataRows[iRow].IsSelected))
                                    {
                                        if (grdTmp.Name.ToUpper().Trim().ToString() != "GRIDCONTROL1")
                                        {
                                            strSelectedLst.Add(Convert.ToString(grdTmp.DataRows[iRow].Cells[0].Value));
                                        }
                                        else
                                        {
                                            // A gridControl1 row holds a resource name, which
                                            // getResxNodeText turns into display text stored in
                                            // upper case. strSelectedCellNameLst below still gets
                                            // the raw cell value that Find compares.
                                            string strValue = getResxNodeText(Convert.ToString(grdTmp.DataRows[iRow].Cells[0].Value), grdTmp.Name);
                                            strSelectedLst.Add(strValue.ToUpper().ToString());
                                        }
                                        strSelectedCellNameLst.Add(Convert.ToString(grdTmp.DataRows[iRow].Cells[0].Value));
                                    }
                                }
                            }
                        }
                    }

                    // CopyTo needs an array of the collection's size. The copied nodes are then
                    // added back to the same selection.
                    NodeCollection selMultNodes = advTree1.SelectedNodes;
                    Node[] arySelMultNodes = new Node[selMultNodes.Count];
                    //Copy list elements to an array
                    selMultNodes.CopyTo(arySelMultNodes);

                    //this will add previous selected nodes and selects second node (first element) on default
                    advTree1.SelectedNodes.AddRange(arySelMultNodes);
                    //Above array having the collection of selected sheets on Advtree
                    if (frmFindAndReplace.strFindProperty.ToUpper().Trim() != "SELECTED")
                    {
                        // The select handler is run directly, with a placeholder sender and null
                        // arguments. In Selected mode this call is skipped, and
                        // arrSelectedSheetIDs is used as it stands.
                        advTree1_AfterNodeSelect_1(new object(), null);
                    }

                    // Ids and nodes are copied in pairs, so arrSelectedNodes must have at least as
                    // many entries as arrSelectedSheetIDs. Index i in both find-replace lists then
                    // refers to the same sheet.
                    for (int iSel = 0; iSel < arrSelectedSheetIDs.Count; iSel++)
                    {
                        arlFindReplSelectedSheetIds.Add(arrSelectedSheetIDs[iSel]);
                        arlFindReplSelectedSheetNodes.Add(arrSelectedNodes[iSel]);
                    }

                    // nodeColSelectedFindRepl is later indexed by iFoundNodeIndex, so its order is
                    // the tree's selection order.
                    for (int iNode = 0; iNode < advTree1.SelectedNodes.Count; iNode++)
                    {
                        //Create a deep copy so we can track the originals and the bitmaps
                        nodeColSelectedFindRepl.Add(advTree1.SelectedNodes[iNode].DeepCopy());
                    }

                    //Once ReplaceAll Clicked, system will replace multiple sheets at a time
                    if (frmFindAndReplace.strKeyEvent.ToString().ToUpper().Trim() == "REPLACEALL")
                    {
                        // FindReplaceAll runs once, at the start of a Replace All, before the
                        // per-grid pass below.
                        FindReplaceAll();
                    }
                    #region Navigate to last selected node from multi node select - Find and Replace

                    // The search starts at the first selected sheet. strFindReplCurrentSheetId is
                    // the position marker that the sheet-advance code looks up with IndexOf. The
                    // first deep copy is selected with both select handlers removed, so the tree
                    // events do not fire for this change, and they are attached again right after.
                    if (arlFindReplSelectedSheetIds.Count != 0)
                    {
                        strFindReplCurrentSheetId = arlFindReplSelectedSheetIds[0].ToString();
                        advTree1.SelectedNodes.Clear();
                        advTree1.Refresh();
                        advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                        advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                        advTree1.SelectedNodes.Add(nodeColSelectedFindRepl[0]);
                        advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                        advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                    }

                    #endregion
                }

                // isave = 1 lets the step end with the final message. It becomes 0 below when a
                // grid stops on a match, or when no sheet position is left to move to.
                int isave = 1;

                //iFoundNodeIndex is not equal to -1 then update the nodes at a time instead of all
                if (iFoundNodeIndex != -1)
                {
                    //Selected node should be updated when the first node is searched
                    if (iFoundNodeIndex == 0)
                    {
                        advTree1.SelectedNodes.Clear();
                    }

                    if (iFoundNodeIndex < nodeColSelectedFindRepl.Count)
                    {
                        advTree1.SelectedNodes.Add(nodeColSelectedFindRepl[iFoundNodeIndex]);
                        nodeColSelectedFindRepl[iFoundNodeIndex].EnsureVisible();
                    }
                }
                else
                {
                    // A fresh search starts at the first sheet position.
                    iFoundNodeIndex = 0;
                }

                // If nothing ended up selected, the first copied node is selected instead. The
                // select handlers are removed around this change so the tree events stay quiet.
                advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                if (advTree1.SelectedNodes.Count == 0 && nodeColSelectedFindRepl.Count > 0)
                {
                    advTree1.SelectedNodes.Add(nodeColSelectedFindRepl[0]);
                    nodeColSelectedFindRepl[0].EnsureVisible();                    
                }
                advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);                
                advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);

                // isave is still 1 here, so the grids are reloaded for the current selection on
                // each call before Find searches them.
                if (isave == 1)
                {
                    ShowProperties();
                }

                // When all seven grids are empty nothing is searched. isave stays 1, and the
                // search ends below.
                if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0 || gridSheetSetProp.DataRows.Count > 0 || gridProjectControl.DataRows.Count > 0 ||
                gridSheetCustomProp.DataRows.Count > 0 || gridSheetCreation.DataRows.Count > 0 || gridSheetSetCustomProp.DataRows.Count > 0)
                {
                    #region Find string in loaded Grid and Highlight it

                    GridControl[] strSelectedIndexes = { gridControl1, gridControl2, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp };

                    // There is one end flag per grid, and true means the grid has no pending
                    // match. Find sets a flag to false only when Find Next or Replace stops on a
                    // new match; Replace All leaves every flag true.
                    bool[] bIsGridEnd = { true, true, true, true, true, true, true };

                    // Only array entries 0 and 1 are searched in this scope, and in order, so a
                    // stop in gridControl1 leaves gridControl2 for a later step. A grid searched
                    // to its end gets its cursor reset to -1, so it is searched from row 0 the
                    // next time.
                    for (int iGrd = 0; iGrd < strSelectedIndexes.Length; iGrd++)
                    {
                        if (iGrd <= 1)
                        {
                            if (strSelectedIndexes[iGrd].DataRows.Count > 0)
                            {
                                Find(strSelectedIndexes[iGrd], ref bIsGridEnd[iGrd], ref iGrdIndexes[iGrd]);
                            }

                            if (bIsGridEnd[iGrd] == false)
                            {
                                break;
                            }
                            else
                            {
                                iGrdIndexes[iGrd] = -1;
                            }
                        }
                    }

                    // iCount is the number of stored sheet ids. It bounds the positions the search
                    // may still move to.
                    int iCount = arlFindReplSelectedSheetIds.Count;
                    
                    // The search moves to another sheet only when no grid stopped on a match and
                    // the position is still inside the sheet list. Otherwise isave becomes 0.
                    if (iFoundNodeIndex < iCount && !bIsGridEnd.Contains(false))
                    {
                        if (frmFindAndReplace.strKeyEvent.ToString().ToUpper().Trim() == "REPLACEALL")
                        {
                            if (bIsGridEnd.Contains(false))
                            {
                                for (int iIndex = 0; iIndex < bIsGridEnd.Length; iIndex++)
                                {
                                    bIsGridEnd[iIndex] = true;
                                }
                            }
                        }

                        if (arlFindReplSelectedSheetIds.Count != 0)
                        {
                            // This is the position after the current sheet: IndexOf finds the
                            // current sheet and +1 steps past it. With ids [A, B, C] and current
                            // A, it is 1. If the current id is not in the list, IndexOf returns -1
                            // and the result is 0.
                            int iIndCurrentSheetId = arlFindReplSelectedSheetIds.IndexOf(strFindReplCurrentSheetId) + 1;

                            // When no node follows that position, nothing is done here. The call
                            // falls through with isave = 1 to the end-of-search message.
                            if (iIndCurrentSheetId < nodeColSelectedFindRepl.Count)
                            {
                                // The scan starts at iFoundNodeIndex and takes the first node
                                // whose ImageIndex is 2 or 14 at or beyond the next position. With
                                // ids [A, B, C], current A and iFoundNodeIndex 0, node 0 fails 1
                                // <= 0. Node 1 is then taken if its image index is 2 or 14, making
                                // B the current sheet.
                                for (int iNode = iFoundNodeIndex == -1 ? 0 : iFoundNodeIndex; iNode < nodeColSelectedFindRepl.Count; iNode++)
                                {
                                    Node nodeTemp = nodeColSelectedFindRepl[iNode];
                                    if (nodeTemp.ImageIndex == 2 || nodeTemp.ImageIndex == 14)
                                    {
                                        if (iIndCurrentSheetId <= iNode)
                                        {
                                            iIndCurrentSheetId = iNode;
                                            advTree1.SelectedNodes.Clear();
                                            advTree1.Refresh();
                                            // bIsNodeChanged is set to true here, and Find sets it
                                            // back to false at the start of each Find Next or
                                            // Replace pass.
                                            bIsNodeChanged = true;

                                            //Reassign the selected sheet no for next search
                                            if (iIndCurrentSheetId < arlFindReplSelectedSheetIds.Count)
                                            {
                                                strFindReplCurrentSheetId = arlFindReplSelectedSheetIds[iIndCurrentSheetId].ToString();
                                            }

                                            // All seven row cursors go back to -1, so the new
                                            // sheet's grids are searched from their first row.
                                            for (int iGrd = 0; iGrd < 7; iGrd++)
                                            {
                                                iGrdIndexes[iGrd] = -1;
                                            }

                                            // The recursive call skips the start-of-search setup,
                                            // because strOldFindKey and the lists are kept. It
                                            // selects the copy at the new iFoundNodeIndex, which
                                            // works because the selection was cleared above, then
                                            // reloads and searches the grids. The return stops
                                            // this call from also running the ending below.
                                            iFoundNodeIndex = iIndCurrentSheetId;
                                            FindReplace_SelectedSheets();
                                            return;
                                        }
                                    }
                                    continue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A grid stopped on a match, or no sheet position is left. The step ends
                        // without the final message and without resetting the counters, so the
                        // next click continues from the grid cursors.
                        isave = 0;
                    }

                    #endregion
                }

                if (isave == 1)
                {
                    // strFindProperty is restored from the check boxes, in the same order as at
                    // the start of a search.
                    if (frmFindAndReplace.chkPropAll.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "All";
                    }
                    else if (frmFindAndReplace.chkPropSelected.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "Selected";
                    }
                    else if (frmFindAndReplace.chkPropAllExceptPaths.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "AllExceptPath";
                    }

                    // Find sets bIsSearchFound when it highlights a new match, or when a Replace
                    // All cell contains the find text.
                    if (bIsSearchFound)
                    {
                        MessageBoxEx.Show(this, m_ResourceManager.GetString("FindReplacecompleted"),
                           m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        if (bIsSearchFound == false && SearchWordIndex != null)
                        {
                            // With no match and no replacement text, the not-found message is
                            // shown. SearchWordIndex and strOldFindKey are cleared, so the next
                            // click runs the start-of-search setup again.
                            if (string.IsNullOrEmpty(strReplaceKeyMemory))
                            {
                                MessageBoxEx.Show(this, m_ResourceManager.GetString("SearchNotFound"),
                                m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                SearchWordIndex.Clear();
                                strOldFindKey = string.Empty;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(strFindKeyMemory))
                                {
                                    // When replacement text was given, the end of a pass is
                                    // reported as completed even if bIsSearchFound is false.
                                    if (!string.IsNullOrEmpty(strFindKeyMemory) && !string.IsNullOrEmpty(strReplaceKeyMemory))
                                    {
                                        MessageBoxEx.Show(this, m_ResourceManager.GetString("FindReplacecompleted"),
                                              m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                            }
                        }
                    }
                    // The counters go back to the first sheet. Apart from the not-found case,
                    // strOldFindKey is kept, so the next click reuses the stored lists and starts
                    // again at sheet position 0.
                    bIsSearchFound = false;
                    iFoundNodeIndex = 0;

                    if (arlFindReplSelectedSheetIds.Count != 0)
                    {
                        // PreviousSelection records the scope this search used. The return skips
                        // the scope switch below.
                        strFindReplCurrentSheetId = arlFindReplSelectedSheetIds[iFoundNodeIndex].ToString();

                        PreviousSelection = frmFindAndReplace.strFindWhere.ToString();
                        return;
                    }
                }


                // This point is reached with isave = 1 only when no sheet ids were stored. An
                // Everywhere search then has its scope set to SheetSet.
                if (frmFindAndReplace.strFindWhere.ToUpper().Trim() == "EVERYWHERE" && isave == 1)
                {
                    frmFindAndReplace.strFindWhere = "SheetSet";
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its source, message and stack trace and then shown. The
                // search state stays as it was when the exception was thrown.
                ClsLogError.TrackAutoChart("SSMPropEditor->FindReplace_SelectedSheets(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                MessageBoxEx.Show("Error Occured: FindReplace_SelectedSheets() ->" + ex.ToString());
            }
        }

        /// <summary>
        /// Performs one Find Next, Replace or Replace All step with the sheet set root node
        /// selected, searching the five grids after gridControl1 and gridControl2. Unlike the sheet
        /// scope, it does not move from sheet to sheet.
        /// </summary>
        public void FindReplace_SheetSet()
        {
            try
            {
                // This is the same reset as in the sheet scope: a changed find text, ignoring case
                // and surrounding spaces, clears the position, the saved color and the stored
                // lists.
                if (strOldFindKey.Trim().ToUpper().ToString() != frmFindAndReplace.txtFindWhat.Text.Trim().ToUpper().ToString())
                {
                    iFoundNodeIndex = -1;
                    strOldFindKey = string.Empty;
                    col = Color.Empty;
                    arlFindReplSelectedSheetIds.Clear();
                    arlFindReplSelectedSheetNodes.Clear();
                    nodeColSelectedFindRepl.Clear();

                    if (frmFindAndReplace.chkPropAll.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "All";
                    }
                    else if (frmFindAndReplace.chkPropSelected.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "Selected";
                    }
                    else if (frmFindAndReplace.chkPropAllExceptPaths.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "AllExceptPath";
                    }
                }

                int isave = 0;

                // Start-of-search setup, entered when no sheet ids are held and strOldFindKey is
                // empty.
                if (arlFindReplSelectedSheetIds.Count == 0 && string.IsNullOrEmpty(strOldFindKey))
                {
                    //For keeping previous search value.
                    strOldFindKey = frmFindAndReplace.txtFindWhat.Text.Trim().ToString();
                    strFindKeyMemory = frmFindAndReplace.txtFindWhat.Text.Trim().ToString();
                    strReplaceKeyMemory = frmFindAndReplace.txtReplaceWith.Text.Trim().ToString();

                    #region Get Selection

                    strSelectedLst.Clear();
                    strSelectedCellNameLst.Clear();
                    // SearchInProcess is set to true here, so the root node is always selected
                    // below.
                    SearchInProcess = true;

                    if (frmFindAndReplace.strFindProperty.ToUpper().Trim() == "SELECTED")
                    {
                        GridControl[] grdArray = { gridControl1, gridControl2, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, 
                            gridSheetCreation , gridSheetSetCustomProp};

                        for (int iGrd = 0; iGrd < grdArray.Count(); iGrd++)
                        {
                            // Selected mode in this scope reads array entries 2 to 6. A row counts
                            // only when it is selected; no check-box cell is tested.
                            if (iGrd >= 2)
                            {
                                GridControl grdTmp = grdArray[iGrd];
                                for (int iRow = 0; iRow < grdTmp.DataRows.Count; iRow++)
                                {
                                    if (Convert.ToBoolean(grdTmp.DataRows[iRow].IsSelected))
                                    {
                                        // Each selected row sets these eight alert and grid-leave
                                        // flags back to false before its name is recorded.
                                        bAlertShowed = false;
                                        bFirstGridLeave = false;
                                        bSecondGridLeave = false;
                                        bSheetSetLeave = false;
                                        bProjControlLeave = false;
                                        bSheetCustomLeave = false;
                                        bSheetcreationleave = false;
                                        bSheetSetCustomLeave = false;
                                        if (grdTmp.Name.ToUpper().Trim().ToString() != "GRIDCONTROL1")
                                        {
                                            // Both lists get the raw cell-0 text here. Find
                                            // compares strSelectedCellNameLst against cell 0 of
                                            // every row.
                                            strSelectedLst.Add(Convert.ToString(grdTmp.DataRows[iRow].Cells[0].Value));
                                        }
                                        else
                                        {
                                            string strValue = getResxNodeText(Convert.ToString(grdTmp.DataRows[iRow].Cells[0].Value), grdTmp.Name);
                                            strSelectedLst.Add(strValue.ToUpper().ToString());
                                        }
                                        strSelectedCellNameLst.Add(Convert.ToString(grdTmp.DataRows[iRow].Cells[0].Value));
                                    }
                                }
                            }
                        }
                    }

                    if (SearchInProcess)
                    {
                        #region Add Nodes

                        // The root node becomes the selected node, so the whole sheet set is the
                        // search scope.
                        advTree1.SelectedNode = advTree1.Nodes[0];

                        #endregion
                    }

                    // The deep copies come from the selection just set. The first copy is the
                    // fallback selection used below.
                    for (int iNode = 0; iNode < advTree1.SelectedNodes.Count; iNode++)
                    {
                        //Create a deep copy so we can track the originals and the bitmaps
                        nodeColSelectedFindRepl.Add(advTree1.SelectedNodes[iNode].DeepCopy());
                    }

                    #region Navigate to last selected node from multi node select - Find and Replace

                    if (arlFindReplSelectedSheetIds.Count != 0)
                    {
                        isave = 1;
                        strFindReplCurrentSheetId = arlFindReplSelectedSheetIds[0].ToString();
                        advTree1.SelectedNodes.Clear();
                        advTree1.Refresh();
                        advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                        advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                        advTree1.SelectedNodes.Add(nodeColSelectedFindRepl[0]);
                        advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                        advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                    }

                    #endregion

                    #endregion
                }

                if (isave == 1)
                {
                    advTree1.SelectedNodes.Clear();
                    advTree1.Refresh();
                    advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                    advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                    advTree1.SelectedNodes.Add(advTree1.Nodes[0]);
                    advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                    advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                }

                // isave1 = 1 lets the step end with the final message. It is set from the end
                // flags below.
                int isave1 = 1;

                advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                // If nothing is selected, the first copy is selected with the select handlers
                // removed, so the tree events stay quiet.
                if (advTree1.SelectedNodes.Count == 0 && nodeColSelectedFindRepl.Count > 0)
                {
                    advTree1.SelectedNodes.Add(nodeColSelectedFindRepl[0]);
                    nodeColSelectedFindRepl[0].EnsureVisible();                    
                }
                advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);

                // The grids are reloaded for the current selection on every call before they are
                // searched.
                ShowProperties();

                if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0 || gridSheetSetProp.DataRows.Count > 0 || gridProjectControl.DataRows.Count > 0 ||
                gridSheetCustomProp.DataRows.Count > 0 || gridSheetCreation.DataRows.Count > 0 || gridSheetSetCustomProp.DataRows.Count > 0)
                {
                    #region Find string in loaded Grid and Highlight it

                    GridControl[] strSelectedIndexes = { gridControl1, gridControl2, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp };

                    bool[] bIsGridEnd = { true, true, true, true, true, true, true };

                    // Array entries 2 to 6 are searched in order, and the first grid that stops on
                    // a new match ends the pass. A grid searched to its end gets its cursor reset
                    // to -1 for the next pass.
                    for (int iGrd = 0; iGrd < strSelectedIndexes.Length; iGrd++)
                    {
                        if (iGrd >= 2)
                        {
                            if (strSelectedIndexes[iGrd].DataRows.Count > 0)
                            {
                                Find(strSelectedIndexes[iGrd], ref bIsGridEnd[iGrd], ref iGrdIndexes[iGrd]);
                            }

                            if (bIsGridEnd[iGrd] == false)
                            {
                                break;
                            }
                            else
                            {
                                iGrdIndexes[iGrd] = -1;
                            }
                        }
                    }

                    // A false flag means a match is highlighted and waiting, so the step ends
                    // without the final message.
                    if (!bIsGridEnd.Contains(false))
                    {
                        isave1 = 1;
                    }
                    else
                    {
                        isave1 = 0;
                    }

                    #endregion

                }

                if (isave1 == 1)
                {
                    if (frmFindAndReplace.chkPropAll.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "All";
                    }
                    else if (frmFindAndReplace.chkPropSelected.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "Selected";
                    }
                    else if (frmFindAndReplace.chkPropAllExceptPaths.Checked)
                    {
                        frmFindAndReplace.strFindProperty = "AllExceptPath";
                    }

                    // With no match and no replacement text, the not-found message is shown and
                    // the stored cell keys are cleared, so a later search can report those cells
                    // again. A pass that found matches but has no replacement text ends without a
                    // message.
                    if (bIsSearchFound == false && string.IsNullOrEmpty(strReplaceKeyMemory))
                    {
                        MessageBoxEx.Show(this, m_ResourceManager.GetString("SearchNotFound"),
                        m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        SearchWordIndex.Clear();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(strFindKeyMemory))
                        {
                            if (!string.IsNullOrEmpty(strFindKeyMemory) && !string.IsNullOrEmpty(strReplaceKeyMemory))
                            {
                                // Clearing strOldFindKey makes the next click run the
                                // start-of-search setup again.
                                strOldFindKey = string.Empty;
                                MessageBoxEx.Show(this, m_ResourceManager.GetString("FindReplacecompleted"),
                                      m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    // The position counters return to the start. strFindReplCurrentSheetId is
                    // reset only when sheet ids are held.
                    bIsSearchFound = false;
                    iFoundNodeIndex = 0;
                    
                    if (arlFindReplSelectedSheetIds.Count != 0)
                    {
                        strFindReplCurrentSheetId = arlFindReplSelectedSheetIds[iFoundNodeIndex].ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is logged with its source, message and stack trace and then shown to
                // the user.
                ClsLogError.TrackAutoChart("SSMPropEditor->FindReplace(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                MessageBoxEx.Show("Error Occured: FindReplace() ->" + ex.ToString());
            }
        }

        /// <summary>
        /// Searches one grid's value column, cell 1, for the dialog's find text. Replace All
        /// replaces the text in every row. Find Next and Replace move from the row after iGrdIndex
        /// to the next match not yet listed in SearchWordIndex and highlight it. bIsGridEnds
        /// becomes false only when such a match is found.
        /// </summary>
        private void Find(GridControl gcontrol, ref bool bIsGridEnds, ref int iGrdIndex)
        {
            #region

            // An empty grid, or one without a current cell, is left untouched. The caller's flag
            // then stays true, and the grid counts as finished.
            if (gcontrol.DataRows.Count > 0 && gcontrol.CurrentCell != null)
            {
                clsFindReplace objClsFindReplace = new clsFindReplace();
                string strKey = frmFindAndReplace.strKeyEvent;
                string strFndWhat = frmFindAndReplace.txtFindWhat.Text.Trim().ToString();
                string strReplWith = frmFindAndReplace.txtReplaceWith.Text.Trim().ToString();
                bool bmatchcase = frmFindAndReplace.chkMatchCase.Checked;
                // The state of chkMatchWhole goes to the helpers as the bregex argument.
                bool bregex = frmFindAndReplace.chkMatchWhole.Checked;
                bool bBeginning = frmFindAndReplace.chkMatchBegin.Checked;
                bool bEnd = frmFindAndReplace.chkMatchEnd.Checked;
                // The selection style is read from gridControl1 whichever grid is searched. It
                // gets a yellow back color and is passed to the helpers, and its back color is set
                // to col at the end.
                GridElementStyle objTab = gridControl1.SelectionVisualStyle;
                objTab.BackColor = Color.Yellow;

                // strKey is compared with exact case here, while the callers upper-case it. Only
                // the spellings ReplaceAll, FindNext and Replace lead to any work.
                if (strKey == "ReplaceAll")
                {
                    #region Get Index

                    // Every row is visited. iGrdIndex and bIsGridEnds are not changed, so the
                    // caller treats this grid as finished.
                    int iDataRows = gcontrol.DataRows.Count;
                    for (int iIndexRow = 0; iIndexRow < iDataRows; iIndexRow++)
                    {
                        if (frmFindAndReplace.strFindProperty == "Selected")
                        {
                            // Selected mode skips rows whose raw cell-0 name was not recorded at
                            // the start of the search.
                            if (!strSelectedCellNameLst.Contains(Convert.ToString(gcontrol.DataRows[iIndexRow].Cells[0].Value)))
                            {
                                continue;
                            }
                        }

                        if (frmFindAndReplace.strFindProperty == "AllExceptPath")
                        {
                            string strPath = Convert.ToString(gcontrol.DataRows[iIndexRow].Cells[1].Value);
                            if (string.IsNullOrEmpty(strPath))
                            {
                                continue;
                            }

                            // AllExceptPath skips empty values and any value containing a
                            // backslash; that single test also covers the .\ and :\ tests. For
                            // example, C:\Plans\A-101.dwg is skipped, and Level 2 is searched.
                            if (strPath.Contains(".\\") || strPath.Contains(":\\") || strPath.Contains("\\"))
                            {
                                continue;
                            }
                        }

                        Xceed.Grid.Cell gCell = gcontrol.DataRows[iIndexRow].Cells[1];
                        
                        if(gCell.ReadOnly != true)
                        {
                            // The found flag uses a case-insensitive substring test regardless of
                            // the match-case option, while ReplaceALLString applies the options
                            // itself. For example, finding abc in xABCx sets the flag even with
                            // match case checked.
                            if (Convert.ToString(gCell.Value).Trim().ToUpper().Contains(strFndWhat.Trim().ToString().ToUpper()))
                            {
                                bIsSearchFound = true;
                            }

                            gCell.Value = objClsFindReplace.ReplaceALLString(Convert.ToString(gCell.Value), strFndWhat, strReplWith, objTab, bregex, bmatchcase);
                        }

                        // A cell still yellow from an earlier Find Next gets back the color saved
                        // in col.
                        if (gCell.BackColor == Color.Yellow)
                        {
                            gCell.BackColor = col;
                        }
                    }

                    #endregion
                }

                if (strKey == "FindNext" || strKey == "Replace")
                {
                    #region FindNext Option

                    int iIndexRow = 0;
                    // iGrdIndex is the last row visited, and -1 starts the scan at row 0. For
                    // example, a cursor of 3 resumes at row 4.
                    iIndexRow = iGrdIndex + 1;

                    string strVal = string.Empty;
                    // bIsNodeChanged is cleared at the start of each Find Next or Replace pass.
                    bIsNodeChanged = false;
                    for (; iIndexRow < gcontrol.DataRows.Count; iIndexRow++)
                    {
                        if (frmFindAndReplace.strFindProperty == "Selected")
                        {
                            if (!strSelectedCellNameLst.Contains(Convert.ToString(gcontrol.DataRows[iIndexRow].Cells[0].Value)))
                            {
                                continue;
                            }
                        }

                        if (frmFindAndReplace.strFindProperty == "AllExceptPath")
                        {
                            string strPath = Convert.ToString(gcontrol.DataRows[iIndexRow].Cells[1].Value);

                            if (string.IsNullOrEmpty(strPath))
                            {
                                continue;
                            }

                            if (strPath.Contains(".\\") || strPath.Contains(":\\") || strPath.Contains("\\"))
                            {
                                continue;
                            }
                        }

                        Xceed.Grid.Cell gCell = gcontrol.DataRows[iIndexRow].Cells[1];

                        // Earlier highlights are removed as rows are passed, restoring the color
                        // saved in col.
                        if (gCell.BackColor == Color.Yellow) 
                        {
                            gCell.BackColor = col;
                        }

                        if (!gCell.ReadOnly)
                        {
                            #region if value not readonly

                            // The cursor moves to every editable row examined, so the next pass
                            // starts after that row whether or not it matched.
                            gRowIndex = iIndexRow;
                            iGrdIndex = iIndexRow;
                            gridName = gcontrol.Name;
                            // strVal is the cell key: the selected node's text, the grid name and
                            // the row, joined by underscores. Row 3 of gridSheetSetProp gives a
                            // key ending in _gridSheetSetProp_3. SearchWordIndex holds the keys
                            // already reported, so each cell is reported once per search.
                            strVal = string.Format("{0}_{1}_{2}", advTree1.SelectedNode, gridName, gRowIndex);

                            int iIndxOfFoundKey = 0;

                            // SearchOptions decides the match using the case, whole, beginning and
                            // end options. The match position it returns through iIndxOfFoundKey
                            // is not used here.
                            bWordFound = objClsFindReplace.SearchOptions(Convert.ToString(gCell.Value), strFndWhat, bmatchcase, bregex, bBeginning, bEnd, out iIndxOfFoundKey);
                            #region

                            if (bWordFound)
                            {
                                if (!SearchWordIndex.Contains(strVal))
                                {
                                    bIsSearchFound = true;

                                    #region

                                    // HighlightKeyWords rewrites the value. col then keeps the
                                    // cell's color from before it turns yellow, so it can be
                                    // restored later.
                                    gCell.Value = objClsFindReplace.HighlightKeyWords(Convert.ToString(gCell.Value), strFndWhat, objTab, bregex, bmatchcase, strKey);
                                    //Get grid cell color if highlighted or single find
                                    col = gCell.BackColor;
                                    gCell.CanBeCurrent = true;
                                    gCell.BackColor = Color.Yellow; //Highlight cell 

                                    // false tells the caller to stop at this grid and end the step
                                    // here.
                                    bIsGridEnds = false;

                                    SearchWordIndex.Add(strVal);

                                    // Replace works on the value after highlighting, using the
                                    // same options as Replace All.
                                    if (strKey == "Replace")
                                    {
                                        gCell.Value = objClsFindReplace.ReplaceALLString(Convert.ToString(gCell.Value), strFndWhat, strReplWith, objTab, bregex, bmatchcase);
                                    }

                                    // arlAllShees always contains the root node. The loop below
                                    // reselects the stored node whose text equals the current
                                    // selection, with the handlers detached so that the grids
                                    // are not reloaded and the highlight stays.
                                    if (!arlAllShees.Contains(advTree1.Nodes[0]))
                                    {
                                        arlAllShees.Add(advTree1.Nodes[0]);
                                    }

                                    advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                                    advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                                    for (int i=0;i< arlAllShees.Count; i++)
                                    {
                                        DevComponents.AdvTree.Node nodeTemp = (DevComponents.AdvTree.Node)arlAllShees[i];
                                        if (nodeTemp.ToString().Equals(advTree1.SelectedNode.ToString()))
                                        {
                                            advTree1.SelectedNodes.Add(nodeTemp);
                                            break;
                                        }
                                    }
                                    advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                                    advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);

                                    // Only the first new match in this grid is handled per pass.
                                    break;
                                    #endregion
                                }
                                else
                                {
                                    // A cell already reported is passed over, which lets repeated
                                    // Find Next steps move through the grid.
                                    continue;
                                }
                            }
                            #endregion
                            #endregion
                        }                        
                        continue;
                    }
                    #endregion
                }

                // The selection style's back color is set to col: the color saved from the last
                // highlighted cell, or the empty color set when the search restarted.
                objTab.BackColor = col;
            }

            #endregion
        }
    }
}
