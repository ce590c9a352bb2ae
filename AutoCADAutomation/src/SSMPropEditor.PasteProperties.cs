/*
 * Pastes property values that were copied earlier into the form's property grids and into the
 * loaded sheet-set data, then rebuilds the tree and the right-hand panels. The click handler has
 * two paths. When bCopyButtonPressed is false, it needs the GridValuesToBePasted registry key and
 * writes the static DataTables held on clsCopyAndPasteProperties straight into the grids, matching
 * rows by name. Otherwise it calls clsCopyAndPasteProperties.PasteProperties, clears and rebuilds
 * the tree from Doc, refills the grids for the new selection, and restores scroll position,
 * selection and collapsed nodes. Around each programmatic grid or tree update, event handlers are
 * detached and then reattached. The drag helpers walk child nodes by UniqueId and collect the
 * dragged nodes into a dictionary keyed by the last comma-separated part of each node's text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Microsoft.Win32;
using Xceed.Grid;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using DevComponents.DotNetBar.Controls;
using Xceed.Grid.Reporting;
using Autodesk.Connectivity;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using DevComponents.DotNetBar;
using System.Windows;
using System.Diagnostics;
using OfficeOpenXml.FormulaParsing.Excel.Operators;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region BUTTON-PASTEPROPERTIES

		/// <summary>
		/// btnPasteProperties_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void btnPasteProperties_Click(object sender, EventArgs e)
        {
            // Any exception not caught locally ends in the outer catch, which shows the message
            // and logs it. Examples are indexing an empty SelectedNodes or the first AcSmSheetSet
            // match, or a missing registry value.
            try
            {
                bool bSaveNeeded = true;

                //To find the sheetset node
                XmlNodeList SheetSetName = Doc.SelectNodes(".//AcSmSheetSet");

                //To find the subset nodes
                XmlNodeList SubsetName = null;
                // The descendant axis also finds subsets nested inside other subsets, so names at
                // every depth are collected.
                SubsetName = Doc.SelectNodes(".//AcSmSheetSet//AcSmSubset");
                string strRootSheetSetName = string.Empty; List<string> lstSubsetNames = new List<string>();
                // Only the first AcSmSheetSet match is read. If there is no such node, the [0]
                // index throws. The first AcSmProp whose propname is "Name" in any case supplies
                // the name, taken as InnerXml.
                foreach (XmlNode xnd in SheetSetName[0].SelectNodes("AcSmProp"))
                {
                    if (xnd.Attributes["propname"].Value.Equals("Name", StringComparison.OrdinalIgnoreCase))
                    {
                        strRootSheetSetName = xnd.InnerXml; break;
                    }    
                }
                // Each subset adds at most one name because of the break. Two subsets with the
                // same name both stay in the list.
                foreach (XmlNode item in SubsetName)
                {
                    foreach (XmlNode xnd in item.SelectNodes("AcSmProp"))
                    {
                        if (xnd.Attributes["propname"].Value.Equals("Name", StringComparison.OrdinalIgnoreCase))
                        {
                            lstSubsetNames.Add(xnd.InnerXml); break;
                        }
                    }
                }
                if (advTree1.SelectedNodes.Count > 0)
                {
                    foreach (DevComponents.AdvTree.Node dseg in advTree1.SelectedNodes)
                    {
                        // Every comma is removed from the node text before comparing, so a node
                        // reading "Set, A" is compared as "Set A". The root-name test ignores
                        // case, but the subset-list Contains below is case-sensitive.
                        if (strRootSheetSetName.Equals((dseg.ToString().Replace(",", "").Trim()), StringComparison.OrdinalIgnoreCase))
                        {
                            bSaveNeeded = true;
                            break;
                        }
                        else if (lstSubsetNames.Contains(dseg.ToString().Replace(",", "").Trim()))
                        {
                            bSaveNeeded = true;
                            break;
                        }
                    }
                }
                //Condition To Check Root Node Is Selected
                if (bSaveNeeded == false)
                {
                    return;
                }

                //Expand/Collapse
                List<string> lstExpandCollapseStatus = new List<string>();
                // The walk starts at the first root node but advances before testing, so that root
                // node is never recorded. NextVisibleNode skips children of collapsed parents.
                // Only collapsed nodes with ImageIndex 1 are kept, by UniqueId, for
                // MaintainTreeExpandStatus.
                DevComponents.AdvTree.Node advTreenode = advTree1.Nodes[0];
                while (advTreenode != null)
                {
                    advTreenode = advTreenode.NextVisibleNode;
                    if (advTreenode != null && advTreenode.ImageIndex == 1 && advTreenode.Expanded == false)
                    {
                        lstExpandCollapseStatus.Add(((TreeTagItem)advTreenode.Tag).UniqueId.ToString());
                    }
                }
                //Nodes Position
                int hPos = advTree1.AutoScrollPosition.X;
                //First get position
                int vPos = advTree1.AutoScrollPosition.Y;

                GC.Collect();

                #region COPY -> PASTE PROPERTIES

                /*
                * Show alert "Yes or No" to Paste Property
                *      Get the previously copied tables
                *      Set the values back to the respective property grids
                */
                bool bSameFilesFolders = false; //IDW00-1: Copy Properties To Another File
                // The root node's trimmed display value identifies the target sheet set. It is
                // compared with the FromDSTName stored beside the copied values.
                string sFromDSTName = ((TreeTagItem)advTree1.Nodes[0].Tag).DisplayValue.Trim().ToString();
                // If the subkey exists and its FromDSTName equals the target name, source and
                // target are treated as the same. In that case the confirmation below is skipped.
                RegistryKey registrySubKey5 = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\GridValuesToBePasted");
                if (registrySubKey5 != null && registrySubKey5.GetValue("FromDSTName").ToString() == sFromDSTName)
                {
                    bSameFilesFolders = true;
                }

                // This branch always returns at its end. The paste-and-reload path further down
                // therefore runs only when bCopyButtonPressed is true.
                if (bCopyButtonPressed == false)
                {
                    // A missing subkey means nothing was copied yet. The user is told to copy
                    // first, and nothing changes.
                    if (Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\GridValuesToBePasted") == null)
                    {
                        MessageBoxEx.Show(m_ResourceManager.GetString("CopyItemsFirst"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    try
                    {
                        // File.Copy without overwrite throws when the target exists, so the old
                        // temp copy is removed first. A failed delete is ignored.
                        if (File.Exists(Path.GetTempPath() + "temp_DST.xml"))
                            File.Delete(Path.GetTempPath() + "temp_DST.xml");
                    }
                    catch
                    {
                    }
                    //copy the file
                    try
                    {
                        // A failed copy is swallowed, and pasting continues without the temp file.
                        File.Copy(xmlpath, Path.GetTempPath() + "temp_DST.xml");
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }

                    if (bSameFilesFolders == false)
                    {
                        // Cancel is the default button. Both No and Cancel return before any grid
                        // value changes.
                        if (MessageBoxEx.Show(m_ResourceManager.GetString("PastePropertySheetset"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) != DialogResult.Yes)
                        {
                            return;
                        }
                        bIsPasteBtnClicked = true;
                    }
                    // CreateNewTagsToPasteProperties runs before any value is written into the
                    // grids below.
                    CreateNewTagsToPasteProperties();

                    //SheetProp
                    if (clsCopyAndPasteProperties.dtProjectControl != null && clsCopyAndPasteProperties.dtProjectControl.Rows.Count > 0)
                    {
                        // Each copied row is matched by its column-0 name against cell 0 of every
                        // grid row. There is no break, so every matching row is set. For example,
                        // a copied row ("Client", "X") writes "X" into cell 1 of each row whose
                        // cell 0 reads "Client".
                        for (int i = 0; i < clsCopyAndPasteProperties.dtProjectControl.Rows.Count; i++)
                        {
                            for (int j = 0; j < gridProjectControl.DataRows.Count; j++)
                            {
                                if (clsCopyAndPasteProperties.dtProjectControl.Rows[i][0].ToString().Equals(gridProjectControl.DataRows[j].Cells[0].Value.ToString()))
                                {
                                    gridProjectControl.DataRows[j].Cells[1].Value = clsCopyAndPasteProperties.dtProjectControl.Rows[i][1].ToString();
                                }
                            }
                        }
                    }
                    //SheetProp
                    if (clsCopyAndPasteProperties.dtSheetCreation != null && clsCopyAndPasteProperties.dtSheetCreation.Rows.Count > 0)
                    {
                        // Uses the same name-to-row matching as the project-control grid, and
                        // again updates every matching row.
                        for (int i = 0; i < clsCopyAndPasteProperties.dtSheetCreation.Rows.Count; i++)
                        {
                            for (int j = 0; j < gridSheetCreation.DataRows.Count; j++)
                            {
                                if (clsCopyAndPasteProperties.dtSheetCreation.Rows[i][0].ToString().Equals(gridSheetCreation.DataRows[j].Cells[0].Value.ToString()))
                                {
                                    gridSheetCreation.DataRows[j].Cells[1].Value = clsCopyAndPasteProperties.dtSheetCreation.Rows[i][1].ToString();
                                }
                            }
                        }
                    }

                    //SheetSet Prop
                    if (clsCopyAndPasteProperties.dtSheetSetProp != null && clsCopyAndPasteProperties.dtSheetSetProp.Rows.Count > 0)
                    {
                        // Uses the same matching for the sheet-set property grid. Copied names
                        // with no grid row are ignored.
                        for (int i = 0; i < clsCopyAndPasteProperties.dtSheetSetProp.Rows.Count; i++)
                        {
                            for (int j = 0; j < gridSheetSetProp.DataRows.Count; j++)
                            {
                                if (clsCopyAndPasteProperties.dtSheetSetProp.Rows[i][0].ToString().Equals(gridSheetSetProp.DataRows[j].Cells[0].Value.ToString()))
                                {
                                    gridSheetSetProp.DataRows[j].Cells[1].Value = clsCopyAndPasteProperties.dtSheetSetProp.Rows[i][1].ToString();
                                }
                            }
                        }
                    }
                    //Subset Prop
                    if (clsCopyAndPasteProperties.dtSubsetProperties != null && clsCopyAndPasteProperties.dtSubsetProperties.Rows.Count > 0)
                    {
                        // Unlike the grids above, only the first subset row with the copied name
                        // is updated, because of the break.
                        for (int i = 0; i < clsCopyAndPasteProperties.dtSubsetProperties.Rows.Count; i++)
                        {
                            string strCopyPropName = clsCopyAndPasteProperties.dtSubsetProperties.Rows[i][0].ToString();
                            string strCopyPropValue = clsCopyAndPasteProperties.dtSubsetProperties.Rows[i][1].ToString();

                            foreach (Xceed.Grid.DataRow row in gridSubsetProperties.DataRows)
                            {
                                if (row.Cells[0].Value.ToString() == strCopyPropName)
                                {
                                    row.Cells[1].Value = strCopyPropValue;
                                    break;
                                }//if
                            }//foreach
                        }//for
                    }//if :subset

                    // This needs at least one selected node, or the index throws into the outer
                    // catch. The selection is replaced by a Copy of the first selected node, which
                    // is then scrolled into view.
                    var node = advTree1.SelectedNodes[0].Copy();
                    advTree1.SelectedNodes.Clear();
                    advTree1.SelectedNodes.Add(node);

                    node.EnsureVisible();

                    // Collapsed nodes are restored from the list built before anything changed.
                    MaintainTreeExpandStatus(lstExpandCollapseStatus);
                    return;
                }
                // The browsed file path is recorded as the paste destination before
                // PasteProperties runs.
                clsCopyAndPasteProperties.strDstPathNamePaste = strBrowsedFiledPath;
                #endregion

                #region PASTING PROPERTIES TO INTERMEDIATE GRIDS

                if (advTree1.SelectedNodes.Count > 0)
                {
                    // The live tree is shared with clsCopyAndPasteProperties so it can reach the
                    // nodes during the paste.
                    clsCopyAndPasteProperties.advTreeCopyPaste = advTree1;
                    // arlSelectedSheets keeps the Node objects from before the rebuild. They are
                    // still used after advTree1.Nodes is cleared below.
                    arlSelectedSheets.Clear();
                    foreach (DevComponents.AdvTree.Node item in advTree1.SelectedNodes)
                    {
                        //Copying
                        arlSelectedSheets.Add(item);
                    }

                    // The extra confirmation comes only when more than one node is selected.
                    // Declining returns before anything is pasted.
                    if (arlSelectedSheets.Count > 1)
                    {
                        if (MessageBoxEx.Show(m_ResourceManager.GetString("PasteAllSheets"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    // A paste is considered only when at least one of the eight grids has rows.
                    // Otherwise the code goes straight to the reload.
                    if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0 || gridSheetSetProp.DataRows.Count > 0 || gridProjectControl.DataRows.Count > 0 || gridSheetCustomProp.DataRows.Count > 0 || gridSheetCreation.DataRows.Count > 0 || gridSheetSetCustomProp.DataRows.Count > 0 || gridSubsetProperties.DataRows.Count > 0)
                    {
                        // There are three outcomes. When neither flag suppresses it, the dialog is
                        // shown: Yes pastes and No only clears bAlertShowed. With "don't show
                        // again" set, it pastes without asking. With bReadOnlyAlertHide true,
                        // nothing is pasted.
                        if (frmApplyAlert.bDontShowAgain == false && bReadOnlyAlertHide == false)
                        {
                            frmApplyAlert.ShowDialog();
                            bAlertShowed = true;
                            if (frmApplyAlert.bYes == true && frmApplyAlert.bNo == false)
                            {
                                // PasteProperties receives the current dtsData. The form replaces
                                // dtsData with a new DataSet later in this method.
                                clsCopyAndPasteProperties.PasteProperties(Doc, dtsData, gridSheetCustomProp, gridSheetSetCustomProp, gridControl1, gridControl2, gridSubsetProperties);
                                bAlertShowed = true;
                            }
                            else if (frmApplyAlert.bYes == false && frmApplyAlert.bNo == true)
                            {
                                bAlertShowed = false;
                            }
                        }
                        else if (frmApplyAlert.bDontShowAgain == true && bReadOnlyAlertHide == false)
                        {
                            clsCopyAndPasteProperties.PasteProperties(Doc, dtsData, gridSheetCustomProp, gridSheetSetCustomProp, gridControl1, gridControl2, gridSubsetProperties);
                            bAlertShowed = true;
                        }
                    }

                    //In case of multiple Pasting, import pasted nodes to the list
                    Cursor.Current = Cursors.WaitCursor;

                    advTree1.Refresh();

                    #endregion

                    #region Reload Tree And Grids
                    //Clear existing Nodes in AdvTree and Hash IDs List
                    try
                    {
                        // Clears the tree and every list and hash built from its nodes, so
                        // CheckChildren repopulates them without stale entries. Errors here are
                        // ignored.
                        advTree1.Nodes.Clear();
                        arrAllNodesinTreeview.Clear();
                        arrSheetIds.Clear();
                        arrSheetNames.Clear();
                        arrSubsets.Clear();
                        hsh.Clear();
                    }
                    catch
                    {

                    }

                    // The XmlNode indexer returns the first child element named AcSmDatabase. If
                    // there is none it is null, and ChildNodes throws into the outer catch.
                    XmlNodeList forSSTree = Doc["AcSmDatabase"].ChildNodes;
                    arlAllShees.Clear();
                    // BeginUpdate and EndUpdate hold off repainting while CheckChildren adds the
                    // whole node hierarchy.
                    advTree1.BeginUpdate();
                    CheckChildren(forSSTree, null);
                    advTree1.EndUpdate();

                    try
                    {
                        if (advTree1.HScrollBar != null && advTree1.HScrollBar.Visible)
                        {
                            advTree1.HScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
                        }
                    }
                    catch
                    { }

                    // These selection lists are cleared here and refilled only in the sheet branch
                    // further down.
                    arrSelectedNodes.Clear();
                    arrSelectedSheetIDs.Clear();
                    ArrSelSheetText.Clear();//selectedsheetText
                    ArrAllSheetTextinSubset.Clear();
                    try
                    {
                        // Detaching keeps the cell and selection handlers from firing while both
                        // grids are emptied. The finally reattaches them even if clearing fails,
                        // so each handler is attached once.
                        gridControl1.CurrentCellChanged -= gridControl1_CurrentCellChanged;
                        gridControl1.SelectedRowsChanged -= gridControl1_SelectedRowsChanged;

                        gridControl2.CurrentCellChanged -= gridControl2_CurrentCellChanged;
                        gridControl2.SelectedRowsChanged -= gridControl2_SelectedRowsChanged;

                        gridControl2.DataSource = null;
                        try
                        {
                            if (dtsFirstGrid.Tables.Count != 0)
                                dtsFirstGrid.Tables.Clear();
                        }
                        catch
                        {
                        }
                        try
                        {
                            gridControl1.DataRows.Clear();
                            gridControl1.Columns.Clear();
                        }
                        catch (Exception ex1)
                        {
                            // A failure to clear gridControl1 is logged and shown, but the reload
                            // continues.
                            AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnPasteProperties_Click():Unable to Clear GridControl1: ", (ex1.Source + " ==> " + ex1.Message + " ==> " + ex1.StackTrace + " ==> END "));
                            MessageBoxEx.Show("Error Occured: btnPasteProperties_Click():Unable to Clear GridControl1: -> " + ex1.Message + Environment.NewLine + ex1.StackTrace);
                        }

                        gridControl1.Refresh();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        gridControl1.CurrentCellChanged += gridControl1_CurrentCellChanged;
                        gridControl1.SelectedRowsChanged += gridControl1_SelectedRowsChanged;

                        gridControl2.CurrentCellChanged += gridControl2_CurrentCellChanged;
                        gridControl2.SelectedRowsChanged += gridControl2_SelectedRowsChanged;
                    }

                    // Fresh DataSets replace the old ones, so later grid fills start empty.
                    dtsData = new DataSet();
                    dtstempDtCollection = new DataSet();

                    // The sheet-set panels are shown only when exactly one node is selected after
                    // the rebuild and it has ImageIndex 0. Every other selection goes to the sheet
                    // branch.
                    if (advTree1.SelectedNodes.Count == 1 && advTree1.SelectedNode.ImageIndex == 0)
                    {
                        grpRight.Visible = true;
                        WindowsPanelSheetSetProp.Visible = true;
                        panelSheetSetProp.Visible = true;
                        WindowsPanelSheetProp.Visible = false;

                        // gridControl2_Resize is detached only while the sheet custom panel is
                        // hidden, so the visibility change does not run it.
                        gridControl2.Resize -= new EventHandler(gridControl2_Resize);
                        WindowsPanelSheetCustom.Visible = false;
                        gridControl2.Resize += new EventHandler(gridControl2_Resize);

                        grpSheetCustomProperties.Visible = false;
                        grpSheetProperties.Visible = false;

                        panelSheetSetProp.Dock = System.Windows.Forms.DockStyle.Fill;
                        SheetSetPropertiesHeightSet();

                        //SheetProp
                        gridSheetSetProp.DataRows.Clear();
                        gridProjectControl.DataRows.Clear();
                        gridSheetCustomProp.DataRows.Clear();
                        gridSheetCreation.DataRows.Clear();
                        gridSheetSetCustomProp.DataRows.Clear();

                        // The path is replaced only by a non-empty browsed path. Otherwise
                        // clsShowSHeetSetProperties keeps its earlier value.
                        if (!string.IsNullOrEmpty(strBrowsedFiledPath))
                        {
                            clsShowSHeetSetProperties.strDstPathName = strBrowsedFiledPath;
                        }
                        // Each -= in this block is paired with a += in the finally. An unpaired +=
                        // would attach a handler twice, making it run twice per event.
                        try
                        {
                            //Event handlers detached to prevent an infinite loop while the grids are filled
                            ((Xceed.Grid.CellRow)dataRow6).CellValueChanged -= new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
                            ((Xceed.Grid.CellRow)dataRowTemplate2).CellValueChanged -= new System.EventHandler(this.dataRowTemplate2_CellValueChanged);

                            gridControl1.CurrentColumnChanged -= new System.EventHandler(this.gridControl1_CurrentColumnChanged);

                            gridSheetSetProp.Resize -= new System.EventHandler(this.gridSheetSetProp_Resize);
                            gridSheetSetProp.CurrentCellChanged -= new System.EventHandler(this.gridSheetSetProp_CurrentCellChanged);
                            gridSheetSetProp.CurrentRowChanged -= new System.EventHandler(this.gridSheetSetProp_CurrentRowChanged);

                            gridProjectControl.Resize -= new System.EventHandler(this.gridProjectControl_Resize);
                            gridProjectControl.CurrentCellChanged -= new System.EventHandler(this.gridProjectControl_CurrentCellChanged);
                            gridProjectControl.CurrentRowChanged -= new System.EventHandler(this.gridProjectControl_CurrentRowChanged);

                            gridSheetCustomProp.Resize -= new System.EventHandler(this.gridSheetCustomProp_Resize);
                            gridSheetCustomProp.CurrentCellChanged -= new System.EventHandler(this.gridSheetCustomProp_CurrentCellChanged);
                            gridSheetCustomProp.CurrentRowChanged -= new System.EventHandler(this.gridSheetCustomProp_CurrentRowChanged);

                            gridSheetCreation.Resize -= new System.EventHandler(this.gridSheetCreation_Resize);
                            gridSheetCreation.CurrentCellChanged -= new System.EventHandler(this.gridSheetCreation_CurrentCellChanged);
                            gridSheetCreation.CurrentRowChanged -= new System.EventHandler(this.gridSheetCreation_CurrentRowChanged);

                            gridSheetSetCustomProp.Resize -= new System.EventHandler(this.gridSheetSetCustomProp_Resize);
                            gridSheetSetCustomProp.CurrentCellChanged -= new System.EventHandler(this.gridSheetSetCustomProp_CurrentCellChanged);
                            gridSheetSetCustomProp.CurrentRowChanged -= new System.EventHandler(this.gridSheetSetCustomProp_CurrentRowChanged);

                            // Errors while filling the five grids are swallowed, so the grids can
                            // stay partly filled. The finally still reattaches every handler.
                            clsShowSHeetSetProperties.ShowSheetSetProperties(Doc, btnApply.Enabled, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp);
                        }
                        catch { }
                        finally
                        {
                            ((Xceed.Grid.CellRow)dataRow6).CellValueChanged += new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
                            ((Xceed.Grid.CellRow)dataRowTemplate2).CellValueChanged += new System.EventHandler(this.dataRowTemplate2_CellValueChanged);

                            gridControl1.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);

                            gridSheetSetProp.Resize += new System.EventHandler(this.gridSheetSetProp_Resize);
                            gridSheetSetProp.CurrentCellChanged += new System.EventHandler(this.gridSheetSetProp_CurrentCellChanged);
                            gridSheetSetProp.CurrentRowChanged += new System.EventHandler(this.gridSheetSetProp_CurrentRowChanged);

                            gridProjectControl.Resize += new System.EventHandler(this.gridProjectControl_Resize);
                            gridProjectControl.CurrentCellChanged += new System.EventHandler(this.gridProjectControl_CurrentCellChanged);
                            gridProjectControl.CurrentRowChanged += new System.EventHandler(this.gridProjectControl_CurrentRowChanged);

                            gridSheetCustomProp.Resize += new System.EventHandler(this.gridSheetCustomProp_Resize);
                            gridSheetCustomProp.CurrentCellChanged += new System.EventHandler(this.gridSheetCustomProp_CurrentCellChanged);
                            gridSheetCustomProp.CurrentRowChanged += new System.EventHandler(this.gridSheetCustomProp_CurrentRowChanged);

                            gridSheetCreation.Resize += new System.EventHandler(this.gridSheetCreation_Resize);
                            gridSheetCreation.CurrentCellChanged += new System.EventHandler(this.gridSheetCreation_CurrentCellChanged);
                            gridSheetCreation.CurrentRowChanged += new System.EventHandler(this.gridSheetCreation_CurrentRowChanged);

                            gridSheetSetCustomProp.Resize += new System.EventHandler(this.gridSheetSetCustomProp_Resize);
                            gridSheetSetCustomProp.CurrentCellChanged += new System.EventHandler(this.gridSheetSetCustomProp_CurrentCellChanged);
                            gridSheetSetCustomProp.CurrentRowChanged += new System.EventHandler(this.gridSheetSetCustomProp_CurrentRowChanged);
                        }

                        // WinForms labels treat a single "&" as a mnemonic marker, so doubling it
                        // shows a literal ampersand in the title.
                        string propertiesTitlevalue = ((TreeTagItem)advTree1.Nodes[0].Tag).DisplayValue.ToString().Replace("&", "&&");
                        lblSheetSetProperties.Text = m_ResourceManager.GetString("LabelSheetSetProperties") + " - " + propertiesTitlevalue;
                        ExpandLastColumnSheetShetRegion();
                    }
                    else
                    {
                        // The pre-rebuild nodes with ImageIndex 2 or 14 are taken. Their display
                        // value and UniqueId are appended together, so the same index in
                        // arrSelectedNodes and arrSelectedSheetIDs refers to the same node.
                        if (arlSelectedSheets.Count > 0)
                        {
                            foreach (DevComponents.AdvTree.Node item in arlSelectedSheets)
                            {
                                if (item.ImageIndex == 2 || item.ImageIndex == 14)
                                {
                                    TreeTagItem tag = new TreeTagItem();
                                    tag = (TreeTagItem)item.Tag;
                                    if (!arrSelectedNodes.Contains(tag.UniqueId))
                                    {
                                        arrSelectedNodes.Add(tag.DisplayValue);//SheetSetViews
                                        arrSelectedSheetIDs.Add(tag.UniqueId);
                                    }
                                }
                            }
                        }

                        if (arrSelectedNodes.Count >= 1)
                        {
                            // addsheetvalue runs only when at least one qualifying node was
                            // collected.
                            addsheetvalue();
                        }
                    }
                    #endregion
                }
                else
                {
                    // With no node selected nothing is pasted, and there is no selection to
                    // restore.
                    return;
                }

                //Final
                advTree1.AutoScrollPosition = new System.Drawing.Point(hPos, vPos);
                // The saved scroll offsets were reapplied on the line above, and focus goes back
                // to the tree before the selection is rebuilt.
                advTree1.Focus();
                List<DevComponents.AdvTree.Node> nodesListTag;
                nodesListTag = new List<DevComponents.AdvTree.Node>();
                // FindByTag searches the rebuilt tree. How many nodes it returns decides the
                // fallback selection below.
                nodesListTag = FindByTag();
                // The array is filled in the order of arlSelectedSheets, which the tree-reload
                // branch above has just filled.
                Node[] nodes = new Node[arlSelectedSheets.Count];

                // The method returned earlier when no node was selected, so arlSelectedSheets
                // holds at least one node here. That keeps nodes[0] below in range.
                int counter = arlSelectedSheets.Count;
                int index = 0;
                foreach (DevComponents.AdvTree.Node item in arlSelectedSheets)
                {
                    nodes[index++] = item;
                }

                // The multi-selection is put back only when the count is not 1 and gridControl1 is
                // empty. Select handlers are detached so AddRange does not run them once per node.
                if (counter != 1 && gridControl1 != null && gridControl1.DataRows.Count == 0)
                {

                    advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                    advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                    advTree1.SelectedNodes.AddRange(nodes);
                    advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                    advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);

                }

                //Keep the first selected item visible
                nodes[0].EnsureVisible();

                // If FindByTag finds nothing, the first root node is selected. If it finds exactly
                // one node and nothing is selected, that node is selected. Otherwise the current
                // selection stays.
                if (nodesListTag.Count == 0)
                {
                    advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                    advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                    advTree1.SelectedNode = advTree1.Nodes[0];
                    advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                    advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                }
                else if (nodesListTag.Count == 1 && advTree1.SelectedNodes.Count == 0)//DO NOT REMOVE==>IDW07
                {
                    advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                    advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                    advTree1.SelectedNode = nodesListTag[0];
                    advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                    advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                }
                // Both selection handlers are called once with null sender and args, after the
                // selection is final. They must therefore tolerate null arguments.
                advTree1_BeforeNodeSelect(null, null); advTree1_AfterNodeSelect_1(null, null);
                //expand all selected nodes
                MaintainTreeExpandStatus(lstExpandCollapseStatus);
            }
            catch (Exception ex1)
            {
                // The full exception text is shown first, then Source, Message and StackTrace are
                // logged.
                MessageBoxEx.Show("Error Occured: btnPasteProperties_Click() -> " + ex1.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnPasteProperties_Click(): ", (ex1.Source + " ==> " + ex1.Message + " ==> " + ex1.StackTrace + " ==> END "));
            }
        }
        #endregion BUTTON-PASTEPROPERTIES

        #region AdvTree Nodes With Tags to Find Parent Nodes

        /// <summary>
        /// FindByTag
        /// </summary>
        /// <returns></returns>
        private List<Node> FindByTag()
        {
            // FindRecursiveTag adds matches into this one list for every root node. On an
            // exception, the nodes found up to that point are still returned.
            List<Node> nodesList = new List<Node>();
            try
            {
                foreach (Node oNode in advTree1.Nodes)
                {
                    FindRecursiveTag(oNode, ref nodesList);
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: FindByTag() -> " + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->FindByTag(): ", (ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END "));
            }
            return nodesList;
        }

        /// <summary>
        /// Find_Parent_Node_By_Dragged_Node
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="strNode"></param>
        /// <param name="selectedHashNo"></param>
        private string Find_Parent_Node_By_Dragged_Node(DevComponents.AdvTree.Node treeNode, string strNode, string selectedHashNo)
        {
            List<string> xorValue = new List<string>();
            string finalValue_Hash = string.Empty;
            string draggedNodeParent = string.Empty;

            try
            {
                // Only the direct children of treeNode are checked. Deeper descendants are not
                // searched here.
                foreach (Node oChildNode in treeNode.Nodes)
                {

                    TreeTagItem tag = new TreeTagItem();
                    tag = (TreeTagItem)oChildNode.Tag;
                    xorValue.Add(tag.UniqueId);

                    // xorValue is cleared at the end of each pass, so element 0 is always the
                    // current child's UniqueId.
                    finalValue_Hash = xorValue[0].ToString();
                    if (string.IsNullOrEmpty(draggedNodeParent) && (finalValue_Hash == selectedHashNo))
                    {
                        // A child's Parent is treeNode itself, so the result is treeNode's text.
                        // For example, with child ids "A" and "B" and selectedHashNo "B", the
                        // second pass matches and returns treeNode's text. When no child matches,
                        // the result is an empty string.
                        draggedNodeParent = ((Node)oChildNode.Parent).ToString();

                        break;
                    }

                    xorValue.Clear();
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: Find_Parent_Node_By_Dragged_Node() -> " + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->Find_Parent_Node_By_Dragged_Node(): ", (ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END "));
            }
            return draggedNodeParent;
        }

        /// <summary>
        /// Drag_And_Drop_Find_Recursive_Tag
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="SelectedNode"></param>
        /// <param name="strNode"></param>
        /// <param name="selectedHashNo"></param>

        private void Drag_And_Drop_Find_Recursive_Tag(DevComponents.AdvTree.Node treeNode, ref Dictionary<string, string> SelectedNode, string strNode, string selectedHashNo)
        {
            // Exceptions are swallowed. Entries already added to SelectedNode and dSelectedHashID
            // stay in place.
            try
            {
                string sDN_Type = string.Empty;
                ///Use this recursion to find if all the dragged nodes are of same type(subset/sheet)
                if (_DragCount > 1)
                {
                    // The parent is looked up only while _DraggedNodeParent is empty. Later calls
                    // reuse the stored text.
                    if (string.IsNullOrEmpty(_DraggedNodeParent))
                        _DraggedNodeParent = Find_Parent_Node_By_Dragged_Node(treeNode, strNode, selectedHashNo);
                    FindRecursiveTag1(treeNode, ref SelectedNode, strNode, selectedHashNo);
                    To_Find_Dragged_Node_Is_SheetSet(treeNode.ToString(), ref sDN_Type);
                }//if end
                else//recursion else
                {
                    // _DragCount is set to 0 here, so every recursive call below also takes this
                    // branch. Entries are added only when _Tiltle, copied into value_name, is not
                    // empty.
                    _DragCount = 0; string key = string.Empty; string value_name = _Tiltle; string dragValue = string.Empty;
                    List<string> xorValue = new List<string>(); string finalValue_Hash = string.Empty;
                    if (string.IsNullOrEmpty(_DraggedNodeParent))
                        _DraggedNodeParent = Find_Parent_Node_By_Dragged_Node(treeNode, strNode, selectedHashNo);

                    foreach (Node oChildNode in treeNode.Nodes)
                    {
                        TreeTagItem tag = new TreeTagItem();
                        tag = (TreeTagItem)oChildNode.Tag;
                        xorValue.Add(tag.UniqueId);
                        // Because the list is cleared after each child, finalValue_Hash is always
                        // the current child's UniqueId.
                        finalValue_Hash = xorValue[0].ToString();

                        if (!string.IsNullOrEmpty(_DraggedNodeParent))
                        {
                            // Both tests use substring Contains. Every child of treeNode matches
                            // when treeNode's text contains the stored parent text, even if its
                            // own id differs from selectedHashNo.
                            if ((finalValue_Hash.Contains(selectedHashNo) || (((Node)oChildNode.Parent).ToString()).Contains(_DraggedNodeParent)))
                            {
                                To_Find_Dragged_Node_Is_SubSet(oChildNode.ToString(), ref dragValue);
                                // If the child is not found to be a subset, it is recorded with
                                // the _AcSmSheet value.
                                if (string.IsNullOrEmpty(dragValue))
                                    dragValue = _AcSmSheet;

                                if (oChildNode != null)
                                {
                                    // The key is the trimmed text after the last comma, so
                                    // "Subset, Details" gives "Details". Text without a comma is
                                    // used whole.
                                    string[] strArray = oChildNode.ToString().Split(',');
                                    key = strArray[strArray.Length - 1].Trim();
                                    if (!string.IsNullOrEmpty(value_name) && !string.IsNullOrEmpty(key))
                                    {
                                        // SelectedNode and dSelectedHashID are filled under the
                                        // same key, so the dragged type and the UniqueId can be
                                        // looked up together.
                                        if (!SelectedNode.ContainsKey(key))
                                        {
                                            SelectedNode.Add(key, dragValue);
                                            dSelectedHashID.Add(key, finalValue_Hash);
                                        }
                                        else
                                        {
                                            // bMsgBox counts duplicate keys. The message appears
                                            // only when the count reaches 1, so later duplicates
                                            // stay silent until bMsgBox is set back.
                                            bMsgBox++;
                                            if (bMsgBox == 1)
                                            {
                                                MessageBoxEx.Show(m_ResourceManager.GetString("SubsetWithSameName"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                IsSelectednode = false;
                                            }
                                            // The break ends the scan of this node's remaining
                                            // children, so they are neither recorded nor recursed
                                            // into.
                                            break;
                                        }//else
                                    }
                                    // dragValue is reset so the next child gets its own subset
                                    // check and does not inherit this one's type.
                                    dragValue = string.Empty;
                                }//if end
                            }//if (match found) end
                        }//Parent end
                        else
                        {
                            _DraggedNodeParent = string.Empty;
                        }
                        // The walk is depth-first. Every visited child is recursed into whether or
                        // not it matched.
                        Drag_And_Drop_Find_Recursive_Tag(oChildNode, ref SelectedNode, strNode, selectedHashNo);
                        xorValue.Clear();

                    }//foreach end
                }//recursion else end

            }//try
            catch (Exception)
            {
            }
        }//Recursion End
        #endregion AdvTree Nodes With Tags to Find Parent Nodes
    }
}
