/*
 * Keeps the drawing files on disk in step with sheet file names edited in the grid, and rolls the
 * XML back when a rename does not happen. ChangeFileName walks objFileNameInfo. For each item
 * marked PathChanged it finds the first candidate path that exists, asks once whether files should
 * be renamed, copies the file into a DST temp folder, then moves the .dwg and its same-named .xml
 * to the new name. If the target already exists and the user agrees, the file there is moved aside
 * under a numbered -SSMPropEditor- name and deleted after the loop. When an overwrite is declined,
 * a move throws, or renaming is off for a saved edit, RestoreFileName rewrites that sheet's
 * file-name AcSmProp entries in Doc back to the old name, using shared form state (Doc,
 * gridControl1, PrevGridValue, m_ResourceManager and the bSave, bCheck and bIsImported flags).
 */
using Autodesk.Connectivity.WebServicesTools;
using AutoCADAutomation.All_Classes;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xceed.Grid;
using Xceed.Grid.Reporting;
using Xceed.Grid.Persistence;
using Xceed.Schema.Tools;
using Grid = Xceed.Grid.GridControl;
using Xceed.Grid.Editors;
using Autodesk.Connectivity.WebServices;
using Microsoft.Win32;
using System.Resources;
using System.Runtime.CompilerServices;
using File = System.IO.File;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Restores the name of the file according to its sheetNumber
        /// </summary>
        private void RestoreFileName(clsFileNameInfo objFileNameInfo1)
        {
            // The whole walk sits in one try, so any exception stops it part-way and is reported
            // and logged, but not rethrown. One example is a matching AcSmSheet without an ID
            // attribute, or an AcSmProp without propname, where Attributes[...] yields null and
            // .Value throws. Edits already made to Doc stay in place, and the caller continues as
            // if the restore had finished.
            try
            {
                // strPath is reassigned in each property branch before it is read, so no value
                // leaks from one AcSmProp to the next. strPropName only holds the resource text
                // used as the grid property name for GetPropertyValue.
                string strPath = string.Empty, strPropName = string.Empty;
                // OrignalFileName is the name the sheet had before the edit. Restoring means
                // putting this old name back behind whatever folder each property ends up with.
                string strBrowsedFileName = objFileNameInfo1.OrignalFileName;
                // Every AcSmSheet element anywhere under Doc is scanned, not just direct children.
                // Only elements whose trimmed ID equals SheetID are changed, and if several share
                // that ID, each of them is processed.
                foreach (XmlNode objLayoutNode in Doc.SelectNodes(".//" + "AcSmSheet"))
                {
                    // Only the XML side is trimmed; SheetID is compared exactly as clsFileNameInfo
                    // holds it, so a stray space in SheetID means no sheet matches and nothing is
                    // restored.
                    if (objLayoutNode.Attributes["ID"].Value.ToString().Trim() == objFileNameInfo1.SheetID)
                    {
                        foreach (XmlNode objInnerLayoutNode in objLayoutNode)
                        {
                            // Only AcSmAcDbLayoutReference children carry the file-name properties
                            // handled below; every other child of the sheet is left untouched.
                            if (objInnerLayoutNode.Name == "AcSmAcDbLayoutReference")
                            {
                                string strSelectedPath = string.Empty;
                                // Folder prefix derived from the original relative path, computed
                                // once per layout reference. It is the target folder for the
                                // expected-path branch of every property below, not only for
                                // Relative_FileName.
                                strSelectedPath = PathStringExist((EditPathString(objFileNameInfo1.OrginalRelativePath)));

                                // Walks the children from last to first because several branches
                                // call RemoveChild on the current node. A removal then only shifts
                                // nodes already visited. Example: with children [a, b, c],
                                // removing b at i = 1 leaves a at index 0, which is exactly where
                                // the loop goes next, so no sibling is skipped.
                                for (int i = objInnerLayoutNode.ChildNodes.Count - 1; i >= 0; i--)
                                {
                                    // objInnerNode keeps the node fetched at the start of this
                                    // pass. The prepopulated fallbacks at the end of the branches
                                    // write through this reference rather than through
                                    // ChildNodes[i].
                                    XmlNode objInnerNode = objInnerLayoutNode.ChildNodes[i];

                                    // Properties whose text is blank or whitespace are skipped
                                    // entirely, so an empty AcSmProp is never filled, rewritten or
                                    // removed by this method.
                                    if (!objInnerLayoutNode.ChildNodes[i].InnerText.Trim().Equals(string.Empty))
                                    {
                                        // Environ_FileName: the stored folder is written with
                                        // %USERPROFILE%, %ProgramFiles% or %HOMEDRIVE%
                                        // placeholders instead of the expanded folder.
                                        if (objInnerLayoutNode.ChildNodes[i].Name == "AcSmProp" && objInnerLayoutNode.ChildNodes[i].Attributes["propname"].Value == "Environ_FileName")
                                        {
                                            // The first step is common to every property branch.
                                            // If both the old file name and the node text are real
                                            // values (non-empty and not the resource "varies"
                                            // marker), the node keeps its own folder prefix and
                                            // gets the old file name after it. Example: text
                                            // ...\Sheets\New-01.dwg with old name Old-01.dwg
                                            // becomes that prefix followed by Old-01.dwg.
                                            if (!string.IsNullOrEmpty(strBrowsedFileName) && strBrowsedFileName != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(objInnerLayoutNode.ChildNodes[i].InnerText) && objInnerLayoutNode.ChildNodes[i].InnerText != m_ResourceManager.GetString("varies"))
                                            {
                                                objInnerLayoutNode.ChildNodes[i].InnerText = PathStringExist(EditPathString(objInnerLayoutNode.ChildNodes[i].InnerText)) + strBrowsedFileName;
                                            }
                                            strPropName = m_ResourceManager.GetString("Environ_FileName");
                                            // Unlike the FileName, Relative, SpecialFolder and Unc
                                            // branches, the fallback folder here comes from the
                                            // grid's current Environ_FileName value, not from
                                            // objFileNameInfo1. prepopulatedValue keeps that value
                                            // so it can be put back if the steps below leave the
                                            // node empty.
                                            strPath = GetPropertyValue(strPropName);
                                            string prepopulatedValue = strPath;
                                            string strmyDoc = string.Empty;
                                            // Expanded user-profile folder, used below to turn an
                                            // absolute folder back into its %USERPROFILE% form.
                                            strmyDoc = System.Environment.ExpandEnvironmentVariables("%USERPROFILE%");
                                            // Expected-path branch: taken when the grid's
                                            // EditExpectedPath flag is on and both an old file
                                            // name and a selected folder exist. The folder is then
                                            // rebuilt from strSelectedPath, and the grid value
                                            // read above is ignored.
                                            if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(strBrowsedFileName) && !string.IsNullOrEmpty(strSelectedPath))
                                            {
                                                // Update control path attribute to expected path
                                                if (strSelectedPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    string CurrentValue = string.Empty;
                                                    // Only the first placeholder found is expanded,
                                                    // tested in the order USERPROFILE, ProgramFiles,
                                                    // HOMEDRIVE. Text with none of them leaves
                                                    // CurrentValue empty, and that empty string is what
                                                    // SamePathReturn receives.
                                                    if (objInnerLayoutNode.ChildNodes[i].InnerText.Contains("%USERPROFILE%"))
                                                    {
                                                        CurrentValue = objInnerLayoutNode.ChildNodes[i].InnerText.Replace("%USERPROFILE%", System.Environment.ExpandEnvironmentVariables("%USERPROFILE%"));
                                                    }
                                                    else if (objInnerLayoutNode.ChildNodes[i].InnerText.Contains("%ProgramFiles%"))
                                                    {
                                                        CurrentValue = objInnerLayoutNode.ChildNodes[i].InnerText.Replace("%ProgramFiles%", System.Environment.ExpandEnvironmentVariables("%ProgramFiles%"));
                                                    }
                                                    else if (objInnerLayoutNode.ChildNodes[i].InnerText.Contains("%HOMEDRIVE%"))
                                                    {
                                                        CurrentValue = objInnerLayoutNode.ChildNodes[i].InnerText.Replace("%HOMEDRIVE%", System.Environment.ExpandEnvironmentVariables("%HOMEDRIVE%"));
                                                    }
                                                    // SamePathReturn combines the expanded current value
                                                    // with the selected folder in its "EnvironPath"
                                                    // mode. Its result is the absolute folder that the
                                                    // placeholders are written back into.
                                                    strPath = SamePathReturn(CurrentValue, strSelectedPath, "EnvironPath");
                                                    if (strPath.Contains(strmyDoc))
                                                    {
                                                        // GetCurrentSheetFileName supplies the file-name
                                                        // part from the old name and the node's current
                                                        // text. Folder and name are joined by plain
                                                        // concatenation, so any separator has to be at the
                                                        // end of strPath already.
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = strPath.Replace(strmyDoc, "%USERPROFILE%") + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                    }
                                                    else if (strPath.Contains("\\"))
                                                    {
                                                        strmyDoc = string.Empty;
                                                        // strmyDoc is reused for Program Files and then the
                                                        // home drive. From here on in this branch it no
                                                        // longer holds the profile folder.
                                                        strmyDoc = System.Environment.ExpandEnvironmentVariables("%ProgramFiles%");
                                                        if (strPath.Contains(strmyDoc))
                                                        {
                                                            objInnerLayoutNode.ChildNodes[i].InnerText = strPath.Replace(strmyDoc, "%ProgramFiles%") + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                        }
                                                        else
                                                        {
                                                            strmyDoc = string.Empty;
                                                            strmyDoc = System.Environment.ExpandEnvironmentVariables("%HOMEDRIVE%");
                                                            if (strPath.Contains(strmyDoc))
                                                            {
                                                                // Example: with HOMEDRIVE C: and strPath C:\Data\,
                                                                // the stored text becomes %HOMEDRIVE%\Data\ followed
                                                                // by the file name.
                                                                objInnerLayoutNode.ChildNodes[i].InnerText = strPath.Replace(strmyDoc, "%HOMEDRIVE%") + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                            }
                                                            else
                                                            {
                                                                // No known folder occurs in strPath, so the absolute
                                                                // folder is stored unchanged, followed by the file
                                                                // name.
                                                                objInnerLayoutNode.ChildNodes[i].InnerText = strPath + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText); ;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The combined folder contained neither the profile
                                                        // folder nor any backslash, so the Environ_FileName
                                                        // text is emptied; the fallback at the end of this
                                                        // branch then refills it from the grid value.
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = string.Empty;
                                                    }
                                                }
                                            }
                                            else if (!string.IsNullOrEmpty(strBrowsedFileName) && !string.IsNullOrEmpty(strPath))
                                            {
                                                if (strPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    // strmyDoc still holds the expanded user-profile
                                                    // folder here, because the reassignments to Program
                                                    // Files and home drive only happen inside the
                                                    // expected-path branch.
                                                    if (strPath.Contains(strmyDoc))
                                                    {
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = strPath.Replace(strmyDoc, "%USERPROFILE%") + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                    }
                                                    else
                                                    {
                                                        strmyDoc = string.Empty;
                                                        strmyDoc = System.Environment.ExpandEnvironmentVariables("%ProgramFiles%");
                                                        if (strPath.Contains(strmyDoc))
                                                        {
                                                            objInnerLayoutNode.ChildNodes[i].InnerText = strPath.Replace(strmyDoc, "%ProgramFiles%") + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                        }
                                                        else
                                                        {
                                                            strmyDoc = string.Empty;
                                                            strmyDoc = System.Environment.ExpandEnvironmentVariables("%HOMEDRIVE%");
                                                            if (strPath.Contains(strmyDoc))
                                                            {
                                                                objInnerLayoutNode.ChildNodes[i].InnerText = strPath.Replace(strmyDoc, "%HOMEDRIVE%") + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                            }
                                                            else
                                                            {
                                                                objInnerLayoutNode.ChildNodes[i].InnerText = strPath + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText); ;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (strPath != m_ResourceManager.GetString("varies"))
                                            {
                                                if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                                                {
                                                    if (string.IsNullOrEmpty(strPath))
                                                    {
                                                        objInnerLayoutNode.RemoveChild(objInnerLayoutNode.ChildNodes[i]);
                                                    }
                                                }
                                            }
                                            // If the steps above left the node's text empty, it
                                            // gets back the grid value captured in
                                            // prepopulatedValue before any change.
                                            if (string.IsNullOrEmpty(objInnerNode.InnerText))
                                            {
                                                objInnerNode.InnerText = prepopulatedValue;
                                            }
                                        }
                                        else if (objInnerLayoutNode.ChildNodes[i].Name == "AcSmProp" && objInnerLayoutNode.ChildNodes[i].Attributes["propname"].Value == "FileName")
                                        {
                                            if (!string.IsNullOrEmpty(strBrowsedFileName) && strBrowsedFileName != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(objInnerLayoutNode.ChildNodes[i].InnerText) && objInnerLayoutNode.ChildNodes[i].InnerText != m_ResourceManager.GetString("varies"))
                                            {
                                                // A browsed name containing a forward slash replaces
                                                // the whole text instead of being appended to the
                                                // existing folder prefix.
                                                if (strBrowsedFileName.Contains("/"))
                                                {
                                                    objInnerLayoutNode.ChildNodes[i].InnerText = strBrowsedFileName;
                                                }
                                                else
                                                {
                                                    objInnerLayoutNode.ChildNodes[i].InnerText = PathStringExist(EditPathString(objInnerLayoutNode.ChildNodes[i].InnerText)) + strBrowsedFileName;
                                                }
                                            }
                                            // strPropName is set here, but the folder for this
                                            // property comes from objFileNameInfo1.OrginalFullPath
                                            // and not from the grid.
                                            strPropName = m_ResourceManager.GetString("FilePath");
                                            strPath = PathStringExist(EditPathString(objFileNameInfo1.OrginalFullPath));
                                            if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(strBrowsedFileName) && !string.IsNullOrEmpty(strSelectedPath))
                                            {
                                                // Update control path attribute to expected path
                                                if (strSelectedPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    // strSelectedPath is derived from the relative path,
                                                    // so in expected-path mode FileName receives the
                                                    // same folder as the other properties.
                                                    objInnerLayoutNode.ChildNodes[i].InnerText = strSelectedPath + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                }
                                            }
                                            else if (!string.IsNullOrEmpty(strBrowsedFileName) && !string.IsNullOrEmpty(strPath))
                                            {
                                                if (strPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    objInnerLayoutNode.ChildNodes[i].InnerText = strPath + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                }
                                            }
                                            else if (strBrowsedFileName != m_ResourceManager.GetString("varies") && strPath != m_ResourceManager.GetString("varies"))
                                            {
                                                if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                                                {
                                                    objInnerLayoutNode.ChildNodes[i].InnerText = string.Empty;
                                                }
                                            }
                                            // Runs for every FileName node handled, whichever
                                            // branch was taken above. The grid's FileLayoutPath
                                            // row gets the old file name, keeping the grid in line
                                            // with the restored XML.
                                            SetPropertyValueOnGrid(m_ResourceManager.GetString("FileLayoutPath"), objFileNameInfo1.OrignalFileName);
                                        }
                                        else if (objInnerLayoutNode.ChildNodes[i].Name == "AcSmProp" && objInnerLayoutNode.ChildNodes[i].Attributes["propname"].Value == "Local_FileName")
                                        {
                                            if (!string.IsNullOrEmpty(strBrowsedFileName) && strBrowsedFileName != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(objInnerLayoutNode.ChildNodes[i].InnerText) && objInnerLayoutNode.ChildNodes[i].InnerText != m_ResourceManager.GetString("varies"))
                                            {
                                                objInnerLayoutNode.ChildNodes[i].InnerText = PathStringExist(EditPathString(objInnerLayoutNode.ChildNodes[i].InnerText)) + strBrowsedFileName;
                                            }
                                            strPropName = m_ResourceManager.GetString("Local_FileName");
                                            strPath = GetPropertyValue(strPropName);
                                            string prepopulatedValue = strPath;
                                            // An empty grid value removes the node at once,
                                            // without the 17-or-18-row condition the other
                                            // branches apply before removing.
                                            if (string.IsNullOrEmpty(strPath) && strPath != m_ResourceManager.GetString("varies"))
                                            {
                                                objInnerLayoutNode.RemoveChild(objInnerLayoutNode.ChildNodes[i]);
                                            }
                                            else if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(strBrowsedFileName) && !string.IsNullOrEmpty(strSelectedPath))
                                            {
                                                // Update control path attribute to expected path
                                                if (strSelectedPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    // Expected-path mode: the selected folder plus the
                                                    // sheet's file name, with no placeholder
                                                    // substitution.
                                                    objInnerLayoutNode.ChildNodes[i].InnerText = strSelectedPath + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                }
                                            }
                                            else if (!string.IsNullOrEmpty(strBrowsedFileName) && !string.IsNullOrEmpty(strPath))
                                            {
                                                if (strPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    // Otherwise the grid folder is stored as it is,
                                                    // followed by the file name from
                                                    // GetCurrentSheetFileName.
                                                    objInnerLayoutNode.ChildNodes[i].InnerText = strPath + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                }
                                            }
                                            else if (strPath != m_ResourceManager.GetString("varies"))
                                            {
                                                if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                                                {
                                                    if (string.IsNullOrEmpty(strPath))
                                                    {
                                                        objInnerLayoutNode.RemoveChild(objInnerLayoutNode.ChildNodes[i]);
                                                    }
                                                }
                                            }
                                            // A node left empty gets the grid value captured
                                            // before any change. After the removal at the top of
                                            // this branch, this writes to the node held in
                                            // objInnerNode.
                                            if (string.IsNullOrEmpty(objInnerNode.InnerText))
                                            {
                                                objInnerNode.InnerText = prepopulatedValue;
                                            }
                                        }
                                        else if (objInnerLayoutNode.ChildNodes[i].Name == "AcSmProp" && objInnerLayoutNode.ChildNodes[i].Attributes["propname"].Value == "Relative_FileName")
                                        {
                                            // This guard differs from the other branches: it does
                                            // not require strBrowsedFileName to be non-empty, only
                                            // that it is not the "varies" marker.
                                            if (!objInnerLayoutNode.ChildNodes[i].InnerText.Equals(string.Empty) && strBrowsedFileName != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(objInnerLayoutNode.ChildNodes[i].InnerText) && objInnerLayoutNode.ChildNodes[i].InnerText != m_ResourceManager.GetString("varies"))
                                            {
                                                objInnerLayoutNode.ChildNodes[i].InnerText = PathStringExist(EditPathString(objInnerLayoutNode.ChildNodes[i].InnerText)) + strBrowsedFileName;
                                            }
                                            strPropName = m_ResourceManager.GetString("Relative_FileName");
                                            // strPath comes from the same expression as
                                            // strSelectedPath above, from OrginalRelativePath.
                                            strPath = PathStringExist(EditPathString(objFileNameInfo1.OrginalRelativePath));
                                            string prepopulatedValue = strPath;
                                            // nodeRemoved stops later steps from touching
                                            // ChildNodes[i] after a removal. At that point
                                            // ChildNodes[i] would be an already visited sibling,
                                            // or null past the end of the list.
                                            bool nodeRemoved = false;
                                            if (string.IsNullOrEmpty(strPath) && strPath != m_ResourceManager.GetString("varies"))
                                            {
                                                // Same row-count rule as the other branches: an
                                                // empty folder drops the node only when the grid has
                                                // exactly 17 or 18 data rows.
                                                if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                                                {
                                                    objInnerLayoutNode.RemoveChild(objInnerLayoutNode.ChildNodes[i]);
                                                    nodeRemoved = true;
                                                }
                                            }
                                            if (!nodeRemoved && !string.IsNullOrEmpty(strSelectedPath) && strSelectedPath != m_ResourceManager.GetString("varies"))
                                            {
                                                // PathRelativePathTo writes into a caller-supplied
                                                // buffer of MAX_PATH (260) characters. The
                                                // StringBuilder capacity provides that space.
                                                StringBuilder path = new StringBuilder(260);
                                                // Project root: a folder derived from the field
                                                // strBrowsedFiledPath. The stored relative path is
                                                // measured from here.
                                                string projectRootPath = PathStringExist(EditPathString(strBrowsedFiledPath));
                                                string autocadFile = string.Empty;
                                                if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(strBrowsedFileName) && !string.IsNullOrEmpty(strSelectedPath))
                                                {
                                                    // Runs before the FileInfo call below.
                                                    // FileInfo.FullName resolves a relative path against
                                                    // the process's current directory as it stands at
                                                    // that moment, so reordering the two changes which
                                                    // absolute path is made relative.
                                                    SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                                    autocadFile = new FileInfo(strSelectedPath).FullName;
                                                    // The first call, on upper-cased copies, is only a
                                                    // success test: PathRelativePathTo returns non-zero
                                                    // when a relative path exists. The second call, on
                                                    // the original-case strings, overwrites the buffer
                                                    // with the text that is actually stored.
                                                    if (PathRelativePathTo(path, projectRootPath.ToUpper(), FILE_ATTRIBUTE_NORMAL, autocadFile.ToUpper(), FILE_ATTRIBUTE_NORMAL) != 0)
                                                    {
                                                        PathRelativePathTo(path, projectRootPath, FILE_ATTRIBUTE_NORMAL, autocadFile, FILE_ATTRIBUTE_NORMAL);
                                                        // The relative folder from PathRelativePathTo passes
                                                        // through EditPathString before the sheet file name
                                                        // is appended.
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = EditPathString(path.ToString()) + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                    }
                                                    else
                                                    {
                                                        // No relative path exists, for example when the
                                                        // project root is on C: and the target on D: with no
                                                        // common root. The property is then emptied, and the
                                                        // fallback below refills it with prepopulatedValue.
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = string.Empty;
                                                    }
                                                }
                                                else if (!string.IsNullOrEmpty(strBrowsedFileName) && !string.IsNullOrEmpty(strPath) && strPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                                    autocadFile = new FileInfo(strPath).FullName;
                                                    if (PathRelativePathTo(path, projectRootPath.ToUpper(), FILE_ATTRIBUTE_NORMAL, autocadFile.ToUpper(), FILE_ATTRIBUTE_NORMAL) != 0)
                                                    {
                                                        PathRelativePathTo(path, projectRootPath, FILE_ATTRIBUTE_NORMAL, autocadFile, FILE_ATTRIBUTE_NORMAL);
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = EditPathString(path.ToString()) + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                    }
                                                    else
                                                    {
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = string.Empty;
                                                    }
                                                }
                                                else
                                                {
                                                    // Neither source applies. The node is removed when
                                                    // strPath is empty and the grid has 17 or 18 rows.
                                                    // nodeRemoved is not set on this path.
                                                    if (string.IsNullOrEmpty(strPath) && !strPath.Equals(@"\"))
                                                    {
                                                        if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                                                        {
                                                            objInnerLayoutNode.RemoveChild(objInnerLayoutNode.ChildNodes[i]);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Reached when the selected folder is empty or
                                                // "varies": strPath, when usable, is stored with the
                                                // file name and is not converted to a relative path.
                                                if (!nodeRemoved && !string.IsNullOrEmpty(strPath) && strPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    objInnerLayoutNode.ChildNodes[i].InnerText = strPath + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                }
                                            }
                                            // A node left empty gets the folder derived from
                                            // OrginalRelativePath.
                                            if (string.IsNullOrEmpty(objInnerNode.InnerText))
                                            {
                                                objInnerNode.InnerText = prepopulatedValue;
                                            }
                                        }
                                        else if (objInnerLayoutNode.ChildNodes[i].Name == "AcSmProp" && objInnerLayoutNode.ChildNodes[i].Attributes["propname"].Value == "SpecialFolder_FileName")
                                        {
                                            if (!string.IsNullOrEmpty(strBrowsedFileName) && strBrowsedFileName != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(objInnerLayoutNode.ChildNodes[i].InnerText) && objInnerLayoutNode.ChildNodes[i].InnerText != m_ResourceManager.GetString("varies"))
                                            {
                                                objInnerLayoutNode.ChildNodes[i].InnerText = PathStringExist(EditPathString(objInnerLayoutNode.ChildNodes[i].InnerText)) + strBrowsedFileName;
                                            }
                                            strPropName = m_ResourceManager.GetString("SpecialFolder_FileName");
                                            strPath = PathStringExist(EditPathString(objFileNameInfo1.OrginalSpecialPath));
                                            string prepopulatedValue = strPath;
                                            // The whole branch, including the removal rule, runs
                                            // only when an old file name exists. Without one, only
                                            // the prepopulated fallback below can change the node.
                                            if (!string.IsNullOrEmpty(strBrowsedFileName))
                                            {
                                                string strmyDoc = string.Empty, strPrgFiles = string.Empty;
                                                // The Documents (SpecialFolder.Personal) and Program
                                                // Files folders of the current user and machine,
                                                // used to turn absolute paths back into
                                                // placeholders.
                                                strmyDoc = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                                                strPrgFiles = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
                                                if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(strBrowsedFileName) && !string.IsNullOrEmpty(strSelectedPath))
                                                {
                                                    // Update control path attribute to expected path
                                                    if (strSelectedPath != m_ResourceManager.GetString("varies"))
                                                    {
                                                        string CurrentValue = string.Empty;
                                                        // CurrentValue is built only when the text holds
                                                        // $(CSIDL_PERSONAL), and in that case
                                                        // $(CSIDL_PROGRAM_FILES) is expanded too. Text
                                                        // holding only $(CSIDL_PROGRAM_FILES), or neither
                                                        // placeholder, passes an empty CurrentValue to
                                                        // SamePathReturn.
                                                        if (objInnerLayoutNode.ChildNodes[i].InnerText.Contains("$(CSIDL_PERSONAL)"))
                                                        {
                                                            CurrentValue = objInnerLayoutNode.ChildNodes[i].InnerText.Replace("$(CSIDL_PERSONAL)", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
                                                            CurrentValue = CurrentValue.Replace("$(CSIDL_PROGRAM_FILES)", System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles));
                                                        }
                                                        // Unlike the Environ branch, the file name is
                                                        // appended before the placeholders are put back, so
                                                        // the Contains tests below look at the whole path,
                                                        // file name included.
                                                        strPath = SamePathReturn(CurrentValue, strSelectedPath, "SpecialPath") + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                        if (strPath.Contains(strmyDoc))
                                                        {
                                                            objInnerLayoutNode.ChildNodes[i].InnerText = strPath.Replace(strmyDoc, "$(CSIDL_PERSONAL)");
                                                        }
                                                        else if (strPath.Contains(strPrgFiles))
                                                        {
                                                            objInnerLayoutNode.ChildNodes[i].InnerText = strPath.Replace(strPrgFiles, "$(CSIDL_PROGRAM_FILES)");
                                                        }
                                                        else if (strPath.Contains("\\"))
                                                        {
                                                            objInnerLayoutNode.ChildNodes[i].InnerText = strPath;
                                                        }
                                                        else
                                                        {
                                                            objInnerLayoutNode.ChildNodes[i].InnerText = string.Empty;
                                                        }
                                                    }
                                                }
                                                else if (!string.IsNullOrEmpty(strPath) && strPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    if (strPath.Contains(strmyDoc))
                                                    {
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = strPath.Replace(strmyDoc, "$(CSIDL_PERSONAL)") + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                    }
                                                    else if (strPath.Contains(strPrgFiles))
                                                    {
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = strPath.Replace(strPrgFiles, "$(CSIDL_PROGRAM_FILES)") + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                    }
                                                    else
                                                    {
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = strPath + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                    }
                                                }
                                                else if (strPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                                                    {
                                                        if (string.IsNullOrEmpty(strPath))
                                                        {
                                                            objInnerLayoutNode.RemoveChild(objInnerLayoutNode.ChildNodes[i]);
                                                        }
                                                    }
                                                }
                                            }
                                            // A node left empty gets the folder derived from
                                            // OrginalSpecialPath.
                                            if (string.IsNullOrEmpty(objInnerNode.InnerText))
                                            {
                                                objInnerNode.InnerText = prepopulatedValue;
                                            }
                                        }
                                        else if (objInnerLayoutNode.ChildNodes[i].Name == "AcSmProp" && objInnerLayoutNode.ChildNodes[i].Attributes["propname"].Value == "Unc_FileName")
                                        {
                                            if (!string.IsNullOrEmpty(strBrowsedFileName) && strBrowsedFileName != m_ResourceManager.GetString("varies") && !string.IsNullOrEmpty(objInnerLayoutNode.ChildNodes[i].InnerText) && objInnerLayoutNode.ChildNodes[i].InnerText != m_ResourceManager.GetString("varies"))
                                            {
                                                objInnerLayoutNode.ChildNodes[i].InnerText = PathStringExist(EditPathString(objInnerLayoutNode.ChildNodes[i].InnerText)) + strBrowsedFileName;
                                            }
                                            strPropName = m_ResourceManager.GetString("Unc_FileName");
                                            strPath = PathStringExist(EditPathString(objFileNameInfo1.OrginalUNCPath));
                                            string prepopulatedValue = strPath;
                                            if (PrevGridValue.EditExpectedPath && !string.IsNullOrEmpty(strBrowsedFileName) && !string.IsNullOrEmpty(strSelectedPath))
                                            {
                                                // Update control path attribute to expected path
                                                if (strSelectedPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    // SamePathReturn receives the node's raw text here
                                                    // in its "UNCPath" mode, with no placeholder
                                                    // expansion beforehand.
                                                    strPath = SamePathReturn(objInnerLayoutNode.ChildNodes[i].InnerText, strSelectedPath, "UNCPath");
                                                    // A blank result clears the property; the fallback
                                                    // below then puts the OrginalUNCPath folder back.
                                                    if (!strPath.Trim().Equals(string.Empty))
                                                    {
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = strPath + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                    }
                                                    else
                                                    {
                                                        objInnerLayoutNode.ChildNodes[i].InnerText = string.Empty;
                                                    }
                                                }
                                            }
                                            else if (!string.IsNullOrEmpty(strPath) && !strPath.Equals(@"\") && !string.IsNullOrEmpty(strBrowsedFileName))
                                            {
                                                if (strPath != m_ResourceManager.GetString("varies"))
                                                {
                                                    objInnerLayoutNode.ChildNodes[i].InnerText = strPath + GetCurrentSheetFileName(strBrowsedFileName, objInnerLayoutNode.ChildNodes[i].InnerText);
                                                }
                                            }
                                            else if (strPath != m_ResourceManager.GetString("varies"))
                                            {
                                                // Removal again depends on the grid having exactly
                                                // 17 or 18 data rows.
                                                if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                                                {
                                                    if (string.IsNullOrEmpty(strPath) && !strPath.Equals(@"\"))
                                                    {
                                                        objInnerLayoutNode.RemoveChild(objInnerLayoutNode.ChildNodes[i]);
                                                    }
                                                }
                                            }
                                            // A node left empty gets the folder derived from
                                            // OrginalUNCPath.
                                            if (string.IsNullOrEmpty(objInnerNode.InnerText))
                                            {
                                                objInnerNode.InnerText = prepopulatedValue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message shows ex.ToString(), including the stack trace, directly to the
                // user.
                MessageBoxEx.Show("Error occured: RestoreFileName() ->" + ex.ToString());
                // The log entry joins source, message and stack trace with " ==> " separators and
                // ends with END.
                ClsLogError.TrackAutoChart("SSMPropEditor->RestoreFileName(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Copies a file into a DST subfolder of the user's temp folder under its own file name,
        /// overwriting any earlier copy of that name, and returns the copy's path. ChangeFileName
        /// ignores the returned path, and the copy is left in place after the rename. File.Copy
        /// throws when originalPath does not exist; in ChangeFileName that lands in the per-item
        /// catch.
        /// </summary>
        private string SaveOriginalPathAsTempFolder(string originalPath)
        {
            // Path.GetTempPath() returns the current user's temp folder; Path.Combine appends
            // "DST" to it.
            string tempFolder = Path.Combine(Path.GetTempPath(), "DST");
            // Only the file-name part of originalPath is kept. Two originals with the same name
            // from different folders map to the same copy, and the later one replaces the earlier.
            string destinationPath = Path.Combine(tempFolder, Path.GetFileName(originalPath));

            // Ensure the temporary folder exists
            if (!Directory.Exists(tempFolder))
            {
                // Directory.CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(tempFolder);
            }
            // Copy the file to the temporary folder, keeping the same name
            File.Copy(originalPath, destinationPath, true); // true to overwrite if exists

            return destinationPath;
        }

        /// <summary>
        /// Applies pending sheet file-name changes to the drawings on disk. For each changed item
        /// it locates the existing file, settles whether files are renamed, and moves the .dwg and
        /// any .xml with the same base name. It falls back to RestoreFileName when a rename is
        /// declined or fails, and deletes files displaced by confirmed overwrites after the loop.
        /// </summary>
        private void ChangeFileName()
        {
            // The start and end log entries bracket the whole run, including runs where an
            // exception is caught below.
            ClsLogError.TrackAutoChart("PathCheck: ChangeFileName():starts", DateTime.Now.ToString());
            try
            {
                string orginalPath = string.Empty, destPath = string.Empty;
                // Cont becomes true once the user chooses to carry on after the first move error;
                // later errors only restore and log, with no prompt.
                bool Cont = false;
                // bCont1 becomes true after the first confirmed overwrite; later collisions in the
                // same run are overwritten without asking.
                bool bCont1 = false;
                // Suffix number for moved-aside files. It starts at 1 and grows once per overwrite
                // across the whole run, so aside names do not repeat within a run: the first
                // collision gives -SSMPropEditor-1.dwg, the second -SSMPropEditor-2.dwg.
                int iNoOfFileToCge = 1;
                // Files moved aside during overwrites, together with their .xml, are deleted only
                // after every item has been handled.
                List<String> RemoveFileList = new List<string>();
                string propName = m_ResourceManager.GetString("FileName");
                // The grid's FileName value. When it equals the literal "*VARIES*", the rename
                // question is never raised for any item.
                string prePopulatedValue = GetPropertyValue(propName);
                // renameLayoutName starts from frmRenameDrawingFilenames and changes only when the
                // rename question applies to an item. Otherwise the item inherits the value left
                // by the previous item.
                bool renameLayoutName = frmRenameDrawingFilenames;
                // fileMessage limits the rename dialog to one showing per run. Later items reuse
                // frmRenameLayoutAlert.bYes from that single answer.
                bool fileMessage = false;
                // 1-based position in objFileNameInfo. It is counted for every item, changed or
                // not, so that iSheetNo - 1 stays aligned with arlAllShees.
                int iSheetNo = 0;
                foreach (clsFileNameInfo item in objFileNameInfo)
                {
                    iSheetNo++;
                    // Only items flagged PathChanged are processed. The flag is cleared after the
                    // item's file steps finish without an exception.
                    if (item.PathChanged)
                    {
                        orginalPath = string.Empty;
                        destPath = string.Empty;
                        // Takes the first candidate that exists on disk. The relative path is
                        // always tried; the full, UNC, special-folder and environment paths
                        // follow, in that order, only when bCheck is false. File.Exists resolves a
                        // relative path against the current directory, and if nothing exists
                        // orginalPath stays empty, so no move can happen for this item.
                        if (item.OrginalRelativePath != string.Empty && File.Exists(item.OrginalRelativePath))
                        {
                            orginalPath = item.OrginalRelativePath;
                        }
                        else if (!bCheck && item.OrginalFullPath != string.Empty && File.Exists(item.OrginalFullPath))
                        {
                            orginalPath = item.OrginalFullPath;
                        }
                        else if (!bCheck && item.OrginalUNCPath != string.Empty && File.Exists(item.OrginalUNCPath))
                        {
                            orginalPath = item.OrginalUNCPath;
                        }
                        else if (!bCheck && item.OrginalSpecialPath != string.Empty && File.Exists(item.OrginalSpecialPath))
                        {
                            orginalPath = item.OrginalSpecialPath;
                        }
                        else if (!bCheck && item.OrginalEnvironPath != string.Empty && File.Exists(item.OrginalEnvironPath))
                        {
                            orginalPath = item.OrginalEnvironPath;
                        }
                        // The question applies only when the grid value is not *VARIES*, the edit
                        // is being saved, IsReNameActualFileEnabled() allows it, and the item's
                        // name actually changed (compared case-sensitively).
                        if (prePopulatedValue != "*VARIES*" && bSave == true && IsReNameActualFileEnabled() && item.OrignalFileName != item.CurrentFileName)
                        {
                            // When bIsImported is true, the dialog is skipped and whatever bYes
                            // already holds decides.
                            if (fileMessage == false && bIsImported == false)
                            {
                                frmRenameLayoutAlert.lblRenameText = "DoYouWantToRenameFileName";
                                frmRenameLayoutAlert.ShowDialog();
                                fileMessage = true;
                            }
                            if (frmRenameLayoutAlert.bYes == true)
                            {
                                renameLayoutName = true;
                                if (!string.IsNullOrEmpty(orginalPath))
                                {
                                    // Sets image index 2 on this sheet's tree node, and only when
                                    // a source file was found. The index is the 0-based
                                    // counterpart of iSheetNo and is bounds-checked against
                                    // arlAllShees.
                                    int childCounter = iSheetNo - 1;
                                    if (childCounter < arlAllShees.Count)
                                    {
                                        ((Node)arlAllShees[childCounter]).ImageIndex = 2;
                                    }
                                }
                            }
                            else
                            {
                                renameLayoutName = false;
                            }
                        }
                        if (bSave == true)
                        {
                            // The target path comes from CheckCurrentFileExistOrNot. Without
                            // bSave, destPath stays empty, so only the in-place rename case below
                            // can apply.
                            destPath = CheckCurrentFileExistOrNot(item);
                        }
                        else
                        {
                            destPath = string.Empty;
                        }

                        // When renaming is off, the else at the end restores the XML instead of
                        // touching files.
                        if (renameLayoutName)
                        {
                            try
                            {
                                // First case: source and target are both known and differ. They
                                // are compared trimmed and case-insensitively, so C:\P\a.dwg and
                                // c:\p\A.DWG count as the same path and fall through to the second
                                // case.
                                if (!(orginalPath.Trim().Equals(string.Empty)) && !(destPath.Trim().Equals(string.Empty)) && !(destPath.ToUpper().Trim().Equals(orginalPath.ToUpper().Trim())))
                                {
                                    // Save original file to temp folder first
                                    SaveOriginalPathAsTempFolder(orginalPath);

                                    // If the user gave a new name, the target becomes
                                    // CurrentFileName inside the target's folder. The conditional
                                    // adds a backslash only when the folder lacks one: folder C:\P
                                    // with B.dwg gives C:\P\B.dwg.
                                    if (!item.CurrentFileName.Equals(string.Empty) && !item.OrignalFileName.Equals(item.CurrentFileName))
                                        destPath = (PathStringExist(EditPathString(destPath)).EndsWith(@"\") ? PathStringExist(EditPathString(destPath)) : PathStringExist(EditPathString(destPath)) + @"\") + item.CurrentFileName;

                                    // Collision: a file already sits at the target path, and it
                                    // must be moved aside before the source can take its name.
                                    if (File.Exists(destPath))
                                    {
                                        // Yes is preset so that, once bCont1 is set, collisions go
                                        // ahead without a prompt. When the prompt is shown, its
                                        // default button is the second one, No.
                                        DialogResult result = DialogResult.Yes;
                                        if (bCont1 == false)
                                        {
                                            result = MessageBoxEx.Show(this, ClsLogError.MessageSplit(m_ResourceManager.GetString("FileOverwriteMsg1") + " \n" + m_ResourceManager.GetString("FileOverwriteMsg2") + " " + orginalPath +
                                            " \n" + m_ResourceManager.GetString("FileOverwriteMsg3") + " " +
                                                                                 destPath + " \n" + m_ResourceManager.GetString("FileOverwriteMsg5") + ": " + item.SheetNo +
                                                                                 " - " +
                                                                                 item.SheetTitle + " \n" +
                                                                                 m_ResourceManager.GetString("FileOverwriteMsg4"), 800), m_ResourceManager.GetString("SSMPropEditor"),
                                                                                MessageBoxButtons.YesNo,
                                                                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                        }
                                        if (result.Equals(DialogResult.Yes))
                                        {
                                            // Moved-aside name in the same folder, with ".dwg"
                                            // replaced by "-SSMPropEditor-" plus the counter and
                                            // ".dwg". Example: C:\P\B.dwg with the counter at 1
                                            // becomes C:\P\B-SSMPropEditor-1.dwg.
                                            string destPathYes = PathStringExist(destPath) + Path.GetFileName(destPath).Replace(".dwg", "-SSMPropEditor-" + iNoOfFileToCge + ".dwg");
                                            // File.Move throws if its target exists, so any
                                            // leftover file with the aside name is deleted first.
                                            if (File.Exists(destPathYes))
                                            {
                                                File.Delete(destPathYes);
                                            }
                                            File.Move(destPath, destPathYes);
                                            // The .xml with the same base name as the displaced
                                            // drawing follows it to the aside name, replacing any
                                            // leftover .xml there.
                                            if (File.Exists(Path.ChangeExtension(destPath, ".xml")))
                                            {
                                                if (File.Exists(Path.ChangeExtension(destPathYes, ".xml")))
                                                {
                                                    File.Delete(Path.ChangeExtension(destPathYes, ".xml"));
                                                }
                                                File.Move(Path.ChangeExtension(destPath, ".xml"), Path.ChangeExtension(destPathYes, ".xml"));
                                            }
                                            // The aside file is recorded for deletion after the
                                            // loop. That deletion is what finally removes the
                                            // overwritten drawing.
                                            RemoveFileList.Add(destPathYes);
                                            iNoOfFileToCge++;
                                            // The source moves only if it still exists and the
                                            // target is now free. Its .xml, if present, follows
                                            // it.
                                            if (File.Exists(orginalPath) && !File.Exists(destPath))
                                            {
                                                File.Move(orginalPath, destPath);
                                                if (File.Exists(Path.ChangeExtension(orginalPath, ".xml")))
                                                {
                                                    File.Move(Path.ChangeExtension(orginalPath, ".xml"), Path.ChangeExtension(destPath, ".xml"));
                                                }
                                            }
                                            // From here on, collisions in this run no longer
                                            // prompt.
                                            bCont1 = true;
                                        }
                                        else
                                        {
                                            // Restore Filename
                                            RestoreFileName(item);
                                        }
                                    }
                                    else if (File.Exists(orginalPath) && !File.Exists(destPath))
                                    {
                                        File.Move(orginalPath, destPath);
                                        if (File.Exists(Path.ChangeExtension(orginalPath, ".xml")))
                                        {
                                            File.Move(Path.ChangeExtension(orginalPath, ".xml"), Path.ChangeExtension(destPath, ".xml"));
                                        }
                                    }
                                }
                                else if (!(orginalPath.Trim().Equals(string.Empty)) && !(item.CurrentFileName.Trim().Equals(string.Empty)) && !(item.OrignalFileName.ToUpper().Trim().Equals(item.CurrentFileName.ToUpper().Trim())))
                                {
                                    // Target: the source's folder, with a backslash ensured,
                                    // followed by CurrentFileName.
                                    string destPath1 = (PathStringExist(EditPathString(orginalPath)).EndsWith(@"\") ? PathStringExist(EditPathString(orginalPath)) : PathStringExist(EditPathString(orginalPath)) + @"\") + item.CurrentFileName;

                                    // Save original file to temp folder first
                                    SaveOriginalPathAsTempFolder(orginalPath);
                                    // Same collision handling as the first case, applied to the
                                    // in-place target.
                                    if (File.Exists(destPath1))
                                    {
                                        DialogResult result = DialogResult.Yes;
                                        if (bCont1 == false)
                                        {
                                            result = MessageBoxEx.Show(this, ClsLogError.MessageSplit(m_ResourceManager.GetString("FileOverwriteMsg1") + " \n" + m_ResourceManager.GetString("FileOverwriteMsg2") + " " + orginalPath +
                                            " \n" + m_ResourceManager.GetString("FileOverwriteMsg3") + " " +
                                                                                     destPath1 + " \n" + m_ResourceManager.GetString("FileOverwriteMsg5") + ": " + item.SheetNo +
                                                                                     " - " +
                                                                                     item.SheetTitle + " \n" +
                                                                                     m_ResourceManager.GetString("FileOverwriteMsg4"), 800), m_ResourceManager.GetString("SSMPropEditor"),
                                                                                    MessageBoxButtons.YesNo,
                                                                                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                                        }
                                        if (result.Equals(DialogResult.Yes))
                                        {
                                            // Aside name built the same way as in the first case,
                                            // sharing the same counter, so names from both cases
                                            // never collide within a run.
                                            string destPath1Yes = PathStringExist(destPath1) + Path.GetFileName(destPath1).Replace(".dwg", "-SSMPropEditor-" + iNoOfFileToCge + ".dwg");
                                            
                                            if (File.Exists(destPath1Yes))
                                            {
                                                File.Delete(destPath1Yes);
                                            }
                                            // The existing file at the in-place target is moved
                                            // aside, and its .xml follows below.
                                            File.Move(destPath1, destPath1Yes);
                                            if (File.Exists(Path.ChangeExtension(destPath1, ".xml")))
                                            {
                                                if (File.Exists(Path.ChangeExtension(destPath1Yes, ".xml")))
                                                {
                                                    File.Delete(Path.ChangeExtension(destPath1Yes, ".xml"));
                                                }
                                                File.Move(Path.ChangeExtension(destPath1, ".xml"), Path.ChangeExtension(destPath1Yes, ".xml"));
                                            }
                                            RemoveFileList.Add(destPath1Yes);
                                            iNoOfFileToCge++;
                                            // The source moves into the freed target only when it
                                            // still exists and the target is now empty.
                                            if (File.Exists(orginalPath) && !File.Exists(destPath1))
                                            {

                                                File.Move(orginalPath, destPath1);
                                                if (File.Exists(Path.ChangeExtension(orginalPath, ".xml")))
                                                {
                                                    File.Move(Path.ChangeExtension(orginalPath, ".xml"), Path.ChangeExtension(destPath1, ".xml"));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Restore Filename
                                            RestoreFileName(item);
                                        }
                                    }
                                    else if (File.Exists(orginalPath))
                                    {
                                        // No collision: the source and its .xml are renamed
                                        // directly. The enclosing else already guarantees that
                                        // destPath1 does not exist.
                                        File.Move(orginalPath, destPath1);
                                        if (File.Exists(Path.ChangeExtension(orginalPath, ".xml")))
                                        {
                                            File.Move(Path.ChangeExtension(orginalPath, ".xml"), Path.ChangeExtension(destPath1, ".xml"));
                                        }
                                    }
                                }
                                // Each item that reaches this point adds a 90 ms pause, so
                                // renaming 20 sheets spends at least 1.8 s sleeping.
                                Thread.Sleep(90);
                                // PathChanged is cleared only when the item's steps ran without an
                                // exception. After a failure it stays set, so the next call to
                                // ChangeFileName picks the item up again.
                                item.PathChanged = false;
                            }
                            catch (System.Exception ef)
                            {
                                // The first failure in a run is reported in a Yes/No dialog with
                                // the exception message and both paths, rather than written to the
                                // log.
                                if (Cont == false)
                                {
                                    DialogResult result = MessageBoxEx.Show(this, ClsLogError.MessageSplit(ef.Message + " \n" + m_ResourceManager.GetString("FileOverwriteMsg2") + " " + orginalPath +
                                   " \n" + m_ResourceManager.GetString("FileOverwriteMsg3") + " " +
                                     destPath + " \n" + m_ResourceManager.GetString("FileOverwriteMsg5") + ": " + item.SheetNo +
                                                                          " - " +
                                     item.SheetTitle + " \n" +
                                                                          m_ResourceManager.GetString("DWGFileMoveError"), 800),
                                                                          m_ResourceManager.GetString("SSMPropEditor"),
                                                                         MessageBoxButtons.YesNo,
                                                                         MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                                    // Restore Filename
                                    RestoreFileName(item);
                                    // Yes means later failures are restored and logged without
                                    // prompts. No leaves the loop at once: the remaining items are
                                    // not processed and keep PathChanged set, but the cleanup
                                    // after the loop still runs.
                                    if (result.Equals(DialogResult.Yes))
                                    {
                                        Cont = true;
                                    }
                                    else if (result.Equals(DialogResult.No))
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    // Restore Filename
                                    RestoreFileName(item);
                                    // Only failures after the user chose to continue reach the
                                    // log.
                                    ClsLogError.TrackAutoChart("SSMPropEditor->ChangeFileName(): ", ef.Source + " ==> " + ef.Message + " ==> " + ef.StackTrace + " ==> END ");
                                }
                            }
                        }
                        else
                        {
                            // Renaming is off, but a saved edit carries a new name, so the XML is
                            // rolled back to the old name, which the file on disk still has.
                            if (bSave == true && !string.IsNullOrEmpty(item.CurrentFileName))
                            {
                                // Restore Filename
                                RestoreFileName(item);
                            }
                        }
                    }
                }
                // The moved-aside files are deleted only after every item has been handled, so a
                // later failure in the loop does not affect files already displaced.
                if (RemoveFileList.Count > 0)
                {
                    // One try covers the whole list, so a failed delete skips the deletion of
                    // every file listed after it.
                    try
                    {
                        // Deleting each aside drawing and its .xml completes the overwrite. The
                        // copies saved in the DST temp folder are not touched.
                        foreach (string item in RemoveFileList)
                        {
                            if (File.Exists(item))
                            {
                                File.Delete(item);

                                if (File.Exists(Path.ChangeExtension(item, ".xml")))
                                {
                                    File.Delete(Path.ChangeExtension(item, ".xml"));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed cleanup is shown to the user and logged, but does not undo any
                        // moves already made.
                        MessageBoxEx.Show(this, ClsLogError.MessageSplit(ex.Message, 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ClsLogError.TrackAutoChart("SSMPropEditor->ChangeFileName(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Outer catch: errors outside the per-item try, for example from
                // CheckCurrentFileExistOrNot or from the rename dialog, end the whole run here.
                MessageBoxEx.Show(this, ClsLogError.MessageSplit(ex.Message, 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->ChangeFileName(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            // Written whether or not an exception was caught above, closing the bracket opened by
            // the start entry.
            ClsLogError.TrackAutoChart("PathCheck: ChangeFileName():ends", DateTime.Now.ToString());
        }

    }
}
