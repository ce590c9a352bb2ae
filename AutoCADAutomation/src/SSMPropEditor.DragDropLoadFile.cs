/*
 * Loads the .dst file named by strBrowsedFiledPath into the editor form. It first resets the
 * copy/paste tables and, depending on iBackFileType, copies the .dst to a .bak beside it. It then
 * has ClassDSTXML write an XML copy to the temp folder and takes an edit lock by creating a hidden
 * .dbl file, which it keeps open in the fstreamLock field. Next it records the file name in two
 * registry keys under the current user and rotates the nine recent-document button captions so the
 * file sits in slot 1. Finally it reloads the XML into Doc, rebuilds advTree1 from the
 * AcSmDatabase element's children, and enables or styles the editing controls according to regOK,
 * leaving the derived paths in form fields for other members of the partial class.
 */
using System;
using System.Security.Principal;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security;
using System.Xml;
using Microsoft.Win32;
using DevComponents.DotNetBar;
using AutoCADAutomation;
using System.Linq;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor: DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region [Methods-OLD-CODE to NEW]

        /// <summary>
        /// Runs the whole load only when Result is true. When Result is false it skips straight to
        /// refreshing advTree1, selecting its first node, updating the sheet-count caption and the
        /// recent buttons, all using whatever was loaded before. sender and e are used only to
        /// forward to ribbonControlSSM_SelectedRibbonTabChanged at the end. An exception not
        /// handled by an inner block is shown and logged by the outer catch, and the form stays in
        /// whatever partial state it had reached.
        /// </summary>
        public void drag_Drop_LoadFile(bool Result,object sender, EventArgs e)
        {
            try 
            {                                                                
                if (Result)
                {

                    // The static tables on clsCopyAndPasteProperties are replaced with new empty
                    // DataTables, and bCopyButtonPressed is cleared just below, so no rows held
                    // from an earlier load remain once a new file is opened. This runs before the
                    // path check, so even the empty-path case at the end of the method loses them.
                    clsCopyAndPasteProperties.dtProjectControl = new DataTable();
                    clsCopyAndPasteProperties.dtSheetCreation = new DataTable();
                    clsCopyAndPasteProperties.dtSheetCustom = new DataTable();
                    clsCopyAndPasteProperties.dtSheetCustomProperties = new DataTable();
                    clsCopyAndPasteProperties.dtSheetProperties = new DataTable();
                    clsCopyAndPasteProperties.dtSheetSetCustom = new DataTable();
                    clsCopyAndPasteProperties.dtSheetSetProp = new DataTable();

                    bCopyButtonPressed = false;
                                      
                    // An empty strBrowsedFiledPath skips every file step. The matching else at the
                    // bottom shows the selectDST message and returns without touching the tree or
                    // the lock.
                    if (strBrowsedFiledPath != string.Empty)
                    {
                        // xmlpath still holds the temp XML path of the previously loaded file
                        // here, because it is only reassigned a few lines below. That old path is
                        // what DeletePreviousXml receives.
                        if (File.Exists(xmlpath))
                        {
                            DeletePreviousXml(xmlpath);
                        }

                        ClassDSTXML classDSTXML = new ClassDSTXML();

                        #region Readonly/Local Mode
                        // Example: for a browsed path ending in Plant.dst, fileName is "Plant".
                        // xmlpath becomes the temp folder plus "Plant.xml" and xmltemppath the
                        // temp folder plus "Plant temp.xml". backpath and dblpath are "Plant.bak"
                        // and "Plant.dbl" appended directly to the string EditPathString returns
                        // for strdstPath.
                        string fileName = Path.GetFileNameWithoutExtension(strBrowsedFiledPath);
                        // strdstPath is the folder string used for the .bak and .dbl files. strfn
                        // is the absolute form of the browsed path, and it is the file that gets
                        // copied to the backup and passed to DSTtoXML.
                        strdstPath = PathStringExist(EditPathString(strBrowsedFiledPath));
                        strfn = Path.GetFullPath(strBrowsedFiledPath);

                        // Path.GetTempPath returns a path that ends in a directory separator, so
                        // plain string concatenation yields a valid file path.
                        xmlpath = Path.GetTempPath() + fileName + ".xml";
                        xmltemppath = Path.GetTempPath() + fileName + " temp.xml";
                        string backpath = EditPathString(strdstPath) + fileName + ".bak";
                        dblpath = EditPathString(strdstPath) + fileName + ".dbl";

                        //delete .dbl locked file if exists but the lock is hanging on explorer
                        try
                        {
                            // A leftover .dbl would stop the editable-mode section from writing a
                            // new lock. File.Delete throws when the file is still open without
                            // delete sharing, as it is while some fstreamLock stream holds it. The
                            // empty catch then leaves the file in place and the load goes on.
                            if (File.Exists(dblpath))
                                File.Delete(dblpath);
                        }
                        catch (Exception) { }

                        //for desktop connector here
                        if (isDSTFromCloud(Path.ChangeExtension(dblpath, ".dst")))
                        {
                            // The .dst checked here is the one beside the .dbl, built from
                            // strdstPath and fileName rather than strfn. When isDSTFromCloud
                            // returns true, LaunchDSTTool is given the unlock label. The matching
                            // call with the lock label comes later, just before a new .dbl is
                            // written.
                            LaunchDSTTool(Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Unlock");
                        }

                        //back copy option goes here
                        if (frmSettings.iBackFileType == 1)
                        {
                            // iBackFileType 1 backs up without asking: the .dst is copied to the
                            // .bak, and an existing backup is overwritten. A copy failure is
                            // reported in a message box and the load continues without a backup.
                            try
                            {
                                if (!File.Exists(backpath))
                                {
                                    File.Copy(strfn, backpath);
                                }
                                else
                                {
                                    // Before overwriting an existing backup, the tree selection is
                                    // cleared and the wait cursor shown, as in the overwrite paths
                                    // of mode 0.
                                    advTree1.SelectedNodes.Clear();
                                    Cursor.Current = Cursors.WaitCursor;
                                    File.Copy(strfn, backpath, true);
                                }
                            }
                            catch (Exception e1)
                            {
                                DevComponents.DotNetBar.MessageBoxEx.Show(e1.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        // iBackFileType 0 asks the user, except when IsVaultProcess is true, in
                        // which case the copy is made silently. A value other than 0 or 1 makes no
                        // backup at all.
                        if (frmSettings.iBackFileType == 0)
                        {
                            try
                            {
                                if (!File.Exists(backpath))
                                {
                                    if (IsVaultProcess)
                                    {
                                        File.Copy(strfn, backpath); //silently copy the vault file without asking to the user
                                    }
                                    else
                                    {
                                        // The progress display is hidden before the question
                                        // dialog appears. A No answer leaves the file without a
                                        // backup, and loading continues.
                                        HideProgress();
                                        // ask user to copy
                                        if (DevComponents.DotNetBar.MessageBoxEx.Show(All_Classes.ClsLogError.MessageSplit(m_ResourceManager.GetString("theBackupFile") + " '" + fileName + ".bak'" + Environment.NewLine +
                                                m_ResourceManager.GetString("WantToCreateBackup"), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                        {
                                            File.Copy(strfn, backpath);
                                        }
                                    }
                                }
                                else
                                {
                                    // When a backup already exists in mode 0, the selection is
                                    // cleared before either the silent vault overwrite or the
                                    // replace question.
                                    advTree1.SelectedNodes.Clear();
                                    if (IsVaultProcess)
                                    {
                                        Cursor.Current = Cursors.WaitCursor;
                                        File.Copy(strfn, backpath, true); //silently copy the vault file without asking to the user

                                    }
                                    else
                                    {
                                        // The question has three outcomes. Yes overwrites the
                                        // .bak, No keeps the old .bak and continues, and Cancel
                                        // abandons the load entirely.
                                        HideProgress();
                                        // if backup file already exist then show message
                                        DialogResult dlgBackup = DevComponents.DotNetBar.MessageBoxEx.Show(All_Classes.ClsLogError.MessageSplit(m_ResourceManager.GetString("theBackupFile") + " '" + fileName +
                                                ".bak' " + m_ResourceManager.GetString("alreadyExist") + Environment.NewLine + m_ResourceManager.GetString("doYouWantReplace"), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                        if (dlgBackup == DialogResult.Yes)
                                        {
                                            // Progress is shown again only when btnLogin is
                                            // disabled and a vault operation is in progress. In
                                            // any other case the progress display stays hidden
                                            // after the dialog.
                                            if (btnLogin.Enabled == false && IsVaultOperationProgress == true)
                                                ShowProgress();
                                            Cursor.Current = Cursors.WaitCursor;
                                            File.Copy(strfn, backpath, true);
                                        }
                                        else if (dlgBackup == DialogResult.No)
                                        {
                                            // No keeps the existing .bak unchanged. Only the wait
                                            // cursor is set before loading continues.
                                            Cursor.Current = Cursors.WaitCursor;
                                        }
                                        else if (dlgBackup == DialogResult.Cancel)
                                        {
                                            btnLockUnLock.Enabled = false; // we dont want to edit or save our chages if user denies with the backup
                                            // This early return comes after the copy/paste tables
                                            // were reset and the previous temp XML and any .dbl
                                            // were deleted. It comes before conversion, locking
                                            // and the tree rebuild, so the tree keeps what it
                                            // showed before.
                                            strBrowsedFiledPath = string.Empty;
                                            return;
                                        }
                                    }
                                }
                            }
                            catch (Exception e1)
                            {
                                // A backup failure in mode 0 is reported but does not stop the
                                // load.
                                HideProgress();
                                DevComponents.DotNetBar.MessageBoxEx.Show(e1.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        // DSTtoXML receives the full .dst path and the new temp xmlpath. The XML
                        // that Doc.Load reads further down comes from xmlpath, so a failure to
                        // produce it shows up at that later step. openRO is set to false here, so
                        // the enabling decision near the end depends on regOK alone in this path.
                        classDSTXML.DSTtoXML(strfn, xmlpath);
                        openRO = false;

                        #endregion

                        #region Editable Mode

                        // To Check whether .dst is read Only or Not
                        finfo = new FileInfo(strfn);
                        try
                        {
                            // The grids become editable and a lock is written when no .dbl file
                            // exists. The file was deleted earlier in this method, so this branch
                            // is skipped only if that deletion failed.
                            if (!File.Exists(dblpath))
                            {
                                //for desktop connector
                                if (isDSTFromCloud(Path.ChangeExtension(dblpath, ".dst")))
                                {
                                    // The lock label is sent to LaunchDSTTool just before this
                                    // instance writes its own .dbl. This pairs with the unlock
                                    // call made near the top of the method.
                                    LaunchDSTTool(Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Lock");
                                }

                                // The lock button caption switches to the Unlock text and every
                                // grid is made editable only when a new lock is about to be
                                // written. If the .dbl remained, these controls keep whatever
                                // state they already had.
                                btnLockUnLock.Text = m_ResourceManager.GetString("Unlock");
                                superTooltipSSM2.SetSuperTooltip(btnLockUnLock, new SuperTooltipInfo(m_ResourceManager.GetString("Unlock"), "", m_ResourceManager.GetString("Unlockthesheetset"), null, null, eTooltipColor.Lemon));
                                //Enable All Tabs
                                gridSheetSetProp.ReadOnly = false;
                                gridProjectControl.ReadOnly = false;
                                gridSheetCustomProp.ReadOnly = false;
                                gridSheetCreation.ReadOnly = false;
                                gridSheetSetCustomProp.ReadOnly = false;
                                gridControl1.ReadOnly = false;
                                gridControl2.ReadOnly = false;

                                // FileMode.CreateNew only succeeds when the file is absent. If
                                // another process creates it after the check above, CreateNew
                                // throws and the catch block clears the grids and returns.
                                fstreamLock = new FileStream(dblpath, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                                // The lock file holds a [UserInfo] section with the current
                                // Windows user name and machine name, so whoever holds the lock
                                // can be read from the file.
                                StreamWriter stream = new StreamWriter(fstreamLock);
                                stream.Write("[UserInfo]\r\r\nUserName=" + Environment.UserName + "\r\r\nMachine=" + Environment.MachineName + "\r\r\n\r\n");
                                stream.Flush();
                                // Closing the StreamWriter also closes the fstreamLock stream
                                // underneath it, which is why the file is reopened two lines
                                // further on.
                                stream.Close();
                                // The Hidden attribute is added to whatever attributes the file
                                // already has, after the contents are written.
                                File.SetAttributes(dblpath, File.GetAttributes(dblpath) | FileAttributes.Hidden);
                                // The reopened stream stays in the fstreamLock field while the
                                // lock is held. FileShare.Read lets other processes read the .dbl
                                // but not open it for writing or delete it, so a File.Delete of it
                                // fails while this stream is open.
                                fstreamLock = new FileStream(dblpath, FileMode.Open, FileAccess.Write, FileShare.Read);
                            }
                        }
                        catch (Exception e2)
                        {
                            // A lock failure aborts the load. gridControl2 is unbound,
                            // dtsFirstGrid's tables are cleared if it has any, and gridControl1's
                            // rows and columns are removed. Each step has its own try, so one
                            // failure does not skip the rest.
                            HideProgress();
                            DevComponents.DotNetBar.MessageBoxEx.Show(e2.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            gridControl2.DataSource = null;
                            try
                            {
                                if (dtsFirstGrid.Tables.Count != 0)
                                {
                                    dtsFirstGrid.Tables.Clear();
                                }
                            }
                            catch { }
                            try
                            {
                                gridControl1.DataRows.Clear();
                                gridControl1.Columns.Clear();

                            }
                            catch (Exception exe)
                            {
                                // Only a failure while clearing gridControl1 is logged and shown.
                                // A failure while clearing dtsFirstGrid is ignored silently.
                                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->LoadFile():Unable to Clear GridControl1: ", exe.Source + " ==> " + exe.Message + " ==> " + exe.StackTrace + " ==> END ");
                                HideProgress();
                                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: " + "LoadFile():Unable to Clear GridControl1: -> " + e2.Message + Environment.NewLine + e2.StackTrace);
                            }
                            gridControl1.Refresh();
                            // This return skips the recent-document update, the tree rebuild and
                            // the control enabling, although the new temp XML has already been
                            // written.
                            return;
                        }

                        #endregion

                        #region Recent Document Handling

                        //Recent documents goes here
                        string recent = Path.GetFileName(strBrowsedFiledPath);
                        // recent is only the file name with its extension. It serves as the value
                        // name and data in RecentDocuments and as caption text, while
                        // RecentDocPath maps the same name to the full path. Two files with the
                        // same name in different folders therefore share one entry.
                        RegistryKey myKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecentDocuments", true);
                        RegistryKey myKeyPath = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecentDocPath", true);
                        // When RecentDocuments already exists, the write depends on how full the
                        // list is. The capacity is 9, matching the nine recent buttons.
                        if (myKey != null)
                        {
                            // The list is full and the name is already shown in its own numbered
                            // button. The values are rewritten in place, which refreshes the
                            // stored path without changing the count.
                            if (myKey.ValueCount == 9 && myKeyPath.ValueCount == 9 &&
                                (btnRecent1.Text == "&1. " + recent || btnRecent2.Text == "&2. " + recent || btnRecent3.Text == "&3. " + recent ||
                                            btnRecent4.Text == "&4. " + recent || btnRecent5.Text == "&5. " + recent || btnRecent6.Text == "&6. " + recent ||
                                            btnRecent7.Text == "&7. " + recent || btnRecent8.Text == "&8. " + recent || btnRecent9.Text == "&9. " + recent))
                            {
                                try
                                {
                                    // Setting an existing value name replaces its data, so
                                    // ValueCount stays at 9 after this write.
                                    myKey.SetValue(recent, recent);
                                    myKeyPath.SetValue(recent, strBrowsedFiledPath);
                                }
                                catch { }
                            }
                            else if (myKey.ValueCount != 9 && myKeyPath.ValueCount != 9)
                            {
                                // The list is not full, so the name is added to both keys, or
                                // overwritten if it is already present.
                                try
                                {
                                    myKey.SetValue(recent, recent);
                                    myKeyPath.SetValue(recent, strBrowsedFiledPath);
                                }
                                catch { }
                            }
                            //#879 bad handling of recent files
                            else if (btnRecent9.Text != string.Empty)
                            {
                                // The list is full and the name is not shown. The entry named by
                                // the ninth button is removed from both keys before the new name
                                // is written, which keeps the count at 9. Remove(0, 3) drops "&9."
                                // and Trim drops the space, so "&9. Old.dst" gives "Old.dst".
                                // DeleteValue throws when no value has that name, and the empty
                                // catch then skips adding the new name as well.
                                try
                                {
                                    myKey.DeleteValue(btnRecent9.Text.Remove(0, 3).Trim()); //remove deleted recent file
                                    myKeyPath.DeleteValue(btnRecent9.Text.Remove(0, 3).Trim());
                                    myKey.SetValue(recent, recent); //create new
                                    myKeyPath.SetValue(recent, strBrowsedFiledPath);
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            // This is the first use: both keys are created and the file becomes
                            // the only entry. Here RecentDocPath receives the path with its
                            // extension forced to .dst, while the branches above store
                            // strBrowsedFiledPath as it is.
                            RegistryKey rkSubKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecentDocuments");
                            RegistryKey rkSubKeyRecentDocPath = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecentDocPath");
                            rkSubKey.SetValue(recent, recent);
                            rkSubKeyRecentDocPath.SetValue(recent, Path.ChangeExtension(strBrowsedFiledPath, ".dst"));
                        }

                        //#879 bad handling of recent files
                        RegistryKey rkRecentDocuments = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\RecentDocuments");
                        // The key is reopened read-only only to read ValueCount for the fallback
                        // shift. The button captions, not the registry, decide which slot the file
                        // already occupies.
                        if (rkRecentDocuments != null)
                        {
                            // Caption rotation: if the file already sits in slot 1, nothing
                            // changes. If it sits in slot k (2 to 9), slots 1 to k-1 each move
                            // down one place and the file goes to slot 1, while slots after k stay
                            // untouched. Example: with A, B and C in slots 1 to 3 and C opened,
                            // slot 3 gets B, slot 2 gets A and slot 1 gets C.
                            if (btnRecent1.Text != "&1. " + recent)
                            {
                                // Each branch copies from the highest affected slot downwards, so
                                // every caption is read before it is overwritten.
                                if (btnRecent2.Text == "&2. " + recent)
                                {
                                    if (btnRecent1.Text != string.Empty)
                                    {
                                        try
                                        {
                                            // Remove(0, 3) followed by Trim strips the "&N."
                                            // prefix and its space, leaving the name. Any '&' left
                                            // in the name is then doubled before it goes back into
                                            // a caption, because a single '&' in a Windows Forms
                                            // style caption marks the access key.
                                            string temp1 = btnRecent1.Text.Remove(0, 3).Trim();
                                            if (temp1.Contains('&'))
                                                temp1 = temp1.Replace("&", "&&");
                                            btnRecent2.Text = "&2. " + temp1;
                                        }
                                        catch { }
                                    }
                                    btnRecent1.Text = "&1. " + recent;
                                }
                                else if (btnRecent3.Text == "&3. " + recent)
                                {
                                    // For slot 3, slot 2 moves to 3 and then slot 1 moves to 2. An
                                    // empty source caption is not copied, so the slot below it
                                    // keeps its old text.
                                    if (btnRecent2.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp2 = btnRecent2.Text.Remove(0, 3).Trim();
                                            if (temp2.Contains('&'))
                                                temp2 = temp2.Replace("&", "&&");
                                            btnRecent3.Text = "&3. " + temp2;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent1.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp1 = btnRecent1.Text.Remove(0, 3).Trim();
                                            if (temp1.Contains('&'))
                                                temp1 = temp1.Replace("&", "&&");
                                            btnRecent2.Text = "&2. " + temp1;
                                        }
                                        catch { }
                                    }
                                    btnRecent1.Text = "&1. " + recent;
                                }
                                else if (btnRecent4.Text == "&4. " + recent)
                                {
                                    // For slot 4, the captions of slots 3, 2 and 1 move to 4, 3
                                    // and 2, in that order, before the file takes slot 1.
                                    if (btnRecent3.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp3 = btnRecent3.Text.Remove(0, 3).Trim();
                                            if (temp3.Contains('&'))
                                                temp3 = temp3.Replace("&", "&&");
                                            btnRecent4.Text = "&4. " + temp3;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent2.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp2 = btnRecent2.Text.Remove(0, 3).Trim();
                                            if (temp2.Contains('&'))
                                                temp2 = temp2.Replace("&", "&&");
                                            btnRecent3.Text = "&3. " + temp2;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent1.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp1 = btnRecent1.Text.Remove(0, 3).Trim();
                                            if (temp1.Contains('&'))
                                                temp1 = temp1.Replace("&", "&&");
                                            btnRecent2.Text = "&2. " + temp1;
                                        }
                                        catch { }
                                    }
                                    btnRecent1.Text = "&1. " + recent;
                                }
                                else if (btnRecent5.Text == "&5. " + recent)
                                {
                                    // For slot 5, slots 4 down to 1 shift one place each, highest
                                    // first, and the file takes slot 1.
                                    if (btnRecent4.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp4 = btnRecent4.Text.Remove(0, 3).Trim();
                                            if (temp4.Contains('&'))
                                                temp4 = temp4.Replace("&", "&&");
                                            btnRecent5.Text = "&5. " + temp4;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent3.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp3 = btnRecent3.Text.Remove(0, 3).Trim();
                                            if (temp3.Contains('&'))
                                                temp3 = temp3.Replace("&", "&&");
                                            btnRecent4.Text = "&4. " + temp3;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent2.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp2 = btnRecent2.Text.Remove(0, 3).Trim();
                                            if (temp2.Contains('&'))
                                                temp2 = temp2.Replace("&", "&&");
                                            btnRecent3.Text = "&3. " + temp2;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent1.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp1 = btnRecent1.Text.Remove(0, 3).Trim();
                                            if (temp1.Contains('&'))
                                                temp1 = temp1.Replace("&", "&&");
                                            btnRecent2.Text = "&2. " + temp1;
                                        }
                                        catch { }
                                    }
                                    btnRecent1.Text = "&1. " + recent;
                                }
                                else if (btnRecent6.Text == "&6. " + recent)
                                {
                                    // For slot 6, slots 5 down to 1 shift one place each, highest
                                    // first.
                                    if (btnRecent5.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp5 = btnRecent5.Text.Remove(0, 3).Trim();
                                            if (temp5.Contains('&'))
                                                temp5 = temp5.Replace("&", "&&");
                                            btnRecent6.Text = "&6. " + temp5;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent4.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp4 = btnRecent4.Text.Remove(0, 3).Trim();
                                            if (temp4.Contains('&'))
                                                temp4 = temp4.Replace("&", "&&");
                                            btnRecent5.Text = "&5. " + temp4;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent3.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp3 = btnRecent3.Text.Remove(0, 3).Trim();
                                            if (temp3.Contains('&'))
                                                temp3 = temp3.Replace("&", "&&");
                                            btnRecent4.Text = "&4. " + temp3;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent2.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp2 = btnRecent2.Text.Remove(0, 3).Trim();
                                            if (temp2.Contains('&'))
                                                temp2 = temp2.Replace("&", "&&");
                                            btnRecent3.Text = "&3. " + temp2;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent1.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp1 = btnRecent1.Text.Remove(0, 3).Trim();
                                            if (temp1.Contains('&'))
                                                temp1 = temp1.Replace("&", "&&");
                                            btnRecent2.Text = "&2. " + temp1;
                                        }
                                        catch { }
                                    }
                                    btnRecent1.Text = "&1. " + recent;
                                }
                                else if (btnRecent7.Text == "&7. " + recent)
                                {
                                    // For slot 7, slots 6 down to 1 shift one place each, highest
                                    // first.
                                    if (btnRecent6.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp6 = btnRecent6.Text.Remove(0, 3).Trim();
                                            if (temp6.Contains('&'))
                                                temp6 = temp6.Replace("&", "&&");
                                            btnRecent7.Text = "&7. " + temp6;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent5.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp5 = btnRecent5.Text.Remove(0, 3).Trim();
                                            if (temp5.Contains('&'))
                                                temp5 = temp5.Replace("&", "&&");
                                            btnRecent6.Text = "&6. " + temp5;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent4.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp4 = btnRecent4.Text.Remove(0, 3).Trim();
                                            if (temp4.Contains('&'))
                                                temp4 = temp4.Replace("&", "&&");
                                            btnRecent5.Text = "&5. " + temp4;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent3.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp3 = btnRecent3.Text.Remove(0, 3).Trim();
                                            if (temp3.Contains('&'))
                                                temp3 = temp3.Replace("&", "&&");
                                            btnRecent4.Text = "&4. " + temp3;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent2.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp2 = btnRecent2.Text.Remove(0, 3).Trim();
                                            if (temp2.Contains('&'))
                                                temp2 = temp2.Replace("&", "&&");
                                            btnRecent3.Text = "&3. " + temp2;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent1.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp1 = btnRecent1.Text.Remove(0, 3).Trim();
                                            if (temp1.Contains('&'))
                                                temp1 = temp1.Replace("&", "&&");
                                            btnRecent2.Text = "&2. " + temp1;
                                        }
                                        catch { }
                                    }
                                    btnRecent1.Text = "&1. " + recent;
                                }
                                else if (btnRecent8.Text == "&8. " + recent)
                                {
                                    // For slot 8, slots 7 down to 1 shift one place each, highest
                                    // first. Slot 9 is left as it was.
                                    if (btnRecent7.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp7 = btnRecent7.Text.Remove(0, 3).Trim();
                                            if (temp7.Contains('&'))
                                                temp7 = temp7.Replace("&", "&&");
                                            btnRecent8.Text = "&8. " + temp7;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent6.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp6 = btnRecent6.Text.Remove(0, 3).Trim();
                                            if (temp6.Contains('&'))
                                                temp6 = temp6.Replace("&", "&&");
                                            btnRecent7.Text = "&7. " + temp6;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent5.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp5 = btnRecent5.Text.Remove(0, 3).Trim();
                                            if (temp5.Contains('&'))
                                                temp5 = temp5.Replace("&", "&&");
                                            btnRecent6.Text = "&6. " + temp5;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent4.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp4 = btnRecent4.Text.Remove(0, 3).Trim();
                                            if (temp4.Contains('&'))
                                                temp4 = temp4.Replace("&", "&&");
                                            btnRecent5.Text = "&5. " + temp4;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent3.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp3 = btnRecent3.Text.Remove(0, 3).Trim();
                                            if (temp3.Contains('&'))
                                                temp3 = temp3.Replace("&", "&&");
                                            btnRecent4.Text = "&4. " + temp3;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent2.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp2 = btnRecent2.Text.Remove(0, 3).Trim();
                                            if (temp2.Contains('&'))
                                                temp2 = temp2.Replace("&", "&&");
                                            btnRecent3.Text = "&3. " + temp2;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent1.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp1 = btnRecent1.Text.Remove(0, 3).Trim();
                                            if (temp1.Contains('&'))
                                                temp1 = temp1.Replace("&", "&&");
                                            btnRecent2.Text = "&2. " + temp1;
                                        }
                                        catch { }
                                    }
                                    btnRecent1.Text = "&1. " + recent;
                                }
                                else if (btnRecent9.Text == "&9. " + recent)
                                {
                                    // For slot 9, all eight slots above it shift down one place.
                                    // This drops the file's old slot 9 caption, which the new slot
                                    // 1 entry replaces.
                                    if (btnRecent8.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp8 = btnRecent8.Text.Remove(0, 3).Trim();
                                            if (temp8.Contains('&'))
                                                temp8 = temp8.Replace("&", "&&");
                                            btnRecent9.Text = "&9. " + temp8;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent7.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp7 = btnRecent7.Text.Remove(0, 3).Trim();
                                            if (temp7.Contains('&'))
                                                temp7 = temp7.Replace("&", "&&");
                                            btnRecent8.Text = "&8. " + temp7;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent6.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp6 = btnRecent6.Text.Remove(0, 3).Trim();
                                            if (temp6.Contains('&'))
                                                temp6 = temp6.Replace("&", "&&");
                                            btnRecent7.Text = "&7. " + temp6;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent5.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp5 = btnRecent5.Text.Remove(0, 3).Trim();
                                            if (temp5.Contains('&'))
                                                temp5 = temp5.Replace("&", "&&");
                                            btnRecent6.Text = "&6. " + temp5;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent4.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp4 = btnRecent4.Text.Remove(0, 3).Trim();
                                            if (temp4.Contains('&'))
                                                temp4 = temp4.Replace("&", "&&");
                                            btnRecent5.Text = "&5. " + temp4;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent3.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp3 = btnRecent3.Text.Remove(0, 3).Trim();
                                            if (temp3.Contains('&'))
                                                temp3 = temp3.Replace("&", "&&");
                                            btnRecent4.Text = "&4. " + temp3;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent2.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp2 = btnRecent2.Text.Remove(0, 3).Trim();
                                            if (temp2.Contains('&'))
                                                temp2 = temp2.Replace("&", "&&");
                                            btnRecent3.Text = "&3. " + temp2;
                                        }
                                        catch { }
                                    }
                                    if (btnRecent1.Text != string.Empty)
                                    {
                                        try
                                        {
                                            string temp1 = btnRecent1.Text.Remove(0, 3).Trim();
                                            if (temp1.Contains('&'))
                                                temp1 = temp1.Replace("&", "&&");
                                            btnRecent2.Text = "&2. " + temp1;
                                        }
                                        catch { }
                                    }
                                    if (recent.Contains('&'))
                                        recent = recent.Replace("&", "&&");
                                    btnRecent1.Text = "&1. " + recent;
                                }
                                else
                                {
                                    // When the file is in no slot, the loop runs from i =
                                    // ValueCount down to 1, each step copying slot i-1 into slot
                                    // i, and the last step writes the file into slot 1. ValueCount
                                    // is read after this load's registry write, so it already
                                    // counts the new name. Example: with 3 values, slot 2 moves to
                                    // 3, slot 1 moves to 2 and the file fills slot 1, while slots
                                    // above 3 keep their captions. Values of i above 9 match no
                                    // branch.
                                    for (int i = rkRecentDocuments.ValueCount; i >= 1; i--)
                                    {
                                        if (i == 1)
                                        {
                                            try
                                            {
                                                if (recent != string.Empty)
                                                {
                                                    if (recent.Contains('&'))
                                                        recent = recent.Replace("&", "&&");
                                                }
                                                btnRecent1.Text = "&1. " + recent;
                                            }
                                            catch { }
                                        }
                                        else if (i == 2)
                                        {
                                            try
                                            {
                                                if (btnRecent1.Text != string.Empty)
                                                {
                                                    string temp1 = btnRecent1.Text.Remove(0, 3).Trim();
                                                    btnRecent2.Text = "&2. " + temp1;
                                                }
                                            }
                                            catch { }
                                        }
                                        else if (i == 3)
                                        {
                                            try
                                            {
                                                if (btnRecent2.Text != string.Empty)
                                                {
                                                    string temp2 = btnRecent2.Text.Remove(0, 3).Trim();
                                                    btnRecent3.Text = "&3. " + temp2;
                                                }
                                            }
                                            catch { }
                                        }
                                        else if (i == 4)
                                        {
                                            try
                                            {
                                                if (btnRecent3.Text != string.Empty)
                                                {
                                                    string temp3 = btnRecent3.Text.Remove(0, 3).Trim();
                                                    btnRecent4.Text = "&4. " + temp3;
                                                }
                                            }
                                            catch { }
                                        }
                                        else if (i == 5)
                                        {
                                            try
                                            {
                                                if (btnRecent4.Text != string.Empty)
                                                {
                                                    string temp4 = btnRecent4.Text.Remove(0, 3).Trim();
                                                    btnRecent5.Text = "&5. " + temp4;
                                                }
                                            }
                                            catch { }
                                        }
                                        else if (i == 6)
                                        {
                                            try
                                            {
                                                if (btnRecent5.Text != string.Empty)
                                                {
                                                    string temp5 = btnRecent5.Text.Remove(0, 3).Trim();
                                                    btnRecent6.Text = "&6. " + temp5;
                                                }
                                            }
                                            catch { }
                                        }
                                        else if (i == 7)
                                        {
                                            try
                                            {
                                                if (btnRecent6.Text != string.Empty)
                                                {
                                                    string temp6 = btnRecent6.Text.Remove(0, 3).Trim();
                                                    btnRecent7.Text = "&7. " + temp6;
                                                }
                                            }
                                            catch { }
                                        }
                                        else if (i == 8)
                                        {
                                            try
                                            {
                                                if (btnRecent7.Text != string.Empty)
                                                {
                                                    string temp7 = btnRecent7.Text.Remove(0, 3).Trim();
                                                    btnRecent8.Text = "&8. " + temp7;
                                                }
                                            }
                                            catch { }
                                        }
                                        else if (i == 9)
                                        {
                                            try
                                            {
                                                if (btnRecent8.Text != string.Empty)
                                                {
                                                    string temp8 = btnRecent8.Text.Remove(0, 3).Trim();
                                                    btnRecent9.Text = "&9. " + temp8;
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                        }

                        #endregion

                        //reset the doc
                        try
                        {
                            // Doc is reloaded from the new temp XML, and its InnerXml is written
                            // as one line to xmltemppath, so the temp copy starts out matching
                            // what was just loaded. A failure here is reported and ends the load,
                            // with the lock already taken and the recent list already updated.
                            string outerXml = string.Empty;
                            Doc.Load(xmlpath);
                            outerXml = Doc.InnerXml;
                            using (StreamWriter outputFile = new StreamWriter(xmltemppath))
                            {
                                outputFile.WriteLine(outerXml);
                            }
                        }
                        catch (Exception exe)
                        {
                            HideProgress();
                            DevComponents.DotNetBar.MessageBoxEx.Show(exe.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // The indexer returns the child element named AcSmDatabase. If the XML has
                        // no such element it yields null, and reading ChildNodes then throws into
                        // the outer catch.
                        XmlNodeList xnl = Doc["AcSmDatabase"].ChildNodes;
                        // advTree1 and arlAllShees are emptied before CheckChildren walks the
                        // child nodes from a null parent. BeginUpdate and EndUpdate bracket the
                        // rebuild so the tree is not redrawn after every added node.
                        advTree1.Nodes.Clear();
                        arlAllShees.Clear();
                        advTree1.BeginUpdate();
                        CheckChildren(xnl, null);
                        advTree1.EndUpdate();
                        //Scroll Bar Visibility Left-Sided fixed here.
                        try
                        {
                            // When a horizontal scroll bar is visible, it is docked to the bottom
                            // of the tree. Any error here is ignored, since it only affects
                            // layout.
                            if (advTree1.HScrollBar != null && advTree1.HScrollBar.Visible == true)
                                advTree1.HScrollBar.Dock = DockStyle.Bottom;
                        }
                        catch { }

                        //Read-only mode
                        if (regOK && !openRO)
                        {
                            //Enable All Tabs
                            btnApplyQAT.Enabled = true;
                            // This branch runs when regOK is true. The editing, copy/paste, save,
                            // find and lock controls listed here are enabled, the import and
                            // export tabs are shown, and the grids get the SetGridStyle look.
                            sideNavApplyMenu.Enabled = true;
                            BtnCancel.Enabled = true;
                            btnApply.Enabled = true;
                            btnCopyProperties.Enabled = true;
                            btnPasteProperties.Enabled = true;
                            btnSheetIndex.Enabled = true;
                            btnSheetCount.Enabled = true;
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
                            // bReadOnlyAlertHide is cleared in this branch and set in the other
                            // one, so it tracks whether the editing controls were disabled.
                            bReadOnlyAlertHide = false;

                            XceedGridContainer.SetGridStyle(gridSheetSetProp);
                            XceedGridContainer.SetGridStyle(gridProjectControl);
                            XceedGridContainer.SetGridStyle(gridSheetCustomProp);
                            XceedGridContainer.SetGridStyle(gridSheetCreation);
                            XceedGridContainer.SetGridStyle(gridSheetSetCustomProp);
                            XceedGridContainer.SetGridStyle(gridControl1);
                            XceedGridContainer.SetGridStyle(gridControl2);
                            // PropertyGridStyle is called after the per-grid styling in both
                            // branches.
                            PropertyGridStyle();
                        }
                        else
                        {
                            // When regOK is false, the same controls are disabled, except that
                            // sideNavCloseSheet stays enabled and rbnTabExport stays visible. The
                            // grids then use the alternative style from clsXceedNewGridStyle.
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
                            bReadOnlyAlertHide = true;

                            //User is Trying to open Read-Only File hence lookup Style.
                            clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetSetProp);
                            clsXceedNewGridStyle.SetGridStyleNewStyle(gridProjectControl);
                            clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetCustomProp);
                            clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetCreation);
                            clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetSetCustomProp);
                            clsXceedNewGridStyle.SetGridStyleNewStyle(gridControl1);
                            clsXceedNewGridStyle.SetGridStyleNewStyle(gridControl2);
                            PropertyGridStyle();
                        }

                        // Column 0 of each grid is shaded light grey after styling. The
                        // column-count check keeps a grid with no columns from throwing on
                        // Columns[0].
                        if (this.gridSheetSetProp.Columns.Count > 0)
                            this.gridSheetSetProp.Columns[0].BackColor = System.Drawing.Color.LightGray;
                        if (this.gridProjectControl.Columns.Count > 0)
                            this.gridProjectControl.Columns[0].BackColor = System.Drawing.Color.LightGray;
                        if (this.gridSheetCustomProp.Columns.Count > 0)
                            this.gridSheetCustomProp.Columns[0].BackColor = System.Drawing.Color.LightGray;
                        if (this.gridSheetCreation.Columns.Count > 0)
                            this.gridSheetCreation.Columns[0].BackColor = System.Drawing.Color.LightGray;
                        if (this.gridSheetSetCustomProp.Columns.Count > 0)
                            this.gridSheetSetCustomProp.Columns[0].BackColor = System.Drawing.Color.LightGray;
                        if (this.gridControl1.Columns.Count > 0)
                            this.gridControl1.Columns[0].BackColor = System.Drawing.Color.LightGray;
                        if (this.gridControl2.Columns.Count > 0)
                            this.gridControl2.Columns[0].BackColor = System.Drawing.Color.LightGray;
                    }
                    else
                    {
                        HideProgress();
                        DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("selectDST"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // From here on the code runs whether or not Result was true, so a call with Result
                // false only refreshes the view of the data already loaded.
                advTree1.Refresh();
                advTree1.SelectedNodes.Clear();
                if (this.advTree1.Nodes.Count != 0)
                {
                    // The first top-level node is selected only when the tree has nodes, so the
                    // rename step and the lock-button enabling below are skipped for an empty
                    // tree.
                    advTree1.SelectedNode = advTree1.Nodes[0];

                    RegistryKey myReNameActualKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\ReNameActualFile");
                    // Convert.ToBoolean turns a missing value, for which GetValue returns null,
                    // into false. So AllSheetID runs only when the ReNameActualFile key exists and
                    // its bReNameActualFile value converts to true.
                    if (myReNameActualKey != null && Convert.ToBoolean(myReNameActualKey.GetValue("bReNameActualFile")))
                    {
                        AllSheetID(); //If Option for ReNameActualFile is set to TRUE in main ribbon tab then RenameActualSheetFile
                    }
                    // In the regOK case this enables the lock button again, even when the editable
                    // branch above was skipped through an early return path that still reaches
                    // here.
                    if (regOK)
                        btnLockUnLock.Enabled = true;
                }


                //get the latest count
                if (chkSheetswithNoPublish.Checked)
                {
                    // With chkSheetswithNoPublish checked, the caption reuses the current
                    // iSheetCount. Otherwise GetAllSheetCount recomputes the count and stores it
                    // back in the field before the caption is set.
                    btnSheetCount.Text = m_ResourceManager.GetString("PasteSheetCount") + iSheetCount.ToString();
                }
                else
                {
                    this.iSheetCount = this.GetAllSheetCount();
                    btnSheetCount.Text = m_ResourceManager.GetString("PasteSheetCount") + this.iSheetCount.ToString();
                }

                // Disable rec empty button
                this.DisableEmptyRecButtons();

                // The tab-changed handler is called directly with this method's sender and e, so
                // the ribbon refreshes as if the selected tab had just changed.
                ribbonControlSSM_SelectedRibbonTabChanged(sender, e);
            }
            catch (Exception e3)
            {
                // Anything not caught by an inner block ends here. The progress display is hidden,
                // the message is shown, and the exception's source, message and stack trace are
                // logged through TrackAutoChart.
                HideProgress();
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-LoadFile()" + e3.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->LoadFile(): ", e3.Source + " ==> " + e3.Message + " ==> " + e3.StackTrace + " ==> END ");
            }
        }
        #endregion
    }
}
