/*
 * Lays out, navigates and closes the sheet set property editor form. Grid resize and panel expand
 * events restack the expandable panels at the top. The sheet set custom property panel fills the
 * leftover space only while its host panel shows no vertical scroll bar, and expand events store
 * each panel's expanded state. A column width handler stretches one grid column over the free grid
 * width, and a current-column handler moves Tab focus to the next editable Value cell. On closing,
 * the temp XML and the sheet set XML are compared by their AcSmProp content to decide whether to
 * prompt for saving, and then the temp file, lock stream, dbl file and tooltip window are
 * released.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Schema;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;
using System.Text;
using AutoCADAutomation.All_Classes;
namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        /// <summary>
        /// Reruns the docking pass each time the sheet custom property grid resizes. The four upper
        /// panels are forced to Top so they stack. The sheet set custom property panel then gets
        /// Top or Fill depending on scrolling, and falls back to Top if Fill gives it no height.
        /// </summary>
        private void gridSheetCustomProp_Resize(object sender, EventArgs e)
        {
            try
            {
                //To resolve expanding error in non Max mode
                expPanelSheetSet.Dock = DockStyle.Top;
                expPanelProjectControl.Dock = DockStyle.Top;
                expPanelSheetCustomProp.Dock = DockStyle.Top;
                expPanelSheetCreation.Dock = DockStyle.Top;
                // Column stretching is skipped while advTree1 has no nodes.
                if (advTree1.Nodes.Count > 0)
                {
                    ExpandLastColumnSheetShetRegion();
                }
                // With a vertical scroll bar the panels are laid out by their own heights, so the
                // custom property panel is docked Top; without one it is set to Fill to take
                // whatever space the upper panels leave.
                if (panelSheetSetProp.VerticalScroll.Visible)
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Top;
                }
                else
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Fill;
                }
                // A Fill panel gets only the remaining space and can end up zero high when the
                // upper panels use it all; docking it back to Top restores its own height.
                if (expPanelSheetSetCustomProp.Height == 0)
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Top;
                }
            }
            catch (Exception ex)
            {
                // The error is shown and logged with source, message and stack trace, and is not
                // rethrown, so a failed pass leaves the docking as far as it got.
                MessageBoxEx.Show("Error Occured: gridSheetCustomProp_Resize() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->gridSheetCustomProp_Resize(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Runs the same docking pass as gridSheetCustomProp_Resize for the sheet set custom
        /// property grid; the two handlers must be changed together to keep the layout consistent.
        /// </summary>
        private void gridSheetSetCustomProp_Resize(object sender, EventArgs e)
        {
            try
            {
                //To resolve expanding error in non Max mode
                expPanelSheetSet.Dock = DockStyle.Top;
                expPanelProjectControl.Dock = DockStyle.Top;
                expPanelSheetCustomProp.Dock = DockStyle.Top;
                expPanelSheetCreation.Dock = DockStyle.Top;

                if (advTree1.Nodes.Count > 0)
                {
                    ExpandLastColumnSheetShetRegion();
                }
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
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: gridSheetSetCustomProp_Resize() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->gridSheetSetCustomProp_Resize(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Shows the subset label, stacks the upper panels at the top and stretches the last column
        /// of gridSubsetProperties through the generic helper when the tree has nodes. It then
        /// hides WindowsPanelSheetSetProp. Unlike the sheet set grid handlers, it leaves the
        /// docking of the sheet set custom property panel alone.
        /// </summary>
        private void gridSubsetProperties_Resize(object sender, EventArgs e)
        {
            try
            {
                lblSubsetProperties.Visible = true;

                //To resolve expanding error in non Max mode
                expPanelSheetSet.Dock = DockStyle.Top;
                expPanelProjectControl.Dock = DockStyle.Top;
                expPanelSheetCustomProp.Dock = DockStyle.Top;
                expPanelSheetCreation.Dock = DockStyle.Top;

                if (advTree1.Nodes.Count > 0)
                {
                    ExpandLastColumnGeneric(gridSubsetProperties);
                }

                // The panel is hidden on every resize of the subset grid, so showing it elsewhere
                // lasts only until this grid resizes again.
                WindowsPanelSheetSetProp.Visible = false;
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: gridSubsetProperties_Resize() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->gridSubsetProperties_Resize(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Widens the column at visible index 1 to fill the grid width left after the other visible
        /// columns, group side margins, row selector pane, fixed column splitter and extramargin.
        /// Example: a 600 wide grid with other columns of 150 and 100, one group margin of 10, a
        /// selector of 20 and a splitter of 5 leaves 315; if 315 minus extramargin is positive, the
        /// column gets that width. Handlers are detached first so setting Width here does not
        /// re-enter this method.
        /// </summary>
        private void column_SheetSetPropertiesGridWidthChanged(object sender, EventArgs e)
        {
            try
            {
                DataBoundColumn dataBoundColumn = null;
                // A sender that is not a DataBoundColumn makes the cast throw; the method then
                // returns before any handler is detached.
                try
                {
                    dataBoundColumn = (DataBoundColumn)sender;
                }
                catch (Exception)
                {
                    return;
                }
                int width = dataBoundColumn.GridControl.Size.Width;
                int visibleIndex = 0;
                // Finds the target column and detaches this handler from every column.
                // visibleIndex stays 0 when no visible column sits at index 1; no width is then
                // changed, but the handlers are still reattached below.
                foreach (Column item in dataBoundColumn.GridControl.Columns)
                {
                    if (((GridElement)(object)item).Visible && item.VisibleIndex == 1)
                    {
                        visibleIndex = item.VisibleIndex;
                    }
                    item.WidthChanged -= new EventHandler(column_SheetSetPropertiesGridWidthChanged);
                }
                if (visibleIndex != 0)
                {
                    // Only the column at visible index 1 is stretched; the column at index 0
                    // counts as an ordinary column and is subtracted.
                    Column columnAtVisibleIndex = dataBoundColumn.GridControl.Columns.GetColumnAtVisibleIndex(visibleIndex);
                    foreach (Column item2 in dataBoundColumn.GridControl.Columns)
                    {
                        if (((GridElement)(object)item2).Visible && item2 != columnAtVisibleIndex)
                        {
                            width -= item2.Width;
                        }
                    }
                    // One side margin is taken off per group template, so each grouping level
                    // narrows the stretched column.
                    foreach (Xceed.Grid.Group item3 in dataBoundColumn.GridControl.GroupTemplates)
                    {
                        width -= item3.SideMargin.Width;
                    }
                    width -= dataBoundColumn.GridControl.RowSelectorPane.Width;
                    width -= dataBoundColumn.GridControl.FixedColumnSplitter.Width;
                    try
                    {
                        // A result of zero or less leaves the column at its current width. Any
                        // exception from setting the width is swallowed so the handlers below are
                        // still reattached.
                        if (width - extramargin > 0)
                        {
                            columnAtVisibleIndex.MinWidth = 20;
                            columnAtVisibleIndex.Width = width - extramargin;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Every column except the one at visible index 2 gets the handler back. Because
                // the first loop detached all columns, the column at index 2 is left without it
                // after this runs.
                foreach (Column item4 in dataBoundColumn.GridControl.Columns)
                {
                    if (item4.VisibleIndex != 2)
                    {
                        item4.WidthChanged += new EventHandler(column_SheetSetPropertiesGridWidthChanged);
                    }
                }
                // Column widths are handed to setGridColumnWith only when bSaveGridWidth is set,
                // after stretching has finished.
                if (bSaveGridWidth)
                {
                    setGridColumnWith(dataBoundColumn.GridControl);
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: column_SheetSetPropertiesGridWidthChanged() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->column_SheetSetPropertiesGridWidthChanged(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }
        /// <summary>
        /// While bTABMovement is set, landing on the Property cell of a three-cell row moves focus
        /// to the Value cell of the next row whose Value cell is editable and opens it for editing.
        /// Column names come from the PropertyStr and ValueStr resources, so they follow the
        /// resource strings, not fixed text. Example: on row 1 of five rows with row 2 read-only,
        /// rows 3 and 4 are checked in turn.
        /// </summary>
        private void gridControl1_CurrentColumnChanged(object sender, EventArgs e)
        {
            try
            {
                if (bTABMovement)
                {
                    GridControl gridControl = (GridControl)sender;
                    DataRow dataRow = (DataRow)((GridControl)sender).CurrentRow;
                    DataRowList dataRows = (gridControl).DataRows;
                    // A current row that is not a DataRow makes the cast above throw, and the
                    // catch below reports it. Otherwise, only rows with exactly three cells and a
                    // current cell named by PropertyStr go on to the search.
                    if ((gridControl).DataRows.Count > 0 && ((CellRow)dataRow).Cells.Count == 3 && gridControl.CurrentCell.FieldName == m_ResourceManager.GetString("PropertyStr") && dataRows != null && (dataRows).Count > 0)
                    {
                        for (int i = 0; i < (dataRows).Count; i++)
                        {
                            // The current row's position is found by comparing row references, not
                            // values.
                            if (dataRow == (DataRow)(dataRows)[i])
                            {
                                // Setting i to -1 makes i + 1 point at the first row, so Tab from
                                // the last row wraps to the top.
                                if (i == (dataRows).Count - 1)
                                {
                                    i = -1;
                                }
                                if (!((CellRow)(dataRows)[i + 1]).Cells[m_ResourceManager.GetString("ValueStr")].ReadOnly)
                                {
                                    gridControl.CurrentRow = (dataRows)[i + 1];
                                    gridControl.CurrentCell = ((CellRow)(dataRows)[i + 1]).Cells[m_ResourceManager.GetString("ValueStr")];
                                    gridControl.CurrentCell.EnterEdit();
                                    break;
                                }
                                // The search past the next row runs only to the end of the list
                                // and does not wrap. If no editable Value cell is found, the
                                // current cell stays where it is, and the scan ends with the
                                // current row.
                                for (int j = i + 2; j < (dataRows).Count; j++)
                                {
                                    if (!((CellRow)(dataRows)[j]).Cells[m_ResourceManager.GetString("ValueStr")].ReadOnly)
                                    {
                                        gridControl.CurrentRow = (dataRows)[j];
                                        gridControl.CurrentCell = ((CellRow)(dataRows)[j]).Cells[m_ResourceManager.GetString("ValueStr")];
                                        gridControl.CurrentCell.EnterEdit();
                                        break;
                                    }
                                }
                                // The outer loop stops once the current row has been handled,
                                // whether or not a target cell was found.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and logged; focus stays wherever the failed step left it.
                MessageBoxEx.Show("Error Occured: gridControl1_CurrentColumnChanged() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->gridControl1_CurrentColumnChanged(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Excludes specific elements from the XML document that should not be considered during save operations.
        /// These elements include file references, block record references, and properties with special names.
        /// </summary>
        /// <param name="xml">The XML element to filter</param>
        private static void ExcludeElements(XElement xml)
        {
            // Remove specific properties that should not be considered for saving
            xml.Descendants("AcSmProp")
                .Where(prop =>
                    (string)prop.Attribute("propname") == "DbFingerPrint" ||
                    (string)prop.Attribute("propname") == "FileRevision" ||
                    (string)prop.Attribute("propname") == "AcDbHandle" ||
                    string.IsNullOrEmpty((string)prop))
                .Remove();

            // Remove file references that shouldn't be considered for saving
            xml.Descendants("AcSmFileReference").Remove();
            // Both reference element types are removed together with everything inside them, so
            // any AcSmProp nested in them also drops out of the later comparison.
            xml.Descendants("AcSmAcDbBlockRecordReference").Remove();
        }

        /// <summary>
        /// Filters XML document to only include AcSmProp elements that matter for save operations
        /// </summary>
        /// <param name="xml">The XML element to filter</param>
        /// <returns>A filtered XElement containing only the relevant AcSmProp elements</returns>
        private static XElement FilterAcSmPropElements(XElement xml)
        {
            // Deep-copies every remaining AcSmProp in document order under one FilteredXml root,
            // so the surrounding structure no longer matters. Property order and attribute order
            // still affect DeepEquals. An AcSmProp nested in another appears both inside its
            // parent's copy and on its own.
            return new XElement("FilteredXml",
                xml.Descendants("AcSmProp").Select(prop => new XElement(prop))
            );
        }

        /// <summary>
        /// When a sheet set path is set, a user close first writes the grid values, then compares
        /// the temp and sheet set XML by property content. If they differ and the grids are
        /// editable, it asks whether to save; Cancel or no answer keeps the form open. Afterwards
        /// it deletes temp data, closes the lock stream, deletes the dbl file and, when
        /// isDSTFromCloud is true, starts the unlock action. Registry settings are saved last, and
        /// the tooltip window is disposed on every path.
        /// </summary>
        private void SSMPropEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                GC.Collect();
                // isClosing is cleared only at the end of the try block, so it stays true if an
                // exception or an early return skips that step.
                isClosing = true;

                // All file work depends on xmlpath holding a path; without one, only the registry
                // settings are saved.
                if (xmlpath != null && xmlpath != string.Empty)
                {
                    // Only a close started by the user writes current values first; closes for
                    // other reasons, such as a shutdown or an exit from code, compare the files as
                    // they are.
                    if (e.CloseReason == CloseReason.UserClosing)
                    {
                        //To resolve issue: when clicking X>SSM window shows verbose copy content
                        SaveAllProperties(false);
                    }

                    //Check if there are changes in the XML
                    if (!string.IsNullOrWhiteSpace(xmltemppath) && System.IO.File.Exists(xmltemppath) && System.IO.File.Exists(xmlpath) && !string.IsNullOrWhiteSpace(xmlpath))
                    {
                        // A file removed between the Exists checks and these loads throws
                        // FileNotFoundException. The catch below warns about it, and the rest of
                        // the cleanup in this block is skipped.
                        XElement newElement = XElement.Load(xmltemppath);
                        XElement oldElement = XElement.Load(xmlpath);

                        // Exclude elements from new XML
                        ExcludeElements(newElement);

                        // Exclude elements from old XML
                        ExcludeElements(oldElement);

                        // Filter XML documents to only include AcSmProp elements that matter for save operations
                        XElement newFiltered = FilterAcSmPropElements(newElement);
                        XElement oldFiltered = FilterAcSmPropElements(oldElement);

                        // Any difference in AcSmProp content or order left after exclusion counts
                        // as a change.
                        if (!XNode.DeepEquals(newFiltered, oldFiltered))
                        {
                            // The prompt appears only when regOK is set and all seven grids are
                            // writable; otherwise no question is asked, but bSave and the sort
                            // state are still reset below.
                            if (regOK)
                            {
                                if (!gridSheetSetProp.ReadOnly && !gridProjectControl.ReadOnly && !gridSheetCustomProp.ReadOnly && !gridSheetCreation.ReadOnly && !gridSheetSetCustomProp.ReadOnly && !gridControl1.ReadOnly && !gridControl2.ReadOnly)
                                {
                                    DialogResult dialogResult = DialogResult.None;
                                    // Cancel is the default button, so pressing Enter in this
                                    // dialog keeps the form open.
                                    dialogResult = MessageBoxEx.Show(m_ResourceManager.GetString("SaveChangesSS") + " \"" + strSheetSetName + "\"?", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
                                    if (dialogResult == DialogResult.Yes)
                                    {
                                        //Verify that the sheet set grid has a value for layout name.
                                        bool isEmpty = CheckIsLayoutNameEmpty();

                                        //If the cancel button is IsEnabled and the Layout Name is empty
                                        // should redirect and focus on the layout name property.
                                        if (isEmpty && BtnCancel.Enabled)
                                        {
                                            // With an empty layout name and BtnCancel enabled, the
                                            // method returns without setting e.Cancel. Temp file
                                            // deletion, lock release and the registry save below
                                            // are skipped on this path.
                                            BtnCancel_Click(sender, e);

                                            //Exits the method so now the user can go in and enter the correct layout name.
                                            return;
                                        }
                                        else
                                        {
                                            //Everything is ok so proceed with the saving operation.
                                            IsInProcess = false;
                                            // IsInProcess is cleared so the save handler can run
                                            // and is set to true afterwards, whatever its value
                                            // was before.
                                            btnSaveQAT_Click(btnSaveQAT, EventArgs.Empty);
                                            IsInProcess = true;
                                        }
                                    }
                                    else if (dialogResult == DialogResult.Cancel)
                                    {
                                        // e.Cancel keeps the form open. The early return also
                                        // leaves the temp file, lock stream and dbl file in place
                                        // so editing can continue; the finally block still
                                        // disposes the tooltip window.
                                        e.Cancel = true;
                                        bSave = false;
                                        return;
                                    }
                                    else if (dialogResult == DialogResult.None)
                                    {
                                        // A dialog closed without a choice is handled the same as
                                        // Cancel.
                                        e.Cancel = true;
                                        bSave = false;
                                        return;
                                    }
                                    else if (dialogResult == DialogResult.No)
                                    {
                                        // Choosing No copies the temp XML over the sheet set XML
                                        // and then deletes the temp file. A failed copy is
                                        // ignored, and the temp file is still deleted.
                                        bSave = false;
                                        if ((System.IO.File.Exists(xmltemppath)))
                                        {
                                            try
                                            {
                                                System.IO.File.Copy(xmltemppath, xmlpath, true);
                                            }
                                            catch (Exception)
                                            {
                                                // Don't prevent application closure due to copy failure
                                            }

                                            // Always clean up temp file, regardless of copy success
                                            try
                                            {
                                                if ((System.IO.File.Exists(xmltemppath)))
                                                {
                                                    System.IO.File.Delete(xmltemppath);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // Don't block application closure due to temp file cleanup issues
                                            }
                                        }
                                    }
                                }
                            }
                            //To issue related to COPIED file 'custom properties' clearing, when no changes were made to the original SS after copying its custom properties
                            if (bSave)
                            {
                                // bSave is cleared whenever the files differed and no branch
                                // returned early, whether or not the prompt was shown.
                                bSave = false;
                            }
                            //To reset sorting state related changes and variables, when the group property is changed back to - None 
                            if (isChangedOrder)
                            {
                                // The sort order state is reset under the same conditions as
                                // bSave.
                                isChangedOrder = false;
                                sheetSort_Order_Style = string.Empty;
                            }
                        }
                    }

                    //To Delete temp XML file       
                    if (xmlpath != null && xmlpath != string.Empty && System.IO.File.Exists(xmlpath))
                    {
                        try
                        {
                            // Receives xmlpath, not xmltemppath, and runs whether or not a change
                            // was found; any exception is swallowed so closing continues.
                            DeleteTempXML(xmlpath);
                        }
                        catch
                        {
                            //No handling needed
                        }
                    }

                    //To Release the SS Lock
                    try
                    {
                        // The lock stream is closed after the temp data is handled; a failure here
                        // is ignored.
                        if (fstreamLock != null)
                        {
                            fstreamLock.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }

                    //To Delete dbl file (lock created while launching SSM Tool from AutoCAD or Vaut)
                    try
                    {
                        // The dbl file is deleted if it exists, and errors are ignored so closing
                        // goes on.
                        if (System.IO.File.Exists(dblpath))
                        {
                            System.IO.File.Delete(dblpath);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // The .dst path is dblpath with its extension replaced, for example Plans.dbl
                    // becomes Plans.dst; the same path goes to both isDSTFromCloud and
                    // LaunchDSTTool.
                    if (isDSTFromCloud(Path.ChangeExtension(dblpath, ".dst")))
                    {
                        LaunchDSTTool(Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Unlock");
                    }
                }
                //To Save current settings to registry
                SetCurrentSettingsToRegistry();
                // Registry settings are saved whether or not a sheet set path was set, but only on
                // paths that reach this point without returning or throwing.
                isClosing = false;
            }
            catch (System.IO.FileNotFoundException fnfEx)
            {
                // LOG: Temp file not found
                MessageBoxEx.Show("Unable to locate temporary file. The application will close without checking for unsaved changes.\n\nFile: " + fnfEx.FileName, "SSMPropEditor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The warning is shown and logged, and e.Cancel is left unset, so the form still
                // closes without comparing or cleaning up further.
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->SSMPropEditor_FormClosing(): FileNotFoundException", fnfEx.Source + " ==> " + fnfEx.Message + " ==> " + fnfEx.StackTrace + " ==> " + "END ");
            }
            catch (Exception ex)
            {
                // LOG: Unexpected errors during form closing
                MessageBoxEx.Show("Error occurred while closing the application.\n\nError: " + ex.Message + "\n\nThe application will now close. Please save your work before closing if this error persists.", "SSMPropEditor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any other error is shown and logged; the close is not cancelled.
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->SSMPropEditor_FormClosing(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
            finally
            {
                // Always clean up the tooltip window when the form closes
                try
                {
                    // The finally block also runs on the early returns that keep the form open, so
                    // the tooltip window is disposed even when closing is cancelled. The field is
                    // set to null so a later check finds no window.
                    HideSheetTooltipWindow();
                    if (sheetTooltipWindow != null)
                    {
                        sheetTooltipWindow.Dispose();
                        sheetTooltipWindow = null;
                    }
                }
                catch
                {
                    // No handling needed, already closing
                }
            }
        }

        /// <summary>
        /// Writes each schema validation message to the trace output and returns, so validation
        /// issues are only reported there.
        /// </summary>
        private void schemaSet_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            Trace.WriteLine(e.Exception.ToString());
        }

        /// <summary>
        /// Runs the shared docking pass when the sheet set panel is expanded or collapsed, then
        /// stores its expanded state. A failure to store the state is ignored, and the layout
        /// change still stands.
        /// </summary>
        private void expPanelSheetSet_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            //To resolve expanding error in non Max mode
            expPanelSheetSet.Dock = DockStyle.Top;
            expPanelProjectControl.Dock = DockStyle.Top;
            expPanelSheetCustomProp.Dock = DockStyle.Top;
            expPanelSheetCreation.Dock = DockStyle.Top;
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
            try
            {
                clsSaveSettingsToRegistry.SetSheetSetGridExpandedOrNot(expPanelSheetSet.Expanded);
            }
            catch
            {
                //Do not handle anything
            }
        }

        /// <summary>
        /// Same docking pass for the sheet creation panel; its expanded state is stored through
        /// SetSheetCreationGridExpandedOrNot.
        /// </summary>
        private void expPanelSheetCreation_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            //To resolve expanding error in non Max mode
            expPanelSheetSet.Dock = DockStyle.Top;
            expPanelProjectControl.Dock = DockStyle.Top;
            expPanelSheetCustomProp.Dock = DockStyle.Top;
            expPanelSheetCreation.Dock = DockStyle.Top;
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
            try
            {
                clsSaveSettingsToRegistry.SetSheetCreationGridExpandedOrNot(expPanelSheetCreation.Expanded);
            }
            catch
            {
                //Do not handle anything
            }
        }

        /// <summary>
        /// Same docking pass for the project control panel; its expanded state is stored through
        /// SetProjectControlGridExpandedOrNot.
        /// </summary>
        private void expPanelProjectControl_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            //To resolve expanding error in non Max mode
            expPanelSheetSet.Dock = DockStyle.Top;
            expPanelProjectControl.Dock = DockStyle.Top;
            expPanelSheetCustomProp.Dock = DockStyle.Top;
            expPanelSheetCreation.Dock = DockStyle.Top;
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
            try
            {
                clsSaveSettingsToRegistry.SetProjectControlGridExpandedOrNot(expPanelProjectControl.Expanded);
            }
            catch
            {
                //Do not handle anything
            }
        }

        /// <summary>
        /// Sizes the combo box drop-down to the form width minus grpLeft and an offset. The offset
        /// depends on whether the form is maximized, whether copy checkboxes are shown and whether
        /// the UI is German. Example: maximized at width 1200, grpLeft 300, checkboxes shown,
        /// English gives 1200 - 300 - 288 = 612. Every editor control is cast to WinComboBox, and
        /// no exception is caught here.
        /// </summary>
        private void CellEditorManager_SettingControlAppearance(object sender, CellEditorEventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                if (!chkShowCopyCheckboxes.Checked)
                {
                    btnCheckAll.Enabled = false;
                    btnUnCheckAll.Enabled = false;
                    // The "de" prefix matches any German culture name, such as de-DE or de-AT.
                    if (System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                    {
                        ((WinComboBox)e.Control).DropDownControl.Width = base.Width - grpLeft.Width - 213;
                    }
                    else
                    {
                        ((WinComboBox)e.Control).DropDownControl.Width = base.Width - grpLeft.Width - 169;
                    }
                }
                else
                {
                    // With checkboxes shown and openRO set, the check-all buttons keep whatever
                    // enabled state they already had.
                    if (!openRO)
                    {
                        btnCheckAll.Enabled = true;
                        btnUnCheckAll.Enabled = true;
                    }
                    if (System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                    {
                        ((WinComboBox)e.Control).DropDownControl.Width = base.Width - grpLeft.Width - 275;
                    }
                    else
                    {
                        ((WinComboBox)e.Control).DropDownControl.Width = base.Width - grpLeft.Width - 288;
                    }
                }
            }
            else
            {
                if (!chkShowCopyCheckboxes.Checked)
                {
                    btnCheckAll.Enabled = false;
                    btnUnCheckAll.Enabled = false;
                    if (System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                    {
                        ((WinComboBox)e.Control).DropDownControl.Width = base.Width - grpLeft.Width - 210;
                    }
                    else
                    {
                        ((WinComboBox)e.Control).DropDownControl.Width = base.Width - grpLeft.Width - 166;
                    }
                }
                else
                {
                    if (!openRO)
                    {
                        btnCheckAll.Enabled = true;
                        btnUnCheckAll.Enabled = true;
                    }
                    if (System.Globalization.CultureInfo.CurrentUICulture.ToString().StartsWith("de"))
                    {
                        ((WinComboBox)e.Control).DropDownControl.Width = base.Width - grpLeft.Width - 273;
                    }
                    else
                    {
                        ((WinComboBox)e.Control).DropDownControl.Width = base.Width - grpLeft.Width - 225;
                    }
                }
            }
            ((WinComboBox)e.Control).DropDownControl.Refresh();
        }

        /// <summary>
        /// Recomputes the sheet set property heights first, then runs the shared docking pass,
        /// realigns all five sheet set grids and stores the panel's expanded state.
        /// </summary>
        private void expPanelSheetCustomProp_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            SheetSetPropertiesHeightSet();
            //To resolve expanding error in non Max mode
            expPanelSheetSet.Dock = DockStyle.Top;
            expPanelProjectControl.Dock = DockStyle.Top;
            expPanelSheetCustomProp.Dock = DockStyle.Top;
            expPanelSheetCreation.Dock = DockStyle.Top;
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
            // Alignment is fixed after the docking changes, so it works on the final panel layout.
            GridResizeHelper.FixSheetSetGridAlignment(panelSheetSetProp, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp);
            try
            {
                clsSaveSettingsToRegistry.SetSheetCustomGridExpandedOrNot(expPanelSheetCustomProp.Expanded);
            }
            catch
            {
                //Do not handle anything
            }
        }

        /// <summary>
        /// Runs the shared docking pass and grid realignment for the sheet set custom property
        /// panel, then stores its expanded state; storage failures are ignored.
        /// </summary>
        private void expPanelSheetSetCustomProp_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            //To resolve expanding error in non Max mode
            expPanelSheetSet.Dock = DockStyle.Top;
            expPanelProjectControl.Dock = DockStyle.Top;
            expPanelSheetCustomProp.Dock = DockStyle.Top;
            expPanelSheetCreation.Dock = DockStyle.Top;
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
            GridResizeHelper.FixSheetSetGridAlignment(panelSheetSetProp, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp);
            try
            {
                clsSaveSettingsToRegistry.SetSheetSetCustomGridExpandedOrNot(expPanelSheetSetCustomProp.Expanded);
            }
            catch
            {
                //Do not handle anything
            }
        }
    }
}
