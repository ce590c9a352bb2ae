/*
 * Handles the sheet-set tree's selection, expand and collapse events and the ribbon tab switch for
 * the properties editor form. Before the tree selection moves, advTree1_BeforeNodeSelect checks
 * the per-grid edit flags and acts on the apply alert's answer. It can save all properties, clear
 * the grids to discard the edits, or run the Cancel click when a layout name is empty.
 * advTree1_AfterNodeDeselect saves the grid values and rebuilds the lists of selected sheets. The
 * expand and collapse handlers keep arCollapsednode, and MaintainTreeExpandStatus collapses listed
 * nodes with the selection handlers detached.
 */
using System;
using System.Data;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using DevComponents.DotNetBar;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using AutoCADAutomation.All_Classes;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Credentials;
using System.Data.OleDb;


namespace AutoCADAutomation
{
    ///<summary>This is the main Form for SSM properties editor.This form is divided into 3 sections<br></br> 
    ///Left Section -> TreeTabControl. It displays the Sheet Set Information , Sheets with its index + title in Tree Format 
    ///Middle Section -> TabControl for Sheet Properites grouped into 2 tabs loaded from the XML file and Settings
    ///Right Section -> TabControl for Sheet Set Properites grouped into 6 tabs loaded from the XML file and Settings
    ///</summary>
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Edit flags, one per grid. advTree1_BeforeNodeSelect prompts only while at least one is
        /// true and clears all eight together after a save or a discard, so a new edit is needed
        /// before the next prompt.
        /// </summary>
        private bool bFirstGridLeave, bSecondGridLeave, bSheetSetLeave, bProjControlLeave, bSheetCustomLeave, bSubsetLeave, bSheetcreationleave, bSheetSetCustomLeave;
        /// <summary>
        /// When true, the apply prompt in advTree1_BeforeNodeSelect is allowed even while bCheck is
        /// set.
        /// </summary>
        public bool IsMultiNodeSelected = false;
        /// <summary>
        /// When set, advTree1_BeforeNodeSelect skips the prompt unless a multi-selection or a
        /// subset edit is pending. advTree1_AfterNodeDeselect then saves only when exactly one node
        /// stays selected, and resets it to false after that save.
        /// </summary>
        private bool bCheck = false;

        /// <summary>
        /// Set true after the alert led to a save, or after a silent save, and false when the user
        /// chose No.
        /// </summary>
        private bool bAlertShowed = false;
        /// <summary>
        /// While true, advTree1_BeforeNodeSelect neither shows the alert nor saves, so the edit
        /// flags stay set.
        /// </summary>
        private bool bReadOnlyAlertHide = false;
        /// <summary>
        /// Set after advTree1_BeforeNodeSelect has shown the alert. It is not cleared in this code.
        /// </summary>
        private bool bBeforeNodeSelectAlertShowed = false;

        /// <summary>
        /// Display values of the selected sheet nodes, rebuilt on each deselect save.
        /// arrSelectedSheetIDs holds the matching UniqueId at the same index.
        /// </summary>
        private System.Collections.ArrayList arrSelectedNodes = new System.Collections.ArrayList();
        private System.Collections.ArrayList arrSelectedSheetIDs = new System.Collections.ArrayList();
        /// <summary>
        /// Counted with the other grids in the edit check, and its column widths are stored on
        /// single selection like the rest.
        /// </summary>
        private Xceed.Grid.GridControl gridSubsetProperties;

