/*
 * Applies edited sheet property tables to the sheet set XML held in Doc, then saves, restructures
 * and redisplays it. Each DataTable describes one sheet as label/value rows: column 0 holds a
 * label that matches a resource string, and column 1 holds the value. A first pass compares layout
 * and file names with the lstOld lists so the rename questions are asked once. A second pass
 * normalizes path rows, resolves drawing locations into the lstNew lists, and rewrites the
 * matching AcSmSheet by ID. Doc is then saved to xmlpath, and a LINQ copy moves sheets between
 * subsets and saves again to the same file. Finally the grids are cleared and the tree is rebuilt
 * from the reloaded file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Diagnostics;
using VDF = Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using System.Runtime.InteropServices;
using System.Data;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        /// <summary>
        /// Writes each edited sheet table from DSSheetProp back into Doc, saves Doc to xmlpath,
        /// moves sheets between subsets and rebuilds the tree and grids. Tables are matched by
        /// position to lstOldSheetLytName and lstOldSheetDwgLoc, so those lists must be filled in
        /// the same sheet order before this runs. It returns false when a table's sheet ID
        /// matches no AcSmSheet or when saving the file or refreshing the grids fails; every
        /// other failure is logged or ignored, and the method still returns true.
        /// </summary>
        private bool ImportDataSheet(DataSet DSSheetProp)
        {
            // The start and end entries written through TrackAutoChart bracket one run of the
            // method, and the current time is passed as the detail text of each entry.
            string strVarDebug = "PathCheck: ImportDataSheet(): starts";
            DateTime start = DateTime.Now;
            All_Classes.ClsLogError.TrackAutoChart(strVarDebug, start.ToString());
            // flg carries the rename answer from the Name check in the forward child loop to the
            // reverse loop that performs the rename. It is only assigned when a sheet's stored
            // layout name differs from the table's, so a value set for one sheet is still in
            // effect for later sheets whose names did not differ.
            bool flg = false;
            // These path holders are declared once for the whole method. Inside the layout
            // reference branch each one is assigned again from its table row, or set to "" when
            // the row is missing, before it is used.
            string strLayoutPath = string.Empty;
            string strDatabaseTableFilePath = string.Empty;
            string strNewLytName = string.Empty;
            string strEnvVariable = string.Empty;
            string strRelatvPath = string.Empty;
            string strLocalcPath = string.Empty;
            string strStdLocPath = string.Empty;
            string strUncPath = string.Empty;
            string strsPlotValue = string.Empty;
            // strFilter and drFound are reused for every DataTable.Select lookup in the method.
            // Each lookup builds a fresh filter, so nothing from the previous lookup leaks into
            // the next.
            string strFilter;
            DataRow[] drFound;
            // bDwgLocLytNameChanged turns true when any one table's layout name differs from its
            // old entry. The first pass sets it, and only the layout rename prompt reads it.
            bool bDwgLocLytNameChanged = false;
            bool bDwgFileNameChanged = false;

            // The four new-sheet lists are emptied so they hold only this import's values. The
            // second pass refills them in table order, which is one entry per matching row and not
            // strictly one per table.
            lstNewSheetId.Clear();
            lstNewSheetName.Clear();
            lstNewSheetLytName.Clear();
            lstNewSheetDwgLoc.Clear();
            // bFolderSubset maps a sheet ID to that sheet's subset path as it was in Doc before
            // any move, for example "A\\B". Only the first path seen for an ID is kept. The subset
            // move step later compares this path with the table's Subset value.
            Dictionary<string, string> bFolderSubset = new Dictionary<string, string>();

            // An exception that escapes every inner try ends up in the catch at the end, for
            // example a lookup on a missing column or an index beyond the old lists. It is shown
            // and logged there, and the method still returns true.
            try
            {
                // This LINQ copy is loaded before any edit, so the stored paths it reads are the
                // ones from before this import.
                var xe = XElement.Load(new XmlNodeReader(Doc));

                // There is one entry per AcSmSheet in document order, and each entry is a one-item
                // list of the five path properties. Any of the five may be null when the sheet has
                // no such property. The later fallback picks an entry by table position, so it
                // assumes tables and sheets share the same order.
                var sheetFilePathTable = xe.Descendants("AcSmSheet").Select(sheetElement => new[]
                {
                    new
                    {
                        // FirstOrDefault searches all descendants of the sheet, not only direct
                        // children, and yields null when no AcSmProp carries that propname. The ?.
                        // operator lets elements without a propname attribute simply fail the
                        // match.
                        Environment_path = sheetElement.Descendants("AcSmProp").FirstOrDefault(propElement => propElement.Attribute("propname")?.Value == "Environ_FileName"),
                        Unc_path = sheetElement.Descendants("AcSmProp").FirstOrDefault(propElement => propElement.Attribute("propname")?.Value == "Unc_FileName"),
                        Full_path = sheetElement.Descendants("AcSmProp").FirstOrDefault(propElement => propElement.Attribute("propname")?.Value == "FileName"),
                        Local_path = sheetElement.Descendants("AcSmProp").FirstOrDefault(propElement => propElement.Attribute("propname")?.Value == "Local_FileName"),
                        Special_path = sheetElement.Descendants("AcSmProp").FirstOrDefault(propElement => propElement.Attribute("propname")?.Value == "SpecialFolder_FileName")
                    }
                }.ToList());

                // With no tables, nothing is written or saved and the method still returns true.
                if (DSSheetProp.Tables.Count > 0)
                {
                    // The wait cursor stays on while tables are written, saved and moved. It is
                    // set back to Default after the tree is rebuilt, or in the catch blocks around
                    // the save and the refresh.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    // allNodes holds every AcSmSheet at any depth in Doc, taken once before the
                    // tables are applied. Each table's sheet ID is then matched against this same
                    // list.
                    XmlNodeList allNodes = Doc.SelectNodes(".//" + "AcSmSheet");

                    string UNCPATH = String.Empty;
                    string SPECIALPATH = String.Empty;
                    string ENVIRNMNTPATH = String.Empty;
                    string LOCALPATH = String.Empty;
                    string RELTVPATH = String.Empty;
                    // strLytRnmError collects one line per layout rename attempt across all
                    // sheets. The whole text is shown in a single message after every table has
                    // been processed.
                    string strLytRnmError = String.Empty;
                    // strLastDwgFileName is overwritten by every table in the first pass, so it
                    // ends up holding only the last table's file name value.
                    string strLastDwgFileName = String.Empty;

                    // bRenameLayouts keeps the user's answer to the layout rename question. The
                    // Name checks in the second pass copy it into flg for each sheet whose name
                    // differs.
                    bool bRenameLayouts = false;

                    // count starts at -1 and is raised first in each loop iteration, so the first
                    // table is index 0. That index lines up with the lstOld lists and with
                    // sheetFilePathTable.
                    int count = -1;

                    // This is set to true before any compare, so the file-rename prompt below
                    // appears whenever that option is on, even if no file name changed.
                    bDwgFileNameChanged = true;
                    // The first pass only finds out whether a layout or file name was edited, so
                    // each question is asked once for all sheets and not once per sheet.
                    foreach (DataTable dt1 in DSSheetProp.Tables)
                    {
                        // count is raised before the try, so a table that throws inside it still
                        // moves the index on. Later tables therefore stay at their own positions.
                        count += 1;
                        try
                        {
                            // Readonly layout check
                            var sheetselect = from r in dt1.AsEnumerable()
                                              where r.Field<string>("Property") == m_ResourceManager.GetString("FileLayoutName")
                                              select new
                                              {
                                                  layoutname = r.Field<string>("Value")
                                              };

                            // sheetlyt is null when the table has no row whose Property equals the
                            // FileLayoutName resource text.
                            var sheetlyt = sheetselect.FirstOrDefault();

                            // Both first-pass lookups compare the Property column exactly. The
                            // second pass matches the FileName label ignoring case, so a label
                            // that differs only in case is found there but not here.
                            var lytdwglocpath = from r in dt1.AsEnumerable()
                                                where r.Field<string>("Property") == m_ResourceManager.GetString("FileName")
                                                select new
                                                {
                                                    FileName = r.Field<string>("Value")
                                                };

                            // lytdwgpath is null when no row carries the FileName label. The null
                            // is then dereferenced in the file name compare below.
                            var lytdwgpath = lytdwglocpath.FirstOrDefault();

                            // If a table has no FileLayoutName row, or has more tables than the
                            // old lists have entries, this throws. The empty catch then skips the
                            // rest of the checks for that table.
                            if (lstOldSheetLytName[count].ToString() != sheetlyt.layoutname.ToString())
                            {
                                // One changed layout name in any table is enough to raise the
                                // prompt. The prompt applies to all sheets, not only the one that
                                // changed.
                                bDwgLocLytNameChanged = true;
                            }

                            // With no backslash LastIndexOf gives -1, so the whole stored path is
                            // compared. For example "C:\\Dwg\\A101.dwg" becomes "A101.dwg".
                            int lastInsd = lstOldSheetDwgLoc[count].LastIndexOf('\\');
                            if (lstOldSheetDwgLoc[count].Substring(lastInsd + 1) != lytdwgpath.FileName.ToString())
                            {
                                bDwgFileNameChanged = true;
                            }
                            // Only the last table's file name is kept, and every missing-drawing
                            // entry below shows this same name.
                            strLastDwgFileName = lytdwgpath.FileName.ToString();
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // The index is reset so the second pass lines up with the same positions as
                    // the first.
                    count = -1;

                    // User prompt for layout rename
                    if (IsRenameLayoutEnabled() && bIsAcCoreConsoleExist && bDwgLocLytNameChanged)
                    {
                        // The flag is cleared once the prompt is shown, but the answer is kept in
                        // bRenameLayouts.
                        bDwgLocLytNameChanged = false;
                        // frmRenameLayoutAlert is a dialog shared by both questions. Its label key
                        // is set before ShowDialog, and its bYes value is read after the dialog
                        // closes.
                        frmRenameLayoutAlert.lblRenameText = "DoYouWantToRenameLyt";
                        // ShowDialog blocks until the user answers, so the second pass never
                        // starts before the layout rename decision is known.
                        frmRenameLayoutAlert.ShowDialog();

                        if (frmRenameLayoutAlert.bYes == true)
                        {
                            // Yes means that every sheet whose stored layout name differs from its
                            // table value is renamed, and its drawing is renamed too through
                            // RenameLayoutOnDrawingFile.
                            bRenameLayouts = true;
                        }
                        else
                        {
                            bRenameLayouts = false;
                        }
                    }

                    // User prompt for dwg file name change
                    if (IsReNameActualFileEnabled() && bDwgFileNameChanged)
                    {
                        bDwgFileNameChanged = false;
                        // The same dialog is reused with a different label key. bYes is read again
                        // after this second ShowDialog, so it reflects only this answer.
                        frmRenameLayoutAlert.lblRenameText = "DoYouWantToRenameFileName";
                        frmRenameLayoutAlert.ShowDialog();

                        if (frmRenameLayoutAlert.bYes == true)
                        {
                            // frmRenameDrawingFilenames receives the file rename answer. It is not
                            // read anywhere else in this method.
                            frmRenameDrawingFilenames = true;
                        }
                        else
                        {
                            frmRenameDrawingFilenames = false;
                        }
                    }

                    // missingDwgFiles collects one label for each sheet whose drawing search ended
                    // in an exception. All of them are shown together in one dialog after every
                    // table is processed.
                    List<string> missingDwgFiles = new List<string>();

                    // The second pass writes each table into its matching AcSmSheet node.
                    foreach (DataTable dt1 in DSSheetProp.Tables)
                    {
                        // The second pass advances count in the same way as the first, so index
                        // count again refers to the same table position in the lstOld lists and in
                        // sheetFilePathTable.
                        count += 1;
                        DataTable dt = dt1;
                        // These four values start empty for every table, unlike the path variables
                        // declared outside the loop. A table without one of these rows therefore
                        // leaves that value empty.
                        string strSheetNumber = string.Empty;
                        string strSheetTitle = string.Empty;
                        string strFilePath = string.Empty;
                        string strFileName = string.Empty;
                        // objClsLayoutInfo gathers this sheet's title, drawing location, sheet ID
                        // and old and new layout names. It is handed to RenameLayoutOnDrawingFile,
                        // which reports back through strLytRnmErrorDesc.
                        All_Classes.ClsLayoutInfo objClsLayoutInfo = new All_Classes.ClsLayoutInfo();

                        // Every row is tested against every label, so the order of rows in a table
                        // does not matter. When a label appears twice, the list labels add an
                        // entry for each row and the single-value labels keep the last row.
                        foreach (DataRow sheetRow in dt.Rows)
                        {
                            // Row labels are compared with the resource strings, so they only
                            // match in the language the tables were built with.
                            if (sheetRow[0].ToString() == m_ResourceManager.GetString("SheetID").ToString())
                            {
                                // An ID is added only for tables that contain a SheetID row. A
                                // table without one shifts the positions of all later entries in
                                // lstNewSheetId.
                                lstNewSheetId.Add(sheetRow[1].ToString());
                            }
                            if (sheetRow[0].ToString() == m_ResourceManager.GetString("SheetNumber").ToString())
                            {
                                strSheetNumber = sheetRow[1].ToString();
                            }
                            if (sheetRow[0].ToString() == m_ResourceManager.GetString("SheetTitle").ToString())
                            {
                                strSheetTitle = sheetRow[1].ToString();
                            }
                            if (sheetRow[0].ToString() == m_ResourceManager.GetString("FileLayoutName").ToString())
                            {
                                // lstNewSheetLytName grows only on FileLayoutName rows. Its count
                                // is used below as the position for the old lists.
                                lstNewSheetLytName.Add(sheetRow[1].ToString());
                            }
                            // This is the only label here matched ignoring case. Its value is
                            // later replaced by the old file name when the layout was renamed.
                            if (string.Equals(sheetRow[0].ToString(), m_ResourceManager.GetString("FileName"), StringComparison.OrdinalIgnoreCase))
                            {
                                strFileName = sheetRow[1].ToString();
                            }
                            if (sheetRow[0].ToString() == m_ResourceManager.GetString("FilePath").ToString())
                            {
                                strFilePath = sheetRow[1].ToString();
                                // The trailing separator follows the style already in the path.
                                // For example "Dwg/Sub" becomes "Dwg/Sub/" and "Dwg\\Sub" becomes
                                // "Dwg\\Sub\\". The fixed value is also written back into the row,
                                // so later Select calls see it.
                                if (strFilePath.Contains("/"))
                                {
                                    // The row is first written back with its own value, and only
                                    // the missing slash changes it. For example "a/b/" stays as it
                                    // is.
                                    sheetRow[1] = strFilePath;
                                    if (!strFilePath.EndsWith("/"))
                                    {
                                        strFilePath = strFilePath + "/";
                                        sheetRow[1] = strFilePath;
                                    }
                                }
                                else
                                {
                                    if (!strFilePath.EndsWith("\\"))
                                    {
                                        sheetRow[1] = strFilePath + "\\";
                                        strFilePath = strFilePath + "\\";
                                    }
                                }
                            }
                            // The relative path gets the same separator rule as FilePath, with the
                            // separator style following the path. An empty value is skipped, so it
                            // adds nothing when joined.
                            if (sheetRow[0].ToString() == m_ResourceManager.GetString("Relative_FileName").ToString())
                            {
                                // RELTVPATH and the other path variables are declared outside the
                                // table loop. When a table has no such row, the value from the
                                // previous table carries over into the lookups below.
                                RELTVPATH = sheetRow[1].ToString();
                                // Without this check an empty relative value would become a lone
                                // backslash and be joined into every candidate path below.
                                if (RELTVPATH.Length != 0)
                                {
                                    if (RELTVPATH.Contains("/"))
                                    {
                                        sheetRow[1] = RELTVPATH;
                                        if (!RELTVPATH.EndsWith("/"))
                                        {
                                            RELTVPATH = RELTVPATH + "/";
                                            sheetRow[1] = RELTVPATH;
                                        }
                                    }
                                    else
                                    {
                                        if (!RELTVPATH.EndsWith("\\"))
                                        {
                                            RELTVPATH = RELTVPATH + "\\";
                                            sheetRow[1] = RELTVPATH;
                                        }
                                    }
                                }
                            }
                            // The UNC, special, environment and local values always get a
                            // backslash, even when they contain forward slashes. For example
                            // "X:\\Dwg" becomes "X:\\Dwg\\".
                            if (sheetRow[0].ToString() == m_ResourceManager.GetString("Unc_FileName").ToString())
                            {
                                UNCPATH = sheetRow[1].ToString();
                                // An empty value is left empty, so an empty path is not turned
                                // into a lone backslash.
                                if (!UNCPATH.EndsWith("\\") && !string.IsNullOrEmpty(UNCPATH))
                                {
                                    sheetRow[1] = UNCPATH + "\\";
                                    UNCPATH = UNCPATH + "\\";
                                }
                            }
                            if (sheetRow[0].ToString() == m_ResourceManager.GetString("SpecialFolder_FileName").ToString())
                            {
                                // SPECIALPATH follows the same rule as the UNC path: backslash
                                // only, and an empty value is left unchanged.
                                SPECIALPATH = sheetRow[1].ToString();
                                if (!SPECIALPATH.EndsWith("\\") && !string.IsNullOrEmpty(SPECIALPATH))
                                {
                                    sheetRow[1] = SPECIALPATH + "\\";
                                    SPECIALPATH = SPECIALPATH + "\\";
                                }
                            }
                            if (sheetRow[0].ToString() == m_ResourceManager.GetString("Environ_FileName").ToString())
                            {
                                // ENVIRNMNTPATH is used here as read from the table. Any variable
                                // text in it is not expanded before the File.Exists check below.
                                ENVIRNMNTPATH = sheetRow[1].ToString();
                                if (!ENVIRNMNTPATH.EndsWith("\\") && !string.IsNullOrEmpty(ENVIRNMNTPATH))
                                {
                                    sheetRow[1] = ENVIRNMNTPATH + "\\";
                                    ENVIRNMNTPATH = ENVIRNMNTPATH + "\\";
                                }
                            }
                            if (sheetRow[0].ToString() == m_ResourceManager.GetString("Local_FileName").ToString())
                            {
                                // LOCALPATH is the last of the shared path values. Like the
                                // others, it carries over to later tables that have no
                                // Local_FileName row.
                                LOCALPATH = sheetRow[1].ToString();
                                if (!LOCALPATH.EndsWith("\\") && !string.IsNullOrEmpty(LOCALPATH))
                                {
                                    sheetRow[1] = LOCALPATH + "\\";
                                    LOCALPATH = LOCALPATH + "\\";
                                }
                            }
                        }

                        // Sheet number and title are joined only when a sheet number is present
                        if (string.IsNullOrEmpty(strSheetNumber))
                        {
                            // Sheet number is empty so, take only the title.
                            lstNewSheetName.Add(strSheetTitle);
                        }
                        else
                        {
                            // sheet number is present so, appending sheet number with sign " - " and strSheetTitle name
                            lstNewSheetName.Add(strSheetNumber + " - " + strSheetTitle);
                        }

                        // Unlike the list entry above, this always adds " - ". With no number it
                        // gives " - Title".
                        objClsLayoutInfo.SheetTitle = strSheetNumber + " - " + strSheetTitle;

                        // sheetcount is the position of the layout name just added, so it follows
                        // this table only if every earlier table also had a FileLayoutName row.
                        if (lstNewSheetLytName.Count > 0)
                        {
                            // For example, when three tables each have a layout row, the third
                            // table gives sheetcount 2. If lstOldSheetDwgLoc has fewer entries,
                            // the index throws and the outer catch ends the whole import.
                            int sheetcount = lstNewSheetLytName.Count - 1;
                            int lastInsds = lstOldSheetDwgLoc[sheetcount].LastIndexOf('\\');
                            // This is the old drawing's file name without its folder. For example
                            // "D:\\P\\S1.dwg" gives "S1.dwg", and a value with no backslash is
                            // kept whole.
                            string lytdwgpath = lstOldSheetDwgLoc[sheetcount].Substring(lastInsds + 1);

                            // The drawing is looked up only when the layout was renamed, and it is
                            // looked up under its old file name.
                            if (!lstOldSheetLytName[sheetcount].Equals(lstNewSheetLytName[sheetcount]))
                            {
                                // The file name from the table is replaced by the old one, so the
                                // search looks for the drawing that still carries the old layout
                                // name.
                                strFileName = lytdwgpath;
                                // The candidate folders are tried in a fixed order, and the first
                                // file that exists wins. strdstPath comes first, then relative,
                                // UNC, environment, special, local and finally the table's file
                                // path.
                                if (File.Exists(strdstPath + strFileName))
                                {
                                    // strdstPath: where source sheetset folder is created
                                    lstNewSheetDwgLoc.Add(strdstPath + strFileName);
                                    // The first match is stored both in lstNewSheetDwgLoc and in
                                    // objClsLayoutInfo. The rename call later works on the drawing
                                    // at this location.
                                    objClsLayoutInfo.strDrawingLocation = strdstPath + strFileName;
                                }
                                else if (File.Exists(strdstPath + RELTVPATH + strFileName))
                                {
                                    // strdstPath is used as it is, so it must already end in a
                                    // separator to form a path. For example "C:\\Out\\" + "Sub\\"
                                    // + "S1.dwg" gives "C:\\Out\\Sub\\S1.dwg".
                                    lstNewSheetDwgLoc.Add(strdstPath + RELTVPATH + strFileName);
                                    objClsLayoutInfo.strDrawingLocation = strdstPath + RELTVPATH + strFileName;
                                }
                                else if (File.Exists(UNCPATH + strFileName))
                                {
                                    // The shared path values already end in a backslash when they
                                    // are not empty. An empty one leaves just the file name, which
                                    // File.Exists resolves against the current directory.
                                    lstNewSheetDwgLoc.Add(UNCPATH + strFileName);
                                    objClsLayoutInfo.strDrawingLocation = UNCPATH + strFileName;
                                }
                                else if (File.Exists(ENVIRNMNTPATH + strFileName))
                                {
                                    // The environment path is checked as stored in the table row,
                                    // with any variable text left as it is.
                                    lstNewSheetDwgLoc.Add(ENVIRNMNTPATH + strFileName);
                                    objClsLayoutInfo.strDrawingLocation = ENVIRNMNTPATH + strFileName;
                                }
                                else if (File.Exists(SPECIALPATH + strFileName))
                                {
                                    lstNewSheetDwgLoc.Add(SPECIALPATH + strFileName);
                                    objClsLayoutInfo.strDrawingLocation = SPECIALPATH + strFileName;
                                }
                                else if (File.Exists(LOCALPATH + strFileName))
                                {
                                    lstNewSheetDwgLoc.Add(LOCALPATH + strFileName);
                                    objClsLayoutInfo.strDrawingLocation = LOCALPATH + strFileName;
                                }
                                else if (File.Exists(strFilePath + strFileName))
                                {
                                    // strFilePath is the per-table FilePath value with its
                                    // trailing separator added above. It is the last folder tried
                                    // before the fallback below.
                                    lstNewSheetDwgLoc.Add(strFilePath + strFileName);
                                    objClsLayoutInfo.strDrawingLocation = strFilePath + strFileName;
                                }
                                else
                                {
                                    // This try covers only the last-resort lookup. Any exception
                                    // here, including an index beyond the old lists or the path
                                    // table, becomes a missing-drawing entry and does not stop the
                                    // import.
                                    try
                                    {
                                        string strVault = string.Empty;
                                        if (string.IsNullOrEmpty(RELTVPATH))
                                        {
                                            // A null or empty relative path becomes "". The join
                                            // below then reduces to strdstPath followed by the
                                            // file name.
                                            RELTVPATH = string.Empty;
                                        }
                                        else
                                        {
                                            // This drops the first two characters, which assumes
                                            // the relative path starts with a two-character
                                            // prefix. A shorter value throws and is reported as a
                                            // missing drawing.
                                            RELTVPATH = RELTVPATH.Remove(0, 2);
                                        }
                                        // For example, a relative value ".\\Sub\\" with its first
                                        // two characters removed gives "Sub\\", so the path is
                                        // strdstPath + "Sub\\S1.dwg". The shortened value stays in
                                        // the shared RELTVPATH for later tables.
                                        string strVaultPath = strdstPath + RELTVPATH + strFileName;

                                        if (File.Exists(strVaultPath))
                                        {
                                            lstNewSheetDwgLoc.Add(strVaultPath);
                                            objClsLayoutInfo.strDrawingLocation = strVaultPath;
                                        }
                                        else
                                        {
                                            // Fall back to the old drawing location or to the paths stored with the sheet
                                            var sheetPaths = sheetFilePathTable.ElementAt(count);
                                            // When nothing is found, strVault stays empty and an
                                            // empty location is added, so lstNewSheetDwgLoc keeps
                                            // one entry per renamed sheet.
                                            if (lstOldSheetDwgLoc.Count > 0 && lstOldSheetDwgLoc[count].ToString() != null && File.Exists(lstOldSheetDwgLoc[count].ToString()))
                                            {
                                                // The old location is used only if that file still
                                                // exists. The stored values below are taken without
                                                // any existence check, in the order environment,
                                                // UNC, file name, local and special.
                                                strVault = lstOldSheetDwgLoc[count].ToString();
                                            }
                                            else if (sheetPaths != null && sheetPaths.Count > 0 && sheetPaths[0] != null && sheetPaths[0].Environment_path != null)
                                            {
                                                // This stored value is the one from before the
                                                // import, taken from the first LINQ copy.
                                                strVault = sheetPaths[0].Environment_path.Value;
                                            }
                                            else if (sheetPaths != null && sheetPaths.Count > 0 && sheetPaths[0] != null && sheetPaths[0].Unc_path != null)
                                            {
                                                strVault = sheetPaths[0].Unc_path.Value;
                                            }
                                            else if (sheetPaths != null && sheetPaths.Count > 0 && sheetPaths[0] != null && sheetPaths[0].Full_path != null)
                                            {
                                                strVault = sheetPaths[0].Full_path.Value;
                                            }
                                            else if (sheetPaths != null && sheetPaths.Count > 0 && sheetPaths[0] != null && sheetPaths[0].Local_path != null)
                                            {
                                                strVault = sheetPaths[0].Local_path.Value;
                                            }
                                            else if (sheetPaths != null && sheetPaths.Count > 0 && sheetPaths[0] != null && sheetPaths[0].Special_path != null)
                                            {
                                                strVault = sheetPaths[0].Special_path.Value;
                                            }
                                            // This entry can be a stored path that does not exist,
                                            // or an empty string when none of the checks matched.
                                            lstNewSheetDwgLoc.Add(strVault);
                                            objClsLayoutInfo.strDrawingLocation = strVault;
                                        }
                                    }
                                    catch
                                    {
                                        // Missing drawings are listed in the final prompt
                                        string missingDwgFileName;

                                        // A drawing is reported missing only when an exception was
                                        // thrown above, not when strVault ended up empty.
                                        if (!string.IsNullOrWhiteSpace(strSheetNumber))
                                        {
                                            // For example, sheet number "S1", title "Plan" and
                                            // last file "Z.dwg" give "S1-Plan (Z.dwg)". The hyphen
                                            // has no spaces here, unlike the " - " used in
                                            // lstNewSheetName.
                                            missingDwgFileName = strSheetNumber + "-" + strSheetTitle + " (" + strLastDwgFileName + ")";
                                        }
                                        else
                                        {
                                            missingDwgFileName = strSheetTitle + " (" + strLastDwgFileName + ")";
                                        }
                                        // Nothing is added to lstNewSheetDwgLoc on this path, so
                                        // that list has no entry for this sheet.
                                        missingDwgFiles.Add(missingDwgFileName);
                                    }
                                }
                            }
                        }

                        // counter stays 0 only if no AcSmSheet matched this table's sheet ID and
                        // the ID was not blank. That case cancels the whole import.
                        int counter = 0;

                        // Each AcSmSheet node is tried in document order until one carries the
                        // table's ID. The ID lookup inside gives the same result for every node of
                        // the same table.
                        foreach (XmlNode allnode in allNodes)
                        {
                            // An exception for one node skips the rest of that node's edits. If
                            // that node was the matching one, the break is never reached, and the
                            // loop tries the later nodes.
                            try
                            {
                                // Single quotes are doubled because DataTable.Select uses SQL-like
                                // literals. For example "O'Neil" becomes 'O''Neil'.
                                strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("SheetID").Replace("'", "''") + "'";
                                // drFound holds every row whose Property column equals the SheetID
                                // label. Only the first one is used.
                                drFound = dt.Select(strFilter);

                                string strsSheetID = "";

                                if (drFound.Length != 0)
                                {
                                    strsSheetID = drFound[0][1].ToString();
                                }

                                // The ID is stored before the match test, so objClsLayoutInfo
                                // always carries the table's ID even when no node matches.
                                objClsLayoutInfo.SheetID = strsSheetID;

                                // If sheet id is empty then no new layout is added inside sheet set
                                if (string.IsNullOrWhiteSpace(strsSheetID))
                                {
                                    // A blank ID means a sheet that is not in the file yet, so it
                                    // does not count as a failed match.
                                    counter = 1;
                                }

                                // If a sheet node has no ID attribute this throws, and the catch
                                // below skips that node.
                                if (allnode.Attributes["ID"].Value.ToString().Trim().Equals(strsSheetID))
                                {
                                    // From here on only the matching sheet is edited. The flags
                                    // below record which properties were found, so the missing
                                    // ones can be added after the loop.
                                    counter = 1;
                                    // titleflag and plotflag track the sheet-level Title and
                                    // DoNotPlot properties. The propflags track the layout
                                    // reference's path properties, and nameflag records that the
                                    // layout Name was written.
                                    bool titleflag = false;
                                    bool plotflag = false;
                                    bool propflag1 = false;
                                    bool nameflag = false;
                                    bool propflag3 = false;
                                    bool propflag4 = false;
                                    bool propflag2 = false;
                                    bool propflag5 = false;
                                    bool propflag = false;

                                    // Only the directly enclosing subset's Name is replaced, and
                                    // only when the table's Folder value is not empty.
                                    if (allnode.ParentNode.Name.Equals("AcSmSubset"))
                                    {
                                        // Every child of the parent subset, including sheets and
                                        // nested subsets, is asked for a propname attribute. A
                                        // child without one throws, and the node catch below then
                                        // skips this sheet's edits.
                                        foreach (XmlNode node1 in allnode.ParentNode)
                                        {
                                            if (node1.Attributes["propname"].Value.Equals("Name"))
                                            {
                                                strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("Folder").Replace("'", "''") + "'";
                                                drFound = dt.Select(strFilter);
                                                string str_f_ = "";

                                                if (drFound.Length != 0)
                                                {
                                                    str_f_ = drFound[0][1].ToString();
                                                }

                                                // An empty or missing Folder value keeps the subset
                                                // name unchanged, so a blank cell never clears a
                                                // subset name.
                                                node1.InnerText = !str_f_.Equals(String.Empty) ? str_f_ : node1.InnerText;
                                                // Only the first Name child is changed.
                                                break;
                                            }
                                        }
                                    }
                                    // strSubsetValue stays empty for a sheet that is not inside
                                    // any subset. That empty value is then recorded in
                                    // bFolderSubset.
                                    string strSubsetValue = string.Empty;
                                    // This walks up through nested subsets to build a path from
                                    // outer to inner. For example, subsets "A" that holds "B" give
                                    // "A\\B".
                                    if (allnode.ParentNode.Name == "AcSmSubset")
                                    {
                                        // The walk stops at the first ancestor that is not an
                                        // AcSmSubset. A sheet nested two levels deep therefore
                                        // visits two subsets.
                                        for (XmlNode node = allnode.ParentNode;
                                            node != null && node.Name == "AcSmSubset"; node = node.ParentNode)
                                        {
                                            // Each child is checked in its own try, because sheets
                                            // and other children may lack a propname attribute.
                                            // The break takes only the first Name of each subset.
                                            foreach (XmlNode node1 in node.ChildNodes)
                                            {
                                                try
                                                {
                                                    if (node1.Attributes["propname"].Value == "Name")
                                                    {
                                                        if (String.IsNullOrEmpty(strSubsetValue))
                                                        {
                                                            strSubsetValue = node1.InnerText.ToString();
                                                        }
                                                        else
                                                        {
                                                            // Outer names are added in front. For example, a
                                                            // walk that first finds "B" and then its parent "A"
                                                            // ends with "A\\B".
                                                            strSubsetValue = node1.InnerText.ToString() + "\\" + strSubsetValue;
                                                        }
                                                        break;
                                                    }

                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }

                                    // The subset path from before the move is kept per sheet ID,
                                    // and later compared with the table's Subset value.
                                    if (!bFolderSubset.ContainsKey(strsSheetID))
                                    {
                                        // The first recorded path for an ID wins, so a duplicate
                                        // ID in a later table keeps the path found for the first
                                        // one.
                                        bFolderSubset.Add(strsSheetID, strSubsetValue);
                                    }


                                    // Each direct child of the sheet is handled by its element
                                    // name or its propname. The custom property bag is dealt with
                                    // first and then skipped.
                                    foreach (XmlNode lowernode in allnode)
                                    {
                                        if (lowernode.Name == "AcSmCustomPropertyBag")
                                        {
                                            foreach (XmlNode custompropertyvalue in lowernode)
                                            {
                                                if (custompropertyvalue.Name == "AcSmCustomPropertyValue")
                                                {
                                                    try
                                                    {
                                                        // strpropname is the custom property's name. It is
                                                        // matched against the Property column, so custom
                                                        // properties are found by their own name and not by
                                                        // a resource label.
                                                        string strpropname = custompropertyvalue.Attributes["propname"].Value;
                                                        // A custom property with fewer than two children
                                                        // gets an empty Value element, so the edited value
                                                        // has somewhere to go.
                                                        if (custompropertyvalue.ChildNodes.Count < 2)
                                                        {
                                                            // The new Value element is appended after the
                                                            // existing children. Its vt attribute is set to the
                                                            // literal shown.
                                                            XmlElement custompropertyvalueproptag = Doc.CreateElement("AcSmProp");
                                                            custompropertyvalueproptag.SetAttribute("propname", "Value");
                                                            custompropertyvalueproptag.SetAttribute("vt", "8");
                                                            XmlText text9 = Doc.CreateTextNode("");
                                                            custompropertyvalue.AppendChild(custompropertyvalueproptag);
                                                            custompropertyvalue.LastChild.AppendChild(text9);
                                                        }
                                                        // A child without a propname attribute throws here.
                                                        // The outer catch then skips the rest of this custom
                                                        // property, and the other custom properties still go
                                                        // ahead.
                                                        foreach (XmlNode custompropeValueProp in custompropertyvalue.ChildNodes)
                                                        {
                                                            if (custompropeValueProp.Attributes["propname"].Value == "Value")
                                                            {
                                                                try
                                                                {
                                                                    // The property name is quoted with doubled single
                                                                    // quotes, so a name that contains an apostrophe
                                                                    // still forms a valid filter.
                                                                    strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + strpropname.Replace("'", "''") + "'";
                                                                    drFound = dt.Select(strFilter);
                                                                    if (drFound.Length != 0)
                                                                    {
                                                                        // When the name matches more than one row, the
                                                                        // second row is used.
                                                                        custompropeValueProp.InnerText = EncodingNonBreakingSpace(drFound[drFound.Length > 1 ? 1 : 0][1].ToString(), "Grid2", 0);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            // continue skips the propname tests below, since a
                                            // property bag element is never a layout reference or
                                            // a plain property.
                                            continue;
                                        }

                                        // Every path value is read from the table first. The
                                        // layout reference's child properties are then rewritten
                                        // from those values.
                                        if (lowernode.Name == "AcSmAcDbLayoutReference")
                                        {

                                            // Each path label is looked up in its own Select. A
                                            // missing row gives "", and the later checks treat
                                            // that as nothing to write.
                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("FilePath").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);

                                            if (drFound.Length != 0)
                                            {
                                                // Only the FilePath value goes through
                                                // EncodingNonBreakingSpace at this point. The other
                                                // path values below are used as read, and some are
                                                // encoded later when they are written.
                                                strDatabaseTableFilePath = EncodingNonBreakingSpace(drFound[0][1].ToString(), "Grid1", 8);
                                            }
                                            else
                                            {
                                                strDatabaseTableFilePath = "";
                                            }

                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("FileLayoutName").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);

                                            if (drFound.Length != 0)
                                            {
                                                strNewLytName = drFound[0][1].ToString();
                                            }
                                            else
                                            {
                                                strNewLytName = "";
                                            }

                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("FileLayoutPath").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);

                                            if (drFound.Length != 0)
                                            {
                                                // strLayoutPath is appended to every folder value
                                                // written below. For example folder "C:\\Proj\\" and
                                                // layout path "S1.dwg" give "C:\\Proj\\S1.dwg".
                                                strLayoutPath = drFound[0][1].ToString();
                                            }
                                            else
                                            {
                                                strLayoutPath = "";
                                            }

                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("Relative_FileName").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);

                                            if (drFound.Length != 0)
                                            {
                                                strRelatvPath = drFound[0][1].ToString();
                                            }
                                            else
                                            {
                                                strRelatvPath = "";
                                            }

                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("Environ_FileName").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);

                                            if (drFound.Length != 0)
                                            {
                                                strEnvVariable = drFound[0][1].ToString();
                                            }
                                            else
                                            {
                                                strEnvVariable = "";
                                            }

                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("Local_FileName").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);

                                            if (drFound.Length != 0)
                                            {
                                                strLocalcPath = drFound[0][1].ToString();
                                            }
                                            else
                                            {
                                                strLocalcPath = "";
                                            }

                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("SpecialFolder_FileName").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);
                                            if (drFound.Length != 0)
                                            {
                                                strStdLocPath = drFound[0][1].ToString();
                                            }
                                            else
                                            {
                                                strStdLocPath = "";
                                            }

                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("Unc_FileName").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);
                                            if (drFound.Length != 0)
                                            {
                                                strUncPath = drFound[0][1].ToString();
                                            }
                                            else
                                            {
                                                strUncPath = "";
                                            }

                                            // The new layout name is stored for the rename call,
                                            // whether or not a rename happens.
                                            objClsLayoutInfo.strNewLytName = strNewLytName;

                                            // The forward loop updates the path properties and any
                                            // Name that needs no rename. Names that may need a
                                            // rename are left for the reverse loop below.
                                            foreach (XmlNode childNode in lowernode)
                                            {
                                                if (childNode.Name == "AcSmProp")
                                                {
                                                    if (childNode.Attributes["propname"].Value == "Name")
                                                    {
                                                        // When renaming is possible and the name differs,
                                                        // the old name is only recorded here. The actual
                                                        // rename is done in the reverse loop below, which
                                                        // depends on flg.
                                                        if (!childNode.InnerText.Trim().Equals(string.Empty) && childNode.InnerText != strNewLytName && IsRenameLayoutEnabled() && bIsAcCoreConsoleExist)
                                                        {
                                                            // strOldLytName keeps the current name, so the
                                                            // reverse loop can restore it when the user declined
                                                            // the rename.
                                                            objClsLayoutInfo.strOldLytName = childNode.InnerText;
                                                            if (bRenameLayouts)
                                                            {
                                                                flg = true;
                                                            }
                                                            else
                                                            {
                                                                flg = false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // This branch runs when the stored name is blank,
                                                            // already equal, or renaming is unavailable. An
                                                            // empty table value therefore clears the name.
                                                            childNode.InnerText = strNewLytName;
                                                            nameflag = true;
                                                        }
                                                    }
                                                    if (childNode.Attributes["propname"].Value == "FileName")
                                                    {
                                                        // The stored FileName is the table's folder plus the
                                                        // layout path. For example "C:\\Proj\\" +
                                                        // "A101.dwg".
                                                        if (!strDatabaseTableFilePath.Trim().Equals(string.Empty) && childNode.InnerText != strDatabaseTableFilePath + strLayoutPath)
                                                        {
                                                            childNode.InnerText = EncodingNonBreakingSpace(strDatabaseTableFilePath + strLayoutPath, "Grid1", 8);
                                                        }
                                                        // propflag1 is set even when the value did not
                                                        // change, so the missing-property write below is
                                                        // skipped whenever a FileName node exists.
                                                        propflag1 = true;
                                                    }
                                                    if (childNode.Attributes["propname"].Value == "Relative_FileName")
                                                    {
                                                        if (!strRelatvPath.Trim().Equals(string.Empty))
                                                        {
                                                            // Only the file name part of the layout path is
                                                            // added. For example "..\\Dwg\\" +
                                                            // Path.GetFileName("Sub\\S1.dwg") gives
                                                            // "..\\Dwg\\S1.dwg", while FileName above uses the
                                                            // whole layout path.
                                                            strRelatvPath = strRelatvPath + Path.GetFileName(strLayoutPath);
                                                            if (childNode.InnerText != strRelatvPath)
                                                            {
                                                                // The new value is written only when it differs from
                                                                // the stored text, and it goes through
                                                                // EncodingNonBreakingSpace first.
                                                                childNode.InnerText = EncodingNonBreakingSpace(strRelatvPath, "Grid1", 12);
                                                            }
                                                        }

                                                        propflag2 = true;
                                                    }
                                                    if (childNode.Attributes["propname"].Value == "Environ_FileName")
                                                    {
                                                        // Each optional path property is cleared first. It
                                                        // stays empty when the table value is empty or just
                                                        // a backslash.
                                                        childNode.InnerText = "";
                                                        // A value of just a backslash counts as empty, so a
                                                        // row holding only a separator leaves the property
                                                        // cleared.
                                                        if (!strEnvVariable.Trim().Equals(string.Empty) && !strEnvVariable.Trim().Equals(@"\"))
                                                        {
                                                            string ms_Str_UsIt = string.Empty;
                                                            // Known folder prefixes are turned back into
                                                            // variables so the path stays portable. Every
                                                            // branch appends strLayoutPath.
                                                            ms_Str_UsIt = Environment.ExpandEnvironmentVariables("%USERPROFILE%");
                                                            if (strEnvVariable.Contains(ms_Str_UsIt))
                                                            {
                                                                childNode.InnerText = strEnvVariable.Replace(ms_Str_UsIt, "%USERPROFILE%") + strLayoutPath;
                                                            }
                                                            else
                                                            {
                                                                ms_Str_UsIt = string.Empty;
                                                                ms_Str_UsIt = Environment.ExpandEnvironmentVariables("%ProgramFiles%");
                                                                if (strEnvVariable.Contains(ms_Str_UsIt))
                                                                {
                                                                    childNode.InnerText = strEnvVariable.Replace(ms_Str_UsIt, "%ProgramFiles%") + strLayoutPath;
                                                                }
                                                                else
                                                                {
                                                                    ms_Str_UsIt = string.Empty;
                                                                    // HOMEDRIVE usually expands to a drive such as "C:".
                                                                    // Any path that contains it is then stored with the
                                                                    // variable, for example "%HOMEDRIVE%\\Proj\\S1.dwg".
                                                                    ms_Str_UsIt = Environment.ExpandEnvironmentVariables("%HOMEDRIVE%");
                                                                    if (strEnvVariable.Contains(ms_Str_UsIt))
                                                                    {
                                                                        childNode.InnerText = strEnvVariable.Replace(ms_Str_UsIt, "%HOMEDRIVE%") + strLayoutPath;
                                                                    }
                                                                    else
                                                                    {
                                                                        // Only a path with none of the three known prefixes
                                                                        // is passed through EncodingNonBreakingSpace. The
                                                                        // substituted forms above are written as built.
                                                                        childNode.InnerText = EncodingNonBreakingSpace(strEnvVariable + strLayoutPath, "Grid1", 10);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        propflag3 = true;
                                                    }

                                                    if (childNode.Attributes["propname"].Value == "Local_FileName")
                                                    {
                                                        childNode.InnerText = "";
                                                        if (!strLocalcPath.Trim().Equals(string.Empty) && !strLocalcPath.Trim().Equals(@"\"))
                                                        {
                                                            // The local path is cleared above and rewritten here
                                                            // only when the table supplies a real folder.
                                                            childNode.InnerText = EncodingNonBreakingSpace(strLocalcPath + strLayoutPath, "Grid1", 12);
                                                        }
                                                        propflag4 = true;
                                                    }
                                                    if (childNode.Attributes["propname"].Value == "SpecialFolder_FileName")
                                                    {
                                                        childNode.InnerText = "";
                                                        if (!strStdLocPath.Trim().Equals(string.Empty) && !strStdLocPath.Trim().Equals(@"\"))
                                                        {
                                                            string ms_Str_UsIt = string.Empty;
                                                            string ms_Str_Std = string.Empty;
                                                            // Personal is the user's Documents folder. It is
                                                            // tested before Program Files, so a path that
                                                            // contains both is replaced with the Documents
                                                            // token.
                                                            ms_Str_UsIt = Environment.GetFolderPath(Environment.SpecialFolder.Personal);//CSIDL_Personal
                                                            ms_Str_Std = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                                                            if (strStdLocPath.Contains(ms_Str_UsIt))
                                                            {
                                                                // The Documents and Program Files folders are stored
                                                                // as $(CSIDL_...) tokens and not as expanded paths.
                                                                childNode.InnerText = strStdLocPath.Replace(ms_Str_UsIt, @"$(CSIDL_PERSONAL)") + strLayoutPath;
                                                            }
                                                            else if (strStdLocPath.Contains(ms_Str_Std))
                                                            {
                                                                childNode.InnerText = strStdLocPath.Replace(ms_Str_Std, @"$(CSIDL_PROGRAM_FILES)") + strLayoutPath;
                                                            }
                                                            else
                                                            {
                                                                // A special-folder path with neither known folder is
                                                                // stored as the table value plus the layout path,
                                                                // encoded.
                                                                childNode.InnerText = EncodingNonBreakingSpace(strStdLocPath + strLayoutPath, "Grid1", 13);
                                                            }

                                                        }
                                                        propflag5 = true;
                                                    }
                                                    if (childNode.Attributes["propname"].Value == "Unc_FileName")
                                                    {
                                                        childNode.InnerText = "";
                                                        // propflag is set before the value check, so an
                                                        // existing Unc_FileName node always blocks the
                                                        // missing-property write below, even when it was
                                                        // left empty.
                                                        propflag = true;
                                                        if (!strUncPath.Trim().Equals(string.Empty) && !strUncPath.Trim().Equals(@"\"))
                                                        {
                                                            childNode.InnerText = EncodingNonBreakingSpace(strUncPath + strLayoutPath, "Grid1", 0);
                                                        }
                                                    }
                                                }
                                            }
                                            // The loop runs backwards, and the layout rename on
                                            // the drawing is started from here. A failed rename
                                            // adds its error to strLytRnmError, which is shown
                                            // once at the end.
                                            int acSmPropCount = lowernode.ChildNodes.Count - 1;

                                            // The reverse loop sees the Name nodes that the
                                            // forward loop left unchanged because they differed.
                                            // With flg set, the new name is written and the
                                            // drawing's layout is renamed. Otherwise the old name
                                            // is written back.
                                            for (; acSmPropCount >= 0; acSmPropCount--)
                                            {
                                                // Rename Layout to sheet name only when it does not match
                                                XmlNode childss = lowernode.ChildNodes[acSmPropCount];
                                                // This condition is the same test as in the forward
                                                // loop. Because those names were not changed there,
                                                // exactly the same Name nodes match here.
                                                if (childss.Name == "AcSmProp" && childss.Attributes["propname"].Value == "Name" && !childss.InnerText.Trim().Equals(string.Empty) && !childss.InnerText.Trim().Equals(string.Empty) && childss.InnerText != strNewLytName && IsRenameLayoutEnabled() && bIsAcCoreConsoleExist)
                                                {
                                                    if (flg == true)
                                                    {
                                                        childss.InnerText = strNewLytName;
                                                        nameflag = true;

                                                        // RenameLayoutOnDrawingFile receives the old and new
                                                        // names, the drawing location, the title and the
                                                        // sheet ID gathered earlier for this sheet, and
                                                        // reports back through strLytRnmErrorDesc.
                                                        new clsShowSheetSetProperties().RenameLayoutOnDrawingFile(objClsLayoutInfo);
                                                        // A line is added for every attempt, even when
                                                        // strLytRnmErrorDesc is empty. That is why the
                                                        // summary check trims the text before testing it.
                                                        strLytRnmError = strLytRnmError + objClsLayoutInfo.strLytRnmErrorDesc + System.Environment.NewLine;
                                                    }
                                                    else
                                                    {
                                                        // strOldLytName was copied from this same node in
                                                        // the forward loop, so this writes back the text
                                                        // already there.
                                                        childss.InnerText = objClsLayoutInfo.strOldLytName;
                                                    }
                                                }
                                            }

                                            // Writes the values of file paths into xml file if they have something to write but not corrected before
                                            if (!nameflag && flg == true)
                                                WriteImportValuesInXMLFile(lowernode, "Name", strNewLytName);

                                            // FileName is added only when the node was absent and
                                            // both the folder and the layout path are non-empty.
                                            if (!propflag1 && !strDatabaseTableFilePath.Trim().Equals(string.Empty) && !strLayoutPath.Trim().Equals(string.Empty))
                                                WriteImportValuesInXMLFile(lowernode, "FileName", strDatabaseTableFilePath + strLayoutPath);

                                            // strRelatvPath already has the file name added when a
                                            // Relative_FileName node existed. That case is
                                            // excluded by propflag2, so here the layout path is
                                            // added once.
                                            if (!propflag2 && !strLayoutPath.Trim().Equals(string.Empty) && strRelatvPath != "")
                                                WriteImportValuesInXMLFile(lowernode, "Relative_FileName", strRelatvPath + strLayoutPath);

                                            // The added Environ_FileName uses the table value as
                                            // it is, without the %USERPROFILE%, %ProgramFiles% or
                                            // %HOMEDRIVE% substitution done for an existing node.
                                            if (!propflag3 && !strLayoutPath.Trim().Equals(string.Empty) && strEnvVariable != "")
                                                WriteImportValuesInXMLFile(lowernode, "Environ_FileName", strEnvVariable + strLayoutPath);

                                            // Local and special paths are added the same way, as
                                            // the folder plus the layout path, when the sheet had
                                            // no such node.
                                            if (!propflag4 && !strLayoutPath.Trim().Equals(string.Empty) && strLocalcPath != "")
                                                WriteImportValuesInXMLFile(lowernode, "Local_FileName", strLocalcPath + strLayoutPath);

                                            if (!propflag5 && !strLayoutPath.Trim().Equals(string.Empty) && strStdLocPath != "")
                                                WriteImportValuesInXMLFile(lowernode, "SpecialFolder_FileName", strStdLocPath + strLayoutPath);

                                            // The UNC path is added only when the sheet had no
                                            // Unc_FileName node at all.
                                            if (!propflag && !strLayoutPath.Trim().Equals(string.Empty) && strUncPath != "")
                                                WriteImportValuesInXMLFile(lowernode, "Unc_FileName", strUncPath + strLayoutPath);
                                        }
                                        else if (lowernode.Attributes["propname"].Value == "Number")
                                        {
                                            // An element without a propname attribute throws at
                                            // these tests, and the node catch then skips the rest
                                            // of this sheet's edits.
                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("SheetNumber").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);
                                            if (drFound.Length != 0)
                                            {
                                                // The sheet number is written as read, while the
                                                // title and the following properties go through
                                                // EncodingNonBreakingSpace.
                                                lowernode.InnerText = drFound[0][1].ToString();
                                            }
                                        }
                                        else if (lowernode.Attributes["propname"].Value == "Title")
                                        {
                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("SheetTitle").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);

                                            if (drFound.Length != 0)
                                            {
                                                lowernode.InnerText = EncodingNonBreakingSpace(drFound[0][1].ToString(), "Grid1", 1);
                                            }
                                            // titleflag is set even when the table has no title
                                            // row, so an existing Title is never duplicated.
                                            titleflag = true;
                                        }
                                        else if (lowernode.Attributes["propname"].Value == "Description" || lowernode.Attributes["propname"].Value == "Desc")
                                        {
                                            // Both Description and Desc are filled from the same
                                            // description row.
                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("description").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);

                                            if (drFound.Length != 0)
                                            {
                                                lowernode.InnerText = EncodingNonBreakingSpace(drFound[0][1].ToString(), "Grid1", 2);
                                            }
                                        }
                                        else if (lowernode.Attributes["propname"].Value == "DoNotPlot")
                                        {
                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("Includeforpublish").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);
                                            if (drFound.Length != 0)
                                            {
                                                strsPlotValue = EncodingNonBreakingSpace(drFound[0][1].ToString(), "Grid1", 3);
                                            }
                                            else
                                            {
                                                // A missing Includeforpublish row counts as "no", so
                                                // such a sheet gets -1.
                                                strsPlotValue = m_ResourceManager.GetString("no");
                                            }

                                            // The file stores DoNotPlot, the inverse of "include
                                            // for publish". Answering "no" is stored as -1, and
                                            // anything else as 0.
                                            if (strsPlotValue.ToUpper() == m_ResourceManager.GetString("no").ToUpper())
                                            {
                                                // Both sides are upper-cased, so "No", "NO" and "no"
                                                // all give -1 when the resource text is "no".
                                                lowernode.InnerText = "-1";
                                            }
                                            else
                                            {
                                                lowernode.InnerText = "0";
                                            }
                                            plotflag = true;
                                        }
                                        else if (lowernode.Attributes["propname"].Value == "RevisionNumber")
                                        {
                                            // Revision number, revision date, purpose and category
                                            // all follow the same pattern. Only an existing
                                            // element is updated, and only when the table has the
                                            // row.
                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("revisionNumber").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);
                                            if (drFound.Length != 0)
                                            {
                                                lowernode.InnerText = EncodingNonBreakingSpace(drFound[0][1].ToString(), "Grid1", 4);
                                            }
                                        }
                                        else if (lowernode.Attributes["propname"].Value == "RevisionDate")
                                        {
                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("revisionDate").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);
                                            if (drFound.Length != 0)
                                            {
                                                lowernode.InnerText = EncodingNonBreakingSpace(drFound[0][1].ToString(), "Grid1", 5);
                                            }
                                        }
                                        else if (lowernode.Attributes["propname"].Value == "Purpose" || lowernode.Attributes["propname"].Value == "IssuePurpose")
                                        {
                                            // Purpose and IssuePurpose are both filled from the
                                            // purpose row.
                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("purpose").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);
                                            if (drFound.Length != 0)
                                            {
                                                lowernode.InnerText = EncodingNonBreakingSpace(drFound[0][1].ToString(), "Grid1", 6);
                                            }
                                        }
                                        else if (lowernode.Attributes["propname"].Value == "Category")
                                        {
                                            strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("category").Replace("'", "''") + "'";
                                            drFound = dt.Select(strFilter);
                                            if (drFound.Length != 0)
                                            {
                                                lowernode.InnerText = EncodingNonBreakingSpace(drFound[0][1].ToString(), "Grid1", 7);
                                            }
                                        }
                                    }

                                    // Add the properties that have a value but are missing in the sheet
                                    All_Classes.PropertyIfValueExists.AddXmlPropertyIfValueExists(this, Doc, allnode, dt, "SheetNumber", "Number", 0);
                                    // These calls run after the child loop with the same sheet
                                    // node and table. Their last argument is the same number
                                    // passed to EncodingNonBreakingSpace for Desc, the revision
                                    // fields, purpose and category above.
                                    All_Classes.PropertyIfValueExists.AddXmlPropertyIfValueExists(this, Doc, allnode, dt, "description", "Desc", 2);
                                    All_Classes.PropertyIfValueExists.AddXmlPropertyIfValueExists(this, Doc, allnode, dt, "revisionNumber", "RevisionNumber", 4);
                                    All_Classes.PropertyIfValueExists.AddXmlPropertyIfValueExists(this, Doc, allnode, dt, "revisionDate", "RevisionDate", 5);
                                    All_Classes.PropertyIfValueExists.AddXmlPropertyIfValueExists(this, Doc, allnode, dt, "purpose", "IssuePurpose", 6);
                                    All_Classes.PropertyIfValueExists.AddXmlPropertyIfValueExists(this, Doc, allnode, dt, "category", "Category", 7);

                                    // Sheet title and do not plot flag are added when the sheet has none
                                    if (!titleflag)
                                    {
                                        // A sheet without a Title property gets a new element with
                                        // the propname SheetTitle, holding the table's title or an
                                        // empty text.
                                        XmlElement titleProptag = Doc.CreateElement("AcSmProp");
                                        titleProptag.SetAttribute("propname", "SheetTitle");
                                        titleProptag.SetAttribute("vt", "8");
                                        strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("SheetTitle").Replace("'", "''") + "'";
                                        drFound = dt.Select(strFilter);
                                        if (drFound.Length != 0)
                                        {
                                            // strsPlotValue is reused here to hold the title text.
                                            strsPlotValue = drFound[0][1].ToString();
                                        }
                                        else
                                        {
                                            strsPlotValue = "";
                                        }

                                        // The text node is attached to the element just appended,
                                        // which is allnode.LastChild.
                                        XmlText text8 = Doc.CreateTextNode(EncodingNonBreakingSpace(strsPlotValue, "Grid1", 1));
                                        allnode.AppendChild(titleProptag);
                                        allnode.LastChild.AppendChild(text8);
                                        titleflag = true;
                                    }

                                    if (!plotflag)
                                    {
                                        // A missing DoNotPlot gets the same -1 or 0 rule as above.
                                        // The comparison here uses the raw table value, without
                                        // EncodingNonBreakingSpace.
                                        XmlElement plotProptag = Doc.CreateElement("AcSmProp");
                                        plotProptag.SetAttribute("propname", "DoNotPlot");
                                        plotProptag.SetAttribute("vt", "2");
                                        strFilter = m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = '" + m_ResourceManager.GetString("Includeforpublish").Replace("'", "''") + "'";
                                        drFound = dt.Select(strFilter);
                                        if (drFound.Length != 0)
                                        {
                                            strsPlotValue = drFound[0][1].ToString();
                                        }
                                        else
                                        {
                                            strsPlotValue = m_ResourceManager.GetString("no");
                                        }

                                        XmlText plotText;
                                        if (strsPlotValue.ToUpper() == m_ResourceManager.GetString("no").ToUpper())
                                        {
                                            plotText = Doc.CreateTextNode("-1");
                                        }
                                        else
                                        {
                                            plotText = Doc.CreateTextNode("0");
                                        }
                                        allnode.AppendChild(plotProptag);
                                        allnode.LastChild.AppendChild(plotText);
                                        plotflag = true;
                                    }
                                    // Once this table's sheet is found, no other nodes are
                                    // checked.
                                    break;
                                }
                            }
                            catch (System.Exception ex)
                            {
                                // The exception text is built and then dropped, so a failure on
                                // one node leaves no message or log entry.
                                ex.ToString();
                            }
                        }

                        if (counter == 0)
                        {
                            // The new-sheet lists are cleared so a half-finished import leaves
                            // nothing behind. By now, earlier tables have already been written
                            // into Doc, but Doc has not been saved.
                            lstNewSheetId.Clear();
                            lstNewSheetName.Clear();
                            lstNewSheetLytName.Clear();
                            lstNewSheetDwgLoc.Clear();
                            // The user is told the sheet set is not valid, and Doc is not saved to
                            // the file.
                            DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("SelectVaildSheetSet"), m_ResourceManager.GetString("SSMPropEditor"),
                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }

                    // The dialog is modal, so the error summary and the save below wait until it
                    // is closed.
                    if (missingDwgFiles.Count > 0)
                    {
                        var files = new All_Forms.frmMissingFilesDialog(missingDwgFiles);
                        files.ShowDialog();
                    }

                    // The layout-rename summary is skipped entirely if any error is the *VARIES*
                    // layout-name message.
                    if (!string.IsNullOrEmpty(strLytRnmError.Trim().ToString()) && !strLytRnmError.Contains("New layout name is invalid: \"*VARIES*\"\r\n"))
                    {
                        // The header and all collected errors are joined with blank lines and
                        // passed through MessageSplit before they are shown.
                        string newLytRnmError = All_Classes.ClsLogError.MessageSplit(m_ResourceManager.GetString("LayoutRenamingHeader") + System.Environment.NewLine + System.Environment.NewLine + strLytRnmError, 800);
                        DevComponents.DotNetBar.MessageBoxEx.Show(newLytRnmError, m_ResourceManager.GetString("SSMPropEditor"),
                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    // A failure after the inner block, during the tree rebuild, only resets the
                    // cursor. No message is shown, and the method returns true.
                    try
                    {
                        // This block covers the save, the subset moves and the grid clearing. A
                        // failure here shows the error, logs it and returns false, even though the
                        // file may already be saved.
                        try
                        {
                            // Doc is saved before the subset moves, because those moves work on a
                            // fresh LINQ copy and save it to the same file.
                            using (XmlTextWriter writer = new XmlTextWriter(xmlpath, null))
                            {
                                // Formatting.None writes the XML without indentation.
                                writer.Formatting = Formatting.None;
                                Doc.Save(writer);
                            }

                            // xe is reloaded from the saved Doc, so the subset moves see this
                            // import's edits and not the state from before the import.
                            xe = XElement.Load(new XmlNodeReader(Doc));

                            // A failure during the moves is only written to the console. Any moves
                            // already saved stay in the file, and the grid clearing still runs.
                            try
                            {
                                foreach (DataTable dt1 in DSSheetProp.Tables)
                                {
                                    // This filter uses the literal labels 'Sheet ID' and 'Subset'
                                    // and not the resource strings, so it only works when the
                                    // tables use those English labels.
                                    var sheetselect = dt1.Select("Property = 'Sheet ID'");
                                    if (sheetselect.Length != 0)
                                    {
                                        string sheetid = sheetselect[0][1].ToString();
                                        // Only the first sheet with this ID is moved. A sheet
                                        // element without an ID attribute throws here and ends all
                                        // remaining moves.
                                        var newElement1 = xe.Descendants("AcSmSheet").FirstOrDefault(r => r.Attribute("ID").Value == sheetid);

                                        if (newElement1 != null)
                                        {
                                            sheetselect = dt1.Select("Property = 'Subset'");

                                            // A missing or empty Subset value goes to the else
                                            // branch, which places the sheet before the first
                                            // subset.
                                            if (sheetselect.Length != 0 && sheetselect[0][1].ToString() != "")
                                            {
                                                // newSubset is split on backslashes into levels. For
                                                // example "A\\B" gives the levels "A" and "B".
                                                string newSubset = sheetselect[0][1].ToString();

                                                // A sheet is only moved when its subset path was
                                                // recorded above and has changed.
                                                if (bFolderSubset.ContainsKey(sheetid) && bFolderSubset[sheetid] != newSubset)
                                                {
                                                    // Walk the new subset path level by level and move the sheet into it
                                                    string[] SplitSubSet = newSubset.Split('\\');

                                                    // blnNewSubs records that an earlier level was
                                                    // created or renamed. blnSubset records that any
                                                    // level needed work, which decides whether the final
                                                    // direct move runs.
                                                    bool blnNewSubs = false;
                                                    bool blnSubset = false;
                                                    // Levels are handled from outer to inner, so a
                                                    // parent subset created at level i can be found at
                                                    // level i+1.
                                                    for (int i = 0; i < SplitSubSet.Length; i++)
                                                    {
                                                        // Subsets are looked up anywhere in the file by
                                                        // name, so two subsets with the same name at
                                                        // different levels cannot be told apart.
                                                        XElement xeElms = xe.Descendants("AcSmSubset").FirstOrDefault(r => r.Attribute("propname")?.Value == SplitSubSet[i]);

                                                        string strOldSheetFolder = bFolderSubset[sheetid];
                                                        // The old path is split again for every level. For
                                                        // example an old path "A" has one entry, so every
                                                        // deeper new level counts as "New".
                                                        string[] strOldSheetSubset = strOldSheetFolder.Split('\\');
                                                        // "New" marks a level that the old path did not
                                                        // have. For example, old "A" and new "A\\B" give
                                                        // "New" at index 1.
                                                        string OldModifiedValue = strOldSheetSubset.Length > i && strOldSheetSubset[i] != "" ? strOldSheetSubset[i] : "New";

                                                        // A level needs work when no subset has that name or
                                                        // when the old path differs at that level. For
                                                        // example old "A" and new "C" differ at index 0.
                                                        if (xeElms == null || OldModifiedValue != SplitSubSet[i])
                                                        {

                                                            blnSubset = true;
                                                            blnNewSubs = true;
                                                            // The old subset name at this level differs from the
                                                            // new one.
                                                            if (OldModifiedValue != "New")
                                                            {
                                                                bool folderFound = false;
                                                                // All tables are scanned, including the one being
                                                                // moved, so a sheet whose own Subset contains the
                                                                // old name at some level keeps that subset in place.
                                                                foreach (DataTable table in DSSheetProp.Tables)
                                                                {
                                                                    // Check whether the old subset is still used by any sheet
                                                                    sheetselect = table.Select("Property = 'Subset'");
                                                                    if (sheetselect.Length != 0)
                                                                    {
                                                                        string lytFolder = sheetselect[0][1].ToString();
                                                                        string[] lytFolders = lytFolder.Split('\\');

                                                                        for (int subFolder = 0; subFolder < lytFolders.Length; subFolder++)
                                                                        {
                                                                            // Any level counts. For example old name "A" is
                                                                            // found in another table whose Subset is "X\\A".
                                                                            if (lytFolders[subFolder] == OldModifiedValue)
                                                                            {
                                                                                folderFound = true;
                                                                                break;
                                                                            }
                                                                        }
                                                                    }

                                                                    if (folderFound)
                                                                    {
                                                                        break;
                                                                    }

                                                                }

                                                                // If another sheet still uses the old name, the old
                                                                // subset is copied under the new name and left in
                                                                // place. Otherwise it is renamed.
                                                                if (folderFound)
                                                                {
                                                                    // The old subset is the first subset with that name
                                                                    // whose first descendant sheet is this one. A null
                                                                    // result skips the copy and the sheet stays where it
                                                                    // is.
                                                                    XElement xeRegularNode = xe.Descendants("AcSmSubset").FirstOrDefault(r => r.Attribute("propname")?.Value == OldModifiedValue && r.Descendants("AcSmSheet").Attributes("ID").FirstOrDefault()?.Value == sheetid);

                                                                    if (xeRegularNode != null)
                                                                    {
                                                                        // The copy gets new IDs so it does not clash with
                                                                        // the original subset.
                                                                        XElement xeRegIns = new XElement("AcSmSubset",
                                                                       new XAttribute("clsid", "g" + System.Guid.NewGuid()), new XAttribute("ID", "g" + System.Guid.NewGuid()));

                                                                        // The copy takes the subset's leading children in
                                                                        // order and stops at its first subset or sheet
                                                                        // child. Leaf children get the old name replaced by
                                                                        // the new one and a fresh ID.
                                                                        foreach (XElement rgparentNode in xeRegularNode.Elements())
                                                                        {
                                                                            if (rgparentNode.Name != "AcSmSubset" && rgparentNode.Name != "AcSmSheet")
                                                                            {

                                                                                if (rgparentNode.HasElements)
                                                                                {
                                                                                    // Children that have elements are rebuilt one level
                                                                                    // deep. Their child text is trimmed and copied
                                                                                    // without the name replacement.
                                                                                    XElement xeFetchIns = new XElement(rgparentNode.Name, rgparentNode.Attributes());
                                                                                    XAttribute xEle = xeFetchIns.Attribute("ID");
                                                                                    if (xEle != null)
                                                                                        xEle.Value = "g" + System.Guid.NewGuid();

                                                                                    foreach (XElement C1Elements in rgparentNode.Elements())
                                                                                    {

                                                                                        XElement xeStr = new XElement(C1Elements.Name, C1Elements.Attributes(),
                                                                                       (C1Elements.Value).Trim());

                                                                                        xeFetchIns.Add(xeStr);
                                                                                    }
                                                                                    xeRegIns.Add(xeFetchIns);

                                                                                }

                                                                                else
                                                                                {

                                                                                    XElement xeStrAtrt = new XElement(rgparentNode.Name, rgparentNode.Attributes(),
                                                                                   (rgparentNode.Value).Trim().Replace(OldModifiedValue, SplitSubSet[i]));
                                                                                    XAttribute xEle = xeStrAtrt.Attribute("ID");
                                                                                    if (xEle != null)
                                                                                        xEle.Value = "g" + System.Guid.NewGuid();

                                                                                    xeRegIns.Add(xeStrAtrt);
                                                                                }

                                                                            }

                                                                            else
                                                                            {
                                                                                // The sheet is moved into the copy only at the last
                                                                                // level of the path.
                                                                                if (i + 1 == SplitSubSet.Length)
                                                                                {
                                                                                    xeRegIns.Add(newElement1);
                                                                                    newElement1.Remove();
                                                                                }

                                                                                // The break ends the copy at the first subset or
                                                                                // sheet child, so children after it are not copied.
                                                                                break;
                                                                            }
                                                                        }


                                                                        // The copy becomes the next sibling of the original
                                                                        // subset, at the same depth.
                                                                        xeRegularNode.AddAfterSelf(xeRegIns);
                                                                        // The file is saved after each change, so a failure
                                                                        // at a later level leaves the earlier levels already
                                                                        // written.
                                                                        xe.Save(xmlpath);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // The old name is no longer used by any table, so
                                                                    // the code checks whether the whole new path already
                                                                    // exists. Each level is searched inside the previous
                                                                    // match.
                                                                    XElement nodeExists = xe;
                                                                    bool branchtoTop = false;

                                                                    for (int regularsubset = 0; regularsubset < SplitSubSet.Length; regularsubset++)
                                                                    {
                                                                        var sheetNode = nodeExists.Descendants("AcSmSubset").FirstOrDefault
                                                                          (r => r.Attribute("propname")?.Value == SplitSubSet[regularsubset]);


                                                                        // The first level that cannot be found sets
                                                                        // branchtoTop and ends the walk.
                                                                        if (sheetNode == null)
                                                                        {
                                                                            branchtoTop = true;
                                                                            break;
                                                                        }
                                                                        else
                                                                        {
                                                                            nodeExists = sheetNode;
                                                                        }
                                                                    }

                                                                    if (branchtoTop)
                                                                    {
                                                                        // Rename the old subset values to the new one
                                                                        var SheetPropValues = xe.Descendants("AcSmProp").Where(r => r.Value == OldModifiedValue);
                                                                        // Every AcSmProp in the whole file whose text equals
                                                                        // the old name is renamed, not only the subset's
                                                                        // Name. For example old "A" and new "C" change any
                                                                        // property whose text is exactly "A".
                                                                        foreach (var SheetPropVal in SheetPropValues)
                                                                        {
                                                                            SheetPropVal.Value = SplitSubSet[i];
                                                                        }

                                                                        xe.Save(xmlpath);
                                                                    }
                                                                    else
                                                                    {
                                                                        // When the whole new path already exists, the sheet
                                                                        // is moved into the first subset that still carries
                                                                        // the old name.
                                                                        XElement xeSubset1 = xe.Descendants("AcSmSubset").FirstOrDefault(r => r.Attribute("propname")?.Value == OldModifiedValue);
                                                                        if (xeSubset1 != null)
                                                                        {
                                                                            newElement1.Remove();
                                                                            xeSubset1.Add(newElement1);
                                                                            xe.Save(xmlpath);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (i != 0 && xeElms == null)
                                                            {
                                                                // Add a new subset below the parent subset and move the sheet into it
                                                                XElement xe1 = xe.Descendants("AcSmSubset").FirstOrDefault(r => r.Attribute("propname")?.Value == SplitSubSet[i - 1]);
                                                                // The parent level is looked up by name anywhere in
                                                                // the file. When it is not found, nothing is created
                                                                // at this level.
                                                                if (xe1 != null)
                                                                {
                                                                    XElement xeSubIns = new XElement("AcSmSubset",
                                                                            new XAttribute("clsid", "g" + System.Guid.NewGuid()), new XAttribute("ID", "g" + System.Guid.NewGuid()));

                                                                    // The parent's leading children are copied into the
                                                                    // new subset, with the parent's name replaced by the
                                                                    // level name. For example parent "A" and level "B"
                                                                    // turn a Name "A" into "B".
                                                                    foreach (XElement Element in xe1.Elements())
                                                                    {
                                                                        if (Element.Name == "AcSmSubset" || Element.Name == "AcSmSheet")
                                                                        {
                                                                            // The copy stops at the parent's first subset or
                                                                            // sheet child, like the copy of an old subset above.
                                                                            break;
                                                                        }

                                                                        if (Element.HasElements)
                                                                        {
                                                                            XElement xeFetchIns = new XElement(Element.Name, Element.Attributes());
                                                                            XAttribute xEle = xeFetchIns.Attribute("ID");
                                                                            if (xEle != null)
                                                                                xEle.Value = "g" + System.Guid.NewGuid();

                                                                            foreach (XElement C1Elements in Element.Elements())
                                                                            {

                                                                                XElement xeStr = new XElement(C1Elements.Name, C1Elements.Attributes(),
                                                                               (C1Elements.Value).Trim().Replace(SplitSubSet[i - 1],
                                                                                   SplitSubSet[i]));

                                                                                xeFetchIns.Add(xeStr);
                                                                            }
                                                                            xeSubIns.Add(xeFetchIns);

                                                                        }

                                                                        else
                                                                        {

                                                                            XElement xeStrAtrt = new XElement(Element.Name, Element.Attributes(),
                                                                           (Element.Value).Trim().Replace(SplitSubSet[i - 1],
                                                                               SplitSubSet[i]));
                                                                            XAttribute xEle = xeStrAtrt.Attribute("ID");
                                                                            if (xEle != null)
                                                                                xEle.Value = "g" + System.Guid.NewGuid();

                                                                            xeSubIns.Add(xeStrAtrt);
                                                                        }
                                                                    }

                                                                    // At the last level the sheet goes into the new
                                                                    // subset. At an inner level the subset is created
                                                                    // empty, ready for the next level.
                                                                    if (i + 1 == SplitSubSet.Length)
                                                                    {
                                                                        xeSubIns.Add(newElement1);
                                                                        newElement1.Remove();
                                                                    }

                                                                    // The new subset is added as the last child of the
                                                                    // parent subset.
                                                                    xe1.Add(xeSubIns);
                                                                    xe.Save(xmlpath);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Move the sheet into the subset, or create the subset when it does not exist
                                                                XElement xeSubsetName = xe.Descendants("AcSmSubset").FirstOrDefault(r => r.Attribute("propname")?.Value == SplitSubSet[i]);
                                                                // When the subset already exists, only the last
                                                                // level moves the sheet. An inner level that exists
                                                                // needs no change.
                                                                if (xeSubsetName != null)
                                                                {
                                                                    if (i + 1 == SplitSubSet.Length)
                                                                    {
                                                                        newElement1.Remove();
                                                                        xeSubsetName.Add(newElement1);
                                                                        xe.Save(xmlpath);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // A new top-level subset goes beside the existing
                                                                    // top-level subsets, or under the sheet's own parent
                                                                    // when the file has none. The sheet goes into it only
                                                                    // at the last path level.
                                                                    XElement parentSubsetNode = xe.Descendants("AcSmSubset").FirstOrDefault()?.Parent ?? newElement1.Parent;
                                                                    // The new subset carries only clsid and ID
                                                                    // attributes and fixed child elements, including a
                                                                    // Name child set to the level name. The propname
                                                                    // lookups used in this loop therefore do not match
                                                                    // it.
                                                                    XElement newSubsetFolder = new XElement("AcSmSubset",
                                                                    new XAttribute("clsid", "g" + System.Guid.NewGuid()), new XAttribute("ID", "g" + System.Guid.NewGuid()),
                                                                        new XElement("AcSmAcDbLayoutReference",
                                                                                              new XAttribute("clsid", "g" + System.Guid.NewGuid()),
                                                                                              new XAttribute("ID", "g" + System.Guid.NewGuid()),
                                                                                                new XAttribute("propname", "DefDwtLayout"),
                                                                                              new XAttribute("vt", "13")),
                                                                        new XElement("AcSmProp", new XAttribute("propname", "Desc"), new XAttribute("vt", "8"), "New subset added"),
                                                                        new XElement("AcSmProp", new XAttribute("propname", "Name"), new XAttribute("vt", "8"), SplitSubSet[i]),
                                                                        new XElement("AcSmFileReference",
                                                                                              new XAttribute("clsid", "g" + System.Guid.NewGuid()),
                                                                                              new XAttribute("ID", "g" + System.Guid.NewGuid()),
                                                                                              new XAttribute("propname", "NewSheetLocation"),
                                                                                              new XAttribute("vt", "13"),
                                                                                                new XElement("AcSmProp", new XAttribute("propname", "Environ_FileName"), new XAttribute("vt", "8")),
                                                                                                new XElement("AcSmProp", new XAttribute("propname", "FileName"), new XAttribute("vt", "8")),
                                                                                                new XElement("AcSmProp", new XAttribute("propname", "Relative_FileName"), new XAttribute("vt", "8")),
                                                                                                new XElement("AcSmProp", new XAttribute("propname", "SpecialFolder_FileName"), new XAttribute("vt", "8"))),
                                                                        new XElement("AcSmProp", new XAttribute("propname", "PromptForDwt"), new XAttribute("vt", "2"), "-1"));

                                                                    // The sheet is detached after it is added here.
                                                                    // Detaching an element that already has a parent
                                                                    // leaves the new subset holding a copy, and the
                                                                    // original is removed.
                                                                    if (i + 1 == SplitSubSet.Length)
                                                                    {
                                                                        newSubsetFolder.Add(newElement1);
                                                                        newElement1.Remove();
                                                                    }

                                                                    // If the file has no subset at all, the subset is
                                                                    // added where the sheet was before the move.
                                                                    parentSubsetNode.Add(newSubsetFolder);
                                                                    // The file is saved after the new top-level subset
                                                                    // is placed.
                                                                    xe.Save(xmlpath);
                                                                }

                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Once a new level was created on an earlier pass, a
                                                            // level that matches the old one is copied below the
                                                            // existing subset, so the sheet keeps its full path.
                                                            if ((xeElms != null && OldModifiedValue == SplitSubSet[i]) && blnNewSubs)
                                                            {
                                                                // Folder already exists: copy the old subset below the matching subset and move the sheet
                                                                var oldsheetSubset = xe.Descendants("AcSmSubset").FirstOrDefault(r => r.Attribute("propname")?.Value == OldModifiedValue
                                                                                                                                   && r.Descendants("AcSmSheet").Attributes("ID").FirstOrDefault().Value == sheetid);

                                                                // For a subset with no sheet below it, the inner
                                                                // FirstOrDefault is null and .Value throws, which
                                                                // ends all remaining moves through the catch below.
                                                                if (oldsheetSubset != null)
                                                                {
                                                                    XElement xeRegIns = new XElement("AcSmSubset",
                                                                       new XAttribute("clsid", "g" + System.Guid.NewGuid()), new XAttribute("ID", "g" + System.Guid.NewGuid()));

                                                                    // This copy keeps the text of every child unchanged,
                                                                    // and only the ID attributes are renewed.
                                                                    foreach (XElement rgparentNode in oldsheetSubset.Elements())
                                                                    {
                                                                        if (rgparentNode.Name == "AcSmSubset" || rgparentNode.Name == "AcSmSheet")
                                                                        {
                                                                            break;
                                                                        }

                                                                        if (rgparentNode.HasElements)
                                                                        {
                                                                            XElement xeFetchIns = new XElement(rgparentNode.Name, rgparentNode.Attributes());
                                                                            XAttribute xEle = xeFetchIns.Attribute("ID");
                                                                            if (xEle != null)
                                                                                xEle.Value = "g" + System.Guid.NewGuid();

                                                                            foreach (XElement C1Elements in rgparentNode.Elements())
                                                                            {

                                                                                XElement xeStr = new XElement(C1Elements.Name, C1Elements.Attributes(),
                                                                               (C1Elements.Value).Trim());

                                                                                xeFetchIns.Add(xeStr);
                                                                            }
                                                                            xeRegIns.Add(xeFetchIns);

                                                                        }

                                                                        else
                                                                        {

                                                                            XElement xeStrAtrt = new XElement(rgparentNode.Name, rgparentNode.Attributes(),
                                                                           (rgparentNode.Value).Trim());
                                                                            XAttribute xEle = xeStrAtrt.Attribute("ID");
                                                                            if (xEle != null)
                                                                                xEle.Value = "g" + System.Guid.NewGuid();

                                                                            xeRegIns.Add(xeStrAtrt);
                                                                        }
                                                                    }

                                                                    if (i + 1 == SplitSubSet.Length)
                                                                    {
                                                                        try
                                                                        {
                                                                            // Remove throws when the sheet has no parent. The
                                                                            // empty catch lets the add go ahead either way.
                                                                            newElement1.Remove();
                                                                        }
                                                                        catch (System.Exception)
                                                                        {

                                                                        }

                                                                        xeRegIns.Add(newElement1);
                                                                    }

                                                                    // The copy is added as the last child of the first
                                                                    // subset that carries this level's name.
                                                                    xe.Descendants("AcSmSubset").FirstOrDefault(r => r.Attribute("propname")?.Value == SplitSubSet[i]).Add(xeRegIns);
                                                                    xe.Save(xmlpath);
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // If no level needed a change, the sheet is moved
                                                    // into the subset whose name equals the whole Subset
                                                    // value. That only matches for single-level paths.
                                                    if (!blnSubset)
                                                    {
                                                        XElement xeNewSubset = xe.Descendants("AcSmSubset").FirstOrDefault(r => r.Attribute("propname")?.Value == newSubset);
                                                        if (xeNewSubset != null)
                                                        {
                                                            // This direct move runs only when no level needed
                                                            // work, so the sheet goes into the subset whose name
                                                            // equals the whole Subset value.
                                                            newElement1.Remove();
                                                            xeNewSubset.Add(newElement1);
                                                            xe.Save(xmlpath);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Sheets without a subset are moved ahead of the first subset
                                                XElement xe1 = xe.Descendants("AcSmSubset").FirstOrDefault();
                                                // A sheet whose Subset value is empty is placed just
                                                // before the first subset in the file.
                                                if (xe1 != null)
                                                {
                                                    // The first subset in document order has no subset
                                                    // above it, so the sheet ends up at that outer
                                                    // level, just before it.
                                                    newElement1.Remove();
                                                    xe1.AddBeforeSelf(newElement1);
                                                    xe.Save(xmlpath);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Reads the Name values of all subsets after the moves, from
                                // direct AcSmProp children only.
                                List<string> ssetnam = xe.Descendants("AcSmSubset")
                                     .Elements("AcSmProp")
                                     .Where(x => x.Attribute("propname").Value == "Name")
                                     .Select(x => x.Value)
                                     .ToList();
                            }

                            catch (System.Exception ex)
                            {
                                // The moves' exception text goes only to the console and is not
                                // logged through ClsLogError.
                                Console.WriteLine(ex.ToString());
                            }

                            // Rows are cleared before columns on each grid, so the grids are empty
                            // before the tree reload fills them again.
                            gridSheetSetProp.DataRows.Clear();
                            gridProjectControl.DataRows.Clear();
                            gridSheetCustomProp.DataRows.Clear();
                            gridSheetCreation.DataRows.Clear();
                            gridSheetSetProp.Columns.Clear();
                            gridProjectControl.Columns.Clear();
                            gridSheetCustomProp.Columns.Clear();
                            gridSheetCreation.Columns.Clear();
                            // The handlers are taken off while the grid is cleared, so clearing
                            // rows does not fire selection handlers on a grid that is half empty.
                            gridControl1.CurrentCellChanged -= new EventHandler(gridControl1_CurrentCellChanged);
                            gridControl1.SelectedRowsChanged -= new EventHandler(gridControl1_SelectedRowsChanged);
                            gridControl1.CurrentColumnChanged -= new EventHandler(gridControl1_CurrentColumnChanged);
                            gridControl1.DataRows.Clear();
                            gridControl1.Columns.Clear();
                            gridControl1.Refresh();
                            // Each handler is removed and added once, so the number of attached
                            // handlers stays as it was before the clear.
                            gridControl1.CurrentCellChanged += new EventHandler(gridControl1_CurrentCellChanged);
                            gridControl1.SelectedRowsChanged += new EventHandler(gridControl1_SelectedRowsChanged);
                            gridControl1.CurrentColumnChanged += new EventHandler(gridControl1_CurrentColumnChanged);
                            gridControl2.CurrentCellChanged -= new EventHandler(gridControl2_CurrentCellChanged);
                            gridControl2.SelectedRowsChanged -= new EventHandler(gridControl2_SelectedRowsChanged);
                            // Setting DataSource to null unbinds gridControl2 while its selection
                            // handlers are detached.
                            gridControl2.DataSource = null;
                            gridControl2.CurrentCellChanged += new EventHandler(gridControl2_CurrentCellChanged);
                            gridControl2.SelectedRowsChanged += new EventHandler(gridControl2_SelectedRowsChanged);
                            // hsh and dtsFirstGrid are emptied along with the grids, so nothing
                            // from before the import is kept.
                            hsh.Clear();
                            if (dtsFirstGrid.Tables.Count != 0)
                            {
                                dtsFirstGrid.Tables.Clear();
                            }
                            // bSave is set only after the save and the grid clearing have
                            // succeeded.
                            bSave = true;
                        }
                        catch (System.Exception ex)
                        {
                            // The cursor is reset before the message box, so the error is not
                            // shown under a wait cursor.
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: ImportDataSheet() ->" + ex, m_ResourceManager.GetString("SSMPropEditor"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->ImportDataSheet(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                            // By this point Doc may already be saved to xmlpath, so false does not
                            // mean the file is unchanged.
                            return false;
                        }

                        // The tree lists are cleared before the tree is rebuilt from the saved
                        // file.
                        arrSheetIds.Clear();
                        arrSheetNames.Clear();
                        arrAllNodesinTreeview.Clear();
                        arrSubsets.Clear();
                        advTree1.Refresh();
                        advTree1.Nodes.Clear();
                        // The wait cursor is set again for the reload and tree rebuild.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        // Doc is reloaded from xmlpath, so the tree shows the saved file,
                        // including the subset moves done on the LINQ copy.
                        Doc = new XmlDocument();
                        // Doc is replaced by a fresh instance, so later edits work on the file as
                        // saved, including the subset moves.
                        Doc.Load(xmlpath);
                        // Doc["AcSmDatabase"] is the root element of that name. If it is absent,
                        // the null access throws into the catch below, which only resets the
                        // cursor.
                        var allnodes = Doc["AcSmDatabase"].ChildNodes;
                        arlAllShees.Clear();
                        // arlAllShees is emptied before CheckChildren walks the reloaded root's
                        // children.
                        CheckChildren(allnodes, null);
                        advTree1.Refresh();
                        advTree1.SelectedNodes.Clear();
                        // Reload the editor
                        advTree1.SelectedNode = advTree1.Nodes[0];
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                    catch
                    {
                        // The catch only resets the cursor. No message is shown, and the method
                        // goes on to return true.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The full exception text is shown to the user and then logged with its source,
                // message and stack trace.
                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: ImportDataSheet() ->" + ex, m_ResourceManager.GetString("SSMPropEditor"),
        MessageBoxButtons.OK, MessageBoxIcon.Error);
                string strVariableErr = "SSMPropEditor->ImportDataSheet(): ";
                string strErrorDetails = ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ";
                All_Classes.ClsLogError.TrackAutoChart(strVariableErr, strErrorDetails);
            }

            // The end entry is logged on every path that does not return early, including after an
            // error was caught.
            string strVarDebug2 = "PathCheck: ImportDataSheet(): ends";
            start = DateTime.Now;
            All_Classes.ClsLogError.TrackAutoChart(strVarDebug2, start.ToString());
            // True is returned whenever neither return false is reached: with no tables, after the
            // refresh, or after an error caught above.
            return true;
        }

    }
}
