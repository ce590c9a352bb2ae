/*
 * Builds the sheet-set tree in advTree1 from the sheet-set XML, and saves and restores form
 * settings in the current user's registry. CheckChildren walks the XML recursively. The
 * AcSmSheetSet element becomes the root node. AcSmSheet elements become sheet nodes whose drawing
 * file is searched for on disk and summarised in a tooltip. Other non-excluded elements become
 * subset nodes. While sheet paths are probed, CheckServer fills lstNonExistServerName and
 * lstPathsCheck, which later lookups read. SaveXMLDoc writes and reloads Doc. The registry methods
 * store window layout and recent-file captions, and AssigningValuesToRecentOpenFileBtn reads those
 * captions back onto the buttons.
 */
using System;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.IO.Compression;
using DevComponents.AdvTree;
using Autodesk.Connectivity.WebServicesTools;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using System.Runtime;
using DevComponents.DotNetBar.Controls;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Xceed.Grid;
using Xceed.Grid.Reporting;
using DevComponents.DotNetBar.Ribbon;
using System.Resources;
using System.Linq;
using AutoCADAutomation.All_Classes;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using DevComponents.DotNetBar.SuperGrid;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Private Methods

        /// <summary>
        /// Adds one tree node per element in List under ParentNode, then recurses into that
        /// element's children with the new node as the parent. A null ParentNode marks the
        /// top-level call. The fields arrAllNodesinTreeview, arlAllShees and arrSubsets collect
        /// display names and sheet nodes as a side effect, so they grow with every call.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude = true)]

        private void CheckChildren(XmlNodeList List, Node ParentNode)
        {
            // Holds the index that Nodes.Add returns, so the recursive call can fetch the node
            // just added from its parent's collection.
            int nodeindex = 0;
            SheetsTooltip _objSheetTooltip = null;
            XmlNode _layoutRefernce = null;

            try
            {
                // On the top-level call the tree is cleared, so each top-level call rebuilds the
                // whole tree rather than appending to it.
                if (ParentNode == null)
                {
                    this.advTree1.Nodes.Clear();
                }

                for (int i = 0; i < List.Count; i++)
                {
                    XmlNode tempNode;
                    tempNode = List[i];

                    _objSheetTooltip = new SheetsTooltip();
                    // A text node has no element of its own; its value is stored as the tag of the
                    // node built for its parent element. This needs ParentNode to be non-null.
                    if (tempNode.NodeType == XmlNodeType.Text)
                    {
                        ParentNode.Tag = tempNode.Value;
                    }
                    else if (IsInExcludeList(tempNode.Name))
                    {

                    }
                    else if (tempNode.Name == "AcSmSheetSet")
                    {
                        // BeginUpdate and EndUpdate bracket the addition, so the tree repaints
                        // once per node instead of on every property change.
                        this.advTree1.BeginUpdate();
                        string temp11;
                        temp11 = string.Empty;
                        temp11 = GetDisplayString(tempNode);
                        // The group panel caption shows the localised "SheetSet" label followed by
                        // the sheet set's display name.
                        this.grpLeft.Text = m_ResourceManager.GetString("SheetSet") + ": " + temp11;
                        strSheetSetName = temp11;
                        arrAllNodesinTreeview.Add(temp11);

                        // advTreeNode is a form field reused for every node built here; each
                        // branch assigns a fresh Node before use.
                        advTreeNode = new Node();
                        advTreeNode.Tag = temp11;
                        advTreeNode.ImageIndex = 0;
                        TreeTagItem tempsheetitem = new TreeTagItem();

                        // The ID attribute must be present. If it is missing, Value throws, and
                        // the outer catch reports the error and stops processing this level.
                        string _sheetSetUniqueId = tempNode.Attributes["ID"].Value.ToString();
                        tempsheetitem.DisplayValue = temp11;
                        tempsheetitem.UniqueId = _sheetSetUniqueId;
                        advTreeNode.Tag = tempsheetitem;

                        DevComponents.AdvTree.Cell cell11 = new DevComponents.AdvTree.Cell(temp11);
                        // The Vault status icon is looked up by element ID and a file name built
                        // from the display name. Sheet sets use ".dss", sheets ".dsh" and subsets
                        // ".dsu".
                        int imgIndexSheetSet = GetVaultStatusImgIndex(_sheetSetUniqueId, temp11 + ".dss");
                        cell11.Images.ImageIndex = imgIndexSheetSet;
                        advTreeNode.Cells.Add(cell11);
                        advTreeNode.ExpandVisibility = eNodeExpandVisibility.Auto;
                        advTreeNode.Expanded = true;

                        nodeindex = this.advTree1.Nodes.Add(advTreeNode);
                        this.advTree1.EndUpdate();
                        // The style is created anew for each sheet-set element. Far alignment puts
                        // text at the right edge in a left-to-right layout.
                        _RightAlignFileSizeStyle = new DevComponents.DotNetBar.ElementStyle();
                        _RightAlignFileSizeStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Far;
                        if (tempNode.ChildNodes.Count != 0)
                        {
                            // Recurses with the new root node as parent, so sheets and subsets
                            // nest directly under the sheet set.
                            CheckChildren(tempNode.ChildNodes, advTree1.Nodes[nodeindex]);

                        }


                    }
                    else
                    {
                        // Records whether BeginUpdate is still open, so the catch below can call
                        // EndUpdate and leave the tree able to repaint after a failure.
                        bool bTreeSuspended = false;
                        try
                        {
                            String nodeDisplayString = GetDisplayString(tempNode);
                            string sDescription = string.Empty;
                            // Takes the text of the first AcSmProp child whose propname is "Desc".
                            // sDescription stays empty if there is no such child.
                            foreach (XmlNode node in tempNode.SelectNodes("AcSmProp"))
                            {
                                if (node.Attributes["propname"].InnerText == "Desc")
                                {
                                    sDescription = node.InnerText;
                                    break;
                                }
                            }

                            if (tempNode.Name == "AcSmSheet")
                            {
                                string tooltipFilename = string.Empty;
                                string Relative_FileName = string.Empty;
                                string finalpath = string.Empty;
                                bool bIsFileAvailable = false;
                                this.advTree1.BeginUpdate();
                                bTreeSuspended = true;
                                advTreeNode = new Node();
                                TreeTagItem tempsheetItem = new TreeTagItem();
                                string _sheetUniqueId = tempNode.Attributes["ID"].Value.ToString();                                
                                // strdstPath is copied into a local so the ResolvePath lambda
                                // below captures a fixed base for this sheet.
                                string currentdstpath = this.strdstPath;
                                XmlNode xmlNode = tempNode;
                                // Without an AcSmAcDbLayoutReference child, no file search runs;
                                // bIsFileAvailable stays false and the tooltip is built without
                                // file details.
                                XmlNode _layoutRef = xmlNode.SelectSingleNode("AcSmAcDbLayoutReference");
                                if (_layoutRef != null)
                                {
                                    // --- HELPER: CENTRALIZED PATH RESOLVER ---
                                    Func<string, string> ResolvePath = (path) => {
                                        // Turns a stored reference into a full path. A null or
                                        // empty value yields null, so the caller skips it.
                                        if (string.IsNullOrEmpty(path)) return null;
                                        // A rooted path such as "C:\Dwg\A.dwg" is returned
                                        // unchanged. Paths that start with a slash are rooted too,
                                        // but they fall through to be joined with strdstPath.
                                        try {
                                            // Check if path is absolute (Already has a drive letter or is a UNC path)
                                            if (Path.IsPathRooted(path) && !path.StartsWith("\\") && !path.StartsWith("/")) {
                                                return path;
                                            }

                                            // Clean search pattern "./" or "/" prefix
                                            string cleanRelPath = path;
                                            // With strdstPath "D:\Proj", ".\Sheets\A.dwg" becomes
                                            // "Sheets\A.dwg" and then "D:\Proj\Sheets\A.dwg". A
                                            // UNC value such as "\\srv\share\A.dwg" keeps both
                                            // slashes, and Path.Combine returns it as is because
                                            // it is rooted.
                                            if (cleanRelPath.StartsWith(@".\") || cleanRelPath.StartsWith("./")) 
                                                cleanRelPath = cleanRelPath.Substring(2);
                                            else if (cleanRelPath.StartsWith(@"\") || cleanRelPath.StartsWith("/")) {
                                                // Only strip if it is not a UNC path start ("\\")
                                                if (!cleanRelPath.StartsWith(@"\\") && !cleanRelPath.StartsWith("//")) 
                                                    cleanRelPath = cleanRelPath.Substring(1);
                                            }

                                            // Use Path.Combine to join the DST file's directory with the relative reference
                                            // This automatically handles slashes and converts it to a full absolute path (e.g. D:\Root\RelPath)
                                            return Path.GetFullPath(Path.Combine(currentdstpath, cleanRelPath));
                                        } catch {
                                            // Path.GetFullPath throws on malformed input. In that
                                            // case the raw value is joined to strdstPath without
                                            // normalising.
                                            return Path.Combine(currentdstpath, path);
                                        }
                                    };

                                    // The null-conditional operator makes a missing property yield
                                    // null rather than throw; present values are trimmed.
                                    Relative_FileName = _layoutRef.SelectSingleNode(".//AcSmProp[@propname='Relative_FileName']")?.InnerText.Trim();
                                    string fileName = _layoutRef.SelectSingleNode(".//AcSmProp[@propname='FileName']")?.InnerText.Trim();
                                    string uncFileName = _layoutRef.SelectSingleNode(".//AcSmProp[@propname='Unc_FileName']")?.InnerText.Trim();
                                    string localFileName = _layoutRef.SelectSingleNode(".//AcSmProp[@propname='Local_FileName']")?.InnerText.Trim();
                                    string specialFolderFileName = _layoutRef.SelectSingleNode(".//AcSmProp[@propname='SpecialFolder_FileName']")?.InnerText.Trim();
                                    string envFileName = _layoutRef.SelectSingleNode(".//AcSmProp[@propname='Environ_FileName']")?.InnerText.Trim();

                                    // Search order: relative path first, then FileName, Local,
                                    // UNC, special-folder and environment forms. This order
                                    // differs from the order in which the values were read.
                                    string[] fieldsInPriority = { Relative_FileName, fileName, localFileName, uncFileName, specialFolderFileName, envFileName };
                                    string extractedFileName = string.Empty;

                                    // Takes the first value whose last segment ends in ".dwg" in
                                    // any case. For example, "..\Sheets\A-101.DWG" gives
                                    // "A-101.DWG". Trailing slashes are trimmed first, so a folder
                                    // value such as "D:\Sheets\" gives "Sheets", which is skipped.
                                    foreach (var val in fieldsInPriority) {
                                        if (!string.IsNullOrEmpty(val)) {
                                            string temp = Path.GetFileName(val.TrimEnd('/', '\\'));
                                            if (!string.IsNullOrEmpty(temp) && temp.ToLower().EndsWith(".dwg")) {
                                                extractedFileName = temp;
                                                break;
                                            }
                                        }
                                    }

                                    // If no stored value names a drawing, the sheet's display name
                                    // plus ".dwg" is used as the expected file name.
                                    if (string.IsNullOrEmpty(extractedFileName)) {
                                        extractedFileName = nodeDisplayString + ".dwg";
                                    }

                                    tooltipFilename = extractedFileName;
                                    _objSheetTooltip.FileName = tooltipFilename;

                                    // CHECK ALL PATHS (Loop through all fields if not found)
                                    foreach (string pathValue in fieldsInPriority)
                                    {
                                        // Each non-empty stored value is tried in the same
                                        // priority order, until one leads to an existing file.
                                        if (string.IsNullOrEmpty(pathValue)) continue;

                                        string resolvedBase = ResolvePath(pathValue);
                                        if (string.IsNullOrEmpty(resolvedBase)) continue;

                                        string designPath = resolvedBase;
                                        // A value ending in a separator, or resolving to an
                                        // existing directory, is treated as a folder. The drawing
                                        // name is appended unless the path already ends with it.
                                        // For example, "Sheets\" under "D:\Proj" becomes
                                        // "D:\Proj\Sheets\A-101.dwg".
                                        if (pathValue.EndsWith("/") || pathValue.EndsWith(@"\") || Directory.Exists(resolvedBase))
                                        {
                                            if (!resolvedBase.ToLower().EndsWith(extractedFileName.ToLower()))
                                                designPath = Path.Combine(resolvedBase, extractedFileName);
                                        }

                                        // Each value gives two candidates: the resolved path, then
                                        // the bare file name directly under strdstPath.
                                        string[] pathAttempts = { designPath, Path.Combine(currentdstpath, extractedFileName) };

                                        foreach (var tryPath in pathAttempts)
                                        {
                                            if (string.IsNullOrEmpty(tryPath)) continue;

                                            // File.Exists runs only when VerifyFileExists returns
                                            // false. Either check succeeding marks the file as
                                            // found and fixes finalpath.
                                            if (VerifyFileExists(tryPath, 12000) || File.Exists(tryPath))
                                            {
                                                bIsFileAvailable = true;
                                                finalpath = tryPath;
                                                tooltipFilename = Path.GetFileName(tryPath);
                                                _objSheetTooltip.FileName = tooltipFilename;

                                                // Caching: Do not overwrite if already set
                                                XmlNode foundFileNode = _layoutRef.SelectSingleNode(".//AcSmProp[@propname='Found_FileName']");
                                                // The found path is written into the in-memory
                                                // Found_FileName property, but only when that
                                                // property exists and is still empty, so an earlier
                                                // value is kept.
                                                if (foundFileNode != null && string.IsNullOrEmpty(foundFileNode.InnerText))
                                                {
                                                    foundFileNode.InnerText = tryPath;
                                                }
                                                break;
                                            }
                                        }

                                        if (bIsFileAvailable) break;

                                        // Reached only after both candidates fail. A UNC value is
                                        // then handed to CheckServer, which returns true only when
                                        // the server's folder exists and the file is there.
                                        if ((pathValue.StartsWith(@"\\") || pathValue.StartsWith("//")) && CheckServer(pathValue))
                                        {
                                            bIsFileAvailable = true;
                                            finalpath = pathValue;
                                            tooltipFilename = Path.GetFileName(pathValue);
                                            _objSheetTooltip.FileName = tooltipFilename;
                                            break;
                                        }
                                    }
                                }

                                // The same variable is reused for the custom property bag; it is
                                // later passed to UpdateFileTooltip, whether or not the bag
                                // exists.
                                _layoutRefernce = xmlNode.SelectSingleNode("AcSmCustomPropertyBag");
                                if (_layoutRefernce != null)
                                {
                                    foreach (XmlNode customNode in _layoutRefernce.ChildNodes)
                                    {
                                        // Each custom property is copied by reflection onto the
                                        // SheetsTooltip property of the same name with spaces
                                        // removed. For example, "Drawing Number" maps to
                                        // DrawingNumber. Names with no writable match, and empty
                                        // names or values, are ignored.
                                        string field = customNode.Attributes["propname"].Value.ToString();
                                        string value = customNode.SelectSingleNode("AcSmProp[@propname='Value']")?.InnerText;
                                        if (!string.IsNullOrEmpty(field) && !string.IsNullOrEmpty(value))
                                        {
                                            PropertyInfo prop = _objSheetTooltip.GetType().GetProperty(field.Replace(" ", ""));
                                            if (prop != null && prop.CanWrite) prop.SetValue(_objSheetTooltip, value);
                                        }
                                    }
                                }

                                // View titles and file details are gathered only when a drawing
                                // file was found.
                                if (bIsFileAvailable)
                                {
                                    XmlNode sheetView = tempNode.SelectSingleNode("AcSmSheetViews");
                                    string viewResult = string.Empty;
                                    if (sheetView != null)
                                    {
                                        string viewValue = string.Empty;
                                        bool viewIndexFound = true;
                                        // View categories are looked up anywhere in Doc, not under
                                        // the current element.
                                        XmlNode getView = Doc.SelectSingleNode(".//AcSmSheetSet//AcSmViewCategories");
                                        Dictionary<string, string> viewDictionary = new Dictionary<string, string>();
                                        if (getView != null)
                                        {
                                            if (viewIndexFound)
                                            {
                                                // Maps each category ID, with every "g" removed, to
                                                // the text of the category's last child. A repeated
                                                // ID overwrites the earlier entry.
                                                foreach (XmlNode CatgID in getView.ChildNodes) { string id = CatgID.Attributes["ID"].InnerText.Replace("g", ""); viewDictionary[id] = CatgID.LastChild.InnerText; }
                                                viewIndexFound = false;
                                            }
                                            // For each sheet view, the first child's text with "g"
                                            // removed selects a category. If the view's last
                                            // child's XML contains "Title", a "Category - title"
                                            // line is added. Two titled views give "C - V1", a
                                            // newline, then "C - V2".
                                            foreach (XmlNode catId in sheetView) { string childId = catId.FirstChild.InnerText.Replace("g", ""); string dictKey; if (viewDictionary.TryGetValue(childId, out dictKey)) { viewValue = dictKey + " - "; if (string.IsNullOrEmpty(viewResult) && catId.LastChild.OuterXml.Contains("Title")) viewResult = viewValue + catId.LastChild.InnerText; else if (!string.IsNullOrEmpty(viewResult) && catId.LastChild.OuterXml.Contains("Title")) viewResult = viewResult + Environment.NewLine + viewValue + catId.LastChild.InnerText; } }
                                            // Views is set only when the category list exists; it
                                            // may be empty if no view matched.
                                            _objSheetTooltip.Views = viewResult;
                                        }
                                    }

                                    // ProcessFileInfo runs only when finalpath has no wildcard or
                                    // invalid characters and the file still exists at this moment.
                                    if (!string.IsNullOrEmpty(this.strdstPath)
                                        && !string.IsNullOrEmpty(_objSheetTooltip.FileName)
                                        && !string.IsNullOrEmpty(finalpath)
                                        && !finalpath.Contains("*")
                                        && finalpath.IndexOfAny(Path.GetInvalidPathChars()) < 0
                                        && File.Exists(finalpath))
                                    {
                                        this.ProcessFileInfo(finalpath, _objSheetTooltip);
                                    }
                                }

                                tempsheetItem.DisplayValue = nodeDisplayString;
                                tempsheetItem.UniqueId = _sheetUniqueId;
                                advTreeNode.Tag = tempsheetItem;
                                DevComponents.AdvTree.Cell cell11 = new DevComponents.AdvTree.Cell(nodeDisplayString);
                                // The sheet's status icon uses its element ID and the display name
                                // plus ".dsh".
                                int imgIndexSheet = GetVaultStatusImgIndex(_sheetUniqueId, nodeDisplayString + ".dsh");
                                cell11.Images.ImageIndex = imgIndexSheet;
                                UpdateFileTooltip(cell11, _objSheetTooltip, _layoutRefernce, nodeDisplayString, sDescription, tooltipFilename, this.strdstPath, Relative_FileName, bIsFileAvailable, advTreeNode);
                                advTreeNode.Cells.Add(cell11);
                                advTreeNode.ExpandVisibility = eNodeExpandVisibility.Auto;
                                advTreeNode.Expanded = true;
                                // The node goes under ParentNode, not the root; nodeindex is the
                                // index among ParentNode's children.
                                nodeindex = ParentNode.Nodes.Add(advTreeNode);
                                this.advTree1.EndUpdate();
                                bTreeSuspended = false;
                                // Only sheet nodes are collected in arlAllShees; every node's
                                // display name goes into arrAllNodesinTreeview.
                                arlAllShees.Add(advTreeNode);
                                arrAllNodesinTreeview.Add(nodeDisplayString);
                            }
                            else
                            {
                                this.advTree1.BeginUpdate();
                                bTreeSuspended = true;
                                advTreeNode = new Node();
                                // The string tag is replaced a few lines below by a TreeTagItem
                                // holding the display name and ID.
                                advTreeNode.Tag = nodeDisplayString;
                                TreeTagItem tempsubsetItem = new TreeTagItem();

                                string _subSetUniqueId = tempNode.Attributes["ID"].Value.ToString();

                                tempsubsetItem.DisplayValue = nodeDisplayString;
                                tempsubsetItem.UniqueId = _subSetUniqueId;
                                advTreeNode.Tag = tempsubsetItem;
                                DevComponents.AdvTree.Cell cell11 = new DevComponents.AdvTree.Cell(nodeDisplayString);
                                int subSetImgIndex = GetVaultStatusImgIndex(_subSetUniqueId, nodeDisplayString + ".dsu");
                                cell11.Images.ImageIndex = subSetImgIndex;
                                advTreeNode.Cells.Add(cell11);

                                // Image 1 marks subsets; the sheet-set root uses image 0, and
                                // sheet nodes set no node image.
                                advTreeNode.ImageIndex = 1;
                                advTreeNode.ExpandVisibility = eNodeExpandVisibility.Auto;
                                advTreeNode.Expanded = true;
                                nodeindex = ParentNode.Nodes.Add(advTreeNode);
                                this.advTree1.EndUpdate();
                                bTreeSuspended = false;
                                arrAllNodesinTreeview.Add(nodeDisplayString);
                                // Subset display names are also collected separately in
                                // arrSubsets.
                                arrSubsets.Add(nodeDisplayString);

                            }

                            // An element without children needs no recursion, so the loop moves to
                            // the next sibling.
                            if (tempNode.ChildNodes.Count == 0)
                            {
                                continue;
                            }
                            // The node just added is fetched by its index from ParentNode and
                            // becomes the parent for this element's children.
                            CheckChildren(tempNode.ChildNodes, ParentNode.Nodes[nodeindex]);
                        }
                        catch (Exception ex)
                        {
                            // This catch is inside the loop. A failing element is reported, and
                            // processing goes on with its next sibling.
                            if (bTreeSuspended)
                                this.advTree1.EndUpdate();
                            this.HideProgress();
                            DevComponents.DotNetBar.MessageBoxEx.Show(this, "Error empty tree view: " + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-element handling end this call's loop. The error is
                // shown and also logged with its stack trace.
                this.HideProgress();
                DevComponents.DotNetBar.MessageBoxEx.Show(this, ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->CheckChildren(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Reports whether a UNC file exists, probing each server at most once. Unreachable servers
        /// and unresolved paths are recorded in the form's lists for later use.
        /// </summary>
        private bool CheckServer(string filepath)
        {
            // guard against empty / invalid paths before doing any IO
            if (string.IsNullOrEmpty(filepath)
                || filepath.Contains("*")
                || filepath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;

            // bFileExisting is a form field, reset here so a result from an earlier call cannot
            // carry over.
            bFileExisting = false;
            string ServerName = null;

            // Drops the two leading slash characters and takes the text up to the next backslash
            // as the server name. For example, "\\srv\share\A.dwg" gives "srv". A forward-slash
            // path has no backslash, so ServerName stays null and the method returns false.
            string newPath = filepath.Substring(2);       // strip leading "\\"
            int slashIndex = newPath.IndexOf("\\");
            if (slashIndex != -1)
                ServerName = newPath.Substring(0, slashIndex);

            if (!string.IsNullOrEmpty(ServerName))
            {
                // A server not yet known to be missing is probed. If the file's folder does not
                // exist, "\\" plus the server name is recorded, and later paths on that server
                // skip disk access.
                if (!lstNonExistServerName.Contains(@"\\" + ServerName))
                {
                    if (!Directory.Exists(Path.GetDirectoryName(filepath)))
                        lstNonExistServerName.Add(@"\\" + ServerName);
                    else
                    {
                        // The folder exists: true is returned if the file is present; otherwise
                        // the path is queued in lstPathsCheck.
                        if (File.Exists(filepath))
                            bFileExisting = true;
                        else
                            lstPathsCheck.Add(filepath);
                    }
                }
                else
                {
                    // For a server already known to be missing, the path is queued without any
                    // disk access, and only once.
                    if (!lstPathsCheck.Contains(filepath))
                        lstPathsCheck.Add(filepath);
                }
            }

            return bFileExisting;
        }


        private void SheetSetPropertiesColumnSet(GridControl TempGrid)
        {
            try
            {
                // ---------------------------
                // Columns label Font setting 
                // ---------------------------
                if (TempGrid.Columns.Count != 0)
                {

                }
            }
            catch (System.Exception EX)
            {
                EX.ToString();
            }
        }



        /// <summary>
        /// To Save the Document and Convert to dst or dss or dsu 
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="paramxmlPath"></param>
        /// <returns></returns>
        private string SaveXMLDoc(XmlDocument xmlDoc, string paramxmlPath, bool saveToDST = true)
        {
            // On success the method returns an empty string; on failure it returns the exception
            // message after showing the localised corruption notice, so callers can test for
            // empty.
            try
            {
                // It is Doc that is written. The null encoding makes XmlTextWriter write UTF-8,
                // and Formatting.None writes without indentation.
                using (var writer = new XmlTextWriter(paramxmlPath, null))
                {
                    writer.Formatting = Formatting.None;
                    Doc.Save(writer);
                }
                // Doc is reloaded from the file just written, so the in-memory document matches
                // what is on disk.
                Doc.Load(@paramxmlPath);

                // The conversion step runs only when saveToDST is true; strfn is passed along as
                // its second argument.
                if (saveToDST)
                    ConvertDSTTOXML(paramxmlPath, strfn);

                return string.Empty;
            }
            catch (Exception ex)
            {
                try
                {
                    // While the form is closing, disposed or has no handle, the plain Windows
                    // Forms message box is used instead of the DotNetBar one.
                    if (isClosing || this.IsDisposed || !this.IsHandleCreated)
                        MessageBox.Show(m_ResourceManager.GetString("XMLFileCorrupted"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("XMLFileCorrupted"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch
                {
                    // If showing either message box fails, the plain message box is tried once
                    // more.
                    MessageBox.Show(m_ResourceManager.GetString("XMLFileCorrupted"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return ex.Message;
            }
        }
        /// <summary>
        /// Method for changes Message Box Buttons Text 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalizeString(object sender, DevComponents.DotNetBar.LocalizeEventArgs e)
        {
            // A resource manager is created on each call and reads the
            // AutoCADAutomation.Localization resources from this assembly.
            ResourceManager resResources = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());
            // Only the Cancel, No and Yes keys are handled. Any other key is left unhandled, so
            // DotNetBar keeps its own text.
            if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MessageBoxCancelButton)
            {
                e.LocalizedValue = resResources.GetString("Cancel");
                e.Handled = true;
                return;
            }
            else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MessageBoxNoButton)
            {
                e.LocalizedValue = resResources.GetString("no");
                e.Handled = true;
                return;
            }
            else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MessageBoxYesButton)
            {
                e.LocalizedValue = resResources.GetString("yes");
                e.Handled = true;
                return;
            }
        }
        /// <summary>
        /// method for arrange recent sheetsetnames in File open list
        /// </summary>
        /// <param name="iTemp"></param>
        /// <param name="ButNames"></param>
        private void SetRecentDocumentToregistry(int iTemp, RegistryKey ButNames)
        {
            // Shifts recent entries down from slot iTemp. Each value i+1 moves to slot i, with its
            // first three characters replaced by "&" plus i and a period. For example, iTemp 3
            // turns "&4. Plan.dst" into "&3. Plan.dst" at slot "3". The first missing successor
            // deletes slot i and ends the loop.
            for (int i = iTemp; i <= 9; i++)
            {
                try
                {
                    if (ButNames.GetValue((i + 1).ToString()) != null)
                    {
                        string LastRenameddoc = string.Empty;
                        LastRenameddoc = ButNames.GetValue((i + 1).ToString()).ToString();
                        LastRenameddoc = LastRenameddoc.Replace(LastRenameddoc.Substring(0, 3), "&" + i.ToString() + ".");
                        ButNames.SetValue(i.ToString(), LastRenameddoc);
                    }
                    else
                    {
                        // The last slot now duplicates its predecessor, so it is removed. If the
                        // value does not exist, DeleteValue throws, the catch absorbs it, and the
                        // loop goes on to the next slot.
                        ButNames.DeleteValue(i.ToString());
                        break;
                    }
                }
                catch (System.Exception ex)
                {
                    ex.ToString();
                }
            }
        }


        /// <summary>
        /// method sets the Current user Settingsof cs to Registry so that in the next session the same settings are applied
        /// </summary>
        private void SetCurrentSettingsToRegistry()
        {
            try
            {
                RegistryKey ButNames;
               
                // When bDefaultSettingsClicked is set, window size, position, tree size, ribbon
                // toolbar and panel states are not written. Recent files and later settings are
                // still saved.
                if (!this.frmSettings.bDefaultSettingsClicked)
                {

                    //--Get the values need to be stored:--//

                    string temsize = "";
                    int Width = this.Width;
                    int Height = this.Height;
                    int Left = this.Left;
                    int Top_Renamed = this.Top;
                    int Width1 = this.advTree1.Width;
                    int Height1 = this.advTree1.Height;

                    // The window state is stored as "Maximize", "Normal" or "Minimize".
                    if (WindowState == FormWindowState.Maximized)
                        temsize = "Maximize";
                    else if (WindowState == FormWindowState.Normal)
                        temsize = "Normal";
                    else if (WindowState == FormWindowState.Minimized)
                        temsize = "Minimize";

                    clsSaveSettingsToRegistry.SetWindowState(temsize);
                    clsSaveSettingsToRegistry.SetWindowSize(Width, Height);
                    clsSaveSettingsToRegistry.SetWindowAlignments(Left, Top_Renamed);
                    clsSaveSettingsToRegistry.SetTreeSize(Width1, Height1);
                    clsSaveSettingsToRegistry.SetShowCopyCheckboxes(chkShowCopyCheckboxes.Checked);

                    //save the ribbon file's QAT settings for the next session
                    try
                    {
                        // The ribbon's quick-access toolbar layout is stored as a string under a
                        // RibbonQATSSM subkey. Failures here are ignored, so the other settings
                        // are still saved.
                        RegistryKey QATDetails = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RibbonQATSSM");
                        QATDetails.SetValue("RibbonPadCSLayout", ribbonControlSSM.QatLayout);
                    }
                    catch
                    {
                    }
                    //save the sheetset details grid layout path for the next session
                    try
                    {
                        // Stores whether each of the five property panels is expanded. A failure
                        // skips the rest of this group only.
                        clsSaveSettingsToRegistry.SetSheetSetGridExpandedOrNot(expPanelSheetSet.Expanded);
                        clsSaveSettingsToRegistry.SetProjectControlGridExpandedOrNot(expPanelProjectControl.Expanded);
                        clsSaveSettingsToRegistry.SetSheetCustomGridExpandedOrNot(expPanelSheetCustomProp.Expanded);
                        clsSaveSettingsToRegistry.SetSheetCreationGridExpandedOrNot(expPanelSheetCreation.Expanded);
                        clsSaveSettingsToRegistry.SetSheetSetCustomGridExpandedOrNot(expPanelSheetSetCustomProp.Expanded);
                    }
                    catch
                    {
                    }


                }
                // CreateSubKey opens the key, creating it if absent. Buttons with empty text leave
                // their earlier registry value in place.
                ButNames = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RecButtonNames");
                try
                {
                    // Button captions double "&" so it shows literally; collapsing "&&" back to
                    // "&" stores the plain name. AssigningValuesToRecentOpenFileBtn doubles it
                    // again on load.
                    if (btnRecent1.Text != string.Empty)
                        ButNames.SetValue("1", btnRecent1.Text.Replace("&&", "&"));
                    if (btnRecent2.Text != string.Empty)
                        ButNames.SetValue("2", btnRecent2.Text.Replace("&&", "&"));
                    if (btnRecent3.Text != string.Empty)
                        ButNames.SetValue("3", btnRecent3.Text.Replace("&&", "&"));
                    if (btnRecent4.Text != string.Empty)
                        ButNames.SetValue("4", btnRecent4.Text.Replace("&&", "&"));
                    if (btnRecent5.Text != string.Empty)
                        ButNames.SetValue("5", btnRecent5.Text.Replace("&&", "&"));
                    if (btnRecent6.Text != string.Empty)
                        ButNames.SetValue("6", btnRecent6.Text.Replace("&&", "&"));
                    if (btnRecent7.Text != string.Empty)
                        ButNames.SetValue("7", btnRecent7.Text.Replace("&&", "&"));
                    if (btnRecent8.Text != string.Empty)
                        ButNames.SetValue("8", btnRecent8.Text.Replace("&&", "&"));
                    if (btnRecent9.Text != string.Empty)
                        ButNames.SetValue("9", btnRecent9.Text.Replace("&&", "&"));
                }
                catch
                {
                }
                // The tooltip setting is saved only when the settings form holds a non-empty
                // value.
                if (frmSettings.strShowTooltips != string.Empty)
                {
                    clsSaveSettingsToRegistry.SetShowTooltipsCheckBox(frmSettings.strShowTooltips);
                }

                // The side navigation panel's size is stored as two string values.
                RegistryKey FileMenuSize = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\FileMenuResize");
                FileMenuSize.SetValue("FileMenuSizeWidth", sideNav1.Size.Width.ToString());
                FileMenuSize.SetValue("FileMenuSizeHeight", sideNav1.Size.Height.ToString());
            }
            catch (System.Exception ex)
            {
                ex.ToString();

            }

        }
        /// <summary>
        /// method for assigning values to the recent open file buttons in the ribbon control
        /// </summary>
        private void AssigningValuesToRecentOpenFileBtn()
        {
            // OpenSubKey returns null when nothing has been saved yet; the buttons then keep their
            // current text.
            RegistryKey ButNames = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RecButtonNames");
            if (ButNames != null)
            {
                // Reads values named "1" up to the key's value count, and slots 1 to 9 update
                // buttons. A missing value makes GetValue return null. The ToString call then
                // throws and is caught, so ButMessage stays empty and that button is left
                // unchanged.
                for (int i = 1; i <= ButNames.ValueCount; i++)
                {
                    string ButMessage = string.Empty;
                    try
                    {
                        ButMessage = ButNames.GetValue(i.ToString()).ToString();
                    }
                    catch
                    {
                    }
                    if (ButMessage != string.Empty && ButMessage != null)
                    {
                        // Drops the three-character prefix such as "&2." and trims. Ampersands in
                        // the name are doubled so they display literally.
                        string HippenMessage = ButMessage.Remove(0, 3).Trim();
                        if (HippenMessage.Contains('&'))
                        {
                            HippenMessage = HippenMessage.Replace("&", "&&");
                        }

                        // Rebuilds the caption with "&" plus the slot number, which gives each
                        // button its keyboard mnemonic. For example, slot 2 with "Site.dst" gives
                        // "&2. Site.dst".
                        ButMessage = "&" + i.ToString() + ". " + HippenMessage;
                        if (i == 1)
                            btnRecent1.Text = ButMessage;
                        if (i == 2)
                            btnRecent2.Text = ButMessage;
                        if (i == 3)
                            btnRecent3.Text = ButMessage;
                        if (i == 4)
                            btnRecent4.Text = ButMessage;
                        if (i == 5)
                            btnRecent5.Text = ButMessage;
                        if (i == 6)
                            btnRecent6.Text = ButMessage;
                        if (i == 7)
                            btnRecent7.Text = ButMessage;
                        if (i == 8)
                            btnRecent8.Text = ButMessage;
                        if (i == 9)
                            btnRecent9.Text = ButMessage;
                    }
                }
            }
        }

        /// <summary>
        /// method for Set the current folder to other than DST
        /// for get the referenced pages in the style sheet
        /// </summary>
        /// <param name="CurrentPath"></param>
        private void SetEnvironmentalCurrentPath(string CurrentPath)
        {
            try
            {
                // Sets the process's current directory to the folder of CurrentPath, so later
                // relative paths resolve there. Failures, such as a missing folder, leave the
                // directory unchanged.
                Environment.CurrentDirectory = Path.GetDirectoryName(CurrentPath);

            }
            catch (System.Exception)
            {

            }
        }


        /// <summary>
        /// Use this method for get onley file name from column in sheet, if it is no empty
        /// </summary>
        /// <param name="PathString"></param>
        /// <returns></returns>
        private string FindFileName(string PathString)
        {
            // Returns "" for null or empty input. A value with a wildcard or invalid path
            // characters is returned unchanged, before Path.GetFileName could throw on it. For
            // example, "D:\Dwg\A.dwg" gives "A.dwg".
            if (string.IsNullOrEmpty(PathString)) return "";
            try
            {
                if (PathString.Contains("*") || PathString.IndexOfAny(Path.GetInvalidPathChars()) >= 0) return PathString;
                return Path.GetFileName(PathString);
            }
            catch { return PathString; }
        }


        /// <summary>
        /// Method for remove Non Breaking Space set for grid value
        /// If the text in the cell contains only spcace, that time only change it
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="GridName"></param>
        /// <param name="RowValue"></param>
        /// <returns></returns>
        public string EncodingNonBreakingSpace(string Value, string GridName, int RowValue)
        {
            try
            {
                // The localised "varies" marker and any value with non-blank text are returned
                // unchanged. A null Value throws at Trim and falls through to the final return.
                if (Value != m_ResourceManager.GetString("varies"))
                {
                    if (Value.Trim().Equals(string.Empty))
                    {
                        if (Regex.Matches(Value, @"\.dwg").Count > 1)
                        {
                            Value = string.Empty;
                        }
                        // Encoding.Default is the system code page. The value is checked byte by
                        // byte, so only the space byte 32 counts as blank.
                        System.Text.Encoding UTF8 = System.Text.Encoding.Default;
                        // Convert the string into a byte[]. 
                        byte[] utf8Bytes = UTF8.GetBytes(Value);

                        bool bContainsSpace = true;
                        // An all-space string, or an empty one with no bytes, keeps bContainsSpace
                        // true. A tab (byte 9) sets it false, and the value is returned as is.
                        foreach (byte tempValue in utf8Bytes)
                        {
                            if (tempValue != 32)
                            {
                                bContainsSpace = false;
                                break;
                            }
                        }

                        if (bContainsSpace == true)
                        {
                            // Makes a one-character string from byte 160 through the same code
                            // page. This is the non-breaking space the method name refers to, so a
                            // blank cell keeps a non-empty value.
                            byte[] chr = new byte[1];
                            chr[0] = Convert.ToByte(160);

                            // Only "Grid1" and "Grid2" get the character written into column 1 of
                            // row RowValue. Any other grid name just receives the returned string.
                            if (GridName.Equals("Grid1"))
                            {
                                (gridControl1.DataRows[RowValue] as Xceed.Grid.CellRow).Cells[1].Value = UTF8.GetString(chr);

                            }
                            else if (GridName.Equals("Grid2"))
                            {
                                (gridControl2.DataRows[RowValue] as Xceed.Grid.CellRow).Cells[1].Value = UTF8.GetString(chr);

                            }
                            return UTF8.GetString(chr);
                        }
                        else
                        {
                            return Value;
                        }
                    }
                    else return Value;
                }
            }
            catch
            {

            }
            // Reached after an exception, such as a row index out of range, or when Value is the
            // "varies" marker. The input is returned as given.
            return Value;
        }

        #endregion
    }
}
