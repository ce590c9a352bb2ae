/*
 * Keeps a sheet's "Sheet number", "Sheet Title", "File Name" and "Layout" rows in agreement, trims
 * edited values, and records in shared flag fields which property grid holds the current cell. It
 * also fills the subset-properties panel for the tree nodes the user has selected.
 * SynchronizeProperties first reads the four values from gridControl1 in one pass, then rewrites
 * the dependent rows in a second pass, guarded by isUpdating so that writes made during that pass
 * do not start a nested sync. Each grid's CurrentCellChanged handler sets its own "leave" flag and
 * clsIncrementValue "clicked" flag and clears the others. Some of those handlers also leave some
 * flags unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.Resources;

//Xceed REF 
using Xceed.Grid;
using Xceed.Grid.Editors;

//DotNetBar REF
using DevComponents.DotNetBar;
using DevComponents.AdvTree;

using System.Collections;
using Cell = Xceed.Grid.Cell;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        /// <summary>
        /// Propagates an edit of one of the four linked rows to the others, depending on the static
        /// checkbox flags: D flags drive the drawing file name and L flags drive the layout name.
        /// An empty "Sheet Title" edit changes nothing. Edits that rewrite a value from the sheet
        /// number may first ask the user through a Yes/No box. The method needs changedRow to be a
        /// CellRow with a "Value" cell.
        /// </summary>
        private void SynchronizeProperties(DataRow changedRow, string propertyName)
        {
            // Re-entrancy guard: any call made while a sync is running returns at once, so values
            // written below are not synced again.
            if (isUpdating) return;
            // With all four options off, no row depends on another and there is nothing to do.
            if (!SSMPropEditor.bchkDSheetTitle && !SSMPropEditor.bchkDPrefixwithSheetnumber && !SSMPropEditor.bchkLSheetTitle && !SSMPropEditor.bchkLPrefixwithSheetnumber)
            {
                return;
            }

            // Set only after both early returns, so the finally block below always pairs with this
            // assignment.
            isUpdating = true;

            try
            {
                string changedValue = string.Empty;
                // A null cell or null value leaves changedValue as the empty string; the split
                // below then yields one empty token.
                Cell changedCell = ((CellRow)changedRow).Cells["Value"];
                if (changedCell != null && changedCell.Value != null)
                {
                    changedValue = changedCell.Value.ToString();
                }
                string strSheetNumber = ""; string strSheetTitle = ""; string strFileName = ""; string strLayout = "";
                // Tokens of the new value split on single spaces. The array stays empty unless
                // propertyName is exactly "Layout" or "File Name", which the later branches index
                // with layout[0].
                string[] layout = new string[0];
                // Example: "A-101 - Floor Plan" splits into ["A-101", "-", "Floor", "Plan"].
                // Consecutive spaces produce empty tokens.
                if (propertyName == "Layout")
                {
                    layout = changedValue.Split(' ');
                }
                // For a file name, only the part after the last directory separator is tokenized
                // when the value contains a forward slash. For example, "C:/x/A-101 Plan.dwg"
                // gives ["A-101", "Plan.dwg"].
                if (propertyName == "File Name")
                {
                    if (changedValue.Contains(@"/"))
                    {
                        layout = Path.GetFileName(changedValue).Split(' ');
                    }
                    else
                    {
                        layout = changedValue.Split(' ');
                    }
                }
                // A cleared title does not wipe the file name or layout. The return still passes
                // through finally, which resets isUpdating.
                if (propertyName.Equals("Sheet Title", StringComparison.OrdinalIgnoreCase))
                {
                    if (string.IsNullOrEmpty(changedValue))
                    {
                        return;
                    }
                }

                // First pass: snapshot the current sheet number, title, file name and layout from
                // the grid. The second pass builds new values from this snapshot and does not see
                // the values it writes itself.
                foreach (DataRow dataRow in gridControl1.DataRows)
                {
                    string property = Convert.ToString(((CellRow)dataRow).Cells["Property"]?.Value);

                    if (property.Equals("Sheet number", StringComparison.OrdinalIgnoreCase))
                    {
                        strSheetNumber = Convert.ToString(((CellRow)dataRow).Cells["Value"].Value);
                    }
                    if (property.Equals("Sheet Title", StringComparison.OrdinalIgnoreCase))
                    {
                        strSheetTitle = Convert.ToString(((CellRow)dataRow).Cells["Value"].Value);
                    }
                    if (property.Equals("File Name", StringComparison.OrdinalIgnoreCase))
                    {
                        // The file name goes into the filename field rather than a local, so it
                        // stays available to other members of the form after this call.
                        filename = Convert.ToString(((CellRow)dataRow).Cells["Value"].Value);
                    }
                    if (property.Equals("Layout", StringComparison.OrdinalIgnoreCase))
                    {
                        strLayout = Convert.ToString(((CellRow)dataRow).Cells["Value"].Value);
                    }
                }


                // Second pass: for each row, the branch for the property that changed decides
                // whether this row is a dependent one and rewrites its "Value" cell.
                foreach (DataRow dataRow in gridControl1.DataRows)
                {
                    string property = Convert.ToString(((CellRow)dataRow).Cells["Property"]?.Value);

                    // A sheet-number change rebuilds the file name and layout as "number title".
                    // The user confirms each rebuild separately.
                    if (propertyName.Equals("Sheet number", StringComparison.OrdinalIgnoreCase))
                    {
                        if (SSMPropEditor.bchkDPrefixwithSheetnumber && property.Equals("File Name", StringComparison.OrdinalIgnoreCase))
                        {
                            // The Yes/No box is shown while looping, so a "No" leaves this row as
                            // it was and the loop moves on to the remaining rows.
                            if (MessageBoxEx.Show("Do you want to change Filename to use the Sheet Number as prefix?", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                            {
                                string directory = "";
                                // The directory is kept only when the stored value holds a forward
                                // slash. Path.GetDirectoryName returns the directory without a
                                // trailing separator, so Path.Combine adds one before the new name.
                                // For example, "C:/x/A-101 Plan.dwg" becomes "C:/x" plus "A-101
                                // Title.dwg".
                                if (((CellRow)dataRow).Cells["Value"].Value.ToString().Contains(@"/"))
                                {
                                    directory = Path.GetDirectoryName(((CellRow)dataRow).Cells["Value"].Value.ToString());
                                }
                                // With no sheet number, the file name is just the trimmed title.
                                // For example, number "A-101" and title "Plan " give "A-101
                                // Plan.dwg".
                                if (string.IsNullOrEmpty(strSheetNumber))
                                {
                                    ((CellRow)dataRow).Cells["Value"].Value = Path.Combine(directory, strSheetTitle.Trim() + ".dwg");
                                }
                                else
                                {
                                    ((CellRow)dataRow).Cells["Value"].Value = Path.Combine(directory, strSheetNumber.Trim() + " " + strSheetTitle.Trim() + ".dwg");
                                }
                            }
                        }
                        // The layout is rebuilt the same way but without a directory or extension,
                        // and the trim applies to the joined string. For example, an empty number
                        // and title "Plan" give "Plan".
                        if (SSMPropEditor.bchkLPrefixwithSheetnumber && property.Equals("Layout", StringComparison.OrdinalIgnoreCase))
                        {
                            if (MessageBoxEx.Show("Do you want to change Layout to use the Sheet Number as prefix?", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                            {
                                if (string.IsNullOrEmpty(strSheetNumber))
                                {
                                    ((CellRow)dataRow).Cells["Value"].Value = (strSheetTitle ?? "").Trim();
                                }
                                else
                                {
                                    ((CellRow)dataRow).Cells["Value"].Value = (strSheetNumber + " " + strSheetTitle).Trim();
                                }

                            }
                        }
                    }

                    if (propertyName.Equals("Sheet Title", StringComparison.OrdinalIgnoreCase))
                    {
                        // A title change rewrites the file name without asking, keeping the
                        // directory only when the old value contains a forward slash.
                        if (SSMPropEditor.bchkDSheetTitle && property.Equals("File Name", StringComparison.OrdinalIgnoreCase))
                        {
                            string directory = "";
                            if (((CellRow)dataRow).Cells["Value"].Value.ToString().Contains(@"/"))
                            {
                                directory = Path.GetDirectoryName(((CellRow)dataRow).Cells["Value"].Value.ToString());
                            }
                            if (string.IsNullOrEmpty(strSheetNumber))
                            {
                                ((CellRow)dataRow).Cells["Value"].Value = Path.Combine(directory, strSheetTitle.Trim() + ".dwg");
                            }
                            else
                            {
                                ((CellRow)dataRow).Cells["Value"].Value = Path.Combine(directory, strSheetNumber.Trim() + " " + strSheetTitle.Trim() + ".dwg");
                            }
                        }
                        // The layout becomes "number title", or just the title when there is no
                        // sheet number.
                        if (SSMPropEditor.bchkLSheetTitle && property.Equals("Layout", StringComparison.OrdinalIgnoreCase))
                        {
                            if (string.IsNullOrEmpty(strSheetNumber))
                            {
                                ((CellRow)dataRow).Cells["Value"].Value = (strSheetTitle ?? "").Trim();
                            }
                            else
                            {
                                ((CellRow)dataRow).Cells["Value"].Value = (strSheetNumber + " " + strSheetTitle).Trim();
                            }
                        }
                    }
                    // A layout change is parsed back into number and title: the first token is
                    // taken as the sheet number, and the rest as the title.
                    if (propertyName.Equals("Layout", StringComparison.OrdinalIgnoreCase))
                    {

                        // The number is only overwritten after the user confirms the guessed first
                        // token. Both layout options must be on for this step.
                        if (SSMPropEditor.bchkLSheetTitle && SSMPropEditor.bchkLPrefixwithSheetnumber && property.Equals("Sheet number", StringComparison.OrdinalIgnoreCase))
                        {
                            if (MessageBoxEx.Show("For Layout \"" + changedValue + "\" is the Sheet Number \"" + layout[0] + "\"? If not, you need to update it manually", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                            {
                                // A single-token layout has no separate number, so the sheet
                                // number is cleared. For example, "Plan" sets the number to "".
                                if (layout.Length > 1)
                                {
                                    ((CellRow)dataRow).Cells["Value"].Value = layout[0];
                                }
                                else
                                {
                                    ((CellRow)dataRow).Cells["Value"].Value = "";
                                }
                            }
                        }

                        // The title is the layout minus its first token and one leading "-" token.
                        // For example, ["A-101", "-", "Floor", "Plan"] gives "Floor Plan", and
                        // ["Plan"] gives "Plan".
                        if (SSMPropEditor.bchkLSheetTitle &&
                            property.Equals("Sheet Title", StringComparison.OrdinalIgnoreCase))
                        {

                            if (layout.Length == 1)
                            {
                                ((CellRow)dataRow).Cells["Value"].Value = layout[0];
                            }
                            else
                            {

                                // Only one leading dash is dropped. A dash later in the title is
                                // kept.
                                List<string> filteredT = layout.Skip(1).ToList();
                                if (filteredT.Count > 0 && filteredT[0] == "-")
                                {
                                    filteredT.RemoveAt(0);
                                }
                                ((CellRow)dataRow).Cells["Value"].Value = string.Join(" ", filteredT);

                            }
                        }
                        // With both title options on, the file name follows the layout text, with
                        // ".dwg" appended when it is missing. For example, "A-101 Plan" becomes
                        // "A-101 Plan.dwg".
                        if (SSMPropEditor.bchkDSheetTitle && SSMPropEditor.bchkLSheetTitle && property.Equals("File Name", StringComparison.OrdinalIgnoreCase))
                        {
                            string directory = "";

                            if (((CellRow)dataRow).Cells["Value"].Value.ToString().Contains(@"/"))
                            {
                                directory = Path.GetDirectoryName(((CellRow)dataRow).Cells["Value"].Value.ToString());
                            }
                            // The extension test ignores case, so "Plan.DWG" is left unchanged.
                            if (!changedValue.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase))
                            {
                                changedValue = changedValue + ".dwg";
                            }
                            ((CellRow)dataRow).Cells["Value"].Value = directory + (changedValue);
                        }
                    }
                    // A file-name change is parsed like a layout: the first token is the number,
                    // and the rest, without the extension, is the title.
                    if (propertyName.Equals("File Name", StringComparison.OrdinalIgnoreCase))
                    {
                        // The user is asked to confirm layout[0], the first token of the file
                        // name, before it replaces the sheet number.
                        if (SSMPropEditor.bchkDSheetTitle && SSMPropEditor.bchkDPrefixwithSheetnumber && property.Equals("Sheet number", StringComparison.OrdinalIgnoreCase))
                        {
                            if (MessageBoxEx.Show("For File Name \"" + changedValue + "\" is the Sheet Number \"" + layout[0] + "\"? If not, you need to update it manually", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                            {
                                if (layout.Length > 1)
                                {
                                    ((CellRow)dataRow).Cells["Value"].Value = layout[0];
                                }
                                else
                                {
                                    ((CellRow)dataRow).Cells["Value"].Value = "";
                                }
                            }
                        }
                        // Example: "A-101 - Floor Plan.dwg" gives the title "Floor Plan". A single
                        // token "Plan.dwg" gives "Plan".
                        if (SSMPropEditor.bchkDSheetTitle &&
                            property.Equals("Sheet Title", StringComparison.OrdinalIgnoreCase))
                        {

                            if (layout.Length == 1)
                            {
                                ((CellRow)dataRow).Cells["Value"].Value = Path.GetFileNameWithoutExtension(layout[0]);
                            }
                            else
                            {

                                List<string> filteredT = layout.Skip(1).ToList();
                                if (filteredT.Count > 0 && filteredT[0] == "-")
                                {
                                    filteredT.RemoveAt(0);
                                }

                                ((CellRow)dataRow).Cells["Value"].Value = Path.GetFileNameWithoutExtension(string.Join(" ", filteredT));
                            }
                        }
                        // The layout becomes the new file name with its directory and extension
                        // removed. For example, "C:/x/A-101 Plan.dwg" gives "A-101 Plan".
                        if (SSMPropEditor.bchkLSheetTitle && SSMPropEditor.bchkDSheetTitle &&
                            property.Equals("Layout", StringComparison.OrdinalIgnoreCase))
                        {
                            string changedValueT = Path.GetFileNameWithoutExtension(changedValue);
                            ((CellRow)dataRow).Cells["Value"].Value = changedValueT;
                        }
                    }
                }
            }
            finally
            {
                // Always cleared, including after the early return and after any exception, so
                // later edits are synced again.
                isUpdating = false;
            }
        }
        /// <summary>
        /// When the given row is the "layout" row, records the value of the row whose first cell
        /// reads "Sheet title" (any case) in renameLayoutsList, adding it only if it is not already
        /// there. Any exception is swallowed, so nothing is recorded on failure.
        /// </summary>
        private void AddSheetTitleForRenameLayout(DataRow renamedRow)
        {
            string sheetNo = string.Empty;
            string cellValue = string.Empty;
            string propVal = string.Empty;
            string sheetTitle = "Sheet title";

            try
            {
                // Column 0 holds the property name and column 1 its value.
                if (Convert.ToString(((CellRow)renamedRow).Cells[0].Value).Equals("layout", StringComparison.OrdinalIgnoreCase))
                {
                    // The loop stops at the title row, so propVal then holds the title. If there
                    // is no such row, propVal ends with the last row's value, or stays empty when
                    // the grid has no rows.
                    foreach (DataRow dr in gridControl1.DataRows)
                    {
                        cellValue = Convert.ToString(((CellRow)dr).Cells[0].Value);
                        propVal = Convert.ToString(((CellRow)dr).Cells[1].Value);
                        if (cellValue.Equals(sheetTitle, StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }
                    }
                    if (!renameLayoutsList.Contains(propVal))
                    {
                        renameLayoutsList.Add(propVal);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Marks the form as changed after a property edit and strips trailing whitespace from the
        /// edited value.
        /// </summary>
        void dataRowTemplate2_CellValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler detaches itself from both rows before it writes to the cell, so its
                // own write does not call it again. The finally block reattaches it on every path,
                // including the early return.
                dataRow6.CellValueChanged -= new EventHandler(dataRowTemplate2_CellValueChanged);
                dataRowTemplate2.CellValueChanged -= new EventHandler(dataRowTemplate2_CellValueChanged);
                DataRow dr = (DataRow)sender;
                string strCheck = ((dr.Cells[0].Value != null) ? dr.Cells[0].Value.ToString() : string.Empty);

                // Rows whose first cell reads "Sheet Properties" or "SheetCustom Properties" are
                // skipped and do not set bSave.
                if (strCheck == "Sheet Properties" | strCheck == "SheetCustom Properties")
                    return;

                bSave = true;

                // Values that are blank after trimming are left as typed. A null value makes
                // ToString throw, and the catch block swallows that exception.
                if (!((CellRow)dr).Cells[1].Value.ToString().Trim().Equals(string.Empty))
                {
                    ((CellRow)dr).Cells[1].Value = ((CellRow)dr).Cells[1].Value.ToString().TrimEnd();
                }
            }
            catch
            {

            }
            finally
            {
                dataRow6.CellValueChanged += new EventHandler(dataRowTemplate2_CellValueChanged);
                dataRowTemplate2.CellValueChanged += new EventHandler(dataRowTemplate2_CellValueChanged);
            }
        }

        #region - Xceed Grid event -

        /// <summary>
        /// Grid current cell changed, to show model view dialog in grid cell
        /// </summary>
        private void gridSheetSetProp_CurrentCellChanged(object sender, EventArgs e)
        {
            // Only the value cell of the fourth data row opens the model-view dialog, and only
            // when the grid is editable and has at least two columns.
            if (((!gridSheetSetProp.ReadOnly) && (gridSheetSetProp.DataRows.Count > 0)) &&
                   (gridSheetSetProp.DataRows.Count > 3) && (gridSheetSetProp.Columns.Count > 1) && (gridSheetSetProp.CurrentCell == ((CellRow)gridSheetSetProp.DataRows[3]).Cells[1]))
            {
                // The dialog is seeded with the current text, or "" for a null value, and reports
                // back through its static-style fields bOkClicked and strValue.
                frmModelView.strModelViewValues = gridSheetSetProp.CurrentCell.Value?.ToString() ?? "";
                frmModelView.ShowDialog();

                if (frmModelView.bOkClicked)
                {
                    // A result made only of semicolons and whitespace is stored as empty. For
                    // example, ";;" gives "" and "A;B" is kept.
                    if (string.IsNullOrWhiteSpace(frmModelView.strValue.Replace(";", "")))
                    {
                        gridSheetSetProp.CurrentCell.Value = string.Empty;
                    }
                    else
                    {
                        gridSheetSetProp.CurrentCell.Value = frmModelView.strValue;
                    }
                    gridSheetSetProp.Update();
                }
            }

            // Records that this grid is active. The leave flags are set only for rows 0, 2 and 3,
            // and only when the current cell is a row's value cell.
            if ((gridSheetSetProp.DataRows.Count > 0) && (gridSheetSetProp.Columns.Count > 0))
            {
                if (((gridSheetSetProp.DataRows.Count > 0) && (gridSheetSetProp.CurrentRow == gridSheetSetProp.DataRows[0])) ||
                     (((gridSheetSetProp.DataRows.Count > 2) && (gridSheetSetProp.CurrentRow == gridSheetSetProp.DataRows[2])) ||
                     ((gridSheetSetProp.DataRows.Count > 3) && (gridSheetSetProp.CurrentRow == gridSheetSetProp.DataRows[3]))))
                {
                    foreach (DataRow row in gridSheetSetProp.DataRows)
                    {
                        try
                        {
                            if ((row.Cells.Count > 1) &&
                                 (row.Cells[1] != null) &&
                                 (gridSheetSetProp.CurrentCell == row.Cells[1]))
                            {
                                bFirstGridLeave = false;
                                bSecondGridLeave = false;
                                bClickSheetGrid = false;
                                bClickSheetCustomGrid = false;
                                bSheetSetLeave = true;
                                bProjControlLeave = false;
                                bSheetCustomLeave = false;
                                bSheetSetCustomLeave = false;
                                bSheetcreationleave = false;
                                break;
                            }
                        }
                        catch { }
                    }

                }
                // clsIncrementValue marks this grid as clicked only for the value cells of rows 0
                // and 2. Any other cell, including row 3's value cell, clears all six flags.
                if (((gridSheetSetProp.DataRows.Count > 0) && (gridSheetSetProp.CurrentCell == gridSheetSetProp.DataRows[0].Cells[1])) ||
                     ((gridSheetSetProp.DataRows.Count > 2) && (gridSheetSetProp.CurrentCell == gridSheetSetProp.DataRows[2].Cells[1])))
                {
                    clsIncrementValue.bFirstGridClicked = false;
                    clsIncrementValue.bSecondGridClicked = false;
                    clsIncrementValue.bSheetSetGridClicked = true;
                    clsIncrementValue.bProjectControlClicked = false;
                    clsIncrementValue.bSheetCustomClicked = false;
                    clsIncrementValue.bSheetSetCustomClicked = false;
                }
                else
                {
                    clsIncrementValue.bFirstGridClicked = false;
                    clsIncrementValue.bSecondGridClicked = false;
                    clsIncrementValue.bSheetSetGridClicked = false;
                    clsIncrementValue.bProjectControlClicked = false;
                    clsIncrementValue.bSheetCustomClicked = false;
                    clsIncrementValue.bSheetSetCustomClicked = false;
                }
            }
        }

        /// <summary>
        /// Handles only the value cells of the first three rows. Unlike the other handlers, it sets
        /// bSheetcreationleave and clears every clsIncrementValue flag rather than setting one.
        /// </summary>
        private void gridSheetCreation_CurrentCellChanged(object sender, EventArgs e)
        {
            if (gridSheetCreation.DataRows.Count > 0)
            {
                // The indexes DataRows[1] and DataRows[2] are evaluated after checking only that
                // the grid has at least one row.
                if ((gridSheetCreation.CurrentCell == gridSheetCreation.DataRows[0].Cells[1]) ||
                     (gridSheetCreation.CurrentCell == gridSheetCreation.DataRows[1].Cells[1]) ||
                     (gridSheetCreation.CurrentCell == gridSheetCreation.DataRows[2].Cells[1]))
                {
                    bFirstGridLeave = false;
                    bSecondGridLeave = false;
                    bClickSheetGrid = false; bClickSheetCustomGrid = false;
                    bSheetSetLeave = false;
                    bProjControlLeave = false; bSheetCustomLeave = false; bSheetSetCustomLeave = false;
                    bSheetcreationleave = true;

                    clsIncrementValue.bFirstGridClicked = false;
                    clsIncrementValue.bSecondGridClicked = false;
                    clsIncrementValue.bSheetSetGridClicked = false;
                    clsIncrementValue.bProjectControlClicked = false;
                    clsIncrementValue.bSheetCustomClicked = false;
                    clsIncrementValue.bSheetSetCustomClicked = false;
                }
            }
        }

        /// <summary>
        /// When any row's value cell becomes current, marks the project-control grid as the active
        /// one in both flag sets. Flags not listed here, such as bSheetcreationleave, keep their
        /// values.
        /// </summary>
        private void gridProjectControl_CurrentCellChanged(object sender, EventArgs e)
        {
            if ((gridProjectControl.DataRows.Count > 0) && (gridProjectControl.Columns.Count > 0))
            {
                // The loop stops at the first matching row. A row that throws is skipped by the
                // empty catch.
                foreach (DataRow row in gridProjectControl.DataRows)
                {
                    try
                    {
                        if ((row.Cells.Count > 1) &&
                             (row.Cells[1] != null) &&
                             (gridProjectControl.CurrentCell == row.Cells[1]))
                        {
                            bFirstGridLeave = false;
                            bSecondGridLeave = false;
                            bClickSheetGrid = false;
                            bClickSheetCustomGrid = false;
                            bSheetSetLeave = false;
                            bProjControlLeave = true;
                            bSheetCustomLeave = false;
                            bSheetSetCustomLeave = false;
                            clsIncrementValue.bFirstGridClicked = false;
                            clsIncrementValue.bSecondGridClicked = false;
                            clsIncrementValue.bSheetSetGridClicked = false;
                            clsIncrementValue.bProjectControlClicked = true;
                            clsIncrementValue.bSheetCustomClicked = false;
                            clsIncrementValue.bSheetSetCustomClicked = false;
                            break;
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Same pattern as the project-control handler, but marks the sheet custom-property grid as
        /// active.
        /// </summary>
        private void gridSheetCustomProp_CurrentCellChanged(object sender, EventArgs e)
        {
            if ((gridSheetCustomProp.DataRows.Count > 0) && (gridSheetCustomProp.Columns.Count > 0))
            {
                foreach (DataRow row in gridSheetCustomProp.DataRows)
                {
                    try
                    {
                        if ((row.Cells.Count > 1) &&
                             (row.Cells[1] != null) &&
                             (gridSheetCustomProp.CurrentCell == row.Cells[1]))
                        {
                            bFirstGridLeave = false;
                            bSecondGridLeave = false;
                            bClickSheetGrid = false;
                            bClickSheetCustomGrid = false;
                            bSheetSetLeave = false;
                            bProjControlLeave = false;
                            bSheetCustomLeave = true;
                            bSheetSetCustomLeave = false;
                            clsIncrementValue.bFirstGridClicked = false;
                            clsIncrementValue.bSecondGridClicked = false;
                            clsIncrementValue.bSheetSetGridClicked = false;
                            clsIncrementValue.bProjectControlClicked = false;
                            clsIncrementValue.bSheetCustomClicked = true;
                            clsIncrementValue.bSheetSetCustomClicked = false;
                            break;
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Same pattern again, marking the sheet-set custom-property grid as active.
        /// </summary>
        private void gridSheetSetCustomProp_CurrentCellChanged(object sender, EventArgs e)
        {
            if ((gridSheetSetCustomProp.DataRows.Count > 0) && (gridSheetSetCustomProp.Columns.Count > 0))
            {
                foreach (DataRow row in gridSheetSetCustomProp.DataRows)
                {
                    try
                    {
                        if ((row.Cells.Count > 1) &&
                             (row.Cells[1] != null) &&
                             (gridSheetSetCustomProp.CurrentCell == row.Cells[1]))
                        {
                            bFirstGridLeave = false;
                            bSecondGridLeave = false;
                            bClickSheetGrid = false;
                            bClickSheetCustomGrid = false;
                            bSheetSetLeave = false;
                            bProjControlLeave = false;
                            bSheetCustomLeave = false;
                            bSheetSetCustomLeave = true;
                            clsIncrementValue.bFirstGridClicked = false;
                            clsIncrementValue.bSecondGridClicked = false;
                            clsIncrementValue.bSheetSetGridClicked = false;
                            clsIncrementValue.bProjectControlClicked = false;
                            clsIncrementValue.bSheetCustomClicked = false;
                            clsIncrementValue.bSheetSetCustomClicked = true;
                            break;
                        }
                    }
                    catch { }
                }
            }
        }
        #endregion

        /// <summary>
        /// Switches the right-hand panel to subset properties and fills gridSubsetProperties for
        /// the nodes whose Tag is a TreeTagItem. Null input, or input with no such nodes, returns
        /// before any layout change.
        /// </summary>
        private void ShowSubsetSelectionProperties(IEnumerable<Node> subsetNodes)
        {
            if (subsetNodes == null) return;

            // Nodes that are null or carry another tag type are dropped here, so the count below
            // reflects only subset items.
            List<TreeTagItem> selectedSubsets = subsetNodes
                .Where(node => node != null && node.Tag is TreeTagItem)
                .Select(node => (TreeTagItem)node.Tag)
                .ToList();

            if (selectedSubsets.Count == 0) return;

            // The other property panels and groups are hidden first, so the subset group can fill
            // the space.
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
            gridSubsetProperties.Visible = true;
            gridSubsetProperties.Dock = DockStyle.Fill;
            lblSubsetProperties.Visible = true;

            // The label names a single subset, or otherwise gives the count. For example, three
            // selected nodes give "Subset Properties - 3 selected".
            if (selectedSubsets.Count == 1)
            {
                lblSubsetProperties.Text = "Subset Properties - " + selectedSubsets[0].DisplayValue;
            }
            else
            {
                lblSubsetProperties.Text = "Subset Properties - " + selectedSubsets.Count + " selected";
            }

            // Blank ids are dropped and duplicates that differ only in case are merged. For
            // example, "S1", "s1" and "" give ["S1"].
            List<string> subsetIds = selectedSubsets
                .Select(tag => tag.UniqueId)
                .Where(id => !string.IsNullOrWhiteSpace(id))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // If no usable id remains, the panel stays visible with its label set, but the grid is
            // not refilled and bCheck is not set.
            if (subsetIds.Count == 0) return;

            // The resource text shown for a property that differs between subsets falls back to
            // "Varies" when the resource manager or the string is missing or blank.
            string variesText = m_ResourceManager != null ? m_ResourceManager.GetString("varies") : null;
            clsShowSubsetProperties subsetClass = new clsShowSubsetProperties();
            subsetClass.ShowSubsetProperties(
                Doc,
                btnApply.Enabled,
                subsetIds,
                gridSubsetProperties,
                string.IsNullOrWhiteSpace(variesText) ? "Varies" : variesText);

            // Set only after the grid has been filled.
            bCheck = true;
        }

        /// <summary>
        /// When a value cell becomes current, marks the subset grid as active through bSubsetLeave
        /// and clsIncrementValue.bSubsetGridClicked, and clears the other listed flags.
        /// </summary>
        private void gridSubsetProperties_CurrentCellChanged(object sender, EventArgs e)
        {
            if ((gridSubsetProperties.DataRows.Count > 0) && (gridSubsetProperties.Columns.Count > 0))
            {
                foreach (DataRow row in gridSubsetProperties.DataRows)
                {
                    try
                    {
                        if ((row.Cells.Count > 1) &&
                             (row.Cells[1] != null) &&
                             (gridSubsetProperties.CurrentCell == row.Cells[1]))
                        {
                            bFirstGridLeave = false;
                            bSecondGridLeave = false;
                            bClickSheetGrid = false;
                            bClickSheetCustomGrid = false;
                            bSheetSetLeave = false;
                            bProjControlLeave = false;
                            bSheetCustomLeave = false;
                            bSubsetLeave = true;
                            bSheetSetCustomLeave = false;
                            clsIncrementValue.bFirstGridClicked = false;
                            clsIncrementValue.bSecondGridClicked = false;
                            clsIncrementValue.bSheetSetGridClicked = false;
                            clsIncrementValue.bProjectControlClicked = false;
                            clsIncrementValue.bSheetCustomClicked = false;
                            clsIncrementValue.bSubsetGridClicked = true;
                            clsIncrementValue.bSheetSetCustomClicked = false;
                            break;
                        }
                    }
                    catch { }
                }
            }
        }
    }
}
