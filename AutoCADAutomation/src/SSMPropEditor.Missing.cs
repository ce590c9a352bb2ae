using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace AutoCADAutomation
{
    /// <summary>
    /// Methods the pieces call that no piece holds: the cloud test of a sheet set, the relative
    /// path builder, the drawing preview switches and the theme command.
    /// </summary>
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region Cloud sheet sets

        /// <summary>
        /// True when the .dst lies in a folder that a cloud service keeps in step with this
        /// machine: the Desktop Connector workspace (%USERPROFILE%\DC, which holds the Autodesk
        /// Docs projects) or the user's OneDrive folder. Such files are locked and unlocked
        /// through LaunchDSTTool.
        /// </summary>
        private bool isDSTFromCloud(string dstPath)
        {
            if (string.IsNullOrWhiteSpace(dstPath))
            {
                return false;
            }
            try
            {
                string fullPath = Path.GetFullPath(dstPath);
                List<string> roots = new List<string>();
                string userProfile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                if (!string.IsNullOrEmpty(userProfile))
                {
                    roots.Add(Path.Combine(userProfile, "DC"));
                }
                foreach (string variable in new[] { "OneDrive", "OneDriveCommercial", "OneDriveConsumer" })
                {
                    string folder = Environment.GetEnvironmentVariable(variable);
                    if (!string.IsNullOrWhiteSpace(folder))
                    {
                        roots.Add(folder);
                    }
                }
                foreach (string root in roots)
                {
                    string rootPath = Path.GetFullPath(root).TrimEnd('\\', '/');
                    if (fullPath.Length > rootPath.Length
                        && fullPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase)
                        && (fullPath[rootPath.Length] == '\\' || fullPath[rootPath.Length] == '/'))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        #endregion Cloud sheet sets

        #region Relative paths

        private const int FILE_ATTRIBUTE_NORMAL = 0x00000080;

        /// <summary>
        /// Builds in pszPath the path of pszTo relative to pszFrom, the way the Windows shell call
        /// of the same name does: ".\sub\a.dwg" below the folder, "..\x\a.dwg" beside it. A
        /// pszFrom without FILE_ATTRIBUTE_DIRECTORY names a file, so its folder is used (for
        /// "C:\a\" that is "C:\a"). Returns nonzero on success and 0, with pszPath emptied, when
        /// the two paths do not share a root (another drive or server).
        /// </summary>
        private static int PathRelativePathTo(StringBuilder pszPath, string pszFrom, int dwAttrFrom, string pszTo, int dwAttrTo)
        {
            pszPath.Length = 0;
            if (string.IsNullOrEmpty(pszFrom) || string.IsNullOrEmpty(pszTo))
            {
                return 0;
            }
            char[] separators = new[] { '\\', '/' };
            List<string> from = new List<string>(pszFrom.Split(separators));
            List<string> to = new List<string>(pszTo.Split(separators));

            // A file's own name is not part of the folder to start from.
            if ((dwAttrFrom & FILE_ATTRIBUTE_DIRECTORY) == 0 || from[from.Count - 1].Length == 0)
            {
                from.RemoveAt(from.Count - 1);
            }

            // The root is the drive ("C:"), the leading empty part of "/x", or "\\server\share".
            int rootParts = 1;
            if (pszFrom.StartsWith(@"\\") || pszFrom.StartsWith("//"))
            {
                rootParts = 4;
            }

            int common = 0;
            while (common < from.Count && common < to.Count
                && string.Equals(from[common], to[common], StringComparison.OrdinalIgnoreCase))
            {
                common++;
            }
            if (common < rootParts)
            {
                return 0;
            }

            StringBuilder relative = new StringBuilder();
            int up = from.Count - common;
            if (up == 0)
            {
                relative.Append(@".\");
            }
            for (int i = 0; i < up; i++)
            {
                relative.Append(@"..\");
            }
            relative.Append(string.Join(@"\", to.GetRange(common, to.Count - common)));
            pszPath.Append(relative.ToString());
            return 1;
        }

        #endregion Relative paths

        #region Drawing preview

        /// <summary>
        /// A preview is shown for a sheet node (image 2, or 14 when its drawing is missing) while
        /// the drawing preview is switched on in the settings.
        /// </summary>
        private bool ShouldShowPreview(Node node)
        {
            if (node == null || frmSettings == null || !frmSettings.bViewDrawingPreview)
            {
                return false;
            }
            return node.ImageIndex == 2 || node.ImageIndex == 14;
        }

        /// <summary>
        /// Shows or hides the preview pane under the tree; a hidden pane keeps no picture.
        /// </summary>
        private void ApplyPreviewPaneVisibility(bool bVisible)
        {
            previewPanel.Visible = bVisible;
            if (!bVisible)
            {
                picturePreview.Image = null;
            }
        }

        /// <summary>
        /// Loads the preview of the one selected sheet again, or clears it.
        /// </summary>
        private void RefreshPreviewForCurrentSelection()
        {
            try
            {
                if (advTree1.SelectedNodes.Count == 1 && ShouldShowPreview(advTree1.SelectedNode))
                {
                    UpdatePreviewForNode(advTree1.SelectedNode);
                }
                else
                {
                    picturePreview.Image = null;
                }
            }
            catch (Exception ex)
            {
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->RefreshPreviewForCurrentSelection(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        #endregion Drawing preview

        #region Theme

        /// <summary>
        /// The style buttons of the ribbon share themeCommand. The clicked button names the style
        /// (the same names Load reads back from FormBackColor2\strFormBackColor); the style is
        /// applied as Load applies it and saved with the custom colour switched off.
        /// </summary>
        private void themeCommand_Executed(object sender, EventArgs e)
        {
            try
            {
                string strStyle = string.Empty;
                if (sender == buttonStyleMetro) strStyle = "Metro";
                else if (sender == buttonStyleOffice2010Blue) strStyle = "Office2010Blue";
                else if (sender == buttonStyleOffice2010Silver) strStyle = "Office2010Silver";
                else if (sender == buttonStyleOffice2010Black) strStyle = "Office2010Black";
                else if (sender == buttonWindows7) strStyle = "Windows7Blue";
                else if (sender == btnStyle2007Black) strStyle = "Office2007Black";
                else if (sender == btnStyle2007Blue) strStyle = "Office2007Blue";
                else if (sender == btnStyle2007Silver) strStyle = "Office2007Silver";
                else if (sender == btnStyle2012Light) strStyle = "VisualStudio2012Light";
                if (strStyle == string.Empty)
                {
                    return;
                }

                eStyle eChosenStyle = (eStyle)Enum.Parse(typeof(eStyle), strStyle);
                if (eChosenStyle == eStyle.Metro)
                {
                    this.office2007StartButton1.Text = this.office2007StartButton1.Text.ToUpper();
                    foreach (BaseItem tl in this.RibbonControl.Items)
                    {
                        RibbonTabItem rtabitem = tl as RibbonTabItem;
                        if (rtabitem != null)
                        {
                            rtabitem.Text = rtabitem.Text.ToUpper();
                        }
                    }
                    this.office2007StartButton1.BackstageTabEnabled = true;
                    this.ribbonControlSSM.RibbonStripFont = new Font("Segoe UI", 9.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    StyleManager.MetroColorGeneratorParameters = DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters.DarkBlue;
                    StyleManager.Style = eStyle.Metro;
                }
                else
                {
                    if (StyleManager.Style == eStyle.Metro)
                    {
                        this.ribbonControlSSM.RibbonStripFont = null;
                        this.office2007StartButton1.Text = ToTitleCase(this.office2007StartButton1.Text);
                        foreach (BaseItem tl in this.RibbonControl.Items)
                        {
                            RibbonTabItem rtabitem = tl as RibbonTabItem;
                            if (rtabitem != null)
                            {
                                rtabitem.Text = ToTitleCase(rtabitem.Text);
                            }
                        }
                    }
                    StyleManager.ChangeStyle(eChosenStyle, Color.Empty);
                    this.office2007StartButton1.BackstageTabEnabled =
                        !(eChosenStyle == eStyle.Office2007Black || eChosenStyle == eStyle.Office2007Blue ||
                          eChosenStyle == eStyle.Office2007Silver || eChosenStyle == eStyle.Office2007VistaGlass);
                }

                // A chosen style replaces any custom colour.
                bColorPickerNotTrigger = true;
                colorPickerCustom.SelectedColor = Color.Empty;
                bColorPickerNotTrigger = false;
                colorPickerCustom.Checked = false;
                clsSaveSettingsToRegistry.SetFormBackColor(strStyle, true);
            }
            catch (Exception ex)
            {
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->themeCommand_Executed(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        #endregion Theme
    }
}
