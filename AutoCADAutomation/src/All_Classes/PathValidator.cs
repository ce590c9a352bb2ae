/*
 * Tells whether a path names an existing file or folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;

namespace AutoCADAutomation.All_Classes
{
    internal static class PathValidator
    {
        /// <summary>
        /// Read once when the class is first used; the ?. leaves it null if the resource has no
        /// such entry.
        /// </summary>
        static string strVaries = SSMPropEditor.m_ResourceManager.GetString("varies")?.Trim();

        public static bool IsValidExistingPath(string fullPath)
        {
            if (string.IsNullOrWhiteSpace(fullPath))
                return false;

            // Block invalid chars and wildcards
            if (fullPath.Contains("*") || fullPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;

            // Either a file or a folder counts; an exception here gives false.
            try
            {
                bool fileExists = File.Exists(fullPath);
                bool folderExists = Directory.Exists(fullPath);
                return fileExists || folderExists;
            }
            catch
            {
                return false;
            }
        }
    }
}
