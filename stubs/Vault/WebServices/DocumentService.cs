// Stand-in for the PDM (Vault) server's client library Autodesk.Connectivity.WebServices:
// the document service (folders, files, versions, links, BOMs, check-out). Each call is answered by
// the store of the signed-in session (VaultStore.cs).
using System;

namespace Autodesk.Connectivity.WebServices
{
    public class DocumentService : WebServiceBase
    {
        public DocumentService()
            : base("DocumentService")
        {
        }

        public Folder GetFolderRoot()
        {
            return (Folder)Call("GetFolderRoot", new object[0], store => store.GetFolderRoot());
        }

        public Folder GetFolderById(long folderId)
        {
            return (Folder)Call("GetFolderById", new object[] { folderId }, store => store.GetFolderById(folderId));
        }

        public Folder[] GetFoldersByParentId(long parentFolderId, bool recurse)
        {
            return (Folder[])Call("GetFoldersByParentId", new object[] { parentFolderId, recurse }, store => store.GetFoldersByParentId(parentFolderId, recurse));
        }

        public Folder[] GetFoldersByFileMasterId(long fileMasterId)
        {
            return (Folder[])Call("GetFoldersByFileMasterId", new object[] { fileMasterId }, store => store.GetFoldersByFileMasterId(fileMasterId));
        }

        /// <summary>
        /// Makes a new folder under the parent, also on disk in the store. The store has no library
        /// folders, so isLibraryFolder must be false.
        /// </summary>
        public Folder AddFolder(string name, long parentFolderId, bool isLibraryFolder)
        {
            return (Folder)Call("AddFolder", new object[] { name, parentFolderId, isLibraryFolder }, store =>
            {
                if (isLibraryFolder)
                {
                    throw VaultSession.Error(1012, "The store has no library folders.");
                }
                return store.AddFolder(name, parentFolderId);
            });
        }

        public void UpdateFolderName(long folderId, string name)
        {
            Call("UpdateFolderName", new object[] { folderId, name }, store =>
            {
                store.UpdateFolderName(folderId, name);
                return null;
            });
        }

        public bool GetEnforceWorkingFolder()
        {
            return (bool)Call("GetEnforceWorkingFolder", new object[0], store => store.GetEnforceWorkingFolder());
        }

        public string GetRequiredWorkingFolderLocation()
        {
            return (string)Call("GetRequiredWorkingFolderLocation", new object[0], store => store.GetRequiredWorkingFolderLocation());
        }

        public File GetFileById(long fileId)
        {
            return (File)Call("GetFileById", new object[] { fileId }, store => store.GetFileById(fileId));
        }

        public File GetLatestFileByMasterId(long fileMasterId)
        {
            return (File)Call("GetLatestFileByMasterId", new object[] { fileMasterId }, store => store.GetLatestFileByMasterId(fileMasterId));
        }

        /// <summary>
        /// The newest version of each file in the folder. The store has no hidden files, so
        /// includeHidden changes nothing.
        /// </summary>
        public File[] GetLatestFilesByFolderId(long folderId, bool includeHidden)
        {
            return (File[])Call("GetLatestFilesByFolderId", new object[] { folderId, includeHidden }, store => store.GetLatestFilesByFolderId(folderId));
        }

        public BOM GetBOMByFileId(long fileId)
        {
            return (BOM)Call("GetBOMByFileId", new object[] { fileId }, store => store.GetBOMByFileId(fileId));
        }

        /// <summary>
        /// The child links of each file (see VaultStore.GetFileAssociationsByIds). The store keeps
        /// links from parents to children only, and has no libraries or hidden files, so the parent
        /// and last two arguments change nothing.
        /// </summary>
        public FileAssocArray[] GetFileAssociationsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeLibraryContents, bool includeHidden)
        {
            return (FileAssocArray[])Call("GetFileAssociationsByIds", new object[] { fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeLibraryContents, includeHidden },
                store => store.GetFileAssociationsByIds(fileIds, childAssociationType, childRecurse));
        }

        /// <summary>
        /// Checks the file out to the signed-in user on the given machine; the content is fetched
        /// separately (the file manager's acquire). The comment stays with the version.
        /// </summary>
        public File CheckoutFile(long fileId, CheckoutFileOptions option, string machine, string localPath, string comment, out ByteArray downloadTicket)
        {
            object[] values = Invoke("CheckoutFile", new object[] { fileId, option, machine, localPath, comment, null }, () =>
                new object[] { Session.Use(store => store.CheckoutFile(fileId, Session.UserName, machine, localPath)), new ByteArray() });
            downloadTicket = (ByteArray)values[1];
            return (File)values[0];
        }

        #region Content transfer for the file manager

        internal File AddFile(long folderId, string localPath, string comment, FileAssocParam[] associations, BOM bom, FileClassification classification)
        {
            return (File)Call("AddFile", new object[] { folderId, localPath, comment, associations, bom, classification },
                store => store.AddFile(folderId, localPath, comment, associations, bom, classification));
        }

        internal File CheckinFile(long fileId, string comment, bool keepCheckedOut, FileAssocParam[] associations, BOM bom, bool copyBom, string newFileName, FileClassification classification, string localPath)
        {
            return (File)Call("CheckinFile", new object[] { fileId, comment, keepCheckedOut, associations, bom, copyBom, newFileName, classification, localPath },
                store => store.CheckinFile(fileId, Session.UserName, comment, keepCheckedOut, associations, bom, copyBom, newFileName, classification, localPath));
        }

        internal void DownloadFile(long fileId, string targetPath)
        {
            Call("DownloadFile", new object[] { fileId, targetPath }, store =>
            {
                store.DownloadFile(fileId, targetPath);
                return null;
            });
        }

        #endregion

        private object Call(string methodName, object[] parameters, Func<VaultStore, object> work)
        {
            return Invoke(methodName, parameters, () => new object[] { Session.Use(work) })[0];
        }
    }
}
