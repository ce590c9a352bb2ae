/*
 * Builds window titles by appending the application's product version to a caller's base title
 * and, for the file variant, a path. A per-user registry flag decides whether that path appears in
 * full or as just its file name.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using System.IO;

namespace AutoCADAutomation.All_Classes
{
    public static class TitleHelper
    {
        /// <summary>
        /// Gets just the app version with Major.Minor.Build
        /// </summary>
        public static string GetAppVersion()
        {
            var version = new Version(Application.ProductVersion);
            if (version.Build != 0)
            {
                return $" {version.Major}.{version.Minor}.{version.Build}";
            }
            else
            {
                return $" {version.Major}.{version.Minor}";
            }
        }

        public static string GetFormattedTitle(string baseTitle, string filePath)
        {
            string versionString = TitleHelper.GetAppVersion();
            bool value = false;
            string tempFilePath;
            // A missing key leaves value false, so only the file name is shown.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor"))
            {
                if (key != null)
                {
                    value = Convert.ToBoolean(key.GetValue("bSheetSetpath", false).ToString());
                }
            }
            if (value)
            {
                tempFilePath = filePath;
            }
            else
            {
                tempFilePath = Path.GetFileName(filePath);
            }
            // For example, "Editor", " 1.2" and a path ending in set.dst give "Editor 1.2
            // set.dst" when the flag is off.
            string result = $"{baseTitle}{versionString}   {tempFilePath}";
            return result;
        }

        public static string GetBaseTitle(string baseTitle)
        {
            string versionString = TitleHelper.GetAppVersion();
            return $"{baseTitle}{versionString}";
        }
    }
}
