// Stand-in for the PDM (Vault) server's client library Autodesk.DataManagement.Client.Framework:
// what to acquire (check out and/or download) and how, the results, and the interactive variant.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    public class AcquireFilesSettings
    {
        [Flags]
        public enum AcquisitionOption
        {
            Download = 1,
            Checkout = 2
        }

        public class AcquireFileResolutionOptions
        {
            /// <summary>
            /// What to do with a local file that is in the way. The store's downloads always
            /// replace it, which is ForceOverwriteAll.
            /// </summary>
            public enum OverwriteOptions
            {
                ForceOverwriteAll
            }

            public OverwriteOptions OverwriteOption { get; set; }
        }

        public class RelationshipGatheringOptions
        {
            internal RelationshipGatheringOptions()
            {
                FileRelationshipSettings = new FileRelationshipGatheringSettings();
            }

            public FileRelationshipGatheringSettings FileRelationshipSettings { get; private set; }
        }

        /// <summary>
        /// Whether the files a file links to are acquired with it (IncludeChildren), and their
        /// children in turn (RecurseChildren).
        /// </summary>
        public class FileRelationshipGatheringSettings
        {
            internal FileRelationshipGatheringSettings()
            {
                VersionGatheringOption = VersionGatheringOption.Latest;
            }

            public bool IncludeChildren { get; set; }
            public bool RecurseChildren { get; set; }
            public VersionGatheringOption VersionGatheringOption { get; set; }
        }

        internal class Entry
        {
            public FileIteration File;
            public AcquisitionOption? Option;
        }

        /// <summary>
        /// With mirrorVaultFolders, a related file in another vault folder goes to the local folder
        /// that stands in the same place relative to LocalPath as its vault folder stands to the
        /// first file's vault folder; without it, every file goes straight into LocalPath.
        /// </summary>
        public AcquireFilesSettings(Connection connection, bool mirrorVaultFolders)
        {
            Connection = connection;
            MirrorVaultFolders = mirrorVaultFolders;
            DefaultAcquisitionOption = AcquisitionOption.Download;
            OptionsResolution = new AcquireFileResolutionOptions();
            OptionsRelationshipGathering = new RelationshipGatheringOptions();
            Entries = new List<Entry>();
        }

        internal Connection Connection { get; private set; }
        internal bool MirrorVaultFolders { get; private set; }
        internal List<Entry> Entries { get; private set; }

        /// <summary>
        /// The local folder the acquired files go to.
        /// </summary>
        public FolderPathAbsolute LocalPath { get; set; }

        /// <summary>
        /// Used for files added without an option of their own, read when the files are acquired.
        /// </summary>
        public AcquisitionOption DefaultAcquisitionOption { get; set; }

        public AcquireFileResolutionOptions OptionsResolution { get; private set; }

        public RelationshipGatheringOptions OptionsRelationshipGathering { get; private set; }

        public void AddFileToAcquire(FileIteration file, AcquisitionOption option)
        {
            Entries.Add(new Entry { File = file, Option = option });
        }

        public void AddEntityToAcquire(FileIteration file)
        {
            Entries.Add(new Entry { File = file, Option = null });
        }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    /// <summary>
    /// Returned by an acquire; the program reads nothing from it. Failures are thrown.
    /// </summary>
    public class AcquireFilesResults
    {
        internal AcquireFilesResults()
        {
        }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings
{
    /// <summary>
    /// An acquire that asks the user where the files go (see Forms.Library.AcquireFiles).
    /// </summary>
    public class InteractiveAcquireFileSettings : AcquireFilesSettings
    {
        public InteractiveAcquireFileSettings(Connection connection, IntPtr parentWindowHandle, string title, bool mirrorVaultFolders)
            : base(connection, mirrorVaultFolders)
        {
            ParentWindowHandle = parentWindowHandle;
            Title = title;
        }

        internal IntPtr ParentWindowHandle { get; private set; }
        internal string Title { get; private set; }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms
{
    using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;

    public static class Library
    {
        /// <summary>
        /// Asks for the local folder (a folder dialog titled with the settings' title, over the
        /// parent window), then acquires the files there. Returns null when the user cancels.
        /// </summary>
        public static AcquireFilesResults AcquireFiles(InteractiveAcquireFileSettings settings)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = settings.Title;
                if (dialog.ShowDialog(Control.FromHandle(settings.ParentWindowHandle)) != DialogResult.OK)
                {
                    return null;
                }
                settings.LocalPath = new FolderPathAbsolute(dialog.SelectedPath);
            }
            return settings.Connection.FileManager.AcquireFiles(settings);
        }
    }
}
