/*
 * Advances one sheet-set property value to its successor. The change goes either into the current
 * value cell of the active property grid or, when gridControl1 or gridControl2 shows the localized
 * varies text, into each selected sheet's own element of the in-memory XmlDoc. A caller sets one
 * Clicked flag and fills XmlDoc, advTree1 and strBrowseTextBox before calling IncrementValue with
 * all the grids. That method copies the current cell text into one of seven per-grid fields,
 * collects the selected sheet nodes from the tree, and reads increment_value.txt into an ordered
 * list in which a listed value's successor is the entry after it. When the list is missing,
 * unreadable or empty, or a single-cell value is not on it, bFileNotExists sends control to the
 * AlertStatement label, where values are stepped character by character by strNextValue or by
 * inline blocks with the same rule. Values that cannot advance are collected in the instance's
 * alert form, which is shown modally when it holds any.
 */
using DevComponents.AdvTree;
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;
using Xceed.Grid;
using AutoCADAutomation.All_Classes;
using System.Windows.Forms;
using System.Data;

namespace AutoCADAutomation
{
    /// <summary>
    /// Increments one property value of a sheet set, either in a grid cell or per sheet in the
    /// sheet-set XML. Exactly one of the public Clicked flags must be true before IncrementValue is
    /// called. XmlDoc, advTree1 and strBrowseTextBox are read by it. XmlDoc is changed in place,
    /// and this class does not write it to disk.
    /// </summary>
    class clsIncrementValue
    {
        /// <summary>
        /// Current gridControl1 cell text for this call. It is empty when another grid is active,
        /// "No Value Available" when the cell was empty, and otherwise the cell text.
        /// </summary>
        private string strCellValueGrid1 = string.Empty;
        /// <summary>
        /// Same meaning for gridControl2.
        /// </summary>
        private string strCellValueGrid2 = string.Empty;
        /// <summary>
        /// Same meaning for grdSheetSet. It is reset at the start of each call and by a capture branch.
        /// </summary>
        private string strCellSheetSet = string.Empty;
        /// <summary>
        /// Same meaning for grdProjectControl.
        /// </summary>
        private string strCellProjectControl = string.Empty;
        /// <summary>
        /// Same meaning for grdSheetCustom.
        /// </summary>
        private string strCellSheetCustom = string.Empty;
        /// <summary>
        /// Same meaning for grdSheetSetCustom.
        /// </summary>
        private string strCellSheetSetCustom = string.Empty;
        /// <summary>
        /// Same meaning for grdSubset. The exact-pattern tests after the file read name the six
        /// other fields but never this one. Its own branches come last in each chain and test it
        /// alone, so when it is set, every earlier test fails on the six empty fields and control
        /// reaches the subset branch. Its branches also skip a cell showing the localized varies
        /// text, which the four sheet-set grids' single-cell branches do not do.
        /// </summary>
        private string strCellSubset = string.Empty;
        /// <summary>
        /// Path of the sheet-set file. The sequence list is looked for as increment_value.txt in
        /// the same folder. It is read only when this path contains ".dst" or ".DST"; Contains is
        /// case-sensitive, so ".Dst" does not match.
        /// </summary>
        public string strBrowseTextBox = string.Empty;
        /// <summary>
        /// Set for each selected sheet to the ID matched against each AcSmSheet's ID attribute.
        /// After a call it holds the last sheet's ID.
        /// </summary>
        public string strSheetName = string.Empty;
        /// <summary>
        /// Sheet-set XML. The "varies" paths edit its nodes in place.
        /// </summary>
        public XmlDocument XmlDoc = new XmlDocument();
        /// <summary>
        /// Source of the selected sheets. Sheet nodes must carry a TreeTagItem in Tag.
        /// </summary>
        public AdvTree advTree1 = new AdvTree();
        /// <summary>
        /// Despite its name, this becomes true in several cases: the list file is missing, cannot
        /// be opened, or has no lines, or the current single cell value is not in the list. Any of
        /// these sends the cell to alphanumeric stepping under AlertStatement.
        /// </summary>
        private bool bFileNotExists = false;
        /// <summary>
        /// The seven Clicked flags pick the source grid. IncrementValue returns early when all are
        /// false and captures no cell when more than one is true.
        /// </summary>
        public bool bFirstGridClicked = false;
        /// <summary>
        /// Selects gridControl2, the second grid whose varies text leads to per-sheet editing. On
        /// that path the edits go to the Value children of AcSmCustomPropertyValue entries, not to
        /// AcSmProp elements, and no missing entry is ever created.
        /// </summary>
        public bool bSecondGridClicked = false;
        /// <summary>
        /// Selects grdSheetSet. For this grid and the three that follow, a cell showing the varies
        /// text gets no per-sheet handling. That text is looked up in the list, or stepped
        /// alphanumerically, like any other value.
        /// </summary>
        public bool bSheetSetGridClicked = false;
        /// <summary>
        /// Selects grdProjectControl. A value on this grid that cannot be stepped is reported under
        /// advTree1.SelectedNode.Text, so a tree node must be selected whenever this grid is used.
        /// </summary>
        public bool bProjectControlClicked = false;
        /// <summary>
        /// Selects grdSheetCustom. It goes through the same single-cell branches as grdSheetSet and
        /// keeps its captured text in strCellSheetCustom.
        /// </summary>
        public bool bSheetCustomClicked = false;
        /// <summary>
        /// Selects grdSheetSetCustom. It gets the same single-cell handling as the other sheet-set
        /// grids and keeps its captured text in strCellSheetSetCustom.
        /// </summary>
        public bool bSheetSetCustomClicked = false;
        /// <summary>
        /// Selects grdSubset. Its empty-cell default "a" is written without setting bDefaultValue,
        /// and none of the empty-marker report branches look at strCellSubset, so an empty subset
        /// cell is never listed in the alert form.
        /// </summary>
        public bool bSubsetGridClicked = false;

