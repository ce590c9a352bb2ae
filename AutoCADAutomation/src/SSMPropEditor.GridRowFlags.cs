/*
 * Bulk-sets the third cell of every data row in one of the editor's grids to a single boolean, and
 * records which grid the user last moved to through a group of mutually exclusive flags.
 * AssignGridCheckBoxStatus picks the grid by comparing the passed grid's Name with fixed names. It
 * detaches that grid's event handlers, writes the values, then attaches the same handlers again.
 * The row-change and row-selector click handlers each forward to one Setflag method. That method
 * updates the shared flag fields only while IsInProcess is true.
 */
using System;
using AutoCADAutomation.All_Classes;
using DevComponents.DotNetBar;
using Xceed.Grid;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor
    {
        /// <summary>
        /// Sets cell index 2 of every data row in gridRef to bVal. The grid is matched by Name, not
        /// by reference, so a grid whose Name matches none of the eight names still gets its values
        /// written but has no handlers detached or reattached. A row with fewer than three cells
        /// throws, and the exception lands in the catch block.
        /// </summary>
        private void AssignGridCheckBoxStatus(Xceed.Grid.GridControl gridRef, bool bVal)
        {
            try
            {
                // Name is read here before any null test, so a null gridRef throws on this line
                // and is reported through the catch block.
                if (gridRef.Name == "gridControl1")
                {
                    // Detaching before the loop keeps these handlers from running while the cells
                    // below are written. Each block removes exactly the handlers that the matching
                    // block after the loop adds back.
                    gridControl1.CurrentCellChanged -= new System.EventHandler(gridControl1_CurrentCellChanged);
                    gridControl1.CurrentColumnChanged -= new System.EventHandler(gridControl1_CurrentColumnChanged);
                    gridControl1.Resize -= new System.EventHandler(gridControl1_Resize);
                    gridControl1.SelectedRowsChanged -= new System.EventHandler(gridControl1_SelectedRowsChanged);
                }
                if (gridRef.Name == "gridControl2")
                {
                    gridControl2.CurrentCellChanged -= new System.EventHandler(gridControl2_CurrentCellChanged);
                    gridControl2.Resize -= new System.EventHandler(gridControl2_Resize);
                    gridControl2.SelectedRowsChanged -= new System.EventHandler(gridControl2_SelectedRowsChanged);
                }
                if (gridRef.Name == "gridProjectControl")
                {
                    gridProjectControl.CurrentCellChanged -= new System.EventHandler(gridProjectControl_CurrentCellChanged);
                    gridProjectControl.CurrentRowChanged -= new System.EventHandler(gridProjectControl_CurrentRowChanged);
                    gridProjectControl.Resize -= new System.EventHandler(gridProjectControl_Resize);
                }
                if (gridRef.Name == "gridSheetCreation")
                {
                    gridSheetCreation.CurrentCellChanged -= new System.EventHandler(gridSheetCreation_CurrentCellChanged);
                    gridSheetCreation.CurrentRowChanged -= new System.EventHandler(gridSheetCreation_CurrentRowChanged);
                    gridSheetCreation.Resize -= new System.EventHandler(gridSheetCreation_Resize);
                }
                if (gridRef.Name == "gridSheetCustomProp")
                {
                    gridSheetCustomProp.CurrentCellChanged -= new System.EventHandler(gridSheetCustomProp_CurrentCellChanged);
                    gridSheetCustomProp.CurrentRowChanged -= new System.EventHandler(gridSheetCustomProp_CurrentRowChanged);
                    gridSheetCustomProp.Resize -= new System.EventHandler(gridSheetCustomProp_Resize);
                }
                // gridSheetSetProp is the only grid here whose Leave handler is also detached.
                // gridControl1 instead drops CurrentColumnChanged and SelectedRowsChanged.
                if (gridRef.Name == "gridSheetSetProp")
                {
                    gridSheetSetProp.CurrentCellChanged -= new System.EventHandler(gridSheetSetProp_CurrentCellChanged);
                    gridSheetSetProp.CurrentRowChanged -= new System.EventHandler(gridSheetSetProp_CurrentRowChanged);
                    gridSheetSetProp.Leave -= new System.EventHandler(gridSheetSetProp_Leave);
                    gridSheetSetProp.Resize -= new System.EventHandler(gridSheetSetProp_Resize);
                }

                if (gridRef.Name == "gridSheetSetCustomProp")
                {
                    gridSheetSetCustomProp.CurrentCellChanged -= new System.EventHandler(gridSheetSetCustomProp_CurrentCellChanged);
                    gridSheetSetCustomProp.CurrentRowChanged -= new System.EventHandler(gridSheetSetCustomProp_CurrentRowChanged);
                    gridSheetSetCustomProp.Resize -= new System.EventHandler(gridSheetSetCustomProp_Resize);
                }

                if (gridRef.Name == "gridSubsetProperties")
                {
                    gridSubsetProperties.CurrentCellChanged -= new System.EventHandler(gridSubsetProperties_CurrentCellChanged);
                    gridSubsetProperties.CurrentRowChanged -= new System.EventHandler(gridSubsetProperties_CurrentRowChanged);
                    gridSubsetProperties.Resize -= new System.EventHandler(gridSubsetProperties_Resize);
                }

                // An empty grid skips the loop, but its handlers are still detached and
                // reattached.
                if (gridRef != null && gridRef.DataRows.Count != 0)
                {
                    foreach (Xceed.Grid.DataRow i in gridRef.DataRows)
                    {
                        // Every row gets the same value. For example, with bVal true and five data
                        // rows, all five third cells become true, whatever they held before.
                        i.Cells[2].Value = bVal;
                    }
                }

                // Reattaches in the same grouping as the detach blocks. If a handler was not
                // attached beforehand, the earlier -= did nothing and this += attaches it anyway,
                // so afterwards each listed handler is attached at least once.
                if (gridRef.Name == "gridControl1")
                {
                    gridControl1.CurrentCellChanged += new System.EventHandler(gridControl1_CurrentCellChanged);
                    gridControl1.CurrentColumnChanged += new System.EventHandler(gridControl1_CurrentColumnChanged);
                    gridControl1.Resize += new System.EventHandler(gridControl1_Resize);
                    gridControl1.SelectedRowsChanged += new System.EventHandler(gridControl1_SelectedRowsChanged);
                }
                if (gridRef.Name == "gridControl2")
                {
                    gridControl2.CurrentCellChanged += new System.EventHandler(gridControl2_CurrentCellChanged);
                    gridControl2.Resize += new System.EventHandler(gridControl2_Resize);
                    gridControl2.SelectedRowsChanged += new System.EventHandler(gridControl2_SelectedRowsChanged);
                }

                if (gridRef.Name == "gridProjectControl")
                {
                    gridProjectControl.CurrentCellChanged += new System.EventHandler(gridProjectControl_CurrentCellChanged);
                    gridProjectControl.CurrentRowChanged += new System.EventHandler(gridProjectControl_CurrentRowChanged);
                    gridProjectControl.Resize += new System.EventHandler(gridProjectControl_Resize);
                }
                if (gridRef.Name == "gridSheetCreation")
                {
                    gridSheetCreation.CurrentCellChanged += new System.EventHandler(gridSheetCreation_CurrentCellChanged);
                    gridSheetCreation.CurrentRowChanged += new System.EventHandler(gridSheetCreation_CurrentRowChanged);
                    gridSheetCreation.Resize += new System.EventHandler(gridSheetCreation_Resize);
                }
                if (gridRef.Name == "gridSheetCustomProp")
                {
                    gridSheetCustomProp.CurrentCellChanged += new System.EventHandler(gridSheetCustomProp_CurrentCellChanged);
                    gridSheetCustomProp.CurrentRowChanged += new System.EventHandler(gridSheetCustomProp_CurrentRowChanged);
                    gridSheetCustomProp.Resize += new System.EventHandler(gridSheetCustomProp_Resize);
                }
                if (gridRef.Name == "gridSheetSetProp")
                {
                    gridSheetSetProp.CurrentCellChanged += new System.EventHandler(gridSheetSetProp_CurrentCellChanged);
                    gridSheetSetProp.CurrentRowChanged += new System.EventHandler(gridSheetSetProp_CurrentRowChanged);
                    gridSheetSetProp.Leave += new System.EventHandler(gridSheetSetProp_Leave);
                    gridSheetSetProp.Resize += new System.EventHandler(gridSheetSetProp_Resize);
                }

                if (gridRef.Name == "gridSheetSetCustomProp")
                {
                    gridSheetSetCustomProp.CurrentCellChanged += new System.EventHandler(gridSheetSetCustomProp_CurrentCellChanged);
                    gridSheetSetCustomProp.CurrentRowChanged += new System.EventHandler(gridSheetSetCustomProp_CurrentRowChanged);
                    gridSheetSetCustomProp.Resize += new System.EventHandler(gridSheetSetCustomProp_Resize);
                }
                if (gridRef.Name == "gridSubsetProperties")
                {
                    gridSubsetProperties.CurrentCellChanged += new System.EventHandler(gridSubsetProperties_CurrentCellChanged);
                    gridSubsetProperties.CurrentRowChanged += new System.EventHandler(gridSubsetProperties_CurrentRowChanged);
                    gridSubsetProperties.Resize += new System.EventHandler(gridSubsetProperties_Resize);
                }
            }
            catch (Exception ex)
            {
                // An exception thrown during the loop skips the reattach blocks, so the selected
                // grid's handlers stay detached after the error is shown and logged.
                MessageBoxEx.Show("Error Occured:AssignGridCheckBoxStatus():" + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->AssignGridCheckBoxStatus(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }


        /// <summary>
        /// Set Flag for center grid
        /// </summary>

        private void gridProjectControl_CurrentRowChanged(object sender, EventArgs e)
        {
            // A current-row change on the project grid marks it as the active grid, the same as
            // clicking dataRow3's row selector.
            SetflagForProjectControl();
        }

        /// <summary>
        /// Clicking this row selector has the same effect as changing the current row of
        /// gridProjectControl.
        /// </summary>
        private void dataRow3_RowSelector_Click(object sender, EventArgs e)
        {
            SetflagForProjectControl();
        }
        /// <summary>
        /// dataRow1's row selector maps to the sheet set property flags, matching
        /// gridSheetSetProp_CurrentRowChanged.
        /// </summary>
        private void dataRow1_RowSelector_Click(object sender, EventArgs e)
        {
            SetflagForSheetSetProp();
        }
        private void gridSheetSetProp_CurrentRowChanged(object sender, EventArgs e)
        {
            SetflagForSheetSetProp();
        }
        /// <summary>
        /// gridSheetCustomProp and dataRow4's row selector both route to SetflagForSheetCustomProp.
        /// </summary>
        private void gridSheetCustomProp_CurrentRowChanged(object sender, EventArgs e)
        {
            SetflagForSheetCustomProp();
        }
        private void dataRow4_RowSelector_Click(object sender, EventArgs e)
        {
            SetflagForSheetCustomProp();
        }
        /// <summary>
        /// gridSheetCreation and dataRow5's row selector both route to SetflagForSheetCreation.
        /// </summary>
        private void gridSheetCreation_CurrentRowChanged(object sender, EventArgs e)
        {
            SetflagForSheetCreation();
        }
        private void dataRow5_RowSelector_Click(object sender, EventArgs e)
        {
            SetflagForSheetCreation();
        }
        /// <summary>
        /// gridSheetSetCustomProp row changes share SetflagSheetSetCustomProp with dataRow6's row
        /// selector.
        /// </summary>
        private void gridSheetSetCustomProp_CurrentRowChanged(object sender, EventArgs e)
        {
            SetflagSheetSetCustomProp();
        }

        /// <summary>
        /// A current-row change on gridSubsetProperties is routed to SetflagSubsetProperties.
        /// </summary>
        private void gridSubsetProperties_CurrentRowChanged(object sender, EventArgs e)
        {
            SetflagSubsetProperties();
        }

        /// <summary>
        /// Maps to the sheet set custom property flags, not a grid of its own.
        /// </summary>
        private void dataRow6_RowSelector_Click(object sender, EventArgs e)
        {
            SetflagSheetSetCustomProp();
        }

        /// <summary>
        /// Each Setflag method sets its own leave flag true and the other six leave flags false, so
        /// at most one of those seven marks the active grid. For example, with IsInProcess true
        /// this leaves only bProjControlLeave true. When IsInProcess is false, nothing changes and
        /// the flags keep their previous values.
        /// </summary>
        private void SetflagForProjectControl()
        {
            if (IsInProcess)
            {
                bFirstGridLeave = false;
                bSheetSetLeave = false;
                bProjControlLeave = true;
                bSheetCustomLeave = false;
                bSheetSetCustomLeave = false;
                bSubsetLeave = false;
                bSheetcreationleave = false;
            }
        }
        /// <summary>
        /// Marks the sheet set property grid as the only active one among the seven leave flags.
        /// </summary>
        private void SetflagForSheetSetProp()
        {
            if (IsInProcess)
            {
                bFirstGridLeave = false;
                bSheetSetLeave = true;
                bProjControlLeave = false;
                bSheetCustomLeave = false;
                bSheetSetCustomLeave = false;
                bSubsetLeave = false;
                bSheetcreationleave = false;
            }
        }
        /// <summary>
        /// The assignment order differs from the other Setflag methods, but the result is the same:
        /// only bSheetCustomLeave is true.
        /// </summary>
        private void SetflagForSheetCustomProp()
        {
            if (IsInProcess)
            {
                bFirstGridLeave = false;
                bSheetSetLeave = false;
                bProjControlLeave = false;
                bSheetCustomLeave = true;
                bSubsetLeave = false;
                bSheetSetCustomLeave = false;
                bSheetcreationleave = false;
            }
        }

        /// <summary>
        /// Same pattern as the others, with bSheetSetCustomLeave as the single true flag.
        /// </summary>
        private void SetflagSheetSetCustomProp()
        {
            if (IsInProcess)
            {
                bFirstGridLeave = false;
                bSheetSetLeave = false;
                bProjControlLeave = false;
                bSheetCustomLeave = false;
                bSheetSetCustomLeave = true;
                bSubsetLeave = false;
                bSheetcreationleave = false;
            }
        }

        /// <summary>
        /// Same pattern, with bSubsetLeave as the single true flag.
        /// </summary>
        private void SetflagSubsetProperties()
        {
            if (IsInProcess)
            {
                bFirstGridLeave = false;
                bSheetSetLeave = false;
                bProjControlLeave = false;
                bSheetCustomLeave = false;
                bSheetSetCustomLeave = false;
                bSubsetLeave = true;
                bSheetcreationleave = false;
            }
        }

        /// <summary>
        /// Unlike the other five Setflag methods, this one also clears bSecondGridLeave,
        /// bClickSheetGrid and bClickSheetCustomGrid. Selecting a sheet creation row therefore
        /// resets those flags too, while selecting a row in another grid leaves them as they were.
        /// </summary>
        private void SetflagForSheetCreation()
        {
            if (IsInProcess)
            {
                bFirstGridLeave = false;
                bSecondGridLeave = false;
                bClickSheetGrid = false;
                bClickSheetCustomGrid = false;
                bSheetSetLeave = false;
                bSubsetLeave = false;
                bProjControlLeave = false;
                bSheetCustomLeave = false;
                bSheetSetCustomLeave = false;
                bSheetcreationleave = true;
            }
        }
    }
}
