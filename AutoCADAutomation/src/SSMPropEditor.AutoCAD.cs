using System;
using System.IO;
using Microsoft.Win32;
using AutoCADAutomation.All_Classes;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor
    {
        /// <summary>
        /// Full path of the CAD system's console program (accoreconsole.exe) found by
        /// IsAutoCADInstalled. Empty while none has been found. clsShowSheetSetProperties runs the
        /// layout renames through this program.
        /// </summary>
        internal static string strAcCoreConsolePath = string.Empty;

        /// <summary>
        /// Looks for the console program in the install folders the CAD system records under
        /// SOFTWARE\Autodesk\AutoCAD\&lt;release&gt;\&lt;product&gt;, value AcadLocation, first in
        /// HKEY_LOCAL_MACHINE and then in HKEY_CURRENT_USER. Releases are tried newest first (for
        /// example R24.0 before R23.1). The first folder that holds accoreconsole.exe is kept in
        /// strAcCoreConsolePath and the result is true; with none, the path is cleared and the
        /// result is false.
        /// </summary>
        internal static bool IsAutoCADInstalled()
        {
            foreach (RegistryKey hive in new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                try
                {
                    using (RegistryKey acadKey = hive.OpenSubKey(@"SOFTWARE\Autodesk\AutoCAD"))
                    {
                        if (acadKey == null)
                        {
                            continue;
                        }

                        string[] releases = acadKey.GetSubKeyNames();
                        Array.Sort(releases, StringComparer.OrdinalIgnoreCase);
                        Array.Reverse(releases);

                        foreach (string release in releases)
                        {
                            using (RegistryKey releaseKey = acadKey.OpenSubKey(release))
                            {
                                if (releaseKey == null)
                                {
                                    continue;
                                }

                                foreach (string product in releaseKey.GetSubKeyNames())
                                {
                                    using (RegistryKey productKey = releaseKey.OpenSubKey(product))
                                    {
                                        string strAcadLocation = productKey?.GetValue("AcadLocation") as string;
                                        if (string.IsNullOrWhiteSpace(strAcadLocation))
                                        {
                                            continue;
                                        }

                                        string strConsole = Path.Combine(strAcadLocation.Trim(), "accoreconsole.exe");
                                        if (File.Exists(strConsole))
                                        {
                                            strAcCoreConsolePath = strConsole;
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A hive that cannot be read is skipped and the next one is tried.
                    ClsLogError.TrackAutoChart("SSMPropEditor->IsAutoCADInstalled(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                }
            }

            strAcCoreConsolePath = string.Empty;
            return false;
        }
    }
}