        #region " vars "
        // On switching the Ribbon tab to Import or Export, check that there is data in advTree1; if not, disable the buttons
        private void ribbonControlSSM_SelectedRibbonTabChanged(object sender, EventArgs e)
        {

            try
            {

                // There is nothing to toggle until the ribbon and a selected tab exist.
                if (ribbonControlSSM == null || ribbonControlSSM.SelectedRibbonTabItem == null)
                {
                    return;
                }

                // Tabs are matched by their localized caption from m_ResourceManager, so a tab
                // whose text differs from both resource strings is handled as any other tab.
                if (ribbonControlSSM.SelectedRibbonTabItem.Text == m_ResourceManager.GetString("Import") || ribbonControlSSM.SelectedRibbonTabItem.Text == m_ResourceManager.GetString("Export"))
                {
                    // Buttons are disabled only on the Import or Export tab with an empty tree. A
                    // null tree falls to the enable branch.
                    if (advTree1 != null && advTree1.Nodes.Count <= 0)
                    {
                        btnExportSheetDataToText.Enabled = false;
                        btnCreateGridReport.Enabled = false;
                        btnReportPreview.Enabled = false;
                        btnImportSheetDataFromText.Enabled = false;
                        btnExportSheetSetDataToText.Enabled = false;
                        btnImportSheetSetDataFromText.Enabled = false;
                        btnExportSheetSetDataToExcel.Enabled = false;
                        btnImportSheetSetDataFromExcel.Enabled = false;
                        btnImportSheetDataFromExcel.Enabled = false;
                        btnExportSheetDataToExcel.Enabled = false;
                    }
                    else
                    {
                        btnExportSheetDataToText.Enabled = true;
                        btnCreateGridReport.Enabled = true;
                        btnReportPreview.Enabled = true;
                        btnImportSheetDataFromText.Enabled = true;
                        btnExportSheetSetDataToText.Enabled = true;
                        btnImportSheetSetDataFromText.Enabled = true;
                        btnExportSheetSetDataToExcel.Enabled = true;
                        btnImportSheetSetDataFromExcel.Enabled = true;
                        btnImportSheetDataFromExcel.Enabled = true;
                        btnExportSheetDataToExcel.Enabled = true;
                    }
                }
                else
                {
                    // On every other tab all ten buttons are enabled, so leaving Import or Export
                    // undoes any disabling made there.
                    btnExportSheetDataToText.Enabled = true;
                    btnCreateGridReport.Enabled = true;
                    btnReportPreview.Enabled = true;
                    btnImportSheetDataFromText.Enabled = true;
                    btnExportSheetSetDataToText.Enabled = true;
                    btnImportSheetSetDataFromText.Enabled = true;
                    btnExportSheetSetDataToExcel.Enabled = true;
                    btnImportSheetSetDataFromExcel.Enabled = true;
                    btnImportSheetDataFromExcel.Enabled = true;
                    btnExportSheetDataToExcel.Enabled = true;

                }
            }
            catch
            {
                // On any exception the ten buttons are left enabled, the same state as on the
                // other tabs.
                btnExportSheetDataToText.Enabled = true;
                btnCreateGridReport.Enabled = true;
                btnReportPreview.Enabled = true;
                btnImportSheetDataFromText.Enabled = true;
                btnExportSheetSetDataToText.Enabled = true;
                btnImportSheetSetDataFromText.Enabled = true;
                btnExportSheetSetDataToExcel.Enabled = true;
                btnImportSheetSetDataFromExcel.Enabled = true;
                btnImportSheetDataFromExcel.Enabled = true;
                btnExportSheetDataToExcel.Enabled = true;
            }
        }

        // Stores the display values of the collapsed nodes
        private System.Collections.Generic.List<string> arCollapsednode;

