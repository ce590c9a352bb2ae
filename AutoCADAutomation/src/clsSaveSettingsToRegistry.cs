/*
 * Persists the editor's UI preferences to the current user's registry, with one public static
 * setter per preference under a common base key. Each setter opens or creates its target key with
 * CreateSubKey and writes one or two values with SetValue. Call order between setters only matters
 * where two of them write the same value name. Integers are stored as DWORD values and strings as
 * REG_SZ. A bool is not a native registry type, so SetValue stores its ToString form, "True" or
 * "False", as text, and any registry exception reaches the caller unchanged.
 */
using Microsoft.Win32;
using System.Windows.Forms;

namespace AutoCADAutomation
{
    /// <summary>
    /// Writes user preferences under HKEY_CURRENT_USER\SOFTWARE\FENROTOR World\SSMPropEditor. Each
    /// setting gets its own subkey or value name, and whatever reads these back must use the same
    /// key path and value name exactly, or the preference silently reverts.
    /// </summary>
    class clsSaveSettingsToRegistry
    {
        /// <summary>
        /// Stores the argument as text under the WindowState subkey. Nothing checks its content, so
        /// any string, including an empty one, is written as given. Returns true on success; on
        /// failure the exception propagates instead, so the return value is never false.
        /// </summary>
        public static bool SetWindowState(string strMaximized)
        {
            try
            {
                // CreateSubKey opens the key for writing when it exists and creates it, with any
                // missing parent keys, when it does not. This lets the setter work on a first run
                // with no saved settings.
                RegistryKey rkWindowstate = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "WindowState");
                rkWindowstate.SetValue("strMaximized", strMaximized);
            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace intact. The
                // catch adds no handling, so callers see the same failure they would see without
                // the try block; every setter below repeats this pattern.
                throw;
            }
            return true;
        }

