/*
 * Loads a DST sheet-set file into the editor and manages the editor state that follows from it.
 * LoadFile converts the browsed DST to a temporary XML file, makes an optional backup, and either
 * claims or respects a hidden .dbl lock file. It then parses the XML into the shared Doc and hands
 * a sheet table and the tree to the UI thread. The read-only flag openRO, decided during locking,
 * and regOK together choose between EnableApplyButtons and DisableApplyButtons.
 * StoreDstAsOldLayoutProperties and GetCurrentLayoutDetails both rebuild the shared lstOldSheet*
 * lists from Doc, so Doc must be loaded first. SaveGridValues uses per-grid leave flags and the
 * apply alert to decide whether pending grid edits are saved or dropped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using AutoCADAutomation.All_Classes;
using AutoCADAutomation.All_Forms;
using Xceed.Grid;
using DataTable = System.Data.DataTable;
using File = System.IO.File;
using Path = System.IO.Path;
using Task = System.Threading.Tasks.Task;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Runs on the UI thread up to the await, and the load itself runs on a pool thread. Grid,
        /// tree and button updates from there go through Invoke. A false result returns before
        /// anything changes. Because the method is async void, callers cannot await it, and
        /// failures inside the task are logged and shown by the inner catch rather than reaching
        /// the outer one.
        /// </summary>
        public async void LoadFile(bool result, object sender, EventArgs e)
        {
            try
            {
                if (!result)
                    return;

                // The wait cursor is set here on the UI thread and reset in the finally block.
                // That block also runs when the task returns early, for example on a missing path
                // or a cancelled backup prompt.
                Cursor.Current = Cursors.WaitCursor;
                labelStatus.Text = "Loading DST file... Please wait";
                ResetAdvTreeSelection();

                await Task.Run(() =>
                {
                    try
                    {
                        // The seven copy/paste tables are replaced with empty ones before any
                        // check, so even a load that stops at the path check or the backup prompt
                        // clears previously copied properties.
                        clsCopyAndPasteProperties.dtProjectControl = new DataTable();
                        clsCopyAndPasteProperties.dtSheetCreation = new DataTable();
                        clsCopyAndPasteProperties.dtSheetCustom = new DataTable();
                        clsCopyAndPasteProperties.dtSheetCustomProperties = new DataTable();
                        clsCopyAndPasteProperties.dtSheetProperties = new DataTable();
                        clsCopyAndPasteProperties.dtSheetSetCustom = new DataTable();
                        clsCopyAndPasteProperties.dtSheetSetProp = new DataTable();

                        bCopyButtonPressed = false;

                        // With no browsed path nothing else is touched. The message is shown
                        // through Invoke because this code runs off the UI thread.
                        if (string.IsNullOrWhiteSpace(strBrowsedFiledPath))
                        {
                            Invoke(new Action(() =>
                            {
                                DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("selectDST"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }));

                            return;
                        }

                        // This uses xmlpath before it is recomputed below, so it removes the XML
                        // left by the previously loaded file, not the new one.
                        if (File.Exists(xmlpath)) DeletePreviousXml(xmlpath);
                        ClassDSTXML dstXml = new ClassDSTXML();
                        string fileName = Path.GetFileNameWithoutExtension(strBrowsedFiledPath);
                        strdstPath = PathStringExist(EditPathString(strBrowsedFiledPath));
                        strfn = Path.GetFullPath(strBrowsedFiledPath);
                        // Both temp files are named after the DST: for "Project.dst" they are
                        // "Project.xml" and "Project temp.xml" in the user's temp folder, so two
                        // DSTs with the same base name share them.
                        xmlpath = Path.Combine(Path.GetTempPath(), fileName + ".xml");
                        xmltemppath = Path.Combine(Path.GetTempPath(), fileName + " temp.xml");
                        // The backup and lock paths are strdstPath passed through EditPathString,
                        // followed by the base name, for example "Project.bak" and "Project.dbl".
                        string bakPath = EditPathString(strdstPath) + fileName + ".bak";
                        dblpath = EditPathString(strdstPath) + fileName + ".dbl";

                        try
                        {
                            // An iBackFileType of 1 overwrites the backup silently, 0 asks first,
                            // and any other value makes no backup.
                            if (frmSettings.iBackFileType == 1)
                            {
                                File.Copy(strfn, bakPath, true);
                            }
                            else if (frmSettings.iBackFileType == 0)
                            {
                                // When no backup exists yet, Yes creates one and No continues the
                                // load without it.
                                if (!File.Exists(bakPath))
                                {
                                    if (DevComponents.DotNetBar.MessageBoxEx.Show(ClsLogError.MessageSplit(m_ResourceManager.GetString("theBackupFile") + " '" + fileName + ".bak'" + Environment.NewLine + m_ResourceManager.GetString("WantToCreateBackup"), 800f), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        File.Copy(strfn, bakPath);
                                    }
                                }
                                else
                                {
                                    DialogResult dR = DevComponents.DotNetBar.MessageBoxEx.Show(ClsLogError.MessageSplit(m_ResourceManager.GetString("theBackupFile") + " '" + fileName + ".bak' " + m_ResourceManager.GetString("alreadyExist") + Environment.NewLine + m_ResourceManager.GetString("doYouWantReplace"), 800f), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                    // Yes overwrites the backup, No keeps the old one and
                                    // continues, and Cancel ends the whole load; the cursor is
                                    // still reset by the outer finally.
                                    if (dR == DialogResult.Yes)
                                    {
                                        File.Copy(strfn, bakPath, true);
                                    }
                                    else if (dR == DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                            }
                        }

                        catch (Exception copyEx)
                        {
                            // A failed copy is only logged, and the load goes on without a backup.
                            ClsLogError.TrackAutoChart("LoadFile -> Backup creation failed: " + copyEx.Message, copyEx.ToString());
                        }

                        // Conversion runs only after the backup step; everything below reads the
                        // XML written here rather than the DST itself.
                        dstXml.DSTtoXML(strfn, xmlpath);
                        // openRO starts false and is set true only by the lock handling below.
                        openRO = false;
                        try
                        {
                            // The .dbl file records who holds the sheet set, as a "[UserInfo]"
                            // line followed by "UserName=" and "Machine=" lines, in the same form
                            // this method writes.
                            if (File.Exists(dblpath))
                            {
                                bool isCurrentUser = false;

                                try
                                {
                                    // Read the lock file
                                    var lines = File.ReadAllLines(dblpath);
                                    // Each value is taken from the first line with that prefix. A
                                    // missing line gives null, which never equals the current
                                    // name, so the lock then counts as held by someone else.
                                    string lockedUser = lines.FirstOrDefault(l => l.StartsWith("UserName="))?.Replace("UserName=", "").Trim();
                                    string lockedMachine = lines.FirstOrDefault(l => l.StartsWith("Machine="))?.Replace("Machine=", "").Trim();

                                    string currentUser = Environment.UserName;
                                    string currentMachine = Environment.MachineName;

                                    // Allow only if same user and same machine
                                    if (string.Equals(lockedUser, currentUser, StringComparison.OrdinalIgnoreCase) &&
                                        string.Equals(lockedMachine, currentMachine, StringComparison.OrdinalIgnoreCase))
                                    {
                                        isCurrentUser = true;
                                    }
                                }
                                catch
                                {
                                    // If lock file is unreadable or corrupted, treat as stale lock
                                    isCurrentUser = true;
                                }

                                // The current user's own lock, or an unreadable one, is replaced.
                                // The old file is deleted first because FileMode.CreateNew throws
                                // when the file already exists.
                                if (isCurrentUser)
                                {
                                    try
                                    {
                                        File.Delete(dblpath);

                                        using (var fs = new FileStream(dblpath, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                                        using (var sw = new StreamWriter(fs))
                                        {
                                            sw.Write("[UserInfo]\r\nUserName=" + Environment.UserName + "\r\nMachine=" + Environment.MachineName);
                                        }

                                        File.SetAttributes(dblpath, FileAttributes.Hidden);
                                    }
                                    catch
                                    {
                                        // If file couldn't be deleted/recreated, then mark as read-only
                                        openRO = true;
                                    }
                                }
                                else
                                {
                                    // A lock held by another user or machine is left in place; the
                                    // lock button text is switched and the file opens read-only.
                                    Invoke(new Action(() =>
                                    {
                                        btnLockUnLock.Text = m_ResourceManager.GetString("Lock");
                                        DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("SSlocked") + "\n" + m_ResourceManager.GetString("SSopenRO"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }));

                                    openRO = true;
                                }
                            }
                            else
                            {
                                // With no lock present, the DST path is rebuilt from the lock path
                                // by swapping the extension. A cloud-hosted DST is first passed to
                                // the external tool with the Desktop Connector lock action.
                                if (isDSTFromCloud(Path.ChangeExtension(dblpath, ".dst")))
                                    LaunchDSTTool(Path.ChangeExtension(dblpath, ".dst"), "Desktop Connector > Lock");

                                // If creating the lock fails here, the exception is logged below
                                // and openRO stays false.
                                using (var fs = new FileStream(dblpath, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                                using (var sw = new StreamWriter(fs))
                                {
                                    sw.Write("[UserInfo]\r\nUserName=" + Environment.UserName + "\r\nMachine=" + Environment.MachineName);
                                }
                                File.SetAttributes(dblpath, FileAttributes.Hidden);
                            }
                        }
                        catch (Exception lockCreationEx)
                        {
                            ClsLogError.TrackAutoChart("LoadFile -> Lock handling failed: " + lockCreationEx.Message, lockCreationEx.ToString());
                        }

                        try
                        {
                            // A failure while updating the recent-files list is only logged, so it
                            // does not stop the load.
                            addRecentFilenames.UpdateRecentDSTFiles(fileName + ".dst", strBrowsedFiledPath, buttons);
                        }
                        catch (Exception regEx)
                        {
                            ClsLogError.TrackAutoChart("LoadFile -> Registry update failed: " + regEx.Message, regEx.ToString());
                        }

                        // Doc is the shared in-memory copy that the tree,
                        // StoreDstAsOldLayoutProperties and GetCurrentLayoutDetails all read.
                        Doc = new System.Xml.XmlDocument();
                        Doc.Load(xmlpath);
                        // The snapshot the save prompts compare with and "No" restores, as the other
                        // load paths (OpenCommon, drag_Drop_LoadFile) write it.
                        File.WriteAllText(xmltemppath, Doc.InnerXml);

                        // A second, streaming pass over the same XML builds the sheet list. With
                        // CheckCharacters off, characters that are invalid in XML pass instead of
                        // throwing, and any DTD is skipped.
                        XmlReaderSettings settings = new XmlReaderSettings
                        {
                            IgnoreWhitespace = true,
                            DtdProcessing = DtdProcessing.Ignore,
                            CheckCharacters = false
                        };

                        DataTable dtSheets = new DataTable();
                        dtSheets.Columns.Add("SheetId");
                        dtSheets.Columns.Add("SheetName");

                        using (XmlReader reader = XmlReader.Create(xmlpath, settings))
                        {
                            while (reader.Read())
                            {
                                // Every AcSmSheet element at any depth is read. A sheet with no
                                // Name attribute is left out, while a sheet with a missing Id
                                // still adds a row.
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "AcSmSheet")
                                {
                                    string SheetName = reader.GetAttribute("Name");
                                    string SheetId = reader.GetAttribute("Id");

                                    if (!string.IsNullOrEmpty(SheetName))
                                    {
                                        dtSheets.Rows.Add(SheetId, SheetName);
                                    }
                                }
                            }
                        }

                        // All control updates after the background load happen in this one Invoke,
                        // so the grid, tree and buttons change together on the UI thread.
                        Invoke(new Action(() =>
                        {
                            gridControl1.SuspendLayout();
                            gridControl1.DataSource = null;
                            gridControl1.DataSource = dtSheets;
                            gridControl1.ResumeLayout();

                            advTree1.BeginUpdate();
                            advTree1.SelectedNodes.Clear();
                            advTree1.SelectedNode = null;
                            advTree1.Nodes.Clear();
                            // The tree is rebuilt from the children of the AcSmDatabase root
                            // element. If Doc has no such element, the indexer returns null, and
                            // the resulting exception lands in the task's catch.
                            CheckChildren(Doc["AcSmDatabase"].ChildNodes, null);
                            advTree1.EndUpdate();

                            IsNodeValue = true;
                            if (advTree1.Nodes.Count > 0)
                            {
                                // The first root node is selected only when the tree is non-empty,
                                // which avoids an index error for a sheet set with no tree nodes.
                                advTree1.SelectedNode = advTree1.Nodes[0];
                            }
                            advTree1.Refresh();

                            // Editing is enabled only when regOK is true and the lock step did not
                            // open the file read-only; either condition failing alone disables it.
                            if (regOK && !openRO)
                            {
                                EnableApplyButtons();
                            }
                            else
                            {
                                DisableApplyButtons();
                            }
                            // With the no-publish option checked, the existing iSheetCount is
                            // shown unchanged; otherwise it is recounted by GetAllSheetCount
                            // first.
                            if (chkSheetswithNoPublish.Checked)
                            {
                                btnSheetCount.Text = m_ResourceManager.GetString("PasteSheetCount") + iSheetCount.ToString();
                            }
                            else
                            {
                                iSheetCount = GetAllSheetCount();

                                btnSheetCount.Text = m_ResourceManager.GetString("PasteSheetCount") + iSheetCount.ToString();
                            }
                            DisableEmptyRecButtons();

                            // The ribbon tab handler is re-run with the original sender and
                            // arguments, so the currently selected tab's handler sees the newly
                            // loaded file.
                            ribbonControlSSM_SelectedRibbonTabChanged(sender, e);
                            frmRenameMacting.LoadRegistrySettings();
                            labelStatus.Text = "DST file loaded successfully!";
                        }));
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the background load, including bad XML or a failed tree
                        // build, is logged and reported here, and the await then completes
                        // normally.
                        ClsLogError.TrackAutoChart("LoadFile -> Background Task Failed: " + ex.Message, ex.ToString());
                        Invoke(new Action(() =>
                        {
                            DevComponents.DotNetBar.MessageBoxEx.Show("Error in LoadFile(): " + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }));
                    }
                });
            }
            catch (Exception lfEx)
            {
                // The outer catch only sees failures outside the task body, such as those from the
                // status label or ResetAdvTreeSelection before the await.
                Cursor.Current = Cursors.Default;
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occurred: " + lfEx.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("LoadFile -> Exception: " + lfEx.Message, lfEx.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        private void InjectModelViewIntoGrid()
        {
            // With the null-conditional, a missing grid compares as false. The model-view
            // locations are written into the second cell of the fourth data row, and only when the
            // grid has at least four rows and that row has at least two cells; otherwise nothing
            // is written.
            if (gridSheetSetProp?.DataRows.Count > 3 && ((CellRow)gridSheetSetProp.DataRows[3]).Cells.Count > 1)
            {
                ((CellRow)gridSheetSetProp.DataRows[3]).Cells[1].Value = modelViewLocations;
            }
        }


        #region Methods

        /// <summary>
        /// Puts the editor in editable mode. It enables the apply, copy/paste, lock, find,
        /// check-all and save controls and shows the Export and Import tabs. It then styles the
        /// seven property grids with XceedGridContainer before calling PropertyGridStyle.
        /// </summary>
        private void EnableApplyButtons()
        {
            btnApplyQAT.Enabled = true;
            sideNavApplyMenu.Enabled = true;
            BtnCancel.Enabled = true;
            btnApply.Enabled = true;
            btnCopyProperties.Enabled = true;
            btnPasteProperties.Enabled = true;
            btnSheetIndex.Enabled = true;
            btnSheetCount.Enabled = true;
            btnIncrementValue.Enabled = true;
            btnPasteSelectedSheetcount.Enabled = true;
            btnPastedate.Enabled = true;
            btnCheckAll.Enabled = true;
            btnUnCheckAll.Enabled = true;
            chkShowCopyCheckboxes.Enabled = true;
            chkSheetswithNoPublish.Enabled = true;
            btnSaveQAT.Enabled = true;
            sideNavSaveMenu.Enabled = true;
            btnLockUnLock.Enabled = true;
            btnFind.Enabled = true;
            sideNavCloseSheet.Enabled = true;
            rbnTabExport.Visible = true;
            ribTabImport.Visible = true;

            XceedGridContainer.SetGridStyle(gridSheetSetProp);
            XceedGridContainer.SetGridStyle(gridProjectControl);
            XceedGridContainer.SetGridStyle(gridSheetCustomProp);
            XceedGridContainer.SetGridStyle(gridSheetCreation);
            XceedGridContainer.SetGridStyle(gridSheetSetCustomProp);
            XceedGridContainer.SetGridStyle(gridControl1);
            XceedGridContainer.SetGridStyle(gridControl2);
            PropertyGridStyle();
        }

        /// <summary>
        /// Read-only counterpart of EnableApplyButtons. Editing, copy/paste, lock and find controls
        /// are disabled, while the save controls and the close-sheet entry stay enabled and the
        /// Export tab stays visible. The Import tab's visibility is left as it was, and the same
        /// seven grids get the clsXceedNewGridStyle look instead.
        /// </summary>
        private void DisableApplyButtons()
        {
            btnApplyQAT.Enabled = false;
            sideNavApplyMenu.Enabled = false;
            BtnCancel.Enabled = false;
            btnApply.Enabled = false;
            btnSaveQAT.Enabled = true;
            sideNavSaveMenu.Enabled = true;

            btnSheetCount.Enabled = false;
            btnCopyProperties.Enabled = false;
            btnPasteProperties.Enabled = false;
            btnSheetIndex.Enabled = false;
            btnIncrementValue.Enabled = false;
            btnPasteSelectedSheetcount.Enabled = false;
            btnPastedate.Enabled = false;
            btnLockUnLock.Enabled = false;
            btnFind.Enabled = false;
            chkShowCopyCheckboxes.Enabled = false;
            chkSheetswithNoPublish.Enabled = false;
            sideNavCloseSheet.Enabled = true;
            btnCheckAll.Enabled = false;
            btnUnCheckAll.Enabled = false;
            rbnTabExport.Visible = true;

            clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetSetProp);
            clsXceedNewGridStyle.SetGridStyleNewStyle(gridProjectControl);
            clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetCustomProp);
            clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetCreation);
            clsXceedNewGridStyle.SetGridStyleNewStyle(gridSheetSetCustomProp);
            clsXceedNewGridStyle.SetGridStyleNewStyle(gridControl1);
            clsXceedNewGridStyle.SetGridStyleNewStyle(gridControl2);
            PropertyGridStyle();
        }

        /// <summary>
        /// Fills lstOldSheetName, lstOldSheetLytName and lstOldSheetDwgLoc with exactly one entry
        /// per AcSmSheet in Doc, in document order. The same index therefore refers to the same
        /// sheet in each list.
        /// </summary>
        private void StoreDstAsOldLayoutProperties()
        {
            try
            {
                lstOldSheetId.Clear();
                lstOldSheetName.Clear();
                lstOldSheetLytName.Clear();
                lstOldSheetDwgLoc.Clear();

                // Doc is read through an XmlNodeReader into a separate XDocument, so the queries
                // below do not change Doc.
                XDocument xdoc = XDocument.Load(new XmlNodeReader(Doc));

                // Each property is matched by its propname attribute among all descendants of the
                // sheet. The relative file name comes from the first layout reference only, Name
                // and Number from the first match, and Title from the last match. An AcSmProp
                // without a propname attribute throws during ToList, before the loop, so the lists
                // are then left empty.
                var rows = (from sheet in xdoc.Descendants("AcSmSheet")
                           select new
                           {
                               alf = sheet.Descendants("AcSmAcDbLayoutReference").Select(s => s.Descendants("AcSmProp").Where(t => t.Attribute("propname").Value == "Relative_FileName").FirstOrDefault()).FirstOrDefault(),
                               sheetName = sheet.Descendants("AcSmProp").Where(t => t.Attribute("propname").Value == "Name").FirstOrDefault(),
                               sheetTitle = sheet.Descendants("AcSmProp").Where(t => t.Attribute("propname").Value == "Title").LastOrDefault(),
                               sheetnumber = sheet.Descendants("AcSmProp").Where(t => t.Attribute("propname").Value == "Number").FirstOrDefault()
                           }).ToList();

                foreach (var r in rows)
                {
                    string strLytLoc = string.Empty;
                    string strLytName = string.Empty;
                    string strSheetName = "";
                    string strSheetNum = "";

                    if (r.alf != null)
                    {
                        strLytLoc = r.alf.Value.ToString();

                        // A leading ".\" is removed. For example ".\Sheets\A1.dwg"
                        // becomes "Sheets\A1.dwg", which is then appended to strdstPath.
                        if (strLytLoc.StartsWith(".\\"))
                        {
                            strLytLoc = strLytLoc.Remove(0, 2);
                        }
                    }

                    // The location is added even when the sheet has no Relative_FileName, as
                    // strdstPath alone, which keeps the lists aligned.
                    lstOldSheetDwgLoc.Add(strdstPath + strLytLoc);

                    if (r.sheetName != null)
                    {
                        strLytName = r.sheetName.Value.ToString();
                    }

                    lstOldSheetLytName.Add(strLytName);

                    if (r.sheetnumber != null)
                    {
                        strSheetNum = r.sheetnumber.Value.ToString();
                    }

                    if (r.sheetTitle != null)
                    {
                        strSheetName = r.sheetTitle.Value.ToString();
                    }

                    // Number "A-101" and Title "Floor Plan" give "A-101 - Floor Plan". An empty
                    // Number gives just "Floor Plan", and a missing Title gives "A-101 - ".
                    if (string.IsNullOrEmpty(strSheetNum))
                    {
                        lstOldSheetName.Add(strSheetName);
                    }
                    else
                    {
                        lstOldSheetName.Add(strSheetNum + " - " + strSheetName);
                    }
                }

            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-StoreDstAsOldLayoutProperties()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->StoreDstAsOldLayoutProperties(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Rebuilds the same lstOldSheet* lists as StoreDstAsOldLayoutProperties but walks Doc
        /// directly with XPath. It also checks on disk whether the absolute FileName or the
        /// relative path exists.
        /// </summary>
        private List<string> GetCurrentLayoutDetails(string strSheetId = null)
        {
            List<string> list = null;

            try
            {
                lstOldSheetId.Clear();
                lstOldSheetName.Clear();
                lstOldSheetLytName.Clear();
                lstOldSheetDwgLoc.Clear();

                // Searching ".//AcSmSheet" from the document node matches sheets at any depth.
                // Only layout references that are direct children of a sheet are examined.
                XmlNodeList nodesInSheetSet = Doc.SelectNodes(".//AcSmSheet");

                foreach (XmlNode item in nodesInSheetSet)
                {
                    string strLytLoc = "";
                    string strDwgLoc = "";

                    foreach (XmlNode nodeInSheetSet in item.SelectNodes("AcSmAcDbLayoutReference"))
                    {
                        foreach (XmlNode nodeFNameInSheetSet in ((XmlNode)nodeInSheetSet).SelectNodes(".//AcSmProp"))
                        {
                            // On a FileName property, Title and Number are looked up among all
                            // AcSmProp descendants two levels above it, and the last match wins. A
                            // missing Title yields a null display name, or "Number - " with
                            // nothing after it.
                            if ((nodeFNameInSheetSet.Attributes["propname"].Value == "FileName"))
                            {
                                strDwgLoc = nodeFNameInSheetSet.InnerText.ToString();

                                XmlNodeList getSheetdtl = nodeFNameInSheetSet.ParentNode.ParentNode.SelectNodes(".//AcSmProp");

                                string strATitle = null;
                                string strANumber = null;

                                foreach (XmlNode c in getSheetdtl)
                                {
                                    if (c.Attributes["propname"].Value == "Title")
                                    {
                                        strATitle = Convert.ToString(c.InnerText.Trim());
                                    }

                                    if (c.Attributes["propname"].Value == "Number")
                                    {
                                        strANumber = Convert.ToString(c.InnerText.Trim());
                                    }
                                }

                                if (string.IsNullOrEmpty(strANumber))
                                {
                                    lstOldSheetName.Add(strATitle);
                                }
                                else
                                {
                                    lstOldSheetName.Add(strANumber + " - " + strATitle);
                                }
                            }

                            // Unlike the FileName branch, Relative_FileName and Name are only
                            // recorded, not combined with other properties.
                            if ((nodeFNameInSheetSet.Attributes["propname"].Value == "Relative_FileName"))
                            {
                                strLytLoc = Convert.ToString(nodeFNameInSheetSet.InnerText.Trim());
                            }

                            if ((nodeFNameInSheetSet.Attributes["propname"].Value == "Name"))
                            {
                                string strName = Convert.ToString(nodeFNameInSheetSet.InnerText.Trim());
                                lstOldSheetLytName.Add(strName);
                            }
                        }
                    }
                    // As in StoreDstAsOldLayoutProperties, only an exact ".\" prefix is removed
                    // here.
                    if (strLytLoc.StartsWith(".\\"))
                    {
                        strLytLoc = strLytLoc.Remove(0, 2);
                    }

                    // strdstPath plus the trimmed relative path is added for every sheet, even
                    // when no layout reference was found.
                    lstOldSheetDwgLoc.Add(strdstPath + strLytLoc);

                    // A further entry is added when the absolute FileName exists on disk. Failing
                    // that, one is added when the relative path exists as a file or folder,
                    // resolved against the current working directory.
                    if (File.Exists(strDwgLoc))
                    {
                        lstOldSheetDwgLoc.Add(strDwgLoc);
                    }
                    else if (File.Exists(strLytLoc) || Directory.Exists(strLytLoc))
                    {
                        lstOldSheetDwgLoc.Add(strLytLoc);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed, and the lists keep whatever was added before the
                // failure.
                ex.ToString();
            }

            return list;
        }

        /// <summary>
        /// Offers to save pending grid edits when the user leaves a grid. It acts only when at
        /// least one of the eight grids has rows, at least one of the eight leave flags is set, no
        /// alert was already shown before a node selection, and bCheck is false.
        /// </summary>
        private void SaveGridValues()
        {
            try
            {
                if ((gridControl1.DataRows.Count > 0)
                    || (gridControl2.DataRows.Count > 0)
                        || (gridSheetSetProp.DataRows.Count > 0)
                        || (gridProjectControl.DataRows.Count > 0)
                        || (gridSheetCustomProp.DataRows.Count > 0)
                        || (gridSheetCreation.DataRows.Count > 0)
                        || (gridSheetSetCustomProp.DataRows.Count > 0)
                        || (gridSubsetProperties.DataRows.Count > 0)
                )
                {
                    if (bFirstGridLeave || bSecondGridLeave || bSheetSetLeave || bProjControlLeave || bSheetCustomLeave || bSheetSetCustomLeave || bSheetcreationleave || bSubsetLeave)
                    {
                        if (!bBeforeNodeSelectAlertShowed && !bCheck)
                        {
                            // IsInProcess stays false while the alert and save run and is set back
                            // to true at the end. The early returns after BtnCancel_Click skip
                            // that reset.
                            IsInProcess = false;
                            // When the alert is not suppressed, it is shown modally. Yes saves
                            // with SaveAllProperties(false) and clears all leave flags, No clears
                            // them without saving, and any other way of closing the dialog leaves
                            // the flags set.
                            if (!(AutoCADAutomation.frmApplyAlert.bDontShowAgain) && (!bReadOnlyAlertHide))
                            {
                                frmApplyAlert.ShowDialog();
                                bAlertShowed = true;
                                if (frmApplyAlert.bYes && !frmApplyAlert.bNo)
                                {
                                    // An empty layout name, with Cancel available, runs the cancel
                                    // handler instead of saving.
                                    if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                                    {
                                        BtnCancel_Click(new object(), new EventArgs());
                                        return;
                                    }
                                    SaveAllProperties(false);
                                    bAlertShowed = true;
                                    bFirstGridLeave = false;
                                    bSecondGridLeave = false;
                                    bSheetSetLeave = false;
                                    bProjControlLeave = false;
                                    bSheetCustomLeave = false;
                                    bSheetSetCustomLeave = false;
                                    bSubsetLeave = false;
                                    bSheetcreationleave = false;
                                }
                                else if (!frmApplyAlert.bYes && frmApplyAlert.bNo)
                                {
                                    bAlertShowed = false;
                                    bFirstGridLeave = false;
                                    bSecondGridLeave = false;
                                    bSheetSetLeave = false;
                                    bProjControlLeave = false;
                                    bSheetCustomLeave = false;
                                    bSheetSetCustomLeave = false;
                                    bSubsetLeave = false;
                                    bSheetcreationleave = false;
                                }
                            }
                            else if ((AutoCADAutomation.frmApplyAlert.bDontShowAgain == true) && (!bReadOnlyAlertHide))
                            {
                                if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
                                {
                                    BtnCancel_Click(new object(), new EventArgs());
                                    return;
                                }
                                SaveAllProperties(true);
                                bAlertShowed = true;
                                bFirstGridLeave = false;
                                bSecondGridLeave = false;
                                bSheetSetLeave = false;
                                bProjControlLeave = false;
                                bSheetCustomLeave = false;
                                bSheetSetCustomLeave = false;
                                bSubsetLeave = false;
                                bSheetcreationleave = false;
                            }
                            IsInProcess = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and logged with source, message and stack trace.
                // The leave flags then keep whatever state they had reached.
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-SaveGridValues()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->SaveGridValues(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        #endregion
    }
}
