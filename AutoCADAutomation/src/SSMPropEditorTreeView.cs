/*
 * Part of the property-editor form: it rewrites the loaded XML document after tree nodes are
 * dragged, hides the side panel when the tree or ribbon tabs are clicked, shows and hides a
 * progress window, labels the Vault state of the selected tree nodes, and builds sheet tooltips
 * from file details and custom properties. The drag-and-drop update walks the parallel
 * selected-name and selected-ID lists together. For each entry it resolves which XML node list to
 * rewrite, then removes and reinserts children and saves Doc to xmlpath. The checkout prompt reads
 * the status label that LabelTheSelectedFileVaultStatus writes, and refreshes it after a checkout,
 * so the label must be current before the prompt runs.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        /// <summary>
        /// The strNode argument is overwritten on every pass with the current entry of
        /// arrSelectedNodeName, so the value passed in is never used. arrSelectedNodeName and
        /// arrSelectedNodeID are read by the same index, so they must have the same length. Both
        /// lists are cleared at the end only when no exception occurs.
        /// </summary>
        private void UpdateXML_Sortedby_Drag_and_Drop(String strNode)
        {
            try
            {
                Dictionary<String, String> strChildNode = new Dictionary<string, string>();
                XmlNodeList xmlNodeListStore;
                XmlDocument xmldoc;
                NodeCollection nodes = advTree1.Nodes;
                duplicatenode = string.Empty;
                for (int i = 0; i < arrSelectedNodeName.Count; i++)
                {
                    strNode = arrSelectedNodeName[i].ToString();
                    selectedHashNo = arrSelectedNodeID[i].ToString();
                    // Per-selection state is reset here. _DraggedNodeParent is cleared and then
                    // read after the tree search, so a parent name found for the previous
                    // selection cannot leak into this one.
                    strChildNode.Clear();
                    dSelectedHashID.Clear();
                    IsSelectednode = true;
                    _DraggedNodeParent = string.Empty;

                    // Every top-level node of advTree1 is searched with the current name and hash
                    // ID. strChildNode is passed by reference so the search can fill it for the
                    // removal step below.
                    foreach (Node node in nodes)
                    {
                        Drag_And_Drop_Find_Recursive_Tag(node, ref strChildNode, strNode, selectedHashNo);
                    }

                    string DraggedName = string.Empty;


                    To_Find_Dragged_Node_Is_SheetSet(_DraggedNodeParent, ref DraggedName);

                    bool bolChkFlg = false;
                    xmldoc = Doc;
                    // Every AcSmSubset element anywhere in Doc is selected here. This list is used
                    // unchanged only when the resolved name contains the subset marker.
                    xmlNodeListStore = xmldoc.SelectNodes(".//AcSmSubset");
                    dynamic AcSmCustomPropsNodes = null;

                    string sNodeName = string.Empty;

                    // A parent name that resolves to the sheet-set marker is used directly.
                    // Otherwise the name is looked up from the dragged node itself.
                    if (DraggedName.Contains(_AcSmSheetSet))
                    {
                        sNodeName = DraggedName;
                    }
                    else
                    {
                        To_Find_Dragged_Node_Is_SubSet(strNode, ref sNodeName);
                    }

                    // The sheet-set marker is tested before the subset marker, so a name
                    // containing both takes the root branch. A name containing neither falls to
                    // the sheet-set helper and, failing that, to the property scan.
                    if (sNodeName.Contains(_AcSmSheetSet))
                    {
                        Selected_AcSmSubset_Sheet_Drag_And_Drop_To_Root(_DraggedNodeParent, ref AcSmCustomPropsNodes, ref sNodeName, ref bolChkFlg);
                    }
                    else if (sNodeName.Contains(_AcSmSubset))
                    {
                        AcSmCustomPropsNodes = xmlNodeListStore;
                    }
                    else
                    {
                        Selected_AcSmSubset_Sheet_Drag_And_Drop_IsSheetSet(_DraggedNodeParent, ref AcSmCustomPropsNodes, ref sNodeName, ref bolChkFlg);
                        if (!bolChkFlg)
                        {
                            // This scan runs only when the helper did not set bolChkFlg. Each
                            // AcSmProp directly under an AcSmSubset is compared with the parent
                            // name after commas are removed and both sides are trimmed; for
                            // example, a parent of "Part A," becomes "Part A" and matches a prop
                            // whose trimmed text is "Part A".
                            xmlNodeListStore = xmldoc.SelectNodes(".//AcSmSubset/AcSmProp");
                            foreach (XmlNode node in xmlNodeListStore)
                            {
                                if (_DraggedNodeParent.Replace(",", "").Trim() == node.InnerText.ToString().Trim())
                                {
                                    bolChkFlg = true;
                                    // The siblings of the matched prop, that is the children of
                                    // its subset element, become the list whose order is
                                    // rewritten.
                                    AcSmCustomPropsNodes = node.ParentNode.ChildNodes;
                                    bool IsNodeUpdatedFirst = false;
                                    bool IsNodeUpdated = false;

                                    // Once a Name prop equal to the parent name is seen,
                                    // IsNodeUpdated stays true for the rest of the siblings. The
                                    // first AcSmSubset or AcSmSheet child after that point
                                    // supplies sNodeName.
                                    foreach (XmlNode propnode in AcSmCustomPropsNodes)
                                    {
                                        if (propnode.Attributes["propname"] != null && propnode.Attributes["propname"].Value == "Name" && propnode.InnerXml.ToString() == _DraggedNodeParent.Replace(",", "").Trim())
                                        {
                                            IsNodeUpdated = true;
                                        }
                                        if (IsNodeUpdated)
                                        {
                                            if (propnode.Name.ToString() == "AcSmSubset" || propnode.Name.ToString() == "AcSmSheet")
                                            {
                                                // Only the first subset or sheet element after the
                                                // matching name sets sNodeName; later matches are
                                                // ignored.
                                                if (!IsNodeUpdatedFirst)
                                                {
                                                    sNodeName = propnode.Name.ToString();
                                                    IsNodeUpdatedFirst = true;
                                                }
                                            }
                                        }
                                    }
                                    // Only the first matching AcSmProp is used; later subsets with
                                    // the same name are not examined.
                                    break;
                                }
                            }
                        }
                    }

                    string _Parent_NewValue = string.Empty;
                    // AcSmCustomPropsNodes stays null when no branch resolved a list, and then
                    // nothing is moved for this selection. Removal must run before insertion
                    // because it fills _Parent_NewValue, which the insert step consumes.
                    if (AcSmCustomPropsNodes != null && IsSelectednode)
                    {
                        Remove_Selected_AcSmSubset_Sheet_Drag_And_Drop(strChildNode, AcSmCustomPropsNodes, ref _Parent_NewValue, sNodeName);

                        Insert_RemoveChilds_In_SelectedOrder_Using_DragAndDrop(AcSmCustomPropsNodes, sNodeName, _Parent_NewValue, ref bolChkFlg);
                    }

                    // Doc is saved after each selection so that the next pass searches the updated
                    // document.
                    SaveXMLDoc(Doc, xmlpath, false);
                    strSeletedNodeName = string.Empty;
                }
               
                strSubsetNode.Clear();
                // This save and the resets after it also run when the selection lists are empty
                // and the loop body never executes.
                SaveXMLDoc(Doc, xmlpath, false);
                _DragCount = 0;
                bMsgBox = 0;
                arrSelectedNodeID.Clear();
                arrSelectedNodeName.Clear();

            }
            catch (Exception ex)
            {
                // On failure the error is shown and logged. The selection lists and drag counters
                // keep their values on this path.
                MessageBoxEx.Show("Error Occured: UpdateXML_Sortedby_Drag_and_Drop() ->" + ex.Message);
                
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->UpdateXML_Sortedby_Drag_and_Drop(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");


            }
        }

        #region EXTERNAL
        /// <summary>
        /// Every handler in this region does nothing but call this method, so clicking the tree or
        /// any of these ribbon items closes the side navigation.
        /// </summary>
        private void SideNavigationHide()
        {
            if (sideNav1.Visible)
            {
                sideNav1.Visible = false;
            }
        }

        private void advTree1_Click(object sender, EventArgs e)
        {
            SideNavigationHide();
        }

        private void ribValut_ItemClick(object sender, EventArgs e)
        {
            SideNavigationHide();
        }

        private void rbnTabExport_Click(object sender, EventArgs e)
        {
            SideNavigationHide();
        }

        private void ribTabImport_Click(object sender, EventArgs e)
        {
            SideNavigationHide();
        }

        private void rbnHome_Click(object sender, EventArgs e)
        {
            SideNavigationHide();
        }

        private void rbnProperties_Click(object sender, EventArgs e)
        {
            SideNavigationHide();
        }

        private void rbnEditSheetSet_Click(object sender, EventArgs e)
        {
            SideNavigationHide();
        }

        private void rbnClipboard_Click(object sender, EventArgs e)
        {
            SideNavigationHide();
        }
        #endregion


        /// <summary>
        /// Matches are added to the caller's running total rather than to a fresh count, so one
        /// counter can be carried across several nodes. Each child must carry a propname attribute,
        /// because its Value is read without a null check.
        /// </summary>
        private void GetTotalNumberAttributesOfXMLNode(XmlNode node, ref int totalNumberrCount)
        {
            foreach (XmlNode nd in node)
            {
                if (nd.Attributes["propname"].Value == "Number")
                {
                    totalNumberrCount += 1;
                }
            }
        }

        /// <summary>
        /// The progress window is created once and then reused. It is centred on the form; for
        /// example, a form at X=100 with width 800 and a window of width 300 gives X = 100 + (800 -
        /// 300) / 2 = 350.
        /// </summary>
        private void ShowProgress()
        {
            if (progressAlert == null)
            {
                progressAlert = new frmDisplayProgress(frmDisplayProgress.LoadStyle.OnShownDoEvents);
                progressAlert.Show();
                progressAlert.StartPosition = FormStartPosition.Manual;
                progressAlert.Location = new Point(Location.X + (Width - progressAlert.Width) / 2, Location.Y + (Height - progressAlert.Height) / 2);
                // The calling thread sleeps for two seconds after each show, in both branches.
                System.Threading.Thread.Sleep(2000);
            }
            else
            {
                progressAlert.Show();
                System.Threading.Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// The window is only hidden, not disposed, so the next ShowProgress call reuses the same
        /// instance.
        /// </summary>
        private void HideProgress()
        {
            if (progressAlert != null)
            {
                progressAlert.Hide();
            }
        }

        /// <summary>
        /// Builds lstTreeTagItems from the current tree selection, then writes either the root
        /// file's state or each selected item's Vault status into the status label. Any exception
        /// is logged only, and the label keeps whatever text it had reached.
        /// </summary>
        private void LabelTheSelectedFileVaultStatus()
        {
            try
            {


                lstTreeTagItems.Clear();

                if (CheckIsVaultFile())
                {
                    // Selected nodes are collected only for a Vault file. If any selected node has
                    // image index 0, the list is emptied and the loop stops, so the label falls
                    // back to the root file's state.
                    foreach (Node selTreeNode in advTree1.SelectedNodes)
                    {
                        //at least one is root AcSmSheetSet node included
                        if (selTreeNode.ImageIndex == 0)
                        {
                            lstTreeTagItems.Clear();
                            break;
                        }
                        else
                        {
                            TreeTagItem treeTagItem = new TreeTagItem();
                            // Each selected node's Tag must hold a TreeTagItem, or the cast throws
                            // and the catch below logs it.
                            treeTagItem = (TreeTagItem)selTreeNode.Tag;
                            lstTreeTagItems.Add(treeTagItem);
                        }
                    }
                }

                // The root-file check comes after the list is built, so a null root file returns
                // early with the label unchanged.
                var rootFile = clsVaultIntegration.RootFile;
                if (rootFile == null)
                { return; }

                ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SSMPropEditor));

                // The label is first reset to its designer resource text. With no collected items
                // it then takes the resource string keyed by the root file's check-out state.
                lblSelectedVaultFileStatusValue.Text = resources.GetString("lblSelectedVaultFileStatusValue.Text");
                if (lstTreeTagItems.Count <= 0)
                {
                    if (rootFile.CheckedOut)
                    {
                        lblSelectedVaultFileStatusValue.Text = resources.GetString("Checked Out");
                    }
                    else
                    {
                        lblSelectedVaultFileStatusValue.Text = resources.GetString("Checked In");
                    }
                    return;
                }

                if (lstTreeTagItems.Count > 0)
                {
                    // The working path is derived from the root file's folder and the root
                    // checkout path. It is stored in strVaultCheckOutCurrentPath, which the
                    // checkout prompt also passes to the Vault call.
                    var worFolder = vaultIntegration.GetFolderByMasterID(rootFile.MasterId);
                    strVaultCheckOutCurrentPath = string.Empty;
                    strVaultCheckOutCurrentPath = vaultIntegration.getWorkingFolder(worFolder.FullName, strVaultCheckOutRootPath);

                    clsVaultIntegration.blnIsRootFileUpdated = false;
                    bool bKeepCheckedOut = chkKeepCheckOut.Checked;
                    var startFile = clsVaultIntegration.RootFile;
                    var istatus = string.Empty;
                    // Each status call overwrites the label, so with several items it ends on the
                    // last item's status; for example, three selected sheets leave the third
                    // sheet's status.
                    for (var i = 0; i < lstTreeTagItems.Count; i++)
                    {
                        TreeTagItem treeTagItem = new TreeTagItem();
                        treeTagItem = lstTreeTagItems[i];
                        vaultIntegration.GetTheVaultStatusOfSelectedFile(startFile, treeTagItem.UniqueId, strVaultCheckOutRootPath, strVaultCheckOutCurrentPath, bKeepCheckedOut, ref istatus);
                        lblSelectedVaultFileStatusValue.Text = istatus;

                    }

                }
                else if (rootFile.MaxCkInVerNum < rootFile.VerNum && lstTreeTagItems.Count <= 0)
                {
                    if (rootFile.CheckedOut)
                    {
                        return;
                    }
                }

                if (clsVaultIntegration.blnIsNewFile)
                {

                    return;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();

                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->LabelTheSelectedFileVaultStatus(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }


        /// <summary>
        /// IsShow becomes true whenever the label reads "Checked In" (ignoring case), even when the
        /// dialog itself is suppressed by either flag. A Yes answer checks out the root file and
        /// refreshes the label; a No answer sets the apply-alert flags the other way. Any other
        /// answer combination leaves those flags unchanged.
        /// </summary>
        private void CheckoutConfirmationPopupWhileEditSheetProperty(ref bool IsShow)
        {
            IsShow = false;

            if (string.Equals(lblSelectedVaultFileStatusValue.Text, "Checked In", StringComparison.OrdinalIgnoreCase))
            {
                int SelectedIndex = advTree1.SelectedIndex;
                
                IsShow = true;
                if (frmCheckoutConfirmAlert.bDontShowAgain == false)
                {
                    if (bReadOnlyAlertHide == false)
                    {
                        objFrmCheckoutConfirmAlert.ShowDialog();

                        if (objFrmCheckoutConfirmAlert.bYes == true && objFrmCheckoutConfirmAlert.bNo == false)
                        {
                            Autodesk.Connectivity.WebServices.File rootFile = null;
                            String strStatus = string.Empty;
                            rootFile = clsVaultIntegration.RootFile;

                            // When there is no root file, the method returns after the dialog
                            // without touching the apply-alert flags.
                            if (rootFile == null)
                            { return; }

                            var worFolder = vaultIntegration.GetFolderByMasterID(rootFile.MasterId);

                            vaultIntegration.CheckOutFile(strVaultCheckOutRootPath, rootFile.Id, worFolder.Id, rootFile.Name, ref strStatus, strVaultCheckOutCurrentPath, rootFile);
                            frmApplyAlert.bYes = true;
                            frmApplyAlert.bNo = false;
                            // The label is refreshed after the checkout, so a later call no longer
                            // finds "Checked In" and no longer prompts.
                            LabelTheSelectedFileVaultStatus();
                        }
                        else if (objFrmCheckoutConfirmAlert.bYes == false && objFrmCheckoutConfirmAlert.bNo == true)
                        {
                            frmApplyAlert.bYes = false;
                            frmApplyAlert.bNo = true;
                        }
                    }


                }

            }
        }

        /// <summary>
        /// The node gets image 2 when the file exists and image 14 when it is missing. The tooltip
        /// text is built from sheetsTooltip fields and the custom properties, then cached for both
        /// the cell and the node.
        /// </summary>
        private void UpdateFileTooltip(DevComponents.AdvTree.Cell objCell, SheetsTooltip sheetsTooltip, XmlNode customPropertiesNode, string strDispValue, string Desc, string filename, string strdstPath, string relativeFileName, bool bFileExisting, Node advTreeNode)
        {
            var tooltipBuilder = new System.Text.StringBuilder();

            if (bFileExisting)
            {
                advTreeNode.ImageIndex = 2;

                sheetsTooltip.Description = Desc;
                sheetsTooltip.Sheet = strDispValue;
                string dirPath = string.IsNullOrEmpty(relativeFileName) ? "" : System.IO.Path.GetDirectoryName(relativeFileName);
                // For an existing file, a relative name such as ".\S1.dwg" gives the directory
                // ".", which trims to empty, so the location becomes strdstPath without its
                // trailing backslash. A name such as "Sub\S1.dwg" gives strdstPath combined with
                // "Sub".
                sheetsTooltip.Location = string.IsNullOrEmpty(dirPath.Trim('.')) ? strdstPath.TrimEnd('\\') : System.IO.Path.Combine(strdstPath, dirPath);
            }
            else
            {
                advTreeNode.ImageIndex = 14;

                if (!string.IsNullOrEmpty(relativeFileName) &&
                    !relativeFileName.Contains("*") &&
                    relativeFileName.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0)
                {
                    try
                    {
                        // The relative name is appended with no separator added, so strdstPath
                        // must end with one. GetFullPath resolves ".." segments; for example,
                        // "D:\Proj\" plus "..\Other\S.dwg" gives the location "D:\Other".
                        sheetsTooltip.Location = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(strdstPath + relativeFileName));
                    }
                    catch
                    {
                        // If resolving the path throws, the location falls back to the directory
                        // part of strdstPath; for "D:\Proj\" that is "D:\Proj".
                        sheetsTooltip.Location = System.IO.Path.GetDirectoryName(strdstPath);
                    }
                }
                else
                {
                    sheetsTooltip.Location = System.IO.Path.GetDirectoryName(strdstPath);
                }
            }

            // The stored status is shown only for an existing file, since only then is it expected
            // to have been filled from the file's details.
            tooltipBuilder.AppendLine("Status: " + (bFileExisting ? sheetsTooltip.Status : "File is Missing"));
            tooltipBuilder.AppendLine("Sheet: " + strDispValue);
            tooltipBuilder.AppendLine("Description: " + Desc);
            tooltipBuilder.AppendLine();
            tooltipBuilder.AppendLine("Views: ");
            tooltipBuilder.AppendLine(string.IsNullOrEmpty(sheetsTooltip.Views) ? "[none]" : sheetsTooltip.Views);

            tooltipBuilder.AppendLine();
            tooltipBuilder.AppendLine("File Name: " + sheetsTooltip.FileName);
            tooltipBuilder.AppendLine("Location: " + sheetsTooltip.Location);
            tooltipBuilder.AppendLine("File Size: " + sheetsTooltip.FileSize);
            tooltipBuilder.AppendLine("Last Saved: " + sheetsTooltip.LastSaved);
            tooltipBuilder.AppendLine();

            if (customPropertiesNode != null)
            {
                // A custom property line is added only when both its propname attribute and the
                // text of its Value child are non-empty.
                foreach (XmlNode custPropNode in customPropertiesNode)
                {
                    var propName = custPropNode.Attributes["propname"]?.Value;
                    var propValue = custPropNode.SelectSingleNode("AcSmProp[@propname='Value']")?.InnerText;
                    if (!string.IsNullOrEmpty(propName) && !string.IsNullOrEmpty(propValue))
                    {
                        tooltipBuilder.AppendLine(propName + ": " + propValue);
                    }
                }
            }

            string concurrentTooltipText = tooltipBuilder.ToString();
            CacheTooltipForCell(objCell, concurrentTooltipText);
            CacheTooltipForNode(advTreeNode, concurrentTooltipText);

            // The cell's own Tooltip is cleared, so the text is held only in the two caches.
            if (!string.IsNullOrEmpty(objCell.Tooltip))
            {
                objCell.Tooltip = string.Empty;
            }
        }

        /// <summary>
        /// FileInfo.Length throws for a file that does not exist, so the file must exist before
        /// this is called. The KB figure truncates; for example, 2,560 bytes gives "2KB (2560)
        /// bytes".
        /// </summary>
        private void ProcessFileInfo(string filePath, SheetsTooltip sheetsTooltip)
        {
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
            sheetsTooltip.Status = fileInfo.IsReadOnly ? "Locked" : "Accessible";
            long fileSizeInKB = fileInfo.Length / 1024;
            sheetsTooltip.FileSize = fileSizeInKB.ToString() + "KB (" + fileInfo.Length.ToString() + ") bytes";
            sheetsTooltip.LastSaved = fileInfo.LastWriteTime.ToString(@"dddd, MMMM dd, yyyy HH:mm:ss tt");
        }

        /// <summary>
        /// Empty paths, paths containing the *VARIES* marker and paths with invalid characters
        /// return false without touching the disk. Otherwise the existence check runs on a task,
        /// and the caller waits at most timeout milliseconds. A check that runs past the timeout
        /// returns false while the task keeps running, and any exception inside the check also
        /// gives false.
        /// </summary>
        public static bool VerifyFileExists(string filepath, int timeout)
        {
            if (string.IsNullOrEmpty(filepath) || filepath.Contains("*VARIES*") || filepath.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }
            var task = new System.Threading.Tasks.Task<bool>(() =>
            {
                try
                {
                    return new System.IO.FileInfo(filepath).Exists;
                }
                catch
                {
                    return false;
                }
            });
            task.Start();
            return task.Wait(timeout) && task.Result;
        }

        /// <summary>
        /// The relative executable path is resolved against the process's current directory, not
        /// the application folder. Each argument is wrapped in quotes, and a null argument becomes
        /// an empty quoted argument. The call blocks until the tool exits. A failed start yields
        /// -1, which cannot be told apart from the tool itself exiting with -1.
        /// </summary>
        private int LaunchDSTTool(string firstArgument, string secondArgument)
        {
            try
            {
                // Define the path to the executable
                string executablePath = @".\SSMPropEditorDSTTool.exe";

                // Configure the process start parameters
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = executablePath,
                    Arguments = $"\"{firstArgument ?? string.Empty}\" \"{secondArgument ?? string.Empty}\"",
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                // Start the process
                using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(startInfo))
                {
                    // Process.Start returns null when no new process was started.
                    if (process == null)
                        return -1;

                    // Wait for the external tool to close
                    process.WaitForExit();

                    // Return the exit code of the process
                    return process.ExitCode;
                }
            }
            catch (Exception)
            {

                return -1;
            }
        }

        /// <summary>
        /// Releases the designer's component container before the base form disposes its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
