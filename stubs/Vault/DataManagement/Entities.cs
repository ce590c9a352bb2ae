// Stand-in for the PDM (Vault) server's client library Autodesk.DataManagement.Client.Framework:
// the file and folder entities that wrap the web-service data classes.
using System;
using WS = Autodesk.Connectivity.WebServices;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency
{
    /// <summary>
    /// Which version of related files an acquire takes. The store answers links with each child's
    /// newest version, which is what Latest asks for.
    /// </summary>
    public enum VersionGatheringOption
    {
        Latest
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

    /// <summary>
    /// One version of a vault file, as the server last described it.
    /// </summary>
    public class FileIteration
    {
        public FileIteration(Connection connection, WS.File file)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }
            File = file;
        }

        public FileIteration(Connection connection, FileIteration fileIteration)
            : this(connection, fileIteration == null ? null : fileIteration.File)
        {
        }

        internal WS.File File { get; private set; }

        public long EntityIterationId
        {
            get { return File.Id; }
        }

        public string EntityName
        {
            get { return File.Name; }
        }

        public string Comment
        {
            get { return File.Comm; }
        }

        public bool IsCheckedOut
        {
            get { return File.CheckedOut; }
        }

        /// <summary>
        /// True when no version was checked in after this one.
        /// </summary>
        public bool IsLatestVersion
        {
            get { return File.VerNum >= File.MaxCkInVerNum; }
        }

        /// <summary>
        /// The web-service file of this version, so that what AddFile and CheckinFile return can be
        /// used where the program keeps web-service files.
        /// </summary>
        public static implicit operator WS.File(FileIteration fileIteration)
        {
            return fileIteration == null ? null : fileIteration.File;
        }
    }

    public class Folder
    {
        public Folder(Connection connection, WS.Folder folder)
        {
            if (folder == null)
            {
                throw new ArgumentNullException("folder");
            }
            WebServiceFolder = folder;
        }

        internal WS.Folder WebServiceFolder { get; private set; }
    }
}
