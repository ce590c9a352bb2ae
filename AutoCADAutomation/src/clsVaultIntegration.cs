/*
 * Connects to a vault server and moves files between the vault and a local working folder: login,
 * folder and file lookups, download, check-out, check-in and refresh, each carried through a
 * file's associated child files. VaultLogin stores the connection in the static m_conn, and every
 * vault call here reads it, so a successful login has to come before any of them. Check-in,
 * check-out and refresh walk the association tree recursively and mirror each non-drawing file's
 * vault folder under the working folder through getWorkingFolder. Check-in and check-out record
 * one status entry per file in SSMPropEditor.lstTreeNodeStatus, keyed by BOM UniqueId. The first
 * file handled after the caller clears blnIsRootFileUpdated becomes RootFile and can get a
 * VaultConfig.xml or SelectedFileConfig.xml. The FindSubFile methods find a child by RefId under a
 * parent and send the chosen operation to it, and vault error codes become readable text through
 * GetErrorDescription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Data;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.Connectivity.WebServices;
using VDF = Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.PropertyDefinitions;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.VaultConfiguration;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using AutoCADAutomation.All_Classes;
using System.ComponentModel;
using AutoCADAutomation;
using File = System.IO.File;

namespace AutoCADAutomation
{
    /// <summary>
    /// Every field that carries connection or progress state is static, so all instances share one
    /// login, one RootFile and one blnIsRootFileUpdated flag. Creating a new instance resets none
    /// of them. Per instance there is only the resource manager used for dialog captions and two
    /// lists.
    /// </summary>
    public class clsVaultIntegration
    {
        /// <summary>
        /// Static state shared by every instance. Login, root file tracking and the check-out flags
        /// persist across operations until reset from outside this class.
        /// </summary>
        public static LogInResult results = null;
        ArrayList fileAssocParamList;

        public static bool blnIsVaultConnected = false;
        public static Connection m_conn = null;
        public static SecurityService _secSvc = null;
        public static DocumentService _docSvc = null;
        public static ItemService itemSvc = null;

        public static long SelectedFolderID;
        public static Autodesk.Connectivity.WebServices.File TopRootFile = null;
        /// <summary>
        /// Set to the first file handled after blnIsRootFileUpdated is cleared. After a check-in
        /// that ran, it is the new version returned by CheckinFile; otherwise it is the vault file
        /// that was passed in. Later files in the same recursive walk leave it unchanged.
        /// </summary>
        public static Autodesk.Connectivity.WebServices.File RootFile = null;
        public static bool blnIsNewFile = false;
        /// <summary>
        /// Set by the first check-in, check-out or refresh that completes, so only that call
        /// records RootFile and writes the config. Callers reset it before each new operation.
        /// </summary>
        public static bool blnIsRootFileUpdated = false;
        public static bool blnIsCheckedOut = false;
        ArrayList fileAssocParamList1;
        public static string SelectedRootPath = string.Empty;

        /// <summary>
        /// Supplies the caption for every error dialog in this class, read under the key
        /// SSMPropEditor from the AutoCADAutomation.Localization resources of the executing
        /// assembly.
        /// </summary>
        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization",
        System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Logs in and keeps the connection in the static m_conn, which every other member here
        /// uses. Returns false on failure.
        /// </summary>
        public bool VaultLogin(string login, string password, string VaultName, string VaultServer, string LoginType, ref string strErrorMsg)
        {
            try
            {
                // The comparison is exact and case-sensitive. "windows", an empty string or null
                // all take the standard branch with the given login and password.
                if (LoginType == "Windows")
                {
                    // Windows authentication passes empty user and password strings because the
                    // current Windows identity is used. Other logins pass the given credentials
                    // with the Standard flag.
                    results = ConnectionManager.LogIn (VaultServer, VaultName, string.Empty, string.Empty, AuthenticationFlags.WindowsAuthentication, null);
                }
                else
                {
                    results = ConnectionManager.LogIn(VaultServer, VaultName, login, password, AuthenticationFlags.Standard, null);
                }

                // m_conn is replaced only on success. A failed attempt leaves any connection from
                // an earlier login in place, so the other members go on using that one.
                if (results.Success == true)
                {
                    m_conn = results.Connection;
                }
                else
                {
                    string strError = string.Empty;
                    // The first server message is preferred. The exception text is used only when
                    // no message was returned.
                    string[] enumErrors = results.ErrorMessages.Values.ToArray();
                    if (enumErrors.Count() > 0)
                    {
                        strError = enumErrors[0].ToString();
                    }
                    if (string.IsNullOrEmpty(strError) && results.Exception != null)
                    {
                        strError = GetErrorDescription(results.Exception.Message.ToString());
                    }
                    else
                    {
                        strErrorMsg = strError;
                    }
                    return false;
                }
            }
            catch (Exception e)
            {
                // A thrown exception is reported here in a dialog and the log, not through
                // strErrorMsg, which keeps whatever value the caller passed in. The method still
                // returns false.
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("clsVaultIntegration->VaultLogin(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                return false;
            }
            // Reached only on the success path, because both failure paths return false earlier.
            return true;
        }

        /// <summary>
        /// Called by RefreshFromVault, which has already deleted the local copy and does not
        /// inspect the returned results. No relationships are gathered, so each file in a tree is
        /// fetched by its own call.
        /// </summary>
        public AcquireFilesResults DownlodFiles(FileIteration fileIters, string strFilePath)
        {
            // This local shadows the static login results field of the same name, so downloading
            // never touches the stored login result.
            AcquireFilesResults results = null;
            try
            {
                ClsLogError.TrackAutoChart("Enter into DownlodFiles() -> DownloadPath ", strFilePath);
                // Downloads only the given iteration into strFilePath. Existing local files are
                // always overwritten, and null is returned if the call throws.
                Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings settings = new Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings(m_conn, true);
                settings.OptionsResolution.OverwriteOption = Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions.ForceOverwriteAll;

                settings.LocalPath = new Autodesk.DataManagement.Client.Framework.Currency.FolderPathAbsolute(strFilePath);
                // The file is added with the Download option alone, so it is fetched without being
                // checked out.
                settings.AddFileToAcquire(fileIters, Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquisitionOption.Download);

                results = m_conn.FileManager.AcquireFiles(settings);

                ClsLogError.TrackAutoChart("Exit from DownlodFiles() -> DownloadPath ", strFilePath);
            }

            catch (Exception e)
            {
                // Message, stack trace and source are joined on separate lines. This combined text
                // is both the dialog body and the text searched by the filter below.
                string errorMessage = (e.Message.ToString() + System.Environment.NewLine + e.StackTrace.ToString() + System.Environment.NewLine + e.Source.ToString());
                // Errors about an invalid directory path are logged without a dialog. Every other
                // error is shown to the user and logged.
                if (!errorMessage.Contains("Invalid directory path"))
                {
                    DevComponents.DotNetBar.MessageBoxEx.Show(errorMessage, m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                // The log entry is written in both branches, so an invalid directory path error
                // still reaches the log although no dialog appears.
                ClsLogError.TrackAutoChart("clsVaultIntegration-> Error in DownlodFiles(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
            }
            return results;
        }

        /// <summary>
        /// CheckOutFile treats a null return as failure and then throws with the file name. Any
        /// exception inside is shown here first, so one failing check-out can produce a dialog from
        /// this method and a failure status entry from CheckOutFile.
        /// </summary>
        public AcquireFilesResults DownlodAndCheckOutFiles(FileIteration fileIters, string strFilePath)
        {
            AcquireFilesResults results = null;
            try
            {
                ClsLogError.TrackAutoChart("Enter Into DownlodAndCheckOutFiles() -> DownloadandCheckoutPath ", strFilePath);
                Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings settings = new Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings(m_conn, true);

                // Children are gathered recursively at their latest version. Combining Checkout
                // with Download checks out and fetches the whole tree in one acquire.
                settings.OptionsRelationshipGathering.FileRelationshipSettings.IncludeChildren = true;
                settings.OptionsRelationshipGathering.FileRelationshipSettings.RecurseChildren = true;
                // With Latest, each gathered child is taken at its newest vault version rather
                // than the version recorded on the parent.
                settings.OptionsRelationshipGathering.FileRelationshipSettings.VersionGatheringOption = VDF.Vault.Currency.VersionGatheringOption.Latest;
                settings.OptionsResolution.OverwriteOption = Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions.ForceOverwriteAll;
                settings.DefaultAcquisitionOption = Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquisitionOption.Checkout | Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquisitionOption.Download;
                // The option passed here is read from DefaultAcquisitionOption at the time of the
                // call. The default has to be set first, or the file would be added with the
                // previous default instead of Checkout plus Download.
                settings.AddFileToAcquire(new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration(m_conn, fileIters), settings.DefaultAcquisitionOption);

                settings.LocalPath = new Autodesk.DataManagement.Client.Framework.Currency.FolderPathAbsolute(strFilePath);

                // CheckOutFile also visits each child through its own recursion, so a child can be
                // acquired both in this call and again in its own CheckOutFile call.
                results = m_conn.FileManager.AcquireFiles(settings);

                ClsLogError.TrackAutoChart("Exit from DownlodAndCheckOutFiles() -> DownloadandCheckoutPath ", strFilePath);
            }
            catch (Exception e)
            {
                string errorMessage = (e.Message.ToString() + System.Environment.NewLine + e.StackTrace.ToString() + System.Environment.NewLine + e.Source.ToString());
                if (!errorMessage.Contains("Invalid directory path"))
                {
                    DevComponents.DotNetBar.MessageBoxEx.Show(errorMessage, m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                ClsLogError.TrackAutoChart("clsVaultIntegration->DownlodAndCheckOutFiles(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
            }
            return results;

        }

        /// <summary>
        /// Checks out and downloads one iteration into folderPath. Unlike DownlodAndCheckOutFiles,
        /// it sets no forced overwrite and no child gathering. It returns null after an exception,
        /// which is always shown in a dialog, with no filter for directory errors.
        /// </summary>
        private AcquireFilesResults downloadFileWithCheckOut(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration file, string folderPath)
        {
            AcquireFilesResults downloadResults = null;
            try
            {
                AcquireFilesSettings downloadSettings = new AcquireFilesSettings(m_conn, true);
                downloadSettings.AddEntityToAcquire(file);
                downloadSettings.DefaultAcquisitionOption = AcquireFilesSettings.AcquisitionOption.Checkout | AcquireFilesSettings.AcquisitionOption.Download;
                downloadSettings.LocalPath = new Autodesk.DataManagement.Client.Framework.Currency.FolderPathAbsolute(folderPath);
                downloadResults = m_conn.FileManager.AcquireFiles(downloadSettings);
            }
            catch (Exception e)
            {
                // The log entry uses the DownlodAndCheckOutFiles label, so entries from this
                // method and that one read the same in the log.
                DevComponents.DotNetBar.MessageBoxEx.Show(e.Message.ToString() + System.Environment.NewLine + e.StackTrace.ToString() + System.Environment.NewLine + e.Source.ToString(), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("clsVaultIntegration->DownlodAndCheckOutFiles(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
            }
            return downloadResults;
        }

        /// <summary>
        /// Opens the framework's interactive acquire dialog for one iteration, owned by the window
        /// whose handle is given, so the user chooses the options before anything is fetched.
        /// Nothing is returned, and exceptions are not caught here.
        /// </summary>
        public void DownloadDialog(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration fileIter, IntPtr parentWindowHandle)
        {
            InteractiveAcquireFileSettings dialog = new InteractiveAcquireFileSettings(m_conn, parentWindowHandle, "Download files", true);
            dialog.AddEntityToAcquire(fileIter);
            VDF.Vault.Forms.Library.AcquireFiles(dialog);
        }

        /// <summary>
        /// Any settings error is ignored, and AcquireFiles below still runs with whatever settings
        /// were applied.
        /// </summary>
        private AcquireFilesResults DownloadFileAndCheckOut(Autodesk.Connectivity.WebServices.File file, string strFilePath)
        {
            // The iteration and the settings are built outside the try block, so an exception
            // while creating them reaches the caller directly.
            FileIteration FileIterative = new FileIteration(m_conn, file);
            AcquireFilesSettings settings = new AcquireFilesSettings(m_conn, true);

            AcquireFilesResults DownlodResults = null;

            try
            {
                settings.LocalPath = new Autodesk.DataManagement.Client.Framework.Currency.FolderPathAbsolute(strFilePath);

                settings.OptionsResolution.OverwriteOption = Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions.ForceOverwriteAll;
                settings.OptionsRelationshipGathering.FileRelationshipSettings.IncludeChildren = true;
                settings.OptionsRelationshipGathering.FileRelationshipSettings.RecurseChildren = true;
                settings.OptionsRelationshipGathering.FileRelationshipSettings.VersionGatheringOption = VDF.Vault.Currency.VersionGatheringOption.Latest;

                // Download is the only acquisition option passed. Children still come along
                // through the relationship settings above, at their latest versions.
                AcquireFilesSettings.AcquisitionOption acquisitionOption = AcquireFilesSettings.AcquisitionOption.Download;
                settings.AddFileToAcquire(FileIterative, acquisitionOption);
            }
            catch (Exception e)
            {
                e.ToString();
            }
            // AcquireFiles runs outside the try block, so its exceptions reach the caller rather
            // than being swallowed like the settings errors.
            return m_conn.FileManager.AcquireFiles(settings);
        }

        /// <summary>
        /// Checks a file and, recursively, all its associated child files into the vault from their
        /// local copies. It updates the status list and the local config, and on failure rethrows
        /// after setting strResult.
        /// </summary>
        public void CheckIn(string WorkingFolder, Autodesk.Connectivity.WebServices.File ParentFile, ref string strResult, string rootfilePath, bool isKeepCheckOut)
        {
            // Holds the local folder of this file. It is where CheckinFile reads the content from
            // and, for the first file, where the config file is written.
            string strCheckInPath = string.Empty;
            try
            {
                ClsLogError.TrackAutoChart("CheckIn-> fileExtension ", ParentFile.Name);
                // Drawing and DWF files live beside the root file, so they use rootfilePath. Every
                // other file is placed under the working folder by mirroring its vault folder
                // path.
                if (Path.GetExtension(ParentFile.Name) == ".dwg" || Path.GetExtension(ParentFile.Name) == ".dwg.dwf" || Path.GetExtension(ParentFile.Name) == ".dwf")
                {
                    strCheckInPath = rootfilePath;
                }
                else
                {
                    Autodesk.Connectivity.WebServices.Folder sourceFolder = GetFolderByMasterID(ParentFile.MasterId);
                    strCheckInPath = getWorkingFolder(sourceFolder.FullName, WorkingFolder);
                    ClsLogError.TrackAutoChart("CheckIn-> CheckOutPath ", strCheckInPath);
                }
                // The local copy at this path is what CheckinFile uploads as the new content of
                // the vault file.
                string strFilePath = Path.Combine(strCheckInPath, ParentFile.Name);
                    Autodesk.Connectivity.WebServices.FileAssocArray[] arrFileAssocArray = null;
                    try
                    {
                        // Only child associations are requested: parent type None, child type All,
                        // with recursion off. Each call therefore sees one level, and the method
                        // recurses through the children itself.
                        arrFileAssocArray = m_conn.WebServiceManager.DocumentService.GetFileAssociationsByIds(new long[] { ParentFile.Id }, Autodesk.Connectivity.WebServices.FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, false, true);
                    }
                    catch (Exception Res) { Res.ToString(); }

                    // objBom is the BOM handed to CheckinFile in both branches below. If the
                    // lookup throws, it stays null.
                    Autodesk.Connectivity.WebServices.BOM objBom = null;
                    try
                    {
                        objBom = m_conn.WebServiceManager.DocumentService.GetBOMByFileId(ParentFile.Id);
                    }
                    catch (Exception rr) { rr.ToString(); }
                    // The association query returns one entry per requested id. Only one id is
                    // sent, so index 0 is this file's entry, or null when the file has no
                    // associations.
                    Autodesk.Connectivity.WebServices.FileAssocArray arrFileAssoc = arrFileAssocArray[0];
                    // One status item per visited file. Its UniqueId ties it to a tree node and
                    // its DisplayValue shows the file name; status and message are filled in after
                    // the check-in.
                    TreeTagItem objTreeVaultStatus = new TreeTagItem();
                    ArrayList arrFileAssocParamList = new ArrayList();
                    // Set when the recursive check-in of any child throws. It is only acted on
                    // after every child has been visited.
                    bool blnIsChildCheckInFailed = false;

                    if (arrFileAssoc != null)
                    {
                        Autodesk.Connectivity.WebServices.BOM Bom = new Autodesk.Connectivity.WebServices.BOM();
                        try
                        {
                            // This second BOM fetch only supplies the UniqueId for the status
                            // item. The BOM sent to CheckinFile is still objBom from above.
                            Bom = m_conn.WebServiceManager.DocumentService.GetBOMByFileId(ParentFile.Id);
                        }
                        catch (Exception res) { res.ToString(); }
                        Autodesk.Connectivity.WebServices.BOMComp objBOXMAP = new Autodesk.Connectivity.WebServices.BOMComp();
                        if (Bom != null)
                        {
                            // Only the first BOM component is read. Its UniqueId is what ties this
                            // status entry to a tree node in AddStatusToList.
                            objBOXMAP = Bom.CompArray[0];
                            objTreeVaultStatus.UniqueId = objBOXMAP.UniqueId;
                        }
                        objTreeVaultStatus.DisplayValue = ParentFile.Name;
                        if (arrFileAssoc.FileAssocs != null)
                        {
                            // Null entries in the association array are skipped both here and in
                            // the recursion loop further down, so the rebuilt params and the
                            // recursion cover the same children.
                            foreach (Autodesk.Connectivity.WebServices.FileAssoc Fileassoc in arrFileAssoc.FileAssocs)
                            {
                                if (Fileassoc != null)
                                {
                                    Autodesk.Connectivity.WebServices.FileAssocParam fileAssocParam = new Autodesk.Connectivity.WebServices.FileAssocParam();
                                    fileAssocParam.CldFileId = Fileassoc.CldFile.Id;
                                    fileAssocParam.RefId = Fileassoc.RefId;
                                    fileAssocParam.Source = Fileassoc.Source;
                                    fileAssocParam.Typ = Fileassoc.Typ;
                                    fileAssocParam.ExpectedVaultPath = Fileassoc.ExpectedVaultPath;
                                    arrFileAssocParamList.Add(fileAssocParam);
                                }
                            }
                            // Rebuilds the association list as FileAssocParam values, carrying
                            // over child id, RefId, Source, Typ and ExpectedVaultPath. Passing
                            // them to CheckinFile keeps the parent's links to its children on the
                            // new version.
                            Autodesk.Connectivity.WebServices.FileAssocParam[] fileAssocParams = (Autodesk.Connectivity.WebServices.FileAssocParam[])arrFileAssocParamList.ToArray(typeof(Autodesk.Connectivity.WebServices.FileAssocParam));
                            try
                            {
                                Autodesk.Connectivity.WebServices.File rfile = null;
                            try
                            {
                                // Sfile names the checked-out vault version being replaced, and
                                // source points at the local file whose content becomes the new
                                // version.
                                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration Sfile = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration(m_conn, ParentFile);
                                Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute source = new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(new FileInfo(strFilePath));

                                // Check-in is attempted only when the server reports the file as
                                // checked out. Otherwise rfile stays null, and below ParentFile
                                // itself stands in as the root file.
                                if (ParentFile.CheckedOut == true)
                                {
                                    // Arguments in order: the iteration, the comment already on
                                    // the file, the keep-checked-out flag from the caller, the
                                    // rebuilt child links, the BOM with a copy flag, the unchanged
                                    // file name and class, a hidden flag of false, and the local
                                    // source path. No new comment is recorded.
                                    rfile = m_conn.FileManager.CheckinFile(
                                      Sfile,
                                      ParentFile.Comm,
                                      isKeepCheckOut,
                                      fileAssocParams,
                                      objBom,
                                      true,
                                      ParentFile.Name,
                                      ParentFile.FileClass,
                                      false,
                                      source);
                                }

                            }
                            catch (Microsoft.Web.Services3.SoapFormatException Res)
                            {
                                if (string.IsNullOrEmpty(strResult))
                                {
                                    strResult = GetErrorDescription(Res.Message.ToString());
                                }
                                // Each catch level stores a readable message in strResult only if
                                // nothing was stored before. The first, innermost error text
                                // therefore survives while the exception is rethrown to the outer
                                // levels.
                                throw new Exception(Res.ToString());
                            }
                            catch (Exception Res)
                            {
                                Res.ToString();
                                if (string.IsNullOrEmpty(strResult))
                                {
                                    strResult = GetErrorDescription(Res.Message.ToString());
                                }
                                throw new Exception(Res.ToString());
                            }

                                // Success is recorded for this file before its children are
                                // checked in. A child that fails later adds its own status entry
                                // and does not change this one.
                                objTreeVaultStatus.VaultStatus = "CheckIn";  
                                objTreeVaultStatus.ErrorMessages = "Success";
                                AddStatusToList(objTreeVaultStatus);
                                // blnIsRootFileUpdated is static and is never cleared in this
                                // class, so only the first check-in after the caller resets it
                                // records RootFile and writes the config. Nested calls for child
                                // files skip this block.
                                if (!blnIsRootFileUpdated)
                                {
                                    if (rfile != null)
                                    {
                                        RootFile = rfile;
                                    }
                                    else
                                    {
                                        RootFile = ParentFile;
                                        rfile = ParentFile;
                                    }
                                    blnIsRootFileUpdated = true;

                                    // Files whose last extension is DSS count as the root sheet
                                    // set and get VaultConfig.xml. Any other file gets
                                    // SelectedFileConfig.xml in the same folder.
                                    if (CheckIsSelectedFileRootOrNot(rfile.Name))
                                    {
                                        CreateConfig(strCheckInPath + "\\VaultConfig.xml", strCheckInPath, rfile.Name, "Check In", ParentFile.Id.ToString());
                                    }
                                    else
                                    {
                                        CreateConfig(strCheckInPath + "\\SelectedFileConfig.xml", strCheckInPath, rfile.Name, "Check In", ParentFile.Id.ToString());
                                    }
                                }

                                foreach (Autodesk.Connectivity.WebServices.FileAssoc Fileassoc in arrFileAssoc.FileAssocs)
                                {
                                    try
                                    {
                                        if (Fileassoc != null)
                                        {
                                            Autodesk.Connectivity.WebServices.File fileAssoc = Fileassoc.CldFile;
                                            // Recurses into each associated child with the same
                                            // working folder and root path, so the whole reference
                                            // tree is checked in depth first. A child that throws
                                            // is noted, the remaining siblings are still visited,
                                            // and the failure is raised after the loop.
                                            CheckIn(WorkingFolder, fileAssoc, ref strResult, rootfilePath, isKeepCheckOut);
                                           
                                        }

                                    }
                                    catch (Exception)
                                    {
                                        // The child's exception is dropped here. That child's own
                                        // catch already put its message into strResult if
                                        // strResult was empty, and the flag raises the failure
                                        // after the loop.
                                        blnIsChildCheckInFailed = true;
                                    }
                                   
                                }
                            }
                            catch (Exception Res)
                            {
                                if (string.IsNullOrEmpty(strResult))
                                {
                                    strResult = GetErrorDescription(Res.Message.ToString());
                                }
                                throw new Exception(Res.ToString());
                            }
                        }
                        else
                        {
                        // Branch for a file with no association entry. It checks in with null
                        // association params and does not recurse.
                        try
                        {
                            Autodesk.Connectivity.WebServices.File rfile = null;
                            Autodesk.Connectivity.WebServices.FileAssocParam[] fileAssocParams = null;
                            try
                            {
                                
                                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration Sfile = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration(m_conn, ParentFile);
                                Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute source = new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(new FileInfo(strFilePath));


                                if (ParentFile.CheckedOut)
                                {
                                    rfile = m_conn.FileManager.CheckinFile(
                                      Sfile,
                                      ParentFile.Comm,
                                      isKeepCheckOut,
                                      fileAssocParams,
                                      objBom,
                                      true,
                                      ParentFile.Name,
                                      ParentFile.FileClass,
                                      false,
                                      source);
                                }
                                // This is logged whenever no exception occurred, including when
                                // the file was not checked out and no check-in call ran.
                                ClsLogError.TrackAutoChart("CheckIn-> m_conn.FileManager.CheckinFile ", ParentFile.Name);

                            }
                            catch (Exception Res)
                            {
                                GetErrorDescription(Res.Message.ToString());
                                Res.ToString();
                                if (string.IsNullOrEmpty(strResult))
                                {
                                    strResult = GetErrorDescription(Res.Message.ToString());
                                }
                                throw new Exception(Res.ToString());
                            }

                            objTreeVaultStatus.VaultStatus = "CheckIn";
                            objTreeVaultStatus.ErrorMessages = "Success";
                            AddStatusToList(objTreeVaultStatus);

                            // Unlike the association branch, this branch records RootFile but
                            // writes no config file.
                            if (!blnIsRootFileUpdated)
                            {
                                if (rfile != null)
                                {
                                    RootFile = rfile;
                                }
                                else
                                {
                                    RootFile = ParentFile;
                                }
                                blnIsRootFileUpdated = true;
                            }
                        }
                        catch (Exception Res)
                        {
                            // Failure is recorded in the status list before rethrowing. The
                            // message is the strResult value at this point, which can still be
                            // empty for the first error.
                            objTreeVaultStatus.VaultStatus = "CheckIn";
                            objTreeVaultStatus.ErrorMessages = strResult;
                            AddStatusToList(objTreeVaultStatus);
                            if (string.IsNullOrEmpty(strResult))
                            {
                                strResult = GetErrorDescription(Res.Message.ToString());
                            }
                            throw new Exception(Res.ToString());
                        }
                        }
                        // Reached only when no inner step threw. A failed child check-in is
                        // raised here instead of reporting success.
                        if (blnIsChildCheckInFailed)
                        {
                            throw new Exception(strResult);
                        }
                        // Each level that finishes without an exception sets this text, so a fully
                        // successful tree leaves it in strResult for the caller.
                        strResult = "Successfully checked in";
                    }
               
            }
            catch (Exception e)
            {
                // Every enclosing CheckIn level logs the same failure as it passes outward, so one
                // deep failure appears once per level in the log.
                ClsLogError.TrackAutoChart("clsVaultIntegration->CheckIn(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                if (string.IsNullOrEmpty(strResult))
                {
                    strResult = GetErrorDescription(e.Message.ToString());
                }
                // The new exception's message is the full text of the caught one, so the message
                // grows with each level it passes through.
                throw new Exception(e.ToString());
            }
           
        }

        /// <summary>
        /// Used by the check-out, check-in and refresh paths for files outside the root folder, and
        /// by UpadteFileProp to compare local paths before and after a folder rename.
        /// </summary>
        public string getWorkingFolder(string selectedFolderPath, string strWorkingFolder)
        {
            string strVaultFolderPath = selectedFolderPath;
            try
            {
                ClsLogError.TrackAutoChart("getWorkingFolder-> folderpath ", strVaultFolderPath);
                // Strips everything up to and including the first '/', then maps the rest under
                // the working folder. For example, "$/Projects/Set1" with working folder "C:\Work"
                // gives "Projects/Set1", then "Projects\Set1", then "C:\Work\Projects\Set1". If
                // there is no '/', IndexOf returns -1, so nothing is removed and the whole path is
                // appended.
                strVaultFolderPath = strVaultFolderPath.Remove(0, strVaultFolderPath.IndexOf('/') + 1);
                strVaultFolderPath = strVaultFolderPath.Replace('/', '\\');

                strVaultFolderPath = strWorkingFolder + "\\" + strVaultFolderPath;

                
            }
            catch (Exception e)
            {
                // After an error the path is returned as far as it had been transformed, and a
                // dialog has already been shown.
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("clsVaultIntegration->getWorkingFolder(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
            }
            return strVaultFolderPath;
        }

        /// <summary>
        /// Downloads and checks out a file with its children into the working folder, converts
        /// non-drawing files to XML, and records status. Errors set strResult and a status entry
        /// instead of throwing.
        /// </summary>
        public void CheckOutFile(string WorkingFolder, long fileID, long folderID, string fileName, ref string strResult, string strRootFilepathe, Autodesk.Connectivity.WebServices.File selectedFile)
        {
            // The folder where this file is downloaded, where its XML is written and where the
            // config goes when this is the first file of the operation.
            string strCheckOutPath = string.Empty;
            Autodesk.Connectivity.WebServices.ByteArray checkOut = null;
            TreeTagItem objTreeVaultStatus = null;
            try
            {
                ClsLogError.TrackAutoChart("Enter into CheckOutFile()-> clsVaultIntegration ", fileName);
                // Only .dwg files use the root file folder here. Unlike CheckIn and
                // RefreshFromVault, DWF files go under their mirrored vault folder.
                if (Path.GetExtension(fileName) == ".dwg")
                {
                    strCheckOutPath = strRootFilepathe;
                }
                else
                {
                    Autodesk.Connectivity.WebServices.Folder sourceFolder = GetFolderByMasterID(selectedFile.MasterId);
                    strCheckOutPath = getWorkingFolder(sourceFolder.FullName, WorkingFolder);
                }
                // The local path of this file after download. DSTtoXML reads it below.
                string strFilePath = Path.Combine(strCheckOutPath, fileName);
                // The target folder is created up front so the file manager has a valid local
                // path. When that path is invalid, DownlodAndCheckOutFiles suppresses the dialog
                // for the "Invalid directory path" error.
                if (!Directory.Exists(strCheckOutPath))
                {
                    Directory.CreateDirectory(strCheckOutPath);
                }
                // Clears read-only on an existing local copy so the forced-overwrite download can
                // replace it.
                if (File.Exists(strFilePath))
                {
                    if ((File.GetAttributes(strFilePath) & FileAttributes.ReadOnly) != 0)
                    {
                        File.SetAttributes(strFilePath, FileAttributes.Normal);
                    }
                }
                
                    objTreeVaultStatus = new TreeTagItem();
                    Autodesk.Connectivity.WebServices.BOM Bom = new Autodesk.Connectivity.WebServices.BOM();
                    try
                    {
                        
                       Bom = m_conn.WebServiceManager.DocumentService.GetBOMByFileId(fileID);
                    }
                    catch (Exception Res)
                    {
                        Res.ToString();
                        ClsLogError.TrackAutoChart("clsVaultIntegration->CheckOutFile(): ", Res.Source + " ==> " + Res.Message + " ==> " + Res.StackTrace + " ==> END ");
                    }
                    Autodesk.Connectivity.WebServices.BOMComp objBOXMAP = new Autodesk.Connectivity.WebServices.BOMComp();
                    if (Bom != null)
                    {
                        objBOXMAP = Bom.CompArray[0];
                        objTreeVaultStatus.UniqueId = objBOXMAP.UniqueId;
                    }
                    objTreeVaultStatus.DisplayValue = fileName;

                    // fileiter wraps selectedFile as passed in. It is the download target, and its
                    // checked-out and latest-version flags drive the sheet-set switch below.
                    Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration fileiter = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration(m_conn, selectedFile);
                    // A null result means the acquire call threw. Its error was already shown
                    // unless it was an invalid directory path, and throwing here sends control to
                    // the catch, which records the failure status.
                    if (DownlodAndCheckOutFiles(fileiter, strCheckOutPath) == null)
                    {
                        throw new Exception("Download and check out failed for " + fileName);
                    }
                    // The extension is taken from the text after the last '.' and upper-cased. For
                    // example, "Sheets.A.dsh" gives "DSH".
                    string[] file2 = fileiter.EntityName.Split('.');
                    string fileExtension = fileiter.EntityName.Split('.')[file2.Length - 1].ToUpper();

                    // The download above has already checked out the file and its children through
                    // the file manager. This extra web service checkout runs only for sheet-set
                    // types when the local iteration is not the latest. DSH and DSU also skip it
                    // when the file is already checked out.
                    switch (fileExtension)
                    {
                        case "DSS":
                            if (!fileiter.IsLatestVersion)
                            {
                                // The checkout is recorded against this machine's name with
                                // strCheckOutPath as the local path, reusing the comment on the
                                // iteration. The returned bytes go into checkOut.
                                m_conn.WebServiceManager.DocumentService.CheckoutFile(fileID, Autodesk.Connectivity.WebServices.CheckoutFileOptions.Master, System.Environment.MachineName, strCheckOutPath, fileiter.Comment, out checkOut);
                            }

                            break;
                        case "DSH":

                            if (!fileiter.IsCheckedOut && !fileiter.IsLatestVersion)
                            {
                                m_conn.WebServiceManager.DocumentService.CheckoutFile(fileiter.EntityIterationId, Autodesk.Connectivity.WebServices.CheckoutFileOptions.Master, System.Environment.MachineName, strCheckOutPath, fileiter.Comment, out checkOut);
                            }

                            break;
                        // DSU uses the same test as DSH, written as nested conditions: the
                        // checkout runs only when the file is neither checked out nor the latest
                        // version.
                        case "DSU":
                            if (!fileiter.IsCheckedOut)
                            {
                                if (!fileiter.IsLatestVersion)
                                {
                                    m_conn.WebServiceManager.DocumentService.CheckoutFile(fileiter.EntityIterationId, Autodesk.Connectivity.WebServices.CheckoutFileOptions.Master, System.Environment.MachineName, strCheckOutPath, fileiter.Comment, out checkOut);
                                }
                            }
                            break;
                        default:
                            break;
                    }

                    // Success is recorded once the download and any sheet-set checkout have
                    // returned, before XML conversion and before any child is visited.
                    objTreeVaultStatus.VaultStatus = "CheckOut";
                    objTreeVaultStatus.ErrorMessages = "Success";
                    AddStatusToList(objTreeVaultStatus);
                    // Every occurrence of the extension text is replaced with ".xml". For example,
                    // "Set1.dst" becomes "Set1.xml" in the same folder.
                    string strFileName1 = strCheckOutPath + "\\" + fileName.Replace(Path.GetExtension(fileName), ".xml");

                    // Only the first file of the operation becomes RootFile and may get a config.
                    // Later files in the recursion take the else branch and are only converted.
                    if (!blnIsRootFileUpdated)
                    {
                        RootFile = selectedFile;
                        blnIsRootFileUpdated = true;

                        ClassDSTXML cDSTXML = new ClassDSTXML();
                        // Drawings are not converted to XML. Every other downloaded file is passed
                        // to DSTtoXML.
                        if (Path.GetExtension(fileName) != ".dwg")
                        {
                            // DSTtoXML reads the downloaded file and writes the XML named above
                            // into the same folder.
                            cDSTXML.DSTtoXML(strFilePath, strFileName1);

                            if (CheckIsSelectedFileRootOrNot(selectedFile.Name))
                            {
                                CreateConfig(strCheckOutPath + "\\VaultConfig.xml", strCheckOutPath, selectedFile.Name, "Check Out", selectedFile.Id.ToString());
                            }
                            else
                            {
                                CreateConfig(strCheckOutPath + "\\SelectedFileConfig.xml", strCheckOutPath, selectedFile.Name, "Check Out", selectedFile.Id.ToString());
                            }

                        }
                    }
                    else
                    {
                        // Later files in the same walk are only converted. RootFile and the config
                        // stay as the first file left them.
                        ClassDSTXML cDSTXML = new ClassDSTXML();
                        if (Path.GetExtension(fileName) != ".dwg")
                        {
                            cDSTXML.DSTtoXML(strFilePath, strFileName1);
                        }
                    }

                    // Only the first level of associations is read here. Deeper levels are reached
                    // by the recursive CheckOutFile call for each child.
                    Autodesk.Connectivity.WebServices.FileAssocArray objFileAssocArray = m_conn.WebServiceManager.DocumentService.GetFileAssociationsByIds(new long[] { selectedFile.Id }, Autodesk.Connectivity.WebServices.FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, false, true)[0];
                    if (objFileAssocArray != null)
                    {
                        // A file with no associations sets the success text and returns here.
                        if (objFileAssocArray.FileAssocs == null)
                        {
                            strResult = "Checked Out Successfully";
                            return;
                        }
                        foreach (Autodesk.Connectivity.WebServices.FileAssoc Fileassoc in objFileAssocArray.FileAssocs)
                        {
                            if (Fileassoc != null)
                            {
                                Autodesk.Connectivity.WebServices.File fileAssoc = Fileassoc.CldFile;
                                // folderAssoc is resolved only to pass its id along. CheckOutFile
                                // looks up the folder again from the file's master id to build its
                                // path.
                                Autodesk.Connectivity.WebServices.Folder folderAssoc = GetFolderByMasterID(fileAssoc.MasterId);
                                // DWF children are never checked out. DWG children are checked out
                                // only when the check-out-all option is set.
                                if (SSMPropEditor.bCheckOutAllChecked)
                                {
                                    if (Path.GetExtension(fileAssoc.Name) != ".dwf")
                                    {
                                        // A child that fails returns normally, with its message in
                                        // the shared strResult and a failure status entry. The
                                        // loop continues, and this call overwrites strResult with
                                        // the success text at its end, so child failures stay
                                        // visible in the status list.
                                        CheckOutFile(WorkingFolder, fileAssoc.Id, folderAssoc.Id, fileAssoc.Name, ref strResult, strRootFilepathe, fileAssoc);
                                    }
                                }
                                else
                                {
                                    if (Path.GetExtension(fileAssoc.Name) != ".dwf" && Path.GetExtension(fileAssoc.Name) != ".dwg")
                                    {
                                        CheckOutFile(WorkingFolder, fileAssoc.Id, folderAssoc.Id, fileAssoc.Name, ref strResult, strRootFilepathe, fileAssoc);
                                    }
                                }
                            }
                        }
                    }
                    ClsLogError.TrackAutoChart("Exit from CheckOutFile()-> clsVaultIntegration ", fileName);
                
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->CheckOutFile(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                strResult = GetErrorDescription(e.Message.ToString());
                // objTreeVaultStatus is still null if the failure happened before it was created,
                // for example while resolving the folder. No status entry is added then.
                if (objTreeVaultStatus != null)
                {
                    objTreeVaultStatus.ErrorMessages = strResult;
                    AddStatusToList(objTreeVaultStatus);
                }
                // Returning here skips the success text, so the error message stays in strResult
                // for the caller.
                return;
            }
            // Reached when the method ran without an exception through the end of the child loop.
            // A file with no children returns earlier with the same text.
            strResult = "Checked Out Successfully";
        }

        /// <summary>
        /// Checks out the one selected file and then its associated children. It is called by
        /// FindSubFileUsingParentFileForCheckOut only when the file is not already checked out.
        /// </summary>
        public void CheckOutSelectedFile(string WorkingFolder, long fileID, long folderID, string fileName, ref string strResult, string strRootFilepathe, Autodesk.Connectivity.WebServices.File selectedFile)
        {
            string strCheckOutPath = string.Empty;
            Autodesk.Connectivity.WebServices.ByteArray checkOut = null;
            TreeTagItem objTreeVaultStatus = null;
            try
            {
                ClsLogError.TrackAutoChart("Enter into CheckOutSelectedFile()-> clsVaultIntegration ", fileName);
                // The same folder rule as CheckOutFile: only .dwg files use the root file folder,
                // and every other file uses its mirrored vault folder.
                if (Path.GetExtension(fileName) == ".dwg")
                {
                    strCheckOutPath = strRootFilepathe;
                }
                else 
                {
                    Autodesk.Connectivity.WebServices.Folder sourceFolder = GetFolderByMasterID(selectedFile.MasterId);
                    strCheckOutPath = getWorkingFolder(sourceFolder.FullName, WorkingFolder);
                }
                string strFilePath = Path.Combine(strCheckOutPath, fileName);
                if (!Directory.Exists(strCheckOutPath))
                {
                    Directory.CreateDirectory(strCheckOutPath);
                }
                // Clears read-only on an existing local copy, as CheckOutFile does. Nothing is
                // downloaded in this method, so that existing copy is the one DSTtoXML reads
                // below.
                if (File.Exists(strFilePath))
                {
                    if ((File.GetAttributes(strFilePath) & FileAttributes.ReadOnly) != 0)
                    {
                        File.SetAttributes(strFilePath, FileAttributes.Normal);
                    }
                }

                objTreeVaultStatus = new TreeTagItem();
                Autodesk.Connectivity.WebServices.BOM Bom = new Autodesk.Connectivity.WebServices.BOM();
                try
                {
                    
                    Bom = m_conn.WebServiceManager.DocumentService.GetBOMByFileId(fileID);
                }
                catch (Exception Res)
                {
                    Res.ToString();
                    ClsLogError.TrackAutoChart("clsVaultIntegration->CheckOutSelectedFile(): ", Res.Source + " ==> " + Res.Message + " ==> " + Res.StackTrace + " ==> END ");
                }
                Autodesk.Connectivity.WebServices.BOMComp objBOXMAP = new Autodesk.Connectivity.WebServices.BOMComp();
                if (Bom != null)
                {
                    objBOXMAP = Bom.CompArray[0];
                    objTreeVaultStatus.UniqueId = objBOXMAP.UniqueId;
                }
                objTreeVaultStatus.DisplayValue = fileName;

                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration fileiter = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration(m_conn, selectedFile);
                Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute source = new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(new FileInfo(strFilePath));
                // The same folder as strCheckOutPath under a second name. It is the local path
                // given to the server checkout and the folder where the config is written.
                string strCheckInPath = strCheckOutPath;
                try
                {
                    // Unlike CheckOutFile, this checks out directly through the document service
                    // and only when the file is not already checked out. It does not download
                    // first.
                    if (!selectedFile.CheckedOut)
                    {
                        // Errors from the checkout call are passed to the outer catch, which
                        // records them in strResult and the status list.
                        m_conn.WebServiceManager.DocumentService.CheckoutFile(selectedFile.Id, Autodesk.Connectivity.WebServices.CheckoutFileOptions.Master, System.Environment.MachineName, strCheckInPath, selectedFile.Comm, out checkOut);
                    }
                }
                catch (Exception Res)
                {
                    Res.ToString();
                    throw;
                }
                    // Success is recorded as soon as the checkout step returns, before XML
                    // conversion and before children.
                    objTreeVaultStatus.VaultStatus = "CheckOut";
                    objTreeVaultStatus.ErrorMessages = "Success";
                    AddStatusToList(objTreeVaultStatus);
                    string strFileName1 = strCheckOutPath + "\\" + fileName.Replace(Path.GetExtension(fileName), ".xml");

                    if (!blnIsRootFileUpdated)
                    {
                        RootFile = selectedFile;
                        blnIsRootFileUpdated = true;

                        ClassDSTXML cDSTXML = new ClassDSTXML();
                        if (Path.GetExtension(fileName) != ".dwg")
                        {
                            // Converts whatever local copy already exists at strFilePath, because
                            // this method checks out on the server without fetching content.
                            cDSTXML.DSTtoXML(strFilePath, strFileName1);

                            if (CheckIsSelectedFileRootOrNot(selectedFile.Name))
                            {
                                CreateConfig(strCheckInPath + "\\VaultConfig.xml", strCheckInPath, selectedFile.Name, "Check Out", selectedFile.Id.ToString());
                            }
                            else
                            {
                                CreateConfig(strCheckInPath + "\\SelectedFileConfig.xml", strCheckInPath, selectedFile.Name, "Check Out", selectedFile.Id.ToString());
                            }

                        }
                    }
                    else
                    {
                        ClassDSTXML cDSTXML = new ClassDSTXML();
                        if (Path.GetExtension(fileName) != ".dwg")
                        {
                            cDSTXML.DSTtoXML(strFilePath, strFileName1);
                        }
                    }

                    // First-level associations only. Each child goes through CheckOutFile, which
                    // downloads it and recurses further.
                    Autodesk.Connectivity.WebServices.FileAssocArray objFileAssocArray = m_conn.WebServiceManager.DocumentService.GetFileAssociationsByIds(new long[] { selectedFile.Id }, Autodesk.Connectivity.WebServices.FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, false, true)[0];
                    if (objFileAssocArray != null)
                    {
                        if (objFileAssocArray.FileAssocs == null)
                        {
                            strResult = "Checked Out Successfully";
                            return;
                        }
                        foreach (Autodesk.Connectivity.WebServices.FileAssoc Fileassoc in objFileAssocArray.FileAssocs)
                        {
                            if (Fileassoc != null)
                            {
                                Autodesk.Connectivity.WebServices.File fileAssoc = Fileassoc.CldFile;
                                Autodesk.Connectivity.WebServices.Folder folderAssoc = GetFolderByMasterID(fileAssoc.MasterId);
                                if (SSMPropEditor.bCheckOutAllChecked)
                                {
                                    if (Path.GetExtension(fileAssoc.Name) != ".dwf")
                                    {
                                        // Child files go through CheckOutFile, not this method, so
                                        // children are downloaded and checked out even though the
                                        // selected file itself was not downloaded here.
                                        CheckOutFile(WorkingFolder, fileAssoc.Id, folderAssoc.Id, fileAssoc.Name, ref strResult, strRootFilepathe, fileAssoc);
                                    }
                                }
                                else
                                {
                                    if (Path.GetExtension(fileAssoc.Name) != ".dwf" && Path.GetExtension(fileAssoc.Name) != ".dwg")
                                    {
                                        CheckOutFile(WorkingFolder, fileAssoc.Id, folderAssoc.Id, fileAssoc.Name, ref strResult, strRootFilepathe, fileAssoc);
                                    }
                                }
                            }
                        }
                    }
                    ClsLogError.TrackAutoChart("Exit from CheckOutSelectedFile()-> clsVaultIntegration ", fileName);
               
            }
            catch (Exception ex)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->CheckOutSelectedFile(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                strResult = GetErrorDescription(ex.Message.ToString());
                if (objTreeVaultStatus != null)
                {
                    objTreeVaultStatus.ErrorMessages = strResult;
                    AddStatusToList(objTreeVaultStatus);
                }
                // As in CheckOutFile, returning skips the success text and leaves the error
                // message in strResult.
                return;
            }
            strResult = "Checked Out Successfully";
        }

        /// <summary>
        /// Returns the vault root folder. After an error, a dialog is shown and the empty Folder
        /// created above is returned instead of null.
        /// </summary>
        public Autodesk.Connectivity.WebServices.Folder GetFolderRoot()
        {
            Autodesk.Connectivity.WebServices.Folder rFolder = new Autodesk.Connectivity.WebServices.Folder();
            try
            {
                rFolder = m_conn.WebServiceManager.DocumentService.GetFolderRoot();
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->GetFolderRoot(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return rFolder;
        }

        /// <summary>
        /// Every path-building step in this class goes through this lookup. It uses the file's
        /// master id, so the same folder is found whichever version of the file the caller holds.
        /// </summary>
        public Autodesk.Connectivity.WebServices.Folder GetFolderByMasterID(long masterID)
        {
            Autodesk.Connectivity.WebServices.Folder[] folderByFile = null;
            
            Autodesk.Connectivity.WebServices.Folder rFolder = null;
            try
            {
                folderByFile = m_conn.WebServiceManager.DocumentService.GetFoldersByFileMasterId(masterID);
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->GetFolderByMasterID(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            // If the lookup threw, folderByFile is null and this throws after the dialog. A file
            // in several folders returns only the first one.
            return folderByFile[0];
        }

        /// <summary>
        /// Lists only the direct subfolders of folderID, because the false argument turns recursion
        /// off. Returns null after an error, which is shown and logged.
        /// </summary>
        public Autodesk.Connectivity.WebServices.Folder[] GetFoldersByParentId(long folderID)
        {
            Autodesk.Connectivity.WebServices.Folder[] arrFolderList = null;
            try
            {
                arrFolderList = m_conn.WebServiceManager.DocumentService.GetFoldersByParentId(folderID, false);
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->GetFoldersByParentId(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return arrFolderList;
        }

        /// <summary>
        /// Unlike the other lookups in this class, errors are not caught here, so they reach the
        /// caller with no dialog or log entry.
        /// </summary>
        public Autodesk.Connectivity.WebServices.Folder GetFoldersById(long folderID)
        {
            return m_conn.WebServiceManager.DocumentService.GetFolderById(folderID);
        }

        public string getEnforceWorkingDirectory()
        {
            string strWorkingFolder = string.Empty;
            try
            {
                // Returns an empty string unless the server enforces a working folder, and also
                // after an error.
                if (m_conn.WebServiceManager.DocumentService.GetEnforceWorkingFolder())
                {
                    // The required location is returned as the server gives it, with no mapping
                    // through getWorkingFolder.
                    strWorkingFolder = m_conn.WebServiceManager.DocumentService.GetRequiredWorkingFolderLocation();
                }
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->getEnforceWorkingDirectory(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return strWorkingFolder;
        }

        /// <summary>
        /// Returns the latest version of each file directly in folderID. Files in subfolders are
        /// not included.
        /// </summary>
        public Autodesk.Connectivity.WebServices.File[] GetFilesFromVault(long folderID)
        {
            Autodesk.Connectivity.WebServices.File[] fileArr = null;
            try
            {
                // The false argument asks for non-hidden files only. Returns null after an error.
                fileArr = m_conn.WebServiceManager.DocumentService.GetLatestFilesByFolderId(folderID, false);
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->GetFilesFromVault(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return fileArr;
        }


        /// <summary>
        /// Fetches the record for one specific file id, which names a version rather than the
        /// master. Returns null after an error, which is shown and logged.
        /// </summary>
        public Autodesk.Connectivity.WebServices.File GetFileByFileId(long FileID)
        {
            Autodesk.Connectivity.WebServices.File rfile = null;
            try
            {
                rfile = m_conn.WebServiceManager.DocumentService.GetFileById(FileID);
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->GetFileByFileId(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return rfile;
        }

        /// <summary>
        /// The false argument creates an ordinary, non-library folder under ParentID.
        /// </summary>
        public Autodesk.Connectivity.WebServices.Folder AddNewFolder(string FolderName, long ParentID)
        {
            Autodesk.Connectivity.WebServices.Folder rfFolder = null;
            try
            {
                // Returns null if the folder could not be created, for example when a folder with
                // that name already exists.
                rfFolder = m_conn.WebServiceManager.DocumentService.AddFolder(FolderName, ParentID, false);
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->AddNewFolder(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return rfFolder;
        }

        /// <summary>
        /// Shared by the check-in and check-out paths. The list is a static field on the
        /// SSMPropEditor form, and this method only updates or appends entries, never removes them,
        /// so entries build up across operations.
        /// </summary>
        private void AddStatusToList(TreeTagItem objTreeVaultStatus)
        {

            try
            {
                // The list is matched by UniqueId. An existing entry has its message and status
                // replaced, and a new entry is appended only when no match exists, so each tree
                // node has at most one status entry.
                if (SSMPropEditor.lstTreeNodeStatus != null && SSMPropEditor.lstTreeNodeStatus.Count > 0)
                {
                    bool blnIsStatusAvailable = false;
                    for (int iCount = 0; iCount < SSMPropEditor.lstTreeNodeStatus.Count; iCount++)
                    {
                        // Entries with a null UniqueId never match. A new item whose BOM lookup
                        // failed, and so has no UniqueId, is always appended.
                        if (SSMPropEditor.lstTreeNodeStatus[iCount].UniqueId != null && SSMPropEditor.lstTreeNodeStatus[iCount].UniqueId == objTreeVaultStatus.UniqueId)
                        {
                            blnIsStatusAvailable = true;
                            // Only the message and status are copied. The existing entry keeps its
                            // own DisplayValue and object identity, so anything holding that entry
                            // sees the update.
                            SSMPropEditor.lstTreeNodeStatus[iCount].ErrorMessages = objTreeVaultStatus.ErrorMessages;
                            SSMPropEditor.lstTreeNodeStatus[iCount].VaultStatus = objTreeVaultStatus.VaultStatus;
                            break;
                        }
                    }

                    if (!blnIsStatusAvailable)
                    {
                        SSMPropEditor.lstTreeNodeStatus.Add(objTreeVaultStatus);
                    }
                }
                else
                {
                    // This branch also runs when lstTreeNodeStatus is null. Add then throws, and
                    // the catch below reports the error.
                    SSMPropEditor.lstTreeNodeStatus.Add(objTreeVaultStatus);
                }
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->AddStatusToList(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// strResult is taken by value here, so results of the nested check-in or check-out never
        /// reach the caller.
        /// </summary>
        public void FindSubFileUsingParentFile(Autodesk.Connectivity.WebServices.File ParentFile, string SubfileUniqueId, string Option, string WorkingFolder, string strRootFilepathe, bool isKeepCheckOut, string strResult)
        {
            try
            {
                // One level of child associations for ParentFile. Deeper levels are reached
                // through the recursive call at the bottom of the loop.
                Autodesk.Connectivity.WebServices.FileAssocArray[] arrFileAssocArrayAll = m_conn.WebServiceManager.DocumentService.GetFileAssociationsByIds(new long[] { ParentFile.Id }, Autodesk.Connectivity.WebServices.FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, false, true);
                m_conn.WebServiceManager.DocumentService.GetBOMByFileId(ParentFile.Id);
                Autodesk.Connectivity.WebServices.FileAssocArray arrFileAssoc = arrFileAssocArrayAll[0];
                ArrayList Fileassocparamlist = new ArrayList();

                if (arrFileAssoc != null && arrFileAssoc.FileAssocs != null)
                {
                    foreach (Autodesk.Connectivity.WebServices.FileAssoc Fileassoc in arrFileAssoc.FileAssocs)
                    {
                        if (Fileassoc != null)
                        {
                            Autodesk.Connectivity.WebServices.File cldFile = Fileassoc.CldFile;

                            // This is a depth-first search by RefId. A match acts and breaks out
                            // of the current level only. Non-matching children are searched
                            // recursively, so matches under later siblings at higher levels can
                            // still be acted on.
                            if (SubfileUniqueId == Fileassoc.RefId)
                            {
                                // Option has to be exactly "CheckOut", "CheckIn" or
                                // "RefreshFromVault". Any other value, null included, stops the
                                // search at this level without acting on the match.
                                if (Option == "CheckOut")
                                {

                                    Autodesk.Connectivity.WebServices.Folder folderOut = GetFolderByMasterID(cldFile.MasterId);
                                    // CheckOutFile downloads and checks out the matched child and
                                    // its children, under WorkingFolder, or strRootFilepathe for
                                    // drawings.
                                    CheckOutFile(WorkingFolder, cldFile.Id, folderOut.Id, cldFile.Name, ref strResult, strRootFilepathe, cldFile);
                                    break;
                                }
                                else if (Option == "CheckIn")
                                {
                                    // CheckIn throws when it fails. The exception ends the loop at
                                    // this level and is shown by the catch below.
                                    CheckIn(WorkingFolder, cldFile, ref strResult, strRootFilepathe, isKeepCheckOut);
                                    break;
                                }
                                else if (Option == "RefreshFromVault")
                                {
                                    // RefreshFromVault reports its own errors in a dialog and does
                                    // not throw, so the search at this level simply stops after it
                                    // returns.
                                    RefreshFromVault(WorkingFolder, cldFile.MasterId, cldFile.Name, strRootFilepathe, cldFile);
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            FindSubFileUsingParentFile(cldFile, SubfileUniqueId, Option, WorkingFolder, strRootFilepathe, isKeepCheckOut, strResult);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // A recursive call that fails is caught in its own catch at that depth, so this
                // parent's loop goes on with its remaining siblings after the dialog.
                ClsLogError.TrackAutoChart("clsVaultIntegration->FindSubFileUsingParentFile(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Here strResult is passed by reference, so the check-in result or the reminder message
        /// reaches the caller, and recursive levels share the same string.
        /// </summary>
        public void FindSubFileUsingParentFileForCheckIn(Autodesk.Connectivity.WebServices.File ParentFile, string SubfileUniqueId, string WorkingFolder, string strRootFilepathe, bool isKeepCheckOut, ref string strResult)
        {
            try
            {
                
                Autodesk.Connectivity.WebServices.FileAssocArray[] arrFileAssocArrayAll = m_conn.WebServiceManager.DocumentService.GetFileAssociationsByIds(new long[] { ParentFile.Id }, Autodesk.Connectivity.WebServices.FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, false, true);
                m_conn.WebServiceManager.DocumentService.GetBOMByFileId(ParentFile.Id);
                Autodesk.Connectivity.WebServices.FileAssocArray arrFileAssoc = arrFileAssocArrayAll[0];
                ArrayList Fileassocparamlist = new ArrayList();

                if (arrFileAssoc != null && arrFileAssoc.FileAssocs != null)
                {
                    foreach (Autodesk.Connectivity.WebServices.FileAssoc Fileassoc in arrFileAssoc.FileAssocs)
                    {
                        if (Fileassoc != null)
                        {
                            Autodesk.Connectivity.WebServices.File cldFile = Fileassoc.CldFile;

                            // On a match, a file that is not checked out is not checked in. Only a
                            // message is left in strResult.
                            if (SubfileUniqueId == Fileassoc.RefId)
                            {
                                if (cldFile.CheckedOut)
                                {
                                    // The matched child is checked in only after its record shows
                                    // it checked out, so CheckIn's own checked-out test on the
                                    // same object also passes and the check-in call runs.
                                    CheckIn(WorkingFolder, cldFile, ref strResult, strRootFilepathe, isKeepCheckOut);
                                    break;
                                }
                                else
                                {
                                    strResult = "Please check out the selected file to proceed checkin";
                                    break;
                                }
                            }
                            FindSubFileUsingParentFileForCheckIn(cldFile, SubfileUniqueId, WorkingFolder, strRootFilepathe, isKeepCheckOut, ref  strResult);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // A failing CheckIn is caught here, so the caller gets no exception. strResult
                // holds the message CheckIn stored before it threw.
                ClsLogError.TrackAutoChart("clsVaultIntegration->FindSubFileUsingParentFileForCheckIn(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// On a match, this sends the child to CheckOutSelectedFile, which checks it out on the
        /// server without downloading it, rather than to CheckOutFile.
        /// </summary>
        public void FindSubFileUsingParentFileForCheckOut(Autodesk.Connectivity.WebServices.File ParentFile, string SubfileUniqueId, string WorkingFolder, string strRootFilepathe, bool isKeepCheckOut, ref string strResult)
        {
            try
            {
                
                Autodesk.Connectivity.WebServices.FileAssocArray[] arrFileAssocArrayAll = m_conn.WebServiceManager.DocumentService.GetFileAssociationsByIds(new long[] { ParentFile.Id }, Autodesk.Connectivity.WebServices.FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, false, true);
                 m_conn.WebServiceManager.DocumentService.GetBOMByFileId(ParentFile.Id);
                Autodesk.Connectivity.WebServices.FileAssocArray arrFileAssoc = arrFileAssocArrayAll[0];
                ArrayList Fileassocparamlist = new ArrayList();

                if (arrFileAssoc != null && arrFileAssoc.FileAssocs != null)
                {
                    foreach (Autodesk.Connectivity.WebServices.FileAssoc Fileassoc in arrFileAssoc.FileAssocs)
                    {
                        if (Fileassoc != null)
                        {
                            Autodesk.Connectivity.WebServices.File cldFile = Fileassoc.CldFile;

                            // An already checked-out match is not checked out again. Only a
                            // message is left in strResult.
                            if (SubfileUniqueId == Fileassoc.RefId)
                            {
                                if (!cldFile.CheckedOut)
                                {
                                    Autodesk.Connectivity.WebServices.Folder folderOut = GetFolderByMasterID(cldFile.MasterId);
                                    // CheckOutSelectedFile records the outcome in the shared
                                    // strResult, and its children are then passed on to
                                    // CheckOutFile.
                                    CheckOutSelectedFile(WorkingFolder, cldFile.Id, folderOut.Id, cldFile.Name, ref strResult, strRootFilepathe, cldFile);
                                    break;
                                }
                                else
                                {
                                    strResult = "This file is already checked out, please proceed to checkin";
                                    break;
                                }
                            }
                            FindSubFileUsingParentFileForCheckOut(cldFile, SubfileUniqueId, WorkingFolder, strRootFilepathe, isKeepCheckOut, ref  strResult);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->FindSubFileUsingParentFileForCheckOut(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // Create Config File for new Vault Parameter file.
        private void CreateConfig(string strConfigfileName, string locFilePath, string ServerFilePath, string Status, string FolderId)
        {
            try
            {
                if (!File.Exists(strConfigfileName))
                {
                    // A new config gets exactly three child elements under "config", in the order
                    // WorkingFolder, FolderId, Status. The update branch below finds them by
                    // element name.
                    XmlTextWriter writer = new XmlTextWriter(new FileStream(strConfigfileName, FileMode.Create, FileAccess.Write), System.Text.Encoding.UTF8);


                    writer.WriteStartElement("config");

                    writer.WriteStartElement("WorkingFolder");
                    writer.WriteString(locFilePath);
                    writer.WriteEndElement();

                    writer.WriteStartElement("FolderId");
                    writer.WriteString(FolderId);
                    writer.WriteEndElement();

                    writer.WriteStartElement("Status");
                    writer.WriteString(Status);
                    writer.WriteEndElement();

                    // Formatting is set after the elements have been written. The callers pass the
                    // file id as FolderId.
                    writer.Formatting = Formatting.Indented;
                    writer.Flush();
                    writer.Close();
                }
                else
                {
                    XmlDocument xmldoc = new XmlDocument();
                    // Updates only Status and FolderId in an existing config. WorkingFolder keeps
                    // the value written when the file was first created.
                    xmldoc.Load(strConfigfileName);
                    // The root element is found by the name "config", and only its direct children
                    // are scanned. A Status or FolderId element nested deeper is not updated.
                    foreach (XmlNode xmlNode in ((XmlNode)xmldoc.SelectSingleNode("config")).ChildNodes)
                    {
                        if (xmlNode.Name == "Status")
                        {
                            xmlNode.InnerText = Status;
                        }
                        if (xmlNode.Name == "FolderId")
                        {
                            xmlNode.InnerText = FolderId;
                        }
                    }
                    // The whole document is saved back to the same path, replacing the earlier
                    // file.
                    xmldoc.Save(strConfigfileName);
                }
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->CreateConfig(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// True only when the text after the last '.' equals DSS, ignoring case. For example,
        /// "Plant.A.dss" gives true. A name without a dot is compared as a whole, and a null or
        /// empty name gives false.
        /// </summary>
        private bool CheckIsSelectedFileRootOrNot(string _filename)
        {
            bool retVal = false;
            if (string.IsNullOrEmpty(_filename))
            {
                retVal = false;
            }
            else
            {
                string[] file = _filename.Split('.');
                string extension = file[file.Length - 1];
                if (extension.Equals("DSS", StringComparison.OrdinalIgnoreCase))
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Searches the association tree under ParentFile for the child whose RefId equals
        /// SubfileUniqueId and puts that child's localized checked-out or checked-in text into
        /// strVaultStatus. When nothing matches, strVaultStatus keeps the caller's value.
        /// </summary>
        public void GetTheVaultStatusOfSelectedFile(Autodesk.Connectivity.WebServices.File ParentFile, string SubfileUniqueId, string WorkingFolder, string strRootFilepathe, bool isKeepCheckOut, ref string strVaultStatus)
        {
            // A new resource manager is created on every call, including each recursive one. The
            // working folder, root path and keep flag are only passed on to the recursion.
            ComponentResourceManager m_Resource = new ComponentResourceManager(typeof(AutoCADAutomation.SSMPropEditor));
            try
            {

                Autodesk.Connectivity.WebServices.FileAssocArray[] arrFileAssocArrayAll = m_conn.WebServiceManager.DocumentService.GetFileAssociationsByIds(new long[] { ParentFile.Id }, Autodesk.Connectivity.WebServices.FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, false, true);
                m_conn.WebServiceManager.DocumentService.GetBOMByFileId(ParentFile.Id);
                Autodesk.Connectivity.WebServices.FileAssocArray arrFileAssoc = arrFileAssocArrayAll[0];
                ArrayList Fileassocparamlist = new ArrayList();

                if (arrFileAssoc != null && arrFileAssoc.FileAssocs != null)
                {
                    foreach (Autodesk.Connectivity.WebServices.FileAssoc Fileassoc in arrFileAssoc.FileAssocs)
                    {
                        if (Fileassoc != null)
                        {
                            Autodesk.Connectivity.WebServices.File cldFile = Fileassoc.CldFile;

                            // The status strings come from the SSMPropEditor form resources. A
                            // missing resource key gives null in strVaultStatus.
                            if (SubfileUniqueId == Fileassoc.RefId)
                            {
                                // The status comes from the CheckedOut flag on the child record
                                // returned by this association query, so it reflects the server
                                // state at the time of the call.
                                if (cldFile.CheckedOut)
                                {
                                    strVaultStatus = m_Resource.GetString("Checked Out");
                                    break;
                                }
                                else
                                {
                                    strVaultStatus = m_Resource.GetString("Checked In");
                                    break;
                                }
                            }
                            // Recursion continues into every child even after a match at a deeper
                            // level has been found, so a later match can overwrite strVaultStatus.
                            GetTheVaultStatusOfSelectedFile(cldFile, SubfileUniqueId, WorkingFolder, strRootFilepathe, isKeepCheckOut, ref  strVaultStatus);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                ClsLogError.TrackAutoChart("clsVaultIntegration->GetTheVaultStatusOfSelectedFile(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// For example, "1003" gives "File id is invalid.", while a message such as "Timeout" is
        /// returned as "Timeout".
        /// </summary>
        public String GetErrorDescription(string strError)
        {

            // Maps numeric vault server error codes to readable text. Any other string, including
            // a full exception message, is returned unchanged, so callers can pass any message
            // through it.
            switch (strError)
            {
                case "0":
                    strError = "Error code is not valid or is unspecified.";
                    break;
                case "100":
                    strError = "Error creating the knowledge vault in database.";
                    break;
                case "101":
                    strError = "Script to prime the database with its schema failed.";
                    break;
                case "102":
                    strError = "Knowledge vault already exists in database.";
                    break;
                case "103":
                    strError = "Attempt to create user in database failed.";
                    break;
                case "104":
                    strError = "Error adding user role in database.";
                    break;
                case "105":
                    strError = "Error removing user role in database. ";
                    break;
                case "106":
                    strError = "Error validating the principal as being a secure principal (i.e. authenticated).";
                    break;
                case "107":
                    strError = "Principle requirement does not match. Should be anonymous.";
                    break;
                case "108":
                    strError = "Requires new transaction, but transaction was not created.";
                    break;
                case "109":
                    strError = "Error initializing knowledge vault in database. ";
                    break;
                case "110":
                    strError = "Stored procedure cannot be found. ";
                    break;
                case "111": 
                    strError = "Error getting relative resource path.";
                    break;
                case "112":
                    strError = "File stream is null, so the crc code can't be calculated ";
                    break;
                case "113":
                    strError = "File is not readable, so the crc code can't be calculated ";
                    break;
                case "114": 
                    strError = "Could not create (Knowledge)VaultMaster Database ";
                    break;
                case "115": 
                    strError = "Could not create (Knowledge)VaultMaster Database schema ";
                    break;
                case "116":
                    strError = "Could not initialize (Knowledge)VaultMaster Database tables ";
                    break;
                case "117":
                    strError = "Failure during migrate of a KnowledgeVault ";
                    break;
                case "118":
                    strError = "Failure creating VultSys user for the DB ";
                    break;
                case "119":
                    strError = "Failure during migrate of KnowledgeVaultMaster ";
                    break;
                case "120":
                    strError = "Failure updating the KnowledgeVaultMaster stored procedures ";
                    break;
                case "121":
                    strError = "Failure deleting the KnowledgeVaultMaster ";
                    break;
                case "122":
                    strError = "Failure updating user information ";
                    break;
                case "123":
                    strError = "Could not update EIDatabase table ";
                    break;
                case "124":
                    strError = "Failure moving the file store";
                    break;
                case "125":
                    strError = "Failure attaching a database";
                    break;
                case "126":
                    strError = "Failure detaching a database ";
                    break;
                case "127":
                    strError = "Failure deleting a Vault";
                    break;
                case "128":
                    strError = "Failure backing up";
                    break;
                case "129":
                    strError = "Failure restoring";
                    break;
                case "130":
                    strError = "Unable to determine the version of a KnowledgeVault or Master ";
                    break;
                case "131":
                    strError = "The database master login is invalid";
                    break;
                case "132":
                    strError = "The directory is not empty";
                    break;
                case "133":
                    strError = "The Knowledge Vault referenced doesn't exist ";
                    break;
                case "134":
                    strError = "There are Knowledge Vaults still attached.";
                    break;
                case "135":
                    strError = "Failure activating a vault ";
                    break;
                case "136":
                    strError = "Failure deactivating vault. DB is probably in use ";
                    break;
                case "137":
                    strError = "One of the inputs to the service call is incorrect";
                    break;
                case "138":
                    strError = "Vault name is not allowed, most likely due to illegal characters.";
                    break;
                case "139":
                    strError = "Specified folder is illegal.";
                    break;
                case "140":
                    strError = "Specified folder is already in use.";
                    break;
                case "141":
                    strError = "Could not find global option.";
                    break;
                case "142":
                    strError = "Could not find local option.";
                    break;
                case "143":
                    strError = "Duplicate User Name";
                    break;
                case "144":
                    strError = "Database error because an MDF or LDF file with that name already exists.";
                    break;
                case "145":
                    strError = "Database is in use";
                    break;
                case "146":
                    strError = "Cannot determine the migration steps. ";
                    break;
                case "147":
                    strError = "The specified path is too long.";
                    break;
                case "148":
                    strError = "Incorrect vault category Id entered ";
                    break;
                case "149":
                    strError = " \tThe vault's category does not support the operation.";
                    break;
                case "150":
                    strError = "The KnowledgeVaultMaster referenced doesn't exist";
                    break;
                case "151":
                    strError = "Not enough disk space to perform Backup/Restore operation.";
                    break;
                case "152":
                    strError = "Cannot restore db files to a remote location";
                    break;
                case "153":
                    strError = "Selected directory does not contain a valid backup structure.";
                    break;

                // From the mapped texts, the 300 range covers authentication, permissions and
                // licensing, and the 1000 range covers file, folder, property and label
                // operations.
                case "300":
                    strError = "Authentication Token is invalid.";
                    break;
                
                case "301":
                    strError = "User name and/or Password is invalid, so user cannot be authenticated.";
                    break;
                
                case "302":
                    strError = "User is not a member of the vault";
                    break;
                
                case "303":
                    strError = "Invalid permissions for transaction ";
                    break;
                
                case "304":
                    strError = "User is disabled";
                    break;
                
                case "305":
                    strError = "Vault database does not exist ";
                    break;
                
                case "319":
                    strError = "Failed to acquire License ";
                    break;

                case "1000":
                    strError = "Folder id is invalid.";
                    break;
                
                case "1001":
                    strError = "Cannot get the latest version of file.";
                    break;
                
                case "1002":
                    strError = "Cannot get file version.";
                    break;
                
                case "1003":
                    strError = "File id is invalid.";
                    break;
                
                case "1004":
                    strError = "Checkout latest file version failed. ";
                    break;
                
                case "1005":
                    strError = "Error checking in file version into database.";
                    break;
                
                case "1006":
                    strError = "Error undoing check out of file version. ";
                    break;
                
                case "1007":
                    strError = "Bad version id when getting file version dependents or dependencies by version id.";
                    break;
                
                case "1008":
                    strError = "Cannot add file because file exists.";
                    break;
                
                case "1009":
                    strError = "Cannot add file (unspecified failure)";
                    break;
                
                case "1011": 
                    strError = "Cannot add folder because folder exists. ";
                    break;
                
                case "1012": 
                    strError = "Cannot add folder (unable to create/make new folder).";
                    break;
                
                case "1013":
                    strError = "Cannot get file (file id is invalid). ";
                    break;
                
                case "1014":
                    strError = "Cannot create/make version in database. ";
                    break;
                
                case "1015":
                    strError = "Cannot delete file version because of dependencies. ";
                    break;
                
                case "1016": 
                    strError = "Cannot undo checkout because user is not the same as user who checked out file.";
                    break;
                
                case "1017":
                    strError = "Cannot undo checkout because passed in folder id is not the same folder that the file was checked out from.";
                    break;
                
                case "1018":
                    strError = "Cannot check in file because the file is not currently checked out";
                    break;
                
                case "1019":
                    strError = "Cannot check in file because the file is not currently checked out by the same user. ";
                    break;
                
                case "1020":
                    strError = "Cannot check in file because passed in folder id is not the same folder that the file was checked out from.";
                    break;
                
                case "1021":
                    strError = "Cannot check out the file because it is already checked out.";
                    break;
                
                case "1022":
                    strError = "Circular dependency check failed.";
                    break;
                
                case "1023":
                    strError = "Cannot create folder in database.  ";
                    break;
                
                case "1024":
                    strError = "Cannot get folder.";
                    break;
                
                case "1025":
                    strError = "Cannot get root folder from the database.";
                    break;
                
                case "1026":
                    strError = "File belongs to a library folder. ";
                    break;
                
                case "1027":
                    strError = "Folder is a library folder.";
                    break;
                
                case "1028":
                    strError = "Cannot move file.";
                    break;
                
                case "1029":
                    strError = "A file exists in the destination folder that has the same name as the file that is being moved from its source folder. ";
                    break;
                
                case "1030":
                    strError = "Cannot share because a file already exists in the destination folder with the same name.";
                    break;
                case "1034":
                    strError = "Cannot rename the file because there was some other unexpected error. ";
                    break;
                
                case "1035":
                    strError = "Could not create property definition in database.";
                    break;
                
                case "1036":
                    strError = "Cannot get all property definitions.";
                    break;
                
                case "1037":
                    strError = "Cannot get all extended property definitions.";
                    break;
                
                case "1039":
                    strError = "Property could not be added in database.";
                    break;
                
                case "1040":
                    strError = "Big property could not be added in database";
                    break;
                
                case "1041":
                    strError = "Cannot get properties";
                    break;
                
                case "1042":
                    strError = "Create folder rule-check failed: parent must exist, for all but root";
                    break;
                
                case "1043":
                    strError = "Create folder rule-check failed: libs can only have non lib parent if that parent is root. Libs cannot have non-lib children.";
                    break;
                
                case "1044":
                    strError = "Request to share a file to a folder fails because of a concurrent request to share the file to the same folder. ";
                    break;
                
                case "1045":
                    strError = "Request to move a file to a folder fails because of a concurrent request to move the file to the same folder or because of a concurrent request to move the file to another folder ";
                    break;
                
                case "1046":
                    strError = "Request to create a folder fails because the folder name is longer that 80 characters. ";
                    break;

                case "1050":
                    strError = "Request to conditionally delete a file fails because there are delete restrictions (file has dependent parent files, file is checked out, or file is linked or attached to an item) ";
                    break;
                
                case "1051":
                    strError = "Request to unconditionally delete a file fails because the are delete restrictions that cannot be overridden (file is linked or attached to an item)";
                    break;
                
                case "1052":
                    strError = "Request to delete a file failed for an unspecified reason.";
                    break;
                
                case "1053":
                    strError = "Request to conditionally delete a folder fails because there are delete restrictions on one or more child files (file has dependent parent files, file is checked out, or file is linked or attached to an item) ";
                    break;
                
                case "1054":
                    strError = "Request to unconditionally delete a folder fails because the are delete restrictions that cannot be overridden on one or more child files (file is linked or attached to an item)";
                    break;
                
                case "1055":
                    strError = "Request to delete a folder fails due to an unspecified reason ";
                    break;
                
                case "1056":
                    strError = "Occurs when either no parameters have been set and a purge is attempted or when an attempt is made set invalid parameter values.";
                    break;
                
                case "1057":
                    strError = "Occurs when something goes wrong while purging file iterations from the database, or while deleting files from the file store";
                    break;
                
                case "1058":
                    strError = "If the Unique File Name Required Vault option is ON, a request to Add or Check in a file with the same name as a file already existing in the Vault will fail with this error.";
                    break;
                
                case "1059":
                    strError = "Occurs when an attempt to update a Folder fails for an unspecified reason.";
                    break;
                
                case "1060":
                    strError = "Occurs when an attempt to update a Folder Name fails because another Folder with that name exists in the parent.";
                    break;
                
                case "1061":
                    strError = "Label ID is invalid";
                    break;
                
                case "1062":
                    strError = "Label Name contains invalid characters ";
                    break;
                
                case "1063":
                    strError = "Label Name already exists in vault";
                    break;
                
                case "1064":
                    strError = "Cannot create label in database.";
                    break;
                
                case "1066":
                    strError = "No PropertyGroup with the given Id exists";
                    break;
                
                case "1067":
                    strError = "A PropertyGroup with the specified name already exists. ";
                    break;
                
                case "1068":
                    strError = "The PropertyDefinitions to be assigned to the PropertyGroup do not share the same DataType. ";
                    break;
                
                case "1069":
                    strError = "The PropertyGroup must be assigned PropertyDefinitions ";
                    break;
                
                case "1070":
                    strError = "Request to add a PropertyGroup failed for an unspecified reason";
                    break;
                
                case "1071":
                    strError = "Request to update a PropertyGroup failed for an unspecified reason.";
                    break;
                
                case "1072":
                    strError = "Request to delete a PropertyGroup failed for an unspecified reason. ";
                    break;
                
                case "1073":
                    strError = " An unknown error occurred.";
                    break;
                
                case "1074":
                    strError = "Folder with the same name already exists in the destination folder";
                    break;
                
                case "1075":
                    strError = "Folder being moved has descendent files that are checked out.";
                    break;
                
                case "1076":
                    strError = "Move folder rule-check failed: parent must exist, for all but root ";
                    break;
                
                case "1077": 
                    strError = "Move folder rule-check failed: libs can only have non lib parent if that parent is root. Libs cannot have non-lib children.";
                    break;
                
                case "1078":
                    strError = "A null path or path with illegal characters has been passed in.";
                    break;
                
                case "1079":
                    strError = "The full path of the folder is greater than 256 characters ";
                    break;
                
                case "1080":
                    strError = "A null value has been passed in where null values are not allowed.";
                    break;
                
                case "1081":
                    strError = "The date is out of range for the DB.The date should be between 1-1-1753 and 12-31-9999 ";
                    break;
                
                case "1200":
                    strError = "Exception passed to Encodable Exception saying the object is null";
                    break;
               
                // Codes without a case, such as "154" or "1010", fall through here and are
                // returned as passed in.
                default:
                    break;
            }
            return strError;
        }

        /// <summary>
        /// Replaces local copies of a file and its children with the latest vault versions and
        /// regenerates the XML. Errors are shown in a dialog instead of being thrown.
        /// </summary>
        public void RefreshFromVault(string WorkingFolder, long MasterfileID, string fileName, string strRootFilepath, Autodesk.Connectivity.WebServices.File selectedFile)
        {
            // The folder that receives the refreshed file, its XML and, for the first file, the
            // config.
            string strLocalPath = string.Empty;
            try
            {
                ClsLogError.TrackAutoChart("RefreshFromVault-> fileName ", fileName);
                // Drawings and DWF files are refreshed into the root file folder. Other files go
                // under their mirrored vault path.
                if (Path.GetExtension(fileName) == ".dwg"|| Path.GetExtension(fileName) == ".dwf")
                {
                    strLocalPath = strRootFilepath;
                }
                else 
                {
                    Autodesk.Connectivity.WebServices.Folder sourceFolder = GetFolderByMasterID(selectedFile.MasterId);
                    strLocalPath = getWorkingFolder(sourceFolder.FullName, WorkingFolder);
                }
                string strFilePath = Path.Combine(strLocalPath, fileName);
                // The folder is created so the download that follows has a target.
                if (!Directory.Exists(strLocalPath))
                {
                    Directory.CreateDirectory(strLocalPath);
                }
                // The local copy is deleted before the download. The read-only flag is cleared
                // first because File.Delete throws on read-only files.
                if (File.Exists(strFilePath))
                {
                    if ((File.GetAttributes(strFilePath) & FileAttributes.ReadOnly) != 0)
                    {
                        File.SetAttributes(strFilePath, FileAttributes.Normal);
                    }
                    File.Delete(strFilePath);
                }

                // VaultFile drives the download and the child lookup below. selectedFile is used
                // only for RootFile and the config.
                Autodesk.Connectivity.WebServices.File VaultFile = null;
                try
                {
                        // Always fetches the latest version by master id, so the refresh ignores
                        // which version the caller passed in selectedFile.
                        VaultFile = m_conn.WebServiceManager.DocumentService.GetLatestFileByMasterId(MasterfileID);
                }
                catch (Exception Res) { Res.ToString(); }

                try
                {
                // DownlodFiles fetches only this one file, with forced overwrite. Its children are
                // handled by the recursion at the end of this method.
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration fileiter = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration(m_conn, VaultFile);                    DownlodFiles(fileiter, strLocalPath);
                }
                catch (Exception e)
                {
                    GetErrorDescription(e.Message.ToString());
                    e.ToString();
                    ClsLogError.TrackAutoChart("Error Occured on ClsVaultIntegration->RefreshFromVault", "Current LocalFolderPath is " + strLocalPath + System.Environment.NewLine + e.ToString());
                }
                // RootFile is set to selectedFile as passed in, not to the latest VaultFile
                // fetched above.
                if (!blnIsRootFileUpdated)
                {
                    RootFile = selectedFile;
                    blnIsRootFileUpdated = true;

                    ClassDSTXML cDSTXML = new ClassDSTXML();
                    // This condition is true for every non-drawing file, DWF files included, so
                    // those are converted to XML and get a config.
                    if (Path.GetExtension(fileName) != ".dwg" || Path.GetExtension(fileName) == ".dwf")
                    {
                        ClsLogError.TrackAutoChart("RefreshFromVault-> fileName 2 ", fileName);
                        // The XML name replaces the extension text, for example "Set1.dst" becomes
                        // "Set1.xml" in strLocalPath.
                        string strFileName1 = strLocalPath + "\\" + fileName.Replace (Path.GetExtension(fileName), ".xml");

                        cDSTXML.DSTtoXML(strFilePath, strFileName1);
                        if (CheckIsSelectedFileRootOrNot(selectedFile.Name))
                        {
                            CreateConfig(strLocalPath + "\\VaultConfig.xml", strLocalPath, selectedFile.Name, "Refreshed", selectedFile.Id.ToString());
                        }
                        else
                        {
                            // The non-root config is written with status "Check Out", while the
                            // root config gets "Refreshed".
                            CreateConfig(strLocalPath + "\\SelectedFileConfig.xml", strLocalPath, selectedFile.Name, "Check Out", selectedFile.Id.ToString());
                        }
                    }
                }
                else
                {
                    // Later files in the walk are only converted. Here DWF files are converted as
                    // well, because only .dwg is excluded.
                    ClassDSTXML cDSTXML = new ClassDSTXML();
                    if (Path.GetExtension(fileName) != ".dwg")
                    {
                        string strFileName1 = strLocalPath + "\\" + fileName.Replace(Path.GetExtension(fileName), ".xml");

                        cDSTXML.DSTtoXML(strFilePath, strFileName1);
                    }
                }

                Autodesk.Connectivity.WebServices.FileAssocArray[] arrFileAssocArrayAll = null;
                try
                {
                    // Associations are read from the latest version, so the refresh follows that
                    // version's current children rather than those attached to selectedFile.
                    arrFileAssocArrayAll = m_conn.WebServiceManager.DocumentService.GetFileAssociationsByIds(new long[] { VaultFile.Id }, Autodesk.Connectivity.WebServices.FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, false, true);
                }
                catch (Exception Res) { Res.ToString(); }
                // If the association query failed, arrFileAssocArrayAll is null and this indexing
                // throws. The outer catch then shows the error.
                Autodesk.Connectivity.WebServices.FileAssocArray arrFileAssoc = arrFileAssocArrayAll[0];
                if (arrFileAssoc != null)
                {
                    // A file with no children ends the recursion for this branch.
                    if (arrFileAssoc.FileAssocs == null)
                        return;
                    foreach (Autodesk.Connectivity.WebServices.FileAssoc Fileassoc in arrFileAssoc.FileAssocs)
                    {
                        if (Fileassoc != null)
                        {
                            Autodesk.Connectivity.WebServices.File fileAssoc = Fileassoc.CldFile;
                            // Recurses through every associated child, refreshing the whole tree.
                            // There is no guard against visiting a shared child more than once.
                            RefreshFromVault(WorkingFolder, fileAssoc.MasterId, fileAssoc.Name, strRootFilepath, fileAssoc);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors at any depth are shown here. A child's failure ends only its own branch,
                // because the child's catch handles it and the parent's loop keeps running.
                DevComponents.DotNetBar.MessageBoxEx.Show(GetErrorDescription(e.Message.ToString()), m_ResourceManager.GetString("SSMPropEditor"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

        }

        private void GetFileProp()
        {
        }

        /// <summary>
        /// Finds the child whose RefId matches and renames its vault folder to strNewFileName, then
        /// keeps the local working folder in step.
        /// </summary>
        public void UpadteFileProp(Autodesk.Connectivity.WebServices.File selectedFile, string WorkingFolder, string strNewFileName, string SubfileUniqueId)
        {
            Autodesk.Connectivity.WebServices.FileAssocArray[] arrFileAssocArrayAll = null;
            try
            {
                arrFileAssocArrayAll = m_conn.WebServiceManager.DocumentService.GetFileAssociationsByIds(new long[] { selectedFile.Id }, Autodesk.Connectivity.WebServices.FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, false, true);
            }
            catch (Exception Res) { Res.ToString(); }

            try
            {
                m_conn.WebServiceManager.DocumentService.GetBOMByFileId(selectedFile.Id);
            }
            catch (Exception Res) { Res.ToString(); }

            Autodesk.Connectivity.WebServices.FileAssocArray arrFileAssoc = arrFileAssocArrayAll[0];
            ArrayList Fileassocparamlist = new ArrayList();

            if (arrFileAssoc != null && arrFileAssoc.FileAssocs != null)
            {
                foreach (Autodesk.Connectivity.WebServices.FileAssoc Fileassoc in arrFileAssoc.FileAssocs)
                {
                    if (Fileassoc != null)
                    {
                        Autodesk.Connectivity.WebServices.File cldFile = Fileassoc.CldFile;

                        // Only direct children of selectedFile are searched, with no recursion as
                        // in the FindSubFile methods. With no break, every direct child carrying
                        // that RefId has its folder renamed.
                        if (SubfileUniqueId == Fileassoc.RefId)
                        {
                            // newCheckOutPath holds the local path before the rename, and
                            // oldCheckOutPath the path after it. For example, with working folder
                            // "C:\Work" and vault folder "$/Projects/Set1" renamed to "Set2", the
                            // local folder moves from "C:\Work\Projects\Set1" to
                            // "C:\Work\Projects\Set2".
                            string oldCheckOutPath = string.Empty;
                            string newCheckOutPath = string.Empty;                           

                            Autodesk.Connectivity.WebServices.Folder folderOut = GetFolderByMasterID(cldFile.MasterId);
                            newCheckOutPath = getWorkingFolder(folderOut.FullName, WorkingFolder);             
                          
                            // Renames the vault folder that holds the matched child. The working
                            // path is computed before the rename and again after it.
                            m_conn.WebServiceManager.DocumentService.UpdateFolderName(folderOut.Id, strNewFileName);


                            Autodesk.Connectivity.WebServices.Folder newfolderOut = GetFolderByMasterID(cldFile.MasterId);
                            oldCheckOutPath = getWorkingFolder(newfolderOut.FullName, WorkingFolder);

                            // When the vault rename changes the mirrored local path, the local
                            // folder is moved so the working copy stays under the path that
                            // getWorkingFolder now returns.
                            if (newCheckOutPath != oldCheckOutPath)
                            {
                                if (Directory.Exists(newCheckOutPath))
                                {
                                    // Errors from the vault rename and from this local move are
                                    // not caught in this method, so they reach the caller.
                                    Directory.Move(newCheckOutPath, oldCheckOutPath);
                                }
                            }

                            string oldStrFilePath = string.Empty;
                            string newStrFilePath = string.Empty;

                            // Both file paths are built from the same folder and name, so they are
                            // always equal and the file move below does not run.
                            oldStrFilePath = oldCheckOutPath + "\\" + cldFile.Name;

                          
                            m_conn.WebServiceManager.DocumentService.GetFileById(cldFile.Id);

                            newStrFilePath = oldCheckOutPath + "\\" + cldFile.Name;

                            if (oldStrFilePath != newStrFilePath)
                            {
                                if (File.Exists(oldStrFilePath))
                                {
                                    File.Move(oldStrFilePath, newStrFilePath);
                                }
                            }
                        }
                    }
                }

            }

        }
    }
}
