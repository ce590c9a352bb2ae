// Stand-in for the PDM (Vault) server's client library Autodesk.DataManagement.Client.Framework:
// local file and folder paths.
using System.IO;

namespace Autodesk.DataManagement.Client.Framework.Currency
{
    public class FilePathAbsolute
    {
        public FilePathAbsolute(FileInfo file)
        {
            FullPath = file.FullName;
        }

        internal string FullPath { get; private set; }
    }

    public class FolderPathAbsolute
    {
        public FolderPathAbsolute(string path)
        {
            FullPath = path;
        }

        internal string FullPath { get; private set; }
    }
}
