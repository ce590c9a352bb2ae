/*
 * Handles dropping a single .dst file onto the form or the tree, manages node moves inside the
 * tree, and shows a preview picture for the selected sheet's drawing. The drag handlers share the
 * validData and filename fields: DragEnter fills them through GetFilename, and DragDrop uses them.
 * DragDrop then calls is_Property_Value_Changed, which can clear validData on Cancel, before
 * loading the file. BeforeNodeDrop copies the tree into arrAdvTree, so AfterNodeDrop can put it
 * back when a move breaks the placement or duplicate-name rules. The preview finds a drawing path
 * from the grid, the sheet's XML record or the node tooltip, then tries the previewCache,
 * companion image files, the embedded thumbnail, the shell thumbnail and finally a generated PNG.
 */
#pragma warning disable 0168
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault;
using AutoCADAutomation.All_Classes;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Ookii.Dialogs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Grid = Xceed.Grid;
using XElement = System.Xml.Linq.XElement;
using File = System.IO.File;

namespace AutoCADAutomation
{
    /// <summary>
    /// Summary description for SSMPropEditor.
    /// </summary>
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region Forms Events
        /// <summary>
        /// Prompts only when at least one of the six leave flags is true. Yes runs the save
        /// button's handler. No copies xmltemppath back over xmlpath and rebuilds the grid. Cancel
        /// clears validData. When no flag is set, there is no prompt and bSave is cleared. Every
        /// exception is swallowed, so the caller always continues.
        /// </summary>
        private void is_Property_Value_Changed(object sender, System.EventArgs e)
        {
            try
            {
                if (bFirstGridLeave || bSecondGridLeave || bSheetSetLeave || bProjControlLeave || bSheetCustomLeave || bSheetcreationleave)
                {
                    
                    try
                    {
                        // The question is built from the "SaveChangesSS" resource string followed
                        // by the sheet set name in quotes; Yes is the default button.
                        DialogResult d = DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("SaveChangesSS") + " \"" + strSheetSetName + "\"?",
                                                                                    m_ResourceManager.GetString("SSMPropEditor"),
                                                                                    MessageBoxButtons.YesNoCancel,
                                                                                    MessageBoxIcon.Question,
                                                                                    MessageBoxDefaultButton.Button1);

                        if (d == DialogResult.Yes)
                        {
                            // Called with btnSaveQAT as sender, so the save runs exactly as if the
                            // toolbar button had been clicked.
                            btnSaveQAT_Click(btnSaveQAT, EventArgs.Empty);
                        }
                        else if (d == DialogResult.No)
                        {
                            // The No branch only does anything when the temp copy exists; without
                            // it nothing is restored and the caller goes on to load the dropped
                            // file.
                            if (File.Exists(xmltemppath))
                            {
                                // copyok gates both the temp-file deletion and the grid rebuild,
                                // so a failed copy leaves the temp file on disk and the grid
                                // untouched.
                                bool copyok = true;
                                try
                                {
                                    // overwrite the main DST with the temp (original) content
                                    File.Copy(xmltemppath, xmlpath, true);
                                }
                                catch (Exception e1)
                                {
                                    // The copy exception is dropped here; its only effect is
                                    // clearing copyok.
                                    copyok = false;
                                }
                                finally
                                {
                                    // By this point the restored file is already in place, so a
                                    // failed delete only leaves the temp file behind.
                                    try
                                    {
                                        // delete temp file now that we've restored
                                        if (copyok && File.Exists(xmltemppath))
                                        {
                                            File.Delete(xmltemppath);
                                        }
                                    }
                                    catch
                                    {
                                        // ignore deletion errors
                                    }
                                }

                                // only regenerate the grid if the copy succeeded
                                if (copyok)
                                {
                                    // Reloads the grid from the file just restored, passing strfn
                                    // along with the path.
                                    ConvertDSTTOXML(xmlpath, strfn);
                                }
                            }
                        }
                        else if (d == DialogResult.Cancel)
                        {
                            // Cancel returns, but the finally still sets bSave and bCheck; clearing
                            // validData tells the drop handlers that called this not to load the new file.
                            validData = false;
                            return;
                        }
                    }
                    catch { }
                    finally
                    {
                        // This runs after every answer, including Cancel and a swallowed
                        // exception, whenever the prompt was reached.
                        bSave = true;
                        bCheck = true;
                    }
                }
                else
                {
                    // No pending-change flag was set, so there is nothing to save.
                    bSave = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true only when Copy is an allowed effect, the "FileName" data is an array of
        /// exactly one string, and that string ends in .dst in any letter case. filename receives
        /// the string whenever one single entry is found, even when the extension does not match;
        /// otherwise it stays empty. Example: "C:\Sets\Job.DST" gives ".dst" and true, while a
        /// two-file drag gives false with an empty filename.
        /// </summary>
        protected bool GetFilename(out string filename, DragEventArgs e)
        {
            bool ret = false;
            filename = String.Empty;
            if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                // The `as Array` cast yields null when the format is absent or is not an array,
                // and that case returns false.
                Array data = e.Data.GetData("FileName") as Array;
                if (data != null)
                {
                    if ((data.Length == 1) && (data.GetValue(0) is String))
                    {
                        filename = ((string[])data)[0];
                        // ToLower lets ".DST" and ".Dst" match. A name without an extension gives
                        // an empty string and is rejected.
                        string ext = Path.GetExtension(filename).ToLower();
                        if (ext == ".dst")
                        {
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Sets Copy as the effect only when GetFilename succeeded and the FileDrop format is also
        /// present. Otherwise the effect keeps its default and the form shows no drop target.
        /// </summary>
        private void SSMPropEditor_DragEnter(object sender, DragEventArgs e)
        {
            validData = GetFilename(out filename, e);
            if ((validData) && (e.Data.GetDataPresent(DataFormats.FileDrop)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Acts only when DragEnter accepted the data. It takes the first FileDrop entry, not the
        /// name found by GetFilename. It then offers to save or discard the open set, records the
        /// path, marks the file as new for the vault code and loads it. Finally it sets the window
        /// title and resets the shared drag state.
        /// </summary>
        private void SSMPropEditor_DragDrop(object sender, DragEventArgs e)
        {
            if (validData)
            {
                lstTreeNodeStatus.Clear();

                String[] Files = (String[])e.Data.GetData(DataFormats.FileDrop);
                filename = Files[0].ToString().Trim();

                // This may show the save prompt; answering Cancel clears validData, which the next
                // line checks to abandon the drop.
                is_Property_Value_Changed(sender, e);
                if (!validData) { filename = string.Empty; return; }
                strBrowsedFiledPath = string.Empty;
                strBrowsedFiledPath = filename;
                // The new-file flag is set before drag_Drop_LoadFile runs.
                clsVaultIntegration.blnIsNewFile = true;
                drag_Drop_LoadFile(true, sender, e);
                this.Text = TitleHelper.GetFormattedTitle(m_ResourceManager.GetString("SSMPropEditor"), strBrowsedFiledPath);
                // Resetting both fields means a later drop is accepted only after a fresh
                // DragEnter has validated it.
                validData = false;
                filename = string.Empty;
            }
        }

        /// <summary>
        /// A file drag that leaves the tree without dropping turns the tree's own node dragging
        /// back on; DragEnter had turned it off.
        /// </summary>
        private void advTree1_DragLeave(object sender, EventArgs e)
        {
            advTree1.DragDropEnabled = true;
        }

        /// <summary>
        /// Calls Sort_Drag_And_Drop on every entry, then applies the same .dst check as the form.
        /// While a valid file hovers, the tree's DragDropEnabled is off; DragLeave or DragDrop
        /// turns it back on.
        /// </summary>
        private void advTree1_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                Sort_Drag_And_Drop(); 
                validData = GetFilename(out filename, e);
                if ((validData) && (e.Data.GetDataPresent(DataFormats.FileDrop)))
                {
                    e.Effect = DragDropEffects.Copy;
                    advTree1.DragDropEnabled = false;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged with source, message and stack trace, and the drag
                // continues with whatever effect was already set.
                ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_DragEnter(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Runs for every drop on the tree, so _DragCount, isChangedOrder and the cleared
        /// _DraggedNodeParent change even when no file is involved. For a valid .dst it follows the
        /// same steps as the form's drop. It also closes the current sheet set after the save
        /// prompt and before the new file loads.
        /// </summary>
        private void advTree1_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                _DraggedNodeParent = string.Empty;
                _DragCount++;
                isChangedOrder = true;

                if (validData)
                {
                    advTree1.DragDropEnabled = true;
                    lstTreeNodeStatus.Clear();

                    String[] Files = (String[])e.Data.GetData(DataFormats.FileDrop);
                    filename = Files[0].ToString().Trim();

                    is_Property_Value_Changed(sender, e);
                    if (!validData) { filename = string.Empty; return; }
                    // Closing happens only after the user answered Yes or No, because a Cancel
                    // returns on the line above.
                    closeSheetToolStripMenuItem_Click(sender, e);
                    
                    strBrowsedFiledPath = string.Empty;
                    strBrowsedFiledPath = filename;
                    
                    clsVaultIntegration.blnIsNewFile = true;
                    drag_Drop_LoadFile(true, sender, e);
                    
                    // filename holds the same path as strBrowsedFiledPath at this point, so the
                    // title matches the form-level drop.
                    this.Text = TitleHelper.GetFormattedTitle(m_ResourceManager.GetString("SSMPropEditor"), filename);
                    validData = false;
                    filename = string.Empty;
                }
                else
                {
                    // A drop of anything other than a single .dst file only clears the shared drag
                    // state.
                    validData = false;
                    filename = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->advTree1_DragDrop(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }
        
        #endregion


        #region Advtree
        /// <summary>
        /// Deep-copies each root node into arrAdvTree before the tree applies the move.
        /// AfterNodeDrop rebuilds the tree from this copy on rejection and puts back only the first
        /// entry, at position 0.
        /// </summary>
        private void AdvTree1_BeforeNodeDrop(object sender, DevComponents.AdvTree.TreeDragDropEventArgs e)
        {
            arrAdvTree.Clear();
            foreach (Node node in advTree1.Nodes)
            {
                arrAdvTree.Add(node.DeepCopy());
            }

        }

        /// <summary>
        /// Checks a node move after the tree has applied it. First, a drop onto a parent with image
        /// index 2 or 14 moves the node to sit right after that parent among its siblings. Then,
        /// for each dragged name, it finds the tree node whose UniqueId matches the paired key. It
        /// rejects the move if that node has no parent or if a duplicate name is found. Otherwise
        /// it refreshes the preview. btnApply_Click runs at the end in every case.
        /// </summary>
        private void AdvTree1_AfterNodeDrop(object sender, DevComponents.AdvTree.TreeDragDropEventArgs e)
        {
            string itemnodeid = string.Empty;
            bool bParentNode = false;
            XmlNodeList L = Doc.SelectNodes(".//AcSmSheet");
            // bSave is set up front and cleared only when the move is rejected.
            bSave = true;

            // Parents with image index 2 or 14 do not receive the node as a child here. Example:
            // if such a parent is at index 3 in its own parent's Nodes, the dropped node is
            // inserted at index 4.
            if (e.NewParentNode != null && (e.NewParentNode.ImageIndex == 2 || e.NewParentNode.ImageIndex == 14))
            {
                if (e.Node != null && e.NewParentNode != null)
                {
                    int index = e.NewParentNode.Parent.Nodes.IndexOf(e.NewParentNode);
                    if (index != -1)
                    {
                        index = index + 1;
                        e.NewParentNode.Parent.Nodes.Insert(index, e.Node);
                    }
                }
            }

            int i = 0; int iCount = 0;
            // DraggedNodeName[i] is paired with the i-th key of DraggedNodeID in enumeration
            // order, so both collections must list the dragged nodes in the same order and count.
            for (i = 0; i < DraggedNodeName.Count; i++)
            {
                // The duplicate counter restarts for each dragged name, so matches for one name
                // never count toward another.
                iCount = 0;
                foreach (Node subsets_node in AllNodes(advTree1.Nodes))
                {
                    // Every node's Tag is cast to TreeTagItem; the match is made on UniqueId as a
                    // string.
                    itemnodeid = ((TreeTagItem)(object)subsets_node.Tag).UniqueId.ToString();
                    if (DraggedNodeID.Keys.ElementAt(i).ToString() == itemnodeid)
                    {
                        Node new_SheetSet_N0de = subsets_node.Parent;
                        string sheetset_name;
                        try
                        {
                            // For a node at the root, Parent is null, and calling ToString throws.
                            // The catch treats that as a drop outside any sheet set.
                            sheetset_name = subsets_node.Parent.ToString();
                        }
                        catch
                        {
                            bParentNode = true; //validation for sheetset or subset node

                            DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("DroppedunderaSheetSet"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // The break leaves the search over all nodes; the check after Lbl_End
                            // then sees bParentNode and rolls the tree back.
                            break;
                        }
                        string new_SheetSet_Node_id = ((TreeTagItem)(object)new_SheetSet_N0de.Tag).UniqueId.ToString();

                        foreach (object osheetset_subsetsnode in AllNodes(new_SheetSet_N0de.Nodes))
                        {                            
                            string sheetset_subsetsnode = ((System.Object)(DevComponents.AdvTree.Node)(osheetset_subsetsnode)).ToString();

                            // The target string puts ", " before the dragged name and is compared
                            // against each node's ToString result.
                            string dnodename = ", " + DraggedNodeName[i].ToString();
                            // When the new parent has image index 0, only the direct children of
                            // root nodes are scanned, using exact equality. A second match rejects
                            // the move. With zero or one match, the code still jumps to Lbl_End,
                            // which skips the preview refresh for this name.
                            if (new_SheetSet_N0de.ImageIndex == 0)
                            {
                                foreach (object ParentNode in advTree1.Nodes) //Parent nodes
                                {
                                    foreach (object ChildNode in ((Node)ParentNode).Nodes) //Child Nodes
                                    {
                                        if (((System.Object)(Node)(ChildNode)).ToString().Equals(dnodename))
                                        {
                                            iCount = iCount + 1;
                                            if (iCount > 1) //If subsets available under sheetset
                                            {
                                                DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("SubsetWithSameName"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                goto Lbl_End;
                                            }
                                        }
                                    }
                                }
                                goto Lbl_End;
                            }
                            // Otherwise every descendant of the new parent is checked with
                            // Contains. Any node whose text contains the target string counts, not
                            // only exact matches, and a second hit rejects the move.
                            if (sheetset_subsetsnode.Contains(dnodename))
                            {
                                iCount = iCount + 1;
                                if (iCount > 1) //If subsets available under sheetset
                                {
                                    DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("SubsetWithSameName"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    goto Lbl_End;
                                }
                            }
                        }
                        // The preview follows only a single selection; with several or no nodes
                        // selected, it is cleared.
                        try
                        {
                            if (advTree1.SelectedNodes.Count == 1)
                            {
                                var sheetNode = advTree1.SelectedNode;
                                if (ShouldShowPreview(sheetNode))
                                {
                                    UpdatePreviewForNode(sheetNode);
                                }
                                else
                                {
                                    picturePreview.Image = null;
                                }
                            }
                            else
                            {
                                picturePreview.Image = null;
                            }
                        }
                        catch { }
                    }
                }
            // Every rejection path jumps here or breaks to here, with iCount or bParentNode
            // telling the two apart.
            Lbl_End:;

                // On rejection, saving is disabled and the tree is rebuilt from the first snapshot
                // node. The loop also stops, so no later dragged names are checked.
                if (bParentNode || iCount > 1)
                {
                    bSave = false;
                    advTree1.Nodes.Clear();
                    advTree1.Nodes.Insert(0, arrAdvTree[0]);
                    advTree1.Refresh();
                    break;
                }
            }

            // Apply runs after both accepted and rejected moves.
            btnApply_Click(sender, e);
        }
        #endregion

        #region Preview handling
        // When a node is selected, update preview from its dwg file
        private void UpdatePreviewForNode(DevComponents.AdvTree.Node sheetNode)
        {
            // Nodes that ShouldShowPreview rejects get an empty picture. For the others, the
            // drawing path is looked for in the grid, then in the sheet's XML properties, then in
            // the node tooltip. The first path found goes through the image chain: cache,
            // companion file, embedded thumbnail, shell thumbnail, generated PNG.
            if (!ShouldShowPreview(sheetNode))
            {
                try { picturePreview.Image = null; } catch { }
                return;
            }
            string dwgPath = GetDwgPathFromGrid();

            if (string.IsNullOrEmpty(dwgPath))
            {
                // fallback: consult the full set of names collected from the XML
                dwgPath = ResolveDwgPathFromXml(sheetNode);
            }

            // Last-resort fallback: parse the sheet node's Tooltip or Text for a path or filename
            if (string.IsNullOrEmpty(dwgPath))
            {
                try
                {
                    // The tooltip is read line by line. A "Location:" line must be followed
                    // directly by a "File Name" line, and their combined path must exist. "Full
                    // Path" and "UNC Path" lines are accepted on their own if the path after the
                    // colon exists.
                    string tip = GetTooltipTextForNode(sheetNode);
                    if (!string.IsNullOrEmpty(tip))
                    {
                        // Common tooltip format:
                        // Location: C:\path\to\file
                        // File Name (2007 and above): Sheet A103.dwg
                        using (var sr = new System.IO.StringReader(tip))
                        {
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                line = line.Trim();
                                if (line.StartsWith("Location:", StringComparison.OrdinalIgnoreCase))
                                {
                                    string loc = line.Substring("Location:".Length).Trim();
                                    // find the file name on the next line if present
                                    string fileLine = null;
                                    // The line after "Location:" is read here whether or not it is
                                    // a File Name line, so the loop never tests that line as a
                                    // Full Path or UNC Path line.
                                    var next = sr.ReadLine();
                                    if (next != null && next.Trim().StartsWith("File Name", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Requires a colon with at least one character after it.
                                        // Example: "File Name (2007 and above): Sheet A103.dwg"
                                        // gives "Sheet A103.dwg".
                                        int p = next.IndexOf(':');
                                        if (p > 0 && p < next.Length - 1)
                                            fileLine = next.Substring(p + 1).Trim();
                                    }

                                    if (!string.IsNullOrEmpty(fileLine))
                                    {
                                        string candidateFull = System.IO.Path.Combine(loc, fileLine);
                                        if (System.IO.File.Exists(candidateFull))
                                        {
                                            dwgPath = candidateFull;
                                            break;
                                        }
                                    }
                                }

                                // Also handle direct 'Full Path' or 'UNC Path' lines
                                if (line.StartsWith("Full Path", StringComparison.OrdinalIgnoreCase) || line.StartsWith("UNC Path", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (line.Contains(":"))
                                    {
                                        // Splitting at the first colon keeps a drive letter
                                        // intact. Example: "Full Path: C:\Jobs\A1.dwg" gives
                                        // "C:\Jobs\A1.dwg".
                                        int idx = line.IndexOf(':');
                                        string candidate = line.Substring(idx + 1).Trim();
                                        if (System.IO.File.Exists(candidate))
                                        {
                                            dwgPath = candidate;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            // With no path from any source, the preview is cleared and nothing is cached.
            if (string.IsNullOrEmpty(dwgPath))
            {
                picturePreview.Image = null;
                return;
            }

            try
            {
                var fi = new System.IO.FileInfo(dwgPath);
                // A cache entry is reused only when its stored time equals the drawing's current
                // last-write time, so editing the drawing forces a reload.
                if (previewCache.TryGetValue(dwgPath, out var cached) && cached.Item2 == fi.LastWriteTimeUtc)
                {
                    picturePreview.Image = cached.Item1;
                    return;
                }

                // Try companion image formats first
                foreach (var ext in new[] { ".png", ".jpg", ".jpeg", ".bmp" })
                {
                    // The companion shares the drawing's folder and base name. Example:
                    // "C:\S\A103.dwg" is checked as A103.png, .jpg, .jpeg and then .bmp, and the
                    // first one that loads is used.
                    var companion = System.IO.Path.ChangeExtension(dwgPath, ext);
                    if (System.IO.File.Exists(companion))
                    {
                        Image img = null;
                        try
                        {
                            // The image is cloned so the stream can be closed right away.
                            // FileShare.ReadWrite lets the file open even while another process is
                            // writing it.
                            using (var fs = new System.IO.FileStream(companion, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                            using (var temp = Image.FromStream(fs))
                                img = (Image)temp.Clone();
                        }
                        catch
                        {
                            img = null;
                        }

                        if (img != null)
                        {
                            picturePreview.Image = img;
                            var cfi = new System.IO.FileInfo(companion);
                            // Companion images are cached with the companion file's own write
                            // time, not the drawing's.
                            previewCache[dwgPath] = new System.Tuple<Image, DateTime>(img, cfi.LastWriteTimeUtc);
                            return;
                        }
                    }
                }
                // Try to extract embedded thumbnail from the DWG binary
                var thumb = All_Classes.ThumbnailReader.GetBitmap(dwgPath);
                // Without an embedded thumbnail, the shell thumbnail is requested at a size of
                // 256.
                if (thumb == null)
                {
                    // Fallback: use Windows shell thumbnail (works for DWG with cached previews, SolidWorks, etc.)
                    var shellThumb = All_Classes.ShellThumbnail.GetThumbnail(dwgPath, 256);

                    if (shellThumb != null)
                    {
                        // The shell image is copied into a new Bitmap before use.
                        thumb = new Bitmap(shellThumb);
                    }
                }

                Image finalImg = thumb;

                // CreatePngPreviewForDwg writes a .png next to the drawing, so later lookups find
                // it in the companion loop above.
                if (finalImg == null)
                {
                    // Last resort: create a PNG from the DWG using our renderer
                    var generatedPng = CreatePngPreviewForDwg(dwgPath);
                    if (!string.IsNullOrEmpty(generatedPng) && System.IO.File.Exists(generatedPng))
                    {
                        try
                        {
                            using (var fs = new System.IO.FileStream(generatedPng, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                            using (var tmp = Image.FromStream(fs))
                                finalImg = (Image)tmp.Clone();
                        }
                        catch { finalImg = null; }
                    }
                }

                // A null image here leaves the picture box empty.
                picturePreview.Image = finalImg;
                try
                {
                    if (finalImg != null && previewPanel != null)
                    {
                        const int PreviewHeaderHeight = 16;
                        // The panel height fits the image to the group width minus 8, plus a
                        // 16-pixel header and 8 pixels of padding. It is clamped between
                        // PreviewPanelDefaultHeight and 300. Example: a client width of 208 and a
                        // 400×300 image give a fit of 0.5, so 150 + 16 + 8 = 174.
                        int availW = grpLeft.ClientSize.Width - 8;
                        double fit = Math.Min(1.0, (double)availW / Math.Max(1, finalImg.Width));
                        int img2y1 = (int)(finalImg.Height * fit) + PreviewHeaderHeight + 8;
                        int desired = Math.Max(PreviewPanelDefaultHeight, Math.Min(300, img2y1));
                        previewPanel.Height = desired;
                    }
                }
                catch { }
                if (finalImg != null)
                {
                    // Images from the thumbnail or generated PNG are cached under the drawing path
                    // with the drawing's write time.
                    previewCache[dwgPath] = new System.Tuple<Image, DateTime>(finalImg, fi.LastWriteTimeUtc);
                }
                else
                {
                    // Clear the picture box if no image was found
                    ClearPreviewBox(dwgPath);
                }
            }
            catch
            {
                // Any failure in the chain, such as a missing drawing file, ends with an empty
                // preview.
                ClearPreviewBox(dwgPath);
            }
        }

        /// <summary>
        /// Updates preview directly from grid path (bypasses tree node mapping timing issues)
        /// </summary>
        private void UpdatePreviewFromGridDirectly()
        {
            // Takes the path from the grid only, with no XML or tooltip fallback. A missing or
            // empty path clears the picture, and an existing file is passed to LoadDrawingPreview.
            try
            {
                if (advTree1.SelectedNodes.Count == 1)
                {
                    var sheetNode = advTree1.SelectedNode;
                    if (!ShouldShowPreview(sheetNode))
                    {
                        picturePreview.Image = null;
                        return;
                    }
                }
                // Get the current path from the grid
                string dwgPath = GetDwgPathFromGrid();

                if (string.IsNullOrEmpty(dwgPath))
                {
                    picturePreview.Image = null;
                    return;
                }

                // Load preview from the DWG path
                if (!System.IO.File.Exists(dwgPath))
                {
                    ClearPreviewBox(dwgPath);
                    return;
                }

                // Use the same improved preview logic that handles DWG files
                LoadDrawingPreview(dwgPath);
            }
            catch (Exception)
            {
                picturePreview.Image = null;
            }
        }

        /// <summary>
        /// Load preview from DWG - prioritize companion files, then the embedded thumbnail
        /// </summary>
        private void LoadDrawingPreview(string dwgPath)
        {
            // Runs the same cache, companion and thumbnail steps as UpdatePreviewForNode, but
            // without the shell-thumbnail step. On failure it only empties the picture. The
            // single-selection check is repeated here because the method can be reached without
            // going through the grid method.
            try
            {
                if (advTree1.SelectedNodes.Count == 1)
                {
                    var sheetNode = advTree1.SelectedNode;
                    if (!ShouldShowPreview(sheetNode))
                    {
                        picturePreview.Image = null;
                        return;
                    }
                }
                var fi = new System.IO.FileInfo(dwgPath);
                
                // Check cache first
                if (previewCache.TryGetValue(dwgPath, out var cached) && cached.Item2 == fi.LastWriteTimeUtc)
                {
                    picturePreview.Image = cached.Item1;
                    return;
                }

                // Try companion image formats first (PNG, JPG, JPEG, BMP)
                foreach (var ext in new[] { ".png", ".jpg", ".jpeg", ".bmp" })
                {
                    var companion = System.IO.Path.ChangeExtension(dwgPath, ext);
                    if (System.IO.File.Exists(companion))
                    {
                        Image img = null;
                        try
                        {
                            using (var fs = new System.IO.FileStream(companion, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                            using (var temp = Image.FromStream(fs))
                                img = (Image)temp.Clone();
                        }
                        catch
                        {
                            img = null;
                        }

                        if (img != null)
                        {
                            picturePreview.Image = img;
                            var cfi = new System.IO.FileInfo(companion);
                            previewCache[dwgPath] = new System.Tuple<Image, DateTime>(img, cfi.LastWriteTimeUtc);
                            return;
                        }
                    }
                }

                // Try to extract embedded thumbnail from the DWG binary
                var thumb = All_Classes.ThumbnailReader.GetBitmap(dwgPath);

                Image finalImg = thumb;

                if (finalImg == null)
                {
                    // Last resort: create a PNG from the DWG using our renderer
                    var generatedPng = CreatePngPreviewForDwg(dwgPath);
                    if (!string.IsNullOrEmpty(generatedPng) && System.IO.File.Exists(generatedPng))
                    {
                        try
                        {
                            using (var fs = new System.IO.FileStream(generatedPng, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                            using (var tmp = Image.FromStream(fs))
                                finalImg = (Image)tmp.Clone();
                        }
                        catch { finalImg = null; }
                    }
                }

                picturePreview.Image = finalImg;
                try
                {
                    if (finalImg != null && previewPanel != null)
                    {
                        const int PreviewHeaderHeight = 16;
                        int availW = grpLeft.ClientSize.Width - 8;
                        double fit = Math.Min(1.0, (double)availW / Math.Max(1, finalImg.Width));
                        int img2y1 = (int)(finalImg.Height * fit) + PreviewHeaderHeight + 8;
                        int desired = Math.Max(PreviewPanelDefaultHeight, Math.Min(300, img2y1));
                        previewPanel.Height = desired;
                    }
                }
                catch { }
                if (finalImg != null)
                {
                    previewCache[dwgPath] = new System.Tuple<Image, DateTime>(finalImg, fi.LastWriteTimeUtc);
                }
            }
            catch
            {
                picturePreview.Image = null;
            }
        }

        /// <summary>
        /// Public method to manually refresh preview from current grid path
        /// </summary>
        public void RefreshPreviewFromGrid()
        {
            // Goes straight to the grid-based update, so a sheet whose grid path is empty shows no
            // preview.
            UpdatePreviewFromGridDirectly();
        }

        public void ForceShowFileNotFound()
        {
            // Clears the preview; the fixed file name passed in does not change what is shown.
            ClearPreviewBox("TestFile.dwg");
        }

        /// <summary>
        /// Test method to verify PictureBox is working properly
        /// </summary>
        public void TestPictureBox()
        {
            // Shows a 200×150 red bitmap with white bold text in the picture box and refreshes it
            // and its panel. It returns without changes when either control is null, and swallows
            // any error.
            try
            {
                if (picturePreview == null)
                {
                    return;
                }

                if (previewPanel == null)
                {
                    return;
                }
                
                // Create a simple red test image
                var testBmp = new Bitmap(200, 150);
                using (var graphics = Graphics.FromImage(testBmp))
                {
                    graphics.Clear(Color.Red);
                    using (var font = new Font("Arial", 14, FontStyle.Bold))
                    using (var brush = new SolidBrush(Color.White))
                    {
                        graphics.DrawString("PICTURE BOX TEST", font, brush, 10, 50);
                    }
                }
                
                picturePreview.Image = testBmp;
                picturePreview.Refresh();
                previewPanel.Refresh();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws text centred on a white bitmap with a light gray 1-pixel border. The bitmap is at
        /// least PreviewPanelDefaultHeight wide and 80 high. The font size is width / 18, but not
        /// less than 10, so a width of 360 gives 20 points. The caller owns the returned bitmap.
        /// </summary>
        private Image CreateTextImage(string text, System.Drawing.Size targetSize)
        {
            int w = Math.Max(PreviewPanelDefaultHeight, targetSize.Width);
            int h = Math.Max(80, targetSize.Height);
            var bmp = new Bitmap(w, h);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                // choose font size relative to width
                float size = Math.Max(10f, w / 18f);
                using (var font = new Font("Segoe UI", size, FontStyle.Bold))
                using (var brush = new SolidBrush(Color.FromArgb(0x46, 0x46, 0x46)))
                using (var sf = new System.Drawing.StringFormat { Alignment = System.Drawing.StringAlignment.Center, LineAlignment = System.Drawing.StringAlignment.Center })
                {
                    var rect = new System.Drawing.RectangleF(0, 0, w, h);
                    g.DrawString(text, font, brush, rect, sf);
                }
                // subtle border
                using (var pen = new Pen(Color.LightGray, 1))
                {
                    g.DrawRectangle(pen, 0, 0, w - 1, h - 1);
                }
            }
            return bmp;
        }

        /// <summary>
        /// Marshals itself onto the control's thread when called from another thread. It disposes
        /// the image that was shown before and then applies the same panel-height rule as the
        /// preview methods.
        /// </summary>
        private void SetPreviewImage(Image img)
        {
            if (picturePreview.InvokeRequired)
            {
                picturePreview.Invoke(new System.Action<Image>(SetPreviewImage), img);
                return;
            }
            if (picturePreview.Image != null)
            {
                var old = picturePreview.Image;
                picturePreview.Image = null;
                old.Dispose();
            }
            picturePreview.Image = img;  
            try
            {
                if (img != null && previewPanel != null)
                {
                    const int PreviewHeaderHeight = 16;
                    int availW = grpLeft.ClientSize.Width - 8;
                    double fit = Math.Min(1.0, (double)availW / Math.Max(1, img.Width));
                    int img2y1 = (int)(img.Height * fit) + PreviewHeaderHeight + 8;
                    int desired = Math.Max(PreviewPanelDefaultHeight, Math.Min(300, img2y1));
                    previewPanel.Height = desired;
                }
            }
            catch { }
        }

        /// <summary>
        /// Same thread marshalling as SetPreviewImage; the image being removed is disposed, not
        /// just detached.
        /// </summary>
        private void ClearPreview()
        {
            if (picturePreview.InvokeRequired)
            {
                picturePreview.Invoke(new System.Action(ClearPreview));
                return;
            }
            if (picturePreview.Image != null)
            {
                var old = picturePreview.Image;
                picturePreview.Image = null;
                old.Dispose();
            }
        }

        // Clears the preview picture
        private void ClearPreviewBox(string filePath)
        {
            // Only empties the picture box; the catch makes the same assignment once more.
            try
            {
                picturePreview.Image = null;
            }
            catch (Exception)
            {
                // Last resort
                picturePreview.Image = null;
            }
        }

        /// <summary>
        /// Clears the preview with a fixed path that does not affect the result.
        /// </summary>
        public void TestFileNotFoundPlaceholder()
        {
            ClearPreviewBox(@"C:\Test\MissingFile.dwg");
        }

        public void TestCurrentSheetFileNotFound()
        {
            // A null path from the grid falls back to "Unknown.dwg" before clearing.
            var currentPath = GetDwgPathFromGrid();
            ClearPreviewBox(currentPath ?? "Unknown.dwg");
        }

        private void UpdatePreviewForSheetSetOrSubset(DevComponents.AdvTree.Node node)
        {
            try
            {
                // Every branch empties the picture; the image index and strfn checks only decide
                // which return is taken.
                if (node != null && node.ImageIndex == 0 && !string.IsNullOrEmpty(strfn) && System.IO.File.Exists(strfn))
                {
                    picturePreview.Image = null;
                    return;
                }

                if (node != null && node.ImageIndex == 1)
                {
                    picturePreview.Image = null;
                    return;
                }

                picturePreview.Image = null;
            }
            catch
            {
                picturePreview.Image = null;
            }
        }

        /// <summary>
        /// Try to find any realistic DWG path from the sheet node's XML saved state.
        /// Checks multiple AcSmProp names like Relative_FileName, FileName, Unc_FileName, Local_FileName, SpecialFolder_FileName, Environ_FileName
        /// </summary>
        private string ResolveDwgPathFromXml(DevComponents.AdvTree.Node sheetNode)
        {
            // Uses the node's UniqueId to find the AcSmSheet with that ID, then reads its
            // AcSmAcDbLayoutReference properties in a fixed order. It returns the first candidate
            // that exists on disk. FileName and Unc_FileName are skipped when they start with two
            // backslashes. A missing tag, sheet or reference, or any exception, gives null.
            try
            {
                var tag = sheetNode.Tag as TreeTagItem;
                if (tag == null || string.IsNullOrEmpty(tag.UniqueId)) return null;

                var sheetNodeXml = Doc.SelectSingleNode(".//AcSmSheet[@ID='" + tag.UniqueId + "']");
                if (sheetNodeXml == null) return null;

                var refNode = sheetNodeXml.SelectSingleNode("AcSmAcDbLayoutReference");
                if (refNode == null) return null;

                // The property lookup searches all descendants of the reference node and returns
                // trimmed text, or null when no property has that name.
                Func<string, string> getProp = (name) =>
                {
                    var n = refNode.SelectSingleNode(".//AcSmProp[@propname='" + name + "']");
                    return n?.InnerText?.Trim();
                };

                // Priority: Relative path -> FileName -> Unc -> Local -> Special folder -> Environment
                // Try relative filename appended to destination path if present
                var relName = getProp("Relative_FileName");
                if (!string.IsNullOrEmpty(relName))
                {
                    // A null strdstPath is treated as empty. Example: "C:\Sets" and
                    // "Sheets\A1.dwg" give "C:\Sets\Sheets\A1.dwg"; a rooted relative name is used
                    // as it stands.
                    var try1 = System.IO.Path.Combine(strdstPath ?? string.Empty, relName);
                    if (System.IO.File.Exists(try1)) return try1;
                }

                var filename = getProp("FileName");
                if (!string.IsNullOrEmpty(filename) && !IsUncPath(filename) && System.IO.File.Exists(filename))
                    return filename;

                var uncName = getProp("Unc_FileName");
                if (!string.IsNullOrEmpty(uncName) && !IsUncPath(uncName) && System.IO.File.Exists(uncName))
                    return uncName;

                var localName = getProp("Local_FileName");
                if (!string.IsNullOrEmpty(localName) && System.IO.File.Exists(localName))
                    return localName;

                var specialFolder = getProp("SpecialFolder_FileName");
                if (!string.IsNullOrEmpty(specialFolder) && System.IO.File.Exists(specialFolder))
                    return specialFolder;

                var environName = getProp("Environ_FileName");
                if (!string.IsNullOrEmpty(environName) && System.IO.File.Exists(environName))
                    return environName;
            }
            catch { }

            return null;
        }

        private static bool IsUncPath(string path)
        {
            // Only a leading pair of backslashes counts; callers check for null or empty before
            // calling.
            return path.StartsWith(@"\\", StringComparison.Ordinal);
        }

        /// <summary>
        /// Create a PNG preview for a given DWG at the companion path (same name, ".png" extension)
        /// from its embedded thumbnail on a white background, or through the external converter. Returns the generated path or null.
        /// </summary>
        private string CreatePngPreviewForDwg(string dwgPath, int maxSize = 512)
        {
            // Returns null for an empty or missing drawing. The output always goes to the
            // companion .png, overwriting any existing file. With an embedded thumbnail, the image
            // is scaled on white and saved there. Without one, the external converter gets 25
            // seconds, and the path is returned if the file then exists.
            if (string.IsNullOrEmpty(dwgPath)) return null;
            if (!File.Exists(dwgPath)) return null;

            // Companion name looked up by the preview methods: same name with ".png" extension
            string outPath = System.IO.Path.ChangeExtension(dwgPath, ".png");
            try
            {
                Image source = All_Classes.ThumbnailReader.GetBitmap(dwgPath);
                if (source == null)
                {
                    // No embedded thumbnail: try the configured external converter
                    TryConvertDwgToPngExternal(dwgPath, outPath, 25000);
                    if (File.Exists(outPath)) return outPath;
                }
                if (source == null) return null;

                int srcWidth = source.Width;
                int srcHeight = source.Height;
                // The longer side is capped at maxSize and never enlarged. Example: 1024×768 with
                // 512 gives a scale of 0.5 and a 512×384 result, while 200×100 keeps a scale of 1.
                int target = Math.Min(maxSize, Math.Max(srcWidth, srcHeight));
                float scale = Math.Min((float)target / srcWidth, (float)target / srcHeight);
                int width = Math.Max(1, (int)Math.Round((double)(srcWidth * scale)));
                int height = Math.Max(1, (int)Math.Round((double)(srcHeight * scale)));

                using (var bmp = new Bitmap(width, height))
                {
                    using (var g = Graphics.FromImage(bmp))
                    {
                        // Clearing to white first means transparent areas of the thumbnail come
                        // out white in the PNG.
                        g.Clear(Color.White);
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        g.DrawImage(source, new System.Drawing.Rectangle(0, 0, width, height));
                    }
                    bmp.Save(outPath, System.Drawing.Imaging.ImageFormat.Png);
                }
                return outPath;
            }
            catch
            {
                return null;
            }
        }

        

        // Reads an external converter command template from HKCU (or env var)
        private static string GetExternalConverterTemplate()
        {
            // Reads the PngConverterCommand value from a per-user registry key, then falls back to
            // the SSM_PREVIEW_PNG_CONVERTER environment variable. Registry errors are swallowed,
            // and null is returned when neither source holds text.
            try
            {
                var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Example Vendor\SSMPropEditor\ODA");
                var cmd = key != null ? Convert.ToString(key.GetValue("PngConverterCommand")) : null;
                if (!string.IsNullOrEmpty(cmd)) return cmd;

                // fallback to an environment variable if set
                cmd = Environment.GetEnvironmentVariable("SSM_PREVIEW_PNG_CONVERTER");
                if (!string.IsNullOrEmpty(cmd)) return cmd;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Splits the command template into an executable and an argument string and fills the
        /// {dwg}, {png}, {dir} and {name} placeholders. It runs the executable hidden and waits up
        /// to timeoutMs. Success means only that the PNG exists afterwards; the exit code is not
        /// checked.
        /// </summary>
        private static bool TryConvertDwgToPngExternal(string dwgPath, string pngPath, int timeoutMs)
        {
            string template = GetExternalConverterTemplate();
            if (string.IsNullOrEmpty(template)) return false;

            try
            {
                string dir = Path.GetDirectoryName(dwgPath);
                string dwgName = Path.GetFileNameWithoutExtension(dwgPath);

                string cmd = template;

                // Split executable and arguments
                string exe;
                string args;
                // A quoted executable runs up to the next quote. Without a closing quote, IndexOf
                // returns -1, Substring throws, and the catch returns false.
                if (cmd.StartsWith("\""))
                {
                    // first quoted token is the exe
                    int second = cmd.IndexOf('"', 1);
                    exe = cmd.Substring(1, second - 1);
                    args = cmd.Substring(second + 1).TrimStart();
                }
                else
                {
                    // An unquoted executable ends at the first space. Example: "conv.exe -i {dwg}"
                    // gives "conv.exe" and "-i {dwg}", so a path with spaces must be quoted.
                    int sp = cmd.IndexOf(' ');
                    if (sp < 0)
                    {
                        exe = cmd;
                        args = string.Empty;
                    }
                    else
                    {
                        exe = cmd.Substring(0, sp);
                        args = cmd.Substring(sp + 1);
                    }
                }

                // Placeholders in the executable path are replaced as plain text, without quoting.
                exe = exe
                    .Replace("{dwg}", dwgPath)
                    .Replace("{png}", pngPath)
                    .Replace("{dir}", dir)
                    .Replace("{name}", dwgName);

                // Each placeholder in the arguments becomes a single quoted argument
                args = System.Text.RegularExpressions.Regex.Replace(
                    args,
                    "\"\\{(dwg|png|dir|name)\\}\"|\\{(dwg|png|dir|name)\\}",
                    m =>
                    {
                        // Group 1 matches a placeholder already wrapped in quotes and group 2 a
                        // bare one. Both are replaced by one quoted value, so existing quotes are
                        // not doubled. Example: "-o \"{png}\"" and "-o {png}" both become -o
                        // followed by the quoted PNG path.
                        string key = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
                        string value = key == "dwg" ? dwgPath
                                     : key == "png" ? pngPath
                                     : key == "dir" ? dir
                                     : dwgName;
                        return QuoteArgument(value);
                    });

                // File.Exists resolves a relative name against the current directory, so an
                // executable named without a path is not searched for elsewhere.
                if (!File.Exists(exe)) return false;

                // The working directory is the executable's folder, so relative paths inside the
                // converter's own arguments resolve there.
                var psi = new ProcessStartInfo
                {
                    FileName = exe,
                    Arguments = args,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    WorkingDirectory = Path.GetDirectoryName(exe)
                };

                using (var p = Process.Start(psi))
                {
                    if (p == null) return false;
                    // Both redirected streams are read asynchronously with no handlers attached,
                    // so the output is drained and discarded and the child is not blocked on a
                    // full pipe.
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();
                    // On timeout the process is killed, ignoring kill errors, and the call reports
                    // failure even if a PNG appears later.
                    if (!p.WaitForExit(timeoutMs))
                    {
                        try { p.Kill(); } catch { }
                        return false;
                    }
                }

                // If converter wrote the file, return true
                return File.Exists(pngPath);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Wraps a value in double quotes for the Windows command line. Backslashes before a quote
        /// are doubled and the quote is escaped, and trailing backslashes are doubled so they do
        /// not escape the closing quote. Null becomes "". Example: C:\dir\ becomes "C:\dir\\", and
        /// a"b becomes "a\"b".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var sb = new System.Text.StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? string.Empty)
            {
                if (c == '\\') { backslashes++; continue; }
                // Pending backslashes are written once each before an ordinary character, or
                // doubled plus one before a quote.
                sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            // Backslashes at the very end are doubled because the closing quote follows them.
            sb.Append('\\', backslashes * 2);
            return sb.Append('"').ToString();
        }

        /// <summary>
        /// Yields nodes lazily in depth-first pre-order, each node before its children. Example: a
        /// root R with children A (holding A1) and B yields R, A, A1, B. The sequence is
        /// non-generic, so callers cast each item to Node.
        /// </summary>
        private static IEnumerable AllNodes(DevComponents.AdvTree.NodeCollection nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                DevComponents.AdvTree.Node node = nodes[i];
                yield return node;
                if (node.Nodes.Count > 0)
                {
                    foreach (DevComponents.AdvTree.Node childNode in AllNodes(node.Nodes))
                    {
                        yield return childNode;
                    }
                }
            }
        }
        #endregion
    }
}
