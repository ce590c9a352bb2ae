// Replacement of the PDM (Vault) server: the store. A vault is a folder on this machine
// (<store root>/<server>/<vault>). Its real subfolders are the vault folders and the files in them
// hold each file's newest version. The folder .vault beside them keeps the index (.vault/index.xml:
// folders, files, versions with comment, links and BOM, check-out state) and the content of every
// version (.vault/versions/<version id>). Folders and files put into the vault folder by hand are
// taken in as version 1 at the next sign-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Microsoft.Web.Services3;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary>
    /// Unlike a Vault server, which keeps folders, files and versions in its own database and file
    /// store, this store keeps everything in one XML index and a versions folder inside the vault
    /// folder on this machine, and it checks no user rights: anyone signed in may add, check out or
    /// check in.
    /// </summary>
    internal class VaultStore
    {
        private const long RootId = 1;
        private const string DataFolder = ".vault";
        private static readonly XmlSerializer BomSerializer = new XmlSerializer(typeof(BOM));

        private readonly string m_vaultPath;
        private readonly XElement m_index;
        private bool m_changed;

        private VaultStore(string vaultPath, XElement index)
        {
            m_vaultPath = vaultPath;
            m_index = index;
        }

        /// <summary>
        /// Opens the vault's index for one piece of work, locked against other users of the same
        /// store, and writes it back when the work changed it.
        /// </summary>
        public static T Use<T>(string vaultPath, Func<VaultStore, T> work)
        {
            string dataPath = Path.Combine(vaultPath, DataFolder);
            Directory.CreateDirectory(Path.Combine(dataPath, "versions"));
            string indexPath = Path.Combine(dataPath, "index.xml");
            using (FileStream stream = OpenLocked(indexPath))
            {
                bool isNew = stream.Length == 0;
                XDocument doc;
                if (isNew)
                {
                    doc = new XDocument(new XElement("vault", new XAttribute("nextId", RootId + 1),
                        new XElement("folder", new XAttribute("id", RootId), new XAttribute("parent", 0), new XAttribute("name", "$"))));
                }
                else
                {
                    try
                    {
                        doc = XDocument.Load(stream);
                    }
                    catch (XmlException ex)
                    {
                        throw new SoapFormatException("The vault index " + indexPath + " cannot be read: " + ex.Message, ex);
                    }
                }
                VaultStore store = new VaultStore(vaultPath, doc.Root);
                store.m_changed = isNew;
                T result = work(store);
                if (store.m_changed)
                {
                    stream.SetLength(0);
                    stream.Position = 0;
                    doc.Save(stream);
                }
                return result;
            }
        }

        /// <summary>
        /// A server handles calls from many clients at once itself; this stub puts calls in turn by
        /// holding the index file open with FileShare.None. A call that cannot open it sleeps 100
        /// ms and tries again, and after 100 sleeps (about 10 seconds) the IOException is passed on
        /// to the caller.
        /// </summary>
        private static FileStream OpenLocked(string path)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException)
                {
                    if (attempt >= 100)
                    {
                        throw;
                    }
                    Thread.Sleep(100);
                }
            }
        }

        #region Folders

        public Folder GetFolderRoot()
        {
            return ToFolder(FolderElement(RootId));
        }

        public Folder GetFolderById(long folderId)
        {
            return ToFolder(FolderElement(folderId));
        }

        public Folder[] GetFoldersByParentId(long parentId, bool recurse)
        {
            FolderElement(parentId);
            List<Folder> folders = new List<Folder>();
            foreach (XElement child in ChildFolders(parentId))
            {
                folders.Add(ToFolder(child));
                if (recurse)
                {
                    folders.AddRange(GetFoldersByParentId(Id(child), true));
                }
            }
            return folders.ToArray();
        }

        public Folder[] GetFoldersByFileMasterId(long masterId)
        {
            return new Folder[] { ToFolder(FolderElement((long)MasterElement(masterId).Attribute("folder"))) };
        }

        public Folder AddFolder(string name, long parentId)
        {
            XElement parent = FolderElement(parentId);
            CheckName(name, 1078);
            if (ChildFolders(parentId).Any(f => SameName(f, name)))
            {
                throw VaultSession.Error(1011, string.Format("The folder {0}/{1} already exists.", FullName(parent), name));
            }
            Directory.CreateDirectory(Path.Combine(DiskPath(parent), name));
            XElement folder = new XElement("folder", new XAttribute("id", NewId()), new XAttribute("parent", parentId), new XAttribute("name", name));
            m_index.Add(folder);
            return ToFolder(folder);
        }

        public void UpdateFolderName(long folderId, string name)
        {
            XElement folder = FolderElement(folderId);
            CheckName(name, 1078);
            if (folderId == RootId)
            {
                throw VaultSession.Error(1000, "The root folder cannot be renamed.");
            }
            long parentId = (long)folder.Attribute("parent");
            if (ChildFolders(parentId).Any(f => f != folder && SameName(f, name)))
            {
                throw VaultSession.Error(1060, string.Format("The folder {0}/{1} already exists.", FullName(FolderElement(parentId)), name));
            }
            string oldPath = DiskPath(folder);
            string newPath = Path.Combine(Path.GetDirectoryName(oldPath), name);
            if (oldPath != newPath && Directory.Exists(oldPath))
            {
                Directory.Move(oldPath, newPath);
            }
            folder.SetAttributeValue("name", name);
            m_changed = true;
        }

        public bool GetEnforceWorkingFolder()
        {
            return !string.IsNullOrEmpty(GetRequiredWorkingFolderLocation());
        }

        /// <summary>
        /// The working folder the vault requires, set by hand in the index as
        /// &lt;vault workingFolder="..."&gt;; empty when none is required.
        /// </summary>
        public string GetRequiredWorkingFolderLocation()
        {
            return (string)m_index.Attribute("workingFolder") ?? string.Empty;
        }

        #endregion

        #region Files

        public File GetFileById(long fileId)
        {
            return ToFile(VersionElement(fileId));
        }

        public File GetLatestFileByMasterId(long masterId)
        {
            return ToFile(Latest(MasterElement(masterId)));
        }

        public File[] GetLatestFilesByFolderId(long folderId)
        {
            FolderElement(folderId);
            return m_index.Elements("file").Where(m => (long)m.Attribute("folder") == folderId).Select(m => ToFile(Latest(m))).ToArray();
        }

        /// <summary>
        /// The BOM stored with the version, or null when it was added without one.
        /// </summary>
        public BOM GetBOMByFileId(long fileId)
        {
            XElement bom = VersionElement(fileId).Element("BOM");
            if (bom == null)
            {
                return null;
            }
            using (XmlReader reader = bom.CreateReader())
            {
                return (BOM)BomSerializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// For each id, the links its version holds to child files, each child at its newest
        /// version; with childRecurse also the links of those children, and so on. A file with no
        /// links gives an entry whose FileAssocs is null. Only links to children are kept by the
        /// store, so no parent links are reported.
        /// </summary>
        public FileAssocArray[] GetFileAssociationsByIds(long[] fileIds, FileAssociationTypeEnum childAssociationType, bool childRecurse)
        {
            FileAssocArray[] result = new FileAssocArray[fileIds.Length];
            for (int i = 0; i < fileIds.Length; i++)
            {
                List<FileAssoc> assocs = new List<FileAssoc>();
                if (childAssociationType != FileAssociationTypeEnum.None)
                {
                    CollectChildren(VersionElement(fileIds[i]), childRecurse, assocs, new HashSet<long>());
                }
                result[i] = new FileAssocArray { FileAssocs = assocs.Count == 0 ? null : assocs.ToArray() };
            }
            return result;
        }

        private void CollectChildren(XElement version, bool recurse, List<FileAssoc> assocs, HashSet<long> visited)
        {
            visited.Add(MasterId(version.Parent));
            foreach (XElement link in version.Elements("assoc"))
            {
                XElement child = FindVersion((long)link.Attribute("child"));
                if (child == null)
                {
                    continue;
                }
                XElement childLatest = Latest(child.Parent);
                assocs.Add(new FileAssoc
                {
                    CldFile = ToFile(childLatest),
                    RefId = (string)link.Attribute("refId"),
                    Source = (string)link.Attribute("source"),
                    Typ = (AssociationType)Enum.Parse(typeof(AssociationType), (string)link.Attribute("type")),
                    ExpectedVaultPath = (string)link.Attribute("expectedPath")
                });
                if (recurse && !visited.Contains(MasterId(child.Parent)))
                {
                    CollectChildren(childLatest, true, assocs, visited);
                }
            }
        }

        /// <summary>
        /// Checks the file out to the user on the given machine and local folder. A repeat check-out
        /// by the same user on the same machine keeps the check-out; anyone else gets error 1021.
        /// Returns the newest version.
        /// </summary>
        public File CheckoutFile(long fileId, string userName, string machine, string localPath)
        {
            XElement master = VersionElement(fileId).Parent;
            string by = (string)master.Attribute("checkedOutBy");
            string on = (string)master.Attribute("checkedOutMachine");
            if (!string.IsNullOrEmpty(by) && (!string.Equals(by, userName, StringComparison.OrdinalIgnoreCase) || !string.Equals(on, machine, StringComparison.OrdinalIgnoreCase)))
            {
                throw VaultSession.Error(1021, string.Format("{0} is already checked out by {1} on {2}.", (string)master.Attribute("name"), by, on));
            }
            master.SetAttributeValue("checkedOutBy", userName);
            master.SetAttributeValue("checkedOutMachine", machine);
            master.SetAttributeValue("checkedOutPath", localPath);
            m_changed = true;
            return ToFile(Latest(master));
        }

        /// <summary>
        /// Adds a new file as version 1 in the folder, from the local file. A file of that name in
        /// the folder is error 1008.
        /// </summary>
        public File AddFile(long folderId, string localPath, string comment, FileAssocParam[] associations, BOM bom, FileClassification classification)
        {
            XElement folder = FolderElement(folderId);
            if (!System.IO.File.Exists(localPath))
            {
                throw VaultSession.Error(1009, "The file to add was not found: " + localPath);
            }
            string name = Path.GetFileName(localPath);
            if (m_index.Elements("file").Any(m => (long)m.Attribute("folder") == folderId && SameName(m, name)))
            {
                throw VaultSession.Error(1008, string.Format("The file {0}/{1} already exists.", FullName(folder), name));
            }
            XElement master = new XElement("file", new XAttribute("master", NewId()), new XAttribute("folder", folderId), new XAttribute("name", name));
            m_index.Add(master);
            return ToFile(AddVersion(master, localPath, comment, associations, bom, classification));
        }

        /// <summary>
        /// Checks in the local file as the next version of a file the user has checked out, with the
        /// given links and BOM (with copyBom and no BOM, the previous version's BOM is kept). A new
        /// name renames the file. Unless keepCheckedOut, the check-out ends.
        /// </summary>
        public File CheckinFile(long fileId, string userName, string comment, bool keepCheckedOut, FileAssocParam[] associations, BOM bom, bool copyBom, string newFileName, FileClassification classification, string localPath)
        {
            XElement master = VersionElement(fileId).Parent;
            string by = (string)master.Attribute("checkedOutBy");
            if (string.IsNullOrEmpty(by))
            {
                throw VaultSession.Error(1018, (string)master.Attribute("name") + " is not checked out.");
            }
            if (!string.Equals(by, userName, StringComparison.OrdinalIgnoreCase))
            {
                throw VaultSession.Error(1019, string.Format("{0} is checked out by {1}.", (string)master.Attribute("name"), by));
            }
            if (!System.IO.File.Exists(localPath))
            {
                throw VaultSession.Error(1005, "The file to check in was not found: " + localPath);
            }
            if (bom == null && copyBom)
            {
                bom = GetBOMByFileId(Id(Latest(master)));
            }
            if (!string.IsNullOrEmpty(newFileName) && !SameName(master, newFileName))
            {
                RenameFile(master, newFileName);
            }
            XElement version = AddVersion(master, localPath, comment, associations, bom, classification);
            if (!keepCheckedOut)
            {
                master.SetAttributeValue("checkedOutBy", null);
                master.SetAttributeValue("checkedOutMachine", null);
                master.SetAttributeValue("checkedOutPath", null);
            }
            return ToFile(version);
        }

        /// <summary>
        /// Copies the content of a version to the target file, replacing what is there.
        /// </summary>
        public void DownloadFile(long fileId, string targetPath)
        {
            // A server sends file content over the wire to the client. Here the store runs in the
            // same process, so it copies the version's stored content straight to targetPath. It
            // first clears a read-only flag on a file already there, and it leaves the copy
            // writable.
            string source = VersionContentPath(Id(VersionElement(fileId)));
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            if (System.IO.File.Exists(targetPath))
            {
                System.IO.File.SetAttributes(targetPath, FileAttributes.Normal);
            }
            System.IO.File.Copy(source, targetPath, true);
            System.IO.File.SetAttributes(targetPath, FileAttributes.Normal);
        }

        /// <summary>
        /// Takes in the folders and files found in the vault folder that the index does not hold yet.
        /// </summary>
        public bool SyncWithDisk()
        {
            SyncFolder(FolderElement(RootId));
            return true;
        }

        private void SyncFolder(XElement folder)
        {
            long folderId = Id(folder);
            string path = DiskPath(folder);
            foreach (string subPath in Directory.GetDirectories(path).OrderBy(p => p, StringComparer.Ordinal))
            {
                string name = Path.GetFileName(subPath);
                if (folderId == RootId && name == DataFolder)
                {
                    continue;
                }
                XElement child = ChildFolders(folderId).FirstOrDefault(f => SameName(f, name));
                if (child == null)
                {
                    child = new XElement("folder", new XAttribute("id", NewId()), new XAttribute("parent", folderId), new XAttribute("name", name));
                    m_index.Add(child);
                }
                SyncFolder(child);
            }
            foreach (string filePath in Directory.GetFiles(path).OrderBy(p => p, StringComparer.Ordinal))
            {
                string name = Path.GetFileName(filePath);
                if (!m_index.Elements("file").Any(m => (long)m.Attribute("folder") == folderId && SameName(m, name)))
                {
                    XElement master = new XElement("file", new XAttribute("master", NewId()), new XAttribute("folder", folderId), new XAttribute("name", name));
                    m_index.Add(master);
                    AddVersion(master, filePath, string.Empty, null, null, FileClassification.None);
                }
            }
        }

        private XElement AddVersion(XElement master, string localPath, string comment, FileAssocParam[] associations, BOM bom, FileClassification classification)
        {
            XElement previous = master.Elements("version").LastOrDefault();
            long id = NewId();
            XElement version = new XElement("version",
                new XAttribute("id", id),
                new XAttribute("num", previous == null ? 1 : (int)previous.Attribute("num") + 1),
                new XAttribute("comment", comment ?? string.Empty),
                new XAttribute("class", classification));
            if (associations != null)
            {
                foreach (FileAssocParam link in associations.Where(a => a != null))
                {
                    if (FindVersion(link.CldFileId) == null)
                    {
                        throw VaultSession.Error(1003, string.Format("The linked file id {0} is not in the vault.", link.CldFileId));
                    }
                    version.Add(new XElement("assoc",
                        new XAttribute("child", link.CldFileId),
                        new XAttribute("refId", link.RefId ?? string.Empty),
                        new XAttribute("source", link.Source ?? string.Empty),
                        new XAttribute("type", link.Typ),
                        new XAttribute("expectedPath", link.ExpectedVaultPath ?? string.Empty)));
                }
            }
            if (bom != null)
            {
                XDocument bomDoc = new XDocument();
                using (XmlWriter writer = bomDoc.CreateWriter())
                {
                    BomSerializer.Serialize(writer, bom);
                }
                version.Add(bomDoc.Root);
            }

            string content = VersionContentPath(id);
            System.IO.File.Copy(localPath, content, true);
            System.IO.File.SetAttributes(content, FileAttributes.Normal);
            string treePath = Path.Combine(DiskPath(FolderElement((long)master.Attribute("folder"))), (string)master.Attribute("name"));
            if (!string.Equals(Path.GetFullPath(treePath), Path.GetFullPath(localPath), StringComparison.Ordinal))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(treePath));
                if (System.IO.File.Exists(treePath))
                {
                    System.IO.File.SetAttributes(treePath, FileAttributes.Normal);
                }
                System.IO.File.Copy(content, treePath, true);
            }
            master.Add(version);
            m_changed = true;
            return version;
        }

        private void RenameFile(XElement master, string newFileName)
        {
            CheckName(newFileName, 1009);
            long folderId = (long)master.Attribute("folder");
            if (m_index.Elements("file").Any(m => m != master && (long)m.Attribute("folder") == folderId && SameName(m, newFileName)))
            {
                throw VaultSession.Error(1008, string.Format("The file {0}/{1} already exists.", FullName(FolderElement(folderId)), newFileName));
            }
            string folderPath = DiskPath(FolderElement(folderId));
            string oldPath = Path.Combine(folderPath, (string)master.Attribute("name"));
            if (System.IO.File.Exists(oldPath))
            {
                System.IO.File.Move(oldPath, Path.Combine(folderPath, newFileName));
            }
            master.SetAttributeValue("name", newFileName);
        }

        #endregion

        #region Index helpers

        private long NewId()
        {
            long id = (long)m_index.Attribute("nextId");
            m_index.SetAttributeValue("nextId", id + 1);
            m_changed = true;
            return id;
        }

        private static long Id(XElement element)
        {
            return (long)element.Attribute("id");
        }

        private static long MasterId(XElement master)
        {
            return (long)master.Attribute("master");
        }

        private static bool SameName(XElement element, string name)
        {
            return string.Equals((string)element.Attribute("name"), name, StringComparison.OrdinalIgnoreCase);
        }

        private static void CheckName(string name, int errorCode)
        {
            if (string.IsNullOrEmpty(name) || name.Trim() != name || name == "." || name == ".." || name == DataFolder || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOfAny(new[] { '/', '\\', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
            {
                throw VaultSession.Error(errorCode, string.Format("'{0}' is not a valid name.", name));
            }
        }

        private XElement FolderElement(long folderId)
        {
            XElement folder = m_index.Elements("folder").FirstOrDefault(f => Id(f) == folderId);
            if (folder == null)
            {
                throw VaultSession.Error(1000, string.Format("The folder id {0} is not in the vault.", folderId));
            }
            return folder;
        }

        private IEnumerable<XElement> ChildFolders(long parentId)
        {
            return m_index.Elements("folder").Where(f => (long)f.Attribute("parent") == parentId && Id(f) != RootId);
        }

        private XElement MasterElement(long masterId)
        {
            XElement master = m_index.Elements("file").FirstOrDefault(m => MasterId(m) == masterId);
            if (master == null)
            {
                throw VaultSession.Error(1013, string.Format("The file master id {0} is not in the vault.", masterId));
            }
            return master;
        }

        private XElement FindVersion(long fileId)
        {
            return m_index.Elements("file").Elements("version").FirstOrDefault(v => Id(v) == fileId);
        }

        private XElement VersionElement(long fileId)
        {
            XElement version = FindVersion(fileId);
            if (version == null)
            {
                throw VaultSession.Error(1003, string.Format("The file id {0} is not in the vault.", fileId));
            }
            return version;
        }

        private static XElement Latest(XElement master)
        {
            return master.Elements("version").Last();
        }

        private string FullName(XElement folder)
        {
            if (Id(folder) == RootId)
            {
                return "$";
            }
            return FullName(FolderElement((long)folder.Attribute("parent"))) + "/" + (string)folder.Attribute("name");
        }

        private string DiskPath(XElement folder)
        {
            if (Id(folder) == RootId)
            {
                return m_vaultPath;
            }
            return Path.Combine(DiskPath(FolderElement((long)folder.Attribute("parent"))), (string)folder.Attribute("name"));
        }

        private string VersionContentPath(long fileId)
        {
            return Path.Combine(Path.Combine(Path.Combine(m_vaultPath, DataFolder), "versions"), fileId.ToString());
        }

        private Folder ToFolder(XElement folder)
        {
            return new Folder { Id = Id(folder), Name = (string)folder.Attribute("name"), FullName = FullName(folder) };
        }

        private File ToFile(XElement version)
        {
            XElement master = version.Parent;
            return new File
            {
                Id = Id(version),
                MasterId = MasterId(master),
                Name = (string)master.Attribute("name"),
                VerNum = (int)version.Attribute("num"),
                MaxCkInVerNum = (int)Latest(master).Attribute("num"),
                CheckedOut = !string.IsNullOrEmpty((string)master.Attribute("checkedOutBy")),
                Comm = (string)version.Attribute("comment"),
                FileClass = (FileClassification)Enum.Parse(typeof(FileClassification), (string)version.Attribute("class"))
            };
        }

        #endregion
    }
}
