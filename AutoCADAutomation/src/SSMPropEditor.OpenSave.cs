/*
 * Handles the editor form's settings panel and its open, save and close commands for sheet set
 * files. Opening may first ask about unsaved edits through frmApplyAlert and then through a
 * Yes/No/Cancel box. After that it clears the grids and the tree, releases fstreamLock, deletes
 * dblpath, shows the file dialog and passes control to LoadFile. Saving applies any pending sheet
 * order, writes Doc to xmlpath with SaveXMLDoc and writes Doc.InnerXml to xmltemppath. That
 * xmltemppath copy is what a later "No" answer on open copies back over xmlpath, and closing
 * deletes both files. The handlers share bSave, the eight grid-leave flags, isChangedOrder and
 * sheetSort_Order_Style.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Xml.XPath;
using System.ComponentModel;
using System.Resources;
using System.IO;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.Connectivity.WSServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Microsoft.Win32;
using System.Security.Permissions;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Xceed.Grid;
using Xceed.Editors;
using System.Diagnostics;
using Xceed.Grid.Reporting;
using Ookii.Dialogs;
using DevComponents.DotNetBar.Controls;
using System.IO.Compression;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using AutoCADAutomation.All_Classes;
using System.Text;
using System.Linq;
using OfficeOpenXml;
using Xceed.Grid.Collections;
using File = System.IO.File;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        /// <summary>
        /// Hides the side panel and opens the settings dialog modally. When the dialog closes, it
        /// reads the dialog's results back into the recent-file buttons, tooltips, stored settings,
        /// tree tooltips and preview pane. Errors are shown and logged and never rethrown.
        /// </summary>
        private void sideNavOptions_Click(object sender, EventArgs e)
        {
            sideNav1.Visible = false;

            try
            {
                // These flags are reset before ShowDialog so the checks after it reflect only this
                // session; a true bRegDeleted left from an earlier visit would otherwise blank the
                // recent list again.
                frmSettings.bDefaultSettingsClicked = false;
                frmSettings.superTooltipFromSSM = superTooltipSSM2;
                frmSettings.bRegDeleted = false;

                // Update bSheetSetClosed based on whether group panel is visible
                bSheetSetClosed = !grpRight.Visible;

                frmSettings.ShowDialog(this);

                // When the dialog reports that the stored settings were removed, all nine
                // recent-file buttons are blanked before DisableEmptyRecButtons runs.
                if (frmSettings.bRegDeleted == true)
                {
                    btnRecent1.Text = string.Empty; btnRecent2.Text = string.Empty;
                    btnRecent3.Text = string.Empty; btnRecent4.Text = string.Empty;
                    btnRecent5.Text = string.Empty; btnRecent6.Text = string.Empty;
                    btnRecent7.Text = string.Empty; btnRecent8.Text = string.Empty;
                    btnRecent9.Text = string.Empty;
                    DisableEmptyRecButtons();
                }

                // Only the exact string "yes" enables tooltips; any other value, including empty,
                // disables them.
                if (frmSettings.strShowTooltips == "yes")
                {
                    superTooltipSSM2.Enabled = true;
                }
                else
                {
                    superTooltipSSM2.Enabled = false;
                }

                // An empty value is not written to the registry, even though the enabled state
                // above has already been switched off for it.
                if (frmSettings.strShowTooltips != string.Empty)
                {
                    clsSaveSettingsToRegistry.SetShowTooltipsCheckBox(frmSettings.strShowTooltips);
                }

                // Persist backup preference from Settings dialog so it is remembered next time
                clsSaveSettingsToRegistry.SetCreateBackupCheckBox(frmSettings.iBackFileType);

                // Apply SheetSet TreeView tooltip behavior
                bShowSheetSetTreeTooltip = frmSettings.bShowSheetSetTreeViewTooltips;
                RefreshTreeViewTooltips();

                if (frmSettings.bAdvanceCHKChanged == true)
                {
                    frmSettings.bAdvanceCHKChanged = false;
                }

                // Apply drawing preview visibility based on settings
                ApplyPreviewPaneVisibility(frmSettings.bViewDrawingPreview);
                
                // If preview is now visible, refresh it for the current selection
                if (frmSettings.bViewDrawingPreview)
                {
                    RefreshPreviewForCurrentSelection();
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() already includes the stack trace, so the box shows the full
                // failure while the log splits source, message and trace.
                MessageBoxEx.Show("Error Occured:sideNavOptions_Click() -> " + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->sideNavOptions_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Opens another sheet set. It first deals with unsaved edits, then resets the form's
        /// state, then asks for a file. LoadFile runs whether or not a file was picked.
        /// </summary>
        public void btnOpenQAT_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before anything else, so it stays true even when the open is cancelled or
                // aborted below.
                clsVaultIntegration.blnIsNewFile = true;
                labelStatus.Text = string.Empty;
                // The pending-edit alert is considered only when at least one of the eight grids
                // holds rows and at least one of the eight leave flags is set.
                if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0 || gridSheetSetProp.DataRows.Count > 0 || gridProjectControl.DataRows.Count > 0 || gridSheetCustomProp.DataRows.Count > 0 || gridSheetCreation.DataRows.Count > 0 || gridSheetSetCustomProp.DataRows.Count > 0 || gridSubsetProperties.DataRows.Count > 0)
                {
                    if (bFirstGridLeave == true || bSecondGridLeave == true || bSheetSetLeave == true || bProjControlLeave == true || bSheetCustomLeave == true || bSheetSetCustomLeave == true || bSheetcreationleave == true || bSubsetLeave == true)
                    {
                        // Held false while the alert and the save run and set back to true at the
                        // end of the block; the two BtnCancel returns below leave it false.
                        IsInProcess = false;
                        // The alert appears only when it is not suppressed and bReadOnlyAlertHide
                        // is false. With bDontShowAgain set, the else-if saves without asking.
                        // With bReadOnlyAlertHide set, neither branch runs and the leave flags
                        // stay set.
                        if (frmApplyAlert.bDontShowAgain == false && bReadOnlyAlertHide == false)
                        {
                            frmApplyAlert.ShowDialog();
                            bAlertShowed = true;
                            // Yes needs bYes true and bNo false. If both values are equal, neither
                            // branch runs and the leave flags remain set.
                            if (frmApplyAlert.bYes == true && frmApplyAlert.bNo == false)
                            {
                                // When CheckIsLayoutNameEmpty returns true and cancel is enabled,
                                // the cancel handler runs and the whole open stops before anything
                                // is cleared.
                                if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                                {
                                    BtnCancel_Click(new object(), new EventArgs());
                                    return;
                                }

                                // Passes false here, whereas the save button passes true.
                                SaveAllProperties(false);

                                bAlertShowed = true;
                                bFirstGridLeave = false;
                                bSecondGridLeave = false;
                                bSheetSetLeave = false;
                                bProjControlLeave = false;
                                bSheetCustomLeave = false;
                                bSubsetLeave = false;
                                bSheetcreationleave = false;
                                bSheetSetCustomLeave = false;
                            }
                            else if (frmApplyAlert.bYes == false && frmApplyAlert.bNo == true)
                            {
                                // Declining clears the leave flags without saving and resets
                                // bAlertShowed, so the edits are dropped by the clearing further
                                // down.
                                bAlertShowed = false;
                                bFirstGridLeave = false;
                                bSecondGridLeave = false;
                                bSheetSetLeave = false;
                                bProjControlLeave = false;
                                bSheetCustomLeave = false;
                                bSubsetLeave = false;
                                bSheetcreationleave = false;
                                bSheetSetCustomLeave = false;
                            }
                        }
                        else if (frmApplyAlert.bDontShowAgain == true && bReadOnlyAlertHide == false)
                        {
                            if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                            {
                                BtnCancel_Click(new object(), new EventArgs());
                                return;
                            }

                            SaveAllProperties(false);
                            bAlertShowed = true;
                            bFirstGridLeave = false;
                            bSecondGridLeave = false;
                            bSheetSetLeave = false;
                            bProjControlLeave = false;
                            bSheetCustomLeave = false;
                            bSubsetLeave = false;
                            bSheetSetCustomLeave = false;
                            bSheetcreationleave = false;
                        }
                        IsInProcess = true;
                    }
                }

                // Only asks to save when regOK and bSave are both true. Cancel leaves bSave set
                // and stops the open, so the unsaved edits are kept.
                if (regOK == true && bSave == true)
                {
                    // The prompt is the SaveChangesSS resource text followed by the sheet set name
                    // in quotes, with Yes as the default button.
                    DialogResult dlgResult = MessageBoxEx.Show(m_ResourceManager.GetString("SaveChangesSS") + " \"" + strSheetSetName + "\"?", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dlgResult == DialogResult.Yes)
                    {
                        if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                        {
                            BtnCancel_Click(sender, e);
                            return;
                        }
                        else
                        {
                            // Yes saves through the save button's handler, which also rewrites
                            // xmltemppath from Doc.
                            btnSaveQAT_Click(btnSaveQAT, System.EventArgs.Empty);
                        }
                    }
                    else if (dlgResult == DialogResult.No)
                    {
                        // On No, xmltemppath holds the XML written by the last save, so copying it
                        // over xmlpath discards edits made since then. If that file does not
                        // exist, nothing is restored.
                        if (File.Exists(xmltemppath))
                        {
                            bool replaceSucceeded = true;
                            try
                            {
                                try
                                {
                                    File.Copy(xmltemppath, xmlpath, true);
                                }
                                catch (Exception)
                                {
                                    replaceSucceeded = false;
                                }
                            }
                            finally
                            {
                                // The snapshot is deleted whether or not the copy worked, and a
                                // failed delete is ignored.
                                try
                                {
                                    if (File.Exists(xmltemppath))
                                    {
                                        File.Delete(xmltemppath);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // ConvertDSTTOXML runs only after a successful copy, so a failed copy
                            // leaves xmlpath as it was.
                            if (replaceSucceeded)
                            {
                                ConvertDSTTOXML(xmlpath, strfn);
                            }
                        }
                    }
                    else
                    {
                        // Cancel returns here, before bSave is cleared and before anything is
                        // reset.
                        return;
                    }
                }
                // Reached after Yes or No, or when regOK is false, so bSave is cleared in every
                // case that continues.
                if (bSave == true)
                {
                    bSave = false;
                }

                // Clear the grids and the tree after the save prompt above, so a reload starts
                // empty. Clearing failures are ignored.
                try
                {
                    gridSheetSetProp.DataRows.Clear();
                    gridProjectControl.DataRows.Clear();
                    gridSheetCustomProp.DataRows.Clear();
                    gridSheetCreation.DataRows.Clear();
                    gridSheetSetCustomProp.DataRows.Clear();
                    gridSubsetProperties.DataRows.Clear();
                    arlAllShees.Clear();
                    advTree1.Refresh();
                    advTree1.SelectedNodes.Clear();
                }
                catch
                {
                }
                // A pending sort order is dropped here so the next save does not apply it to the
                // newly opened file.
                if (isChangedOrder == true)
                {
                    isChangedOrder = false;
                    sheetSort_Order_Style = string.Empty;
                }
                Cursor.Current = Cursors.Arrow;
                gridControl2.DataSource = null;
                // A failure to clear the first grid is logged and shown, but the open still
                // continues.
                try
                {
                    gridControl1.DataRows.Clear();
                    gridControl1.Columns.Clear();

                }
                catch (Exception ex)
                {
                    All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnOpenQAT_Click():Unable to Clear GridControl1: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                    MessageBoxEx.Show("Error Occured: btnOpenQAT_Click():Unable to Clear GridControl1: -> " + ex.Message + Environment.NewLine + ex.StackTrace);
                }

                try
                {
                    if (dtsFirstGrid.Tables.Count != 0)
                    {
                        dtsFirstGrid.Tables.Clear();
                    }

                }
                catch
                {

                }
                gridControl1.Refresh();
                hsh.Clear();
                try
                {
                    // The lock stream on the current file is closed before dblpath is deleted;
                    // failures of either step are ignored.
                    if (fstreamLock != null)
                    {
                        fstreamLock.Close();
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    if (File.Exists(dblpath))
                    {
                        File.Delete(dblpath);
                    }
                }
                catch (Exception)
                {
                }
                // The path tested is dblpath with its extension replaced by ".dst". The tool is
                // launched only when isDSTFromCloud returns true.
                if (isDSTFromCloud(Path.ChangeExtension(dblpath, ".dst")))
                {
                    LaunchDSTTool(Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Unlock");
                }
                // With DereferenceLinks set, picking a shortcut returns the path of its target;
                // the filter lists only *.dst files.
                openFileDialog1.DereferenceLinks = true;
                openFileDialog1.Filter = "Dst " + m_ResourceManager.GetString("files") + "|*.dst";
                openFileDialog1.FileName = string.Empty;
                DialogResult result = openFileDialog1.ShowDialog();
                // On OK, the node status list is cleared, LoadFile gets true and the title takes
                // the chosen file name. On any other result, LoadFile gets false after all state
                // has already been cleared above.
                if (result.Equals(DialogResult.OK))
                {
                    lstTreeNodeStatus.Clear();
                    LoadFile(true, sender, e);
                    this.Text = AutoCADAutomation.All_Classes.TitleHelper.GetFormattedTitle(m_ResourceManager.GetString("SSMPropEditor"), openFileDialog1.FileName);
                }
                else
                {
                    LoadFile(false, sender, e);
                }
                // Runs after either LoadFile call.
                DisplaySheetSetToolTip();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: btnOpenQAT_Click() -> " + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnOpenQAT_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            // Outside the try, so the panel is also hidden after a caught error.
            sideNav1.Visible = false;
        }

        /// <summary>
        /// Saves the open sheet set. It writes Doc to xmlpath and a snapshot to xmltemppath, then
        /// refreshes the first grid's found-path cells without firing its change handler.
        /// </summary>
        private void btnSaveQAT_Click(object sender, EventArgs e)
        {
            All_Classes.ClsLogError.TrackAutoChart("PathCheck: btnSaveQAT_Click(): outer starts", DateTime.Now.ToString());
            Cursor.Current = Cursors.WaitCursor;
            // The tree's scroll offsets are captured here and restored in the outer finally, so
            // the tree keeps its position even when saving fails.
            int value = (advTree1.AutoScrollPosition.X);
            int value1 = (advTree1.AutoScrollPosition.Y);
            GC.Collect();

            try
            {
                // With an empty tree, an information box is shown and the method returns. The
                // finally still runs, but the log line and the panel hiding at the end are
                // skipped.
                if (advTree1.Nodes.Count <= 0)
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("selectDST"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // A pending sheet order is applied to the XML before writing. The three style
                // constants pick the update method, and any other style is cleared. Exceptions are
                // swallowed, and the flags and bSave are reset either way.
                if (isChangedOrder == true)
                {
                    try
                    {
                        if (sheetSort_Order_Style == _Tiltle)
                        {
                            UpdateXml(strSeletedNodeName, strParentNode);
                        }
                        else if (sheetSort_Order_Style == _NumberAndTitle)
                        {
                            UpdateXml_Sortedby_SheetNumber_And_Title(strSeletedNodeName, strParentNode);
                        }
                        else if (sheetSort_Order_Style == _IsDragAndDrop)
                        {
                            UpdateXML_Sortedby_Drag_and_Drop(strSeletedNodeName);
                        }
                        else
                        {
                            sheetSort_Order_Style = string.Empty;
                        }
                    }
                    catch
                    {
                    }
                    isChangedOrder = false;
                    sheetSort_Order_Style = string.Empty;
                    bSave = false;
                }

                try
                {
                    // GetTempPath returns a path ending in a separator, so plain concatenation
                    // yields a valid file path; a failed delete is ignored.
                    string tempFile = System.IO.Path.GetTempPath() + "temp_DST.xml";
                    if (System.IO.File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }
                }
                catch (Exception)
                {
                }
                string retl = string.Empty;
                // When all eight grids are empty, Doc is written as it is, without
                // SaveAllProperties or the layout and file renames.
                if (gridControl1.DataRows.Count == 0 && gridControl2.DataRows.Count == 0 && gridSheetSetProp.DataRows.Count == 0 && gridProjectControl.DataRows.Count == 0 && gridSheetCustomProp.DataRows.Count == 0 && gridSheetCreation.DataRows.Count == 0 && gridSheetSetCustomProp.DataRows.Count == 0 && gridSubsetProperties.DataRows.Count == 0)
                {
                    labelStatus.Text = string.Empty;
                    SaveXMLDoc(Doc, xmlpath, true);
                    bSave = false;
                    retl = string.Empty;
                    retl = Doc.InnerXml;
                    // This snapshot is what the open handler's No branch copies back over xmlpath.
                    using (StreamWriter sw = new StreamWriter(xmltemppath))
                    {
                        sw.WriteLine(retl);
                        sw.Flush();
                        sw.Close();
                        sw.Dispose();
                    };
                }
                else
                {
                    All_Classes.ClsLogError.TrackAutoChart("PathCheck: btnSaveQAT_Click(): Inner starts", DateTime.Now.ToString());

                    // This is the same guard as on open: the cancel handler runs and the save is
                    // abandoned.
                    if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                    {
                        BtnCancel_Click(sender, e);
                        return;
                    }
                    IsInProcess = false;
                    All_Classes.ClsLogError.TrackAutoChart("PathCheck: btnSaveQAT_Click(): before SaveAllProp called starts", DateTime.Now.ToString());
                    SaveAllProperties(true);
                    All_Classes.ClsLogError.TrackAutoChart("PathCheck: btnSaveQAT_Click(): after SaveAllProp called ends", DateTime.Now.ToString());
                    // Called with a null EventArgs to rerun that checkbox's handling against the
                    // saved data.
                    chkSheetswithNoPublish_CheckedChanged(sender, null);

                    // A missing key or value counts as false, so layouts are renamed only when the
                    // stored value converts to true; renameLayoutsList is cleared either way.
                    RegistryKey rl = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\ReNameLayout");
                    if (rl != null && Convert.ToBoolean(rl.GetValue("bReNameLayout", false)))
                    {
                        ChangeLayoutName();
                    }
                    renameLayoutsList.Clear();
                    RegistryKey ActualFile = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\ReNameActualFile");
                    // GetValue returns null when the value is absent, and Convert.ToBoolean(null)
                    // gives false, so the file rename is skipped in that case.
                    if (ActualFile != null && Convert.ToBoolean(ActualFile.GetValue("bReNameActualFile")))
                    {
                        ChangeFileName();
                    }

                    // Prefers a non-blank frmModelView.strValue. Otherwise it reads cell 1 of row
                    // 3 of the sheet set grid, but only when the grid has at least four rows and
                    // that row has at least two cells. For example, strValue "" and a cell holding
                    // "D:\Models" give "D:\Models".
                    modelViewLocations = !string.IsNullOrWhiteSpace(frmModelView.strValue) ? frmModelView.strValue :
                                             (gridSheetSetProp.DataRows.Count > 3 && gridSheetSetProp.DataRows[3].Cells.Count > 1 ? gridSheetSetProp.DataRows[3].Cells[1].Value?.ToString() : string.Empty);

                    // Only a non-blank value is written into Doc, and that happens before
                    // SaveXMLDoc so the file contains it.
                    if (!string.IsNullOrWhiteSpace(modelViewLocations))
                    {
                        SheetSetModelViewHelper.UpdateModelViewInXml(Doc, modelViewLocations);
                    }
                    SaveXMLDoc(Doc, xmlpath, true);
                    retl = string.Empty;
                    retl = Doc.InnerXml;
                    // The chosen value is written back to the grid, so the grid shows what was
                    // saved even when it came from frmModelView.
                    if (gridSheetSetProp.DataRows.Count > 3 && gridSheetSetProp.DataRows[3].Cells.Count > 1)
                    {
                        gridSheetSetProp.DataRows[3].Cells[1].Value = modelViewLocations;
                    }
                    using (StreamWriter sw = new StreamWriter(xmltemppath))
                    {
                        sw.WriteLine(retl);
                        sw.Flush();
                        sw.Close();
                        sw.Dispose();
                    };
                    // Runs only after both files are written, so it sees the saved Doc.
                    AllSheetID();
                    bAlertShowed = false;
                    bSave = false;
                    labelStatus.Text = string.Empty;
                    IsInProcess = true;
                    All_Classes.ClsLogError.TrackAutoChart("PathCheck: btnSaveQAT_Click(): Inner ends", DateTime.Now.ToString());
                }

                try
                {
                    try
                    {
                        // The change handler is detached so the writes made by SetFoundPathValue
                        // do not fire it; the finally reattaches it even when they throw.
                        dataRowTemplate1.CellValueChanged -= new EventHandler(dataRowTemplate1_CellValueChanged);
                        // The row count picks the argument set: 11 or 12 rows pass -1 for the
                        // positions missing in the shorter layout, and 17 or 18 rows pass all
                        // positions. Any other count changes nothing.
                        if (gridControl1.DataRows.Count == 12 || gridControl1.DataRows.Count == 11)
                        {
                            SetFoundPathValue(8, -1, -1, -1, -1, -1, -1, 10, 11);
                        }
                        else if (gridControl1.DataRows.Count == 18 || gridControl1.DataRows.Count == 17)
                        {
                            SetFoundPathValue(8, 10, 11, 12, 13, 14, 15, 16, 17);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    dataRowTemplate1.CellValueChanged += new EventHandler(dataRowTemplate1_CellValueChanged);
                }
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: btnSaveQAT_Click() -> " + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnSaveQAT_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            finally
            {
                // Restores a selection after saving. A single selected root node is added again,
                // and with nothing selected the root is selected when the sheet set grid has rows.
                if (advTree1.SelectedNodes.Count == 1)
                {
                    if (advTree1.SelectedNodes[0] == advTree1.Nodes[0])
                    {
                        advTree1.SelectedNodes.Add(advTree1.Nodes[0]);
                    }
                }
                else if (advTree1.SelectedNodes.Count == 0)
                {
                    if (gridSheetSetProp.DataRows.Count != 0)
                    {
                        advTree1.SelectedNodes.Add(advTree1.Nodes[0]);
                    }
                }

                advTree1.AutoScrollPosition = new System.Drawing.Point(value, value1);
            }
            All_Classes.ClsLogError.TrackAutoChart("PathCheck: btnSaveQAT_Click(): outer ends", DateTime.Now.ToString());
            sideNav1.Visible = false;

        }

        /// <summary>
        /// Closes the sheet through the menu handler, then resets the status labels, the working
        /// files, the lists and the title.
        /// </summary>
        private void sideNavCloseSheet_Click(object sender, EventArgs e)
        {
            closeSheetToolStripMenuItem_Click(sender, e);
            labelStatus.Text = "";
            // The vault status label gets back the default text stored in the form's resources.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SSMPropEditor));
            lblSelectedVaultFileStatusValue.Text = resources.GetString("lblSelectedVaultFileStatusValue.Text");

            // The working XML files are deleted and their paths emptied only when the close was
            // not cancelled. Once the paths are emptied, later File.Exists checks on them return
            // false.
            if (isOperationCanceled == false)
            {
                if (File.Exists(xmlpath))
                {
                    File.Delete(xmlpath);
                }
                if (File.Exists(xmltemppath))
                {
                    File.Delete(xmltemppath);
                }
                xmltemppath = "";
                xmlpath = "";
            }
            // These lists are cleared even when the close was cancelled.
            arlNodeCollection.Clear();
            lstPathsCheck.Clear();
            lstNonExistServerName.Clear();
            ServerList.Clear();
            sideNav1.Visible = false;
            this.Text = AutoCADAutomation.All_Classes.TitleHelper.GetBaseTitle(m_ResourceManager.GetString("SSMPropEditor"));
        }
    }
}
