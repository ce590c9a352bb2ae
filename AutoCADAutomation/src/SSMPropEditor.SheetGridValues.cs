/*
 * Rebuilds the property editor's sheet grid and custom property grid from the loaded sheet set
 * XML, for every sheet selected in the tree. For each selected sheet, addsheetvalue finds the
 * matching AcSmSheet node and fills two tables. One holds the standard properties in a fixed row
 * order, including several path rows checked against the file system. The other holds the sheet's
 * custom properties. The two are joined with dtcopyproperties and stored in dtsData, and
 * GetCommonProperty then merges all per-sheet tables into one, which is split at the custom header
 * into the sheet table kept in dtsFirstGrid and the custom table passed to setGridSizeAndColumn.
 * Path checks run with the process current directory switched to strBrowsedFiledPath and set back
 * to strOrginalCurrentDirectory afterwards, and fields such as strLayoutDWGPath,
 * strLayoutUnderSheet, ServerList, lstPathsCheck and arlNodeCollection are written here and keep
 * their values after the call.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Services;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Layout;
using Microsoft.Win32;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using DevComponents.Editors;
using System.Xml;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Editors;
using AutoCADAutomation.All_Classes;
using System.Data.OleDb;
using DevComponents.DotNetBar.SuperGrid;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;
using DataRow = System.Data.DataRow;
using File = System.IO.File;
namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Rebuilds the sheet and custom property grids from the sheet set XML for every selected
        /// sheet, then merges them into one view through GetCommonProperty. Validation popups stay
        /// off for the whole rebuild and are turned back on in the finally block, so they come back
        /// on even when an exception is caught and shown.
        /// </summary>
        private void addsheetvalue()
        {
            // The flag is raised before the outer try, so the finally block that lowers it covers
            // every step of the rebuild, including the early return after the merge and the path
            // where the outer catch shows an error.
            suppressValidationPopups = true;
            try
            {
                try
                {
                    // Old tables are dropped before any rows are built. The catch is empty, so a
                    // failed clear does not stop the rebuild.
                    if (dtsFirstGrid.Tables.Count != 0)
                    {
                        // Clearing drops the combo table and the sheet table added at the end of
                        // the previous call, so their names are free again when the same tables
                        // are rebuilt and added at the end of this call.
                        dtsFirstGrid.Tables.Clear();
                    }
                }
                catch
                {
                }
                // This is reset to false on every call. It is set to true only after the merge,
                // when row 6 or row 7 of the merged sheet table holds something other than the
                // "varies" marker.
                bNotVaries = false;
                // These three are reassigned for every matched sheet: dtheadsheet gets a fresh
                // custom table, dtlay each custom row, and drHead each standard row. drHead is
                // used once more after the merge to build the rows of the two split tables.
                DataTable dtheadsheet;
                DataRow dtlay;
                DataRow drHead;
                // sheetvalue and cnt carry the label and the value of the standard row being
                // built. The property strings below live outside the sheet loop, so they keep the
                // text of the last sheet that set them; whether that text is written into a row is
                // decided by the per-sheet flags declared inside the loop.
                string sheetvalue = string.Empty;
                string cnt = string.Empty;
                string strSheetTitle = string.Empty;
                string strDonotPlot = string.Empty;
                string strSheetCategory = string.Empty;
                string strSheetDesc = string.Empty;
                string strSheetPurpose = string.Empty;
                string strRevisionDate = string.Empty;
                string strRevisionNumber = string.Empty;
                // strLayoutRelPath only holds the localized label for the file layout path row and
                // the layout name row that close each sheet's standard table.
                string strLayoutRelPath = string.Empty;
                // These eight strings hold what one AcSmAcDbLayoutReference supplies:
                // relatvieFullpath the file name derived from FileName, relativepath that path's
                // folder, and the others the raw text of Relative_FileName (relativepaths),
                // Local_FileName (localfullpath), Name (nameval), Environ_FileName
                // (EnvironeFullablePath), SpecialFolder_FileName (spclfilepath) and Unc_FileName
                // (uncpath).
                string relatvieFullpath = string.Empty;
                string relativepath = string.Empty;
                string nameval = string.Empty;
                string localfullpath = string.Empty;
                string EnvironeFullablePath = string.Empty;
                string relativepaths = string.Empty;
                string spclfilepath = string.Empty;
                string uncpath = string.Empty;
                // This is the localized marker for a value that differs between the selected
                // sheets. Any path that contains it is skipped in every resolution step below.
                string varies = m_ResourceManager.GetString("varies").ToString().Trim();
                // bFlag turns true as soon as the first selected sheet has run the grid reset,
                // whether or not that sheet is then found in the XML, so the reset happens once
                // per call even when no node matches.
                bool bFlag = false;
                // Every AcSmSheet node in the document is loaded once here. Each selected sheet is
                // then matched against this list by its ID attribute.
                XmlNodeList ndlstSheetsRtrn = Doc.SelectNodes(".//AcSmSheet");

                // arrSelectedNodes and arrSelectedSheetIDs are read with the same index i. A
                // missing entry is swallowed by the try/catch below, and strHashNo then keeps its
                // value from the previous iteration.
                for (int i = 0; i < arrSelectedNodes.Count; i++)
                {
                    // Each flag records whether the matched sheet supplied that property. They are
                    // created anew for every selected sheet, so a property the sheet lacks yields
                    // an empty cell instead of the previous sheet's text. bSheetDescP and
                    // bSheetPurposeP enforce the first-match rule for description and purpose.
                    bool bDescProp = false;
                    bool bSheetTitleProp = false;
                    bool bDoNotPlotProp = false;
                    bool bCategoryProp = false;
                    bool bRevisionDateProp = false;
                    bool bRevisionNumberProp = false;
                    bool bPurposeProp = false;
                    bool bSheetNumberProp = false;
                    bool bSheetPurposeP = false;
                    bool bSheetDescP = false;
                    // Sheets are processed only while the tree has a selected node. The check does
                    // not depend on i, so it passes or fails the same way for every selected
                    // sheet.
                    if (advTree1.SelectedNode != null && advTree1.Parent != null)
                    {
                        // newSelectedSheetID keeps its empty default when the array read below
                        // fails, and that empty string is then what arlNodeCollection would record
                        // for a sheet without a UNC path.
                        string newSelectedSheetID = string.Empty;
                        bool flag = false;
                        try
                        {
                            // arrSelectedNodes supplies the ID recorded for a sheet without a
                            // usable UNC path, while arrSelectedSheetIDs supplies strHashNo, which
                            // is compared with each node's ID attribute. A null entry makes
                            // ToString throw here, and that is swallowed the same way as a missing
                            // index.
                            newSelectedSheetID = arrSelectedNodes[i].ToString();
                            strHashNo = arrSelectedSheetIDs[i].ToString();
                        }
                        catch { }

                        // bFlag makes the grid reset run only once per call, on the first selected
                        // sheet. Later sheets add their tables to dtsData and do not clear what
                        // earlier sheets produced. flag is never set to true here.
                        if (!bFlag && !flag)
                        {
                            // The handlers are removed before the DataSource is nulled so that
                            // clearing the grid does not fire selection or current-cell logic
                            // against rows that are being thrown away. They are attached again
                            // straight after.
                            gridControl2.CurrentCellChanged -= new EventHandler(gridControl2_CurrentCellChanged);
                            gridControl2.SelectedRowsChanged -= new EventHandler(gridControl2_SelectedRowsChanged);
                            // Removing a handler before adding it keeps the subscription count
                            // steady: a handler that was attached once stays attached once, and
                            // one that was not attached ends up attached once.
                            gridControl2.DataSource = null;
                            gridControl2.CurrentCellChanged += new EventHandler(gridControl2_CurrentCellChanged);
                            gridControl2.SelectedRowsChanged += new EventHandler(gridControl2_SelectedRowsChanged);
                            // The width handlers are only removed here and are not attached again
                            // in this method.
                            foreach (Xceed.Grid.Column clm in gridControl2.Columns)
                            {
                                clm.WidthChanged -= new EventHandler(column_WidthChanged);
                            }
                            foreach (Xceed.Grid.Column clm in gridControl1.Columns)
                            {
                                clm.WidthChanged -= new EventHandler(column_WidthChangedGrid1);
                            }
                            // This second clear runs only on the first selected sheet of the call
                            // and, like the first one, ignores failures; nothing adds tables to
                            // dtsFirstGrid between the two clears.
                            try
                            {
                                if (dtsFirstGrid.Tables.Count != 0)
                                {
                                    dtsFirstGrid.Tables.Clear();
                                }
                            }
                            catch
                            {

                            }
                            try
                            {

                                // The handlers are detached while rows and columns are cleared.
                                // The finally block attaches them again even if the clear throws,
                                // so each handler stays subscribed exactly once.
                                gridControl1.CurrentCellChanged -= new EventHandler(gridControl1_CurrentCellChanged);
                                gridControl1.SelectedRowsChanged -= new EventHandler(gridControl1_SelectedRowsChanged);
                                gridControl1.CurrentColumnChanged -= new EventHandler(gridControl1_CurrentColumnChanged);
                                // Rows and columns are both removed, so gridControl1 is left with
                                // no layout at all until it is filled again.
                                gridControl1.DataRows.Clear();
                                gridControl1.Columns.Clear();

                            }
                            catch (System.Exception exError)
                            {
                                // A failed clear is logged and shown, but the rebuild goes on: the
                                // finally block reattaches the handlers, and the sheet scan still
                                // runs against whatever rows remain in the grid.
                                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->addSheetValue():Unable to Clear GridControl1: ", exError.Source + " ==> " + exError.Message + " ==> " + exError.StackTrace + " ==> END ");
                                DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured: addSheetValue():Unable to Clear GridControl1: -> " + exError.Message + Environment.NewLine + exError.StackTrace);
                            }
                            finally
                            {
                                gridControl1.CurrentCellChanged += new EventHandler(gridControl1_CurrentCellChanged);
                                gridControl1.SelectedRowsChanged += new EventHandler(gridControl1_SelectedRowsChanged);
                                gridControl1.CurrentColumnChanged += new EventHandler(gridControl1_CurrentColumnChanged);
                            }
                            // Refreshing here repaints the emptied grid and the tree before the
                            // per-sheet work begins, which includes file-system checks for every
                            // path row.
                            gridControl1.Refresh();
                            advTree1.Refresh();
                            // bFlag is set even when the clear above failed, because the catch
                            // returns control here, so later sheets in this call never repeat the
                            // reset.
                            bFlag = true;
                        }
                        // The full node list is scanned for each selected sheet until a match is
                        // found, so 3 selected sheets among 200 nodes can take up to 600 ID
                        // comparisons. A node without an ID attribute throws a
                        // NullReferenceException, which ends the rebuild through the outer catch.
                        foreach (XmlNode Nd in ndlstSheetsRtrn)
                        {
                            // The ID is trimmed before comparing, but strHashNo is not, so stray
                            // whitespace in the selected ID prevents a match. The break at the end
                            // of this block stops the scan after the first node that matches.
                            if (Nd.Attributes["ID"].Value.ToString().Trim() == strHashNo)
                            {
                                XmlNode Nd1 = Nd;
                                // heading is read but not used later in the method. FirstChild
                                // must exist, otherwise this throws and the outer catch reports
                                // the error.
                                string heading = Nd1.FirstChild.Name.ToString();
                                dtheadsheet = new DataTable();

                                // dtsheet holds the standard properties and dtheadsheet holds the
                                // custom ones. Each starts with a header row whose text is matched
                                // by exact string during the merge, so these literals must stay in
                                // step with the checks that look for "Sheet Properties" and
                                // "SheetCustom Properties".
                                dtsheet = new DataTable();
                                // Both per-sheet tables get the same three localized column names,
                                // and the two split tables built after the merge use them again,
                                // so every table in this method shares one layout of label, value
                                // and copy flag.
                                dtsheet.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                                dtsheet.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                                // The third column is a Boolean copy flag. The string "False" is
                                // converted when the value is assigned.
                                dtsheet.Columns.Add(m_ResourceManager.GetString("Copy"), System.Type.GetType("System.Boolean"));

                                // Column 1 of the header row is never set and stays DBNull; the
                                // split after the merge finds both header rows by their text in
                                // column 0 and leaves them out.
                                drHead = dtsheet.NewRow();
                                drHead[0] = "Sheet Properties";
                                drHead[2] = "False";
                                dtsheet.Rows.Add(drHead);

                                dtheadsheet.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                                dtheadsheet.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                                dtheadsheet.Columns.Add(m_ResourceManager.GetString("Copy"), System.Type.GetType("System.Boolean"));

                                dtlay = dtheadsheet.NewRow();
                                dtlay[0] = "SheetCustom Properties";
                                dtlay[2] = "False";
                                dtheadsheet.Rows.Add(dtlay);

                                // Each child of the sheet node is sorted first by element name,
                                // for the custom property bag and the layout reference, and
                                // otherwise by its propname attribute. The description and purpose
                                // checks further down are separate if statements, so they run for
                                // every child, the bag and layout nodes included, and read
                                // propname on each; a child without that attribute throws.
                                foreach (XmlNode nds in Nd1)
                                {
                                    if (nds.Name == "AcSmCustomPropertyBag")
                                    {
                                        // index advances only for custom properties that received
                                        // a copy flag from SheetCustomProperties, so flags are
                                        // matched to custom properties by position. If the array
                                        // is shorter than the list of properties, the remaining
                                        // ones get "False".
                                        int index = 0;
                                        // Children of the bag other than AcSmCustomPropertyValue
                                        // are passed over and do not advance index, so only real
                                        // custom properties consume copy flags.
                                        foreach (XmlNode h in nds)
                                        {
                                            if (h.Name == "AcSmCustomPropertyValue")
                                            {
                                                // propname becomes the row label exactly as written,
                                                // so two custom properties with the same name
                                                // produce two rows with the same label.
                                                string val = h.Attributes["propname"].Value;
                                                dtlay = dtheadsheet.NewRow();
                                                dtlay[0] = val.ToString();
                                                if (SheetCustomProperties != null && SheetCustomProperties.Length > 0 && index < SheetCustomProperties.Length)
                                                {
                                                    // The entry goes into a Boolean column and is
                                                    // converted on assignment: "True" and "False" are
                                                    // accepted, while text that is not a Boolean makes
                                                    // the assignment throw and stops the rebuild. With
                                                    // two entries and three custom properties, the first
                                                    // two take entries 0 and 1 and the third gets
                                                    // "False".
                                                    dtlay[2] = SheetCustomProperties[index];
                                                    index++;
                                                }
                                                else
                                                {
                                                    dtlay[2] = "False";
                                                }
                                                // When a property has several children whose
                                                // propname is "Value", the last one wins; when it
                                                // has none, column 1 of its row stays DBNull.
                                                foreach (XmlNode hnds in h.ChildNodes)
                                                {
                                                    // Every child is assumed to carry a propname
                                                    // attribute. A child without one throws, and the
                                                    // whole rebuild is abandoned.
                                                    if (hnds.Attributes["propname"].Value == "Value")
                                                    {
                                                        string custmvlue = hnds.InnerText.ToString();
                                                        dtlay[1] = custmvlue.ToString();
                                                    }

                                                }
                                                // Only a custom property value adds a row; any
                                                // other child of the bag is passed over.
                                                dtheadsheet.Rows.Add(dtlay);
                                            }
                                        }
                                    }
                                    else if (nds.Name == "AcSmAcDbLayoutReference")
                                    {
                                        // All path fields are reset for each layout reference so
                                        // that values from an earlier sheet do not carry over into
                                        // this one.
                                        EnvironeFullablePath = string.Empty;
                                        relatvieFullpath = string.Empty;
                                        relativepath = string.Empty;
                                        localfullpath = string.Empty;
                                        nameval = string.Empty;
                                        relativepaths = string.Empty;
                                        spclfilepath = string.Empty;
                                        uncpath = string.Empty;
                                        // Children that are not AcSmProp elements are ignored
                                        // without reading any attribute, because the name test
                                        // comes first in each condition. When the same propname
                                        // appears twice, the later child overwrites the value
                                        // taken from the earlier one.
                                        foreach (XmlNode pdata in nds)
                                        {
                                            // Properties with blank text are ignored, so an empty
                                            // FileName leaves relatvieFullpath empty. The
                                            // fallbacks below then try to fill it.
                                            if (!pdata.InnerText.Trim().Equals(string.Empty))
                                            {
                                                if (pdata.Name == "AcSmProp" && pdata.Attributes["propname"].Value == "Environ_FileName")
                                                {
                                                    EnvironeFullablePath = pdata.InnerText.ToString();
                                                }
                                                else if (pdata.Name == "AcSmProp" && pdata.Attributes["propname"].Value == "FileName")
                                                {
                                                    string realtdpath = pdata.InnerText.ToString();
                                                    // The separator used to rebuild the folder is
                                                    // whichever one the stored path uses; "/" wins if
                                                    // the path contains both. Only the final segment is
                                                    // treated as the file name, and ".dwg" is appended
                                                    // when it is missing. For example, "..\Sheets\A101"
                                                    // gives the file "A101.dwg" and the folder
                                                    // "..\Sheets\".
                                                    char c = realtdpath.Contains("/") ? '/' : '\\';

                                                    // Splitting on both separators handles mixed paths.
                                                    // For "a/b\c.dwg" the segments are "a", "b" and
                                                    // "c.dwg", c is '/', the file name is "c.dwg" and
                                                    // the loop below builds "a/b", which gains the final
                                                    // "/" to become "a/b/".
                                                    string[] strpathName = realtdpath.Split(new char[] { '\\', '/' });
                                                    // Split always returns at least one element, even
                                                    // for text with no separator, so the last segment is
                                                    // always there. A last segment that contains ".dwg"
                                                    // anywhere, in any case, is kept as is: "A101.DWG"
                                                    // stays "A101.DWG".
                                                    if (strpathName.Length > 0)
                                                    {
                                                        if (strpathName[strpathName.Length - 1].ToLower().Contains(".dwg"))
                                                        {
                                                            relatvieFullpath = strpathName[strpathName.Length - 1];
                                                        }
                                                        else
                                                        {
                                                            relatvieFullpath = strpathName[strpathName.Length - 1] + ".dwg";
                                                        }
                                                    }
                                                    relativepath = string.Empty;
                                                    // l counts the segments so that the loop can leave
                                                    // out the last one, which has already been taken as
                                                    // the file name.
                                                    int l = 0;
                                                    // This loop rebuilds the folder from every segment
                                                    // except the last. Empty segments, which come from
                                                    // leading or doubled separators, become a separator,
                                                    // so the "\\" at the start of a UNC path is kept.
                                                    // For example, "\\srv\share\a.dwg" gives
                                                    // "\\srv\share\".
                                                    foreach (string y in strpathName)
                                                    {
                                                        if (!l.Equals(strpathName.Length - 1))
                                                        {
                                                            if (y.Equals(string.Empty))
                                                            {
                                                                relativepath += c.ToString();
                                                            }
                                                            else
                                                            {
                                                                // A separator goes between two names only when
                                                                // relativepath does not already end in one. For
                                                                // "C:\Sheets\A101.dwg", "C:" is taken as is and
                                                                // "Sheets" is joined with a separator to give
                                                                // "C:\Sheets", which gains its final "\" below.
                                                                relativepath = string.IsNullOrEmpty(relativepath) || relativepath.EndsWith(c.ToString())
                                                                     ? relativepath + y : relativepath + c.ToString() + y;
                                                            }
                                                        }
                                                        l++;
                                                    }
                                                    // The folder always ends in a separator so that a
                                                    // file name can be appended to it directly later.
                                                    if (!string.IsNullOrEmpty(relativepath) && !relativepath.EndsWith(c.ToString()))
                                                    {
                                                        relativepath += c.ToString();
                                                    }
                                                }
                                                else if (pdata.Name == "AcSmProp" && pdata.Attributes["propname"].Value == "Local_FileName")
                                                {
                                                    // These branches store the text unchanged;
                                                    // resolving, expanding and display happen only after
                                                    // the whole layout reference has been read.
                                                    localfullpath = pdata.InnerText.ToString();
                                                }
                                                else if (pdata.Name == "AcSmProp" && pdata.Attributes["propname"].Value == "Name")
                                                {
                                                    nameval = pdata.InnerText.ToString();
                                                }
                                                else if (pdata.Name == "AcSmProp" && pdata.Attributes["propname"].Value == "Relative_FileName")
                                                {
                                                    relativepaths = pdata.InnerText.ToString();
                                                }
                                                else if (pdata.Name == "AcSmProp" && pdata.Attributes["propname"].Value == "SpecialFolder_FileName")
                                                {
                                                    spclfilepath = pdata.InnerText.ToString();

                                                }
                                                else if (pdata.Name == "AcSmProp" && pdata.Attributes["propname"].Value == "Unc_FileName")
                                                {
                                                    uncpath = pdata.InnerText.ToString();
                                                }
                                            }
                                        }

                                        // When FileName gave no file name, the name is taken from
                                        // the other stored paths in a fixed order: relative, UNC,
                                        // special folder, environment, local. The first one that
                                        // is not empty wins, even if that file does not exist.
                                        if (string.IsNullOrEmpty(relatvieFullpath))
                                        {
                                            // The fallback fills only the file name. relativepath,
                                            // the folder, stays empty in this case, so the
                                            // combined folder-and-name candidate for the expected
                                            // path is not built, and the result of FindFileName is
                                            // used directly as the file layout path value and in
                                            // strLayoutDWGPath.
                                            if (!string.IsNullOrEmpty(relativepaths))
                                            {
                                                relatvieFullpath = FindFileName(relativepaths);
                                            }
                                            else if (!string.IsNullOrEmpty(uncpath))
                                            {
                                                relatvieFullpath = FindFileName(uncpath);
                                            }
                                            else if (!string.IsNullOrEmpty(spclfilepath))
                                            {
                                                relatvieFullpath = FindFileName(spclfilepath);
                                            }
                                            else if (!string.IsNullOrEmpty(EnvironeFullablePath))
                                            {
                                                relatvieFullpath = FindFileName(EnvironeFullablePath);
                                            }
                                            else if (!string.IsNullOrEmpty(localfullpath))
                                            {
                                                relatvieFullpath = FindFileName(localfullpath);
                                            }
                                            else
                                            {
                                                relatvieFullpath = string.Empty;
                                            }
                                        }
                                    }
                                    else if (nds.Attributes["propname"].Value == "Title")
                                    {
                                        // Title, Number, DoNotPlot, Category and the two revision
                                        // properties are taken from the last child that carries
                                        // them, since each later match overwrites the value;
                                        // description and purpose keep the first match instead.
                                        strSheetTitle = nds.InnerText.ToString();
                                        bSheetTitleProp = true;
                                    }
                                    else if (nds.Attributes["propname"].Value == "Number")
                                    {
                                        // strSheetNumberValue is a field and is not reset for each
                                        // sheet. A sheet that has no Number property leaves the
                                        // previous value in place, and that stale value is used
                                        // for strLayoutUnderSheet below, although the grid row
                                        // shows an empty number.
                                        strSheetNumberValue = nds.InnerText.ToString();
                                        bSheetNumberProp = true;
                                    }
                                    else if (nds.Attributes["propname"].Value == "DoNotPlot")
                                    {
                                        // The raw DoNotPlot text is kept as stored here and is
                                        // translated into the yes or no value of the
                                        // include-for-publish row further down.
                                        strDonotPlot = nds.InnerText.ToString();
                                        bDoNotPlotProp = true;
                                    }
                                    else if (nds.Attributes["propname"].Value == "Category")
                                    {
                                        strSheetCategory = nds.InnerText.ToString();
                                        bCategoryProp = true;
                                    }
                                    else if (nds.Attributes["propname"].Value == "RevisionDate")
                                    {
                                        strRevisionDate = nds.InnerText.ToString();
                                        bRevisionDateProp = true;
                                    }
                                    else if (nds.Attributes["propname"].Value == "RevisionNumber")
                                    {
                                        strRevisionNumber = nds.InnerText.ToString();
                                        bRevisionNumberProp = true;
                                    }
                                    // Only the first Description or Desc property is taken. A
                                    // later duplicate does not overwrite it. Purpose and
                                    // IssuePurpose below follow the same rule.
                                    if (!bSheetDescP)
                                    {
                                        if (nds.Attributes["propname"].Value == "Description" || nds.Attributes["propname"].Value == "Desc")
                                        {
                                            bSheetDescP = true;
                                            strSheetDesc = nds.InnerText.ToString();
                                            bDescProp = true;
                                        }
                                    }
                                    if (!bSheetPurposeP)
                                    {
                                        if (nds.Attributes["propname"].Value == "Purpose" || nds.Attributes["propname"].Value == "IssuePurpose")
                                        {
                                            bSheetPurposeP = true;
                                            strSheetPurpose = nds.InnerText.ToString();
                                            bPurposeProp = true;
                                        }
                                    }

                                }

                                // The fixed rows are always added in the same order: number,
                                // title, description, include for publish, revision number,
                                // revision date, purpose, category, then the path rows.
                                // SheetProperties supplies the copy flag for each row by that
                                // position, and the merge later reads rows 6 and 7 by index, so
                                // this order must not change.
                                drHead = dtsheet.NewRow();
                                // Each standard row follows one pattern: a localized label, the
                                // sheet's value only if its flag shows the property was supplied
                                // and an empty string otherwise, and a copy flag taken by position
                                // from SheetProperties.
                                sheetvalue = m_ResourceManager.GetString("SheetNumber");
                                if (bSheetNumberProp)
                                {
                                    cnt = strSheetNumberValue;
                                }
                                else
                                {
                                    cnt = string.Empty;
                                }
                                drHead[0] = sheetvalue.ToString();
                                drHead[1] = cnt.ToString();
                                // SheetProperties maps to rows by position: 0 number, 1 title, 2
                                // description, 3 include for publish, 4 revision number, 5
                                // revision date, 6 purpose, 7 category, 8 expected path, 9 found
                                // path, 10 relative file, 11 file path, 12 UNC and local file, 13
                                // special folder, 14 environment, 15 file layout path, 16 layout
                                // name. An array of length 3 flags only the first three rows.
                                if (SheetProperties != null && SheetProperties.Length >= 1)
                                {
                                    drHead[2] = SheetProperties[0];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }

                                dtsheet.Rows.Add(drHead);
                                bSheetNumberProp = true;
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("SheetTitle");
                                if (bSheetTitleProp)
                                {
                                    cnt = strSheetTitle;
                                }
                                else
                                {
                                    cnt = string.Empty;
                                }
                                drHead[0] = sheetvalue.ToString();
                                drHead[1] = cnt.ToString();
                                if (SheetProperties != null && SheetProperties.Length >= 2)
                                {
                                    drHead[2] = SheetProperties[1];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);
                                bSheetTitleProp = true;
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("description");
                                if (bDescProp)
                                {
                                    cnt = strSheetDesc;
                                }
                                else
                                {
                                    cnt = string.Empty;
                                }
                                drHead[0] = sheetvalue.ToString();
                                drHead[1] = cnt.ToString();
                                if (SheetProperties != null && SheetProperties.Length >= 3)
                                {
                                    drHead[2] = SheetProperties[2];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);
                                bDescProp = true;
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("Includeforpublish");
                                drHead[0] = sheetvalue.ToString();
                                if (bDoNotPlotProp)
                                {
                                    // DoNotPlot is stored as "-1" for true and "0" for false, so
                                    // the "Include for publish" value is the inverse of it. Any
                                    // other stored value leaves the cell empty. A missing property
                                    // means the sheet is included.
                                    if (strDonotPlot == "-1")
                                    {
                                        drHead[1] = m_ResourceManager.GetString("no");
                                    }
                                    else if (strDonotPlot == "0")
                                    {
                                        drHead[1] = m_ResourceManager.GetString("yes");
                                    }

                                }
                                else
                                {
                                    drHead[1] = m_ResourceManager.GetString("yes");
                                }
                                if (SheetProperties != null && SheetProperties.Length >= 4)
                                {
                                    drHead[2] = SheetProperties[3];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);
                                bDoNotPlotProp = true;
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("revisionNumber");
                                if (bRevisionNumberProp)
                                {
                                    cnt = strRevisionNumber;
                                }
                                else
                                {
                                    cnt = string.Empty;
                                }
                                drHead[0] = sheetvalue.ToString();
                                drHead[1] = cnt.ToString();
                                if (SheetProperties != null && SheetProperties.Length >= 5)
                                {
                                    drHead[2] = SheetProperties[4];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);
                                bRevisionNumberProp = true;
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("revisionDate");
                                if (bRevisionDateProp)
                                {
                                    cnt = strRevisionDate;
                                }
                                else
                                {
                                    cnt = string.Empty;
                                }
                                drHead[0] = sheetvalue.ToString();
                                drHead[1] = cnt.ToString();
                                if (SheetProperties != null && SheetProperties.Length >= 6)
                                {
                                    drHead[2] = SheetProperties[5];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);
                                bRevisionDateProp = true;
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("purpose");
                                if (bPurposeProp)
                                {
                                    cnt = strSheetPurpose;
                                }
                                else
                                {
                                    cnt = string.Empty;
                                }
                                drHead[0] = sheetvalue.ToString();
                                drHead[1] = cnt.ToString();
                                if (SheetProperties != null && SheetProperties.Length >= 7)
                                {
                                    drHead[2] = SheetProperties[6];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);
                                bPurposeProp = true;
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("category");
                                if (bCategoryProp)
                                {
                                    cnt = strSheetCategory;
                                }
                                else
                                {
                                    cnt = string.Empty;
                                }
                                drHead[0] = sheetvalue.ToString();
                                drHead[1] = cnt.ToString();
                                if (SheetProperties != null && SheetProperties.Length >= 8)
                                {
                                    drHead[2] = SheetProperties[7];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);
                                bCategoryProp = true;

                                drHead = dtsheet.NewRow();
                                // This row shows the first stored path that exists, tried in a
                                // fixed order, and otherwise the default path in strdstPath.
                                sheetvalue = m_ResourceManager.GetString("ExpectedPath");
                                drHead[0] = sheetvalue;
                                // Relative paths are resolved against the folder of the opened
                                // sheet set. FileInfo and File.Exists use the process current
                                // directory, so the directory is switched here and restored
                                // afterwards.
                                SetEnvironmentalCurrentPath(strBrowsedFiledPath);
                                // straFindUnc holds the absolute form of the Relative_FileName
                                // text in this step, not a UNC path. strcalculatedPath receives
                                // the found-path value later and is the base for strLayoutDWGPath.
                                string strcalculatedPath = string.Empty;
                                string straFindUnc = string.Empty;
                                string strTemp_pathSF = string.Empty;
                                string strTemp_pathEnv = string.Empty;
                                string strSelectedPath = "";
                                // A relative path containing "*" is skipped because FileInfo
                                // throws on wildcard characters.
                                if (!string.IsNullOrEmpty(relativepaths) && !relativepaths.Contains(varies) && !relativepaths.Contains("*"))
                                {
                                    // FullName resolves against the current directory set just
                                    // above. With the directory at C:\Projects\Set1 and a stored
                                    // value of "..\Sheets\A101.dwg", the result is
                                    // "C:\Projects\Sheets\A101.dwg".
                                    straFindUnc = new FileInfo(relativepaths).FullName;
                                }
                                if (!string.IsNullOrEmpty(spclfilepath) && !spclfilepath.Contains(varies))
                                {
                                    // Only these two special-folder tokens and three environment
                                    // variables are expanded. Any other token is left as written
                                    // and is unlikely to pass the existence check.
                                    strTemp_pathSF = spclfilepath.Replace("$(CSIDL_PERSONAL)", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                                    strTemp_pathSF = strTemp_pathSF.Replace("$(CSIDL_PROGRAM_FILES)", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                                }
                                if (!string.IsNullOrEmpty(EnvironeFullablePath) && !EnvironeFullablePath.Contains(varies))
                                {
                                    // String.Replace is case-sensitive, so only these exact
                                    // spellings are expanded; "%userprofile%" in lower case is
                                    // left in the path unchanged.
                                    strTemp_pathEnv = EnvironeFullablePath.Replace("%USERPROFILE%", Environment.ExpandEnvironmentVariables("%USERPROFILE%"));
                                    strTemp_pathEnv = strTemp_pathEnv.Replace("%ProgramFiles%", Environment.ExpandEnvironmentVariables("%ProgramFiles%"));
                                    strTemp_pathEnv = strTemp_pathEnv.Replace("%HOMEDRIVE%", Environment.ExpandEnvironmentVariables("%HOMEDRIVE%"));
                                }

                                // Construct the full path for the relative path
                                string strRelativePath = string.Empty;
                                // Path.Combine puts the folder from FileName and the derived file
                                // name together, so "..\Sheets\" and "A101.dwg" give
                                // "..\Sheets\A101.dwg". A relative folder gives a relative result,
                                // which is checked while the current directory is still switched.
                                if (!string.IsNullOrWhiteSpace(relativepath) && !string.IsNullOrWhiteSpace(relatvieFullpath))
                                {
                                    strRelativePath = Path.Combine(relativepath, relatvieFullpath);
                                }

                                // Validate paths in order of preference
                                if (!string.IsNullOrWhiteSpace(straFindUnc) && PathValidator.IsValidExistingPath(straFindUnc))
                                {
                                    strSelectedPath = straFindUnc;
                                }
                                else if (!string.IsNullOrWhiteSpace(strRelativePath) && PathValidator.IsValidExistingPath(strRelativePath))
                                {
                                    strSelectedPath = strRelativePath;
                                }
                                else if (!string.IsNullOrWhiteSpace(uncpath) && PathValidator.IsValidExistingPath(uncpath))
                                {
                                    strSelectedPath = uncpath;
                                }
                                else if (!string.IsNullOrWhiteSpace(strTemp_pathSF) && PathValidator.IsValidExistingPath(strTemp_pathSF))
                                {
                                    strSelectedPath = strTemp_pathSF;
                                }
                                else if (!string.IsNullOrWhiteSpace(strTemp_pathEnv) && PathValidator.IsValidExistingPath(strTemp_pathEnv))
                                {
                                    strSelectedPath = strTemp_pathEnv;
                                }
                                else
                                {
                                    // When strdstPath is empty too, the check below leaves the
                                    // cell empty.
                                    strSelectedPath = strdstPath; // Fallback to default path
                                }

                                if (!string.IsNullOrEmpty(strSelectedPath))
                                {
                                    // The chosen path is shown after passing through
                                    // EditPathString and then PathStringExist, the same pair that
                                    // every path row in this method uses for its value.
                                    drHead[1] = PathStringExist(EditPathString(strSelectedPath));
                                }
                                else
                                {
                                    drHead[1] = string.Empty;
                                }

                                // The process directory is restored before the next row is added.
                                // An exception thrown between the switch and this point would
                                // leave it changed.
                                SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
                                if (SheetProperties != null && SheetProperties.Length >= 9)
                                {
                                    drHead[2] = SheetProperties[8];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);

                                // strTemp_path holds only the combined folder-and-name path that
                                // the relative-path step records in lstPathsCheck.
                                string strTemp_path = "";

                                strTemp_path = "";
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("FoundPath");
                                drHead[0] = sheetvalue;
                                // The found-path row is filled only when this per-user registry
                                // value is true. Otherwise the row is left empty and no
                                // file-system checks run for it.
                                RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\ShowFoundPath");
                                // Convert.ToBoolean turns a missing value, which comes back as
                                // null, into false. A DWORD of 1 gives true and a string "True"
                                // gives true, but a string such as "1" throws FormatException,
                                // which ends the rebuild through the outer catch.
                                bool showPath = false;
                                if (key != null) // Check if the key was opened successfully
                                {
                                    showPath = Convert.ToBoolean(key.GetValue("bShowFoundPath"));
                                }
                                if (!showPath)
                                {
                                    drHead[1] = string.Empty;
                                }
                                else
                                {
                                    // The start and end of the found-path work are logged with the
                                    // current time, which brackets the file-system checks below in
                                    // the log.
                                    All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():FoundPath start", System.DateTime.Now.ToString());
                                    SetEnvironmentalCurrentPath(strBrowsedFiledPath);

                                    // The three candidates are rebuilt from the stored text, so
                                    // this row does not depend on what the expected-path step left
                                    // in them.
                                    straFindUnc = string.Empty;
                                    strTemp_pathSF = string.Empty;
                                    strTemp_pathEnv = string.Empty;
                                    if (!string.IsNullOrEmpty(relativepaths) && !relativepaths.Contains(varies))
                                    {
                                        straFindUnc = new FileInfo(relativepaths).FullName;
                                    }
                                    if (!string.IsNullOrEmpty(spclfilepath) && !spclfilepath.Contains(varies) && !spclfilepath.Contains("*"))
                                    {
                                        strTemp_pathSF = spclfilepath.Replace("$(CSIDL_PERSONAL)", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                                        strTemp_pathSF = strTemp_pathSF.Replace("$(CSIDL_PROGRAM_FILES)", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                                    }
                                    if (!string.IsNullOrEmpty(EnvironeFullablePath) && !EnvironeFullablePath.Contains(varies))
                                    {
                                        strTemp_pathEnv = EnvironeFullablePath.Replace("%USERPROFILE%", Environment.ExpandEnvironmentVariables("%USERPROFILE%"));
                                        strTemp_pathEnv = strTemp_pathEnv.Replace("%ProgramFiles%", Environment.ExpandEnvironmentVariables("%ProgramFiles%"));
                                        strTemp_pathEnv = strTemp_pathEnv.Replace("%HOMEDRIVE%", Environment.ExpandEnvironmentVariables("%HOMEDRIVE%"));
                                    }

                                    // Unlike the expected-path step, this one does not reject "*"
                                    // in the relative path, so a wildcard there makes FileInfo
                                    // throw.
                                    if (!string.IsNullOrEmpty(relativepaths) && !relativepaths.Contains(varies) && File.Exists(straFindUnc))
                                    {
                                        drHead[1] = PathStringExist(EditPathString(straFindUnc));
                                    }
                                    // This step is tried only when the relative path gave nothing.
                                    // It rejects folders that are just separators, folders that
                                    // start with "\", and a file name that is only ".dwg". Every
                                    // combined path is recorded in lstPathsCheck whether or not
                                    // the file exists.
                                    if (string.IsNullOrEmpty(drHead[1].ToString()) && !string.IsNullOrEmpty(relativepath) && !string.IsNullOrEmpty(relatvieFullpath) && !relativepath.Contains(varies) && !relativepath.Trim().Equals("\\") && !relativepath.Trim().Equals("\\\\") && !relatvieFullpath.Trim().ToLower().Equals(".dwg") && !relativepath.StartsWith("\\")) // For Relative file path
                                    {
                                        // The existence check joins folder and name with an extra
                                        // "\", while the value shown joins the edited folder and
                                        // the name directly. The combined path is recorded in
                                        // lstPathsCheck either way.
                                        strTemp_path = Path.Combine(relativepath, relatvieFullpath);
                                        if (File.Exists(relativepath + "\\" + relatvieFullpath))
                                        {
                                            drHead[1] = PathStringExist(EditPathString(relativepath) + relatvieFullpath);
                                        }
                                        // lstPathsCheck is a field, so every path recorded here
                                        // stays for later sheets and later calls; the UNC, special
                                        // folder and environment steps below look paths up in it.
                                        lstPathsCheck.Add(strTemp_path);
                                    }
                                    // A UNC path raises the server mismatch warning only when it
                                    // is already in lstPathsCheck. ServerList makes sure each
                                    // server is reported once while it holds that name.
                                    if (string.IsNullOrEmpty(drHead[1].ToString()) && !string.IsNullOrEmpty(uncpath) && !uncpath.Contains(varies) && lstPathsCheck.Contains(uncpath)) // For UNC file path
                                    {
                                        // Remove leading '\\' and split by '\'
                                        string dv = uncpath.Substring(2);
                                        var valindx = dv.IndexOf("\\");
                                        if (valindx >= 0)
                                        {
                                            string serverName = dv.Substring(0, valindx);
                                            if (!ServerList.Contains(serverName))
                                            {
                                                showPathMismatchMessage(uncpath, serverName);
                                                ServerList.Add(serverName);
                                            }
                                        }
                                    }
                                    // The steps for the local, special and environment paths run
                                    // only when a value has already been found. They can replace
                                    // that value; they do not fill an empty cell.
                                    if (!string.IsNullOrEmpty(drHead[1].ToString()) && !string.IsNullOrEmpty(localfullpath) && !localfullpath.Contains(varies) && !localfullpath.StartsWith("\\") && File.Exists(strTemp_pathSF)) // For Local File Path
                                    {
                                        drHead[1] = PathStringExist(EditPathString(strTemp_pathSF));
                                    }
                                    if (!string.IsNullOrEmpty(drHead[1].ToString()) && !string.IsNullOrEmpty(spclfilepath) && !spclfilepath.Contains(varies)) // For Special File Path
                                    {
                                        // A special-folder path that starts with "\" never sets
                                        // the cell; it can only raise the server warning, and only
                                        // when it is already in lstPathsCheck. The server name is
                                        // then read from the expanded form in strTemp_pathSF.
                                        if (spclfilepath.StartsWith("\\"))
                                        {
                                            if (lstPathsCheck.Contains(spclfilepath))
                                            {
                                                // Remove leading '\\' and split by '\'
                                                string dv = strTemp_pathSF.Substring(2);
                                                var valindx = dv.IndexOf("\\");
                                                if (valindx >= 0)
                                                {
                                                    string serverName = dv.Substring(0, valindx);
                                                    if (!ServerList.Contains(serverName))
                                                    {
                                                        showPathMismatchMessage(strTemp_pathSF, serverName);
                                                        ServerList.Add(serverName);
                                                    }
                                                }
                                            }
                                        }
                                        else if (File.Exists(strTemp_pathSF))
                                        {
                                            drHead[1] = PathStringExist(EditPathString(strTemp_pathSF));
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(drHead[1].ToString()) && !string.IsNullOrEmpty(EnvironeFullablePath) && !EnvironeFullablePath.Contains(varies)) // For Environ file path
                                    {
                                        // The environment path gets the same treatment as the
                                        // special-folder path: a leading "\" leads only to the
                                        // possible warning, and any other path can replace the
                                        // found value if the file exists.
                                        if (strTemp_pathEnv.StartsWith("\\"))
                                        {
                                            if (lstPathsCheck.Contains(strTemp_pathEnv))
                                            {
                                                // Remove leading '\\' and split by '\'
                                                string dv = strTemp_pathEnv.Substring(2);
                                                var valindx = dv.IndexOf("\\");
                                                if (valindx >= 0)
                                                {
                                                    string serverName = dv.Substring(0, valindx);
                                                    if (!ServerList.Contains(serverName))
                                                    {
                                                        showPathMismatchMessage(strTemp_pathEnv, serverName);
                                                        ServerList.Add(serverName);
                                                    }
                                                }
                                            }
                                        }
                                        else if (File.Exists(Environment.ExpandEnvironmentVariables(strTemp_pathEnv)))
                                        {
                                            drHead[1] = PathStringExist(EditPathString(strTemp_pathEnv));
                                        }

                                    }

                                    All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():FoundPath end", System.DateTime.Now.ToString());
                                }
                                // The directory is restored whether or not the found-path checks
                                // ran; when they did not, it already holds the value set back
                                // after the expected-path row.
                                SetEnvironmentalCurrentPath(strOrginalCurrentDirectory);
                                if (SheetProperties != null && SheetProperties.Length >= 10)
                                {
                                    drHead[2] = SheetProperties[9];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);
                                // strcalculatedPath is empty whenever the registry value is off or
                                // nothing was found, and the layout path built near the end of the
                                // sheet then falls back to the bare file name.
                                strcalculatedPath = drHead[1].ToString();

                                // The rows from here on show each stored path as written, after
                                // EditPathString and PathStringExist. A result that is only "\" or
                                // "\\" counts as empty.
                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():RelativePath starts", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("Relative_FileName");
                                drHead[0] = sheetvalue;
                                // FileInfo.ToString returns the path as it was passed in, not
                                // FullName, so this row shows the stored relative text, not the
                                // resolved path used in the two rows above.
                                if (!string.IsNullOrEmpty(relativepaths) && !relativepaths.Contains(varies))
                                {
                                    FileInfo fRelativeFile = new FileInfo(relativepaths);

                                    if (!string.IsNullOrEmpty(fRelativeFile.ToString()))
                                    {
                                        string strExist = PathStringExist(EditPathString(fRelativeFile.ToString()));
                                        if (!string.IsNullOrEmpty(strExist) && !strExist.Trim().Equals("\\") && !strExist.Trim().Equals("\\\\"))
                                        {
                                            drHead[1] = PathStringExist(EditPathString(fRelativeFile.ToString()));
                                        }
                                        else
                                        {
                                            drHead[1] = string.Empty;
                                        }
                                    }
                                    else
                                    {
                                        drHead[1] = string.Empty;
                                    }
                                }
                                else
                                {
                                    drHead[1] = string.Empty;
                                }
                                if (SheetProperties != null && SheetProperties.Length >= 11)
                                {
                                    drHead[2] = SheetProperties[10];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                string strRelativepathfile = drHead[1].ToString().Trim();
                                dtsheet.Rows.Add(drHead);
                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():RelativePath end", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));



                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():FullPath starts", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("FilePath");
                                drHead[0] = sheetvalue;
                                // A folder with no "\" skips the separator-only checks:
                                // "../Sheets/" from a forward-slash FileName is shown through the
                                // first branch, while "..\Sheets\" must pass the checks in the
                                // second.
                                if (!string.IsNullOrEmpty(relativepath) && !relativepath.Contains(varies))
                                {
                                    if (!relativepath.Contains("\\"))
                                    {
                                        drHead[1] = PathStringExist(EditPathString(relativepath));
                                    }
                                    else if (!relativepath.Trim().Equals("\\") && !relativepath.Trim().Equals("\\\\") && !PathStringExist(EditPathString(relativepath)).Trim().Equals("\\") && !PathStringExist(EditPathString(relativepath)).Trim().Equals("\\\\"))
                                    {
                                        drHead[1] = PathStringExist(EditPathString(relativepath));
                                    }
                                    else
                                    {
                                        drHead[1] = string.Empty;
                                    }
                                }
                                else
                                {
                                    drHead[1] = string.Empty;
                                }
                                if (SheetProperties != null && SheetProperties.Length >= 12)
                                {
                                    drHead[2] = SheetProperties[11];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                string strFullpath = drHead[1].ToString().Trim();
                                dtsheet.Rows.Add(drHead);
                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():FullPath ends", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));



                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():UNCPath starts", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("Unc_FileName");
                                drHead[0] = sheetvalue;

                                // UNC resolution is skipped entirely while ischeck is set. The
                                // mismatch warning here is shown only when the selected tree node
                                // uses image 14.
                                if (!string.IsNullOrEmpty(uncpath) && !uncpath.Contains(varies) && !ischeck)
                                {
                                    string strexist = PathStringExist(EditPathString(uncpath));
                                    if (!string.IsNullOrEmpty(strexist) && !strexist.Trim().Equals("\\") && !strexist.Trim().Equals("\\\\"))
                                    {
                                        // Remove leading '\\' and split by '\'
                                        if (uncpath.Length > 2)
                                        {
                                            // The length check keeps Substring from running on
                                            // text of two characters or fewer. For
                                            // "\\fs01\proj\A101.dwg", p is "fs01\proj\A101.dwg"
                                            // and the server name is "fs01".
                                            string p = uncpath.Substring(2);

                                            if (p.Contains("\\"))
                                            {
                                                string serverName = p.Substring(0, p.IndexOf("\\"));
                                                if (!ServerList.Contains(serverName) && advTree1.SelectedNode.ImageIndex == 14)
                                                {
                                                    showPathMismatchMessage(uncpath, serverName);
                                                    ServerList.Add(serverName);
                                                }

                                            }

                                        }

                                        drHead[1] = PathStringExist(EditPathString(uncpath));
                                    }
                                    else
                                    {
                                        drHead[1] = string.Empty;
                                    }
                                }
                                else
                                {
                                    drHead[1] = string.Empty;
                                }
                                // A sheet that has no usable UNC path is recorded once in
                                // arlNodeCollection under its selected-node ID.
                                if (string.IsNullOrEmpty(drHead[1].ToString()))
                                {
                                    // Contains keeps each ID once in arlNodeCollection across
                                    // sheets and across calls, because the collection is not
                                    // cleared here; the empty ID left by a failed array read is
                                    // recorded like any other.
                                    if (!arlNodeCollection.Contains(newSelectedSheetID))
                                    {
                                        arlNodeCollection.Add(newSelectedSheetID);
                                    }
                                }
                                if (SheetProperties != null && SheetProperties.Length >= 13)
                                {
                                    drHead[2] = SheetProperties[12];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                string struncPath = drHead[1].ToString().Trim();
                                dtsheet.Rows.Add(drHead);
                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():UNCPath ends", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));


                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():LocalFile starts", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("Local_FileName");
                                drHead[0] = sheetvalue;
                                if (!string.IsNullOrEmpty(localfullpath) && !localfullpath.Contains(varies))
                                {
                                    // The local path is shown as stored, without special-folder or
                                    // environment expansion, and it is kept only when the edited
                                    // result is more than a bare separator.
                                    string localpath = PathStringExist(EditPathString(localfullpath));
                                    if (!string.IsNullOrEmpty(localpath) && !localpath.Trim().Equals("\\") && !localpath.Trim().Equals("\\\\"))
                                    {
                                        drHead[1] = PathStringExist(EditPathString(localfullpath));

                                    }
                                    else
                                    {
                                        drHead[1] = string.Empty;
                                    }
                                }
                                else
                                {
                                    drHead[1] = string.Empty;
                                }
                                // The local file row reads the copy flag at position 12, the same
                                // one the UNC row uses. Later rows use positions 13 to 16.
                                if (SheetProperties != null && SheetProperties.Length >= 13)
                                {
                                    drHead[2] = SheetProperties[12];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                string strlocalpath = drHead[1].ToString().Trim();
                                dtsheet.Rows.Add(drHead);
                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():LocalFile ends", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));


                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():SpecialPath starts", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("SpecialFolder_FileName");
                                drHead[0] = sheetvalue;
                                if (!string.IsNullOrEmpty(spclfilepath) && !spclfilepath.Contains(varies))
                                {
                                    // straFindUnc is reused for the raw special-folder text, so
                                    // this row shows the path with its tokens such as
                                    // $(CSIDL_PERSONAL) unexpanded.
                                    straFindUnc = spclfilepath;
                                    if (!string.IsNullOrEmpty(straFindUnc))
                                    {
                                        string strexist = PathStringExist(EditPathString(straFindUnc));
                                        if (!string.IsNullOrEmpty(strexist) && !strexist.Trim().Equals("\\") && !strexist.Trim().Equals("\\\\"))
                                        {
                                            drHead[1] = PathStringExist(EditPathString(straFindUnc));
                                        }
                                        else
                                        {
                                            drHead[1] = string.Empty;
                                        }
                                    }
                                    else
                                    {
                                        drHead[1] = string.Empty;
                                    }
                                }
                                else
                                {
                                    drHead[1] = string.Empty;
                                }
                                if (SheetProperties != null && SheetProperties.Length >= 14)
                                {
                                    drHead[2] = SheetProperties[13];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                string strspclpath = drHead[1].ToString().Trim();
                                dtsheet.Rows.Add(drHead);
                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():SpecialPath ends", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));


                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():Environ starts", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));
                                drHead = dtsheet.NewRow();
                                sheetvalue = m_ResourceManager.GetString("Environ_FileName");
                                drHead[0] = sheetvalue;
                                if (!string.IsNullOrEmpty(EnvironeFullablePath) && !EnvironeFullablePath.Contains(varies))
                                {
                                    // strTemp_pathEnv is overwritten with the raw Environ_FileName
                                    // text, so this row shows the stored tokens, not the expanded
                                    // form used in the found-path checks.
                                    strTemp_pathEnv = EnvironeFullablePath;
                                    if (!string.IsNullOrEmpty(strTemp_pathEnv))
                                    {
                                        string strexist = PathStringExist(EditPathString(strTemp_pathEnv));
                                        if (!string.IsNullOrEmpty(strexist) && !strexist.Trim().Equals("\\") && !strexist.Trim().Equals("\\\\"))
                                        {
                                            drHead[1] = PathStringExist(EditPathString(strTemp_pathEnv));
                                        }
                                        else
                                        {
                                            drHead[1] = string.Empty;

                                        }

                                    }
                                    else
                                    {
                                        drHead[1] = string.Empty;
                                    }
                                }
                                else
                                {
                                    drHead[1] = string.Empty;
                                }
                                if (SheetProperties != null && SheetProperties.Length >= 15)
                                {
                                    drHead[2] = SheetProperties[14];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);
                                string strenvironpath = drHead[1].ToString().Trim();
                                All_Classes.ClsLogError.TrackAutoChart("PathCheck: addsheetvalue():Environ ends", System.DateTime.Now.ToString("HH:mm:ss.ffffff"));

                                drHead = dtsheet.NewRow();
                                strLayoutRelPath = m_ResourceManager.GetString("FileLayoutPath");
                                drHead[0] = strLayoutRelPath;
                                // This row shows the file name derived from FileName or from the
                                // fallbacks, for example "A101.dwg", not a folder.
                                drHead[1] = relatvieFullpath;
                                if (SheetProperties != null && SheetProperties.Length >= 16)
                                {
                                    drHead[2] = SheetProperties[15];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);
                                string straLayoutPath = drHead[1].ToString().Trim();

                                drHead = dtsheet.NewRow();
                                strLayoutRelPath = m_ResourceManager.GetString("FileLayoutName");
                                drHead[0] = strLayoutRelPath;
                                // nameval is the text of the layout reference's Name property, or
                                // empty when the sheet had none.
                                drHead[1] = nameval;
                                if (SheetProperties != null && SheetProperties.Length >= 17)
                                {
                                    drHead[2] = SheetProperties[16];
                                }
                                else
                                {
                                    drHead[2] = "False";
                                }
                                dtsheet.Rows.Add(drHead);


                                // The custom rows are appended to the standard rows, and the
                                // combined table goes into dtsData, one table for each selected
                                // sheet. dtsData itself is not cleared here, so tables from
                                // earlier calls remain unless something else clears it.
                                dtsheet = dtcopyproperties(dtsheet, dtheadsheet);
                                // dtsheet is a new table for every matched sheet, so each table
                                // added to dtsData is separate. A DataTable with no TableName is
                                // given a default name when it is added to a DataSet.
                                dtsData.Tables.Add(dtsheet);
                                // strLayoutDWGPath starts as the found path plus the file name. If
                                // that file does not exist, strdstPath plus the file name is used
                                // when that file exists; otherwise the unchecked value is kept.
                                strLayoutDWGPath = strcalculatedPath + relatvieFullpath;
                                // Found path and file name are joined with no separator added. A
                                // found folder of "C:\Sheets\" with "A101.dwg" gives
                                // "C:\Sheets\A101.dwg"; if that file is missing and strdstPath
                                // plus the name exists, that path is used instead.
                                if (!string.IsNullOrEmpty(strcalculatedPath))
                                {
                                    if (File.Exists(strcalculatedPath + relatvieFullpath))
                                    {
                                        strLayoutDWGPath = strcalculatedPath + relatvieFullpath;
                                    }
                                    else
                                    {
                                        if (File.Exists(strdstPath + relatvieFullpath))
                                        {
                                            strLayoutDWGPath = strdstPath + relatvieFullpath;
                                        }
                                    }
                                }

                                // These fields are overwritten for every matched sheet, so after
                                // the loop they describe the last selected sheet that was found in
                                // the XML.
                                strCurrentLayoutID = strHashNo;
                                strLayoutOldName = nameval;
                                if (string.IsNullOrEmpty(strSheetNumberValue))
                                {
                                    strLayoutUnderSheet = strSheetTitle;
                                }
                                else
                                {
                                    // A number of "A-101" and a title of "Plan" give "A-101 -
                                    // Plan"; an empty number gives just "Plan".
                                    strLayoutUnderSheet = strSheetNumberValue + " - " + strSheetTitle;
                                }
                                // A pending layout name in strOldLytNameTemp takes the place of
                                // the sheet's own layout name, and it is used only once.
                                if (!string.IsNullOrEmpty(strOldLytNameTemp))
                                {
                                    strLayoutOldName = strOldLytNameTemp;
                                    strOldLytNameTemp = string.Empty;
                                }
                                // The break stops the node scan after the first match, so a second
                                // node with the same ID never adds another table.
                                break;

                            }
                        }
                    }
                }

                // GetCommonProperty merges the per-sheet tables. A null result leaves both grids
                // empty. The merged rows are split at the "SheetCustom Properties" header: rows
                // before it go to the sheet grid, rows after it go to the custom grid, and the two
                // header rows themselves are dropped.
                DataTable comm = GetCommonProperty(dtsData);
                if (comm != null)
                {
                    // The two split tables copy the three-column layout of the per-sheet tables,
                    // so the merged rows can be copied across cell by cell.
                    DataTable dtSheet = new DataTable();
                    DataTable dtcustom = new DataTable();
                    dtSheet.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    dtSheet.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    dtSheet.Columns.Add(m_ResourceManager.GetString("Copy"), System.Type.GetType("System.Boolean"));
                    dtcustom.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    dtcustom.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    dtcustom.Columns.Add(m_ResourceManager.GetString("Copy"), System.Type.GetType("System.Boolean"));


                    for (int i = 0; i < comm.Rows.Count; i++)
                    {
                        if (comm.Rows[i][0].Equals("SheetCustom Properties"))
                        {
                            // m starts at the header row itself, and the text check skips it, so
                            // every row after the first custom header goes to dtcustom; the break
                            // then ends the outer loop.
                            for (int m = i; m < comm.Rows.Count; m++)
                            {
                                if (comm.Rows[m][0].ToString() != "SheetCustom Properties")
                                {
                                    drHead = dtcustom.NewRow();
                                    drHead[0] = comm.Rows[m][0].ToString();
                                    drHead[1] = comm.Rows[m][1].ToString();
                                    // The copy flag is copied as text and converted back to
                                    // Boolean by the column, so "True" and "False" survive the
                                    // round trip.
                                    drHead[2] = comm.Rows[m][2].ToString();
                                    dtcustom.Rows.Add(drHead);
                                }
                            }
                            break;
                        }
                        else if (comm.Rows[i][0].ToString() != "Sheet Properties")
                        {
                            drHead = dtSheet.NewRow();
                            drHead[0] = comm.Rows[i][0].ToString();
                            drHead[1] = comm.Rows[i][1].ToString();
                            drHead[2] = comm.Rows[i][2].ToString();
                            dtSheet.Rows.Add(drHead);
                        }
                    }

                    DataView view = new DataView(dtSheet);
                    // With no filter or sort, the view gives every row of dtSheet in order, so
                    // table is a separate copy of it. Counted as built, with the header dropped,
                    // the rows are 0 number, 1 title, 2 description, 3 include for publish, 4
                    // revision number, 5 revision date, 6 purpose, 7 category, 8 expected path, as
                    // long as GetCommonProperty keeps that order.
                    DataTable table = view.ToTable();


                    // After the header is dropped, row 6 is category and row 7 is the expected
                    // path. The code assumes at least eight sheet rows, and a shorter merge throws
                    // IndexOutOfRangeException.
                    if (table.Rows[6][1].ToString() != varies || table.Rows[7][1].ToString() != varies)
                    {
                        bNotVaries = true;
                    }

                    // This is the lookup table for the "Include for publish" combo: yes, no, and
                    // the "varies" marker, numbered 1 to 3.
                    dtComboTable = new DataTable("dtComtable");
                    DataColumn dtColPublish = new DataColumn("Include for publish");
                    dtComboTable.Columns.Add(dtColPublish);
                    DataColumn dtColNum = new DataColumn("Number of Values");
                    dtComboTable.Columns.Add(dtColNum);
                    DataRow dtColPublishRowYes = dtComboTable.NewRow();
                    dtColPublishRowYes[dtColPublish] = m_ResourceManager.GetString("yes");
                    dtColPublishRowYes[dtColNum] = "1";
                    dtComboTable.Rows.Add(dtColPublishRowYes);
                    DataRow dtColPublishRowNo = dtComboTable.NewRow();
                    dtColPublishRowNo[dtColPublish] = m_ResourceManager.GetString("no");
                    dtColPublishRowNo[dtColNum] = "2";
                    dtComboTable.Rows.Add(dtColPublishRowNo);
                    DataRow dtColPublishRowVaries = dtComboTable.NewRow();
                    dtColPublishRowVaries[dtColPublish] = varies;
                    dtColPublishRowVaries[dtColNum] = "3";
                    dtComboTable.Rows.Add(dtColPublishRowVaries);
                    // The table name "dtComtable" must be unique in dtsFirstGrid; if the earlier
                    // clears failed and the old combo table is still there, Add throws
                    // DuplicateNameException and the outer catch reports it.
                    dtsFirstGrid.Tables.Add(dtComboTable);

                    // The combo table goes into dtsFirstGrid before the sheet table, so the sheet
                    // table sits at index 1 in that set.
                    dtsFirstGrid.Tables.Add(table);

                    // Only the custom rows are passed on directly here; the sheet rows stay in
                    // dtsFirstGrid next to the combo table.
                    setGridSizeAndColumn(dtcustom);
                }

                // Returning from inside the try still runs the finally block, so the validation
                // popups are switched back on after a normal rebuild as well.
                return;
            }
            catch (System.Exception exError)
            {
                // The error is shown and logged, and the method then ends normally. Any grids
                // cleared and tables added before the failure stay as they are, and the process
                // directory stays switched if the failure came between the switch and the restore.
                DevComponents.DotNetBar.MessageBoxEx.Show(All_Classes.ClsLogError.MessageSplit("Error Occured: addsheetvalue() ->" + exError.ToString(), 800));
                All_Classes.ClsLogError.TrackAutoChart("SSMPropEditor->addsheetvalue(): ", exError.Source + " ==> " + exError.Message + " ==> " + exError.StackTrace + " ==> END ");
            }
            finally
            {
                suppressValidationPopups = false;
            }
        }

    }
}
