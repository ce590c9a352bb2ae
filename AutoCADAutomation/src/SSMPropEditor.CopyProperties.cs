/*
 * Handles four toolbar actions of the property-editor form: report preview, increment value, copy
 * properties and paste date. Copy works in two steps. btnCopyProperties_Click reads the ticked or
 * selected, editable rows of each property grid into the DataTables held by
 * clsCopyAndPasteProperties. StoreGridValuesInRegistry then writes those tables under the current
 * user's registry hive as per-grid row counts plus numbered Field/Value pairs. Increment and
 * report preview hand the form's grids, tree and templates to helper objects. Paste date writes
 * the formatted current date into the one selected row of the grid named by strSelectedGrid.
 */
namespace AutoCADAutomation
{
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.DataManagement.Client.Framework.Currency;
using Xceed.Grid;
using AutoCADAutomation.All_Forms;
using AutoCADAutomation.All_Classes;
using System.Diagnostics;
using DevComponents.Editors;
using System.Security.Cryptography;
using System.Resources;

    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Set to true by btnCopyProperties_Click once the single-node check passes. It is not
        /// reset or read in this file.
        /// </summary>
        bool bCopyButtonPressed = false;
        /// <summary>
        /// Built row for row alongside dtSheetProperties from gridControl1. Its value column
        /// carries the XML-name prefix, and StoreGridValuesInRegistry writes the gridControl1
        /// Field/Value entries from this table.
        /// </summary>
        DataTable dtWithXmlNames;
        /// <summary>
        /// Row template and column manager row shared with the report forms. btnReportPreview_Click
        /// passes both pairs to whichever report dialog it opens.
        /// </summary>
        private Xceed.Grid.DataRow dataRowTemplate2;
        private Xceed.Grid.ColumnManagerRow columnManagerRow2;
        private Xceed.Grid.DataRow dataRowTemplate1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
        /// <summary>
        /// XML document handed to clsIncrementValue as XmlDoc before each increment.
        /// </summary>
        private XmlDocument Doc = new XmlDocument();
        /// <summary>
        /// Source of the user's DateFormat string used by btnPastedate_Click.
        /// </summary>
        private frmSettings frmSettings;
        /// <summary>
        /// Helper that performs the increment. It receives this form's path, tree and XML document
        /// on every click before IncrementValue is called.
        /// </summary>
        private clsIncrementValue clsIncrementValue;
        /// <summary>
        /// Holder of the per-grid DataTables that the copy step fills and StoreGridValuesInRegistry
        /// persists.
        /// </summary>
        private clsCopyAndPasteProperties clsCopyAndPasteProperties;
    