        private void advTree1_BeforeExpand(object sender, DevComponents.AdvTree.AdvTreeNodeCancelEventArgs e)
        {
            try
            {
                TreeTagItem l_objtag = new TreeTagItem();
                string DescContent = "";
                // A node whose Tag is not a TreeTagItem throws here; the error is only logged and
                // the expand still goes ahead. Entries are matched by DisplayValue text, so an
                // entry equal to this display value is removed whichever node added it.
                DescContent = ((TreeTagItem)e.Node.Tag).DisplayValue.ToString();

                //the entry of the expanded node is removed from arCollapsednode
                if (arCollapsednode != null)
                {
                    for (int i = 0; i < arCollapsednode.Count; i++)
                    {
                        if (arCollapsednode[i].ToString() == DescContent)
                        {
                            arCollapsednode.Remove(arCollapsednode[i]);
                        }
                    }
                }
            }
            catch (Exception x)
            { AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_BeforeExpand(): ", x.Source + " ==> " + x.Message + " ==> " + x.StackTrace + " ==> END "); }
        }

        // Stores the collapsed node in the list arCollapsednode
        private void advTree1_BeforeCollapse(object sender, DevComponents.AdvTree.AdvTreeNodeCancelEventArgs e)
        {
            try
            {
                // The first collapse only creates the list, so the node collapsing in that call is
                // not recorded. Later collapses append its DisplayValue with no duplicate check.
                if (arCollapsednode == null)
                {
                    arCollapsednode = new List<string>();
                }
                else
                {
                    TreeTagItem l_objtag = new TreeTagItem();
                    l_objtag = (TreeTagItem)e.Node.Tag;
                    arCollapsednode.Add(l_objtag.DisplayValue);
                }
            }
            catch (Exception ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_BeforeCollapse(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        ///<summary>This method is used to set the node expand and collapse status
        /// according to user defined settings</summary> 
        private void MaintainTreeExpandStatus(List<string> lstCollapsedNodeTags)
        {
            try
            {
                // Both selection handlers are detached so collapsing nodes here does not run the
                // save prompt or the after-select logic. The finally block attaches them again
                // even when the walk throws.
                advTree1.BeforeNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(advTree1_BeforeNodeSelect);
                advTree1.AfterNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);


                // An empty tree throws here and the exception is only logged. The walk moves to
                // the next visible node before testing, so the first root node itself is never
                // collapsed.
                DevComponents.AdvTree.Node l_objNode = advTree1.Nodes[0];
                while (l_objNode != null)
                {
                    l_objNode = l_objNode.NextVisibleNode;
                    // Only nodes with ImageIndex 1 whose UniqueId text is in the list collapse.
                    // Once a node is collapsed its children are no longer visible, so the walk
                    // passes over them. For example, with ids for a node and its child both
                    // listed, only the outer node is collapsed.
                    if ((l_objNode != null) && (l_objNode.ImageIndex == 1) && (lstCollapsedNodeTags.Contains(((TreeTagItem)l_objNode.Tag).UniqueId.ToString())))
                        l_objNode.Collapse();
                }
            }
            catch (Exception ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->MaintainTreeExpandStatus(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            finally
            {
                advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
            }
        }

        #endregion "vars"

        #region " UI Generated controls "

        private DevComponents.AdvTree.AdvTree advTree1;
        private Xceed.Grid.GridControl gridControl2;
        private Xceed.Grid.GridControl gridControl1;
        private Xceed.Grid.GridControl gridProjectControl;
        private Xceed.Grid.GridControl gridSheetSetProp;
        private Xceed.Grid.GridControl gridSheetCustomProp;
        private Xceed.Grid.GridControl gridSheetCreation;
        private Xceed.Grid.GridControl gridSheetSetCustomProp;


        private DevComponents.DotNetBar.ButtonItem btnExportSheetDataToText;
        private DevComponents.DotNetBar.ButtonItem btnExportSheetDataToExcel;

        private DevComponents.DotNetBar.ButtonItem btnExportSheetSetDataToText;
        private DevComponents.DotNetBar.ButtonItem btnExportSheetSetDataToExcel;

        private DevComponents.DotNetBar.ButtonItem btnCreateGridReport;
        private DevComponents.DotNetBar.ButtonItem btnReportPreview;
        private DevComponents.DotNetBar.ButtonItem btnImportSheetDataFromText;
        private DevComponents.DotNetBar.ButtonItem btnImportSheetDataFromExcel;

        private DevComponents.DotNetBar.ButtonItem btnImportSheetSetDataFromText;
        private DevComponents.DotNetBar.ButtonItem btnImportSheetSetDataFromExcel;
        private DevComponents.DotNetBar.CheckBoxItem chkCheckOutAll;
        #endregion " UI Generated controls "

        #region " Other variables"

        /// <summary>
        /// Set on each selection change: true when at most one node was selected, since the column
        /// widths are then stored.
        /// </summary>
        public bool bSaveGridWidth = false;
        /// <summary>
        /// False while advTree1_BeforeNodeSelect handles pending edits, and true once it has
        /// finished with them.
        /// </summary>
        private bool IsInProcess = false;
        /// <summary>
        /// Its tables are cleared when the user discards edits with No.
        /// </summary>
        private System.Data.DataSet dtsFirstGrid = new System.Data.DataSet();
        /// <summary>
        /// Modal apply prompt. Its bDontShowAgain, bYes and bNo fields decide between showing it,
        /// saving and discarding.
        /// </summary>
        private frmApplyAlert frmApplyAlert;
        #endregion " Other variables"



        #region "Events & Methods"

        // Keeps the "check out all" state in bCheckOutAllChecked
        private void chkCheckOutAll_CheckedChanged(object sender, DevComponents.DotNetBar.CheckBoxChangeEventArgs e)
        {
            try
            {
                // Mirrors the checkbox into bCheckOutAllChecked. Any exception is ignored and the
                // field keeps its previous value.
                if (this.chkCheckOutAll.Checked)
                {
                    bCheckOutAllChecked = true;
                }
                else
                {
                    bCheckOutAllChecked = false;
                }
            }
            catch
            {
            }
        }

        // Saves the properties (subset, standard and customized subset) when the sheet is de-selected in the tree
        private void advTree1_AfterNodeDeselect(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            try
            {
                // With several nodes still selected nothing is saved here. With bCheck set, saving
                // waits until exactly one node remains selected.
                if (advTree1.SelectedNodes.Count > 1)
                    return;
                else if (bCheck && (advTree1.SelectedNodes.Count != 1))
                    return;
                else
                {
                    // The lists are cleared only after SaveGridValues returns, so during the save
                    // they still hold the previous selection.
                    SaveGridValues();

                    arrSelectedNodes.Clear();
                    arrSelectedSheetIDs.Clear();

                    foreach (DevComponents.AdvTree.Node temp in advTree1.SelectedNodes)
                    {
                        // Only nodes with ImageIndex 2 or 14 are collected; other node kinds in
                        // the selection are skipped.
                        if (temp.ImageIndex == 2 || temp.ImageIndex == 14)
                        {
                            TreeTagItem l_objtag = new TreeTagItem();
                            l_objtag = (TreeTagItem)temp.Tag;

                            if (!arrSelectedNodes.Contains(l_objtag.UniqueId))
                            {
                                arrSelectedNodes.Add(l_objtag.DisplayValue);
                                arrSelectedSheetIDs.Add(l_objtag.UniqueId);
                            }
                        }
                    }

                    // Reset so that the next deselect saves without waiting for a single
                    // selection.
                    bCheck = false;
                }
            }
            catch (Exception ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_AfterNodeDeselect(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        //------------------------------------------------------------------------
        //Mothod Name   :   advTree1_BeforeNodeSelect
        //Returns       :   Nothing
        //Usage         :   Called when ever node is selected in the Tree
        //--------------------------------------------------------------------
        private void advTree1_BeforeNodeSelect(object sender, DevComponents.AdvTree.AdvTreeNodeCancelEventArgs e)
        {
            // The handler never sets e.Cancel, so the new node is selected whichever branch runs,
            // including the Cancel path.
            int GridX = 0, GridY = 0;

            // Forces a full garbage collection on every selection change, before any grid work.
            System.GC.Collect();

            try
            {
                // The scroll position is taken first and restored in finally, so the tree stays
                // where it was after dialogs, saves or grid clearing. Focus then returns to the
                // tree.
                GridX = advTree1.AutoScrollPosition.X;
                GridY = advTree1.AutoScrollPosition.Y;

                // Column widths are stored through setGridColumnWith for all eight grids only when
                // at most one node is selected. With a multi-selection bSaveGridWidth is false and
                // no widths are stored.
                if (advTree1.SelectedNodes.Count > 1)
                    bSaveGridWidth = false;
                else
                {
                    bSaveGridWidth = true;
                    setGridColumnWith(gridControl1);
                    setGridColumnWith(gridControl2);
                    setGridColumnWith(gridSheetCreation);
                    setGridColumnWith(gridSheetCustomProp);
                    setGridColumnWith(gridSheetSetCustomProp);
                    setGridColumnWith(gridSheetSetProp);
                    setGridColumnWith(gridProjectControl);
                    setGridColumnWith(gridSubsetProperties);
                }

                // This static setting turns off the WinForms cross-thread check for every control
                // in the process, not only this form.
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;

                // The prompt can appear only if some grid holds rows and at least one of the
                // listed leave flags shows an edit.
                if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0 || gridSheetSetProp.DataRows.Count > 0 || gridProjectControl.DataRows.Count > 0 || gridSheetCustomProp.DataRows.Count > 0 || gridSheetCreation.DataRows.Count > 0 || gridSheetSetCustomProp.DataRows.Count > 0 || gridSubsetProperties.DataRows.Count > 0)
                {
                    if (bFirstGridLeave || bSecondGridLeave || bSheetSetLeave || bProjControlLeave || bSheetCustomLeave || bSheetcreationleave || bSubsetLeave || bSheetSetCustomLeave)
                    {
                        // IsInProcess is false while the prompt and save run and becomes true
                        // afterwards. The Cancel path returns early and leaves it false.
                        IsInProcess = false;

                        // A subset edit is asked here too, while the subset is still selected, so Yes
                        // saves it to that subset (showing a subset sets bCheck).
                        if (!bCheck || IsMultiNodeSelected || bSubsetLeave)
                        {
                            // The dialog is shown only when the user has not chosen to hide the
                            // alert and the read-only hide flag is off.
                            if (frmApplyAlert.bDontShowAgain == false && bReadOnlyAlertHide == false)
                            {
                                frmApplyAlert.ShowDialog();
                                bAlertShowed = true;

                                // Marks that the alert was already shown here, so that it is not
                                // popped once more when the properties editor is rechecked
                                bBeforeNodeSelectAlertShowed = true;

                                // bYes and bNo are read after the modal dialog closes. Any other
                                // combination changes nothing, so the edit flags stay set and the
                                // user is asked again on the next selection.
                                if (frmApplyAlert.bYes == true && frmApplyAlert.bNo == false)
                                {
                                    // check whether layouts are visible & if the alert is displayed when editing layout properties and when user clicks
                                    //YES, the sheet properties should be saved even if the Apply button becomes disabled since user is already trying to edit
                                    //another sheet's properties

                                    if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                                    {
                                        // With an empty layout name and Cancel enabled, Yes runs
                                        // the Cancel click instead of saving. The early return
                                        // still runs finally, which restores the scroll position
                                        // and focus.
                                        BtnCancel_Click(new object(), new EventArgs());
                                        return;
                                    };


                                    // Saves every grid's properties, then clears all eight edit
                                    // flags so the next selection does not ask again.
                                    SaveAllProperties(false);
                                    bAlertShowed = true;
                                    bFirstGridLeave = bSecondGridLeave = bSheetSetLeave = bProjControlLeave = bSheetCustomLeave = bSheetSetCustomLeave = bSubsetLeave = bSheetcreationleave = false;
                                }
                                else if (frmApplyAlert.bYes == false && frmApplyAlert.bNo == true)
                                {
                                    // The user clicked NO: the edits are undone in the UI only
                                    bAlertShowed = false;
                                    bFirstGridLeave = bSecondGridLeave = bSheetSetLeave = bProjControlLeave = bSheetCustomLeave = bSheetSetCustomLeave = bSubsetLeave = bSheetcreationleave = false;

                                    // Clears the dataset in the UI
                                    try
                                    {
                                        // Clearing only the UI copy of the first grid's data
                                        // leaves nothing saved for the discarded edits.
                                        if (dtsFirstGrid.Tables.Count != 0)
                                            dtsFirstGrid.Tables.Clear();
                                    }
                                    catch { }

                                    // Both handlers are detached while DataSource is set to null,
                                    // so unbinding does not fire CurrentCellChanged or
                                    // SelectedRowsChanged. They are then attached again.
                                    gridControl2.CurrentCellChanged -= new EventHandler(gridControl2_CurrentCellChanged);
                                    gridControl2.SelectedRowsChanged -= new EventHandler(gridControl2_SelectedRowsChanged);
                                    gridControl2.DataSource = null;
                                    gridControl2.CurrentCellChanged += new EventHandler(gridControl2_CurrentCellChanged);
                                    gridControl2.SelectedRowsChanged += new EventHandler(gridControl2_SelectedRowsChanged);

                                    // Clears the layout of gridControl1
                                    try
                                    {
                                        // Rows and columns are cleared with both handlers
                                        // detached. On failure the error is logged and also shown
                                        // in a message box, and finally attaches both handlers
                                        // again.
                                        gridControl1.CurrentCellChanged -= new EventHandler(gridControl1_CurrentCellChanged);
                                        gridControl1.SelectedRowsChanged -= new EventHandler(gridControl1_SelectedRowsChanged);

                                        gridControl1.DataRows.Clear();
                                        gridControl1.Columns.Clear();
                                    }
                                    catch (Exception x)
                                    {
                                        AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_BeforeNodeSelect():Unable to Clear GridControl1: ", x.Source + " ==> " + x.Message + " ==> " + x.StackTrace + " ==> END ");
                                        DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: advTree1_BeforeNodeSelect():Unable to Clear GridControl1: -> " + x.Message + Environment.NewLine + x.StackTrace);

                                    }
                                    finally
                                    {
                                        gridControl1.CurrentCellChanged += new EventHandler(gridControl1_CurrentCellChanged);
                                        gridControl1.SelectedRowsChanged += new EventHandler(gridControl1_SelectedRowsChanged);
                                    }

                                    // Repaints the now empty first grid.
                                    gridControl1.Refresh();
                                }
                            }
                            else if (frmApplyAlert.bDontShowAgain == true && bReadOnlyAlertHide == false)
                            {
                                // check whether layouts are visible & if the alert is displayed when editing layout properties and when user clicks
                                //YES, the sheet properties should be saved even if the Apply button becomes disabled since user is already trying to edit
                                //another sheet's properties
                                if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                                {
                                    BtnCancel_Click(new object(), new EventArgs());
                                    return;
                                };
                                // With the alert hidden by the user, edits are saved without
                                // asking, under a wait cursor that is reset right after the save.
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                                SaveAllProperties(false);

                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                                bAlertShowed = true;
                                // The same flag reset as after Yes, so the silent save does not
                                // repeat on the next selection.
                                bFirstGridLeave = bSecondGridLeave = bSheetSetLeave = bProjControlLeave = bSheetCustomLeave = bSheetSetCustomLeave = bSubsetLeave = bSheetcreationleave = false;


                            }
                        }
                        // Reached after any branch except the Cancel return, including when no
                        // prompt or save ran.
                        IsInProcess = true;
                    }
                }
            }
            catch (Exception ex)
            { AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_BeforeNodeSelect(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END "); }
            finally
            {
                // Restored even after an exception or the early return.
                advTree1.AutoScrollPosition = new System.Drawing.Point(GridX, GridY);
                advTree1.Focus();
            }
        }

        #endregion " Events & Methods "
    }
}
