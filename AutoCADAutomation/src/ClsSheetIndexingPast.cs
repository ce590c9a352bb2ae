/*
 * Writes a running sheet index (Prefix, then a zero-padded counter, then Suffix) into the sheet
 * elements of a loaded sheet-set XML document, either for every AcSmSheet or only for those
 * selected in advTreeCopyPaste. PasteProperties makes one pass over the standard sheet properties
 * named in dtSheetProperties and a second pass over the custom properties named in
 * dtSheetCustomProperties. Both passes count from the same ClsDataObject.StartNumber and leave it
 * advanced. The second pass records each sheet's index in dicSheetIndex and lists custom names
 * absent from the per-sheet tables. If the user agrees, PasteAllProperties reuses those indexes
 * and adds the custom properties a sheet lacks. The caller fills the public tables and the tree
 * before calling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using System.Windows.Forms;
using System.Data;

namespace AutoCADAutomation
{
    /// <summary>
    /// English:
    /// Class to paste properties while index
    /// Spanish:
    /// Clase para pegar las propiedades durante la indicación
    /// Italian:
    /// Class a incollare proprietà durante l'indicizzazione
    /// French:
    /// Class de coller des propriétés pendant l'indexation
    /// </summary>
    public class ClsSheetIndexingPast
    {
        /// <summary>
        /// Comma-separated names of custom properties that a per-sheet table in dtsAllSheetData
        /// lacks. It is emptied at the start of each PasteProperties call, and a non-empty value at
        /// its end triggers the paste-anyway question. A name missing for several sheets appears
        /// once per sheet, as in "Client, Client".
        /// </summary>
        string strErrorValue = string.Empty;
        /// <summary>
        /// Set only by GetPropertyValue, which empties it on each call and then sets it to the name
        /// column of the last matching row. The paste loops read it right after each call, so its
        /// value only describes the latest lookup.
        /// </summary>
        protected string strPropertyNameFromCopy = string.Empty;
        public string strDstPathNamePaste = string.Empty;
        /// <summary>
        /// Holds localized standard-property names in column 0 (the texts of the resource keys
        /// SheetTitle, SheetNumber, revisionDate and so on) and a copied value in column 1. A
        /// standard property is indexed only when its localized name appears here. The value column
        /// is returned by GetPropertyValue and compared only in the Title step of the
        /// selected-sheet branch.
        /// </summary>
        public DataTable dtSheetProperties = new DataTable();
        /// <summary>
        /// Holds custom property names in column 0 and their copied values in column 1.
        /// PasteProperties writes the index into the matching values. PasteAllProperties removes
        /// the rows it matches and turns the rest into new AcSmCustomPropertyValue elements that
        /// carry the column-1 value.
        /// </summary>
        public DataTable dtSheetCustomProperties = new DataTable();
        ArrayList arlSheetNamesInSubset = new ArrayList();
        /// <summary>
        /// Maps each sheet element to the index string the custom-property pass gave it, keyed by
        /// node reference, so entries only match nodes of the same XmlDocument instance. It is
        /// cleared at the start of PasteProperties and read by GetSheetIndex during
        /// PasteAllProperties. Sheets skipped as DoNotPlot get no entry, and when the custom table
        /// is empty no sheet gets one.
        /// </summary>
        Dictionary<XmlNode, string> dicSheetIndex = new Dictionary<XmlNode, string>();
        /// <summary>
        /// Sheet tree whose SelectedNodes drive the selected-sheet branches. Nodes with ImageIndex
        /// 2 or 14 are taken as sheets, and their Tag must hold a TreeTagItem whose UniqueId
        /// matches an AcSmSheet ID attribute. PasteAllProperties does nothing unless this tree has
        /// at least one top-level node.
        /// </summary>
        public DevComponents.AdvTree.AdvTree advTreeCopyPaste = new DevComponents.AdvTree.AdvTree();
        /// <summary>
        /// Localized strings from the AutoCADAutomation.Localization resources of this assembly,
        /// for the current UI culture. The same keys name the rows in dtSheetProperties, so that
        /// table must be filled with texts from this culture. GetString returns null for a missing
        /// key; then no row matches and that property is never indexed.
        /// </summary>
        protected System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// English:
        /// Method to paste the properties selected
        /// Spanish:
        /// Método para pegar las propiedades seleccionadas
        /// Italian:
        /// Metodo per incollare le proprietà selezionati
        /// French:
        /// Méthode pour coller les propriétés sélectionnées
        /// </summary>
        /// <param name="XmlDoc"></param> Current XML
        /// <param name="dtsAllSheetData"></param> Table with the properties of the index
        /// <param name="gridShtCustom"></param>
        /// <param name="gridShtSetCustom"></param>
        public void PasteProperties(XmlDocument XmlDoc, DataSet dtsAllSheetData, Xceed.Grid.GridControl gridShtCustom, Xceed.Grid.GridControl gridShtSetCustom)
        {
            // Parallel lists of the display names and unique IDs of the selected sheets; entry i
            // of one list belongs to entry i of the other.
            ArrayList arlSheetNames = new ArrayList();
            ArrayList arlSheetIDs = new ArrayList();

            // Clearing the error list and the index map here keeps names and indexes from an
            // earlier call out of the question dialog and out of PasteAllProperties.
            this.strErrorValue = string.Empty;
            this.dicSheetIndex.Clear();
            // Counter value before any pass. Each custom-property pass restores it, so its sheets
            // get the same numbers as in the standard pass. StartNumber is left advanced after a
            // pass, so a later call continues from where this one stopped.
            var intStartNumber = ClsDataObject.StartNumber;
            string strNodeName;
            bool _RevisionDate = false;
            bool _RevisionNumber = false;
            bool _Category = false;
            bool _Description = false;
            bool _Purpose = false;
            bool _Title = false;
            bool _Number = false;
            XmlNode nod;

            // AllSheet is tested first, so when both it and SelectedSheet are set the whole
            // document is indexed. With neither set nothing is written, yet bSave is still set at
            // the end.
            if (ClsDataObject.AllSheet)
            {
                // Standard-property pass over all sheets; it runs only when at least one standard
                // property row was copied.
                if (this.dtSheetProperties.Rows.Count > 0)
                {
                    strNodeName = string.Empty;
                    string strSheetID;
                    string strSheetName;
                    string strSheetTitle;
                    string strSheetNumber;
                    string strRevisionDate;
                    string strRevisionNumber;
                    string strCategory;
                    string strDescription;
                    string strPurpose;
                    _RevisionDate = false;
                    _RevisionNumber = false;
                    _Category = false;
                    _Description = false;
                    _Purpose = false;
                    _Title = false;
                    _Number = false;
                    // SelectNodes with .//AcSmSheet returns every sheet element at any depth in
                    // document order, so sheets nested in subsets are numbered in the order they
                    // appear in the file.
                    foreach (XmlNode xmlSheet in XmlDoc.SelectNodes(".//AcSmSheet"))
                    {
                        // The flags record which standard properties were overwritten on this
                        // sheet. They must start false for each sheet; otherwise a property found
                        // on an earlier sheet would stop it from being created on this one.
                        _RevisionDate = false;
                        _RevisionNumber = false;
                        _Category = false;
                        _Description = false;
                        _Purpose = false;
                        _Title = false;
                        _Number = false;
                        nod = xmlSheet;
                        // With NoPublish false, a sheet with a DoNotPlot child holding -1 is
                        // skipped entirely and does not consume a number. Example: sheets A, B and
                        // C with B marked, StartNumber 1 and Increment 1 give A the value 1 and C
                        // the value 2.
                        if (!ClsDataObject.NoPublish)
                        {
                            foreach (XmlNode xmlNodDoNotPlot in nod)
                            {
                                // The text must be exactly -1; any other value, such as 0 or an
                                // empty text, keeps the sheet in the pass.
                                if (xmlNodDoNotPlot.Attributes["propname"].Value == "DoNotPlot" && xmlNodDoNotPlot.InnerText == "-1")
                                {
                                    // Jumping to the Bypass label at the end of the loop body
                                    // skips both the writes and the StartNumber increment for this
                                    // sheet.
                                    goto Bypass;
                                }
                            }
                        }

                        // Each child AcSmProp is matched by its propname attribute. Title and
                        // Number are tested in separate if statements and the rest in one else-if
                        // chain. A propname holds one value, so at most one branch acts on each
                        // child.
                        foreach (XmlNode xmlProp in nod)
                        {
                            if (xmlProp.Attributes["propname"].Value == "Title")
                            {
                                strSheetTitle = string.Empty;
                                strNodeName = m_ResourceManager.GetString("SheetTitle");
                                // GetPropertyValue clears strPropertyNameFromCopy and then sets it
                                // to the first-column text of the last row whose first column
                                // equals the localized name, so the sheet property is
                                // overwritten whenever the copy table names it. The returned
                                // value is not used here.
                                GetPropertyValue(strNodeName, this.dtSheetProperties);
                                if (this.strPropertyNameFromCopy != string.Empty)
                                {
                                    if (this.strPropertyNameFromCopy == strNodeName)
                                    {
                                        // The index is Prefix, then StartNumber padded on the left
                                        // with zeros to padding characters, then Suffix. Example:
                                        // Prefix A-, StartNumber 7, padding 3 and an empty Suffix
                                        // give A-007. A number longer than padding is left as it
                                        // is, so 1234 stays 1234.
                                        _Title = true; xmlProp.InnerText = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                    }
                                }
                            }
                            // Number uses the same lookup and the same index string as Title, so a
                            // sheet whose Title and Number are both listed gets identical text in
                            // both.
                            if (xmlProp.Attributes["propname"].Value == "Number")
                            {
                                strSheetNumber = string.Empty;
                                strNodeName = m_ResourceManager.GetString("SheetNumber");
                                GetPropertyValue(strNodeName, this.dtSheetProperties);
                                if (this.strPropertyNameFromCopy != string.Empty)
                                {
                                    if (this.strPropertyNameFromCopy == strNodeName)
                                    {
                                        _Number = true; xmlProp.InnerText = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                    }
                                }
                            }
                            // From here the propname tests form one else-if chain, so a child
                            // named RevisionDate never reaches the later tests.
                            if (xmlProp.Attributes["propname"].Value == "RevisionDate")
                            {
                                strRevisionDate = string.Empty;
                                strNodeName = m_ResourceManager.GetString("revisionDate");
                                GetPropertyValue(strNodeName, this.dtSheetProperties);
                                if (this.strPropertyNameFromCopy != string.Empty)
                                {
                                    if (this.strPropertyNameFromCopy == strNodeName)
                                    {
                                        _RevisionDate = true; xmlProp.InnerText = strRevisionDate = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                    }
                                }
                            }
                            else if (xmlProp.Attributes["propname"].Value == "RevisionNumber")
                            {
                                strRevisionNumber = string.Empty;
                                strNodeName = m_ResourceManager.GetString("revisionNumber");
                                GetPropertyValue(strNodeName, this.dtSheetProperties);
                                if (this.strPropertyNameFromCopy != string.Empty)
                                {
                                    if (this.strPropertyNameFromCopy == strNodeName)
                                    {
                                        _RevisionNumber = true; xmlProp.InnerText = strRevisionNumber = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                    }
                                }
                            }
                            else if (xmlProp.Attributes["propname"].Value == "Category")
                            {
                                strCategory = string.Empty;
                                strNodeName = m_ResourceManager.GetString("category");
                                GetPropertyValue(strNodeName, this.dtSheetProperties);
                                if (this.strPropertyNameFromCopy != string.Empty)
                                {
                                    if (this.strPropertyNameFromCopy == strNodeName)
                                    {
                                        _Category = true; xmlProp.InnerText = strCategory = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                    }
                                }
                            }
                            else if (xmlProp.Attributes["propname"].Value == "Purpose" || xmlProp.Attributes["propname"].Value == "IssuePurpose")
                            {
                                // Either spelling, Purpose or IssuePurpose, is overwritten. When
                                // neither exists, the element created after the loop is named
                                // IssuePurpose.
                                strPurpose = string.Empty;
                                strNodeName = m_ResourceManager.GetString("purpose");
                                GetPropertyValue(strNodeName, this.dtSheetProperties);
                                if (this.strPropertyNameFromCopy != string.Empty)
                                {
                                    if (this.strPropertyNameFromCopy == strNodeName)
                                    {
                                        _Purpose = true; xmlProp.InnerText = strPurpose = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                    }
                                }
                            }
                            else if (xmlProp.Attributes["propname"].Value == "Description" || xmlProp.Attributes["propname"].Value == "Desc")
                            {
                                // Description and Desc are both accepted here, and an element
                                // created after the loop is named Desc.
                                strDescription = string.Empty;
                                strNodeName = m_ResourceManager.GetString("description");
                                GetPropertyValue(strNodeName, this.dtSheetProperties);
                                if (this.strPropertyNameFromCopy != string.Empty)
                                {
                                    if (this.strPropertyNameFromCopy == strNodeName)
                                    {
                                        _Description = true; xmlProp.InnerText = strDescription = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                    }
                                }
                            }
                        }

                        // Properties listed in the table but not present on the sheet are created
                        // here. For each flag still false, the first row with the localized name
                        // produces one new AcSmProp with that propname, vt 8 and the index as
                        // text, appended as the sheet's last child.
                        if (!_Title)
                        {
                            foreach (DataRow r in this.dtSheetProperties.Rows)
                            {
                                if (r[0].ToString() == m_ResourceManager.GetString("SheetTitle"))
                                {
                                    XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                    xmlElement.SetAttribute("propname", "Title");
                                    xmlElement.SetAttribute("vt", "8");
                                    xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                    xmlSheet.AppendChild(xmlElement);
                                    // The break keeps a duplicated table row from appending a
                                    // second element for the same property.
                                    break;
                                }
                            }
                        }
                        if (!_Number)
                        {
                            foreach (DataRow r in this.dtSheetProperties.Rows)
                            {
                                if (r[0].ToString() == m_ResourceManager.GetString("SheetNumber"))
                                {
                                    XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                    xmlElement.SetAttribute("propname", "Number");
                                    xmlElement.SetAttribute("vt", "8");
                                    xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                    xmlSheet.AppendChild(xmlElement);
                                    break;
                                }
                            }
                        }
                        if (!_RevisionDate)
                        {
                            foreach (DataRow r in this.dtSheetProperties.Rows)
                            {
                                if (r[0].ToString() == m_ResourceManager.GetString("revisionDate"))
                                {
                                    XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                    xmlElement.SetAttribute("propname", "RevisionDate");
                                    xmlElement.SetAttribute("vt", "8");
                                    xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                    xmlSheet.AppendChild(xmlElement);
                                    break;
                                }
                            }
                        }
                        if (!_RevisionNumber)
                        {
                            foreach (DataRow r in this.dtSheetProperties.Rows)
                            {
                                if (r[0].ToString() == m_ResourceManager.GetString("revisionNumber"))
                                {
                                    XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                    xmlElement.SetAttribute("propname", "RevisionNumber");
                                    xmlElement.SetAttribute("vt", "8");
                                    xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                    xmlSheet.AppendChild(xmlElement);
                                    break;
                                }
                            }
                        }
                        if (!_Category)
                        {
                            foreach (DataRow r in this.dtSheetProperties.Rows)
                            {
                                if (r[0].ToString() == m_ResourceManager.GetString("category"))
                                {
                                    XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                    xmlElement.SetAttribute("propname", "Category");
                                    xmlElement.SetAttribute("vt", "8");
                                    xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                    xmlSheet.AppendChild(xmlElement);
                                    break;
                                }
                            }
                        }
                        if (!_Purpose)
                        {
                            foreach (DataRow r in this.dtSheetProperties.Rows)
                            {
                                if (r[0].ToString() == m_ResourceManager.GetString("purpose"))
                                {
                                    XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                    xmlElement.SetAttribute("propname", "IssuePurpose");
                                    xmlElement.SetAttribute("vt", "8");
                                    xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                    xmlSheet.AppendChild(xmlElement);
                                    break;
                                }
                            }
                        }
                        if (!_Description)
                        {
                            foreach (DataRow r in this.dtSheetProperties.Rows)
                            {
                                if (r[0].ToString() == m_ResourceManager.GetString("description"))
                                {
                                    XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                    xmlElement.SetAttribute("propname", "Desc");
                                    xmlElement.SetAttribute("vt", "8");
                                    xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                    xmlSheet.AppendChild(xmlElement);
                                    break;
                                }
                            }
                        }
                        // The counter advances only for sheets that were processed. Example:
                        // StartNumber 100 and Increment 10 give 100, 110 and 120 to three sheets.
                        ClsDataObject.StartNumber = ClsDataObject.StartNumber + ClsDataObject.Increment;
                    // A label needs a statement, so the empty block gives the jump a target at the
                    // end of the loop body, and control continues with the next sheet.
                    Bypass: { }
                    }
                }
                // Custom-property pass over all sheets. It runs whether or not the standard pass
                // ran, and it is the only place the all-sheets branch fills dicSheetIndex.
                if (this.dtSheetCustomProperties.Rows.Count > 0)
                {
                    string layoutName = string.Empty;
                    string xPlformTemplatePath = string.Empty;
                    string strExcludedSheetPlot = string.Empty;
                    string strExcludedSheetPlots = string.Empty;
                    string strError = string.Empty;
                    // Position of the sheet among the sheets not skipped, starting at 1. It picks
                    // the per-sheet table Table1, Table2 and so on from dtsAllSheetData.
                    int intSheetID = 1;
                    // If the standard pass did not run, the counter is still at this value, so the
                    // assignment changes nothing.
                    ClsDataObject.StartNumber = intStartNumber;
                    foreach (XmlNode xmlSheet in XmlDoc.SelectNodes(".//AcSmSheet"))
                    {
                        // The DoNotPlot test repeats the standard pass's rule, so both passes skip
                        // the same sheets. Skipped sheets also leave intSheetID unchanged, so the
                        // next sheet takes their table number.
                        if (!ClsDataObject.NoPublish)
                        {
                            foreach (XmlNode xmlNodDoNotPlot in xmlSheet)
                            {
                                if (xmlNodDoNotPlot.Attributes["propname"].Value == "DoNotPlot" && xmlNodDoNotPlot.InnerText == "-1")
                                {
                                    if (strExcludedSheetPlots == string.Empty)
                                    {
                                        strExcludedSheetPlots = strExcludedSheetPlot;
                                        goto Bypass;
                                    }
                                    else
                                    {
                                        strExcludedSheetPlots = strExcludedSheetPlots + ", " + strExcludedSheetPlot;
                                        goto Bypass;
                                    }
                                }
                            }
                        }
                        // Only AcSmCustomPropertyBag children hold custom values, and each
                        // AcSmCustomPropertyValue inside a bag is identified by its propname
                        // attribute.
                        foreach (XmlNode xmlProp in xmlSheet)
                        {
                            if (xmlProp.Name == "AcSmCustomPropertyBag")
                            {
                                foreach (XmlNode xmlNode in xmlProp)
                                {
                                    if (xmlNode.Name == "AcSmCustomPropertyValue")
                                    {
                                        string strPropertyName = xmlNode.Attributes["propname"].Value;
                                        XmlNodeList xNodeList = xmlNode.ChildNodes;
                                        // A value element with fewer than two children gets an
                                        // empty Value AcSmProp appended, so the loop below has a
                                        // Value child to write into. Elements built by
                                        // PasteAllProperties already have both a Flags child and a
                                        // Value child.
                                        if (xNodeList.Count < 2)
                                        {
                                            XmlElement xmlValueElement = XmlDoc.CreateElement("AcSmProp");
                                            xmlValueElement.SetAttribute("propname", "Value");
                                            xmlValueElement.SetAttribute("vt", "8");

                                            XmlText xmlNewValue = XmlDoc.CreateTextNode("");

                                            xmlNode.AppendChild(xmlValueElement);
                                            // LastChild is the element just appended, so the empty
                                            // text node goes inside the new Value element, and the
                                            // InnerText written below then replaces it.
                                            xmlNode.LastChild.AppendChild(xmlNewValue);
                                        }
                                        // xNodeList came from ChildNodes, which is a live list, so
                                        // the Value element appended just above is visited here
                                        // too.
                                        foreach (XmlNode xmlNodeValue in xNodeList)
                                        {
                                            if (xmlNodeValue.Attributes["propname"].Value == "Value")
                                            {
                                                foreach (DataRow row in this.dtSheetCustomProperties.Rows)
                                                {
                                                    // Names are compared exactly, case included. The
                                                    // first matching row wins, and only the index is
                                                    // written; the copied column-1 value is not used
                                                    // here.
                                                    if (row[0].ToString() == strPropertyName)
                                                    {
                                                        // When the index has visible characters, trailing
                                                        // blanks are cut. Example: a Suffix of two spaces
                                                        // gives A-007 rather than A-007 followed by spaces.
                                                        // An index made only of blanks is written unchanged.
                                                        xmlNodeValue.InnerText = (!(ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).Trim().Equals(string.Empty)) ? (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).TrimEnd() : ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Every custom row is checked by column 0 against the sheet's table in
                        // dtsAllSheetData, and names missing there go to strErrorValue.
                        bool blnExistPropertyName = false;
                        foreach (DataRow drProp in this.dtSheetCustomProperties.Rows)
                        {
                            blnExistPropertyName = false;
                            try
                            {
                                // The DataTableCollection indexer returns null for an unknown
                                // name, and the exception that follows is swallowed. So a missing
                                // Table table for this position, or a null dtsAllSheetData,
                                // reports every custom name for this sheet.
                                foreach (DataRow drSheetNames in dtsAllSheetData.Tables["Table" + intSheetID.ToString()].Rows)
                                {
                                    if (drProp[0].ToString() == drSheetNames[0].ToString())
                                    {
                                        blnExistPropertyName = true;
                                        break;
                                    }
                                }
                            }
                            catch { }
                            // Names are appended with comma-space separators, and repeats across
                            // sheets are kept.
                            if (!blnExistPropertyName)
                            {
                                if (this.strErrorValue == string.Empty)
                                {
                                    this.strErrorValue = drProp[0].ToString();
                                }
                                else
                                {
                                    this.strErrorValue = this.strErrorValue + ", " + drProp[0].ToString();
                                }
                            }
                        }
                        intSheetID++;
                        // This pass starts again from the StartNumber the standard-property
                        // pass started from, so both passes give a sheet the same index. With three
                        // sheets, StartNumber 1 and Increment 1, standard and custom properties
                        // both get 1 to 3 when both tables have rows.
                        this.dicSheetIndex[xmlSheet] = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                        // Advancing after recording keeps this pass in step with the standard
                        // pass, which also advances once per processed sheet.
                        ClsDataObject.StartNumber = ClsDataObject.StartNumber + ClsDataObject.Increment;
                    Bypass: { }
                    }
                }
            }
            else if (ClsDataObject.SelectedSheet)
            {
                // Standard-property pass over the sheets selected in the tree. The counter is
                // applied in document order, not in the order the nodes were selected.
                if (this.dtSheetProperties.Rows.Count > 0)
                {
                    strNodeName = string.Empty;
                    string strSheetID = string.Empty;
                    string strSheetName = string.Empty;
                    string strPlotSheetName = string.Empty;
                    string strSheetTitle;
                    string strSheetNumber;
                    string strRevisionDate;
                    string strRevisionNumber;
                    string strCategory;
                    string strDescription;
                    string strPurpose;
                    string strExcludedSheetPlot = string.Empty;
                    _RevisionDate = false;
                    _RevisionNumber = false;
                    _Category = false;
                    _Description = false;
                    _Purpose = false;
                    _Title = false;
                    _Number = false;

                    foreach (DevComponents.AdvTree.Node N in this.advTreeCopyPaste.SelectedNodes)
                    {
                        // Only selected nodes with ImageIndex 2 or 14 are taken as sheets; other
                        // selected nodes are ignored.
                        if (N.ImageIndex == 2 || N.ImageIndex == 14)
                        {
                            TreeTagItem tItem = new TreeTagItem();
                            // N.Tag must hold a TreeTagItem. Its DisplayValue and UniqueId go into
                            // the parallel lists at the same position.
                            tItem = (TreeTagItem)N.Tag;
                            arlSheetNames.Add(tItem.DisplayValue);
                            arlSheetIDs.Add(tItem.UniqueId);
                        }
                    }
                    ArrayList arlSheetNamesFilter = new ArrayList();
                    ArrayList arlSheetIDsFilter = new ArrayList();
                    arlSheetNamesFilter.Clear();
                    arlSheetIDsFilter.Clear();
                    XmlNodeList xmlSheetList = XmlDoc.SelectNodes(".//AcSmSheet");
                    // The selection is reordered to document order: for each sheet in the file
                    // every selected ID is tested, and matches are appended in file order.
                    // Example: selecting C and then A in a file ordered A, B, C gives A, C, so A
                    // gets the first number. Selected IDs with no sheet in the document are
                    // dropped.
                    if (arlSheetNames.Count > 0)
                    {
                        foreach (XmlNode xmlSheet in xmlSheetList)
                        {
                            for (int i = 0; i < arlSheetNames.Count; i++)
                            {
                                // The attribute is trimmed before the comparison but the tree
                                // value is not, so a UniqueId must equal the trimmed ID attribute
                                // exactly.
                                if (xmlSheet.Attributes["ID"].Value.ToString().Trim() == arlSheetIDs[i].ToString())
                                {
                                    arlSheetNamesFilter.Add(arlSheetNames[i].ToString());
                                    arlSheetIDsFilter.Add(arlSheetIDs[i].ToString());
                                }
                            }
                        }
                        arlSheetNames.Clear(); //Limpiamos el arraylist
                        arlSheetIDs.Clear();//Limpiamos el arraylist
                        // Swapping in the filtered lists keeps names and IDs at matching
                        // positions, which the loop below relies on.
                        arlSheetNames = arlSheetNamesFilter;
                        arlSheetIDs = arlSheetIDsFilter;
                    }
                    // For each selected sheet in document order, the document is scanned for the
                    // element with that ID. With no selection, the loop does not run.
                    for (int i = 0; i < arlSheetNames.Count; i++)
                    {
                        try
                        {
                            strSheetName = arlSheetNames[i].ToString();
                            strSheetID = arlSheetIDs[i].ToString();
                        }
                        catch { }
                        foreach (XmlNode xmlSheet in xmlSheetList)
                        {
                            // Only the element whose trimmed ID equals the selected ID is
                            // processed, and the break at the end of this block stops the scan.
                            if (xmlSheet.Attributes["ID"].Value.ToString().Trim() == strSheetID)
                            {
                                _RevisionDate = false;
                                _RevisionNumber = false;
                                _Category = false;
                                _Description = false;
                                _Purpose = false;
                                _Title = false;
                                _Number = false;
                                nod = xmlSheet;
                                if (!ClsDataObject.NoPublish)
                                {
                                    foreach (XmlNode xmlNodDoNotPlot in nod)
                                    {
                                        if (xmlNodDoNotPlot.Attributes["propname"].Value == "DoNotPlot" && xmlNodDoNotPlot.InnerText == "-1")
                                        {
                                            // Skipped sheets are collected by display name for the
                                            // notice shown after the loop, for example "Plan A,
                                            // Plan B". The jump ends this step of the scan without
                                            // the increment, so the next selected sheet takes this
                                            // number. The scan then goes on over the remaining
                                            // sheets, which match nothing more when no other sheet
                                            // carries the same ID.
                                            if (strExcludedSheetPlot == string.Empty)
                                            {
                                                strExcludedSheetPlot = strSheetName;
                                                goto Bypass;
                                            }
                                            else
                                            {
                                                strExcludedSheetPlot = strExcludedSheetPlot + ", " + strSheetName;
                                                goto Bypass;
                                            }
                                        }
                                    }
                                }

                                // Same per-child matching as in the all-sheets pass, plus a branch
                                // for Layout or VARIUS children.
                                foreach (XmlNode xmlProp in nod)
                                {
                                    if (xmlProp.Attributes["propname"].Value == "Title")
                                    {
                                        strSheetTitle = string.Empty;
                                        strNodeName = m_ResourceManager.GetString("SheetTitle");
                                        GetPropertyValue(strNodeName, this.dtSheetProperties);
                                        if (this.strPropertyNameFromCopy != string.Empty)
                                        {
                                            if (this.strPropertyNameFromCopy == strNodeName)
                                            {
                                                _Title = true; xmlProp.InnerText = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                            }
                                        }
                                    }
                                    if (xmlProp.Attributes["propname"].Value == "Number")
                                    {
                                        strSheetNumber = string.Empty;
                                        strNodeName = m_ResourceManager.GetString("SheetNumber");
                                        GetPropertyValue(strNodeName, this.dtSheetProperties);
                                        if (this.strPropertyNameFromCopy != string.Empty)
                                        {
                                            if (this.strPropertyNameFromCopy == strNodeName)
                                            {
                                                _Number = true; xmlProp.InnerText = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                            }
                                        }
                                    }
                                    if (xmlProp.Attributes["propname"].Value == "RevisionDate")
                                    {
                                        strRevisionDate = string.Empty;
                                        strNodeName = m_ResourceManager.GetString("revisionDate");
                                        GetPropertyValue(strNodeName, this.dtSheetProperties);
                                        if (this.strPropertyNameFromCopy != string.Empty)
                                        {
                                            if (this.strPropertyNameFromCopy == strNodeName)
                                            {
                                                _RevisionDate = true; xmlProp.InnerText = strRevisionDate = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                            }
                                        }
                                    }
                                    else if (xmlProp.Attributes["propname"].Value == "RevisionNumber")
                                    {
                                        strRevisionNumber = string.Empty;
                                        strNodeName = m_ResourceManager.GetString("revisionNumber");
                                        GetPropertyValue(strNodeName, this.dtSheetProperties);
                                        if (this.strPropertyNameFromCopy != string.Empty)
                                        {
                                            if (this.strPropertyNameFromCopy == strNodeName)
                                            {
                                                _RevisionNumber = true; xmlProp.InnerText = strRevisionNumber = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                            }
                                        }
                                    }
                                    else if (xmlProp.Attributes["propname"].Value == "Category")
                                    {
                                        strCategory = string.Empty;
                                        strNodeName = m_ResourceManager.GetString("category");
                                        GetPropertyValue(strNodeName, this.dtSheetProperties);
                                        if (this.strPropertyNameFromCopy != string.Empty)
                                        {
                                            if (this.strPropertyNameFromCopy == strNodeName)
                                            {
                                                _Category = true; xmlProp.InnerText = strCategory = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                            }
                                        }
                                    }
                                    else if (xmlProp.Attributes["propname"].Value == "Purpose" || xmlProp.Attributes["propname"].Value == "IssuePurpose")
                                    {
                                        strPurpose = string.Empty;
                                        strNodeName = m_ResourceManager.GetString("purpose");
                                        GetPropertyValue(strNodeName, this.dtSheetProperties);
                                        if (this.strPropertyNameFromCopy != string.Empty)
                                        {
                                            if (this.strPropertyNameFromCopy == strNodeName)
                                            {
                                                _Purpose = true; xmlProp.InnerText = strPurpose = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                            }
                                        }
                                    }
                                    else if (xmlProp.Attributes["propname"].Value == "Description" || xmlProp.Attributes["propname"].Value == "Desc")
                                    {
                                        strDescription = string.Empty;
                                        strNodeName = m_ResourceManager.GetString("description");
                                        GetPropertyValue(strNodeName, this.dtSheetProperties);
                                        if (this.strPropertyNameFromCopy != string.Empty)
                                        {
                                            if (this.strPropertyNameFromCopy == strNodeName)
                                            {
                                                _Description = true; xmlProp.InnerText = strDescription = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                            }
                                        }
                                    }
                                    else if (xmlProp.Attributes["propname"].Value == "Layout" || xmlProp.Attributes["propname"].Value == "VARIUS")
                                    {
                                        // This branch looks up the localized FileLayoutName row
                                        // but then requires the found name to be the literal text
                                        // Layout. So it writes only under a culture whose
                                        // FileLayoutName text is exactly Layout, and it writes
                                        // into the Name child of the layout element rather than
                                        // into the element itself.
                                        strPurpose = string.Empty;
                                        strNodeName = m_ResourceManager.GetString("FileLayoutName");
                                        GetPropertyValue(strNodeName, this.dtSheetProperties);
                                        if (this.strPropertyNameFromCopy != string.Empty)
                                        {
                                            if (this.strPropertyNameFromCopy == "Layout")
                                            {
                                                // Every child named Name receives the index, not
                                                // only the first one.
                                                foreach (XmlNode xmlNodDoLayOutName in xmlProp.ChildNodes)
                                                {
                                                    if (xmlNodDoLayOutName.Attributes["propname"].Value == "Name")
                                                    {
                                                        // InnerText stores the string as plain text, so a Prefix
                                                        // or Suffix containing "<" or "&" is kept as it is.
                                                        xmlNodDoLayOutName.InnerText = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                ///Por si creo que no poseen los atributos o no existen.
                                if (!_Title)
                                {
                                    // Unlike the other properties, Title is created only when the
                                    // row's copied value in column 1 differs from the index.
                                    // Example: a copied value of A-003 with an index of A-003 adds
                                    // no new Title element. When one is added, Title children
                                    // still on the sheet are removed first.
                                    foreach (DataRow r in this.dtSheetProperties.Rows)
                                    {
                                        if (r[0].ToString() == m_ResourceManager.GetString("SheetTitle"))
                                        {
                                            string st = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                            string sa = st.ToString();
                                            if (r[1].ToString() != sa)
                                            {
                                                foreach (XmlNode xm in nod)
                                                {
                                                    if (xm.Attributes["propname"].Value == "Title")
                                                    {
                                                        nod.RemoveChild(xm);
                                                    }
                                                }
                                                XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                                xmlElement.SetAttribute("propname", "Title");
                                                xmlElement.SetAttribute("vt", "8");
                                                xmlElement.InnerText = sa;
                                                nod.AppendChild(xmlElement);
                                            }
                                            // The break stops after the first SheetTitle row,
                                            // whether or not an element was added.
                                            break;
                                        }
                                    }
                                }
                                // The remaining properties are created as in the all-sheets pass,
                                // whatever their copied value.
                                if (!_Number)
                                {
                                    foreach (DataRow r in this.dtSheetProperties.Rows)
                                    {
                                        if (r[0].ToString() == m_ResourceManager.GetString("SheetNumber"))
                                        {
                                            XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                            xmlElement.SetAttribute("propname", "Number");
                                            xmlElement.SetAttribute("vt", "8");
                                            xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                            nod.AppendChild(xmlElement);
                                            break;
                                        }
                                    }
                                }
                                if (!_RevisionDate)
                                {
                                    foreach (DataRow r in this.dtSheetProperties.Rows)
                                    {
                                        if (r[0].ToString() == m_ResourceManager.GetString("revisionDate"))
                                        {
                                            XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                            xmlElement.SetAttribute("propname", "RevisionDate");
                                            xmlElement.SetAttribute("vt", "8");
                                            xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                            nod.AppendChild(xmlElement);
                                            break;
                                        }
                                    }
                                }
                                if (!_RevisionNumber)
                                {
                                    foreach (DataRow r in this.dtSheetProperties.Rows)
                                    {
                                        if (r[0].ToString() == m_ResourceManager.GetString("revisionNumber"))
                                        {
                                            XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                            xmlElement.SetAttribute("propname", "RevisionNumber");
                                            xmlElement.SetAttribute("vt", "8");
                                            xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                            nod.AppendChild(xmlElement);
                                            break;
                                        }
                                    }
                                }
                                if (!_Category)
                                {
                                    foreach (DataRow r in this.dtSheetProperties.Rows)
                                    {
                                        if (r[0].ToString() == m_ResourceManager.GetString("category"))
                                        {
                                            XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                            xmlElement.SetAttribute("propname", "Category");
                                            xmlElement.SetAttribute("vt", "8");
                                            xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                            nod.AppendChild(xmlElement);
                                            break;
                                        }
                                    }
                                }
                                if (!_Purpose)
                                {
                                    foreach (DataRow r in this.dtSheetProperties.Rows)
                                    {
                                        if (r[0].ToString() == m_ResourceManager.GetString("purpose"))
                                        {
                                            XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                            xmlElement.SetAttribute("propname", "IssuePurpose");
                                            xmlElement.SetAttribute("vt", "8");
                                            xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                            nod.AppendChild(xmlElement);
                                            break;
                                        }
                                    }
                                }
                                if (!_Description)
                                {
                                    foreach (DataRow r in this.dtSheetProperties.Rows)
                                    {
                                        if (r[0].ToString() == m_ResourceManager.GetString("description"))
                                        {
                                            XmlElement xmlElement = XmlDoc.CreateElement("AcSmProp");
                                            xmlElement.SetAttribute("propname", "Desc");
                                            xmlElement.SetAttribute("vt", "8");
                                            xmlElement.InnerText = (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).ToString();
                                            nod.AppendChild(xmlElement);
                                            break;
                                        }
                                    }
                                }
                                // The counter advances once per processed selected sheet, and the
                                // break ends the scan because the sheet has been found.
                                ClsDataObject.StartNumber = ClsDataObject.StartNumber + ClsDataObject.Increment;
                                break;
                            }
                        Bypass: { }
                        }
                    }
                        // The notice lists the sheets skipped for DoNotPlot, joining three
                        // localized strings with the names between them. It is shown only here,
                        // after the standard pass over the selected sheets.
                        if (strExcludedSheetPlot != string.Empty)
                        {
                            DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("IncludePublishProperty") + strExcludedSheetPlot + m_ResourceManager.GetString("IndexwasNotApply"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                  
                // Custom-property pass over the selected sheets. It rebuilds and reorders the
                // selection itself, so it runs even when no standard row was copied.
                if (this.dtSheetCustomProperties.Rows.Count > 0)
                {
                    string layoutName = string.Empty;
                    string xPlformTemplatePath = string.Empty;
                    string strSheetName = string.Empty;
                    string strSheetID = string.Empty;
                    string strExcludedSheetPlot = string.Empty;
                    string strExcludedSheetPlots = string.Empty;
                    string strError = string.Empty;
                    // Restores the start value, so each selected sheet gets the same number in
                    // both passes.
                    ClsDataObject.StartNumber = intStartNumber;
                    // The standard block reassigned these variables to its filtered lists.
                    // Clearing and refilling them means this block starts from the raw tree
                    // selection whether or not that block ran.
                    arlSheetNames.Clear();
                    arlSheetIDs.Clear();
                    foreach (DevComponents.AdvTree.Node N in this.advTreeCopyPaste.SelectedNodes)
                    {
                        if (N.ImageIndex == 2|| N.ImageIndex == 14)
                        {
                            TreeTagItem tItem = new TreeTagItem();
                            tItem = (TreeTagItem)N.Tag;
                            arlSheetNames.Add(tItem.DisplayValue);
                            arlSheetIDs.Add(tItem.UniqueId);
                        }
                    }
                    ArrayList arlSheetNamesFilter = new ArrayList();
                    ArrayList arlSheetIDsFilter = new ArrayList();
                    arlSheetNamesFilter.Clear();
                    arlSheetIDsFilter.Clear();
                    XmlNodeList xmlSheetList = XmlDoc.SelectNodes(".//AcSmSheet");
                    // Same reordering to document order as in the standard block. The two must
                    // agree, so that position J here names the sheet that received the same number
                    // there.
                    if (arlSheetNames.Count > 0)
                    {
                        foreach (XmlNode xmlSheet in xmlSheetList)
                        {
                            for (int iteraSheets = 0; iteraSheets < arlSheetNames.Count; iteraSheets++)
                            {
                                if (xmlSheet.Attributes["ID"].Value.ToString().Trim() == arlSheetIDs[iteraSheets].ToString())
                                {
                                    arlSheetNamesFilter.Add(arlSheetNames[iteraSheets].ToString());
                                    arlSheetIDsFilter.Add(arlSheetIDs[iteraSheets].ToString());
                                }
                            }
                        }
                        arlSheetNames.Clear(); //Limpiamos el arraylist
                        arlSheetIDs.Clear();//Limpiamos el arraylist
                        arlSheetNames = arlSheetNamesFilter;
                        arlSheetIDs = arlSheetIDsFilter;
                    }
                    // J is the sheet's position in the filtered selection, and J + 1 chooses its
                    // per-sheet table below. So Table1 goes with the first selected sheet in
                    // document order, whether or not any sheet is skipped for DoNotPlot.
                    for (int J = 0; J < arlSheetNames.Count; J++)
                    {
                        try
                        {
                            strSheetName = arlSheetNames[J].ToString();
                            strSheetID = arlSheetIDs[J].ToString();
                        }
                        catch { }
                        bool blnExistPropertyName;
                        foreach (XmlNode xmlSheet in xmlSheetList)
                        {
                            if (xmlSheet.Attributes["ID"].Value.ToString().Trim() == strSheetID)
                            {
                                nod = xmlSheet;
                                // Skipped sheets jump past the writes and the counter increment,
                                // but they still reach the property-name check after the Bypass
                                // label.
                                if (!ClsDataObject.NoPublish)
                                {
                                    foreach (XmlNode xmlNodDoNotPlot in nod)
                                    {
                                        if (xmlNodDoNotPlot.Attributes["propname"].Value == "DoNotPlot" && xmlNodDoNotPlot.InnerText == "-1")
                                        {
                                            if (strExcludedSheetPlot == string.Empty)
                                            {
                                                strExcludedSheetPlot = strSheetName;
                                                goto Bypass;
                                            }
                                            else
                                            {
                                                strExcludedSheetPlot = strExcludedSheetPlot + ", " + strSheetName;
                                                goto Bypass;
                                            }
                                        }
                                    }
                                }
                               foreach (XmlNode xmlProp in nod)
                                {
                                    if (xmlProp.Name == "AcSmCustomPropertyBag")
                                    {
                                        foreach (XmlNode xmlNode in xmlProp)
                                        {
                                            if (xmlNode.Name == "AcSmCustomPropertyValue")
                                            {
                                                string strPropertyName = xmlNode.Attributes["propname"].Value;
                                                XmlNodeList xNodeList = xmlNode.ChildNodes;
                                                // As in the all-sheets pass, a value element with
                                                // fewer than two children first gets an empty Value
                                                // child for the index to go into.
                                                if (xNodeList.Count < 2)
                                                {
                                                    XmlElement xmlValueElement = XmlDoc.CreateElement("AcSmProp");
                                                    xmlValueElement.SetAttribute("propname", "Value");
                                                    xmlValueElement.SetAttribute("vt", "8");

                                                    XmlText xmlNewValue = XmlDoc.CreateTextNode("");

                                                    xmlNode.AppendChild(xmlValueElement);
                                                    xmlNode.LastChild.AppendChild(xmlNewValue);
                                                }
                                                // Reading the live ChildNodes list here includes the
                                                // Value element appended just above.
                                                foreach (XmlNode xmlNodeValue in xNodeList)
                                                {
                                                    if (xmlNodeValue.Attributes["propname"].Value == "Value")
                                                    {
                                                        foreach (DataRow row in this.dtSheetCustomProperties.Rows)
                                                        {
                                                            if (row[0].ToString() == strPropertyName)
                                                            {
                                                                // Trailing blanks are trimmed by the same rule as in
                                                                // the all-sheets pass.
                                                                xmlNodeValue.InnerText = (!(ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).Trim().Equals(string.Empty)) ? (ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix).TrimEnd() : ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The custom pass counts again from where the selected
                                // standard pass started, the same as in the all-sheets branch.
                                this.dicSheetIndex[xmlSheet] = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
                                ClsDataObject.StartNumber = ClsDataObject.StartNumber + ClsDataObject.Increment;
                                // Stop scanning once the selected sheet is found; the next J
                                // searches the document from the start again.
                                break;
                            }
                        }
                    // This label sits outside the sheet scan, so a DoNotPlot sheet leaves the scan
                    // at once and still goes through the name check below.
                    Bypass: { }

                        blnExistPropertyName = false;
                        foreach (DataRow drProp in this.dtSheetCustomProperties.Rows)
                        {
                            blnExistPropertyName = false;
                            // sh counts from 1; for example, the third selected sheet in document
                            // order reads Table3.
                            int sh = J + 1;
                            try
                            {
                                // Here a null dataset or a missing per-sheet table counts as the
                                // name existing, so no error is recorded. In the all-sheets branch
                                // the same case reports every name.
                                if (dtsAllSheetData != null && dtsAllSheetData.Tables.Contains("Table" + sh.ToString()))
                                {
                                    foreach (DataRow drSheetNames in dtsAllSheetData.Tables["Table" + sh.ToString()].Rows)
                                    {
                                        if (drProp[0].ToString() == drSheetNames[0].ToString())
                                        {
                                            blnExistPropertyName = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    blnExistPropertyName = true;
                                }
                            }
                            catch { }

                            if (!blnExistPropertyName)
                            {
                                if (this.strErrorValue == string.Empty)
                                {
                                    this.strErrorValue = drProp[0].ToString();
                                }
                                else
                                {
                                    this.strErrorValue = this.strErrorValue + ", " + drProp[0].ToString();
                                }
                            }
                        }
                    }
                }
            }
            
            // After both passes, any collected names lead to a Yes/No question whose default
            // button is No. Only Yes runs PasteAllProperties on the same document.
            if (this.strErrorValue != string.Empty)
            {
                // TrimEnd drops trailing blanks from the joined names before they are quoted in
                // the message.
                if (DevComponents.DotNetBar.MessageBoxEx.Show(m_ResourceManager.GetString("PropertyNotExist") + " '" + this.strErrorValue.TrimEnd() + "'" + m_ResourceManager.GetString("DoYouWantPasteAnyway"),m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Information,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    PasteAllProperties(XmlDoc);
                }
            }

            // bSave is set after every call, including when nothing was written or the user
            // answered No.
            SSMPropEditor.bSave = true;
        }

        /// <summary>
        /// English:
        /// Method to Paste all proprties
        /// Spanish:
        /// Método para pegar todas las propiedades 
        /// Italian:
        /// Metodo per incollare tutti proprties
        /// French:
        /// Méthode pour coller tous RPR
        /// </summary>
        /// <param name="XmlDoc"></param> Current XML
        private void PasteAllProperties(XmlDocument XmlDoc)
        {
            // Parallel name and ID lists, filled only in the selected-sheet branch.
            ArrayList arlSheetNames = new ArrayList();
            ArrayList arlSheetIDs = new ArrayList();

            // Nothing happens unless the tree has a top-level node and custom rows remain. This
            // method deletes the rows it matches, so later steps and calls see only the rows not
            // yet matched.
            if (this.advTreeCopyPaste.Nodes.Count > 0 && this.dtSheetCustomProperties.Rows.Count > 0)
            {
                // root keeps the last AcSmCustomPropertyBag visited. In the selected branch new
                // custom properties are appended to that bag; in the all-sheets branch to every
                // visited bag that lacks them. When no sheet has a bag, nothing is appended.
                XmlNode root = null;  // es un puntero hacia un nodo
                // Rows matched in some bag, to be removed from dtSheetCustomProperties. A row
                // matched in several sheets is queued once per match.
                ArrayList itemsToRemove = new ArrayList();
                itemsToRemove.Clear();
                // Every custom property bag visited in the all-sheets branch; each is later given
                // the properties it lacks.
                ArrayList arlBags = new ArrayList();
                ArrayList arlRowValues = new ArrayList();
                // Snapshot of each row's values, taken before any row is removed, so the
                // all-sheets append loop still sees every copied property and its value.
                foreach (DataRow rwValues in this.dtSheetCustomProperties.Rows)
                {
                    arlRowValues.Add(rwValues.ItemArray);
                }
                arlSheetNames.Clear();
                arlSheetIDs.Clear();

                // All-sheets branch. It has no DoNotPlot test, so sheets skipped by
                // PasteProperties are written here too; they have no entry in dicSheetIndex and
                // receive the fallback from GetSheetIndex.
                if (ClsDataObject.AllSheet)
                {
                    foreach (XmlNode xmlSheet in XmlDoc.SelectNodes(".//AcSmSheet"))
                    {
                        foreach (XmlNode xmlProp in xmlSheet)
                        {
                            if (xmlProp.Name == "AcSmCustomPropertyBag")
                            {
                                root = xmlProp;//Guarda el nodo padre AcSmCustomPropertyBag
                                arlBags.Add(xmlProp);
                                foreach (XmlNode xmlNode in xmlProp)
                                {
                                    if (xmlNode.Name == "AcSmCustomPropertyValue")
                                    {
                                        string strPropertyName = xmlNode.Attributes["propname"].Value;
                                        foreach (XmlNode xmlNodeValue in xmlNode.ChildNodes)
                                        {
                                            if (xmlNodeValue.Attributes["propname"].Value == "Value")
                                            {
                                                foreach (DataRow row in this.dtSheetCustomProperties.Rows)
                                                {
                                                    if (row[0].ToString() == strPropertyName)
                                                    {
                                                        // Each matched custom property receives the index that
                                                        // PasteProperties gave its sheet, or the value left by
                                                        // PasteProperties when the sheet got none.
                                                        xmlNodeValue.InnerText = GetSheetIndex(xmlSheet);
                                                        // The row is queued here and removed after the scan,
                                                        // outside the foreach over Rows, so the table does
                                                        // not change while it is being enumerated.
                                                        itemsToRemove.Add(row);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A row queued several times is removed only once, because Remove detaches it
                    // and later entries see RowState Detached. Example: Client matched in three
                    // sheets queues three entries; the first removes the row and the next two do
                    // nothing. AcceptChanges runs on each step of this loop.
                    for (int i = 0; i < itemsToRemove.Count; i++)
                    {
                        if (((DataRow)itemsToRemove[i]).RowState != DataRowState.Detached)
                        {
                            this.dtSheetCustomProperties.Rows.Remove((DataRow)itemsToRemove[i]);
                        }
                        this.dtSheetCustomProperties.AcceptChanges();
                    }
                    //Agregando los nodos hijos con sus atributos
                    foreach (XmlNode xmlBag in arlBags)
                    foreach (object[] rw in arlRowValues)
                    {
                        // BagHasProperty also sees elements appended by this loop, so a name
                        // repeated in the table is added only once per bag. Names must match
                        // exactly, case included.
                        if (!BagHasProperty(xmlBag, rw[0].ToString()))
                        {
                            // Each new value element gets a fresh ID: g followed by the GUID in
                            // upper-cased 8-4-4-4-12 hexadecimal form.
                            Guid g = Guid.NewGuid();
                            String GuidString = g.ToString();
                            GuidString = g.ToString().ToUpper();
                            XmlElement xmlElement = XmlDoc.CreateElement("AcSmCustomPropertyValue");
                            // The clsid and vt texts are fixed and written as given. The Flags
                            // child holds 2 with vt 3, and the Value child holds the copied
                            // column-1 value, not the sheet index.
                            xmlElement.SetAttribute("clsid", "g8D22A2A4-1777-4D78-84CC-69EF741FE954");
                            xmlElement.SetAttribute("ID", "g" + GuidString);
                            xmlElement.SetAttribute("propname", rw[0].ToString());
                            xmlElement.SetAttribute("vt", "13");
                            xmlBag.AppendChild(xmlElement);
                            //Insertando los childs
                            XmlElement xmlElement2 = XmlDoc.CreateElement("AcSmProp");
                            xmlElement2.SetAttribute("propname", "Flags");
                            xmlElement2.SetAttribute("vt", "3");
                            xmlElement2.InnerText = "2";
                            xmlElement.AppendChild(xmlElement2);

                            XmlElement xmlElement3 = XmlDoc.CreateElement("AcSmProp");
                            xmlElement3.SetAttribute("propname", "Value");
                            xmlElement3.SetAttribute("vt", "8");
                            // rw comes from the snapshot, so a row already removed from the table
                            // still supplies its value here.
                            xmlElement3.InnerText = rw[1].ToString();
                            xmlElement.AppendChild(xmlElement3);
                        }
                    }
                }
                else if (ClsDataObject.SelectedSheet)
                {
                    string strSheetID = string.Empty;

                    // The selection is read in tree order and not reordered by document position;
                    // the order affects which bag root points to when rows are appended.
                    foreach (DevComponents.AdvTree.Node N in this.advTreeCopyPaste.SelectedNodes)
                    {
                        if (N.ImageIndex == 2 || N.ImageIndex == 14)
                        {
                            TreeTagItem tItem = new TreeTagItem();
                            tItem = (TreeTagItem)N.Tag;
                            arlSheetNames.Add(tItem.DisplayValue);
                            arlSheetIDs.Add(tItem.UniqueId);
                        }
                    }
                    string strSheetName = string.Empty;
                    string strPlotSheetName = string.Empty;
                    string strExcludedSheetPlot = string.Empty;
                    for (int i = 0; i < arlSheetNames.Count; i++)
                    {
                        try
                        {
                            strSheetName = arlSheetNames[i].ToString();
                            strSheetID = arlSheetIDs[i].ToString();
                        }
                        catch { }
                        // Each selected sheet is searched for over the whole document, and no
                        // DoNotPlot test is made here.
                        foreach (XmlNode xmlSheet in XmlDoc.SelectNodes(".//AcSmSheet"))
                        {
                            if (xmlSheet.Attributes["ID"].Value.ToString().Trim() == strSheetID)
                            {
                                foreach (XmlNode xmlProp in xmlSheet)
                                {
                                    if (xmlProp.Name == "AcSmCustomPropertyBag")
                                    {
                                        // root moves to this sheet's bag. So the append loop below
                                        // targets the current sheet when it has a bag, and
                                        // otherwise the bag of an earlier selected sheet.
                                        root = xmlProp;
                                        foreach (XmlNode xmlNode in xmlProp)
                                        {
                                            if (xmlNode.Name == "AcSmCustomPropertyValue")
                                            {
                                                string strPropertyName = xmlNode.Attributes["propname"].Value;
                                                foreach (XmlNode xmlNodeValue in xmlNode.ChildNodes)
                                                {
                                                    if (xmlNodeValue.Attributes["propname"].Value == "Value")
                                                    {
                                                        foreach (DataRow row in this.dtSheetCustomProperties.Rows)
                                                        {
                                                            if (row[0].ToString() == strPropertyName)
                                                            {
                                                                xmlNodeValue.InnerText = GetSheetIndex(xmlSheet);
                                                                itemsToRemove.Add(row);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Removal runs after each selected sheet, over the whole queue. Entries
                        // detached earlier are skipped, and itemsToRemove is not emptied between
                        // sheets, so it grows across them.
                        for (int k = 0; k < itemsToRemove.Count; k++)
                        {
                            if (((DataRow)itemsToRemove[k]).RowState != DataRowState.Detached)
                            {
                                this.dtSheetCustomProperties.Rows.Remove((DataRow)itemsToRemove[k]);
                            }
                            this.dtSheetCustomProperties.AcceptChanges();
                        }
                        //Agregando los nodos hijos con sus atributos
                        foreach (DataRow rw in this.dtSheetCustomProperties.Rows)
                        {
                            // Rows still in the table were matched in no bag scanned so far, and
                            // each becomes a new AcSmCustomPropertyValue in root. Appended rows
                            // stay in the table, so for the next selected sheet they are matched
                            // in its bag or appended again. With no bag seen yet, root is null and
                            // nothing is added.
                            if (root != null)
                            {
                                Guid g = Guid.NewGuid();
                                string GuidString = g.ToString();
                                GuidString = g.ToString().ToUpper();
                                XmlElement xmlElement = XmlDoc.CreateElement("AcSmCustomPropertyValue");
                                xmlElement.SetAttribute("clsid", "g8D22A2A4-1777-4D78-84CC-69EF741FE954");
                                xmlElement.SetAttribute("ID", "g" + GuidString);
                                xmlElement.SetAttribute("propname", rw[0].ToString());
                                xmlElement.SetAttribute("vt", "13");
                                root.AppendChild(xmlElement);
                                //Insertando los childs
                                XmlElement xmlElement2 = XmlDoc.CreateElement("AcSmProp");
                                xmlElement2.SetAttribute("propname", "Flags");
                                xmlElement2.SetAttribute("vt", "3");
                                xmlElement2.InnerText = "2";
                                xmlElement.AppendChild(xmlElement2);

                                XmlElement xmlElement3 = XmlDoc.CreateElement("AcSmProp");
                                xmlElement3.SetAttribute("propname", "Value");
                                xmlElement3.SetAttribute("vt", "8");
                                xmlElement3.InnerText = rw[1].ToString();
                                xmlElement.AppendChild(xmlElement3);
                            }
                        }
                    }
                }
            }
        }
       
        /// <summary>
        /// The index PasteProperties gave the sheet, or the current one when it gave none, with
        /// trailing blanks cut unless it is all blanks, as custom property values are written.
        /// </summary>
        private string GetSheetIndex(XmlNode xmlSheet)
        {
            string strIndex;
            // Example with an empty Prefix and Suffix and padding 1: three sheets, StartNumber 1,
            // Increment 1, and the middle sheet skipped as DoNotPlot. The map holds 1 and 2 for
            // the outer sheets, StartNumber is left at 3, and the middle sheet gets 3 here.
            if (!this.dicSheetIndex.TryGetValue(xmlSheet, out strIndex))
            {
                strIndex = ClsDataObject.Prefix + ClsDataObject.StartNumber.ToString().PadLeft(ClsDataObject.padding, '0') + ClsDataObject.Suffix;
            }
            return strIndex.Trim().Equals(string.Empty) ? strIndex : strIndex.TrimEnd();
        }

        /// <summary>
        /// Returns true at the first AcSmCustomPropertyValue child of the bag whose propname equals
        /// the name exactly, case included; other children are ignored. Example: a bag holding
        /// Client returns false for client, so PasteAllProperties adds a second element.
        /// </summary>
        private bool BagHasProperty(XmlNode xmlBag, string strPropertyName)
        {
            foreach (XmlNode xmlNode in xmlBag)
            {
                // The Name test comes first, so the propname attribute is read only on value
                // elements.
                if (xmlNode.Name == "AcSmCustomPropertyValue" && xmlNode.Attributes["propname"].Value == strPropertyName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// English:
        /// Method to get the property's name
        /// Spanish:
        /// Método para obtener el nombre de la propiedad
        /// Italian:
        /// Metodo per ottenere il nome della proprietà
        /// French:
        /// Méthode pour obtenir le nom de la propriété
        /// </summary>
        /// <param name="strPropertyName"></param> Property's name
        /// <param name="dtSheetProp"></param> Properties
        /// <returns></returns>
        protected string GetPropertyValue(string strPropertyName, DataTable dtSheetProp)
        {
            // Returns the column-1 value of the last row whose column 0 equals the name, or empty
            // when no row matches.
            string strPropertyValue = string.Empty;
            // Resetting here means a lookup that finds nothing leaves the field empty, which the
            // callers treat as the property not being listed.
            strPropertyNameFromCopy = string.Empty;
            try
            {
                // The loop has no break, so with duplicate rows the last one wins for both the
                // value and the name.
                foreach (DataRow row in dtSheetProp.Rows)
                {
                    if (row[0].ToString() == strPropertyName)
                    {

                        // Column 1 is read before the name is stored. A table with a single column
                        // throws here, the exception is swallowed, and the name stays empty, so no
                        // property is overwritten.
                        strPropertyValue = row[1].ToString();
                        strPropertyNameFromCopy = row[0].ToString();
                    }
                }
            }
            catch (Exception) { }
            return strPropertyValue;
        }

    }
}
