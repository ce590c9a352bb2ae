/*
 * Handles the sheet set editor's Apply, Cancel, Print, help-link and recent-sheet-set buttons, the
 * renaming of layouts inside drawing files, and a custom hover tooltip for the sheet tree. Apply
 * collects grid edits, any pending sheet reordering and the model view location into the XML
 * document Doc and saves it to xmlpath. Cancel empties every property grid, then refills them by
 * calling the tree's after-select handler directly. Layout renaming compares index-aligned new and
 * old name lists, asks the user once through a shared alert dialog, and then renames or restores
 * each qualifying layout. Recent buttons turn their caption into a registry value name that holds
 * the sheet set path, and clean those registry entries up when the file is gone. Tooltip text is
 * read from per-node and per-cell dictionaries and shown in one reused window kept inside the
 * screen's working area, while the tree's own tooltip strings are emptied.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using System;
using System.IO;
using MessageBox = DevComponents.DotNetBar.MessageBoxEx;
using System.Data;
using System.Windows.Forms;
using Xceed.Grid;
using AutoCADAutomation.All_Classes;
using AutoCADAutomation.All_Forms;
using Microsoft.Win32;
using System.Drawing;
using System.Reflection;
using System.Resources;
using Xceed.Editors;
using Xceed.Editors.UpDown;
using DevComponents.DotNetBar.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
#pragma warning disable CS0105
using IOPath = System.IO.Path;
#pragma warning restore CS0105

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Renames layouts in drawing files, or puts old names back, for sheets whose layout name
        /// changed, asking the user at most once per batch. When lstNewSheetLytName is empty it
        /// acts only on what objLayoutInfo already holds. Otherwise it rebuilds objLayoutInfo from
        /// the parallel new and old lists, acts on it, and then makes the new lists the old ones.
        /// Error text from each rename is gathered and shown in one message at the end.
        /// </summary>
        private void ChangeLayoutName()
        {
            string strLytRnmErrorDesc = string.Empty;
            // Current value of the property whose name comes from the resource key; "*VARIES*"
            // makes the first part of the rename test below fail for every entry.
            string layoutName = m_ResourceManager.GetString("FileLayoutName");
            string strlayoutValue = GetPropertyValue(layoutName);
            bool bYes = false;

            try
            {
                // Nothing new was collected, so only entries already in objLayoutInfo are handled.
                // The return leaves the old and new lists untouched, though finally still clears
                // objLayoutInfo.
                if (lstNewSheetLytName.Count < 1)
                {

                    foreach (ClsLayoutInfo obj in objLayoutInfo)
                    {
                        // Because && binds tighter than ||, an entry qualifies either when it is
                        // not yet renamed, the value is not "*VARIES*", bIsAcCoreConsoleExist and
                        // bSave are set and renaming is enabled, or whenever renameLayoutsList has
                        // more than one item. The loop breaks at the first qualifying entry, so
                        // the dialog opens at most once and its answer applies to the whole batch.
                        if (!obj.RenameStatus && strlayoutValue != "*VARIES*" && bIsAcCoreConsoleExist && bSave && IsRenameLayoutEnabled() || (renameLayoutsList.Count > 1))
                        {
                            frmRenameLayoutAlert.lblRenameText = "DoYouWantToRenameLyt";
                            frmRenameLayoutAlert.ShowDialog();
                            if (frmRenameLayoutAlert.bYes)
                            {
                                bYes = true;
                                break;
                            }
                            else
                            {
                                bYes = false;
                                break;
                            }
                        }
                    }
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                    // Uses the same test as the prompt loop, so exactly the entries that could
                    // have raised the question are renamed on Yes or restored on No. If none
                    // qualified, nothing qualifies here either.
                    foreach (ClsLayoutInfo lstinfo in objLayoutInfo)
                    {
                        if (!lstinfo.RenameStatus && strlayoutValue != "*VARIES*" && bIsAcCoreConsoleExist && bSave && IsRenameLayoutEnabled() || (renameLayoutsList.Count > 1))
                        {
                            if (bYes)
                            {
                                clsShowSheetSetProperties CLSss = new clsShowSheetSetProperties();
                                CLSss.RenameLayoutOnDrawingFile(lstinfo);
                                // Each entry adds its error text plus a line break, even when that
                                // text is empty; the finally block trims before deciding whether
                                // to show anything.
                                strLytRnmErrorDesc += lstinfo.strLytRnmErrorDesc + Environment.NewLine;
                            }
                            else
                            {
                                RestoreLayoutName(lstinfo);
                            }
                        }
                    }
                    return;
                }
                // Only indexes whose new and old layout names differ produce entries, and only for
                // drawing paths that exist on disk; a missing drawing is skipped without a
                // message. lstOldSheetLytName must be at least as long as lstNewSheetLytName, or
                // the indexing throws into the catch below.
                objLayoutInfo.Clear();
                int nCount = lstNewSheetLytName.Count;
                for (int i = 0; i < nCount; i++)
                {
                    if (lstNewSheetLytName[i].ToString() != lstOldSheetLytName[i].ToString())
                    {
                        for (int k = 0; k < lstNewSheetDwgLoc.Count; k++)
                        {
                            if (File.Exists(lstNewSheetDwgLoc[k].ToString()))
                            {
                                ClsLayoutInfo objLytInfo = new ClsLayoutInfo();
                                objLytInfo.SheetID = lstNewSheetId[k].ToString();
                                objLytInfo.SheetTitle = lstNewSheetName[k].ToString();
                                objLytInfo.strDrawingLocation = lstNewSheetDwgLoc[k].ToString();
                                objLytInfo.strNewLytName = lstNewSheetLytName[i].ToString();
                                objLytInfo.strOldLytName = lstOldSheetLytName[i].ToString();
                                objLayoutInfo.Add(objLytInfo);
                                // bSave is set whenever an entry is added, and the rename test
                                // further down requires it.
                                bSave = true;
                            }
                        }
                    }
                }
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // Same sequence as the early path: one prompt, then rename or restore every
                // qualifying entry.
                if (objLayoutInfo.Count > 0)
                {
                    foreach (ClsLayoutInfo obj in objLayoutInfo)
                    {
                        if (!obj.RenameStatus && strlayoutValue != "*VARIES*" && bIsAcCoreConsoleExist && bSave && IsRenameLayoutEnabled() || (renameLayoutsList.Count > 1))
                        {
                            frmRenameLayoutAlert.ShowDialog();
                            if (frmRenameLayoutAlert.bYes)
                            {
                                bYes = true;
                                break;
                            }
                            else
                            {
                                bYes = false;
                                break;
                            }
                        }
                    }
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                    foreach (ClsLayoutInfo lstinfo in objLayoutInfo)
                    {
                        if (!lstinfo.RenameStatus && strlayoutValue != "*VARIES*" && bIsAcCoreConsoleExist && bSave && IsRenameLayoutEnabled() || (renameLayoutsList.Count > 1))
                        {
                            if (bYes)
                            {
                                clsShowSheetSetProperties CLSss = new clsShowSheetSetProperties();
                                CLSss.RenameLayoutOnDrawingFile(lstinfo);
                                strLytRnmErrorDesc += lstinfo.strLytRnmErrorDesc + Environment.NewLine;
                            }
                            else
                            {
                                RestoreLayoutName(lstinfo);
                            }
                        }
                    }
                }
                // The new lists are copied into fresh old lists and then cleared. The next call
                // therefore compares against what was just applied, and if nothing new is
                // collected it takes the early path. The copies are separate lists, so clearing
                // the new ones does not empty the old ones.
                lstOldSheetId = new List<string>(lstNewSheetId);
                lstOldSheetName = new List<string>(lstNewSheetName);
                lstOldSheetDwgLoc = new List<string>(lstNewSheetDwgLoc);
                lstOldSheetLytName = new List<string>(lstNewSheetLytName);
                lstNewSheetId.Clear();
                lstNewSheetDwgLoc.Clear();
                lstNewSheetLytName.Clear();
                lstNewSheetName.Clear();
            }
            catch (Exception ex)
            {
                // On an error the list shift above is skipped, so the old and new lists keep their
                // current contents.
                MessageBox.Show(("Error occured: ChangeLayoutName() ->" + ex.ToString()));
                ClsLogError.TrackAutoChart("SSMPropEditor->ChangeLayoutName(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            finally
            {
                // Runs on every exit, including the early return, so layout entries never carry
                // over into the next call.
                objLayoutInfo.Clear();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                // The summary appears only when the gathered text is non-blank and does not
                // contain the renamer's message for a "*VARIES*" name with its CR LF ending. If
                // that message is present, the whole summary is suppressed, other errors included.
                if (!String.IsNullOrEmpty(strLytRnmErrorDesc.Trim().ToString()) && !strLytRnmErrorDesc.Contains("New layout name is invalid: \"*VARIES*\"\r\n"))
                {
                    MessageBox.Show(ClsLogError.MessageSplit((m_ResourceManager.GetString("LayoutRenamingHeader") + System.Environment.NewLine + System.Environment.NewLine + ClsLogError.MessageSplit(strLytRnmErrorDesc, 800)), 800), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Saves the current edits. It applies any pending sheet reordering to the XML, writes grid
        /// properties and the model view location into Doc, saves to xmlpath, and then reselects a
        /// tree node. The scroll offset is read first so the finally block can put the tree back
        /// where it was.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            int currScrollPosX = advTree1.AutoScrollPosition.X;
            int currScrollPosY = advTree1.AutoScrollPosition.Y;
            GC.Collect();
            try
            {

                #region Common code for Apply & Save Button

                // An empty tree means no sheet set is loaded. This return still runs finally, but
                // it skips hiding sideNav1 at the end of the method.
                if (this.advTree1.Nodes.Count <= 0)
                {
                    MessageBox.Show(m_ResourceManager.GetString("selectDST"), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }

                #region "UpdateXML DragDrop Behaviour"

                // The stored sort style chooses which XML rewrite applies the new order, and an
                // unknown style is simply cleared. Errors from any rewrite are swallowed, and the
                // flags plus bSave are reset either way, so the reorder is not attempted again on
                // the next Apply.
                if (isChangedOrder)
                {
                    try
                    {
                        if (sheetSort_Order_Style == _Tiltle)
                        {
                            UpdateXml(strSeletedNodeName, strParentNode);
                        }
                        else if (sheetSort_Order_Style == _NumberAndTitle)
                        {
                            UpdateXml_Sortedby_SheetNumber_And_Title(strSeletedNodeName, strParentNode);
                        }
                        else if(sheetSort_Order_Style == _IsDragAndDrop)
                        {
                            UpdateXML_Sortedby_Drag_and_Drop(strSeletedNodeName);
                        }
                        else
                        {
                            sheetSort_Order_Style = string.Empty;
                        }
                    }
                    catch
                    {

                    }

                    isChangedOrder = false;
                    sheetSort_Order_Style = string.Empty;
                    bSave = false;

                }

                #endregion

                #region Delete temp File

                try
                {
                    // Deletes the temp_DST.xml copy in the user's temp folder; a failure to delete
                    // is ignored.
                    if (File.Exists(System.IO.Path.GetTempPath() + "temp_DST.xml"))
                        File.Delete(System.IO.Path.GetTempPath() + "temp_DST.xml");
                }
                catch (Exception) { }

                #endregion Delete temp File

                #region Save Project control, Sheet set Properties, Project Control, Sheet Custom Properties

                // When every property grid is empty there are no edits to collect, so only the
                // model view location is written before the document is saved.
                if ((gridControl1.DataRows.Count + gridControl2.DataRows.Count + gridSheetSetProp.DataRows.Count + gridProjectControl.DataRows.Count + gridSheetCustomProp.DataRows.Count + gridSheetCreation.DataRows.Count + gridSheetSetCustomProp.DataRows.Count + gridSubsetProperties.DataRows.Count) == 0)
                {

                    labelStatus.Text = string.Empty;

                    // Apply model view location to XML when all property grids are empty.
                    modelViewLocations = !string.IsNullOrWhiteSpace(this.frmModelView.strValue)
                        ? this.frmModelView.strValue
                        : (gridSheetSetProp.DataRows.Count > 3 && gridSheetSetProp.DataRows[3].Cells.Count > 1)
                            ? gridSheetSetProp.DataRows[3].Cells[1].Value?.ToString()
                            : string.Empty;

                    // The location is the model view form's value if non-blank, otherwise the
                    // second cell of gridSheetSetProp's fourth row when that row and cell exist,
                    // otherwise empty. A blank result leaves the XML's model view setting
                    // unchanged.
                    if (!string.IsNullOrWhiteSpace(modelViewLocations))
                        SheetSetModelViewHelper.UpdateModelViewInXml(Doc, modelViewLocations);

                    SaveXMLDoc(Doc, xmlpath, true);
                    bSave = true;
                }
                else
                {
                    // If a layout name is empty and Cancel is available, Apply behaves as Cancel:
                    // the grids are reset and nothing is saved.
                    if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                    {
                        BtnCancel_Click(sender, e);
                        return;
                    }

                    // IsInProcess is false only while SaveAllProperties runs on this path; it is
                    // set back to true after the save.
                    IsInProcess = false;

                    SaveAllProperties(true);

                    // Same choice of model view location as the empty-grid branch above.
                    modelViewLocations = !string.IsNullOrWhiteSpace(this.frmModelView.strValue)
                            ? this.frmModelView.strValue
                            : (gridSheetSetProp.DataRows.Count > 3 && gridSheetSetProp.DataRows[3].Cells.Count > 1)
                                ? gridSheetSetProp.DataRows[3].Cells[1].Value?.ToString()
                                : string.Empty;

                    if (!string.IsNullOrWhiteSpace(modelViewLocations))
                        SheetSetModelViewHelper.UpdateModelViewInXml(Doc, modelViewLocations);

                    SaveXMLDoc(Doc, xmlpath, true);
                    bSave = true;

                    // Update grid cell value to reflect latest model view location.
                    if (gridSheetSetProp.DataRows.Count > 3 && gridSheetSetProp.DataRows[3].Cells.Count > 1)
                    {
                        // Keeps the fourth row's cell equal to what went into the XML. For
                        // example, a non-blank form value replaces the text the grid showed
                        // before.
                        gridSheetSetProp.DataRows[3].Cells[1].Value = modelViewLocations;
                    }

                    #region Update grids after changes

                    bAlertShowed = true;
                    IsInProcess = true;

                    if ((gridControl1.DataRows.Count + gridControl2.DataRows.Count + gridSheetSetProp.DataRows.Count + gridProjectControl.DataRows.Count + gridSheetCustomProp.DataRows.Count + gridSheetCreation.DataRows.Count + gridSheetSetCustomProp.DataRows.Count) > 0)
                    {
                        // The status text is shown only if one of the listed grids still has rows
                        // after the save.
                        labelStatus.Text = m_ResourceManager.GetString("StatusBarText");
                    }

                    #endregion
                }

                #endregion

                #endregion

            }
            catch (Exception ex)
            {
                MessageBox.Show(("Error occured: btnApply_Click() -> " + ex.ToString()));
                ClsLogError.TrackAutoChart("SSMPropEditor->btnApply_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            finally
            {
                // If nothing is selected, the first root node is selected with both selection
                // handlers detached, so the selection does not trigger them; they are reattached
                // right after. If the first root is the only selected node, it is added again.
                NodeCollection nodes = advTree1.SelectedNodes;

                if (advTree1.SelectedNodes.Count <= 0 && advTree1.Nodes.Count > 0)
                {
                    advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                    advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                    advTree1.SelectedNodes.Add(advTree1.Nodes[0]);
                    advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                    advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                }
                else if (advTree1.SelectedNodes.Count == 1 && nodes[0] == advTree1.Nodes[0])
                    advTree1.SelectedNodes.Add(advTree1.Nodes[0]);


                // The scroll offset is restored after the selection changes above, using the
                // values read on entry.
                advTree1.AutoScrollPosition = new Point(currScrollPosX, currScrollPosY);

            }

            // Reached only when the try block did not return early.
            sideNav1.Visible = false;
        }

        /// <summary>
        /// Picks the report dialog by which grids have data. If the sheet grids gridControl1 or
        /// gridControl2 have rows, it opens frmSpecifyPrintReport with a grid report and no
        /// preview. Otherwise it opens the sheet set report form with preview and passes it the
        /// property grids. Both forms receive the same row templates and column manager rows and
        /// open modally at location (350, 160).
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0)
                {
                    frmSpecifyPrintReport frmsp = new frmSpecifyPrintReport();
                    frmsp.Location = new Point(350, 160);
                    frmsp.bCreateGridReport = true;
                    frmsp.bReportPreview = false;
                    frmsp.gridControl1 = gridControl1;
                    frmsp.gridControl2 = gridControl2;
                    frmsp.dataRowTemplate1 = dataRowTemplate1;
                    frmsp.dataRowTemplate2 = dataRowTemplate2;
                    frmsp.columnManagerRow1 = columnManagerRow1;
                    frmsp.columnManagerRow2 = columnManagerRow2;
                    frmsp.ShowDialog();
                }
                else
                {
                    frmSheetsetSpecifyReport frmsp = new frmSheetsetSpecifyReport();
                    frmsp.Location = new Point(350, 160);
                    frmsp.bCreateGridReport = false;
                    frmsp.bReportPreview = true;
                    frmsp.gridSheetSetProp = gridSheetSetProp;
                    frmsp.gridSheetSetCustomProp = gridSheetSetCustomProp;
                    frmsp.gridProjectControl = gridProjectControl;
                    frmsp.gridSheetCustomProp = gridSheetCustomProp;
                    frmsp.gridSheetCreation = gridSheetCreation;
                    frmsp.dataRowTemplate1 = dataRowTemplate1;
                    frmsp.dataRowTemplate2 = dataRowTemplate2;
                    frmsp.columnManagerRow1 = columnManagerRow1;
                    frmsp.columnManagerRow2 = columnManagerRow2;
                    frmsp.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(("Error Occured: btnPrint_Click() -> " + ex.ToString()));
                ClsLogError.TrackAutoChart("SSMPropEditor->btnPrint_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            return;
        }

        private void btnJTBSSM_Click(object sender, EventArgs e)
        {
            // Opens a fixed web page through the shell's default handler.
            System.Diagnostics.Process.Start("https://vendor.example/ssmpropeditor");
        }

        private void btnJTBSSMDoc_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://vendor.example/ssmpropeditor-documentation");
        }

        /// <summary>
        /// Discards unsaved edits by emptying every property grid and the first grid's dataset,
        /// then calls the tree's after-select handler directly so it refills the grids from the
        /// current selection. Apply also calls this when a layout name is empty.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Select the first row before cancelling
                if (gridControl1 != null && gridControl1.DataRows.Count > 0)
                {
                    gridControl1.CurrentCell = gridControl1.DataRows[0].Cells[0];
                }

                // Both selection lists are emptied before the handler call at the end rebuilds the
                // grids.
                arrSelectedNodes.Clear();
                arrSelectedSheetIDs.Clear();
                try
                {
                    // Rows and columns are cleared in one try, so a failure skips the remaining
                    // clears. Even then, the DataSource reset below still runs for every grid.
                    gridSheetSetProp.DataRows.Clear();
                    gridProjectControl.DataRows.Clear();
                    gridSheetCustomProp.DataRows.Clear();
                    gridSheetCreation.DataRows.Clear();
                    gridSheetSetCustomProp.DataRows.Clear();
                    gridControl2.DataRows.Clear();
                    gridSubsetProperties.DataRows.Clear();

                    gridSheetSetProp.Columns.Clear();
                    gridProjectControl.Columns.Clear();
                    gridSheetCustomProp.Columns.Clear();
                    gridSheetCreation.Columns.Clear();
                    gridSheetSetCustomProp.Columns.Clear();
                    gridControl2.Columns.Clear();
                    gridSubsetProperties.Columns.Clear();
                }
                catch (Exception) { }

                gridSheetSetProp.DataSource = null;
                gridProjectControl.DataSource = null;
                gridSheetCustomProp.DataSource = null;
                gridSheetCreation.DataSource = null;
                gridSheetSetCustomProp.DataSource = null;
                gridControl2.DataSource = null;
                gridSubsetProperties.DataSource = null;                

                try
                {
                    // The first grid's dataset tables are dropped; any error is ignored.
                    if (this.dtsFirstGrid.Tables.Count != 0)
                    {
                        this.dtsFirstGrid.Tables.Clear();
                    }
                }
                catch { }

                try
                {
                    // gridControl1 is cleared separately, and a failure here is logged and shown
                    // with its own message rather than ending the cancel.
                    gridControl1.DataRows.Clear(); // DST files grid
                    gridControl1.Columns.Clear();
                }
                catch (Exception ex)
                {
                    ClsLogError.TrackAutoChart("SSMPropEditor->btnCancel_Click():Unable to Clear GridControl1: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                    MessageBox.Show(("Error Occured: btnCancel_Click():Unable to Clear GridControl1: -> " + ex.Message + Environment.NewLine + ex.StackTrace));
                }

                gridControl1.Refresh();

                // The button's sender and EventArgs are passed in place of tree event arguments.
                advTree1_AfterNodeSelect_1(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(("Error Occured: BtnCancel_Click() -> " + ex.ToString()));
                ClsLogError.TrackAutoChart("SSMPropEditor->BtnCancel_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        #region Left Side Panel Code Recent Docs

        /// <summary>
        /// Opens the sheet set behind the clicked recent button; sender is cast to ButtonX, so any
        /// button wired to this handler behaves the same. The caption is turned into a registry
        /// value name whose data is the sheet set path. If the path is missing or the file no
        /// longer exists, the recent list is updated, and the user may remove the stale entry.
        /// </summary>
        private void btnRecent1_Click(object sender, EventArgs e)
        {
            try
            {
                // The new-file flag is set before anything else, even if the lookup below finds
                // nothing.
                clsVaultIntegration.blnIsNewFile = true;
                ButtonX btn = (ButtonX)sender;
                strBrowsedFiledPath = string.Empty;
                // The key is opened writable because a stale entry may be deleted from it. If the
                // key is absent, the click only hides the side panel.
                RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecentDocPath", true);
                if (regKey != null)
                {
                    try
                    {
                        if (btn.Text != String.Empty)
                        {
                            // Drops the first three characters and turns doubled ampersands back
                            // into single ones. For example, the caption "3. Site A&&B" becomes
                            // "Site A&B".
                            string strDST = btn.Text.Remove(0, 3).Replace("&&", "&").Trim();
                            strBrowsedFiledPath = regKey.GetValue(strDST, string.Empty)?.ToString();
                            // With no stored path, the recent list is updated with an empty path
                            // and the method returns. The key is still closed in finally, but the
                            // side panel stays visible.
                            if (string.IsNullOrEmpty(strBrowsedFiledPath))
                            {
                                addRecentFilenames.UpdateRecentDSTFiles(strDST, strBrowsedFiledPath, buttons);
                                return;
                            }

                            if (File.Exists(strBrowsedFiledPath))
                            {
                                labelStatus.Text = "Loading DST file... Please wait";
                                // The status text is set before and after OpenCommon, and the
                                // window title is built from the loaded path.
                                OpenCommon(btn);
                                labelStatus.Text = "DST file loaded Successfully";
                                this.Text = TitleHelper.GetFormattedTitle(m_ResourceManager.GetString("SSMPropEditor"), strBrowsedFiledPath);
                            }
                            else if (System.Windows.Forms.MessageBox.Show("Sheet Set \"" + strDST + "\" is not found.\nDo you want to remove it from the Recent Sheet Sets list?",
                                "Missing Sheet Set",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // Remove from registry
                                regKey.DeleteValue(strDST, false);
                                // The same name is removed from RecentDocuments too; passing false
                                // means a value that is already absent is ignored.
                                using (RegistryKey support = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecentDocuments", true))
                                {
                                    if (support != null)
                                    {
                                        support.DeleteValue(strDST, false);
                                    }
                                }
                                using (RegistryKey btnNames = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecButtonNames", true))
                                {
                                    if (btnNames != null)
                                    {
                                        // Deletes the first caption whose text contains the name,
                                        // ignoring case; the break stops after one match, even if
                                        // other captions contain the same text.
                                        foreach (string valueName in btnNames.GetValueNames())
                                        {
                                            object storedValue = btnNames.GetValue(valueName);
                                            if (storedValue != null && storedValue.ToString().IndexOf(strDST, StringComparison.OrdinalIgnoreCase) >= 0)
                                            {
                                                btnNames.DeleteValue(valueName, false);
                                                break;
                                            }
                                        }
                                    }
                                }
                                // Reloads the nine buttons from the registry after the deletions.
                                RefreshRecentButtons();
                                System.Windows.Forms.MessageBox.Show("The missing Sheet Set has been removed from the list.", "Removed",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            // This also runs after a "No" answer, so the recent list is updated
                            // either way; an entry removed above is not put back, and the sets left
                            // are numbered from 1 again, as the next start reads them.
                            if (regKey.GetValue(strDST) != null)
                                addRecentFilenames.UpdateRecentDSTFiles(strDST, strBrowsedFiledPath, buttons);
                            else
                                using (RegistryKey btnNames = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecButtonNames"))
                                {
                                    // Only values "1" to "9" are read, and missing ones are
                                    // dropped. The text from the first '.' onward is kept and
                                    // given its new index. For example, "2" = "2.Alpha" and "5" =
                                    // "5.Beta" become "1" = "1.Alpha" and "2" = "2.Beta".
                                    List<string> left = Enumerable.Range(1, 9).Select(i => btnNames.GetValue(i.ToString())?.ToString()).Where(v => v != null).ToList();
                                    for (int i = 1; i <= 9; i++)
                                        btnNames.DeleteValue(i.ToString(), false);
                                    for (int i = 0; i < left.Count; i++)
                                        btnNames.SetValue((i + 1).ToString(), (i + 1) + left[i].Substring(left[i].IndexOf('.')));
                                }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors in this block are discarded, so no message appears; the key is
                        // still closed below.
                        ex.ToString();
                    }
                    finally
                    {
                        // Closes the key on every path out of the inner block, including the early
                        // return.
                        regKey.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Occured: btnRecent1_Click() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->btnRecent1_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            // Runs only when neither the empty-path return nor an early exit happened.
            sideNav1.Visible = false;
        }

        /// <summary>
        /// Passes the nine recent buttons to the loader in fixed order, 1 to 9.
        /// </summary>
        private void RefreshRecentButtons()
        {
            ButtonX[] recentButtons = new ButtonX[]
            {
            btnRecent1, btnRecent2, btnRecent3, btnRecent4, btnRecent5,
            btnRecent6, btnRecent7, btnRecent8, btnRecent9
            };
            addRecentFilenames.LoadRecentSheetSets(recentButtons);
        }

        #endregion Left Side Panel Code Recent Docs
        /// <summary>
        /// With the setting off, the custom window is hidden first. In every case the tree's own
        /// tooltip strings are then emptied on all nodes and cells. Errors are only logged.
        /// </summary>
        private void RefreshTreeViewTooltips()
        {
            if (!bShowSheetSetTreeTooltip)
            {
                HideSheetTooltipWindow();
            }

            try
            {
                if (advTree1.Nodes.Count > 0)
                {
                    UpdateTreeNodeTooltips(advTree1.Nodes);
                }
            }
            catch (Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->RefreshTreeViewTooltips(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Walks the tree depth-first and blanks the Tooltip of every cell and node. Hover text
        /// then comes only from the caches, through UpdateSheetTooltipFromMouse.
        /// </summary>
        private void UpdateTreeNodeTooltips(NodeCollection nodes)
        {
            if (nodes == null || nodes.Count == 0)
                return;

            foreach (Node node in nodes)
            {
                if (node.Cells.Count > 0)
                {
                    foreach (DevComponents.AdvTree.Cell cell in node.Cells)
                    {
                        if (cell != null && !string.IsNullOrEmpty(cell.Tooltip))
                        {
                            cell.Tooltip = string.Empty;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(node.Tooltip))
                {
                    node.Tooltip = string.Empty;
                }

                if (node.Nodes.Count > 0)
                {
                    UpdateTreeNodeTooltips(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Looks in the node cache first, then in each cell's cache entry in cell order, and
        /// returns the first non-blank text; otherwise it returns empty. It never reads
        /// node.Tooltip, which UpdateTreeNodeTooltips empties.
        /// </summary>
        private string GetTooltipTextForNode(Node node)
        {
            if (node == null)
                return string.Empty;

            if (nodeTooltipCache.TryGetValue(node, out string cachedNodeTooltip) && !string.IsNullOrWhiteSpace(cachedNodeTooltip))
            {
                return cachedNodeTooltip;
            }

            if (node.Cells.Count > 0)
            {
                foreach (DevComponents.AdvTree.Cell cell in node.Cells)
                {
                    string cellTooltip = GetTooltipTextForCell(cell);
                    if (!string.IsNullOrWhiteSpace(cellTooltip))
                    {
                        return cellTooltip;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads only the cell cache; a blank cached value counts as missing.
        /// </summary>
        private string GetTooltipTextForCell(DevComponents.AdvTree.Cell cell)
        {
            if (cell == null)
                return string.Empty;

            if (cellTooltipCache.TryGetValue(cell, out string cachedCellTooltip) && !string.IsNullOrWhiteSpace(cachedCellTooltip))
            {
                return cachedCellTooltip;
            }

            return string.Empty;
        }

        /// <summary>
        /// Blank text removes the entry instead of storing it, so the dictionary keyed by the cell
        /// object never holds whitespace written through this method.
        /// </summary>
        private void CacheTooltipForCell(DevComponents.AdvTree.Cell cell, string tooltipText)
        {
            if (cell == null)
                return;

            if (string.IsNullOrWhiteSpace(tooltipText))
            {
                cellTooltipCache.Remove(cell);
            }
            else
            {
                cellTooltipCache[cell] = tooltipText;
            }
        }

        /// <summary>
        /// Same rule as the cell cache: blank text removes the node's entry.
        /// </summary>
        private void CacheTooltipForNode(Node node, string tooltipText)
        {
            if (node == null)
                return;

            if (string.IsNullOrWhiteSpace(tooltipText))
            {
                nodeTooltipCache.Remove(node);
            }
            else
            {
                nodeTooltipCache[node] = tooltipText;
            }
        }

        /// <summary>
        /// Shows one shared window next to the hovered node. The window is recreated only when it
        /// is null or disposed, and it is kept inside the working area of the screen under the
        /// point.
        /// </summary>
        private void ShowSheetTooltip(Node node, string tooltipText, Point relativeLocation)
        {
            if (!bShowSheetSetTreeTooltip)
            {
                HideSheetTooltipWindow();
                return;
            }

            if (string.IsNullOrWhiteSpace(tooltipText) || node == null || advTree1 == null)
            {
                HideSheetTooltipWindow();
                return;
            }

            if (sheetTooltipWindow == null || sheetTooltipWindow.IsDisposed)
            {
                sheetTooltipWindow = new SheetTooltipWindow();
            }

            // Measured width plus 40, capped at 620. A text measuring 300 pixels gives a limit of
            // 340, and one measuring 700 gives 620.
            int textWidth = TextRenderer.MeasureText(tooltipText, sheetTooltipWindow.Font).Width + 40;
            sheetTooltipWindow.MaximumWidth = Math.Min(textWidth, 620);
            sheetTooltipWindow.Padding = new Padding(10);

            // The text is replaced only when it differs from what is showing, so repeated hover
            // events over the same node skip the update.
            if (!string.Equals(currentTooltipText, tooltipText, StringComparison.Ordinal))
            {
                sheetTooltipWindow.UpdateText(tooltipText);
            }

            Point screenPoint = advTree1.PointToScreen(relativeLocation);
            Rectangle workingArea = Screen.FromPoint(screenPoint).WorkingArea;

            // Right and bottom edges are clamped first, then left and top, so a window wider than
            // the work area ends up aligned to its left edge. For example, with the right edge at
            // 1920, a width of 400 and X at 1700, X becomes 1520.
            if (screenPoint.X + sheetTooltipWindow.Width > workingArea.Right)
                screenPoint.X = workingArea.Right - sheetTooltipWindow.Width;
            if (screenPoint.Y + sheetTooltipWindow.Height > workingArea.Bottom)
                screenPoint.Y = workingArea.Bottom - sheetTooltipWindow.Height;
            if (screenPoint.X < workingArea.Left)
                screenPoint.X = workingArea.Left;
            if (screenPoint.Y < workingArea.Top)
                screenPoint.Y = workingArea.Top;

            sheetTooltipWindow.Location = screenPoint;

            if (!sheetTooltipWindow.Visible)
            {
                // Shown with this form as owner, and only when hidden; later calls just move it.
                sheetTooltipWindow.Show(this);
            }

            sheetTooltipWindow.BringToFront();
            // Recorded last, so an exception above leaves the previous node and text in place.
            currentTooltipNode = node;
            currentTooltipText = tooltipText;
        }

        /// <summary>
        /// Clearing currentTooltipText makes the next ShowSheetTooltip reapply its text even if it
        /// is unchanged. The window is hidden, not disposed, so it can be reused.
        /// </summary>
        private void HideSheetTooltipWindow()
        {
            currentTooltipNode = null;
            currentTooltipText = string.Empty;

            if (sheetTooltipWindow != null && !sheetTooltipWindow.IsDisposed)
            {
                sheetTooltipWindow.Hide();
            }
        }

        /// <summary>
        /// e is used in advTree1's client coordinates, as both GetNodeAt here and PointToScreen in
        /// ShowSheetTooltip read it that way. No node, no cached text, the setting turned off, or
        /// any error all hide the window.
        /// </summary>
        private void UpdateSheetTooltipFromMouse(MouseEventArgs e)
        {
            if (advTree1 == null)
            {
                return;
            }

            if (!bShowSheetSetTreeTooltip)
            {
                HideSheetTooltipWindow();
                return;
            }

            try
            {
                Node hoverNode = advTree1.GetNodeAt(new Point(e.X, e.Y));

                if (hoverNode == null)
                {
                    HideSheetTooltipWindow();
                    return;
                }

                string tooltipText = GetTooltipTextForNode(hoverNode);

                if (string.IsNullOrWhiteSpace(tooltipText))
                {
                    HideSheetTooltipWindow();
                    return;
                }

                // Places the window below and to the right of the pointer. For example, a pointer
                // at (100, 50) gives (118, 74) before conversion to screen coordinates.
                Point localPoint = new Point(e.X + 18, e.Y + 24);
                ShowSheetTooltip(hoverNode, tooltipText, localPoint);
            }
            catch
            {
                // Any failure during lookup or display hides the window instead of raising an
                // error.
                HideSheetTooltipWindow();
            }
        }
   }
}
