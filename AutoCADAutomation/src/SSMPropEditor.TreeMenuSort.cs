/*
 * Handlers for the property editor's context menus. The two open handlers read path values out of
 * the property grid by matching each row's first cell against resource strings, then start
 * explorer.exe on the first candidate path that exists. The sort handlers reorder the children of
 * the selected tree nodes with a comparer and update shared form state: iSortFlag, blnAsc/blnDesc,
 * sheetSort_Order_Style, strSeletedNodeName, strParentNode, bSave and isChangedOrder.
 * Sort_Drag_And_Drop records which tree nodes took part in a drag. All handlers catch every
 * exception, show it in a message box and log it through ClsLogError.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using AutoCADAutomation.All_Classes;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each grid row is a label/value pair. Column 0 holds the label, matched
            // case-insensitively, and the "ValueStr" column holds the value. If several rows match
            // the same label, the last one wins because the loop keeps overwriting.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                string filepath = string.Empty;
                string expectFile = string.Empty;
                string filepath_Unc = string.Empty;
                string openFile = string.Empty;
                string strFileName = string.Empty;

                // Get file path
                for (int i = 0; i < gridControl1.DataRows.Count; i++)
                {
                    //Release Relative File Name
                    if (gridControl1.DataRows[i].Cells[0].Value.ToString().ToUpper() == m_ResourceManager.GetString("Relative_FileName").ToString().ToUpper()) //FilenameRelative
                    {
                        // The leading ".\" is removed so the relative name can be appended to
                        // strdstPath. For example, ".\Sheets\" becomes "Sheets\". Paths are joined
                        // by plain concatenation, so each base value must already end with its own
                        // separator.
                        strFileName = gridControl1.DataRows[i].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString();
                        if (strFileName.StartsWith(".\\"))
                        {
                            strFileName = strFileName.Remove(0, 2);
                        }
                    }
                    if (gridControl1.DataRows[i].Cells[0].Value.ToString().ToUpper() == m_ResourceManager.GetString("FilePath").ToString().ToUpper()) // #0 file path
                    {
                        filepath = gridControl1.DataRows[i].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString();
                    }

                    if (gridControl1.DataRows[i].Cells[0].Value.ToString().ToUpper() == m_ResourceManager.GetString("ExpectedPath").ToString().ToUpper()) // #1 file path
                    {
                        expectFile = gridControl1.DataRows[i].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString();
                    }

                    if (gridControl1.DataRows[i].Cells[0].Value.ToString().ToUpper() == m_ResourceManager.GetString("Unc_FileName").ToString().ToUpper()) // #2 file path
                    {
                        filepath_Unc = gridControl1.DataRows[i].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString();
                    }
                }
                // The file name is taken by position, not by label. The rows used are 11 → 9, 12 →
                // 10, 17 → 15 and 18 → 16, which is always the second-to-last row. With any other
                // row count openFile stays empty, and the checks below test the base paths
                // themselves as files.
                if (gridControl1.DataRows.Count == 11)
                {
                    openFile = gridControl1.DataRows[9].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString().Trim();
                }
                else if (gridControl1.DataRows.Count == 12)
                {
                    openFile = gridControl1.DataRows[10].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString().Trim();
                }
                else if (gridControl1.DataRows.Count == 17)
                {
                    openFile = gridControl1.DataRows[15].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString().Trim();
                }
                else if (gridControl1.DataRows.Count == 18)
                {
                    openFile = gridControl1.DataRows[16].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString().Trim();
                }
                // Candidates are tried in this order: destination plus relative name, FilePath,
                // ExpectedPath, then the UNC value. If none exists, nothing is launched and no
                // message is shown.
                if (File.Exists(strdstPath + strFileName + openFile))
                {
                    System.Diagnostics.Process.Start("explorer.exe", "/n,/e," + strdstPath + strFileName + openFile);
                }
                else if (File.Exists(filepath + openFile))
                {
                    System.Diagnostics.Process.Start("explorer.exe", "/n,/e," + filepath + openFile);
                }
                else
                {
                    if (File.Exists(expectFile + openFile))
                    {
                        System.Diagnostics.Process.Start("explorer.exe", "/n,/e," + expectFile + openFile);
                    }
                    else
                    {
                        if (File.Exists(filepath_Unc + openFile))
                        {
                            System.Diagnostics.Process.Start("explorer.exe", "/n,/e," + filepath_Unc + openFile);
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                // exp.ToString() already contains the message and stack trace; the log line
                // records the source, message and stack trace separately.
                MessageBoxEx.Show("Error Occured:openToolStripMenuItem_Click()->" + exp.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->openToolStripMenuItem_Click(): ", exp.Source + " ==> " + exp.Message + " ==> " + exp.StackTrace + " ==> END ");
            }
            finally
            {
                // Runs on success and on error, so the wait cursor set at the start is always
                // reset.
                Cursor.Current = Cursors.Default;
            }
        }

        private void openFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the same grid labels as the file handler but opens a directory, and it does
            // not switch to the wait cursor. Its fallback order is destination plus relative name,
            // FilePath, UNC, then ExpectedPath, so UNC comes before ExpectedPath here, unlike the
            // file handler.
            try
            {
                string filepath = string.Empty;
                string expectFile = string.Empty;
                string filepath_Unc = string.Empty;
                string strFileName = string.Empty;
                for (int i = 0; i < gridControl1.DataRows.Count; i++)
                {
                    //Release Relative File Name
                    if (gridControl1.DataRows[i].Cells[0].Value.ToString().ToUpper() == m_ResourceManager.GetString("Relative_FileName").ToString().ToUpper()) //FilenameRelative
                    {
                        strFileName = gridControl1.DataRows[i].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString();
                    }
                    if (gridControl1.DataRows[i].Cells[0].Value.ToString().ToUpper() == m_ResourceManager.GetString("FilePath").ToString().ToUpper()) // #0 file path
                    {
                        filepath = gridControl1.DataRows[i].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString();
                    }

                    if (gridControl1.DataRows[i].Cells[0].Value.ToString().ToUpper() == m_ResourceManager.GetString("ExpectedPath").ToString().ToUpper()) // #1 file path
                    {
                        expectFile = gridControl1.DataRows[i].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString();
                    }

                    if (gridControl1.DataRows[i].Cells[0].Value.ToString().ToUpper() == m_ResourceManager.GetString("Unc_FileName").ToString().ToUpper()) // #2 file path
                    {
                        filepath_Unc = gridControl1.DataRows[i].Cells[m_ResourceManager.GetString("ValueStr")].Value.ToString();
                    }
                }
                // The ".\" prefix is stripped once after the loop instead of per match; the result
                // is the same because only the last matching row is kept.
                if (strFileName.StartsWith(".\\"))
                {
                    strFileName = strFileName.Remove(0, 2);
                }
                // The folder path is passed to explorer.exe as its only argument, with no
                // switches, unlike the "/n,/e," prefix used when opening a file.
                if (Directory.Exists(strdstPath + strFileName))
                {
                    System.Diagnostics.Process.Start("explorer.exe", strdstPath + strFileName);
                }
                else if (Directory.Exists(filepath))
                {
                    System.Diagnostics.Process.Start("explorer.exe", filepath);
                }
                else
                {
                    if (Directory.Exists(filepath_Unc))
                    {
                        System.Diagnostics.Process.Start("explorer.exe", filepath_Unc);
                    }
                    else
                    {
                        if (Directory.Exists(expectFile))
                        {
                            System.Diagnostics.Process.Start("explorer.exe", expectFile);
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                MessageBoxEx.Show("Error Occured:openFolderToolStripMenuItem_Click()->" + exp.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->openFolderToolStripMenuItem_Click(): ", exp.Source + " ==> " + exp.Message + " ==> " + exp.StackTrace + " ==> END ");
            }
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        //advtree node sort

        private void sortBySheetTitleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sorts the direct children of every selected node by title using AdvTreeIComparer.
            // Deeper levels are not re-sorted.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The node is treated as the same one as the last sort when its text equals
                // strSeletedNodeName, so two distinct nodes with identical text count as the same.
                // With nothing selected, SelectedNodes[0] throws and the outer catch reports it.
                if (strSeletedNodeName != "" && strSeletedNodeName == advTree1.SelectedNodes[0].ToString())
                {
                    // On a repeat sort of the same node, iSortFlag flips from its current value (0
                    // → 1 or 1 → 0) before Sort runs. Anything that reads the flag during the sort
                    // therefore sees the new value.
                    if (iSortFlag == 1)
                        iSortFlag = 0;
                    else
                        iSortFlag = 1;

                    foreach (Node currentNode in advTree1.SelectedNodes)
                    {
                        currentNode.Nodes.Sort(new AdvTreeIComparer());
                    }
                    // These lines mark the tree order as changed and record _Tiltle as the sort
                    // style in effect.
                    bSave = true;
                    isChangedOrder = true;
                    sheetSort_Order_Style = _Tiltle;
                    // Remembering the node's text makes the next click on the same node take the
                    // toggle branch above instead of the reset branch below.
                    strSeletedNodeName = advTree1.SelectedNodes[0].ToString();
                    try
                    {
                        // For a root node, Parent is null and ToString() throws a
                        // NullReferenceException. The empty catch swallows it and leaves
                        // strParentNode at its previous value.
                        strParentNode = advTree1.SelectedNode.Parent.ToString();
                    }
                    catch { }
                    // Within these handlers blnAsc and blnDesc are always set together. Starting
                    // from (false, false), each call alternates between (true, true) and (false,
                    // false). If blnAsc were false while blnDesc were true, neither branch would
                    // change them.
                    if (blnAsc)
                    {
                        blnDesc = false;
                        blnAsc = false;
                    }
                    else
                    {
                        if (!blnDesc)
                        {
                            blnAsc = true;
                            blnDesc = true;
                        }
                    }
                    advTree1.RefreshItems();
                }
                else
                {
                    // For a node other than the last one sorted, the flag is forced to 0 and then
                    // toggled, so it always ends at 1. A first sort on a new node therefore always
                    // starts from the same flag value, whatever happened before.
                    iSortFlag = 0;
                    if (iSortFlag == 0)
                        iSortFlag = 1;
                    else
                        iSortFlag = 0;

                    foreach (Node currentNode in advTree1.SelectedNodes)
                    {
                        currentNode.Nodes.Sort(new AdvTreeIComparer());
                    }
                    bSave = true;
                    isChangedOrder = true;
                    sheetSort_Order_Style = _Tiltle;
                    strSeletedNodeName = advTree1.SelectedNodes[0].ToString();
                    try
                    {
                        strParentNode = advTree1.SelectedNode.Parent.ToString();
                    }
                    catch { }
                    if (blnAsc)
                    {
                        blnDesc = false;
                        blnAsc = false;
                    }
                    else
                    {
                        if (!blnDesc)
                        {
                            blnAsc = true;
                            blnDesc = true;
                        }
                    }
                    advTree1.RefreshItems();
                }
            }
            catch (System.Exception exp)
            {
                // Errors from this handler are reported under the label
                // sortToolStripMenuItem_Click, so searches of the error log need that name.
                MessageBoxEx.Show("Error Occured:sortToolStripMenuItem_Click()->" + exp.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->sortToolStripMenuItem_Click(): ", exp.Source + " ==> " + exp.Message + " ==> " + exp.StackTrace + " ==> END ");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #region [SortDragandDrop]

        private void Sort_Drag_And_Drop()
        {
            // Called for a drag operation. It flips iSortFlag, records _IsDragAndDrop as the sort
            // style and snapshots the selected nodes. Unlike the menu sorts, it does not set bSave
            // or strSeletedNodeName.
            try
            {
                if (iSortFlag == 1)
                    iSortFlag = 0;
                else
                    iSortFlag = 1;

                isChangedOrder = true;
                sheetSort_Order_Style = _IsDragAndDrop;
                // The Dragged* collections are cleared on every call, so they describe only the
                // current drag. arrSelectedNodeID and arrSelectedNodeName are not cleared and keep
                // adding entries across calls, deduplicated by UniqueId.
                DraggedNodeID.Clear();
                DraggedNodeName.Clear();
                foreach (Node currentNode in advTree1.SelectedNodes)
                {
                    // Only nodes with image index 1, 2 or 14 are recorded; any other selected node
                    // is ignored.
                    if (currentNode.ImageIndex == 2 || currentNode.ImageIndex == 1 || currentNode.ImageIndex == 14) //file or folder
                    {
                        TreeTagItem objTreeTagItem = new TreeTagItem();
                        // The freshly created TreeTagItem is replaced at once by the node's Tag. A
                        // Tag of another type throws InvalidCastException, and a null Tag makes
                        // the UniqueId access throw. Both cases end in the catch.
                        objTreeTagItem = (TreeTagItem)currentNode.Tag;
                        // Name and ID are added together under one check, so the two selection
                        // lists stay the same length and in the same order.
                        if (!arrSelectedNodeID.Contains(objTreeTagItem.UniqueId))
                        {
                            arrSelectedNodeName.Add(objTreeTagItem.DisplayValue);
                            arrSelectedNodeID.Add(objTreeTagItem.UniqueId);
                        }
                        if (!DraggedNodeID.ContainsKey(objTreeTagItem.UniqueId))
                        {
                            DraggedNodeName.Add(objTreeTagItem.DisplayValue);
                            // The dictionary maps each node's UniqueId to its index within its
                            // parent at the moment of the call. The position after the drag is not
                            // captured here.
                            DraggedNodeID.Add(objTreeTagItem.UniqueId, currentNode.Index);
                        }
                    }
                }
                advTree1.RefreshItems();
            }
            catch (System.Exception exp)
            {
                MessageBoxEx.Show("Error Occured:Sort_Drag_And_Drop()->" + exp.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->Sort_Drag_And_Drop(): ", exp.Source + " ==> " + exp.Message + " ==> " + exp.StackTrace + " ==> END ");
            }
        }
        #endregion
        private void sortBySheetNumberAndTitleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Follows the same steps as the title sort, but uses AdvTreeSortTitleNumberIComparer
            // and records _NumberAndTitle. Both handlers share strSeletedNodeName, so a title sort
            // followed by this sort on the same node takes the toggle branch rather than the reset
            // branch.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The same-node test is again by text only. With nothing selected,
                // SelectedNodes[0] throws before any sorting happens.
                if (strSeletedNodeName != "" && strSeletedNodeName == advTree1.SelectedNodes[0].ToString())
                {
                    if (iSortFlag == 1)
                        iSortFlag = 0;
                    else
                        iSortFlag = 1;

                    foreach (Node currentNode in advTree1.SelectedNodes)
                    {
                        currentNode.Nodes.Sort(new AdvTreeSortTitleNumberIComparer());
                    }
                    bSave = true;
                    isChangedOrder = true;
                    sheetSort_Order_Style = _NumberAndTitle;
                    strSeletedNodeName = advTree1.SelectedNodes[0].ToString();
                    try
                    {
                        strParentNode = advTree1.SelectedNode.Parent.ToString();
                    }
                    catch { }
                    if (blnAsc)
                    {
                        blnDesc = false;
                        blnAsc = false;
                    }
                    else
                    {
                        if (!blnDesc)
                        {
                            blnAsc = true;
                            blnDesc = true;
                        }
                    }
                    advTree1.RefreshItems();
                }
                else
                {
                    // As in the title sort, this reset and toggle always leaves iSortFlag at 1 for
                    // a node not sorted last.
                    iSortFlag = 0;
                    if (iSortFlag == 0)
                        iSortFlag = 1;
                    else
                        iSortFlag = 0;

                    foreach (Node currentNode in advTree1.SelectedNodes)
                    {
                        currentNode.Nodes.Sort(new AdvTreeSortTitleNumberIComparer());
                    }
                    bSave = true;
                    isChangedOrder = true;
                    sheetSort_Order_Style = _NumberAndTitle;
                    strSeletedNodeName = advTree1.SelectedNodes[0].ToString();
                    try
                    {
                        // For a root node, the null Parent throws and is swallowed here, so
                        // strParentNode may still name the parent from an earlier sort.
                        strParentNode = advTree1.SelectedNode.Parent.ToString();
                    }
                    catch { }
                    if (blnAsc)
                    {
                        blnDesc = false;
                        blnAsc = false;
                    }
                    else
                    {
                        if (!blnDesc)
                        {
                            blnAsc = true;
                            blnDesc = true;
                        }
                    }
                    advTree1.RefreshItems();
                }
            }
            catch (System.Exception exp)
            {
                // This handler also reports errors under the sortToolStripMenuItem_Click label, so
                // its failures cannot be told apart from the title sort's by label alone.
                MessageBoxEx.Show("Error Occured:sortToolStripMenuItem_Click()->" + exp.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->sortToolStripMenuItem_Click(): ", exp.Source + " ==> " + exp.Message + " ==> " + exp.StackTrace + " ==> END ");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
