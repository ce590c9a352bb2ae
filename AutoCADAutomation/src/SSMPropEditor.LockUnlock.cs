/*
 * Toggles the sheet set between an editable, locked state and a read-only, released state, and
 * picks the direction from the lock button's current caption. Releasing may first ask to save
 * pending edits. It then either writes the properties and the XML back, or reloads the DST through
 * ClassDSTXML and rebuilds the tree, before closing the held lock stream, deleting the lock file
 * at dblpath and making the grids read-only. Locking reloads the DST into Doc, rebuilds advTree1,
 * restores the prior selection, refills the sheet set or sheet panels and then tries to create a
 * hidden lock file. The open fstreamLock handle, shared with the rest of the form, is what holds
 * the lock, and whether a lock file already exists decides between editing and read-only. The
 * caption, tooltip, toolbar and grid styles are then set from that outcome and from the grids'
 * ReadOnly flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using AutoCADAutomation.All_Classes;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using me = DevComponents.DotNetBar;
using Microsoft.Win32;

namespace AutoCADAutomation
{
	public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
	{

        /// <summary>
        /// Both directions share one handler. The caption is read at the start to choose the branch
        /// and written only near the end, so any early return leaves the caption, tooltip and
        /// toolbar exactly as they were before the click.
        /// </summary>
        private void btnLockUnLock_Click(object sender, System.EventArgs e)
		{
            // locked becomes true only in the lock branch, when a lock file already exists or
            // creating one fails. With it true, the caption step near the end keeps the text at
            // Lock instead of flipping it to Unlock.
            bool locked = false;
            // bDSTChanged is cleared on entry and is raised only around each Doc.Load below, so it
            // reads true just while a reload from the DST is under way.
            bDSTChanged = false;

            try
            {
                // When the layout name check reports empty and edits can still be cancelled, the
                // pending edits are cancelled and the toggle is abandoned. Neither the lock file
                // nor the caption changes in that case.
                if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled == true)
                {
                    BtnCancel_Click(sender, e);
                    return;
                }
                // Both the literal word and the localized resource text are accepted, because the
                // caption is written from the resource manager at the end of every completed
                // click. A localized Unlock caption therefore still selects this release branch.
                if ((btnLockUnLock.Text == "Unlock") || (btnLockUnLock.Text == m_ResourceManager.GetString("Unlock")))
                {
                    // The button symbol changes here, before the save prompt. If the user then
                    // answers Cancel and the method returns, the symbol has changed while the
                    // caption still reads Unlock.
                    btnLockUnLock.ButtonStyle = eButtonStyle.ImageAndText;
                    btnLockUnLock.Symbol = "\uF023"; // unlocked
                    btnLockUnLock.SymbolSize = 11;
                    btnLockUnLock.SymbolColor = Color.Gray;



                    // Without regOK no save prompt is offered. Control goes straight to the
                    // release block, so nothing in Doc is written and nothing is reloaded.
                    if (regOK)
                    {
                        // When bSave is false the prompt is skipped and the release block runs
                        // directly. The release block clears bSave, so a later release won't
                        // prompt unless something sets it again.
                        if (bSave)
                        {
                            // Only Yes saves. Cancel leaves the edits and the lock untouched. No
                            // falls through to the else branch, which discards the edits by
                            // reloading the sheet set from the DST on disk.
                            DialogResult saveAnswer = MessageBoxEx.Show(m_ResourceManager.GetString("SaveChangesSS") + " \"" + strSheetSetName + "\"?", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            if (saveAnswer == DialogResult.Cancel)
                                return;
                            // The empty layout name check is repeated before anything is written.
                            // If it fails, edits are cancelled when possible and the method
                            // returns, leaving the lock held and the caption at Unlock.
                            if (saveAnswer == DialogResult.Yes)
                            {
                                //--------------------------------------> CheckIsLayoutNameEmpty
                                if (CheckIsLayoutNameEmpty())
                                {
                                    if (BtnCancel.Enabled == true)
                                    {
                                        BtnCancel_Click(sender, e);
                                    }
                                    return;
                                }

                                // IsInProcess is false only while the save steps run and goes back
                                // to true after SaveXMLDoc returns. If any save step throws, the
                                // outer catch reports it and IsInProcess is left false.
                                IsInProcess = false;
                                Cursor.Current = Cursors.WaitCursor;

                                // The steps run in a fixed order: properties are saved, then the
                                // optional layout rename, then the optional file rename, and
                                // SaveXMLDoc writes Doc to xmlpath last. The XML file is therefore
                                // written only after both rename decisions have run.
                                SaveAllProperties(false);
                                // If the ReNameLayout key is missing, or its bReNameLayout value
                                // is missing (the GetValue default is false), the layout rename is
                                // skipped.
                                RegistryKey ReNameLayoutKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\ReNameLayout");
                                if (ReNameLayoutKey != null)
                                {
                                    if (Convert.ToBoolean(ReNameLayoutKey.GetValue("bReNameLayout", false)) == true)
                                    {
                                        ChangeLayoutName();
                                    }
                                }
                                RegistryKey renameActualFile = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\ReNameActualFile");

                                if (renameActualFile != null)
                                {
                                    // Unlike the read above, this GetValue has no default. A
                                    // missing bReNameActualFile value returns null,
                                    // Convert.ToBoolean turns null into false, and the file rename
                                    // is skipped.
                                    if (Convert.ToBoolean(renameActualFile.GetValue("bReNameActualFile")) == true)
                                    {
                                        ChangeFileName();
                                    }
                                }

                                SaveXMLDoc(Doc, xmlpath, false);
                                IsInProcess = true;
                            }
                            else
                            {
                                // With strfn empty there is nothing to reload from. Doc keeps the
                                // unsaved edits and control passes directly to the release block.
                                if (strfn != string.Empty)
                                {
                                    FileInfo objFileInfo = new FileInfo(strfn);
                                    objFileInfo.Refresh();

                                    XmlNodeList nodeList;
                                    try
                                    {
                                        // The DST is converted into XML at xmlpath before loading,
                                        // and an empty xmlpath skips the conversion. A failed
                                        // conversion is ignored, so Doc.Load then reads whatever
                                        // xmlpath already contains.
                                        ClassDSTXML objFileConvert = new ClassDSTXML();
                                        if (xmlpath != string.Empty)
                                            objFileConvert.DSTtoXML(strfn, xmlpath);
                                    }
                                    catch (Exception ex5)
                                    {
                                    }


                                    // bDSTChanged is raised only for the duration of this load and
                                    // lowered as soon as it returns.
                                    bDSTChanged = true;
                                    Doc.Load(xmlpath);
                                    bDSTChanged = false;



                                    Cursor.Current = Cursors.WaitCursor;

                                    // The selected nodes are copied into arlSelectedSheets before
                                    // the tree is cleared and rebuilt. These same Node objects are
                                    // added back to SelectedNodes once the rebuild is done.
                                    arlSelectedSheets.Clear();
                                    foreach (Node item in advTree1.SelectedNodes)
                                    {
                                        arlSelectedSheets.Add(item);
                                    }
                                    advTree1.Refresh();



                                    try
                                    {

                                        // The tree and the collections arrAllNodesinTreeview,
                                        // arrSheetIds, arrSheetNames, arrSubsets and hsh are
                                        // emptied together ahead of the rebuild. A failure while
                                        // clearing them is ignored.
                                        advTree1.Nodes.Clear();
                                        arrAllNodesinTreeview.Clear();
                                        arrSheetIds.Clear();
                                        arrSheetNames.Clear();
                                        arrSubsets.Clear();
                                        hsh.Clear();
                                    }
                                    catch { }

                                    {
                                        // The rebuild starts from the children of the AcSmDatabase
                                        // root element, with a null parent. If Doc has no such
                                        // element, the indexer returns null and the resulting
                                        // exception goes to the outer catch, which skips the lock
                                        // step and the caption update.
                                        nodeList = Doc["AcSmDatabase"].ChildNodes;
                                        arlAllShees.Clear();
                                        advTree1.Nodes.Clear();
                                        // BeginUpdate and EndUpdate bracket CheckChildren so the
                                        // tree is not repainted once for every node it adds.
                                        advTree1.BeginUpdate();
                                        CheckChildren(nodeList, null);
                                        advTree1.EndUpdate();

                                        try
                                        {
                                            // Only a visible horizontal scrollbar is re-docked. A
                                            // null or hidden one is left alone, and any failure is
                                            // ignored.
                                            if (advTree1.HScrollBar != null && advTree1.HScrollBar.Visible) //01082017 Fix for HScroll widening the tree
                                            {
                                                advTree1.HScrollBar.Dock = DockStyle.Bottom;
                                            }
                                        }
                                        catch { }

                                        // The selection lists from before the reload are dropped
                                        // before the saved selection is restored.
                                        arrSelectedNodes.Clear();
                                        arrSelectedSheetIDs.Clear();
                                        ArrSelSheetText.Clear();

                                        ArrAllSheetTextinSubset.Clear();
                                        try
                                        {
                                            // The sheet grids are detached and emptied, and
                                            // dtsData and dtstempDtCollection are replaced with
                                            // new empty DataSets, so no rows from the previous
                                            // load survive. Each clearing step fails silently.
                                            gridControl2.DataSource = null;
                                            try
                                            {
                                                if (dtsFirstGrid.Tables.Count != 0)
                                                    dtsFirstGrid.Tables.Clear();
                                            }
                                            catch { }
                                            try
                                            {
                                                gridControl1.DataRows.Clear();
                                                gridControl1.Columns.Clear();
                                            }
                                            catch (System.Exception)
                                            {
                                            }
                                            gridControl1.Refresh();
                                        }
                                        catch { }
                                        dtsData = new DataSet();
                                        dtstempDtCollection = new DataSet();

                                        #region Re-select nodes

                                        try
                                        {
                                            // Both selection handlers are detached while the saved
                                            // nodes are re-added, so adding three nodes doesn't
                                            // run them three times. After they are reattached, the
                                            // after-select handler is called once by hand with
                                            // this click's sender and args. The catch reattaches
                                            // them if re-adding fails.
                                            advTree1.BeforeNodeSelect -= advTree1_BeforeNodeSelect; advTree1.AfterNodeSelect -= advTree1_AfterNodeSelect_1;
                                            {

                                                if (arlSelectedSheets.Count > 0)
                                                {
                                                    foreach (Node n in arlSelectedSheets)
                                                    {
                                                        advTree1.SelectedNodes.Add(n);
                                                    }
                                                }
                                            }
                                            advTree1.BeforeNodeSelect += advTree1_BeforeNodeSelect; advTree1.AfterNodeSelect += advTree1_AfterNodeSelect_1;
                                            advTree1_AfterNodeSelect_1(sender, e);
                                        }
                                        catch
                                        {
                                            advTree1.BeforeNodeSelect += advTree1_BeforeNodeSelect; advTree1.AfterNodeSelect += advTree1_AfterNodeSelect_1;
                                        }

                                        #endregion
                                    }
                                    #region Lock the Database
                                    try
                                    {
                                        // For a cloud-synced DST, the cloud lock is requested
                                        // through LaunchDSTTool before the local lock file is
                                        // checked. Path.ChangeExtension swaps only the extension
                                        // of dblpath, so the DST is looked for with the same
                                        // folder and base name.
                                        if (isDSTFromCloud(Path.ChangeExtension(dblpath, ".dst")))
                                        {
                                            LaunchDSTTool(Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Lock");
                                        }
                                        // If a lock file exists, such as the one this editor
                                        // created when it locked, the grids are only made
                                        // read-only and no new file is written. The release block
                                        // below then closes the held stream and deletes that file.
                                        if (File.Exists(dblpath))
                                        {

                                            gridSheetSetProp.ReadOnly = true;
                                            gridProjectControl.ReadOnly = true;
                                            gridSheetCustomProp.ReadOnly = true;
                                            gridSheetCreation.ReadOnly = true;
                                            gridSheetSetCustomProp.ReadOnly = true;
                                            gridControl1.ReadOnly = true;
                                            gridControl2.ReadOnly = true;
                                        }
                                        else
                                        {
                                            gridControl1.ReadOnly = false;
                                            gridControl2.ReadOnly = false;
                                            gridSheetSetProp.ReadOnly = false;
                                            gridProjectControl.ReadOnly = false;
                                            gridSheetCustomProp.ReadOnly = false;
                                            gridSheetCreation.ReadOnly = false;
                                            gridSheetSetCustomProp.ReadOnly = false;


                                            // CreateNew throws if the file already exists, so a
                                            // lock file that appears after the File.Exists check
                                            // lands in the catch below instead of being
                                            // overwritten.
                                            fstreamLock = new System.IO.FileStream(dblpath, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                                            StreamWriter writer = new StreamWriter(fstreamLock);
                                            // The content is a [UserInfo] section with UserName
                                            // and Machine lines taken from Environment. When the
                                            // lock branch finds an existing file, it shows this
                                            // text verbatim in its read-only message.
                                            writer.Write("[UserInfo]\r" + "\r\n" + "UserName=" + Environment.UserName + "\r\r\n" + "Machine=" + Environment.MachineName + "\r\r\n" + "\r\n");
                                            writer.Flush();
                                            writer.Close();
                                            // The file is marked hidden and then reopened for
                                            // writing with FileShare.Read. Keeping that handle in
                                            // fstreamLock lets others read the user info but
                                            // refuses their write or delete opens until the
                                            // release block closes it.
                                            File.SetAttributes(dblpath, File.GetAttributes(dblpath) | FileAttributes.Hidden);
                                            fstreamLock = new System.IO.FileStream(dblpath, FileMode.Open, FileAccess.Write, FileShare.Read);
                                        }
                                    }
                                    catch (System.Exception ex2)
                                    {
                                        HideProgress();
                                        MessageBoxEx.Show(ex2.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        gridControl2.DataSource = null;

                                        try
                                        {
                                            if (dtsFirstGrid.Tables.Count != 0)
                                                dtsFirstGrid.Tables.Clear();
                                        }
                                        catch { }

                                        try
                                        {
                                            gridControl1.DataRows.Clear();
                                            gridControl1.Columns.Clear();
                                        }
                                        catch (System.Exception ex4)
                                        {
                                            // A failure while clearing gridControl1 is logged and
                                            // shown. gridControl1 is still refreshed before the
                                            // return.
                                            ClsLogError.TrackAutoChart("SSMPropEditor->LoadFile():Unable to Clear GridControl1: ", ex4.Source + " ==> " + ex4.Message + " ==> " + ex4.StackTrace + " ==> END ");
                                            HideProgress();
                                            me.MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: LoadFile():Unable to Clear GridControl1: -> " + ex2.Message +
                                                             System.Environment.NewLine + ex2.StackTrace, 800));
                                        }
                                        gridControl1.Refresh();
                                        return;
                                    }
                                    #endregion
                                }
                            }
                        }
                    }
                    // Release block: bSave is cleared and all eight grids are made read-only
                    // before the lock stream is closed. A null fstreamLock throws only after the
                    // ReadOnly flags are set, and that throw is ignored.
                    try
                    {
                        bSave = false;
                        gridControl1.ReadOnly = true;
                        gridControl2.ReadOnly = true;
                        gridSheetSetProp.ReadOnly = true;
                        gridProjectControl.ReadOnly = true;
                        gridSheetCustomProp.ReadOnly = true;
                        gridSheetCreation.ReadOnly = true;
                        gridSheetSetCustomProp.ReadOnly = true;
                        gridSubsetProperties.ReadOnly = true;
                        fstreamLock.Close();
                    }
                    catch { }
                    try
                    {
                        // The lock file is deleted only after its handle is closed, because that
                        // handle shared reading only and would block the delete. A failed delete
                        // is ignored, and the file left behind is treated as a lock by the next
                        // lock attempt.
                        if (File.Exists(dblpath))
                            File.Delete(dblpath);
                    }
                    catch (System.Exception ex)
                    {
                    }


                    try
                    {
                        // strfn is opened for exclusive writing and closed at once, so no handle
                        // stays open. If another process holds the DST, the open throws and is
                        // ignored.
                        fstream = new FileStream(strfn, FileMode.Open, FileAccess.Write, FileShare.None);
                        fstream.Close();
                    }
                    catch { }
                    // For a cloud-synced DST, the cloud unlock runs last, after the local lock
                    // file has been removed.
                    if (isDSTFromCloud(Path.ChangeExtension(dblpath, ".dst")))
                    {
                        LaunchDSTTool(Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Unlock");
                    }
                }
                else if ((btnLockUnLock.Text == "Lock") || (btnLockUnLock.Text == m_ResourceManager.GetString("Lock")))
                {
                    btnLockUnLock.ButtonStyle = eButtonStyle.ImageAndText;
                    btnLockUnLock.Symbol = "\uF09C"; // locked
                    btnLockUnLock.SymbolSize = 16;
                    btnLockUnLock.SymbolColor = Color.Gray;

                    if (strfn != string.Empty)
                    {
                        FileInfo objFileInfo = new FileInfo(strfn);
                        objFileInfo.Refresh();

                        XmlNodeList nodeList;
                        try
                        {
                            ClassDSTXML objFileConvert = new ClassDSTXML();
                            if (xmlpath != string.Empty)
                                objFileConvert.DSTtoXML(strfn, xmlpath);
                        }
                        catch { }

                        // As in the discard path, bDSTChanged is true only while Doc.Load runs.
                        bDSTChanged = true;
                        Doc.Load(xmlpath);
                        bDSTChanged = false;



                        Cursor.Current = Cursors.WaitCursor;

                        // The selection is captured before the rebuild and restored below with the
                        // select handlers detached.
                        arlSelectedSheets.Clear();
                        foreach (Node item in advTree1.SelectedNodes)
                        {
                            arlSelectedSheets.Add(item);
                        }
                        advTree1.Refresh();



                        try
                        {

                            advTree1.Nodes.Clear();
                            arrAllNodesinTreeview.Clear();
                            arrSheetIds.Clear();
                            arrSheetNames.Clear();
                            arrSubsets.Clear();
                            hsh.Clear();
                        }
                        catch { }

                        {
                            // If Doc has no AcSmDatabase root element, this throws into the outer
                            // catch. That skips the lock attempt, and the caption stays Lock.
                            nodeList = Doc["AcSmDatabase"].ChildNodes;
                            arlAllShees.Clear();
                            advTree1.Nodes.Clear();
                            advTree1.BeginUpdate();
                            CheckChildren(nodeList, null);
                            advTree1.EndUpdate();

                            try
                            {
                                if (advTree1.HScrollBar != null && advTree1.HScrollBar.Visible) //01082017 Fix for HScroll widening the tree
                                {
                                    advTree1.HScrollBar.Dock = DockStyle.Bottom;
                                }
                            }
                            catch { }

                            arrSelectedNodes.Clear();
                            arrSelectedSheetIDs.Clear();
                            ArrSelSheetText.Clear();

                            ArrAllSheetTextinSubset.Clear();
                            try
                            {
                                gridControl2.DataSource = null;
                                try
                                {
                                    if (dtsFirstGrid.Tables.Count != 0)
                                        dtsFirstGrid.Tables.Clear();
                                }
                                catch { }
                               
                                // Unlike the discard path, a failure clearing gridControl1 here is
                                // both logged and shown, and the method carries on with the
                                // refresh.
                                try
                                {
                                    gridControl1.DataRows.Clear();
                                    gridControl1.Columns.Clear();
                                }
                                catch (System.Exception ex4)
                                {
                                    ClsLogError.TrackAutoChart("SSMPropEditor->btnLockUnLock_Click():Unable to Clear GridControl1: ", ex4.Source + " ==> " + ex4.Message + " ==> " + ex4.StackTrace + " ==> END ");
                                    me.MessageBoxEx.Show("Error Occured: btnLockUnLock_Click():Unable to Clear GridControl1: -> " + ex4.Message +
                                                     System.Environment.NewLine + ex4.StackTrace);
                                }
                                gridControl1.Refresh();
                            }
                            catch { }
                            // New empty DataSets replace dtsData and dtstempDtCollection, so no
                            // table from before the reload remains.
                            dtsData = new DataSet();
                            dtstempDtCollection = new DataSet();

                            #region Re-select nodes

                            // The saved nodes are re-added with both select handlers detached,
                            // then the after-select handler is run once by hand. The catch
                            // reattaches the handlers if re-adding fails.
                            try
                            {
                                advTree1.BeforeNodeSelect -= advTree1_BeforeNodeSelect; advTree1.AfterNodeSelect -= advTree1_AfterNodeSelect_1;
                                {

                                    if (arlSelectedSheets.Count > 0)
                                    {
                                        foreach (Node n in arlSelectedSheets)
                                        {
                                            advTree1.SelectedNodes.Add(n);
                                        }
                                    }
                                }
                                advTree1.BeforeNodeSelect += advTree1_BeforeNodeSelect; advTree1.AfterNodeSelect += advTree1_AfterNodeSelect_1;
                                advTree1_AfterNodeSelect_1(sender, e);
                            }
                            catch
                            {
                                advTree1.BeforeNodeSelect += advTree1_BeforeNodeSelect; advTree1.AfterNodeSelect += advTree1_AfterNodeSelect_1;
                            }

                            #endregion

                            // If nothing is selected after restoring, the panel refresh is skipped
                            // and control goes straight to the lock attempt.
                            if (advTree1.SelectedNodes.Count > 0)
                            {
                                bTreeAfterSelect = true;
                                // The flag is cleared by the lambda queued next, not here.
                                // Validation popups therefore stay suppressed for the rest of this
                                // handler and for any UI messages already queued ahead of that
                                // lambda.
                                suppressValidationPopups = true;
                                // schedule a UI-thread flip when things are settled:
                                this.BeginInvoke(new Action(() => suppressValidationPopups = false));

                                // Nodes are classed by ImageIndex: 2 or 14 count as a sheet and 1
                                // as a subset. Any other index, 0 included, is counted in neither.
                                int SheetCount = 0;
                                int SubsetCount = 0;

                                foreach (Node item in advTree1.SelectedNodes)
                                {
                                    if (item.ImageIndex == 2 || item.ImageIndex == 14)
                                    {
                                        SheetCount++;
                                    }
                                    else if (item.ImageIndex == 1)
                                    {
                                        SubsetCount++;
                                    }
                                }

                                // allow mix on first click
                                if (SheetCount >= 2 && SubsetCount >= 1)
                                {
                                    // 1) find the nodes the user just added (the subsets)
                                    var currentSelectedSubsets = new List<Node>();
                                    // Only nodes with ImageIndex 1 are gathered here, so the
                                    // deferred removal below touches subsets and never sheets.
                                    foreach (Node item in advTree1.SelectedNodes)
                                    {
                                        if (item.ImageIndex == 1) // subset
                                            currentSelectedSubsets.Add(item);
                                    }
                                    // 2) don't snap back synchronously; unselect after UI processes the click
                                    if (currentSelectedSubsets.Count > 0)
                                    {
                                        // The removal runs on a later message, so the subsets are
                                        // still in SelectedNodes for the rest of this handler. The
                                        // loop below visits them but skips them by ImageIndex.
                                        // Each one is removed only if it is still selected when
                                        // the lambda runs.
                                        this.BeginInvoke(new Action(() =>
                                        {
                                            foreach (var n in currentSelectedSubsets)
                                            {
                                                if (advTree1.SelectedNodes.Contains(n))
                                                    advTree1.SelectedNodes.Remove(n);
                                            }
                                        }));
                                    }
                                    // 3) make the mix test inert for this event
                                    SubsetCount = 0;
                                }


                                // With 3 sheets and 1 subset, the block above queues the subset's
                                // deselection and zeroes SubsetCount, so this test fails and the
                                // sheets are shown. With 1 sheet and 1 subset, neither count
                                // changes, so the panel is hidden, the lists are emptied and the
                                // method returns before the lock attempt, leaving the caption at
                                // Lock.
                                if (SheetCount >= 1 && SubsetCount >= 1)
                                {
                                    grpRight.Visible = false;
                                    gridControl1.DataRows.Clear();
                                    gridControl2.DataSource = null;
                                    arrSelectedNodes.Clear();
                                    arrSelectedSheetIDs.Clear();
                                    return;
                                }

                                // The first condition tests the whole selection, not item. A
                                // single selected node with ImageIndex 0 shows the sheet set panel
                                // and hides the sheet panels. Otherwise each sheet node shows the
                                // sheet panels and appends its display value and id to
                                // arrSelectedNodes and arrSelectedSheetIDs in the same order.
                                foreach (Node item in advTree1.SelectedNodes)
                                {
                                    if ((advTree1.SelectedNodes.Count == 1) && (advTree1.SelectedNode.ImageIndex == 0))
                                    {
                                        grpRight.Visible = true;
                                        WindowsPanelSheetSetProp.Visible = true;
                                        panelSheetSetProp.Visible = true;
                                        WindowsPanelSheetProp.Visible = false;
                                        // gridControl2_Resize is detached while
                                        // WindowsPanelSheetCustom's visibility changes, so the
                                        // change does not run it. Removing before adding also
                                        // keeps it subscribed once.
                                        gridControl2.Resize -= new EventHandler(gridControl2_Resize);
                                        WindowsPanelSheetCustom.Visible = false;
                                        gridControl2.Resize += new EventHandler(gridControl2_Resize);
                                        grpSheetCustomProperties.Visible = false;
                                        grpSheetProperties.Visible = false;
                                        panelSheetSetProp.Dock = DockStyle.Fill;
                                        SheetSetPropertiesHeightSet();
                                    }
                                    else if ((item.ImageIndex == 2) || (item.ImageIndex == 14))
                                    {
                                        grpRight.Visible = true;
                                        WindowsPanelSheetSetProp.Visible = false;
                                        panelSheetSetProp.Dock = DockStyle.Top;
                                        panelSheetSetProp.Visible = false;
                                        WindowsPanelSheetProp.Visible = true;
                                        // This is the same detach and reattach of
                                        // gridControl2_Resize as in the sheet set case, around the
                                        // custom panel being shown.
                                        gridControl2.Resize -= new EventHandler(gridControl2_Resize);
                                        WindowsPanelSheetCustom.Visible = true;
                                        gridControl2.Resize += new EventHandler(gridControl2_Resize);
                                        grpSheetCustomProperties.Visible = true;
                                        grpSheetProperties.Visible = true;

                                        // The node's Tag is cast to TreeTagItem. A Tag that is
                                        // null or of another type ends in the outer catch, which
                                        // skips the lock attempt.
                                        TreeTagItem objTag = new TreeTagItem();
                                        objTag = (TreeTagItem)item.Tag;

                                        if (!arrSelectedNodes.Contains(objTag.UniqueId))
                                        {
                                            arrSelectedNodes.Add(objTag.DisplayValue);
                                            arrSelectedSheetIDs.Add(objTag.UniqueId);
                                        }
                                    }
                                }
                                // The panels are filled only when the rebuilt tree has nodes. With
                                // an empty tree, control goes straight to the lock attempt.
                                if (advTree1.Nodes.Count > 0)
                                {
                                    // A lone selected node with ImageIndex 0 fills the five sheet
                                    // set grids from Doc. Otherwise, if any sheets were collected
                                    // above, the sheet grids are filled instead.
                                    if ((advTree1.SelectedNodes.Count == 1) && (advTree1.SelectedNode.ImageIndex == 0))
                                    {
                                        gridSheetSetProp.DataRows.Clear();
                                        gridProjectControl.DataRows.Clear();
                                        gridSheetCustomProp.DataRows.Clear();
                                        gridSheetCreation.DataRows.Clear();
                                        gridSheetSetCustomProp.DataRows.Clear();

                                        // strDstPathName is overwritten only when a browsed path
                                        // exists; otherwise clsShowSHeetSetProperties keeps the
                                        // value it already holds.
                                        if (!string.IsNullOrEmpty(strBrowsedFiledPath))
                                            clsShowSHeetSetProperties.strDstPathName = strBrowsedFiledPath;

                                        #region Clearing all events
                                        // The grids' change, row and resize handlers are detached
                                        // while ShowSheetSetProperties fills the grids, so filling
                                        // them does not run these handlers. The finally block
                                        // reattaches them even if filling throws, and that error
                                        // is ignored.
                                        try
                                        {
                                            ((Xceed.Grid.CellRow)dataRow6).CellValueChanged -= new System.EventHandler(dataRowTemplate2_CellValueChanged);
                                            dataRowTemplate2.CellValueChanged -= new System.EventHandler(dataRowTemplate2_CellValueChanged);
                                            gridControl1.CurrentColumnChanged -= new System.EventHandler(gridControl1_CurrentColumnChanged);
                                            gridSheetSetProp.Resize -= new System.EventHandler(gridSheetSetProp_Resize);
                                            gridSheetSetProp.CurrentCellChanged -= new System.EventHandler(gridSheetSetProp_CurrentCellChanged);
                                            gridSheetSetProp.CurrentRowChanged -= new System.EventHandler(gridSheetSetProp_CurrentRowChanged);

                                            gridProjectControl.Resize -= new System.EventHandler(gridProjectControl_Resize);
                                            gridProjectControl.CurrentCellChanged -= new System.EventHandler(gridProjectControl_CurrentCellChanged);
                                            gridProjectControl.CurrentRowChanged -= new System.EventHandler(gridProjectControl_CurrentRowChanged);

                                            gridSheetCustomProp.Resize -= new System.EventHandler(gridSheetCustomProp_Resize);
                                            gridSheetCustomProp.CurrentCellChanged -= new System.EventHandler(gridSheetCustomProp_CurrentCellChanged);
                                            gridSheetCustomProp.CurrentRowChanged -= new System.EventHandler(gridSheetCustomProp_CurrentRowChanged);

                                            gridSheetCreation.Resize -= new System.EventHandler(gridSheetCreation_Resize);
                                            gridSheetCreation.CurrentCellChanged -= new System.EventHandler(gridSheetCreation_CurrentCellChanged);
                                            gridSheetCreation.CurrentRowChanged -= new System.EventHandler(gridSheetCreation_CurrentRowChanged);

                                            gridSheetSetCustomProp.Resize -= new System.EventHandler(gridSheetSetCustomProp_Resize);
                                            gridSheetSetCustomProp.CurrentCellChanged -= new System.EventHandler(gridSheetSetCustomProp_CurrentCellChanged);
                                            gridSheetSetCustomProp.CurrentRowChanged -= new System.EventHandler(gridSheetSetCustomProp_CurrentRowChanged);




                                            // btnApply.Enabled is passed as it stood before this
                                            // click, because the toolbar enablement is
                                            // recalculated only near the end of the method.
                                            clsShowSHeetSetProperties.ShowSheetSetProperties(Doc, btnApply.Enabled, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp);

                                        }
                                        catch { }
                                        finally
                                        {
                                            ((Xceed.Grid.CellRow)dataRow6).CellValueChanged += new System.EventHandler(dataRowTemplate2_CellValueChanged);
                                            // Every handler detached above is added back here. The
                                            // two lists must match, or a handler would be lost or
                                            // doubled on the next refill.
                                            dataRowTemplate2.CellValueChanged += new System.EventHandler(dataRowTemplate2_CellValueChanged);
                                            gridControl1.CurrentColumnChanged += new System.EventHandler(gridControl1_CurrentColumnChanged);
                                            gridSheetSetProp.Resize += new System.EventHandler(gridSheetSetProp_Resize);
                                            gridSheetSetProp.CurrentCellChanged += new System.EventHandler(gridSheetSetProp_CurrentCellChanged);
                                            gridSheetSetProp.CurrentRowChanged += new System.EventHandler(gridSheetSetProp_CurrentRowChanged);

                                            gridProjectControl.Resize += new System.EventHandler(gridProjectControl_Resize);
                                            gridProjectControl.CurrentCellChanged += new System.EventHandler(gridProjectControl_CurrentCellChanged);
                                            gridProjectControl.CurrentRowChanged += new System.EventHandler(gridProjectControl_CurrentRowChanged);

                                            gridSheetCustomProp.Resize += new System.EventHandler(gridSheetCustomProp_Resize);
                                            gridSheetCustomProp.CurrentCellChanged += new System.EventHandler(gridSheetCustomProp_CurrentCellChanged);
                                            gridSheetCustomProp.CurrentRowChanged += new System.EventHandler(gridSheetCustomProp_CurrentRowChanged);

                                            gridSheetCreation.Resize += new System.EventHandler(gridSheetCreation_Resize);
                                            gridSheetCreation.CurrentCellChanged += new System.EventHandler(gridSheetCreation_CurrentCellChanged);
                                            gridSheetCreation.CurrentRowChanged += new System.EventHandler(gridSheetCreation_CurrentRowChanged);

                                            gridSheetSetCustomProp.Resize += new System.EventHandler(gridSheetSetCustomProp_Resize);
                                            gridSheetSetCustomProp.CurrentCellChanged += new System.EventHandler(gridSheetSetCustomProp_CurrentCellChanged);
                                            gridSheetSetCustomProp.CurrentRowChanged += new System.EventHandler(gridSheetSetCustomProp_CurrentRowChanged);
                                        }
                                        #endregion

                                        TreeTagItem taginfo = new TreeTagItem();
                                        // The title comes from the tag of the first top-level
                                        // node, which the Nodes.Count check above guarantees
                                        // exists.
                                        taginfo = (TreeTagItem)advTree1.Nodes[0].Tag;
                                        // Each & is doubled so it shows literally in the label
                                        // instead of being read as a mnemonic marker. For example,
                                        // A&B becomes A&&B and displays as A&B.
                                        string strSheetSetTitle = taginfo.DisplayValue.ToString().Replace("&", "&&");

                                        lblSheetSetProperties.Text = m_ResourceManager.GetString("LabelSheetSetProperties") + " - " + strSheetSetTitle;

                                        // Any first row left selected after filling is deselected
                                        // in each grid. Empty grids are skipped by the count test.
                                        if (gridSheetSetProp.DataRows.Count > 0 && gridSheetSetProp.DataRows[0].IsSelected == true)
                                            gridSheetSetProp.DataRows[0].IsSelected = false;
                                        if (gridProjectControl.DataRows.Count > 0 && gridProjectControl.DataRows[0].IsSelected == true)
                                            gridProjectControl.DataRows[0].IsSelected = false;
                                        if (gridSheetCustomProp.DataRows.Count > 0 && gridSheetCustomProp.DataRows[0].IsSelected == true)
                                            gridSheetCustomProp.DataRows[0].IsSelected = false;
                                        if (gridSheetCreation.DataRows.Count > 0 && gridSheetCreation.DataRows[0].IsSelected == true)
                                            gridSheetCreation.DataRows[0].IsSelected = false;
                                        if (gridSheetSetCustomProp.DataRows.Count > 0 && gridSheetSetCustomProp.DataRows[0].IsSelected == true)
                                            gridSheetSetCustomProp.DataRows[0].IsSelected = false;

                                        #region Expanded
                                        // Each panel's expanded state is restored from its own
                                        // registry key and value. A missing key leaves the panel
                                        // as it is. A missing value (null.ToString) or a string
                                        // Convert.ToBoolean can't parse throws, and that throw is
                                        // ignored.
                                        RegistryKey SheetSetGridExpanded = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\SheetSetGridExpanded");
                                        RegistryKey ProjectControlGridExpanded = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\ProjectControlGridExpanded");
                                        RegistryKey SheetCustomGridExpanded = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\SheetCustomGridExpanded");
                                        RegistryKey SheetCreationGridExpanded = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\SheetCreationGridExpanded");
                                        RegistryKey SheetSetCustomGridExpanded = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\SheetSetCustomGridExpanded");
                                        if (SheetSetGridExpanded != null)
                                        {
                                            try
                                            {
                                                expPanelSheetSet.Expanded = Convert.ToBoolean(SheetSetGridExpanded.GetValue("bGridSheetSet").ToString());
                                            }
                                            catch { }
                                        }
                                        if (ProjectControlGridExpanded != null)
                                        {
                                            try
                                            {
                                                expPanelProjectControl.Expanded = Convert.ToBoolean(ProjectControlGridExpanded.GetValue("bGridProjectControl").ToString());
                                            }
                                            catch { }
                                        }
                                        if (SheetCustomGridExpanded != null)
                                        {
                                            try
                                            {
                                                expPanelSheetCustomProp.Expanded = Convert.ToBoolean(SheetCustomGridExpanded.GetValue("bGridSheetCustom").ToString());
                                            }
                                            catch { }
                                        }
                                        if (SheetCreationGridExpanded != null)
                                        {
                                            try
                                            {
                                                expPanelSheetCreation.Expanded = Convert.ToBoolean(SheetCreationGridExpanded.GetValue("bGridSheetCreation").ToString());
                                            }
                                            catch { }
                                        }
                                        if (SheetSetCustomGridExpanded != null)
                                        {
                                            try
                                            {
                                                expPanelSheetSetCustomProp.Expanded = Convert.ToBoolean(SheetSetCustomGridExpanded.GetValue("bGridSheetSetCustom").ToString());
                                            }
                                            catch { }
                                        }
                                        #endregion

                                        // Panel heights are recalculated after the expanded states
                                        // have been restored.
                                        SheetSetPropertiesHeightSet();

                                        // Column index 2 of each sheet set grid, along with the
                                        // check-all buttons, follows chkShowCopyCheckboxes. Grids
                                        // with no columns yet are skipped, so the index is never
                                        // read on an empty column list.
                                        if (chkShowCopyCheckboxes.Checked == false)
                                        {
                                            btnCheckAll.Enabled = false;
                                            btnUnCheckAll.Enabled = false;
                                            if (gridSheetSetProp.Columns.Count > 0)
                                            {
                                                gridSheetSetProp.Columns[2].Visible = false;
                                            }
                                            if (gridProjectControl.Columns.Count > 0)
                                            {
                                                gridProjectControl.Columns[2].Visible = false;
                                            }
                                            if (gridSheetCustomProp.Columns.Count > 0)
                                            {
                                                gridSheetCustomProp.Columns[2].Visible = false;
                                            }
                                            if (gridSheetCreation.Columns.Count > 0)
                                            {
                                                gridSheetCreation.Columns[2].Visible = false;
                                            }
                                            if (gridSheetSetCustomProp.Columns.Count > 0)
                                            {
                                                gridSheetSetCustomProp.Columns[2].Visible = false;
                                            }
                                        }
                                        else
                                        {
                                            btnCheckAll.Enabled = true;
                                            btnUnCheckAll.Enabled = true;
                                            if (gridSheetSetProp.Columns.Count > 0)
                                            {
                                                gridSheetSetProp.Columns[2].Visible = true;
                                            }
                                            if (gridProjectControl.Columns.Count > 0)
                                            {
                                                gridProjectControl.Columns[2].Visible = true;
                                            }
                                            if (gridSheetCustomProp.Columns.Count > 0)
                                            {
                                                gridSheetCustomProp.Columns[2].Visible = true;
                                            }
                                            if (gridSheetCreation.Columns.Count > 0)
                                            {
                                                gridSheetCreation.Columns[2].Visible = true;
                                            }
                                            if (gridSheetSetCustomProp.Columns.Count > 0)
                                            {
                                                gridSheetSetCustomProp.Columns[2].Visible = true;
                                            }
                                        }

                                        // The last column is expanded only after column 2's
                                        // visibility is set, so the width is worked out from the
                                        // final set of visible columns.
                                        ExpandLastColumnSheetShetRegion();

                                        // All five sheet set grid leave flags are reset once the
                                        // grids have been refilled.
                                        bSheetSetLeave = false;
                                        bProjControlLeave = false;
                                        bSheetCustomLeave = false;
                                        bSheetSetCustomLeave = false;
                                        bSheetcreationleave = false;
                                    }
                                    else if (arrSelectedNodes.Count >= 1)
                                    {
                                        // Sheets were collected: addsheetvalue fills the sheet
                                        // grids, the cursor goes back to default, any selected
                                        // first row is deselected, and both grid leave flags are
                                        // cleared.
                                        addsheetvalue();
                                        Cursor.Current = Cursors.Default;
                                        if (gridControl1.DataRows.Count > 0 && gridControl1.DataRows[0].IsSelected == true)
                                            gridControl1.DataRows[0].IsSelected = false;
                                        if (gridControl2.DataRows.Count > 0 && gridControl2.DataRows[0].IsSelected == true)
                                            gridControl2.DataRows[0].IsSelected = false;
                                        bFirstGridLeave = false;
                                        bSecondGridLeave = false;
                                    }
                                }
                            }
                        }
                        #region Lock the Database
                        // The lock attempt is reached whether or not the panels were refreshed
                        // above. The cloud lock is requested first, and the local lock file then
                        // decides the outcome.
                        try
                        {
                            if (isDSTFromCloud(Path.ChangeExtension(dblpath, ".dst")))
                            {
                                LaunchDSTTool(Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Lock");
                            }
                            // An existing lock file means someone else, or a leftover file, holds
                            // the lock. locked is set, all eight grids become read-only, the
                            // file's user info is shown, and openRO is set.
                            if (File.Exists(dblpath))
                            {
                                locked = true;

                                gridControl1.ReadOnly = true;
                                gridControl2.ReadOnly = true;
                                gridSheetSetProp.ReadOnly = true;
                                gridProjectControl.ReadOnly = true;
                                gridSheetCustomProp.ReadOnly = true;
                                gridSheetCreation.ReadOnly = true;
                                gridSheetSetCustomProp.ReadOnly = true;
                                gridSubsetProperties.ReadOnly = true;

                                string value;
                                // The file is read with FileShare.ReadWrite, so the read succeeds
                                // while its owner holds it open for writing with FileShare.Read.
                                using (StreamReader read = new StreamReader(File.Open(dblpath, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite)))
                                {
                                    value = read.ReadToEnd();
                                    MessageBoxEx.Show(m_ResourceManager.GetString("SSlocked") + "\n\n" + value + "\n" + m_ResourceManager.GetString("SSopenRO"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    openRO = true;
                                }
                            }
                            else
                            {
                                // No lock file exists, so the grids become editable and a new
                                // hidden lock file is created and kept open through fstreamLock,
                                // as in the discard path.
                                locked = false;

                                gridControl1.ReadOnly = false;
                                gridControl2.ReadOnly = false;
                                gridSheetSetProp.ReadOnly = false;
                                gridProjectControl.ReadOnly = false;
                                gridSheetCustomProp.ReadOnly = false;
                                gridSheetCreation.ReadOnly = false;
                                gridSheetSetCustomProp.ReadOnly = false;
                                gridSubsetProperties.ReadOnly = false;

                                fstreamLock = new System.IO.FileStream(dblpath, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                                StreamWriter writer = new StreamWriter(fstreamLock);
                                writer.Write("[UserInfo]\r" + "\r\n" + "UserName=" + Environment.UserName + "\r\r\n" + "Machine=" + Environment.MachineName + "\r\r\n" + "\r\n");
                                writer.Flush();
                                writer.Close();
                                File.SetAttributes(dblpath, File.GetAttributes(dblpath) | FileAttributes.Hidden);
                                fstreamLock = new System.IO.FileStream(dblpath, FileMode.Open, FileAccess.Write, FileShare.Read);
                            }

                        }
                        catch (Exception ex33)
                        {
                            // If checking or creating the lock fails, for example because another
                            // process creates the file between the check and CreateNew, the grids
                            // go back to read-only and locked is set so the caption stays Lock.
                            locked = true;
                            gridControl1.ReadOnly = true;
                            gridControl2.ReadOnly = true;
                            gridSheetSetProp.ReadOnly = true;
                            gridProjectControl.ReadOnly = true;
                            gridSheetCustomProp.ReadOnly = true;
                            gridSheetCreation.ReadOnly = true;
                            gridSheetSetCustomProp.ReadOnly = true;
                            gridSubsetProperties.ReadOnly = true;
                            MessageBoxEx.Show(ex33.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        #endregion
                        try
                        {
                            // fstream is closed, then strfn is reopened with FileMode.Open and the
                            // default access and sharing and closed at once. A null fstream or a
                            // failed open ends here silently.
                            fstream.Close();
                            fstream = new FileStream(strfn, FileMode.Open);
                            fstream.Close();
                        }
                        catch { }
                    }
                }

                // The caption flips here. After the release branch it still reads Unlock and
                // becomes Lock. After the lock branch it becomes Unlock, unless locked is true, in
                // which case it stays Lock. The tooltip follows the caption.
                if ((btnLockUnLock.Text == m_ResourceManager.GetString("Unlock")) || (btnLockUnLock.Text == "Unlock") || locked == true)
                {
                    btnLockUnLock.Text = m_ResourceManager.GetString("Lock");
                    this.superTooltipSSM2.SetSuperTooltip(this.btnLockUnLock, new DevComponents.DotNetBar.SuperTooltipInfo(m_ResourceManager.GetString("Lock"), "", m_ResourceManager.GetString("Lockthesheetset"), null, null, DevComponents.DotNetBar.eTooltipColor.System));
                }
                else
                {
                    btnLockUnLock.Text = m_ResourceManager.GetString("Unlock");
                    this.superTooltipSSM2.SetSuperTooltip(this.btnLockUnLock, new DevComponents.DotNetBar.SuperTooltipInfo(m_ResourceManager.GetString("Unlock"), "", m_ResourceManager.GetString("Unlockthesheetset"), null, null, DevComponents.DotNetBar.eTooltipColor.System));
                }

                // Toolbar state comes from the grids, not from the branch taken. If all eight
                // grids are read-only, the editing commands are disabled and the read-only style
                // is applied. If any grid is editable, the commands are enabled, and saving
                // additionally requires regOK.
                if (gridControl1.ReadOnly && gridControl2.ReadOnly && gridSheetSetProp.ReadOnly && gridProjectControl.ReadOnly && gridSheetCustomProp.ReadOnly && gridSheetCreation.ReadOnly && gridSheetSetCustomProp.ReadOnly && gridSubsetProperties.ReadOnly)
                {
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
                    btnFind.Enabled = false;
                    btnPasteSelectedSheetcount.Enabled = false;
                    btnPastedate.Enabled = false;
                    chkShowCopyCheckboxes.Enabled = false;
                    chkSheetswithNoPublish.Enabled = false;
                    btnCheckAll.Enabled = false;
                    btnUnCheckAll.Enabled = false;
                    // bReadOnlyAlertHide is true when all eight grids are read-only and false
                    // otherwise.
                    bReadOnlyAlertHide = true;
                    clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetSetProp);
                    clsXceedNewGridStyle.SetGridStyleNewStyle(gridProjectControl);
                    clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetCustomProp);
                    clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetCreation);
                    clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetSetCustomProp);
                    clsXceedNewGridStyle.SetGridStyleNewStyle(gridControl1);
                    clsXceedNewGridStyle.SetGridStyleNewStyle(gridControl2);
                    clsXceedNewGridStyle.SetGridStyleNewStyle(gridSubsetProperties);
                    // PropertyGridStyle runs after the per-grid style calls in both the read-only
                    // and the editable path.
                    PropertyGridStyle();
                }
                else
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
                    btnFind.Enabled = true;
                    btnPasteSelectedSheetcount.Enabled = true;
                    btnPastedate.Enabled = true;
                    chkShowCopyCheckboxes.Enabled = true;
                    chkSheetswithNoPublish.Enabled = true;
                    btnCheckAll.Enabled = true;
                    btnUnCheckAll.Enabled = true;
                    if (regOK)
                    {
                        btnSaveQAT.Enabled = true;
                        sideNavSaveMenu.Enabled = true;
                    }
                    else
                    {
                        btnSaveQAT.Enabled = false;
                        sideNavSaveMenu.Enabled = false;
                    }
                    // In the editable path, every grid gets the standard XceedGridContainer style
                    // in place of the read-only style applied in the other path.
                    bReadOnlyAlertHide = false;
                    XceedGridContainer.SetGridStyle(gridSheetSetProp);
                    XceedGridContainer.SetGridStyle(gridProjectControl);
                    XceedGridContainer.SetGridStyle(gridSheetCustomProp);
                    XceedGridContainer.SetGridStyle(gridSheetCreation);
                    XceedGridContainer.SetGridStyle(gridSheetSetCustomProp);
                    XceedGridContainer.SetGridStyle(gridControl1);
                    XceedGridContainer.SetGridStyle(gridControl2);
                    XceedGridContainer.SetGridStyle(gridSubsetProperties);
                    PropertyGridStyle();
                }
                // Column 0 of each grid that has columns is shaded light gray after the style
                // calls, so this is the last back color set on that column in either path.
                if (gridSheetSetProp.Columns.Count > 0)
                {
                    gridSheetSetProp.Columns[0].BackColor = Color.LightGray;
                }
                if (gridProjectControl.Columns.Count > 0)
                {
                    gridProjectControl.Columns[0].BackColor = Color.LightGray;
                }
                if (gridSheetCustomProp.Columns.Count > 0)
                {
                    gridSheetCustomProp.Columns[0].BackColor = Color.LightGray;
                }
                if (gridSheetCreation.Columns.Count > 0)
                {
                    gridSheetCreation.Columns[0].BackColor = Color.LightGray;
                }
                if (gridSheetSetCustomProp.Columns.Count > 0)
                {
                    gridSheetSetCustomProp.Columns[0].BackColor = Color.LightGray;
                }
                if (gridControl1.Columns.Count > 0)
                {
                    gridControl1.Columns[0].BackColor = Color.LightGray;
                }
                if (gridControl2.Columns.Count > 0)
                {
                    gridControl2.Columns[0].BackColor = Color.LightGray;
                }
                if (gridSubsetProperties.Columns.Count > 0)
                {
                    gridSubsetProperties.Columns[0].BackColor = Color.LightGray;
                }
            }

            catch (System.Exception ex)
            {
                // Any exception not handled above lands here. The full exception text is shown and
                // logged, and because the caption update is skipped, the button keeps its previous
                // caption.
                me.MessageBoxEx.Show("Error Occured: btnLockUnLock_Click() -> " + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->btnLockUnLock_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
	}
}
