/*
 * Prepares the sheet set property editor window when it loads and handles a few of its commands.
 * The load handler restores per-user settings from the current user's registry in a fixed order.
 * It starts with the quick access toolbar and the colour style and tint, then window and panel
 * sizes and option flags. Last come the recent-file buttons, grid styling, a file named on the
 * command line and a one-time first-run dialog. An exception not caught by an inner handler is
 * shown and logged, and the remaining load steps are skipped. The update check compares the
 * running version with a downloaded version string and remembers the last version it announced.
 * RestoreLayoutName writes a saved earlier layout name back into the loaded sheet set XML and
 * mirrors it on the property grid.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Xceed.Grid;
using Xceed.Grid.Editors;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using AutoCADAutomation.All_Classes;
using System.Media;
using System.Xml.Linq;
using DevComponents.DotNetBar.Metro;

using System.Resources;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        /// <summary>
        /// Runs the whole start-up sequence inside one try, so the first failing step (for example
        /// a missing registry value whose ToString is called) stops every later step.
        /// </summary>
        private void SSMPropEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // Records whether the console engine is present, as reported by
                // IsAutoCADInstalled, in a flag kept on the form.
                if (IsAutoCADInstalled())
                {
                    bIsAcCoreConsoleExist = true;
                }
                else
                {
                    bIsAcCoreConsoleExist = false;
                }
                // Holds the nine recent-file buttons in display order, so later code can treat
                // them as an indexed set.
                buttons = new[] { btnRecent1, btnRecent2, btnRecent3, btnRecent4, btnRecent5, btnRecent6, btnRecent7, btnRecent8, btnRecent9 };

                // The Exit and Options toolbar items are built here in code and wired to the same
                // handlers as the side menu entries.
                btnExitQAT = new ButtonItem();
                btnExitQAT.Name = "btnExitQAT";
                btnExitQAT.Symbol = "\uF057";
                btnExitQAT.SymbolSize = 13.0F;
                btnExitQAT.Text = "&" + m_ResourceManager.GetString("Exit");
                btnExitQAT.Click += new EventHandler(this.sideNavExit_Click);

                btnOptionsQAT = new ButtonItem();
                btnOptionsQAT.Name = "btnOptionsQAT";
                btnOptionsQAT.Symbol = "\uF013";
                btnOptionsQAT.SymbolSize = 13.0F;
                btnOptionsQAT.Text = "&" + m_ResourceManager.GetString("Options");
                btnOptionsQAT.Click += new EventHandler(this.sideNavOptions_Click);

                // Registers six commands as frequent quick access toolbar commands. Four of them
                // come from the designer and two were built just above.
                this.ribbonControlSSM.QatFrequentCommands.Add(btnOpenQAT);
                this.ribbonControlSSM.QatFrequentCommands.Add(btnApplyQAT);
                this.ribbonControlSSM.QatFrequentCommands.Add(btnSaveQAT);
                this.ribbonControlSSM.QatFrequentCommands.Add(btnExitQAT);
                this.ribbonControlSSM.QatFrequentCommands.Add(btnOptionsQAT);
                this.ribbonControlSSM.QatFrequentCommands.Add(btnHelp);

                // The check-out root path is read only when the key exists; otherwise the field
                // keeps whatever value it already had.
                RegistryKey rkVaultCheckOutPathKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\Vault");
                if (rkVaultCheckOutPathKey != null)
                {
                    strVaultCheckOutRootPath = rkVaultCheckOutPathKey.GetValue("strWorkingFilePath").ToString();
                }

                // A saved toolbar layout string is applied only when it is non-empty. Any error
                // while reading or applying it is swallowed, so a bad layout never stops the load.
                RegistryKey rkRibbonQat = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RibbonQATSSM");
                if (rkRibbonQat != null)
                {
                    try
                    {
                        string strRibbonPadCSLayout = rkRibbonQat.GetValue("RibbonPadCSLayout", "").ToString();
                        if (strRibbonPadCSLayout != "" && strRibbonPadCSLayout != null)
                        {
                            this.ribbonControlSSM.QatLayout = strRibbonPadCSLayout;
                        }
                    }
                    catch { }
                }

                RegistryKey rkFormBackcolor = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\FormBackColor2");
                RegistryKey rkFormBackcolorClr = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\FormBackColor2");
                // With a saved style key the stored style name is restored; without the key the
                // else branch below applies the Metro defaults.
                if (rkFormBackcolor != null)
                {
                    // A custom colour picked before any style leaves no style name; Metro is the
                    // style of a start with no key.
                    this.strFormBackColor = rkFormBackcolor.GetValue("strFormBackColor", "Metro").ToString();

                    // Ticks the style button that matches the stored name. A name not in this list
                    // ticks none, but it is still parsed below.
                    if (this.strFormBackColor == "Metro")
                    {
                        buttonStyleMetro.Checked = true;
                    }
                    else if (this.strFormBackColor == "Office2010Blue")
                    {
                        buttonStyleOffice2010Blue.Checked = true;
                    }
                    else if (this.strFormBackColor == "Office2010Silver")
                    {
                        buttonStyleOffice2010Silver.Checked = true;
                    }
                    else if (this.strFormBackColor == "Office2010Black")
                    {
                        buttonStyleOffice2010Black.Checked = true;
                    }
                    else if (this.strFormBackColor == "Windows7Blue")
                    {
                        buttonWindows7.Checked = true;
                    }
                    else if (this.strFormBackColor == "Office2007Black")
                    {
                        btnStyle2007Black.Checked = true;
                    }
                    else if (this.strFormBackColor == "Office2007Blue")
                    {
                        btnStyle2007Blue.Checked = true;
                    }
                    else if (this.strFormBackColor == "Office2007Silver")
                    {
                        btnStyle2007Silver.Checked = true;
                    }
                    else if (this.strFormBackColor == "VisualStudio2012Light")
                    {
                        btnStyle2012Light.Checked = true;
                    }

                    // Clears the custom colour picker. bColorPickerNotTrigger is raised around the
                    // assignment so that any handler reading it can tell the change came from this
                    // code.
                    this.colorPickerCustom.Checked = false;
                    bColorPickerNotTrigger = true;
                    colorPickerCustom.SelectedColor = System.Drawing.Color.Empty;
                    bColorPickerNotTrigger = false;

                    // The stored name must be an exact member name of eStyle; an unknown name
                    // makes Enum.Parse throw, which lands in the outer catch.
                    DevComponents.DotNetBar.eStyle eChosenStyle = (DevComponents.DotNetBar.eStyle)Enum.Parse(typeof(DevComponents.DotNetBar.eStyle), this.strFormBackColor);
                    // Metro shows the start button and ribbon tab captions in upper case, a fixed
                    // 9.25 pt Segoe UI strip font and the dark blue Metro colour set.
                    if (eChosenStyle == DevComponents.DotNetBar.eStyle.Metro)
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
                        StyleManager.Style = DevComponents.DotNetBar.eStyle.Metro;
                    }
                    else
                    {
                        // When moving away from Metro, the upper-case captions and the custom
                        // strip font are undone first. This returns the captions to title case
                        // before the new style is applied.
                        if (StyleManager.Style == DevComponents.DotNetBar.eStyle.Metro)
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
                        // The backstage view is turned off for the four Office 2007 styles and on
                        // for every other non-Metro style.
                        if (eChosenStyle == DevComponents.DotNetBar.eStyle.Office2007Black ||
                            eChosenStyle == DevComponents.DotNetBar.eStyle.Office2007Blue ||
                            eChosenStyle == DevComponents.DotNetBar.eStyle.Office2007Silver ||
                            eChosenStyle == DevComponents.DotNetBar.eStyle.Office2007VistaGlass)
                        {
                            this.office2007StartButton1.BackstageTabEnabled = false;
                        }
                        else
                        {
                            this.office2007StartButton1.BackstageTabEnabled = true;
                        }
                    }

                    // When bColorChanged is false or missing, the stored custom ARGB colour is
                    // applied. Under Metro it becomes the base colour of a white-canvas colour
                    // set; under other styles it becomes the tint. The picker is then set to that
                    // colour and ticked.
                    if (!Convert.ToBoolean(rkFormBackcolor.GetValue("bColorChanged")))
                    {
                        Color clrFormBackColor = Color.FromArgb(Convert.ToInt32(rkFormBackcolorClr.GetValue("strFormCustomColor")));
                        if (StyleManager.Style == DevComponents.DotNetBar.eStyle.Metro)
                        {
                            StyleManager.MetroColorGeneratorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(Color.White, clrFormBackColor);
                        }
                        else
                        {
                            StyleManager.ColorTint = clrFormBackColor;
                        }
                        bColorPickerNotTrigger = true;
                        colorPickerCustom.SelectedColor = clrFormBackColor;
                        bColorPickerNotTrigger = false;
                        this.colorPickerCustom.Checked = true;
                    }
                }
                else
                {
                    // With no saved style key the form starts in Metro with the same captions,
                    // font and colour set as the Metro branch above.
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
                    StyleManager.Style = DevComponents.DotNetBar.eStyle.Metro;
                }
                // Selects the first visible tab after the caption and style changes above.
                this.ribbonControlSSM.SelectFirstVisibleRibbonTab();

                RegistryKey rkMaximizedKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\WindowState");
                RegistryKey rkWindowSizeKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\WindowSize");
                RegistryKey rkWindowAlignmentKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\WindowAlignments");
                RegistryKey rkTreeSizeKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\TreeSize");
                RegistryKey rkUseShowPropertiesKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\UseShowProperties");
                RegistryKey rkChkShowCopyCheckboxes = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\ShowCopyCheckboxes");
                RegistryKey rkChktooltips = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\ToolTips");
                RegistryKey rkTABMovement = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\TABMovement");
                RegistryKey rkFileMenuResize = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\FileMenuResize");

                // strMaximized holds "Maximize", "Normal" or "Minimize"; any other value leaves
                // the window state and the sizes untouched.
                string strMaximizedValue = string.Empty;
                if (rkMaximizedKey != null)
                {
                    strMaximizedValue = rkMaximizedKey.GetValue("strMaximized").ToString();
                    if (strMaximizedValue == "Maximize")
                    {
                        if (rkTreeSizeKey != null)
                        {
                            Int32 iTreeWidth = Convert.ToInt32(rkTreeSizeKey.GetValue("iTreeWidth").ToString());
                            Int32 iTreeTreeHeight = Convert.ToInt32(rkTreeSizeKey.GetValue("iTreeTreeHeight").ToString());
                            // The group box is kept 6 px wider and 21 px taller than the tree it
                            // holds; a saved tree of 250 x 600 gives a group of 256 x 621.
                            this.grpLeft.Size = new System.Drawing.Size(iTreeWidth + 6, iTreeTreeHeight + 21);
                            this.advTree1.Size = new System.Drawing.Size(iTreeWidth, iTreeTreeHeight);
                        }
                        this.WindowState = FormWindowState.Maximized;
                    }
                    // This test is separate from the "Maximize" one above, so a maximized start
                    // does not also take the "Normal" branch.
                    if (strMaximizedValue == "Normal")
                    {
                        // Only a normal window gets its saved size and position back; maximized
                        // and minimized starts keep the designer size.
                        if (rkWindowSizeKey != null)
                        {
                            Int32 width = Convert.ToInt32(rkWindowSizeKey.GetValue("iWidth").ToString());
                            Int32 length = Convert.ToInt32(rkWindowSizeKey.GetValue("iHeight").ToString());
                            this.Size = new System.Drawing.Size(width, length);
                        }

                        if (rkWindowAlignmentKey != null)
                        {
                            Int32 left = Convert.ToInt32(rkWindowAlignmentKey.GetValue("iLeft").ToString());
                            Int32 top = Convert.ToInt32(rkWindowAlignmentKey.GetValue("iTop").ToString());
                            this.Location = new System.Drawing.Point(left, top);
                        }

                        if (rkTreeSizeKey != null)
                        {
                            Int32 iTreeWidth = Convert.ToInt32(rkTreeSizeKey.GetValue("iTreeWidth").ToString());
                            Int32 iTreeTreeHeight = Convert.ToInt32(rkTreeSizeKey.GetValue("iTreeTreeHeight").ToString());
                            this.grpLeft.Size = new System.Drawing.Size(iTreeWidth + 6, iTreeTreeHeight + 21);
                            this.advTree1.Size = new System.Drawing.Size(iTreeWidth, iTreeTreeHeight);
                        }
                        this.WindowState = FormWindowState.Normal;
                    }
                    else if (strMaximizedValue == "Minimize")
                    {
                        this.WindowState = FormWindowState.Minimized;
                        if (rkTreeSizeKey != null)
                        {
                            Int32 iTreeWidth = Convert.ToInt32(rkTreeSizeKey.GetValue("iTreeWidth").ToString());
                            Int32 iTreeTreeHeight = Convert.ToInt32(rkTreeSizeKey.GetValue("iTreeTreeHeight").ToString());
                            this.grpLeft.Size = new System.Drawing.Size(iTreeWidth + 6, iTreeTreeHeight + 21);
                            this.advTree1.Size = new System.Drawing.Size(iTreeWidth, iTreeTreeHeight);
                        }
                    }
                }
                else
                {
                    // Without a saved window state the form opens normal, with only the tree size
                    // restored.
                    if (rkTreeSizeKey != null)
                    {
                        Int32 iTreeWidth = Convert.ToInt32(rkTreeSizeKey.GetValue("iTreeWidth").ToString());
                        Int32 iTreeTreeHeight = Convert.ToInt32(rkTreeSizeKey.GetValue("iTreeTreeHeight").ToString());
                        this.grpLeft.Size = new System.Drawing.Size(iTreeWidth + 6, iTreeTreeHeight + 21);
                        this.advTree1.Size = new System.Drawing.Size(iTreeWidth, iTreeTreeHeight);
                    }
                    this.WindowState = FormWindowState.Normal;
                }

                // Uses the saved side menu size when one exists; otherwise a layout pass runs
                // first so that PreferredSize reflects the current contents before its height is
                // taken.
                if (rkFileMenuResize != null)
                {
                    var _FileMenuSizeWidth = Convert.ToInt32(rkFileMenuResize.GetValue("FileMenuSizeWidth").ToString());
                    var _FileMenuSizeHeight = Convert.ToInt32(rkFileMenuResize.GetValue("FileMenuSizeHeight").ToString());
                    this.sideNav1.Size = new System.Drawing.Size(_FileMenuSizeWidth, _FileMenuSizeHeight);
                }
                else
                {
                    this.sideNav1.PerformLayout();
                    this.sideNav1.Height = this.sideNav1.PreferredSize.Height;
                }

                // A missing key or a missing value both leave the copy checkboxes off.
                if (rkChkShowCopyCheckboxes != null)
                {
                    this.chkShowCopyCheckboxes.Checked = Convert.ToBoolean(rkChkShowCopyCheckboxes.GetValue("blnChkShowCopyCheckboxes"));
                }
                else
                {
                    this.chkShowCopyCheckboxes.Checked = false;
                }

                if (rkTABMovement != null)
                {
                    bTABMovement = Convert.ToBoolean(rkTABMovement.GetValue("bTABMovement"));
                }
                else
                {
                    bTABMovement = false;
                }

                // Tooltips default to "yes". Only "yes" and "no" change the tooltip component; any
                // other stored text leaves it as the designer set it.
                if (rkChktooltips != null)
                {
                    this.strShowTooltips = rkChktooltips.GetValue("strShowTooltips").ToString();
                }
                else
                {
                    this.strShowTooltips = "yes";
                }

                if (strShowTooltips == "yes")
                {
                    this.superTooltipSSM2.Enabled = true;
                }
                else if (strShowTooltips == "no")
                {
                    this.superTooltipSSM2.Enabled = false;
                }

                RegistryKey rkeTooltipKeyStatus = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor");

                // The tree tooltip flag defaults to true when the main key or the value is
                // missing. RefreshTreeViewTooltips runs after the flag is settled so it can use
                // the final value.
                if (rkeTooltipKeyStatus != null && rkeTooltipKeyStatus.GetValue("bShowSheetSetTreeTooltip") != null)
                {
                    bShowSheetSetTreeTooltip = Convert.ToBoolean(rkeTooltipKeyStatus.GetValue("bShowSheetSetTreeTooltip", true).ToString());
                }
                else
                {
                    bShowSheetSetTreeTooltip = true;
                }

                 RefreshTreeViewTooltips();

                #region assign length values to recent open 9 buttons

                AssigningValuesToRecentOpenFileBtn();

                #endregion assign length values to recent open 9 buttons

                DisableEmptyRecButtons();

                // The copy and paste property buttons follow the copy-checkbox option only when
                // strdstPath is non-empty; otherwise they keep their current state.
                if (!string.IsNullOrEmpty(strdstPath))
                {
                    btnCopyProperties.Enabled = chkShowCopyCheckboxes.Checked;
                    btnPasteProperties.Enabled = chkShowCopyCheckboxes.Checked;
                }
                // Lock/unlock, find and paste-date start disabled.
                btnLockUnLock.Enabled = false;
                btnFind.Enabled = false;
                btnPastedate.Enabled = false;

                // Applies the shared grid style to all eight grids before the property grid style
                // and the per-grid editor settings.
                XceedGridContainer.SetGridStyle(this.gridSheetSetProp);
                XceedGridContainer.SetGridStyle(this.gridProjectControl);
                XceedGridContainer.SetGridStyle(this.gridSheetCustomProp);
                XceedGridContainer.SetGridStyle(this.gridSheetCreation);
                XceedGridContainer.SetGridStyle(this.gridSheetSetCustomProp);
                XceedGridContainer.SetGridStyle(this.gridSubsetProperties);
                XceedGridContainer.SetGridStyle(this.gridControl1);
                XceedGridContainer.SetGridStyle(this.gridControl2);

                PropertyGridStyle();

                // On each grid an editor opens with a single click and is shown only on the
                // focused cell.
                this.gridControl1.CellEditorDisplayConditions = Xceed.Grid.CellEditorDisplayConditions.CheckedFocusedCell;
                gridControl1.SingleClickEdit = true;

                this.gridControl2.CellEditorDisplayConditions = Xceed.Grid.CellEditorDisplayConditions.CheckedFocusedCell;
                gridControl2.SingleClickEdit = true;

                this.gridSheetSetProp.CellEditorDisplayConditions = Xceed.Grid.CellEditorDisplayConditions.CheckedFocusedCell;
                gridSheetSetProp.SingleClickEdit = true;

                this.gridProjectControl.CellEditorDisplayConditions = Xceed.Grid.CellEditorDisplayConditions.CheckedFocusedCell;
                gridProjectControl.SingleClickEdit = true;

                this.gridSheetCustomProp.CellEditorDisplayConditions = Xceed.Grid.CellEditorDisplayConditions.CheckedFocusedCell;
                gridSheetCustomProp.SingleClickEdit = true;

                this.gridSheetCreation.CellEditorDisplayConditions = Xceed.Grid.CellEditorDisplayConditions.CheckedFocusedCell;
                gridSheetCreation.SingleClickEdit = true;

                this.gridSubsetProperties.CellEditorDisplayConditions = Xceed.Grid.CellEditorDisplayConditions.CheckedFocusedCell;
                gridSubsetProperties.SingleClickEdit = true;

                this.gridSheetSetCustomProp.CellEditorDisplayConditions = Xceed.Grid.CellEditorDisplayConditions.CheckedFocusedCell;
                gridSheetSetCustomProp.SingleClickEdit = true;

                // Sets the extra margin from the screen DPI: 23 at 96 DPI or below, 46 above it.
                // The Graphics object is only needed for the reading and is disposed at once.
                Graphics g = this.CreateGraphics();
                this.extramargin = 23; // 96 DPI    OR A FONT USED BY THE CONTROL ITSELF
                if (g.DpiX > 96)
                    this.extramargin = 46;  // 150 DPI  OR A FONT USED BY THE CONTROL ITSELF
                g.Dispose();

                // A command-line argument is loaded only when it names an existing file. A load
                // error here is shown in a message box, but the rest of start-up still runs.
                if (!Program.argument.Trim().Equals(string.Empty))
                {
                    try
                    {
                        if (System.IO.File.Exists(Program.argument))
                        {
                            strBrowsedFiledPath = Program.argument;

                            LoadFile(true, sender, e);
                            // The window title is built from the product name and the path that
                            // was just loaded.
                            this.Text = TitleHelper.GetFormattedTitle(m_ResourceManager.GetString("SSMPropEditor"), strBrowsedFiledPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        DevComponents.DotNetBar.MessageBoxEx.Show(ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }

                // GetValue yields the default "0" when the value is missing and null when the key
                // is missing; both count as a first run.
                object objFirstRun = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\FENROTOR World\\SSMPropEditor", "FirstRun", "0");
                if (objFirstRun == null || objFirstRun.ToString() != "1")
                {
                    // FirstRun is set to 1 before the dialog opens, so the dialog is not shown
                    // again even if it is closed abruptly.
                    Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\FENROTOR World\\SSMPropEditor", "FirstRun", 1, RegistryValueKind.DWord);
                    frmEmail frmFirstRunEmail = new frmEmail();
                    frmFirstRunEmail.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured:SSMPropEditor_Load():" + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->SSMPropEditor_Load(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        private void buttonCheckForUpdate_Click(object sender, EventArgs e)
        {
            CheckVersion(false);
        }

        /// <summary>
        /// When silent is false, the user always sees a result, including errors. When silent is
        /// true, only a version not yet announced produces a prompt, and errors are hidden.
        /// </summary>
        private void CheckVersion(bool silent)
        {
            try
            {
                string strLastChecked = (string)Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\FENROTOR World\\SSMPropEditor", "LastVersionChecked", "1.0.0.0");
                WebClient client = new WebClient();
                client.Proxy = WebRequest.DefaultWebProxy;
                string strLatest = client.DownloadString("https://downloads.example/download/ssmpropeditorversion.txt");
                // The running version comes from the product version of the application.
                Version aCurrent = new Version(System.Windows.Forms.Application.ProductVersion);

                string strCurrent = aCurrent.ToString();

                // If we have X.Y.Z.0 then return X.Y.Z
                if (strCurrent.Split('.').Length == 4 && strCurrent.Split('.')[3] == "0")
                {
                    strCurrent = strCurrent.TrimEnd('0').TrimEnd('.');
                }
                if (strLatest.Split('.').Length == 4 && strLatest.Split('.')[3] == "0")
                {
                    strLatest = strLatest.TrimEnd('0').TrimEnd('.');
                }

                // An update is offered only when the running version is lower than the downloaded
                // one.
                if (aCurrent.CompareTo(new Version(strLatest)) < 0)
                {
                    Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\FENROTOR World\\SSMPropEditor", "LastVersionChecked", strLatest, RegistryValueKind.String);
                    if (!(silent) || (silent && new Version(strLastChecked).CompareTo(new Version(strLatest)) < 0))
                    {
                        if (DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("VersionNewer") + "\r\n" + m_ResourceManager.GetString("VersionThis") + ": " + strCurrent + "\r\n" + m_ResourceManager.GetString("VersionLatest") + ": " + strLatest + "\r\n" + m_ResourceManager.GetString("VersionVisit"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // A Yes answer opens the download page in the default handler for web
                            // addresses.
                            System.Diagnostics.Process.Start("https://downloads.example/ssmpropeditor");
                        }
                        // Returns after the prompt so the "no update needed" message below is not
                        // also shown.
                        return;
                    }
                }
                // Reached when no update exists, or when a silent check finds an update that was
                // already announced; only a non-silent check reports it.
                if (!(silent))
                {
                    DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("VersionNoNeed") + "\r\n" + m_ResourceManager.GetString("VersionThis") + ": " + strCurrent + "\r\n" + m_ResourceManager.GetString("VersionLatest") + ": " + strLatest, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // In silent mode a network or parse error is dropped without a message or a log
                // entry.
                if (!(silent))
                {
                    DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("Error") + ": " + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DevComponents.DotNetBar.MessageBoxEx.Show("Error occured:buttonCheckForUpdate_Click()->" + ex.ToString());
                    ClsLogError.TrackAutoChart("SSMPropEditor->buttonCheckForUpdate_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                }
            }
        }

        private void sideNavActivateLicense_Click(object sender, EventArgs e)
        {
            // Hides the side menu before starting license activation.
            this.sideNav1.Visible = false;
            ActivateLicense();
        }

        private void sideNavExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Finds every AcSmSheet element whose trimmed ID equals lytObj.SheetID and, inside its
        /// AcSmAcDbLayoutReference children, replaces the text of each non-blank Name property with
        /// lytObj.strOldLytName.
        /// </summary>
        private void RestoreLayoutName(ClsLayoutInfo lytObj)
        {
            try
            {
                foreach (XmlNode xnode in Doc.SelectNodes(".//AcSmSheet"))
                {
                    // An AcSmSheet without an ID attribute throws here; the catch below reports it
                    // and the remaining sheets are not visited.
                    if (xnode.Attributes["ID"].Value.ToString().Trim() == lytObj.SheetID)
                    {
                        foreach (XmlNode xchildnode in xnode)
                        {
                            if (xchildnode.Name == "AcSmAcDbLayoutReference")
                            {
                                for (int i = xchildnode.ChildNodes.Count - 1; i >= 0; i--)
                                {
                                    XmlNode node1 = xchildnode.ChildNodes[i];
                                    // Blank Name properties are left alone, so a layout reference
                                    // with no name is not given one.
                                    if (!(node1.InnerText.Trim().Equals(string.Empty)))
                                    {
                                        if (node1.Name == "AcSmProp" && node1.Attributes["propname"].Value == "Name")
                                        {
                                            string old_Layout_Name = node1.InnerText;
                                            node1.InnerText = lytObj.strOldLytName;

                                            string strLayoutName = m_ResourceManager.GetString("FileLayoutName");
                                            // The grid shows the saved name only when the layout
                                            // name row holds one value; an empty value or the
                                            // "varies" marker, as shown when several items differ,
                                            // leaves the grid unchanged.
                                            string strLayoutNameValue = GetPropertyValue(strLayoutName);
                                            if (!(string.IsNullOrEmpty(strLayoutNameValue)) && strLayoutNameValue != m_ResourceManager.GetString("varies"))
                                            {
                                                SetPropertyValueOnGrid(m_ResourceManager.GetString("FileLayoutName"), lytObj.strOldLytName);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error occured: RestoreLayoutName() ->" + ex.ToString());
                ClsLogError.TrackAutoChart("SSMPropEditor->RestoreLayoutName(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
    }
}
