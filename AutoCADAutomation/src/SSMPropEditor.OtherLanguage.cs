/*
 * Applies the currently selected UI language to the ribbon form and refreshes its license state.
 * OtherLanguageSelected reads strings from m_ResourceManager into button, tab, panel and ribbon
 * system texts. It then builds the window title from the product version and the license or trial
 * result, and sizes paired ribbon buttons from their measured text. HideToolTipBox and
 * DisableEmptyRecButtons tidy tooltip and recent-file entries. GetSelectedSheetNames reads the
 * sheet set XML in Doc and adds "number - title" labels for the selected sheets to
 * ArrSelSheetText.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        public void OtherLanguageSelected()
        {
            // Every step runs inside one try. The first exception skips all later steps, so the
            // remaining labels, the title and the sizes keep their previous values. The error is
            // then shown and logged by the catch below.
            try
            {
                // Resource obligations are set in dll initialization for default language.
                var resources = new System.ComponentModel.ComponentResourceManager(typeof(SSMPropEditor));
                // Following localizes text that is not implemented by resources
                DevComponents.DotNetBar.LocalizationKeys.LocalizeString += LocalizeString;
                // Tooltips with an empty body are removed before the ribbon containers are redrawn
                // with the new texts.
                HideToolTipBox();
                itemContainer19.Refresh();
                itemContainer14.Refresh();
                btnStyle.Text = m_ResourceManager.GetString("Style");
                // Only the bracketed colour name comes from resources. The "Office 2010" and
                // "Office 2007" prefixes stay literal, and the font and bold tags are markup
                // rendered by the DotNetBar button. The 2010 and 2007 buttons of one colour share
                // the same resource key.
                buttonStyleOffice2010Black.Text = "Office 2010 <font color=\"black\"><b>" + m_ResourceManager.GetString("Office2007Black") + "</b></font>";
                buttonStyleOffice2010Blue.Text = "Office 2010 <font color=\"blue\"><b>" + m_ResourceManager.GetString("Office2007Blue") + "</b></font>";
                buttonStyleOffice2010Silver.Text = "Office 2010 <font color=\"Silver\"><b>" + m_ResourceManager.GetString("Office2007Silver") + "</b></font>";
                btnStyle2007Black.Text = "Office 2007 <font color=\"black\"><b>" + m_ResourceManager.GetString("Office2007Black") + "</b></font>";
                btnStyle2007Blue.Text = "Office 2007 <font color=\"blue\"><b>" + m_ResourceManager.GetString("Office2007Blue") + "</b></font>";
                btnStyle2007Silver.Text = "Office 2007 <font color=\"Silver\"><b>" + m_ResourceManager.GetString("Office2007Silver") + "</b></font>";
                colorPickerCustom.Text = m_ResourceManager.GetString("CustomColor");
                // A leading "&" marks the next character as the keyboard access key, and the
                // trailing "..." signals that a dialog follows. This pattern repeats in the menu
                // texts below.
                sideNavApplyMenu.Text = "&" + m_ResourceManager.GetString("Apply") + "...";
                sideNavOpenMenu.Text = "&" + m_ResourceManager.GetString("Open") + "...";
                sideNavSaveMenu.Text = "&" + m_ResourceManager.GetString("Save") + "...";
                btnApplyQAT.Text = m_ResourceManager.GetString("Apply");
                btnOpenQAT.Text = m_ResourceManager.GetString("Open");
                btnSaveQAT.Text = m_ResourceManager.GetString("Save");
                sideNavExit.Text = "&" + m_ResourceManager.GetString("Exit");
                sideNavOptions.Text = "&" + m_ResourceManager.GetString("Options");
                // These two buttons are checked for null before use. Every other control is used
                // directly, so a null there throws and lands in the catch.
                if (btnExitQAT != null)
                {
                    btnExitQAT.Text = "&" + m_ResourceManager.GetString("Exit");
                }
                if (btnOptionsQAT != null)
                {
                    btnOptionsQAT.Text = "&" + m_ResourceManager.GetString("Options");
                }
                btnJTBSSM.Text = m_ResourceManager.GetString("SSMPropEditorWebsite");
                btnJTBSSMDoc.Text = m_ResourceManager.GetString("JTBSSMPropEditordocumentation");
                btnHelp.Text = m_ResourceManager.GetString("Help");
                sideNavCloseSheet.Text = m_ResourceManager.GetString("Closesheetset");

                qatCustomizeItem1.Tooltip = m_ResourceManager.GetString("CustomizeQuickAccessToolbar");
                // These SystemText properties replace the ribbon's own built-in English texts for
                // the quick access toolbar customisation menu and dialog, and for the minimise and
                // maximise commands.
                ribbonControlSSM.SystemText.QatCustomizeMenuLabel = "<b>" + m_ResourceManager.GetString("CustomizeQuickAccessToolbar") + "</b>";
                ribbonControlSSM.SystemText.QatDialogCaption = m_ResourceManager.GetString("CustomizeQuickAccessToolbar");
                ribbonControlSSM.SystemText.QatCustomizeText = "&" + m_ResourceManager.GetString("CustomizeQuickAccessToolbar") + "...";
                ribbonControlSSM.SystemText.QatPlaceAboveRibbonText = "&" + m_ResourceManager.GetString("PlaceQuickAccessToolbarabovetheRibbon");
                ribbonControlSSM.SystemText.QatPlaceBelowRibbonText = "&" + m_ResourceManager.GetString("PlaceQuickAccessToolbarbelowtheRibbon");
                ribbonControlSSM.SystemText.MinimizeRibbonText = "&" + m_ResourceManager.GetString("MinimizetheRibbon");
                ribbonControlSSM.SystemText.MaximizeRibbonText = "&" + m_ResourceManager.GetString("MaximizetheRibbon");
                ribbonControlSSM.SystemText.QatDialogCancelButton = m_ResourceManager.GetString("Cancel");
                ribbonControlSSM.SystemText.QatDialogPlacementCheckbox = "&" + m_ResourceManager.GetString("PlaceQuickAccessToolbarbelowtheRibbon");
                ribbonControlSSM.SystemText.QatAddItemText = "&" + m_ResourceManager.GetString("AddtoQuickAccessToolbar");
                ribbonControlSSM.SystemText.QatDialogAddButton = "&" + m_ResourceManager.GetString("Add") + " >>";
                ribbonControlSSM.SystemText.QatDialogCategoriesLabel = "&" + m_ResourceManager.GetString("Choosecommandsfrom");
                ribbonControlSSM.SystemText.QatDialogRemoveButton = "&" + m_ResourceManager.GetString("Remove");
                ribbonControlSSM.SystemText.QatRemoveItemText = m_ResourceManager.GetString("RemovefromQuickAccessToolbar");
                // Ribbon Menu
                office2007StartButton1.Text = m_ResourceManager2.GetString("office2007StartButton1.Text");
                rbnHome.Text = m_ResourceManager.GetString("Start");
                rbnEditSheetSet.Text = m_ResourceManager.GetString("EditSheetSet");
                rbnClipboard.Text = m_ResourceManager.GetString("Clipboard");
                rbnExport.Text = m_ResourceManager.GetString("Export");
                ribBarImport.Text = m_ResourceManager.GetString("Import");
                BtnCancel.Text = m_ResourceManager.GetString("Cancel");
                btnApply.Text = m_ResourceManager.GetString("Apply");
                btnIncrementValue.Text = m_ResourceManager.GetString("IncrementValue");
                btnFind.Text = m_ResourceManager.GetString("Find");
                btnLockUnLock.Text = m_ResourceManager.GetString("Unlock");
                rbnTabExport.Text = m_ResourceManager.GetString("Export");
                rbnTabExport.Text = m_ResourceManager.GetString("Export");
                btnExportSheetDataToText.Text = m_ResourceManager.GetString("ExportData");
                btnExportSheetDataToExcel.Text = m_ResourceManager.GetString("ExportSheetExcel");
                btnExportSheetSetDataToText.Text = m_ResourceManager.GetString("ExportSheetSetData");
                btnExportSheetSetDataToExcel.Text = m_ResourceManager.GetString("ExportSheetSetExcel");
                btnExportSubsetDataToText.Text = m_ResourceManager.GetString("ExportSubsetData");
                btnExportSubsetDataToExcel.Text = m_ResourceManager.GetString("ExportSubsetExcel");
                btnCreateGridReport.Text = m_ResourceManager.GetString("CreateGridReport");
                btnReportPreview.Text = m_ResourceManager.GetString("ReportPreview");
                chkShowCopyCheckboxes.Text = m_ResourceManager.GetString("ShowSelectionCheckboxes");
                btnCopyProperties.Text = m_ResourceManager.GetString("Copyproperties");
                btnPasteProperties.Text = m_ResourceManager.GetString("PasteProperties");
                btnSheetIndex.Text = m_ResourceManager.GetString("SheetIndexing");
                ribTabImport.Text = m_ResourceManager.GetString("Import");
                btnImportSheetDataFromText.Text = m_ResourceManager.GetString("ImportSheetData");
                btnImportSheetDataFromExcel.Text = m_ResourceManager.GetString("ImportSheetDataExcel");
                btnImportSheetSetDataFromText.Text = m_ResourceManager.GetString("ImportSheetSetData");
                btnImportSheetSetDataFromExcel.Text = m_ResourceManager.GetString("ImportSSDataFromExcel");
                btnImportSubsetDataFromText.Text = m_ResourceManager.GetString("ImportSubsetData");
                btnImportSubsetDataFromExcel.Text = m_ResourceManager.GetString("ImportSubsetDataFromExcel");
                btnSheetCount.Text = "&" + m_ResourceManager.GetString("PasteSheetCount");
                btnPasteSelectedSheetcount.Text = m_ResourceManager.GetString("PasteSelectedSheetCount");
                btnPasteSelectedSheetcount.Refresh();            
                chkSheetswithNoPublish.Text = m_ResourceManager.GetString("IncludesheetswithNoPublish");
                btnPastedate.Text = m_ResourceManager.GetString("pastedate");
                grpLeft.Text = m_ResourceManager.GetString("SheetSet");
                grpRight.Text = m_ResourceManager.GetString("Properties");
                expPanelSheetSet.TitleText = m_ResourceManager.GetString("SheetSet");
                expPanelProjectControl.TitleText = m_ResourceManager.GetString("ProjectControl");
                expPanelSheetCreation.TitleText = m_ResourceManager.GetString("SheetCreation");
                expPanelSheetSetCustomProp.TitleText = m_ResourceManager.GetString("SheetSetCustomProperties");
                expPanelSheetCustomProp.TitleText = m_ResourceManager.GetString("SheetCustomProperties");
                lblSheetProperties.Text = m_ResourceManager.GetString("SheetProperties");
                lblSheetCustomProperties.Text = m_ResourceManager.GetString("SheetCustomProperties");
                buttonCheckForUpdate.Text = m_ResourceManager.GetString("CheckForUpdate");
                sideNavActivateLicense.Text = m_ResourceManager.GetString("License Activation");
                btnCheckAll.Text = m_ResourceManager.GetString("Check All");
                btnUnCheckAll.Text = m_ResourceManager.GetString("Uncheck All");
                btnLogin.Text = m_ResourceManager.GetString("Log In");
                btnVaultLogout.Text = m_ResourceManager.GetString("Log Out");
                btnVaultCheckIn.Text = m_ResourceManager.GetString("Check In");
                btnVaultCheckOut.Text = m_ResourceManager.GetString("Check Out");
                chkKeepCheckOut.Text = m_ResourceManager.GetString("Keep Check Out");
                btnRefreshVault.Text = m_ResourceManager.GetString("Refresh from Vault");
                chkCheckOutAll.Text = m_ResourceManager.GetString("Check Out All");
                ribValut.Text = m_ResourceManager.GetString("Vault Settings");
                sideNavOpenFromVault.Text = m_ResourceManager.GetString("Open From Vault");
                sideNavSetWorkingFolder.Text = m_ResourceManager.GetString("Set Working Folder");
                sortBySheetTitleToolStripMenuItem.Text = m_ResourceManager.GetString("Sort by Sheet Title");
                sortBySheetNumberAndTitleToolStripMenuItem.Text = m_ResourceManager.GetString("Sort by Sheet Number and Title");

                // RecalcLayout, Refresh and Update run after all texts are set, so the ribbon is
                // laid out and repainted with the new string lengths.
                ribbonControlSSM.RecalcLayout();
                ribbonControlSSM.Refresh();
                ribbonControlSSM.Update();
                // Export is selected and then Home, so Home is the active tab when the method
                // ends.
                rbnTabExport.Select();
                rbnHome.Select();
                System.Version oVer = new System.Version(System.Windows.Forms.Application.ProductVersion);
                string strVersion;
                if (oVer.Build == 0)
                {
                    strVersion = " "
                        + oVer.Major.ToString() + "."
                        + oVer.Minor.ToString();
                }
                else
                {
                    strVersion = " "
                        + oVer.Major.ToString() + "."
                        + oVer.Minor.ToString() + "."
                        + oVer.Build.ToString();
                }

                // These options configure the licensing library: the product identity, the
                // version, a 30-day trial counted in days rather than in uses, and the application
                // folder taken from the executing assembly's location.
                AlviRio.LicenseOptions mOptions = new AlviRio.LicenseOptions();
                mOptions.iCode = "<LICENSE_ICODE>";
                mOptions.ProductName = "JTB SSMPropEditor";

                mOptions.ProductVersion = new System.Version(System.Windows.Forms.Application.ProductVersion);
                mOptions.SpecialKey = "<LICENSE_SPECIAL_KEY>";
                mOptions.TrialLimit = 30;
                mOptions.TrialMode = AlviRio.License.TrialMode.NumberOfDays;
                mOptions.AlternativeMessage1 = "";
                mOptions.TrialMode_UseLocalMachineRegKey = false;
                string assLoc = System.Reflection.Assembly.GetExecutingAssembly().Location;
                mOptions.AppPath = System.IO.Path.GetDirectoryName(assLoc);

                // The license object is kept in the field mLicense and used by the checks that
                // follow.
                mLicense = AlviRio.License.NewLicense(mOptions, "<LICENSE_PASSWORD>");
                int remainingDays = 0;
                bool expCodeTampered = false;
                bool trialMode       = false; // true = trial use only
                bool licCheckMode    = true;
                // With the non-short-circuit "|", both Licensed and TrialOK are always called, and
                // regOK is true when either returns the value of const_Licensed(). TrialOK
                // receives remainingDays by reference, and that value feeds the trial dates in the
                // title below.
                regOK = mLicense.Licensed(false, false, licCheckMode) == const_Licensed() | mLicense.TrialOK(ref remainingDays, ref licCheckMode) == const_Licensed();

                // CheckLicense receives both flags by reference, and their values afterwards
                // choose one of the three title branches.
                CheckLicense(ref expCodeTampered, ref trialMode);
                // In trial mode the title shows a 30-day window. For example, with remainingDays =
                // 12 the start date is today minus 18 days and the end date is today plus 12 days.
                // The 30 here matches TrialLimit. strBrowsedFiledPath receives a thank-you message
                // rather than a path.
                if (trialMode)
                {
                    Text = m_ResourceManager.GetString("SSMPropEditor")
                        + strVersion
                        + " - "
                        + m_ResourceManager.GetString("TimeLimBetw")
                        + " "
                        + DateTime.Now.AddDays(remainingDays - 30).ToShortDateString()
                        + " "
                        + m_ResourceManager.GetString("and")
                        + " "
                        + DateTime.Now.AddDays(remainingDays).ToShortDateString();
                    strBrowsedFiledPath = m_ResourceManager.GetString("thanksForEval");
                }
                else if (!trialMode && !expCodeTampered)
                {
                    Text = m_ResourceManager.GetString("SSMPropEditor") + strVersion + " - " + m_ResourceManager.GetString("notRegistered");
                    strBrowsedFiledPath = m_ResourceManager.GetString("contactForTrial");
                    btnSaveQAT.Enabled = true;
                    sideNavSaveMenu.Enabled = true;
                    regOK = false;
                }
                else
                {
                    Text = m_ResourceManager.GetString("SSMPropEditor") + strVersion;
                }
                // Setting the fixed size
                System.Drawing.Size Ctlsize = System.Windows.Forms.TextRenderer.MeasureText(BtnCancel.Text, ribbonControlSSM.Font);
                int MaxMovePrevious = Ctlsize.Width;
                Ctlsize = System.Windows.Forms.TextRenderer.MeasureText(btnApply.Text, ribbonControlSSM.Font);
                if (Ctlsize.Width > MaxMovePrevious)
                {
                    MaxMovePrevious = Ctlsize.Width;
                }
                Ctlsize = System.Windows.Forms.TextRenderer.MeasureText(btnIncrementValue.Text, ribbonControlSSM.Font);
                int MaxMoveNext = Ctlsize.Width;
                Ctlsize = System.Windows.Forms.TextRenderer.MeasureText(btnLockUnLock.Text, ribbonControlSSM.Font);
                if (Ctlsize.Width > MaxMoveNext)
                {
                    MaxMoveNext = Ctlsize.Width;
                }
                Ctlsize = System.Windows.Forms.TextRenderer.MeasureText(btnCopyProperties.Text, ribbonControlSSM.Font);
                int Copypasteww = Ctlsize.Width;
                Ctlsize = System.Windows.Forms.TextRenderer.MeasureText(btnPasteProperties.Text, ribbonControlSSM.Font);
                if (Ctlsize.Width > Copypasteww)
                {
                    Copypasteww = Ctlsize.Width;
                }
                Ctlsize = System.Windows.Forms.TextRenderer.MeasureText(btnSheetIndex.Text, ribbonControlSSM.Font);
                if (Ctlsize.Width > Copypasteww)
                {
                    Copypasteww = Ctlsize.Width;
                }

                Ctlsize = System.Windows.Forms.TextRenderer.MeasureText(btnSheetCount.Text, ribbonControlSSM.Font);
                int pastsheetCount = Ctlsize.Width;
                Ctlsize = System.Windows.Forms.TextRenderer.MeasureText(btnPasteSelectedSheetcount.Text, ribbonControlSSM.Font);
                if (Ctlsize.Width > pastsheetCount)
                {
                    pastsheetCount = Ctlsize.Width;
                }
                // Fixed sizes are set only at exactly 120 or 96 DPI on both axes. At any other DPI
                // the buttons keep their current FixedSize. The padding and heights differ per
                // DPI: at 96 DPI, Cancel and Apply become MaxMovePrevious + 22 wide and 24 high.
                if (this.CreateGraphics().DpiX == 120 && this.CreateGraphics().DpiY == 120)
                {
                   BtnCancel.FixedSize            = new System.Drawing.Size(MaxMovePrevious + 45, 18);
                    btnApply.FixedSize            = new System.Drawing.Size(MaxMovePrevious + 45, 18);
                    btnIncrementValue.FixedSize   = new System.Drawing.Size(Copypasteww + 45, 18);
                    btnLockUnLock.FixedSize       = new System.Drawing.Size(Copypasteww + 45, 18);
                    btnFind.FixedSize             = new System.Drawing.Size(Copypasteww + 45, 18);
                    btnCopyProperties.FixedSize   = new System.Drawing.Size(Copypasteww + 45, 19);
                    btnPasteProperties.FixedSize  = new System.Drawing.Size(Copypasteww + 45, 18);
                    btnSheetIndex.FixedSize       = new System.Drawing.Size(Copypasteww + 45, 18);
                    btnSheetCount.FixedSize       = new System.Drawing.Size(pastsheetCount + 45, 18);
                    btnPasteSelectedSheetcount.FixedSize = new System.Drawing.Size(pastsheetCount + 45, 18);
                    // Check All and Uncheck All each take half of (pastsheetCount + 40), using
                    // integer division. For example, 101 px gives 141 / 2 = 70 px each, so the
                    // pair spans about the width of the sheet-count buttons.
                    btnCheckAll.FixedSize         = new System.Drawing.Size((pastsheetCount + 40) / 2, 19);
                    btnUnCheckAll.FixedSize       = new System.Drawing.Size((pastsheetCount + 40) / 2, 19);
                }
                else if (this.CreateGraphics().DpiX == 96 && this.CreateGraphics().DpiY == 96)
                {
                    BtnCancel.FixedSize           = new System.Drawing.Size(MaxMovePrevious + 22, 24);
                    btnApply.FixedSize            = new System.Drawing.Size(MaxMovePrevious + 22, 24);
                    btnIncrementValue.FixedSize   = new System.Drawing.Size(Copypasteww + 24, 24);
                    btnLockUnLock.FixedSize       = new System.Drawing.Size(Copypasteww + 24, 24);
                    btnFind.FixedSize             = new System.Drawing.Size(Copypasteww + 24, 24);
                    btnCopyProperties.FixedSize   = new System.Drawing.Size(Copypasteww + 27, 24);
                    btnPasteProperties.FixedSize  = new System.Drawing.Size(Copypasteww + 27, 24);
                    btnSheetIndex.FixedSize       = new System.Drawing.Size(Copypasteww + 27, 24);
                    btnSheetCount.FixedSize       = new System.Drawing.Size(pastsheetCount + 40, 24);
                    btnPasteSelectedSheetcount.FixedSize = new System.Drawing.Size(pastsheetCount + 40, 24);
                    btnCheckAll.FixedSize         = new System.Drawing.Size((pastsheetCount + 40) / 2, 25);
                    btnUnCheckAll.FixedSize       = new System.Drawing.Size((pastsheetCount + 40) / 2, 25);
                }
                // end setting fixed size
            }
            catch (Exception ex)
            {
                // The message box shows the raw exception text. The log entry joins the source,
                // message and stack trace with " ==> ".
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-OtherLanguageSelected()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"),
                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->OtherLanguageSelected(): ",
                    ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }
        /// <summary>
        /// Removes the super tooltip from every component whose tooltip body is null, empty or
        /// whitespace. Entries that are not SuperTooltipInfo, or whose key is not an IComponent,
        /// are left alone.
        /// </summary>
        public void HideToolTipBox()
        {
            List<System.ComponentModel.IComponent> toClear = new List<System.ComponentModel.IComponent>();
            foreach (var key in superTooltipSSM2.SuperTooltipInfoTable.Keys)
            {
                if (superTooltipSSM2.SuperTooltipInfoTable[key] is DevComponents.DotNetBar.SuperTooltipInfo)
                {
                    DevComponents.DotNetBar.SuperTooltipInfo info = superTooltipSSM2.SuperTooltipInfoTable[key] as DevComponents.DotNetBar.SuperTooltipInfo;
                    if (string.IsNullOrWhiteSpace(info.BodyText))
                    {
                        System.ComponentModel.IComponent component = key as System.ComponentModel.IComponent;
                        if (component != null)
                        {
                            toClear.Add(component);
                        }
                    }
                }
            }
            // Components are gathered first and cleared in this second loop, so no change is made
            // to the tooltip table during the foreach over its keys.
            foreach (var component in toClear)
            {
                superTooltipSSM2.SetSuperTooltip(component, null);
            }
        }
        /// <summary>
        /// Adds a display label for each selected sheet to ArrSelSheetText, skipping labels already
        /// present. The label is "number - title", or just the title when the number is blank. It
        /// relies on arrSelectedNodes and arrSelectedSheetIDs being parallel lists indexed alike,
        /// and on Doc holding the sheet set XML.
        /// </summary>
        private void GetSelectedSheetNames()
        {
            try
            {
                // The XmlNode in Doc is read into a LINQ to XML tree once, and every selected
                // index is looked up in that tree.
                System.Xml.Linq.XElement xfileSelect = System.Xml.Linq.XElement.Load(new System.Xml.XmlNodeReader(Doc));

                for (int selectedCount = 0; selectedCount < arrSelectedNodes.Count; selectedCount++)
                {
                    string layoutTitle = string.Empty;
                    string txtSheetText = string.Empty;
                    string layoutNumber = string.Empty;
                    string hashSheetNumber = string.Empty;
                    string layoutSheetId = string.Empty;
                    string selectedGuid = string.Empty;
                    // The sheet ID is stored in the field strHashNo. If reading an index throws,
                    // the empty catch leaves strHashNo at its earlier value.
                    try
                    {
                        selectedGuid = arrSelectedNodes[selectedCount].ToString();
                        strHashNo = arrSelectedSheetIDs[selectedCount].ToString();
                    }
                    catch
                    {
                    }

                        // The query matches AcSmSheet elements whose ID equals strHashNo. A sheet
                        // or AcSmProp without the queried attribute throws a
                        // NullReferenceException, which goes to the outer catch. Among all nested
                        // AcSmProp elements, the last one named Title and the first one named
                        // Number are taken.
                        var properties = xfileSelect
                            .Descendants("AcSmSheet").Where(sheet => sheet.Attribute("ID").Value == strHashNo)
                            .Select(sheet => new
                            {
                                LayoutTitle = sheet.Descendants("AcSmProp")
                                .Where(t => t.Attribute("propname").Value == "Title")
                                .LastOrDefault(),

                                LayOutNumber = sheet.Descendants("AcSmProp")
                                .Where(t => t.Attribute("propname").Value == "Number")
                                .FirstOrDefault(),
                            });
                        foreach (var lo in properties)
                        {
                            // Convert.ToString on an XElement gives its XML markup, and on a
                            // missing element gives an empty string. When the markup holds a
                            // closing tag, the inner text from Value is used instead.
                            string Title = System.Convert.ToString(lo.LayoutTitle);
                            if (Title.Contains("</"))
                            {
                                Title = lo.LayoutTitle.Value;
                            }
                            string number = System.Convert.ToString(lo.LayOutNumber);
                            if (number.Contains("</"))
                            {
                                number = lo.LayOutNumber.Value;
                            }
                            // For example, number "A-101" and title "Floor Plan" give "A-101 -
                            // Floor Plan". An empty or blank number gives just "Floor Plan".
                            if (string.IsNullOrEmpty(number.Trim()))
                            {
                                txtSheetText = Title.Trim();
                            }
                            else
                            {
                                txtSheetText = number.Trim() + " - " + Title.Trim();
                            }

                            if (!ArrSelSheetText.Contains(txtSheetText.ToString()))
                            {
                                ArrSelSheetText.Add(txtSheetText.ToString());
                            }
                            // Both flags are set to true after each matched sheet, and never reset
                            // here.
                            bInnertextNumber = bInnertextTitle = true;
                        }
                    
                }
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-GetSelectedSheetNames()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"),
                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->GetSelectedSheetNames(): ",
                    ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }
        /// <summary>
        /// Enables each of the nine recent-file buttons exactly when its text is not an empty
        /// string. A null Text does not equal string.Empty, so such a button is enabled.
        /// </summary>
        private void DisableEmptyRecButtons()
        {
            if (btnRecent1.Text == string.Empty)
            {
                btnRecent1.Enabled = false;
            }
            else
            {
                btnRecent1.Enabled = true;
            }
            if (btnRecent2.Text == string.Empty)
            {
                btnRecent2.Enabled = false;
            }
            else
            {
                btnRecent2.Enabled = true;
            }
            if (btnRecent3.Text == string.Empty)
            {
                btnRecent3.Enabled = false;
            }
            else
            {
                btnRecent3.Enabled = true;
            }
            if (btnRecent4.Text == string.Empty)
            {
                btnRecent4.Enabled = false;
            }
            else
            {
                btnRecent4.Enabled = true;
            }
            if (btnRecent5.Text == string.Empty)
            {
                btnRecent5.Enabled = false;
            }
            else
            {
                btnRecent5.Enabled = true;
            }
            if (btnRecent6.Text == string.Empty)
            {
                btnRecent6.Enabled = false;
            }
            else
            {
                btnRecent6.Enabled = true;
            }
            if (btnRecent7.Text == string.Empty)
            {
                btnRecent7.Enabled = false;
            }
            else
            {
                btnRecent7.Enabled = true;
            }
            if (btnRecent8.Text == string.Empty)
            {
                btnRecent8.Enabled = false;
            }
            else
            {
                btnRecent8.Enabled = true;
            }
            if (btnRecent9.Text == string.Empty)
            {
                btnRecent9.Enabled = false;
            }
            else
            {
                btnRecent9.Enabled = true;
            }
        }
    }
}