        /// <summary>
        /// Both dimensions go into one subkey as two DWORD values. They are not range-checked, so
        /// zero or negative sizes are stored as passed.
        /// </summary>
        public static bool SetWindowSize(int iWidth, int iHeight)
        {
            try
            {
                RegistryKey rkWindowsize = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "WindowSize");
                rkWindowsize.SetValue("iWidth", iWidth);
                rkWindowsize.SetValue("iHeight", iHeight);
            }
            catch
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Left and top are stored as DWORDs exactly as given, including negative values, so the
        /// reading side must treat them as signed.
        /// </summary>
        public static bool SetWindowAlignments(int iLeft, int iTop)
        {
            try
            {
                RegistryKey rkWindowAlignment = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "WindowAlignments");
                rkWindowAlignment.SetValue("iLeft", iLeft);
                rkWindowAlignment.SetValue("iTop", iTop);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetTreeSize(int iTreeWidth, int iTreeTreeHeight)
        {
            try
            {
                RegistryKey rkTreeSize = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "TreeSize");
                rkTreeSize.SetValue("iTreeWidth", iTreeWidth);
                // The value name repeats "Tree" as written, and any code reading the height must
                // use this exact name.
                rkTreeSize.SetValue("iTreeTreeHeight", iTreeTreeHeight);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetUseShowPropCheckBox(bool blnChkUseShowProp)
        {
            try
            {
                RegistryKey rkUseShowProp = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "UseShowProperties");
                // Passing a bool to SetValue stores the text "True" or "False" as REG_SZ, not a
                // DWORD 1 or 0. Code reading it back has to parse text, and this applies to every
                // bool setter in this class.
                rkUseShowProp.SetValue("blnChkUseShowProp", blnChkUseShowProp);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetShowCopyCheckboxes(bool blnChkShowCopyCheckboxes)
        {
            try
            {
                RegistryKey rkShowCopyCheckboxes = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "ShowCopyCheckboxes");
                rkShowCopyCheckboxes.SetValue("blnChkShowCopyCheckboxes", blnChkShowCopyCheckboxes);
            }
            catch
            {
                throw;
            }
            return true;
        }



        /// <summary>
        /// Unlike the neighbouring checkbox setters, this one takes a string and stores it verbatim
        /// as REG_SZ. Its stored value is whatever text the caller passed, not "True" or "False".
        /// </summary>
        public static bool SetShowTooltipsCheckBox(string strShowTooltips)
        {
            try
            {
                RegistryKey rkShowTooltips = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "ToolTips");
                rkShowTooltips.SetValue("strShowTooltips", strShowTooltips);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetShowSheetSetTreeViewTooltipsCheckBox(bool bShowSheetSetTreeViewTooltips)
        {
            try
            {
                RegistryKey rkShowTooltips = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "SheetSetTreeViewToolTips");
                rkShowTooltips.SetValue("bShowSheetSetTreeViewTooltips", bShowSheetSetTreeViewTooltips);
            }
            catch
            {
                throw;
            }
            return true;
        }
        /// <summary>
        /// Takes an int, so the value named "bCanBeCreated" is a DWORD even though its name starts
        /// with b. A reader must fetch it as an integer, not as the "True"/"False" text the bool
        /// setters write.
        /// </summary>
        public static bool SetCreateBackupCheckBox(int BackupFileType)
        {
            try
            {
                RegistryKey rkCreateBackup = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "BackupCanBeCreated");
                rkCreateBackup.SetValue("bCanBeCreated", BackupFileType);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetApplyChangesAutomaticallyCheckBox(bool bApplyAutomatic)
        {
            try
            {
                RegistryKey rkApplyAutomatic = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "ApplyAutomatically");
                rkApplyAutomatic.SetValue("bApplyAutomatic", bApplyAutomatic);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetTABMovementCheckBox(bool TABMovement)
        {
            try
            {
                RegistryKey rkSetTABMovement = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "TABMovement");
                rkSetTABMovement.SetValue("bTABMovement", TABMovement);
            }
            catch
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Writes to the same FormBackColor2 subkey as SetFormBackColor, and both write
        /// bColorChanged, so that flag holds whichever call ran last. For example,
        /// SetFormBackColor("x", true) followed by SetFormCustomColor(0, false) leaves
        /// bColorChanged as "False". The int colour is stored as a DWORD under its own value name,
        /// so it coexists with the string colour.
        /// </summary>
        public static bool SetFormCustomColor(int strFormCustomColor, bool bColorChanged)
        {
            try
            {
                RegistryKey rkClrFrmSettings = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "FormBackColor2");
                rkClrFrmSettings.SetValue("strFormCustomColor", strFormCustomColor);
                rkClrFrmSettings.SetValue("bColorChanged", bColorChanged);
            }
            catch
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Stores the colour as text under strFormBackColor, next to the integer written by
        /// SetFormCustomColor. Only bColorChanged is shared, so this call overwrites it.
        /// </summary>
        public static bool SetFormBackColor(string strFormBackColor, bool bColorChanged)
        {
            try
            {
                RegistryKey rkClrFrmSettings = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "FormBackColor2");
                rkClrFrmSettings.SetValue("strFormBackColor", strFormBackColor);
                rkClrFrmSettings.SetValue("bColorChanged", bColorChanged);
            }
            catch
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// The five ExpandedOrNot setters each use their own subkey and value name. Saving one
        /// grid's expanded state therefore never touches another's.
        /// </summary>
        public static bool SetSheetSetGridExpandedOrNot(bool bGridSheetSet)
        {
            try
            {
                RegistryKey rkSheetSetGrid = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "SheetSetGridExpanded");
                rkSheetSetGrid.SetValue("bGridSheetSet", bGridSheetSet);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetProjectControlGridExpandedOrNot(bool bGridProjectControl)
        {
            try
            {
                RegistryKey rkSheetSetGrid = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "ProjectControlGridExpanded");
                rkSheetSetGrid.SetValue("bGridProjectControl", bGridProjectControl);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetSheetCustomGridExpandedOrNot(bool bGridSheetCustom)
        {
            try
            {
                RegistryKey rkSheetCustomGrid = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "SheetCustomGridExpanded");
                rkSheetCustomGrid.SetValue("bGridSheetCustom", bGridSheetCustom);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetSheetCreationGridExpandedOrNot(bool bGridSheetCreation)
        {
            try
            {
                RegistryKey rkSheetCustomGrid = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "SheetCreationGridExpanded");
                rkSheetCustomGrid.SetValue("bGridSheetCreation", bGridSheetCreation);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetSheetSetCustomGridExpandedOrNot(bool bGridSheetSetCustom)
        {
            try
            {
                RegistryKey rkSheetCustomGrid = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "SheetSetCustomGridExpanded");
                rkSheetCustomGrid.SetValue("bGridSheetSetCustom", bGridSheetSetCustom);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetReNameActualFileCheckBox(bool ReNameActualFile)
        {
            try
            {
                RegistryKey rkReNameActualFile = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "ReNameActualFile");
                rkReNameActualFile.SetValue("bReNameActualFile", ReNameActualFile);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetShowFoundPathCheckBox(bool ShowFoundPath)
        {
            try
            {
                RegistryKey rkShowFoundPath = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "ShowFoundPath");
                rkShowFoundPath.SetValue("bShowFoundPath", ShowFoundPath);
            }
            catch
            {
                throw;
            }
            return true;
        }

        public static bool SetShowAdvancePathsCheckBox(bool AdvancePaths)
        {
            try
            {
                RegistryKey rkAdvancePaths = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "AdvancePaths");
                rkAdvancePaths.SetValue("bAdvancePaths", AdvancePaths);
            }
            catch
            {
                throw;
            }
            return true;
        }

        //AddinLanguage
        public static bool SetLanguage(string strLanguage)
        {
            try
            {
                // No subkey is appended, so Language is written directly on the base key.
                // SetRibbonOutline, SetEnableVaultCheckBox, SetSheetSetpathCheckBox and
                // SetViewDrawingPreviewCheckBox also write there, so readers must open the base
                // key itself rather than a child key.
                RegistryKey rkLanguage = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor");
                rkLanguage.SetValue("Language", strLanguage);
            }
            catch
            {
                throw;
            }
            return true;
        }

        //Ribbon Outline
        public static bool SetRibbonOutline(bool bIsRibbonOutline)
        {
            try
            {
                RegistryKey rkRibbonOutline = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor");
                rkRibbonOutline.SetValue("RibbonOutline", bIsRibbonOutline);
            }
            catch
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// From here on the setters return void. Failure is still signalled only by the rethrown
        /// exception, just as in the bool-returning setters above.
        /// </summary>
        public static void SetRenameLayoutCheckBox(bool bReNameLayout)
        {
            try
            {
                RegistryKey rkReNameLayout = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "ReNameLayout");
                rkReNameLayout.SetValue("bReNameLayout", bReNameLayout);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The parameter name matches the layout setter's, but the value written is bEnableVault on
        /// the base key. It is unrelated to the ReNameLayout subkey.
        /// </summary>
        public static void SetEnableVaultCheckBox(bool bReNameLayout)
        {
            try
            {
                RegistryKey rkReNameLayout = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor");
                rkReNameLayout.SetValue("bEnableVault", bReNameLayout);
            }
            catch
            {
                throw;
            }
        }

        public static void SetSheetSetpathCheckBox(bool bReNameLayout)
        {
            try
            {
                RegistryKey rkReNameLayout = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor");
                rkReNameLayout.SetValue("bSheetSetpath", bReNameLayout);
            }
            catch
            {
                throw;
            }
        }

        //RenameLayoutToMatchSheetTitle
        public static void SetLayoutSheetTiltleCheckBox(bool bLSheettitle)
        {
            try
            {
                // Shares the RenameLayoutToMatch subkey with SetLayoutPrefixwithSheetnumber. The
                // two write different value names, so saving one never clears the other.
                RegistryKey rkReNameLayout = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "RenameLayoutToMatch");
                rkReNameLayout.SetValue("bLSheettitle", bLSheettitle);
            }
            catch
            {
                throw;
            }
        }


        //SetLayoutPrefixwithSheetnumber
        public static void SetLayoutPrefixwithSheetnumber(bool bLPrefixwithSheetnumber)
        {
            try
            {
                RegistryKey rkReNameLayout = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "RenameLayoutToMatch");
                rkReNameLayout.SetValue("bLPrefixwithSheetnumber", bLPrefixwithSheetnumber);
            }
            catch
            {
                throw;
            }
        }

        //RenameDrawingfileToMatchSheetTitle
        public static void SetDrawingfileSheetTiltleCheckBox(bool bDSheettitle)
        {
            try
            {
                // RenameFileToMatch is likewise shared with SetDrawingFilePrefixwithSheetnumber
                // under distinct value names, mirroring the layout pair above.
                RegistryKey rkReNameLayout = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "RenameFileToMatch");
                rkReNameLayout.SetValue("bDSheettitle", bDSheettitle);
            }
            catch
            {
                throw;
            }
        }


        //SetDrawingFilePrefixwithSheetnumber
        public static void SetDrawingFilePrefixwithSheetnumber(bool bDPrefixwithSheetnumber)
        {
            try
            {
                RegistryKey rkReNameLayout = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor" + "\\" + "RenameFileToMatch");
                rkReNameLayout.SetValue("bDPrefixwithSheetnumber", bDPrefixwithSheetnumber);
            }
            catch
            {
                throw;
            }
        }

        public static void SetViewDrawingPreviewCheckBox(bool bViewDrawingPreview)
        {
            try
            {
                // Written on the base key rather than a subkey, like Language, and the bool is
                // stored as "True" or "False" text.
                RegistryKey rkViewDrawingPreview = Registry.CurrentUser.CreateSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor");
                rkViewDrawingPreview.SetValue("bViewDrawingPreview", bViewDrawingPreview);
            }
            catch
            {
                throw;
            }
        }
    }
}
