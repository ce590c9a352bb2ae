/*
 * Fills the property grid gridControl1 with one row per sheet property, taken from the second
 * table of dtsFirstGrid, and keeps the loaded values in a fresh clsPrevGridValue. Rows are added
 * in a fixed order that follows the source row indexes: sheet number, title, description,
 * include-for-publish, revision number and date, purpose and category. After those come the
 * expected path, the optional found-path and path rows, and two final rows. Each row's property,
 * value and copy-flag cells are keyed by localized column names from m_ResourceManager. The
 * include-for-publish row gets a combo box editor sized to the form, and the expected-path row
 * gets a text editor with a side button. Any exception is shown to the user and logged rather than
 * rethrown.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Data;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Viewers;
using Xceed.Editors;
using AutoCADAutomation.All_Classes;
using DataRow = Xceed.Grid.DataRow;


namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        /// <summary>
        /// When true, showing the copy checkboxes does not enable the check-all and uncheck-all
        /// buttons; CreateComboBox only reads it.
        /// </summary>
        bool openRO;
        /// <summary>
        /// Recreated on every CreateComboBox call and attached to the value cell of the fourth grid
        /// row; its drop-down width reflects the form and grpLeft widths at the time of the call.
        /// </summary>
        private ComboBoxEditor cmbIncludeForPublish;
        /// <summary>
        /// Its width is subtracted from the form width when sizing the include-for-publish
        /// drop-down.
        /// </summary>
        private GroupPanel grpLeft;
        /// <summary>
        /// Its Checked state decides whether the check-all buttons are enabled and which width
        /// offset the drop-down uses.
        /// </summary>
        private CheckBoxItem chkShowCopyCheckboxes;
        /// <summary>
        /// Snapshot of the values loaded into the grid; it holds only the fields assigned before
        /// any early return or exception.
        /// </summary>
        private clsPrevGridValue PrevGridValue;

        /// <summary>
        /// Builds grid rows from dtsFirstGrid.Tables[1]. In that table, column 0 is the property
        /// name, column 1 the value, and column 2 a copy flag parsed with Convert.ToBoolean.
        /// bFoundPath adds the row from index 9 and bAutoApply adds rows 10 to 15. Rows are
        /// appended to whatever the grid already holds, since nothing here clears it.
        /// </summary>
        private void CreateComboBox(bool bAutoApply, bool bFoundPath)
        {
            // Created before the try, so the field is replaced even when the method returns early
            // with no data.
            PrevGridValue = new clsPrevGridValue();
            try
            {
                // Returns without adding rows when the data set or its second table is missing or
                // empty. Only emptiness is checked: row 17 is read later regardless of the flags.
                // A table with fewer than 18 rows therefore throws inside the try and ends in the
                // catch, leaving the rows added so far in the grid.
                if (dtsFirstGrid == null || dtsFirstGrid.Tables.Count < 2 || dtsFirstGrid.Tables[1].Rows.Count == 0)
                {
                    return;
                }
                // Each row follows the same pattern: AddNew, fill the three cells, record the
                // value in PrevGridValue, then EndEdit to commit the row before the next AddNew.
                DataRow objDataRow = this.gridControl1.DataRows.AddNew();
                objDataRow.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[0][0].ToString();
                objDataRow.Cells[m_ResourceManager.GetString("ValueStr")].Value = dtsFirstGrid.Tables[1].Rows[0][1].ToString();
                PrevGridValue.SheetNumber = dtsFirstGrid.Tables[1].Rows[0][1].ToString();
                // Convert.ToBoolean accepts only the text True or False, ignoring case and
                // surrounding spaces; any other text, including an empty cell, throws a
                // FormatException that the catch handles.
                objDataRow.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[0][2].ToString());
                objDataRow.EndEdit();

                DataRow objDataRow1 = this.gridControl1.DataRows.AddNew();
                objDataRow1.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[1][0].ToString();//Title
                objDataRow1.Cells[m_ResourceManager.GetString("ValueStr")].Value = dtsFirstGrid.Tables[1].Rows[1][1].ToString();
                PrevGridValue.SheetTitle = dtsFirstGrid.Tables[1].Rows[1][1].ToString();
                objDataRow1.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[1][2].ToString());
                objDataRow1.EndEdit();

                DataRow objDataRow2 = this.gridControl1.DataRows.AddNew();
                objDataRow2.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[2][0].ToString();
                objDataRow2.Cells[m_ResourceManager.GetString("ValueStr")].Value = dtsFirstGrid.Tables[1].Rows[2][1].ToString();
                PrevGridValue.Description = dtsFirstGrid.Tables[1].Rows[2][1].ToString();
                objDataRow2.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[2][2].ToString());
                objDataRow2.EndEdit();

                DataRow objDataRow3 = this.gridControl1.DataRows.AddNew();
                // The combo box editor is bound to the dtComtable table of the same data set; the
                // viewer assigned to this cell below is built with identical arguments.
                cmbIncludeForPublish = new ComboBoxEditor(this.dtsFirstGrid, "dtComtable", "Number of Values", "%Include for publish%");
                // Applies the shared combo box look from XceedGridContainer to the editor's
                // template control before it is sized.
                XceedGridContainer.SetWinComboBoxStyle(cmbIncludeForPublish.TemplateControl);
                // ComboBoxEditor_ActivatingControl runs each time this editor is activated in a
                // cell.
                cmbIncludeForPublish.ActivatingControl += new CellEditorEventHandler(this.ComboBoxEditor_ActivatingControl);
                // The drop-down width is the form width minus the grpLeft width minus an offset.
                // The offset depends on three conditions: whether the form is maximized, whether
                // copy checkboxes are shown, and whether the UI culture is German. For example, a
                // maximized 1200-pixel form with a 300-pixel grpLeft, hidden copy checkboxes and
                // an English culture gets 1200 - 300 - 182 = 718 pixels. The height is always 60.
                if (this.WindowState == FormWindowState.Maximized)
                {
                    if (!this.chkShowCopyCheckboxes.Checked)
                    {
                        // With copy checkboxes hidden, both check-all buttons are disabled
                        // regardless of openRO.
                        btnCheckAll.Enabled = false;
                        btnUnCheckAll.Enabled = false;
                        // CurrentUICulture.ToString() yields a culture name such as de-DE or
                        // de-AT, so any German culture takes the larger offset.
                        if (System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                            cmbIncludeForPublish.TemplateControl.DropDownSize = new System.Drawing.Size(this.Width - grpLeft.Width - 213, 60);
                        else
                            cmbIncludeForPublish.TemplateControl.DropDownSize = new System.Drawing.Size(this.Width - grpLeft.Width - 182, 60);
                    }
                    else
                    {
                        // When openRO is set, the buttons are left in whatever state they already
                        // had rather than being disabled.
                        if (!openRO)
                        {
                            btnCheckAll.Enabled = true;
                            btnUnCheckAll.Enabled = true;
                        }
                        if (System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                            cmbIncludeForPublish.TemplateControl.DropDownSize = new System.Drawing.Size(this.Width - grpLeft.Width - 275, 60);
                        else
                            cmbIncludeForPublish.TemplateControl.DropDownSize = new System.Drawing.Size(this.Width - grpLeft.Width - 228, 60);
                    }
                }
                else
                {
                    // Same four-way choice as the maximized branch, with offsets smaller by three
                    // or four pixels in each case.
                    if (!chkShowCopyCheckboxes.Checked)
                    {
                        btnCheckAll.Enabled = false;
                        btnUnCheckAll.Enabled = false;
                        if (System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                            cmbIncludeForPublish.TemplateControl.DropDownSize = new System.Drawing.Size(this.Width - grpLeft.Width - 209, 60);
                        else
                            cmbIncludeForPublish.TemplateControl.DropDownSize = new System.Drawing.Size(this.Width - grpLeft.Width - 178, 60);
                    }
                    else
                    {
                        if (!openRO)
                        {
                            btnCheckAll.Enabled = true;
                            btnUnCheckAll.Enabled = true;
                        }
                        if (System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                            cmbIncludeForPublish.TemplateControl.DropDownSize = new System.Drawing.Size(this.Width - grpLeft.Width - 271, 60);
                        else
                            cmbIncludeForPublish.TemplateControl.DropDownSize = new System.Drawing.Size(this.Width - grpLeft.Width - 225, 60);
                    }
                }
                // Within this method, only this row's value cell and the expected-path row's value
                // cell get their own editor and viewer.
                objDataRow3.Cells[m_ResourceManager.GetString("ValueStr")].CellEditorManager = cmbIncludeForPublish;
                objDataRow3.Cells[m_ResourceManager.GetString("ValueStr")].CellViewerManager = new ComboBoxViewer(this.dtsFirstGrid, "dtComtable", "Number of Values", "%Include for publish%");
                // Unlike the other rows, the property name comes from a resource string rather
                // than from column 0 of source row 3.
                objDataRow3.Cells[m_ResourceManager.GetString("PropertyStr")].Value = m_ResourceManager.GetString("Includeforpublish");
                // The source text is compared with the localized yes, no and varies strings. It is
                // stored as 1, 2 or 3 in both the cell and PrevGridValue. Text matching none of
                // them leaves the cell value and PrevGridValue.IncludeForPublish unassigned here.
                if (dtsFirstGrid.Tables[1].Rows[3][1].ToString() == m_ResourceManager.GetString("yes"))
                {
                    objDataRow3.Cells[m_ResourceManager.GetString("ValueStr")].Value = 1;
                    PrevGridValue.IncludeForPublish = 1;
                }
                else if (dtsFirstGrid.Tables[1].Rows[3][1].ToString() == m_ResourceManager.GetString("no"))
                {
                    objDataRow3.Cells[m_ResourceManager.GetString("ValueStr")].Value = 2;
                    PrevGridValue.IncludeForPublish = 2;
                }
                else if (dtsFirstGrid.Tables[1].Rows[3][1].ToString() == m_ResourceManager.GetString("varies"))
                {
                    objDataRow3.Cells[m_ResourceManager.GetString("ValueStr")].Value = 3;
                    PrevGridValue.IncludeForPublish = 3;
                }
                objDataRow3.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[3][2].ToString());
                objDataRow3.EndEdit();

                // Rows 4 to 7 repeat the plain pattern of rows 0 to 2: text value, snapshot field,
                // copy flag.
                DataRow objDataRow4 = this.gridControl1.DataRows.AddNew();
                objDataRow4.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[4][0].ToString();
                objDataRow4.Cells[m_ResourceManager.GetString("ValueStr")].Value = dtsFirstGrid.Tables[1].Rows[4][1].ToString();
                PrevGridValue.RevisionNo = dtsFirstGrid.Tables[1].Rows[4][1].ToString();
                objDataRow4.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[4][2].ToString());
                objDataRow4.EndEdit();

                DataRow objDataRow5 = this.gridControl1.DataRows.AddNew();
                objDataRow5.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[5][0].ToString();
                objDataRow5.Cells[m_ResourceManager.GetString("ValueStr")].Value = dtsFirstGrid.Tables[1].Rows[5][1].ToString();
                PrevGridValue.RevisionDate = dtsFirstGrid.Tables[1].Rows[5][1].ToString();
                objDataRow5.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[5][2].ToString());
                objDataRow5.EndEdit();

                DataRow objDataRow6 = this.gridControl1.DataRows.AddNew();
                objDataRow6.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[6][0].ToString();
                objDataRow6.Cells[m_ResourceManager.GetString("ValueStr")].Value = dtsFirstGrid.Tables[1].Rows[6][1].ToString();
                PrevGridValue.Purpose = dtsFirstGrid.Tables[1].Rows[6][1].ToString();
                objDataRow6.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[6][2].ToString());
                objDataRow6.EndEdit();

                DataRow objDataRow7 = this.gridControl1.DataRows.AddNew();
                objDataRow7.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[7][0].ToString();
                objDataRow7.Cells[m_ResourceManager.GetString("ValueStr")].Value = dtsFirstGrid.Tables[1].Rows[7][1].ToString();
                PrevGridValue.Category = dtsFirstGrid.Tables[1].Rows[7][1].ToString();
                objDataRow7.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[7][2].ToString());
                objDataRow7.EndEdit();

                // The expected-path row gets a borderless text box with a 20-pixel side button
                // labelled with three dots; the editor and viewer share this same template text
                // box.
                WinTextBox winTextbox = new WinTextBox(EnhancedBorderStyle.None);
                WinButton winButton = new WinButton("...");
                winButton.Name = "Expected Path";
                winButton.Width = 20;
                winTextbox.SideButtons.Add(winButton);
                TextEditor ED = new TextEditor(winTextbox);
                TextViewer TV = new TextViewer(winTextbox);
                // CellEditor_ActivatingControl runs when the editor is activated in this row.
                ED.ActivatingControl += new CellEditorEventHandler(this.CellEditor_ActivatingControl);
                DataRow objDataRow8 = this.gridControl1.DataRows.AddNew();
                objDataRow8.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[8][0].ToString();
                objDataRow8.Cells[m_ResourceManager.GetString("ValueStr")].CellEditorManager = ED;
                objDataRow8.Cells[m_ResourceManager.GetString("ValueStr")].CellViewerManager = TV;
                // The conditional yields the source text in both branches, so the cell holds the
                // row 8 value as text, and empty when the source is empty.
                objDataRow8.Cells[m_ResourceManager.GetString("ValueStr")].Value = (dtsFirstGrid.Tables[1].Rows[8][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[8][1].ToString());
                PrevGridValue.ExpectedPath = (dtsFirstGrid.Tables[1].Rows[8][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[8][1].ToString());
                objDataRow8.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[8][2].ToString());
                objDataRow8.EndEdit();

                // The found-path row is added only when bFoundPath is set and is marked read-only,
                // so it is displayed but cannot be edited in the grid.
                if (bFoundPath)
                {
                    DataRow objDataRow9 = this.gridControl1.DataRows.AddNew();
                    objDataRow9.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[9][0].ToString();
                    objDataRow9.Cells[m_ResourceManager.GetString("ValueStr")].Value = (dtsFirstGrid.Tables[1].Rows[9][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[9][1].ToString());
                    objDataRow9.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[9][2].ToString());
                    objDataRow9.ReadOnly = true;
                    objDataRow9.EndEdit();
                }
                // Rows 10 to 15 are added as a block only when bAutoApply is set; the first is
                // explicitly made editable and the others keep the grid's default state.
                if (bAutoApply)
                {
                    DataRow objDataRow10 = this.gridControl1.DataRows.AddNew();
                    objDataRow10.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[10][0].ToString();
                    objDataRow10.Cells[m_ResourceManager.GetString("ValueStr")].Value = (dtsFirstGrid.Tables[1].Rows[10][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[10][1].ToString());
                    objDataRow10.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[10][2].ToString());
                    objDataRow10.ReadOnly = false;
                    objDataRow10.EndEdit();

                    DataRow objDataRow11 = this.gridControl1.DataRows.AddNew();
                    objDataRow11.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[11][0].ToString();
                    objDataRow11.Cells[m_ResourceManager.GetString("ValueStr")].Value = (dtsFirstGrid.Tables[1].Rows[11][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[11][1].ToString());
                    objDataRow11.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[11][2].ToString());
                    objDataRow11.EndEdit();

                    DataRow objDataRow12 = this.gridControl1.DataRows.AddNew();
                    objDataRow12.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[12][0].ToString();
                    objDataRow12.Cells[m_ResourceManager.GetString("ValueStr")].Value = (dtsFirstGrid.Tables[1].Rows[12][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[12][1].ToString());
                    objDataRow12.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[12][2].ToString());
                    objDataRow12.EndEdit();

                    DataRow objDataRow13 = this.gridControl1.DataRows.AddNew();
                    objDataRow13.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[13][0].ToString();
                    objDataRow13.Cells[m_ResourceManager.GetString("ValueStr")].Value = (dtsFirstGrid.Tables[1].Rows[13][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[13][1].ToString());
                    objDataRow13.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[13][2].ToString());
                    objDataRow13.EndEdit();

                    DataRow objDataRow14 = this.gridControl1.DataRows.AddNew();
                    objDataRow14.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[14][0].ToString();
                    objDataRow14.Cells[m_ResourceManager.GetString("ValueStr")].Value = (dtsFirstGrid.Tables[1].Rows[14][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[14][1].ToString());
                    objDataRow14.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[14][2].ToString());
                    objDataRow14.EndEdit();

                    DataRow objDataRow15 = this.gridControl1.DataRows.AddNew();
                    objDataRow15.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[15][0].ToString();
                    objDataRow15.Cells[m_ResourceManager.GetString("ValueStr")].Value = (dtsFirstGrid.Tables[1].Rows[15][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[15][1].ToString());
                    objDataRow15.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[15][2].ToString());
                    objDataRow15.EndEdit();
                }

                // The row index comes from the constant FILE_ATTRIBUTE_DIRECTORY; the same row's
                // value is also read into PrevGridValue.FileName below.
                DataRow objDataRow16 = this.gridControl1.DataRows.AddNew();
                objDataRow16.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[FILE_ATTRIBUTE_DIRECTORY][0].ToString();
                objDataRow16.Cells[m_ResourceManager.GetString("ValueStr")].Value = dtsFirstGrid.Tables[1].Rows[FILE_ATTRIBUTE_DIRECTORY][1].ToString();
                objDataRow16.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[FILE_ATTRIBUTE_DIRECTORY][2].ToString());
                // While clsVaultIntegration reports a connection, this row and the next one are
                // locked against editing.
                if (clsVaultIntegration.blnIsVaultConnected)
                    objDataRow16.ReadOnly = true;
                objDataRow16.EndEdit();

                DataRow objDataRow17 = this.gridControl1.DataRows.AddNew();
                objDataRow17.Cells[m_ResourceManager.GetString("PropertyStr")].Value = dtsFirstGrid.Tables[1].Rows[17][0].ToString();
                objDataRow17.Cells[m_ResourceManager.GetString("ValueStr")].Value = dtsFirstGrid.Tables[1].Rows[17][1].ToString();
                objDataRow17.Cells[m_ResourceManager.GetString("Copy")].Value = Convert.ToBoolean(dtsFirstGrid.Tables[1].Rows[17][2].ToString());
                if (clsVaultIntegration.blnIsVaultConnected)
                    objDataRow17.ReadOnly = true;
                objDataRow17.EndEdit();

                // These snapshot fields are filled from rows 9 to 15 even when bFoundPath or
                // bAutoApply skipped the matching grid rows. So whenever this point is reached,
                // PrevGridValue carries every path value from the source table.
                PrevGridValue.FoundPath = dtsFirstGrid.Tables[1].Rows[9][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[9][1].ToString();
                PrevGridValue.RelativePath = dtsFirstGrid.Tables[1].Rows[10][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[10][1].ToString();
                PrevGridValue.FullPath = dtsFirstGrid.Tables[1].Rows[11][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[11][1].ToString();
                PrevGridValue.UNCPath = dtsFirstGrid.Tables[1].Rows[12][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[12][1].ToString();
                PrevGridValue.LocalPath = dtsFirstGrid.Tables[1].Rows[13][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[13][1].ToString();
                PrevGridValue.SpecialPath = dtsFirstGrid.Tables[1].Rows[14][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[14][1].ToString();
                PrevGridValue.EnvironPath = dtsFirstGrid.Tables[1].Rows[15][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[15][1].ToString();
                PrevGridValue.FileName = dtsFirstGrid.Tables[1].Rows[FILE_ATTRIBUTE_DIRECTORY][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[FILE_ATTRIBUTE_DIRECTORY][1].ToString();
                PrevGridValue.Layout = dtsFirstGrid.Tables[1].Rows[17][1].ToString().Equals(string.Empty) ? string.Empty : dtsFirstGrid.Tables[1].Rows[17][1].ToString();
            }
            catch (System.Exception ex)
            {
                // The full exception text is split by ClsLogError.MessageSplit with 800 as its
                // argument before display, and the source, message and stack trace are then
                // logged. The exception is not rethrown, so the caller continues with a partly
                // filled grid.
                MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: CreateComboBox() ->" + ex.ToString(), 800));
                ClsLogError.TrackAutoChart("SSMPropEditor->CreateComboBox(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
    }
}
