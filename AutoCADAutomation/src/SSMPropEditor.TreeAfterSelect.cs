/*
 * Rebuilds the right-hand property panels whenever the selection in the sheet set tree changes,
 * covering the sheet set root, one or more subsets, one or more sheets, or a mix of these. The
 * handler first resets shared state: the selection lists, the datasets, and the grid rows and
 * columns. It then sorts the selected nodes by ImageIndex (0 root, 1 subset, 2 or 14 sheet),
 * prunes the selection and picks one display case. Two or more sheets have their XML properties
 * merged through GetCommonProperty and split between the first and second grids. A lone root fills
 * the five sheet set grids and restores panel expand states from the registry. Grid event handlers
 * are detached around each bulk change and reattached afterwards, and the finally block restores
 * the tree's scroll position and preview image.
 */
using Autodesk.Connectivity.WebServices;
using System;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Interfaces;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.VDF;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.VDF.Interfaces;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.VDF.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.Forms;
using AutoCADAutomation.All_Classes;
using Ookii.Dialogs;
using DevComponents.DotNetBar;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Net.Mail;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using System.IO.Compression;
using System.Drawing;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Editors;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using DevComponents.DotNetBar.SuperGrid;
using System.Linq;
using DevComponents.AdvTree;
using System.Xml.Linq;
using System.CodeDom.Compiler;
using System.Data;
using Microsoft.Win32;


using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;
using OfficeOpenXml.Style;
using DataRow = System.Data.DataRow;


namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region AfterNodeSelect Event for Tree1

        /// <summary>
        /// After Clicking single/Multiple Sheets( From 2nd Level Node) / A Subset( From 1st Level) / SheetSet( 1st Level node ) is Selected, this event triggers.
        /// properties related to the Single/Multiple Sheet Selected will be displayed(If Single node selected & same node is re-selected , this function will not get called.only SelectedValueChanging event executes)
        /// properties for subset are not displayed in Datagrid Control.
        /// </summary>
        /// <param name="sender">Method Object</param>
        /// <param name="e">EventArgs ( it should not be null )</param>
        public void advTree1_AfterNodeSelect_1(object sender, EventArgs e)
        {
            // Drag and drop is switched on before the bulk-selection check, so it is set even when
            // the rest of the handler is skipped.
            advTree1.DragDropEnabled = true;
            // While _isBulkSelecting is set, each selection change returns here, leaving the
            // grids, the preview and the selection lists exactly as they were.
            if (_isBulkSelecting)
                return;
            // The offsets start at zero, so if reading them throws, the finally block scrolls the
            // tree to the top-left corner.
            int x = 0, y = 0;
            System.GC.Collect();

            try
            {
                // The scroll position is captured before any grid or selection change, so the
                // finally block can restore this exact offset after the panels are rebuilt.
                x = advTree1.AutoScrollPosition.X;
                y = advTree1.AutoScrollPosition.Y;

                // Hide preview immediately when selection changes
                if (advTree1.SelectedNodes.Count > 1 && e != null)
                {
                    // A failure while clearing the image is ignored so that selection handling
                    // continues.
                    try { picturePreview.Image = null; } catch { }
                }
                // Load preview for single selected node in background (async) only for SSM sheets
                try
                {
                    // A preview needs exactly one selected node, and ShouldShowPreview decides
                    // whether that node gets one. Any other count clears the picture. The whole
                    // block swallows exceptions, so a preview failure never stops the property
                    // grids from being rebuilt.
                    if (advTree1.SelectedNodes.Count == 1)
                    {
                        var node = advTree1.SelectedNode;
                        if (ShouldShowPreview(node))
                        {
                            UpdatePreviewForNode(node);
                        }
                        else
                        {
                            picturePreview.Image = null;
                        }
                    }
                    else
                    {
                        // Multiple selection may mix different sheets; show none
                        picturePreview.Image = null;
                    }
                }
                catch { }

                // bSaveGridWidth stays false while the columns below are cleared and rebuilt. It
                // is set true again only after AssignGridWidth has run for every grid, so an
                // exception before that point leaves it false.
                bSaveGridWidth = false;

                // When bDSTChanged is set, Doc is reloaded from xmlpath so the XPath lookups and
                // property loaders below read the current file. The flag is then cleared, so the
                // reload happens once per change.
                if (bDSTChanged)
                {
                    Doc.Load(xmlpath);
                    bDSTChanged = false;
                }
                bTreeAfterSelect = false;
                bTreeAfterSelect = true;

                // These two calls run before the lists and grids are cleared below, while the
                // grids still hold the rows of the previous selection.
                SaveGridValues();
                GetCopyCheckBoxValues();
                Cursor.Current = Cursors.WaitCursor;

                // These shared lists are emptied before each rebuild. arrSelectedNodes and
                // arrSelectedSheetIDs are refilled only from the sheet nodes of the current
                // selection.
                arrSelectedNodes.Clear();
                arrSelectedSheetIDs.Clear();
                ArrAllSheetTextinSubset.Clear();
                ArrSelSheetText.Clear();
                // Both handlers are detached before DataSource is set to null, so clearing the
                // sheet custom grid does not fire them. Removal matches delegates by target and
                // method, so the new delegate instance removes the existing subscription before +=
                // adds one back.
                gridControl2.CurrentCellChanged -= new EventHandler(gridControl2_CurrentCellChanged);
                gridControl2.SelectedRowsChanged -= new EventHandler(gridControl2_SelectedRowsChanged);
                gridControl2.DataSource = null;
                gridControl2.CurrentCellChanged += new EventHandler(gridControl2_CurrentCellChanged);
                gridControl2.SelectedRowsChanged += new EventHandler(gridControl2_SelectedRowsChanged);

                try
                {
                    // dtsFirstGrid is emptied ahead of the rebuild, and any exception while
                    // clearing it is ignored.
                    if (dtsFirstGrid.Tables.Count != 0)
                    {
                        dtsFirstGrid.Tables.Clear();
                    }
                }
                catch { }
                try
                {
                    // gridControl1's handlers are detached while its rows and columns are removed.
                    // The finally block reattaches them whether or not clearing succeeds. A
                    // failure here is both logged and shown to the user in a message box.
                    gridControl1.CurrentCellChanged -= new EventHandler(gridControl1_CurrentCellChanged);
                    gridControl1.SelectedRowsChanged -= new EventHandler(gridControl1_SelectedRowsChanged);
                    gridControl1.DataRows.Clear();
                    gridControl1.Columns.Clear();
                }
                catch (Exception ex)
                {
                    string file = ex.ToString();
                    ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_AfterNodeSelect1():Unable to Clear GridControl1: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
                    DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: advTree1_AfterNodeSelect1():Unable to Clear GridControl1: -> " + ex.Message + Environment.NewLine + ex.StackTrace);
                }
                finally
                {
                    gridControl1.CurrentCellChanged += new EventHandler(gridControl1_CurrentCellChanged);
                    gridControl1.SelectedRowsChanged += new EventHandler(gridControl1_SelectedRowsChanged);
                }
                try
                {
                    // The five grids used for the sheet set root are emptied, and errors are
                    // ignored.
                    gridSheetSetProp.DataRows.Clear();
                    gridProjectControl.DataRows.Clear();
                    gridSheetCustomProp.DataRows.Clear();
                    gridSheetCreation.DataRows.Clear();
                    gridSheetSetCustomProp.DataRows.Clear();
                }
                catch { }
                gridControl1.Refresh();
                // Fresh DataSet instances replace dtsData and dtstempDtCollection, so nothing from
                // the previous selection stays in them.
                dtsData = new DataSet();
                dtstempDtCollection = new DataSet();
                // This flag makes the panel layout for case 2 or case 3 get set only once per pass
                // over the selected nodes. After the first subset or sheet sets it, later sheet
                // nodes only record their identifiers.
                bool shownSheetSetSustomPanel = false;

                // SubsetList collects sheet nodes (ImageIndex 2 or 14) and SheetSetList collects
                // subset nodes (ImageIndex 1). TreeList holds both kinds, and root nodes with
                // ImageIndex 0 go into none of them.
                List<DevComponents.AdvTree.Node> SubsetList = new List<DevComponents.AdvTree.Node>();
                List<DevComponents.AdvTree.Node> SheetSetList = new List<DevComponents.AdvTree.Node>();
                List<DevComponents.AdvTree.Node> TreeList = new List<DevComponents.AdvTree.Node>();

                foreach (DevComponents.AdvTree.Node nodSelectTree in advTree1.SelectedNodes)
                {
                    if (nodSelectTree.ImageIndex == 2 || nodSelectTree.ImageIndex == 14)  // check Higher level Image index is sheet or sheet reference
                    {
                        SubsetList.Add(nodSelectTree);       // if node is sheet, add node to sheet list
                        TreeList.Add(nodSelectTree);
                    }
                    else if (nodSelectTree.ImageIndex == 1)  // check Higher level Image index is sheet subset
                    {
                        SheetSetList.Add(nodSelectTree);   // if node is sheetsubset, add node to sheet set list
                        TreeList.Add(nodSelectTree);
                    }
                }
                // Both flags come from the selection as it was before the pruning loop below.
                // IsMixedSheetSubset needs at least one sheet and one subset, and IsAllSubsets
                // needs at least one subset and no sheet. For example, the root plus two subsets
                // gives SheetSetList 2, SubsetList 0 and TreeList 2, so IsAllSubsets is true
                // because the root is not counted.
                bool IsMixedSheetSubset = SubsetList.Count > 0 && SheetSetList.Count > 0;
                bool IsAllSubsets = SheetSetList.Count > 0 && SubsetList.Count == 0 && TreeList.Count == SheetSetList.Count;

                // This loop prunes the selection. With bNodeCheck clear, a later node whose Tag
                // equals the first selected node's Tag is removed and bNodeCheck is set. With
                // bNodeCheck already set, the last selected node is removed instead, and the flag
                // is cleared only if that node is the tree's first root node. Every removal is
                // followed by break, so enumeration never resumes over the changed collection and
                // at most one node is removed per call.
                int j = 0;
                foreach (DevComponents.AdvTree.Node nodSelectTree in advTree1.SelectedNodes)
                {
                    if (bNodeCheck)
                    {
                        if (advTree1.SelectedNodes[advTree1.SelectedNodes.Count - 1].Equals(advTree1.Nodes[0]))
                        {
                            bNodeCheck = false;
                        }
                        advTree1.SelectedNodes.Remove(advTree1.SelectedNodes[advTree1.SelectedNodes.Count - 1]);
                        break;
                    }
                    else
                    {
                        // The j check skips the first node, which would always match its own Tag.
                        // Equality is decided by the Tag object's own Equals.
                        if (!j.Equals(0) && advTree1.SelectedNodes[0].Tag.Equals(nodSelectTree.Tag))
                        {
                            advTree1.SelectedNodes.Remove(nodSelectTree);
                            // Setting bNodeCheck makes the next run of this handler drop the last
                            // selected node instead of comparing tags.
                            bNodeCheck = true;
                            break;
                        }
                    }
                    j++;
                }
                // A mix of sheets and subsets shows no property panel at all: every group and
                // panel is hidden, and both sheet grids and both selection lists are cleared.
                if (IsMixedSheetSubset)
                {
                    grpRight.Visible = false;
                    WindowsPanelSheetSetProp.Visible = false;
                    panelSheetSetProp.Visible = false;
                    grpSubsetProperties.Visible = false;
                    gridSubsetProperties.Visible = false;
                    WindowsPanelSheetProp.Visible = false;
                    grpSheetProperties.Visible = false;
                    grpSheetCustomProperties.Visible = false;
                    WindowsPanelSheetCustom.Visible = false;

                    gridControl2.DataSource = null;
                    gridControl1.DataRows.Clear();
                    gridControl1.Columns.Clear();
                    arrSelectedNodes.Clear();
                    arrSelectedSheetIDs.Clear();
                }
                else if (IsAllSubsets)
                {
                    // Multiple subset selection - show subset properties
                    ShowSubsetSelectionProperties(SheetSetList);
                }
                else
                {
                    // Otherwise each selected node picks its case. Case 1 runs only when exactly
                    // one node is selected and it has ImageIndex 0. Case 2 runs for each subset
                    // node and case 3 for each sheet node.
                    foreach (DevComponents.AdvTree.Node node in advTree1.SelectedNodes)
                    {
                        if (advTree1.SelectedNodes.Count == 1 && advTree1.SelectedNode.ImageIndex == 0)
                        {

                            #region Case 1 : sheetset Selected

                            // The sheet set root shows only panelSheetSetProp, which stacks the
                            // five expandable grids. Those grids are filled later, in the
                            // single-root block, once the selection is final.
                            grpRight.Visible = true;
                            grpSubsetProperties.Visible = false;
                            gridSubsetProperties.Visible = false;
                            lblSubsetProperties.Visible = false;
                            grpSheetCustomProperties.Visible = false;
                            grpSheetProperties.Visible = false;
                            WindowsPanelSheetSetProp.Visible = true;
                            panelSheetSetProp.Visible = true;
                            WindowsPanelSheetProp.Visible = false;
                            // gridControl2_Resize is detached while WindowsPanelSheetCustom is
                            // hidden, so the visibility change does not run it, and it is attached
                            // again right after.
                            gridControl2.Resize -= new EventHandler(gridControl2_Resize);
                            WindowsPanelSheetCustom.Visible = false;
                            gridControl2.Resize += new EventHandler(gridControl2_Resize);

                            panelSheetSetProp.Dock = DockStyle.Fill;
                            // Rows in all five sheet set grids are made selectable again.
                            // SheetSetPropertiesHeightSet then sizes the panels before they are
                            // stacked with Top docking.
                            gridSheetSetProp.DataRowTemplate.CanBeSelected = true;
                            gridProjectControl.DataRowTemplate.CanBeSelected = true;
                            gridSheetCustomProp.DataRowTemplate.CanBeSelected = true;
                            gridSheetCreation.DataRowTemplate.CanBeSelected = true;
                            gridSheetSetCustomProp.DataRowTemplate.CanBeSelected = true;
                            SheetSetPropertiesHeightSet();
                            expPanelSheetSet.Dock = DockStyle.Top;
                            expPanelProjectControl.Dock = DockStyle.Top;
                            expPanelSheetCustomProp.Dock = DockStyle.Top;
                            expPanelSheetCreation.Dock = DockStyle.Top;
                            // The last panel fills the remaining space only when panelSheetSetProp
                            // shows no vertical scroll bar; with a scroll bar it stacks at the top
                            // like the others. If filling leaves it zero pixels high, it is docked
                            // at Top instead.
                            if (panelSheetSetProp.VerticalScroll.Visible)
                            {
                                expPanelSheetSetCustomProp.Dock = DockStyle.Top;
                            }
                            else
                            {
                                expPanelSheetSetCustomProp.Dock = DockStyle.Fill;
                            }

                            if (expPanelSheetSetCustomProp.Height == 0)
                            {
                                expPanelSheetSetCustomProp.Dock = DockStyle.Top;
                            }
                            #endregion

                        }

                        else if (node.ImageIndex == 1)
                        {

                            #region CASE 2 : Subset Selected

                            // A subset hides the sheet set and sheet panels and gives the whole
                            // right group to gridSubsetProperties, labelled with the subset's
                            // DisplayValue.
                            grpRight.Visible = true;
                            WindowsPanelSheetSetProp.Visible = false;
                            panelSheetSetProp.Dock = DockStyle.Top;
                            panelSheetSetProp.Visible = false;
                            WindowsPanelSheetProp.Visible = false;
                            WindowsPanelSheetCustom.Visible = false;
                            grpSheetProperties.Visible = false;
                            grpSheetCustomProperties.Visible = false;
                            grpSubsetProperties.Visible = true;
                            grpSubsetProperties.Dock = DockStyle.Fill;
                            // The Tag is cast to TreeTagItem. A null Tag makes the DisplayValue
                            // read throw, which the outer catch logs, and the rest of the handler
                            // is then skipped.
                            TreeTagItem ttSub = (TreeTagItem)node.Tag;
                            lblSubsetProperties.Visible = true;
                            lblSubsetProperties.Text = "Subset Properties - " + ttSub.DisplayValue;
                            gridSubsetProperties.Visible = true;
                            gridSubsetProperties.Dock = DockStyle.Fill;
                            clsShowSubsetProperties objSubsetProperties = new clsShowSubsetProperties();

                            // ShowSubsetProperties gets Doc, the enabled state of btnApply, the
                            // subset's UniqueId and the grid to fill.
                            objSubsetProperties.ShowSubsetProperties(Doc, btnApply.Enabled, ttSub.UniqueId, gridSubsetProperties);

                            // Setting the flag stops a later sheet node in the same pass from
                            // replacing this subset layout with the sheet layout.
                            shownSheetSetSustomPanel = true;
                            #endregion

                        }
                        else if (node.ImageIndex == 2 || node.ImageIndex == 14)
                        {

                            #region  Case 3 : Sheet Selected

                            #region  Set enable for sheet properties

                            // Only the first sheet node in the pass lays out the sheet panels.
                            // Later sheet nodes skip this block and only record their identifiers.
                            if (!shownSheetSetSustomPanel)
                            {

                                grpRight.Visible = true;

                                WindowsPanelSheetSetProp.Visible = false;
                                panelSheetSetProp.Dock = DockStyle.Top;
                                panelSheetSetProp.Visible = false;
                                lblSubsetProperties.Visible = true;
                                grpSubsetProperties.Visible = false;
                                gridSubsetProperties.Visible = false;


                                WindowsPanelSheetProp.Visible = true;
                                grpSheetProperties.Visible = true;
                                gridControl2.Resize -= new EventHandler(gridControl2_Resize);
                                WindowsPanelSheetCustom.Visible = true;
                                gridControl2.Resize += new EventHandler(gridControl2_Resize);

                                grpSheetCustomProperties.Visible = true;

                                shownSheetSetSustomPanel = true;

                            }
                            #endregion
                            TreeTagItem ttEach = new TreeTagItem();
                            ttEach = (TreeTagItem)node.Tag;

                            // When both adds run, DisplayValue goes to arrSelectedNodes and
                            // UniqueId to arrSelectedSheetIDs at the same position, so the two
                            // lists stay index-aligned.
                            if (!arrSelectedNodes.Contains(ttEach.UniqueId))
                            {
                                arrSelectedNodes.Add(ttEach.DisplayValue);
                                arrSelectedSheetIDs.Add(ttEach.UniqueId);
                            }
                            #endregion

                        }
                    }
                }
                // The selection is counted again because the pruning above may have removed nodes
                // from SelectedNodes. Sheets (2 or 14) and subsets (1) are tallied and kept in
                // separate lists, and the root counts as neither.
                int iSheetCount = 0;
                int iSubCount = 0;
                List<DevComponents.AdvTree.Node> selectedSheetNodes = new List<DevComponents.AdvTree.Node>();
                List<DevComponents.AdvTree.Node> selectedSubsetNodes = new List<DevComponents.AdvTree.Node>();

                foreach (Node nodSelectTree in advTree1.SelectedNodes)
                {
                    if (nodSelectTree.ImageIndex == 2 || nodSelectTree.ImageIndex == 14)
                    {
                        iSheetCount++;
                        selectedSheetNodes.Add(nodSelectTree);
                    }
                    else if (nodSelectTree.ImageIndex == 1)
                    {
                        iSubCount++;
                        selectedSubsetNodes.Add(nodSelectTree);
                    }
                }

                // If both types are selected, only keep sheet nodes
                if (iSheetCount > 1 && iSubCount > 0)
                {
                    // Remove subset nodes from selection
                    foreach (Node subsetNode in selectedSubsetNodes)
                    {
                        // With more than one sheet and at least one subset, every subset node is
                        // removed from the selection so the multiple-sheet view below applies. For
                        // example, three sheets and one subset leave iSheetCount 3 and iSubCount
                        // 0.
                        if (advTree1.SelectedNodes.Contains(subsetNode))
                        {
                            advTree1.SelectedNodes.Remove(subsetNode);
                        }
                    }

                    // Recount after removal
                    iSheetCount = selectedSheetNodes.Count;
                    iSubCount = 0;
                }

                // Two or more sheets and no subsets show merged sheet properties. The sheet and
                // sheet custom panels are made visible, and their content is built from each
                // selected sheet's element in Doc.
                if (iSheetCount > 1 && iSubCount == 0)      // Sheet Properties
                {
                    grpRight.Visible = true;
                    WindowsPanelSheetSetProp.Visible = false;
                    panelSheetSetProp.Visible = false;
                    grpSubsetProperties.Visible = false;
                    gridSubsetProperties.Visible = false;
                    lblSubsetProperties.Visible = false;
                    WindowsPanelSheetProp.Visible = true;
                    grpSheetProperties.Visible = true;
                    grpSheetCustomProperties.Visible = true;
                    WindowsPanelSheetCustom.Visible = true;

                    // Reset the sheet custom properties grid
                    gridControl2.CurrentCellChanged -= new EventHandler(gridControl2_CurrentCellChanged);
                    gridControl2.SelectedRowsChanged -= new EventHandler(gridControl2_SelectedRowsChanged);
                    gridControl2.DataSource = null;
                    gridControl2.CurrentCellChanged += new EventHandler(gridControl2_CurrentCellChanged);
                    gridControl2.SelectedRowsChanged += new EventHandler(gridControl2_SelectedRowsChanged);

                    DataSet dsTemp = new DataSet();
                    // nList holds every AcSmSheet element anywhere in Doc. Each element is matched
                    // to a selected sheet by its ID attribute.
                    XmlNodeList nList = Doc.SelectNodes(".//AcSmSheet");

                    // Get UniqueIds from the selected sheet nodes
                    List<string> sheetUniqueIds = new List<string>();

                    // Collect UniqueIds from currently selected sheet nodes
                    if (selectedSheetNodes.Count > 0)
                    {
                        foreach (Node sheetNode in selectedSheetNodes)
                        {
                            // Sheet nodes whose Tag is null, or whose UniqueId is empty, are
                            // skipped and add no table to dsTemp.
                            TreeTagItem sheetItem = (TreeTagItem)sheetNode.Tag;
                            if (sheetItem != null && !string.IsNullOrEmpty(sheetItem.UniqueId))
                            {
                                sheetUniqueIds.Add(sheetItem.UniqueId);
                            }
                        }
                    }
                    else
                    {
                        // Fallback to arrSelectedSheetIDs if selectedSheetNodes is empty
                        foreach (string id in arrSelectedSheetIDs)
                        {
                            // arrSelectedSheetIDs, filled in case 3, is used only when the recount
                            // collected no sheet nodes.
                            sheetUniqueIds.Add(id);
                        }
                    }

                    // Process only currently selected sheets
                    foreach (string selectedUniqueId in sheetUniqueIds)
                    {
                        // For each selected id, the XML nodes are scanned up to the first element
                        // whose trimmed ID equals the id exactly, and that sheet's properties
                        // become one DataTable in dsTemp. An id with no matching element adds
                        // nothing. An AcSmSheet without an ID attribute throws on the Value read,
                        // which the outer catch logs.
                        foreach (XmlNode eachNode in nList)
                        {
                            string xmlUniqueId = eachNode.Attributes["ID"].Value.ToString().Trim();

                            if (xmlUniqueId == selectedUniqueId)
                            {
                                DataTable dt = GetSheetPropertiesDataTable(eachNode);

                                dsTemp.Tables.Add(dt);
                                break;
                            }
                        }
                    }

                    // ==================== COMMON + VARYING PROPERTIES ====================
                    if (dsTemp.Tables.Count > 0)
                    {
                        // 1. Get DataTable with common + varying properties
                        DataTable dtCommonProps = GetCommonProperty(dsTemp);

                        // GetCommonProperty gets one table per matched sheet. A null result leaves
                        // both sheet grids empty.
                        if (dtCommonProps != null)
                        {
                            DataTable dtSheetProps = new DataTable();
                            DataTable dtCustomProps = new DataTable();

                            // Create columns for both datatables
                            dtSheetProps.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                            dtSheetProps.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                            // Both tables get the same three columns named from resources:
                            // property, value, and a Boolean copy column.
                            dtSheetProps.Columns.Add(m_ResourceManager.GetString("Copy"), System.Type.GetType("System.Boolean"));

                            dtCustomProps.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                            dtCustomProps.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                            dtCustomProps.Columns.Add(m_ResourceManager.GetString("Copy"), System.Type.GetType("System.Boolean"));

                            // 3. Separate rows based on "Sheet Properties" and "SheetCustom Properties" headers
                            // This assumes "Sheet Properties" comes before "SheetCustom Properties"
                            bool isCustomSection = false;

                            // Rows are routed by the literal header texts, not by resource
                            // strings. Rows before the "SheetCustom Properties" row go to
                            // dtSheetProps and rows after it go to dtCustomProps, and both header
                            // rows are dropped. For example, Sheet Properties, Number, Title,
                            // SheetCustom Properties, Drawn By gives Number and Title to
                            // dtSheetProps and Drawn By to dtCustomProps. A "Sheet Properties" row
                            // that comes after the custom header is kept as a custom row.
                            for (int i = 0; i < dtCommonProps.Rows.Count; i++)
                            {
                                string propertyName = dtCommonProps.Rows[i][0].ToString();

                                // Check if we've reached the SheetCustom Properties section
                                if (propertyName == "SheetCustom Properties")
                                {
                                    isCustomSection = true;
                                    continue; // Skip the header row itself
                                }

                                // Skip the sheet properties header
                                if (!isCustomSection && propertyName == "Sheet Properties")
                                {
                                    continue;
                                }

                                DataRow newRow;

                                if (!isCustomSection)
                                {
                                    // This is a regular sheet property (before SheetCustom Properties header)
                                    newRow = dtSheetProps.NewRow();
                                    // Each of the three cells is copied as text through ToString.
                                    newRow[0] = dtCommonProps.Rows[i][0].ToString(); // Property
                                    newRow[1] = dtCommonProps.Rows[i][1].ToString(); // Value
                                    newRow[2] = dtCommonProps.Rows[i][2].ToString(); // Copy
                                    dtSheetProps.Rows.Add(newRow);
                                }
                                else
                                {
                                    // This is a SheetCustom property (after SheetCustom Properties header)
                                    newRow = dtCustomProps.NewRow();
                                    newRow[0] = dtCommonProps.Rows[i][0].ToString(); // Property
                                    newRow[1] = dtCommonProps.Rows[i][1].ToString(); // Value
                                    newRow[2] = dtCommonProps.Rows[i][2].ToString(); // Copy
                                    dtCustomProps.Rows.Add(newRow);
                                }
                            }

                            try
                            {
                                // dtsFirstGrid is cleared again here, so after the adds below it
                                // holds exactly the combo table and the sheet property copy.
                                if (dtsFirstGrid.Tables.Count != 0)
                                {
                                    dtsFirstGrid.Tables.Clear();
                                }
                            }
                            catch { }

                            // 4. Create copy of dtSheetProps for the "Include for publish" table
                            DataView dv = new DataView(dtSheetProps);
                            // ToTable builds a separate DataTable with the same columns and rows.
                            // This copy, not dtSheetProps itself, goes into dtsFirstGrid.
                            DataTable dtSheetPropsCopy = dv.ToTable();

                            // Check for "varies" value in row 7
                            string strVaries = m_ResourceManager.GetString("varies").ToString().Trim();
                            // The check needs at least nine rows and reads zero-based rows 6 and
                            // 7. If either value differs from the localized varies text,
                            // bNotVaries becomes true; for example, row 6 "A1" with row 7 varies
                            // sets it. With eight rows or fewer, or with both rows varying, the
                            // field keeps the value it already had.
                            if (dtSheetPropsCopy.Rows.Count > 7)
                            {
                                if (dtSheetPropsCopy.Rows[6][1].ToString() != strVaries ||
                                    dtSheetPropsCopy.Rows[7][1].ToString() != strVaries)
                                {
                                    bNotVaries = true;
                                }
                            }

                            // 5. Create "Include for publish" combo table
                            dtComboTable = new DataTable("dtComtable");
                            // dtComboTable lists three choices for the Include for publish column:
                            // localized yes, no and varies, numbered 1, 2 and 3 in the Number of
                            // Values column.
                            DataColumn dColInclForPublish = new DataColumn("Include for publish");
                            dtComboTable.Columns.Add(dColInclForPublish);
                            DataColumn dCombNumValues = new DataColumn("Number of Values");
                            dtComboTable.Columns.Add(dCombNumValues);

                            DataRow dRow1 = dtComboTable.NewRow();
                            dRow1[dColInclForPublish] = m_ResourceManager.GetString("yes");
                            dRow1[dCombNumValues] = "1";
                            dtComboTable.Rows.Add(dRow1);

                            DataRow dRow2 = dtComboTable.NewRow();
                            dRow2[dColInclForPublish] = m_ResourceManager.GetString("no");
                            dRow2[dCombNumValues] = "2";
                            dtComboTable.Rows.Add(dRow2);

                            DataRow dRow3 = dtComboTable.NewRow();
                            dRow3[dColInclForPublish] = strVaries;
                            dRow3[dCombNumValues] = "3";
                            dtComboTable.Rows.Add(dRow3);

                            // 6. Add all tables to dtsFirstGrid
                            dtsFirstGrid.Tables.Add(dtComboTable);
                            // dtsFirstGrid receives the combo table first and the sheet property
                            // copy second.
                            dtsFirstGrid.Tables.Add(dtSheetPropsCopy);  // For "Include for publish" column

                            // Only the custom rows are passed on here, to set up gridControl2.
                            setGridSizeAndColumn(dtCustomProps);  // For SheetCustom Properties GRID CONTROL 2
                        }
                    }
                }
                // On an empty tree the rest of this block is skipped, and only the width
                // assignments below run.
                if (advTree1.Nodes.Count > 0)
                {
                    // For a single subset, the active grid name becomes gridSubsetProperties and
                    // the first row's selection state is flipped: a selected row is deselected,
                    // and an unselected one is selected.
                    if (advTree1.SelectedNodes.Count == 1 && advTree1.SelectedNode.ImageIndex == 1)
                    {
                        strSelectedGrid = "gridSubsetProperties";
                        if (gridSubsetProperties.DataRows.Count > 0)
                        {
                            if (gridSubsetProperties.DataRows[0].IsSelected)
                            {
                                gridSubsetProperties.DataRows[0].IsSelected = false;
                            }
                            else
                            {
                                gridSubsetProperties.DataRows[0].IsSelected = true;
                            }
                        }
                    }

                    // For the lone sheet set root, the five grids are emptied and refilled from
                    // Doc. strBrowsedFiledPath is copied into the static strDstPathName only when
                    // it is non-empty, so an empty path leaves the earlier value in place.
                    if (advTree1.SelectedNodes.Count == 1 && advTree1.SelectedNode.ImageIndex == 0)
                    {
                        strSelectedGrid = "gridSheetSetCustomProp";

                        gridSheetSetProp.DataRows.Clear();
                        gridProjectControl.DataRows.Clear();
                        gridSheetCustomProp.DataRows.Clear();
                        gridSheetCreation.DataRows.Clear();
                        gridSheetSetCustomProp.DataRows.Clear();

                        if (!string.IsNullOrEmpty(strBrowsedFiledPath))
                        {
                            clsShowSHeetSetProperties.strDstPathName = strBrowsedFiledPath;
                        }
                        try
                        {
                            // Every listed value-changed, column, resize, cell and row handler is
                            // detached before the grids are filled, so filling raises none of
                            // them. Any exception during filling is swallowed, and the finally
                            // block reattaches all of them so the grids keep responding after a
                            // failed load.
                            dataRow6.CellValueChanged -= new EventHandler(dataRowTemplate2_CellValueChanged);
                            dataRowTemplate2.CellValueChanged -= new EventHandler(dataRowTemplate2_CellValueChanged);
                            gridControl1.CurrentColumnChanged -= new EventHandler(gridControl1_CurrentColumnChanged);
                            gridSheetSetProp.Resize -= new EventHandler(gridSheetSetProp_Resize);
                            gridSheetSetProp.CurrentCellChanged -= new EventHandler(gridSheetSetProp_CurrentCellChanged);
                            gridSheetSetProp.CurrentRowChanged -= new EventHandler(gridSheetSetProp_CurrentRowChanged);
                            gridProjectControl.Resize -= new EventHandler(gridProjectControl_Resize);
                            gridProjectControl.CurrentCellChanged -= new EventHandler(gridProjectControl_CurrentCellChanged);
                            gridProjectControl.CurrentRowChanged -= new EventHandler(gridProjectControl_CurrentRowChanged);
                            gridSheetCustomProp.Resize -= new EventHandler(gridSheetCustomProp_Resize);
                            gridSheetCustomProp.CurrentCellChanged -= new EventHandler(gridSheetCustomProp_CurrentCellChanged);
                            gridSheetCustomProp.CurrentRowChanged -= new EventHandler(gridSheetCustomProp_CurrentRowChanged);
                            gridSheetCreation.Resize -= new EventHandler(gridSheetCreation_Resize);
                            gridSheetCreation.CurrentCellChanged -= new EventHandler(gridSheetCreation_CurrentCellChanged);
                            gridSheetCreation.CurrentRowChanged -= new EventHandler(gridSheetCreation_CurrentRowChanged);
                            gridSheetSetCustomProp.Resize -= new EventHandler(gridSheetSetCustomProp_Resize);
                            gridSheetSetCustomProp.CurrentCellChanged -= new EventHandler(gridSheetSetCustomProp_CurrentCellChanged);
                            gridSheetSetCustomProp.CurrentRowChanged -= new EventHandler(gridSheetSetCustomProp_CurrentRowChanged);

                            // InjectModelViewIntoGrid runs after ShowSheetSetProperties, so it
                            // works on gridSheetSetProp already filled from Doc.
                            // SheetSetEditingButtons runs last.
                            clsShowSHeetSetProperties.ShowSheetSetProperties(Doc, btnApply.Enabled, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp);
                            SheetSetModelViewHelper.InjectModelViewIntoGrid(Doc, gridSheetSetProp); // Add Model view attribute in List
                            SheetSetEditingButtons();
                        }
                        catch { }
                        finally
                        {

                            dataRow6.CellValueChanged += new EventHandler(dataRowTemplate2_CellValueChanged);
                            dataRowTemplate2.CellValueChanged += new EventHandler(dataRowTemplate2_CellValueChanged);
                            gridControl1.CurrentColumnChanged += new EventHandler(gridControl1_CurrentColumnChanged);
                            gridSheetSetProp.Resize += new EventHandler(gridSheetSetProp_Resize);
                            gridSheetSetProp.CurrentCellChanged += new EventHandler(gridSheetSetProp_CurrentCellChanged);
                            gridSheetSetProp.CurrentRowChanged += new EventHandler(gridSheetSetProp_CurrentRowChanged);
                            gridProjectControl.Resize += new EventHandler(gridProjectControl_Resize);
                            gridProjectControl.CurrentCellChanged += new EventHandler(gridProjectControl_CurrentCellChanged);
                            gridProjectControl.CurrentRowChanged += new EventHandler(gridProjectControl_CurrentRowChanged);
                            gridSheetCustomProp.Resize += new EventHandler(gridSheetCustomProp_Resize);
                            gridSheetCustomProp.CurrentCellChanged += new EventHandler(gridSheetCustomProp_CurrentCellChanged);
                            gridSheetCustomProp.CurrentRowChanged += new EventHandler(gridSheetCustomProp_CurrentRowChanged);
                            gridSheetCreation.Resize += new EventHandler(gridSheetCreation_Resize);
                            gridSheetCreation.CurrentCellChanged += new EventHandler(gridSheetCreation_CurrentCellChanged);
                            gridSheetCreation.CurrentRowChanged += new EventHandler(gridSheetCreation_CurrentRowChanged);
                            gridSheetSetCustomProp.Resize += new EventHandler(gridSheetSetCustomProp_Resize);
                            gridSheetSetCustomProp.CurrentCellChanged += new EventHandler(gridSheetSetCustomProp_CurrentCellChanged);
                            gridSheetSetCustomProp.CurrentRowChanged += new EventHandler(gridSheetSetCustomProp_CurrentRowChanged);
                        }

                        TreeTagItem tt = new TreeTagItem();
                        // The label uses the first root node's DisplayValue with each ampersand
                        // doubled, because a Windows Forms label treats a single ampersand as a
                        // mnemonic marker. "A&B" becomes "A&&B" and is displayed as A&B.
                        string strSheetSetName = ((TreeTagItem)advTree1.Nodes[0].Tag).DisplayValue.ToString().Replace("&", "&&");
                        lblSheetSetProperties.Text = m_ResourceManager.GetString("LabelSheetSetProperties") + " - " + strSheetSetName;
                        // Each grid's first row is deselected if it is selected, so no row in the
                        // sheet set grids or in gridSubsetProperties starts out selected.
                        if (gridSheetSetProp.DataRows.Count > 0 && gridSheetSetProp.DataRows[0].IsSelected)
                        {
                            gridSheetSetProp.DataRows[0].IsSelected = false;
                        }
                        if (gridProjectControl.DataRows.Count > 0 && gridProjectControl.DataRows[0].IsSelected)
                        {
                            gridProjectControl.DataRows[0].IsSelected = false;
                        }
                        if (gridSheetCustomProp.DataRows.Count > 0 && gridSheetCustomProp.DataRows[0].IsSelected)
                        {
                            gridSheetCustomProp.DataRows[0].IsSelected = false;
                        }
                        if (gridSheetCreation.DataRows.Count > 0 && gridSheetCreation.DataRows[0].IsSelected)
                        {
                            gridSheetCreation.DataRows[0].IsSelected = false;
                        }
                        if (gridSheetSetCustomProp.DataRows.Count > 0 && gridSheetSetCustomProp.DataRows[0].IsSelected)
                        {
                            gridSheetSetCustomProp.DataRows[0].IsSelected = false;
                        }

                        if (gridSubsetProperties.DataRows.Count > 0 && gridSubsetProperties.DataRows[0].IsSelected)
                        {
                            gridSubsetProperties.DataRows[0].IsSelected = false;
                        }
                        //Collapsable panel expnad collapse state
                        RegistryKey regSheetSetProp = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\SheetSetGridExpanded");
                        RegistryKey regProjectControl = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\ProjectControlGridExpanded");
                        RegistryKey regSheetCustom = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\SheetCustomGridExpanded");
                        RegistryKey regSheetCreation = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\SheetCreationGridExpanded");
                        RegistryKey regSheetSetCustom = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\SheetSetCustomGridExpanded");
                        // Each panel's expanded state comes from its own per-user registry key. A
                        // missing key leaves the panel as it is. A missing value makes ToString
                        // throw, and text that Convert.ToBoolean cannot parse also throws; both
                        // are swallowed and leave the panel unchanged.
                        if (regSheetSetProp != null)
                        {
                            try
                            {
                                expPanelSheetSet.Expanded = Convert.ToBoolean(regSheetSetProp.GetValue("bGridSheetSet").ToString());
                            }
                            catch { }
                        }
                        if (regProjectControl != null)
                        {
                            try
                            {
                                expPanelProjectControl.Expanded = Convert.ToBoolean(regProjectControl.GetValue("bGridProjectControl").ToString());
                            }
                            catch { }
                        }
                        if (regSheetCustom != null)
                        {
                            try
                            {
                                expPanelSheetCustomProp.Expanded = Convert.ToBoolean(regSheetCustom.GetValue("bGridSheetCustom").ToString());
                            }
                            catch { }
                        }
                        if (regSheetCreation != null)
                        {
                            try
                            {
                                expPanelSheetCreation.Expanded = Convert.ToBoolean(regSheetCreation.GetValue("bGridSheetCreation").ToString());
                            }
                            catch { }
                        }
                        if (regSheetSetCustom != null)
                        {
                            try
                            {
                                expPanelSheetSetCustomProp.Expanded = Convert.ToBoolean(regSheetSetCustom.GetValue("bGridSheetSetCustom").ToString());
                            }
                            catch { }
                        }
                        // Heights are recomputed after the expanded states are restored, since
                        // those states are applied after the earlier height pass.
                        SheetSetPropertiesHeightSet();
                        // Column 2 of each sheet set grid is the copy checkbox column, and it is
                        // shown or hidden to match chkShowCopyCheckboxes; grids without columns
                        // are skipped. Check All and Uncheck All are disabled when the checkboxes
                        // are hidden. They are enabled only when the checkboxes are shown and
                        // openRO is false, and they keep their state when openRO is true.
                        if (!chkShowCopyCheckboxes.Checked)
                        {
                            btnCheckAll.Enabled = false;
                            btnUnCheckAll.Enabled = false;
                            if (gridSheetSetProp.Columns.Count > 0)
                            {
                                gridSheetSetProp.Columns[2].Visible = false;
                            }
                            if (gridProjectControl.Columns.Count > 0)
                            {
                                gridProjectControl.Columns[2].Visible = false;
                            }
                            if (gridSheetCustomProp.Columns.Count > 0)
                            {
                                gridSheetCustomProp.Columns[2].Visible = false;
                            }
                            if (gridSheetCreation.Columns.Count > 0)
                            {
                                gridSheetCreation.Columns[2].Visible = false;
                            }
                            if (gridSheetSetCustomProp.Columns.Count > 0)
                            {
                                gridSheetSetCustomProp.Columns[2].Visible = false;
                            }
                        }
                        else
                        {
                            if (!openRO)
                            {
                                btnCheckAll.Enabled = true;
                                btnUnCheckAll.Enabled = true;
                            }

                            if (gridSheetSetProp.Columns.Count > 0)
                            {
                                gridSheetSetProp.Columns[2].Visible = true;
                            }
                            if (gridProjectControl.Columns.Count > 0)
                            {
                                gridProjectControl.Columns[2].Visible = true;
                            }
                            if (gridSheetCustomProp.Columns.Count > 0)
                            {
                                gridSheetCustomProp.Columns[2].Visible = true;
                            }
                            if (gridSheetCreation.Columns.Count > 0)
                            {
                                gridSheetCreation.Columns[2].Visible = true;
                            }
                            if (gridSheetSetCustomProp.Columns.Count > 0)
                            {
                                gridSheetSetCustomProp.Columns[2].Visible = true;
                            }
                        }
                        // Grid events, last-column expansion and alignment run in that order, on
                        // grids that are already filled and whose columns are already set.
                        SheetSetPropertiesCallGridEvents();

                        ExpandLastColumnSheetShetRegion();
                        AutoCADAutomation.All_Classes.GridResizeHelper.FixSheetSetGridAlignment(
                            this.panelSheetSetProp,
                            this.gridSheetSetProp,
                            this.gridProjectControl,
                            this.gridSheetCustomProp,
                            this.gridSheetCreation,
                            this.gridSheetSetCustomProp);
                    }
                    else if (arrSelectedNodes.Count >= 1)
                    {
                        // With at least one sheet recorded, the selection is counted once more:
                        // counts for sheets, and counts1 for any node that is neither a sheet nor
                        // the root.
                        int counts = 0;
                        int counts1 = 0;
                        foreach (DevComponents.AdvTree.Node nodSelectTree in advTree1.SelectedNodes)
                        {
                            if (nodSelectTree.ImageIndex == 2 || nodSelectTree.ImageIndex == 14)
                            {
                                counts++;
                            }
                            else if (nodSelectTree.ImageIndex != 0)
                            {
                                counts1++;
                            }
                        }
                        // Unless there are two or more sheets and nothing else, the active grid
                        // becomes gridControl2 and addsheetvalue is called. The multiple-sheet
                        // content was already built above. Both outcomes turn the copy checkboxes
                        // off in gridControl1 and gridControl2.
                        if (!(counts > 1 && counts1 == 0))
                        {
                            strSelectedGrid = "gridControl2";
                            addsheetvalue();

                            // Disable copy checkboxes
                            AssignGridCheckBoxStatus(gridControl1, false);
                            AssignGridCheckBoxStatus(gridControl2, false);
                        }
                        else
                        {
                            AssignGridCheckBoxStatus(gridControl1, false);
                            AssignGridCheckBoxStatus(gridControl2, false);
                        }

                        // The wait cursor set at the start is turned back into the arrow once the
                        // sheet grids are ready.
                        Cursor.Current = Cursors.Arrow;
                        // The first rows of both sheet grids are deselected, so neither starts
                        // with a selected row.
                        if (gridControl1.DataRows.Count > 0 && gridControl1.DataRows[0].IsSelected)
                        {
                            gridControl1.DataRows[0].IsSelected = false;
                        }
                        if (gridControl2.DataRows.Count > 0 && gridControl2.DataRows[0].IsSelected)
                        {
                            gridControl2.DataRows[0].IsSelected = false;
                        }
                    }
                    // All eight leave flags are reset to false for the new selection.
                    bFirstGridLeave = false;
                    bSecondGridLeave = false;
                    bSheetSetLeave = false;
                    bProjControlLeave = false;
                    bSheetCustomLeave = false;
                    bSheetSetCustomLeave = false;
                    bSubsetLeave = false;
                    bSheetcreationleave = false;
                    // The no-publish checkbox handler is run with null EventArgs after every
                    // non-empty tree selection, so its logic applies to the panels built above.
                    chkSheetswithNoPublish_CheckedChanged(sender, null);
                    // The Vault status of the selected file is labelled only while btnVaultLogout
                    // is enabled.
                    if (btnVaultLogout.Enabled)
                    {
                        LabelTheSelectedFileVaultStatus();
                    }

                }
                // Widths for all eight grids are applied while bSaveGridWidth is still false. The
                // flag becomes true only after the last of them.
                AssignGridWidth(gridControl1);
                AssignGridWidth(gridControl2);
                AssignGridWidth(gridSheetCreation);
                AssignGridWidth(gridSheetCustomProp);
                AssignGridWidth(gridSheetSetCustomProp);
                AssignGridWidth(gridSheetSetProp);
                AssignGridWidth(gridProjectControl);
                AssignGridWidth(gridSubsetProperties);
                bSaveGridWidth = true;
            }
            catch (Exception ex)
            {
                // Any exception in the handler is logged with its source, message and stack trace
                // and is not shown to the user. The remaining steps are skipped, but the finally
                // block still runs.
                ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_AfterNodeSelect_1(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
            finally
            {
                // The scroll offset captured at the start is restored and the tree takes focus
                // again, even after an exception.
                advTree1.AutoScrollPosition = new Point(x, y);
                advTree1.Focus();
                // Ensure preview renders after any mixed handling (no throws to UI thread)
                try
                {
                    // The preview is evaluated again because pruning may have changed the
                    // selection, for example leaving one node after a duplicate was dropped. With
                    // more than one node selected the picture is left as set earlier, and any
                    // exception here is swallowed.
                    if (advTree1.SelectedNodes.Count == 1)
                    {
                        var node = advTree1.SelectedNode;
                        if (ShouldShowPreview(node))
                        {
                            UpdatePreviewForNode(node);
                        }
                        else
                        {
                            picturePreview.Image = null;
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        #endregion AfterNodeSelect Event for Tree1
    }
}
