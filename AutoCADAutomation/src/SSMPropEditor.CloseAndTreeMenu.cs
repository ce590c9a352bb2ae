/*
 * Handles the tree menu and ribbon actions of the sheet set property editor: depth-first searches
 * over the advTree1 nodes, report creation, collapsing and expanding the tree, selecting every
 * sheet of a subset, and closing the open sheet set. The searches read each node's TreeTagItem
 * UniqueId and fill a collection the caller passes by ref, while also setting the form fields
 * _DraggedNodeParent, dSelectedHashID, bMsgBox and IsSelectednode. Closing compares the working
 * XML with its temporary copy, saves, reverts or cancels, and then clears the grids, the copied
 * property tables, the tree arrays and the ribbon state. isClosing blocks a second close while one
 * is running. The selection handlers detach BeforeNodeSelect and AfterNodeSelect while they change
 * the selection in code, then reattach them.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using AutoCADAutomation.All_Forms;
using System.Resources;
using System.Text;
using Xceed.Grid;
using AutoCADAutomation.All_Classes;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using DevComponents.DotNetBar.Controls;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region frmSmPropEditMethods
        #region Find Tag
        /// <summary>
        /// Fills SelectedNode with the children of treeNode, at any depth, whose UniqueId contains
        /// selectedHashNo or whose parent's text contains _DraggedNodeParent. Each key is the node
        /// text with commas removed and the ends trimmed. Each value is the tag found by
        /// To_Find_Dragged_Node_Is_SubSet, or _AcSmSheet when that finds none. dSelectedHashID gets
        /// the same key, mapped to the node's UniqueId. Nothing is added unless IsSelectednode is
        /// already true when the search starts.
        /// </summary>
        private void FindRecursiveTag1(Node treeNode, ref Dictionary<string, string> SelectedNode, string strNode, string selectedHashNo)
        {
            try
            {
                List<string> SelTag = new List<string>();
                string sh = string.Empty;
                // _DraggedNodeParent is looked up only when it is empty. It is then kept for the
                // whole recursion, so deeper calls reuse the value resolved at an upper level.
                if (string.IsNullOrEmpty(_DraggedNodeParent))
                {
                    _DraggedNodeParent = Find_Parent_Node_By_Dragged_Node(treeNode, strNode, selectedHashNo);
                }
                foreach (Node tn in treeNode.Nodes)
                {
                    TreeTagItem tag = new TreeTagItem();
                    tag = (TreeTagItem)tn.Tag;

                    // SelTag is cleared at the end of every pass, so SelTag[0] and therefore sh
                    // always hold the UniqueId of the current child, tn.
                    SelTag.Add(tag.UniqueId);
                    sh = SelTag[0].ToString();

                    if (!string.IsNullOrEmpty(_DraggedNodeParent) && IsSelectednode)
                    {
                        // Both tests are substring matches. With selectedHashNo "A1", a child
                        // whose UniqueId is "XA1Y" matches, and so does any child whose parent's
                        // text contains the dragged node's parent text.
                        if (sh.Contains(selectedHashNo) || tn.Parent.ToString().Contains(_DraggedNodeParent))
                        {
                            TreeTagItem ti = new TreeTagItem();
                            ti = (TreeTagItem)tn.Tag;
                            string treetag = string.Empty;
                            // treetag is filled through ref. If it comes back empty, the node was
                            // not found as a subset and is tagged as a sheet with _AcSmSheet.
                            To_Find_Dragged_Node_Is_SubSet(tn.ToString(), ref treetag);
                            if (string.IsNullOrEmpty(treetag))
                            {
                                treetag = _AcSmSheet;
                            }
                            if (tn != null)
                            {
                                // Keys compare after the commas are stripped. For example, "Sheet,
                                // 1 " and "Sheet 1" both become "Sheet 1", so the second counts as
                                // a duplicate name.
                                if (!SelectedNode.ContainsKey(tn.ToString().Replace(",", "").Trim()))
                                {
                                    SelectedNode.Add(tn.ToString().Replace(",", "").Trim(), treetag);
                                    dSelectedHashID.Add(tn.ToString().Replace(",", "").Trim(), sh);
                                }
                                else
                                {
                                    // bMsgBox only ever rises here, so the duplicate-name message
                                    // appears only when it goes from 0 to 1. Later duplicates stay
                                    // silent until something else resets the counter.
                                    bMsgBox = bMsgBox + 1;
                                    if (bMsgBox == 1)
                                    {
                                        DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("SubsetWithSameName"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    // Once IsSelectednode is false, every level takes the else
                                    // branch for its remaining children. No further nodes are
                                    // added anywhere in the recursion, and break ends this level
                                    // at once.
                                    IsSelectednode = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Emptying _DraggedNodeParent makes the recursive call below resolve it
                        // again from tn.
                        _DraggedNodeParent = string.Empty;
                    }
                    // The recursion runs for every child, whether or not it matched, so matches
                    // nested under non-matching nodes are still found.
                    FindRecursiveTag1(tn, ref SelectedNode, strNode, selectedHashNo);
                    SelTag.Clear();
                }
            }
            catch (System.Exception ex)
            {
                // On any error the search stops collecting through IsSelectednode, and the error
                // is shown and logged under the FindRecursiveTag name.
                IsSelectednode = false;
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: FindRecursiveTag() -> " + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->FindRecursiveTag(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        /// <summary>
        /// Adds to lstSelected every descendant of treeNode whose UniqueId is in
        /// arrSelectedSheetIDs. The walk is depth first, so a node comes before its own children in
        /// the list. Nodes without a tag are skipped.
        /// </summary>
        private void FindRecursiveTag(Node treeNode, ref List<Node> lstSelected)
        {
            try
            {
                foreach (Node tn in treeNode.Nodes)
                {
                    TreeTagItem tag = new TreeTagItem();
                    tag = (TreeTagItem)tn.Tag;
                    if (tn.Tag != null && arrSelectedSheetIDs.Contains(tag.UniqueId))
                    {
                        if (tn != null)
                        {
                            lstSelected.Add(tn);
                        }
                    }
                    // The search continues into every child, matched or not, so sheets inside
                    // nested subsets are found too.
                    FindRecursiveTag(tn, ref lstSelected);
                }
            }
            catch (System.Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: FindRecursiveTag() -> " + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->FindRecursiveTag(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion
        #region Create Grid Report
        /// <summary>
        /// When either sheet grid has rows, the sheet report form opens with gridControl1 and
        /// gridControl2. Otherwise the sheet set report form opens with the five sheet set grids.
        /// Both forms receive the grid controls themselves, not copies of their data, and open
        /// modally at 350,160 with report creation on and preview off.
        /// </summary>
        private void btnCreateGridReport_Click(object sender, EventArgs e)
        {
            try
            {
                if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0)
                {
                    frmSpecifyReport frmReport = new frmSpecifyReport();
                    frmReport.bCreateGridReport = true;
                    frmReport.bReportPreview = false;
                    frmReport.gridControl1 = gridControl1;
                    frmReport.gridControl2 = gridControl2;
                    frmReport.dataRowTemplate1 = dataRowTemplate1;
                    frmReport.dataRowTemplate2 = dataRowTemplate2;
                    frmReport.columnManagerRow1 = columnManagerRow1;
                    frmReport.columnManagerRow2 = columnManagerRow2;
                    frmReport.Location = new Point(350, 160);
                    frmReport.ShowDialog();
                }
                else
                {
                    frmSheetsetSpecifyReport frmReport = new frmSheetsetSpecifyReport();
                    frmReport.bCreateGridReport = true;
                    frmReport.bReportPreview = false;
                    frmReport.gridSheetSetProp = gridSheetSetProp;
                    frmReport.gridSheetSetCustomProp = gridSheetSetCustomProp;
                    frmReport.gridProjectControl = gridProjectControl;
                    frmReport.gridSheetCustomProp = gridSheetCustomProp;
                    frmReport.gridSheetCreation = gridSheetCreation;
                    frmReport.dataRowTemplate1 = dataRowTemplate1;
                    frmReport.dataRowTemplate2 = dataRowTemplate2;
                    frmReport.columnManagerRow1 = columnManagerRow1;
                    frmReport.columnManagerRow2 = columnManagerRow2;
                    frmReport.Location = new Point(350, 160);
                    frmReport.ShowDialog();
                }
            }
            catch (System.Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: btnCreateGridReport_Click() -> " + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnCreateGridReport_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion
        #region Paste SelectedSheetCount
        /// <summary>
        /// Does the same as the sheet count button by forwarding the same sender and arguments.
        /// Only errors raised out of that handler are caught here.
        /// </summary>
        private void btnPasteSelectedSheetcount_Click(object sender, EventArgs e)
        {
            try
            {
                btnSheetCount_Click(sender, e);
            }
            catch (System.Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: btnPasteSelectedSheetcount_Click() -> " + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnPasteSelectedSheetcount_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion
        #region Close SheetSet
        /// <summary>
        /// Closes the open sheet set in four stages. First it compares the working XML with its
        /// temporary copy. Next it saves, reverts or cancels, depending on the Vault mode or the
        /// user's answer. Then it clears every grid and the copied property tables, deletes the
        /// working file and unlocks a cloud .dst. Finally it resets the tree, the counters and the
        /// ribbon controls.
        /// </summary>
        private void closeSheetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The close is skipped while one is already running, when there is no tree, and,
            // below, when the tree has no nodes, meaning no set is open.
            if (isClosing || advTree1 is null)
            {
                return;
            }

            try
            {
                if (advTree1.Nodes.Count <= 0)
                {
                    return;
                }

                // isClosing must be reset on every exit after this point. The cancel and error
                // returns below do it themselves because they leave before the finally at the end.
                isClosing = true;
                // This runs before the comparison, so the comparison sees whatever this call
                // writes.
                SaveAllProperties(false);
                // statusfileCheck true means unchanged. If either file is missing, no comparison
                // is made and the set counts as unchanged, so nothing is saved or asked.
                bool statusfileCheck = true;
                if (!string.IsNullOrWhiteSpace(xmltemppath) && File.Exists(xmltemppath) &&
                    !string.IsNullOrWhiteSpace(xmlpath) && File.Exists(xmlpath))
                {
                    XElement xeTemp = XElement.Load(xmltemppath);
                    XElement xeMain = XElement.Load(xmlpath);

                    // Elements removed by ExcludeElements are stripped from the temporary copy
                    // only. The remaining AcSmProp content of both files is then compared with
                    // DeepEquals, which checks names, attributes and text in order.
                    ExcludeElements(xeTemp);

                    XElement xeTempSheetSet = FilterAcSmPropElements(xeTemp);
                    XElement xeMainSheetSet = FilterAcSmPropElements(xeMain);

                    statusfileCheck = XNode.DeepEquals(xeTempSheetSet, xeMainSheetSet);
                }

                // Saving or asking happens only when regOK is true and the comparison found a
                // difference.
                if (regOK && !statusfileCheck)
                {
                    // In the Vault process the changes are saved without asking. Optional layout
                    // and file renames run first, each controlled by a registry flag under the
                    // current user.
                    if (IsVaultProcess)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        RegistryKey regKeyReNameLayout = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\ReNameLayout");
                        if (regKeyReNameLayout != null)
                        {
                            // A missing bReNameLayout value falls back to false. A missing
                            // bReNameActualFile value below comes back null, which
                            // Convert.ToBoolean also turns into false.
                            bool result = Convert.ToBoolean(regKeyReNameLayout.GetValue("bReNameLayout", false));

                            if (result == true)
                            {
                                ChangeLayoutName();
                            }
                        }
                        RegistryKey regKeyReNameFile = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\ReNameActualFile");
                        if (regKeyReNameFile != null)
                        {
                            bool result = Convert.ToBoolean(regKeyReNameFile.GetValue("bReNameActualFile"));
                            if (result == true)
                            {
                                ChangeFileName();
                            }
                        }
                        SaveXMLDoc(Doc, xmlpath, false);
                    }
                    else
                    {
                        try
                        {
                            // The progress display is hidden before the modal Yes, No or Cancel
                            // question is shown.
                            HideProgress();
                            DialogResult dRslt = DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("SaveChangesSS") + " \"" + strSheetSetName + "\"?", m_ResourceManager.GetString("SSMPropEditor"),
                                                 MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            // Yes saves everything, No restores the working XML from the temporary
                            // copy, and Cancel leaves the set open.
                            if (dRslt == DialogResult.Yes)
                            {
                                SaveAllProperties(true);
                                isOperationCanceled = false;
                            }
                            else if (dRslt == DialogResult.No)//not to save changes
                            {
                                string fileName = System.IO.Path.GetFileNameWithoutExtension(strBrowsedFiledPath);
                                if (File.Exists(xmltemppath))
                                {
                                    bool revertOK = true;
                                    try
                                    {
                                        // Overwriting xmlpath with the temporary copy throws away
                                        // the edits. If the copy fails, the edits stay in place,
                                        // and the temporary file is still deleted in finally, with
                                        // any error there ignored.
                                        File.Copy(xmltemppath, xmlpath, true);
                                    }
                                    catch (System.Exception) //for checked out/read-only it will fail
                                    {
                                        revertOK = false;
                                    }
                                    finally
                                    {
                                        try
                                        {
                                            if (File.Exists(xmltemppath))
                                                File.Delete(xmltemppath);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                isOperationCanceled = false;
                            }
                            else if (dRslt == DialogResult.Cancel) //cancel operation
                            {
                                // Cancel leaves the set open and tells callers through
                                // isOperationCanceled. isClosing is reset by hand because this
                                // return skips the finally below.
                                isOperationCanceled = true;
                                isClosing = false;
                                return;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: closeSheetToolStripMenuItem_Click() -> " + ex.ToString());
                            AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click()->Save: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                            // A failure while asking or saving is treated like Cancel, so the set
                            // stays open and nothing is cleared.
                            isOperationCanceled = true;
                            isClosing = false;
                            return;
                        }
                    }
                }

                #region SheetSet

                // The pending-save and reordering state is cleared so that the next set opened
                // starts without it. The sort style is emptied along with the order flag.
                if (bSave)
                {
                    bSave = false;
                }
                if (isChangedOrder)
                {
                    isChangedOrder = false;
                    sheetSort_Order_Style = string.Empty;
                }
                #endregion
                try
                {
                    // Each sheet set grid is unbound before its rows and columns are cleared.
                    // Errors in this block are ignored so the close goes on.
                    gridSheetSetProp.DataSource = null;
                    gridSheetSetProp.DataRows.Clear();
                    gridSheetSetProp.Columns.Clear();
                    gridProjectControl.DataSource = null;
                    gridProjectControl.DataRows.Clear();
                    gridProjectControl.Columns.Clear();
                    gridSheetCustomProp.DataSource = null;
                    gridSheetCustomProp.DataRows.Clear();
                    gridSheetCustomProp.Columns.Clear();
                    gridSheetCreation.DataSource = null;
                    gridSheetCreation.DataRows.Clear();
                    gridSheetCreation.Columns.Clear();
                    gridSheetSetCustomProp.DataSource = null;
                    gridSheetSetCustomProp.DataRows.Clear();
                    gridSheetSetCustomProp.Columns.Clear();
                    bCopyButtonPressed = false;
                    // The copied property tables are replaced with empty ones, so nothing copied
                    // from this set can be pasted into the next one.
                    clsCopyAndPasteProperties.dtSheetSetProp = new DataTable();
                    clsCopyAndPasteProperties.dtProjectControl = new DataTable();
                    clsCopyAndPasteProperties.dtSheetCustom = new DataTable();
                    clsCopyAndPasteProperties.dtSheetCreation = new DataTable();
                    clsCopyAndPasteProperties.dtSheetSetCustom = new DataTable();
                    clsCopyAndPasteProperties.dtSheetProperties = new DataTable();
                    clsCopyAndPasteProperties.dtSheetCustomProperties = new DataTable();
                }
                catch (System.Exception)
                {
                }
            }
            catch (System.Exception ex)
            {
                // Errors from the save and clear steps are logged without a message, and the
                // cleanup below still runs.
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            #region Data Grid
            try
            {
                // Each cleanup block has its own try, so one failing step does not stop the rest.
                // Only gridControl2 has its DataSource cleared here.
                gridControl2.DataSource = null;
                gridControl2.DataRows.Clear();
                gridControl2.Columns.Clear();
                gridControl1.DataRows.Clear();
                gridControl1.Columns.Clear();
            }
            catch (System.Exception ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click():Unable to Clear GridControl1: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            #endregion

            try
            {
                gridControl1.Refresh();
                // dtsFirstGrid loses its tables, and hsh is emptied.
                if (dtsFirstGrid.Tables.Count != 0)
                {
                    dtsFirstGrid.Tables.Clear();
                }
                hsh.Clear();
            }
            catch (System.Exception ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            try
            {
                // fstreamLock is closed when it exists, and any error is logged.
                if (fstreamLock != null)
                {
                    fstreamLock.Close();
                }
            }
            catch (System.Exception ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click()->fstreamLock.Close: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            try
            {
                // The working file dblpath is deleted only when the set was not opened read-only.
                if (!openRO)
                {
                    if (File.Exists(dblpath))
                    {
                        File.Delete(dblpath);
                    }
                }
            }
            catch (System.Exception ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            // The .dst path is dblpath with its extension replaced. For example,
            // "D:\Sets\Plan.tmp" becomes "D:\Sets\Plan.dst". A cloud .dst gets the unlock command
            // even when the delete above failed.
            if (isDSTFromCloud(Path.ChangeExtension(dblpath, ".dst")))
            {
                LaunchDSTTool(Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Unlock");
            }
            try
            {
                // The tree bookkeeping arrays are cleared along with the nodes, so no stale node
                // or ID survives into the next set.
                arrSheetIds.Clear();
                arrSheetNames.Clear();
                arrAllNodesinTreeview.Clear();
                arrSubsets.Clear();
                advTree1.Refresh();
                advTree1.Nodes.Clear();
                advTree1.Refresh();
                advTree1.SelectedNodes.Clear();
                iSheetCount = 0;
                iSelectedSheetCount = 0;
                // Both count buttons are relabelled with their resource text followed by "0".
                btnSheetCount.Text = m_ResourceManager.GetString("PasteSheetCount") + iSheetCount.ToString();
                btnPasteSelectedSheetcount.Text = m_ResourceManager.GetString("PasteSelectedSheetCount") + iSelectedSheetCount.ToString();
                btnPasteSelectedSheetcount.Refresh();
                try
                {
                    // The ribbon tab handler is run again so that controls depending on the tab
                    // match the empty state. Its errors are logged only.
                    ribbonControlSSM_SelectedRibbonTabChanged(sender, e);
                }
                catch (System.Exception ex)
                {
                    AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click()->ribbonControlSSM_SelectedRibbonTabChanged: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                }
                // With no set open, every editing, copy, paste and count control is disabled, and
                // the import and export tabs are hidden.
                btnLockUnLock.Enabled = false;
                btnFind.Enabled = false;
                btnApplyQAT.Enabled = false;
                sideNavApplyMenu.Enabled = false;
                BtnCancel.Enabled = false;
                btnApply.Enabled = false;
                btnSaveQAT.Enabled = false;
                sideNavSaveMenu.Enabled = false;
                btnSheetCount.Enabled = false;
                btnCopyProperties.Enabled = false;
                btnPasteProperties.Enabled = false;
                btnSheetIndex.Enabled = false;
                btnIncrementValue.Enabled = false;
                btnPasteSelectedSheetcount.Enabled = false;
                btnPastedate.Enabled = false;
                btnCheckAll.Enabled = false;
                btnUnCheckAll.Enabled = false;
                chkShowCopyCheckboxes.Enabled = false;
                chkSheetswithNoPublish.Enabled = false;
                strBrowsedFiledPath = string.Empty;
                sideNavCloseSheet.Enabled = false;
                rbnTabExport.Visible = false;
                ribTabImport.Visible = false;
                try
                {
                    if (rbnHome != null && ribbonControlSSM != null)
                    {
                        // isClosing stays true until the finally, so the Home tab is selected and
                        // the ribbon refreshed only when an error stopped this method before it
                        // set isClosing.
                        if (!isClosing)
                        {
                            if (rbnHome != null && ribbonControlSSM != null)
                            {
                                rbnHome.Select();
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click()->rbnHome.Select: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                }
                try
                {
                    if (ribbonControlSSM != null)
                    {
                        try
                        {
                            if (!isClosing)
                            {
                                if (ribbonControlSSM != null)
                                {
                                    ribbonControlSSM.Refresh();
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click()->ribbonControlSSM.Refresh: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click()->ribbonControlSSM.Refresh: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                }
                grpRight.Visible = false;
                grpLeft.Text = m_ResourceManager.GetString("SheetSet");
                bCopyButtonPressed = false;
                clsCopyAndPasteProperties.dtSheetSetProp = new DataTable();
                clsCopyAndPasteProperties.dtProjectControl = new DataTable();
                clsCopyAndPasteProperties.dtSheetCustom = new DataTable();
                clsCopyAndPasteProperties.dtSheetCreation = new DataTable();
                clsCopyAndPasteProperties.dtSheetSetCustom = new DataTable();
                clsCopyAndPasteProperties.dtSheetProperties = new DataTable();
                clsCopyAndPasteProperties.dtSheetCustomProperties = new DataTable();
                // The root file held by clsVaultIntegration is dropped along with the rest of the
                // set's state.
                clsVaultIntegration.RootFile = null;
            }

            catch (System.Exception ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->closeSheetToolStripMenuItem_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            finally
            {
                // This always runs, so a later close is never blocked. It does not cover the early
                // returns above.
                isClosing = false;
            }
        }
        #endregion
        #region Hide All Sheet
        /// <summary>
        /// Collapses every child of the root that has children of its own. Nodes[k].Nodes[0].Parent
        /// is Nodes[k] itself. Deeper subsets keep their own state but are hidden under their
        /// collapsed parent. An empty tree throws on Nodes[0], and the error is shown.
        /// </summary>
        private void hideAllSheetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                for (int k = 0; k < this.advTree1.Nodes[0].Nodes.Count; k++)
                {
                    if (this.advTree1.Nodes[0].Nodes[k].Nodes.Count != 0)
                        this.advTree1.Nodes[0].Nodes[k].Nodes[0].Parent.Collapse();
                }
            }
            catch (System.Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured:hideAllSheetsToolStripMenuItem_Click()->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->hideAllSheetsToolStripMenuItem_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion
        #region Show All Sheet
        /// <summary>
        /// ExpandAll on the root opens every level of subsets and sheets. An empty tree throws, and
        /// the error is shown and logged.
        /// </summary>
        private void showAllSheetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                advTree1.Nodes[0].ExpandAll();
            }
            catch (System.Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured:hideAllSheetsToolStripMenuItem_Click()->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->showAllSheetsToolStripMenuItem_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion
        #region SelectAll
        /// <summary>
        /// The action depends on the image of the focused node, which the code treats as the sheet
        /// set root (0), a subset (1) or a sheet (2 or 14), the same values PasteProperties uses.
        /// Subset and root select the sheets below them, while a sheet selects its siblings.
        /// </summary>
        private void selectAllSheetsInThisSubsetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                bCheck = true;

                if (this.advTree1.SelectedNode.ImageIndex == 1)
                {
                    if (this.advTree1.SelectedNode.HasChildNodes && this.advTree1.SelectedNode.Nodes.Count > 0)
                    {
                        try
                        {
                            // Every child of the subset is selected, and then every selected node
                            // that is not a sheet, such as the subset itself, is removed.
                            SelectAllSheet(this.advTree1.SelectedNode.Nodes);
                            RemoveNonSheetSelections();
                        }
                        catch
                        {
                            // On failure both selection handlers are attached again before the
                            // error is swallowed.
                            advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                            advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                        }
                    }
                }

                else if (this.advTree1.SelectedNode.ImageIndex == 0)
                {
                    try
                    {
                        // The root is removed from the selection so that only sheets remain
                        // selected.
                        if (this.advTree1.SelectedNodes.Contains(this.advTree1.Nodes[0]))
                        {
                            this.advTree1.SelectedNodes.Remove(this.advTree1.Nodes[0]);
                        }
                    }
                    catch
                    { }

                    if (arlAllShees.Count > 0)
                    {
                        try
                        {
                            // The handlers are detached so that adding each sheet does not raise
                            // the selection events. After the loop they are reattached and the
                            // after-select handler runs once with the original arguments.
                            advTree1.BeforeNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                            advTree1.AfterNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                            for (int k = 0; k < arlAllShees.Count; k++)
                            {
                                try
                                {
                                    DevComponents.AdvTree.Node tempNode = (DevComponents.AdvTree.Node)(arlAllShees[k]);
                                    // Only nodes of arlAllShees that carry a sheet image are
                                    // added. Errors on single nodes are skipped so the rest are
                                    // still selected.
                                    if (tempNode.ImageIndex == 2 || tempNode.ImageIndex == 14)
                                    {
                                        this.advTree1.SelectedNodes.Add(tempNode);
                                    }
                                }
                                catch
                                { }
                            }
                            advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                            advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                            advTree1_AfterNodeSelect_1(sender, e);
                        }
                        catch
                        {
                            advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                            advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);
                        }
                    }
                }

                else if (this.advTree1.SelectedNode.ImageIndex == 2 || this.advTree1.SelectedNode.ImageIndex == 14)
                {
                    // For a focused sheet, its parent's children are selected, meaning the sheet
                    // and its siblings.
                    SelectAllSheet(this.advTree1.SelectedNode.Parent.Nodes);

                }
                this.advTree1.Refresh();
                // Every branch ends here, so the after-select handler runs again with null
                // arguments. In the root branch it has then run twice.
                advTree1_AfterNodeSelect_1(sender, null);
            }
            catch (System.Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured:selectAllSheetsInThisSubsetToolStripMenuItem_Click()->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->selectAllSheetsInThisSubsetToolStripMenuItem_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Empties the tree selection without raising the selection events. MultiSelect is turned
        /// off while SelectedNode is set to null and the selected list is cleared, then turned back
        /// on. The finally reattaches the handlers and refreshes the tree even if a step threw.
        /// Such an error is not caught here and reaches the caller.
        /// </summary>
        private void ResetAdvTreeSelection()
        {
            try
            {
                // Remove event to prevent recursive calls
                advTree1.BeforeNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                advTree1.AfterNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);

                // Disable multi-select temporarily
                advTree1.MultiSelect = false;

                // Clear selection by setting SelectedNode to null
                advTree1.SelectedNode = null;

                // Clear all selected nodes
                advTree1.SelectedNodes.Clear();

                // Re-enable multi-select
                advTree1.MultiSelect = true;
            }
            finally
            {
                // Re-attach the event handler
                advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(advTree1_AfterNodeSelect_1);

                // Refresh the tree view
                advTree1.Refresh();
            }
        }

        /// <summary>
        /// Keeps only sheet nodes (image 2 or 14) in the selection. For example, with the selection
        /// [root 0, sheet 2, subset 1], i=2 removes the subset, i=1 keeps the sheet, and i=0
        /// removes the root, which leaves [sheet].
        /// </summary>
        private void RemoveNonSheetSelections()
        {
            // Iterate from the last to the first to avoid index issues while removing
            for (int i = advTree1.SelectedNodes.Count - 1; i >= 0; i--)
            {
                Node selectedNode = advTree1.SelectedNodes[i];
                if (selectedNode.ImageIndex != 2 && selectedNode.ImageIndex != 14)
                {
                    advTree1.SelectedNodes.Remove(selectedNode);
                }
            }
        }
        #endregion
        #region OpensheetSet
        /// <summary>
        /// Opens the open sheet set (strfn) in Explorer only when the path is non-empty, is not
        /// the localized placeholder for mixed values, and exists as a file. The path is quoted so
        /// spaces survive.
        /// </summary>
        private void openSheetSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string dstTempDir = string.Empty;
            try
            {
                // A null strfn becomes empty, so the checks below run without a null reference.
                dstTempDir = strfn ?? string.Empty;
                if (!dstTempDir.Equals(string.Empty)
                    && !dstTempDir.Contains(m_ResourceManager.GetString("varies"))
                    && File.Exists(dstTempDir))
                {
                    Process.Start("explorer.exe", "\"" + dstTempDir + "\"");
                }
            }
            catch (System.Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured:openSheetSetToolStripMenuItem_Click()->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->openSheetSetToolStripMenuItem_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion
        #endregion
    }
}
