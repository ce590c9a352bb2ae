/*
 * Holds the sheet-set editor form's lock-file, tree-refresh and XML-property helpers.
 * UpdateDblFile recreates a hidden lock file beside the sheet set, records the current user and
 * machine in it, and keeps it open in fstreamLock. RefreshAdvTreeSheetNames reloads the shared
 * XmlDocument Doc from xmlpath, clears the cached sheet collections and rebuilds the tree.
 * UpdateSelected then restores expand state and selection by matching UniqueId. AllSheetID and the
 * two Write…InXMLFile methods read and append AcSmProp elements in that same Doc, so they rely on
 * it having been loaded first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevComponents.AdvTree;
using AutoCADAutomation.All_Classes;
using System.Diagnostics;
using System.Resources;
using DevComponents.DotNetBar;
using Xceed.Grid;
using Microsoft.Win32;
using System.Linq;
namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {        
        #region FindCommonBase, ExtractRelativePath
        /// <summary>
        /// Returns only the first segment of filePath that also appears anywhere in relativePath,
        /// compared without case. Both inputs must use '/' separators. Example:
        /// "C:/Proj/Sheets/A.dwg" and "Sheets/A.dwg" give "Proj" no match, then "Sheets" matches,
        /// so the result is "Sheets". If no segment matches, the result is an empty string.
        /// </summary>
        private static string FindCommonBase(string filePath, string relativePath)
        {
            string[] arrFilePathParts = filePath.Split('/');
            string[] arrRelativePathParts = relativePath.Split('/');
            string commonBase = "";

            for (int i = 0; i < arrFilePathParts.Length; i++)
            {
                for (int j = 0; j < arrRelativePathParts.Length; j++)
                {
                    if (string.Equals(arrFilePathParts[i], arrRelativePathParts[j], StringComparison.OrdinalIgnoreCase))
                    {
                        // The trailing "/" only marks that a match was found; TrimEnd removes it
                        // before returning.
                        commonBase += arrFilePathParts[i] + "/";
                        break;
                    }
                }
                // Stops the outer scan at the first match, so the result never holds more than one
                // segment.
                if (commonBase != "") break;
            }
            return commonBase.TrimEnd('/');
        }

        private static string ExtractRelativePath(string filePath, string commonBase)
        {
            // Case-insensitive so that it agrees with the case-insensitive match in
            // FindCommonBase. Example: for "C:/Proj/Sheets/A.dwg" and "Sheets", the index is 8,
            // and 8 + 6 + 1 = 15 gives "A.dwg".
            int commonBaseIndex = filePath.IndexOf(commonBase, StringComparison.OrdinalIgnoreCase);
            // An empty commonBase would match at index 0, so it is excluded here and the whole
            // filePath is returned instead.
            if (commonBaseIndex >= 0 && commonBase.Length > 0)
            {
                // The +1 skips the separator after commonBase; if commonBase ends the string
                // nothing follows it and an empty string is returned.
                return filePath.Substring(Math.Min(commonBaseIndex + commonBase.Length + 1, filePath.Length));
            }
            return filePath;
        }
        #endregion

        #region UpdateDblFile
        /// <summary>
        /// Recreates the lock file at dblpath and keeps a handle to it in fstreamLock for as long
        /// as the form holds the sheet set. Read-only sessions never touch it. Every error,
        /// including a missing dblpath, ends in a message box and is not rethrown.
        /// </summary>
        private void UpdateDblFile()
        {
            try
            {
                if (openRO)
                {
                    return;
                }

                if (string.IsNullOrEmpty(dblpath))
                    throw new ArgumentNullException("dblpath", "dblpath cannot be null or empty.");

                // Close and delete existing lock file if it exists
                if (File.Exists(dblpath))
                {
                    // The form's own open handle must be released first, or File.Delete would fail
                    // on a file this process still holds.
                    if (fstreamLock != null)
                    {
                        fstreamLock.Close();
                        fstreamLock = null;
                    }
                    File.Delete(dblpath);
                }

                // The cloud check and the external tool both receive the sibling ".dst" path, not
                // the lock file's path.
                if (isDSTFromCloud(Path.ChangeExtension(dblpath, ".dst")))
                {
                    LaunchDSTTool(Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Lock");
                }

                // Pauses one second after the external tool is started and before the new file is
                // created.
                System.Threading.Thread.Sleep(1000);

                // Recreate the lock file with write access and exclusive lock
                fstreamLock = new FileStream(dblpath, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                // Disposing the writer also closes fstreamLock, so the field briefly refers to a
                // closed stream until it is reopened below.
                using (StreamWriter sw = new StreamWriter(fstreamLock))
                {
                    string userName = Environment.UserName;
                    string computerName = Environment.MachineName;
                    // Writes a [UserInfo] section with UserName= and Machine= entries. Each line
                    // ends with "\r" followed by "\r\n".
                    sw.Write("[UserInfo]\r" + "\r\n" + "UserName=" + userName + "\r" + "\r\n" + "Machine=" + computerName + "\r" + "\r\n" + "\r\n");
                    sw.Flush();
                }

                // Make the file hidden
                FileInfo fileInfo = new FileInfo(dblpath);
                // The attribute can only be changed here, after the exclusive FileShare.None
                // stream has been closed.
                fileInfo.Attributes |= FileAttributes.Hidden;

                // Re-open the lock file, allowing other processes to read it
                fstreamLock = new FileStream(dblpath, FileMode.Open, FileAccess.Write, FileShare.Read);
            }
            catch (Exception ex)
            {
                // m_ResourceManager can still be null at this point, so the caption falls back to
                // a literal string.
                if (m_ResourceManager != null)
                    MessageBoxEx.Show(this, ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBoxEx.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region UpdateSelected
        //UpdateSelected
        private void UpdateSelected(AdvTree advTreeObj, List<Node> nodeSellected, Dictionary<string, bool> nodeExpandStatus)
        {
            // Walks the tree's visible nodes to re-apply saved expand states and re-select the
            // node whose UniqueId matches nodeSellected[0]. The selection handlers are detached
            // for the whole walk, so these changes made in code do not run the form's selection
            // logic.
            try
            {
                this.advTree1.BeforeNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                this.advTree1.AfterNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                for (int i = 0; i < advTreeObj.Nodes.Count; i++)
                {
                    for (int k = 0; k < nodeSellected.Count; k++)
                    {
                        // Each pass restarts from the first root node and advances before testing
                        // anything, so Nodes[0] itself is never checked.
                        Node node = advTreeObj.Nodes[0];
                        while (node != null)
                        {
                            // NextVisibleNode only enters a node's children when it is expanded,
                            // so expanding a node here brings its children into the walk, and
                            // collapsing it skips them.
                            node = node.NextVisibleNode;
                            if (node != null && nodeExpandStatus.ContainsKey(((TreeTagItem)node.Tag).UniqueId.ToString()))
                            {
                                // Expand state is applied only to nodes with image index 1. Keys
                                // in nodeExpandStatus are UniqueId values.
                                if (node.ImageIndex == 1)
                                {
                                    if (Convert.ToBoolean(nodeExpandStatus[((TreeTagItem)node.Tag).UniqueId].ToString()))
                                    {
                                        node.Expand();
                                    }
                                    else
                                    {
                                        node.Collapse();
                                    }
                                }
                            }
                            if (node != null)
                            {
                                if (((TreeTagItem)nodeSellected[0].Tag).UniqueId == ((TreeTagItem)node.Tag).UniqueId)
                                {
                                    // Selection is re-added only for nodes with image index 2 or
                                    // 14, and only while bIsSearchFound is set.
                                    if (node.ImageIndex == 2 || node.ImageIndex == 14)
                                    {
                                        if (bIsSearchFound)
                                        {
                                            advTreeObj.SelectedNodes.Add(node);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                // Fallback for when the walk selected nothing: the single saved node is selected
                // directly. This runs while the handlers are still detached.
                if (this.advTree1.SelectedNode == null && nodeSellected.Count == 1)
                {
                    this.advTree1.SelectedNode = nodeSellected[0];
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: UpdateSelected() ->" + ex.ToString(), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ClsLogError.TrackAutoChart("SSMPropEditor->UpdateSelected(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            finally
            {
                // Runs in finally, so the handlers are reattached even after an error has been
                // shown.
                this.advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                this.advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
            }
        }
        #endregion

        #region RefreshAdvTreeSheetNames
        //RefreshAdvTreeSheetNames
        private void RefreshAdvTreeSheetNames()
        {
            try
            {
                // If loading fails, the method returns before anything is cleared, so the tree and
                // the cached lists keep their previous contents.
                try
                {
                    Doc.Load(xmlpath);
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(ex.Message.ToString(), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // A file without a root AcSmDatabase element makes this lookup null, and the
                // NullReferenceException goes to the outer catch.
                XmlNodeList oNodeParent = Doc["AcSmDatabase"].ChildNodes;
                hsh.Clear();
                arlAllShees.Clear();
                arrSheetIds.Clear();
                arrSheetNames.Clear();

                // Handlers are detached only while the nodes are cleared, so removing the selected
                // node does not raise select or deselect events. They are back in place before
                // CheckChildren rebuilds the tree.
                this.advTree1.BeforeNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                this.advTree1.AfterNodeSelect -= new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                this.advTree1.AfterNodeDeselect -= new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeDeselect);

                this.advTree1.Nodes.Clear();

                this.advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
                this.advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
                this.advTree1.AfterNodeDeselect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeDeselect);
                
                CheckChildren(oNodeParent, null);               
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: RefreshAdvTreeSheetNames() ->" + ex.ToString(), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ClsLogError.TrackAutoChart("SSMPropEditor->RefreshAdvTreeSheetNames(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion

        #region IsRenameLayoutEnabled
        /// <summary>
        /// Reads a per-user flag. CreateSubKey creates the key if it is missing, so a first run
        /// reads the default false. A value that Convert.ToBoolean cannot parse, or any registry
        /// error, also gives false.
        /// </summary>
        private bool IsRenameLayoutEnabled()
        {
            bool bIsEnabled = false;
                     
            try
            {
                RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\ReNameLayout");
                bIsEnabled = Convert.ToBoolean(oKey.GetValue("bReNameLayout",false));
            }
             catch
            {

            }
            return bIsEnabled ;
        }
        #endregion

        #region IsReNameActualFileEnabled
        /// <summary>
        /// Same pattern as IsRenameLayoutEnabled, using its own subkey and value name. Any failure
        /// gives false.
        /// </summary>
        private bool IsReNameActualFileEnabled()
        {
            bool bIsFileNameEnabled = false;

            try
            {
                RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\ReNameActualFile");
                bIsFileNameEnabled = Convert.ToBoolean(oKey.GetValue("bReNameActualFile", false));
            }
            catch
            {

            }
            return bIsFileNameEnabled;
        }
        #endregion

        #region GetCurrentSheetFileName
        /// <summary>
        /// Prefers FileName unless it is empty or equals the localized "varies" text. Otherwise it
        /// takes the last backslash-separated segment of FullPath. Example: "C:\Sheets\A-101.dwg"
        /// gives "A-101.dwg". A null FullPath throws, is caught, and the result is an empty string.
        /// </summary>
        private string GetCurrentSheetFileName(string FileName, string FullPath)
        {
            string NewFileName = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(FileName) && !FileName.Equals(m_ResourceManager.GetString("varies")))
                {
                    NewFileName = FileName;
                }
                else
                {
                    string[] fileArray = FullPath.Split(new char[] { '\\' });
                    // Split always returns at least one element, so the last element is taken
                    // whenever FullPath is not null.
                    if (fileArray.Length != 0)
                    {
                        NewFileName = fileArray[fileArray.Length - 1];
                    }
                }
            }
            catch
            {

            }
            return NewFileName;
        }
        #endregion

        #region WritePathValuesInXMLFile
        //WritePathValuesInXMLFile
        private void WritePathValuesInXMLFile(XmlNode childNode, string NodeName, string strNodeName)
        {
            // Looks up the form's displayed value for the property named by the resource key
            // strNodeName. It appends an AcSmProp element named NodeName to childNode unless the
            // value is empty or "varies".
            try
            {
                string NodeValue = GetPropertyValue(m_ResourceManager.GetString(strNodeName));
                string strFileName = string.Empty;
                // For folder-type properties, meaning anything other than "Name" and the layout
                // path itself, the value is treated as a folder and the sheet's file name is
                // appended to it.
                if (!NodeValue.Trim().Equals(string.Empty) && !NodeValue.Trim().Equals(m_ResourceManager.GetString("varies")) && (!NodeName.Equals("Name")) && (!strNodeName.Equals("FileLayoutPath")))
                {
                    strFileName = GetPropertyValue(m_ResourceManager.GetString("FileLayoutPath"));
                    // Example: a folder "C:\Proj" and a FileLayoutPath of "D:\old\A.dwg" become
                    // "C:\Proj\" here, and after the file name below is stripped the result is
                    // "C:\Proj\A.dwg".
                    NodeValue = NodeValue.EndsWith("\\") ? NodeValue : NodeValue + "\\";

                    // When several sheets are selected with different paths, no single file name
                    // applies, so only the folder is written.
                    if (strFileName.Equals(m_ResourceManager.GetString("varies")))
                    {
                        strFileName = string.Empty;
                    }
                }
                // Only the file-name part of the layout path is kept, so the stored value is this
                // property's folder plus that name.
                string ActualFileName = strFileName.Contains("/") || strFileName.Contains("\\") ? Path.GetFileName(strFileName) : strFileName;
                if (!NodeValue.Equals(string.Empty) && NodeValue != m_ResourceManager.GetString("varies"))
                {
                    // Builds <AcSmProp propname=NodeName vt="8">text</AcSmProp>. The same vt value
                    // is used in WriteImportValuesInXMLFile.
                    var elem = Doc.CreateElement("AcSmProp");
                    elem.SetAttribute("propname", NodeName);
                    elem.SetAttribute("vt", "8");
                    var text = Doc.CreateTextNode(NodeValue + ActualFileName);
                    childNode.AppendChild(elem);
                    childNode.LastChild.AppendChild(text);
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: WritePathValuesInXMLFile() ->" + ex.ToString(), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ClsLogError.TrackAutoChart("SSMPropEditor->WritePathValuesInXMLFile(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion

        #region WriteImportValuesInXMLFile
        //WriteImportValuesInXMLFile
        private void WriteImportValuesInXMLFile(XmlNode childNode, string NodeName, string NodeValue)
        {
            try
            {
                // Unlike WritePathValuesInXMLFile, an empty value is still written, as an element
                // with empty text. Only "varies" is skipped.
                if (!NodeValue.Trim().Equals(m_ResourceManager.GetString("varies")))
                {
                    var elem = Doc.CreateElement("AcSmProp");
                    elem.SetAttribute("propname", NodeName);
                    elem.SetAttribute("vt", "8");
                    var text = Doc.CreateTextNode(NodeValue);
                    childNode.AppendChild(elem);
                    childNode.LastChild.AppendChild(text);
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: WriteImportValuesInXMLFile() ->" + ex.ToString(), 800), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ClsLogError.TrackAutoChart("SSMPropEditor->WriteImportValuesInXMLFile(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion

        #region AllSheetID

        /// <summary>
        /// Rebuilds objFileNameInfo with one entry for each AcSmSheet anywhere in Doc whose ID is
        /// not blank. Each entry holds the sheet number, title and the original file name and path
        /// variants taken from its layout reference. A sheet without an ID attribute throws, which
        /// ends the scan, and entries added before it stay in the list.
        /// </summary>
        private void AllSheetID()
        {
            
            try
            {
                XmlNodeList oNodeSheets = Doc.SelectNodes(".//AcSmSheet");
                objFileNameInfo.Clear();
                foreach (XmlNode oNodeChild in oNodeSheets)
                {
                    if (oNodeChild.Attributes["ID"].Value.ToString().Trim() != string.Empty)
                    {
                        clsFileNameInfo objNameInfo = new clsFileNameInfo();
                        XmlNodeList oNodePropertyList = oNodeChild.SelectNodes("AcSmProp");
                        // The "//" takes AcSmProp elements at any depth under the layout
                        // reference. Number and Title are read only from the sheet's direct
                        // AcSmProp children.
                        XmlNodeList oNodeChildList = oNodeChild.SelectNodes("AcSmAcDbLayoutReference//AcSmProp");
                        objNameInfo.SheetID = oNodeChild.Attributes["ID"].Value.ToString().Trim();
                        foreach (XmlNode node in oNodePropertyList)
                        {
                            if (node.Attributes["propname"].Value == "Number")
                            {
                                objNameInfo.SheetNo = node.InnerText.Trim();
                            }
                            else if (node.Attributes["propname"].Value == "Title")
                            {
                                objNameInfo.SheetTitle = node.InnerText.Trim();
                            }
                        }
                        foreach (XmlNode objChildnode in oNodeChildList)
                        {
                            if (objChildnode.Attributes["propname"].Value == "Name")
                            {
                                objNameInfo.OrignalFileName = objChildnode.InnerText.Trim();
                            }
                            else if (objChildnode.Attributes["propname"].Value == "FileName")
                            {
                                objNameInfo.OrginalFullPath = objChildnode.InnerText.Trim();
                            }
                            else if (objChildnode.Attributes["propname"].Value == "Environ_FileName")
                            {
                                if (!objChildnode.InnerText.Trim().Equals(string.Empty) && !objChildnode.InnerText.Contains(m_ResourceManager.GetString("varies")))
                                {
                                    string strEnvironmentFilePath = string.Empty;
                                    // Only these three variables are expanded, by literal
                                    // case-sensitive replacement. Any other %VAR% text stays as it
                                    // is.
                                    strEnvironmentFilePath = objChildnode.InnerText.Trim().Replace("%USERPROFILE%", System.Environment.ExpandEnvironmentVariables("%USERPROFILE%"));
                                    strEnvironmentFilePath = strEnvironmentFilePath.Replace("%ProgramFiles%", System.Environment.ExpandEnvironmentVariables("%ProgramFiles%"));
                                    strEnvironmentFilePath = strEnvironmentFilePath.Replace("%HOMEDRIVE%", System.Environment.ExpandEnvironmentVariables("%HOMEDRIVE%"));
                                    objNameInfo.OrginalEnvironPath = strEnvironmentFilePath;
                                }
                            }
                            else if (objChildnode.Attributes["propname"].Value == "Relative_FileName")
                            {
                                // The current directory is switched to the browsed sheet-set
                                // folder so that FileInfo resolves the relative path against it.
                                // It is restored afterwards. If FileInfo throws, the restore call
                                // is skipped, because the catch sits outside the loop.
                                SetEnvironmentalCurrentPath(SSMPropEditor.strBrowsedFiledPath);
                                if (!objChildnode.InnerText.Trim().Equals(string.Empty) && !objChildnode.InnerText.Contains(m_ResourceManager.GetString("varies")))
                                {
                                    FileInfo oFileInfo = new FileInfo(objChildnode.InnerText.Trim());
                                    objNameInfo.OrginalRelativePath = oFileInfo.FullName;
                                }
                                SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
                            }
                            else if (objChildnode.Attributes["propname"].Value == "SpecialFolder_FileName")
                            {
                                // Unlike the other variants, this one is stored even when the text
                                // is empty or "varies". Only the two listed placeholders are
                                // replaced.
                                string strEnvironmentFilePath = string.Empty;
                                strEnvironmentFilePath = objChildnode.InnerText.Trim().Replace("$(CSIDL_PERSONAL)", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                                strEnvironmentFilePath = strEnvironmentFilePath.Replace("$(CSIDL_PROGRAM_FILES)", System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));                                
                                objNameInfo.OrginalSpecialPath = strEnvironmentFilePath;
                            }
                            else if (objChildnode.Attributes["propname"].Value == "Unc_FileName")
                            {
                                if (!objChildnode.InnerText.Trim().Equals(string.Empty) && !objChildnode.InnerText.Contains(m_ResourceManager.GetString("varies")))
                                {
                                    objNameInfo.OrginalUNCPath  = objChildnode.InnerText.Trim();                                    
                                }
                            }
                            else if (objChildnode.Attributes["propname"].Value == "Local_FileName")
                            {
                                if (!objChildnode.InnerText.Trim().Equals(string.Empty) && !objChildnode.InnerText.Contains(m_ResourceManager.GetString("varies")))
                                {
                                    objNameInfo.OrginalLocalPath = objChildnode.InnerText.Trim();                                    
                                }
                            }
                        }
                        // The file name comes from the first path variant that contains ".dwg",
                        // checked in this order: FileName, Environ, Relative, SpecialFolder, UNC,
                        // Local. If none contains it, the value read from "Name" is kept.
                        if (!objNameInfo.OrginalFullPath.Equals(string.Empty) && (objNameInfo.OrginalFullPath.ToLower().Contains(".dwg")))
                        {
                            objNameInfo.OrignalFileName = Path.GetFileName(objNameInfo.OrginalFullPath);
                        }
                        else if (!objNameInfo.OrginalEnvironPath.Equals(string.Empty) && (objNameInfo.OrginalEnvironPath.ToLower().Contains(".dwg")))
                        {
                            objNameInfo.OrignalFileName = Path.GetFileName(objNameInfo.OrginalEnvironPath);
                        }
                        else if (!objNameInfo.OrginalRelativePath.Equals(string.Empty) && (objNameInfo.OrginalRelativePath.ToLower().Contains(".dwg")))
                        {
                            objNameInfo.OrignalFileName = Path.GetFileName(objNameInfo.OrginalRelativePath);
                        }
                        else if (!objNameInfo.OrginalSpecialPath.Equals(string.Empty) && (objNameInfo.OrginalSpecialPath.ToLower().Contains(".dwg")))
                        {
                            objNameInfo.OrignalFileName = Path.GetFileName(objNameInfo.OrginalSpecialPath);
                        }
                        else if (!objNameInfo.OrginalUNCPath.Equals(string.Empty) && (objNameInfo.OrginalUNCPath.ToLower().Contains(".dwg")))
                        {
                            objNameInfo.OrignalFileName = Path.GetFileName(objNameInfo.OrginalUNCPath);
                        }
                        else if (!objNameInfo.OrginalLocalPath.Equals(string.Empty) && (objNameInfo.OrginalLocalPath.ToLower().Contains(".dwg")))
                        {
                            objNameInfo.OrignalFileName = Path.GetFileName(objNameInfo.OrginalLocalPath);
                        }                        
                        // The entry is added even when no path variant was found.
                        objFileNameInfo.Add(objNameInfo);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->AllSheetID(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion
    }

}
