/*
 * Writes the property editor's grid edits into the sheet-set XML held in Doc and then saves that
 * XML. First, each grid's change handlers are detached while its current cell moves to row 0,
 * which commits pending edits. Next, the first DbFingerPrint and FileRevision props are refreshed.
 * One of two exclusive branches follows: the five sheet-set grids go to helper objects and the
 * root view is rebuilt, or each selected sheet's AcSmSheet element is rewritten from gridControl1
 * and gridControl2, queuing layout renames in objLayoutInfo. Subset values are saved before either
 * branch. The outer finally always writes Doc, rebuilds the tree and restores selection and
 * expansion from backups.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using Xceed.Grid;
using System.Linq;
using System.Runtime.InteropServices;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using AutoCADAutomation.All_Classes;
using AutoCADAutomation.Properties;
using System.Xml.Linq;
using System.Linq.Expressions;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor
    {
        /// <summary>
        /// Writes the edited grid values back into the loaded sheet-set XML (Doc), then saves Doc
        /// to xmlpath and restores the tree selection. The save in the outer finally block runs on
        /// every path, including the early return when regOK is false or openRO is true, and when
        /// an exception is caught. A failed edit is therefore still written out. saveToDST is
        /// passed straight to SaveXMLDoc.
        /// </summary>
        private void SaveAllProperties(bool saveToDST = true)
        {
            // Three layers of error handling nest here. The cell-move try, the property-write try
            // and this outer try each catch their own failures. Only this outer level is followed
            // by the finally that saves Doc and restores the selection. A failure absorbed by an
            // inner catch never reaches the outer catch. The outer message therefore appears only
            // for failures outside the inner handlers, such as the handler re-attachment after the
            // cell moves or the scroll restore at the end.
            try
            {

                // Store current scroll position
                int horizontalScroll = advTree1.AutoScrollPosition.X;
                // AutoScrollPosition returns negative offsets. It is stored as read here and
                // assigned back near the end of the method.
                int verticalScroll = advTree1.AutoScrollPosition.Y;

                // IsInProcess is cleared at the start of every save, before any grid or handler
                // work. Nothing in this method sets it back to true, so after any call, successful
                // or not, the flag reads false.
                IsInProcess = false;

                // obj gathers one pending layout rename: sheet ID, title, drawing location, and
                // the old and new layout names. Either the single-sheet rename step or the
                // multi-sheet lookup inside the sheet loop fills it. It is only moved into
                // objLayoutInfo by the check at the end of each matched sheet, so a rename
                // recorded by the single-sheet step is queued there as well. When no sheet ID
                // matches, nothing is queued and obj is dropped when the method ends.
                AutoCADAutomation.All_Classes.ClsLayoutInfo obj = new ClsLayoutInfo();
                // This try guards only the cell moves. Its finally re-attaches the handlers
                // whether each move succeeded or threw, so a failed move does not leave a grid
                // without its change logic. The catch only turns the exception into text and drops
                // it, so the user sees no message for this step.
                try
                {

                    // Every CurrentCellChanged handler is detached before the current cell moves
                    // to row 0, so moving it does not run the per-grid change logic partway
                    // through a save. The finally block re-attaches each handler exactly once.
                    // Detaching again without that re-attach would leave a grid with no handler.
                    this.gridControl1.CurrentColumnChanged -= new System.EventHandler(this.gridControl1_CurrentColumnChanged);
                    // gridControl1 is the only grid that also loses its CurrentColumnChanged
                    // handler, because moving its current cell to column 0 can change the current
                    // column as well as the row. The other seven grids lose only
                    // CurrentCellChanged.
                    this.gridControl1.CurrentCellChanged -= new System.EventHandler(this.gridControl1_CurrentCellChanged);
                    this.gridControl2.CurrentCellChanged -= new System.EventHandler(this.gridControl2_CurrentCellChanged);
                    this.gridSheetSetProp.CurrentCellChanged -= new System.EventHandler(this.gridSheetSetProp_CurrentCellChanged);
                    this.gridProjectControl.CurrentCellChanged -= new System.EventHandler(this.gridProjectControl_CurrentCellChanged);
                    this.gridSheetCustomProp.CurrentCellChanged -= new System.EventHandler(this.gridSheetCustomProp_CurrentCellChanged);
                    this.gridSheetCreation.CurrentCellChanged -= new System.EventHandler(this.gridSheetCreation_CurrentCellChanged);
                    this.gridSheetSetCustomProp.CurrentCellChanged -= new System.EventHandler(this.gridSheetSetCustomProp_CurrentCellChanged);
                    this.gridSubsetProperties.CurrentCellChanged -= new System.EventHandler(this.gridSubsetProperties_CurrentCellChanged);

                    // Moving the current cell off the edited cell makes the grid end the pending
                    // edit, so its value reaches the row before it is read below. Grids that have
                    // no rows or no current cell are left as they are.
                    if (this.gridControl1 != null && this.gridControl1.DataRows.Count > 0 && this.gridControl1.CurrentCell!=null)
                    {
                        // The target is always the first cell of the first data row. A grid with
                        // no current cell is not moved, so the save does not give it one. An empty
                        // grid is not touched at all, since it has no row 0. The chosen cell stays
                        // current after the save unless a later step clears the grid.
                        this.gridControl1.CurrentCell = this.gridControl1.DataRows[0].Cells[0];
                    }
                    if (this.gridControl2 != null && this.gridControl2.DataRows.Count > 0 && this.gridControl2.CurrentCell != null)
                    {
                        this.gridControl2.CurrentCell = this.gridControl2.DataRows[0].Cells[0];
                    }
                    if (this.gridSheetSetProp.DataRows.Count>0 && this.gridSheetSetProp.CurrentCell != null )
                    {
                        this.gridSheetSetProp.CurrentCell = this.gridSheetSetProp.DataRows[0].Cells[0];
                    }
                    if (this.gridProjectControl.DataRows.Count > 0 && this.gridProjectControl.CurrentCell != null)
                    {
                        this.gridProjectControl.CurrentCell = this.gridProjectControl.DataRows[0].Cells[0];
                    }
                    if (this.gridSheetCustomProp.DataRows.Count > 0 && this.gridSheetCustomProp.CurrentCell != null)
                    {
                        this.gridSheetCustomProp.CurrentCell = this.gridSheetCustomProp.DataRows[0].Cells[0];
                    }
                    if (this.gridSheetCreation.DataRows.Count > 0 && this.gridSheetCreation.CurrentCell != null)
                    {
                        this.gridSheetCreation.CurrentCell = this.gridSheetCreation.DataRows[0].Cells[0];
                    }
                    if (this.gridSheetSetCustomProp.DataRows.Count > 0 && this.gridSheetSetCustomProp.CurrentCell != null)
                    {
                        this.gridSheetSetCustomProp.CurrentCell = this.gridSheetSetCustomProp.DataRows[0].Cells[0];
                    }
                    if (this.gridSubsetProperties.DataRows.Count > 0 && this.gridSubsetProperties.CurrentCell != null)
                    {
                        this.gridSubsetProperties.CurrentCell = this.gridSubsetProperties.DataRows[0].Cells[0];
                    }
                }

                catch (Exception exp)
                {
                    // A failure while moving cells is ignored, and the save goes on with whatever
                    // values the grids already hold.
                    exp.ToString();
                }

                finally
                {
                    this.gridControl1.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);
                    this.gridControl1.CurrentCellChanged += new System.EventHandler(this.gridControl1_CurrentCellChanged);
                    this.gridControl2.CurrentCellChanged += new System.EventHandler(this.gridControl2_CurrentCellChanged);
                    this.gridSheetSetProp.CurrentCellChanged += new System.EventHandler(this.gridSheetSetProp_CurrentCellChanged);
                    this.gridProjectControl.CurrentCellChanged += new System.EventHandler(this.gridProjectControl_CurrentCellChanged);
                    this.gridSheetCustomProp.CurrentCellChanged += new System.EventHandler(this.gridSheetCustomProp_CurrentCellChanged);
                    this.gridSheetCreation.CurrentCellChanged += new System.EventHandler(this.gridSheetCreation_CurrentCellChanged);
                    this.gridSheetSetCustomProp.CurrentCellChanged += new System.EventHandler(this.gridSheetSetCustomProp_CurrentCellChanged);
                    this.gridSubsetProperties.CurrentCellChanged += new System.EventHandler(this.gridSubsetProperties_CurrentCellChanged);

                }





                // With an empty tree there is nothing to save, but the outer finally block still
                // writes Doc.
                if (advTree1.Nodes.Count > 0)
                {
                    // bSave is set and all eight per-grid leave flags are cleared together before
                    // anything is written, whichever branch follows. The rename steps set bSave to
                    // true again, so within this method it only ever becomes true and is never
                    // cleared. The leave flags stay false after the save, including on the early
                    // return for regOK or openRO.
                    bSave = true;
                    bFirstGridLeave = false;
                    bSecondGridLeave = false;
                    bSheetSetLeave = false;
                    bProjControlLeave = false;
                    bSheetCustomLeave = false;
                    bSheetSetCustomLeave = false;
                    bSheetcreationleave = false;
                    bSubsetLeave = false;

                    // The wait cursor set here is reset to Default only at the end of the outer
                    // try. On the early return taken when regOK is false or openRO is true, that
                    // reset is skipped, so the cursor stays as set here until something else
                    // changes it.
                    Cursor.Current = Cursors.WaitCursor;

                    // This try covers the fingerprint stamp and every branch that writes
                    // properties. Its catch logs and shows a message, then lets control fall
                    // through to the scroll restore and cursor reset, as on success. Nothing is
                    // rolled back: any change already made to Doc stays, and the outer finally
                    // saves it.
                    try
                    {

                        // When regOK is false or openRO is true, this returns before any property
                        // is written. The finally block still runs and saves Doc and reselects
                        // nodes.
                        if (regOK == true && openRO == false)
                        {
                            int i = 0;

                            // Only the first DbFingerPrint and FileRevision props are touched. The
                            // loop stops once i reaches 2.
                            foreach (XmlNode node in Doc.SelectNodes(".//AcSmProp"))
                            {
                                // The scan covers every AcSmProp in the whole document in document
                                // order. The first DbFingerPrint and the first FileRevision found
                                // anywhere are the ones changed, whatever element holds them. Each
                                // AcSmProp reached before the loop stops must carry a propname
                                // attribute for these comparisons. A document that holds neither
                                // prop is scanned to the end and left unchanged.
                                if (node.Attributes["propname"].Value == "DbFingerPrint")
                                {
                                    // Each save stamps a fresh fingerprint: "g" followed by a
                                    // hyphenated GUID.
                                    node.InnerText = "g" + Guid.NewGuid().ToString();
                                    i++;
                                }
                                if (node.Attributes["propname"].Value == "FileRevision")
                                {
                                    try
                                    {
                                        // Example: a revision of " 7 " becomes "8". Text that does
                                        // not parse is left unchanged, but it still counts toward
                                        // i.
                                        node.InnerText = (Convert.ToInt32(node.InnerText.Trim().ToString()) + 1).ToString();
                                    }
                                    catch
                                    {

                                    }
                                    i++;
                                }

                                // If either prop is missing, i never reaches 2 and the loop runs
                                // over every AcSmProp.
                                if (i == 2)//increasing the performance
                                    break;

                            }
                        }
                        else
                        {
                            // Returning here skips the fingerprint and revision stamp and every
                            // property write. The outer finally still saves Doc, rebuilds the
                            // tree, reapplies the selection and calls UpdateDblFile. The scroll
                            // restore and focus call at the end of the outer try are skipped on
                            // this path.
                            return;
                        }
                        // To Assign the Subset Properties after New SubsetView is created
                        if (gridSubsetProperties.DataRows.Count > 0)
                        {
                            // Subset values are written before either of the exclusive branches
                            // that follow, and independently of them: this step runs whenever the
                            // subset grid has rows. A failure is logged under its own
                            // SaveSubsetProperties tag with message and stack trace, and no dialog
                            // is shown. The method then carries on, so the sheet-set or sheet
                            // writes still happen in the same save.
                            try
                            {
                                // Subset nodes are the ones with ImageIndex 1. Their IDs are
                                // compared case-insensitively and duplicates are dropped, so a
                                // subset selected twice is saved once.
                                var selectedSubsetUniqueIds = advTree1.SelectedNodes
                                    .Cast<DevComponents.AdvTree.Node>()
                                    .Where(node => node.ImageIndex == 1 && node.Tag is TreeTagItem)
                                    .Select(node => ((TreeTagItem)node.Tag).UniqueId)
                                    .Where(id => !string.IsNullOrWhiteSpace(id))
                                    .Distinct(StringComparer.OrdinalIgnoreCase)
                                    .ToList();

                                // The helper is skipped when no selected node is a subset with a
                                // non-blank ID, even if the subset grid has rows. All distinct IDs
                                // go to a single call together with Doc and the grid, so several
                                // selected subsets are handled in one pass. Example: subsets
                                // tagged "S1", "s1" and "S2" give the list "S1", "S2", because
                                // Distinct keeps the first spelling it meets.
                                if (selectedSubsetUniqueIds.Count > 0)
                                {
                                    clsShowSubsetProperties.SaveSubsetProperties(Doc, gridSubsetProperties, selectedSubsetUniqueIds);
                                }
                            }
                            catch (Exception exp)
                            {
                                ClsLogError.TrackAutoChart("SSMPropEditor->SaveSubsetProperties(): " + exp.Message, exp.StackTrace);
                            }
                        }

                        // To Assign the Sheet Set Properties after New SubsetView is created 
                        if (gridSheetSetProp.DataRows.Count > 0 || gridProjectControl.DataRows.Count > 0 || gridSheetCustomProp.DataRows.Count > 0 || gridSheetCreation.DataRows.Count > 0 || gridSheetSetCustomProp.DataRows.Count > 0)
                        {
                            // Any one of the five sheet-set grids holding rows selects this
                            // branch. The per-sheet branch after it is chained with else if, so a
                            // save runs at most one of the two, and the sheet-set grids win
                            // whenever they have rows. gridSubsetProperties is not part of this
                            // test, because it was handled separately just before.
                            try
                            {
                                // Exceptions from the sheet-set save are swallowed. The grids and
                                // tree are still rebuilt below, so a failed write shows no
                                // message.
                                this.clsShowSHeetSetProperties.SaveSheetSetProperties(Doc, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp);
                            }
                            catch
                            {

                            }

                            // Everything from here to the end of this branch shares one empty
                            // catch. A failure partway through leaves the grids, panels and
                            // selection as far as that step got, with no log entry and no message.
                            // The outer finally still saves Doc and rebuilds the tree. The steps
                            // run in order: capture the selection, refresh the root text, clear
                            // the grids, restore the selection, then refill the root view.
                            try
                            {
                                Cursor.Current = Cursors.WaitCursor;
                                //reassigning selected nodes and settings
                                arlSelectedSheets.Clear();
                                // The selection is captured before the grids and tree are rebuilt,
                                // so it can be added back once the select events are detached.
                                // arlSelectedSheets holds the live Node objects, not copies. It is
                                // cleared first, so it reflects only the selection at this save.
                                foreach (DevComponents.AdvTree.Node n in advTree1.SelectedNodes)
                                {
                                    arlSelectedSheets.Add(n);
                                }

                                // refreshing the root nodes cells
                                XmlNodeList xmlNode = Doc["AcSmDatabase"].ChildNodes;
                                //assigng the root node value to match
                                string rootNdTxt = GetRootNodeText(xmlNode);

                                //changing the root node text, which also changes all its children's cell texts"

                                foreach (DevComponents.AdvTree.Cell c in advTree1.Nodes[0].Cells)
                                {
                                    // Every non-empty cell of the root row receives the same
                                    // rootNdTxt, so a root with several text columns shows that
                                    // text in each of them. The text is built from the children of
                                    // Doc's AcSmDatabase element, which must exist for this step.
                                    // Without it, reading ChildNodes throws, and the shared empty
                                    // catch ends the rest of this branch.
                                    if (!string.IsNullOrEmpty(c.Text))
                                    { c.Text = rootNdTxt; };
                                }

                                // The root node's cells are set from GetRootNodeText on the
                                // freshly read XML. Only non-empty cells are overwritten.
                                advTree1.Refresh();  //refresh to show the the new Path or Name from the Grid
                                try
                                {
                                    // The horizontal scroll bar is docked to the bottom only while
                                    // it exists and is visible; a hidden bar keeps its current
                                    // docking. Any failure here is swallowed by its own catch, so
                                    // the grid reset that follows still runs.
                                    if (advTree1.HScrollBar != null && advTree1.HScrollBar.Visible)
                                        advTree1.HScrollBar.Dock = DockStyle.Bottom;
                                }
                                catch
                                {

                                }

                                // The four selection lists are emptied after a sheet-set save, and
                                // nothing later in this branch refills them. The per-sheet branch
                                // reads arrSelectedNodes and arrSelectedSheetIDs, but the two
                                // branches are exclusive, so that branch never sees these cleared
                                // lists within the same call.
                                arrSelectedNodes.Clear();
                                arrSelectedSheetIDs.Clear();
                                ArrSelSheetText.Clear();
                                ArrAllSheetTextinSubset.Clear();

                                try
                                {
                                    try
                                    {
                                        // The data set's tables are cleared only when there are
                                        // any, so an already empty set is left alone. A failure
                                        // here is swallowed on its own, so the gridControl2 and
                                        // gridControl1 resets that follow still run.
                                        if (dtsFirstGrid.Tables.Count!=0)
                                        {
                                            dtsFirstGrid.Tables.Clear();
                                        }

                                    }
                                    catch
                                    {

                                    }

                                    //To Resolve Prob in Properties Grid
                                    this.gridControl2.CurrentCellChanged -= new System.EventHandler(this.gridControl2_CurrentCellChanged);
                                    this.gridControl2.SelectedRowsChanged -= new System.EventHandler(this.gridControl2_SelectedRowsChanged);
                                    // Handlers are detached while DataSource is cleared, so the
                                    // clear does not fire selection or cell logic on a grid that
                                    // is half torn down.
                                    this.gridControl2.DataSource = null;
                                    this.gridControl2.CurrentCellChanged += new System.EventHandler(this.gridControl2_CurrentCellChanged);
                                    this.gridControl2.SelectedRowsChanged += new System.EventHandler(this.gridControl2_SelectedRowsChanged);
                                    //
                                    try
                                    {
                                        // gridControl1 loses all three of its handlers while its
                                        // rows and columns are removed, so neither clearing step
                                        // runs its cell, row-selection or column logic.
                                        // gridControl2 was emptied by dropping its data source,
                                        // but this grid is cleared in place, rows before columns.
                                        this.gridControl1.CurrentCellChanged -= new System.EventHandler(this.gridControl1_CurrentCellChanged);
                                        this.gridControl1.SelectedRowsChanged -= new System.EventHandler(this.gridControl1_SelectedRowsChanged);
                                        this.gridControl1.CurrentColumnChanged -= new System.EventHandler(this.gridControl1_CurrentColumnChanged);
                                        this.gridControl1.DataRows.Clear();
                                        this.gridControl1.Columns.Clear();
                                    }
                                    catch (Exception exp)
                                    {
                                        // The log entry joins source, message and stack trace with
                                        // arrows and ends with END. The dialog instead shows the
                                        // message and stack trace passed through MessageSplit with
                                        // 800, the same argument every error dialog in this method
                                        // uses.
                                        ClsLogError.TrackAutoChart("SSMPropEditor->SaveAllProperties():Unable to Clear GridControl1: ", exp.Source + " ==> " + exp.Message + " ==> " + exp.StackTrace + " ==> " + "END ");
                                        try
                                        {
                                            // MessageBoxEx needs a live form handle. While the
                                            // form is closing or disposed, the plain MessageBox is
                                            // used instead.
                                            if (isClosing || this.IsDisposed || !this.IsHandleCreated)
                                            {
                                                MessageBox.Show(ClsLogError.MessageSplit("Error Occured: SaveAllProperties():Unable to Clear GridControl1: -> " + exp.Message + Environment.NewLine + exp.StackTrace, 800));
                                            }
                                            else
                                            {
                                                MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: SaveAllProperties():Unable to Clear GridControl1: -> " + exp.Message + Environment.NewLine + exp.StackTrace, 800));
                                            }
                                        }
                                        catch
                                        {
                                            // If showing MessageBoxEx itself throws, the plain
                                            // MessageBox is tried with the same text. This last
                                            // attempt has no handler of its own. A failure there
                                            // runs the finally, which restores the handlers, and
                                            // then reaches the enclosing empty catch, skipping the
                                            // gridControl1 refresh.
                                            MessageBox.Show(ClsLogError.MessageSplit("Error Occured: SaveAllProperties():Unable to Clear GridControl1: -> " + exp.Message + Environment.NewLine + exp.StackTrace, 800));
                                        }
                                    }
                                    finally
                                    {
                                        // The three handlers come back in finally, so each detach
                                        // before the clear is paired with exactly one re-attach.
                                        // This holds whether the clear succeeded, failed with a
                                        // message, or failed while showing that message.
                                        this.gridControl1.CurrentCellChanged += new System.EventHandler(this.gridControl1_CurrentCellChanged);
                                        this.gridControl1.SelectedRowsChanged += new System.EventHandler(this.gridControl1_SelectedRowsChanged);
                                        this.gridControl1.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);

                                    }
                                    this.gridControl1.Refresh();

                                }
                                catch
                                {

                                }
                                // dtsData and dtstempDtCollection are replaced with new empty
                                // DataSets rather than cleared. Any other reference still held to
                                // the old sets keeps its contents, and from here on this form
                                // works with the fresh instances.
                                dtsData = new DataSet();
                                dtstempDtCollection = new DataSet();

                                //seting the last selection
                                try
                                {
                                    advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                                    advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);

                                    // The nodes captured before the rebuild are added back to the
                                    // selection with the select events detached, so re-selecting
                                    // does not reload the grids.
                                    if (arlSelectedSheets.Count > 0)
                                    {
                                        foreach (DevComponents.AdvTree.Node nde in arlSelectedSheets)
                                        {
                                            // SelectedNodes.Add is called for each captured node,
                                            // so the previous multi-selection is restored node by
                                            // node from the same Node objects. An empty capture
                                            // adds nothing and leaves whatever selection the tree
                                            // already holds.
                                            advTree1.SelectedNodes.Add(nde);
                                        }
                                    }
                                    advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                                    advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                                }
                                catch
                                {
                                    // The catch block re-attaches the handlers as well. If the
                                    // foreach throws after detaching, they are still re-attached.
                                    advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                                    advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                                }

                                // A single selected node with ImageIndex 0 is the root. The
                                // sheet-set panels are shown and their grids are rebuilt from Doc.
                                if (advTree1.SelectedNodes.Count == 1 && advTree1.SelectedNode.ImageIndex == 0)
                                {
                                    grpRight.Visible = true;
                                    WindowsPanelSheetSetProp.Visible = true;
                                    panelSheetSetProp.Visible = true;
                                    WindowsPanelSheetProp.Visible = false;
                                    // gridControl2's Resize handler is detached only while
                                    // WindowsPanelSheetCustom is hidden, so its resize logic does
                                    // not run for that one visibility change. The handler is back
                                    // before the two group boxes are hidden, so hiding them can
                                    // still raise it.
                                    this.gridControl2.Resize -= new System.EventHandler(this.gridControl2_Resize);
                                    WindowsPanelSheetCustom.Visible = false;
                                    this.gridControl2.Resize += new System.EventHandler(this.gridControl2_Resize);
                                    grpSheetCustomProperties.Visible = false;
                                    grpSheetProperties.Visible = false;

                                    // cleaning the table values from pnls which is read lastly should be cleared first...
                                    panelSheetSetProp.Dock = System.Windows.Forms.DockStyle.Fill;
                                    this.SheetSetPropertiesHeightSet();
                                    // All six grids lose their rows first and then their columns,
                                    // in the same grid order. The subset grid is emptied here too,
                                    // although ShowSheetSetProperties is not handed it and nothing
                                    // in this branch refills it, so it stays empty after a
                                    // sheet-set save.
                                    this.gridSheetSetProp.DataRows.Clear();
                                    this.gridProjectControl.DataRows.Clear();
                                    this.gridSheetCustomProp.DataRows.Clear();
                                    this.gridSheetCreation.DataRows.Clear();
                                    this.gridSheetSetCustomProp.DataRows.Clear();
                                    this.gridSubsetProperties.DataRows.Clear();
                                    this.gridSheetSetProp.Columns.Clear();
                                    this.gridProjectControl.Columns.Clear();
                                    this.gridSheetCustomProp.Columns.Clear();
                                    this.gridSheetCreation.Columns.Clear();
                                    this.gridSheetSetCustomProp.Columns.Clear();
                                    this.gridSubsetProperties.Columns.Clear();
                                    if (!string.IsNullOrEmpty(strBrowsedFiledPath))
                                    {
                                        // A browsed DST path is only pushed when one was chosen.
                                        clsShowSHeetSetProperties.strDstPathName = strBrowsedFiledPath; // Assigning the browsed dst path to insert the property values , if already exist dont change it
                                    }
                                    // dataRow6 and dataRowTemplate2 share one CellValueChanged
                                    // handler. Both are cast to CellRow to reach that event, and
                                    // both lose the handler for the whole refill, so values set
                                    // during the fill do not reach it.
                                    try
                                    {
                                        ((CellRow)this.dataRow6).CellValueChanged -= new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
                                        ((CellRow)this.dataRowTemplate2).CellValueChanged -= new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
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

                                        // The Resize, cell and row handlers are detached while
                                        // ShowSheetSetProperties refills the grids, so the fill
                                        // does not fire the per-grid change logic. The finally
                                        // block restores every one of them.
                                        clsShowSHeetSetProperties.ShowSheetSetProperties(Doc, btnApply.Enabled, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp); //only first selected node properties are shown
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    finally
                                    {
                                        ((CellRow)this.dataRow6).CellValueChanged += new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
                                        ((CellRow)this.dataRowTemplate2).CellValueChanged += new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
                                        // gridControl1's CurrentColumnChanged handler is cycled
                                        // here as well, even though ShowSheetSetProperties is not
                                        // handed gridControl1. Because the restore sits in
                                        // finally, every detach in the try is matched by one
                                        // re-attach even if the refill throws partway.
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
                                    try
                                    {
                                        // AssignGridWidth runs on the five sheet-set grids only
                                        // after they are refilled; gridSubsetProperties is not in
                                        // the array. One shared catch surrounds the loop, so a
                                        // failure on one grid skips the widths of every grid after
                                        // it in the array, with no message.
                                        foreach (Xceed.Grid.GridControl grd in new Xceed.Grid.GridControl[] { gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp })
                                        {
                                            AssignGridWidth(grd);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    TreeTagItem ttagitem = new TreeTagItem();
                                    // A single "&" is doubled so the label shows it literally
                                    // instead of treating it as a mnemonic. Example: "A&B" becomes
                                    // "A&&B".
                                    string sh_Title = ((TreeTagItem)this.advTree1.Nodes[0].Tag).DisplayValue.ToString().Replace("&", "&&");
                                    // The title comes from the root node's TreeTagItem, whose
                                    // DisplayValue must be set. The label text is the localized
                                    // LabelSheetSetProperties string, a spaced hyphen, and the
                                    // escaped title. The label is rewritten on every save that
                                    // reaches this branch with a single root selection.
                                    lblSheetSetProperties.Text = m_ResourceManager.GetString("LabelSheetSetProperties") + " - " + sh_Title;
                                    // The select handlers were re-attached earlier in this branch,
                                    // so assigning SelectedNode here does raise BeforeNodeSelect
                                    // and AfterNodeSelect for the root. The node re-selection just
                                    // before it ran with both events detached.
                                    advTree1.SelectedNode = advTree1.Nodes[0];
                                    ExpandLastColumnSheetShetRegion();
                                }
                            }
                            catch
                            {
                            }
                        }
                        else if (gridControl1.DataRows.Count > 0 || gridControl2.Columns.Count > 0)
                        {
                            // item and sybStoreLayout are scratch strings reused for every
                            // resource key and grid value read in the sheet loop. Each read
                            // overwrites the previous one, so a value only holds until the next
                            // lookup, and later branches must not rely on what an earlier branch
                            // left in them.
                            string item = string.Empty, sybStoreLayout = string.Empty;
                            foreach (Xceed.Grid.DataRow r in gridControl1.DataRows)
                            {
                                // The new layout name is taken from the first gridControl1 row
                                // whose property cell matches "FileLayoutName", comparing
                                // case-insensitively.
                                if (((CellRow)r).Cells[m_ResourceManager.GetString("PropertyStr").ToString()].Value.ToString().ToUpper() == m_ResourceManager.GetString("FileLayoutName").ToString().ToUpper())
                                {
                                    // strLayoutNewName is not a local variable. When no row
                                    // matches, it keeps whatever value an earlier save or
                                    // selection gave it, and the rename checks that follow test
                                    // that value.
                                    strLayoutNewName = ((CellRow)r).Cells[m_ResourceManager.GetString("ValueStr").ToString()].Value.ToString();
                                    break;
                                }
                            }

                            //set layout name
                            if (IsRenameLayoutEnabled() && arrSelectedNodes.Count == 1 && strLayoutNewName != "*VARIES*")
                            {
                                // This step handles a single selected sheet. With several
                                // selected, arrSelectedNodes.Count exceeds one, and the lookup
                                // inside the sheet loop records renames instead. A name of
                                // "*VARIES*" blocks both routes, so no rename is recorded for it.
                                try
                                {
                                    // With no pending new sheets, the rename goes into obj.
                                    // Otherwise only the pending name lists are updated for the
                                    // current layout ID.
                                    if (lstNewSheetDwgLoc.Count < 1)
                                    {
                                        // A rename is recorded only when gridControl1 has rows,
                                        // the old name is known, and the two names differ after
                                        // upper-casing and trimming. Example: old "Layout1 " and
                                        // new "LAYOUT1" both become "LAYOUT1", so they compare
                                        // equal and nothing is recorded.
                                        if (this.gridControl1 != null && this.gridControl1.DataRows.Count > 0 && !string.IsNullOrEmpty(strLayoutOldName) && !string.Equals(strLayoutOldName.ToUpper().Trim().ToString(), strLayoutNewName.ToUpper().Trim().ToString()))
                                        {
                                            obj.SheetID = strCurrentLayoutID;
                                            obj.SheetTitle = strLayoutUnderSheet;
                                            obj.strDrawingLocation = strLayoutDWGPath;
                                            obj.strNewLytName = strLayoutNewName;
                                            obj.strOldLytName = strLayoutOldName;
                                            // strLayoutOldName takes the new name, so a second
                                            // save does not queue the same rename again.
                                            strLayoutOldName = strLayoutNewName;
                                            bSave = true;
                                        }
                                    }
                                    else
                                    {
                                        // With new sheets pending, no rename is recorded in obj;
                                        // only the pending name list is brought up to date. The
                                        // loop walks lstNewSheetDwgLoc by index and reads the ID
                                        // and name lists at the same index. An empty new name
                                        // never replaces a pending entry.
                                        string _layoutName = string.Empty;
                                        _layoutName = strLayoutNewName;
                                        for (int i = 0; i < lstNewSheetDwgLoc.Count; i++)
                                        {
                                            // lstNewSheetId and lstNewSheetLytName are indexed by
                                            // the same i as lstNewSheetDwgLoc, so all three lists
                                            // must stay the same length.
                                            if (lstNewSheetId[i] == strCurrentLayoutID && !string.IsNullOrEmpty(_layoutName) && lstNewSheetLytName[i] != _layoutName)
                                            {
                                                // Every pending entry whose ID equals
                                                // strCurrentLayoutID is updated, not only the first.
                                                // Entries that already hold this name are left
                                                // alone, as are entries for other sheets.
                                                lstNewSheetLytName[i] = _layoutName;
                                            }
                                        }
                                    }
                                }
                                catch (Exception exp)
                                {
                                    // A failure in the rename bookkeeping shows the localized
                                    // ErrorOccuredLayout text with the stack trace, and then the
                                    // property writes continue. Nothing is rolled back, so obj or
                                    // the pending lists may be partly filled.
                                    MessageBoxEx.Show(ClsLogError.MessageSplit(m_ResourceManager.GetString("ErrorOccuredLayout") + Environment.NewLine + exp.StackTrace, 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }


                            // item and sybStoreLayout are reset after the rename step, so the
                            // selected-sheet handling starts from empty strings whatever the
                            // rename lookup left in them.
                            item = string.Empty;
                            sybStoreLayout = string.Empty;


                            //setting the strSheet and arrSalSheetText 
                            this.GetSelectedSheetNames();
                            //Getting the SheetList in subset for the selected Sheet and these are used to store the LayoutLocation for the Renamed Layout
                            this.GetShtNamesSsetSelShtandSaveTitleNo();
                            //setting Cursor to WaitCursor
                            Cursor.Current = Cursors.WaitCursor;

                            // These six sheet-level flags live outside both loops. They are reset
                            // only when a sheet ID matches, which is also the only place they are
                            // read, so one matched sheet's findings never carry over into the
                            // next.
                            bool blnSht_Date = false;
                            bool blnSht_Number = false;
                            bool blnSht_Category = false;
                            bool blnSht_Description = false;
                            bool blnSht_Purpose = false;
                            bool blnIncludeForPublish = false;

                            //Getting all the XNode
                            XmlNodeList shtNodes = Doc.SelectNodes(".//AcSmSheet");

                            //Converting the Doc Form into XElements
                            XElement shtdoc = XElement.Load(new XmlNodeReader(Doc));

                            // arrSelectedNodes and arrSelectedSheetIDs are walked in step. If the
                            // ID list is shorter, the catch leaves strHashNo at its previous
                            // value.
                            for (int shtStrNo = 0; shtStrNo < arrSelectedNodes.Count; shtStrNo++)
                            {
                                try
                                {
                                    item = arrSelectedNodes[shtStrNo].ToString();
                                    // strHashNo is the ID that picks which AcSmSheet the inner
                                    // loop edits. It is compared with each sheet's trimmed ID
                                    // attribute, so spaces around the stored attribute do not
                                    // prevent a match.
                                    strHashNo = arrSelectedSheetIDs[shtStrNo].ToString();
                                }
                                catch { } //it will come only when it is Sheet Node..  so not updating strLayout and strHash

                                // Each sheet flag starts as false for every XML sheet node. A flag
                                // set to true means the matching prop was found and handled, so it
                                // is not written again at the end.
                                foreach (XmlNode node in shtNodes)
                                {
                                    // These seven layout-reference flags are declared inside the
                                    // node loop, so they start false for every sheet node tested,
                                    // matched or not. Only the AcSmAcDbLayoutReference walk sets
                                    // them, and they decide which path props
                                    // WritePathValuesInXMLFile adds afterwards.
                                    bool blnSht_FileName = false;
                                    bool blnSht_RelativeFileName = false;
                                    bool blnSht_FileLocationPath = false;
                                    bool blnSht_UNCFileLocationPath = false;
                                    bool blnSht_LocalFileLocationPath = false;
                                    bool blnSht_SpecialFolderFileLocationPath = false;
                                    bool blnSht_EnvironmentFileLocationPath = false;
                                    //to apply the correct properties to corresponding sheetname
                                    if (node.Attributes["ID"].Value.ToString().Trim() == strHashNo)
                                    {
                                        // These strings gather this sheet's stored layout number,
                                        // name and title, and each kind of stored file location.
                                        // They feed the rename record and the drawing search that
                                        // follow the child walk. Each starts empty for every
                                        // matched sheet.
                                        string layoutFilePath = string.Empty;
                                        string layOutNo = string.Empty;
                                        string layoutName = string.Empty;
                                        string layoutTitle = string.Empty;
                                        string layoutfileRelPath = string.Empty;
                                        string layoutRelativePath = string.Empty;
                                        string layoutFileFullPath = string.Empty;
                                        string layoutLocalFilePath = string.Empty;
                                        string layoutUNCFileLocation = string.Empty;
                                        string layoutSpecialFileLocation = string.Empty;
                                        string layoutenvironFileLocation = string.Empty;
                                        // The sheet flags are reset here rather than at
                                        // declaration, so each matched sheet in a multi-selection
                                        // starts clean, even though the flags are shared across
                                        // the whole loop.
                                        blnSht_Date = false;
                                        blnSht_Number = false;
                                        blnSht_Category = false;
                                        blnSht_Description = false;
                                        blnSht_Purpose = false;
                                        blnIncludeForPublish = false;

                                        // child is the matched AcSmSheet element. Any props that
                                        // are missing get appended to it.
                                        XmlNode child = node;

                                        string shtNodeValue = child.FirstChild.Name.ToString();

                                        //storing the old layout properties for the layout rename
                                        if (arrSelectedNodes.Count > 1 && strLayoutNewName != "*VARIES*")
                                        {
                                            // Start and end marks are logged with the current time
                                            // around the old-value lookup, which brackets how long
                                            // that lookup takes for each sheet.
                                            string strPathCheck = "PathCheck: SaveAllProperties():storeOldLayoutProp: starts";
                                            DateTime now = DateTime.Now;
                                            ClsLogError.TrackAutoChart(strPathCheck, now.ToString());
                                            // The query reads from shtdoc, a separate XElement
                                            // tree built before the sheet loop began. The old
                                            // values are therefore those the XML held at that
                                            // moment, unaffected by edits already made to Doc for
                                            // this sheet or for earlier ones in the same save.
                                            foreach (var item1 in from sheet in shtdoc.Descendants("AcSmSheet")
                                                                  where sheet.Attribute("ID").Value == strHashNo
                                                                  select new
                                                                  {
                                                                      // FileName and Number take the first match. Name and
                                                                      // Title take the last, because a sheet can hold a
                                                                      // nested prop with the same name.
                                                                      LayoutLocationFullPath = sheet.Descendants("AcSmProp").Where(t => t.Attribute("propname").Value == "FileName").FirstOrDefault(),
                                                                      LayoutLocationRelPath = sheet.Descendants("AcSmProp").Where(t => t.Attribute("propname").Value == "Relative_FileName").FirstOrDefault(),
                                                                      LayoutName = sheet.Descendants("AcSmProp").Where(t => t.Attribute("propname").Value == "Name").LastOrDefault(),
                                                                      LayoutTitle = sheet.Descendants("AcSmProp").Where(t => t.Attribute("propname").Value == "Title").LastOrDefault(),
                                                                      LayOutNumber = sheet.Descendants("AcSmProp").Where(t => t.Attribute("propname").Value == "Number").FirstOrDefault()

                                                                  })
                                            {
                                                // Each value is copied only when its prop exists; a
                                                // missing prop leaves the string empty. If several
                                                // sheets share this ID, every match is visited and
                                                // the last one's values win.
                                                if (item1.LayOutNumber != null)
                                                {
                                                    layOutNo = item1.LayOutNumber.Value.ToString();
                                                }
                                                if (item1.LayoutName != null)
                                                {
                                                    layoutName = item1.LayoutName.Value.ToString();
                                                }
                                                if (item1.LayoutTitle != null)
                                                {
                                                    layoutTitle = item1.LayoutTitle.Value.ToString();
                                                }
                                                if (item1.LayoutLocationRelPath != null)
                                                {
                                                    layoutfileRelPath = item1.LayoutLocationRelPath.Value.ToString();
                                                }
                                                if (item1.LayoutLocationFullPath != null)
                                                {
                                                    layoutFileFullPath = item1.LayoutLocationFullPath.Value.ToString();
                                                }
                                            }

                                            // FileName is read from the grid under the literal key
                                            // "FileName", not through the resource manager used
                                            // for most other rows. An unchanged value is left as
                                            // it stands and does not touch the XML.
                                            string strFilePathValue = GetPropertyValue("FileName");
                                            // A real FileName value from the grid is written, or
                                            // created with vt 8 if the prop is missing. The grid's
                                            // "varies" marker means the values differ and leaves
                                            // the prop alone.
                                            if (!string.IsNullOrEmpty(strFilePathValue) && (strFilePathValue != m_ResourceManager.GetString("varies") && strFilePathValue != layoutFileFullPath))
                                            {
                                                // SelectSingleNode with .// searches the whole
                                                // sheet, so the first FileName in document order is
                                                // changed. That may be one nested under the layout
                                                // reference rather than a direct child of the sheet.
                                                XmlNode filePathNode = node.SelectSingleNode(".//AcSmProp[@propname='FileName']");
                                                if (filePathNode != null)
                                                {
                                                    filePathNode.InnerText = strFilePathValue;
                                                }
                                                else
                                                {
                                                    XmlElement xElmt = Doc.CreateElement("AcSmProp");
                                                    xElmt.SetAttribute("propname", "FileName");
                                                    // vt 8 is the type attribute this method gives every
                                                    // prop it creates, except DoNotPlot, which gets vt
                                                    // 2.
                                                    xElmt.SetAttribute("vt", "8");
                                                    xElmt.InnerText = strFilePathValue;
                                                    node.AppendChild(xElmt);
                                                }
                                                // layoutFileFullPath takes the grid value so the
                                                // drawing search after the child walk checks the new
                                                // path. A FileName prop under the layout reference
                                                // replaces it again during the walk if one is
                                                // present.
                                                layoutFileFullPath = strFilePathValue;
                                            }

                                            // A rename is recorded only when the sheet's stored
                                            // layout Name differs from the new name, so sheets
                                            // that already carry it are skipped. obj.SheetID takes
                                            // strHashNo, and the old name comes from the snapshot,
                                            // not from any edit made in this save. A sheet with no
                                            // number uses its title alone.
                                            if (layoutName != strLayoutNewName)
                                            {

                                                obj.SheetID = strHashNo;
                                                if (string.IsNullOrEmpty(layOutNo))
                                                {
                                                    obj.SheetTitle = layoutTitle;
                                                }
                                                else
                                                {
                                                    // The title is formatted as "number - title".
                                                    // Example: "A101 - Plan".
                                                    obj.SheetTitle = layOutNo + " - " + layoutTitle;
                                                }

                                                //single layout rename path check,
                                                string _newPath = layoutFilePath;
                                                // layoutFilePath is still empty at this point, so
                                                // neither exists check succeeds and
                                                // strDrawingLocation is set later from the path
                                                // values gathered below.
                                                if (_newPath.StartsWith(".\\"))
                                                {
                                                    _newPath = _newPath.Remove(0, 2);
                                                }
                                                if (System.IO.File.Exists(layoutFilePath))
                                                {
                                                    obj.strDrawingLocation = layoutFilePath;
                                                }
                                                else if (System.IO.File.Exists(strdstPath + _newPath))
                                                {
                                                    obj.strDrawingLocation = strdstPath + _newPath;
                                                }
                                                obj.strNewLytName = strLayoutNewName;
                                                obj.strOldLytName = layoutName;
                                                bSave = true;
                                            }

                                            string strPathCheck1 = "PathCheck: SaveAllProperties():storeOldLayoutProp: ends";
                                            now = DateTime.Now;
                                            ClsLogError.TrackAutoChart(strPathCheck1, now.ToString());
                                        }

                                        // Children are walked backwards, so RemoveChild calls
                                        // below do not shift the indices still to be visited.
                                        for (int j = child.ChildNodes.Count - 1; j >= 0; j--)
                                        {
                                            // Each direct child of the sheet is dispatched first
                                            // by element name: the custom bag, the layout
                                            // reference and the sheet views. Any other child is
                                            // dispatched by its propname attribute, so every such
                                            // child must carry propname for those comparisons to
                                            // run.
                                            XmlNode subChild = child.ChildNodes[j];
                                            if (subChild.Name == "AcSmCustomPropertyBag")
                                            {
                                                for (int l = subChild.ChildNodes.Count - 1; l >= 0; l--)
                                                {
                                                    XmlNode subChildChild = subChild.ChildNodes[l];
                                                    if (subChildChild.Name == "AcSmCustomPropertyValue")
                                                    {
                                                        // strName is the custom property's name.
                                                        // gridControl2 rows are matched on column 0 against
                                                        // it and supply the value from column 1.
                                                        string strName = subChildChild.Attributes["propname"].Value;
                                                        XmlNodeList customPropValNode = subChildChild.ChildNodes;
                                                        // A custom property value with fewer than two
                                                        // children gets an empty "Value" prop appended, so
                                                        // the loop below always finds one to write into.
                                                        if (customPropValNode.Count < 2)
                                                        {
                                                            XmlElement xElmt = Doc.CreateElement("AcSmProp");
                                                            xElmt.SetAttribute("propname", "Value");
                                                            xElmt.SetAttribute("vt", "8");
                                                            XmlText xTxt = Doc.CreateTextNode(string.Empty);
                                                            subChildChild.AppendChild(xElmt);
                                                            // LastChild is the element just appended, so the
                                                            // empty text node lands inside the new Value prop
                                                            // rather than beside it.
                                                            subChildChild.LastChild.AppendChild(xTxt);



                                                        }

                                                        // ChildNodes is a live list, so a Value prop
                                                        // appended just before this walk is included in it
                                                        // and can receive the grid value in the same pass.
                                                        foreach (XmlNode xNode in customPropValNode)
                                                        {
                                                            if (xNode.Attributes["propname"].Value == "Value")
                                                            {
                                                                // Every grid row is compared, so if two rows share a
                                                                // name, the later one's value is the one left in the
                                                                // prop.
                                                                for (int gridrows = 0; gridrows < gridControl2.DataRows.Count; gridrows++)
                                                                {
                                                                    // Grid rows match by name. A "varies" row is
                                                                    // skipped, so each sheet keeps its own differing
                                                                    // value.
                                                                    if (Convert.ToString(((CellRow)gridControl2.DataRows[gridrows]).Cells[0].Value) == strName && Convert.ToString(((CellRow)gridControl2.DataRows[gridrows]).Cells[1].Value) != m_ResourceManager.GetString("varies"))
                                                                    {
                                                                        // EncodingNonBreakingSpace receives the raw cell
                                                                        // text, the tag "Grid2" and the row index, and its
                                                                        // result is what the XML stores.
                                                                        xNode.InnerText = EncodingNonBreakingSpace(Convert.ToString(((CellRow)gridControl2.DataRows[gridrows]).Cells[1].Value), "Grid2", gridrows);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (subChild.Name == "AcSmAcDbLayoutReference")
                                            {
                                                // sLocalFilePath is the grid's layout-file value and
                                                // sExpectedFilePath its expected-path value. Both
                                                // are read once per layout reference and shared by
                                                // every prop branch in this walk, so every location
                                                // prop is rebuilt from the same pair.
                                                string sLocalFilePath = string.Empty;
                                                string sExpectedFilePath = string.Empty;
                                                string sFileName_On_FilePath = string.Empty;
                                                item = m_ResourceManager.GetString("FileLayoutPath");
                                                sLocalFilePath = GetPropertyValue(item);
                                                item = m_ResourceManager.GetString("ExpectedPath");
                                                sExpectedFilePath = GetPropertyValue(item);
                                                // The layout reference's props are walked backwards
                                                // as well. The RemoveChild(subChild.ChildNodes[i])
                                                // calls depend on i still pointing at the current
                                                // node.
                                                for (int i = subChild.ChildNodes.Count - 1; i >= 0; i--)
                                                {
                                                    XmlNode subChildChild = subChild.ChildNodes[i];
                                                    // Empty props are skipped. Their values are filled
                                                    // in later by WritePathValuesInXMLFile when the flag
                                                    // is still false.
                                                    if (!subChildChild.InnerText.Trim().Equals(string.Empty))
                                                    {
                                                        if (subChildChild.Name == "AcSmProp" && subChildChild.Attributes["propname"].Value == "Environ_FileName")
                                                        {

                                                            // Leading backslashes are stripped before the
                                                            // separator test. Example: "\A101.dwg" counts as a
                                                            // bare file name. "\\Srv\Dwg\A101.dwg" becomes
                                                            // "Srv\Dwg\A101.dwg" and counts as a path, so
                                                            // layoutenvironFileLocation takes it.
                                                            sFileName_On_FilePath = subChildChild.InnerText.TrimStart('\\');
                                                            if (sFileName_On_FilePath.Contains("\\") || sFileName_On_FilePath.Contains("/")) { layoutenvironFileLocation = subChildChild.InnerText; }
                                                            // The stored value is rewritten only when both it
                                                            // and the grid location are real values, neither
                                                            // empty nor the "varies" marker. The same test opens
                                                            // the FileName, Local, Special and UNC branches.
                                                            if (!string.IsNullOrEmpty(sLocalFilePath) && sLocalFilePath != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(subChildChild.InnerText) && subChildChild.InnerText != m_ResourceManager.GetString("varies"))
                                                            {


                                                                // The stored folder part is kept, shaped by
                                                                // EditPathString and PathStringExist, and the grid's
                                                                // layout-file value is appended directly after it
                                                                // with no separator added here.
                                                                subChildChild.InnerText = PathStringExist(EditPathString(subChildChild.InnerText)) + sLocalFilePath;

                                                            }
                                                            item = m_ResourceManager.GetString("Environ_FileName");
                                                            sybStoreLayout = GetPropertyValue(item);


                                                            #region 06-05-2013 - added to store the existing value if nothing is entered in the file path and local file location path grid rows
                                                            // existingEnvFilePath copies the grid value before
                                                            // SamePathReturn replaces sybStoreLayout. The
                                                            // fallback at the end of this branch therefore
                                                            // restores the grid text, not a computed one.
                                                            string existingEnvFilePath = sybStoreLayout;
                                                            string specialPath = string.Empty;
                                                            // The environment path is stored with %USERPROFILE%,
                                                            // %ProgramFiles% or %HOMEDRIVE% put back in place of
                                                            // the expanded folder. Only the first prefix that
                                                            // matches is substituted.
                                                            specialPath = Environment.ExpandEnvironmentVariables("%USERPROFILE%"); //To append the %USERPROFILE% path to the LayoutLocation
                                                            // The expected-path route runs only when
                                                            // PrevGridValue.EditExpectedPath is set and both the
                                                            // local and expected values are present. Otherwise
                                                            // the grid's own Environ value is converted instead.
                                                            if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(sLocalFilePath) && !string.IsNullOrEmpty(sExpectedFilePath))
                                                            {
                                                                if (sExpectedFilePath != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    string strModifiedLocationPath = string.Empty;
                                                                    if (subChildChild.InnerText.Contains("%USERPROFILE%"))
                                                                    {
                                                                        strModifiedLocationPath = subChildChild.InnerText.Replace("%USERPROFILE%", Environment.ExpandEnvironmentVariables("%USERPROFILE%"));
                                                                    }
                                                                    else if (subChildChild.InnerText.Contains("%ProgramFiles%"))
                                                                    {
                                                                        strModifiedLocationPath = subChildChild.InnerText.Replace("%ProgramFiles%", Environment.ExpandEnvironmentVariables("%ProgramFiles%"));
                                                                    }
                                                                    else if (subChildChild.InnerText.Contains("%HOMEDRIVE%"))
                                                                    {
                                                                        strModifiedLocationPath = subChildChild.InnerText.Replace("%HOMEDRIVE%", Environment.ExpandEnvironmentVariables("%HOMEDRIVE%"));
                                                                    }
                                                                    // The expanded path is only built for these three
                                                                    // variables. Any other text leaves
                                                                    // strModifiedLocationPath empty before
                                                                    // SamePathReturn runs.
                                                                    sybStoreLayout = SamePathReturn(strModifiedLocationPath, sExpectedFilePath, "EnvironPath");
                                                                    // At this point specialPath still holds the expanded
                                                                    // %USERPROFILE%, so that variable is tried first.
                                                                    // %ProgramFiles% and %HOMEDRIVE% are tried only for
                                                                    // a result that holds a backslash.
                                                                    if (sybStoreLayout.Contains(specialPath)) //checking whether  %USERPROFILE% is present
                                                                    {
                                                                        subChildChild.InnerText = sybStoreLayout.Replace(specialPath, "%USERPROFILE%") + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                    }
                                                                    else if (sybStoreLayout.Contains("\\"))
                                                                    {
                                                                        specialPath = string.Empty;
                                                                        specialPath = Environment.ExpandEnvironmentVariables("%ProgramFiles%");  //To append the %%ProgramFiles%% path to the LayoutLocation
                                                                        if (sybStoreLayout.Contains(specialPath))
                                                                        {
                                                                            subChildChild.InnerText = sybStoreLayout.Replace(specialPath, "%ProgramFiles%") + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                        }
                                                                        else
                                                                        {
                                                                            specialPath = string.Empty;
                                                                            specialPath = Environment.ExpandEnvironmentVariables("%HOMEDRIVE%");  //To append the %%HOMEDRIVE%% path to the LayoutLocation

                                                                            if (sybStoreLayout.Contains(specialPath))
                                                                            {
                                                                                subChildChild.InnerText = sybStoreLayout.Replace(specialPath, "%HOMEDRIVE%") + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                            }
                                                                        }

                                                                    }
                                                                    else
                                                                    {
                                                                        // A result with no backslash leaves the prop empty
                                                                        // here; the fallback after this region then puts the
                                                                        // grid value back.
                                                                        subChildChild.InnerText = string.Empty;
                                                                    }
                                                                }
                                                            }

                                                            else if (!string.IsNullOrEmpty(sLocalFilePath) && !string.IsNullOrEmpty(sybStoreLayout))
                                                            {
                                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    // Without an expected-path edit, the grid's Environ
                                                                    // value itself is converted back to variable form,
                                                                    // trying %USERPROFILE%, %ProgramFiles% and
                                                                    // %HOMEDRIVE% in turn. A value that matches none of
                                                                    // them leaves the prop as it stood after the first
                                                                    // rewrite.
                                                                    if (sybStoreLayout.Contains(specialPath))
                                                                    {
                                                                        subChildChild.InnerText = sybStoreLayout.Replace(specialPath, "%USERPROFILE%") + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                    }
                                                                    else
                                                                    {
                                                                        specialPath = string.Empty;
                                                                        specialPath = Environment.ExpandEnvironmentVariables("%ProgramFiles%");  //To append the %%ProgramFiles%% path to the LayoutLocation
                                                                        if (sybStoreLayout.Contains(specialPath))
                                                                        {
                                                                            subChildChild.InnerText = sybStoreLayout.Replace(specialPath, "%ProgramFiles%") + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                        }
                                                                        else
                                                                        {
                                                                            specialPath = string.Empty;
                                                                            specialPath = Environment.ExpandEnvironmentVariables("%HOMEDRIVE%");  //To append the %%HOMEDRIVE%% path to the LayoutLocation
                                                                            if (sybStoreLayout.Contains(specialPath))
                                                                            {
                                                                                subChildChild.InnerText = sybStoreLayout.Replace(specialPath, "%HOMEDRIVE%") + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                            {
                                                                // 17 or 18 rows are the single-sheet grid layouts in
                                                                // which an empty value means the user cleared the
                                                                // path, so the prop is removed.
                                                                if (this.gridControl1.DataRows.Count == 17 || this.gridControl1.DataRows.Count == 18)
                                                                {
                                                                    if (string.IsNullOrEmpty(sybStoreLayout))
                                                                    {
                                                                        subChild.RemoveChild(subChild.ChildNodes[i]);
                                                                    }
                                                                }
                                                            }
                                                            #endregion
                                                            // If the prop ended up empty, the grid value read
                                                            // earlier is put back, so the path is not left
                                                            // blank.
                                                            if (string.IsNullOrEmpty(subChildChild.InnerText)) //To take the existing value if nothing is available...
                                                            {
                                                                subChildChild.InnerText = existingEnvFilePath;
                                                            }

                                                            // The flag is set even when the prop was removed in
                                                            // this branch, so WritePathValuesInXMLFile does not
                                                            // recreate it afterwards.
                                                            blnSht_EnvironmentFileLocationPath = true;
                                                            layoutenvironFileLocation = subChildChild.InnerText; //storing the envFilePath for use at the time of renaming the layout xml node
                                                        }
                                                        else if (subChildChild.Name == "AcSmProp" && subChildChild.Attributes["propname"].Value == "FileName")
                                                        {
                                                            // layoutRelativePath first takes the stored
                                                            // FileName. The Relative_FileName branch also
                                                            // assigns it, and whichever of the two runs later in
                                                            // the backward walk decides the value used for the
                                                            // drawing search.
                                                            layoutRelativePath = subChildChild.InnerText;//storing the sFilePath for use at the time of renaming the layout xml node

                                                            if (!string.IsNullOrEmpty(sLocalFilePath) && sLocalFilePath != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(subChildChild.InnerText) && subChildChild.InnerText != m_ResourceManager.GetString("varies"))
                                                            {
                                                                // A forward-slash location is treated as a complete
                                                                // path and stored as it is. Otherwise the new file
                                                                // name is joined to the existing directory, keeping
                                                                // its separator style.
                                                                if (sLocalFilePath.Contains("/"))
                                                                {
                                                                    subChildChild.InnerText = sLocalFilePath;
                                                                }
                                                                else
                                                                {
                                                                    // GetDirectoryName throws on invalid path
                                                                    // characters. The outer catch then aborts the rest
                                                                    // of the sheet loop.
                                                                    string dir = System.IO.Path.GetDirectoryName(subChildChild.InnerText);//throws exception if the path is invalid 
                                                                    string sep = string.Empty;
                                                                    if (subChildChild.InnerText.Contains("/"))
                                                                    {
                                                                        dir = dir.Replace("\\", "/");
                                                                    }
                                                                    if (!string.IsNullOrEmpty(dir))
                                                                    {
                                                                        if (dir.Contains("\\"))
                                                                        {
                                                                            // A directory holding a backslash is joined with a
                                                                            // backslash; any other non-empty directory gets a
                                                                            // forward slash. Example: stored "C:\Dwg\Old.dwg"
                                                                            // with local "New.dwg" gives "C:\Dwg\New.dwg", while
                                                                            // "Dwg\Old.dwg" gives dir "Dwg", which has no
                                                                            // backslash, so the result is "Dwg/New.dwg".
                                                                            subChildChild.InnerText = dir + "\\" + sLocalFilePath;
                                                                        }
                                                                        else
                                                                        {
                                                                            subChildChild.InnerText = dir + "/" + sLocalFilePath;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // A stored value with no directory part, a bare file
                                                                        // name, is replaced whole by the local value.
                                                                        subChildChild.InnerText = sLocalFilePath;
                                                                    }
                                                                }

                                                            }
                                                            item = m_ResourceManager.GetString("FileName");
                                                            // The grid row for the stored name is looked up by
                                                            // the literal text "File Name", while FilePath comes
                                                            // through the resource manager.
                                                            sybStoreLayout = GetPropertyValue("File Name");
                                                            string FilePath = GetPropertyValue(m_ResourceManager.GetString("FilePath"));
                                                            if (!string.IsNullOrEmpty(FilePath) && FilePath != m_ResourceManager.GetString("varies"))
                                                            {
                                                                // strFileName is taken from the prop's current text,
                                                                // which may already hold the local value joined
                                                                // earlier in this branch.
                                                                string strFileName = Path.GetFileName(subChildChild.InnerText);
                                                                // The file name is only appended when FilePath looks
                                                                // like a folder: it exists, or it ends in a
                                                                // separator. This value goes into the local variable
                                                                // only.
                                                                if (Directory.Exists(FilePath) || FilePath.EndsWith("\\") || FilePath.EndsWith("/"))
                                                                {
                                                                    FilePath = Path.Combine(FilePath, strFileName);
                                                                }
                                                            }
                                                            else if (!string.IsNullOrEmpty(sybStoreLayout) && sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                            {
                                                                // Without a usable FilePath, a real grid File Name
                                                                // replaces the stored FileName outright.
                                                                subChildChild.InnerText = sybStoreLayout;
                                                            }
                                                            #region 06-05-2013 - added to store the existing value if nothing is entered in the file path and local file location path grid rows
                                                            if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(sLocalFilePath) && !string.IsNullOrEmpty(sExpectedFilePath))
                                                            {
                                                                if (sExpectedFilePath != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    // With an expected-path edit, FileName becomes the
                                                                    // expected folder text with the current sheet file
                                                                    // name appended; no separator is added here between
                                                                    // them.
                                                                    subChildChild.InnerText = sExpectedFilePath + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                }
                                                            }
                                                            else if (!string.IsNullOrEmpty(sLocalFilePath) && !string.IsNullOrEmpty(sybStoreLayout))
                                                            {
                                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                                {

                                                                    // When the grid value is just the sheet file name,
                                                                    // the FilePath row gives the folder. Otherwise the
                                                                    // grid value is treated as a folder and the local
                                                                    // file name is appended.
                                                                    if (sybStoreLayout == (GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText)))
                                                                    {
                                                                        // FilePath is read again because the earlier read
                                                                        // may have been replaced by its Path.Combine result.
                                                                        FilePath = GetPropertyValue(m_ResourceManager.GetString("FilePath"));
                                                                        if (!string.IsNullOrEmpty(FilePath) && FilePath != m_ResourceManager.GetString("varies"))
                                                                        {
                                                                            string strFileName = Path.GetFileName(subChildChild.InnerText);
                                                                            if (Directory.Exists(FilePath) || FilePath.EndsWith("\\") || FilePath.EndsWith("/"))
                                                                            {
                                                                                FilePath = Path.Combine(FilePath, strFileName);
                                                                            }
                                                                            // The stored FileName becomes FilePath joined with
                                                                            // the current file name when FilePath looks like a
                                                                            // folder, or FilePath alone when it does not.
                                                                            subChildChild.InnerText = FilePath;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        string strFilePath = sybStoreLayout;
                                                                        if (strFilePath.Contains("\\"))
                                                                        {
                                                                            // Example: grid "C:\Dwg" and local "A101.dwg" give
                                                                            // "C:\Dwg\A101.dwg"; a grid value "Dwg" with no
                                                                            // backslash gives "Dwg/A101.dwg".
                                                                            subChildChild.InnerText = strFilePath + "\\" + sLocalFilePath;
                                                                        }
                                                                        else
                                                                        {
                                                                            subChildChild.InnerText = strFilePath + "/" + sLocalFilePath;
                                                                        }
                                                                    }


                                                                }
                                                            }
                                                            else if (sLocalFilePath != m_ResourceManager.GetString("varies") && sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                            {
                                                                // In the single-sheet layouts, clearing both the
                                                                // location and the stored value empties FileName.
                                                                if (this.gridControl1.DataRows.Count == 17 || this.gridControl1.DataRows.Count == 18)
                                                                {
                                                                    subChildChild.InnerText = string.Empty;
                                                                }
                                                            }
                                                            #endregion

                                                            // layoutFileFullPath keeps the final FileName so the
                                                            // rename lookup below can find the drawing.
                                                            blnSht_FileLocationPath = true;
                                                            layoutFileFullPath = subChildChild.InnerText; //storing the sFilePath for use at the time of renaming the layout xml node

                                                        }
                                                        else if (subChildChild.Name == "AcSmProp" && subChildChild.Attributes["propname"].Value == "Local_FileName")
                                                        {

                                                            sFileName_On_FilePath = subChildChild.InnerText.TrimStart('\\');
                                                            // As in the other location branches,
                                                            // layoutLocalFilePath first takes the stored value
                                                            // only when it has a folder part. It is replaced by
                                                            // the final value at the end of this branch.
                                                            if (sFileName_On_FilePath.Contains("\\") || sFileName_On_FilePath.Contains("/")) { layoutLocalFilePath = subChildChild.InnerText; }
                                                            if (!string.IsNullOrEmpty(sLocalFilePath) && sLocalFilePath != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(subChildChild.InnerText) && subChildChild.InnerText != m_ResourceManager.GetString("varies"))
                                                            {
                                                                // SafeCombine joins the stored location with the
                                                                // grid's layout-file value. The steps that follow
                                                                // compare the result against the grid's
                                                                // Local_FileName.
                                                                subChildChild.InnerText = AutoCADAutomation.All_Classes.DwgPathHelper.SafeCombine(subChildChild.InnerText, sLocalFilePath);
                                                            }
                                                            item = m_ResourceManager.GetString("Local_FileName");
                                                            sybStoreLayout = GetPropertyValue(item);

                                                            // existingLocalStoreLayout keeps the grid value for
                                                            // the fallbacks at the end of this branch, because
                                                            // sybStoreLayout is a scratch string that other
                                                            // branches overwrite.
                                                            string existingLocalStoreLayout = sybStoreLayout;
                                                            // An empty grid value removes Local_FileName. The
                                                            // code below still reads subChildChild, which is now
                                                            // detached, so those writes do not reach Doc.
                                                            if (string.IsNullOrEmpty(sybStoreLayout) && sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                            {
                                                                subChild.RemoveChild(subChild.ChildNodes[i]);
                                                            }


                                                            #region 06-05-2013 - added to store the existing value if nothing is entered in the file path and local file location path grid rows
                                                            else if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(sLocalFilePath) && !string.IsNullOrEmpty(sExpectedFilePath))
                                                            {
                                                                if (sExpectedFilePath != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    // The expected-path route and the plain route end in
                                                                    // the same SafeCombine of the grid value and the
                                                                    // local value; only the conditions that reach them
                                                                    // differ.
                                                                    subChildChild.InnerText = AutoCADAutomation.All_Classes.DwgPathHelper.SafeCombine(sybStoreLayout, sLocalFilePath);
                                                                }
                                                            }
                                                            else if (!string.IsNullOrEmpty(sLocalFilePath) && !string.IsNullOrEmpty(sybStoreLayout))
                                                            {
                                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    subChildChild.InnerText = AutoCADAutomation.All_Classes.DwgPathHelper.SafeCombine(sybStoreLayout, sLocalFilePath);
                                                                }
                                                            }
                                                            else if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                            {
                                                                if (this.gridControl1.DataRows.Count == 17 || this.gridControl1.DataRows.Count == 18)
                                                                {
                                                                    if (string.IsNullOrEmpty(sybStoreLayout))
                                                                    {
                                                                        subChild.RemoveChild(subChild.ChildNodes[i]);
                                                                    }
                                                                }
                                                            }
                                                            #endregion
                                                            if (string.IsNullOrEmpty(subChildChild.InnerText)) //To take the existing value if nothing is available...
                                                            {
                                                                if (sLocalFilePath != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    // Example: existing "C:\Dwg\" plus local
                                                                    // "x\A101.dwg" gives "C:\Dwg\A101.dwg". Only the
                                                                    // file name part is appended, with no separator
                                                                    // added.
                                                                    subChildChild.InnerText = existingLocalStoreLayout + Path.GetFileName(sLocalFilePath);
                                                                }
                                                                else
                                                                {
                                                                    // With a "varies" location, the grid value is
                                                                    // restored alone, with no file name appended.
                                                                    subChildChild.InnerText = existingLocalStoreLayout;
                                                                }
                                                            }
                                                            // Any value that differs from the grid value is
                                                            // rebuilt from it. Only an unchanged value is
                                                            // normalized.
                                                            if (subChildChild.InnerText != existingLocalStoreLayout)
                                                            {
                                                                if (sLocalFilePath != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    // When the text differs from the grid value and the
                                                                    // location is not "varies", the result is the grid
                                                                    // text plus the local file name. This replaces any
                                                                    // SafeCombine result from earlier in this branch.
                                                                    subChildChild.InnerText = existingLocalStoreLayout + Path.GetFileName(sLocalFilePath);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                subChildChild.InnerText = AutoCADAutomation.All_Classes.DwgPathHelper.Normalize(subChildChild.InnerText);
                                                            }

                                                            blnSht_LocalFileLocationPath = true;
                                                            // layoutLocalFilePath takes the final value, which
                                                            // the drawing search after the child walk may use.
                                                            layoutLocalFilePath = subChildChild.InnerText;

                                                        }
                                                        else if (subChildChild.Name == "AcSmProp" && subChildChild.Attributes["propname"].Value == "Name")
                                                        {
                                                            // The layout Name prop takes the grid's
                                                            // FileLayoutName value unless that is "varies", in
                                                            // which case each sheet keeps its own name.
                                                            item = m_ResourceManager.GetString("FileLayoutName");
                                                            sybStoreLayout = GetPropertyValue(item);
                                                            if (!string.IsNullOrEmpty(sybStoreLayout))
                                                            {
                                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    subChildChild.InnerText = sybStoreLayout;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // An empty layout name removes the Name prop. The
                                                                // flag is still set, so the prop is not written back
                                                                // below.
                                                                subChild.RemoveChild(subChild.ChildNodes[i]);
                                                            }
                                                            blnSht_FileName = true;

                                                        }
                                                        else if (subChildChild.Name == "AcSmProp" && subChildChild.Attributes["propname"].Value == "Relative_FileName")
                                                        {
                                                            // Relative_FileName is first joined to the new local
                                                            // path only when they share no folder base, or when
                                                            // the base ends in ".dwg".
                                                            if (!subChildChild.InnerText.Equals(string.Empty) && !string.IsNullOrEmpty(subChildChild.InnerText) && subChildChild.InnerText != m_ResourceManager.GetString("varies") && sLocalFilePath != m_ResourceManager.GetString("varies"))
                                                            {
                                                                // Normalize the existing Relative Path
                                                                string normalizedExistingRelativePath = subChildChild.InnerText.Replace('\\', '/');
                                                                if (normalizedExistingRelativePath.StartsWith("./") || normalizedExistingRelativePath.StartsWith(".\\"))
                                                                {
                                                                    normalizedExistingRelativePath = normalizedExistingRelativePath;
                                                                }

                                                                // Find the common base path between NewDwgLocation and normalized RelativePath
                                                                string commonBasePath = FindCommonBase(sLocalFilePath.Replace('\\', '/'), normalizedExistingRelativePath);

                                                                if (!commonBasePath.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase) && commonBasePath != "")
                                                                {
                                                                    if (ExtractRelativePath(sLocalFilePath.Replace('\\', '/'), commonBasePath) != normalizedExistingRelativePath)
                                                                    {
                                                                        subChildChild.InnerText = subChildChild.InnerText;
                                                                    }
                                                                    else
                                                                    {
                                                                        subChildChild.InnerText = subChildChild.InnerText;
                                                                    }

                                                                }
                                                                else
                                                                {
                                                                    // When the common base is empty or ends in ".dwg",
                                                                    // the stored relative path is joined with the local
                                                                    // value through SafeCombine.
                                                                    subChildChild.InnerText = AutoCADAutomation.All_Classes.DwgPathHelper.SafeCombine(subChildChild.InnerText, sLocalFilePath);
                                                                }
                                                            }


                                                            item = m_ResourceManager.GetString("Relative_FileName");
                                                            sybStoreLayout = GetPropertyValue(item);
                                                            // oldRelStorelayout keeps the grid's
                                                            // Relative_FileName for the empty-result fallback at
                                                            // the end of this branch.
                                                            string oldRelStorelayout = sybStoreLayout;
                                                            bool relNodeRemoved = false;
                                                            // In the single-sheet layouts, an empty grid value
                                                            // removes the relative prop. relNodeRemoved then
                                                            // skips the expected-path rebuild.
                                                            if (string.IsNullOrEmpty(sybStoreLayout) && sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                            {
                                                                // The removal happens only in the single-sheet
                                                                // layouts. With another row count and no expected
                                                                // path, an empty grid value flows into the plain
                                                                // rebuild. Example: for local "x\A101.dwg", ch is a
                                                                // backslash, getnewPath becomes "\A101.dwg", and the
                                                                // prefix step turns it into ".\A101.dwg".
                                                                if (this.gridControl1.DataRows.Count == 17 || this.gridControl1.DataRows.Count == 18)
                                                                {
                                                                    subChild.RemoveChild(subChild.ChildNodes[i]);
                                                                    relNodeRemoved = true;
                                                                }
                                                            }


                                                            // Any relative rebuild needs a real expected path.
                                                            // Without one, a real grid value only resets
                                                            // getnewPath, and the plain rebuild that follows
                                                            // produces the final value.
                                                            if (!relNodeRemoved && !string.IsNullOrEmpty(sExpectedFilePath) && sExpectedFilePath != m_ResourceManager.GetString("varies")) // to get the expected file path
                                                            {
                                                                // sb is the output buffer that PathRelativePathTo
                                                                // writes into, created with capacity 260.
                                                                // DrawingDirPath is the browsed DST folder after
                                                                // EditPathString and PathStringExist, and it is the
                                                                // base that every relative path in this block is
                                                                // measured from.
                                                                StringBuilder sb = new StringBuilder(260);
                                                                string DrawingDirPath = PathStringExist(EditPathString(strBrowsedFiledPath));
                                                                string strModifiedRelPath = string.Empty;
                                                                if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(sLocalFilePath) && !string.IsNullOrEmpty(sExpectedFilePath))
                                                                {
                                                                    // The working directory is set to the browsed DST
                                                                    // folder, so FileInfo resolves a relative expected
                                                                    // path against it.
                                                                    SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                                                    strModifiedRelPath = new FileInfo(sExpectedFilePath).FullName;

                                                                    // The first call compares upper-cased paths only to
                                                                    // check that a relative path exists. The second call
                                                                    // rebuilds it in the original case. A result of 0
                                                                    // means no relative path exists, and the prop is
                                                                    // cleared.
                                                                    if (PathRelativePathTo(sb, DrawingDirPath.ToUpper(), FILE_ATTRIBUTE_NORMAL, strModifiedRelPath.ToUpper(), FILE_ATTRIBUTE_NORMAL) != 0)
                                                                    {
                                                                        // The second call writes into the same sb. Its text
                                                                        // becomes the folder part, and the current sheet
                                                                        // file name is appended after EditPathString shapes
                                                                        // it.
                                                                        PathRelativePathTo(sb, DrawingDirPath, FILE_ATTRIBUTE_NORMAL, strModifiedRelPath, FILE_ATTRIBUTE_NORMAL);
                                                                        subChildChild.InnerText = EditPathString(sb.ToString()) + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                    }
                                                                    else
                                                                    {
                                                                        subChildChild.InnerText = string.Empty;
                                                                    }
                                                                }
                                                                else if (!string.IsNullOrEmpty(sLocalFilePath) && !string.IsNullOrEmpty(sybStoreLayout) && sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    // The plain route resolves the grid's
                                                                    // Relative_FileName the same way, with the current
                                                                    // directory first set to the browsed folder.
                                                                    SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                                                    strModifiedRelPath = new FileInfo(sybStoreLayout).FullName;

                                                                    if (PathRelativePathTo(sb, DrawingDirPath.ToUpper(), FILE_ATTRIBUTE_NORMAL, strModifiedRelPath.ToUpper(), FILE_ATTRIBUTE_NORMAL) != 0)
                                                                    {
                                                                        PathRelativePathTo(sb, DrawingDirPath, FILE_ATTRIBUTE_NORMAL, strModifiedRelPath, FILE_ATTRIBUTE_NORMAL);
                                                                        // Normalize the existing Relative Path
                                                                        string normalizedExistingRelativePath = subChildChild.InnerText.Replace('\\', '/');
                                                                        if (normalizedExistingRelativePath.StartsWith("./") || normalizedExistingRelativePath.StartsWith(".\\"))
                                                                        {
                                                                            // A leading "./" is dropped so the comparison with
                                                                            // the refreshed path lines up.
                                                                            normalizedExistingRelativePath = normalizedExistingRelativePath.Substring(2);
                                                                        }

                                                                        // Find the common base path between NewDwgLocation and normalized RelativePath
                                                                        string commonBasePath = FindCommonBase(sLocalFilePath.Replace('\\', '/'), normalizedExistingRelativePath);

                                                                        // The refreshed path is built only when
                                                                        // FindCommonBase returns a folder. An empty base, or
                                                                        // one ending in ".dwg", falls back to the
                                                                        // PathRelativePathTo result plus the file name.
                                                                        if (!commonBasePath.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase) && commonBasePath != "")
                                                                        {
                                                                            string refreshedRelativePath = ExtractRelativePath(sLocalFilePath.Replace('\\', '/'), commonBasePath);
                                                                            if (refreshedRelativePath != normalizedExistingRelativePath)
                                                                            {
                                                                                // Prepend "./" to the refreshedRelativePath
                                                                                normalizedExistingRelativePath = "./" + commonBasePath + "/" + refreshedRelativePath;
                                                                                // Example: with a common base "Dwg" and a refreshed
                                                                                // path "A101.dwg", the value is "./Dwg/A101.dwg",
                                                                                // stored with backslashes as ".\Dwg\A101.dwg".
                                                                                subChildChild.InnerText = normalizedExistingRelativePath.Replace('/', '\\');

                                                                            }
                                                                            else
                                                                            {
                                                                                subChildChild.InnerText = subChildChild.InnerText;
                                                                            }

                                                                        }
                                                                        else
                                                                        {
                                                                            subChildChild.InnerText = EditPathString(sb.ToString()) + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        subChildChild.InnerText = string.Empty;
                                                                    }
                                                                }
                                                                else if (string.IsNullOrEmpty(sybStoreLayout) && !sybStoreLayout.Equals("\\"))
                                                                {
                                                                    if (this.gridControl1.DataRows.Count == 17 || this.gridControl1.DataRows.Count == 18)
                                                                    { subChild.RemoveChild(subChild.ChildNodes[i]); }
                                                                }

                                                            }

                                                            else if (!relNodeRemoved && !string.IsNullOrEmpty(sybStoreLayout) && sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                            {
                                                                getnewPath = string.Empty;
                                                            }


                                                            // The separator follows the grid value's style.
                                                            // Example: "Dwg/" gives "./Dwg/A101.dwg", and "Dwg"
                                                            // gives ".\Dwg\A101.dwg".
                                                            char ch = ((sybStoreLayout.Contains("/")) ? '/' : '\\');

                                                            if (sLocalFilePath != m_ResourceManager.GetString("varies"))
                                                            {
                                                                // Trailing separators on the grid value are trimmed
                                                                // before ch and the file name are added. Example:
                                                                // for local "x\A101.dwg", both "Dwg\" and "Dwg" give
                                                                // "Dwg\A101.dwg".
                                                                getnewPath = sybStoreLayout.TrimEnd('/', '\\') + ch + Path.GetFileName(sLocalFilePath);
                                                            }
                                                            else
                                                            {
                                                                // With a "varies" location, the grid value is used
                                                                // as it stands, with no file name appended.
                                                                getnewPath = sybStoreLayout;
                                                            }

                                                            // Relative paths always start with "." and a
                                                            // separator. Leading separators are trimmed first,
                                                            // so ".\" is never doubled.
                                                            if (!getnewPath.StartsWith("./") && !getnewPath.StartsWith(".\\"))
                                                            {
                                                                getnewPath = "." + ch + (getnewPath.TrimStart('/', '\\'));
                                                            }
                                                            // The comparison ignores case, so a stored path that
                                                            // differs only in letter case is not rewritten; it
                                                            // goes to the file-name check instead.
                                                            if (!string.Equals(getnewPath, subChildChild.InnerText, StringComparison.OrdinalIgnoreCase))
                                                            {
                                                                subChildChild.InnerText = getnewPath;
                                                            }
                                                            else
                                                            {
                                                                string newname = subChildChild.InnerText;
                                                                // newname1 is empty for a "varies" location, so no
                                                                // file name is appended in that case.
                                                                string newname1 = sLocalFilePath != m_ResourceManager.GetString("varies") ? Path.GetFileName(sLocalFilePath) : "";
                                                                // When the path already matches, a missing ".dwg"
                                                                // file name is appended. Path.Combine uses the
                                                                // platform separator.
                                                                if (!newname.ToLower().Contains(".dwg") && !string.IsNullOrEmpty(newname1))
                                                                {
                                                                    newname = Path.Combine(newname, newname1);
                                                                }
                                                                string path = newname;
                                                                subChildChild.InnerText = path;
                                                            }
                                                            // An empty result falls back to the grid value read
                                                            // above.
                                                            if (string.IsNullOrEmpty(subChildChild.InnerText)) //To take the existing value if nothing is available...
                                                            {
                                                                subChildChild.InnerText = oldRelStorelayout;
                                                            }



                                                            // layoutRelativePath takes the value before
                                                            // Normalize runs, so the drawing search uses the
                                                            // text as built here.
                                                            layoutRelativePath = subChildChild.InnerText;
                                                            // layoutRelativePath keeps the file name without
                                                            // ".\", for the strdstPath lookup below.
                                                            if (layoutRelativePath.StartsWith(".\\"))
                                                            {
                                                                // Only the backslash form ".\" is stripped; a "./"
                                                                // prefix stays in layoutRelativePath.
                                                                layoutRelativePath = layoutRelativePath.Substring(2).ToString();
                                                            }
                                                            subChildChild.InnerText = AutoCADAutomation.All_Classes.DwgPathHelper.Normalize(subChildChild.InnerText);
                                                            blnSht_RelativeFileName = true;

                                                        }
                                                        else if (subChildChild.Name == "AcSmProp" && subChildChild.Attributes["propname"].Value == "SpecialFolder_FileName")
                                                        {

                                                            sFileName_On_FilePath = subChildChild.InnerText.TrimStart('\\');
                                                            if (sFileName_On_FilePath.Contains("\\") || sFileName_On_FilePath.Contains("/")) { layoutSpecialFileLocation = subChildChild.InnerText; }
                                                            if (!string.IsNullOrEmpty(sLocalFilePath) && sLocalFilePath != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(subChildChild.InnerText) && subChildChild.InnerText != m_ResourceManager.GetString("varies"))
                                                            {
                                                                subChildChild.InnerText = AutoCADAutomation.All_Classes.DwgPathHelper.SafeCombine(subChildChild.InnerText, sLocalFilePath);
                                                            }
                                                            item = m_ResourceManager.GetString("SpecialFolder_FileName");
                                                            sybStoreLayout = GetPropertyValue(item);
                                                            string existingSpecialFilePath = sybStoreLayout;

                                                            #region 06-05-2013 - added to store the existing value if nothing is entered in the file path and local file location path grid rows
                                                            // The special-folder rewrite runs only when the grid
                                                            // has a layout-file value. Otherwise the prop keeps
                                                            // its joined value, and only the fallback and
                                                            // Normalize apply.
                                                            if (!string.IsNullOrEmpty(sLocalFilePath))
                                                            {
                                                                string persPath = string.Empty;
                                                                string progPath = string.Empty;
                                                                // persPath and progPath are the expanded personal
                                                                // and program-files folders. They are used to turn
                                                                // absolute paths back into their $(CSIDL_PERSONAL)
                                                                // and $(CSIDL_PROGRAM_FILES) tokens.
                                                                persPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                                                                progPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                                                                if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(sLocalFilePath) && !string.IsNullOrEmpty(sExpectedFilePath))
                                                                {
                                                                    if (sExpectedFilePath != m_ResourceManager.GetString("varies"))
                                                                    {
                                                                        string strModifiedLocation = string.Empty;
                                                                        // Only text containing $(CSIDL_PERSONAL) is
                                                                        // expanded. That includes the program-files token,
                                                                        // but only when the personal token is also present.
                                                                        if (subChildChild.InnerText.Contains("$(CSIDL_PERSONAL)"))
                                                                        {
                                                                            strModifiedLocation = subChildChild.InnerText.Replace("$(CSIDL_PERSONAL)", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                                                                            strModifiedLocation = strModifiedLocation.Replace("$(CSIDL_PROGRAM_FILES)", System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                                                                        }
                                                                        // SamePathReturn in "SpecialPath" mode supplies the
                                                                        // folder, and the current sheet file name is
                                                                        // appended before the tokens are put back.
                                                                        sybStoreLayout = SamePathReturn(strModifiedLocation, sExpectedFilePath, "SpecialPath") + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                        // The expanded folder is turned back into its token:
                                                                        // personal first, then program files. A path with
                                                                        // neither is kept when it holds a backslash, and
                                                                        // cleared otherwise.
                                                                        if (sybStoreLayout.Contains(persPath))
                                                                        {
                                                                            subChildChild.InnerText = sybStoreLayout.Replace(persPath, "$(CSIDL_PERSONAL)");
                                                                        }
                                                                        else if (sybStoreLayout.Contains(progPath))
                                                                        {
                                                                            subChildChild.InnerText = sybStoreLayout.Replace(progPath, "$(CSIDL_PROGRAM_FILES)");
                                                                        }
                                                                        else if (sybStoreLayout.Contains("\\"))
                                                                        {
                                                                            subChildChild.InnerText = sybStoreLayout;
                                                                        }
                                                                        else
                                                                        {
                                                                            subChildChild.InnerText = string.Empty;
                                                                        }
                                                                    }
                                                                }
                                                                else if (!string.IsNullOrEmpty(sybStoreLayout) && sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    // Without an expected-path edit, only a grid value
                                                                    // inside one of the two special folders is
                                                                    // rewritten, with the sheet file name appended. Any
                                                                    // other value leaves the prop as it stood.
                                                                    if (sybStoreLayout.Contains(persPath))
                                                                    {
                                                                        subChildChild.InnerText = sybStoreLayout.Replace(persPath, "$(CSIDL_PERSONAL)") + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                    }
                                                                    else if (sybStoreLayout.Contains(progPath))
                                                                    {
                                                                        subChildChild.InnerText = sybStoreLayout.Replace(progPath, "$(CSIDL_PROGRAM_FILES)") + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                    }
                                                                }
                                                                else if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    if (this.gridControl1.DataRows.Count == 17 || this.gridControl1.DataRows.Count == 18)
                                                                    {
                                                                        if (string.IsNullOrEmpty(sybStoreLayout))
                                                                        {
                                                                            subChild.RemoveChild(subChild.ChildNodes[i]);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            #endregion
                                                            if (string.IsNullOrEmpty(subChildChild.InnerText)) //To take the existing value if nothing is available...
                                                            {
                                                                subChildChild.InnerText = existingSpecialFilePath;
                                                            }
                                                            // Normalize runs on every special-folder value,
                                                            // including a grid fallback restored just before.
                                                            subChildChild.InnerText = AutoCADAutomation.All_Classes.DwgPathHelper.Normalize(subChildChild.InnerText);
                                                            blnSht_SpecialFolderFileLocationPath = true;

                                                        }
                                                        else if (subChildChild.Name == "AcSmProp" && subChildChild.Attributes["propname"].Value == "Unc_FileName")
                                                        {

                                                            sFileName_On_FilePath = subChildChild.InnerText.TrimStart('\\');
                                                            if (sFileName_On_FilePath.Contains("\\") || sFileName_On_FilePath.Contains("/")) { layoutUNCFileLocation = subChildChild.InnerText; }

                                                            if (!string.IsNullOrEmpty(sLocalFilePath) && sLocalFilePath != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(subChildChild.InnerText) && subChildChild.InnerText != m_ResourceManager.GetString("varies"))
                                                            {


                                                                // As in the Environ branch, the stored folder part
                                                                // is kept and the layout-file value is appended
                                                                // straight after it.
                                                                subChildChild.InnerText = PathStringExist(EditPathString(subChildChild.InnerText)) + sLocalFilePath;
                                                            }
                                                            item = m_ResourceManager.GetString("Unc_FileName");
                                                            sybStoreLayout = GetPropertyValue(item);
                                                            string existingUNCFileStoreLayout = sybStoreLayout;

                                                            #region 06-05-2013 - added to store the existing value if nothing is entered in the file path and local file location path grid rows
                                                            if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(sLocalFilePath) && !string.IsNullOrEmpty(sExpectedFilePath))
                                                            {
                                                                if (sExpectedFilePath != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    // An empty SamePathReturn result means there is no
                                                                    // UNC match for the expected path, so the prop is
                                                                    // cleared. It is refilled from the grid value below.
                                                                    sybStoreLayout = SamePathReturn(subChildChild.InnerText, sExpectedFilePath, "UNCPath");
                                                                    if (!sybStoreLayout.Trim().Equals(string.Empty))
                                                                    {
                                                                        subChildChild.InnerText = sybStoreLayout + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                    }
                                                                    else
                                                                    {
                                                                        subChildChild.InnerText = string.Empty;
                                                                    }
                                                                }
                                                            }

                                                            else if (!string.IsNullOrEmpty(sybStoreLayout) && !sybStoreLayout.Equals("\\") && !string.IsNullOrEmpty(sLocalFilePath))
                                                            {
                                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    // The grid UNC folder is followed directly by the
                                                                    // current sheet file name. A grid value that is a
                                                                    // lone backslash does not take this route.
                                                                    subChildChild.InnerText = sybStoreLayout + GetCurrentSheetFileName(sLocalFilePath, subChildChild.InnerText);
                                                                }
                                                            }
                                                            else if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                            {
                                                                if (this.gridControl1.DataRows.Count == 17 || this.gridControl1.DataRows.Count == 18)
                                                                {
                                                                    if (string.IsNullOrEmpty(sybStoreLayout) && !sybStoreLayout.Equals("\\"))
                                                                    {
                                                                        subChild.RemoveChild(subChild.ChildNodes[i]);
                                                                    }
                                                                }
                                                            }
                                                            #endregion
                                                            if (string.IsNullOrEmpty(subChildChild.InnerText)) //To take the existing value if nothing is available...
                                                            {
                                                                if (sLocalFilePath != m_ResourceManager.GetString("varies"))
                                                                {
                                                                    // Example: grid "\\Srv\Dwg\" and local "x\A101.dwg"
                                                                    // give "\\Srv\Dwg\A101.dwg".
                                                                    subChildChild.InnerText = existingUNCFileStoreLayout + Path.GetFileName(sLocalFilePath);
                                                                }
                                                                else
                                                                {
                                                                    subChildChild.InnerText = existingUNCFileStoreLayout;
                                                                }
                                                            }
                                                            // The UNC path is always rebuilt as the grid folder
                                                            // plus the new file name, unless the location is
                                                            // "varies".
                                                            if (subChildChild.InnerText != existingUNCFileStoreLayout && sLocalFilePath != m_ResourceManager.GetString("varies"))
                                                            {
                                                                subChildChild.InnerText = existingUNCFileStoreLayout + Path.GetFileName(sLocalFilePath);
                                                            }
                                                            blnSht_UNCFileLocationPath = true;
                                                            // layoutUNCFileLocation takes the final value for
                                                            // the UNC step of the drawing search.
                                                            layoutUNCFileLocation = subChildChild.InnerText;

                                                        }
                                                    }
                                                }
                                                //For particular sheet name the NEW GRID values will come..otherwise the old values from the sheetview..it should be done inside the bracket, otherwise the value 
                                                //builder doubled
                                                if (!blnSht_FileName)
                                                {
                                                    // Each missing prop goes to WritePathValuesInXMLFile
                                                    // with its XML prop name and its grid key. Name
                                                    // pairs with FileLayoutName and FileName with
                                                    // FilePath; the others use the same text for both.
                                                    WritePathValuesInXMLFile(subChild, "Name", "FileLayoutName");
                                                }
                                                if (!blnSht_RelativeFileName)
                                                {
                                                    WritePathValuesInXMLFile(subChild, "Relative_FileName", "Relative_FileName");
                                                }
                                                if (!blnSht_FileLocationPath)
                                                {
                                                    WritePathValuesInXMLFile(subChild, "FileName", "FilePath");
                                                }
                                                if (!blnSht_UNCFileLocationPath)
                                                {
                                                    WritePathValuesInXMLFile(subChild, "Unc_FileName", "Unc_FileName");
                                                }

                                                if (!blnSht_LocalFileLocationPath)
                                                {
                                                    WritePathValuesInXMLFile(subChild, "Local_FileName", "Local_FileName");
                                                }
                                                if (!blnSht_SpecialFolderFileLocationPath)
                                                {
                                                    WritePathValuesInXMLFile(subChild, "SpecialFolder_FileName", "SpecialFolder_FileName");
                                                }
                                                if (!blnSht_EnvironmentFileLocationPath)
                                                {
                                                    WritePathValuesInXMLFile(subChild, "Environ_FileName", "Environ_FileName");
                                                }
                                            }//subChild.Name == "AcSmAcDbLayoutReference" ends..

                                            else if (subChild.Name == "AcSmSheetViews")
                                            {
                                                // layoutRefPaths collects every AcSmProp at any
                                                // depth under any view reference of any sheet view.
                                                XmlNodeList layoutRefPaths = subChild.SelectNodes("AcSmSheetView//AcSmAcDbViewReference//AcSmProp");
                                                string strLocalFilePath = string.Empty;
                                                string strExpectedFilePath = string.Empty;
                                                item = m_ResourceManager.GetString("FileLayoutPath");
                                                strLocalFilePath = GetPropertyValue(item);
                                                item = m_ResourceManager.GetString("ExpectedPath");
                                                strExpectedFilePath = GetPropertyValue(item);
                                                // Sheet-view paths are not touched while the form is
                                                // closing.
                                                if (!isClosing)
                                                {
                                                    foreach (XmlNode selNode in layoutRefPaths)
                                                    {
                                                        // At this point item holds the ExpectedPath resource
                                                        // key, and sybStoreLayout holds whatever the last
                                                        // branch for this sheet left in it. SetPropertyValue
                                                        // receives both.
                                                        SetPropertyValue(selNode, strLocalFilePath, item, sybStoreLayout, strExpectedFilePath);
                                                    }
                                                }
                                            }

                                            else if (subChild.Attributes["propname"].Value == "DoNotPlot")
                                            {
                                                // blnIncludeForPublish is set before the value is
                                                // checked, so even a "varies" value stops a second
                                                // DoNotPlot from being created at the end.
                                                blnIncludeForPublish = true;
                                                item = m_ResourceManager.GetString("Includeforpublish");
                                                sybStoreLayout = GetPropertyValue(item);
                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                {
                                                    // Includeforpublish "1" removes DoNotPlot, so the
                                                    // sheet is published. "2" sets it to -1, so the
                                                    // sheet is excluded.
                                                    if (sybStoreLayout == "1")
                                                    {
                                                        // Removing subChild does not disturb the backward
                                                        // walk, because only lower indices remain to be
                                                        // visited. A "varies" value, or any value other than
                                                        // "1" or "2", leaves DoNotPlot as it is.
                                                        subChild.ParentNode.RemoveChild(subChild);
                                                    }
                                                    if (sybStoreLayout == "2")
                                                    {
                                                        subChild.InnerText = "-1";
                                                    }

                                                }
                                            }
                                            else if (subChild.Attributes["propname"].Value == "RevisionDate")
                                            {

                                                // The revision props take their grid value through
                                                // EncodingNonBreakingSpace with a fixed gridControl1
                                                // row: description 2, number 4, date 5, purpose 6
                                                // and category 7. The same rows are used when a
                                                // missing prop is created later.
                                                blnSht_Date = true;
                                                item = m_ResourceManager.GetString("revisionDate");
                                                sybStoreLayout = GetPropertyValue(item);
                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                {
                                                    // The final argument is the gridControl1 row index
                                                    // of this value, which EncodingNonBreakingSpace
                                                    // receives.
                                                    subChild.InnerText = EncodingNonBreakingSpace(sybStoreLayout, "Grid1", 5);
                                                }
                                            }
                                            else if (subChild.Attributes["propname"].Value == "RevisionNumber")
                                            {

                                                blnSht_Number = true;
                                                item = m_ResourceManager.GetString("revisionNumber");
                                                sybStoreLayout = GetPropertyValue(item);
                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                {
                                                    subChild.InnerText = EncodingNonBreakingSpace(sybStoreLayout, "Grid1", 4);
                                                }
                                            }
                                            else if (subChild.Attributes["propname"].Value == "Category")
                                            {
                                                blnSht_Category = true;
                                                item = m_ResourceManager.GetString("category");
                                                sybStoreLayout = GetPropertyValue(item);
                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                {
                                                    subChild.InnerText = EncodingNonBreakingSpace(sybStoreLayout, "Grid1", 7);
                                                }
                                            }
                                            else if (subChild.Attributes["propname"].Value == "Purpose" || subChild.Attributes["propname"].Value == "IssuePurpose")
                                            {
                                                // A sheet that holds both "Purpose" and
                                                // "IssuePurpose" gets the same grid value written
                                                // into each of them.
                                                blnSht_Purpose = true;
                                                item = m_ResourceManager.GetString("purpose");
                                                sybStoreLayout = GetPropertyValue(item);
                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                {
                                                    subChild.InnerText = EncodingNonBreakingSpace(sybStoreLayout, "Grid1", 6);
                                                }
                                            }
                                            else if (subChild.Attributes["propname"].Value == "Description" || subChild.Attributes["propname"].Value == "Desc")
                                            {
                                                blnSht_Description = true;
                                                item = m_ResourceManager.GetString("description");
                                                sybStoreLayout = GetPropertyValue(item);
                                                if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                                {
                                                    subChild.InnerText = EncodingNonBreakingSpace(sybStoreLayout, "Grid1", 2);
                                                }
                                            }
                                            else if (subChild.Attributes["propname"].Value == "FileName") //i.e Sheet's File path
                                            {
                                                //storing the new sheet file path in layout file path, layoutNumberName for every sheets under multiple layout
                                                string shtfilepath = GetPropertyValue(m_ResourceManager.GetString("FilePath"));
                                                // A direct FileName child of the sheet gets the
                                                // grid's FilePath, joined with its own file name
                                                // when FilePath looks like a folder. Each matched
                                                // sheet uses its own file name, so a multi-selection
                                                // can share one folder.
                                                if (!string.IsNullOrEmpty(shtfilepath) && shtfilepath != m_ResourceManager.GetString("varies"))
                                                {
                                                    //sheet file path -> FileName proprty
                                                    string strFileName = Path.GetFileName(subChild.InnerText);
                                                    // Here only a backslash counts as a folder marker.
                                                    // The FileName branch above also accepts "/".
                                                    if (Directory.Exists(shtfilepath) || shtfilepath.EndsWith("\\"))
                                                    {
                                                        shtfilepath = Path.Combine(shtfilepath, strFileName);
                                                    }
                                                    subChild.InnerText = shtfilepath;
                                                }

                                            }
                                        }//for each handler ends..

                                        // storing oldValues
                                        string strPathCheck2 = "PathCheck: SaveAllProperties():getOldFileDetails: starts";
                                        DateTime now1 = DateTime.Now;
                                        ClsLogError.TrackAutoChart(strPathCheck2, now1.ToString());
                                        // oldSheetFileName is the file-name part of
                                        // layoutRelativePath, used to look for the drawing
                                        // directly inside strdstPath.
                                        string oldSheetFileName = Path.GetFileName(layoutRelativePath);
                                        // The drawing for the rename is chosen in this order: the
                                        // full path, then the DST folder plus the file name, then
                                        // the UNC, full, local and special locations. The UNC
                                        // location is checked only when it is a "\\" path, the
                                        // other three only when they are not, and each only when
                                        // its server, the text between offset 2 and the next
                                        // backslash, is not in lstNonExistServerName.
                                        if (File.Exists(layoutFileFullPath) || layoutFileFullPath.Contains("/"))
                                        {
                                            // A path holding a forward slash is accepted without
                                            // any existence check.
                                            obj.strDrawingLocation = layoutFileFullPath;
                                        }
                                        else if (File.Exists(strdstPath + oldSheetFileName))
                                        {
                                            // strdstPath and the file name are joined by plain
                                            // concatenation, with no separator added.
                                            obj.strDrawingLocation = strdstPath + oldSheetFileName;
                                        }
                                        else if (!string.IsNullOrEmpty(layoutUNCFileLocation) && layoutUNCFileLocation.StartsWith(@"\\") && lstNonExistServerName.Count > 1 && layoutUNCFileLocation.Length > 2) //to check whether the server exists or not...
                                        {
                                            // Example: "\\Srv\Dwg" gives the substring
                                            // "Srv\Dwg", so "Srv" is the name checked against
                                            // the list.
                                            string subString = layoutUNCFileLocation.Substring(2);
                                            int idx = subString.IndexOf("\\");
                                            if (idx >= 0 && !lstNonExistServerName.Contains(subString.Substring(0, idx)))
                                            {
                                                // The file must also exist. A server not in the list
                                                // with a missing file leaves strDrawingLocation
                                                // unchanged.
                                                if (File.Exists(layoutUNCFileLocation)) //UNC Location is valid
                                                {
                                                    obj.strDrawingLocation = layoutUNCFileLocation;
                                                }
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(layoutFileFullPath) && !layoutFileFullPath.StartsWith(@"\\") && lstNonExistServerName.Count > 1 && layoutFileFullPath.Length > 2) //to check whether the server exists or not...
                                        {
                                            // Drive-style paths get the same offset-2 split.
                                            // Example: "C:\Dwg\A101.dwg" gives "\Dwg\A101.dwg",
                                            // whose first backslash is at position 0, so the name
                                            // checked against lstNonExistServerName is empty.
                                            string subString = layoutFileFullPath.Substring(2);
                                            int idx = subString.IndexOf("\\");
                                            if (idx >= 0 && !lstNonExistServerName.Contains(subString.Substring(0, idx)))
                                            {
                                                if (File.Exists(layoutFileFullPath))
                                                {
                                                    obj.strDrawingLocation = layoutFileFullPath;
                                                }
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(layoutLocalFilePath) && !layoutLocalFilePath.StartsWith(@"\\") && lstNonExistServerName.Count > 1 && layoutLocalFilePath.Length > 2) //to check whether the server exists or not...
                                        {
                                            string subString = layoutLocalFilePath.Substring(2);
                                            int idx = subString.IndexOf("\\");
                                            if (idx >= 0 && !lstNonExistServerName.Contains(subString.Substring(0, idx)))
                                            {
                                                if (File.Exists(layoutLocalFilePath))
                                                {
                                                    obj.strDrawingLocation = layoutLocalFilePath;
                                                }
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(layoutSpecialFileLocation) && !layoutSpecialFileLocation.StartsWith(@"\\") && lstNonExistServerName.Count > 1 && layoutSpecialFileLocation.Length > 2) //to check whether the server exists or not...
                                        {
                                            string subString = layoutSpecialFileLocation.Substring(2);
                                            int idx = subString.IndexOf("\\");
                                            if (idx >= 0 && !lstNonExistServerName.Contains(subString.Substring(0, idx)))
                                            {
                                                if (File.Exists(layoutSpecialFileLocation))
                                                {
                                                    obj.strDrawingLocation = layoutSpecialFileLocation;
                                                }
                                            }
                                        }

                                        string strPathCheck3 = "PathCheck: SaveAllProperties():getOldFileDetails: ends";
                                        now1 = DateTime.Now;
                                        ClsLogError.TrackAutoChart(strPathCheck3, now1.ToString());

                                        // A rename is queued only when the old name, new name,
                                        // location and title are all known. A fresh obj instance
                                        // is started after each one is queued.
                                        if (!string.IsNullOrEmpty(obj.strOldLytName) && !string.IsNullOrEmpty(obj.strNewLytName) && !string.IsNullOrEmpty(obj.strDrawingLocation) && !string.IsNullOrEmpty(obj.SheetTitle))
                                        {
                                            objLayoutInfo.Add(obj);
                                            // Starting a fresh obj after queuing means the next
                                            // sheet's fields begin empty. Without this, values the
                                            // next sheet does not set would carry over into its
                                            // record.
                                            obj = new ClsLayoutInfo();
                                        }

                                        string typeValue = string.Empty;
                                        typeValue = "-1"; //By Default it takes '-1'
                                        // A missing DoNotPlot is created only for "2". Leaving it
                                        // absent already means the sheet is included.
                                        if (!blnIncludeForPublish)
                                        {
                                            item = m_ResourceManager.GetString("Includeforpublish");
                                            sybStoreLayout = GetPropertyValue(item);
                                            if (sybStoreLayout != m_ResourceManager.GetString("varies"))
                                            {
                                                if (sybStoreLayout != "" && sybStoreLayout == "2")
                                                {
                                                    XmlElement RevDescEle = Doc.CreateElement("AcSmProp");
                                                    RevDescEle.SetAttribute("propname", "DoNotPlot");
                                                    RevDescEle.SetAttribute("vt", "2");
                                                    XmlText RevDecText = Doc.CreateTextNode(typeValue);
                                                    child.AppendChild(RevDescEle);
                                                    // DoNotPlot is created with vt 2 and the text "-1",
                                                    // the same text the existing-prop branch writes for
                                                    // "2". LastChild is the element just appended.
                                                    child.LastChild.AppendChild(RevDecText);
                                                }
                                            }
                                        }

                                        // Props missing from the sheet are appended only when the
                                        // grid holds a real, non-empty value. Description is
                                        // written as "Desc" and purpose as "IssuePurpose".
                                        if (!blnSht_Category)
                                        {
                                            // Missing props are appended after any existing
                                            // children in a fixed order: Category, Desc,
                                            // IssuePurpose, RevisionDate, RevisionNumber.
                                            item = m_ResourceManager.GetString("category");
                                            sybStoreLayout = GetPropertyValue(item);
                                            if (sybStoreLayout != m_ResourceManager.GetString("varies") && sybStoreLayout != string.Empty)
                                            {
                                                XmlElement CatEle = Doc.CreateElement("AcSmProp");
                                                CatEle.SetAttribute("propname", "Category");
                                                CatEle.SetAttribute("vt", "8");
                                                XmlText CatText = Doc.CreateTextNode(EncodingNonBreakingSpace(sybStoreLayout, "Grid1", 7));
                                                child.AppendChild(CatEle);
                                                child.LastChild.AppendChild(CatText);
                                            }
                                        }
                                        if (!blnSht_Description)
                                        {
                                            item = m_ResourceManager.GetString("description");
                                            sybStoreLayout = GetPropertyValue(item);
                                            if (sybStoreLayout != m_ResourceManager.GetString("varies") && sybStoreLayout != string.Empty)
                                            {
                                                XmlElement DescEle = Doc.CreateElement("AcSmProp");
                                                DescEle.SetAttribute("propname", "Desc");
                                                DescEle.SetAttribute("vt", "8");
                                                XmlText DesText = Doc.CreateTextNode(EncodingNonBreakingSpace(sybStoreLayout, "Grid1", 2));
                                                child.AppendChild(DescEle);
                                                child.LastChild.AppendChild(DesText);
                                            }
                                        }
                                        if (!blnSht_Purpose)
                                        {
                                            item = m_ResourceManager.GetString("purpose");
                                            sybStoreLayout = GetPropertyValue(item);
                                            if (sybStoreLayout != m_ResourceManager.GetString("varies") && sybStoreLayout != string.Empty)
                                            {
                                                XmlElement IssuePurposeEle = Doc.CreateElement("AcSmProp");
                                                IssuePurposeEle.SetAttribute("propname", "IssuePurpose");
                                                IssuePurposeEle.SetAttribute("vt", "8");
                                                XmlText IssuePurposeText = Doc.CreateTextNode(EncodingNonBreakingSpace(sybStoreLayout, "Grid1", 6));
                                                child.AppendChild(IssuePurposeEle);
                                                child.LastChild.AppendChild(IssuePurposeText);
                                            }
                                        }
                                        if (!blnSht_Date)
                                        {
                                            item = m_ResourceManager.GetString("revisionDate");
                                            sybStoreLayout = GetPropertyValue(item);
                                            if (sybStoreLayout != m_ResourceManager.GetString("varies") && sybStoreLayout != string.Empty)
                                            {
                                                XmlElement revDateEle = Doc.CreateElement("AcSmProp");
                                                revDateEle.SetAttribute("propname", "RevisionDate");
                                                revDateEle.SetAttribute("vt", "8");
                                                XmlText revDateText = Doc.CreateTextNode(EncodingNonBreakingSpace(sybStoreLayout, "Grid1", 5));
                                                child.AppendChild(revDateEle);
                                                child.LastChild.AppendChild(revDateText);
                                            }
                                        }
                                        if (!blnSht_Number)
                                        {
                                            item = m_ResourceManager.GetString("revisionNumber");
                                            sybStoreLayout = GetPropertyValue(item);
                                            if (sybStoreLayout != m_ResourceManager.GetString("varies") && sybStoreLayout != string.Empty)
                                            {
                                                XmlElement revNumberEle = Doc.CreateElement("AcSmProp");
                                                revNumberEle.SetAttribute("propname", "RevisionNumber");
                                                revNumberEle.SetAttribute("vt", "8");
                                                XmlText revNumberText = Doc.CreateTextNode(EncodingNonBreakingSpace(sybStoreLayout, "Grid1", 4));
                                                child.AppendChild(revNumberEle);
                                                child.LastChild.AppendChild(revNumberText);
                                            }
                                        }
                                        // Sheet IDs are unique, so the search stops after the
                                        // first match.
                                        break;

                                    }//if node attrib value ends.
                                }//foreach node ends.
                            }//for loop sheet name ends..
                        }//if loop gridcontrol1 count , columncount
                        else if (advTree1.SelectedNode == null)
                        {
                            // The select-a-sheet message appears only when neither grid branch ran
                            // and nothing is selected. With a selection but empty grids, the save
                            // goes on without a message.
                            MessageBoxEx.Show(m_ResourceManager.GetString("SelectSheetUpd"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (Exception exp)
                    {
                        // Changes made to Doc before the failure stay there, and the outer finally
                        // writes them out.
                        ClsLogError.TrackAutoChart("SSMPropEditor->SaveAllProperties(): ", exp.Source + " ==> " + exp.Message + " ==> " + exp.StackTrace + " ==> " + "END ");
                        try
                        {
                            // The same fallback is used here: MessageBoxEx only while the form has
                            // a live handle.
                            if (isClosing || this.IsDisposed || !this.IsHandleCreated)
                            {
                                MessageBox.Show(ClsLogError.MessageSplit("SSMPropEditor->SaveAllProperties(): " + exp.Message + Environment.NewLine + exp.StackTrace, 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBoxEx.Show(ClsLogError.MessageSplit("SSMPropEditor->SaveAllProperties(): " + exp.Message + Environment.NewLine + exp.StackTrace, 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        catch
                        {
                            MessageBox.Show(ClsLogError.MessageSplit("SSMPropEditor->SaveAllProperties(): " + exp.Message + Environment.NewLine + exp.StackTrace, 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                // Scroll position and focus are restored only when no exception escaped. The
                // finally block does the reselection.
                advTree1.AutoScrollPosition = new System.Drawing.Point(horizontalScroll, verticalScroll);
                advTree1.Focus();

                Cursor.Current = Cursors.Default;
                advTree1.Refresh();
            }
            catch (Exception exp)
            {
                // This catch sees only failures outside the inner handlers, such as the handler
                // re-attachment after the cell moves or the scroll restore.
                ClsLogError.TrackAutoChart("SSMPropEditor->SaveAllProperties(): ", exp.Source + " ==> " + exp.Message + " ==> " + exp.StackTrace + " ==> " + "END ");
                try
                {
                    if (isClosing || this.IsDisposed || !this.IsHandleCreated)
                    {
                        MessageBox.Show(ClsLogError.MessageSplit("Error Occured: SaveAllProperties() ->" + exp.ToString(), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: SaveAllProperties() ->" + exp.ToString(), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch
                {
                    MessageBox.Show(ClsLogError.MessageSplit("Error Occured: SaveAllProperties() ->" + exp.ToString(), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                // SaveXMLDoc runs first in this block, before any reselection work, so the file is
                // written even if the tree steps after it fail.
                try
                {
                    //save the xml once modified
                    this.SaveXMLDoc(Doc, xmlpath, saveToDST);
                    // Re-select after changes
                    var selectedCopy = advTree1.SelectedNodes;
                    // selectedCopy is the live SelectedNodes collection. The backups are DeepCopy
                    // results, taken before RefreshAdvTreeSheetNames rebuilds the tree.
                    List<DevComponents.AdvTree.Node> selectedNodesBackup = new List<DevComponents.AdvTree.Node>();
                    for (int i = 0; i < selectedCopy.Count; i++)
                    {
                        selectedNodesBackup.Add(selectedCopy[i].DeepCopy());
                    }

                    var selectedNodeIds = new HashSet<string>();

                    advTree1.BeforeNodeSelect -= new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                    advTree1.AfterNodeSelect -= new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);

                    // Example: two selected nodes tagged "S1" and one node with no tag give two
                    // additions, "S1" once and the untagged node once.
                    foreach (DevComponents.AdvTree.Node node in selectedNodesBackup)
                    {
                        string uniqueId = null;
                        if (node?.Tag is TreeTagItem tagItem)
                        {
                            uniqueId = tagItem.UniqueId?.ToString();
                        }

                        if (!string.IsNullOrEmpty(uniqueId))
                        {
                            // Duplicate UniqueIds are selected once. Nodes with no ID are always
                            // added.
                            if (selectedNodeIds.Contains(uniqueId))
                            {
                                continue;
                            }

                            selectedNodeIds.Add(uniqueId);
                        }

                        advTree1.SelectedNodes.Add(node);
                        node.EnsureVisible();
                    }

                    // The select events are re-attached before the expansion walk, so
                    // RefreshAdvTreeSheetNames and UpdateSelected run with them in place.
                    advTree1.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                    advTree1.AfterNodeSelect += new AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);

                    var nodeExpandStates = new Dictionary<string, bool>();
                    DevComponents.AdvTree.Node root = null;
                    // root starts at the tree's first node, or stays null on an empty tree, in
                    // which case the walk does not run.
                    if (advTree1.Nodes.Count > 0)
                    {
                        root = advTree1.Nodes[0];
                    }

                    // Expanded state is recorded only for visible subset nodes (ImageIndex 1),
                    // keyed by UniqueId. The root itself is skipped.
                    while (root != null)
                    {
                        // The walk advances before testing, and it ends as soon as NextVisibleNode
                        // returns null.
                        root = root.NextVisibleNode;
                        if (root != null && root.ImageIndex == 1)
                        {
                            if (root.Tag is TreeTagItem tagItem)
                            {
                                string uniqueId = tagItem.UniqueId?.ToString();
                                if (!string.IsNullOrEmpty(uniqueId))
                                {
                                    // Assigning by key means a repeated UniqueId keeps the
                                    // expanded state of the last visible node with that ID.
                                    nodeExpandStates[uniqueId] = root.Expanded;
                                }
                            }
                        }
                    }

                    // The tree is rebuilt only after both backups are complete. The selection and
                    // expansion captured from the old tree survive in selectedNodesBackup and
                    // nodeExpandStates.
                    RefreshAdvTreeSheetNames();

                    // UpdateSelected reapplies the selection and expansion to the rebuilt tree
                    // using the backups.
                    UpdateSelected(advTree1, selectedNodesBackup, nodeExpandStates);

                    // UpdateDblFile is the last step and runs only when the save, refresh and
                    // reselection all succeeded, because any failure jumps to the catch.
                    UpdateDblFile();
                }
                catch (Exception exp)
                {
                    // A failure in the save or reselection is logged under the -finalblock tag and
                    // shown with the same MessageBoxEx-or-MessageBox fallback as the other
                    // handlers.
                    ClsLogError.TrackAutoChart("SSMPropEditor->SaveAllProperties()-finalblock: ", exp.Source + " ==> " + exp.Message + " ==> " + exp.StackTrace + " ==> " + "END ");
                    try
                    {
                        if (isClosing || this.IsDisposed || !this.IsHandleCreated)
                        {
                            MessageBox.Show(ClsLogError.MessageSplit("Error Occured: SaveAllProperties()-finalblock->" + exp.ToString(), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: SaveAllProperties()-finalblock->" + exp.ToString(), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch
                    {

                        MessageBox.Show(ClsLogError.MessageSplit("Error Occured: SaveAllProperties()-finalblock->" + exp.ToString(), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }
    }
}
