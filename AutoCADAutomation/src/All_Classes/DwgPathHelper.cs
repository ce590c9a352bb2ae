using System;
using System.IO;

namespace AutoCADAutomation.All_Classes
{
    /// <summary>
    /// Central helper class for all DWG path normalization and validation.
    /// This ensures SSMPropEditor solely builds correct full local paths for AutoCAD
    /// without introducing dependencies on Vault application logic.
    /// </summary>
    public static class DwgPathHelper
    {
        /// <summary>
        /// Combines a base path and a file name so that the base path always behaves
        /// as a directory, while preserving rooted filenames (e.g. C:\Dwgs\file.dwg).
        /// </summary>
        public static string SafeCombine(string basePath, string fileName)
        {
            // Builds the full drawing path, keeping a rooted fileName as is and otherwise placing
            // its file name in basePath's folder.
            if (string.IsNullOrWhiteSpace(fileName))
                return CleanDwgPath(basePath);

            // Any folder part of a relative fileName is discarded; only the file name is joined.
            var strfilename = Path.GetFileName(fileName);

            // If the sheet name is rooted -> keep it as-is
            // ex: C:\Drawings\A-01.dwg
            if (Path.IsPathRooted(fileName))
                return CleanDwgPath(fileName);

            // If basePath is empty -> no directory context
            if (string.IsNullOrWhiteSpace(basePath))
                return strfilename;

            // If basePath looks like a file (has an extension) -> use its directory
            if (Path.HasExtension(basePath))
                basePath = Path.GetDirectoryName(basePath);

            // If directory is still empty -> return the file name only
            if (string.IsNullOrWhiteSpace(basePath))
                return strfilename;


            // Combine directory and file name
            return Path.Combine(basePath, strfilename);
        }

        /// <summary>
        /// Removes any leftover suffix such as "-DWG -Gen R04" or "|DWG|Gen R04"
        /// and ensures the path ends exactly at ".dwg".
        /// </summary>
        public static string CleanDwgPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return path;

            // Cuts at the first ".dwg", so "C:\x.dwg.bak\a.dwg" becomes "C:\x.dwg".
            int index = path.IndexOf(".dwg", StringComparison.OrdinalIgnoreCase);
            if (index >= 0)
                return path.Substring(0, index + 4);  // ".dwg".Length = 4

            return path;
        }

        /// <summary>
        /// Ensures the file path has a single separator before the file name and no trailing junk.
        /// </summary>
        public static string Normalize(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return path;

            path = CleanDwgPath(path);

            // Find the last separator
            int idx = Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));

            if (idx < 0)
                return path;

            string dir = path.Substring(0, idx);
            string file = path.Substring(idx + 1);

            // If the path holds any "/", that separator is used before the file name, even in a
            // mostly backslash path.
            return dir + (path.Contains("/") ? '/' : '\\') + file;
        }
    }
}