        /// <summary>
        /// Opens a modal report preview. The dialog type depends on which grids hold data, and any
        /// exception is shown to the user and logged rather than rethrown.
        /// </summary>
        private void btnReportPreview_Click(object sender, EventArgs e)
        {
            try {
                // When either sheet grid has rows, the sheet report form gets those two grids.
                // Otherwise the sheet-set report form gets the five sheet-set grids. Both forms
                // also receive the same row templates and column manager rows.
                if(gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0)
                {
                    frmSpecifyReport objfrmSpecifyReport = new frmSpecifyReport();
                    // Both flags together put the dialog into preview mode rather than grid-report
                    // creation. The same pair is set on the other dialog below.
                    objfrmSpecifyReport.bCreateGridReport = false;
                    objfrmSpecifyReport.bReportPreview = true;
                    objfrmSpecifyReport.gridControl1 = gridControl1;
                    objfrmSpecifyReport.gridControl2 = gridControl2;
                    objfrmSpecifyReport.dataRowTemplate1 = dataRowTemplate1;
                    objfrmSpecifyReport.dataRowTemplate2 = dataRowTemplate2;
                    objfrmSpecifyReport.columnManagerRow1 = columnManagerRow1;
                    objfrmSpecifyReport.columnManagerRow2 = columnManagerRow2;
                    objfrmSpecifyReport.Location = new Point(350, 160);
                    objfrmSpecifyReport.ShowDialog();
                }
                else
                {
                    frmSheetsetSpecifyReport objfrmSheetsetSpecifyReport = new frmSheetsetSpecifyReport();
                    objfrmSheetsetSpecifyReport.bCreateGridReport = false;
                    objfrmSheetsetSpecifyReport.bReportPreview = true;
                    objfrmSheetsetSpecifyReport.gridSheetSetProp = gridSheetSetProp;
                    objfrmSheetsetSpecifyReport.gridSheetSetCustomProp = gridSheetSetCustomProp;
                    objfrmSheetsetSpecifyReport.gridProjectControl = gridProjectControl;
                    objfrmSheetsetSpecifyReport.gridSheetCustomProp = gridSheetCustomProp;
                    objfrmSheetsetSpecifyReport.gridSheetCreation = gridSheetCreation;
                    objfrmSheetsetSpecifyReport.dataRowTemplate1 = dataRowTemplate1;
                    objfrmSheetsetSpecifyReport.dataRowTemplate2 = dataRowTemplate2;
                    objfrmSheetsetSpecifyReport.columnManagerRow1 = columnManagerRow1;
                    objfrmSheetsetSpecifyReport.columnManagerRow2 = columnManagerRow2;
                    objfrmSheetsetSpecifyReport.Location = new Point(350, 160);
                    objfrmSheetsetSpecifyReport.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: btnReportPreview_Click() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->btnReportPreview_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Runs the increment on the grids through clsIncrementValue. It only does so when at least
        /// one grid has rows and at least one of the helper's clicked flags is set; otherwise the
        /// click does nothing.
        /// </summary>
        private void btnIncrementValue_Click(object sender, EventArgs e)
        {
            try {
                // When CheckIsLayoutNameEmpty returns true while Cancel is enabled, the cancel
                // handler runs instead and the increment is skipped.
                if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                {
                    this.BtnCancel_Click(sender, e);
                    return;
                }

                // These assignments must come before IncrementValue, since the helper reads its
                // input from these fields rather than from parameters.
                clsIncrementValue.strBrowseTextBox = strBrowsedFiledPath;
                clsIncrementValue.advTree1 = advTree1;
                clsIncrementValue.XmlDoc = this.Doc;

                if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0 || gridSheetSetProp.DataRows.Count > 0
                    || gridProjectControl.DataRows.Count > 0 || gridSheetCustomProp.DataRows.Count > 0 || gridSheetCreation.DataRows.Count > 0
                    || gridSheetSetCustomProp.DataRows.Count > 0 || gridSubsetProperties.DataRows.Count > 0)
                {
                    // The flags are kept on clsIncrementValue itself. The list has seven flags,
                    // and none of them is named for gridSheetCreation, although that grid is still
                    // passed to IncrementValue.
                    if (clsIncrementValue.bFirstGridClicked || clsIncrementValue.bSecondGridClicked || clsIncrementValue.bSheetSetGridClicked
                        || clsIncrementValue.bProjectControlClicked || clsIncrementValue.bSheetCustomClicked || clsIncrementValue.bSheetSetCustomClicked
                        || clsIncrementValue.bSubsetGridClicked)
                    {
                        clsIncrementValue.IncrementValue(gridControl1, gridControl2, gridSheetSetProp, gridProjectControl,
                                                         gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp, gridSubsetProperties);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: btnIncrementValue_Click() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->btnIncrementValue_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Collects the rows to copy from every property grid into fresh DataTables on
        /// clsCopyAndPasteProperties, then saves the checkbox state and persists the tables. Each
        /// table has two columns named by the localized PropertyStr and ValueStr resources.
        /// </summary>
        private void btnCopyProperties_Click(object sender, EventArgs e)
        {
            try{
                // Copying needs exactly one selected tree node. Zero or several nodes show the
                // CannotCopy message and leave the earlier copied data untouched.
                if (advTree1.SelectedNodes.Count != 1)
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("CannotCopy"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                bCopyButtonPressed = true;

                // Same guard as in the increment handler: if it fires, the cancel handler runs and
                // nothing below executes, though bCopyButtonPressed is already true.
                if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                {
                    this.BtnCancel_Click(sender, e);
                    return;
                }

                // Every table is replaced on each copy, so rows from an earlier copy never carry
                // over. A grid with no rows leaves its table with no columns and no rows.
                clsCopyAndPasteProperties.dtSheetSetProp = new DataTable();
                clsCopyAndPasteProperties.dtProjectControl = new DataTable();
                clsCopyAndPasteProperties.dtSheetCustom = new DataTable();
                clsCopyAndPasteProperties.dtSheetCreation = new DataTable();
                clsCopyAndPasteProperties.dtSheetSetCustom = new DataTable();
                clsCopyAndPasteProperties.dtSheetProperties = new DataTable();
                clsCopyAndPasteProperties.dtSheetCustomProperties = new DataTable();
                clsCopyAndPasteProperties.dtSubsetProperties = new DataTable();

                clsCopyAndPasteProperties.dtSheetSetProp.Clear();
                clsCopyAndPasteProperties.dtProjectControl.Clear();
                clsCopyAndPasteProperties.dtSheetCustom.Clear();
                clsCopyAndPasteProperties.dtSheetCreation.Clear();
                clsCopyAndPasteProperties.dtSheetSetCustom.Clear();
                clsCopyAndPasteProperties.dtSheetProperties.Clear();
                clsCopyAndPasteProperties.dtSheetCustomProperties.Clear();
                clsCopyAndPasteProperties.dtSubsetProperties.Clear();

                // Each grid block has the same shape. Columns are added only when the grid has
                // rows, and EndEdit on the current row commits a pending edit so the checkbox and
                // value are read as committed.
                if (gridSheetSetProp.DataRows.Count > 0)
                {
                    clsCopyAndPasteProperties.dtSheetSetProp.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetSetProp.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    gridSheetSetProp.CurrentCell.ParentRow.EndEdit();
                    foreach (Xceed.Grid.DataRow dr in gridSheetSetProp.DataRows)
                    {
                        // A row is taken when its third-cell checkbox reads "True" or the row is
                        // selected, but never when that checkbox cell is read-only. Only the first
                        // two cells, property and value, are copied as strings.
                        if (dr.Cells[2].Value.ToString() == "True" || dr.IsSelected)
                        {
                            if (!dr.Cells[2].ReadOnly)
                            {
                                System.Data.DataRow drow = clsCopyAndPasteProperties.dtSheetSetProp.NewRow();
                                drow[0] = dr.Cells[0].Value.ToString();
                                drow[1] = dr.Cells[1].Value.ToString();
                                clsCopyAndPasteProperties.dtSheetSetProp.Rows.Add(drow);
                            }
                        }
                    }

                }

                // Project-control grid, filtered and copied the same way into dtProjectControl.
                if (gridProjectControl.DataRows.Count > 0)
                {
                    clsCopyAndPasteProperties.dtProjectControl.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtProjectControl.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    gridProjectControl.CurrentCell.ParentRow.EndEdit();
                    foreach (Xceed.Grid.DataRow objProject in gridProjectControl.DataRows)
                    {
                        if (objProject.Cells[2].Value.ToString() == "True" || objProject.IsSelected)
                        {
                            if (!objProject.Cells[2].ReadOnly)
                            {
                                System.Data.DataRow drProject = clsCopyAndPasteProperties.dtProjectControl.NewRow();
                                drProject[0] = objProject.Cells[0].Value.ToString();
                                drProject[1] = objProject.Cells[1].Value.ToString();
                                clsCopyAndPasteProperties.dtProjectControl.Rows.Add(drProject);
                            }
                        }
                    }

                }

                // Sheet custom-property grid, filtered and copied the same way into dtSheetCustom.
                if (gridSheetCustomProp.DataRows.Count > 0)
                {
                    clsCopyAndPasteProperties.dtSheetCustom.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetCustom.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    gridSheetCustomProp.CurrentCell.ParentRow.EndEdit();
                    foreach (Xceed.Grid.DataRow dr in gridSheetCustomProp.DataRows)
                    {
                        if (dr.Cells[2].Value.ToString() == "True" || dr.IsSelected)
                        {
                            if (!dr.Cells[2].ReadOnly)
                            {
                                System.Data.DataRow drow = clsCopyAndPasteProperties.dtSheetCustom.NewRow();
                                drow[0] = dr.Cells[0].Value.ToString();
                                drow[1] = dr.Cells[1].Value.ToString();
                                clsCopyAndPasteProperties.dtSheetCustom.Rows.Add(drow);
                            }
                        }
                    }
                }

                // Sheet-creation grid, filtered and copied the same way into dtSheetCreation.
                if (gridSheetCreation.DataRows.Count > 0)
                {
                    clsCopyAndPasteProperties.dtSheetCreation.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetCreation.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    gridSheetCreation.CurrentCell.ParentRow.EndEdit();
                    foreach (Xceed.Grid.DataRow dr in gridSheetCreation.DataRows)
                    {
                        if (dr.Cells[2].Value.ToString() == "True" || dr.IsSelected)
                        {
                            if (!dr.Cells[2].ReadOnly)
                            {
                                System.Data.DataRow drow = clsCopyAndPasteProperties.dtSheetCreation.NewRow();
                                drow[0] = dr.Cells[0].Value.ToString();
                                drow[1] = dr.Cells[1].Value.ToString();
                                clsCopyAndPasteProperties.dtSheetCreation.Rows.Add(drow);
                            }
                        }
                    }
                }

                // Sheet-set custom-property grid, filtered and copied the same way into
                // dtSheetSetCustom.
                if (gridSheetSetCustomProp.DataRows.Count > 0)
                {
                    clsCopyAndPasteProperties.dtSheetSetCustom.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetSetCustom.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    gridSheetSetCustomProp.CurrentCell.ParentRow.EndEdit();
                    foreach (Xceed.Grid.DataRow dr in gridSheetSetCustomProp.DataRows)
                    {
                        if (dr.Cells[2].Value.ToString() == "True" || dr.IsSelected)
                        {
                            if (!dr.Cells[2].ReadOnly)
                            {
                                System.Data.DataRow drow = clsCopyAndPasteProperties.dtSheetSetCustom.NewRow();
                                drow[0] = dr.Cells[0].Value.ToString();
                                drow[1] = dr.Cells[1].Value.ToString();
                                clsCopyAndPasteProperties.dtSheetSetCustom.Rows.Add(drow);
                            }
                        }
                    }
                }

                // gridControl1 fills two tables. dtSheetProperties gets plain property/value
                // pairs, and dtWithXmlNames gets the same pairs with the value prefixed by an XML
                // name chosen by row position.
                if (gridControl1.DataRows.Count > 0)
                {
                    dtWithXmlNames = new DataTable();
                    dtWithXmlNames.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    dtWithXmlNames.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    clsCopyAndPasteProperties.dtSheetProperties.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetProperties.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    gridControl1.CurrentCell.ParentRow.EndEdit();

                    // Names are matched to gridControl1's rows by position: the first data row
                    // takes the first name, the second the next, and so on.
                    string[] strXmlName = {"Number", "Title", "Desc",  "DoNotPlot", "RevisionNumber", "RevisionDate",
                            "IssuePurpose", "Category", "", "", "", "", "Unc_FileName", "", "SpecialFolder_FileName",
                                "Environ_FileName", "", "Name"
                    };

                    // The counter starts at -1 and is incremented before the row filter, so it
                    // counts every row, taken or not. For example, the third row gives iCount 2,
                    // and if it is ticked its stored value becomes "Desc_" followed by the cell
                    // value.
                    int iCount = -1;

                    foreach (Xceed.Grid.DataRow dr in gridControl1.DataRows)
                    {
                        iCount = iCount + 1;
                        if (dr.Cells[2].Value.ToString() == "True" || dr.IsSelected)
                        {
                            if (!dr.Cells[2].ReadOnly)
                            {
                                System.Data.DataRow drow = clsCopyAndPasteProperties.dtSheetProperties.NewRow();
                                drow[0] = dr.Cells[0].Value.ToString();
                                drow[1] = dr.Cells[1].Value.ToString();
                                clsCopyAndPasteProperties.dtSheetProperties.Rows.Add(drow);

                                System.Data.DataRow drName = dtWithXmlNames.NewRow();
                                drName[0] = dr.Cells[0].Value.ToString();
                                drName[1] = strXmlName[iCount] + "_" + dr.Cells[1].Value.ToString();
                                dtWithXmlNames.Rows.Add(drName);
                            }
                        }
                    }

                }

                // gridControl2's rows go to dtSheetCustomProperties. StoreGridValuesInRegistry
                // gives this table priority over dtSheetCustom for the gridSheetCustomProp
                // entries.
                if (gridControl2.DataRows.Count > 0)
                {
                    clsCopyAndPasteProperties.dtSheetCustomProperties.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSheetCustomProperties.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    gridControl2.CurrentCell.ParentRow.EndEdit();
                    foreach (Xceed.Grid.DataRow dr in gridControl2.DataRows)
                    {
                        if (dr.Cells[2].Value.ToString() == "True" || dr.IsSelected)
                        {
                            if (!dr.Cells[2].ReadOnly)
                            {
                                System.Data.DataRow drow = clsCopyAndPasteProperties.dtSheetCustomProperties.NewRow();
                                drow[0] = dr.Cells[0].Value.ToString();
                                drow[1] = dr.Cells[1].Value.ToString();
                                clsCopyAndPasteProperties.dtSheetCustomProperties.Rows.Add(drow);
                            }
                        }
                    }
                }

                // Subset grid, filtered and copied the same way into dtSubsetProperties.
                if (gridSubsetProperties.DataRows.Count > 0)
                {
                    clsCopyAndPasteProperties.dtSubsetProperties.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    clsCopyAndPasteProperties.dtSubsetProperties.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    gridSubsetProperties.CurrentCell.ParentRow.EndEdit();
                    foreach (Xceed.Grid.DataRow dr in gridSubsetProperties.DataRows)
                    {
                        if (dr.Cells[2].Value.ToString() == "True" || dr.IsSelected)
                        {
                            if (!dr.Cells[2].ReadOnly)
                            {
                                System.Data.DataRow drow = clsCopyAndPasteProperties.dtSubsetProperties.NewRow();
                                drow[0] = dr.Cells[0].Value.ToString();
                                drow[1] = dr.Cells[1].Value.ToString();
                                clsCopyAndPasteProperties.dtSubsetProperties.Rows.Add(drow);
                            }
                        }
                    }
                }

                // Both run only after all tables are filled, because StoreGridValuesInRegistry
                // reads every table's row count and rows.
                GetCopyCheckBoxValues();
                StoreGridValuesInRegistry();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: btnCopyProperties_Click() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->btnCopyProperties_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Writes today's date, in the configured format, into the value cell of the single
        /// selected row of the grid named by strSelectedGrid. Protected fields are silently left
        /// alone, and the "No row is selected" message appears only when no grid entry matches with
        /// exactly one selected row.
        /// </summary>
        private void btnPastedate_Click(object sender, EventArgs e)
        {
            // A null or empty DateFormat falls back to the year-month-day pattern "yyyy-MM-dd".
            // Otherwise the user's format string goes straight to DateTime.ToString.
            string dateFormatSetting = (string.IsNullOrEmpty(frmSettings.DateFormat)?"yyyy-MM-dd" : frmSettings.DateFormat);
            string currentDate = DateTime.Now.ToString(dateFormatSetting);

            // Localized property names whose value cell must not receive a date: identity, title,
            // publish and file-path fields. The comparison is exact and case-sensitive against the
            // row's first cell.
            HashSet<string> restrictedFields = new HashSet<string>
            {
                m_ResourceManager.GetString("Includeforpublish"),
                m_ResourceManager.GetString("SheetNumber"),
                m_ResourceManager.GetString("SheetTitle"),
                m_ResourceManager.GetString("Title"),
                m_ResourceManager.GetString("FilePath"),
                m_ResourceManager.GetString("FileLayoutPath"),
                m_ResourceManager.GetString("FileLayoutName"),
                m_ResourceManager.GetString("ExpectedPath"),
                m_ResourceManager.GetString("FoundPath"),
                m_ResourceManager.GetString("Relative_FileName"),
                m_ResourceManager.GetString("Unc_FileName"),
                m_ResourceManager.GetString("SpecialFolder_FileName"),
                m_ResourceManager.GetString("Environ_FileName"),
                m_ResourceManager.GetString("Local_FileName")
            };

            // Maps the names that strSelectedGrid may hold to the grid controls, so one loop
            // serves all eight grids.
            Dictionary<string, Xceed.Grid.GridControl> grids = new Dictionary<string, Xceed.Grid.GridControl>
            {
                { "gridControl1", gridControl1 },
                { "gridControl2", gridControl2 },
                { "gridSheetSetProp", gridSheetSetProp },
                { "gridProjectControl", gridProjectControl },
                { "gridSheetCustomProp", gridSheetCustomProp },
                { "gridSheetCreation", gridSheetCreation },
                { "gridSheetSetCustomProp", gridSheetSetCustomProp },
                { "gridSubsetProperties", gridSubsetProperties }
            };

            foreach (var gridEntry in grids)
            {
                if (strSelectedGrid == gridEntry.Key)
                {
                    var grid = gridEntry.Value;
                    // The row is handled only when the grid has a current row and exactly one
                    // selected row. If either check fails, the loop moves on, and with no other
                    // matching key the message box below is shown.
                    if (grid?.CurrentRow != null && grid.SelectedRows.Count == 1)
                    {
                        if (grid.CurrentRow is Xceed.Grid.DataRow selectedRow)
                        {
                            // A null first cell leaves key null, so the row is skipped like a
                            // restricted field. The method still returns without a message.
                            string key = selectedRow.Cells[0].Value?.ToString();
                            
                            if (key != null && !restrictedFields.Contains(key))
                            {
                                // For a row in edit mode, the edit is ended before the write and
                                // begun again after it, so the date lands in the committed cell
                                // value and the row stays editable.
                                if (selectedRow.IsBeingEdited)
                                {
                                    selectedRow.EndEdit();
                                    selectedRow.Cells[1].Value = currentDate;
                                    selectedRow.BeginEdit();
                                }
                                else
                                {
                                    selectedRow.Cells[1].Value = currentDate;
                                }
                            }
                        }
                        // Returning here, even when the write was skipped for a protected or null
                        // key, is what keeps the message box for the case with no usable
                        // selection.
                        return; 
                    }
                }
            }

            MessageBoxEx.Show(
                "No row is selected in grid",
                m_ResourceManager.GetString("SSMPropEditor"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Information
            );
        }

        /// <summary>
        /// Replaces the registry subtree of copied values with the tables just filled by
        /// btnCopyProperties_Click. The layout is a row count per grid plus entries named
        /// "&lt;grid&gt;Field&lt;i&gt;" and "&lt;grid&gt;Value&lt;i&gt;" for i from 0 to the count
        /// minus 1.
        /// </summary>
        private void StoreGridValuesInRegistry()
        {
            try
            {
                // Passing false means a missing subtree raises no error. Any other exception is
                // caught and ignored, so the write below always runs.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\FENROTOR World\\SSMPropEditor\\GridValuesToBePasted", false);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            Microsoft.Win32.RegistryKey masterKey;
            masterKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\GridValuesToBePasted");
            // FromDSTName stores the trimmed display value from the Tag of the tree's first root
            // node, which is assumed to be a TreeTagItem.
            masterKey.SetValue("FromDSTName", ((TreeTagItem)advTree1.Nodes[0].Tag).DisplayValue.Trim().ToString());
            // The gridControl1 count comes from dtSheetProperties, while its Field/Value entries
            // come from dtWithXmlNames. Both tables receive the same rows in the same order during
            // the copy, so the count and the entries agree.
            masterKey.SetValue("gridControl1RowCount", clsCopyAndPasteProperties.dtSheetProperties.Rows.Count);
            masterKey.SetValue("gridControl2RowCount", clsCopyAndPasteProperties.dtSheetCustomProperties.Rows.Count);
            masterKey.SetValue("gridSheetSetPropRowCount", clsCopyAndPasteProperties.dtSheetSetProp.Rows.Count);
            masterKey.SetValue("gridProjectControlRowCount", clsCopyAndPasteProperties.dtProjectControl.Rows.Count);
            masterKey.SetValue("gridSheetSetCustomPropRowCount", clsCopyAndPasteProperties.dtSheetSetCustom.Rows.Count);
            masterKey.SetValue("gridSubsetPropertiesRowCount", clsCopyAndPasteProperties.dtSubsetProperties.Rows.Count);
            // The gridSheetCustomProp count takes gridControl2's table when that table has rows,
            // and falls back to dtSheetCustom otherwise. For example, 3 rows in the first and 5 in
            // the second store a count of 3.
            if (clsCopyAndPasteProperties.dtSheetCustomProperties.Rows.Count > 0) {
                masterKey.SetValue("gridSheetCustomPropRowCount", clsCopyAndPasteProperties.dtSheetCustomProperties.Rows.Count);
            }
            else {
                masterKey.SetValue("gridSheetCustomPropRowCount", clsCopyAndPasteProperties.dtSheetCustom.Rows.Count);
            }
            masterKey.SetValue("gridSheetCreationRowCount", clsCopyAndPasteProperties.dtSheetCreation.Rows.Count);

            // gridControl1 values are written with their XML-name prefix, for example "Title_"
            // plus the value, while the field keeps the plain property name.
            if (dtWithXmlNames != null)
            {
                if (dtWithXmlNames.Rows.Count > 0)
                {
                    int iRowCount = dtWithXmlNames.Rows.Count;
                    for (int i = 0; i < iRowCount; i++)
                    {
                        masterKey.SetValue("gridControl1Field" + i.ToString(), dtWithXmlNames.Rows[i][0].ToString());
                        masterKey.SetValue("gridControl1Value" + i.ToString(), dtWithXmlNames.Rows[i][1].ToString());
                    }
                }
            }
            // Every gridControl2 row is written twice: under gridControl2 names and again under
            // gridSheetCustomProp names. This matches the count choice above, where gridControl2's
            // rows take priority.
            if (clsCopyAndPasteProperties.dtSheetCustomProperties != null)
            {
                if (clsCopyAndPasteProperties.dtSheetCustomProperties.Rows.Count > 0)
                {
                    int iRowCount = clsCopyAndPasteProperties.dtSheetCustomProperties.Rows.Count;
                    for (int i = 0; i < iRowCount; i++)
                    {
                        masterKey.SetValue("gridControl2Field" + i.ToString(), clsCopyAndPasteProperties.dtSheetCustomProperties.Rows[i][0].ToString());
                        masterKey.SetValue("gridControl2Value" + i.ToString(), clsCopyAndPasteProperties.dtSheetCustomProperties.Rows[i][1].ToString());
                        masterKey.SetValue("gridSheetCustomPropField" + i.ToString(), clsCopyAndPasteProperties.dtSheetCustomProperties.Rows[i][0].ToString());
                        masterKey.SetValue("gridSheetCustomPropValue" + i.ToString(), clsCopyAndPasteProperties.dtSheetCustomProperties.Rows[i][1].ToString());
                    }
                }
            }
            // Sheet-set property rows are written in table order, so index i in the registry
            // matches row i of dtSheetSetProp.
            if (clsCopyAndPasteProperties.dtSheetSetProp != null)
            {
                if (clsCopyAndPasteProperties.dtSheetSetProp.Rows.Count > 0)
                {
                    int iRowCount = clsCopyAndPasteProperties.dtSheetSetProp.Rows.Count;
                    for (int i = 0; i < iRowCount; i++)
                    {
                        masterKey.SetValue("gridSheetSetPropField" + i.ToString(), clsCopyAndPasteProperties.dtSheetSetProp.Rows[i][0].ToString());
                        masterKey.SetValue("gridSheetSetPropValue" + i.ToString(), clsCopyAndPasteProperties.dtSheetSetProp.Rows[i][1].ToString());
                    }
                }
            }
            // Project-control rows are written the same way under gridProjectControl names.
            if (clsCopyAndPasteProperties.dtProjectControl != null)
            {
                if (clsCopyAndPasteProperties.dtProjectControl.Rows.Count > 0)
                {
                    int iRowCount = clsCopyAndPasteProperties.dtProjectControl.Rows.Count;
                    for (int i = 0; i < iRowCount; i++)
                    {
                        masterKey.SetValue("gridProjectControlField" + i.ToString(), clsCopyAndPasteProperties.dtProjectControl.Rows[i][0].ToString());
                        masterKey.SetValue("gridProjectControlValue" + i.ToString(), clsCopyAndPasteProperties.dtProjectControl.Rows[i][1].ToString());
                    }
                }
            }
            if (clsCopyAndPasteProperties.dtSheetCustom != null)
            {
                // dtSheetCustom is written only when gridControl2 copied nothing. Otherwise the
                // gridSheetCustomProp entries written above would be overwritten with different
                // rows.
                if (clsCopyAndPasteProperties.dtSheetCustom.Rows.Count > 0 && clsCopyAndPasteProperties.dtSheetCustomProperties.Rows.Count == 0)
                {
                    int iRowCount = clsCopyAndPasteProperties.dtSheetCustom.Rows.Count;
                    for (int i = 0; i < iRowCount; i++)
                    {
                        // This loop runs only when the table above has no rows, so the entries
                        // under gridSheetCustomPropFieldN and ValueN always match the stored
                        // gridSheetCustomPropRowCount.
                        masterKey.SetValue("gridSheetCustomPropField" + i.ToString(), clsCopyAndPasteProperties.dtSheetCustom.Rows[i][0].ToString());
                        masterKey.SetValue("gridSheetCustomPropValue" + i.ToString(), clsCopyAndPasteProperties.dtSheetCustom.Rows[i][1].ToString());
                    }
                }
            }
            // Sheet-creation rows are written under gridSheetCreation names.
            if (clsCopyAndPasteProperties.dtSheetCreation != null)
            {
                if (clsCopyAndPasteProperties.dtSheetCreation.Rows.Count > 0)
                {
                    int iRowCount = clsCopyAndPasteProperties.dtSheetCreation.Rows.Count;
                    for (int i = 0; i < iRowCount; i++)
                    {
                        masterKey.SetValue("gridSheetCreationField" + i.ToString(), clsCopyAndPasteProperties.dtSheetCreation.Rows[i][0].ToString());
                        masterKey.SetValue("gridSheetCreationValue" + i.ToString(), clsCopyAndPasteProperties.dtSheetCreation.Rows[i][1].ToString());
                    }
                }
            }
            // The sheet-set custom table is written under gridSheetSetCustomProp names, which
            // match its stored row count.
            if (clsCopyAndPasteProperties.dtSheetSetCustom != null)
            {
                if (clsCopyAndPasteProperties.dtSheetSetCustom.Rows.Count > 0)
                {
                    int iRowCount = clsCopyAndPasteProperties.dtSheetSetCustom.Rows.Count;
                    for (int i = 0; i < iRowCount; i++)
                    {
                        masterKey.SetValue("gridSheetSetCustomPropField" + i.ToString(), clsCopyAndPasteProperties.dtSheetSetCustom.Rows[i][0].ToString());
                        masterKey.SetValue("gridSheetSetCustomPropValue" + i.ToString(), clsCopyAndPasteProperties.dtSheetSetCustom.Rows[i][1].ToString());
                    }
                }
            }
            // Subset rows are written last, under gridSubsetProperties names.
            if (clsCopyAndPasteProperties.dtSubsetProperties != null)
            {
                if (clsCopyAndPasteProperties.dtSubsetProperties.Rows.Count > 0)
                {
                    int iRowCount = clsCopyAndPasteProperties.dtSubsetProperties.Rows.Count;
                    for (int i = 0; i < iRowCount; i++)
                    {
                        masterKey.SetValue("gridSubsetPropertiesField" + i.ToString(), clsCopyAndPasteProperties.dtSubsetProperties.Rows[i][0].ToString());
                        masterKey.SetValue("gridSubsetPropertiesValue" + i.ToString(), clsCopyAndPasteProperties.dtSubsetProperties.Rows[i][1].ToString());
                    }
                }
            }
        }
    }
}
