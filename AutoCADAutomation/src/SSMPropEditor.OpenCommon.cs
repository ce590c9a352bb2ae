/*
 * Opens the sheet set file whose path is in strBrowsedFiledPath and loads it into the tree and
 * property grids. It first settles unsaved work on the currently open set. Pending grid edits are
 * applied or dropped through the apply alert, and sheet-set-level changes are saved or rolled back
 * from a snapshot. It then releases the previous set's grids, copy buffers, tree and lock file.
 * For the new path it checks that the file exists, optionally makes a .bak copy, converts the file
 * to XML in the temp folder, and decides between read-only and editable mode by whether a .dbl
 * lock file survives. The path fields xmlpath, xmltemppath, dblpath and strfn, and the lock stream
 * fstreamLock, still describe the previous set until they are reassigned part-way through, so the
 * cleanup steps must run before the new paths are computed.
 */
using System;
using System.Security.Principal;
using System.IO;
using System.Xml;
using System.Data;
using System.ComponentModel;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using Xceed.Grid;
using Xceed.Editors;
using Xceed.Grid.Events;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.Diagnostics;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System.Drawing;
using System.Linq;
using System.Data.OleDb;
using System.Collections.Concurrent;
using AutoCADAutomation.All_Classes;
using System.Runtime.CompilerServices;
using File = System.IO.File;
namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        private void OpenCommon(DevComponents.DotNetBar.ButtonX objbtn)
        {
            // Connects DotNetBar's static localization lookup to this form's LocalizeString
            // handler before any DotNetBar dialog below is shown.
            DevComponents.DotNetBar.LocalizationKeys.LocalizeString += new DotNetBarManager.LocalizeStringEventHandler(this.LocalizeString);
            try
            {
                // Rows in any grid mean a sheet set is currently displayed; only then can the
                // per-grid leave flags below stand for unapplied edits.
                if (gridControl1.DataRows.Count > 0 || gridControl2.DataRows.Count > 0 || gridSheetSetProp.DataRows.Count > 0 || gridProjectControl.DataRows.Count > 0 || gridSheetCustomProp.DataRows.Count > 0 || gridSheetCreation.DataRows.Count > 0 || gridSheetSetCustomProp.DataRows.Count > 0)
                {
                    // Each leave flag marks a grid whose edits have not yet been applied; any one
                    // of them triggers the apply handling.
                    if (bFirstGridLeave || bSecondGridLeave || bSheetSetLeave || bProjControlLeave || bSheetCustomLeave || bSheetSetCustomLeave || bSheetcreationleave)
                    {
                        // IsInProcess is held false while the apply alert and save run and set
                        // back to true afterwards; the cancel paths below return before that
                        // restore.
                        IsInProcess = false;
                        // When the user has not ticked "don't show again", the alert asks first;
                        // when they have, the edits are applied without asking. bReadOnlyAlertHide
                        // is set when the current set was opened read-only, and in that case
                        // neither branch saves anything.
                        if (!frmApplyAlert.bDontShowAgain)
                        {
                            if (!bReadOnlyAlertHide)
                            {
                                frmApplyAlert.ShowDialog();
                                bAlertShowed = true;
                                // Both answer flags are tested, so a dialog closed with neither
                                // flag set does nothing and leaves every leave flag set.
                                if (frmApplyAlert.bYes && !frmApplyAlert.bNo)
                                {
                                    // An empty layout name blocks saving: if Cancel is available,
                                    // its handler runs and this open is abandoned. If Cancel is
                                    // disabled, the save goes ahead anyway.
                                    if (CheckIsLayoutNameEmpty())
                                    {
                                        if (BtnCancel.Enabled)
                                        {
                                            BtnCancel_Click(new object(), new EventArgs());
                                            return;
                                        }
                                    }
                                    // Applies all grid edits, then clears every leave flag so the
                                    // same edits are not offered again.
                                    SaveAllProperties(false);
                                    bAlertShowed = true;
                                    bFirstGridLeave = false;
                                    bSecondGridLeave = false;
                                    bSheetSetLeave = false;
                                    bProjControlLeave = false;
                                    bSheetCustomLeave = false;
                                    bSheetSetCustomLeave = false;
                                    bSheetcreationleave = false;
                                }
                                else if (!(frmApplyAlert.bYes) && frmApplyAlert.bNo)
                                {
                                    // "No" discards the edits by clearing the leave flags without
                                    // saving; bAlertShowed records that nothing was applied.
                                    bAlertShowed = false;
                                    bFirstGridLeave = false;
                                    bSecondGridLeave = false;
                                    bSheetSetLeave = false;
                                    bProjControlLeave = false;
                                    bSheetCustomLeave = false;
                                    bSheetSetCustomLeave = false;
                                    bSheetcreationleave = false;
                                }
                            }
                        }
                        else if (frmApplyAlert.bDontShowAgain)
                        {
                            if (!bReadOnlyAlertHide)
                            {
                                // Same empty-layout-name guard as the prompted path, so a silent
                                // save never runs with a blank layout name while Cancel can stop
                                // it.
                                if (CheckIsLayoutNameEmpty())
                                {
                                    if (BtnCancel.Enabled)
                                    {
                                        BtnCancel_Click(new object(), new EventArgs());
                                        return;
                                    }
                                }
                                SaveAllProperties(false);
                                bAlertShowed = true;
                                bFirstGridLeave = false;
                                bSecondGridLeave = false;
                                bSheetSetLeave = false;
                                bProjControlLeave = false;
                                bSheetCustomLeave = false;
                                bSheetSetCustomLeave = false;
                                bSheetcreationleave = false;
                            }
                        }
                        IsInProcess = true;

                    }
                }
                // bSave marks sheet-set-level changes that are still unsaved; the Yes/No/Cancel
                // prompt only appears when regOK is also true.
                if (regOK && bSave)
                {
                    DialogResult result = MessageBoxEx.Show(m_ResourceManager.GetString("SaveChangesSS") + " \"" + strSheetSetName + "\"?", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        // Yes uses the same empty-layout-name guard before the save button's
                        // handler does the actual save.
                        if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                        {
                            EventArgs e = new EventArgs();
                            BtnCancel_Click(new object(), e);

                            return;
                        }
                        btnSaveQAT_Click(btnSaveQAT, EventArgs.Empty);
                    }
                    else if (result == DialogResult.No)
                    {
                        // No rolls back. The " temp.xml" snapshot written when this set was opened
                        // is copied over the working XML and then deleted. The restored XML is
                        // passed with strfn, which still holds the previous set's path, to
                        // ConvertDSTTOXML. If the copy fails, the snapshot is still deleted and no
                        // conversion runs.
                        if (File.Exists(xmltemppath))
                        {
                            bool Iscopied = true;
                            try
                            {
                                File.Copy(xmltemppath, xmlpath, true);
                            }
                            catch (Exception ex)
                            {
                                Iscopied = false;
                            }
                            finally
                            {
                                try
                                {
                                    if (File.Exists(xmltemppath))
                                        File.Delete(xmltemppath);
                                }
                                catch
                                {
                                }
                            }

                            if (Iscopied)
                                ConvertDSTTOXML(xmlpath, strfn);
                        }
                    }
                    else
                    {
                        // Cancel stops the open and keeps the pending save flag, so the changes
                        // are not lost.
                        return;
                    }
                }

                // The pending-save flag is cleared after both Yes and No, so the next open does
                // not prompt for these changes again.
                if (bSave)
                {
                    bSave = false;
                }
                try
                {
                    // Rows are cleared before columns in each of the five property grids, so the
                    // new set rebuilds their layout from scratch.
                    gridSheetSetProp.DataRows.Clear();
                    gridProjectControl.DataRows.Clear();
                    gridSheetCustomProp.DataRows.Clear();
                    gridSheetCreation.DataRows.Clear();
                    gridSheetSetCustomProp.DataRows.Clear();

                    gridSheetSetProp.Columns.Clear();
                    gridProjectControl.Columns.Clear();
                    gridSheetCustomProp.Columns.Clear();
                    gridSheetCreation.Columns.Clear();
                    gridSheetSetCustomProp.Columns.Clear();
                    bCopyButtonPressed = false;
                    // The copy/paste buffers get fresh empty tables and the copy state is reset,
                    // so nothing copied from the previous set is carried into the new one.
                    clsCopyAndPasteProperties.dtProjectControl = new DataTable();
                    clsCopyAndPasteProperties.dtSheetCreation = new DataTable();
                    clsCopyAndPasteProperties.dtSheetCustom = new DataTable();
                    clsCopyAndPasteProperties.dtSheetCustomProperties = new DataTable();
                    clsCopyAndPasteProperties.dtSheetProperties = new DataTable();
                    clsCopyAndPasteProperties.dtSheetSetCustom = new DataTable();
                    clsCopyAndPasteProperties.dtSheetSetProp = new DataTable();
                }
                catch
                {
                }
                // A custom sheet ordering applies only to the set it was made for, so both the
                // flag and the sort string are reset.
                if (isChangedOrder)
                {
                    isChangedOrder = false;
                    sheetSort_Order_Style = string.Empty;
                }
                Cursor.Current = Cursors.Arrow;
                // gridControl2 is unbound before the DataSet behind the first grid is emptied.
                gridControl2.DataSource = null;
                try
                {
                    gridControl1.DataRows.Clear();
                    gridControl1.Columns.Clear();
                }
                catch (Exception ex)
                {
                    ClsLogError.TrackAutoChart("SSMPropEditor->OpenCommon():Unable to Clear GridControl1: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                    MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: OpenCommon():Unable to Clear GridControl1: -> " + ex.Message + Environment.NewLine + ex.StackTrace, 800));
                }
                gridControl1.Refresh();
                try
                {
                    if (dtsFirstGrid.Tables.Count != 0)
                        dtsFirstGrid.Tables.Clear();
                }
                catch
                {
                }
                hsh.Clear();
                try
                {
                    // Closing the held lock stream releases this form's handle on the previous
                    // .dbl file, which lets the delete below succeed.
                    if (fstreamLock != null)
                        fstreamLock.Close();
                }
                catch (Exception e)
                {
                }
                try
                {
                    // dblpath still names the previous set's lock file here; deleting it releases
                    // that set for other users. A cloud-hosted set is also unlocked through the
                    // external tool.
                    if (File.Exists(dblpath))
                        File.Delete(dblpath);
                }
                catch (Exception rr)
                {
                }
                if (isDSTFromCloud(System.IO.Path.ChangeExtension(dblpath, ".dst")))
                {
                    LaunchDSTTool(System.IO.Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Unlock");
                }
                // Sheet id, name, node and subset lists are emptied before the tree is cleared, so
                // no stale entries point at removed nodes.
                arrSheetIds.Clear();
                arrSheetNames.Clear();
                arrAllNodesinTreeview.Clear();
                arrSubsets.Clear();
                advTree1.Refresh();
                advTree1.Nodes.Clear();
                objLayoutInfo.Clear();
                Cursor.Current = Cursors.WaitCursor;
                // An empty path means nothing was chosen; the else branch at the end only shows a
                // message and returns.
                if (strBrowsedFiledPath != "")
                {
                    // The working XML of the previous set is removed while xmlpath still points at
                    // it, before it is reassigned below.
                    if (File.Exists(xmlpath))
                    {
                        DeletePreviousXml(xmlpath);
                    }
                    ClassDSTXML c = new ClassDSTXML();
                    string fileName = System.IO.Path.GetFileNameWithoutExtension(strBrowsedFiledPath);
                    // Worked example: for a browsed path "C:\Jobs\Tower.dst", fileName is "Tower",
                    // xmlpath is the temp folder plus "Tower.xml", and xmltemppath is the temp
                    // folder plus "Tower temp.xml". GetTempPath already ends with a separator, so
                    // plain concatenation is enough.
                    strdstPath = PathStringExist(EditPathString(strBrowsedFiledPath));
                    strfn = System.IO.Path.GetFullPath(strBrowsedFiledPath);
                    xmlpath = System.IO.Path.GetTempPath() + fileName + ".xml";
                    xmltemppath = System.IO.Path.GetTempPath() + fileName + " temp.xml";
                    // A missing file is treated as a stale shortcut. The open always ends here,
                    // and on "Yes" the matching recent-document entry is removed.
                    if (!File.Exists(strBrowsedFiledPath))
                    {
                        if (MessageBoxEx.Show(m_ResourceManager.GetString("thesheetset") + " " + strBrowsedFiledPath + " " + m_ResourceManager.GetString("dstnotfound") + "\n\n" + m_ResourceManager.GetString("Removeshortcut"), m_ResourceManager.GetString("ProblemwithShortcut"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // Current settings are written to the registry first, then the three
                            // recent-document keys are opened for writing. OpenSubKey returns null
                            // when a key is missing, so any later call on that key would throw
                            // into the outer catch.
                            SetCurrentSettingsToRegistry();
                            Microsoft.Win32.RegistryKey Regbtnkey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecButtonNames", true);
                            Microsoft.Win32.RegistryKey Regsskey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecentDocuments", true);
                            Microsoft.Win32.RegistryKey RegsskeyPath = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecentDocPath", true);

                            // A button with no text, as when the file was browsed directly,
                            // removes no slot and leaves the registry values alone.
                            if (objbtn.Text != string.Empty)
                            {
                                // The button's "&N." prefix gives its recent-list slot, checked
                                // from 1 up to 9. For example, text "&3. Tower.dst" calls
                                // SetRecentDocumentToregistry(3, ...). Text with no such prefix
                                // removes no slot but still deletes the values below.
                                if (objbtn.Text.Contains("&1."))
                                {
                                    SetRecentDocumentToregistry(1, Regbtnkey);
                                }
                                else if (objbtn.Text.Contains("&2."))
                                {
                                    SetRecentDocumentToregistry(2, Regbtnkey);
                                }
                                else if (objbtn.Text.Contains("&3."))
                                {
                                    SetRecentDocumentToregistry(3, Regbtnkey);
                                }
                                else if (objbtn.Text.Contains("&4."))
                                {
                                    SetRecentDocumentToregistry(4, Regbtnkey);
                                }
                                else if (objbtn.Text.Contains("&5."))
                                {
                                    SetRecentDocumentToregistry(5, Regbtnkey);
                                }
                                else if (objbtn.Text.Contains("&6."))
                                {
                                    SetRecentDocumentToregistry(6, Regbtnkey);
                                }
                                else if (objbtn.Text.Contains("&7."))
                                {
                                    SetRecentDocumentToregistry(7, Regbtnkey);
                                }
                                else if (objbtn.Text.Contains("&8."))
                                {
                                    SetRecentDocumentToregistry(8, Regbtnkey);
                                }
                                else if (objbtn.Text.Contains("&9."))
                                {
                                    SetRecentDocumentToregistry(9, Regbtnkey);
                                }
                                Regsskey.DeleteValue(fileName + ".dst");
                                RegsskeyPath.DeleteValue(fileName + ".dst");

                                // All nine recent buttons are blanked, then refilled from the
                                // registry, and any left empty are disabled.
                                btnRecent1.Text = string.Empty;
                                btnRecent2.Text = string.Empty;
                                btnRecent3.Text = string.Empty;
                                btnRecent4.Text = string.Empty;
                                btnRecent5.Text = string.Empty;
                                btnRecent6.Text = string.Empty;
                                btnRecent7.Text = string.Empty;
                                btnRecent8.Text = string.Empty;
                                btnRecent9.Text = string.Empty;
                            }
                            AssigningValuesToRecentOpenFileBtn();
                            DisableEmptyRecButtons();
                        }
                        return;
                    }
                    // The backup and lock files sit beside the sheet set; for "Tower", these are
                    // Tower.bak and Tower.dbl in the folder derived from strdstPath.
                    string appendstr = EditPathString(strdstPath) + fileName + ".bak";
                    dblpath = EditPathString(strdstPath) + fileName + ".dbl";
                    try
                    {
                        // Deleting the new set's lock file clears one that no process holds open.
                        // A lock still held by another open of this editor, which keeps it without
                        // delete sharing, makes the delete fail silently; the file survives and
                        // triggers read-only mode below.
                        if (File.Exists(dblpath))
                            File.Delete(dblpath);
                    }
                    catch (Exception e)
                    {
                    }
                    if (isDSTFromCloud(System.IO.Path.ChangeExtension(dblpath, ".dst")))
                    {
                        LaunchDSTTool(System.IO.Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Unlock");
                    }
                    // Backup mode 1 always copies the set to .bak, overwriting an old one, and a
                    // copy failure is only reported. Mode 0 asks first. Any other value makes no
                    // backup.
                    if (frmSettings.iBackFileType == 1)
                    {
                        try
                        {
                            if (!File.Exists(appendstr))
                            {
                                File.Copy(strfn, appendstr);
                            }
                            else
                            {
                                advTree1.SelectedNodes.Clear();
                                Cursor.Current = Cursors.WaitCursor;
                                File.Copy(strfn, appendstr, true);
                            }
                        }
                        catch (Exception ee)
                        {
                            MessageBoxEx.Show(ee.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (frmSettings.iBackFileType == 0)
                    {
                        try
                        {
                            if (!File.Exists(appendstr))
                            {
                                if (MessageBoxEx.Show(ClsLogError.MessageSplit(m_ResourceManager.GetString("theBackupFile") + " '" + fileName + ".bak'" + Environment.NewLine + m_ResourceManager.GetString("WantToCreateBackup"), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    File.Copy(strfn, appendstr);
                                }
                            }
                            else
                            {
                                // With a backup already present, Yes overwrites it and No keeps
                                // it. Cancel abandons this open after the previous set has already
                                // been closed, clearing the browsed path and re-enabling the lock
                                // button.
                                advTree1.SelectedNodes.Clear();
                                DialogResult dlgResult = MessageBoxEx.Show(ClsLogError.MessageSplit(m_ResourceManager.GetString("theBackupFile") + " '" + fileName + ".bak' " + Environment.NewLine + m_ResourceManager.GetString("alreadyExist") + " " + m_ResourceManager.GetString("doYouWantReplace"), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                if (dlgResult == DialogResult.Yes)
                                {
                                    Cursor.Current = Cursors.WaitCursor;
                                    File.Copy(strfn, appendstr, true);
                                }
                                else if (dlgResult == DialogResult.No)
                                {
                                    Cursor.Current = Cursors.WaitCursor;

                                }
                                else if (dlgResult == DialogResult.Cancel)
                                {
                                    btnLockUnLock.Enabled = true;
                                    strBrowsedFiledPath = string.Empty;

                                    return;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            MessageBoxEx.Show(e.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    // The sheet set is converted into the temp XML, and the read-only flag is
                    // reset before the lock check decides it again.
                    c.DSTtoXML(strfn, xmlpath);
                    openRO = false;
                    finfo = new System.IO.FileInfo(strfn);
                    try
                    {
                        // A surviving lock file means someone else has the set, so all grids
                        // become read-only. The lock button offers "Lock", and the holder's text
                        // is shown. FileShare.ReadWrite is needed because the holder keeps the
                        // file open for writing.
                        if (File.Exists(dblpath))
                        {
                            btnLockUnLock.Text = m_ResourceManager.GetString("Lock");
                            superTooltipSSM2.SetSuperTooltip(btnLockUnLock, new DevComponents.DotNetBar.SuperTooltipInfo(m_ResourceManager.GetString("Lock"), "", m_ResourceManager.GetString("Lockthesheetset"), null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                            gridSheetSetProp.ReadOnly = true;
                            gridProjectControl.ReadOnly = true;
                            gridSheetCustomProp.ReadOnly = true;
                            gridSheetCreation.ReadOnly = true;
                            gridSheetSetCustomProp.ReadOnly = true;
                            gridControl1.ReadOnly = true;
                            gridControl2.ReadOnly = true;
                            using (System.IO.StreamReader sr = new System.IO.StreamReader(System.IO.File.Open(dblpath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)))
                            {
                                String line = sr.ReadToEnd();
                                MessageBoxEx.Show(ClsLogError.MessageSplit(m_ResourceManager.GetString("SSlocked") + "\n\n" + line + "\n" + m_ResourceManager.GetString("SSopenRO"), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                openRO = true;
                            }
                        }
                        else
                        {
                            // No lock exists, so this form takes one: it locks a cloud-hosted set,
                            // makes the grids editable and offers "Unlock". CreateNew fails if a
                            // lock file appeared in the meantime, and the catch below then
                            // abandons the open.
                            if (isDSTFromCloud(System.IO.Path.ChangeExtension(dblpath, ".dst")))
                            {
                                LaunchDSTTool(System.IO.Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Lock");
                            }

                            btnLockUnLock.Text = m_ResourceManager.GetString("Unlock");
                            superTooltipSSM2.SetSuperTooltip(btnLockUnLock, new DevComponents.DotNetBar.SuperTooltipInfo(m_ResourceManager.GetString("Unlock"), "", m_ResourceManager.GetString("Unlockthesheetset"), null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                            gridSheetSetProp.ReadOnly = false;
                            gridProjectControl.ReadOnly = false;
                            gridSheetCustomProp.ReadOnly = false;
                            gridSheetCreation.ReadOnly = false;
                            gridSheetSetCustomProp.ReadOnly = false;
                            gridControl1.ReadOnly = false;
                            gridControl2.ReadOnly = false;
                            fstreamLock = new System.IO.FileStream(dblpath, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write, System.IO.FileShare.None);
                            System.IO.StreamWriter sw = new System.IO.StreamWriter(fstreamLock);
                            // Records the user and machine names under a [UserInfo] header; this
                            // is the text another open of the same set shows in its read-only
                            // message.
                            sw.Write("[UserInfo]\r" + "\r\n" + "UserName=" + Environment.UserName + "\r" + "\r\n" +
                           "Machine=" + Environment.MachineName + "\r" + "\r\n" + "\r\n");
                            sw.Flush();
                            sw.Close();
                            // Closing the writer also closed the first stream, so the file is
                            // hidden and then reopened for writing with FileShare.Read. Other
                            // processes can then read it but not write or delete it, until the
                            // next open closes fstreamLock.
                            System.IO.File.SetAttributes(dblpath, System.IO.File.GetAttributes(dblpath) | System.IO.FileAttributes.Hidden);
                            fstreamLock = new System.IO.FileStream(dblpath, System.IO.FileMode.Open, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                        }
                    }
                    catch (Exception e)
                    {
                        // If the lock step fails, the open is abandoned: the first grid and its
                        // DataSet are emptied and the tree stays empty.
                        MessageBoxEx.Show(e.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        gridControl2.DataSource = null;
                        try
                        {
                            if (dtsFirstGrid.Tables.Count != 0)
                                dtsFirstGrid.Tables.Clear();
                        }
                        catch
                        {
                        }
                        try
                        {
                            gridControl1.DataRows.Clear();
                            gridControl1.Columns.Clear();
                        }
                        catch
                        {
                            ClsLogError.TrackAutoChart("SSMPropEditor->OpenCommon():Unable to Clear GridControl1: ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                            MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: OpenCommon():Unable to Clear GridControl1: -> " + e.Message + Environment.NewLine + e.StackTrace, 800));
                        }
                        gridControl1.Refresh();
                        return;
                    }
                    try
                    {
                        string Text = string.Empty;
                        // The loaded XML is saved as the " temp.xml" snapshot; a later "No" at the
                        // save prompt copies it back to undo unsaved sheet-set changes.
                        Doc.Load(xmlpath);
                        Text = Doc.InnerXml;
                        using (StreamWriter sw = new StreamWriter(xmltemppath))
                        {
                            sw.WriteLine(Text);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBoxEx.Show(e.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Sheets are read from the AcSmDatabase element's children; if that element is
                    // missing, the indexer returns null and the outer catch reports the error. The
                    // sheet list is emptied first, and tree repainting is suspended while
                    // CheckChildren walks from a null parent.
                    XmlNodeList sheelist = Doc["AcSmDatabase"].ChildNodes;
                    arlAllShees.Clear();
                    advTree1.BeginUpdate();
                    CheckChildren(sheelist, null);
                    advTree1.EndUpdate();
                    // Editing needs both regOK and a set that was not opened read-only. Every
                    // editing command is enabled, the Import tab is shown, and later apply alerts
                    // are allowed again.
                    if (regOK && !openRO)
                    {
                        btnApplyQAT.Enabled = true;
                        sideNavApplyMenu.Enabled = true;
                        BtnCancel.Enabled = true;
                        btnApply.Enabled = true;
                        btnSheetCount.Enabled = true;
                        btnCopyProperties.Enabled = true;
                        btnPasteProperties.Enabled = true;
                        btnSheetIndex.Enabled = true;
                        btnIncrementValue.Enabled = true;
                        btnPasteSelectedSheetcount.Enabled = true;
                        btnPastedate.Enabled = true;
                        btnCheckAll.Enabled = true;
                        btnUnCheckAll.Enabled = true;
                        chkShowCopyCheckboxes.Enabled = true;
                        chkSheetswithNoPublish.Enabled = true;
                        btnSaveQAT.Enabled = true;
                        sideNavSaveMenu.Enabled = true;
                        btnLockUnLock.Enabled = true;
                        btnFind.Enabled = true;
                        sideNavCloseSheet.Enabled = true;
                        rbnTabExport.Visible = true;
                        ribTabImport.Visible = true;
                        ribbonControlSSM.Refresh();
                        DisplaySheetSetToolTip();
                        bReadOnlyAlertHide = false;
                        XceedGridContainer.SetGridStyle(gridSheetSetProp);
                        XceedGridContainer.SetGridStyle(gridProjectControl);
                        XceedGridContainer.SetGridStyle(gridSheetCustomProp);
                        XceedGridContainer.SetGridStyle(gridSheetCreation);
                        XceedGridContainer.SetGridStyle(gridSheetSetCustomProp);
                        XceedGridContainer.SetGridStyle(gridControl1);
                        XceedGridContainer.SetGridStyle(gridControl2);
                        PropertyGridStyle();
                    }
                    else
                    {
                        // Read-only or unregistered mode disables the editing commands but keeps
                        // Close sheet and the Export tab. It hides Import, and sets
                        // bReadOnlyAlertHide so the next open skips the apply handling at the top.
                        btnApplyQAT.Enabled = false;
                        sideNavApplyMenu.Enabled = false;
                        BtnCancel.Enabled = false;
                        btnApply.Enabled = false;
                        btnSaveQAT.Enabled = false;
                        sideNavSaveMenu.Enabled = false;
                        btnSheetCount.Enabled = false;
                        btnCopyProperties.Enabled = false;
                        btnPasteProperties.Enabled = false;
                        btnSheetIndex.Enabled = false;
                        btnIncrementValue.Enabled = false;
                        btnPasteSelectedSheetcount.Enabled = false;
                        btnPastedate.Enabled = false;
                        btnLockUnLock.Enabled = false;
                        btnFind.Enabled = false;
                        chkShowCopyCheckboxes.Enabled = false;
                        chkSheetswithNoPublish.Enabled = false;
                        sideNavCloseSheet.Enabled = true;
                        btnCheckAll.Enabled = false;
                        btnUnCheckAll.Enabled = false;
                        rbnTabExport.Visible = true;
                        ribTabImport.Visible = false;
                        bReadOnlyAlertHide = true;
                        clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetSetProp);
                        clsXceedNewGridStyle.SetGridStyleNewStyle(gridProjectControl);
                        clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetCustomProp);
                        clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetCreation);
                        clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetSetCustomProp);
                        clsXceedNewGridStyle.SetGridStyleNewStyle(gridControl1);
                        clsXceedNewGridStyle.SetGridStyleNewStyle(gridControl2);
                        PropertyGridStyle();
                    }
                    // The first column of each grid that has columns is shaded light gray; grids
                    // without columns are skipped to avoid an index error.
                    if (gridSheetSetProp.Columns.Count > 0)
                        gridSheetSetProp.Columns[0].BackColor = Color.LightGray;
                    if (gridProjectControl.Columns.Count > 0)
                        gridProjectControl.Columns[0].BackColor = Color.LightGray;
                    if (gridSheetCustomProp.Columns.Count > 0)
                        gridSheetCustomProp.Columns[0].BackColor = Color.LightGray;
                    if (gridSheetCreation.Columns.Count > 0)
                        gridSheetCreation.Columns[0].BackColor = Color.LightGray;
                    if (gridSheetSetCustomProp.Columns.Count > 0)
                        gridSheetSetCustomProp.Columns[0].BackColor = Color.LightGray;
                    if (gridControl1.Columns.Count > 0)
                        gridControl1.Columns[0].BackColor = Color.LightGray;
                    if (gridControl2.Columns.Count > 0)
                        gridControl2.Columns[0].BackColor = Color.LightGray;
                }
                else
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("selectDST"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                ribbonControlSSM.Refresh();

                advTree1.Refresh();
                advTree1.SelectedNodes.Clear();
                // An empty tree leaves nothing selected. Otherwise the first node is selected, and
                // AllSheetID runs only when the ReNameActualFile registry value converts to true.
                // A missing key or value counts as false.
                if (advTree1.Nodes.Count != 0)
                {
                    advTree1.SelectedNode = advTree1.Nodes[0];
                    Microsoft.Win32.RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\ReNameActualFile");
                    if (key != null)
                    {
                        if (Convert.ToBoolean(key.GetValue("bReNameActualFile")))
                        {
                            AllSheetID();

                        }
                    }
                    // With regOK, the lock button is re-enabled even in read-only mode, where it
                    // was disabled above, so the user can still act on the lock.
                    if (regOK)
                    {
                        btnLockUnLock.Enabled = true;
                    }
                }
                // With "sheets with no publish" ticked, the count kept in iSheetCount is reused;
                // otherwise it is recounted. For 42 sheets, the button reads the PasteSheetCount
                // text followed by 42.
                if (chkSheetswithNoPublish.Checked)
                {
                    btnSheetCount.Text = m_ResourceManager.GetString("PasteSheetCount") + iSheetCount.ToString();
                }
                else
                {
                    iSheetCount = GetAllSheetCount();
                    btnSheetCount.Text = m_ResourceManager.GetString("PasteSheetCount") + iSheetCount.ToString();
                }
                // The tab-change handler is called directly with null arguments so the controls
                // for the current ribbon tab match the newly loaded set.
                ribbonControlSSM_SelectedRibbonTabChanged(null, null);
                superTooltipSSM2.SetSuperTooltip(btnApply, new DevComponents.DotNetBar.SuperTooltipInfo(m_ResourceManager.GetString("Apply"), "", m_ResourceManager.GetString("ApplySSchanges"), null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured-OpenCommon()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->OpenCommon(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
    }
}