        /// <summary>
        /// One alert form serves every call on this instance. Its error list is cleared at the
        /// start of each call and shown modally at the end when it holds entries.
        /// </summary>
        frmIncrementAlert frmIncrementAlert = new frmIncrementAlert();
        /// <summary>
        /// Supplies the localized labels, such as "varies" and the property display names, that
        /// grid text is compared with. GetString uses the current UI culture, so a match needs the
        /// grid text to come from that same culture.
        /// </summary>
        private ResourceManager m_ResourceManager = new ResourceManager("AutoCADAutomation.Localization", System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Steps the value of the current cell in the grid marked by its Clicked flag. If
        /// increment_value.txt sits beside the sheet-set file, the value moves to the next line of
        /// that list. A value not in the list, or no list at all, falls back to alphanumeric
        /// stepping, for example "A9" to "B0" and "0" to "a". When gridControl1 or gridControl2
        /// shows the localized "varies" text, each selected sheet's own value in XmlDoc is stepped
        /// instead of the cell. Values that cannot be stepped, because they are the last entry of
        /// the list, are collected and shown in frmIncrementAlert.
        /// </summary>
        public void IncrementValue(Xceed.Grid.GridControl gridControl1, Xceed.Grid.GridControl gridControl2, Xceed.Grid.GridControl grdSheetSet, 
            Xceed.Grid.GridControl grdProjectControl, Xceed.Grid.GridControl grdSheetCustom, 
            Xceed.Grid.GridControl grdSheetCreation, Xceed.Grid.GridControl grdSheetSetCustom, Xceed.Grid.GridControl grdSubset)
        {
            string strMethodName = "PathCheck: clsIncrementValue: IncrementValue(): starts";
            // Writes the start marker with a timestamp; its pair is written at the end of the
            // method.
            ClsLogError.TrackAutoChart(strMethodName, DateTime.Now.ToString());
            // Cleared first so the dialog at the end lists only this call's failures.
            frmIncrementAlert.arlIncrementErrors.Clear();
            // Set to true whenever a list successor, or a start value taken after a blank list
            // line, is written to a cell or an XML node. Despite its name it is not limited to the
            // varies paths. Only the trailing !bVariesValue report branches of the list chain read
            // it.
            bool bVariesValue = false;
            // Set to true when the fallback writes "a" into an empty cell of one of the six
            // non-subset grids. The report branches after the fallback chain run only while it is
            // still false.
            bool bDefaultValue = false;
            // Every cell field is reset here. The capture branch below that finds the current
            // cell sets its own field, leaving at most one field non-empty for the comparisons
            // after the file read.
            strCellValueGrid1 = string.Empty;
            strCellValueGrid2 = string.Empty;
            strCellSheetSet = string.Empty;
            strCellProjectControl = string.Empty;
            strCellSheetCustom = string.Empty;
            strCellSheetSetCustom = string.Empty;
            strCellSubset = string.Empty;
            // Row index of the current cell in the active grid. It stays 0 when no row's Cells[1]
            // is the current cell.
            int iRowCount = 0;
            
            // Nothing selected: return before the alert form, the tree or the list file is
            // touched.
            if (!bFirstGridClicked && !bSecondGridClicked && !bSheetSetGridClicked && !bProjectControlClicked
                && !bSheetCustomClicked && !bSheetSetCustomClicked && !bSubsetGridClicked)
                return;
            // Each capture branch requires exactly its own flag and no other.
            if (bFirstGridClicked && !bSecondGridClicked && !bSheetSetGridClicked && !bProjectControlClicked
                && !bSheetCustomClicked && !bSheetSetCustomClicked && !bSubsetGridClicked)
            {
                // Errors while locating the cell are swallowed. A null cell Value here throws, and
                // strCellValueGrid1 stays empty, so none of the gridControl1 paths below match.
                try
                {
                    // With no data rows the field stays empty and iRowCount stays 0. When every
                    // field is empty, no branch after the file read matches, and the grids and
                    // XmlDoc are left as they were.
                    if (gridControl1.DataRows.Count > 0)
                    {
                        // Rows are checked in order until the row whose value cell is the grid's
                        // current cell is found. If no row qualifies, the loop ends without
                        // capturing anything.
                        for (int y = 0; y < gridControl1.DataRows.Count; y++)
                        {
                            // Only Cells[1], the value column, counts. A current cell in Cells[0]
                            // matches no row, and nothing is captured.
                            if (gridControl1.CurrentCell == gridControl1.DataRows[y].Cells[1])
                            {
                                // Every read and write of gridControl1 after the file read goes
                                // through DataRows[iRowCount]. That reaches the same row only
                                // while the grid keeps its rows in the same order during the call.
                                iRowCount = y;
                                // The emptiness test runs before EndEdit, and the text is read
                                // again after EndEdit. A Value of 12 gives the text "12" and is
                                // captured as it is. Only a value whose text is the empty string
                                // gets the marker.
                                if (gridControl1.DataRows[y].Cells[1].Value.ToString() != string.Empty)
                                {
                                    // EndEdit commits the row's pending edit so the value read
                                    // next, and later stepped, is the committed one.
                                    gridControl1.DataRows[y].EndEdit();
                                    strCellValueGrid1 = gridControl1.DataRows[y].Cells[1].Value.ToString();
                                }
                                else if (gridControl1.DataRows[y].Cells[1].Value.ToString() == string.Empty)
                                {
                                    // Marker for an empty cell. Later tests compare against this
                                    // exact literal, so every spelling must stay identical. A cell
                                    // whose text really is "No Value Available" is handled as
                                    // empty.
                                    strCellValueGrid1 = "No Value Available";
                                }

                                // Clearing the other fields leaves only this grid's field set.
                                // Every comparison after the file read expects that pattern.
                                strCellValueGrid2 = string.Empty;
                                strCellSheetSet = string.Empty;
                                strCellProjectControl = string.Empty;
                                strCellSheetCustom = string.Empty;
                                strCellSheetSetCustom = string.Empty;
                                strCellSubset = string.Empty;
                                // The first matching row wins, and the stored row index refers to
                                // it.
                                break;
                            }
                        }
                    }
                }
                catch { }
            }
            else if (!bFirstGridClicked && bSecondGridClicked && !bSheetSetGridClicked && !bProjectControlClicked 
                && !bSheetCustomClicked && !bSheetSetCustomClicked && !bSubsetGridClicked)
            {
                // Same capture as gridControl1, including the swallowed errors.
                try
                {
                    // gridControl2 goes through the same row scan and stores its text in
                    // strCellValueGrid2. A grid with no rows leaves that field empty, so no later
                    // branch acts on gridControl2.
                    if (gridControl2.DataRows.Count > 0)
                    {
                        for (int y = 0; y < gridControl2.DataRows.Count; y++)
                        {
                            if (gridControl2.CurrentCell == gridControl2.DataRows[y].Cells[1])
                            {
                                // This row index is used later both for the list successor and for
                                // reading Cells[0], which holds the custom property name that the
                                // varies path compares with propname attributes.
                                iRowCount = y;
                                if (gridControl2.DataRows[y].Cells[1].Value.ToString() != string.Empty)
                                {
                                    gridControl2.DataRows[y].EndEdit();
                                    strCellValueGrid2 = gridControl2.DataRows[y].Cells[1].Value.ToString();
                                }
                                else if (gridControl2.DataRows[y].Cells[1].Value.ToString() == string.Empty)
                                {
                                    // The later gridControl2 tests in both the list chain and the
                                    // fallback chain compare against this literal, so it must stay
                                    // spelled the same everywhere.
                                    strCellValueGrid2 = "No Value Available";
                                }

                                // Leaves strCellValueGrid2 as the only non-empty field.
                                strCellValueGrid1 = string.Empty;
                                strCellSheetSet = string.Empty;
                                strCellProjectControl = string.Empty;
                                strCellSheetCustom = string.Empty;
                                strCellSheetSetCustom = string.Empty;
                                strCellSubset = string.Empty;
                                break;
                            }
                        }
                    }
                }
                catch { }
            }
            else if (!bFirstGridClicked && !bSecondGridClicked && bSheetSetGridClicked && !bProjectControlClicked 
                && !bSheetCustomClicked && !bSheetSetCustomClicked && !bSubsetGridClicked)
            {
                // Unlike the two branches above, this capture has no try. A null Value in the
                // current row throws out of IncrementValue.
                if (grdSheetSet.DataRows.Count > 0)
                {
                    // The grdSheetSet rows are scanned until the current value cell is found. Rows
                    // after it are never examined.
                    for (int y = 0; y < grdSheetSet.DataRows.Count; y++)
                    {
                        if (grdSheetSet.CurrentCell == grdSheetSet.DataRows[y].Cells[1])
                        {
                            // This index is used for the list lookup, the fallback write and any
                            // alert line, all of which address grdSheetSet.DataRows[iRowCount].
                            iRowCount = y;
                            // If this read throws, the call ends before the list file is opened
                            // and before the closing log line is written.
                            if (grdSheetSet.DataRows[y].Cells[1].Value.ToString() != string.Empty)
                            {
                                grdSheetSet.DataRows[y].EndEdit();
                                strCellSheetSet = grdSheetSet.DataRows[y].Cells[1].Value.ToString();
                            }
                            else if (grdSheetSet.DataRows[y].Cells[1].Value.ToString() == string.Empty)
                            {
                                // Empty marker for grdSheetSet. With a list that has a blank line
                                // followed by an entry, that entry becomes the cell value. Without
                                // such a list, the fallback writes "a".
                                strCellSheetSet = "No Value Available";
                            }

                            // Leaves strCellSheetSet as the only non-empty field.
                            strCellValueGrid1 = string.Empty;
                            strCellValueGrid2 = string.Empty;
                            strCellProjectControl = string.Empty;
                            strCellSheetCustom = string.Empty;
                            strCellSheetSetCustom = string.Empty;
                            strCellSubset = string.Empty;
                            break;
                        }
                    }
                }
            }
            else if (!bFirstGridClicked && !bSecondGridClicked && !bSheetSetGridClicked && bProjectControlClicked 
                && !bSheetCustomClicked && !bSheetSetCustomClicked && !bSubsetGridClicked)
            {
                // Same capture for grdProjectControl, again without a try.
                if (grdProjectControl.DataRows.Count > 0)
                {
                    // grdProjectControl is scanned the same way. With no data rows nothing is
                    // captured and the call changes nothing on this grid.
                    for (int y = 0; y < grdProjectControl.DataRows.Count; y++)
                    {
                        if (grdProjectControl.CurrentCell == grdProjectControl.DataRows[y].Cells[1])
                        {
                            // This index is used for the grdProjectControl lookup, write and alert
                            // line after the file read.
                            iRowCount = y;
                            if (grdProjectControl.DataRows[y].Cells[1].Value.ToString() != string.Empty)
                            {
                                grdProjectControl.DataRows[y].EndEdit();
                                strCellProjectControl = grdProjectControl.DataRows[y].Cells[1].Value.ToString();
                            }
                            else if (grdProjectControl.DataRows[y].Cells[1].Value.ToString() == string.Empty)
                            {
                                // Empty marker for grdProjectControl. Later tests compare this
                                // exact text against strCellProjectControl.
                                strCellProjectControl = "No Value Available";
                            }

                            strCellValueGrid1 = string.Empty;
                            strCellValueGrid2 = string.Empty;
                            strCellSheetSet = string.Empty;
                            strCellSheetCustom = string.Empty;
                            strCellSheetSetCustom = string.Empty;
                            strCellSubset = string.Empty;
                            break;
                        }
                    }
                }
            }
            else if (!bFirstGridClicked && !bSecondGridClicked && !bSheetSetGridClicked && !bProjectControlClicked 
                && bSheetCustomClicked && !bSheetSetCustomClicked && !bSubsetGridClicked)
            {
                // Same capture for grdSheetCustom.
                if (grdSheetCustom.DataRows.Count > 0)
                {
                    // grdSheetCustom is scanned for the row whose value cell is current. The scan
                    // stops at the first such row.
                    for (int y = 0; y < grdSheetCustom.DataRows.Count; y++)
                    {
                        if (grdSheetCustom.CurrentCell == grdSheetCustom.DataRows[y].Cells[1])
                        {
                            // This index is used for every later access to grdSheetCustom in this
                            // call.
                            iRowCount = y;
                            if (grdSheetCustom.DataRows[y].Cells[1].Value.ToString() != string.Empty)
                            {
                                grdSheetCustom.DataRows[y].EndEdit();
                                strCellSheetCustom = grdSheetCustom.DataRows[y].Cells[1].Value.ToString();
                            }
                            else if (grdSheetCustom.DataRows[y].Cells[1].Value.ToString() == string.Empty)
                            {
                                // Empty marker for grdSheetCustom. It leads either to the entry
                                // after the list's first blank line or to the fallback "a".
                                strCellSheetCustom = "No Value Available";
                            }

                            strCellValueGrid1 = string.Empty;
                            strCellValueGrid2 = string.Empty;
                            strCellSheetSet = string.Empty;
                            strCellProjectControl = string.Empty;
                            strCellSheetSetCustom = string.Empty;
                            strCellSubset = string.Empty;
                            break;
                        }
                    }
                }
            }
            else if (!bFirstGridClicked && !bSecondGridClicked && !bSheetSetGridClicked && !bProjectControlClicked 
                && !bSheetCustomClicked && bSheetSetCustomClicked && !bSubsetGridClicked)
            {
                // Same capture for grdSheetSetCustom.
                if (grdSheetSetCustom.DataRows.Count > 0)
                {
                    // grdSheetSetCustom is scanned the same way, with no try around it.
                    for (int y = 0; y < grdSheetSetCustom.DataRows.Count; y++)
                    {
                        if (grdSheetSetCustom.CurrentCell == grdSheetSetCustom.DataRows[y].Cells[1])
                        {
                            // This index is used for every later grdSheetSetCustom access in this
                            // call.
                            iRowCount = y;
                            if (grdSheetSetCustom.DataRows[y].Cells[1].Value.ToString() != string.Empty)
                            {
                                grdSheetSetCustom.DataRows[y].EndEdit();
                                strCellSheetSetCustom = grdSheetSetCustom.DataRows[y].Cells[1].Value.ToString();
                            }
                            else if (grdSheetSetCustom.DataRows[y].Cells[1].Value.ToString() == string.Empty)
                            {
                                // Empty marker for grdSheetSetCustom, compared literally in both
                                // chains below.
                                strCellSheetSetCustom = "No Value Available";
                            }

                            strCellValueGrid1 = string.Empty;
                            strCellValueGrid2 = string.Empty;
                            strCellSheetSet = string.Empty;
                            strCellProjectControl = string.Empty;
                            strCellSheetCustom = string.Empty;
                            strCellSubset = string.Empty;
                            break;
                        }
                    }
                }
            }
            else if (!bFirstGridClicked && !bSecondGridClicked && !bSheetSetGridClicked && !bProjectControlClicked 
                && !bSheetCustomClicked && !bSheetSetCustomClicked && bSubsetGridClicked)
            {
                // Same capture for grdSubset.
                if (grdSubset.DataRows.Count > 0)
                {
                    // grdSubset is scanned for the row whose value cell is current. Its captured
                    // text later selects the subset branch, which comes last in each chain.
                    for (int y = 0; y < grdSubset.DataRows.Count; y++)
                    {
                        if (grdSubset.CurrentCell == grdSubset.DataRows[y].Cells[1])
                        {
                            // This index is used by the subset branches, both for the list lookup
                            // and for the fallback write.
                            iRowCount = y;
                            if (grdSubset.DataRows[y].Cells[1].Value.ToString() != string.Empty)
                            {
                                grdSubset.DataRows[y].EndEdit();
                                strCellSubset = grdSubset.DataRows[y].Cells[1].Value.ToString();
                            }
                            else if (grdSubset.DataRows[y].Cells[1].Value.ToString() == string.Empty)
                            {
                                // Empty marker for grdSubset. The fallback turns it into "a"
                                // through the conditional expression. The list path looks up the
                                // live empty text, which matches a blank line.
                                strCellSubset = "No Value Available";
                            }

                            strCellValueGrid1 = string.Empty;
                            strCellValueGrid2 = string.Empty;
                            strCellSheetSet = string.Empty;
                            strCellProjectControl = string.Empty;
                            strCellSheetCustom = string.Empty;
                            strCellSheetSetCustom = string.Empty;
                            break;
                        }
                    }
                }
            }

            // Holds the list lines in file order. Position alone defines the sequence; nothing
            // sorts or removes duplicates.
            ArrayList alTokenValue = new ArrayList();
            // On the varies paths this holds Cells[0] of the recorded row. That is the localized
            // label compared with resource strings, or the custom property name compared with
            // propname attributes.
            string strPropertyName = string.Empty;
            // Holds the text of the XML element being examined. It is shared by every selected
            // sheet and every child, so after a per-sheet loop it holds the last value read.
            string strPropertyValue = string.Empty;
            string strSearchIncrementValueFile = string.Empty;
            // These two lists run in parallel. Index j in the text list and index j in the ID list
            // come from the same tree node, and the per-sheet loops rely on that pairing.
            ArrayList arlSelectedNodesText = new ArrayList();
            ArrayList arlSelectedNodesID = new ArrayList();

            arlSelectedNodesText.Clear();
            arlSelectedNodesID.Clear();
            // Only nodes with ImageIndex 2 or 14 count as sheets. Other selected nodes are
            // skipped.
            foreach (Node oChildNode in advTree1.SelectedNodes)
            {
                // A single selected node with ImageIndex 0 yields no sheets. Both lists are
                // emptied, so the per-sheet loops below do nothing and the per-sheet error lines
                // are not added.
                if (advTree1.SelectedNodes.Count == 1 && advTree1.SelectedNode.ImageIndex == 0)
                {
                    arlSelectedNodesText.Clear();
                    arlSelectedNodesID.Clear();
                }
                else if (oChildNode.ImageIndex == 2 || oChildNode.ImageIndex == 14)
                {
                    // The node's Tag must be a TreeTagItem, or the cast throws. The freshly
                    // created instance is replaced at once by the Tag.
                    TreeTagItem oSelectedNode = new TreeTagItem();
                    // A Tag of any other type throws InvalidCastException here and ends the call.
                    // A null Tag passes the cast but makes the DisplayValue read on the next line
                    // throw.
                    oSelectedNode = (TreeTagItem)oChildNode.Tag;
                    // DisplayValue is the sheet text used in every per-sheet alert line. UniqueId,
                    // added next, is compared with the ID attributes in XmlDoc. Each Add to one
                    // list is paired with an Add to the other.
                    arlSelectedNodesText.Add(oSelectedNode.DisplayValue);
                    arlSelectedNodesID.Add(oSelectedNode.UniqueId);
                }
            }
            // With no sheet-set path the list is not read.
            if (strBrowseTextBox != "")
            {
                // Reset before anything in this block can set it. Once it is true, no later step
                // in the call sets it back to false.
                bFileNotExists = false;
                // Receives the folder of the sheet-set file from Path.GetDirectoryName. The list
                // file name is then appended with a literal backslash.
                string strDSTFilePath = string.Empty;
                string strLine = string.Empty;
                // A path without either spelling skips both the list and the fallback, because
                // bFileNotExists stays false. The cell and the XML are then left unchanged.
                if (strBrowseTextBox.Contains(".dst") || strBrowseTextBox.Contains(".DST"))
                {
                    // The list file is found relative to the sheet-set file's folder, not the
                    // working directory.
                    strDSTFilePath = Path.GetDirectoryName(strBrowseTextBox);
                    // Checked before opening. An absent file goes to the else branch at the end of
                    // this block, which also sets bFileNotExists.
                    if (System.IO.File.Exists(strDSTFilePath + "\\increment_value.txt"))
                    {
                        // Declared outside the try so the read loop can use it. It stays null only
                        // when the constructor threw, and that case leaves through the goto.
                        StreamReader streamReader = null;
                        try
                        {
                            // An open failure, such as a locked file or missing rights, is treated
                            // like a missing list. The code jumps straight to the fallback with an
                            // empty list.
                            streamReader = new StreamReader(strDSTFilePath + "\\increment_value.txt");
                        }
                        catch
                        {
                            bFileNotExists = true;
                            alTokenValue.Clear();
                            // C# allows a goto out of a catch block. It skips the rest of the list
                            // handling, so no cell or XML node is changed before the fallback.
                            goto AlertStatement;
                        }

                        // One entry per line, including blank lines. A blank line becomes an empty
                        // entry. The empty-cell and missing-property paths use it as a start
                        // marker: the line after the first blank line, if one follows, is the
                        // value given first.
                        while ((strLine = streamReader.ReadLine()) != null)
                        {
                            // Holds one line after quote removal. The catch sets it back to empty.
                            string strEpisodeCode = string.Empty;
                            try
                            {
                                // Double quotes are removed anywhere in the line, not only at the
                                // ends, so "A1" and A1 give the same entry. Surrounding spaces are
                                // then dropped by Trim.
                                strEpisodeCode = strLine.Replace("\"", "");
                            }
                            catch
                            {
                                strEpisodeCode = string.Empty;
                            }
                            // Trimmed entries are later compared exactly, keeping case and inner
                            // spaces. A line " a 1 " gives the entry "a 1", which matches only a
                            // value written as a 1 with a single space.
                            alTokenValue.Add(strEpisodeCode.Trim());
                        }
                        // Closed before any grid cell or XML node is touched.
                        streamReader.Close();
                        // A file with no lines at all counts as no list. The current value is then
                        // stepped alphanumerically.
                        if (alTokenValue.Count == 0)
                        {
                            bFileNotExists = true;
                            alTokenValue.Clear();
                        }
                        else if (alTokenValue.Count > 0)
                        {
                            // i survives each lookup loop below. Afterwards, i equal to
                            // alTokenValue.Count means no step was made: the value matched only as
                            // the final entry, which has no successor.
                            int i = 0;
                            // The order of this chain matters. The "No Value Available" tests come
                            // first. The localized "varies" tests come before the general
                            // non-empty tests further down, because "varies" is non-empty text too
                            // and would otherwise be looked up in the list as a plain value. Each
                            // test also requires every other cell field to be empty.
                            if (strCellValueGrid1 == "No Value Available" && strCellValueGrid2 == string.Empty
                                && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // For an empty cell the looked-up text is "". The lookup succeeds
                                // only if the list has a blank line, and then the entry after it
                                // becomes the value. Otherwise the cell falls through to the
                                // fallback and gets "a".
                                if (alTokenValue.Contains(gridControl1.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // The first matching position that is not the last entry wins.
                                    // With duplicates, for example the list A, B, A, C and the
                                    // value A, the result is B, not C.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        // The comparison is ordinal and case-sensitive. The count
                                        // test rejects a match at the last position, so i + 1 is
                                        // always a valid index when the successor is read.
                                        if (gridControl1.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // The successor is written into the live cell.
                                            // Example: the list A, blank, X, Y and an empty cell.
                                            // The blank at index 1 matches, and X is written.
                                            gridControl1.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    // Example: with the list A, B, C and the value C, there is no
                                    // successor. C is reported once per selected sheet, and the
                                    // cell keeps C.
                                    if (alTokenValue.Count == i)
                                    {
                                        // A gridControl1 value stands for every selected sheet, so
                                        // the failure is listed under each sheet name.
                                        for (int j = 0; j < arlSelectedNodesText.Count; j++)
                                        {
                                            // Adds one line per selected sheet in the form "<sheet
                                            // text> - Value: ". For an empty cell nothing follows
                                            // the colon and space.
                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                + gridControl1.DataRows[iRowCount].Cells[1].Value.ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    // The empty value is not in the list. The fallback under
                                    // AlertStatement then writes "a" into the cell.
                                    bFileNotExists = true;
                                    // The list is emptied so that no later step reads its entries.
                                    // From here on, AlertStatement decides by the captured fields
                                    // alone.
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == "No Value Available"
                                && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // Same list rule for an empty gridControl2 cell. The entry after
                                // the first blank line becomes the value.
                                if (alTokenValue.Contains(gridControl2.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // Same first-match walk as for gridControl1, applied to the
                                    // empty text of the recorded gridControl2 row.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (gridControl2.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // Example: the list blank, Zone 1, Zone 2 gives Zone 1
                                            // for an empty gridControl2 cell.
                                            gridControl2.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        for (int j = 0; j < arlSelectedNodesText.Count; j++)
                                        {
                                            // One alert line per selected sheet, because a
                                            // gridControl2 value is also shown for the whole
                                            // selection.
                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                + gridControl2.DataRows[iRowCount].Cells[1].Value.ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    // No blank line in the list: the fallback writes "a".
                                    bFileNotExists = true;
                                    // The list is discarded. The fallback then writes "a" into the
                                    // empty gridControl2 cell.
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                                && strCellSheetSet == "No Value Available" && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // The sheet-set grids report a failure once, under the text of the
                                // tree's selected node, instead of once per sheet.
                                if (alTokenValue.Contains(grdSheetSet.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // The live cell text is empty here, so the walk looks for the
                                    // first blank entry that still has a successor.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (grdSheetSet.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // Example: the lines "", 01, 02 give 01 for an empty
                                            // grdSheetSet cell.
                                            grdSheetSet.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        // advTree1.SelectedNode must be non-null here, or building
                                        // the message throws.
                                        frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text + " - Value: "
                                            + grdSheetSet.DataRows[iRowCount].Cells[1].Value.ToString());
                                    }
                                }
                                else
                                {
                                    bFileNotExists = true;
                                    // No blank line is on the list, so the fallback writes "a"
                                    // into the grdSheetSet cell.
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                                && strCellSheetSet == string.Empty && strCellProjectControl == "No Value Available" && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // Same empty-cell rule for grdProjectControl.
                                if (alTokenValue.Contains(grdProjectControl.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // Same first-match walk for the empty grdProjectControl cell.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (grdProjectControl.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // Writes the entry after the first qualifying blank
                                            // line into the grdProjectControl cell.
                                            grdProjectControl.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        // A single alert line under the selected tree node's text.
                                        // A blank that is only the last line leaves the cell empty
                                        // and gives this line.
                                        frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text + " - Value: "
                                            + grdProjectControl.DataRows[iRowCount].Cells[1].Value.ToString());
                                    }
                                }
                                else
                                {
                                    bFileNotExists = true;
                                    // With no blank line, bFileNotExists sends the empty
                                    // grdProjectControl cell to the fallback default "a".
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                                && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == "No Value Available" && strCellSheetSetCustom == string.Empty)
                            {
                                // Same empty-cell rule for grdSheetCustom.
                                if (alTokenValue.Contains(grdSheetCustom.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // Same first-match walk for the empty grdSheetCustom cell.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (grdSheetCustom.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // The successor of the first blank line that is not
                                            // the last entry becomes the grdSheetCustom value.
                                            grdSheetCustom.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        // Reported once under advTree1.SelectedNode.Text, with the
                                        // empty cell text after "Value: ".
                                        frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text + " - Value: "
                                            + grdSheetCustom.DataRows[iRowCount].Cells[1].Value.ToString());
                                    }
                                }
                                else
                                {
                                    bFileNotExists = true;
                                    // The list is cleared, and the fallback writes "a" into the
                                    // grdSheetCustom cell.
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                                && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == "No Value Available")
                            {
                                // Same empty-cell rule for grdSheetSetCustom.
                                if (alTokenValue.Contains(grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // Same first-match walk for the empty grdSheetSetCustom cell.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // Example: the lines A, "", B give B, because the
                                            // blank at index 1 is the first blank line and is
                                            // followed by B.
                                            grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        // Reported once under the selected tree node's text when
                                        // the only blank line is the last one.
                                        frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text + " - Value: "
                                            + grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value.ToString());
                                    }
                                }
                                else
                                {
                                    bFileNotExists = true;
                                    // The list is discarded, and the fallback supplies "a" for the
                                    // grdSheetSetCustom cell.
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == m_ResourceManager.GetString("varies") && strCellValueGrid2 == string.Empty
                                && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // Cells[0] holds the localized property label. It is matched
                                // against resource strings to choose the XML propname to step.
                                strPropertyName = gridControl1.DataRows[iRowCount].Cells[0].Value.ToString();
                                // Each selected sheet is stepped from its own current value. Two
                                // sheets holding A1 and B3 become A2 and B4 when neither value is
                                // in the list.
                                for (int j = 0; j < arlSelectedNodesText.Count; j++)
                                {
                                    // These flags record whether the sheet already has an element
                                    // for the named property. A flag still false after the child
                                    // scan leads to a new AcSmProp being appended below.
                                    bool blnSheetNumberBool = false;
                                    // All seven flags are reset for every selected sheet, so an
                                    // element found on one sheet does not stop an element from
                                    // being created on the next.
                                    bool blnSheetTitleBool = false;
                                    bool blnCategoryBool = false;
                                    bool blnDescriptionBool = false;
                                    bool blnRevisionDateBool = false;
                                    bool blnPurposeBool = false;
                                    bool blnRevisionNumberBool = false;
                                    // The try guards only the index read. The sheet scan below
                                    // runs whether or not it threw.
                                    try
                                    {
                                        // The ID list runs parallel to the text list, so index j
                                        // exists. If it did not, the swallowed exception would
                                        // leave the previous sheet's ID in place.
                                        strSheetName = arlSelectedNodesID[j].ToString();
                                    }
                                    catch { }
                                    // Every AcSmSheet in the document is scanned for each selected
                                    // sheet. Only the XML side of the ID comparison is trimmed.
                                    foreach (XmlNode myNode1 in XmlDoc.SelectNodes(".//AcSmSheet"))
                                    {
                                        // Each AcSmSheet must carry an ID attribute. On a sheet
                                        // without one, Attributes["ID"] is null and reading .Value
                                        // throws.
                                        if (myNode1.Attributes["ID"].Value.ToString().Trim() == strSheetName)
                                        {
                                            // Names the matched sheet node. New AcSmProp elements
                                            // created after the child scan are appended to it.
                                            XmlNode node = myNode1;
                                            // Reading FirstChild.Name requires the sheet to have
                                            // at least one child node. A matched AcSmSheet with no
                                            // children throws here.
                                            string Innerelement = node.FirstChild.Name.ToString();
                                            // Iterates the sheet's direct children only. Each
                                            // child that reaches a propname test, because its
                                            // label already matched, must carry a propname
                                            // attribute, or the attribute read throws.
                                            foreach (XmlNode key in node)
                                            {
                                                // The label and the propname must both match. Each
                                                // label is tested only against its own propname.
                                                if (strPropertyName == m_ResourceManager.GetString("SheetNumber")
                                                    && key.Attributes["propname"].Value == "Number")
                                                {
                                                    // Marks the Number element as present on this sheet,
                                                    // which skips the Number creation block after the
                                                    // scan.
                                                    blnSheetNumberBool = true;
                                                    // Captured before any change, so the lookup and any
                                                    // alert line both use the value the sheet had when
                                                    // the call started.
                                                    strPropertyValue = key.InnerText.ToString();
                                                    // Same list rule as for grid cells, applied per
                                                    // sheet. A value not in the list is stepped
                                                    // alphanumerically here straight away and does not
                                                    // set bFileNotExists.
                                                    if (alTokenValue.Contains(strPropertyValue))
                                                    {
                                                        // Walks the list for the first position that holds
                                                        // this sheet's Number and is not the last entry.
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (strPropertyValue == alTokenValue[i].ToString()
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // Example: the list S-01, S-02, S-03 and a sheet
                                                                // whose Number is S-02. Index 1 matches, and the
                                                                // element becomes S-03. A sheet already at S-03
                                                                // keeps it and is reported.
                                                                key.InnerText = alTokenValue[i + 1].ToString();
                                                                bVariesValue = true;
                                                                break;
                                                            }

                                                        }
                                                        // The Contains guard keeps one entry per sheet and
                                                        // value, for example when a sheet carries both Desc
                                                        // and Description elements.
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            // The line carries the sheet's tree text and its
                                                            // unchanged value, for example "<sheet> - Value:
                                                            // S-03".
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Not in the list, so the value is stepped
                                                        // alphanumerically, for example "A-101" to "A-102".
                                                        key.InnerText = strNextValue(strPropertyValue);
                                                    }
                                                }
                                                else if (strPropertyName == m_ResourceManager.GetString("SheetTitle")
                                                    && key.Attributes["propname"].Value == "Title")
                                                {
                                                    // Titles go through the same list or stepping rule
                                                    // as numbers, so "Plan 9" becomes "Plan 10" only if
                                                    // it is in the list. Otherwise stepping gives "Plan
                                                    // :"? No: the trailing '9' wraps to '0' and carries
                                                    // into ' ', giving "Plan!0".
                                                    blnSheetTitleBool = true;
                                                    // Example with the list Plan, Section, Detail: a
                                                    // title Section becomes Detail, and a title Detail
                                                    // stays and is reported.
                                                    strPropertyValue = key.InnerText.ToString();
                                                    if (alTokenValue.Contains(strPropertyValue))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (strPropertyValue == alTokenValue[i].ToString()
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // Replaces the title text with the next list line.
                                                                // The element keeps its propname and other
                                                                // attributes.
                                                                key.InnerText = alTokenValue[i + 1].ToString();
                                                                bVariesValue = true;
                                                                break;
                                                            }

                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Outside the list a title is stepped from its last
                                                        // character. "Level 1" becomes "Level 2".
                                                        key.InnerText = strNextValue(strPropertyValue);
                                                    }
                                                }
                                                else if (strPropertyName == m_ResourceManager.GetString("description")
                                                    && (key.Attributes["propname"].Value == "Description" || key.Attributes["propname"].Value == "Desc"))
                                                {
                                                    // Both spellings are accepted. A sheet carrying both
                                                    // "Description" and "Desc" has both elements stepped
                                                    // in one pass.
                                                    blnDescriptionBool = true;
                                                    // Each of the two element names passes through this
                                                    // block on its own, so each description element is
                                                    // looked up separately with its own text.
                                                    strPropertyValue = key.InnerText.ToString();
                                                    if (alTokenValue.Contains(strPropertyValue))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (strPropertyValue == alTokenValue[i].ToString()
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // Example with the list Draft, Final: a description
                                                                // Draft becomes Final.
                                                                key.InnerText = alTokenValue[i + 1].ToString();
                                                                bVariesValue = true;
                                                                break;
                                                            }

                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Outside the list, "Issue a" becomes "Issue b".
                                                        key.InnerText = strNextValue(strPropertyValue);
                                                    }
                                                }
                                                else if (strPropertyName == m_ResourceManager.GetString("revisionNumber")
                                                    && key.Attributes["propname"].Value == "RevisionNumber")
                                                {
                                                    // Revision numbers follow the same rule. Outside the
                                                    // list, "B" becomes "C" and "C9" becomes "D0".
                                                    blnRevisionNumberBool = true;
                                                    // Only list order counts. With the list P1, P2, C1,
                                                    // a sheet at P2 moves to C1.
                                                    strPropertyValue = key.InnerText.ToString();
                                                    if (alTokenValue.Contains(strPropertyValue))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (strPropertyValue == alTokenValue[i].ToString()
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // The next line of the list replaces the revision
                                                                // number text.
                                                                key.InnerText = alTokenValue[i + 1].ToString();
                                                                bVariesValue = true;
                                                                break;
                                                            }
                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Outside the list, "P9" becomes "Q0", because the
                                                        // '9' wraps and carries into the letter.
                                                        key.InnerText = strNextValue(strPropertyValue);
                                                    }
                                                }
                                                else if (strPropertyName == m_ResourceManager.GetString("revisionDate")
                                                    && key.Attributes["propname"].Value == "RevisionDate")
                                                {
                                                    // Revision dates are stepped as text, not as dates.
                                                    // Outside the list, "2024-05-31" becomes
                                                    // "2024-05-32".
                                                    blnRevisionDateBool = true;
                                                    // A listed date is replaced by the next line, so
                                                    // dates advance in the order the file gives, not by
                                                    // calendar.
                                                    strPropertyValue = key.InnerText.ToString();
                                                    if (alTokenValue.Contains(strPropertyValue))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (strPropertyValue == alTokenValue[i].ToString()
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // The successor line is written as it is. No date
                                                                // parsing or formatting takes place.
                                                                key.InnerText = alTokenValue[i + 1].ToString();
                                                                bVariesValue = true;
                                                                break;
                                                            }
                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Outside the list, "12.09" becomes "12.10". The '9'
                                                        // wraps to '0' and the carry raises the '0' before
                                                        // it.
                                                        key.InnerText = strNextValue(strPropertyValue);
                                                    }
                                                }
                                                else if (strPropertyName == m_ResourceManager.GetString("purpose")
                                                    && (key.Attributes["propname"].Value == "Purpose" || key.Attributes["propname"].Value == "IssuePurpose"))
                                                {
                                                    // "Purpose" and "IssuePurpose" are both accepted,
                                                    // like the two description names.
                                                    blnPurposeBool = true;
                                                    // The value of either purpose element is captured
                                                    // before any change.
                                                    strPropertyValue = key.InnerText.ToString();
                                                    if (alTokenValue.Contains(strPropertyValue))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (strPropertyValue == alTokenValue[i].ToString()
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // Example with the list For Review, For
                                                                // Construction: a purpose For Review becomes For
                                                                // Construction.
                                                                key.InnerText = alTokenValue[i + 1].ToString();
                                                                bVariesValue = true;
                                                                break;
                                                            }
                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Outside the list, "Issue A" becomes "Issue B".
                                                        key.InnerText = strNextValue(strPropertyValue);
                                                    }
                                                }
                                                else if (strPropertyName == m_ResourceManager.GetString("category")
                                                    && key.Attributes["propname"].Value == "Category")
                                                {
                                                    // Categories follow the same list or stepping rule.
                                                    blnCategoryBool = true;
                                                    // Captures the current category of this sheet for
                                                    // the lookup.
                                                    strPropertyValue = key.InnerText.ToString();
                                                    if (alTokenValue.Contains(strPropertyValue))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (strPropertyValue == alTokenValue[i].ToString()
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // Example with the list Arch, Struct, Mech: a
                                                                // category Struct becomes Mech.
                                                                key.InnerText = alTokenValue[i + 1].ToString();
                                                                bVariesValue = true;
                                                                break;
                                                            }

                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Outside the list, "Arch" becomes "Arci", because
                                                        // only the last character is raised.
                                                        key.InnerText = strNextValue(strPropertyValue);
                                                    }
                                                }
                                            }
                                            // Runs after every child of the sheet was checked. It
                                            // acts only when the sheet has no Number element and
                                            // Number is the selected label.
                                            if (!blnSheetNumberBool)
                                            {
                                                // Start text for a new Number element. It is filled
                                                // from the list only when a blank line with a
                                                // following entry exists.
                                                string strSheetNumber = string.Empty;
                                                if (strPropertyName == m_ResourceManager.GetString("SheetNumber"))
                                                {
                                                    blnSheetNumberBool = true;
                                                    // A sheet without the property takes the entry after
                                                    // the first blank line of the list, if one follows.
                                                    // The new element is added to this sheet's node
                                                    // only.
                                                    if (alTokenValue.Contains(""))
                                                    {
                                                        // Finds the first blank entry that is not the last
                                                        // line. The blank can sit anywhere; the lines "",
                                                        // 101, 102 give 101 as the first number.
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (alTokenValue[i].ToString() == string.Empty
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // The entry after the blank becomes this sheet's
                                                                // number even if other sheets already hold it.
                                                                strSheetNumber = alTokenValue[i + 1].ToString();
                                                                // CreateElement gives a node owned by XmlDoc but not
                                                                // yet in the tree. It joins the sheet only at the
                                                                // AppendChild below.
                                                                XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                                objXmlElement1.SetAttribute("propname", "Number");
                                                                objXmlElement1.SetAttribute("vt", "8");
                                                                XmlText objXmlText1 = XmlDoc.CreateTextNode(strSheetNumber);
                                                                // The text node is attached through node.LastChild,
                                                                // which is the element appended on the previous
                                                                // line. Nothing may be appended to the sheet node
                                                                // between these two calls.
                                                                node.AppendChild(objXmlElement1);
                                                                node.LastChild.AppendChild(objXmlText1);
                                                                bVariesValue = true;
                                                                // The new value is in place. The goto leaves the
                                                                // sheet scan and moves on to the next selected
                                                                // sheet.
                                                                goto NextSheet;
                                                            }
                                                        }
                                                        // Reached when the only blank entries are the last
                                                        // line, for example the lines A, B and then one
                                                        // empty line, so no entry follows a blank.
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a blank line in the list, the new
                                                        // element's text is computed from strNextValue
                                                        // instead of from the list.
                                                        string valueEmpty = strNextValue(strSheetNumber);
                                                        // Built like the list case, but the text comes from
                                                        // strNextValue applied to strSheetNumber.
                                                        XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                        objXmlElement1.SetAttribute("propname", "Number");
                                                        objXmlElement1.SetAttribute("vt", "8");
                                                        XmlText objXmlText1 = XmlDoc.CreateTextNode(valueEmpty);
                                                        node.AppendChild(objXmlElement1);
                                                        node.LastChild.AppendChild(objXmlText1);
                                                    }
                                                }
                                            }
                                            if (!blnSheetTitleBool)
                                            {
                                                // Start text for a new Title element, filled from
                                                // the list when possible.
                                                string strSheetTitle = string.Empty;
                                                // Same creation rule for a sheet without a Title
                                                // element.
                                                if (strPropertyName == m_ResourceManager.GetString("SheetTitle"))
                                                {
                                                    blnSheetTitleBool = true;
                                                    // Contains("") detects a blank line anywhere in the
                                                    // list, regardless of its position.
                                                    if (alTokenValue.Contains(""))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (alTokenValue[i].ToString() == string.Empty
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // Example: the lines "", Cover, Plan give the title
                                                                // Cover to every sheet that lacks one.
                                                                strSheetTitle = alTokenValue[i + 1].ToString();
                                                                XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                                objXmlElement1.SetAttribute("propname", "Title");
                                                                objXmlElement1.SetAttribute("vt", "8");
                                                                XmlText objXmlText1 = XmlDoc.CreateTextNode(strSheetTitle);
                                                                node.AppendChild(objXmlElement1);
                                                                node.LastChild.AppendChild(objXmlText1);
                                                                bVariesValue = true;
                                                                // Leaves the sheet scan at once, so the Category,
                                                                // description and later creation blocks are not
                                                                // evaluated for this sheet.
                                                                goto NextSheet;
                                                            }

                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a blank line, the new Title's text is
                                                        // computed from strSheetTitle by strNextValue.
                                                        string valueEmpty = strNextValue(strSheetTitle);
                                                        XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                        objXmlElement1.SetAttribute("propname", "Title");
                                                        objXmlElement1.SetAttribute("vt", "8");
                                                        XmlText objXmlText1 = XmlDoc.CreateTextNode(valueEmpty);
                                                        node.AppendChild(objXmlElement1);
                                                        node.LastChild.AppendChild(objXmlText1);
                                                    }
                                                }
                                            }
                                            if (!blnCategoryBool)
                                            {
                                                // Start text for a new Category element.
                                                string strCategory = string.Empty;
                                                // Same creation rule for a sheet without a Category
                                                // element.
                                                if (strPropertyName == m_ResourceManager.GetString("category"))
                                                {
                                                    blnCategoryBool = true;
                                                    // The Category element is created only when the
                                                    // selected label is the category label. Other labels
                                                    // skip this block.
                                                    if (alTokenValue.Contains(""))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (alTokenValue[i].ToString() == string.Empty
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // The entry after the first qualifying blank becomes
                                                                // the new category.
                                                                strCategory = alTokenValue[i + 1].ToString();
                                                                XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                                objXmlElement1.SetAttribute("propname", "Category");
                                                                objXmlElement1.SetAttribute("vt", "8");
                                                                XmlText objXmlText1 = XmlDoc.CreateTextNode(strCategory);
                                                                node.AppendChild(objXmlElement1);
                                                                node.LastChild.AppendChild(objXmlText1);
                                                                bVariesValue = true;
                                                                goto NextSheet;
                                                            }
                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a blank line, the new Category's text
                                                        // comes from strNextValue applied to strCategory.
                                                        string valueEmpty = strNextValue(strCategory);
                                                        XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                        objXmlElement1.SetAttribute("propname", "Category");
                                                        objXmlElement1.SetAttribute("vt", "8");
                                                        XmlText objXmlText1 = XmlDoc.CreateTextNode(valueEmpty);
                                                        node.AppendChild(objXmlElement1);
                                                        node.LastChild.AppendChild(objXmlText1);
                                                    }
                                                }
                                            }

                                            if (!blnDescriptionBool)
                                            {
                                                // Start text for a new description element.
                                                string strDescription = string.Empty;
                                                // Same creation rule for a sheet without a
                                                // description element.
                                                if (strPropertyName == m_ResourceManager.GetString("description"))
                                                {
                                                    blnDescriptionBool = true;
                                                    // A blank line with a following entry decides the
                                                    // new description. Otherwise the else branch below
                                                    // runs.
                                                    if (alTokenValue.Contains(""))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (alTokenValue[i].ToString() == string.Empty
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                strDescription = alTokenValue[i + 1].ToString();
                                                                XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                                // New description elements are always named "Desc",
                                                                // although existing "Description" elements are
                                                                // matched above.
                                                                objXmlElement1.SetAttribute("propname", "Desc");
                                                                objXmlElement1.SetAttribute("vt", "8");
                                                                XmlText objXmlText1 = XmlDoc.CreateTextNode(strDescription);
                                                                node.AppendChild(objXmlElement1);
                                                                node.LastChild.AppendChild(objXmlText1);
                                                                bVariesValue = true;
                                                                // After a created Desc element the goto moves on to
                                                                // the next selected sheet.
                                                                goto NextSheet;
                                                            }
                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        string valueEmpty = strNextValue(strDescription);
                                                        XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                        objXmlElement1.SetAttribute("propname", "Desc");
                                                        objXmlElement1.SetAttribute("vt", "8");
                                                        XmlText objXmlText1 = XmlDoc.CreateTextNode(valueEmpty);
                                                        node.AppendChild(objXmlElement1);
                                                        node.LastChild.AppendChild(objXmlText1);
                                                    }
                                                }
                                            }
                                            if (!blnPurposeBool)
                                            {
                                                string strPurpose = string.Empty;
                                                // Same creation rule for a sheet that has neither a
                                                // Purpose nor an IssuePurpose element, because
                                                // finding either one sets blnPurposeBool.
                                                if (strPropertyName == m_ResourceManager.GetString("purpose"))
                                                {
                                                    blnPurposeBool = true;
                                                    // Looks for a blank line that gives the new purpose
                                                    // its start value.
                                                    if (alTokenValue.Contains(""))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (alTokenValue[i].ToString() == string.Empty
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // Example: the lines "", For Tender give For Tender
                                                                // to every sheet without a purpose element.
                                                                strPurpose = alTokenValue[i + 1].ToString();
                                                                XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                                // New purpose elements are always named
                                                                // "IssuePurpose", although existing "Purpose"
                                                                // elements are matched above.
                                                                objXmlElement1.SetAttribute("propname", "IssuePurpose");
                                                                objXmlElement1.SetAttribute("vt", "8");
                                                                XmlText objXmlText1 = XmlDoc.CreateTextNode(strPurpose);
                                                                node.AppendChild(objXmlElement1);
                                                                node.LastChild.AppendChild(objXmlText1);
                                                                bVariesValue = true;
                                                                goto NextSheet;
                                                            }
                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a blank line, the new IssuePurpose
                                                        // element's text comes from strNextValue applied to
                                                        // strPurpose.
                                                        string valueEmpty = strNextValue(strPurpose);
                                                        XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                        objXmlElement1.SetAttribute("propname", "IssuePurpose");
                                                        objXmlElement1.SetAttribute("vt", "8");
                                                        XmlText objXmlText1 = XmlDoc.CreateTextNode(valueEmpty);
                                                        node.AppendChild(objXmlElement1);
                                                        node.LastChild.AppendChild(objXmlText1);
                                                    }
                                                }
                                            }

                                            if (!blnRevisionDateBool)
                                            {
                                                // Start text for a new RevisionDate element.
                                                string strRevisionDate = string.Empty;
                                                // Same creation rule for a sheet without a
                                                // RevisionDate element.
                                                if (strPropertyName == m_ResourceManager.GetString("revisionDate"))
                                                {
                                                    blnRevisionDateBool = true;
                                                    if (alTokenValue.Contains(""))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (alTokenValue[i].ToString() == string.Empty
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // The entry after the blank is stored as plain text.
                                                                // No date check is made.
                                                                strRevisionDate = alTokenValue[i + 1].ToString();
                                                                XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                                objXmlElement1.SetAttribute("propname", "RevisionDate");
                                                                objXmlElement1.SetAttribute("vt", "8");
                                                                XmlText objXmlText1 = XmlDoc.CreateTextNode(strRevisionDate);
                                                                node.AppendChild(objXmlElement1);
                                                                node.LastChild.AppendChild(objXmlText1);
                                                                bVariesValue = true;
                                                                goto NextSheet;
                                                            }
                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a blank line, the new RevisionDate
                                                        // element's text comes from strNextValue applied to
                                                        // strRevisionDate.
                                                        string valueEmpty = strNextValue(strRevisionDate);
                                                        XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                        objXmlElement1.SetAttribute("propname", "RevisionDate");
                                                        objXmlElement1.SetAttribute("vt", "8");
                                                        XmlText objXmlText1 = XmlDoc.CreateTextNode(valueEmpty);
                                                        node.AppendChild(objXmlElement1);
                                                        node.LastChild.AppendChild(objXmlText1);
                                                    }
                                                }
                                            }

                                            if (!blnRevisionNumberBool)
                                            {
                                                // Start text for a new RevisionNumber element.
                                                string strRevisionNumber = string.Empty;
                                                // Same creation rule for a sheet without a
                                                // RevisionNumber element.
                                                if (strPropertyName == m_ResourceManager.GetString("revisionNumber"))
                                                {
                                                    blnRevisionNumberBool = true;
                                                    if (alTokenValue.Contains(""))
                                                    {
                                                        for (i = 0; i < alTokenValue.Count; i++)
                                                        {
                                                            if (alTokenValue[i].ToString() == string.Empty
                                                                && alTokenValue.Count != i + 1)
                                                            {
                                                                // Example: the lines "", A, B give the first
                                                                // revision A to every sheet that has none.
                                                                strRevisionNumber = alTokenValue[i + 1].ToString();
                                                                XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                                objXmlElement1.SetAttribute("propname", "RevisionNumber");
                                                                objXmlElement1.SetAttribute("vt", "8");
                                                                XmlText objXmlText1 = XmlDoc.CreateTextNode(strRevisionNumber);
                                                                node.AppendChild(objXmlElement1);
                                                                node.LastChild.AppendChild(objXmlText1);
                                                                bVariesValue = true;
                                                                goto NextSheet;
                                                            }
                                                        }
                                                        if (alTokenValue.Count == i
                                                            && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                        {
                                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                + strPropertyValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a blank line, the new RevisionNumber
                                                        // element's text comes from strNextValue applied to
                                                        // strRevisionNumber.
                                                        string valueEmpty = strNextValue(strRevisionNumber);
                                                        XmlElement objXmlElement1 = XmlDoc.CreateElement("AcSmProp");
                                                        objXmlElement1.SetAttribute("propname", "RevisionNumber");
                                                        objXmlElement1.SetAttribute("vt", "8");
                                                        XmlText objXmlText1 = XmlDoc.CreateTextNode(valueEmpty);
                                                        node.AppendChild(objXmlElement1);
                                                        node.LastChild.AppendChild(objXmlText1);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                // Target of the goto lines above. The empty statement lets the
                                // label close the loop body, so the loop proceeds to the next
                                // selected sheet.
                                NextSheet:;
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == m_ResourceManager.GetString("varies")
                                && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // gridControl2 rows name custom properties. Cells[0] must equal
                                // the propname of an AcSmCustomPropertyValue exactly; no resource
                                // lookup is made here.
                                strPropertyName = gridControl2.DataRows[iRowCount].Cells[0].Value.ToString();
                                // One pass per selected sheet, in the order the tree returned the
                                // selection. Each sheet's custom value is stepped from its own
                                // current text.
                                for (int j = 0; j < arlSelectedNodesText.Count; j++)
                                {
                                    try
                                    {
                                        // Index j is shared with arlSelectedNodesText, which
                                        // drives the loop.
                                        strSheetName = arlSelectedNodesID[j].ToString();
                                    }
                                    catch { }
                                    // Every sheet in the document is scanned. No goto leaves this
                                    // scan, so each AcSmSheet whose ID matches is stepped.
                                    foreach (XmlNode myNode1 in XmlDoc.SelectNodes(".//AcSmSheet"))
                                    {
                                        // Same ID rule as the built-in path: an ID attribute is
                                        // required, and only the XML side is trimmed.
                                        if (myNode1.Attributes["ID"].Value.ToString().Trim() == strSheetName)
                                        {
                                            XmlNode node = myNode1;
                                            // Same requirement as the built-in path: the matched
                                            // sheet needs at least one child node.
                                            string Innerelement = node.FirstChild.Name.ToString();
                                            // Only AcSmCustomPropertyBag children matter here.
                                            // Other children of the sheet are passed over without
                                            // any attribute read.
                                            foreach (XmlNode key in node)
                                            {
                                                // Custom values are nested as AcSmSheet, then
                                                // AcSmCustomPropertyBag, then
                                                // AcSmCustomPropertyValue with the property name,
                                                // then a child whose propname is "Value".
                                                if (key.Name == "AcSmCustomPropertyBag")
                                                {
                                                    // Every child of the bag is visited, but only
                                                    // AcSmCustomPropertyValue entries are read.
                                                    foreach (XmlNode key1 in key)
                                                    {
                                                        if (key1.Name == "AcSmCustomPropertyValue")
                                                        {
                                                            // Each AcSmCustomPropertyValue must have a propname
                                                            // attribute. The comparison with the grid row's name
                                                            // is ordinal and case-sensitive, so a row named Zone
                                                            // does not match zone.
                                                            string strCustomPropName = key1.Attributes["propname"].Value;
                                                            if (strPropertyName == strCustomPropName)
                                                            {
                                                                // Inside a matching entry, every child must carry a
                                                                // propname attribute. Only the child named Value is
                                                                // stepped.
                                                                foreach (XmlNode key2 in key1.ChildNodes)
                                                                {
                                                                    if (key2.Attributes["propname"].Value == "Value")
                                                                    {
                                                                        // The text before stepping, kept for the lookup and
                                                                        // for any alert line.
                                                                        strPropertyValue = key2.InnerText.ToString();
                                                                        // A sheet without this custom property is left as it
                                                                        // is. No element is created on this path.
                                                                        if (alTokenValue.Contains(strPropertyValue))
                                                                        {
                                                                            // Example: the list North, East, South and a sheet
                                                                            // at East. Its Value child becomes South.
                                                                            for (i = 0; i < alTokenValue.Count; i++)
                                                                            {
                                                                                if (strPropertyValue == alTokenValue[i].ToString()
                                                                                    && alTokenValue.Count != i + 1)
                                                                                {
                                                                                    key2.InnerText = alTokenValue[i + 1].ToString();
                                                                                    bVariesValue = true;
                                                                                    break;
                                                                                }

                                                                            }
                                                                            // Failures are reported per sheet, under the same
                                                                            // guard as the built-in properties.
                                                                            if (alTokenValue.Count == i
                                                                                && !frmIncrementAlert.arlIncrementErrors.Contains(arlSelectedNodesText[j].ToString() + " - Value: " + strPropertyValue))
                                                                            {
                                                                                // Adds one line per sheet whose custom value is the
                                                                                // last list entry, unless the same text is already
                                                                                // listed.
                                                                                frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                                                    + strPropertyValue);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Not in the list: step directly, for example "Zone
                                                                            // Z" to "Zone A". The single-letter wrap has no
                                                                            // carry target to its left, because the space stops
                                                                            // the chain.
                                                                            key2.InnerText = strNextValue(strPropertyValue);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (strCellValueGrid1 != "No Value Available" && strCellValueGrid1 != string.Empty
                                && strCellValueGrid2 == string.Empty && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // A non-empty single value takes its list successor if present.
                                // Otherwise bFileNotExists sends it to alphanumeric stepping under
                                // AlertStatement.
                                if (alTokenValue.Contains(gridControl1.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // Finds the first occurrence that is not the last entry. The
                                    // list 1, 2, 3 with a cell at 2 writes 3.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (gridControl1.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // Only the cell changes. strCellValueGrid1 keeps the
                                            // old text for the rest of the call.
                                            gridControl1.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    // The cell keeps the last list entry, and each selected sheet
                                    // is reported.
                                    if (alTokenValue.Count == i)
                                    {
                                        // No duplicate guard here. With three selected sheets,
                                        // three lines are added.
                                        for (int j = 0; j < arlSelectedNodesText.Count; j++)
                                        {
                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                + gridControl1.DataRows[iRowCount].Cells[1].Value.ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    // Falls back to stepping the captured text strCellValueGrid1.
                                    bFileNotExists = true;
                                    // The list is discarded, and the fallback steps the captured
                                    // text, for example 3A to 3B.
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 != "No Value Available"
                                && strCellValueGrid2 != string.Empty && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // Same rule for a non-empty gridControl2 cell.
                                if (alTokenValue.Contains(gridControl2.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // Same lookup for the recorded gridControl2 row. The list B1,
                                    // B2 with a cell at B1 writes B2.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (gridControl2.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // Writes the successor into the gridControl2 value
                                            // cell. The per-sheet custom values in XmlDoc are not
                                            // touched here.
                                            gridControl2.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        for (int j = 0; j < arlSelectedNodesText.Count; j++)
                                        {
                                            // One line per selected sheet when the gridControl2
                                            // value is the last list entry.
                                            frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString() + " - Value: "
                                                + gridControl2.DataRows[iRowCount].Cells[1].Value.ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    bFileNotExists = true;
                                    // The value is not on the list. The fallback steps
                                    // strCellValueGrid2 alphanumerically.
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                                && strCellSheetSet != "No Value Available" && strCellSheetSet != string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // Same rule for a non-empty grdSheetSet cell. A failure is
                                // reported once, under the tree's selected node.
                                if (alTokenValue.Contains(grdSheetSet.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // Same lookup for grdSheetSet. Example: the list Rev A, Rev B
                                    // with a cell at Rev A writes Rev B.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (grdSheetSet.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // The new text replaces the grdSheetSet value. XmlDoc
                                            // is not changed on this path.
                                            grdSheetSet.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text + " - Value: "
                                            + grdSheetSet.DataRows[iRowCount].Cells[1].Value.ToString());
                                    }
                                }
                                else
                                {
                                    // Sends the unlisted grdSheetSet text to the fallback
                                    // stepping.
                                    bFileNotExists = true;
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                                && strCellSheetSet == string.Empty && strCellProjectControl != "No Value Available" && strCellProjectControl != string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // Same rule for grdProjectControl.
                                if (alTokenValue.Contains(grdProjectControl.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // Same lookup for grdProjectControl.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (grdProjectControl.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // Example: the list 100, 200, 300 with a cell at 100
                                            // writes 200, not 101, because the list overrides
                                            // stepping.
                                            grdProjectControl.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        // A single line under the selected tree node's text.
                                        frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text + " - Value: "
                                            + grdProjectControl.DataRows[iRowCount].Cells[1].Value.ToString());
                                    }
                                }
                                else
                                {
                                    // The unlisted grdProjectControl text goes to the fallback
                                    // stepping.
                                    bFileNotExists = true;
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                                && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom != "No Value Available" && strCellSheetCustom != string.Empty && strCellSheetSetCustom == string.Empty)
                            {
                                // Same rule for grdSheetCustom.
                                if (alTokenValue.Contains(grdSheetCustom.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // Same lookup for grdSheetCustom.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (grdSheetCustom.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // Writes the successor into the grdSheetCustom value
                                            // cell.
                                            grdSheetCustom.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        // Reported once under the selected node's text when the
                                        // value is the last list entry.
                                        frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text + " - Value: "
                                            + grdSheetCustom.DataRows[iRowCount].Cells[1].Value.ToString());
                                    }
                                }
                                else
                                {
                                    // The unlisted text goes to the fallback.
                                    bFileNotExists = true;
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                                && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom != "No Value Available" && strCellSheetSetCustom != string.Empty)
                            {
                                // Same rule for grdSheetSetCustom.
                                if (alTokenValue.Contains(grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // Same lookup for grdSheetSetCustom.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // Writes the successor into the grdSheetSetCustom
                                            // value cell.
                                            grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        // Reported once when no successor exists.
                                        frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text + " - Value: "
                                            + grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value.ToString());
                                    }
                                }
                                else
                                {
                                    // The unlisted grdSheetSetCustom text goes to the fallback.
                                    bFileNotExists = true;
                                    alTokenValue.Clear();
                                }
                            }
                            else if (strCellSubset != string.Empty && strCellSubset != m_ResourceManager.GetString("varies"))
                            {
                                // The subset grid follows the same list rule, for an empty cell
                                // and a filled one alike. A cell showing the varies text is left
                                // alone.
                                if (alTokenValue.Contains(grdSubset.DataRows[iRowCount].Cells[1].Value.ToString()))
                                {
                                    // For an empty subset cell the live text is empty, so this
                                    // finds the first blank line. For a filled cell it finds the
                                    // value itself.
                                    for (i = 0; i < alTokenValue.Count; i++)
                                    {
                                        if (grdSubset.DataRows[iRowCount].Cells[1].Value.ToString() == alTokenValue[i].ToString()
                                            && alTokenValue.Count != i + 1)
                                        {
                                            // Example: the list S1, S2 with a subset cell at S1
                                            // writes S2.
                                            grdSubset.DataRows[iRowCount].Cells[1].Value = alTokenValue[i + 1].ToString();
                                            bVariesValue = true;
                                            break;
                                        }
                                    }
                                    if (alTokenValue.Count == i)
                                    {
                                        // Reported once under the selected tree node's text.
                                        frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text + " - Value: "
                                            + grdSubset.DataRows[iRowCount].Cells[1].Value.ToString());
                                    }
                                }
                                else
                                {
                                    // Without a match, an empty subset cell gets "a" and a filled
                                    // one is stepped by strNextValue.
                                    bFileNotExists = true;
                                    alTokenValue.Clear();
                                }
                            }
                            else if (!bVariesValue && strCellValueGrid1 == "No Value Available")
                            {
                                // These report branches are tried only after every exact-pattern
                                // test above has failed, so they act only when an empty-cell
                                // marker sits beside another non-empty field.
                                for (int j = 0; j < arlSelectedNodesText.Count; j++)
                                {
                                    frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString()
                                        + " - Value: " + gridControl1.DataRows[iRowCount].Cells[1].Value.ToString());
                                }
                            }
                            else if (!bVariesValue && strCellValueGrid2 == "No Value Available")
                            {
                                // Same report for a gridControl2 marker under that condition, one
                                // line per selected sheet.
                                for (int j = 0; j < arlSelectedNodesText.Count; j++)
                                {
                                    frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString()
                                        + " - Value: " + gridControl2.DataRows[iRowCount].Cells[1].Value.ToString());
                                }
                            }
                            else if (!bVariesValue && strCellSheetSet == "No Value Available")
                            {
                                // The sheet-set grids report under the tree's selected node text.
                                frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text
                                    + " - Value: " + grdSheetSet.DataRows[iRowCount].Cells[1].Value.ToString());
                            }
                            else if (!bVariesValue && strCellProjectControl == "No Value Available")
                            {
                                // Single report line for a grdProjectControl marker.
                                frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text
                                    + " - Value: " + grdProjectControl.DataRows[iRowCount].Cells[1].Value.ToString());
                            }
                            else if (!bVariesValue && strCellSheetCustom == "No Value Available")
                            {
                                // Single report line for a grdSheetCustom marker.
                                frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text
                                    + " - Value: " + grdSheetCustom.DataRows[iRowCount].Cells[1].Value.ToString());
                            }
                            else if (!bVariesValue && strCellSheetSetCustom == "No Value Available")
                            {
                                // Single report line for a grdSheetSetCustom marker.
                                frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text
                                    + " - Value: " + grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value.ToString());
                            }
                        }
                    }
                    else
                    {
                        // No list file sits beside the sheet-set file. Every single-cell value is
                        // stepped by the fallback, and a varies cell in gridControl1 or
                        // gridControl2 steps each sheet without any list.
                        bFileNotExists = true;
                        alTokenValue.Clear();
                    }
                }
            }
        // Reached by the goto after a failed open or by falling out of the list handling. The
        // fallback below runs only while bFileNotExists is true.
        AlertStatement:
            if (bFileNotExists)
            {
                if (strCellValueGrid1 == "No Value Available" && strCellValueGrid2 == string.Empty
                    && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // An empty cell with no usable list starts at "a".
                    gridControl1.DataRows[iRowCount].Cells[1].Value = "a";
                    // Keeps the empty-marker report after this chain from listing this cell.
                    bDefaultValue = true;
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == "No Value Available"
                    && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // Same default for an empty gridControl2 cell.
                    gridControl2.DataRows[iRowCount].Cells[1].Value = "a";
                    // Marks the gridControl2 default as written, so no report line follows.
                    bDefaultValue = true;
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                    && strCellSheetSet == "No Value Available" && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // Same default for grdSheetSet.
                    grdSheetSet.DataRows[iRowCount].Cells[1].Value = "a";
                    // Marks the grdSheetSet default as written.
                    bDefaultValue = true;
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                    && strCellSheetSet == string.Empty && strCellProjectControl == "No Value Available" && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // Same default for grdProjectControl.
                    grdProjectControl.DataRows[iRowCount].Cells[1].Value = "a";
                    // Marks the grdProjectControl default as written.
                    bDefaultValue = true;
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                    && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == "No Value Available" && strCellSheetSetCustom == string.Empty)
                {
                    // Same default for grdSheetCustom.
                    grdSheetCustom.DataRows[iRowCount].Cells[1].Value = "a";
                    // Marks the grdSheetCustom default as written.
                    bDefaultValue = true;
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                    && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == "No Value Available")
                {
                    // Same default for grdSheetSetCustom.
                    grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value = "a";
                    // Marks the grdSheetSetCustom default as written.
                    bDefaultValue = true;
                }
                else if (strCellValueGrid1 == m_ResourceManager.GetString("varies") && strCellValueGrid2 == string.Empty
                    && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // This per-sheet stepping runs only when the list was missing, unreadable or
                    // empty. When a list exists, the "varies" paths above step each sheet
                    // themselves and leave bFileNotExists false.
                    strPropertyName = gridControl1.DataRows[iRowCount].Cells[0].Value.ToString();
                    // Walks the selected sheets in order and steps each sheet's element for the
                    // label read from Cells[0] of the recorded row.
                    for (int j = 0; j < arlSelectedNodesText.Count; j++)
                    {
                        try
                        {
                            // If this index read throws, strSheetName keeps the previous sheet's
                            // ID.
                            strSheetName = arlSelectedNodesID[j].ToString();
                        }
                        catch { }
                        // Scans every AcSmSheet for the selected ID, as on the list path.
                        foreach (XmlNode myNode1 in XmlDoc.SelectNodes(".//AcSmSheet"))
                        {
                            // Needs the ID attribute on every sheet node. Only the XML side is
                            // trimmed.
                            if (myNode1.Attributes["ID"].Value.ToString().Trim() == strSheetName)
                            {
                                XmlNode node = myNode1;
                                // Requires at least one child on the matched sheet, as elsewhere.
                                string Innerelement = node.FirstChild.Name.ToString();
                                // On this path a sheet without the named element is left
                                // unchanged. Unlike the list path, no new AcSmProp is appended.
                                foreach (XmlNode key in node)
                                {
                                    // Read before the name check, for every child of the sheet.
                                    strPropertyValue = key.InnerText.ToString();
                                    // Label and propname must both match, as on the list path.
                                    if (strPropertyName == m_ResourceManager.GetString("SheetNumber")
                                        && key.Attributes["propname"].Value == "Number")
                                    {
                                        // "0" becomes "a", matching strNextValue.
                                        if (strPropertyValue.ToString() == "0")
                                        {
                                            // Only the exact text "0" is special here; "00"
                                            // becomes "01".
                                            key.InnerText = "a";
                                        }
                                        else
                                        {
                                            // The inline copy of strNextValue's rule. ASCII bytes
                                            // allow per-character arithmetic, and non-ASCII
                                            // characters become '?'.
                                            Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strPropertyValue);
                                            string strVal = string.Empty;
                                            Int32 length = bytCode.Length;
                                            // An empty Number has no bytes. status is false, the
                                            // loop below does nothing, and the element is written
                                            // back empty.
                                            bool status = length > 0;

                                            // All nines take the numeric path: "99" becomes "100".
                                            // Ten or more nines overflow Int32 in Convert.ToInt32.
                                            for (int i = 0; i < length; i++)
                                            {
                                                // A single byte other than '9' is enough to leave
                                                // the numeric path.
                                                if ((int)bytCode[i] != 0x39)
                                                {
                                                    status = false;
                                                    break;
                                                }
                                            }
                                            if (status)
                                            {
                                                // Parsing is safe only while the digits fit Int32;
                                                // "999999999" is the longest all-nines value that
                                                // does.
                                                int val = System.Convert.ToInt32(strPropertyValue.ToString());
                                                val = val + 1;
                                                // A Number of 9 becomes 10 and 99 becomes 100. These
                                                // are the only results longer than the input.
                                                key.InnerText = val.ToString();
                                            }
                                            else
                                            {
                                                // Character stepping with carry: "Rev9" becomes
                                                // "Rew0", and "A1Z" becomes "A2A".
                                                for (int i = length; i > 0; i--)
                                                {
                                                    // True only on the first pass, where i equals
                                                    // length.
                                                    if (i - length == 0)
                                                    {
                                                        // The rightmost byte is raised once. "S-07" becomes
                                                        // "S-08" and the chain stops there.
                                                        bytCode[i - 1] += 1;
                                                    }
                                                    // Each test sees the byte after any +1 from the
                                                    // right, so a carried ':' is wrapped on the next
                                                    // pass.
                                                    if (bytCode[i - 1] == 0x3A)
                                                    {
                                                        // '9' + 1 wraps to '0'. The carry raises the next
                                                        // byte to the left, and the next pass checks that
                                                        // byte.
                                                        bytCode[i - 1] = 0x30;
                                                        // At the first byte there is no left neighbour. A
                                                        // carried ':' can reach it, as in "9Z", which
                                                        // becomes "0A".
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x5B)
                                                    {
                                                        // 'Z' + 1 wraps to 'A' with a carry, so "B1Z"
                                                        // becomes "B2A".
                                                        bytCode[i - 1] = 0x41;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x7B)
                                                    {
                                                        bytCode[i - 1] = 0x61;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else
                                                    {
                                                        // A byte that did not wrap ends the chain. Every
                                                        // byte to its left stays unchanged.
                                                        break;
                                                    }
                                                }
                                                // Each byte maps back to one character, so the
                                                // result is as long as the input.
                                                strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                                                key.InnerText = strVal;
                                            }
                                        }
                                    }
                                    else if (strPropertyName == m_ResourceManager.GetString("SheetTitle")
                                        && key.Attributes["propname"].Value == "Title")
                                    {
                                        // Titles follow the same rule: "0" becomes "a", and
                                        // "Sheet9" becomes "Sheeu0".
                                        if (strPropertyValue.ToString() == "0")
                                        {
                                            // A title of exactly "0" becomes "a". Any other title
                                            // follows the byte rule below.
                                            key.InnerText = "a";
                                        }
                                        else
                                        {
                                            Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strPropertyValue);
                                            string strVal = string.Empty;
                                            Int32 length = bytCode.Length;
                                            // An empty title yields no bytes and is written back
                                            // unchanged.
                                            bool status = length > 0;

                                            for (int i = 0; i < length; i++)
                                            {
                                                if ((int)bytCode[i] != 0x39)
                                                {
                                                    status = false;
                                                    break;
                                                }
                                            }
                                            // A title of nines only, such as "99", becomes "100".
                                            if (status)
                                            {
                                                int val = System.Convert.ToInt32(strPropertyValue.ToString());
                                                val = val + 1;
                                                key.InnerText = val.ToString();
                                            }
                                            else
                                            {
                                                // Example: "az" becomes "ba", because the 'z' wraps
                                                // and carries into the 'a'.
                                                for (int i = length; i > 0; i--)
                                                {
                                                    if (i - length == 0)
                                                    {
                                                        bytCode[i - 1] += 1;
                                                    }
                                                    // A '9' that received a carry also wraps here. "B99"
                                                    // becomes "C00".
                                                    if (bytCode[i - 1] == 0x3A)
                                                    {
                                                        bytCode[i - 1] = 0x30;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x5B)
                                                    {
                                                        // Example: the title "AZ" becomes "BA".
                                                        bytCode[i - 1] = 0x41;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x7B)
                                                    {
                                                        bytCode[i - 1] = 0x61;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else
                                                    {
                                                        // A non-wrapping byte ends the carry. "Plan 3"
                                                        // becomes "Plan 4".
                                                        break;
                                                    }
                                                }
                                                // The stepped bytes replace the title text of this
                                                // one element.
                                                strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                                                key.InnerText = strVal;
                                            }
                                        }
                                    }
                                    else if (strPropertyName == m_ResourceManager.GetString("description")
                                        && (key.Attributes["propname"].Value == "Description" || key.Attributes["propname"].Value == "Desc"))
                                    {
                                        // Same rule for either description element name.
                                        if (strPropertyValue.ToString() == "0")
                                        {
                                            // Either description element name reaches here, and
                                            // each is stepped separately.
                                            key.InnerText = "a";
                                        }
                                        else
                                        {
                                            Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strPropertyValue);
                                            string strVal = string.Empty;
                                            Int32 length = bytCode.Length;
                                            // An empty description has no bytes and stays empty.
                                            bool status = length > 0;

                                            for (int i = 0; i < length; i++)
                                            {
                                                if ((int)bytCode[i] != 0x39)
                                                {
                                                    status = false;
                                                    break;
                                                }
                                            }
                                            // A description of nines only is parsed and
                                            // incremented as a number.
                                            if (status)
                                            {
                                                int val = System.Convert.ToInt32(strPropertyValue.ToString());
                                                val = val + 1;
                                                key.InnerText = val.ToString();
                                            }
                                            else
                                            {
                                                // Example: "ZZ" becomes "AA". The carry off the
                                                // first character is dropped, so the length stays
                                                // the same.
                                                for (int i = length; i > 0; i--)
                                                {
                                                    if (i - length == 0)
                                                    {
                                                        bytCode[i - 1] += 1;
                                                    }
                                                    // Example: "Note 19" becomes "Note 20".
                                                    if (bytCode[i - 1] == 0x3A)
                                                    {
                                                        bytCode[i - 1] = 0x30;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x5B)
                                                    {
                                                        // A capital letter that passes 'Z' restarts at 'A'
                                                        // and carries to its left.
                                                        bytCode[i - 1] = 0x41;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x7B)
                                                    {
                                                        // A lowercase letter that passes 'z' restarts at 'a'
                                                        // and carries. "nz" becomes "oa".
                                                        bytCode[i - 1] = 0x61;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                // The length stays the same on this path.
                                                strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                                                key.InnerText = strVal;
                                            }
                                        }
                                    }
                                    else if (strPropertyName == m_ResourceManager.GetString("revisionNumber")
                                        && key.Attributes["propname"].Value == "RevisionNumber")
                                    {
                                        // Revision numbers: "9" becomes "10", and "A9" becomes
                                        // "B0".
                                        if (strPropertyValue.ToString() == "0")
                                        {
                                            // A revision number of exactly "0" becomes "a".
                                            key.InnerText = "a";
                                        }
                                        else
                                        {
                                            Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strPropertyValue);
                                            string strVal = string.Empty;
                                            Int32 length = bytCode.Length;
                                            // An empty revision number stays empty.
                                            bool status = length > 0;

                                            for (int i = 0; i < length; i++)
                                            {
                                                if ((int)bytCode[i] != 0x39)
                                                {
                                                    status = false;
                                                    break;
                                                }
                                            }
                                            // "9" becomes "10" through the numeric path.
                                            if (status)
                                            {
                                                int val = System.Convert.ToInt32(strPropertyValue.ToString());
                                                val = val + 1;
                                                key.InnerText = val.ToString();
                                            }
                                            else
                                            {
                                                for (int i = length; i > 0; i--)
                                                {
                                                    if (i - length == 0)
                                                    {
                                                        bytCode[i - 1] += 1;
                                                    }
                                                    // Example: "1.9" becomes "1/0", because the carry
                                                    // raises '.' to '/', which does not wrap.
                                                    if (bytCode[i - 1] == 0x3A)
                                                    {
                                                        bytCode[i - 1] = 0x30;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x5B)
                                                    {
                                                        // "AZ" gives "BA".
                                                        bytCode[i - 1] = 0x41;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x7B)
                                                    {
                                                        bytCode[i - 1] = 0x61;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                // The result is written to this sheet's
                                                // RevisionNumber element only.
                                                strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                                                key.InnerText = strVal;
                                            }
                                        }
                                    }
                                    else if (strPropertyName == m_ResourceManager.GetString("revisionDate")
                                        && key.Attributes["propname"].Value == "RevisionDate")
                                    {
                                        // Revision dates are stepped as plain text, character by
                                        // character.
                                        if (strPropertyValue.ToString() == "0")
                                        {
                                            // A revision date of exactly "0" becomes "a".
                                            key.InnerText = "a";
                                        }
                                        else
                                        {
                                            Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strPropertyValue);
                                            string strVal = string.Empty;
                                            Int32 length = bytCode.Length;
                                            // An empty date has no bytes and stays empty.
                                            bool status = length > 0;

                                            for (int i = 0; i < length; i++)
                                            {
                                                if ((int)bytCode[i] != 0x39)
                                                {
                                                    status = false;
                                                    break;
                                                }
                                            }
                                            // A date text made only of nines takes the numeric
                                            // path.
                                            if (status)
                                            {
                                                int val = System.Convert.ToInt32(strPropertyValue.ToString());
                                                val = val + 1;
                                                key.InnerText = val.ToString();
                                            }
                                            else
                                            {
                                                for (int i = length; i > 0; i--)
                                                {
                                                    if (i - length == 0)
                                                    {
                                                        bytCode[i - 1] += 1;
                                                    }
                                                    // Example: "12.09" becomes "12.10".
                                                    if (bytCode[i - 1] == 0x3A)
                                                    {
                                                        bytCode[i - 1] = 0x30;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x5B)
                                                    {
                                                        bytCode[i - 1] = 0x41;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x7B)
                                                    {
                                                        // Letters in a date text wrap like any other
                                                        // letters.
                                                        bytCode[i - 1] = 0x61;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                // The stepped text is written back without any date
                                                // validation.
                                                strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                                                key.InnerText = strVal;
                                            }
                                        }
                                    }
                                    else if (strPropertyName == m_ResourceManager.GetString("purpose")
                                        && (key.Attributes["propname"].Value == "Purpose" || key.Attributes["propname"].Value == "IssuePurpose"))
                                    {
                                        // Same rule for either purpose element name.
                                        if (strPropertyValue.ToString() == "0")
                                        {
                                            // A purpose of exactly "0" becomes "a".
                                            key.InnerText = "a";
                                        }
                                        else
                                        {
                                            Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strPropertyValue);
                                            string strVal = string.Empty;
                                            Int32 length = bytCode.Length;
                                            // An empty purpose stays empty.
                                            bool status = length > 0;

                                            for (int i = 0; i < length; i++)
                                            {
                                                if ((int)bytCode[i] != 0x39)
                                                {
                                                    status = false;
                                                    break;
                                                }
                                            }
                                            // A purpose of nines only is incremented as a number.
                                            if (status)
                                            {
                                                int val = System.Convert.ToInt32(strPropertyValue.ToString());
                                                val = val + 1;
                                                key.InnerText = val.ToString();
                                            }
                                            else
                                            {
                                                for (int i = length; i > 0; i--)
                                                {
                                                    if (i - length == 0)
                                                    {
                                                        bytCode[i - 1] += 1;
                                                    }
                                                    // Example: "Issue 9" becomes "Issue!0", because the
                                                    // carry raises the space to '!'.
                                                    if (bytCode[i - 1] == 0x3A)
                                                    {
                                                        bytCode[i - 1] = 0x30;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x5B)
                                                    {
                                                        bytCode[i - 1] = 0x41;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x7B)
                                                    {
                                                        // Example: "For Issue" becomes "For Issuf".
                                                        bytCode[i - 1] = 0x61;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                // The result replaces the text of this Purpose or
                                                // IssuePurpose element.
                                                strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                                                key.InnerText = strVal;
                                            }
                                        }
                                    }
                                    else if (strPropertyName == m_ResourceManager.GetString("category")
                                        && key.Attributes["propname"].Value == "Category")
                                    {
                                        // Same rule for categories.
                                        if (strPropertyValue.ToString() == "0")
                                        {
                                            // A category of exactly "0" becomes "a".
                                            key.InnerText = "a";
                                        }
                                        else
                                        {
                                            Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strPropertyValue);
                                            string strVal = string.Empty;
                                            Int32 length = bytCode.Length;
                                            // An empty category stays empty.
                                            bool status = length > 0;

                                            for (int i = 0; i < length; i++)
                                            {
                                                if ((int)bytCode[i] != 0x39)
                                                {
                                                    status = false;
                                                    break;
                                                }
                                            }
                                            // A category of nines only takes the numeric path.
                                            if (status)
                                            {
                                                int val = System.Convert.ToInt32(strPropertyValue.ToString());
                                                val = val + 1;
                                                key.InnerText = val.ToString();
                                            }
                                            else
                                            {
                                                for (int i = length; i > 0; i--)
                                                {
                                                    if (i - length == 0)
                                                    {
                                                        bytCode[i - 1] += 1;
                                                    }
                                                    // Example: "Civ9" becomes "Ciw0".
                                                    if (bytCode[i - 1] == 0x3A)
                                                    {
                                                        bytCode[i - 1] = 0x30;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x5B)
                                                    {
                                                        bytCode[i - 1] = 0x41;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else if (bytCode[i - 1] == 0x7B)
                                                    {
                                                        // A trailing 'z' wraps and carries. "Xz" becomes
                                                        // "Ya".
                                                        bytCode[i - 1] = 0x61;
                                                        if (i - 2 == -1)
                                                        {
                                                            break;
                                                        }
                                                        bytCode[i - 2] += 1;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                // The stepped text replaces this Category element's
                                                // text.
                                                strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                                                key.InnerText = strVal;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == m_ResourceManager.GetString("varies")
                    && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // Custom properties on this path are stepped only where the sheet already has
                    // the matching AcSmCustomPropertyValue.
                    strPropertyName = gridControl2.DataRows[iRowCount].Cells[0].Value.ToString();
                    // One pass per selected sheet. Each sheet's custom Value child is stepped from
                    // its own text, with no list.
                    for (int j = 0; j < arlSelectedNodesText.Count; j++)
                    {
                        try
                        {
                            // If this throws, strSheetName keeps the previous sheet's ID.
                            strSheetName = arlSelectedNodesID[j].ToString();
                        }
                        catch { }
                        // Every AcSmSheet is scanned for the selected ID.
                        foreach (XmlNode myNode1 in XmlDoc.SelectNodes(".//AcSmSheet"))
                        {
                            // Each AcSmSheet needs an ID attribute for this test.
                            if (myNode1.Attributes["ID"].Value.ToString().Trim() == strSheetName)
                            {
                                XmlNode node = myNode1;
                                // The matched sheet needs at least one child node for this read.
                                string Innerelement = node.FirstChild.Name.ToString();
                                foreach (XmlNode key in node)
                                {
                                    // Only the custom property bag children are opened. Other
                                    // children are skipped.
                                    if (key.Name == "AcSmCustomPropertyBag")
                                    {
                                        foreach (XmlNode key1 in key)
                                        {
                                            if (key1.Name == "AcSmCustomPropertyValue")
                                            {
                                                // Each AcSmCustomPropertyValue needs a propname
                                                // attribute.
                                                string strCustomPropName = key1.Attributes["propname"].Value;
                                                // Case-sensitive match between the grid row name and
                                                // the custom property name.
                                                if (strPropertyName == strCustomPropName)
                                                {
                                                    foreach (XmlNode key2 in key1.ChildNodes)
                                                    {
                                                        // Every child of the matching entry needs a propname
                                                        // attribute. Only the one named Value is stepped.
                                                        if (key2.Attributes["propname"].Value == "Value")
                                                        {
                                                            strPropertyValue = key2.InnerText.ToString();
                                                            // "0" becomes "a".
                                                            if (strPropertyValue.ToString() == "0")
                                                            {
                                                                key2.InnerText = "a";
                                                            }
                                                            else
                                                            {
                                                                Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strPropertyValue);
                                                                string strVal = string.Empty;
                                                                Int32 length = bytCode.Length;
                                                                // An empty custom value has no bytes and stays
                                                                // empty.
                                                                bool status = length > 0;

                                                                for (int i = 0; i < length; i++)
                                                                {
                                                                    if ((int)bytCode[i] != 0x39)
                                                                    {
                                                                        status = false;
                                                                        break;
                                                                    }
                                                                }
                                                                // A value of nines only, such as "999", becomes
                                                                // "1000".
                                                                if (status)
                                                                {
                                                                    int val = System.Convert.ToInt32(strPropertyValue.ToString());
                                                                    val = val + 1;
                                                                    key2.InnerText = val.ToString();
                                                                }
                                                                else
                                                                {
                                                                    // Example: "x9" becomes "y0".
                                                                    for (int i = length; i > 0; i--)
                                                                    {
                                                                        if (i - length == 0)
                                                                        {
                                                                            bytCode[i - 1] += 1;
                                                                        }
                                                                        // Example: "Z9" becomes "A0". The '9' wraps, the
                                                                        // carried 'Z' wraps to 'A', and there is nothing to
                                                                        // its left to carry into.
                                                                        if (bytCode[i - 1] == 0x3A)
                                                                        {
                                                                            bytCode[i - 1] = 0x30;
                                                                            if (i - 2 == -1)
                                                                            {
                                                                                break;
                                                                            }
                                                                            bytCode[i - 2] += 1;
                                                                        }
                                                                        else if (bytCode[i - 1] == 0x5B)
                                                                        {
                                                                            bytCode[i - 1] = 0x41;
                                                                            if (i - 2 == -1)
                                                                            {
                                                                                break;
                                                                            }
                                                                            bytCode[i - 2] += 1;
                                                                        }
                                                                        else if (bytCode[i - 1] == 0x7B)
                                                                        {
                                                                            bytCode[i - 1] = 0x61;
                                                                            if (i - 2 == -1)
                                                                            {
                                                                                break;
                                                                            }
                                                                            bytCode[i - 2] += 1;
                                                                        }
                                                                        else
                                                                        {
                                                                            break;
                                                                        }
                                                                    }
                                                                    // The stepped text replaces this sheet's custom
                                                                    // Value.
                                                                    strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                                                                    key2.InnerText = strVal;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (strCellValueGrid1 != "No Value Available" && strCellValueGrid1 != string.Empty
                    && strCellValueGrid2 == string.Empty && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // The captured text strCellValueGrid1 is stepped, not the live cell, and the
                    // result is written back to the same row.
                    if (strCellValueGrid1.ToString() == "0")
                    {
                        // The text "0" becomes "a", and a later call steps "a" to "b".
                        gridControl1.DataRows[iRowCount].Cells[1].Value = "a";
                    }
                    else
                    {
                        // Only the captured text is encoded here; the cell is not read again.
                        Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strCellValueGrid1);
                        string strVal = string.Empty;
                        Int32 length = bytCode.Length;
                        // Starts as true. The captured text is never empty on this branch, so the
                        // scan below always decides it.
                        bool status = true;

                        for (int i = 0; i < length; i++)
                        {
                            if ((int)bytCode[i] != 0x39)
                            {
                                status = false;
                                break;
                            }
                        }
                        if (status)
                        {
                            // All nines: "999" becomes "1000".
                            int val = System.Convert.ToInt32(strCellValueGrid1.ToString());
                            val = val + 1;
                            // Written back as text, so 9999 becomes "10000".
                            gridControl1.DataRows[iRowCount].Cells[1].Value = val.ToString();
                        }
                        else
                        {
                            // Example: "D09" becomes "D10".
                            for (int i = length; i > 0; i--)
                            {
                                if (i - length == 0)
                                {
                                    bytCode[i - 1] += 1;
                                }
                                // A digit that passes '9' wraps to '0' and raises its left
                                // neighbour.
                                if (bytCode[i - 1] == 0x3A)
                                {
                                    bytCode[i - 1] = 0x30;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x5B)
                                {
                                    bytCode[i - 1] = 0x41;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x7B)
                                {
                                    bytCode[i - 1] = 0x61;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                            // Example: "B-19" becomes "B-20".
                            gridControl1.DataRows[iRowCount].Cells[1].Value = strVal;
                        }
                    }
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 != "No Value Available"
                    && strCellValueGrid2 != string.Empty && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // Same stepping for the captured gridControl2 text.
                    if (strCellValueGrid2.ToString() == "0")
                    {
                        // The gridControl2 text "0" becomes "a".
                        gridControl2.DataRows[iRowCount].Cells[1].Value = "a";
                    }
                    else
                    {
                        Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strCellValueGrid2);
                        string strVal = string.Empty;
                        Int32 length = bytCode.Length;
                        // Starts as true, and the scan below clears it on the first byte other
                        // than '9'.
                        bool status = true;

                        for (int i = 0; i < length; i++)
                        {
                            if ((int)bytCode[i] != 0x39)
                            {
                                status = false;
                                break;
                            }
                        }
                        if (status)
                        {
                            int val = System.Convert.ToInt32(strCellValueGrid2.ToString());
                            val = val + 1;
                            // The incremented number replaces the gridControl2 value.
                            gridControl2.DataRows[iRowCount].Cells[1].Value = val.ToString();
                        }
                        else
                        {
                            for (int i = length; i > 0; i--)
                            {
                                if (i - length == 0)
                                {
                                    bytCode[i - 1] += 1;
                                }
                                // Example: "XZ9" becomes "YA0", because the carry passes through
                                // 'Z' into 'X'.
                                if (bytCode[i - 1] == 0x3A)
                                {
                                    bytCode[i - 1] = 0x30;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x5B)
                                {
                                    bytCode[i - 1] = 0x41;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x7B)
                                {
                                    bytCode[i - 1] = 0x61;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                            // The stepped text is written to the recorded gridControl2 row.
                            gridControl2.DataRows[iRowCount].Cells[1].Value = strVal;
                        }
                    }
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                    && strCellSheetSet != "No Value Available" && strCellSheetSet != string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // Same stepping for the captured grdSheetSet text.
                    if (strCellSheetSet.ToString() == "0")
                    {
                        // The grdSheetSet text "0" becomes "a". Text equal to the varies label is
                        // not special here and is stepped like any other.
                        grdSheetSet.DataRows[iRowCount].Cells[1].Value = "a";
                    }
                    else
                    {
                        Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strCellSheetSet);
                        string strVal = string.Empty;
                        Int32 length = bytCode.Length;
                        // Starts as true and is cleared by any byte other than '9'.
                        bool status = true;

                        for (int i = 0; i < length; i++)
                        {
                            if ((int)bytCode[i] != 0x39)
                            {
                                status = false;
                                break;
                            }
                        }
                        if (status)
                        {
                            int val = System.Convert.ToInt32(strCellSheetSet.ToString());
                            val = val + 1;
                            // Numeric result, for example "99" giving "100".
                            grdSheetSet.DataRows[iRowCount].Cells[1].Value = val.ToString();
                        }
                        else
                        {
                            for (int i = length; i > 0; i--)
                            {
                                if (i - length == 0)
                                {
                                    bytCode[i - 1] += 1;
                                }
                                // Example: "v1.9" becomes "v1/0".
                                if (bytCode[i - 1] == 0x3A)
                                {
                                    bytCode[i - 1] = 0x30;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x5B)
                                {
                                    bytCode[i - 1] = 0x41;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x7B)
                                {
                                    bytCode[i - 1] = 0x61;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                            // The result replaces the grdSheetSet value.
                            grdSheetSet.DataRows[iRowCount].Cells[1].Value = strVal;
                        }
                    }
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                    && strCellSheetSet == string.Empty && strCellProjectControl != "No Value Available" && strCellProjectControl != string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // Same stepping for the captured grdProjectControl text.
                    if (strCellProjectControl.ToString() == "0")
                    {
                        // The grdProjectControl text "0" becomes "a".
                        grdProjectControl.DataRows[iRowCount].Cells[1].Value = "a";
                    }
                    else
                    {
                        Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strCellProjectControl);
                        string strVal = string.Empty;
                        Int32 length = bytCode.Length;
                        // Starts as true and is cleared by any byte other than '9'.
                        bool status = true;

                        for (int i = 0; i < length; i++)
                        {
                            if ((int)bytCode[i] != 0x39)
                            {
                                status = false;
                                break;
                            }
                        }
                        if (status)
                        {
                            int val = System.Convert.ToInt32(strCellProjectControl.ToString());
                            val = val + 1;
                            // The incremented number replaces the grdProjectControl value.
                            grdProjectControl.DataRows[iRowCount].Cells[1].Value = val.ToString();
                        }
                        else
                        {
                            for (int i = length; i > 0; i--)
                            {
                                if (i - length == 0)
                                {
                                    bytCode[i - 1] += 1;
                                }
                                // Example: "P-099" becomes "P-100", because the carry runs through
                                // both nines.
                                if (bytCode[i - 1] == 0x3A)
                                {
                                    bytCode[i - 1] = 0x30;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x5B)
                                {
                                    bytCode[i - 1] = 0x41;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x7B)
                                {
                                    bytCode[i - 1] = 0x61;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                            // The stepped text is written to the recorded grdProjectControl row.
                            grdProjectControl.DataRows[iRowCount].Cells[1].Value = strVal;
                        }
                    }
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                    && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom != "No Value Available" && strCellSheetCustom != string.Empty && strCellSheetSetCustom == string.Empty)
                {
                    // Same stepping for the captured grdSheetCustom text.
                    if (strCellSheetCustom.ToString() == "0")
                    {
                        // The grdSheetCustom text "0" becomes "a".
                        grdSheetCustom.DataRows[iRowCount].Cells[1].Value = "a";
                    }
                    else
                    {
                        Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strCellSheetCustom);
                        string strVal = string.Empty;
                        Int32 length = bytCode.Length;
                        // Starts as true and is cleared by any byte other than '9'.
                        bool status = true;

                        for (int i = 0; i < length; i++)
                        {
                            if ((int)bytCode[i] != 0x39)
                            {
                                status = false;
                                break;
                            }
                        }
                        if (status)
                        {
                            int val = System.Convert.ToInt32(strCellSheetCustom.ToString());
                            val = val + 1;
                            // The incremented number replaces the grdSheetCustom value.
                            grdSheetCustom.DataRows[iRowCount].Cells[1].Value = val.ToString();
                        }
                        else
                        {
                            for (int i = length; i > 0; i--)
                            {
                                if (i - length == 0)
                                {
                                    bytCode[i - 1] += 1;
                                }
                                // Example: "zz9" becomes "aa0". Every carried 'z' wraps, and the
                                // first byte keeps its wrap.
                                if (bytCode[i - 1] == 0x3A)
                                {
                                    bytCode[i - 1] = 0x30;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x5B)
                                {
                                    bytCode[i - 1] = 0x41;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x7B)
                                {
                                    bytCode[i - 1] = 0x61;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                            // The stepped text is written to the recorded grdSheetCustom row.
                            grdSheetCustom.DataRows[iRowCount].Cells[1].Value = strVal;
                        }
                    }
                }
                else if (strCellValueGrid1 == string.Empty && strCellValueGrid2 == string.Empty
                    && strCellSheetSet == string.Empty && strCellProjectControl == string.Empty && strCellSheetCustom == string.Empty && strCellSheetSetCustom != "No Value Available" && strCellSheetSetCustom != string.Empty)
                {
                    // Same stepping for the captured grdSheetSetCustom text.
                    if (strCellSheetSetCustom.ToString() == "0")
                    {
                        // The grdSheetSetCustom text "0" becomes "a".
                        grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value = "a";
                    }
                    else
                    {
                        Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strCellSheetSetCustom);
                        string strVal = string.Empty;
                        Int32 length = bytCode.Length;
                        // Starts as true and is cleared by any byte other than '9'.
                        bool status = true;

                        for (int i = 0; i < length; i++)
                        {
                            if ((int)bytCode[i] != 0x39)
                            {
                                status = false;
                                break;
                            }
                        }
                        if (status)
                        {
                            int val = System.Convert.ToInt32(strCellSheetSetCustom.ToString());
                            val = val + 1;
                            // The incremented number replaces the grdSheetSetCustom value.
                            grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value = val.ToString();
                        }
                        else
                        {
                            for (int i = length; i > 0; i--)
                            {
                                if (i - length == 0)
                                {
                                    bytCode[i - 1] += 1;
                                }
                                // Example: "Rev B" becomes "Rev C".
                                if (bytCode[i - 1] == 0x3A)
                                {
                                    bytCode[i - 1] = 0x30;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x5B)
                                {
                                    bytCode[i - 1] = 0x41;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else if (bytCode[i - 1] == 0x7B)
                                {
                                    bytCode[i - 1] = 0x61;
                                    if (i - 2 == -1)
                                    {
                                        break;
                                    }
                                    bytCode[i - 2] += 1;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                            // The stepped text is written to the recorded grdSheetSetCustom row.
                            grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value = strVal;
                        }
                    }
                }
                else if (strCellSubset != string.Empty && strCellSubset != m_ResourceManager.GetString("varies"))
                {
                    // An empty subset cell starts at "a"; a filled one is stepped by the same rule.
                    grdSubset.DataRows[iRowCount].Cells[1].Value = strCellSubset == "No Value Available" ? "a" : strNextValue(strCellSubset);
                }

                // Runs only when an empty-cell field is set but no default was written above,
                // which happens when more than one cell field is non-empty.
                if (!bDefaultValue && strCellValueGrid1 == "No Value Available")
                {
                    // One line per selected sheet for a gridControl1 marker that received no
                    // default.
                    for (int j = 0; j < arlSelectedNodesText.Count; j++)
                    {
                        frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString()
                            + " - Value: " + gridControl1.DataRows[iRowCount].Cells[1].Value.ToString());
                    }
                }
                else if (!bDefaultValue && strCellValueGrid2 == "No Value Available")
                {
                    // One line per selected sheet for a gridControl2 marker that received no
                    // default.
                    for (int j = 0; j < arlSelectedNodesText.Count; j++)
                    {
                        frmIncrementAlert.arlIncrementErrors.Add(arlSelectedNodesText[j].ToString()
                            + " - Value: " + gridControl2.DataRows[iRowCount].Cells[1].Value.ToString());
                    }
                }
                else if (!bDefaultValue && strCellSheetSet == "No Value Available")
                {
                    // Reported once, under the tree's selected node text.
                    frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text
                            + " - Value: " + grdSheetSet.DataRows[iRowCount].Cells[1].Value.ToString());
                }
                else if (!bDefaultValue && strCellProjectControl == "No Value Available")
                {
                    // Single line under the selected node's text for grdProjectControl.
                    frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text
                            + " - Value: " + grdProjectControl.DataRows[iRowCount].Cells[1].Value.ToString());
                }
                else if (!bDefaultValue && strCellSheetCustom == "No Value Available")
                {
                    // Single line under the selected node's text for grdSheetCustom.
                    frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text
                            + " - Value: " + grdSheetCustom.DataRows[iRowCount].Cells[1].Value.ToString());
                }
                else if (!bDefaultValue && strCellSheetSetCustom == "No Value Available")
                {
                    // Single line under the selected node's text for grdSheetSetCustom.
                    frmIncrementAlert.arlIncrementErrors.Add(advTree1.SelectedNode.Text
                            + " - Value: " + grdSheetSetCustom.DataRows[iRowCount].Cells[1].Value.ToString());
                }
            }

            // The dialog is modal, so the end log line below is written only after the user closes
            // it.
            if (frmIncrementAlert.arlIncrementErrors.Count > 0)
            {
                // Shows every value collected during this call that could not be stepped.
                frmIncrementAlert.ShowDialog();
            }

            // Closing log entry. It is skipped if an exception leaves the method early.
            string strMethodName1 = "PathCheck: clsIncrementValue: IncrementValue(): ends";
            ClsLogError.TrackAutoChart(strMethodName1, DateTime.Now.ToString());
        }

        /// <summary>
        /// Returns the value that follows strPropertyValue under the alphanumeric stepping rule.
        /// The inline blocks in IncrementValue repeat this same rule. "0" becomes "a". A string
        /// made only of nines is parsed and incremented as a number, so "9" gives "10" and "99"
        /// gives "100". Any other string is stepped one character at a time from the right, with
        /// carries. Only the all-nines case changes the length; every other result is as long as
        /// the input.
        /// </summary>
        private string strNextValue(string strPropertyValue)
        {
            // Stays empty only for an empty input, whose byte array has no entries and decodes
            // back to an empty string. A null input throws in GetBytes.
            string strVal = string.Empty;
            // "0" is handled before the general rule. The character rule would turn it into "1",
            // but here it becomes "a". Other single digits follow the character rule, so "5" gives
            // "6".
            if (strPropertyValue == "0")
            {
                strVal = "a";
            }
            else
            {                
                // Encoding.ASCII replaces every character outside 0–127 with '?', so such
                // characters do not survive the round trip. For example, "é1" comes back as "?2".
                Byte[] bytCode = System.Text.Encoding.ASCII.GetBytes(strPropertyValue);
                string strValue = string.Empty;
                Int32 length = bytCode.Length;
                // For an empty input status is false, so the numeric path is skipped and the loop
                // below has nothing to do.
                bool status = length > 0;

                // status stays true only when every byte is 0x39, the ASCII digit '9'. Only that
                // case takes the numeric path that can lengthen the result.
                for (int i = 0; i < length; i++)
                {
                    if ((int)bytCode[i] != 0x39)
                    {
                        status = false;
                        break;
                    }
                }
                if (status)
                {
                    // This path parses the string as Int32. Up to nine nines fit, so "999999999"
                    // gives "1000000000". Ten or more nines exceed Int32.MaxValue, and
                    // Convert.ToInt32 then throws OverflowException.
                    int val = System.Convert.ToInt32(strPropertyValue.ToString());
                    val = val + 1;
                    // The incremented number is returned as text, so "9" gives "10".
                    strVal = val.ToString();
                }
                else
                {
                    // Walks from the last byte to the first. The last byte is always raised by
                    // one. An earlier byte changes only when a carry arrives from its right-hand
                    // neighbour. The loop stops at the first byte that did not wrap, so "A19"
                    // gives "A1:" on the first pass and stops there as "A20" after the carry is
                    // applied.
                    for (int i = length; i > 0; i--)
                    {
                        // True only on the first pass, when i equals length, so the unconditional
                        // +1 lands on the rightmost character exactly once.
                        if (i - length == 0)
                        {
                            bytCode[i - 1] += 1;
                        }
                        // 0x3A is the ASCII code just past '9'. The digit wraps to '0' (0x30) and
                        // the carry adds one to the byte on its left. "A9" gives "B0", "199" gives
                        // "200", and "a9" gives "b0", because a digit carry moves into a letter
                        // too.
                        if (bytCode[i - 1] == 0x3A)
                        {
                            bytCode[i - 1] = 0x30;
                            // At the first character there is nothing to carry into, so the wrap
                            // stays and the string does not grow. "9z" is not all nines: the 'z'
                            // wraps to 'a', the carry turns '9' into ':', and that wraps to '0',
                            // giving "0a".
                            if (i - 2 == -1)
                            {
                                break;
                            }
                            bytCode[i - 2] += 1;
                        }
                        else if (bytCode[i - 1] == 0x5B)
                        {
                            // 0x5B is the code after 'Z'. The letter wraps to 'A' (0x41) and
                            // carries left. "AZ" gives "BA", "1Z" gives "2A", and a lone "Z" gives
                            // "A".
                            bytCode[i - 1] = 0x41;
                            if (i - 2 == -1)
                            {
                                break;
                            }
                            bytCode[i - 2] += 1;
                        }
                        else if (bytCode[i - 1] == 0x7B)
                        {
                            // 0x7B is the code after 'z'. The letter wraps to 'a' (0x61) and
                            // carries left. "az" gives "ba", "1z" gives "2a", and "zz" gives "aa",
                            // with no extra character added.
                            bytCode[i - 1] = 0x61;
                            if (i - 2 == -1)
                            {
                                break;
                            }
                            bytCode[i - 2] += 1;
                        }
                        else
                        {
                            // Any byte that did not wrap ends the carry chain. A rightmost
                            // character outside digits and letters is still raised by one, so "A-"
                            // gives "A." and "B?" gives "B@". A carry into such a character raises
                            // it the same way, so "-9" gives ".0".
                            break;
                        }
                    }
                    // Decodes the stepped bytes. The result has the same length as the input,
                    // because this path never inserts a character.
                    strVal = System.Text.Encoding.ASCII.GetString(bytCode);
                }
            }
            // Callers write this result directly into an XML element's text or a grid cell.
            return strVal;
        }
    }
}
