/*
 * Handles an edit to one row of the sheet property grid. It checks the new value in column 1 of
 * the edited row, then either records it in the PrevGridValue snapshot or puts the snapshot value
 * back into the cell. For path rows it also updates the other path rows. The caller passes the
 * grid index of each path, file-name and layout row, so the same routine serves grids of 17, 18 or
 * other row counts. While it runs, the CellValueChanged handler is detached so the routine's own
 * cell writes do not re-enter it. When a path or file-name change is accepted and a per-user
 * registry value allows it, the final grid values go to ChangeFileNameOfDwg, and a missing-file
 * tooltip is rebuilt for the selected tree node.
 */
using AutoCADAutomation.All_Classes;
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xceed.Grid;
using DevComponents.DotNetBar;
using WaitCursor = System.Windows.Forms.Cursor;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        /// <summary>
        /// The nine int parameters are grid row indexes, not values. Rows 0 and 1 are always
        /// treated as sheet number and title, and they are tested first in the branch chain, so an
        /// index argument of 0 or 1 never reaches its own branch. sender must be the edited Xceed
        /// DataRow; any other sender fails the cast and ends in the catch block.
        /// </summary>
        private void CallGridValueChange(object sender, EventArgs e, int ExpectedPath, int RelativePath, int FullPath,
            int UNCPath, int LocalPath, int SpecialPath, int EnvironPath, int FileName, int Layout)
        {
            // Every exit from this block after the handler is detached reattaches
            // dataRowTemplate1_CellValueChanged and resets the cursor, including the catch. A new
            // early return added here must do both, or the grid stops reacting to later edits and
            // the wait cursor stays up.
            try
            {
                bool cancelEdit = false;
                // The checkout prompt runs before the handler is detached, so returning here needs
                // no reattach. Cancelling also skips the missing-file tooltip refresh at the end
                // of the method, because that code sits after the try block, not inside it.
                CheckoutConfirmationPopupWhileEditSheetProperty(ref cancelEdit);
                if (cancelEdit)
                {
                    return;
                }

                // The wait cursor is set here and reset to Cursors.Default on every later exit
                // path, including the two early returns below and the catch.
                WaitCursor.Current = Cursors.WaitCursor;
                // Detaching stops the writes made below, such as reverting a cell to its previous
                // value or normalising a path, from raising CellValueChanged and recursing into
                // this method in the middle of an edit.
                dataRowTemplate1.CellValueChanged -= dataRowTemplate1_CellValueChanged;
                // flag records that a file-name or path change was accepted, and text names the
                // row that caused it. Both are read only by the rename step near the end; edits to
                // sheet number, title or layout never set them.
                bool flag = false;
                string text = string.Empty;
                // bSave is set before any checks, so it stays true even when the edit is later
                // rejected, reverted, or ignored as a header row.
                bSave = true;
                DataRow dataRow = (DataRow)sender;

                // The Property column is looked up by its localised header text from the resource
                // manager. A row whose property text is one of the two section headings is treated
                // as a group header, not an editable value, and is ignored after the handler and
                // cursor are restored.
                object value = dataRow.Cells[m_ResourceManager.GetString("PropertyStr")].Value;
                string text2 = ((value != null) ? value.ToString() : null);
                if (text2 == "Sheet Properties" || text2 == "SheetCustom Properties")
                {
                    dataRowTemplate1.CellValueChanged += dataRowTemplate1_CellValueChanged;
                    WaitCursor.Current = Cursors.Default;
                    return;
                }

                // Edits made while more than one tree node is selected are not applied to any
                // sheet or synced to other rows; the method just restores the handler and cursor.
                if (advTree1.SelectedNodes.Count > 1)
                {
                    dataRowTemplate1.CellValueChanged += dataRowTemplate1_CellValueChanged;
                    WaitCursor.Current = Cursors.Default;
                    return;
                }

                // When objFileNameInfo is empty it is filled through AllSheetID before any branch
                // runs, so the branches below never see an empty list.
                if (objFileNameInfo.Count <= 0)
                {
                    AllSheetID();
                }

                RegistryKey registryKey;
                // Rows 0 and 1 are the sheet number and title; the revert code restores them from
                // PrevGridValue.SheetNumber and SheetTitle. A null or empty value skips every
                // check, so the user's blank stays in the cell and is not written back to
                // PrevGridValue.
                if (dataRow.Index == 0 || dataRow.Index == 1)
                {
                    if (dataRow.Cells[1].Value != null && dataRow.Cells[1].Value.ToString() != string.Empty)
                    {
                        DialogResult dialogResult = DialogResult.None;
                        // A true result is treated as the name containing one of the listed
                        // characters. The user can keep the value with Yes or revert it with No,
                        // and No is the default button. With popups suppressed the answer is
                        // forced to No, so a flagged name is always reverted silently. When the
                        // check is false, dialogResult stays None and the value is accepted by the
                        // else branches.
                        if (VerifyIsWellFormedName(dataRow.Cells[1].Value.ToString()))
                        {
                            if (!suppressValidationPopups)
                            {
                                dialogResult = MessageBoxEx.Show(ClsLogError.MessageSplit(
                                        m_ResourceManager.GetString("UnsupportedCharacters") + Environment.NewLine +
                                        m_ResourceManager.GetString("UnsupportedCharacters2") +
                                        " \\ < > / ? \" : ; * | , = `" + Environment.NewLine +
                                        m_ResourceManager.GetString("AreUSure"), 800f),
                                    m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            }
                            else
                            {
                                dialogResult = DialogResult.No;
                            }
                        }

                        // Only an explicit No reverts the value. Yes and None both store the typed
                        // text, so the snapshot always matches what is left in the cell.
                        if (dialogResult == DialogResult.No)
                        {
                            if (dataRow.Index == 0)
                            {
                                // Restoring from the snapshot keeps the grid and PrevGridValue
                                // equal. Because the handler is detached, this write does not
                                // start a second validation pass.
                                dataRow.Cells[1].Value = PrevGridValue.SheetNumber;
                            }
                            else if (dataRow.Index == 1)
                            {
                                dataRow.Cells[1].Value = PrevGridValue.SheetTitle;
                            }
                        }
                        else if (dataRow.Index == 0)
                        {
                            // Accepting stores the new text in the snapshot, so a later rejected
                            // edit of this row reverts to this value, not to the one it replaced.
                            PrevGridValue.SheetNumber = dataRow.Cells[1].Value.ToString();
                        }
                        else if (dataRow.Index == 1)
                        {
                            PrevGridValue.SheetTitle = dataRow.Cells[1].Value.ToString();
                        }
                    }
                }
                else if (dataRow.Index == Layout)
                {
                    // Unlike number and title, a flagged layout name offers no choice: the message
                    // has only an OK button and the value is always reverted, silently when popups
                    // are suppressed. A blank or whitespace-only layout is left in the cell and
                    // not recorded.
                    if (dataRow.Cells[1].Value != null && dataRow.Cells[1].Value.ToString().Trim() != string.Empty)
                    {
                        if (VerifyIsWellFormedName(dataRow.Cells[1].Value.ToString()))
                        {
                            if (!suppressValidationPopups)
                            {
                                MessageBoxEx.Show(this, ClsLogError.MessageSplit(
                                        m_ResourceManager.GetString("UnsupportedCharacters") + Environment.NewLine +
                                        m_ResourceManager.GetString("UnsupportedCharacters2") +
                                        " \\ < > / ? \" : ; * | , = `" + Environment.NewLine +
                                        m_ResourceManager.GetString("AreUSure"), 800f),
                                    m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                            }

                            // The layout snapshot changes only on the accepted path in the else
                            // below, so repeated bad entries keep going back to the same last good
                            // value.
                            dataRow.Cells[1].Value = PrevGridValue.Layout;
                        }
                        else
                        {
                            PrevGridValue.Layout = dataRow.Cells[1].Value.ToString();
                        }
                    }
                }
                else if (dataRow.Index == FileName)
                {
                    // A null, empty or whitespace-only file name is reverted by the outer else
                    // further down. Only non-blank names reach the format check and the extension
                    // handling.
                    if (dataRow.Cells[1].Value != null && dataRow.Cells[1].Value.ToString().Trim() != string.Empty)
                    {
                        // A flagged file name is reverted to the snapshot, with an OK-only message
                        // unless popups are suppressed. The extension check below still runs on
                        // the restored value.
                        if (VerifyFilenameFormat(dataRow.Cells[1].Value.ToString()))
                        {
                            if (!suppressValidationPopups)
                            {
                                MessageBoxEx.Show(this,
                                    ClsLogError.MessageSplit(
                                        m_ResourceManager.GetString("UnsupportedCharacters") +
                                        " \\ < > ? \" : * | `", 800f), m_ResourceManager.GetString("SSMPropEditor"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            dataRow.Cells[1].Value = PrevGridValue.FileName;
                        }
                        else
                        {
                            DialogResult dialogResult2 = DialogResult.None;
                            if (VerifyFilenameFormat(dataRow.Cells[1].Value.ToString()))
                            {
                                if (!suppressValidationPopups)
                                {
                                    dialogResult2 = MessageBoxEx.Show(this, ClsLogError.MessageSplit(
                                            m_ResourceManager.GetString("UnsupportedCharacters") + Environment.NewLine +
                                            m_ResourceManager.GetString("UnsupportedCharacters2") +
                                            " \\ < > ? \" : ; * | = `" + Environment.NewLine +
                                            m_ResourceManager.GetString("AreUSure"), 800f),
                                        m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Hand);
                                }
                                else
                                {
                                    dialogResult2 = DialogResult.No;
                                }

                                if (dialogResult2 == DialogResult.No)
                                {
                                    dataRow.Cells[1].Value = PrevGridValue.FileName;
                                    PrevGridValue.FileName = dataRow.Cells[1].Value.ToString();
                                    flag = true;
                                    text = "FileName";
                                }
                            }
                        }

                        // After validation, the value now in the cell is accepted unless it equals
                        // the localised "varies" text or is only the extension. Example: ' .DWG '
                        // becomes '.dwg' after ToLower and Trim, so it is reverted. 'Plan01' is
                        // accepted and gets the extension added.
                        if (dataRow.Cells[1].Value.ToString() != m_ResourceManager.GetString("varies") &&
                            dataRow.Cells[1].Value.ToString().ToLower().Trim() != ".dwg")
                        {
                            // The extension test is a case-insensitive substring match, not an
                            // ends-with test. So 'Plan01' becomes 'Plan01.dwg', but 'Plan.dwg.bak'
                            // is kept as typed with nothing added.
                            if (!dataRow.Cells[1].Value.ToString().ToLower().Contains(".dwg"))
                            {
                                ((CellRow)gridControl1.DataRows[FileName]).Cells[1].Value =
                                    ((CellRow)gridControl1.DataRows[FileName]).Cells[1].Value +
                                    ".dwg";
                            }

                            // The edited row is the row at index FileName, so this read sees the
                            // extension just appended through gridControl1.DataRows. The accepted
                            // name then becomes the new snapshot and marks a FileName change for
                            // the rename step.
                            PrevGridValue.FileName = dataRow.Cells[1].Value.ToString();
                            flag = true;
                            text = "FileName";
                        }
                        else
                        {
                            // The "varies" text and a bare extension are never stored as a file
                            // name; the cell goes back to the last accepted name.
                            dataRow.Cells[1].Value = PrevGridValue.FileName;
                        }
                    }
                    else
                    {
                        dataRow.Cells[1].Value = PrevGridValue.FileName;
                    }
                }
                else if (dataRow.Index == ExpectedPath)
                {
                    // This branch reads the cell through gridControl1.DataRows[ExpectedPath] and
                    // does not null-check it, unlike the other path branches. A blank value clears
                    // the property for the selected sheet through SetEmptyStringToSelectedSheet
                    // and skips all syncing.
                    if (((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value.ToString().Trim()
                        .Equals(string.Empty))
                    {
                        SetEmptyStringToSelectedSheet("ExpectedPath");
                    }
                    else if (((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value.ToString().Length <= 1 ||
                        !((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value.ToString().Contains(":")
                        && !((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value.ToString().StartsWith("\\\\"))
                    {
                        // The value is rejected when it is one character long, or when it has
                        // neither a colon nor a leading double backslash (&& binds tighter than
                        // ||). Example: 'Drawings' is rejected and reverted; 'C:' and a UNC path
                        // starting with two backslashes pass on to the next check.
                        MessageBoxEx.Show(this, m_ResourceManager.GetString("ValidPath"),
                            m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        ((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value = PrevGridValue.ExpectedPath;
                    }
                    else
                    {
                        ((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value =
                            EditPathString(((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value.ToString());
                        // The cell is first normalised with EditPathString. PathExistCheck then
                        // judges the old and new paths, and a false result puts back the raw
                        // previous expected path. On success, EditPathString is applied again when
                        // the value still lacks a trailing backslash.
                        if (PathExistCheck(PrevGridValue.ExpectedPath,
                                ((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value.ToString()))
                        {
                            PrevGridValue.EditExpectedPath = true;
                            if (!((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value.ToString().EndsWith("\\"))
                            {
                                ((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value =
                                    EditPathString(((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value
                                        .ToString());
                            }

                            // The other path rows are synced only when the grid has 17 or 18 rows.
                            // With any other count, only ExpectedPath is stored and flag is set.
                            // In the 17/18 case, each related row that shows the "varies" text is
                            // left alone.
                            if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                            {
                                if (!((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString().Trim()
                                        .Equals(m_ResourceManager.GetString("varies")))
                                {
                                    // text3 is the base folder for the relative path. If the
                                    // relative row is blank, the previous expected path is used
                                    // instead. If text3 ends up blank, the relative row is left
                                    // unchanged.
                                    string text3 = string.Empty;
                                    if (!((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString().Trim()
                                            .Equals(string.Empty))
                                    {
                                        // FileInfo.FullName resolves a relative path against the
                                        // process current directory. The current directory is
                                        // therefore switched to strBrowsedFiledPath for the lookup
                                        // and then set back to strOrginalCurrentDirectory. The
                                        // order of these three calls matters.
                                        SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                        text3 = new FileInfo(((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value
                                            .ToString()).FullName;
                                        SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
                                    }
                                    else
                                    {
                                        text3 = PrevGridValue.ExpectedPath;
                                    }

                                    if (!text3.Trim().Equals(string.Empty))
                                    {
                                        // 260 is the Windows MAX_PATH length, the minimum output
                                        // buffer size that PathRelativePathTo requires.
                                        StringBuilder stringBuilder = new StringBuilder(260);
                                        // text4 is the new expected path passed through
                                        // EditPathString and then PathStringExist. When that gives
                                        // an empty string, a single backslash or a double
                                        // backslash, the raw cell value is used instead.
                                        string text4 =
                                            PathStringExist(
                                                EditPathString(
                                                    ((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value
                                                        .ToString()));
                                        // This fallback keeps the relative-path step from
                                        // comparing against a bare separator when PathStringExist
                                        // finds nothing usable in the new path.
                                        if (text4.Equals(string.Empty) || text4.Equals("\\") || text4.Equals("\\\\"))
                                        {
                                            text4 = ((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value
                                                .ToString();
                                        }

                                        // A nonzero return means a relative path from text3 to
                                        // text4 exists; this first call uses upper-cased copies
                                        // only as a test. If the call fails, for example because
                                        // the paths are on different drives, the same
                                        // browsed-folder tests below are tried, and if neither
                                        // matches, the relative row is cleared.
                                        if (PathRelativePathTo(stringBuilder, text3.ToUpper(),
                                                FILE_ATTRIBUTE_NORMAL, text4.ToUpper(),
                                                FILE_ATTRIBUTE_NORMAL) != 0)
                                        {
                                            // When the new expected path equals the processed
                                            // browsed folder, the relative path is simply '.\' and
                                            // the shell result is not needed.
                                            if (text4.Equals(PathStringExist(
                                                    EditPathString(strBrowsedFiledPath))))
                                            {
                                                ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value =
                                                    ".\\";
                                            }
                                            else
                                            {
                                                // Replace swaps every occurrence of the processed
                                                // browsed folder for '.\'. Example: a browsed folder
                                                // of C:\Proj\ and text4 of C:\Proj\Sheets\ give
                                                // '.\Sheets\'.
                                                if (text4.Contains(PathStringExist(EditPathString(strBrowsedFiledPath))))
                                                {
                                                    ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value =
                                                        text4.Replace(
                                                            PathStringExist(EditPathString(strBrowsedFiledPath)), ".\\");
                                                }
                                                else
                                                {
                                                    // The call is repeated with the original casing so
                                                    // the stored relative path keeps the user's casing.
                                                    // The buffer filled by the upper-cased test call is
                                                    // overwritten here before it is read.
                                                    PathRelativePathTo(stringBuilder, text3,
                                                        FILE_ATTRIBUTE_NORMAL, text4,
                                                        FILE_ATTRIBUTE_NORMAL);
                                                    ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value =
                                                        EditPathString(stringBuilder.ToString());
                                                }
                                            }
                                        }
                                        else if (text4.Equals(PathStringExist(EditPathString(strBrowsedFiledPath))))
                                        {
                                            ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value =
                                                ".\\";
                                        }
                                        else if (text4.Contains(PathStringExist(EditPathString(strBrowsedFiledPath))))
                                        {
                                            ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value =
                                                text4.Replace(
                                                    PathStringExist(EditPathString(strBrowsedFiledPath)), ".\\");
                                        }
                                        else
                                        {
                                            ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value =
                                                string.Empty;
                                        }
                                    }
                                }

                                // The accepted expected path becomes the snapshot and is copied
                                // into the LocalPath and FullPath rows. The UNC, environment and
                                // special rows instead go through SamePathReturn, each with its
                                // own kind name.
                                PrevGridValue.ExpectedPath =
                                    ((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value.ToString();
                                ((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value =
                                    PrevGridValue.ExpectedPath;
                                ((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value =
                                    PrevGridValue.ExpectedPath;
                                // The "varies" text in UNCPath is kept unchanged. Any other UNC
                                // value is rebuilt by SamePathReturn from its current text and the
                                // new expected path.
                                if (!((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value.ToString().Trim()
                                    .Equals(m_ResourceManager.GetString("varies")))
                                {
                                    ((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value = SamePathReturn(
                                        ((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value.ToString(),
                                        PrevGridValue.ExpectedPath, "UNCPath");
                                }

                                if (!((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value.ToString().Trim()
                                    .Equals(m_ResourceManager.GetString("varies")))
                                {
                                    ((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value = SamePathReturn(
                                        ((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value.ToString(),
                                        PrevGridValue.ExpectedPath, "EnvironPath");
                                }

                                if (!((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value.ToString().Trim()
                                    .Equals(m_ResourceManager.GetString("varies")))
                                {
                                    ((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value = SamePathReturn(
                                        ((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value.ToString(),
                                        PrevGridValue.ExpectedPath, "SpecialPath");
                                }

                                // The null-conditional handles a null UNC cell. If the row is
                                // blank after SamePathReturn, it falls back to the plain expected
                                // path, so UNCPath is never left empty in a 17/18-row grid.
                                if (string.IsNullOrEmpty(((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value
                                    ?.ToString().Trim()))
                                {
                                    ((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value =
                                        PrevGridValue.ExpectedPath;
                                }
                            }

                            // flag and text are set for any expected path accepted by
                            // PathExistCheck, whether or not the related rows were synced above.
                            flag = true;
                            text = "ExpectedPath";
                        }
                        else
                        {
                            ((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value = PrevGridValue.ExpectedPath;
                        }
                    }
                }
                else if (dataRow.Index == RelativePath)
                {
                    // A null relative-path cell is ignored: nothing is validated, reverted or
                    // recorded.
                    if (dataRow.Cells[1].Value != null)
                    {
                        if (((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString().Trim()
                            .Equals(string.Empty))
                        {
                            // A blank value clears the relative path for the selected sheet and
                            // skips validation and SetExpectedPath.
                            SetEmptyStringToSelectedSheet("RelativePath");
                        }
                        else if ((((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString().Length <=
                                  1 &&
                                  !((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString().Contains(
                                      ".")) ||
                                 (!((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString()
                                      .Contains(".") &&
                                  !((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString()
                                      .Contains(":") &&
                                  !((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString()
                                      .StartsWith("\\\\")))
                        {
                            // The value is rejected when it is one character without a dot, or has
                            // no dot, no colon and no leading double backslash. Example: '.\'
                            // passes because of the dot, 'Sheets' fails. A rejected value is
                            // reverted to the previous value passed through EditPathString and
                            // PathStringExist, not to the raw previous text.
                            MessageBoxEx.Show(this, m_ResourceManager.GetString("ValidPath"),
                                m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                            ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value = PathStringExist(
                                EditPathString(PrevGridValue.RelativePath));
                        }
                        else
                        {
                            ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value = EditPathString(
                                ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString());
                            // When PathExistCheck accepts the normalised value, it is normalised
                            // once more and SetExpectedPath receives every row index. When it
                            // rejects the value, the row reverts to the raw
                            // PrevGridValue.RelativePath.
                            if (PathExistCheck(PrevGridValue.RelativePath,
                                    ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString()))
                            {
                                ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value =
                                    EditPathString(((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value
                                        .ToString());
                                // SetExpectedPath runs only after the relative row holds its final
                                // normalised text, so it reads the accepted value and not the
                                // user's raw input.
                                SetExpectedPath(ExpectedPath, RelativePath, FullPath, UNCPath, LocalPath, SpecialPath,
                                    EnvironPath, FileName, Layout);
                                flag = true;
                                text = "RelativePath";
                            }
                            else
                            {
                                ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value =
                                    PrevGridValue.RelativePath;
                            }
                        }
                    }
                }
                else if (dataRow.Index == FullPath)
                {
                    // The full-path branch follows the same steps as the other absolute path rows:
                    // clear on blank, reject on shape, normalise, check, sync.
                    if (dataRow.Cells[1].Value != null)
                    {
                        if (((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value.ToString().Trim()
                            .Equals(string.Empty))
                        {
                            // A blank full path clears the property for the selected sheet and
                            // does not reach SetExpectedPath.
                            SetEmptyStringToSelectedSheet("FullPath");
                        }
                        else if (((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value.ToString().Length <= 1 ||
                                 (!((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value.ToString()
                                      .Contains(":") &&
                                  !((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value.ToString()
                                      .StartsWith("\\\\")))
                        {
                            // The shape rule matches ExpectedPath: one character, or neither a
                            // colon nor a leading double backslash. Example: 'X' and 'Projects'
                            // are rejected; 'D:\Out' passes.
                            MessageBoxEx.Show(this, m_ResourceManager.GetString("ValidPath"),
                                m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                            ((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value =
                                PathStringExist(EditPathString(PrevGridValue.FullPath));
                        }
                        else
                        {
                            // A value equal to the "varies" text is neither normalised nor
                            // checked. It stays in the cell with flag unset, so the rename step
                            // skips it.
                            if (!((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value.ToString().Trim()
                                    .Equals(m_ResourceManager.GetString("varies")))
                            {
                                ((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value =
                                    EditPathString(
                                        ((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value.ToString());
                                // On success SetExpectedPath receives all row indexes and FullPath
                                // is recorded as the change. On failure the raw previous full path
                                // is restored.
                                if (PathExistCheck(PrevGridValue.FullPath,
                                        ((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value.ToString()))
                                {
                                    ((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value =
                                        EditPathString(((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value
                                            .ToString());
                                    SetExpectedPath(ExpectedPath, RelativePath, FullPath, UNCPath, LocalPath,
                                        SpecialPath, EnvironPath,
                                        FileName, Layout);
                                    flag = true;
                                    text = "FullPath";
                                }
                                else
                                {
                                    ((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value =
                                        PrevGridValue.FullPath;
                                }
                            }
                        }
                    }
                }
                else if (dataRow.Index == UNCPath)
                {
                    // The UNC branch applies the same shape rule, so a mapped-drive path with a
                    // colon is accepted here as well as a path starting with two backslashes.
                    if (dataRow.Cells[1].Value != null)
                    {
                        if (((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value.ToString().Trim()
                            .Equals(string.Empty))
                        {
                            // A blank UNC path clears the property for the selected sheet; no
                            // other row changes.
                            SetEmptyStringToSelectedSheet("UNCPath");
                        }
                        else if (((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value.ToString().Length <= 1 ||
                                 (!((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value.ToString().Contains(":") &&
                                  !((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value.ToString()
                                      .StartsWith("\\\\")))
                        {
                            // A rejected UNC value is restored from the normalised previous value
                            // after the message is shown.
                            MessageBoxEx.Show(this, m_ResourceManager.GetString("ValidPath"),
                                m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                            ((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value =
                                PathStringExist(EditPathString(PrevGridValue.UNCPath));
                        }
                        else
                        {
                            ((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value =
                                EditPathString(((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value.ToString());
                            // On success the UNC path is normalised again, SetExpectedPath
                            // receives all row indexes and UNCPath is recorded as the change.
                            if (PathExistCheck(PrevGridValue.UNCPath,
                                    ((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value.ToString()))
                            {
                                ((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value =
                                    EditPathString(((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value
                                        .ToString());
                                SetExpectedPath(ExpectedPath, RelativePath, FullPath, UNCPath, LocalPath, SpecialPath,
                                    EnvironPath, FileName, Layout);
                                flag = true;
                                text = "UNCPath";
                            }
                            else
                            {
                                ((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value = PrevGridValue.UNCPath;
                            }
                        }
                    }
                }
                else if (dataRow.Index == LocalPath)
                {
                    // The local-path branch uses the same shape rule as the other absolute path
                    // rows.
                    if (dataRow.Cells[1].Value != null)
                    {
                        if (((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value.ToString().Trim()
                            .Equals(string.Empty))
                        {
                            // A blank local path clears the property for the selected sheet and
                            // skips validation.
                            SetEmptyStringToSelectedSheet("LocalPath");
                        }
                        else if (((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value.ToString().Length <= 1 ||
                                 (!((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value.ToString()
                                      .Contains(":") &&
                                  !((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value.ToString()
                                      .StartsWith("\\\\")))
                        {
                            // A rejected value gets a ValidPath message and is reverted to the
                            // normalised previous local path.
                            MessageBoxEx.Show(this, m_ResourceManager.GetString("ValidPath"),
                                m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                            ((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value = PathStringExist(
                                EditPathString(PrevGridValue.LocalPath));
                        }
                        else
                        {
                            ((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value = EditPathString(
                                ((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value.ToString());
                            // Unlike the other path rows, an accepted local path does not call
                            // SetExpectedPath; only flag and text are set, so the other rows are
                            // updated only by SetFoundPathValue and the rename step.
                            if (PathExistCheck(PrevGridValue.LocalPath,
                                    ((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value.ToString()))
                            {
                                ((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value =
                                    EditPathString(((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value
                                        .ToString());
                                flag = true;
                                text = "LocalPath";
                            }
                            else
                            {
                                ((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value =
                                    PrevGridValue.LocalPath;
                            }
                        }
                    }
                }
                else if (dataRow.Index == SpecialPath)
                {
                    // The special-path branch mirrors the UNC branch, including the call to
                    // SetExpectedPath on success.
                    if (dataRow.Cells[1].Value != null)
                    {
                        if (((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value.ToString().Trim()
                            .Equals(string.Empty))
                        {
                            // A blank special path clears the property for the selected sheet.
                            SetEmptyStringToSelectedSheet("SpecialPath");
                        }
                        else if (((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value.ToString().Length <=
                                     1 ||
                                 (!((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value.ToString()
                                      .Contains(":") &&
                                  !((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value.ToString()
                                      .StartsWith("\\\\")))
                        {
                            // A value that fails the colon or double-backslash rule gets a
                            // ValidPath message and is reverted to the normalised previous special
                            // path.
                            MessageBoxEx.Show(this, m_ResourceManager.GetString("ValidPath"),
                                m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                            ((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value = PathStringExist(
                                EditPathString(PrevGridValue.SpecialPath));
                        }
                        else
                        {
                            ((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value = EditPathString(
                                ((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value.ToString());
                            // When PathExistCheck accepts the value, it is normalised again and
                            // SetExpectedPath receives all row indexes. When it rejects it, the
                            // raw PrevGridValue.SpecialPath is restored.
                            if (PathExistCheck(PrevGridValue.SpecialPath,
                                    ((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value.ToString()))
                            {
                                ((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value =
                                    EditPathString(((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value
                                        .ToString());
                                SetExpectedPath(ExpectedPath, RelativePath, FullPath, UNCPath, LocalPath, SpecialPath,
                                    EnvironPath, FileName, Layout);
                                flag = true;
                                text = "SpecialPath";
                            }
                            else
                            {
                                ((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value =
                                    PrevGridValue.SpecialPath;
                            }
                        }
                    }
                }
                else if (dataRow.Index == EnvironPath && dataRow.Cells[1].Value != null)
                {
                    // The null check sits in the branch condition here, so a null environment-path
                    // cell matches no branch and goes straight to the shared steps below.
                    if (((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value.ToString().Trim()
                        .Equals(string.Empty))
                    {
                        SetEmptyStringToSelectedSheet("EnvironPath");
                    }
                    else if (((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value.ToString().Length <= 1 ||
                             (!((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value.ToString().Contains(":") &&
                              !((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value.ToString()
                                  .StartsWith("\\\\")))
                    {
                        // A rejected environment path gets a ValidPath message and is reverted to
                        // the normalised previous value.
                        MessageBoxEx.Show(this, m_ResourceManager.GetString("ValidPath"),
                            m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        ((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value = PathStringExist(
                            EditPathString(PrevGridValue.EnvironPath));
                    }
                    else
                    {
                        ((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value =
                            EditPathString(((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value.ToString());
                        // On success SetExpectedPath runs and EnvironPath is recorded as the
                        // change; on failure the raw previous value is restored.
                        if (PathExistCheck(PrevGridValue.EnvironPath,
                                ((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value.ToString()))
                        {
                            ((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value =
                                EditPathString(((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value
                                    .ToString());
                            SetExpectedPath(ExpectedPath, RelativePath, FullPath, UNCPath, LocalPath, SpecialPath,
                                EnvironPath, FileName, Layout);
                            flag = true;
                            text = "EnvironPath";
                        }
                        else
                        {
                            ((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value =
                                PrevGridValue.EnvironPath;
                        }
                    }
                }

                // SetFoundPathValue runs for every edited row except sheet number, title and
                // layout. This includes file-name edits and path edits that were rejected,
                // reverted or cleared above.
                if (dataRow.Index != 0 && dataRow.Index != 1 && dataRow.Index != Layout)
                {
                    SetFoundPathValue(ExpectedPath, RelativePath, FullPath, UNCPath, LocalPath, SpecialPath,
                        EnvironPath, FileName, Layout);
                }

                // The rename feature is switched by a per-user registry value. If the key is
                // missing, rename is off. A missing value reaches Convert.ToBoolean as null, which
                // returns false, so it also leaves files untouched even after an accepted edit.
                registryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\ReNameActualFile");
                if (flag && registryKey != null &&
                    Convert.ToBoolean(registryKey.GetValue("bReNameActualFile")))
                {
                    // A new clsCurrentGridValue is built from the grid after all normalisation
                    // above, so it holds the final cell text, not the user's raw input.
                    CurrentGridValue = new clsCurrentGridValue();
                    CurrentGridValue.FileName = ((CellRow)gridControl1.DataRows[FileName]).Cells[1].Value.ToString();
                    CurrentGridValue.ExpectedPath =
                        ((CellRow)gridControl1.DataRows[ExpectedPath]).Cells[1].Value.ToString();
                    // With 17 or 18 rows, the row just after ExpectedPath is read as the found
                    // path and every path row is captured. With any other count, only FileName and
                    // ExpectedPath are set.
                    if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                    {
                        CurrentGridValue.FoundPath = ((CellRow)gridControl1.DataRows[ExpectedPath + 1]).Cells[1].Value
                            .ToString();
                        CurrentGridValue.RelativePath =
                            ((CellRow)gridControl1.DataRows[RelativePath]).Cells[1].Value.ToString();
                        CurrentGridValue.FullPath = ((CellRow)gridControl1.DataRows[FullPath]).Cells[1].Value
                            .ToString();
                        CurrentGridValue.UNCPath = ((CellRow)gridControl1.DataRows[UNCPath]).Cells[1].Value.ToString();
                        CurrentGridValue.LocalPath =
                            ((CellRow)gridControl1.DataRows[LocalPath]).Cells[1].Value.ToString();
                        CurrentGridValue.SpecialPath = ((CellRow)gridControl1.DataRows[SpecialPath]).Cells[1].Value
                            .ToString();
                        CurrentGridValue.EnvironPath = ((CellRow)gridControl1.DataRows[EnvironPath]).Cells[1].Value
                            .ToString();
                        CurrentGridValue.FileName = ((CellRow)gridControl1.DataRows[FileName]).Cells[1].Value.ToString();
                    }

                    // text tells ChangeFileNameOfDwg which row caused the change; the path row
                    // indexes are passed along with the captured values.
                    ChangeFileNameOfDwg(CurrentGridValue, text, ExpectedPath, RelativePath, FullPath, UNCPath,
                        LocalPath, SpecialPath, EnvironPath, FileName);
                }

                // Reattaching here completes the pairing with the detach at the start; the handler
                // is subscribed again exactly once on the normal path.
                dataRowTemplate1.CellValueChanged += dataRowTemplate1_CellValueChanged;
                WaitCursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // The handler is reattached and the cursor reset before logging, so the grid keeps
                // responding even when an edit fails partway. The full exception text is logged
                // and then shown to the user.
                dataRowTemplate1.CellValueChanged += dataRowTemplate1_CellValueChanged;
                WaitCursor.Current = Cursors.Default;
                ClsLogError.TrackAutoChart("SSMPropEditor->CallGridValueChange(): ",
                    ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
                MessageBoxEx.Show(this, ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // This runs after the try block, both on normal completion and after a caught
            // exception, but not after the early returns. Only a selected node with image index 14
            // gets the tooltip, whose status line reports the file as missing.
            if (advTree1.SelectedNode != null && advTree1.SelectedNode.ImageIndex == 14)
            {
                // The sheet label is the title alone when the number is blank, the number alone
                // when the title is blank, and otherwise 'number - title'. Example: A-101 and
                // Ground Floor give 'A-101 - Ground Floor'.
                string text7 = string.Empty;
                if (string.IsNullOrEmpty(((CellRow)gridControl1.DataRows[0]).Cells[1].Value.ToString()) ||
                    string.IsNullOrWhiteSpace(((CellRow)gridControl1.DataRows[0]).Cells[1].Value.ToString()))
                {
                    text7 = ((CellRow)gridControl1.DataRows[1]).Cells[1].Value.ToString();
                }
                else if (string.IsNullOrEmpty(((CellRow)gridControl1.DataRows[1]).Cells[1].Value.ToString()) ||
                         string.IsNullOrWhiteSpace(((CellRow)gridControl1.DataRows[1]).Cells[1].Value.ToString()))
                {
                    text7 = ((CellRow)gridControl1.DataRows[0]).Cells[1].Value.ToString();
                }
                else
                {
                    text7 = ((CellRow)gridControl1.DataRows[0]).Cells[1].Value.ToString() + " - " +
                            ((CellRow)gridControl1.DataRows[1]).Cells[1].Value.ToString();
                }

                // Row 2 supplies the description, and the row just after ExpectedPath supplies the
                // location, the same row read as FoundPath above. All labels come from the
                // resource manager.
                string data = m_ResourceManager.GetString("Status") + " : " +
                              m_ResourceManager.GetString("File is Missing") + "\n" +
                              m_ResourceManager.GetString("Sheet") + ": " + text7 + "\n" +
                              m_ResourceManager.GetString("description") + ": " +
                              ((CellRow)gridControl1.DataRows[2]).Cells[1].Value.ToString() + "\n\n" +
                              m_ResourceManager.GetString("FileName") + ": " +
                              ((CellRow)gridControl1.DataRows[FileName]).Cells[1].Value.ToString() + "\n" +
                              m_ResourceManager.GetString("Location") + ": " +
                              ((CellRow)gridControl1.DataRows[ExpectedPath + 1]).Cells[1].Value.ToString();
                // The tooltip text is cached for the node and for its selected cell, when there is
                // one, through the cache helpers.
                CacheTooltipForNode(advTree1.SelectedNode, data);
                if (advTree1.SelectedNode.SelectedCell != null)
                {
                    CacheTooltipForCell(advTree1.SelectedNode.SelectedCell, data);
                }

                // The node's and cell's own Tooltip properties are then cleared, so neither
                // carries tooltip text of its own once the cached text is stored.
                if (!string.IsNullOrEmpty(advTree1.SelectedNode.Tooltip))
                {
                    advTree1.SelectedNode.Tooltip = string.Empty;
                }

                if (advTree1.SelectedNode.SelectedCell != null &&
                    !string.IsNullOrEmpty(advTree1.SelectedNode.SelectedCell.Tooltip))
                {
                    advTree1.SelectedNode.SelectedCell.Tooltip = string.Empty;
                }
            }
        }
    }
}
