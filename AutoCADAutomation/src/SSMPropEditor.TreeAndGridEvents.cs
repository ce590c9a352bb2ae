/*
 * Sets up the editing behaviour of the form's property grids and sheet tree, and records which
 * grid the user last worked in. SheetSetEditingButtons attaches a text editor with a "..." side
 * button to fixed rows of gridSheetCreation and gridSheetSetProp. The tree handlers clear the two
 * sheet grids on a node click and choose context-menu items by node depth. A timer shows a hover
 * tooltip, sharing currentNode and lastMousePos with the mouse handlers. The grid handlers set
 * form flags and static clsIncrementValue flags that mark one grid as active, keep row selection
 * in one sheet grid at a time, and pass value edits to synchronisation and rename helpers whose
 * row indexes depend on the row count.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Printing;
using Xceed.Editors;
using Xceed.Grid.Editors;
using Xceed.Grid.Viewers;
using Xceed.Grid.DataSources;
using Xceed.Utils.Exceptions;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Autodesk.Connectivity.WebServices;
using AutoCADAutomation.All_Classes;
using AutoCADAutomation.All_Forms;
using System.Runtime.InteropServices;
using System.Text;
using Ookii.Dialogs;
using System.Diagnostics;
using DataTable = System.Data.DataTable;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {    
        #region Methods

        /// <summary>
        /// Main Focos Where we are Editing the Values of the Cells to Download Butttons
        /// </summary>
        public void SheetSetEditingButtons()
        {            
            // _____________ FirstGrid EDIT BUTTON _________________________________
            WinTextBox control = new WinTextBox(EnhancedBorderStyle.None);
            // The side button sits inside the cell's own text box, so the cell keeps free text
            // entry and also offers a "..." action; a 20-pixel width keeps it narrow beside the
            // text, and its Name gives it a label distinct from the four other buttons built in
            // this method.
            WinButton newButton = new WinButton("...");
            newButton.Name = "Storage Location";
            newButton.Width = 20;
            control.SideButtons.Add(newButton);
            
            // The same WinTextBox instance backs both the editor and the viewer, so the side
            // button is drawn while the cell is only displayed, not just while it is being edited.
            TextEditor editor = new TextEditor(control);
            TextViewer viewer = new TextViewer(control);            
            // ActivatingControl is raised when the editor takes over the cell; each of the five
            // editors built here gets its own numbered handler, so the buttons can behave
            // differently per row.
            editor.ActivatingControl += new CellEditorEventHandler(CellEditor1_ActivatingControl);            
            // The row is addressed by position and the column by the localized "ValueStr" resource
            // string, so gridSheetCreation must already hold at least two rows and that column
            // before this method runs, or the indexer throws and the rest of the setup is skipped.
            gridSheetCreation.DataRows[0].Cells[m_ResourceManager.GetString("ValueStr")].CellEditorManager = editor;
            gridSheetCreation.DataRows[0].Cells[m_ResourceManager.GetString("ValueStr")].CellViewerManager = viewer;
            // EndEdit closes the row's edit so the new editor and viewer assignments take effect.
            gridSheetCreation.DataRows[0].EndEdit();

            // _____________ FirstGrid END _________________________________


            // _____________ SecondGrid EDIT BUTTON __________________               
            WinTextBox control1 = new WinTextBox(EnhancedBorderStyle.None);
            WinButton newButton1 = new WinButton("...");
            newButton1.Name = "Sheet Template";
            newButton1.Width = 20;
            control1.SideButtons.Add(newButton1);

            TextEditor editor1 = new TextEditor(control1);
            TextViewer viewer1 = new TextViewer(control1);            
            editor1.ActivatingControl += new CellEditorEventHandler(CellEditor2_ActivatingControl);            
            gridSheetCreation.DataRows[1].Cells[m_ResourceManager.GetString("ValueStr")].CellEditorManager = editor1;
            gridSheetCreation.DataRows[1].Cells[m_ResourceManager.GetString("ValueStr")].CellViewerManager = viewer1;
            // Of the five cells set up here, only this one is explicitly made editable.
            gridSheetCreation.DataRows[1].Cells[m_ResourceManager.GetString("ValueStr")].ReadOnly = false;
            gridSheetCreation.DataRows[1].EndEdit();

            // _____________ SecondGrid END __________________________


            // _____________ SheetSet Grid EDIT BUTTON 1 __________________      
            WinTextBox control2 = new WinTextBox(EnhancedBorderStyle.None);
            WinButton newButton2 = new WinButton("...");
            newButton2.Name = "Label Blocks";
            newButton2.Width = 20;
            control2.SideButtons.Add(newButton2);

            TextEditor editor2 = new TextEditor(control2);
            TextViewer viewer2 = new TextViewer(control2);            
            editor2.ActivatingControl += new CellEditorEventHandler(CellEditor3_ActivatingControl);            
            // Rows 4, 5 and 6 of gridSheetSetProp get the remaining three editors; because the
            // positions are fixed, reordering rows in that grid would move these buttons onto
            // other properties.
            gridSheetSetProp.DataRows[4].Cells[m_ResourceManager.GetString("ValueStr")].CellEditorManager = editor2;
            gridSheetSetProp.DataRows[4].Cells[m_ResourceManager.GetString("ValueStr")].CellViewerManager = viewer2;
            gridSheetSetProp.DataRows[4].EndEdit();

            // _____________ SheetSet Grid END __________________________


            // _____________ SheetSet Grid EDIT BUTTON 2 __________________    
            WinTextBox control3 = new WinTextBox(EnhancedBorderStyle.None);
            WinButton newButton3 = new WinButton("...");
            newButton3.Name = "Callout Blocks";
            newButton3.Width = 20;
            control3.SideButtons.Add(newButton3);

            TextEditor editor3 = new TextEditor(control3);
            TextViewer viewer3 = new TextViewer(control3);            
            editor3.ActivatingControl += new CellEditorEventHandler(CellEditor4_ActivatingControl);            
            gridSheetSetProp.DataRows[5].Cells[m_ResourceManager.GetString("ValueStr")].CellEditorManager = editor3;
            gridSheetSetProp.DataRows[5].Cells[m_ResourceManager.GetString("ValueStr")].CellViewerManager = viewer3;
            gridSheetSetProp.DataRows[5].EndEdit();

            // _____________ SheetSet Grid END __________________________



            // _____________ SheetSet Grid EDIT BUTTON 3 __________________    
            WinTextBox control4 = new WinTextBox(EnhancedBorderStyle.None);
            WinButton newButton4 = new WinButton("...");
            newButton4.Name = "Page Setup";
            newButton4.Width = 20;
            control4.SideButtons.Add(newButton4);

            TextEditor editor4 = new TextEditor(control4);
            TextViewer viewer4 = new TextViewer(control4);            
            editor4.ActivatingControl += new CellEditorEventHandler(CellEditor5_ActivatingControl);            
            gridSheetSetProp.DataRows[6].Cells[m_ResourceManager.GetString("ValueStr")].CellEditorManager = editor4;
            gridSheetSetProp.DataRows[6].Cells[m_ResourceManager.GetString("ValueStr")].CellViewerManager = viewer4;
            gridSheetSetProp.DataRows[6].EndEdit();

            // _____________ SheetSet Grid END __________________________


        }

        /// <summary>
        /// Method to Get Names of Checked check box In GridControl1 and GridControl2
        /// </summary>
        private void GetCopyCheckBoxValues()
        {            
            // ___________________________GetCheckBoxValues of Sheet Properties_________________________________<

            // Proceed only if the gridcontrol1 has its count value greater than 0
            try
            {
                // Each array is rebuilt only when its grid has rows; with an empty grid the
                // previous array is left in place.
                if (gridControl1.DataRows.Count > 0)
                {
                    // Get the total Count of Cells in Gridcontrol1, so we can create arrays for some purposes
                    SheetProperties = new bool[gridControl1.DataRows.Count];

                    // Now Loop through datarows and store the value in Array              
                    for (int i = 0; i < gridControl1.DataRows.Count; i++)
                    {
                        // Extracting values and storing **************************
                        string strCheckVal = Convert.ToString(gridControl1.DataRows[i].Cells[m_ResourceManager.GetString("Copy")].Value);
                        // Index i in SheetProperties matches DataRows[i], so callers can map a
                        // flag back to its grid row by position.
                        bool intCheckVal;
                        if (!string.IsNullOrEmpty(strCheckVal))
                        {
                            // A null cell value becomes an empty string and counts as unchecked;
                            // any text other than "True" or "False" (case-insensitive) makes
                            // Convert.ToBoolean throw, which ends both loops, leaving the rest of
                            // the current array at its default false and the second grid unread.
                            intCheckVal = Convert.ToBoolean(strCheckVal);
                        }
                        else
                        {
                            intCheckVal = false;
                        }

                        SheetProperties[i] = intCheckVal;
                        // Extracting values and storing **************************
                    }
                }

                // Proceed only if the gridcontrol2 has its count value greater than 0
                if (gridControl2.DataRows.Count > 0)
                {
                    // Get the total Count of Cells in Gridcontrol2, so we can create arrays for some purposes
                    SheetCustomProperties = new bool[gridControl2.DataRows.Count];

                    // Now Loop through datarows and store the value in Array              
                    for (int i = 0; i < gridControl2.DataRows.Count; i++)
                    {
                        // Extracting values and storing ********************************************
                        string strCheckVal1 = Convert.ToString(gridControl2.DataRows[i].Cells[m_ResourceManager.GetString("Copy")].Value);
                        bool intCheckVal1;
                        if (!string.IsNullOrEmpty(strCheckVal1))
                        {
                            intCheckVal1 = Convert.ToBoolean(strCheckVal1);
                        }
                        else
                        {
                            intCheckVal1 = false;
                        }

                        SheetCustomProperties[i] = intCheckVal1;
                        // Extracting values and storing ********************************************
                    }
                }
                
            }
            catch (System.Exception exSh)
            {
                // Exceptions are absorbed here without logging, so the arrays keep whatever was
                // filled before the failure.
                exSh.ToString();
            }
           // ___________________________GetCheckBoxValues of Sheet Properties_________________________________>

        }

        /// <summary>
        /// Event for Checking if a Node belongs 
        /// to SheetSet or Subset
        /// and Populating Grids accordingly
        /// </summary>
        private void advTree1_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            // The outer try only logs errors, so a click never raises an exception to the tree
            // control.
            try
            {
                // Drag and drop is switched on for every click, whatever branch follows.
                advTree1.DragDropEnabled = true;    
                // When bTreeAfterSelect is set, the sheet grids are left as they are and only the
                // tooltip part below runs.
                if (!bTreeAfterSelect)
                {
                    // Layout suspension and BeginInit batch the clearing so the grids do not
                    // redraw after each change; the finally blocks restore EndInit and
                    // ResumeLayout even when clearing fails.
                    this.SuspendLayout();
                    gridControl1.SuspendLayout();
                    gridControl2.SuspendLayout();
                    
                    try
                    {
                        gridControl1.BeginInit();
                        gridControl2.BeginInit();

                        // Reset the DataSource
                        try
                        {
                            // Clearing the dataset's tables empties the first grid's data source;
                            // an error here is ignored so the second grid is still reset.
                            if (dtsFirstGrid.Tables.Count != 0)
                            {
                                dtsFirstGrid.Tables.Clear();
                            }
                        }
                        catch {}
                        

                        // The handlers are detached while DataSource is set to null, so the
                        // current-cell and selection changes caused by unbinding do not run their
                        // flag-setting logic; they are attached again straight after.
                        gridControl2.CurrentCellChanged -= new EventHandler(gridControl2_CurrentCellChanged);
                        gridControl2.SelectedRowsChanged -= new EventHandler(gridControl2_SelectedRowsChanged);

                        gridControl2.DataSource = null;

                        gridControl2.CurrentCellChanged += new EventHandler(gridControl2_CurrentCellChanged);
                        gridControl2.SelectedRowsChanged += new EventHandler(gridControl2_SelectedRowsChanged);

                        try
                        {
                            gridControl1.CurrentCellChanged -= new EventHandler(gridControl1_CurrentCellChanged);
                            gridControl1.SelectedRowsChanged -= new EventHandler(gridControl1_SelectedRowsChanged);

                            // gridControl1 is emptied of both rows and columns; its two handlers
                            // are restored in the finally block, so they are attached again even
                            // if Clear throws.
                            gridControl1.DataRows.Clear();
                            gridControl1.Columns.Clear();
                        }
                        catch (System.Exception ex)
                        {
                            // A failure to clear is both logged and shown to the user, unlike most
                            // errors in this handler, which are only logged.
                            ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_NodeClick():" + "Unable to Clear GridControl1: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
                            MessageBoxEx.Show("Error Occured: advTree1_NodeClick():Unable to Clear GridControl1: -> " + ex.Message + Environment.NewLine + ex.StackTrace);
                        }
                        finally
                        {
                            gridControl1.CurrentCellChanged += new EventHandler(gridControl1_CurrentCellChanged);
                            gridControl1.SelectedRowsChanged += new EventHandler(gridControl1_SelectedRowsChanged);
                        }
                    }
                    finally
                    {
                        gridControl1.EndInit();
                        gridControl2.EndInit();

                        gridControl1.ResumeLayout();
                        gridControl2.ResumeLayout();
                        this.ResumeLayout();
                    }
                }
                try
                {
                    // Instant tooltip on click (Location-independent)
                    if (e.Node != null)
                    {
                        // On a click the tooltip appears at once instead of waiting for the hover
                        // timer; the cursor's screen position is converted to tree coordinates and
                        // shifted by the same 18 and 24 pixels the timer uses.
                        string tooltipText = GetTooltipTextForNode(e.Node);
                        if (!string.IsNullOrWhiteSpace(tooltipText))
                        {
                            Point mousePoint = advTree1.PointToClient(Cursor.Position);
                            Point tooltipLocation = new Point(mousePoint.X + 18, mousePoint.Y + 24);
                            ShowSheetTooltip(e.Node, tooltipText, tooltipLocation);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Tooltip failures are logged separately so they never undo the grid reset
                    // above.
                    ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_NodeClick(Tooltip): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
                }
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_NodeClick(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Mouse Click Tree View Event
        /// </summary>
        private void advTree1_MouseUp(object sender, MouseEventArgs e)
        {

            try
            {
                // Only a right click on a tree that has nodes opens the menu; all four items start
                // visible and are then hidden according to the kind of node selected.
                if (!advTree1.Nodes.Equals(null) && advTree1.Nodes.Count > 0 && e.Button == MouseButtons.Right)
                {
                    this.conMenuTree.Items["openSheetSetToolStripMenuItem"].Visible = true;
                    this.conMenuTree.Items["openToolStripMenuItem"].Visible = true;
                    this.conMenuTree.Items["openFolderToolStripMenuItem"].Visible = true;
                    this.conMenuTree.Items["selectAllSheetsInThisSubsetToolStripMenuItem"].Visible = true;
                    // With no node selected, SelectedNode is null and the exception that follows
                    // is logged by the catch below, so no menu appears.
                    if (advTree1.SelectedNode.Parent == null)
                    {
                        // A root node (no parent) keeps every item except the plain open item.
                        this.conMenuTree.Items["openToolStripMenuItem"].Visible = false;
                    }
                    else
                    {
                        this.conMenuTree.Items["openSheetSetToolStripMenuItem"].Visible = false;
                        this.conMenuTree.Items["selectAllSheetsInThisSubsetToolStripMenuItem"].Visible = false;
                        // A child node that has children of its own keeps only the select-all
                        // item; a child with no children keeps open and open-folder.
                        if (advTree1.SelectedNode.Nodes.Count != 0)
                        {
                            this.conMenuTree.Items["openToolStripMenuItem"].Visible = false;
                            this.conMenuTree.Items["openFolderToolStripMenuItem"].Visible = false;
                            this.conMenuTree.Items["selectAllSheetsInThisSubsetToolStripMenuItem"].Visible = true;
                        }
                    }
                    
                    // Calling it only if the grid is empty, and only the sheetset node in the theere in the tree
                    if (gridControl1.DataRows.Count <= 0 && gridControl2.DataRows.Count <= 0)
                    {
                        // If both sheet grids are empty, the after-select handler is run with null
                        // event args to fill them before the menu opens, so that handler must
                        // accept a null argument.
                        this.advTree1_AfterNodeSelect_1(sender, null);
                    }
                    // e.Location is already in tree coordinates, so the menu opens at the pointer.
                    conMenuTree.Show(advTree1, e.Location);
                }
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_MouseUp(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }    
        }

        private void advTree1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The position is stored on every move so that the timer tick places the tooltip
                // at the latest pointer position, not where the node was first entered.
                lastMousePos = e.Location;

                Node nodeUnderMouse = advTree1.GetNodeAt(e.Location);
                // Work is done only when the hovered node changes: moving within one node keeps
                // the pending timer running, so the delay counts from entering the node, and
                // moving onto empty space leaves currentNode null and the timer stopped.
                if (nodeUnderMouse != currentNode)
                {
                    currentNode = nodeUnderMouse;
                    HideSheetTooltipWindow();
                    tooltipTimer.Stop();

                    if (currentNode != null)
                    {
                        tooltipTimer.Start();
                    }
                }
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_MouseMove(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        private void TooltipTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes it fire once per hovered node; MouseMove starts it
            // again on the next node change.
            tooltipTimer.Stop();

            try
            {
                // currentNode may have been cleared by MouseLeave or by moving to empty space
                // before the tick arrived.
                if (currentNode == null)
                {
                    return;
                }

                string tooltipText = GetTooltipTextForNode(currentNode);
                if (string.IsNullOrWhiteSpace(tooltipText))
                {
                    return;
                }

                // Example: a pointer last seen at (100, 40) puts the tooltip at (118, 64), below
                // and to the right of the cursor.
                Point tooltipLocation = new Point(lastMousePos.X + 18, lastMousePos.Y + 24);
                ShowSheetTooltip(currentNode, tooltipText, tooltipLocation);
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->TooltipTimer_Tick(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        private void advTree1_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Setting currentNode to null means the next MouseMove over any node counts as a
                // change, so re-entering the same node restarts the tooltip delay.
                HideSheetTooltipWindow();
                tooltipTimer.Stop();
                currentNode = null;
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_MouseLeave(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Keyboard event to effect the profile view
        /// Allowing multiple selection of sheets
        /// </summary>
        private void advTree1_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The check runs when Shift or Ctrl is released, at the end of a multi-select
                // gesture, and refreshes the grids only if more than one node is selected, passing
                // null event args.
                if (e.KeyValue == (int)Keys.ShiftKey || e.KeyValue == (int)Keys.ControlKey) // SHIFT = 16 AND CTRL = 17              
                {
                    if (advTree1.SelectedNodes.Count > 1)
                    {
                        advTree1_AfterNodeSelect_1(sender, null);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_KeyUp(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// MouseUp event for firstgrid to show profile sheet views in the profileviewers
        /// or to open viewect view
        /// </summary>
        private void gridControl1_CurrentCellChanged(object sender, EventArgs e)
        {
            // The loop looks for the row whose cell at index 1 is the current cell; on a match the
            // first sheet grid becomes the active one (its leave flag and bFirstGridClicked true,
            // every other grid flag false) and the search stops, while rows with fewer than two
            // cells are skipped.
            if (gridControl1.DataRows.Count > 0 && gridControl1.Columns.Count > 0)
            {
                foreach (Xceed.Grid.DataRow dr in gridControl1.DataRows)
                {
                    // The try sits inside the loop, so an error on one row is logged and the
                    // remaining rows are still checked.
                    try
                    {
                        if (dr.Cells.Count > 1 && dr.Cells[1] != null)
                        {

                            if (gridControl1.CurrentCell == dr.Cells[1])
                            {
                                bFirstGridLeave = true;
                                bSheetSetLeave = false;
                                bProjControlLeave = false;
                                bSheetCustomLeave = false;
                                bSheetSetCustomLeave = false;
                                bSheetcreationleave = false;
                                bSubsetLeave = false;
                                clsIncrementValue.bFirstGridClicked = true;
                                clsIncrementValue.bSecondGridClicked = false;
                                clsIncrementValue.bSheetSetGridClicked = false;
                                clsIncrementValue.bProjectControlClicked = false;
                                clsIncrementValue.bSheetCustomClicked = false;
                                clsIncrementValue.bSheetSetCustomClicked = false;
                                clsIncrementValue.bSubsetGridClicked = false;
                                bClickSheetGrid = true;
                                bClickSheetCustomGrid = false;
                                break;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ClsLogError.TrackAutoChart("SSMPropEditor->gridControl1_CurrentCellChanged(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
                    }
                }
            }

            try
            {
                // Rows 0 and 1 must both exist with at least two cells before their cells are
                // compared.
                if (gridControl1.DataRows.Count > 1 &&
         gridControl1.DataRows[0].Cells.Count > 1 &&
         gridControl1.DataRows[1].Cells.Count > 1)
                {
                    if (gridControl1.CurrentCell == gridControl1.DataRows[0].Cells[1] ||
                        gridControl1.CurrentCell == gridControl1.DataRows[1].Cells[1])
                    {
                        // With more than one node in arrSelectedNodes, selecting the second cell
                        // of either of the first two rows sets bNotVaries; this handler never sets
                        // it back to false.
                        if (arrSelectedNodes.Count > 1)
                        {
                            bNotVaries = true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->gridControl1_CurrentCellChanged(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }

            try
            {
                // A preview is considered only for a single selected node whose ImageIndex is 2 or
                // 14.
                if (advTree1.SelectedNodes.Count == 1)
                {
                    Node selectedNode = advTree1.SelectedNode;
                    if (selectedNode != null)
                    {
                        if (selectedNode.ImageIndex == 2 || selectedNode.ImageIndex == 14)
                        {
                            // BeginInvoke posts the preview work to the form's message queue, so
                            // it runs after this handler returns; any error there is ignored, and
                            // a node that ShouldShowPreview rejects clears the picture box.
                            this.BeginInvoke(new Action(() =>
                            {

                                try
                                {
                                    if (ShouldShowPreview(selectedNode))
                                    {
                                        UpdatePreviewFromGridDirectly();
                                    }
                                    else
                                    {
                                        picturePreview.Image = null;
                                    }
                                }
                                catch (Exception) { }

                            }));
                        }
                    }
                }
            }
            catch (Exception) { }

        }


        /// <summary>
        /// MouseUp event for secondgrid to show profile sheet views in the profileviewers
        /// or to open viewect view
        /// </summary>
        private void gridControl2_CurrentCellChanged(object sender, EventArgs e)
        {

            // Checking which Data Row is clicked
            // Matching the current cell in the grid for a click event and compairing it to the 
            // Second datarow, becase it has the data for ProfileView and ViewTable Number of the ModelSpace            
            if (gridControl2.DataRows.Count > 0)
            {
                // This mirrors the first grid's search: a match on the cell at index 1 makes the
                // second sheet grid the active one and sets bClickSheetCustomGrid instead of
                // bClickSheetGrid.
                foreach (Xceed.Grid.DataRow dr in gridControl2.DataRows)
                {
                    try
                    {
                        // No cell-count check is made here; a row without a cell at index 1
                        // throws, and the empty catch moves on to the next row.
                        if (gridControl2.CurrentCell == dr.Cells[1])
                        {
                            bSecondGridLeave = true;
                            bSheetSetLeave = false;
                            bProjControlLeave = false;
                            bSheetCustomLeave = false;
                            bSheetSetCustomLeave = false;
                            bSheetcreationleave = false;
                            bSubsetLeave = false;
                            clsIncrementValue.bFirstGridClicked = false;
                            clsIncrementValue.bSecondGridClicked = true;
                            clsIncrementValue.bSheetSetGridClicked = false;
                            clsIncrementValue.bProjectControlClicked = false;
                            clsIncrementValue.bSheetCustomClicked = false;
                            clsIncrementValue.bSheetSetCustomClicked = false;
                            clsIncrementValue.bSubsetGridClicked = false;
                            bClickSheetGrid = false;
                            bClickSheetCustomGrid = true;
                            break;
                        }
                    }
                    catch
                    {
                    }

                }

            }
        }

        /// <summary>
        /// Marks the first sheet grid as active with the same flag values as a match in
        /// gridControl1_CurrentCellChanged, except that bSheetcreationleave is left unchanged.
        /// </summary>
        private void setSelectedGrid()
        {
            bFirstGridLeave = true;
            bSheetSetLeave = false;
            bProjControlLeave = false;
            bSheetCustomLeave = false;
            bSheetSetCustomLeave = false;
            bSubsetLeave = false;
            clsIncrementValue.bFirstGridClicked = true;
            clsIncrementValue.bSecondGridClicked = false;
            clsIncrementValue.bSheetSetGridClicked = false;
            clsIncrementValue.bProjectControlClicked = false;
            clsIncrementValue.bSheetCustomClicked = false;
            clsIncrementValue.bSheetSetCustomClicked = false;
            clsIncrementValue.bSubsetGridClicked = false;
            bClickSheetGrid = true;
            bClickSheetCustomGrid = false;
        }

        /// <summary>
        /// Selecting rows in grid 1 clears grid 2's selection; grid 2's handler is detached during
        /// the clear so it does not clear grid 1 in turn, which would wipe the selection just made.
        /// </summary>
        private void gridControl1_SelectedRowsChanged(object sender, EventArgs e)
        {
            try
            {
                gridControl2.SelectedRowsChanged -= new System.EventHandler(gridControl2_SelectedRowsChanged);
                gridControl2.SelectedRows.Clear();
                gridControl2.SelectedRowsChanged += new System.EventHandler(gridControl2_SelectedRowsChanged);
                setSelectedGrid();
            }
            catch
            {
                // If the clear fails, the catch attaches grid 2's handler again so selection
                // tracking for that grid keeps working.
                gridControl2.SelectedRowsChanged += new System.EventHandler(gridControl2_SelectedRowsChanged);
            }
        }

        /// <summary>
        /// This mirrors grid 1's handler: it clears grid 1's selection with that handler detached,
        /// then marks the custom grid as active through the form flags only, leaving the
        /// clsIncrementValue flags unchanged.
        /// </summary>
        private void gridControl2_SelectedRowsChanged(object sender, EventArgs e)
        {
            try
            {
                gridControl1.SelectedRowsChanged -= new System.EventHandler(gridControl1_SelectedRowsChanged);
                gridControl1.SelectedRows.Clear();
                gridControl1.SelectedRowsChanged += new System.EventHandler(gridControl1_SelectedRowsChanged);
                bFirstGridLeave = false;
                bSheetSetLeave = false;
                bProjControlLeave = false;
                bSheetCustomLeave = false;
                bSheetSetCustomLeave = false;
                bSubsetLeave = false;
                bClickSheetCustomGrid = true;
                bClickSheetGrid = false;
            }
            catch
            {
                gridControl1.SelectedRowsChanged += new System.EventHandler(gridControl1_SelectedRowsChanged);
            }
        }

        /// <summary>
        /// A selection in the subset grid is cleared immediately, with this handler detached so the
        /// clear does not call it again; the form flags then mark the subset grid as active.
        /// </summary>
        private void gridSubsetProperties_SelectedRowsChanged(object sender, EventArgs e)
        {
            try
            {
                gridSubsetProperties.SelectedRowsChanged -= new System.EventHandler(gridSubsetProperties_SelectedRowsChanged);
                gridSubsetProperties.SelectedRows.Clear();
                gridSubsetProperties.SelectedRowsChanged += new System.EventHandler(gridSubsetProperties_SelectedRowsChanged);
                bFirstGridLeave = false;
                bSheetSetLeave = false;
                bProjControlLeave = false;
                bSheetCustomLeave = false;
                bSheetSetCustomLeave = false;
                bClickSheetCustomGrid = false;
                bSubsetLeave = true;
                bClickSheetGrid = false;
            }
            catch
            {
                gridSubsetProperties.SelectedRowsChanged += new System.EventHandler(gridSubsetProperties_SelectedRowsChanged);
            }
        }

        private void dataRowTemplate1_CellValueChanged(object sender, EventArgs e)
        {
            // The sender is the row whose cell changed, so the template's rows must be Xceed
            // DataRows; the "Property" cell gives the name used below.
            Xceed.Grid.DataRow dr = (Xceed.Grid.DataRow)sender;
            string propertyName = Convert.ToString(dr.Cells["Property"]?.Value);

            // Detect changes to title-related properties
            if (propertyName == "Sheet title"
                || propertyName == "Layout"
                || propertyName == "File Name"
                || propertyName == "Sheet number")
            {
                // The upgrade check runs before synchronising, so the rename dialog and its
                // restored settings are in place before any rename below.
                HandleFirstTimeEditAfterUpgrade();
            }
            // Update other grids
            SynchronizeProperties(dr,propertyName);

            // Saving Number to Property Label
            AddSheetTitleForRenameLayout(sender as Xceed.Grid.DataRow);

            // Rename Process
            if (gridControl1.DataRows.Count == 11)
            {
                // The row count chooses which rows hold rename fields: the 11- and 12-row layouts
                // pass -1 in the six middle positions that the 17- and 18-row layouts fill; for
                // example 12 rows uses 8, 10 and 11 where 11 rows uses 8, 9 and 10, and any other
                // row count skips the rename step.
                CallGridValueChange(sender, e, 8, -1, -1, -1, -1, -1, -1, 9, 10);
            }
            else if (gridControl1.DataRows.Count == 12)
            {
                CallGridValueChange(sender, e, 8, -1, -1, -1, -1, -1, -1, 10, 11);
            }
            else if (gridControl1.DataRows.Count == 17)
            {
                CallGridValueChange(sender, e, 8, 9, 10, 11, 12, 13, 14, 15, 16);
            }
            else if (gridControl1.DataRows.Count == 18)
            {
                CallGridValueChange(sender, e, 8, 10, 11, 12, 13, 14, 15, 16, 17);
            }
            // Rename Process
        }

        /// <summary>
        /// Compares the version stored under the application's current-user registry key with
        /// Application.ProductVersion, and after an upgrade it may show the rename-matching dialog
        /// and then load its checkbox states from the registry.
        /// </summary>
        private void HandleFirstTimeEditAfterUpgrade()
        {
            //  Check if frmRenameMatching was shown before 
            string lastVersionChecked = (string)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\FENROTOR World\\SSMPropEditor", "LastVersionChecked", "1.0.0.0");
            string thisVersion = System.Windows.Forms.Application.ProductVersion;
            System.Version v1 = new System.Version(lastVersionChecked);
            System.Version v2 = new System.Version(thisVersion);
            if (v1.CompareTo(v2) < 0)
            {
                object value = Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\FENROTOR World\\SSMPropEditor", "RenameFormAfterUpgrade", null);
                // The dialog is shown modally only while RenameFormAfterUpgrade is missing or
                // false; writing the string "True" afterwards makes Convert.ToBoolean read it as
                // true next time, so later edits skip the dialog.
                if (value == null || !Convert.ToBoolean(value))
                {
                    frmRenameMacting.ShowDialog();

                    // Set the RenameFormAfterUpgrade which will decide wether or not to show the frmRenameMacting the next time user makes an edit to title-related properties
                    Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\FENROTOR World\\SSMPropEditor", "RenameFormAfterUpgrade", "True", Microsoft.Win32.RegistryValueKind.String);
                }

                // Copy previous settings from previous version registry to new version registry

                Microsoft.Win32.RegistryKey regLayout = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RenameLayoutToMatch");
                // OpenSubKey with one argument opens the keys read-only and returns null when a
                // key is absent, which the null checks below handle.
                Microsoft.Win32.RegistryKey regFile = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RenameFileToMatch");
                if (regLayout != null)
                {
                    // Missing values default to false; the checkboxes are set after ShowDialog has
                    // returned, so the stored choices appear the next time the dialog is opened.
                    frmRenameMacting.chkLSheetTitle.Checked = Convert.ToBoolean(regLayout.GetValue("bLSheetTitle", false).ToString());
                    frmRenameMacting.chkLPrefixwithSheetnumber.Checked = Convert.ToBoolean(regLayout.GetValue("bLPrefixwithSheetnumber", false).ToString());
                }
                // When a subkey is absent its two checkboxes keep their current state.
                if (regFile != null)
                {
                    frmRenameMacting.chkDSheetTitle.Checked = Convert.ToBoolean(regFile.GetValue("bDSheetTitle", false).ToString());
                    frmRenameMacting.chkDPrefixwithSheetnumber.Checked = Convert.ToBoolean(regFile.GetValue("bDPrefixwithSheetnumber", false).ToString());
                }

            }
        }
        #endregion
    }
}
