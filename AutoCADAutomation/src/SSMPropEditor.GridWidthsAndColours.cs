/*
 * Event handlers for the sheet-set property editor form. They open a reusable find/replace dialog,
 * check or uncheck every box in the current grid, and build tooltips for the recent-file buttons
 * from paths stored in the registry. They also preview and apply a custom colour theme, record
 * which grid last held focus, and keep grid layouts fitted. The width handlers stretch the column
 * at visible index 1 to fill the space left over, and can save every column width to the
 * current-user registry as a comma list. AssignGridWidth reads that list back for three-column
 * grids. Each width handler detaches its own WidthChanged subscription before assigning widths and
 * reattaches it afterwards, so its own width changes do not call it again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.IO;
using System.Drawing.Imaging;
using DevComponents.AdvTree;
using Microsoft.Win32;
using System.Linq;
using System.Text;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Collections;
using System.Resources;
using AutoCADAutomation.All_Classes;
namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Updated Events
        /// <summary>
        /// Keeps a single find/replace dialog in frmFindAndReplace. The first click creates it,
        /// wires CalEvents, refills the remembered find and replace text, and enables the action
        /// buttons. Later clicks only show that same instance again, so its text, button states and
        /// subscription are left as they were.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                if (frmFindAndReplace != null)
                {
                    frmFindAndReplace.Show(this);
                }
                else
                {
                    // These two fields are reset only when a new dialog is created. Showing an
                    // existing dialog again keeps their previous values.
                    gridName = string.Empty;
                    gRowIndex = 0;
                    frmFindAndReplace = new frmFindReplace();

                    // The handler is attached once, at creation. Reusing the instance on later
                    // clicks means a second subscription is never added.
                    frmFindAndReplace.CalEvents += new EventHandler(frmFindAndReplace_CalEvents);
                    frmFindAndReplace.Show(this);
                    // The text is filled after Show. The check below reads it back, so remembered
                    // find text of "   " trims to empty and all three buttons are disabled.
                    frmFindAndReplace.txtFindWhat.Text = strFindKeyMemory;
                    frmFindAndReplace.txtReplaceWith.Text = strReplaceKeyMemory;
                    if (string.IsNullOrEmpty(Convert.ToString(frmFindAndReplace.txtFindWhat.Text.Trim())))
                    {
                        frmFindAndReplace.btnFindNext.Enabled = false;
                        frmFindAndReplace.btnReplace.Enabled = false;
                        frmFindAndReplace.btnReplaceAll.Enabled = false;
                    }
                    else
                    {
                        frmFindAndReplace.btnFindNext.Enabled = true;
                        frmFindAndReplace.btnReplace.Enabled = true;
                        frmFindAndReplace.btnReplaceAll.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception whose message contains this text is dropped without a message box
                // or a log entry. Every other failure is both shown and logged.
                if (ex.Message.ToString().ToUpper().Trim().Contains("FORM THAT IS ALREADY VISIBLE CANNOT BE DISPLAYED"))
                {
                    return;
                }
                MessageBoxEx.Show("Error Occured:btnFind_Click():" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnFind_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                
            }
        }
        /// <summary>
        /// Asks GetCurrentGrid for the grid behind the current selection. When there is none, it
        /// shows a localized information prompt from m_ResourceManager and stops. Otherwise every
        /// checkbox is set through AssignGridCheckBoxStatus. Failures here are only logged, never
        /// shown.
        /// </summary>
        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            try
            {
                Xceed.Grid.GridControl aGrid = GetCurrentGrid();
                if (aGrid == null)
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("SelectProperty"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                AssignGridCheckBoxStatus(aGrid, true);
            }
            catch (Exception ex)
            {
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnCheckAll_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }
       
        private void btnUnCheckAll_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid returned is passed straight to AssignGridCheckBoxStatus with false.
                // Failures are shown and logged.
                Xceed.Grid.GridControl ctl = GetCurrentGrid();
                AssignGridCheckBoxStatus(ctl, false);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured:btnUnCheckAll_Click():" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnUnCheckAll_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }

        /// <summary>
        /// Handles any recent-document button, since it casts the sender and branches on the
        /// "&amp;1." to "&amp;9." prefix in its text. The full path is looked up in the registry
        /// under a value named after the file, and the tooltip shows the file name followed by its
        /// folder. Example: text "&amp;2.A&amp;&amp;B.dst" looks up "A&amp;B.dst". A stored path of
        /// C:\Jobs\A&amp;B.dst then gives the tooltip "A&amp;B (C:\Jobs)".
        /// </summary>
        private void btnRecent1_MouseMove(object sender, MouseEventArgs e)
        {

            try
            {
                ButtonX bx = (ButtonX)sender;
                string strDSTPath = string.Empty;
                string regPathContent = string.Empty;
                string strTooltipContent = string.Empty;
                // OpenSubKey returns null when the key does not exist. In that case, or when the
                // button has no text, the handler returns without setting a tooltip.
                Microsoft.Win32.RegistryKey recentPathkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\RecentDocPath"); // Open the key.
                if (recentPathkey != null && !string.IsNullOrEmpty(bx.Text))
                {
                    try
                    {
                        if (btnRecent1.Text != string.Empty)
                        {
                            // Remove(0, 3) drops the three-character accelerator prefix such as
                            // "&1.". Replacing "&&" turns the doubled display ampersand back into
                            // the stored name. A missing value yields the empty default.
                            strDSTPath = recentPathkey.GetValue(bx.Text.ToString().Remove(0, 3).Trim().Replace("&&", "&"), string.Empty).ToString();
                        }

                        if (strDSTPath.Equals(string.Empty))
                        {
                            // The empty default is shown to the user as this placeholder instead
                            // of a folder.
                            strDSTPath = "Path Not Found";
                        }
                        else
                        {
                            // Only the folder of the stored path goes into the tooltip; the file
                            // name comes from the button text.
                            strDSTPath = Path.GetDirectoryName(strDSTPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed lookup is discarded. The tooltip is still built with whatever
                        // strDSTPath holds at that point.
                        ex.ToString();
                    }
                }
                else
                {
                    return;
                }


                // The first matching prefix wins. Each branch strips that prefix and either case
                // of ".dst", then attaches the tooltip to the button with the same number.
                if (bx.Text.Contains("&1."))
                {
                    strTooltipContent = bx.Text.ToString().Replace("&&", "&").Replace("&1.", string.Empty).Replace(".dst", string.Empty).Replace(".DST", string.Empty).Trim() + " (" + strDSTPath + ")";
                    superTooltipSSM2.SetSuperTooltip(this.btnRecent1, new DevComponents.DotNetBar.SuperTooltipInfo(string.Empty, string.Empty, strTooltipContent, null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                }
                else if (bx.Text.Contains("&2."))
                {
                    strTooltipContent = bx.Text.ToString().Replace("&&", "&").Replace("&2.", string.Empty).Replace(".dst", string.Empty).Replace(".DST", string.Empty).Trim() + " (" + strDSTPath + ")";
                    superTooltipSSM2.SetSuperTooltip(this.btnRecent2, new DevComponents.DotNetBar.SuperTooltipInfo(string.Empty, string.Empty, strTooltipContent, null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                }
                else if (bx.Text.Contains("&3."))
                {
                    strTooltipContent = bx.Text.ToString().Replace("&&", "&").Replace("&3.", string.Empty).Replace(".dst", string.Empty).Replace(".DST", string.Empty).Trim() + " (" + strDSTPath + ")";
                    superTooltipSSM2.SetSuperTooltip(this.btnRecent3, new DevComponents.DotNetBar.SuperTooltipInfo(string.Empty, string.Empty, strTooltipContent, null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                }

                else if (bx.Text.Contains("&4."))
                {
                    strTooltipContent = bx.Text.ToString().Replace("&&", "&").Replace("&4.", string.Empty).Replace(".dst", string.Empty).Replace(".DST", string.Empty).Trim() + " (" + strDSTPath + ")";
                    superTooltipSSM2.SetSuperTooltip(this.btnRecent4, new DevComponents.DotNetBar.SuperTooltipInfo(string.Empty, string.Empty, strTooltipContent, null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                }

                else if (bx.Text.Contains("&5."))
                {
                    strTooltipContent = bx.Text.ToString().Replace("&&", "&").Replace("&5.", string.Empty).Replace(".dst", string.Empty).Replace(".DST", string.Empty).Trim() + " (" + strDSTPath + ")";
                    superTooltipSSM2.SetSuperTooltip(this.btnRecent5, new DevComponents.DotNetBar.SuperTooltipInfo(string.Empty, string.Empty, strTooltipContent, null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                }
                else if (bx.Text.Contains("&6."))
                {
                    strTooltipContent = bx.Text.ToString().Replace("&&", "&").Replace("&6.", string.Empty).Replace(".dst", string.Empty).Replace(".DST", string.Empty).Trim() + " (" + strDSTPath + ")";
                    superTooltipSSM2.SetSuperTooltip(this.btnRecent6, new DevComponents.DotNetBar.SuperTooltipInfo(string.Empty, string.Empty, strTooltipContent, null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                }

                else if (bx.Text.Contains("&7."))
                {
                    strTooltipContent = bx.Text.ToString().Replace("&&", "&").Replace("&7.", string.Empty).Replace(".dst", string.Empty).Replace(".DST", string.Empty).Trim() + " (" + strDSTPath + ")";
                    superTooltipSSM2.SetSuperTooltip(this.btnRecent7, new DevComponents.DotNetBar.SuperTooltipInfo(string.Empty, string.Empty, strTooltipContent, null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                }

                else if (bx.Text.Contains("&8."))
                {
                    strTooltipContent = bx.Text.ToString().Replace("&&", "&").Replace("&8.", string.Empty).Replace(".dst", string.Empty).Replace(".DST", string.Empty).Trim() + " (" + strDSTPath + ")";
                    superTooltipSSM2.SetSuperTooltip(this.btnRecent8, new DevComponents.DotNetBar.SuperTooltipInfo(string.Empty, string.Empty, strTooltipContent, null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                }

                else if (bx.Text.Contains("&9."))
                {
                    strTooltipContent = bx.Text.ToString().Replace("&&", "&").Replace("&9.", string.Empty).Replace(".dst", string.Empty).Replace(".DST", string.Empty).Trim() + " (" + strDSTPath + ")";
                    superTooltipSSM2.SetSuperTooltip(this.btnRecent9, new DevComponents.DotNetBar.SuperTooltipInfo(string.Empty, string.Empty, strTooltipContent, null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
                }
            }
            catch (Exception ex)
            {

                MessageBoxEx.Show("Error Occured: btnRecent1_MouseMove() -> " + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->btnRecent1_MouseMove(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }

        /// <summary>
        /// Copies the value column (cell index 1) of the first two data rows of gridControl1 into
        /// GridChangeTitleValue and GridChangeNumberValue. A null cell value makes ToString throw,
        /// which is shown and logged.
        /// </summary>
        private void SSMPropEditor_CellValueChanged(object sender, EventArgs e)
        {

            try
            {
                GridChangeTitleValue = ((Xceed.Grid.CellRow)gridControl1.DataRows[0]).Cells[1].Value.ToString();
                GridChangeNumberValue = ((Xceed.Grid.CellRow)gridControl1.DataRows[1]).Cells[1].Value.ToString();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: SSMPropEditor_CellValueChanged() -> " + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->SSMPropEditor_CellValueChanged(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }
        /// <summary>
        /// When bColorPickerNotTrigger is set, colour changes made while it is on are ignored here.
        /// Otherwise the picked colour is saved as an ARGB integer through SetFormCustomColor.
        /// m_ColorSelected is also set, so colorPickerCustom_ExpandChange keeps the previewed theme
        /// when the picker closes.
        /// </summary>
        private void colorPickerCustom_SelectedColorChanged(object sender, EventArgs e)
        {
            if (bColorPickerNotTrigger)
            {
                return;
            }
            m_ColorSelected = true;
            colorPickerCustom.CommandParameter = colorPickerCustom.SelectedColor;
            string aSelectedColorInHex = string.Empty;

            // ToArgb packs alpha, red, green and blue into one signed int; opaque red, 0xFFFF0000,
            // becomes -65536.
            int rgb = colorPickerCustom.SelectedColor.ToArgb();

            bColorChanged = false;

            clsSaveSettingsToRegistry.SetFormCustomColor(rgb, bColorChanged);
            colorPickerCustom.Checked = true;
        }

        /// <summary>
        /// Applies the hovered colour live while the picker is open. Metro style rebuilds its
        /// palette from a white canvas and the hovered base colour. Other styles get the colour as
        /// a tint.
        /// </summary>
        private void colorPickerCustom_ColorPreview(object sender, ColorPreviewEventArgs e)
        {
            if (StyleManager.Style == DevComponents.DotNetBar.eStyle.Metro)
            {
                Color baseColor = e.Color;

                // Switching to Metro colors
                StyleManager.MetroColorGeneratorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(Color.White, baseColor);
            }
            else
            {
                StyleManager.ColorTint = e.Color;
            }
        }

        /// <summary>
        /// Pairs with the preview handler. Opening the picker clears m_ColorSelected and remembers
        /// the current style. Closing without a selection undoes the preview: Metro goes back to
        /// the default generator parameters, and other styles are reapplied with an empty tint.
        /// </summary>
        private void colorPickerCustom_ExpandChange(object sender, EventArgs e)
        {
            if (colorPickerCustom.Expanded)
            {
                m_ColorSelected = false;
                m_eStyle = StyleManager.Style;
            }
            else
            {
                if (!m_ColorSelected)
                {
                    if (StyleManager.Style == DevComponents.DotNetBar.eStyle.Metro)
                    {
                        StyleManager.MetroColorGeneratorParameters = DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters.Default;
                    }
                    else
                    {
                        StyleManager.ChangeStyle(m_eStyle, Color.Empty);
                    }
                }
            }

        }

        /// <summary>
        /// Title-cases text while keeping a menu-mnemonic ampersand where it was. All ampersands
        /// are removed, the lowercased text is title-cased, and one ampersand goes back at the
        /// index of the first one. Example: "SAVE &amp;AS" has amPos 5, becomes "save as", then
        /// "Save As", then "Save &amp;As". For "&amp;OPEN file" the position is 0, so the result is
        /// "&amp;Open File".
        /// </summary>
        private string ToTitleCase(string text)
        {
            if (text.Contains("&"))
            {
                var amPos = text.IndexOf('&');
                text = text.Replace("&", "");
                text = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower());
                // Because IndexOf found an ampersand, amPos is at least 0, so the else branch
                // covers only position 0. Removing ampersands never shifts the characters before
                // amPos, so Substring(0, amPos) is still the text that came before it.
                if (amPos > 0)
                {
                    text = text.Substring(0, amPos) + "&" + text.Substring(amPos);
                }
                else
                {
                    text = "&" + text;
                }
                return text;
            }
            else
            {
                return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower());
            }
        }

        /// <summary>
        /// Runs when focus leaves the sheet-set grid. If the current cell was the value column of
        /// data row 0 or row 2, only bSheetSetGridClicked is left true among the six static flags
        /// in clsIncrementValue. Any other cell clears all six. With no current cell the flags are
        /// left unchanged.
        /// </summary>
        private void gridSheetSetProp_Leave(object sender, EventArgs e)
        {

            try
            {
                if (gridSheetSetProp.CurrentCell != null)
                {
                    if (gridSheetSetProp.CurrentCell == ((CellRow)gridSheetSetProp.DataRows[0]).Cells[1] || gridSheetSetProp.CurrentCell == ((CellRow)gridSheetSetProp.DataRows[2]).Cells[1])
                    {
                        clsIncrementValue.bFirstGridClicked = false;
                        clsIncrementValue.bSecondGridClicked = false;
                        clsIncrementValue.bSheetSetGridClicked = true;
                        clsIncrementValue.bProjectControlClicked = false;
                        clsIncrementValue.bSheetCustomClicked = false;
                        clsIncrementValue.bSheetSetCustomClicked = false;
                    }
                    else
                    {
                        clsIncrementValue.bFirstGridClicked = false;
                        clsIncrementValue.bSecondGridClicked = false;
                        clsIncrementValue.bSheetSetGridClicked = false;
                        clsIncrementValue.bProjectControlClicked = false;
                        clsIncrementValue.bSheetCustomClicked = false;
                        clsIncrementValue.bSheetSetCustomClicked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: gridSheetSetProp_Leave() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->gridSheetSetProp_Leave(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The check is case-insensitive through ToUpper. A name with any other extension
            // leaves strBrowsedFiledPath unchanged, and the dialog is not cancelled.
            if (openFileDialog1.FileName.ToString().Trim().ToUpper().EndsWith(".DST"))
            {
                strBrowsedFiledPath = openFileDialog1.FileName.ToString();
            }
        }

        #region Resizing..


        /// <summary>
        /// Stretches the column at visible index 1 of gridControl2 to fill the grid. It takes the
        /// grid width and deducts the other visible columns, group side margins, the row selector
        /// pane, the fixed column splitter and extramargin. Example: a width of 600, other columns
        /// of 150 and 100, a selector of 20, a splitter of 4 and extramargin 10 give 600 - 250 - 24
        /// - 10 = 316.
        /// </summary>
        private void column_WidthChanged(object sender, System.EventArgs e)
        {


            try
            {
                int avaliblewidth;
                // Get the width of all the elements withing the Grid
                Size gridSize = gridControl2.Size;
                avaliblewidth = gridSize.Width;
                // Get the first visible colmun
                int ntempcolumindex = 0;



                foreach (Column cTemp in gridControl2.Columns)
                {
                    if (cTemp.Visible && cTemp.VisibleIndex == 1)
                    {
                        ntempcolumindex = cTemp.VisibleIndex;
                    }
                    // The handler is detached from every column before any width is assigned
                    // below. Otherwise setting columnToExpand.Width would raise WidthChanged and
                    // call this method again.
                    cTemp.WidthChanged -= new EventHandler(column_WidthChanged);
                }

                // The value stays 0 when no visible column sits at visible index 1. In that case
                // no width is changed, but the handlers are still reattached and widths can still
                // be saved.
                if (ntempcolumindex != 0)
                {
                    Column columnToExpand = gridControl2.Columns.GetColumnAtVisibleIndex(ntempcolumindex);

                    foreach (Column col in gridControl2.Columns)
                    {
                        if (col.Visible && col != columnToExpand)
                        {
                            avaliblewidth -= col.Width;
                        }
                    }

                    foreach (Xceed.Grid.Group group in gridControl2.GroupTemplates)
                    {
                        avaliblewidth -= group.SideMargin.Width;
                    }

                    avaliblewidth -= gridControl2.RowSelectorPane.Width;
                    avaliblewidth -= gridControl2.FixedColumnSplitter.Width;


                    try
                    {
                        // A non-positive result leaves the column width unchanged. Errors in this
                        // step are swallowed, so the reattach and save below still run.
                        if (avaliblewidth - extramargin > 0)
                        {
                            columnToExpand.MinWidth = 20;
                            columnToExpand.Width = avaliblewidth - extramargin;
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                    try
                    {
                        // Takes a further extramargin off when gridControl2 has more than 29 rows,
                        // or when gridControl1 has more than 16 (0x10) and gridControl2 more than
                        // 23. Example: 30 rows turns 316 into 306, provided the result stays
                        // positive.
                        if (gridControl2.DataRows.Count > 29 || (gridControl1.DataRows.Count > Convert.ToInt32(0x00000010) && gridControl2.DataRows.Count > 23))
                        {
                            if (columnToExpand.Width - extramargin > 0)
                            {
                                columnToExpand.MinWidth = 20;
                                columnToExpand.Width = columnToExpand.Width - extramargin;
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                }




                // Reattaches to every column except the one at visible index 2, so a width change
                // on that column does not run this handler.
                foreach (Column cTemp in gridControl2.Columns)
                {
                    if (cTemp.VisibleIndex != 2)
                        cTemp.WidthChanged += new EventHandler(column_WidthChanged);
                }

                // Saving happens only while bSaveGridWidth is set, and it stores the widths just
                // computed.
                if (bSaveGridWidth)
                {
                    setGridColumnWith(gridControl2);
                }
            }
            catch (Exception ex)
            {

                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: column_WidthChanged() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->column_WidthChanged(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }

        }
        /// <summary>
        /// Joins the widths of all columns, hidden ones included, in collection order into a list
        /// such as "120,316,80". The list is stored under the current-user GridWidth key in a value
        /// named after the grid's Name, which AssignGridWidth reads back. CreateSubKey opens the
        /// key or creates it. A grid with no columns produces an empty string and nothing is
        /// written.
        /// </summary>
        private void setGridColumnWith(Xceed.Grid.GridControl gridControl)
        {
            try
            {
                string strGridWidth = string.Empty;
                foreach (Column c in gridControl.Columns)
                {

                    strGridWidth += c.Width.ToString() + ",";

                }
                if (!string.IsNullOrEmpty(strGridWidth))
                {
                    // Strips the trailing separator left by the loop, so "120,316,80," becomes
                    // "120,316,80".
                    strGridWidth = strGridWidth.Remove(strGridWidth.LastIndexOf(',')); // For remove last comma
                }


                if (!string.IsNullOrEmpty(strGridWidth))
                {
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\GridWidth");
                    key.SetValue(gridControl.Name, strGridWidth);
                }
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: setGridColumnWith() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->setGridColumnWith(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }
        /// <summary>
        /// Set the width of the grid columns from values stored in registry. 
        /// </summary>
        /// <param name="gridControl">Grid which need to be set</param>
        private void AssignGridWidth(Xceed.Grid.GridControl gridControl)
        {
            try
            {
                // Widths are restored only for grids with exactly three columns. Any other grid
                // returns untouched.
                if (gridControl.Columns.Count != 3)
                {
                    return;
                }
                // With no saved key, column widths are left as they are.
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\GridWidth"); // Open the key.
                if (rk != null)
                {
                    // A missing value reads as "" and gives an empty array. RemoveEmptyEntries
                    // drops blank items, so "120,,80" yields two entries, which are applied to
                    // columns 0 and 1.
                    string[] strColWidth = rk.GetValue(gridControl.Name, "").ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    int nColumn = gridControl.Columns.Count;//for Column
                    int mRow = strColWidth.Length;//for width
                    int colIndex = 0;
                    foreach (Column col in gridControl.Columns)
                    {
                        // column_SheetSetPropertiesGridWidthChanged is detached while the saved
                        // width is applied and reattached afterwards, so restoring does not
                        // trigger it.
                        col.WidthChanged -= new EventHandler(column_SheetSetPropertiesGridWidthChanged);// Need Cross thread handle
                        // Example: "120,316,80" sets the columns to 120, 316 and 80. With only
                        // "120", the other two columns keep their width unless it is below 10, in
                        // which case it is raised to 20. A non-numeric entry throws inside
                        // Convert.ToInt32, and that exception is swallowed by the empty catch.
                        if (colIndex < strColWidth.Length && !string.IsNullOrEmpty(strColWidth[colIndex]))
                        {
                            col.MinWidth = 20;
                            col.Width = Convert.ToInt32(strColWidth[colIndex]);
                        }
                        else if (col.Width < 10)
                        {
                            col.MinWidth = 20;
                            col.Width = 20;
                        }
                        ++colIndex;
                        col.WidthChanged += new EventHandler(column_SheetSetPropertiesGridWidthChanged);// Need Cross thread handle                
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Refits both grids' stretch columns through the two expand helpers. It then re-subscribes
        /// the appearance handler on the cell editor manager of data row 3's value cell. Removing
        /// the handler before adding it keeps exactly one subscription, however many resize events
        /// arrive.
        /// </summary>
        private void gridControl1_Resize(object sender, EventArgs e)
        {
            try
            {
                ExpandLastColumn();
                ExpandLastColumnProperties();

                if (gridControl1 != null)
                {
                    if (gridControl1.Columns.Count > 0)
                    {
                        if (gridControl1.DataRows.Count > 0)
                        {
                            ((CellRow)gridControl1.DataRows[3]).Cells[1].CellEditorManager.SettingControlAppearance -= new CellEditorEventHandler(CellEditorManager_SettingControlAppearance);
                            ((CellRow)gridControl1.DataRows[3]).Cells[1].CellEditorManager.SettingControlAppearance += new CellEditorEventHandler(CellEditorManager_SettingControlAppearance);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: gridControl1_Resize() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->gridControl1_Resize(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }



        /// <summary>
        /// Same refit as gridControl1_Resize, without re-subscribing any cell editor handler.
        /// </summary>
        private void gridControl2_Resize(object sender, EventArgs e)
        {
            try
            {

                ExpandLastColumn();
                ExpandLastColumnProperties();
            }
            catch (Exception ex)
            {

                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: gridControl2_Resize() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->gridControl2_Resize(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }

        /// <summary>
        /// Docks the four expandable panels to the top and refits the tree's columns when advTree1
        /// has nodes. The sheet-set custom property panel fills the rest only when
        /// panelSheetSetProp shows no vertical scrollbar. gridSheetCreation_Resize and
        /// gridProjectControl_Resize run the same steps, so a change here should be made in all
        /// three.
        /// </summary>
        private void gridSheetSetProp_Resize(object sender, EventArgs e)
        {
            try
            {
                expPanelSheetSet.Dock = DockStyle.Top;
                expPanelProjectControl.Dock = DockStyle.Top;
                expPanelSheetCustomProp.Dock = DockStyle.Top;
                expPanelSheetCreation.Dock = DockStyle.Top;

                if (advTree1.Nodes.Count > 0)
                {
                    ExpandLastColumnSheetShetRegion();
                }

                if (panelSheetSetProp.VerticalScroll.Visible)
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Top;
                }
                else
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Fill;
                }

                // A fill-docked panel that ends up with zero height is put back to top docking.
                if(expPanelSheetSetCustomProp.Height == 0)
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Top;
                }
            }
            catch (Exception ex)
            {

                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: gridSheetSetProp_Resize() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->gridSheetSetProp_Resize(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }

        private void gridSheetCreation_Resize(object sender, EventArgs e)
        {
            try
            {
                expPanelSheetSet.Dock = DockStyle.Top;
                expPanelProjectControl.Dock = DockStyle.Top;
                expPanelSheetCustomProp.Dock = DockStyle.Top;
                expPanelSheetCreation.Dock = DockStyle.Top;

                if (advTree1.Nodes.Count > 0)
                {
                    ExpandLastColumnSheetShetRegion();
                }

                if (panelSheetSetProp.VerticalScroll.Visible)
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Top;
                }
                else
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Fill;
                }

                if (expPanelSheetSetCustomProp.Height == 0)
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Top;
                }
            }
            catch (Exception ex)
            {

                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: gridSheetCreation_Resize() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->gridSheetCreation_Resize(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }

        /// <summary>
        /// Does for gridControl1 what column_WidthChanged does for gridControl2. The differences
        /// are that 5 is added back before the margins are deducted and there is no row-count
        /// shrink. Example: a width of 400, another column of 120, a selector of 20, a splitter of
        /// 4 and extramargin 10 give 400 - 120 + 5 - 24 - 10 = 251.
        /// </summary>
        private void column_WidthChangedGrid1(object sender, System.EventArgs e)
        {


            try
            {
                int avaliblewidth;
                // Get the width of all the elements withing the Grid
                Size gridSize = gridControl1.Size;
                avaliblewidth = gridSize.Width;
                // Get the first visible colmun
                int ntempcolumindex = 0;



                foreach (Column cTemp in gridControl1.Columns)
                {
                    if (cTemp.Visible && cTemp.VisibleIndex == 1)
                    {
                        ntempcolumindex = cTemp.VisibleIndex;
                    }
                    // The detach-then-reattach step around the width assignment stops the
                    // assignment from calling this handler again.
                    cTemp.WidthChanged -= new EventHandler(column_WidthChangedGrid1);
                }

                if (ntempcolumindex != 0)
                {
                    Column columnToExpand = gridControl1.Columns.GetColumnAtVisibleIndex(ntempcolumindex);

                    foreach (Column col in gridControl1.Columns)
                    {
                        if (col.Visible && col != columnToExpand)
                        {
                            avaliblewidth -= col.Width;
                        }
                    }
                    avaliblewidth += 5;
                    foreach (Xceed.Grid.Group group in gridControl1.GroupTemplates)
                    {
                        avaliblewidth -= group.SideMargin.Width;
                    }

                    avaliblewidth -= gridControl1.RowSelectorPane.Width;
                    avaliblewidth -= gridControl1.FixedColumnSplitter.Width;

                    if (avaliblewidth - extramargin > 0)
                    {
                        columnToExpand.MinWidth = 20;
                        columnToExpand.Width = avaliblewidth - extramargin;
                    }

                }




                // As in the gridControl2 handler, the column at visible index 2 is not given the
                // handler back.
                foreach (Column cTemp in gridControl1.Columns)
                {
                    if (cTemp.VisibleIndex != 2)
                        cTemp.WidthChanged += new EventHandler(column_WidthChangedGrid1);
                }

                // When bSaveGridWidth is set, the widths are saved under gridControl1's Name.
                if (bSaveGridWidth)
                {
                    setGridColumnWith(gridControl1);
                }
            }
            catch (Exception ex)
            {

                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: column_WidthChangedGrid1() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->column_WidthChangedGrid1(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }

        }

        /// <summary>
        /// Same panel docking and tree refit as gridSheetSetProp_Resize, run when the project
        /// control grid is resized.
        /// </summary>
        private void gridProjectControl_Resize(object sender, EventArgs e)
        {
            try
            {
                expPanelSheetSet.Dock = DockStyle.Top;
                expPanelProjectControl.Dock = DockStyle.Top;
                expPanelSheetCustomProp.Dock = DockStyle.Top;
                expPanelSheetCreation.Dock = DockStyle.Top;

                if (advTree1.Nodes.Count > 0)
                {
                    ExpandLastColumnSheetShetRegion();
                }

                if (panelSheetSetProp.VerticalScroll.Visible)
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Top;
                }
                else
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Fill;
                }

                if (expPanelSheetSetCustomProp.Height == 0)
                {
                    expPanelSheetSetCustomProp.Dock = DockStyle.Top;
                }
            }
            catch (Exception ex)
            {

                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: gridProjectControl_Resize() ->" + ex.ToString());
                AutoCADAutomation.All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->gridProjectControl_Resize(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");

            }
        }
        #endregion


        #endregion
    }
}
