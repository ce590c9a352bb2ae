/*
 * Runs the Vault side of the sheet set property editor form: logging in and out, choosing a local
 * working folder, checking files in and out, opening from Vault and refreshing from Vault. Login
 * and logout switch one fixed group of Vault buttons, checkboxes and status labels together. The
 * working folder is kept in strVaultCheckOutRootPath and stored as the strWorkingFilePath value
 * under a current-user registry key; check-in, check-out and refresh read it back from that value
 * before doing any work. CheckIsVaultFile reads a VaultConfig.xml beside the open file and sets
 * the shared static RootFile and blnIsNewFile on clsVaultIntegration, which the handlers then
 * branch on. Tags from the selected tree nodes are gathered into lstTreeTagItems to limit an
 * operation to those items, while IsVaultOperationProgress and IsVaultProcess are raised around
 * each operation.
 */
using System;
using System.Data;
using System.Linq;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Windows;

using Microsoft.Win32;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace AutoCADAutomation
{
    partial class SSMPropEditor : Office2007RibbonForm
    {
        /// <summary>
        /// Saves and closes the open sheet if both of those actions are enabled, then shows the
        /// Vault login dialog. The dialog result drives the state of the Vault controls, and a
        /// working directory enforced by the server replaces the user's own choice.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Both controls must be enabled, so with no sheet open nothing is saved or closed
            // before the dialog appears.
            if (btnSaveQAT.Enabled && sideNavCloseSheet.Enabled)
            {
                btnSaveQAT_Click(sender, e);
                sideNavCloseSheet_Click(sender, e);
            }

            frmVaultLogin frmVaultLoginDlg = new frmVaultLogin();
            try
            {
                // On OK, the Vault controls are enabled and Login is disabled; later handlers use
                // btnLogin.Enabled == false as the sign that a session is active.
                if (frmVaultLoginDlg.ShowDialog() == DialogResult.OK)
                {
                    btnVaultCheckIn.Enabled = true;
                    btnVaultCheckOut.Enabled = true;
                    sideNavOpenFromVault.Enabled = true;
                    btnVaultLogout.Enabled = true;
                    btnLogin.Enabled = false;
                    btnRefreshVault.Enabled = true;
                    chkKeepCheckOut.Enabled = true;
                    sideNavSetWorkingFolder.Enabled = true;
                    chkCheckOutAll.Enabled = true;
                    lblSelectedVaultFileStatus.Visible = true;
                    lblSelectedVaultFileStatusValue.Visible = true;

                    string strEnforceWorkingDir;
                    // An enforced working directory, when the integration returns a non-empty one,
                    // overrides the current root path for this session.
                    strEnforceWorkingDir = vaultIntegration.getEnforceWorkingDirectory();
                    if (!string.IsNullOrEmpty(strEnforceWorkingDir))
                    {
                        strVaultCheckOutRootPath = strEnforceWorkingDir;
                        // CreateSubKey opens the key or creates it, so the first login also
                        // creates it. Check-in, check-out and refresh read the working folder from
                        // this registry value rather than from the field, so it must be written
                        // here.
                        RegistryKey Sub = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\Vault");
                        Sub.SetValue("strWorkingFilePath", strVaultCheckOutRootPath);
                    }
                }
                else
                {
                    // On cancel, the controls are reset to the logged-out state only if the shared
                    // connection flag shows no live session; a session that is still connected
                    // keeps its controls.
                    if (!clsVaultIntegration.blnIsVaultConnected)
                    {
                        btnVaultCheckIn.Enabled = false;
                        btnVaultCheckOut.Enabled = false;
                        sideNavOpenFromVault.Enabled = false;
                        btnVaultLogout.Enabled = false;
                        btnLogin.Enabled = true;
                        btnRefreshVault.Enabled = false;
                        chkKeepCheckOut.Enabled = false;
                        sideNavSetWorkingFolder.Enabled = false;
                        chkCheckOutAll.Enabled = false;
                        lblSelectedVaultFileStatus.Visible = false;
                        lblSelectedVaultFileStatusValue.Visible = false;

                        frmVaultLoginDlg.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured:btnLogin_Click()->" + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnLogin_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        // Helper to get file path from the grid
        private string GetDwgPathFromGrid()
        {
            // Returns the full path of the drawing named in the property grid when that file
            // exists on disk, and null otherwise or on any exception.
            try
            {
                // Xceed GridControl: Properties are keyed by the property ("Property"), values by "Value"
                string propertyFieldName = "Property";
                string valueFieldName = "Value";
                // The row labels come from the resource manager, so they follow the UI language;
                // the literal English labels are used only when a resource string is missing.
                string expectedPathKey = m_ResourceManager.GetString("ExpectedPath") ?? "Expected Path";
                string fileLayoutPathKey = m_ResourceManager.GetString("FileLayoutPath") ?? "File Name";

                string resolvedExpectedPath = null; // This is actually "Expected Path" from the grid
                string resolvedFileName = null;    // This is actually "File Name" from the grid

                // Every row is scanned with no early exit, so if a label appears more than once
                // the last matching row's value wins.
                for (int i = 0; i < gridControl1.DataRows.Count; i++)
                {
                    var row = gridControl1.DataRows[i];
                    var propertyCell = row.Cells[propertyFieldName];
                    var valueCell = row.Cells[valueFieldName];

                    string propName = Convert.ToString(propertyCell?.Value);
                    string propValue = Convert.ToString(valueCell?.Value);

                    // Rows with an empty property label are skipped, so blank separator rows never
                    // match either key.
                    if (string.IsNullOrEmpty(propName)) continue;

                    if (string.Equals(propName, expectedPathKey, StringComparison.OrdinalIgnoreCase))
                    {
                        resolvedExpectedPath = propValue;
                    }
                    else if (string.Equals(propName, fileLayoutPathKey, StringComparison.OrdinalIgnoreCase))
                    {
                        resolvedFileName = propValue;
                    }
                }

                // Attempt 1: Rebuild path from expected path and file name
                if (!string.IsNullOrEmpty(resolvedExpectedPath) && !string.IsNullOrEmpty(resolvedFileName))
                {
                    // For example, Expected Path "C:\Work\Set1" and File Name "A-101.dwg" give
                    // "C:\Work\Set1\A-101.dwg", which is returned only if File.Exists confirms it.
                    // A rooted file name makes Path.Combine return the file name alone.
                    string combined = Path.Combine(resolvedExpectedPath, resolvedFileName);
                    if (File.Exists(combined)) return combined;
                }

                // Attempt 2: Try joining with working dir
                if (!string.IsNullOrEmpty(strdstPath) && !string.IsNullOrEmpty(resolvedFileName))
                {
                    // If the expected folder is empty or the combined file does not exist, the
                    // same file name is tried under strdstPath.
                    string combinedWorking = Path.Combine(strdstPath, resolvedFileName);
                    if (File.Exists(combinedWorking)) return combinedWorking;
                }
            }
            catch (Exception) { }
            // Reached when neither candidate exists, a needed value is empty, or an exception was
            // swallowed; callers must handle null.
            return null;
        }

        /// <summary>
        /// Puts the Vault controls back into the logged-out state and clears the shared connection
        /// flag. Only the UI and clsVaultIntegration.blnIsVaultConnected change here; no Vault
        /// integration method is called.
        /// </summary>
        private void btnVaultLogout_Click(object sender, EventArgs e)
        {
            btnVaultCheckIn.Enabled = false;
            btnVaultCheckOut.Enabled = false;
            sideNavOpenFromVault.Enabled = false;
            btnVaultLogout.Enabled = false;
            btnLogin.Enabled = true;
            btnRefreshVault.Enabled = false;
            chkKeepCheckOut.Enabled = false;
            sideNavSetWorkingFolder.Enabled = false;
            chkCheckOutAll.Enabled = false;
            lblSelectedVaultFileStatus.Visible = false;
            lblSelectedVaultFileStatusValue.Visible = false;
            clsVaultIntegration.blnIsVaultConnected = false;
        }

        /// <summary>
        /// Lets the user choose the local folder used for Vault downloads and check-outs, and
        /// stores it in both the field and the registry value that the other handlers read.
        /// </summary>
        private void sideNavSetWorkingFolder_Click(object sender, EventArgs e)
        {
            try
            {
                sideNav1.Visible = false;
                // The dialog opens on the current root when one is set, or with no preselected
                // folder otherwise.
                if (!string.IsNullOrEmpty(strVaultCheckOutRootPath))
                {
                    folderBrowserDialog.SelectedPath = strVaultCheckOutRootPath;
                }
                else
                {
                    folderBrowserDialog.SelectedPath = string.Empty;
                }
                // A cancelled dialog or a selection that is blank after trimming leaves both the
                // field and the registry unchanged.
                if (folderBrowserDialog.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK) && !folderBrowserDialog.SelectedPath.Trim().Equals(string.Empty))
                {
                    strVaultCheckOutRootPath = folderBrowserDialog.SelectedPath;
                    RegistryKey Sub = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\Vault");
                    Sub.SetValue("strWorkingFilePath", strVaultCheckOutRootPath);
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured:sideNavSetWorkingFolder_Click()->" + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->sideNavSetWorkingFolder_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Applies and saves the open sheet set, then either adds it to Vault as a new file or
        /// checks it in and refreshes it from Vault. Each validation failure hides the progress
        /// display and shows a warning before returning.
        /// </summary>
        private void btnVaultCheckIn_Click(object sender, EventArgs e)
        {

            try
            {
                // The status label's text decides whether to stop; a file already shown as
                // "Checked In" is refused with a warning.
                if (string.Equals(lblSelectedVaultFileStatusValue.Text, "Checked In", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("ProceedCheckin"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The progress display appears only when a Vault session is active, shown by Login
                // being disabled.
                IsVaultOperationProgress = true;

                if (btnLogin.Enabled == false && IsVaultOperationProgress == true)
                {
                    ShowProgress();
                }

                // The working folder must come from the registry and exist on disk. A missing key
                // or a missing folder stops the check-in with the same WorkingFolderPath warning.
                RegistryKey botKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\Vault");
                if (botKey != null)
                {
                    strVaultCheckOutRootPath = botKey.GetValue("strWorkingFilePath").ToString();
                    if (string.IsNullOrEmpty(strVaultCheckOutRootPath) || System.IO.Directory.Exists(strVaultCheckOutRootPath) == false)
                    {
                        HideProgress();

                        MessageBoxEx.Show(m_ResourceManager.GetString("WorkingFolderPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    HideProgress();

                    MessageBoxEx.Show(m_ResourceManager.GetString("WorkingFolderPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A tree selection is required because the selected nodes decide which items are
                // included.
                if (advTree1.SelectedNode == null)
                {
                    HideProgress();

                    MessageBoxEx.Show(m_ResourceManager.GetString("NoFileOpen"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                IsVaultProcess = true;

                lstTreeTagItems.Clear();

                // The Tag of each selected node is collected. If any selected node has ImageIndex
                // 0, the list is cleared and collection stops, so that selection leaves
                // lstTreeTagItems empty.
                foreach (DevComponents.AdvTree.Node tnar in advTree1.SelectedNodes)
                {
                    if (tnar.ImageIndex == 0)
                    {
                        lstTreeTagItems.Clear();
                        break;
                    }
                    TreeTagItem tt = new TreeTagItem();

                    tt = ((TreeTagItem)tnar.Tag);
                    lstTreeTagItems.Add(tt);
                }

                object sender2 = new object();
                bSave = true;

                // When the selected index is not 0, the progress display is hidden and then shown
                // again by the next test, so it appears in either case.
                bool bGetAllItems = false;
                if (advTree1.SelectedIndex != 0)
                {
                    HideProgress();

                    bGetAllItems = true;
                }
                if (bGetAllItems == true)
                {
                    ShowProgress();
                }

                EventArgs e2 = new EventArgs();
                // Apply and save run with a placeholder sender before the Vault check, with bSave
                // already set to true.
                btnApply_Click(sender2, e2);
                btnSaveQAT_Click(sender2, e2);
                
                // Called for its side effects: it sets clsVaultIntegration.RootFile and clears
                // blnIsNewFile when VaultConfig.xml is present next to the browsed file.
                CheckIsVaultFile();

                // The new-file path adds the file to a Vault folder the user chooses; if that
                // dialog is cancelled, the method returns with nothing uploaded.
                if (clsVaultIntegration.blnIsNewFile == true)
                {
                    lstTreeTagItems.Clear();

                    frmSelectVaultFolder frmVaultFolderDlg = new frmSelectVaultFolder();
                    if (frmVaultFolderDlg.ShowDialog() == DialogResult.OK)
                    {
                        // The local folder that corresponds to the chosen Vault folder is worked
                        // out under the working root and passed to AddNewFile.
                        strVaultCheckOutCurrentPath = vaultIntegration.getWorkingFolder(clsVaultIntegration.SelectedRootPath, strVaultCheckOutRootPath);

                        string strDir = strVaultCheckOutCurrentPath;
                        AddNewFile(strDir);
                        // The file returned by ProcessNodes over the Vault tree becomes both
                        // TopRootFile and RootFile, so later refreshes work from it.
                        clsVaultIntegration.TopRootFile = clsVaultIntegration.RootFile = ProcessNodes(advTreeForVault.Nodes);
                        Autodesk.Connectivity.WebServices.Folder objFolder;
                        // The local working copy of the root file's Vault folder is deleted
                        // recursively after the upload. Any failure during the delete is caught
                        // and ignored, so the add still counts as finished.
                        objFolder = vaultIntegration.GetFolderByMasterID(clsVaultIntegration.RootFile.MasterId);
                        strDir = vaultIntegration.getWorkingFolder(objFolder.FullName, strVaultCheckOutRootPath);
                        try
                        {
                            if (System.IO.Directory.Exists(strDir))
                            {
                                System.IO.Directory.Delete(strDir, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                        }
                        HideProgress();
                        return;
                    }
                    else
                    {
                        HideProgress();
                        return;
                    }
                }
                else
                {
                    // For a file already in Vault, it is checked in and the sheet is closed; the
                    // path is kept so the refresh below can find it again.
                    CheckInToVault();

                    // The close handler runs between saving and restoring strBrowsedFiledPath, so
                    // the path keeps its value from before the close.
                    string strSrc = strBrowsedFiledPath;
                    closeSheetToolStripMenuItem_Click(sender, e);
                    strBrowsedFiledPath = strSrc;

                    // The progress flags are reset only on this branch; the new-file branch
                    // returns early without resetting them.
                    RefreshFromVault();

                    IsVaultProcess = false;
                    IsVaultOperationProgress = false;
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured:btnVaultCheckIn_Click() " + ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnVaultCheckIn_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            // Runs after normal completion and after the catch; each early return has already
            // called HideProgress itself.
            HideProgress();
        }

        /// <summary>
        /// Checks files out of Vault into the working folder. The whole set is checked out, or only
        /// the selected tree items when the open file is a Vault file and the selection allows it.
        /// </summary>
        private void btnVaultCheckOut_Click(object sender, EventArgs e)
        {
            // A file already shown as "Checked Out" is refused before the progress display or any
            // flag changes.
            if (string.Equals(lblSelectedVaultFileStatusValue.Text, "Checked Out", StringComparison.OrdinalIgnoreCase))
            {
                MessageBoxEx.Show(m_ResourceManager.GetString("AlreadyCheckout"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            IsVaultOperationProgress = true;

            // Unlike check-in, the progress display is shown before the try block, so it is hidden
            // again in the catch.
            if (btnLogin.Enabled == false && IsVaultOperationProgress == true)
            {
                ShowProgress();
            }

            try
            {
                RegistryKey botKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\Vault");
                if (botKey != null)
                {
                    strVaultCheckOutRootPath = botKey.GetValue("strWorkingFilePath").ToString();
                    if (string.IsNullOrEmpty(strVaultCheckOutRootPath) || System.IO.Directory.Exists(strVaultCheckOutRootPath) == false)
                    {
                        HideProgress();

                        MessageBoxEx.Show(m_ResourceManager.GetString("WorkingFolderPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    HideProgress();

                    MessageBoxEx.Show(m_ResourceManager.GetString("WorkingFolderPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (advTree1.SelectedNode == null)
                {
                    HideProgress();

                    MessageBoxEx.Show(m_ResourceManager.GetString("NoFileOpen"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                IsVaultProcess = true;

                // blnIsNewFile is cleared before CheckIsVaultFile runs, so a file without
                // VaultConfig.xml is still not treated as new here.
                clsVaultIntegration.blnIsNewFile = false;

                lstTreeTagItems.Clear();

                // Selected tags are collected only for a Vault file; otherwise lstTreeTagItems
                // stays empty and CheckOutFromVault still runs.
                bool bIsvaulFile = CheckIsVaultFile();

                if (bIsvaulFile == true)
                {
                    foreach (DevComponents.AdvTree.Node tnar in advTree1.SelectedNodes)
                    {
                        if (tnar.ImageIndex == 0)
                        {
                            lstTreeTagItems.Clear();
                            break;
                        }
                        TreeTagItem tt = new TreeTagItem();

                        tt = ((TreeTagItem)tnar.Tag);
                        lstTreeTagItems.Add(tt);
                    }
                }

                // strBtnPressed records which action started the Vault call, so the other routines
                // can tell a check-out apart from open-from-Vault or refresh.
                strBtnPressed = "checkout";
                CheckOutFromVault();

                IsVaultProcess = false;
                IsVaultOperationProgress = false;

            }
            catch (Exception ex)
            {
                HideProgress();
                MessageBoxEx.Show("Error Occured:btnVaultCheckOut_Click() " + ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnVaultCheckOut_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Opens a file chosen in the Vault browse dialog, either checking it out fully or only
        /// opening it, depending on the Check Out All checkbox.
        /// </summary>
        private void sideNavOpenFromVault_Click(object sender, EventArgs e)
        {
            try
            {
                sideNav1.Visible = false;
                strBtnPressed = "openfromvault";
                // If the registry key is missing, the field keeps its earlier value. Only
                // emptiness is checked here, not whether the folder exists.
                RegistryKey botKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\Vault");
                if (botKey != null)
                {
                    strVaultCheckOutRootPath = botKey.GetValue("strWorkingFilePath").ToString();
                }
                // Without a working folder, the method returns before the Vault dialog is shown.
                if (string.IsNullOrEmpty(strVaultCheckOutRootPath))
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("WorkingFolderPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                clsVaultIntegration.blnIsNewFile = false;



                frmOpenFromVault frmOpenFormVaultDlg = new frmOpenFromVault();
                DialogResult dlgResult = frmOpenFormVaultDlg.ShowDialog();

                // The selection list is cleared whatever the dialog result, so any later operation
                // starts with no item filter.
                lstTreeTagItems.Clear();

                if (dlgResult == DialogResult.OK)
                {
                    IsVaultOperationProgress = true;

                    if (btnLogin.Enabled == false && IsVaultOperationProgress == true)
                    {
                        ShowProgress();
                    }

                    // currentDSSFile takes clsVaultIntegration.RootFile as it stands after the
                    // dialog closes.
                    currentDSSFile = clsVaultIntegration.RootFile;

                    // With Check Out All ticked, the file goes through the same check-out routine
                    // as the check-out button; otherwise it is opened without a check-out.
                    if (chkCheckOutAll.Checked)
                    {
                        CheckOutFromVault();
                    }
                    else
                    {
                        OpenFileFromVault();
                    }

                    IsVaultOperationProgress = false;
                }
                else
                {
                    frmOpenFormVaultDlg.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured:sideNavOpenFromVault_Click() " + ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->sideNavOpenFromVault_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Downloads the Vault copy of the open sheet set again into its local working folder. The
        /// whole root file or only the selected items is refreshed, and the downloaded file is then
        /// reloaded.
        /// </summary>
        private void btnRefreshVault_Click(object sender, EventArgs e)
        {
            strBtnPressed = "refreshfromvault";

            IsVaultOperationProgress = true;

            if (btnLogin.Enabled == false && IsVaultOperationProgress == true)
            {
                ShowProgress();
            }

            try
            {
                RegistryKey botKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\Vault");
                if (botKey != null)
                {
                    strVaultCheckOutRootPath = botKey.GetValue("strWorkingFilePath").ToString();
                    if (string.IsNullOrEmpty(strVaultCheckOutRootPath) || System.IO.Directory.Exists(strVaultCheckOutRootPath) == false)
                    {
                        HideProgress();

                        MessageBoxEx.Show(m_ResourceManager.GetString("WorkingFolderPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    HideProgress();

                    MessageBoxEx.Show(m_ResourceManager.GetString("WorkingFolderPath"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                lstTreeTagItems.Clear();

                // Refresh only works for a file that has VaultConfig.xml beside it; for any other
                // file, the method hides the progress display and returns without a message.
                bool bIsvaulFile = CheckIsVaultFile();

                if (bIsvaulFile == true)
                {
                    // A Vault file whose root file could not be resolved also stops silently, with
                    // the progress flag reset.
                    if (clsVaultIntegration.RootFile == null)
                    {
                        HideProgress();
                        IsVaultOperationProgress = false;
                        return;
                    }

                    IsVaultProcess = true;

                    Autodesk.Connectivity.WebServices.Folder objFolder;
                    // The local target folder is derived from the Vault folder that holds the root
                    // file, placed under the working root.
                    objFolder = vaultIntegration.GetFolderByMasterID(clsVaultIntegration.RootFile.MasterId);
                    strVaultCheckOutCurrentPath = string.Empty;
                    strVaultCheckOutCurrentPath = vaultIntegration.getWorkingFolder(objFolder.FullName, strVaultCheckOutRootPath);

                    foreach (DevComponents.AdvTree.Node tnar in advTree1.SelectedNodes)
                    {
                        if (tnar.ImageIndex == 0)
                        {
                            lstTreeTagItems.Clear();
                            break;
                        }
                        TreeTagItem tt = new TreeTagItem();

                        tt = ((TreeTagItem)tnar.Tag);
                        lstTreeTagItems.Add(tt);
                    }

                    // Keep Check Out is passed into each per-item refresh.
                    bool bCheckout = chkKeepCheckOut.Checked;
                    var rootFile = clsVaultIntegration.RootFile;
                    // Selected items are refreshed one by one; an empty list, from no selection or
                    // a selection holding an ImageIndex 0 node, refreshes the whole root file.
                    if (lstTreeTagItems.Count > 0)
                    {
                        // SplitAndSave runs on the root file once, before the per-item downloads.
                        SplitAndSave(rootFile);
                        string strPath = string.Empty;
                        for (int i = 0; i < lstTreeTagItems.Count; i++)
                        {
                            TreeTagItem tnar1 = new TreeTagItem();
                            tnar1 = lstTreeTagItems[i];

                            // Each item is located under the root file by its UniqueId, with
                            // "RefreshFromVault" as the mode and an empty path argument.
                            vaultIntegration.FindSubFileUsingParentFile(rootFile, tnar1.UniqueId, "RefreshFromVault", strVaultCheckOutRootPath, strVaultCheckOutCurrentPath, bCheckout, strPath);
                        }
                    }
                    else
                    {
                        vaultIntegration.RefreshFromVault(strVaultCheckOutRootPath, clsVaultIntegration.RootFile.MasterId, clsVaultIntegration.RootFile.Name, strVaultCheckOutCurrentPath, clsVaultIntegration.RootFile);
                    }

                    // The root file captured before the downloads is reloaded into the editor,
                    // whichever branch ran.
                    LoadDownloadedFile(rootFile);

                    IsVaultProcess = false;
                    IsVaultOperationProgress = false;

                }
                else
                {
                    // This branch resets only the progress flag; IsVaultProcess was never raised
                    // for a non-Vault file.
                    HideProgress();
                    IsVaultOperationProgress = false;
                }
            }
            catch (Exception ex)
            {
                HideProgress();
                MessageBoxEx.Show("Error Occured:btnRefreshVault_Click() " + ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnRefreshVault_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }

        }

        /// <summary>
        /// Gets the Image Index of the selected Node and Notifies user if any error occured
        /// </summary>
        private int GetVaultStatusImgIndex(string NodeId, string strDisplayName)
        {
            // -1 is returned when the list is null, no entry matches, or the matching entry's
            // VaultStatus is neither "CheckOut" nor "CheckIn".
            int retIndex = -1;
            bool blnExists = false;
            try
            {
                if (lstTreeNodeStatus != null)
                {
                    // The first pass matches on UniqueId and stops at the first hit. For example,
                    // an entry with VaultStatus "CheckIn" and ErrorMessages "Success" gives 3, and
                    // the same entry with any other message gives 4.
                    for (int i = 0; i < lstTreeNodeStatus.Count; i++)
                    {
                        if (lstTreeNodeStatus[i].UniqueId == NodeId)
                        {
                            blnExists = true;
                            string Option;
                            Option = lstTreeNodeStatus[i].VaultStatus;

                            // For "CheckOut" the mapping is reversed: success gives 4 and failure
                            // gives 3.
                            if (Option == "CheckOut")
                            {
                                if (lstTreeNodeStatus[i].ErrorMessages == "Success")
                                {
                                    retIndex = 4;
                                }
                                else
                                {
                                    retIndex = 3;
                                }

                            }
                            if (Option == "CheckIn")
                            {
                                if (lstTreeNodeStatus[i].ErrorMessages == "Success")
                                {
                                    retIndex = 3;
                                }
                                else
                                {
                                    retIndex = 4;
                                }
                            }
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // Only when no UniqueId matched is a second pass made, matching on display
                    // name with the same mapping; the first entry with that name wins.
                    if (!blnExists)
                    {
                        for (int i = 0; i < lstTreeNodeStatus.Count; i++)
                        {
                            if (lstTreeNodeStatus[i].DisplayValue == strDisplayName)
                            {
                                blnExists = true;
                                string Option;
                                Option = lstTreeNodeStatus[i].VaultStatus;

                                if (Option == "CheckOut")
                                {
                                    if (lstTreeNodeStatus[i].ErrorMessages == "Success")
                                    {
                                        retIndex = 4;
                                    }
                                    else
                                    {
                                        retIndex = 3;
                                    }

                                }
                                if (Option == "CheckIn")
                                {
                                    if (lstTreeNodeStatus[i].ErrorMessages == "Success")
                                    {
                                        retIndex = 3;
                                    }
                                    else
                                    {
                                        retIndex = 4;
                                    }
                                }
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured:GetVaultStatusImgIndex()->" + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->GetVaultStatusImgIndex(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            return retIndex;
        }

        /// <summary>
        /// Gets the Error Message if any error occured
        /// </summary>
        private string GetVaultErrorMsg(string Option)
        {
            // Builds one message listing the display name of every status entry whose
            // ErrorMessages is not "Success", then clears the status list.
            string strErrorMsg = string.Empty;
            try
            {
                if (lstTreeNodeStatus != null)
                {
                    for (int i = 0; i < lstTreeNodeStatus.Count; i++)
                    {
                        string strStatusErrorMsg = lstTreeNodeStatus[i].ErrorMessages;

                        // Each failing entry adds a newline and then its name. For example, two
                        // failures named A and B give "\nA\nB" before the prefix is added.
                        if (lstTreeNodeStatus[i].ErrorMessages != "Success")
                        {
                            strErrorMsg = strErrorMsg + Environment.NewLine + lstTreeNodeStatus[i].DisplayValue;
                        }
                    }
                    // The explanatory prefix is added only when something failed and Option is
                    // "CheckIn" or "CheckOut"; any other Option returns the bare list of names.
                    if (!string.IsNullOrEmpty(strErrorMsg))
                    {
                        if (Option == "CheckIn")
                        {
                            strErrorMsg = "The Below files are not check in because these file's are already checked in." + strErrorMsg;
                        }
                        if (Option == "CheckOut")
                        {
                            strErrorMsg = "The Below files are not checked out in because these file's are already checked out." + strErrorMsg;
                        }

                    }

                }
                // The list is cleared even when nothing failed. After this call,
                // GetVaultStatusImgIndex finds no entries and returns -1 until the list is filled
                // again.
                lstTreeNodeStatus?.Clear();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured:GetVaultErrorMsg()->" + ex.ToString());
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->GetVaultErrorMsg(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            return strErrorMsg;
        }

        /// <summary>
        /// Checks whether it's a New File or Vault File
        /// </summary>
        private bool CheckIsVaultFile()
        {
            // Returns true only when VaultConfig.xml exists in the folder of strBrowsedFiledPath
            // and it and the Vault lookup succeed. An empty path or a missing config file returns
            // false without changing any shared state.
            bool CheckIsVaultFile = false;
            if (!string.IsNullOrEmpty(strBrowsedFiledPath))
            {
                try
                {
                    long RootFolderId = 0;
                    string RootFolderStatus = string.Empty;
                    // The config file is looked for beside the open file, not in the working root.
                    string strVaultConfigPath = Path.GetDirectoryName(strBrowsedFiledPath);
                    strVaultConfigPath = strVaultConfigPath + "\\VaultConfig.xml";

                    if (File.Exists(strVaultConfigPath))
                    {
                        XmlDocument xmldoc = new XmlDocument();
                        // With XmlResolver set to null, XmlDocument resolves no external DTDs or
                        // entities while loading.
                        xmldoc.XmlResolver = null;
                        xmldoc.Load(strVaultConfigPath);
                        // Only the direct children of the document's first node are read. If
                        // FolderId appears more than once, the last one wins, and a non-numeric
                        // value throws into the catch.
                        foreach (XmlNode xmlnode in xmldoc.FirstChild.ChildNodes)
                        {
                            if (xmlnode.Name == "FolderId")
                            {
                                RootFolderId = Convert.ToInt32(xmlnode.InnerText.ToString());
                            }
                            if (xmlnode.Name == "Status")
                            {
                                RootFolderStatus = xmlnode.InnerText.ToString();
                            }
                        }
                        // The value read from FolderId is passed to GetFileByFileId, and the
                        // result becomes the shared RootFile that the check-in, check-out and
                        // refresh handlers use.
                        clsVaultIntegration.RootFile = vaultIntegration.GetFileByFileId(RootFolderId);
                        clsVaultIntegration.blnIsNewFile = false;
                        // Finding a config file also marks the file as not new and as checked out
                        // in the shared flags.
                        clsVaultIntegration.blnIsCheckedOut = true;
                        CheckIsVaultFile = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, whether reading the XML, converting the id or querying Vault,
                    // hides the progress display, shows the NetworkProblem message and returns
                    // false.
                    HideProgress();

                    MessageBoxEx.Show(m_ResourceManager.GetString("NetworkProblem"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CheckIsVaultFile = false;
                    All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->CheckIsVaultFile(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                }
            }
            return CheckIsVaultFile;
        }

        /// <summary>
        /// Walks an XML node list in place, replacing the children of each AcSmSubset and AcSmSheet
        /// element with those of the node that getRefferenceNode finds for the same ID and type in
        /// stpa. The same list is returned after the changes.
        /// </summary>
        private XmlNodeList MergeNodes(XmlNodeList xmlNodelist, string stpa)
        {
            try
            {
                foreach (XmlNode node in xmlNodelist)
                {
                    if (node.Name.ToString() == "AcSmSubset")
                    {
                        string strID;
                        XmlNode refferenceNode;

                        // A subset or sheet with no ID attribute throws here. The exception is
                        // caught in this call only, so the remaining siblings at this level are
                        // skipped while the caller's loop carries on.
                        strID = node.Attributes["ID"].Value.ToString();
                        refferenceNode = getRefferenceNode(strID, "AcSmSubset", stpa);

                        if (refferenceNode != null)
                        {
                            // Only the inner XML is replaced; the element's own attributes,
                            // including ID, stay as they were.
                            node.InnerXml = refferenceNode.InnerXml;
                            // For a subset, recursion follows the reference node's children rather
                            // than the copies just placed into this node.
                            MergeNodes(refferenceNode.ChildNodes, stpa);
                        }

                    }
                    if (node.Name.ToString() == "AcSmSheet")
                    {
                        string strID;
                        XmlNode refferenceNode;

                        strID = node.Attributes["ID"].Value.ToString();
                        refferenceNode = getRefferenceNode(strID, "AcSmSheet", stpa);

                        if (refferenceNode != null)
                        {
                            node.InnerXml = refferenceNode.InnerXml;
                            // For a sheet, recursion follows the node's own children, which are
                            // now the copies taken from the reference node.
                            MergeNodes(node.ChildNodes, stpa);
                        }

                    }
                    else
                    {
                        // Any node other than a sheet is descended into here, including subsets
                        // after the step above, so deeper subsets and sheets are also reached.
                        MergeNodes(node.ChildNodes, stpa);
                    }
                }
            }
            catch (Exception ex)
            {
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->MergeNodes(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            // The list passed in is returned, so callers can chain on it or ignore the return
            // value.
            return (xmlNodelist);
        }
    }
}
