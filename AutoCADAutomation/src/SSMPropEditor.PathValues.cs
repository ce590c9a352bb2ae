/*
 * Keeps the path variants of a file record (special folder, local, UNC, full, relative and
 * environment-variable paths) in step with the path rows of the editor grid. ShowMsg and
 * ShowMsgForExpected take the original path of one kind, check whether that file is read-only or
 * missing, and may ask the user before applying the change. SetPathValue and SetcurrentPathValue
 * then write folder plus file name into the clsFileNameInfo record and into the shared
 * PrevGridValue record, or put the PrevGridValue entry back into the grid cell. PrevGridValue
 * therefore holds the last accepted value of each kind, and GetCallByValue reads it for prompt
 * text. Relative paths are resolved by switching the current directory to strBrowsedFiledPath and,
 * in the setters, back to strOrginalCurrentDirectory. All dispatch is on exact, case-sensitive
 * kind names passed as strCallBy.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Xceed.Grid;
using System.Resources;

using Autodesk.Connectivity.WebServices;
using ACET = Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using File = System.IO.File;


namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Maps a path-kind name to the last accepted value of that kind in PrevGridValue; ShowMsg
        /// places this in its prompt. Any other name, or null, gives an empty string.
        /// </summary>
        private string GetCallByValue(string strCallBy)
        {
            if (strCallBy == "SpecialPath")
            {
                return PrevGridValue.SpecialPath;
            }
            else if (strCallBy == "LocalPath")
            {
                return PrevGridValue.LocalPath;
            }
            else if (strCallBy == "UNCPath")
            {
                return PrevGridValue.UNCPath;
            }
            else if (strCallBy == "FullPath")
            {
                return PrevGridValue.FullPath;
            }
            else if (strCallBy == "RelativePath")
            {
                return PrevGridValue.RelativePath;
            }
            else if (strCallBy == "EnvironPath")
            {
                return PrevGridValue.EnvironPath;
            }
            return string.Empty;
        }

        /// <summary>
        /// This Function will check the NewPath if exist or not.
        /// </summary>
        private bool PathExistCheck(string OldPath, string NewPath)
        {
            // Returns true when the folder exists, or when it does not and the user answers Yes to
            // keep it. Only a No answer returns false.
            try
            {

                // A path that starts with "." is treated as relative. The current directory is
                // first set to strBrowsedFiledPath, because FileInfo.FullName resolves against the
                // process current directory. For example, ".\Sheets" with C:\Proj as that
                // directory becomes C:\Proj\Sheets. A null NewPath fails here and goes to the
                // catch block.
                if (NewPath.StartsWith("."))
                {
                    this.SetEnvironmentalCurrentPath(SSMPropEditor.strBrowsedFiledPath);
                    NewPath = new FileInfo(NewPath).FullName;
                }

                // Directory.Exists is false for a path that names a file rather than a folder, and
                // for an empty string, so both of these reach the prompt.
                if (!Directory.Exists(NewPath))
                {
                    if (DevComponents.DotNetBar.MessageBoxEx.Show(this, (m_ResourceManager.GetString("FilePathNotExists")), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        return true;
                    }

                    return false;
                }
            }
            catch (Exception Ex)
            {
                // Logs the source, message and stack trace, then rethrows so the caller still sees
                // the failure.
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->PathExistCheck(): ", Ex.Source + " ==> " + Ex.Message + " ==> " + Ex.StackTrace + " ==> END ");
                throw Ex;
            }
            return true;
        }

        /// <summary>
        /// This function will check the the Current file is exist or not.
        /// </summary>
        /// <param name="CurrentFileName">CurrentFileName</param>
        /// <returns>returns Path</returns>
        private string CheckCurrentFileExistOrNot(clsFileNameInfo CurrentFileName)
        {
            // Tries the stored current paths in a fixed order (relative, full, UNC, special,
            // environment) and returns the first non-empty one whose folder exists after
            // EditPathString and PathStringExist rework it. So when both a relative and a full
            // path exist, the relative one wins. The local path is not among the candidates. With
            // no match, or after a logged exception, the result is an empty string.
            try
            {
                if (CurrentFileName.CurrentRelativePath != string.Empty && Directory.Exists(PathStringExist(EditPathString(CurrentFileName.CurrentRelativePath))))
                {
                    return CurrentFileName.CurrentRelativePath;
                }
                else if (CurrentFileName.CurrentFullPath != string.Empty && Directory.Exists(PathStringExist(EditPathString(CurrentFileName.CurrentFullPath))))
                {
                    return CurrentFileName.CurrentFullPath;
                }
                else if (CurrentFileName.CurrentUNCPath != string.Empty && Directory.Exists(PathStringExist(EditPathString(CurrentFileName.CurrentUNCPath))))
                {
                    return CurrentFileName.CurrentUNCPath;
                }
                else if (CurrentFileName.CurrentSpecialPath != string.Empty && Directory.Exists(PathStringExist(EditPathString(CurrentFileName.CurrentSpecialPath))))
                {
                    return CurrentFileName.CurrentSpecialPath;
                }
                else if (CurrentFileName.CurrentEnvironPath != string.Empty && Directory.Exists(PathStringExist(EditPathString(CurrentFileName.CurrentEnvironPath))))
                {
                    return CurrentFileName.CurrentEnvironPath;
                }
            }
            catch (Exception Ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->CheckCurrentFileExistOrNot(): ", Ex.Source + " ==> " + Ex.Message + " ==> " + Ex.StackTrace + " ==> END ");
            }
            return String.Empty;
        }

        /// <summary>
        /// This function will check the value similarity and return one.
        /// </summary>
        /// <param name="Value1">Value1</param>
        /// <param name="Value2">Value2</param>
        /// <param name="PathName">PathName</param>
        /// <returns>returns string value</returns>
        private string SamePathReturn(string Value1, string Value2, string PathName)
        {
            // Decides whether two paths of one kind share a common root and, for display, returns
            // Value2 or a path assembled from both. Only EnvironPath, SpecialPath and UNCPath are
            // handled; any other kind gives an empty string. Both values must be non-null, since
            // they are split first. Exceptions are logged and rethrown.
            try
            {
                // Splitting on backslash leaves empty entries for leading or doubled separators.
                // For example, "\\srv\share\a" gives "", "", "srv", "share", "a", and the UNC
                // branch relies on those empty entries.
                string[] arrayValue1 = Value1.Split(Convert.ToChar("\\"));
                string[] arrayValue2 = Value2.Split(Convert.ToChar("\\"));

                if (PathName.Equals("EnvironPath"))
                {
                    // An undefined variable is left as its literal text, such as "%HOMEDRIVE%", so
                    // it only matches paths that contain that text.
                    string environFolderPath1 = Environment.ExpandEnvironmentVariables("%USERPROFILE%");
                    string environFolderPath2 = Environment.ExpandEnvironmentVariables("%ProgramFiles%");
                    string environFolderPath3 = Environment.ExpandEnvironmentVariables("%HOMEDRIVE%");

                    if (!Value1.Equals(string.Empty) && !Value2.Equals(string.Empty))
                    {
                        if ((Value1.Contains(environFolderPath1) && Value2.Contains(environFolderPath1)) ||
                            (Value1.Contains(environFolderPath2) && Value2.Contains(environFolderPath2)) || (Value1.Contains(environFolderPath3) && Value2.Contains(environFolderPath3)))
                        {
                            return Value2;
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                    else if (!Value2.Equals(string.Empty))
                    {
                        if (Value2.Contains(environFolderPath1))
                        {
                            return Value2;
                        }
                        else if (Value2.Contains(environFolderPath3))
                        {
                            return Value2;
                        }
                        else if (Value2.Contains(environFolderPath2))
                        {
                            return Value2;
                        }
                    }
                }
                else if (PathName.Equals("SpecialPath"))
                {
                    string strPersonalPath = string.Empty;
                    // Environment.SpecialFolder.Personal is the user's documents folder.
                    strPersonalPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // Follows the same rule as the environment case, with one folder: both values
                    // must contain it, or Value2 alone when Value1 is empty. Two empty values fall
                    // through to the final empty return.
                    if (!Value1.Equals(string.Empty) && !Value2.Equals(string.Empty))
                    {
                        if (Value1.Contains(strPersonalPath) && Value2.Contains(strPersonalPath))
                        {
                            return Value2;
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                    else if (!Value2.Equals(string.Empty))
                    {
                        if (Value2.Contains(strPersonalPath))
                        {
                            return Value2;
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
                else if (PathName.Equals("UNCPath"))
                {
                    string strComputerName = string.Empty;
                    // This finds the first non-empty segment of Value2 that occurs anywhere in
                    // Value1 as a substring, not as a whole segment. Empty segments, such as the
                    // leading ones of a UNC path, are skipped.
                    foreach (string strPart2 in arrayValue2)
                    {
                        if (!strPart2.Equals(string.Empty) && Value1.Contains(strPart2))
                        {
                            strComputerName = strPart2;
                            break;
                        }
                    }

                    // Walks Value1 segment by segment and keeps its prefix until a segment equals
                    // strComputerName as a whole. It then appends the rest of Value2, starting at
                    // the first occurrence of that name. Example: Value1 "\\srv\share\old" and
                    // Value2 "\\srv\share\new" build "\\" from the two empty entries, then reach
                    // "srv" with index 2, giving EditPathString("\\") followed by "srv\share\new".
                    // If no segment matches exactly, the rebuilt Value1 is returned.
                    if (!strComputerName.Equals(string.Empty))
                    {
                        string strShowPath = string.Empty;
                        foreach (string strValue1 in arrayValue1)
                        {
                            // Each blank segment adds one backslash, so the two leading empty
                            // entries of a UNC path rebuild its "\\" prefix.
                            if (strValue1.Trim().Equals(string.Empty))
                            {
                                strShowPath += ("\\");
                            }
                            else
                            {
                                if (strValue1.Equals(strComputerName))
                                {
                                    // IndexOf finds the first occurrence anywhere in Value2, which
                                    // can lie inside an earlier, longer segment of Value2.
                                    int inindex = Value2.IndexOf(strComputerName);

                                    if (strShowPath.Trim().Equals(string.Empty))
                                    {
                                        strShowPath = Value2.Substring(inindex, (Value2.Length - inindex));
                                    }
                                    else
                                    {
                                        strShowPath = (EditPathString(strShowPath) + Value2.Substring(inindex, (Value2.Length - inindex)));
                                    }
                                    break;
                                }
                                else
                                {
                                    // Just after the "\\" prefix, a segment is appended directly
                                    // so that "\\srv" stays intact. The first segment of a drive
                                    // path such as "C:" starts the string, and later segments are
                                    // joined through EditPathString.
                                    if (strShowPath.Equals(@"\\"))
                                    {
                                        strShowPath += strValue1;
                                    }
                                    else if (strShowPath.Trim().Equals(string.Empty))
                                    {
                                        strShowPath = strValue1;
                                    }
                                    else
                                    {
                                        strShowPath = (EditPathString(strShowPath) + strValue1);
                                    }
                                }
                            }
                        }
                        return strShowPath;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                return string.Empty;
            }
            catch (Exception Ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->SamePathReturn(): ", Ex.Source + " ==> " + Ex.Message + " ==> " + Ex.StackTrace + " ==> END ");
                throw Ex;
            }
        }

        /// <summary>
        /// This function will ask the user when the old file is read only or missing and set the path value.
        /// </summary>
        /// <param name="CurrentFileName">CurrentFileName</param>
        /// <param name="RowValue">RowValue</param>
        /// <param name="FileName">FileName</param>
        /// <param name="bDialogCheck">bDialogCheck</param>
        /// <param name="strCallBy">strCallBy</param>
        /// <returns>returns bool</returns>
        private bool ShowMsg(clsFileNameInfo CurrentFileName, int RowValue, int FileName, bool bDialogCheck, string strCallBy)
        {
            // Applies the folder in row RowValue to one path kind of a file record, taking the
            // file name from row FileName. It first checks whether the original file of that kind
            // is read-only or missing. The original path is picked by strCallBy; FullPath and
            // unknown names leave it empty. Returns bDialogCheck, or true once a prompt has been
            // shown. Errors are logged and the current flag is returned.
            bool IsDialogCheck = bDialogCheck;
            // Starting at Yes means that, when bDialogCheck is already true and no prompt is
            // shown, the Yes branch runs.
            DialogResult dlgRes = DialogResult.Yes;
            string strORGFileName = string.Empty;
            string strOldPath = string.Empty;
            try
            {
                if (strCallBy == "SpecialPath")
                {
                    strOldPath = CurrentFileName.OrginalSpecialPath;
                }
                else if (strCallBy == "LocalPath")
                {
                    strOldPath = CurrentFileName.OrginalLocalPath;
                }
                else if (strCallBy == "UNCPath")
                {
                    strOldPath = CurrentFileName.OrginalUNCPath;
                }
                else if (strCallBy == "RelativePath")
                {
                    strOldPath = CurrentFileName.OrginalRelativePath;
                }
                else if (strCallBy == "EnvironPath")
                {
                    strOldPath = CurrentFileName.OrginalEnvironPath;
                }


                // When the file-name cell shows the "varies" resource text rather than a name, the
                // record's OrignalFileName is used instead.
                if (Convert.ToString(gridControl1.DataRows[FileName].Cells[1].Value).Equals(m_ResourceManager.GetString("varies")))
                {
                    strORGFileName = CurrentFileName.OrignalFileName;
                }
                else
                {
                    strORGFileName = Convert.ToString(gridControl1.DataRows[FileName].Cells[1].Value);
                }


                // With no original path of this kind, the row value is applied without any prompt,
                // but only when the row cell is non-blank.
                if (!strOldPath.Equals(string.Empty))
                {
                    if (File.Exists(strOldPath))
                    {
                        FileInfo currentFileInfo = new FileInfo(strOldPath);

                        // A read-only original prompts the user only if no prompt has yet been
                        // shown, as signalled by bDialogCheck.
                        if ((currentFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            if (!bDialogCheck)
                            {
                                // The message joins resource parts with the previous value from
                                // GetCallByValue, the new folder from the row cell and the file
                                // name.
                                string ModifiedMessage = AutoCADAutomation.All_Classes.ClsLogError.MessageSplit(m_ResourceManager.GetString("FileReadOnly_Part1") + "\n" + m_ResourceManager.GetString("FileReadOnly_Part2") + GetCallByValue(strCallBy) + "\n" + m_ResourceManager.GetString("FileReadOnly_Part3") + Convert.ToString(gridControl1.DataRows[RowValue].Cells[1].Value) + strORGFileName + "\n" + m_ResourceManager.GetString("FileReadOnly_Part4"), 800f);

                                dlgRes = DevComponents.DotNetBar.MessageBoxEx.Show(this, ModifiedMessage, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                // Setting this makes the method return true, so a caller that
                                // passes the result back as bDialogCheck gets no further prompts
                                // and the Yes branch.
                                IsDialogCheck = true;
                            }
                            // Yes keeps the edit through SetPathValue with true, which is skipped
                            // if the row cell is blank. No calls SetPathValue with false, which
                            // writes the PrevGridValue entry back into the row cell.
                            if (dlgRes == DialogResult.Yes)
                            {
                                if (!Convert.ToString(gridControl1.DataRows[RowValue].Cells[1].Value).Trim().Equals(string.Empty))
                                {
                                    SetPathValue(CurrentFileName, strCallBy, RowValue, strORGFileName, true);
                                }
                            }
                            else if (dlgRes == DialogResult.No)
                            {
                                SetPathValue(CurrentFileName, strCallBy, RowValue, strORGFileName, false);
                            }
                        }
                        else
                        {
                            // A writable original needs no prompt. SetcurrentPathValue stores the
                            // new value in the Current path and in PrevGridValue and leaves the
                            // Original path unchanged.
                            SetcurrentPathValue(CurrentFileName, strCallBy, RowValue, strORGFileName);
                        }
                    }
                    else
                    {
                        // A missing original file goes through the same prompt-and-apply steps as
                        // a read-only one, with the OldFileNotFound text opening the message.
                        dlgRes = DialogResult.Yes;
                        if (!bDialogCheck)
                        {
                            string ModifiedMessage = AutoCADAutomation.All_Classes.ClsLogError.MessageSplit(m_ResourceManager.GetString("OldFileNotFound") + "\n" + m_ResourceManager.GetString("FileReadOnly_Part2") + GetCallByValue(strCallBy) + "\n" + m_ResourceManager.GetString("FileReadOnly_Part3") + Convert.ToString(gridControl1.DataRows[RowValue].Cells[1].Value) + strORGFileName + "\n" + m_ResourceManager.GetString("FileReadOnly_Part4"), 800f);


                            dlgRes = DevComponents.DotNetBar.MessageBoxEx.Show(this, ModifiedMessage, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            IsDialogCheck = true;
                        }
                        if (dlgRes == DialogResult.Yes)
                        {
                            if (!Convert.ToString(gridControl1.DataRows[RowValue].Cells[1].Value).Trim().Equals(string.Empty))
                            {
                                SetPathValue(CurrentFileName, strCallBy, RowValue, strORGFileName, true);
                            }
                        }
                        else if (dlgRes == DialogResult.No)
                        {
                            SetPathValue(CurrentFileName, strCallBy, RowValue, strORGFileName, false);
                        }
                    }
                }
                else
                {
                    if (!Convert.ToString(gridControl1.DataRows[RowValue].Cells[1].Value).Trim().Equals(string.Empty))
                    {
                        SetPathValue(CurrentFileName, strCallBy, RowValue, strORGFileName, true);
                    }
                }
            }
            catch (Exception Ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->ShowMsg(): ", Ex.Source + " ==> " + Ex.Message + " ==> " + Ex.StackTrace + " ==> END ");
            }
            return (IsDialogCheck);
        }

        /// <summary>
        /// This function will set the expected path value without asking the user.
        /// </summary>
        /// <param name="CurrentFileName">CurrentFileName</param>
        /// <param name="GridValue">GridValue</param>
        /// <param name="FileName">FileName</param>
        /// <param name="bDialogCheck">bDialogCheck</param>
        /// <param name="strCallBy">strCallBy</param>
        /// <returns>reutrns bool</returns>
        private bool ShowMsgForExpected(clsFileNameInfo CurrentFileName, string GridValue, int FileName, bool bDialogCheck, string strCallBy)
        {
            // Does what ShowMsg does without any prompt. The new folder comes from GridValue
            // instead of a grid row, and FullPath is also recognised. bDialogCheck is returned
            // unchanged. Every exception is swallowed, including the one from ToString when the
            // file-name cell is null; in that case nothing is set.
            bool IsDialogCheck = bDialogCheck;
            string strORGFileName = string.Empty;
            string strOldPath = string.Empty;
            try
            {
                if (strCallBy == "SpecialPath")
                {
                    strOldPath = CurrentFileName.OrginalSpecialPath;
                }
                else if (strCallBy == "LocalPath")
                {
                    strOldPath = CurrentFileName.OrginalLocalPath;
                }
                else if (strCallBy == "UNCPath")
                {
                    strOldPath = CurrentFileName.OrginalUNCPath;
                }
                else if (strCallBy == "FullPath")
                {
                    strOldPath = CurrentFileName.OrginalFullPath;
                }
                else if (strCallBy == "RelativePath")
                {
                    strOldPath = CurrentFileName.OrginalRelativePath;
                }
                else if (strCallBy == "EnvironPath")
                {
                    strOldPath = CurrentFileName.OrginalEnvironPath;
                }


                // ToString is called on the cell value directly, so a null cell throws here and no
                // path is applied.
                if (gridControl1.DataRows[FileName].Cells[1].Value.ToString().Equals(m_ResourceManager.GetString("varies")))
                {
                    strORGFileName = CurrentFileName.OrignalFileName;
                }
                else
                {
                    strORGFileName = Convert.ToString(gridControl1.DataRows[FileName].Cells[1].Value);
                }


                // A read-only or missing original, or no original at all, passes true to
                // SetPathValueForExpected, and only for a non-blank GridValue. A writable original
                // passes false, even when GridValue is blank.
                if (!strOldPath.Equals(string.Empty))
                {
                    if (File.Exists(strOldPath))
                    {
                        FileInfo currentFileInfo = new FileInfo(strOldPath);

                        if ((currentFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            if (!GridValue.Trim().Equals(string.Empty))
                            {
                                SetPathValueForExpected(CurrentFileName, strCallBy, GridValue, strORGFileName, true);
                            }
                        }
                        else
                        {
                            SetPathValueForExpected(CurrentFileName, strCallBy, GridValue, strORGFileName, false);
                        }
                    }
                    else
                    {
                        if (!GridValue.Trim().Equals(string.Empty))
                        {
                            SetPathValueForExpected(CurrentFileName, strCallBy, GridValue, strORGFileName, true);
                        }
                    }
                }
                else
                {
                    if (!GridValue.Trim().Equals(string.Empty))
                    {
                        SetPathValueForExpected(CurrentFileName, strCallBy, GridValue, strORGFileName, true);
                    }
                }
            }
            catch
            {

            }
            return IsDialogCheck;
        }

        /// <summary>
        /// This function will set path value to current grid.
        /// </summary>
        /// <param name="CurrentFileName">CurrentFileName</param>
        /// <param name="strCallBy">strCallBy</param>
        /// <param name="RowValue">RowValue</param>
        /// <param name="strFileName">strFileName</param>
        private void SetcurrentPathValue(clsFileNameInfo CurrentFileName, string strCallBy, int RowValue, string strFileName)
        {
            // Writes the row folder plus file name into the record's Current path and into
            // PrevGridValue for the kind. A blank or "varies" cell clears both. The Original path
            // is never changed here. Errors are logged and not rethrown.
            try
            {
                // Convert.ToString turns a null cell value into an empty string, so a null cell
                // takes the clearing branch.
                string strTempPath = Convert.ToString(gridControl1.DataRows[RowValue].Cells[1].Value);

                if (strCallBy == "SpecialPath")
                {
                    if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                    {
                        // AddFileNameToPath is called once per target, so the record and
                        // PrevGridValue each get their own result from the same inputs.
                        CurrentFileName.CurrentSpecialPath = AddFileNameToPath(strTempPath, strFileName);
                        PrevGridValue.SpecialPath = AddFileNameToPath(strTempPath, strFileName);
                    }
                    else
                    {
                        CurrentFileName.CurrentSpecialPath = string.Empty;
                        PrevGridValue.SpecialPath = string.Empty;
                    }
                }
                else if (strCallBy == "LocalPath")
                {
                    if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                    {
                        CurrentFileName.CurrentLocalPath = AddFileNameToPath(strTempPath, strFileName);
                        PrevGridValue.LocalPath = AddFileNameToPath(strTempPath, strFileName);
                    }
                    else
                    {
                        CurrentFileName.CurrentLocalPath = string.Empty;
                        PrevGridValue.LocalPath = string.Empty;
                    }
                }
                else if (strCallBy == "UNCPath")
                {
                    if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                    {
                        CurrentFileName.CurrentUNCPath = AddFileNameToPath(strTempPath, strFileName);
                        PrevGridValue.UNCPath = AddFileNameToPath(strTempPath, strFileName);
                    }
                    else
                    {
                        CurrentFileName.CurrentUNCPath = string.Empty;
                        PrevGridValue.UNCPath = string.Empty;
                    }
                }
                else if (strCallBy == "FullPath")
                {
                    if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                    {
                        CurrentFileName.CurrentFullPath = AddFileNameToPath(strTempPath, strFileName);
                        PrevGridValue.FullPath = AddFileNameToPath(strTempPath, strFileName);
                    }
                    else
                    {
                        CurrentFileName.CurrentFullPath = string.Empty;
                        PrevGridValue.FullPath = string.Empty;
                    }
                }
                else if (strCallBy == "RelativePath")
                {
                    if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                    {
                        // The order is switch, resolve, restore: FullName resolves against
                        // whatever the current directory is at that moment. For example, if
                        // AddFileNameToPath yields "..\Shared\x.dwg" and strBrowsedFiledPath is
                        // C:\Proj\Sheets, the stored path is C:\Proj\Shared\x.dwg. The directory
                        // is then set back to strOrginalCurrentDirectory.
                        this.SetEnvironmentalCurrentPath(SSMPropEditor.strBrowsedFiledPath);
                        string strRelativePath = AddFileNameToPath(strTempPath, strFileName);
                        strRelativePath = new FileInfo(strRelativePath).FullName;
                        this.SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);

                        CurrentFileName.CurrentRelativePath = strRelativePath;
                        PrevGridValue.RelativePath = strRelativePath;
                    }
                    else
                    {
                        CurrentFileName.CurrentRelativePath = string.Empty;
                        PrevGridValue.RelativePath = string.Empty;
                    }
                }
                else if (strCallBy == "EnvironPath")
                {
                    if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                    {
                        CurrentFileName.CurrentEnvironPath = AddFileNameToPath(strTempPath, strFileName);
                        PrevGridValue.EnvironPath = AddFileNameToPath(strTempPath, strFileName);
                    }
                    else
                    {
                        CurrentFileName.CurrentEnvironPath = string.Empty;
                        PrevGridValue.EnvironPath = string.Empty;
                    }
                }
            }
            catch (Exception Ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->SetcurrentPathValue(): ", Ex.Source + " ==> " + Ex.Message + " ==> " + Ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// This fucntion will set the pth value to the grid.
        /// </summary>
        /// <param name="CurrentFileName">CurrentFileName</param>
        /// <param name="strCallBy">strCallBy</param>
        /// <param name="RowValue">RowValue</param>
        /// <param name="strFileName">strFileName</param>
        /// <param name="bCheck">bCheck</param>
        private void SetPathValue(clsFileNameInfo CurrentFileName, string strCallBy, int RowValue, string strFileName, bool bCheck)
        {
            // With bCheck true, the row value is accepted into the record and into PrevGridValue.
            // With bCheck false, the row cell is reset to the PrevGridValue entry for the kind.
            // Errors are logged and not rethrown.
            try
            {
                if (bCheck)
                {
                    // Convert.ToString makes a null cell an empty string, which then takes the
                    // clearing branch of each kind.
                    string strTempPath = Convert.ToString(gridControl1.DataRows[RowValue].Cells[1].Value);

                    if (strCallBy == "SpecialPath")
                    {
                        if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                        {
                            // The first accepted value fills an empty Original path; once that is
                            // set, later values go to the Current path. PrevGridValue is updated
                            // either way, so a later rollback restores this value.
                            if (CurrentFileName.OrginalSpecialPath.Trim().Equals(string.Empty))
                            {
                                CurrentFileName.OrginalSpecialPath = AddFileNameToPath(strTempPath, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentSpecialPath = AddFileNameToPath(strTempPath, strFileName);
                            }
                            PrevGridValue.SpecialPath = AddFileNameToPath(strTempPath, strFileName);
                        }
                        else
                        {
                            // A blank or "varies" cell clears only the Current path and
                            // PrevGridValue; the Original path is kept.
                            CurrentFileName.CurrentSpecialPath = string.Empty;
                            PrevGridValue.SpecialPath = string.Empty;
                        }
                    }
                    else if (strCallBy == "LocalPath")
                    {
                        if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                        {
                            if (CurrentFileName.OrginalLocalPath.Trim().Equals(string.Empty))
                            {
                                CurrentFileName.OrginalLocalPath = AddFileNameToPath(strTempPath, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentLocalPath = AddFileNameToPath(strTempPath, strFileName);
                            }
                            PrevGridValue.LocalPath = AddFileNameToPath(strTempPath, strFileName);
                        }
                        else
                        {
                            CurrentFileName.CurrentLocalPath = string.Empty;
                            PrevGridValue.LocalPath = string.Empty;
                        }
                    }
                    else if (strCallBy == "UNCPath")
                    {
                        if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                        {
                            if (CurrentFileName.OrginalUNCPath.Trim().Equals(string.Empty))
                            {
                                CurrentFileName.OrginalUNCPath = AddFileNameToPath(strTempPath, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentUNCPath = AddFileNameToPath(strTempPath, strFileName);
                            }
                            PrevGridValue.UNCPath = AddFileNameToPath(strTempPath, strFileName);
                        }
                        else
                        {
                            CurrentFileName.CurrentUNCPath = string.Empty;
                            PrevGridValue.UNCPath = string.Empty;
                        }
                    }
                    else if (strCallBy == "FullPath")
                    {
                        if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                        {
                            if (CurrentFileName.OrginalFullPath.Trim().Equals(string.Empty))
                            {
                                CurrentFileName.OrginalFullPath = AddFileNameToPath(strTempPath, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentFullPath = AddFileNameToPath(strTempPath, strFileName);
                            }
                            PrevGridValue.FullPath = AddFileNameToPath(strTempPath, strFileName);
                        }
                        else
                        {
                            CurrentFileName.CurrentFullPath = string.Empty;
                            PrevGridValue.FullPath = string.Empty;
                        }
                    }
                    else if (strCallBy == "RelativePath")
                    {
                        if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                        {
                            // Resolved to an absolute path before choosing between Original and
                            // Current, so both always hold the absolute form. The directory is
                            // switched and restored as in SetcurrentPathValue.
                            this.SetEnvironmentalCurrentPath(SSMPropEditor.strBrowsedFiledPath);
                            string strRelativePath = AddFileNameToPath(strTempPath, strFileName);
                            strRelativePath = new FileInfo(strRelativePath).FullName;
                            this.SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
                            if (CurrentFileName.OrginalRelativePath.Trim().Equals(string.Empty))
                            {
                                CurrentFileName.OrginalRelativePath = strRelativePath;
                            }
                            else
                            {
                                CurrentFileName.CurrentRelativePath = strRelativePath;
                            }
                            PrevGridValue.RelativePath = strRelativePath;
                        }
                        else
                        {
                            CurrentFileName.CurrentRelativePath = string.Empty;
                            PrevGridValue.RelativePath = string.Empty;
                        }
                    }
                    else if (strCallBy == "EnvironPath")
                    {
                        if (!strTempPath.Trim().Equals(string.Empty) && !strTempPath.Trim().Equals(m_ResourceManager.GetString("varies")))
                        {
                            if (CurrentFileName.OrginalEnvironPath.Trim().Equals(string.Empty))
                            {
                                CurrentFileName.OrginalEnvironPath = AddFileNameToPath(strTempPath, strFileName);
                            }
                            else
                            {
                                CurrentFileName.CurrentEnvironPath = AddFileNameToPath(strTempPath, strFileName);
                            }
                            PrevGridValue.EnvironPath = AddFileNameToPath(strTempPath, strFileName);
                        }
                        else
                        {
                            CurrentFileName.CurrentEnvironPath = string.Empty;
                            PrevGridValue.EnvironPath = string.Empty;
                        }
                    }
                }
                else
                {
                    // Rollback: the cell gets the last accepted value, which is an empty string if
                    // none was accepted. An unknown kind leaves the cell unchanged.
                    if (strCallBy == "SpecialPath")
                    {
                        gridControl1.DataRows[RowValue].Cells[1].Value = PrevGridValue.SpecialPath;
                    }
                    else if (strCallBy == "LocalPath")
                    {
                        gridControl1.DataRows[RowValue].Cells[1].Value = PrevGridValue.LocalPath;
                    }
                    else if (strCallBy == "UNCPath")
                    {
                        gridControl1.DataRows[RowValue].Cells[1].Value = PrevGridValue.UNCPath;
                    }
                    else if (strCallBy == "FullPath")
                    {
                        gridControl1.DataRows[RowValue].Cells[1].Value = PrevGridValue.FullPath;
                    }
                    else if (strCallBy == "RelativePath")
                    {
                        gridControl1.DataRows[RowValue].Cells[1].Value = PrevGridValue.RelativePath;
                    }
                    else if (strCallBy == "EnvironPath")
                    {
                        gridControl1.DataRows[RowValue].Cells[1].Value = PrevGridValue.EnvironPath;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Logged and swallowed, so a failure part-way can leave the record updated but
                // PrevGridValue unchanged.
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->SetPathValue(): ", Ex.Source + " ==> " + Ex.Message + " ==> " + Ex.StackTrace + " ==> END ");
            }
        }
    }
}
