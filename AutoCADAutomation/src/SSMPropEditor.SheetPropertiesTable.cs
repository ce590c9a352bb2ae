/*
 * Turns one sheet's XML node into the property table that the editor grid shows, and prepares that
 * grid. GetSheetPropertiesDataTable walks the sheet's child nodes once. It collects the standard
 * sheet values, the custom property bag and the layout reference's path fields, then emits a fixed
 * sequence of rows whose copy flags are taken by position from SheetProperties and
 * SheetCustomProperties. Stored paths are resolved through EditPathString and PathStringExist,
 * with SetEnvironmentalCurrentPath called around the resolution of relative paths. InitializeGrid
 * rebuilds three grid columns under the same resource headings as the table and builds its combo
 * boxes from two per-user registry flags, while showPathMismatchMessage warns when a file cannot
 * be found.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xceed.Grid;
using DevComponents.DotNetBar;
using System.Xml;
using System.Resources;
using System.Text;
using System.Data;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using AutoCADAutomation.All_Classes;
namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region variables

        /// <summary>
        /// Copy flag for each standard sheet row, read by position, starting with Sheet Number at
        /// index 0; when the array is null or too short, the row's flag becomes "False".
        /// </summary>
        private bool[] SheetProperties;
        /// <summary>
        /// Copy flags for custom properties, taken in the order the AcSmCustomPropertyValue nodes
        /// appear; custom rows beyond the end of the array get "False".
        /// </summary>
        private bool[] SheetCustomProperties;

        const int FILE_ATTRIBUTE_DIRECTORY = 0x00000010;


        /*****************************************************************************************
 * Method name: GetSheetPropertiesDataTable
 * Purpose:     This method to Get the Sheet Properties DataTable
 * ***************************************************************************************/
        private DataTable GetSheetPropertiesDataTable(XmlNode sheetXmlNode)
        {
            // Property name, value and a Boolean copy column; the custom table gets identical
            // columns so both tables can be handed together to dtcopyproperties.
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
            table.Columns.Add(m_ResourceManager.GetString("ValueStr"));
            table.Columns.Add(m_ResourceManager.GetString("Copy"), Type.GetType("System.Boolean"));

            System.Data.DataTable tableCustom = new System.Data.DataTable();
            tableCustom.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
            tableCustom.Columns.Add(m_ResourceManager.GetString("ValueStr"));
            tableCustom.Columns.Add(m_ResourceManager.GetString("Copy"), Type.GetType("System.Boolean"));

            //Fille Sheet property label in to add in grid row.
            System.Data.DataRow row = table.NewRow();
            // Header row marking where the standard properties begin; its value cell is left empty
            // and its label is a literal rather than a resource string.
            row[0] = "Sheet Properties";
            row[2] = "False";
            table.Rows.Add(row);

            // Matching header row that starts the custom property table.
            System.Data.DataRow rowCustom = tableCustom.NewRow();
            rowCustom[0] = "SheetCustom Properties";
            rowCustom[2] = "False";
            tableCustom.Rows.Add(rowCustom);
            //Variables declartion for Sheet Properties
            string sheetTitle = string.Empty;
            string sheetNumber = string.Empty;
            string doNotPlot = string.Empty;
            string category = string.Empty;
            string desc = string.Empty;
            string Revnum = string.Empty;
            string Revdate = string.Empty;
            string purpose = string.Empty;
            string Unc_FileName = string.Empty;
            string Environ_FileName = string.Empty;
            string Local_FileName = string.Empty;
            string FileName = string.Empty;
            string FilePath = string.Empty;
            string Name = string.Empty;
            string Relative_FileName = string.Empty;
            string SpecialFolder_FileName = string.Empty;
            string FinalPath = String.Empty;
            string FinalPathwd = String.Empty;
            // Localized "varies" text; any path value containing it is skipped below instead of
            // being resolved or shown.
            string vary = m_ResourceManager.GetString("varies").ToString().Trim();
            // Each b-flag records that its property node was present, so an absent node yields an
            // empty value. bDescRead and bPurposeRead make the first Description/Desc node and the
            // first Purpose/IssuePurpose node win.
            bool bpurpose = false, bdesc = false, bPurposeRead = false, bDescRead = false, bcategory = false, bRevnum = false, bRevdate = false, bNumber = false, bTitle = false, bDoNotPlot = false;

            //Fille Environmental and Drawing datas 
            foreach (XmlNode node1 in sheetXmlNode)
            {

                // Each direct child is treated as the custom property bag, a layout reference, or
                // a property node identified by its propname attribute.
                if (node1.Name == "AcSmCustomPropertyBag")
                {
                    // i advances only when a flag is taken from SheetCustomProperties, so the n-th
                    // custom value node receives flag n.
                    int i = 0;
                    foreach (XmlNode node11 in node1)
                    {
                        if (node11.Name == "AcSmCustomPropertyValue")
                        {
                            // Assumes every custom value node carries a propname attribute; that
                            // name becomes the row label.
                            String strCustomproperty = node11.Attributes["propname"].Value;
                            rowCustom = tableCustom.NewRow();
                            rowCustom[0] = strCustomproperty.ToString();
                            if ((SheetCustomProperties != null && SheetCustomProperties.Length != 0)
                                && (SheetCustomProperties.Length > i))
                            {
                                rowCustom[2] = SheetCustomProperties[i];
                                i++;
                            }
                            else
                            {
                                // Past the end of the flag array, or with no array, the custom row
                                // is left unchecked.
                                rowCustom[2] = "False";
                            }
                            // The child whose propname is "Value" supplies the shown text; if
                            // several match, the last one wins, and if none matches the value cell
                            // stays unset.
                            foreach (XmlNode subNode in node11.ChildNodes)
                            {
                                if (subNode.Attributes["propname"].Value == "Value")
                                {
                                    string strValue = subNode.InnerText.ToString();
                                    rowCustom[1] = strValue.ToString();
                                }
                            }
                            tableCustom.Rows.Add(rowCustom);
                        }
                    }
                }

                else if (node1.Name == "AcSmAcDbLayoutReference")
                {
                    // Path fields are reset at every layout reference, so when a sheet holds more
                    // than one, only the last reference's values survive.
                    Local_FileName = string.Empty;
                    FileName = string.Empty;
                    FilePath = string.Empty;
                    Environ_FileName = string.Empty;
                    Name = string.Empty;
                    Relative_FileName = string.Empty;
                    SpecialFolder_FileName = string.Empty;
                    Unc_FileName = string.Empty;

                    foreach (XmlNode node2 in node1)
                    {
                        // Nodes with blank text are ignored, so an empty property never overwrites
                        // a value already collected.
                        if (!node2.InnerText.Trim().Equals(string.Empty))
                        {

                            // Each path property is stored exactly as written; expansion and
                            // validation happen later when the rows are built.
                            if (node2.Name == "AcSmProp" && node2.Attributes["propname"].Value == "Environ_FileName")
                            {
                                Environ_FileName = node2.InnerText.ToString();

                            }
                            else if (node2.Name == "AcSmProp" && node2.Attributes["propname"].Value == "FileName")
                            {

                                // Example: "C:\Sheets\A101" gives FileName "A101.dwg" (".dwg" is
                                // appended because the last segment lacks it) and FilePath
                                // "C:\Sheets".
                                String[] strSplit = node2.InnerText.ToString().Split(Convert.ToChar("\\"));
                                if (strSplit.Length > 0)
                                {
                                    if (strSplit[strSplit.Length - 1].ToLower().Contains(".dwg"))
                                    {
                                        FileName = strSplit[strSplit.Length - 1];
                                    }
                                    else
                                    {
                                        FileName = strSplit[strSplit.Length - 1] + ".dwg";
                                    }
                                }
                                FilePath = string.Empty;
                                // Rebuilds the directory part from every segment except the last.
                                // Leading backslashes produce empty segments: "\\srv\share\a.dwg"
                                // splits into "", "", "srv", "share", "a.dwg", and FilePath grows
                                // as "\", "\\", "\\srv", "\\srv\share".
                                int iStrCount = 0;
                                foreach (var item in strSplit)
                                {
                                    if (!iStrCount.Equals(strSplit.Length - 1))
                                    {
                                        if (item.Equals(string.Empty))
                                        {
                                            FilePath += "\\";
                                        }
                                        else
                                        {
                                            // A separator is inserted only when FilePath is
                                            // non-empty and does not already end with one, so the
                                            // UNC prefix is not doubled.
                                            FilePath = string.IsNullOrEmpty(FilePath) || FilePath.EndsWith("\\") ? FilePath + item : FilePath + "\\" + item;
                                        }
                                    }
                                    iStrCount++;
                                }
                            }
                            else if (node2.Name == "AcSmProp" && node2.Attributes["propname"].Value == "Local_FileName")
                            {
                                Local_FileName = node2.InnerText.ToString();

                            }
                            else if (node2.Name == "AcSmProp" && node2.Attributes["propname"].Value == "Name")
                            {
                                Name = node2.InnerText.ToString();
                            }
                            else if (node2.Name == "AcSmProp" && node2.Attributes["propname"].Value == "Relative_FileName")
                            {
                                Relative_FileName = node2.InnerText.ToString();
                            }

                            else if (node2.Name == "AcSmProp" && node2.Attributes["propname"].Value == "SpecialFolder_FileName")
                            {
                                SpecialFolder_FileName = node2.InnerText.ToString();

                            }
                            else if (node2.Name == "AcSmProp" && node2.Attributes["propname"].Value == "Unc_FileName")
                            {
                                Unc_FileName = node2.InnerText.ToString();

                            }
                        }
                    }

                    // Without a FileName property, the name is derived by FindFileName from the
                    // first non-empty path in the order relative, UNC, special folder,
                    // environment, local; FilePath stays empty in this case.
                    if (string.IsNullOrEmpty(FileName))
                    {
                        if (!string.IsNullOrEmpty(Relative_FileName))
                        {
                            FileName = FindFileName(Relative_FileName);
                        }
                        else if (!string.IsNullOrEmpty(Unc_FileName))
                        {
                            FileName = FindFileName(Unc_FileName);
                        }
                        else if (!string.IsNullOrEmpty(SpecialFolder_FileName))
                        {
                            FileName = FindFileName(SpecialFolder_FileName);
                        }
                        else if (!string.IsNullOrEmpty(Environ_FileName))
                        {
                            FileName = FindFileName(Environ_FileName);
                        }
                        else if (!string.IsNullOrEmpty(Local_FileName))
                        {
                            FileName = FindFileName(Local_FileName);
                        }
                        else
                        {
                            FileName = string.Empty;
                        }
                    }


                }
                else if (node1.Attributes != null && node1.Attributes["propname"] != null && node1.Attributes["propname"].Value == "Title")
                {
                    // Title, Number, DoNotPlot, Category and the two revision fields are exclusive
                    // matches within this chain; a repeated node overwrites the earlier value.
                    sheetTitle = node1.InnerText.ToString();
                    bTitle = true;
                }
                else if (node1.Attributes != null && node1.Attributes["propname"] != null && node1.Attributes["propname"].Value == "Number")
                {
                    sheetNumber = node1.InnerText.ToString();
                    bNumber = true;
                }
                else if (node1.Attributes != null && node1.Attributes["propname"] != null && node1.Attributes["propname"].Value == "DoNotPlot")
                {
                    doNotPlot = node1.InnerText.ToString();
                    bDoNotPlot = true;
                }
                else if (node1.Attributes != null && node1.Attributes["propname"] != null && node1.Attributes["propname"].Value == "Category")
                {
                    category = node1.InnerText.ToString();
                    bcategory = true;
                }
                else if (node1.Attributes != null && node1.Attributes["propname"] != null && node1.Attributes["propname"].Value == "RevisionDate")
                {
                    Revdate = node1.InnerText.ToString();
                    bRevdate = true;
                }
                else if (node1.Attributes != null && node1.Attributes["propname"] != null && node1.Attributes["propname"].Value == "RevisionNumber")
                {
                    Revnum = node1.InnerText.ToString();
                    bRevnum = true;
                }

                // Description is checked outside the else-if chain for every child, including
                // children already matched above, and only the first Description or Desc node is
                // kept.
                if (!bDescRead && node1.Attributes != null && node1.Attributes["propname"] != null)
                {
                    if (node1.Attributes["propname"].Value == "Description" || node1.Attributes["propname"].Value == "Desc")
                    {
                        bDescRead = true;
                        desc = node1.InnerText.ToString();
                        bdesc = true;
                    }
                }

                // Purpose and IssuePurpose are handled the same way, with the first match kept.
                if (!bPurposeRead && node1.Attributes != null && node1.Attributes["propname"] != null)
                {
                    if (node1.Attributes["propname"].Value == "Purpose" || node1.Attributes["propname"].Value == "IssuePurpose")
                    {
                        bPurposeRead = true;
                        purpose = node1.InnerText.ToString();
                        bpurpose = true;
                    }
                }
            }

            string propVal = string.Empty;
            string propName = string.Empty;

            // Current directory captured before path resolution so it can be passed back to
            // SetEnvironmentalCurrentPath once the Expected Path value is built.
            String strCurDir = Directory.GetCurrentDirectory();
            row = table.NewRow();
            //***********Sheet Number*************
            propName = m_ResourceManager.GetString("SheetNumber");

            if (bNumber)
            {
                propVal = sheetNumber;
            }
            else
            {
                propVal = string.Empty;
            }
            row[0] = propName.ToString();
            row[1] = propVal.ToString();
            // This row's copy flag is SheetProperties[0]; each following row uses the next index,
            // with a length check that keeps the index in range.
            if ((SheetProperties != null) && (SheetProperties.Length >= 1))
            {
                row[2] = SheetProperties[0];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            row = table.NewRow();
            //***********Sheet Title*************
            propName = m_ResourceManager.GetString("SheetTitle");
            if (bTitle)
            {
                propVal = sheetTitle;
            }
            else
            {
                propVal = string.Empty;
            }
            row[0] = propName.ToString();
            row[1] = propVal.ToString();

            if ((SheetProperties != null) && (SheetProperties.Length >= 2))
            {
                row[2] = SheetProperties[1];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            //***********description*************
            row = table.NewRow();
            propName = m_ResourceManager.GetString("description");

            if (bdesc)
            {
                propVal = desc;
            }
            else
            {
                propVal = string.Empty;
            }
            row[0] = propName.ToString();
            row[1] = propVal.ToString();

            if ((SheetProperties != null) && (SheetProperties.Length >= 3))
            {
                row[2] = SheetProperties[2];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            //***********Include For Publish*************
            row = table.NewRow();
            propName = m_ResourceManager.GetString("Includeforpublish");
            row[0] = propName.ToString();

            // A DoNotPlot of "-1" shows no, "0" shows yes, and a missing node shows yes; any other
            // text leaves the value cell unset.
            if (bDoNotPlot)
            {
                if (doNotPlot == "-1")
                {
                    row[1] = m_ResourceManager.GetString("no");
                }
                else
                {
                    if (doNotPlot == "0")
                    {
                        row[1] = m_ResourceManager.GetString("yes");
                    }
                }
            }
            else
            {
                row[1] = m_ResourceManager.GetString("yes");
            }

            if ((SheetProperties != null) && (SheetProperties.Length >= 4))
            {
                row[2] = SheetProperties[3];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            row = table.NewRow();
            //***********RevisionNumber*************
            propName = m_ResourceManager.GetString("revisionNumber");

            if (bRevnum)
            {
                propVal = Revnum;
            }
            else
            {
                propVal = string.Empty;
            }
            row[0] = propName.ToString();
            row[1] = propVal.ToString();

            if ((SheetProperties != null) && (SheetProperties.Length >= 5))
            {
                row[2] = SheetProperties[4];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);
            row = table.NewRow();

            //***********RevisionDate*************
            propName = m_ResourceManager.GetString("revisionDate");
            if (bRevdate)
            {
                propVal = Revdate;
            }
            else
            {
                propVal = string.Empty;
            }
            row[0] = propName.ToString();
            row[1] = propVal.ToString();
            if ((SheetProperties != null) && (SheetProperties.Length >= 6))
            {
                row[2] = SheetProperties[5];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);
            //***********Purpose*************
            row = table.NewRow();
            propName = m_ResourceManager.GetString("purpose");

            if (bpurpose)
            {
                propVal = purpose;
            }
            else
            {
                propVal = string.Empty;
            }
            row[0] = propName.ToString();
            row[1] = propVal.ToString();

            if ((SheetProperties != null) && (SheetProperties.Length >= 7))
            {
                row[2] = SheetProperties[6];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);
            //***********category*************
            row = table.NewRow();
            propName = m_ResourceManager.GetString("category");

            if (bcategory)
            {
                propVal = category;
            }
            else
            {
                propVal = string.Empty;
            }
            row[0] = propName.ToString();
            row[1] = propVal.ToString();
            if ((SheetProperties != null) && (SheetProperties.Length >= 8))
            {
                row[2] = SheetProperties[7];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);
            //***********Expected Path*************
            row = table.NewRow();

            propName = m_ResourceManager.GetString("ExpectedPath");
            row[0] = propName;

            // FileInfo resolves relative paths against the process current directory, so
            // strBrowsedFiledPath is passed to SetEnvironmentalCurrentPath before
            // Relative_FileName is expanded.
            SetEnvironmentalCurrentPath(strBrowsedFiledPath);

            //Description: it'll find the exact Relative & FilePath

            string fullpathDynamic = string.Empty;
            string FinalPathSpecial = string.Empty;
            string FinalPathEnviron = string.Empty;


            // fullpathDynamic holds the absolute form of the relative path and feeds only the
            // Expected Path row.
            if (!string.IsNullOrEmpty(Relative_FileName) && !Relative_FileName.Contains(vary))
            {
                fullpathDynamic = new FileInfo(Relative_FileName).FullName;
            }
            if (!string.IsNullOrEmpty(SpecialFolder_FileName) && !SpecialFolder_FileName.Contains(vary))
            {
                // Only these two tokens are expanded. For example,
                // "$(CSIDL_PERSONAL)\Sheets\A.dwg" becomes the user's Documents folder followed by
                // "\Sheets\A.dwg"; any other token stays literal.
                FinalPathSpecial = SpecialFolder_FileName.Replace("$(CSIDL_PERSONAL)", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                FinalPathSpecial = FinalPathSpecial.Replace("$(CSIDL_PROGRAM_FILES)", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
            }
            if (!string.IsNullOrEmpty(Environ_FileName) && !Environ_FileName.Contains(vary))
            {
                // Only %USERPROFILE%, %ProgramFiles% and %HOMEDRIVE% are replaced, and the
                // matching is case-sensitive; any other variable text remains as written.
                FinalPathEnviron = Environ_FileName.Replace("%USERPROFILE%", Environment.ExpandEnvironmentVariables("%USERPROFILE%"));
                FinalPathEnviron = FinalPathEnviron.Replace("%ProgramFiles%", Environment.ExpandEnvironmentVariables("%ProgramFiles%"));
                FinalPathEnviron = FinalPathEnviron.Replace("%HOMEDRIVE%", Environment.ExpandEnvironmentVariables("%HOMEDRIVE%"));
            }
            /**grid check if dynamic **/
            if (!string.IsNullOrEmpty(Relative_FileName) && !Relative_FileName.Contains(vary))
            {
                // Expected Path takes the first usable source in the order relative, FilePath plus
                // FileName, UNC, special folder, environment. Local_FileName is not consulted, and
                // each result passes through EditPathString and then PathStringExist.
                row[1] = PathStringExist(EditPathString(fullpathDynamic));
            }
            /**grid check if FilePath **/
            else if (!string.IsNullOrEmpty(FilePath) && !string.IsNullOrEmpty(FileName) && !FilePath.Contains(vary) && !FilePath.Trim().Equals("\\")
                && !FilePath.Trim().Equals("\\\\") && !FileName.Trim().ToLower().Equals(".dwg"))
            {
                // This branch is skipped when FilePath is only "\" or "\\" or FileName is just
                // ".dwg"; here the edited FilePath is concatenated directly with FileName.
                row[1] = PathStringExist(EditPathString(FilePath) + FileName);
            }
            /**grid check if Unc_FileName **/
            else if (!string.IsNullOrEmpty(Unc_FileName) && !Unc_FileName.Contains(vary))
            {
                row[1] = PathStringExist(EditPathString(Unc_FileName));
            }
            /**grid check if SpecialFolder_FileName **/
            else if (!string.IsNullOrEmpty(SpecialFolder_FileName) && !SpecialFolder_FileName.Contains(vary))
            {
                row[1] = PathStringExist(EditPathString(FinalPathSpecial));
            }

            /**grid check if Environ_FileName **/
            else if (!string.IsNullOrEmpty(Environ_FileName) && !Environ_FileName.Contains(vary))
            {
                // Uses FinalPathEnviron with its variables expanded, not the stored
                // Environ_FileName.
                row[1] = PathStringExist(EditPathString(FinalPathEnviron));
            }

            else
            {
                // With no usable source, Expected Path is left empty.
                row[1] = string.Empty;
            }
            // Passes the directory captured earlier back to SetEnvironmentalCurrentPath once
            // relative resolution is finished.
            SetEnvironmentalCurrentPath(strCurDir);

            if ((SheetProperties != null) && (SheetProperties.Length >= 9))
            {
                row[2] = SheetProperties[8];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            //***********Found Path*************
            row = table.NewRow();

            propName = m_ResourceManager.GetString("FoundPath");
            row[0] = propName;
            // Found Path is always added with an empty value here.
            row[1] = string.Empty;
            if ((SheetProperties != null) && (SheetProperties.Length >= 10))
            {
                row[2] = SheetProperties[9];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            //***********Relative_FileName*************
            row = table.NewRow();
            propName = m_ResourceManager.GetString("Relative_FileName");
            row[0] = propName;

            if (!string.IsNullOrEmpty(Relative_FileName) && !Relative_FileName.Contains(vary))
            {
                // FileInfo.ToString returns the path as given, so this row shows the stored
                // relative path after EditPathString and PathStringExist, not the absolute
                // fullpathDynamic.
                FileInfo relativeFile = new FileInfo(Relative_FileName);
                if (!string.IsNullOrEmpty(relativeFile.ToString()))
                {

                    string pathvalidate = PathStringExist(EditPathString(relativeFile.ToString()));
                    // A result that is empty or consists only of one or two backslashes is shown
                    // as blank.
                    if (!string.IsNullOrEmpty(pathvalidate) && !pathvalidate.Trim().Equals("\\") && !pathvalidate.Trim().Equals("\\\\"))
                    {
                        row[1] = PathStringExist(EditPathString(relativeFile.ToString()));
                    }
                    else
                    {
                        row[1] = string.Empty;
                    }
                }
                else
                {
                    row[1] = string.Empty;
                }
            }
            else
            {
                row[1] = string.Empty;
            }
            if ((SheetProperties != null) && (SheetProperties.Length >= 11))
            {
                row[2] = SheetProperties[10];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            //***********FilePath*************
            row = table.NewRow();
            propName = m_ResourceManager.GetString("FilePath");
            row[0] = propName;
            if (!string.IsNullOrEmpty(FilePath) && !FilePath.Contains(vary))
            {
                // A FilePath with no backslash is shown without the separator-only checks.
                if (!FilePath.Contains(@"\"))
                {

                    row[1] = PathStringExist(EditPathString(FilePath));
                }
                else
                {
                    // Both the raw FilePath and its resolved form must be more than a bare "\" or
                    // "\\"; PathStringExist(EditPathString(FilePath)) may be evaluated up to three
                    // times.
                    if (!FilePath.Trim().Equals("\\") && !FilePath.Trim().Equals("\\\\") && !PathStringExist(EditPathString(FilePath)).Trim().Equals("\\") && !PathStringExist(EditPathString(FilePath)).Trim().Equals("\\\\"))
                    {
                        row[1] = PathStringExist(EditPathString(FilePath));
                    }
                    else
                    {
                        row[1] = string.Empty;
                    }
                }

            }
            else
            {
                row[1] = string.Empty;
            }
            if ((SheetProperties != null) && (SheetProperties.Length >= 12))
            {
                row[2] = SheetProperties[11];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            //***********Unc_FileName*************
            row = table.NewRow();

            propName = m_ResourceManager.GetString("Unc_FileName");
            row[0] = propName;

            if (!string.IsNullOrEmpty(Unc_FileName) && !Unc_FileName.Contains(vary))
            {
                // Same validation as the relative row: the resolved UNC path is kept only when it
                // is non-empty and is not just backslashes.
                string pathvalidate = PathStringExist(EditPathString(Unc_FileName));
                if (!string.IsNullOrEmpty(pathvalidate) && !pathvalidate.Trim().Equals("\\") && !pathvalidate.Trim().Equals("\\\\"))
                {
                    row[1] = PathStringExist(EditPathString(Unc_FileName));
                }
                else
                {
                    row[1] = string.Empty;
                }
            }
            else
            {
                row[1] = string.Empty;
            }
            if ((SheetProperties != null) && (SheetProperties.Length >= 13))
            {
                row[2] = SheetProperties[12];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            //***********Local_FileName*************
            row = table.NewRow();
            propName = m_ResourceManager.GetString("Local_FileName");
            row[0] = propName;

            // The local path goes through the same resolve-then-validate step before it is shown.
            if (!string.IsNullOrEmpty(Local_FileName) && !Local_FileName.Contains(vary))
            {
                string pathvalidate = PathStringExist(EditPathString(Local_FileName));
                if (!string.IsNullOrEmpty(pathvalidate) && !pathvalidate.Trim().Equals("\\") && !pathvalidate.Trim().Equals("\\\\"))
                {
                    row[1] = PathStringExist(EditPathString(Local_FileName));
                }
                else
                {
                    row[1] = string.Empty;
                }
            }
            else
            {
                row[1] = string.Empty;
            }
            if ((SheetProperties != null) && (SheetProperties.Length >= 13))
            {
                row[2] = SheetProperties[12];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            //***********SpecialFolder_FileName*************
            row = table.NewRow();
            propName = m_ResourceManager.GetString("SpecialFolder_FileName");
            row[0] = propName;

            if (!string.IsNullOrEmpty(SpecialFolder_FileName) && !SpecialFolder_FileName.Contains(vary))
            {
                // This row shows the stored special-folder string, not the token-expanded
                // FinalPathSpecial used for Expected Path.
                FinalPathwd = SpecialFolder_FileName;
                if (!string.IsNullOrEmpty(FinalPathwd))
                {
                    string pathvalidate = PathStringExist(EditPathString(FinalPathwd));
                    if (!string.IsNullOrEmpty(pathvalidate) && !pathvalidate.Trim().Equals("\\") && !pathvalidate.Trim().Equals("\\\\"))
                    {
                        row[1] = PathStringExist(EditPathString(FinalPathwd));
                    }
                    else
                    {
                        row[1] = string.Empty;
                    }

                }
                else
                {
                    row[1] = string.Empty;
                }
            }
            else
            {
                row[1] = string.Empty;
            }
            if ((SheetProperties != null) && (SheetProperties.Length >= 14))
            {
                row[2] = SheetProperties[13];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            //***********Environ_FileName*************
            row = table.NewRow();
            propName = m_ResourceManager.GetString("Environ_FileName");
            row[0] = propName;

            if (!string.IsNullOrEmpty(Environ_FileName) && !Environ_FileName.Contains(vary))
            {
                // Likewise, this row shows the stored environment-variable path rather than
                // FinalPathEnviron.
                FinalPath = Environ_FileName;
                if (!string.IsNullOrEmpty(FinalPath))
                {
                    string pathvalidate = PathStringExist(EditPathString(FinalPath));
                    if (!string.IsNullOrEmpty(pathvalidate) && !pathvalidate.Trim().Equals("\\") && !pathvalidate.Trim().Equals("\\\\"))
                    {
                        row[1] = PathStringExist(EditPathString(FinalPath));
                    }
                    else
                    {
                        row[1] = string.Empty;
                    }

                }
                else
                {
                    row[1] = string.Empty;
                }
            }
            else
            {
                row[1] = string.Empty;
            }
            if ((SheetProperties != null) && (SheetProperties.Length >= 15))
            {
                row[2] = SheetProperties[14];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            row = table.NewRow();
            //***********FileLayoutPath*************
            propName = m_ResourceManager.GetString("FileLayoutPath");
            row[0] = propName;
            // FileName from the layout reference, either parsed from its FileName property or
            // derived by FindFileName; it is empty when no path was found.
            row[1] = FileName;
            if ((SheetProperties != null) && (SheetProperties.Length >= 16))
            {
                row[2] = SheetProperties[15];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            row = table.NewRow();
            //***********FileLayoutName*************
            propName = m_ResourceManager.GetString("FileLayoutName");
            row[0] = propName;
            // Name holds the layout reference's Name property, or empty when that node was absent
            // or blank.
            row[1] = Name;
            if ((SheetProperties != null) && (SheetProperties.Length >= 17))
            {
                row[2] = SheetProperties[16];
            }
            else
            {
                row[2] = "False";
            }
            table.Rows.Add(row);

            // Returns whatever dtcopyproperties builds from the standard and custom tables.
            return dtcopyproperties(table, tableCustom);
        }

        /*****************************************************************************************
* Method name: showPathMismatchMessage
* Purpose:     This method is to Show the Message as PathMismatch
* ***************************************************************************************/
        private void showPathMismatchMessage(string p1, string p2)
        {
            // p1 is the missing file, named in the first line, whose text is passed through
            // ClsLogError.MessageSplit with 800. p2 is placed after a leading double backslash to
            // name the path prefix that will be skipped.
            string message = ClsLogError.MessageSplit("File ‘" + p1 + "’ can’t be found.", 800)
                + "\n" + "Paths starting with ‘\\\\" + p2 + "\\’ will be ignored until FENROTOR SSMPropEditor is reopened.";
            // Shown as a modal warning owned by this form; the method only informs the user and
            // changes no state.
            MessageBoxEx.Show(this, message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /*****************************************************************************************
         * Method name: InitializeGrid
         * Purpose:     This method is to Intialize the Grid
         * ***************************************************************************************/
        private void InitializeGrid()
        {
            try
            {
                // Rows and then columns are cleared so repeated calls start from an empty grid;
                // each clear has its own try, so a failure clearing rows does not stop the columns
                // from being cleared.
                if (gridControl1.DataRows.Count > 0)
                {
                    try
                    {
                        gridControl1.DataRows.Clear();

                    }
                    catch { }
                }
                if (gridControl1.Columns.Count > 0)
                {
                    try
                    {
                        gridControl1.Columns.Clear();
                    }
                    catch { }
                }

                // Column changes sit between BeginInit and EndInit so the grid applies them as one
                // batch.
                gridControl1.BeginInit();
                gridControl1.FixedColumnSplitter.Visible = false;

                //Defining the Column.
                Xceed.Grid.Column propertyCol = new Xceed.Grid.Column(m_ResourceManager.GetString("PropertyStr"), typeof(string));
                gridControl1.Columns.Add(propertyCol);

                // Headings come from the same resource keys as the DataTable columns built in
                // GetSheetPropertiesDataTable.
                Xceed.Grid.Column valueCol = new Xceed.Grid.Column(m_ResourceManager.GetString("ValueStr"), typeof(object));
                gridControl1.Columns.Add(valueCol);
                Xceed.Grid.Column checkCol = new Xceed.Grid.Column(m_ResourceManager.GetString("Copy"), typeof(bool));
                gridControl1.Columns.Add(checkCol);

                //fixed column.
                propertyCol.ReadOnly = true;

                // Only the property-name column is read-only; the value and copy cells stay
                // editable.
                gridControl1.EndInit();

                try
                {
                    // this event will trigger when check & value field is change, avoid re-route: stops that event
                    dataRowTemplate1.CellValueChanged -= new EventHandler(dataRowTemplate1_CellValueChanged);

                    // CellValueChanged is detached before the combo boxes are built and reattached
                    // in finally, so CreateComboBox runs without triggering the handler and
                    // repeated calls do not stack subscriptions.
                    bool bAdvancePaths = false;//It'll store true if not equal to false
                    bool bShowFoundPath = false;
                    // Per-user keys: a missing key leaves its flag false, and a stored value that
                    // Convert.ToBoolean cannot parse throws into the catch below.
                    RegistryKey rkAdvancePaths = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\AdvancePaths");
                    RegistryKey rkShowFoundPath = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\ShowFoundPath");
                    if (rkAdvancePaths != null)
                    {
                        bAdvancePaths = Convert.ToBoolean(rkAdvancePaths.GetValue("bAdvancePaths"));
                    }
                    if (rkShowFoundPath != null)
                    {
                        bShowFoundPath = Convert.ToBoolean(rkShowFoundPath.GetValue("bShowFoundPath"));
                    }

                    CreateComboBox(bAdvancePaths, bShowFoundPath);

                }
                catch
                {
                    // Any failure while reading the flags falls back to building the combo boxes
                    // with both options off.
                    CreateComboBox(false, false);
                }
                finally
                {
                    dataRowTemplate1.CellValueChanged += new EventHandler(dataRowTemplate1_CellValueChanged);
                }

            }
            catch (Exception e)
            {
                // Errors outside the inner handlers are shown to the user and also logged through
                // ClsLogError.TrackAutoChart with source, message and stack trace.
                MessageBoxEx.Show(ClsLogError.MessageSplit("Error Occured: InitializeGrid() ->" + e.ToString(), 800));
                ClsLogError.TrackAutoChart("SSMPropEditor->InitializeGrid(): ", e.Source + " ==> " + e.Message + " ==> " + e.StackTrace + " ==> END ");
            }
        }

        #endregion
    }
}
