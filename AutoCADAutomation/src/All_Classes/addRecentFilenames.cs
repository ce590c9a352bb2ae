/*
 * Keeps lists of recently used sheet set (.dst) files under the current user's registry hive and
 * shows them on DotNetBar buttons. LoadRecentSheetSets reads the RecentDocPath key, rewrites it
 * and labels the buttons. UpdateRecentSheetSet moves one path to the front of that key, keeping
 * nine. UpdateRecentDSTFiles records a file in RecentDocuments and RecentDocPath, keeps a numbered
 * list of up to nine names in RecButtonNames, and hands that list to UpdateRecentDSTButtons. The
 * methods share these key paths and value-name conventions rather than any field.
 */
using DevComponents.DotNetBar;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AutoCADAutomation.All_Classes
{
    public class addRecentFilenames
    {        
        public static void LoadRecentSheetSets(ButtonX[] recentButtons)
        {
            // Opened for writing so values can be rewritten; OpenSubKey gives null when the key
            // does not exist, and this method does not create it.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RecentDocPath", true);

            // Disable all buttons first
            foreach (var btn in recentButtons)
            {
                // Clearing first means that with no key, or fewer paths than buttons, the extra
                // buttons stay blank and disabled.
                btn.Text = string.Empty;
                btn.Enabled = false;
            }

            if (regKey != null)
            {
                try
                {
                    var names = regKey.GetValueNames();

                    // Normalize values — some stored without .dst extension
                    var paths = new List<string>();
                    foreach (var name in names)
                    {
                        var value = regKey.GetValue(name)?.ToString();
                        if (string.IsNullOrEmpty(value)) continue;

                        // Normalize: ensure .dst extension
                        if (!value.EndsWith(".dst", StringComparison.OrdinalIgnoreCase))
                            value = System.IO.Path.ChangeExtension(value, ".dst");

                        // Any other extension was replaced as well: C:\Sets\Plan becomes
                        // C:\Sets\Plan.dst, and Plan.dws becomes Plan.dst.
                        paths.Add(value);
                    }

                    // Clear and re-write with normalized keys
                    foreach (var name in names)
                    {
                        // Every old value is deleted before rewriting, and a failed delete or
                        // write is skipped so the rest still run.
                        try { regKey.DeleteValue(name); } catch (Exception) { }
                    }

                    regKey.Flush();

                    for (int i = 0; i < paths.Count; i++)
                    {
                        var path = paths[i];
                        var friendlyName = System.IO.Path.GetFileName(path);
                        // The value name is the file name, as the button click and
                        // UpdateRecentDSTFiles name it, so two paths with the same file name in
                        // different folders collapse into one value, the later one winning.
                        try { regKey.SetValue(friendlyName, path); } catch (Exception) { }
                    }

                    regKey.Flush();

                    // Populate buttons
                    for (int i = 0; i < paths.Count && i < recentButtons.Length; i++)
                    {
                        var path = paths[i];
                        var displayName = System.IO.Path.GetFileName(path);
                        // Button i, counting from 0, shows the number i+1 and the file name, with
                        // the full path as tooltip.
                        recentButtons[i].Text = $"{i + 1}. {displayName}";
                        recentButtons[i].Enabled = true;
                        recentButtons[i].Tooltip = path;
                    }
                }
                finally
                {
                    regKey.Close();
                }
            }
        }

        public static void UpdateRecentSheetSet(string filePath)
        {
            // CreateSubKey opens the key, or creates it when missing.
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RecentDocPath");

            // Read existing paths
            var existingValues = new List<string>();
            foreach (var name in regKey.GetValueNames())
            {
                var value = regKey.GetValue(name)?.ToString();
                if (!string.IsNullOrEmpty(value))
                    existingValues.Add(value);
            }

            // Remove duplicate case-insensitively
            existingValues.RemoveAll(f => f.Equals(filePath, StringComparison.OrdinalIgnoreCase));

            // Insert new path at top
            existingValues.Insert(0, filePath);

            // Keep only 9 entries
            if (existingValues.Count > 9)
                existingValues = existingValues.GetRange(0, 9);

            // Clear all registry values
            foreach (var name in regKey.GetValueNames())
                regKey.DeleteValue(name, throwOnMissingValue: false);

            // Re-write with normalized keys
            foreach (var path in existingValues)
            {
                // Values are named by the file name without extension, so C:\Sets\Plan.dst becomes
                // Plan, and paths sharing that name keep only the last one written.
                string friendlyName = System.IO.Path.GetFileNameWithoutExtension(path);
                regKey.SetValue(friendlyName, path);
            }

            regKey.Close();
        }        

        public static void UpdateRecentDSTFiles(string fileName, string fullPath, ButtonX[] buttons)
        {
            // Create or open registry subkeys for storing recent documents
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RecentDocuments");
            // RecentDocuments maps the file name to itself, and RecentDocPath maps it to the full
            // path with a .dst extension.
            RegistryKey regKeyDSTPath = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RecentDocPath");
            RegistryKey regKeyRecBtnName = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RecButtonNames");

            // Get existing values
            List<string> existingValues = regKey.GetValueNames()
                .Select(n => n.EndsWith(".dst", StringComparison.OrdinalIgnoreCase) ? n : n + ".dst")
                .ToList();

            // Remove fileName if it already exists (case-sensitive comparison)
            if (existingValues.Contains(fileName))
            {
                regKey.DeleteValue(fileName, throwOnMissingValue: false);
                regKeyDSTPath.DeleteValue(fileName, throwOnMissingValue: false);
                existingValues.Remove(fileName);
            }

            // Insert fileName at the top
            existingValues.Insert(0, fileName);

            // Save updated values
            regKey.SetValue(fileName, fileName);
            regKeyDSTPath.SetValue(fileName, Path.ChangeExtension(fullPath, ".dst"));

            // Handle recent button names
            List<string> buttonFiles = new List<string>();

            // Read last 9 stored names
            for (int i = 1; i <= 9; i++)
            {
                string prevName = regKeyRecBtnName.GetValue(i.ToString())?.ToString();
                // Missing numbers are skipped, so gaps in 1 to 9 close up when the list is
                // rewritten.
                if (prevName != null)
                {
                    // Stored entries read like 3. Plan.dst; the text after the first dot, trimmed,
                    // gives Plan.dst, and an entry with no dot is kept whole.
                    string file = prevName.Substring(prevName.IndexOf('.') + 1).Trim();
                    buttonFiles.Add(file);
                }
            }

            // Insert at top and limit to 9
            buttonFiles.RemoveAll(f => f.Equals(fileName, StringComparison.OrdinalIgnoreCase));
            buttonFiles.Insert(0, fileName);
            if (buttonFiles.Count > 9)
                buttonFiles = buttonFiles.Take(9).ToList();

            // Update registry
            for (int i = 1; i <= 9; i++)
                regKeyRecBtnName.DeleteValue(i.ToString(), throwOnMissingValue: false);

            for (int i = 0; i < buttonFiles.Count; i++)
            {
                string display = $"{i + 1}. {buttonFiles[i]}";
                // Numbers are rewritten from 1 with no gaps, after all nine old numbers were
                // removed.
                regKeyRecBtnName.SetValue((i + 1).ToString(), display);
            }

            // Refresh buttons
            UpdateRecentDSTButtons(buttonFiles.Take(9).ToList(), buttons);
        }

        public static void UpdateRecentDSTButtons(List<string> buttonFiles, ButtonX[] buttons)
        {
            // Update buttons on UI thread
            for (int i = 0; i < buttons.Length; i++)
            {
                int index = i; // capture for lambda
                // Invoke runs the update on the button's UI thread and waits for it. Only Text
                // changes, so Enabled and Tooltip stay as they were set before.
                if (buttons[index].InvokeRequired)
                {
                    buttons[index].Invoke((Action)(() =>
                    {
                        // Buttons past the end of the list get empty text.
                        buttons[index].Text = index < buttonFiles.Count
                            ? $"&{(index + 1)}. {buttonFiles[index]}"
                            : "";
                    }));
                }
                else
                {
                    buttons[index].Text = index < buttonFiles.Count
                        ? $"&{(index + 1)}. {buttonFiles[index]}"
                        : "";
                }
            }
        }
    }
}
