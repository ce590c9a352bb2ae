/*
 * Applies edits from the property grid to the path fields of the drawing records selected in the
 * tree. ChangeFileNameOfDwg walks the selected tree nodes and finds the clsFileNameInfo whose
 * SheetID matches each node's tag. It then either sets the record's file name directly or routes
 * one or more path kinds through ShowMsg or ShowMsgForExpected; for the expected-path edit it can
 * rebuild all six path kinds from one folder. SetPathValueForExpected writes a single path kind
 * into a record's original or current slot and mirrors it into the shared PrevGridValue. The three
 * Verify methods scan a name for characters from fixed lists and skip the "varies" resource
 * string.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.IO;
using AutoCADAutomation.All_Classes;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region "Declaring Private Functions"
        /// <summary>
        /// Stores one grid value, joined with strFileName by AddFileNameToPath, into the path field
        /// of CurrentFileName named by strCallBy. It also copies that value into the matching field
        /// of PrevGridValue. With bCheck set, the first non-empty value fills the record's Orginal*
        /// field and later values go to Current*; without bCheck only Current* is written. An
        /// unrecognised strCallBy changes nothing. A null GridValue throws at Trim, and the catch
        /// block logs it and does not rethrow.
        /// </summary>
        private void SetPathValueForExpected(clsFileNameInfo CurrentFileName, string strCallBy, string GridValue, string strFileName, bool bCheck)
        {
            try
            {
                // In this branch an Orginal* field is written only while it is still blank.
                // Example: on a record whose OrginalLocalPath is empty, a first "LocalPath" call
                // fills OrginalLocalPath and a second call fills CurrentLocalPath.
                if (bCheck)
                {
                    switch (strCallBy)
                    {
                        case "SpecialPath":

                            // A blank value, or one equal to the "varies" resource string, is
                            // treated as no path. In that case only the Current* field and
                            // PrevGridValue are cleared, and the Orginal* field keeps its value.
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                if (CurrentFileName.OrginalSpecialPath.Trim().Equals(string.Empty))
                                {
                                    CurrentFileName.OrginalSpecialPath = AddFileNameToPath(GridValue, strFileName);
                                }
                                else
                                {
                                    CurrentFileName.CurrentSpecialPath = AddFileNameToPath(GridValue, strFileName);
                                }
                                // PrevGridValue is updated whichever slot was written, so it
                                // always holds the last accepted value for this path kind.
                                PrevGridValue.SpecialPath = AddFileNameToPath(GridValue, strFileName);
                            }
                            else
                            {
                                // The Current* field is cleared even when the original slot was
                                // never filled, so a blank edit cannot leave an older current path
                                // behind.
                                CurrentFileName.CurrentSpecialPath = string.Empty;
                                PrevGridValue.SpecialPath = string.Empty;
                            }
                            break;

                        case "LocalPath":

                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                if (CurrentFileName.OrginalLocalPath.Trim().Equals(string.Empty))
                                {
                                    CurrentFileName.OrginalLocalPath = AddFileNameToPath(GridValue, strFileName);
                                }
                                else
                                {
                                    CurrentFileName.CurrentLocalPath = AddFileNameToPath(GridValue, strFileName);
                                }
                                PrevGridValue.LocalPath = AddFileNameToPath(GridValue, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentLocalPath = string.Empty;
                                PrevGridValue.LocalPath = string.Empty;
                            }
                            break;

                        case "UNCPath":
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                if (CurrentFileName.OrginalUNCPath.Trim().Equals(string.Empty))
                                {
                                    CurrentFileName.OrginalUNCPath = AddFileNameToPath(GridValue, strFileName);
                                }
                                else
                                {
                                    CurrentFileName.CurrentUNCPath = AddFileNameToPath(GridValue, strFileName);
                                }
                                PrevGridValue.UNCPath = AddFileNameToPath(GridValue, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentUNCPath = string.Empty;
                                PrevGridValue.UNCPath = string.Empty;
                            }
                            break;

                        case "FullPath":
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                if (CurrentFileName.OrginalFullPath.Trim().Equals(string.Empty))
                                {
                                    CurrentFileName.OrginalFullPath = AddFileNameToPath(GridValue, strFileName);
                                }
                                else
                                {
                                    CurrentFileName.CurrentFullPath = AddFileNameToPath(GridValue, strFileName);
                                }
                                PrevGridValue.FullPath = AddFileNameToPath(GridValue, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentFullPath = string.Empty;
                                PrevGridValue.FullPath = string.Empty;
                            }
                            break;

                        case "RelativePath":
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                // FileInfo.FullName resolves a relative path against the process
                                // current directory at that moment. The value is therefore
                                // resolved between a SetEnvironmentalCurrentPath call with
                                // strBrowsedFiledPath and one with strOrginalCurrentDirectory.
                                // Both this case and the matching case below store an absolute
                                // path rather than the text that was typed.
                                SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                string strNewFullPath = new FileInfo(AddFileNameToPath(GridValue, strFileName)).FullName;
                                SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
                                if (CurrentFileName.OrginalRelativePath.Trim().Equals(string.Empty))
                                {
                                    CurrentFileName.OrginalRelativePath = strNewFullPath;
                                }
                                else
                                {
                                    CurrentFileName.CurrentRelativePath = strNewFullPath;
                                }
                                PrevGridValue.RelativePath = strNewFullPath;
                            }
                            else
                            {
                                CurrentFileName.CurrentRelativePath = string.Empty;
                                PrevGridValue.RelativePath = string.Empty;
                            }
                            break;

                        case "EnvironPath":
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                if (CurrentFileName.OrginalEnvironPath.Trim().Equals(string.Empty))
                                {
                                    CurrentFileName.OrginalEnvironPath = AddFileNameToPath(GridValue, strFileName);
                                }
                                else
                                {
                                    CurrentFileName.CurrentEnvironPath = AddFileNameToPath(GridValue, strFileName);
                                }
                                PrevGridValue.EnvironPath = AddFileNameToPath(GridValue, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentEnvironPath = string.Empty;
                                PrevGridValue.EnvironPath = string.Empty;
                            }
                            break;
                    }
                }
                else
                {
                    // Without bCheck the Orginal* fields are never touched. Every accepted value
                    // goes to Current*, and every blank or "varies" value clears it.
                    switch (strCallBy)
                    {
                        case "SpecialPath":
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                CurrentFileName.CurrentSpecialPath = AddFileNameToPath(GridValue, strFileName);
                                PrevGridValue.SpecialPath = AddFileNameToPath(GridValue, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentSpecialPath = string.Empty;
                                PrevGridValue.SpecialPath = string.Empty;
                            }
                            break;

                        case "LocalPath":
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                CurrentFileName.CurrentLocalPath = AddFileNameToPath(GridValue, strFileName);
                                PrevGridValue.LocalPath = AddFileNameToPath(GridValue, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentLocalPath = string.Empty;
                                PrevGridValue.LocalPath = string.Empty;
                            }
                            break;

                        case "UNCPath":
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                CurrentFileName.CurrentUNCPath = AddFileNameToPath(GridValue, strFileName);
                                PrevGridValue.UNCPath = AddFileNameToPath(GridValue, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentUNCPath = string.Empty;
                                PrevGridValue.UNCPath = string.Empty;
                            }
                            break;

                        case "FullPath":
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                CurrentFileName.CurrentFullPath = AddFileNameToPath(GridValue, strFileName);
                                PrevGridValue.FullPath = AddFileNameToPath(GridValue, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentFullPath = string.Empty;
                                PrevGridValue.FullPath = string.Empty;
                            }
                            break;

                        case "RelativePath":
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                // Same bracketing of the current directory as in the checked
                                // branch, so relative text resolves from strBrowsedFiledPath.
                                SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                string strNewFullPath = new FileInfo(AddFileNameToPath(GridValue, strFileName)).FullName;
                                SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
                                CurrentFileName.CurrentRelativePath = strNewFullPath;
                                PrevGridValue.RelativePath = strNewFullPath;
                            }
                            else
                            {
                                CurrentFileName.CurrentRelativePath = string.Empty;
                                PrevGridValue.RelativePath = string.Empty;
                            }
                            break;

                        case "EnvironPath":
                            if ((!(GridValue.Trim().Equals(string.Empty)) && (!(GridValue.Trim().Equals(m_ResourceManager.GetString("varies"))))))
                            {
                                CurrentFileName.CurrentEnvironPath = AddFileNameToPath(GridValue, strFileName);
                                PrevGridValue.EnvironPath = AddFileNameToPath(GridValue, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentEnvironPath = string.Empty;
                                PrevGridValue.EnvironPath = string.Empty;
                            }
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are only logged here, so the caller cannot tell that the update was
                // skipped.
                ClsLogError.TrackAutoChart("SSMPropEditor->SetPathValueForExpected(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");

            }
        }
        /// <summary>
        /// Applies the grid edit named by strCallBy to every record that matches a selected tree
        /// node. The integer parameters are row indexes into gridControl1.DataRows, one for each
        /// path kind, plus the file name row. They are handed on to ShowMsg and ShowMsgForExpected;
        /// ExpectedPath is the only one read here directly.
        /// </summary>
        private bool ChangeFileNameOfDwg(clsCurrentGridValue CurrentGridValue, string strCallBy, int ExpectedPath, int RelativePath, int FullPath, int UNCPath, int LocalPath, int SpecialPath, int EnvironPath, int FileName)
        {
            bool bCheck = false;
            bool bChanged = false;
            // The selected node's image index becomes 14 when FoundPath is null or empty and 2
            // otherwise. The loop below only processes nodes whose image index is 2 or 14.
            if (advTree1.SelectedNode != null)
            {
                if (string.IsNullOrEmpty(CurrentGridValue.FoundPath))
                {
                    advTree1.SelectedNode.ImageIndex = 14;
                }
                else
                {
                    advTree1.SelectedNode.ImageIndex = 2;
                }
            }
            try
            {
                // Every selected node is visited, but the check below tests advTree1.SelectedNode,
                // not the node in hand. When that node is Nodes[0], no node is processed.
                foreach (DevComponents.AdvTree.Node node in advTree1.SelectedNodes)
                {
                    if (advTree1.SelectedNode != advTree1.Nodes[0])
                    {
                        if ((node.ImageIndex == 2 || node.ImageIndex == 14) && node.ImageIndex != 26)
                        {
                            // Records are matched by comparing SheetID with the string form of the
                            // node tag's UniqueId. Only the first matching record is handled,
                            // because of the break after PathChanged is set.
                            foreach (clsFileNameInfo CurrentFileName in objFileNameInfo)
                            {
                                TreeTagItem tgItem = new TreeTagItem();
                                tgItem = (TreeTagItem)node.Tag;
                                if (CurrentFileName.SheetID == tgItem.UniqueId.ToString())
                                {
                                    switch (strCallBy)
                                    {
                                        // A file name edit is copied as is, unless it equals the
                                        // "varies" resource string; it is not checked for
                                        // characters here.
                                        case "FileName":
                                            if (!CurrentGridValue.FileName.Equals(m_ResourceManager.GetString("varies")))
                                                CurrentFileName.CurrentFileName = CurrentGridValue.FileName;
                                            break;
                                        case "SpecialPath":
                                            // Each single path-kind edit passes the running
                                            // bChanged and that kind's row index to ShowMsg and
                                            // keeps what ShowMsg returns. This switch has no
                                            // "FullPath" case, so a full-path edit reaches only
                                            // the PathChanged flag below.
                                            bChanged = ShowMsg(CurrentFileName, SpecialPath, FileName, bChanged, strCallBy);
                                            break;
                                        case "LocalPath":
                                            bChanged = ShowMsg(CurrentFileName, LocalPath, FileName, bChanged, strCallBy);
                                            break;
                                        case "UNCPath":
                                            bChanged = ShowMsg(CurrentFileName, UNCPath, FileName, bChanged, strCallBy);
                                            break;
                                        case "RelativePath":
                                            bChanged = ShowMsg(CurrentFileName, RelativePath, FileName, bChanged, strCallBy);
                                            break;
                                        case "EnvironPath":
                                            bChanged = ShowMsg(CurrentFileName, EnvironPath, FileName, bChanged, strCallBy);
                                            break;
                                        case "ExpectedPath":

                                            // The path kinds are applied in one of two ways,
                                            // depending on the grid's row count. With exactly 17
                                            // or 18 data rows, every path kind goes through
                                            // ShowMsg with its own row index. Any other count
                                            // rebuilds the path set from the expected folder
                                            // below.
                                            if (gridControl1.DataRows.Count == 17 || gridControl1.DataRows.Count == 18)
                                            {
                                                bChanged = ShowMsg(CurrentFileName, SpecialPath, FileName, true, "SpecialPath");
                                                bChanged = ShowMsg(CurrentFileName, LocalPath, FileName, true, "LocalPath");
                                                bChanged = ShowMsg(CurrentFileName, UNCPath, FileName, true, "UNCPath");
                                                bChanged = ShowMsg(CurrentFileName, FullPath, FileName, true, "FullPath");
                                                bChanged = ShowMsg(CurrentFileName, RelativePath, FileName, true, "RelativePath");
                                                bChanged = ShowMsg(CurrentFileName, EnvironPath, FileName, true, "EnvironPath");
                                            }
                                            else
                                            {
                                                // The rebuild starts from the record's Orginal*
                                                // values. Any kind not recomputed below keeps its
                                                // original text when passed to ShowMsgForExpected.
                                                string strNewFullPath = CurrentFileName.OrginalFullPath;
                                                string strNewUNCPath = CurrentFileName.OrginalUNCPath;
                                                string strNewLocalPath = CurrentFileName.OrginalLocalPath;
                                                string strNewSpecialPath = CurrentFileName.OrginalSpecialPath;
                                                string strNewEnvironPath = CurrentFileName.OrginalEnvironPath;
                                                string strNewRelativePath = CurrentFileName.OrginalRelativePath;
                                                // strRelative is the base for PathRelativePathTo. It
                                                // is the original relative path resolved from
                                                // strBrowsedFiledPath, or PrevGridValue.ExpectedPath
                                                // when the record has no original relative path.
                                                string strRelative = string.Empty;
                                                if (!(strNewRelativePath.Trim().Equals(string.Empty)))
                                                {
                                                    SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                                    strRelative = new FileInfo(strNewRelativePath).FullName;
                                                    SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
                                                }
                                                else
                                                {
                                                    strRelative = PrevGridValue.ExpectedPath;
                                                }
                                                // The buffer holds 260 characters, the classic
                                                // Windows path length limit, and receives the
                                                // relative path built by PathRelativePathTo.
                                                StringBuilder sb = new StringBuilder(260);
                                                // The target folder is read from column 1 of the
                                                // ExpectedPath row and passed through EditPathString
                                                // and then PathStringExist. The same pair of calls
                                                // is applied to strBrowsedFiledPath in the
                                                // comparisons below, so both sides are normalised
                                                // the same way before they are compared.
                                                string strDrawingFileFolder = PathStringExist(EditPathString(gridControl1.DataRows[ExpectedPath].Cells[1].Value.ToString()));

                                                if (!(strNewRelativePath.Trim().Equals(string.Empty)))
                                                {
                                                    // If normalising leaves nothing usable (empty, a
                                                    // single backslash or a double backslash), the raw
                                                    // cell text is used instead. This step happens only
                                                    // when the record has an original relative path.
                                                    if (strDrawingFileFolder.Equals(string.Empty) || strDrawingFileFolder.Equals("\\") || strDrawingFileFolder.Equals("\\\\"))
                                                    {
                                                        strDrawingFileFolder = gridControl1.DataRows[ExpectedPath].Cells[1].Value.ToString();
                                                    }

                                                    // The first PathRelativePathTo call uses upper-cased
                                                    // copies of both paths, and the outcome decides
                                                    // which branch runs. The text written into sb by
                                                    // this call is not read.
                                                    if (PathRelativePathTo(sb, strRelative.ToUpper(), FILE_ATTRIBUTE_NORMAL, strDrawingFileFolder.ToUpper(), FILE_ATTRIBUTE_NORMAL) != 0)
                                                    {
                                                        // A folder equal to the normalised browsed path
                                                        // becomes ".\".
                                                        if (strDrawingFileFolder.Equals(PathStringExist(EditPathString(strBrowsedFiledPath))))
                                                        {
                                                            strNewRelativePath = ".\\";
                                                        }
                                                        else if (strDrawingFileFolder.Contains(PathStringExist(EditPathString(strBrowsedFiledPath))))
                                                        {
                                                            // A folder that contains the browsed path has every
                                                            // occurrence of it replaced by ".\". Example: with a
                                                            // normalised browsed path of C:\Sheets and a folder
                                                            // of C:\Sheets\Elec, the result is .\ followed by
                                                            // \Elec.
                                                            strNewRelativePath = strDrawingFileFolder.Replace(PathStringExist(EditPathString(strBrowsedFiledPath)), ".\\");
                                                        }
                                                        else
                                                        {
                                                            // Here the relative path is rebuilt from the
                                                            // original-case strings, and the result in sb
                                                            // replaces the relative path.
                                                            PathRelativePathTo(sb, strRelative, FILE_ATTRIBUTE_NORMAL, strDrawingFileFolder, FILE_ATTRIBUTE_NORMAL);
                                                            // A result that is empty, a single backslash or a
                                                            // double backslash is dropped.
                                                            strNewRelativePath = ((sb.ToString().Trim().Equals(string.Empty)) || (sb.ToString().Trim().Equals("\\")) || (sb.ToString().Trim().Equals("\\\\")) ? string.Empty : sb.ToString());
                                                            // A kept result is resolved to an absolute path,
                                                            // with the same strBrowsedFiledPath and
                                                            // strOrginalCurrentDirectory bracketing used
                                                            // elsewhere. The relative kind is therefore stored
                                                            // as a full path in this case, while the ".\" cases
                                                            // above stay relative.
                                                            if (!(strNewRelativePath.Equals(string.Empty)))
                                                            {
                                                                SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                                                strNewRelativePath = new FileInfo(strNewRelativePath).FullName;
                                                                SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // When the first PathRelativePathTo call returned
                                                        // zero, the same ".\" rules apply. Otherwise the
                                                        // relative path is cleared.
                                                        if (strDrawingFileFolder.Equals(PathStringExist(EditPathString(strBrowsedFiledPath))))
                                                        {
                                                            strNewRelativePath = ".\\";
                                                        }
                                                        else if (strDrawingFileFolder.Contains(PathStringExist(EditPathString(strBrowsedFiledPath))))
                                                        {
                                                            strNewRelativePath = strDrawingFileFolder.Replace(PathStringExist(EditPathString(strBrowsedFiledPath)), ".\\");
                                                        }
                                                        else
                                                        {
                                                            strNewRelativePath = string.Empty;
                                                        }

                                                    }
                                                }
                                                // The normalised folder becomes the new
                                                // PrevGridValue.ExpectedPath. Both the local and the
                                                // full path are set to it outright.
                                                PrevGridValue.ExpectedPath = strDrawingFileFolder;
                                                strNewLocalPath = PrevGridValue.ExpectedPath;
                                                strNewFullPath = PrevGridValue.ExpectedPath;
                                                // The UNC, environment and special kinds are each
                                                // derived by SamePathReturn from the record's
                                                // original value and the new expected folder.
                                                strNewUNCPath = SamePathReturn(strNewUNCPath, PrevGridValue.ExpectedPath, "UNCPath");
                                                strNewEnvironPath = SamePathReturn(strNewEnvironPath, PrevGridValue.ExpectedPath, "EnvironPath");
                                                strNewSpecialPath = SamePathReturn(strNewSpecialPath, PrevGridValue.ExpectedPath, "SpecialPath");

                                                // All six kinds are pushed to ShowMsgForExpected in
                                                // a fixed order: Special, Local, UNC, Full,
                                                // Relative, Environ. bChanged holds only the result
                                                // of the last call.
                                                bChanged = ShowMsgForExpected(CurrentFileName, strNewSpecialPath, FileName, true, "SpecialPath");
                                                bChanged = ShowMsgForExpected(CurrentFileName, strNewLocalPath, FileName, true, "LocalPath");
                                                bChanged = ShowMsgForExpected(CurrentFileName, strNewUNCPath, FileName, true, "UNCPath");
                                                bChanged = ShowMsgForExpected(CurrentFileName, strNewFullPath, FileName, true, "FullPath");
                                                bChanged = ShowMsgForExpected(CurrentFileName, strNewRelativePath, FileName, true, "RelativePath");
                                                bChanged = ShowMsgForExpected(CurrentFileName, strNewEnvironPath, FileName, true, "EnvironPath");

                                            }

                                            break;
                                    }
                                    // PathChanged is set on the matched record for every
                                    // strCallBy, including values that match no case above.
                                    CurrentFileName.PathChanged = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures are logged and also shown to the user, with the message box owned by
                // this form.
                ClsLogError.TrackAutoChart("SSMPropEditor->ChangeFileNameOfDwg(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
                MessageBoxEx.Show(this, ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return bCheck;
        }
        /// <summary>
        /// Returns true when strName contains any of the listed characters, so true means a
        /// rejected character was found. The "varies" resource string always returns false. A null
        /// argument throws at ToString, and this method does not catch it.
        /// </summary>
        private bool VerifyIsWellFormedName(string strName)
        {
            if ((!(strName.ToString() == m_ResourceManager.GetString("varies"))))
            {
                // This is the widest of the three lists, since it also rejects "=" and ";".
                // Example: "A=1" returns true here but false from VerifyWindowFileFormat.
                if (strName.Contains("\\") || strName.Contains("/") || strName.Contains("<") || strName.Contains(">") || strName.Contains("?") || strName.Contains("\"") || strName.Contains("*") || strName.Contains("|") || strName.Contains("=") || strName.Contains(":") || strName.Contains(";") || strName.Contains("`"))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Uses the same true-on-match contract as VerifyIsWellFormedName. The list is that
        /// method's list without "=" and ";".
        /// </summary>
        private bool VerifyWindowFileFormat(string strName)
        {
            if ((!(strName.ToString() == m_ResourceManager.GetString("varies"))))
            {
                // A forward slash is still rejected here. Example: "Plans/Floor" returns true.
                if (strName.Contains("\\") || strName.Contains("/") || strName.Contains("<") || strName.Contains(">") || strName.Contains("?") || strName.Contains("\"") || strName.Contains("*") || strName.Contains("|") || strName.Contains(":") || strName.Contains("`"))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Uses the same true-on-match contract. This list also allows "/", so a name like
        /// "Plans/Floor" returns false while "Plans\Floor" returns true.
        /// </summary>
        private bool VerifyFilenameFormat(string strName)
        {
            if ((!(strName.ToString() == m_ResourceManager.GetString("varies"))))
            {
                // The characters checked are backslash, <, >, ?, double quote, *, |, colon and
                // backtick. Any one of them makes the method return true.
                if (strName.Contains("\\") || strName.Contains("<") || strName.Contains(">") || strName.Contains("?") || strName.Contains("\"") || strName.Contains("*") || strName.Contains("|") || strName.Contains(":") || strName.Contains("`"))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        #endregion
    }
}
