/*
 * Checks a sheet set out of Vault, opens or refreshes it from Vault, or checks it back in, then
 * rebuilds a local DST file from the downloaded XML. Check-out and open get the working folder for
 * the root file's Vault folder. They then handle each selected tree item through the per-item
 * sub-file calls, after SplitAndSave, or handle the root file alone, and finish either by copying
 * the browsed file into the working folder or through LoadDownloadedFile. LoadDownloadedFile
 * merges the sub-XML files that getListOfCheckOutFile gathers into lstCheckOutFile, converts the
 * result to DST, deletes the XML and reloads the form. The methods share static
 * clsVaultIntegration flags and form fields such as strVaultCheckOutCurrentPath,
 * strBrowsedFiledPath, lstCheckOutFile and strBtnPressed.
 */
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace AutoCADAutomation
{
    /// <summary>
    /// SSMPropEditor
    /// </summary>
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region UserDefined Methods

        /// <summary>
        /// Checkout From Vault
        /// </summary>
        public void CheckOutFromVault()
        {
            Autodesk.Connectivity.WebServices.File selectedFile = null;
            try
            {
                // RootFile is the file acted on. When it is null the method returns at once,
                // without calling HideProgress or showing a message.
                selectedFile = clsVaultIntegration.RootFile;
                if (selectedFile == null)
                    return;

                // Only when no tree items are selected: if Vault already reports the root file as
                // checked out, the user is warned and the local copy is reloaded instead of
                // checking out again. With items selected, this check is skipped.
                if (selectedFile.CheckedOut && lstTreeTagItems.Count <=0)
                {
                    HideProgress();
                    MessageBoxEx.Show(m_ResourceManager.GetString("AlreadyCheckout"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ReLoadDownloadedFile(selectedFile);
                }
                else if (selectedFile.MaxCkInVerNum < selectedFile.VerNum && lstTreeTagItems.Count <= 0)
                {
                    HideProgress();
                    MessageBoxEx.Show(m_ResourceManager.GetString("IncorrectVersionRefresh"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ReLoadDownloadedFile(selectedFile);
                }
                else
                {
                    string vCheckOutFileMsg = string.Empty;
                    // Text compared case-insensitively with the message the Vault calls return, so
                    // that an already-checked-out result gets a warning rather than an error.
                    string vCheckOutSuccessMsg = "This file is already checked out, please proceed to checkin";
                    Autodesk.Connectivity.WebServices.Folder folder = vaultIntegration.GetFolderByMasterID(selectedFile.MasterId);
                    strVaultCheckOutCurrentPath = string.Empty;
                    // Stored in a field because SplitAndSave, getListOfCheckOutFile and
                    // LoadDownloadedFile all work in this folder later in the same run.
                    strVaultCheckOutCurrentPath = vaultIntegration.getWorkingFolder(folder.FullName, strVaultCheckOutRootPath);
                    clsVaultIntegration.blnIsRootFileUpdated = false;
                    bool Keepcheckout = chkKeepCheckOut.Checked;
                    if (lstTreeTagItems.Count > 0)
                    {
                        Autodesk.Connectivity.WebServices.File rootFile = clsVaultIntegration.RootFile;
                        // Writes the loaded XML back out through ReproduceChildFilesAfterSave
                        // before any per-item check-out reads the files.
                        SplitAndSave(rootFile);
                        string vResultMsg = string.Empty;
                        for (int i = 0; i < lstTreeTagItems.Count; i++)
                        {
                            TreeTagItem curItem = new TreeTagItem();
                            curItem = lstTreeTagItems[i];
                            // vResultMsg is passed by ref and reused on every pass.
                            // vCheckOutFileMsg therefore ends up holding only the message of the
                            // last item.
                            vaultIntegration.FindSubFileUsingParentFileForCheckOut(rootFile, curItem.UniqueId, strVaultCheckOutRootPath, strVaultCheckOutCurrentPath, Keepcheckout, ref vResultMsg);
                            vCheckOutFileMsg = vResultMsg;
                        }
                    }
                    else
                    {
                        // With no items selected, only the root file is checked out, and its
                        // result comes back through vCheckOutFileMsg.
                        vaultIntegration.CheckOutFile(this.strVaultCheckOutRootPath, selectedFile.Id, folder.Id, selectedFile.Name, ref vCheckOutFileMsg, this.strVaultCheckOutCurrentPath, selectedFile);
                    }
                    // For a new file, the browsed file is copied into the working folder under its
                    // own name, for example "D:\Sets\A.dst" into "C:\W\Proj" gives
                    // "C:\W\Proj\A.dst". This is skipped when a directory of that name exists. An
                    // existing file is deleted first, and strBrowsedFiledPath is then pointed at
                    // the copy.
                    if (clsVaultIntegration.blnIsNewFile)
                    {
                        //to check if there are new files to be added from Server
                        string NewStrVaultCheckOutCurrentPath = strVaultCheckOutCurrentPath + "\\" + Path.GetFileName(strBrowsedFiledPath);
                        if (!Directory.Exists(NewStrVaultCheckOutCurrentPath))
                        {
                            if (System.IO.File.Exists(NewStrVaultCheckOutCurrentPath))
                            {
                                System.IO.File.Delete(NewStrVaultCheckOutCurrentPath);
                            }
                            System.IO.File.Copy(strBrowsedFiledPath, NewStrVaultCheckOutCurrentPath);
                            strBrowsedFiledPath = NewStrVaultCheckOutCurrentPath;
                        }

                        // Appends the working folder's xml files to lstCheckOutFile, which is not
                        // cleared here, so DeleteSubXmlFile can remove them before the load.
                        getListOfCheckOutFile(strVaultCheckOutCurrentPath);
                        DeleteSubXmlFile();
                        LoadDownloadedFile(selectedFile);
                    }
                    else
                    {
                        // Any non-empty message other than the exact success text counts as
                        // failure. The already-checked-out text gives a warning and anything else
                        // an error with the Vault detail; the local file is then reloaded and the
                        // method returns.
                        if (vCheckOutFileMsg != "Checked Out Successfully" && !string.IsNullOrEmpty(vCheckOutFileMsg))
                        {
                            HideProgress();
                            if (string.Compare(vCheckOutSuccessMsg, vCheckOutFileMsg, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                MessageBoxEx.Show(m_ResourceManager.GetString("AlreadyCheckout"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            }
                            else
                            {
                                MessageBoxEx.Show(vCheckOutFileMsg + Environment.NewLine + GetVaultErrorMsg("CheckOut"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                            }
                            ReLoadDownloadedFile(selectedFile);
                            return;
                        }
                        // Even on success or an empty message, any text from GetVaultErrorMsg is
                        // shown as an error before the file is loaded.
                        string msg = GetVaultErrorMsg("CheckOut");
                        if (!string.IsNullOrEmpty(msg))
                        {
                            MessageBoxEx.Show(vCheckOutFileMsg + Environment.NewLine + msg, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        LoadDownloadedFile(selectedFile);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged. No message box is shown, unlike
                // OpenFileFromVault.
                HideProgress();
               
                ex.ToString();
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->CheckOutFromVault(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                
            }
        }

        /// <summary>
        /// Open from Vault
        /// </summary>
        public void OpenFileFromVault()
        {

            // TopRootFile is assigned before the null check, so it also becomes null when no root
            // file is set.
            Autodesk.Connectivity.WebServices.File selectedFile = clsVaultIntegration.RootFile;
            clsVaultIntegration.TopRootFile = selectedFile;
            if (selectedFile == null)
                return;
            try
            {
                string vCheckOutFileMsg = string.Empty;
                Autodesk.Connectivity.WebServices.Folder folder = vaultIntegration.GetFolderByMasterID(selectedFile.MasterId);
                strVaultCheckOutCurrentPath = string.Empty;
                strVaultCheckOutCurrentPath = vaultIntegration.getWorkingFolder(folder.FullName, strVaultCheckOutRootPath);
                clsVaultIntegration.blnIsRootFileUpdated = false;
                bool Keepcheckout = chkKeepCheckOut.Checked;
                // Follows the same two paths as check-out: each selected item goes through
                // FindSubFileUsingParentFile with the "RefreshFromVault" action, otherwise the
                // root file goes through RefreshFromVault. vResultMsg is passed by value, so no
                // result is read back.
                if (lstTreeTagItems.Count > 0)
                {
                    Autodesk.Connectivity.WebServices.File rootFile = clsVaultIntegration.RootFile;
                    SplitAndSave(rootFile);
                    string vResultMsg = string.Empty;
                    for (int i = 0; i < lstTreeTagItems.Count; i++)
                    {
                        TreeTagItem curItem = new TreeTagItem();
                        curItem = lstTreeTagItems[i];
                        vaultIntegration.FindSubFileUsingParentFile(rootFile, curItem.UniqueId, "RefreshFromVault", strVaultCheckOutRootPath, strVaultCheckOutCurrentPath, Keepcheckout, vResultMsg);
                    }
                }
                else
                {
                    vaultIntegration.RefreshFromVault(strVaultCheckOutRootPath, clsVaultIntegration.RootFile.MasterId, clsVaultIntegration.RootFile.Name, strVaultCheckOutCurrentPath,clsVaultIntegration.RootFile);
                }
                // In the new-file case, the file is copied and the sub-XML files are deleted, but
                // LoadDownloadedFile is not called, unlike in CheckOutFromVault.
                if (clsVaultIntegration.blnIsNewFile)
                {
                    //to check if there are new files to be added from Server
                    String NewStrVaultCheckOutCurrentPath = strVaultCheckOutCurrentPath + "\\" + Path.GetFileName(strBrowsedFiledPath);
                    if (!Directory.Exists(NewStrVaultCheckOutCurrentPath))
                    {
                        if (System.IO.File.Exists(NewStrVaultCheckOutCurrentPath))
                        {
                            System.IO.File.Delete(NewStrVaultCheckOutCurrentPath);
                        }
                        System.IO.File.Copy(strBrowsedFiledPath, NewStrVaultCheckOutCurrentPath);
                        strBrowsedFiledPath = NewStrVaultCheckOutCurrentPath;
                    }

                    getListOfCheckOutFile(strVaultCheckOutCurrentPath);
                    DeleteSubXmlFile();
                }
                else
                {
                    LoadDownloadedFile(selectedFile);
                }

            }
            catch (Exception ex)
            {
                // Shows message, stack trace and source to the user, then logs the same details.
                MessageBoxEx.Show(ex.Message.ToString() + Environment.NewLine + ex.StackTrace.ToString() + Environment.NewLine + ex.Source.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->OpenFileFromVault(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Load the downloaded file, converts it into dst and loads it into form.
        /// </summary>
        /// <param name="selectedFile">current selected vault file.</param>
        private void LoadDownloadedFile(Autodesk.Connectivity.WebServices.File selectedFile)
        {
            string returnStr = string.Empty;
            // Placeholder sender and args, so that the menu handler and LoadFile can be called
            // directly.
            object sender = new object();
          
            EventArgs e = new EventArgs();
            try
            {
                // Close any already opened file without confirmation
             
                closeSheetToolStripMenuItem_Click(sender, e);
                XmlDocument Doc = new XmlDocument();
                // The main xml sits in the working folder under the Vault name with ".dss"
                // replaced by ".xml", for example "Proj.dss" gives "C:\W\Proj\Proj.xml". Replace
                // changes every ".dss" in the name, not only the extension.
                string strPath = strVaultCheckOutCurrentPath + "\\" + selectedFile.Name.Replace(".dss", ".xml");
                Doc.Load(strPath);
                // Rebuilds the list from scratch. It is the list getRefferenceNode searches and
                // DeleteSubXmlFile later empties from disk.
                lstCheckOutFile.Clear();
                getListOfCheckOutFile(strVaultCheckOutCurrentPath);
                // If the root element is not AcSmDatabase, this is null and the next line throws
                // into the catch below.
                XmlNode xmlNodeXML = Doc.SelectSingleNode("AcSmDatabase");

                //load all referance from below xml file
                XmlNodeList lstSheetsInfo = MergeNodes(xmlNodeXML.ChildNodes, strVaultCheckOutCurrentPath);

                // The merged nodes are matched to the root's children by position. Child i takes
                // the inner XML of merged node i, so the order must line up.
                for (int i = 0; i < lstSheetsInfo.Count; i++)
                {
                    xmlNodeXML.ChildNodes[i].InnerXml = lstSheetsInfo[i].InnerXml;
                }
                // Writes the merged document back, unindented, over the same file; that file is
                // the input to the DST conversion.
                using (XmlTextWriter xtw = new XmlTextWriter(strPath, null))
                {
                    xtw.Formatting = System.Xml.Formatting.None;
                    Doc.Save(xtw);
                }
           
                ClassDSTXML objConvert = new ClassDSTXML();
                string dstFilePath = strVaultCheckOutCurrentPath + "\\" + selectedFile.Name.Replace(".dss", ".dst");
                // Clears read-only on an existing DST so that the conversion can overwrite it.
                setAttributesToFile(dstFilePath);
                // An empty return means success; any other text is treated as the error and
                // appended to the failure message.
                returnStr = objConvert.XMLtoDST(strPath, dstFilePath);
            
                if (returnStr == string.Empty)
                {
                    //For Deleting the main XML file
                    if (File.Exists(strPath))
                    {
                        // After a good conversion the main xml and the sub-XML files are removed,
                        // leaving only the DST, which becomes strBrowsedFiledPath.
                        File.Delete(strPath);
                    }
                    
                    //For Deleting the SubXML files
                    DeleteSubXmlFile();
                    strBrowsedFiledPath = dstFilePath;
                    // Read-only is cleared by resetting all attributes to Normal. Only the
                    // SetAttributes call depends on this condition; the lines after it always run.
                    if (File.Exists(strBrowsedFiledPath) && ((File.GetAttributes(strBrowsedFiledPath) & FileAttributes.ReadOnly) != 0))
                        File.SetAttributes(strBrowsedFiledPath, FileAttributes.Normal);
                        EventArgs LoadFilee = new EventArgs();

                object ssender = new object();
                // Reloads the form from the new DST path now held in strBrowsedFiledPath.
                LoadFile(true, ssender, LoadFilee);
                
                string msg = string.Empty;
                // strBtnPressed selects the success text. An unmatched value leaves msg empty, and
                // an empty information box is still shown.
                if (strBtnPressed == "checkout")
                {
                    if (bCheckOutAllChecked)
                    {
                        msg = "Checked Out Successfully including .dwg files, currently you are using the Vaulted File.";
                    }
                    else
                    {
                        msg = "Checked Out Successfully excluding .dwg files, currently you are using the Vaulted File.";
                    }
                }
                else if (strBtnPressed == "refreshfromvault")
                {
                    msg = "Refreshed files from Vault, currently you are using the latest File from Server.";
                }
                else if (strBtnPressed == "openfromvault")
                {
                    msg = "Opened files from Vault, currently you are using the Vaulted File.";
                }
                else if (strBtnPressed == "checkin")
                {
                    msg = "Successfully Checked In to Vault, currently you are using Vaulted File.";
                }
                // Set after every successful load, whichever button started it. CheckInToVault
                // reads this flag to decide whether to back up and split the XML.
                clsVaultIntegration.blnIsCheckedOut = true;
                HideProgress();
                MessageBoxEx.Show(msg, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {
                HideProgress();
                // The conversion error text from XMLtoDST is appended to the resource message.
                MessageBoxEx.Show(m_ResourceManager.GetString("ErrorOccuredconvertDst") + returnStr, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
            catch (Exception ex)
            {
                HideProgress();
                string msg = ex.Message.ToString() + Environment.NewLine + ex.StackTrace.ToString() + Environment.NewLine + ex.Source.ToString();
                // A missing-file error, such as the main xml not being in the working folder, is
                // recognised by its message text and gets a working-folder hint. Other errors show
                // their raw details.
                if (msg.Contains("Could not find file"))
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("WorkingFolderPathSheetLoaction"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBoxEx.Show(msg, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                    All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->LoadDownloadedFile(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Logs start and end with timestamps. Read-only is cleared only when the file exists, so a
        /// DST not yet created is left alone.
        /// </summary>
        private void setAttributesToFile(string dstFilePath)
        {
            All_Classes.ClsLogError.TrackAutoChart("PathCheck: setAttributesToFile():check starts", System.DateTime.Now.ToString());

            FileInfo dstFileAttributeObj = new FileInfo(dstFilePath);
            if (File.Exists(dstFilePath) && dstFileAttributeObj.IsReadOnly)
            {
                dstFileAttributeObj.IsReadOnly = false;
            }
            All_Classes.ClsLogError.TrackAutoChart("PathCheck: setAttributesToFile():check ends", System.DateTime.Now.ToString());

        }

        /// <summary>
        /// This method sets admin rights.
        /// </summary>
        /// <param name="dInfoObj">Source directory.</param>
        public static void setAdminRights(System.IO.DirectoryInfo dInfoObj)
        {
            // Adds an Allow rule granting the built-in Users group full control of the directory,
            // alongside its existing rules. Because no inheritance flags are given, the rule
            // covers only the directory itself.
            System.IO.DirectoryInfo directoryInfo = dInfoObj;
            System.Security.AccessControl.DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();
            directorySecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.BuiltinUsersSid, null), System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
            directoryInfo.SetAccessControl(directorySecurity);
        }

        /// <summary>
        /// Deletes the sub xml files which are referred in main xml file.
        /// </summary>
        private void DeleteSubXmlFile()
        {
            try
            {
                // Paths that no longer exist are skipped. The first delete that throws ends the
                // loop, and the files after it stay on disk.
                for (int k = 0; k < lstCheckOutFile.Count; k++)
                {
                    if (File.Exists(lstCheckOutFile[k]))
                    {
                        File.Delete(lstCheckOutFile[k]);
                    }
                }
            }
            catch (Exception ex)
            {
                HideProgress();
                MessageBoxEx.Show(ex.Message.ToString() + Environment.NewLine + ex.StackTrace.ToString() + Environment.NewLine + ex.Source.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->DeleteSubXmlFile(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Recursive: each level adds its xml files except VaultConfig.xml, SelectedFileConfig.xml
        /// and the folder-named main xml. The inner loop adds immediate subfolder files unfiltered,
        /// and the recursive call adds them again, so a path can be listed twice; DeleteSubXmlFile
        /// copes because it checks existence first.
        /// </summary>
        private void getListOfCheckOutFile(string strvPath)
        {
            try
            {

                
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(strvPath);
                foreach (FileInfo file in di.GetFiles("*.xml"))
                {
                    // srt is the last segment of the folder path with its leading separator, e.g.
                    // "C:\W\Proj" gives "\Proj". That excludes "Proj.xml", the main xml named
                    // after its folder, from the delete list.
                    string srt = Path.DirectorySeparatorChar + Path.GetFileName(strvPath);
                    // Matching uses Contains on the full path, so any path containing one of these
                    // names is excluded.
                    if (!file.FullName.Contains("VaultConfig.xml") && !file.FullName.Contains(srt+".xml") && !file.FullName.Contains("SelectedFileConfig.xml"))
                    {
                        lstCheckOutFile.Add(file.FullName);
                    }
                }
                foreach (System.IO.DirectoryInfo dir in di.GetDirectories())
                {
                    foreach (FileInfo file1 in dir.GetFiles("*.xml"))
                    {
                        lstCheckOutFile.Add(file1.FullName);
                    }
                    getListOfCheckOutFile(dir.FullName);
                }
            }
            catch (Exception ex)
            {
                HideProgress();
                MessageBoxEx.Show(ex.Message.ToString() + Environment.NewLine + ex.StackTrace.ToString() + Environment.NewLine + ex.Source.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->getListOfCheckOutFile(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Finds the sheet or subset node with the given ID in the checked out xml files.
        /// </summary>
        /// <param name="strSubsetReferId">ID of the referred node.</param>
        /// <param name="strSheetOption">Node type to look for.</param>
        /// <param name="stpa">Unused path.</param>
        /// <returns>Returns the referred node.</returns>
        private XmlNode getRefferenceNode(string strSubsetReferId, string strSheetOption, string stpa)
        {
            // Loads each listed file in turn and takes its root element, AcSmSheet for that option
            // and AcSmSubset for any other value. It returns the first root whose ID equals the
            // requested id, or null when none matches, because xn may still hold a non-matching
            // node from the last file.
            XmlNode xn = null;
            bool breakLoop = false;
            try
            {
                foreach (string xm in lstCheckOutFile)
                {
                    XmlDocument xDoc = new XmlDocument();
                    try
                    {
                        xDoc.Load(xm);
                        if (strSheetOption == "AcSmSheet")
                        {
                            xn = xDoc.SelectSingleNode("AcSmSheet");
                        }
                        else
                        {
                            xn = xDoc.SelectSingleNode("AcSmSubset");
                        }
                        // A file without the expected root leaves xn null. Reading its Attributes
                        // then throws into the inner catch, which skips that file, as it does for
                        // unreadable files.
                        if (xDoc != null && xn.Attributes["ID"].Value.ToString() == strSubsetReferId)
                        {
                            breakLoop = true;
                            break;
                        }
                    }
                    //To avoid crash caused by the missing file
                    catch (Exception)
                    {
                    }
                    if (breakLoop)
                        break;
                }

            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.Message.ToString() + Environment.NewLine + ex.StackTrace.ToString() + Environment.NewLine + ex.Source.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->getRefferenceNode(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            return breakLoop ? xn : null;

        }

        private void SplitAndSave(Autodesk.Connectivity.WebServices.File rootFile)
        {
            try
            {
                // The working folder is recomputed here, and dstPath becomes its parent, for
                // example "C:\W\Proj" gives "C:\W". A path with no backslash makes Remove throw,
                // which reaches the outer catch.
                Autodesk.Connectivity.WebServices.Folder folder = vaultIntegration.GetFolderByMasterID(rootFile.MasterId);
                strVaultCheckOutCurrentPath = vaultIntegration.getWorkingFolder(folder.FullName, strVaultCheckOutRootPath);
                string dstPath = strVaultCheckOutCurrentPath;
                dstPath = dstPath.Remove(dstPath.LastIndexOf("\\"));

                try
                {
                    // Doc and xmlpath are form fields. A load failure returns quietly without
                    // writing any child files.
                    Doc.Load(xmlpath);
                }
                catch (Exception)
                {
                    return;
                }

                //Always load complete xml
                XmlNodeList sheetNodeList = Doc["AcSmDatabase"].ChildNodes;
                XmlNode parentNode = Doc.SelectSingleNode("AcSmDatabase");
                TreeNode currentTreeNode = new TreeNode();
                currentTreeNode.Tag = "";
                // Starts the walk from a TreeNode with an empty tag, handing over the root's
                // children, the root and the parent folder.
                ReproduceChildFilesAfterSave(sheetNodeList, parentNode, currentTreeNode, dstPath);

            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.Message.ToString() + Environment.NewLine + ex.StackTrace.ToString() + Environment.NewLine + ex.Source.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->SplitAndSave(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Backs up and splits the XML when checked out, checks in each selected item or the root
        /// file, and then restores the backup and reports.
        /// </summary>
        public void CheckInToVault()
        {
            try
            {
                string resultCheckIn = string.Empty;

                Autodesk.Connectivity.WebServices.File rootFile = clsVaultIntegration.RootFile;
                clsVaultIntegration.blnIsRootFileUpdated = false;
                string backupXmlFile = string.Empty;
                if (clsVaultIntegration.blnIsCheckedOut)
                {
                    // For example "C:\W\Proj\Proj.xml" gives "C:\W\Proj\Proj_BCKCopy.xml". Replace
                    // acts on every ".xml" in the path, not just the last one. An older backup is
                    // overwritten.
                    backupXmlFile = xmlpath.Replace(Path.GetExtension(xmlpath), "_BCKCopy.xml");
                    File.Copy(xmlpath, backupXmlFile, true);
                    SplitAndSave(rootFile);
                }
                bool Keepcheckout = chkKeepCheckOut.Checked;
                if (lstTreeTagItems.Count > 0)
                {
                    Autodesk.Connectivity.WebServices.File RootFile = clsVaultIntegration.RootFile;
                    for (int i = 0; i < lstTreeTagItems.Count; i++)
                    {
                        TreeTagItem curItem = new TreeTagItem();
                        curItem = lstTreeTagItems[i];
                        // resultCheckIn is passed by ref for each item, so the last item's result
                        // decides the outcome.
                        vaultIntegration.FindSubFileUsingParentFileForCheckIn(RootFile, curItem.UniqueId, strVaultCheckOutRootPath, strVaultCheckOutCurrentPath, Keepcheckout, ref resultCheckIn);
                    }
                }
                else
                {
                    // Without selected items, the Vault file must already be checked out.
                    // Otherwise a warning text is set and nothing is sent to Vault.
                    if (!rootFile.CheckedOut)
                    {
                        resultCheckIn = "Please check out the selected file to proceed checkin";
                    }
                    else
                    {
                        vaultIntegration.CheckIn(strVaultCheckOutRootPath, rootFile, ref resultCheckIn, strVaultCheckOutCurrentPath, Keepcheckout);
                    }
                }
                // The exact success text or an empty result counts as done. The pre-split XML is
                // copied back over xmlpath and the backup is deleted; when no backup was made,
                // this restore is skipped. On failure, any backup is left on disk.
                if (resultCheckIn == "Successfully checked in" || string.IsNullOrEmpty(resultCheckIn))
                {
                    bDSTChanged = true;
                    if (File.Exists(backupXmlFile))
                    {
                        File.Copy(backupXmlFile, xmlpath, true);
                        File.Delete(backupXmlFile);
                    }
                    if (string.IsNullOrEmpty(resultCheckIn))
                    {
                        // An empty result is reported as success when items were selected, and as
                        // an unexpected error otherwise. Both are shown with the information icon.
                        resultCheckIn = "Unexpected error occurred while check in, please try again";
                        if (lstTreeTagItems.Count > 0)
                        {
                            resultCheckIn = "Successfully checked in";
                        }
                        HideProgress();
                        MessageBoxEx.Show(resultCheckIn + Environment.NewLine + GetVaultErrorMsg("CheckIn"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                    else
                    {
                        HideProgress();
                        
                        MessageBoxEx.Show(resultCheckIn + Environment.NewLine + GetVaultErrorMsg("CheckIn"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                    // After a completed check-in, the check-out button is enabled again and the
                    // new-file flag is cleared.
                    btnVaultCheckOut.Enabled = true;
                    clsVaultIntegration.blnIsNewFile = false;
                }
                else
                {
                    HideProgress();
                    MessageBoxEx.Show(resultCheckIn, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
            }
            catch (Exception ex)
            {
                HideProgress();
                string msg = ex.Message.ToString() + Environment.NewLine + ex.StackTrace.ToString() + Environment.NewLine + ex.Source.ToString();
                MessageBoxEx.Show("Error Occured: SSMPropEditor->CheckInToVault()" + msg, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->CheckInToVault(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        public void AddNewFile(string strWorkFold)
        {
            try
            {
                try
                {
                    // Reloads xmlpath into the shared Doc. If loading fails, the method returns
                    // without building anything.
                    Doc.Load(xmlpath);
                }
                catch (Exception)
                {
                    return;
                }

                XmlNodeList sheetNodeList = Doc["AcSmDatabase"].ChildNodes;
                XmlNode parentNode = Doc.SelectSingleNode("AcSmDatabase");
                long curfileselectedfolderid = clsVaultIntegration.SelectedFolderID;
                clsHierarchyItem curfileselectedfolderitem = null;

                TreeNode currentTreeNode = new TreeNode();
                currentTreeNode.Tag = "";

                // Walks the sheet set from the folder chosen in Vault, with no starting hierarchy
                // item, writing into the given working folder.
                GenerateTreeForVaultCheckIn(sheetNodeList, null, curfileselectedfolderid, curfileselectedfolderitem, parentNode, currentTreeNode, strWorkFold, null);

            }
            catch (Exception ex)
            {

                MessageBoxEx.Show(ex.ToString(), "SSMPropEditor->AddNewFile()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->AddNewFile(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Gets the name of the node.
        /// </summary>
        /// <param name="SheetNode">The sheet node.</param>
        /// <returns>name of sheet node.</returns>
        private string GetNodeFileName(XmlNode SheetNode)
        {
            // Returns the first "Name" property at once, without touching the id tables. Otherwise
            // builds "Number Title", for example "A-101" and "Plan" give "A-101 Plan"; a missing
            // part leaves a space, such as " Plan". When neither property exists, the strID field
            // keeps its value from an earlier call.
            string name = string.Empty;
            string strSheetNumber = string.Empty;
            string strSheetTitle = string.Empty;
            try
            {
                foreach (XmlNode SheetChildNode in SheetNode.SelectNodes("AcSmProp"))
                {
                    // A property without a propname attribute throws here. The catch shows the
                    // error, and the method returns the name built so far.
                    if (SheetChildNode.Attributes["propname"].InnerText == "Name")
                    {
                        return SheetChildNode.InnerText;
                    }
                }
                foreach (XmlNode SheetChildNode in SheetNode.SelectNodes("AcSmProp"))
                {
                    if (SheetChildNode.Attributes["propname"].InnerText == "Number")
                    {
                        strSheetNumber = SheetChildNode.InnerText;
                        strID = SheetChildNode.ParentNode.Attributes["ID"].Value.ToString();
                    }
                    if (SheetChildNode.Attributes["propname"].InnerText == "Title")
                    {
                        strSheetTitle = SheetChildNode.InnerText;
                        strID = SheetChildNode.ParentNode.Attributes["ID"].Value.ToString();
                    }
                }

                name = strSheetNumber + " " + strSheetTitle;
                if (!blnIsVault)
                {
                    // Outside Vault mode, each new id is recorded once in hsh and in the parallel
                    // id and name lists, so both lists stay in step.
                    if (!string.IsNullOrEmpty(strID) && !hsh.ContainsKey(strID))
                    {
                        hsh.Add(strID, name);
                        arrSheetIds.Add(strID);
                        arrSheetNames.Add(name);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->GetNodeFileName(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            return name;
        }

        #endregion
    }
}
