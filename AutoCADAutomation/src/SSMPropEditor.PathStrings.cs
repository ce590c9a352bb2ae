/*
 * Works out which folder a sheet's file lives in by trying the path variants stored in rows of
 * gridControl1 in a fixed order, then writes that folder into a grid row. Path strings are cleaned
 * by EditPathString, which collapses repeated backslashes and adds a trailing separator to folder
 * paths, and are then cut back to their folder by PathStringExist. Relative paths are resolved
 * against strBrowsedFiledPath by switching the process current directory and switching it back to
 * strOrginalCurrentDirectory afterwards. Other helpers clear stored path values for the selected
 * sheet nodes and record in strSelectedGrid which grid last got focus.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using AutoCADAutomation.All_Classes;
using Xceed.Grid;
using Xceed.Grid.Reporting;
using Xceed.Editors;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;
using System.Data;
using System.Linq;
using System.Resources;

namespace AutoCADAutomation
{
	public partial class SSMPropEditor : Office2007RibbonForm
	{
		#region  Private Methods For Proepr  Browse Button Click
		/// <summary>
		/// Parameters are row indices into gridControl1, and Layout is not read. The method writes
		/// into the row after ExpectedPath the folder of the first candidate where the cell text
		/// plus the FileName cell names an existing file. It acts only when at most one tree node
		/// is selected and the grid has 12 or 18 rows.
		/// </summary>
		private void SetFoundPathValue(int ExpectedPath, int RelativePath, int FullPath, int UNCPath, int LocalPath, int SpecialPath, int EnvironPath, int FileName, int Layout)
		{
			try
			{
				if (this.advTree1.SelectedNodes.Count <= 1)
				{
					// A 12-row grid tries only the ExpectedPath row. An 18-row grid then also
					// tries the relative, full, UNC, local, special and environment rows, in that
					// order.
					if (this.gridControl1.DataRows.Count == 12 || this.gridControl1.DataRows.Count == 18)
					{
						string fullpath = String.Empty;
						// A candidate is skipped when its cell is empty or holds the resource text
						// "varies". If the FileName cell is skipped this way, fullpath stays empty
						// and the output row is cleared.
						if (!this.gridControl1.DataRows[FileName].Cells[1].Value.ToString().Equals(String.Empty) && !this.gridControl1.DataRows[FileName].Cells[1].Value.ToString().Equals(m_ResourceManager.GetString("varies")))
						{
							if (!this.gridControl1.DataRows[ExpectedPath].Cells[1].Value.ToString().Equals(String.Empty) && !this.gridControl1.DataRows[ExpectedPath].Cells[1].Value.ToString().Equals(m_ResourceManager.GetString("varies")))
							{
								// The cell must already end in a separator, for example
								// "C:\Sheets\" + "A1.dwg" gives "C:\Sheets\A1.dwg".
								// PathExistingCheck returns "" when the file is absent, which lets
								// the next candidate run.
								fullpath = PathExistingCheck(this.gridControl1.DataRows[ExpectedPath].Cells[1].Value.ToString() + this.gridControl1.DataRows[FileName].Cells[1].Value.ToString());
							}
							if (this.gridControl1.DataRows.Count == 18)
							{
								if (fullpath.Equals(String.Empty) && !this.gridControl1.DataRows[RelativePath].Cells[1].Value.ToString().Equals(String.Empty) && !this.gridControl1.DataRows[RelativePath].Cells[1].Value.ToString().Equals(m_ResourceManager.GetString("varies")))
								{
									SetEnvironmentalCurrentPath(strBrowsedFiledPath);
									fullpath = PathExistingCheck(this.gridControl1.DataRows[RelativePath].Cells[1].Value.ToString() + this.gridControl1.DataRows[FileName].Cells[1].Value.ToString());
									if (!fullpath.Equals(string.Empty))
									{
										// Turns the relative result into an absolute one, for
										// example current directory "C:\Proj\Set" and
										// "..\Sheets\A1.dwg" give "C:\Proj\Sheets\A1.dwg".
										FileInfo Src = new FileInfo(fullpath);
										fullpath = Src.FullName;
									}
									SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
								}
								if (fullpath.Equals(String.Empty) && !this.gridControl1.DataRows[FullPath].Cells[1].Value.ToString().Equals(String.Empty) && !this.gridControl1.DataRows[FullPath].Cells[1].Value.ToString().Equals(m_ResourceManager.GetString("varies")))
								{
									fullpath = PathExistingCheck(this.gridControl1.DataRows[FullPath].Cells[1].Value.ToString() + this.gridControl1.DataRows[FileName].Cells[1].Value.ToString());
								}
								if (fullpath.Equals(String.Empty) && !this.gridControl1.DataRows[UNCPath].Cells[1].Value.ToString().Equals(String.Empty) && !this.gridControl1.DataRows[UNCPath].Cells[1].Value.ToString().Equals(m_ResourceManager.GetString("varies")))
								{
									fullpath = PathExistingCheck(this.gridControl1.DataRows[UNCPath].Cells[1].Value.ToString() + this.gridControl1.DataRows[FileName].Cells[1].Value.ToString());
								}
								if (fullpath.Equals(String.Empty) && !this.gridControl1.DataRows[LocalPath].Cells[1].Value.ToString().Equals(String.Empty) && !this.gridControl1.DataRows[LocalPath].Cells[1].Value.ToString().Equals(m_ResourceManager.GetString("varies")))
								{
									fullpath = PathExistingCheck(this.gridControl1.DataRows[LocalPath].Cells[1].Value.ToString() + this.gridControl1.DataRows[FileName].Cells[1].Value.ToString());
								}
								if (fullpath.Equals(String.Empty) && !this.gridControl1.DataRows[SpecialPath].Cells[1].Value.ToString().Equals(String.Empty) && !this.gridControl1.DataRows[SpecialPath].Cells[1].Value.ToString().Equals(m_ResourceManager.GetString("varies")))
								{
									fullpath = PathExistingCheck(this.gridControl1.DataRows[SpecialPath].Cells[1].Value.ToString() + this.gridControl1.DataRows[FileName].Cells[1].Value.ToString());
								}
								if (fullpath.Equals(String.Empty) && !this.gridControl1.DataRows[EnvironPath].Cells[1].Value.ToString().Equals(String.Empty) && !this.gridControl1.DataRows[SpecialPath].Cells[1].Value.ToString().Equals(m_ResourceManager.GetString("varies")))
								{
									fullpath = PathExistingCheck(this.gridControl1.DataRows[EnvironPath].Cells[1].Value.ToString() + this.gridControl1.DataRows[FileName].Cells[1].Value.ToString());
								}
							}
						}
						// The output row is left as it is when it shows "varies". Otherwise,
						// "C:\Proj\Sheets\A1.dwg" keeps its name through EditPathString because it
						// has a known extension, and PathStringExist then cuts it to
						// "C:\Proj\Sheets\". An empty fullpath writes "".
						if (!this.gridControl1.DataRows[ExpectedPath + 1].Cells[1].Value.ToString().Equals(m_ResourceManager.GetString("varies")))
						{
							this.gridControl1.DataRows[ExpectedPath + 1].Cells[1].Value = EditPathString(fullpath).Equals(String.Empty) ? String.Empty : PathStringExist(EditPathString(fullpath));
						}
						// Returning here skips the clearing below, so that clearing only runs when
						// more than one tree node is selected.
						return;
					}
				}
				if (this.gridControl1.DataRows.Count == 12 || this.gridControl1.DataRows.Count == 18)
				{
					this.gridControl1.DataRows[ExpectedPath + 1].Cells[1].Value = string.Empty;
				}
			}
			catch (System.Exception ex)
			{
				// The error is logged and then rethrown, so the caller also sees the failure.
				ClsLogError.TrackAutoChart(@"SSMPropEditor->SetFoundPathValue(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + @"END ");
				throw ex;
			}
		}
		/// <summary>
		/// Fills the ExpectedPath row with the folder of the first variant whose parent directory
		/// exists, trying relative, full, UNC, special and environment in that order; the local row
		/// is not used. Only the directory is checked, so a missing file still yields a folder.
		/// Errors are logged and not rethrown, and the finally block always restores the current
		/// directory.
		/// </summary>
		private void SetExpectedPath(int ExpectedPath, int RelativePath, int FullPath, int UNCPath, int LocalPath, int SpecialPath, int EnvironPath, int FileName, int Layout)
		{
			try
			{
				SetEnvironmentalCurrentPath(strBrowsedFiledPath);
				string SpecialPath1 = this.gridControl1.DataRows[SpecialPath].Cells[1].Value.ToString();
				string RelativePath1 = this.gridControl1.DataRows[RelativePath].Cells[1].Value.ToString();
				string EnvironPath1 = this.gridControl1.DataRows[EnvironPath].Cells[1].Value.ToString();
				string FullPath1 = this.gridControl1.DataRows[FullPath].Cells[1].Value.ToString();
				string UNCPath1 = this.gridControl1.DataRows[UNCPath].Cells[1].Value.ToString();
				if (!String.IsNullOrEmpty(RelativePath1))
				{
					FileInfo Src = new FileInfo(RelativePath1);
					RelativePath1 = Src.FullName;
				}
				if (!string.IsNullOrEmpty(SpecialPath1))
				{
					// Only these two tokens are expanded. Any other token stays literal, so its
					// directory check normally fails.
					SpecialPath1 = SpecialPath1.Replace("$(CSIDL_PERSONAL)", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal));
					SpecialPath1 = SpecialPath1.Replace("$(CSIDL_PROGRAM_FILES)", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
				}
				if (!string.IsNullOrEmpty(EnvironPath1))
				{
					// For example "%USERPROFILE%\Sheets\A1.dwg" becomes the real profile folder
					// followed by "\Sheets\A1.dwg".
					EnvironPath1 = EnvironPath1.Replace("%USERPROFILE%", System.Environment.ExpandEnvironmentVariables("%USERPROFILE%"));
					EnvironPath1 = EnvironPath1.Replace("%ProgramFiles%", System.Environment.ExpandEnvironmentVariables("%ProgramFiles%"));
					EnvironPath1 = EnvironPath1.Replace("%HOMEDRIVE%", System.Environment.ExpandEnvironmentVariables("%HOMEDRIVE%"));
				}
				// GetDirectoryName gives "C:\Sheets" for both "C:\Sheets\A1.dwg" and "C:\Sheets\",
				// so the test below checks the containing folder.
				string dirRelativePath = String.IsNullOrWhiteSpace(RelativePath1) ? String.Empty : System.IO.Path.GetDirectoryName(RelativePath1);
				string dirFullPath = String.IsNullOrWhiteSpace(FullPath1) ? String.Empty : System.IO.Path.GetDirectoryName(FullPath1);
				string dirUNCPath = String.IsNullOrWhiteSpace(UNCPath1) ? String.Empty : System.IO.Path.GetDirectoryName(UNCPath1);
				string dirSpecialPath = String.IsNullOrWhiteSpace(SpecialPath1) ? String.Empty : System.IO.Path.GetDirectoryName(SpecialPath1);
				string dirEnvironPath = String.IsNullOrWhiteSpace(EnvironPath1) ? String.Empty : System.IO.Path.GetDirectoryName(EnvironPath1);

				if (!String.IsNullOrWhiteSpace(RelativePath1) && System.IO.Directory.Exists(dirRelativePath))
				{
					// "C:\Sheets\A1.dwg" passes through EditPathString unchanged and is then cut
					// to "C:\Sheets\" by PathStringExist.
					this.gridControl1.DataRows[ExpectedPath].Cells[1].Value = PathStringExist(EditPathString(RelativePath1));
				}
				else if (!String.IsNullOrWhiteSpace(FullPath1) && System.IO.Directory.Exists(dirFullPath))
				{
					this.gridControl1.DataRows[ExpectedPath].Cells[1].Value = PathStringExist(EditPathString(FullPath1));
				}
				else if (!String.IsNullOrWhiteSpace(UNCPath1) && System.IO.Directory.Exists(dirUNCPath))
				{
					this.gridControl1.DataRows[ExpectedPath].Cells[1].Value = PathStringExist(EditPathString(UNCPath1));
				}
				else if (!String.IsNullOrWhiteSpace(SpecialPath1) && System.IO.Directory.Exists(dirSpecialPath))
				{
					this.gridControl1.DataRows[ExpectedPath].Cells[1].Value = PathStringExist(EditPathString(SpecialPath1));
				}
				else if (!String.IsNullOrWhiteSpace(EnvironPath1) && System.IO.Directory.Exists(dirEnvironPath))
				{
					this.gridControl1.DataRows[ExpectedPath].Cells[1].Value = PathStringExist(EditPathString(EnvironPath1));
				}
				else
				{
					this.gridControl1.DataRows[ExpectedPath].Cells[1].Value = string.Empty;
				}
			}
			catch (System.Exception ex)
			{
				ClsLogError.TrackAutoChart(@"SSMPropEditor->SetExpectedPath(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + @"END ");
			}
			finally
			{
				SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
			}
		}
		/// <summary>
		/// Returns the path unchanged only if it is non-blank, does not start with a double
		/// backslash, is not contained in lstNonExistServerName, and File.Exists is true; otherwise
		/// it returns "". A null path throws inside the try, is logged, and also yields "".
		/// </summary>
		private string PathExistingCheck(String path)
		{
			try
			{
				if (!path.Trim().Equals(string.Empty) && !path.StartsWith(@"\\") && !lstNonExistServerName.Contains(path) && File.Exists(path))
				{
					return path;
				}
			}
			catch (System.Exception ex)
			{
				ClsLogError.TrackAutoChart(@"SSMPropEditor->PathExistingCheck(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + @"END ");
			}
			return string.Empty;
		}
		/// <summary>
		/// This is a case-insensitive substring test, not an end match, so ".dwg" is also found in
		/// "C:\a.dwg\b".
		/// </summary>
		private bool ValidateExtension(string Path, string Input)
		{
			if (Path.ToLower().Trim().Contains(Input.ToLower()))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Collapses runs of backslashes to one while keeping a leading UNC pair, adds a separator
		/// when no listed extension occurs, and empties the result if it holds "varies" or "*". If
		/// an exception occurs, the input comes back as it was at that point.
		/// </summary>
		private String EditPathString(String Path)
		{
			try
			{
				if (Path.Trim().Equals(string.Empty))
				{
					return string.Empty;
				}
				// Any run of two or more backslashes contains the first pattern, so this test is
				// true whenever a run exists.
				if (Path.Contains(@"\\") || Path.Contains(@"\\\") || Path.Contains(@"\\\\") || Path.Contains(@"\\\\\"))
				{
					Path = Path.Replace(@"\\\", @"\");
					Path = Path.Replace(@"\\\\", @"\");
					Path = Path.Replace(@"\\\\\", @"\");
					// The leading pair marks a UNC path and is put back after collapsing the rest,
					// so "\\srv\\share" becomes "\\srv\share".
					if (Path.StartsWith(@"\\"))
					{
						string tempPath = String.Empty;
						tempPath = Path.Substring(2);
						tempPath = tempPath.Replace(@"\\", @"\");
						Path = @"\\" + tempPath;
					}
					else
					{
						Path = Path.Replace(@"\\", @"\");
					}
				}
				// Folder paths get a trailing separator so that file names can be appended, for
				// example "C:\Sheets" becomes "C:\Sheets\". The separator is "/" if the path
				// contains any forward slash.
				if (!ValidateExtension(Path, ".dst") && !ValidateExtension(Path, ".dwg") && !ValidateExtension(Path, ".xls") && !ValidateExtension(Path, ".xlsx") && !ValidateExtension(Path, ".txt"))
				{
					char DirectorySeparatorChar = Path.Contains("/") ? '/' : '\\';
					Path = Path.EndsWith(DirectorySeparatorChar.ToString()) ? Path : Path + DirectorySeparatorChar;
				}
				// Wildcard or "varies" text does not name one concrete location, so the result
				// becomes empty.
				if (Path.Contains(m_ResourceManager.GetString("varies")) || Path.Contains("*"))
				{
					Path = string.Empty;
				}
			}
			catch (System.Exception ex)
			{
				ClsLogError.TrackAutoChart(@"SSMPropEditor->EditPathString(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + @"END ");
			}
			return Path;
		}
		/// <summary>
		/// Keeps everything up to and including the last "/" or "\". "C:\Sheets\A1.dwg" gives
		/// "C:\Sheets\", a folder ending in a separator is returned unchanged, text with no
		/// separator is returned trimmed, and blank text gives "".
		/// </summary>
		private String PathStringExist(String CurrentPath)
		{
			try
			{
				if (String.IsNullOrWhiteSpace(CurrentPath)) return String.Empty;
				CurrentPath = CurrentPath.Trim();
				int i = CurrentPath.LastIndexOf('/');
				int j = CurrentPath.LastIndexOf('\\');
				int lastSeparatorIndex = Math.Max(i, j);
				if (lastSeparatorIndex >= 0)
				{
					return CurrentPath.Substring(0, lastSeparatorIndex + 1);
				}
				return CurrentPath;
			}
			catch (System.Exception ex)
			{
				ClsLogError.TrackAutoChart(@"SSMPropEditor->PathStringExist(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + @"END ");
			}
			return String.Empty;
		}
		/// <summary>
		/// When strPath ends in .dst or .dwg (all lower case or all upper case), its file part is
		/// replaced, so "C:\Sheets\Old.dwg" + "New.dwg" gives "C:\Sheets\New.dwg". Otherwise
		/// strPath is treated as a folder, so "C:\Sheets" gives "C:\Sheets\New.dwg". It returns ""
		/// for wildcards, invalid characters, a file name with no folder such as "Old.dwg", or an
		/// exception.
		/// </summary>
		private string AddFileNameToPath(string strPath, string FileName)
		{
			try
			{
				if (strPath.EndsWith(".DST") || strPath.EndsWith(".dst") || strPath.EndsWith(".DWG") || strPath.EndsWith(".dwg"))
				{
					if (strPath.Contains("*") || strPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
					{
						return string.Empty;
					}
					string directoryPath = string.Empty;
					directoryPath = Path.GetDirectoryName(strPath);
					if (string.IsNullOrEmpty(directoryPath))
					{
						return string.Empty;
					}
					strPath = directoryPath.EndsWith(@"\") ? directoryPath : (directoryPath + @"\");
					return strPath + FileName;
				}
				return (strPath.EndsWith(@"\") ? strPath : (strPath + @"\")) + FileName;
			}
			catch (System.Exception ex)
			{
				ClsLogError.TrackAutoChart(@"SSMPropEditor->AddFileNameToPath(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + @"END ");
			}
			return string.Empty;
		}
		/// <summary>
		/// For each selected node with image index 2 or 14, finds the clsFileNameInfo whose SheetID
		/// matches the node tag's UniqueId. It clears the Current field named by CallBy and the
		/// same field on PrevGridValue. "ExpectedPath" clears all six, and an unknown CallBy clears
		/// nothing.
		/// </summary>
		private void SetEmptyStringToSelectedSheet(string CallBy)
		{
			try
			{
				foreach (Node node in advTree1.SelectedNodes)
				{
					// The test is on advTree1.SelectedNode, not the loop node, so when the primary
					// selection is the first root node no node is cleared.
					if (advTree1.SelectedNode != advTree1.Nodes[0])
					{
						if (node.ImageIndex == 2 || node.ImageIndex == 14)
						{
							TreeTagItem tagItem1 = new TreeTagItem();
							foreach (clsFileNameInfo FileInfo in objFileNameInfo)
							{
								// A tag that is not a TreeTagItem throws here, and the catch below
								// ends processing of the remaining nodes.
								tagItem1 = (TreeTagItem)node.Tag;
								// Only the first matching file entry is changed, because every
								// branch breaks out of the inner loop.
								if (FileInfo.SheetID == tagItem1.UniqueId.ToString())
								{
									if (CallBy == "SpecialPath")
									{
										FileInfo.CurrentSpecialPath = string.Empty;
										PrevGridValue.SpecialPath = string.Empty;
										break;
									}
									if (CallBy == "LocalPath")
									{
										FileInfo.CurrentLocalPath = string.Empty;
										PrevGridValue.LocalPath = string.Empty;
										break;
									}
									if (CallBy == "UNCPath")
									{
										FileInfo.CurrentUNCPath = string.Empty;
										PrevGridValue.UNCPath = string.Empty;
										break;
									}
									if (CallBy == "FullPath")
									{
										FileInfo.CurrentFullPath = string.Empty;
										PrevGridValue.FullPath = string.Empty;
										break;
									}
									if (CallBy == "RelativePath")
									{
										FileInfo.CurrentRelativePath = string.Empty;
										PrevGridValue.RelativePath = string.Empty;
										break;
									}
									if (CallBy == "EnvironPath")
									{
										FileInfo.CurrentEnvironPath = string.Empty;
										PrevGridValue.EnvironPath = string.Empty;
										break;
									}
									if (CallBy == "ExpectedPath")
									{
										FileInfo.CurrentSpecialPath = string.Empty;
										PrevGridValue.SpecialPath = string.Empty;
										FileInfo.CurrentLocalPath = string.Empty;
										PrevGridValue.LocalPath = string.Empty;
										FileInfo.CurrentUNCPath = string.Empty;
										PrevGridValue.UNCPath = string.Empty;
										FileInfo.CurrentFullPath = string.Empty;
										PrevGridValue.FullPath = string.Empty;
										FileInfo.CurrentRelativePath = string.Empty;
										PrevGridValue.RelativePath = string.Empty;
										FileInfo.CurrentEnvironPath = string.Empty;
										PrevGridValue.EnvironPath = string.Empty;
										break;
									}
									break;
								}
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				ClsLogError.TrackAutoChart(@"SSMPropEditor->SetEmptyStringToSelectedSheet(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + @"END ");
			}
		}
		/// <summary>
		/// Stores the name of the grid that took focus in strSelectedGrid if it is one of seven
		/// known names; any other name leaves the previous value. A sender that is not a Control
		/// fails the cast, and the error is shown in a message box and logged.
		/// </summary>
		private void GridEnterEvent(object sender, EventArgs e)
		{
			try
			{
				Control SelectedGrid = (Control)sender;
				if (SelectedGrid.Name.Trim().ToString() == "gridControl1")
				{
					strSelectedGrid = "gridControl1";
				}
				if (SelectedGrid.Name.Trim().ToString() == "gridControl2")
				{
					strSelectedGrid = "gridControl2";
				}
				if (SelectedGrid.Name.Trim().ToString() == "gridSheetSetCustomProp")
				{
					strSelectedGrid = "gridSheetSetCustomProp";
				}
				if (SelectedGrid.Name.Trim().ToString() == "gridSheetCreation")
				{
					strSelectedGrid = "gridSheetCreation";
				}
				if (SelectedGrid.Name.Trim().ToString() == "gridSheetCustomProp")
				{
					strSelectedGrid = "gridSheetCustomProp";
				}
				if (SelectedGrid.Name.Trim().ToString() == "gridProjectControl")
				{
					strSelectedGrid = "gridProjectControl";
				}
				if (SelectedGrid.Name.Trim().ToString() == "gridSheetSetProp")
				{
					strSelectedGrid = "gridSheetSetProp";
				}
			}
			catch (System.Exception ex)
			{
				MessageBoxEx.Show("Error Occured:GridEnterEvent():" + ex.ToString());
				ClsLogError.TrackAutoChart(@"SSMPropEditor->GridEnterEvent(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + @"END ");
			}
		}
		#endregion
	}
}
