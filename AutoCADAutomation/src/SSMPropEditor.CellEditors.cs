/*
 * Opens pickers from grid cell editors and writes the chosen values back into fixed rows of the
 * sheet-set property grids, and also lays out and rebinds those grids. Each ActivatingControl
 * handler attaches a Click or SelectedIndexChanged handler to the editor control when it
 * activates. Most click handlers first check that the current cell is the expected row's second
 * cell. They then show a modal dialog or form and write the result into that row's "ValueStr" cell
 * between BeginEdit and EndEdit, and again into the current cell, before refreshing.
 * setGridSizeAndColumn calls InitializeGrid, sizes the group box from gridControl1's row count and
 * rebinds gridControl2 to the given table with its handlers detached. It then sets column order,
 * widths (wider labels for German UI culture) and checkbox-column visibility.
 */
using DevComponents.DotNetBar;
using Ookii.Dialogs;
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region Custom Editors/Events

        /// <summary>
        /// The cast and SideButtons[0] assume the editor control is a WinTextBox with at least one
        /// side button; otherwise this throws an InvalidCastException or an index error.
        /// </summary>
        public void CellEditor1_ActivatingControl(object sender, Xceed.Grid.Editors.CellEditorEventArgs e)
        {
            (((Xceed.Editors.WinTextBox)e.Control).SideButtons[0]).Click += new EventHandler(SheetStorageLocation_Click);
        }

        private void CellEditor2_ActivatingControl(object sender, Xceed.Grid.Editors.CellEditorEventArgs e)
        {
            (((Xceed.Editors.WinTextBox)e.Control).SideButtons[0]).Click += new EventHandler(SheetCreationTemplate_Click);
        }

        private void CellEditor3_ActivatingControl(object sender, Xceed.Grid.Editors.CellEditorEventArgs e)
        {
            (((Xceed.Editors.WinTextBox)e.Control).SideButtons[0]).Click += new EventHandler(LabelBlocks_Click);
        }

        private void CellEditor4_ActivatingControl(object sender, Xceed.Grid.Editors.CellEditorEventArgs e)
        {
            (((Xceed.Editors.WinTextBox)e.Control).SideButtons[0]).Click += new EventHandler(CalloutBlocks_Click);
        }

        private void CellEditor5_ActivatingControl(object sender, Xceed.Grid.Editors.CellEditorEventArgs e)
        {
            (((Xceed.Editors.WinTextBox)e.Control).SideButtons[0]).Click += new EventHandler(PageSetup_Click);
        }

        private void SheetStorageLocation_Click(object sender, System.EventArgs e)
        {
            // Captured before the dialog opens so a cancel can restore it; ToString throws if the
            // cell's Value is null.
            string oldValue = this.gridSheetCreation.CurrentCell.Value.ToString();

            VistaFolderBrowserDialog vistaBrowser = new VistaFolderBrowserDialog();

            if (vistaBrowser.ShowDialog().Equals(DialogResult.OK))
            {
                // Always targets row 0 without checking which cell is current, and stores the raw
                // selected path there.
                gridSheetCreation.DataRows[0].BeginEdit();
                gridSheetCreation.DataRows[0].Cells[m_ResourceManager.GetString("ValueStr")].Value = vistaBrowser.SelectedPath;
                gridSheetCreation.DataRows[0].EndEdit();

                // The current cell gets the path as returned by EditPathString, so the shown text
                // can differ from the raw path stored in row 0.
                gridSheetCreation.CurrentCell.Value = EditPathString(vistaBrowser.SelectedPath);
            }
            else
            {
                // On cancel the previous text is written back unchanged.
                gridSheetCreation.CurrentCell.Value = oldValue;
            }

            gridSheetCreation.Refresh();
        }

        private void SheetCreationTemplate_Click(object sender, System.EventArgs e)
        {
            // Acts only when the current cell is the very cell object at row 1, column 1; Refresh
            // below runs either way.
            if (gridSheetCreation.CurrentCell == gridSheetCreation.DataRows[1].Cells[1])
            {
                // The current value is handed to the form before the modal dialog opens, and
                // strTemplateValue is read after it closes.
                frmSheetCreationTemplate.strPrevSheetCreationTemplate = gridSheetCreation.CurrentCell.Value.ToString();
                frmSheetCreationTemplate.ShowDialog();
                // A null or empty result clears the cell instead of keeping the previous template
                // value.
                if (!string.IsNullOrEmpty(frmSheetCreationTemplate.strTemplateValue))
                {
                    gridSheetCreation.DataRows[1].BeginEdit();
                    // The value is set inside the edit and again after EndEdit, so the current
                    // cell ends up holding the form's value.
                    gridSheetCreation.CurrentCell.Value = frmSheetCreationTemplate.strTemplateValue;
                    gridSheetCreation.DataRows[1].EndEdit();
                    gridSheetCreation.CurrentCell.Value = frmSheetCreationTemplate.strTemplateValue;
                }
                else
                {
                    gridSheetCreation.DataRows[1].BeginEdit();
                    gridSheetCreation.CurrentCell.Value = string.Empty;
                    gridSheetCreation.DataRows[1].EndEdit();
                    gridSheetCreation.CurrentCell.Value = string.Empty;
                }
            }
            gridSheetCreation.Refresh();
        }

        private void LabelBlocks_Click(object sender, System.EventArgs e)
        {
            // Acts only when the current cell is row 4, column 1.
            if (gridSheetSetProp.CurrentCell == gridSheetSetProp.DataRows[4].Cells[1])
            {
                string newValue = string.Empty;
                frmLabelBlockforViews.strPrevLabelValue = gridSheetSetProp.CurrentCell.Value.ToString();
                frmLabelBlockforViews.ShowDialog();
                if (!string.IsNullOrEmpty(frmLabelBlockforViews.strLabelValue))
                {
                    // The label form's result goes into row 4's "ValueStr" cell and is mirrored
                    // into the current cell.
                    newValue = frmLabelBlockforViews.strLabelValue;
                    gridSheetSetProp.DataRows[4].BeginEdit();
                    gridSheetSetProp.DataRows[4].Cells[m_ResourceManager.GetString("ValueStr")].Value = newValue;
                    gridSheetSetProp.DataRows[4].EndEdit();
                    gridSheetSetProp.CurrentCell.Value = newValue;
                }
                else
                {
                    // An empty or null result clears both the row value and the current cell.
                    gridSheetSetProp.DataRows[4].BeginEdit();
                    gridSheetSetProp.DataRows[4].Cells[m_ResourceManager.GetString("ValueStr")].Value = string.Empty;
                    gridSheetSetProp.DataRows[4].EndEdit();
                    gridSheetSetProp.CurrentCell.Value = string.Empty;
                }
            }
            gridSheetSetProp.Refresh();
        }

        private void CalloutBlocks_Click(object sender, System.EventArgs e)
        {
            // Acts only when the current cell is row 5, column 1; unlike the label and template
            // handlers, Refresh runs only inside this branch.
            if (gridSheetSetProp.CurrentCell == gridSheetSetProp.DataRows[5].Cells[1])
            {
                // ToString runs before the emptiness test, so a null cell value throws here rather
                // than taking the empty branch.
                if (!string.IsNullOrEmpty(gridSheetSetProp.CurrentCell.Value.ToString()))
                {
                    frmCalloutBlocks.strPrevCalloutValue = gridSheetSetProp.CurrentCell.Value.ToString();
                }
                else
                {
                    frmCalloutBlocks.strPrevCalloutValue = string.Empty;
                }
                frmCalloutBlocks.ShowDialog();

                // Unlike the other handlers there is no emptiness check: whatever strBlocksValue
                // holds after the dialog, including an empty value, is written to row 5 and the
                // current cell.
                gridSheetSetProp.DataRows[5].BeginEdit();
                gridSheetSetProp.DataRows[5].Cells[m_ResourceManager.GetString("ValueStr")].Value = frmCalloutBlocks.strBlocksValue;
                gridSheetSetProp.DataRows[5].EndEdit();
                gridSheetSetProp.CurrentCell.Value = frmCalloutBlocks.strBlocksValue;
                gridSheetSetProp.Refresh();
            }
        }

        private void PageSetup_Click(object sender, System.EventArgs e)
        {
            // Acts only when the current cell is row 6, column 1.
            if (gridSheetSetProp.CurrentCell == gridSheetSetProp.DataRows[6].Cells[1])
            {
                OpenFileDialog openFileDailog = new OpenFileDialog();
                // Limits the file dialog to .dwt drawing template files.
                openFileDailog.Filter = "Drawing Files (*.dwt)|*.dwt";
                openFileDailog.Title = "Select Template";

                if (openFileDailog.ShowDialog() == DialogResult.OK)
                {
                    gridSheetSetProp.DataRows[6].BeginEdit();
                    // The chosen file name passes through PathExistingCheck before it is stored,
                    // both inside the edit and after EndEdit.
                    gridSheetSetProp.CurrentCell.Value = PathExistingCheck(openFileDailog.FileName.ToString());
                    gridSheetSetProp.DataRows[6].EndEdit();
                    gridSheetSetProp.CurrentCell.Value = PathExistingCheck(openFileDailog.FileName.ToString());
                }
                else
                {
                    gridSheetSetProp.DataRows[6].BeginEdit();
                    // On cancel the existing value is written back in its string form, so the row
                    // still goes through an edit cycle.
                    gridSheetSetProp.CurrentCell.Value = gridSheetSetProp.CurrentCell.Value.ToString();
                    gridSheetSetProp.DataRows[6].EndEdit();
                    gridSheetSetProp.CurrentCell.Value = gridSheetSetProp.CurrentCell.Value.ToString();
                }
                gridSheetSetProp.Refresh();
            }
        }

        /// <summary>
        /// Attaches the folder picker to any editor using this handler; the button click always
        /// targets gridControl1's row 8.
        /// </summary>
        private void CellEditor_ActivatingControl(object sender, Xceed.Grid.Editors.CellEditorEventArgs e)
        {
            (((Xceed.Editors.WinTextBox)e.Control).SideButtons[0]).Click += new EventHandler(DropDownButton_Click);
        }

        private void DropDownButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                Xceed.Editors.WinButton btnTextbox = (Xceed.Editors.WinButton)sender;

                // Row index 8 is fixed, so the folder path lands in gridControl1 row 8 whichever
                // cell's button was clicked.
                int intIndex = 8;

                try
                {
                    // Pre-selects the row-8 value in the folder dialog only when it is non-blank
                    // and an existing directory; otherwise the dialog starts with an empty path.
                    if (!gridControl1.DataRows[intIndex].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString().Trim().Equals(string.Empty) && Directory.Exists(gridControl1.DataRows[intIndex].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString().Trim()))
                    {
                        folderBrowserDialog.SelectedPath = gridControl1.DataRows[intIndex].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString().Trim();
                    }
                    else
                    {
                        folderBrowserDialog.SelectedPath = string.Empty;
                    }
                }
                catch
                {
                    // Any failure while reading row 8, such as a null value or fewer than nine
                    // rows, also falls back to an empty start path.
                    folderBrowserDialog.SelectedPath = string.Empty;
                }

                if (folderBrowserDialog.ShowDialog().Equals(DialogResult.OK))
                {
                    try
                    {
                        // dataRowTemplate1_CellValueChanged is detached while the row is written,
                        // so this assignment does not run it; the finally block reattaches it even
                        // when the write throws.
                        dataRowTemplate1.CellValueChanged -= new EventHandler(dataRowTemplate1_CellValueChanged);
                        // A blank selection skips the row update, but the current cell below is
                        // still set from EditPathString of that selection.
                        if (!folderBrowserDialog.SelectedPath.Trim().Equals(string.Empty))
                        {
                            gridControl1.DataRows[intIndex].BeginEdit();
                            gridControl1.DataRows[intIndex].Cells[m_ResourceManager.GetString("ValueStr")].Value = EditPathString(folderBrowserDialog.SelectedPath);
                            gridControl1.DataRows[intIndex].EndEdit();
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        dataRowTemplate1.CellValueChanged += new EventHandler(dataRowTemplate1_CellValueChanged);
                    }
                    // This write to the current cell happens after the change handler is
                    // reattached, outside the detached window.
                    gridControl1.CurrentCell.Value = EditPathString(folderBrowserDialog.SelectedPath);

                    gridControl1.Refresh();
                }
            }
            catch (Exception ex)
            {
                // The error text is split through MessageSplit with a width of 800 for the message
                // box, and the source, message and stack trace are logged.
                MessageBoxEx.Show(All_Classes.ClsLogError.MessageSplit("Error Occured: " + "setGridSizeAndColumn() ->" + ex.ToString(), 800f));
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->" + "setGridSizeAndColumn(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Every selection change in a combo editor using this handler triggers a save.
        /// </summary>
        private void ComboBoxEditor_ActivatingControl(object sender, Xceed.Grid.Editors.CellEditorEventArgs e)
        {
            (e.Control as Xceed.Editors.WinComboBox).SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Calls the save button's click handler directly, with btnSaveQAT as the sender.
            btnSaveQAT_Click(btnSaveQAT, EventArgs.Empty);
        }

        #endregion Custom Editors/Events

        /// <summary>
        /// Sets up both property grids; secondtable becomes gridControl2's data source, and any
        /// failure is reported through the outer catch.
        /// </summary>
        private void setGridSizeAndColumn(DataTable secondtable)
        {
            try
            {
                // InitializeGrid runs first, so the row-count checks below see gridControl1 as it
                // rebuilds it.
                InitializeGrid();

                //First
                if (gridControl1.DataRows.Count == 11)
                {
                    // Each extra row adds 18 pixels: 11 rows gives 213 and 12 gives 231, while 17
                    // gives 313 and 18 gives 331. Any other count leaves the height unchanged.
                    grpSheetProperties.Height = 213;
                }
                else if (gridControl1.DataRows.Count == 12)
                {
                    grpSheetProperties.Height = 231;
                }
                else if (gridControl1.DataRows.Count == 17)
                {
                    grpSheetProperties.Height = 313;
                }
                else if (gridControl1.DataRows.Count == 18)
                {
                    grpSheetProperties.Height = 331;
                }
                // Assumes at least three columns; a shorter grid throws here and is caught by the
                // outer handler.
                gridControl1.Columns[0].CanBeSorted = false;
                gridControl1.Columns[1].CanBeSorted = false;
                gridControl1.Columns[2].CanBeSorted = false;
                gridControl1.Columns[0].VisibleIndex = 0;
                gridControl1.Columns[1].VisibleIndex = 1;
                gridControl1.Columns[2].VisibleIndex = 2;

                gridControl1.Columns[0].BackColor = Color.LightGray;
                // Forces the horizontal scroll bar to stay visible.
                gridControl1.ScrollBars = Xceed.Grid.GridScrollBars.Horizontal | Xceed.Grid.GridScrollBars.ForcedHorizontal;

                try
                {
                    // A UI culture whose name starts with "de" widens the label column (157
                    // instead of 113) and narrows the checkbox column (63 instead of 65).
                    if (CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                    {
                        gridControl1.Columns[0].MinWidth = 20;
                        gridControl1.Columns[0].Width = 157;
                    }
                    else
                    {
                        gridControl1.Columns[0].MinWidth = 20;
                        gridControl1.Columns[0].Width = 113;
                    }
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                gridControl1.Columns[1].Width = 150;
                if (CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                {
                    gridControl1.Columns[2].Width = 63;
                }
                else
                {
                    gridControl1.Columns[2].Width = 65;
                }

                // The label column is read-only, so only the value and checkbox columns can be
                // edited.
                gridControl1.Columns[0].ReadOnly = true;

                //Second
                try
                {
                    // The change and selection handlers are removed before rebinding, so clearing
                    // and resetting DataSource does not fire them; the finally block restores them
                    // even if binding throws.
                    dataRow6.CellValueChanged -= new EventHandler(dataRowTemplate2_CellValueChanged);
                    dataRowTemplate2.CellValueChanged -= new EventHandler(dataRowTemplate2_CellValueChanged);
                    gridControl2.CurrentCellChanged -= new System.EventHandler(gridControl2_CurrentCellChanged);
                    gridControl2.SelectedRowsChanged -= new System.EventHandler(gridControl2_SelectedRowsChanged);
                    gridControl2.DataSource = null;

                    // Columns are cleared so they are regenerated from secondtable's view.
                    gridControl2.Columns.Clear();
                    gridControl2.DataSource = secondtable.DefaultView;

                    // AcceptChanges marks every loaded row as unchanged, so later row states
                    // reflect only edits made after binding.
                    secondtable.AcceptChanges();

                    foreach (DataColumn dc in secondtable.Columns)
                    {
                        // Clears any read-only flags on the columns, and the view below allows
                        // edit, add and delete.
                        dc.ReadOnly = false;
                    }

                    secondtable.DefaultView.AllowEdit = true;
                    secondtable.DefaultView.AllowNew = true;
                    secondtable.DefaultView.AllowDelete = true;
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
                finally
                {
                    dataRow6.CellValueChanged += new EventHandler(dataRowTemplate2_CellValueChanged);
                    dataRowTemplate2.CellValueChanged += new EventHandler(dataRowTemplate2_CellValueChanged);
                    gridControl2.CurrentCellChanged += new System.EventHandler(gridControl2_CurrentCellChanged);
                    gridControl2.SelectedRowsChanged += new System.EventHandler(gridControl2_SelectedRowsChanged);
                }

                gridControl2.Columns[0].CanBeSorted = false;
                gridControl2.Columns[1].CanBeSorted = false;
                gridControl2.Columns[2].CanBeSorted = false;
                gridControl2.Columns[0].VisibleIndex = 0;
                gridControl2.Columns[1].VisibleIndex = 1;
                gridControl2.Columns[2].VisibleIndex = 2;

                gridControl2.Columns[0].BackColor = Color.LightGray;

                try
                {
                    if (CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                    {
                        gridControl2.Columns[0].MinWidth = 20;
                        // Label widths here are 8 pixels narrower than gridControl1's: 149 for
                        // German and 105 otherwise.
                        gridControl2.Columns[0].Width = 149;
                    }
                    else
                    {
                        gridControl2.Columns[0].MinWidth = 20;
                        gridControl2.Columns[0].Width = 105;
                    }
                }
                catch (Exception e)
                {
                    e.ToString();
                }
                gridControl2.Columns[1].Width = 150;
                if (CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                {
                    gridControl2.Columns[2].Width = 63;
                }
                else
                {
                    gridControl2.Columns[2].Width = 65;
                }

                // WidthChanged handlers go on every column except the one at visible index 2, the
                // checkbox column.
                foreach (Xceed.Grid.Column c in gridControl1.Columns)
                {
                    if (c.VisibleIndex != 2)
                        c.WidthChanged += new EventHandler(this.column_WidthChangedGrid1);
                }

                foreach (Xceed.Grid.Column c in gridControl2.Columns)
                {
                    if (c.VisibleIndex != 2)
                        c.WidthChanged += new EventHandler(this.column_WidthChanged);
                }
                gridControl2.Columns[0].ReadOnly = true;

                // When copy checkboxes are off, both check buttons are disabled and column 2 is
                // hidden in each grid that has columns.
                if (!chkShowCopyCheckboxes.Checked)
                {
                    this.btnCheckAll.Enabled = false;
                    this.btnUnCheckAll.Enabled = false;
                    if (gridControl1.Columns.Count > 0)
                    {
                        gridControl1.Columns[2].Visible = false;
                    }
                    if (gridControl2.Columns.Count > 0)
                    {
                        gridControl2.Columns[2].Visible = false;
                    }
                }
                else
                {
                    // When openRO is true, the check buttons keep whatever enabled state they
                    // already had; column 2 is still shown.
                    if (!openRO)
                    {
                        this.btnCheckAll.Enabled = true;
                        this.btnUnCheckAll.Enabled = true;
                    }
                    if (gridControl1.Columns.Count > 0)
                    {
                        gridControl1.Columns[2].Visible = true;
                    }
                    if (gridControl2.Columns.Count > 0)
                    {
                        gridControl2.Columns[2].Visible = true;
                    }
                }
                // Runs after all widths and visibility are set, so the last columns are sized
                // against the final layout.
                ExpandLastColumn();
                ExpandLastColumnProperties();
            }
            catch (Exception ex)
            {
                // Any failure while setting up either grid ends up here; the user is shown the
                // error and it is logged.
                MessageBoxEx.Show(All_Classes.ClsLogError.MessageSplit("Error Occured: " + "setGridSizeAndColumn() ->" + ex.ToString(), 800f));
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->" + "setGridSizeAndColumn(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
    }
}
