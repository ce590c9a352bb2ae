/*
 * Two toolbar handlers of the sheet-set property editor form. The first one decides whether the
 * indexing dialog opens in all-sheets or selected-sheets mode. It does this by comparing the
 * selected leaf nodes with the counted visible nodes. When the dialog is confirmed, it pastes the
 * chosen property values into the XML document Doc and rebuilds advTree1 from that document. Its
 * finally block then restores the selection, the expand state and the scroll position. The second
 * handler writes a sheet count into the value cell of whichever property grid the form's focus
 * flags point at. Both handlers work on the same shared form state: advTree1, the grids, the
 * ClsDataObject settings and the IsInProcess flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

using DevComponents.DotNetBar;
using DevComponents.AdvTree;

using Ookii.Dialogs;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// The finally block runs on every exit, including the early cancel return and any
        /// exception. So the tree's selection, expand state, scroll position and focus are always
        /// rebuilt from the values captured at the start.
        /// </summary>
        private void btnSheetIndex_Click(System.Object sender, System.EventArgs e)
        {
            // The scroll offset is saved before the tree is rebuilt so the finally block can
            // scroll back to it. On the early cancel return these values are still 0, so the tree
            // is scrolled to its origin.
            int tvXPos = 0;
            int tvYPos = 0;
            // Maps each recorded node's UniqueId text to its expanded flag so that UpdateSelected
            // can re-expand nodes after the rebuild. Dictionary.Add throws on a repeated key, and
            // the outer catch would then report it.
            System.Collections.Generic.Dictionary<string, bool> dicNodeExpandState = new System.Collections.Generic.Dictionary<string, bool>();
            // Deep copies outlive advTree1.Nodes.Clear below. They are used both as the
            // selected-sheet count and as the selection to restore in the finally block.
            System.Collections.Generic.List<DevComponents.AdvTree.Node> copySelectedNodes = new System.Collections.Generic.List<DevComponents.AdvTree.Node>();
            try
            {
                // When the layout name is empty and Cancel is available, the pending edit is
                // cancelled through the Cancel handler and the dialog never opens. The finally
                // block still restores the tree.
                if (CheckIsLayoutNameEmpty() && (BtnCancel.Enabled))
                {
                    BtnCancel_Click(sender, e);
                    return;
                }
                // AutoScrollPosition is read before any node is added or removed, because clearing
                // the tree resets the scroll offset.
                tvXPos = this.advTree1.AutoScrollPosition.X;
                tvYPos = this.advTree1.AutoScrollPosition.Y;

                // Only selected nodes without children are copied, so a selected parent such as
                // the root adds nothing. For example, selecting the root and two childless sheets
                // gives two copies.
                DevComponents.AdvTree.NodeCollection nc = advTree1.SelectedNodes;
                DevComponents.AdvTree.Node node;
                for (int index = 0; index < nc.Count; index++)
                {
                    if (nc[index].Nodes.Count == 0)
                        copySelectedNodes.Add(nc[index].DeepCopy());
                }
                // Both counters are form fields and are zeroed here so that a previous click's
                // totals don't carry over.
                nodeCount = 0;
                selectedSheetCount = 0;
                node = null;
                if (advTree1.Nodes.Count > 0)
                    node = advTree1.Nodes[0];
                // The walk starts at the first root node but advances before examining anything,
                // so that first node itself is never counted or recorded. Only nodes reached
                // through NextVisibleNode are seen.
                while (node != null)
                {
                    node = node.NextVisibleNode;

                    //IF NODE IS A SHEET AND EXPANDED THEN ADD THE NODEID 
                    //TO ARRAYLIST SO THAT WHEN LAYOUT IS TO BE UPDATED
                    //THIS SHEET CAN BE EXPANDED

                    if (node != null && node.ImageIndex == 1)
                    {
                        if (node.Expanded)
                            dicNodeExpandState.Add(((TreeTagItem)node.Tag).UniqueId.ToString(), true);
                        else
                            dicNodeExpandState.Add(((TreeTagItem)node.Tag).UniqueId.ToString(), false);
                    }
                    if (node != null)
                    {
                        // Image indexes 2 and 14 are the ones counted in nodeCount. The same pair
                        // selects the entries collected into arrSelectedNodes further down.
                        if (node.ImageIndex == 2 || node.ImageIndex == 14)
                            nodeCount += 1;
                    }
                }
                selectedSheetCount = copySelectedNodes.Count;
                // All-sheets mode is preset when the copied leaf count equals the counted visible
                // nodes, or when no leaf is selected. For example, 5 counted with 5 selected gives
                // all sheets, 0 selected gives all sheets, and 3 of 5 gives selected sheets.
                if (nodeCount == copySelectedNodes.Count || selectedSheetCount == 0)
                {

                    // The ClsDataObject flags and the dialog's radio buttons are set as a pair so
                    // the dialog opens showing the same mode the data object holds.
                    ClsDataObject.AllSheet = true;
                    ClsDataObject.SelectedSheet = false;

                    frmSheetIndexing.rbAllSheets.Checked = true;
                    frmSheetIndexing.rbSelectedSheets.Checked = false;

                }
                else
                {
                    ClsDataObject.AllSheet = false;
                    ClsDataObject.SelectedSheet = true;

                    frmSheetIndexing.rbAllSheets.Checked = false;
                    frmSheetIndexing.rbSelectedSheets.Checked = true;
                }

                // Values are pushed into the indexing form before the modal ShowDialog call.
                // ShowDialog blocks until the form closes, and ClsDataObject.OKClick then tells
                // whether the user confirmed.
                SetValuestoClsSheetIndexing();
                frmSheetIndexing.ShowDialog();
                if (ClsDataObject.OKClick)
                {
                    // The data source depends on the dialog's mode. All sheets reloads the values
                    // through GetAllSheetValuesForSheetIndexing, while selected sheets reuses the
                    // dtsData already held by the form. If neither flag is set, Data stays an
                    // empty DataSet.
                    System.Data.DataSet Data = new System.Data.DataSet();

                    if (ClsDataObject.AllSheet)
                        Data = GetAllSheetValuesForSheetIndexing();
                    else if (ClsDataObject.SelectedSheet)

                        Data = this.dtsData;

                    this.ClsSheetIndexingPast.strDstPathNamePaste = strBrowsedFiledPath;

                    // The paste and the whole tree rebuild run only while at least one node is
                    // selected. Otherwise only the ClsDataObject reset at the end of the try block
                    // happens.
                    if (this.advTree1.SelectedNodes.Count > 0)
                    {
                        this.ClsSheetIndexingPast.advTreeCopyPaste = this.advTree1;

                        // A paste is attempted only when the paste helper holds sheet or custom
                        // property rows. With none, a warning is shown, but the rebuild below
                        // still runs.
                        if (this.ClsSheetIndexingPast.dtSheetProperties.Rows.Count > 0 || this.ClsSheetIndexingPast.dtSheetCustomProperties.Rows.Count > 0)
                        {

                            // Shows the confirmation alert unless "don't show again" or
                            // bReadOnlyAlertHide is set. With the alert shown, the paste runs only
                            // on Yes. With "don't show again" set, the paste runs without asking.
                            // With bReadOnlyAlertHide set, nothing is pasted.
                            if (!frmApplyAlert.bDontShowAgain && !bReadOnlyAlertHide)
                            {
                                this.frmApplyAlert.ShowDialog();
                                // bAlertShowed becomes true as soon as the alert is shown and is
                                // set back to false only when the user answers No.
                                bAlertShowed = true;
                                if (this.frmApplyAlert.bYes && !this.frmApplyAlert.bNo)
                                {
                                    // The paste writes into Doc using the chosen Data and both
                                    // custom-property grids. Doc is then reread below to rebuild
                                    // the tree.
                                    this.ClsSheetIndexingPast.PasteProperties(Doc, Data, gridSheetCustomProp, gridSheetSetCustomProp);
                                    bAlertShowed = true;
                                }
                                else if (!this.frmApplyAlert.bYes && this.frmApplyAlert.bNo)
                                {
                                    bAlertShowed = false;
                                }
                            }
                            else if (frmApplyAlert.bDontShowAgain && !bReadOnlyAlertHide)
                            {
                                this.ClsSheetIndexingPast.PasteProperties(Doc, Data, gridSheetCustomProp, gridSheetSetCustomProp);
                                bAlertShowed = true;
                            }
                        }
                        else
                        {
                            MessageBoxEx.Show(m_ResourceManager.GetString("WarningMsg"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        // Node references are kept before the tree is cleared so the same node
                        // objects can be added back to the selection once CheckChildren has
                        // repopulated advTree1.
                        Cursor.Current = Cursors.WaitCursor;
                        arlSelectedSheets.Clear();
                        foreach (DevComponents.AdvTree.Node n in this.advTree1.SelectedNodes)
                        {
                            this.arlSelectedSheets.Add(n);
                        }
                        this.advTree1.Refresh();
                        try
                        {
                            // Clears the tree and every lookup collection that CheckChildren
                            // fills. Errors are swallowed so that a failed clear does not stop the
                            // rebuild.
                            this.advTree1.Nodes.Clear();
                            this.arrAllNodesinTreeview.Clear();
                            arrSheetIds.Clear();
                            arrSheetNames.Clear();
                            this.arrSubsets.Clear();
                            hsh.Clear();
                        }
                        catch
                        {
                        }
                        System.Xml.XmlNodeList myNodeList;
                        // The tree is rebuilt from the children of Doc's AcSmDatabase element. If
                        // that element is missing, the XmlNode indexer returns null, and the
                        // ChildNodes access throws into the outer catch.
                        myNodeList = Doc["AcSmDatabase"].ChildNodes;
                        arlAllShees.Clear();
                        this.advTree1.Nodes.Clear();
                        // BeginUpdate and EndUpdate bracket the recursive CheckChildren call so
                        // the control repaints once, not for every node added.
                        this.advTree1.BeginUpdate();
                        CheckChildren(myNodeList, null);
                        this.advTree1.EndUpdate();

                        try
                        {
                            // The horizontal scrollbar is docked to the bottom only while it is
                            // shown. Any error here is ignored so that layout trouble cannot abort
                            // the rebuild.
                            if (advTree1.HScrollBar != null)
                            {
                                if (advTree1.HScrollBar.Visible)
                                {
                                    advTree1.HScrollBar.Dock = DockStyle.Bottom;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // These selection lists are emptied here and are refilled only in the
                        // multi-selection branch further down.
                        arrSelectedNodes.Clear();
                        arrSelectedSheetIDs.Clear();
                        ArrSelSheetText.Clear();
                        ArrAllSheetTextinSubset.Clear();
                        try
                        {
                            // gridControl2 is detached and dtsFirstGrid's tables are dropped
                            // before gridControl1's rows and columns are cleared. Only a failure
                            // to clear gridControl1 is logged and shown; the other failures are
                            // swallowed.
                            gridControl2.DataSource = null;
                            try
                            {
                                if (dtsFirstGrid.Tables.Count != 0)
                                {
                                    dtsFirstGrid.Tables.Clear();
                                }
                            }
                            catch { }
                            try
                            {
                                gridControl1.DataRows.Clear();
                                gridControl1.Columns.Clear();
                            }
                            catch (Exception ex)
                            {
                                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnSheetIndex_Click():Unable to Clear GridControl1: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                                MessageBoxEx.Show("Error Occured: btnSheetIndex_Click():Unable to Clear GridControl1: -> " + ex.Message + Environment.NewLine + ex.StackTrace);
                            } gridControl1.Refresh();
                        }
                        catch
                        {
                        }
                        // Fresh DataSets are created so that later loads start with no tables from
                        // the sheets shown before the rebuild.
                        dtsData = new System.Data.DataSet();
                        dtstempDtCollection = new System.Data.DataSet();

                        try
                        {
                            // Both selection handlers are detached while the saved nodes are
                            // re-added, so re-adding them does not run the selection logic.
                            // ShowProperties is called directly instead. Removing with a new
                            // delegate works because delegates compare equal by target and method.
                            this.advTree1.BeforeNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                            this.advTree1.AfterNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                            if (arlSelectedSheets.Count > 0)
                            {
                                foreach (DevComponents.AdvTree.Node n in arlSelectedSheets)
                                {
                                    this.advTree1.SelectedNodes.Add(n);
                                }
                                // The properties are refreshed only when the current selection's
                                // text differs from the first root node's text.
                                if (this.advTree1.SelectedNode.ToString() != this.advTree1.Nodes[0].ToString())
                                    ShowProperties();
                            }
                            this.advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                            this.advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                        }
                        catch
                        {
                            // The handlers are reattached on the error path too, so a failure
                            // while reselecting never leaves the tree without its selection
                            // handlers.
                            this.advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                            this.advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                        }

                        // A single selected node with image index 0 switches the right side to the
                        // sheet-set panel layout. Any other selection instead collects the
                        // selected sheet names and ids.
                        if (advTree1.SelectedNodes.Count == 1 && advTree1.SelectedNode.ImageIndex == 0)
                        {
                            grpRight.Visible = true;

                            WindowsPanelSheetSetProp.Visible = true;
                            panelSheetSetProp.Visible = true;
                            WindowsPanelSheetProp.Visible = false;
                            gridControl2.Resize += new System.EventHandler(gridControl2_Resize);
                            WindowsPanelSheetCustom.Visible = false;
                            gridControl2.Resize += new System.EventHandler(gridControl2_Resize);
                            grpSheetCustomProperties.Visible = false;
                            grpSheetProperties.Visible = false;
                            panelSheetSetProp.Dock = DockStyle.Fill;

                            SheetSetPropertiesHeightSet();
                            this.gridSheetSetProp.DataRows.Clear();
                            this.gridProjectControl.DataRows.Clear();
                            this.gridSheetCustomProp.DataRows.Clear();
                            this.gridSheetCreation.DataRows.Clear();
                            this.gridSheetSetCustomProp.DataRows.Clear();

                            // The browsed path is handed over only when one exists, so an empty
                            // value never overwrites the destination path.
                            if (!string.IsNullOrEmpty(strBrowsedFiledPath))
                            {
                                clsShowSHeetSetProperties.strDstPathName = strBrowsedFiledPath;
                            }

                            try
                            {
                                try
                                {
                                    // Every edit, resize and current-cell handler on these grids
                                    // is detached while ShowSheetSetProperties fills them, so
                                    // filling them does not fire those handlers. The finally block
                                    // reattaches the same set even when the fill throws, and the
                                    // inner catch swallows that error.
                                    this.dataRow6.CellValueChanged -= new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
                                    this.dataRowTemplate2.CellValueChanged -= new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
                                    this.gridControl1.CurrentColumnChanged -= new System.EventHandler(this.gridControl1_CurrentColumnChanged);
                                    this.gridSheetSetProp.Resize -= new System.EventHandler(this.gridSheetSetProp_Resize);
                                    this.gridSheetSetProp.CurrentCellChanged -= new System.EventHandler(this.gridSheetSetProp_CurrentCellChanged);
                                    this.gridSheetSetProp.CurrentRowChanged -= new System.EventHandler(this.gridSheetSetProp_CurrentRowChanged);
                                    this.gridProjectControl.Resize -= new System.EventHandler(this.gridProjectControl_Resize);
                                    this.gridProjectControl.CurrentCellChanged -= new System.EventHandler(this.gridProjectControl_CurrentCellChanged);
                                    this.gridProjectControl.CurrentRowChanged -= new System.EventHandler(this.gridProjectControl_CurrentRowChanged);
                                    this.gridSheetCustomProp.Resize -= new System.EventHandler(this.gridSheetCustomProp_Resize);
                                    this.gridSheetCustomProp.CurrentCellChanged -= new System.EventHandler(this.gridSheetCustomProp_CurrentCellChanged);
                                    this.gridSheetCustomProp.CurrentRowChanged -= new System.EventHandler(this.gridSheetCustomProp_CurrentRowChanged);
                                    this.gridSheetCreation.Resize -= new System.EventHandler(this.gridSheetCreation_Resize);
                                    this.gridSheetCreation.CurrentCellChanged -= new System.EventHandler(this.gridSheetCreation_CurrentCellChanged);
                                    this.gridSheetCreation.CurrentRowChanged -= new System.EventHandler(this.gridSheetCreation_CurrentRowChanged);
                                    this.gridSheetSetCustomProp.Resize -= new System.EventHandler(this.gridSheetSetCustomProp_Resize);
                                    this.gridSheetSetCustomProp.CurrentCellChanged -= new System.EventHandler(this.gridSheetSetCustomProp_CurrentCellChanged);
                                    this.gridSheetSetCustomProp.CurrentRowChanged -= new System.EventHandler(this.gridSheetSetCustomProp_CurrentRowChanged);

                                    clsShowSHeetSetProperties.ShowSheetSetProperties(Doc, btnApply.Enabled, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp);
                                }
                                catch
                                {
                                }
                            }
                            finally
                            {
                                this.dataRow6.CellValueChanged += new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
                                this.dataRowTemplate2.CellValueChanged += new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
                                this.gridControl1.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);
                                this.gridSheetSetProp.Resize += new System.EventHandler(this.gridSheetSetProp_Resize);
                                this.gridSheetSetProp.CurrentCellChanged += new System.EventHandler(this.gridSheetSetProp_CurrentCellChanged);
                                this.gridSheetSetProp.CurrentRowChanged += new System.EventHandler(this.gridSheetSetProp_CurrentRowChanged);
                                this.gridProjectControl.Resize += new System.EventHandler(this.gridProjectControl_Resize);
                                this.gridProjectControl.CurrentCellChanged += new System.EventHandler(this.gridProjectControl_CurrentCellChanged);
                                this.gridProjectControl.CurrentRowChanged += new System.EventHandler(this.gridProjectControl_CurrentRowChanged);
                                this.gridSheetCustomProp.Resize += new System.EventHandler(this.gridSheetCustomProp_Resize);
                                this.gridSheetCustomProp.CurrentCellChanged += new System.EventHandler(this.gridSheetCustomProp_CurrentCellChanged);
                                this.gridSheetCustomProp.CurrentRowChanged += new System.EventHandler(this.gridSheetCustomProp_CurrentRowChanged);
                                this.gridSheetCreation.Resize += new System.EventHandler(this.gridSheetCreation_Resize);
                                this.gridSheetCreation.CurrentCellChanged += new System.EventHandler(this.gridSheetCreation_CurrentCellChanged);
                                this.gridSheetCreation.CurrentRowChanged += new System.EventHandler(this.gridSheetCreation_CurrentRowChanged);
                                this.gridSheetSetCustomProp.Resize += new System.EventHandler(this.gridSheetSetCustomProp_Resize);
                                this.gridSheetSetCustomProp.CurrentCellChanged += new System.EventHandler(this.gridSheetSetCustomProp_CurrentCellChanged);
                                this.gridSheetSetCustomProp.CurrentRowChanged += new System.EventHandler(this.gridSheetSetCustomProp_CurrentRowChanged);
                            }

                            TreeTagItem ti = new TreeTagItem();
                            // Each ampersand in the sheet-set name is doubled because a WinForms
                            // label treats a single ampersand as a mnemonic marker. For example,
                            // "A&B" is then shown literally instead of underlining B.
                            string ssmfilename = ((TreeTagItem)advTree1.Nodes[0].Tag).DisplayValue.ToString().Replace("&", "&" + "&");
                            lblSheetSetProperties.Text = m_ResourceManager.GetString("LabelSheetSetProperties") + " - " + ssmfilename;
                            ExpandLastColumnSheetShetRegion();
                        }
                        else
                        {
                            // Nodes with image index 2 or 14 add their display value to
                            // arrSelectedNodes and their UniqueId to arrSelectedSheetIDs. The two
                            // lists are filled in step with each other.
                            foreach (DevComponents.AdvTree.Node n in advTree1.SelectedNodes)
                            {
                                if (n.ImageIndex == 2 || n.ImageIndex == 14)
                                {
                                    TreeTagItem Tag = new TreeTagItem();

                                    Tag = (TreeTagItem)n.Tag;
                                    if (!arrSelectedNodes.Contains(Tag.UniqueId))
                                    {
                                        arrSelectedNodes.Add(Tag.DisplayValue);
                                        arrSelectedSheetIDs.Add(Tag.UniqueId);
                                    }
                                }
                            }
                        }
                    }
                }
                // These dialog options are reset to their defaults after every run that finishes
                // the try block, confirmed or not. The next indexing dialog then starts at
                // increment 1, start 1 and padding 1, with no prefix, suffix or selected property.
                ClsDataObject.OKClick = false;
                ClsDataObject.NoPublish = false;
                ClsDataObject.Increment = 1;
                ClsDataObject.StartNumber = 1;
                ClsDataObject.padding = 1;
                ClsDataObject.Prefix = string.Empty;
                ClsDataObject.Suffix = string.Empty;
                ClsDataObject.SelectedProperty = string.Empty;
            }
            catch (Exception ex)
            {
                // Errors are shown and logged, and the finally block still restores the tree. In
                // that case the ClsDataObject reset above is skipped.
                MessageBoxEx.Show("Error Occured: btnSheetIndex_Click() -> " + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnSheetIndex_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            finally
            {
                // UpdateSelected uses the copied nodes and the expand-state map to reselect and
                // re-expand the matching nodes in the rebuilt tree.
                UpdateSelected(this.advTree1, copySelectedNodes, dicNodeExpandState);
                DevComponents.AdvTree.Node focusedNode = null;
                // When the first root node is among the selected nodes, the second selected node
                // is preferred as the focus, and the root is used only when it is the sole
                // selection.
                if (this.advTree1.SelectedNodes.Contains(this.advTree1.Nodes[0]))
                {
                    if (this.advTree1.SelectedNodes.Count > 1)
                    {
                        focusedNode = this.advTree1.SelectedNodes[1];
                    }
                    else
                    {
                        focusedNode = this.advTree1.SelectedNodes[0];
                    }
                }
                // If nothing is selected, the first copied node is used when there is one.
                if (focusedNode == null && this.advTree1.SelectedNodes.Count == 0 && copySelectedNodes.Count > 0)
                {
                    focusedNode = copySelectedNodes[0];
                }
                // Handlers are detached while the selection is collapsed to the single focused
                // node, so this final reselect does not trigger the selection logic.
                this.advTree1.BeforeNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                this.advTree1.AfterNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                // The selection is replaced only when a focus candidate was found. Otherwise the
                // selection made by UpdateSelected is left as it is.
                if (focusedNode != null)
                {
                    this.advTree1.SelectedNodes.Clear();
                    this.advTree1.Refresh();
                    this.advTree1.RecalcLayout();
                    this.advTree1.SelectedNodes.Add(focusedNode);
                }
                this.advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                this.advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                // The scroll offset is restored after RecalcLayout so that it applies to the
                // rebuilt layout rather than to the cleared one.
                this.advTree1.AutoScrollPosition = new Point(tvXPos, tvYPos);
                this.advTree1.Focus();

            }
        }
        /// <summary>
        /// Both count buttons share this handler, and the sender's Name picks the value. The name
        /// btnSheetCount gives iSheetCount, btnPasteSelectedSheetcount gives iSelectedSheetCount,
        /// and any other name gives 0. IsInProcess is false while the handler works and is set true
        /// on each normal return. The outer catch and the early return in the publish check leave
        /// it false.
        /// </summary>
        private void btnSheetCount_Click(object sender, EventArgs e)
        {
            IsInProcess = false;
            try
            {
                // A sender that is not a ButtonItem throws here, and the outer catch reports it.
                ButtonItem btnItem = (ButtonItem)sender;
                int Count = 0;
                if (btnItem.Name == "btnSheetCount")
                {
                    Count = this.iSheetCount;
                }
                else if (btnItem.Name == "btnPasteSelectedSheetcount")
                {
                    Count = this.iSelectedSheetCount;
                }
                // The target grid is chosen in a fixed order of precedence. The sheet grid comes
                // first when it has a selected row or was clicked and no other focus flag is set.
                // The sheet custom grid comes next. After that, exactly one leave flag picks the
                // sheet-set, project-control, sheet custom or sheet-set custom grid. The first two
                // branches return straight after their loops.
                if ((this.gridControl1.SelectedRows.Count > 0 || bClickSheetGrid))
                {
                    if (!bClickSheetCustomGrid && !bSheetSetLeave && !bProjControlLeave && !bSheetCustomLeave && !bSheetSetCustomLeave)
                    {
                        try
                        {
                            if (this.gridControl1.DataRows.Count != 0)
                            {
                                for (int i = 0; i < this.gridControl1.DataRows.Count; i++)
                                {
                                    // With the no-publish checkbox unchecked, a value of "2" in
                                    // row 3's value cell makes the handler return without writing
                                    // anything, with IsInProcess still false.
                                    if (!chkSheetswithNoPublish.Checked)
                                    {
                                        if (this.gridControl1.DataRows[3].Cells[1].Value.ToString() == "2")
                                        {
                                            return;
                                        }
                                    }
                                    // When the grid was not clicked, the current row's edit is
                                    // committed and the current cell is moved to its value column,
                                    // so the match below succeeds for that row.
                                    if (!bClickSheetGrid)
                                    {
                                        if (this.gridControl1.CurrentRow == this.gridControl1.DataRows[i])
                                        {
                                            gridControl1.CurrentCell.ParentRow.EndEdit();
                                            this.gridControl1.CurrentCell = this.gridControl1.DataRows[i].Cells[1];
                                        }
                                    }
                                    if (this.gridControl1.CurrentCell == this.gridControl1.DataRows[i].Cells[1] || this.gridControl1.CurrentRow == this.gridControl1.DataRows[i])
                                    {
                                        // Rows whose name cell matches any of these resource
                                        // strings are left unchanged. Any other matched row gets
                                        // the count as text in column 1 and has column 2 set to
                                        // false. For example, a count of 12 is written as "12".
                                        if (this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("Includeforpublish") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("SheetNumber") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("SheetTitle") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("Title") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("FilePath") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("FileLayoutPath") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("FileLayoutName") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("ExpectedPath") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("FoundPath") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("Relative_FileName") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("Unc_FileName") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("SpecialFolder_FileName") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("Environ_FileName") &&
                                                this.gridControl1.DataRows[i].Cells[0].Value.ToString() != m_ResourceManager.GetString("Local_FileName"))
                                        {
                                            // The pending edit is ended before the assignment so
                                            // the value being typed cannot later overwrite the
                                            // count.
                                            gridControl1.CurrentCell.ParentRow.EndEdit();
                                            this.gridControl1.DataRows[i].Cells[1].Value = Count.ToString();
                                            gridControl1.CurrentCell = this.gridControl1.DataRows[i].Cells[1];
                                            this.gridControl1.DataRows[i].Cells[2].Value = false;
                                        }
                                    }
                                }
                            }
                            IsInProcess = true;
                            return;
                        }
                        catch
                        {
                            IsInProcess = true;
                            return;
                        }
                    }
                }

                if ((!bClickSheetGrid) && (bClickSheetCustomGrid || this.gridControl2.SelectedRows.Count > 0))
                {
                    if (!bSheetSetLeave && !bProjControlLeave && !bSheetCustomLeave && !bSheetSetCustomLeave)
                    {
                        try
                        {
                            if (this.gridControl2.DataRows.Count > 0)
                            {
                                for (int i = 0; i < this.gridControl2.DataRows.Count; i++)
                                {
                                    // gridControl2 has no row-name filter. The current row, or the
                                    // row owning the current cell, always gets the count and has
                                    // column 2 set to false.
                                    if (this.gridControl2.CurrentCell == this.gridControl2.DataRows[i].Cells[1] || this.gridControl2.CurrentRow == this.gridControl2.DataRows[i])
                                    {
                                        gridControl2.CurrentCell.ParentRow.EndEdit();
                                        this.gridControl2.CurrentCell = this.gridControl2.DataRows[i].Cells[1];
                                        this.gridControl2.CurrentCell.Value = Count.ToString();
                                        this.gridControl2.CurrentCell = this.gridControl2.DataRows[i].Cells[1];
                                        this.gridControl2.DataRows[i].Cells[2].Value = false;
                                    }
                                }
                            }
                            IsInProcess = true;
                            return;
                        }
                        catch
                        {
                            IsInProcess = true;
                            return;
                        }
                    }
                }

                // These four branches are mutually exclusive. The sheet-set and project-control
                // branches need their own leave flag, while the two custom grids also accept a
                // selected row in place of the flag.
                if ((!bClickSheetGrid) && (!bClickSheetCustomGrid) && (bSheetSetLeave) && (!bProjControlLeave) && (!bSheetCustomLeave) && (!bSheetSetCustomLeave))
                {
                    if (this.gridSheetSetProp.DataRows.Count > 0)
                    {
                        // The current column is forced to the value column, and only rows 0 and 2
                        // accept the count. With fewer than three rows, a current cell outside row
                        // 0 makes the DataRows[2] lookup throw into the outer catch.
                        gridSheetSetProp.CurrentColumn = gridSheetSetProp.Columns[1];
                        if ((this.gridSheetSetProp.CurrentCell == this.gridSheetSetProp.DataRows[0].Cells[1]) || (this.gridSheetSetProp.CurrentCell == this.gridSheetSetProp.DataRows[2].Cells[1]))
                        {
                            gridSheetSetProp.CurrentCell.ParentRow.EndEdit();
                            this.gridSheetSetProp.CurrentCell.Value = Count.ToString();
                        }
                    }
                }
                else if ((!bClickSheetGrid) && (!bClickSheetCustomGrid) && (!bSheetSetLeave) && (bProjControlLeave) && (!bSheetCustomLeave) && (!bSheetSetCustomLeave))
                {
                    if (this.gridProjectControl.DataRows.Count > 0)
                    {
                        // In the project-control grid, the row owning the current cell or the
                        // current row gets the count. Rows with fewer than two cells are skipped.
                        foreach (Xceed.Grid.DataRow row in this.gridProjectControl.DataRows)
                        {
                            if (row.Cells.Count > 1 && row.Cells[1] != null)
                            {
                                if (this.gridProjectControl.CurrentCell == row.Cells[1] || this.gridProjectControl.CurrentRow == row)
                                {
                                    gridProjectControl.CurrentCell.ParentRow.EndEdit();
                                    this.gridProjectControl.CurrentCell = row.Cells[1];
                                    this.gridProjectControl.CurrentCell.Value = Count.ToString();
                                }
                            }
                        }
                    }
                }
                else if ((!bClickSheetGrid) && (!bClickSheetCustomGrid) && (!bSheetSetLeave) && (!bProjControlLeave) && (bSheetCustomLeave || this.gridSheetCustomProp.SelectedRows.Count > 0) && (!bSheetSetCustomLeave))
                {
                    if (this.gridSheetCustomProp.DataRows.Count > 0)
                    {
                        // Same matching as the project-control grid, applied to the sheet custom
                        // properties.
                        foreach (Xceed.Grid.DataRow row in this.gridSheetCustomProp.DataRows)
                        {
                            if (row.Cells.Count > 1 && row.Cells[1] != null)
                            {
                                if (this.gridSheetCustomProp.CurrentCell == row.Cells[1] || this.gridSheetCustomProp.CurrentRow == row)
                                {
                                    gridSheetCustomProp.CurrentCell.ParentRow.EndEdit();
                                    this.gridSheetCustomProp.CurrentCell = row.Cells[1];
                                    this.gridSheetCustomProp.CurrentCell.Value = Count.ToString();
                                }
                            }
                        }
                    }
                }
                else if ((!bClickSheetGrid) && (!bClickSheetCustomGrid) && (!bSheetSetLeave) && (!bProjControlLeave) && (!bSheetCustomLeave) && (bSheetSetCustomLeave || this.gridSheetSetCustomProp.SelectedRows.Count > 0))
                {
                    if (this.gridSheetSetCustomProp.DataRows.Count > 0)
                    {
                        // Same matching again for the sheet-set custom properties grid.
                        foreach (Xceed.Grid.DataRow row in this.gridSheetSetCustomProp.DataRows)
                        {
                            if (row.Cells.Count > 1 && row.Cells[1] != null)
                            {
                                if (this.gridSheetSetCustomProp.CurrentCell == row.Cells[1] || this.gridSheetSetCustomProp.CurrentRow == row)
                                {
                                    gridSheetSetCustomProp.CurrentCell.ParentRow.EndEdit();
                                    this.gridSheetSetCustomProp.CurrentCell = row.Cells[1];
                                    this.gridSheetSetCustomProp.CurrentCell.Value = Count.ToString();
                                }
                            }
                        }
                    }
                }
                // This normal exit is reached when the leave-flag branches ran or when no branch
                // matched, and in both cases IsInProcess is marked true.
                IsInProcess = true;
                return;
            }
            catch (Exception z)
            {
                // A failure is shown and logged, and IsInProcess stays false.
                MessageBoxEx.Show("Error Occured: btnSheetCount_Click() -> " + z.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnSheetCount_Click(): ", z.Source + " ==> " + z.Message + " ==> " + z.StackTrace + " ==> END ");
            }
        }
    }
}
