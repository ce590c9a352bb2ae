// Stand-in for the PDM (Vault) server's client library Autodesk.DataManagement.Client.Framework:
// the file manager, which checks files out and downloads them (acquire), checks them in and adds new
// ones, moving the content to and from the store through the document service.
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using VaultConnection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;
using WS = Autodesk.Connectivity.WebServices;

namespace Autodesk.DataManagement.Client.Framework.Vault.Services.Connection
{
    public interface IFileManager
    {
        AcquireFilesResults AcquireFiles(AcquireFilesSettings settings);

        FileIteration CheckinFile(FileIteration fileIteration, string comment, bool keepCheckedOut, FileAssocParam[] associations, BOM bom, bool copyBom, string newFileName, FileClassification fileClassification, bool hidden, FilePathAbsolute filePath);

        FileIteration AddFile(Vault.Currency.Entities.Folder parent, string comment, FileAssocParam[] associations, BOM bom, FileClassification fileClassification, bool hidden, FilePathAbsolute filePath);
    }

    internal class FileManager : IFileManager
    {
        private static readonly char[] Separators = { '\\', '/' };
        private readonly VaultConnection m_connection;

        public FileManager(VaultConnection connection)
        {
            m_connection = connection;
        }

        private DocumentService Documents
        {
            get { return m_connection.WebServiceManager.DocumentService; }
        }

        /// <summary>
        /// For each file added to the settings: checks it out when asked (which moves to its newest
        /// version), downloads it into the local folder when asked, then does the same for the files
        /// it links to when the relationship settings ask for them. Each file is taken once.
        /// </summary>
        public AcquireFilesResults AcquireFiles(AcquireFilesSettings settings)
        {
            if (settings.LocalPath == null)
            {
                throw new ArgumentException("The settings name no local folder (LocalPath).");
            }
            HashSet<long> acquired = new HashSet<long>();
            foreach (AcquireFilesSettings.Entry entry in settings.Entries)
            {
                WS.File file = entry.File;
                string topVaultFolder = Documents.GetFoldersByFileMasterId(file.MasterId)[0].FullName;
                Acquire(settings, file, entry.Option ?? settings.DefaultAcquisitionOption, topVaultFolder, true, acquired);
            }
            return new AcquireFilesResults();
        }

        private void Acquire(AcquireFilesSettings settings, WS.File file, AcquireFilesSettings.AcquisitionOption option, string topVaultFolder, bool withChildren, HashSet<long> acquired)
        {
            if (!acquired.Add(file.MasterId))
            {
                return;
            }
            string localFolder = settings.LocalPath.FullPath;
            if (settings.MirrorVaultFolders)
            {
                localFolder = MirrorFolder(Documents.GetFoldersByFileMasterId(file.MasterId)[0].FullName, topVaultFolder, localFolder);
            }
            if ((option & AcquireFilesSettings.AcquisitionOption.Checkout) != 0)
            {
                ByteArray ticket;
                file = Documents.CheckoutFile(file.Id, CheckoutFileOptions.Master, Environment.MachineName, localFolder, file.Comm, out ticket);
            }
            if ((option & AcquireFilesSettings.AcquisitionOption.Download) != 0)
            {
                Documents.DownloadFile(file.Id, Path.Combine(localFolder, file.Name));
            }

            AcquireFilesSettings.FileRelationshipGatheringSettings relations = settings.OptionsRelationshipGathering.FileRelationshipSettings;
            if (!withChildren || !relations.IncludeChildren)
            {
                return;
            }
            // The store answers each link with the child's newest version (VersionGatheringOption.Latest).
            FileAssocArray links = Documents.GetFileAssociationsByIds(new long[] { file.Id }, FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, false, false)[0];
            if (links == null || links.FileAssocs == null)
            {
                return;
            }
            foreach (FileAssoc link in links.FileAssocs)
            {
                Acquire(settings, link.CldFile, option, topVaultFolder, relations.RecurseChildren, acquired);
            }
        }

        /// <summary>
        /// The local folder for a vault folder, placed relative to topLocalFolder as the vault folder
        /// is to topVaultFolder. For example "$/P/Set" with top "$/P/Set/Sub" at "C:\W\P\Set\Sub" gives
        /// "C:\W\P\Set".
        /// </summary>
        private static string MirrorFolder(string vaultFolder, string topVaultFolder, string topLocalFolder)
        {
            string[] top = topVaultFolder.Split('/');
            string[] target = vaultFolder.Split('/');
            int common = 0;
            while (common < top.Length && common < target.Length && string.Equals(top[common], target[common], StringComparison.OrdinalIgnoreCase))
            {
                common++;
            }
            string local = topLocalFolder.TrimEnd(Separators);
            for (int i = common; i < top.Length && local.LastIndexOfAny(Separators) > 0; i++)
            {
                local = local.Substring(0, local.LastIndexOfAny(Separators));
            }
            for (int i = common; i < target.Length; i++)
            {
                local = Path.Combine(local, target[i]);
            }
            return local;
        }

        /// <summary>
        /// Checks the local file in as the next version of the file. The store has no hidden files,
        /// so hidden changes nothing.
        /// </summary>
        public FileIteration CheckinFile(FileIteration fileIteration, string comment, bool keepCheckedOut, FileAssocParam[] associations, BOM bom, bool copyBom, string newFileName, FileClassification fileClassification, bool hidden, FilePathAbsolute filePath)
        {
            WS.File file = Documents.CheckinFile(fileIteration.File.Id, comment, keepCheckedOut, associations, bom, copyBom, newFileName, fileClassification, filePath.FullPath);
            return new FileIteration(m_connection, file);
        }

        /// <summary>
        /// Adds the local file, under its own name, to the vault folder as version 1. The store has
        /// no hidden files, so hidden changes nothing.
        /// </summary>
        public FileIteration AddFile(Vault.Currency.Entities.Folder parent, string comment, FileAssocParam[] associations, BOM bom, FileClassification fileClassification, bool hidden, FilePathAbsolute filePath)
        {
            WS.File file = Documents.AddFile(parent.WebServiceFolder.Id, filePath.FullPath, comment, associations, bom, fileClassification);
            return new FileIteration(m_connection, file);
        }
    }
}
