/*
 * Gathers sheet-set data for a sheet-indexing step and handles some layout and language upkeep for
 * the property editor form. SetValuestoClsSheetIndexing reads the property grids and the tree
 * selection. It fills the shared tables and flags on ClsSheetIndexingPast and ClsDataObject, and
 * sets the scope radio buttons on frmSheetIndexing. GetAllSheetValuesForSheetIndexing walks the
 * loaded XML document and adds one property table per sheet to the dtsData set. The layout helpers
 * size the expandable panels and hook column-width events on the five sheet-set grids, while
 * ChangeLanguage reapplies localized resources for a chosen culture.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AutoCADAutomation.All_Classes;
using DevComponents.DotNetBar;
using System.Xml;
using System.Text;
using Ookii.Dialogs;
using System.Resources;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region Functions

        /// <summary>
        /// Picks one property to index by, trying several sources in turn: selected or checked rows
        /// in gridControl1, then in gridControl2, then the first row of gridControl1. It also
        /// decides whether indexing covers all sheets or only the selected ones.
        /// </summary>
        private void SetValuestoClsSheetIndexing()
        {
            // Both shared tables are rebuilt on every call, so rows from a previous call never
            // carry over. Each gets two text columns, Property and Value, with localized headers.
            ClsSheetIndexingPast.dtSheetProperties = new DataTable();
            ClsSheetIndexingPast.dtSheetCustomProperties = new DataTable();
            ClsSheetIndexingPast.dtSheetProperties.Clear();
            ClsSheetIndexingPast.dtSheetCustomProperties.Clear();
            ClsSheetIndexingPast.dtSheetProperties.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
            ClsSheetIndexingPast.dtSheetProperties.Columns.Add(m_ResourceManager.GetString("ValueStr"));
            ClsSheetIndexingPast.dtSheetCustomProperties.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
            ClsSheetIndexingPast.dtSheetCustomProperties.Columns.Add(m_ResourceManager.GetString("ValueStr"));  

            try
            {
                DataRow newRow1, newRow2;

                if (gridControl1.DataRows.Count > 0)
                {
                    // The standard table was just created, so the rows the user selected in
                    // gridControl1 are copied first. ClsDataObject.SelectedProperty ends up
                    // holding the name from the last selected row.
                    if (ClsSheetIndexingPast.dtSheetProperties.Rows.Count <= 0)
                    {
                        foreach (Xceed.Grid.DataRow aDataRow1 in gridControl1.SelectedRows)
                        {
                            newRow1 = ClsSheetIndexingPast.dtSheetProperties.NewRow();
                            newRow1[0] = aDataRow1.Cells[0].Value.ToString();
                            newRow1[1] = aDataRow1.Cells[1].Value.ToString();
                            ClsSheetIndexingPast.dtSheetProperties.Rows.Add(newRow1);
                            ClsDataObject.SelectedProperty = aDataRow1.Cells[0].Value.ToString();
                        }
                    }
                    // If no rows were selected, the first row whose third cell reads "True" is
                    // taken, and the break keeps only that one.
                    if (ClsSheetIndexingPast.dtSheetProperties.Rows.Count <= 0)
                    {
                        foreach (Xceed.Grid.DataRow aDataRow1 in gridControl1.DataRows)
                        {
                            if (aDataRow1.Cells[2].Value.ToString() == "True")
                            {
                                newRow1 = ClsSheetIndexingPast.dtSheetProperties.NewRow();
                                newRow1[0] = aDataRow1.Cells[0].Value.ToString();
                                newRow1[1] = aDataRow1.Cells[1].Value.ToString();
                                ClsSheetIndexingPast.dtSheetProperties.Rows.Add(newRow1);
                                ClsDataObject.SelectedProperty = aDataRow1.Cells[0].Value.ToString();
                                break;
                            }
                        }
                    }
                }

                // Custom properties from gridControl2 are gathered only when no standard property
                // was picked above. The result is that at most one of the two tables gets rows
                // from the grids.
                if (gridControl2.DataRows.Count > 0 && ClsSheetIndexingPast.dtSheetProperties.Rows.Count <= 0)
                {

                    foreach (Xceed.Grid.DataRow aDataRow1 in gridControl2.SelectedRows)
                    {
                        newRow2 = ClsSheetIndexingPast.dtSheetCustomProperties.NewRow();
                        newRow2[0] = aDataRow1.Cells[0].Value.ToString();
                        newRow2[1] = aDataRow1.Cells[1].Value.ToString();
                        ClsSheetIndexingPast.dtSheetCustomProperties.Rows.Add(newRow2);
                        ClsDataObject.SelectedProperty = aDataRow1.Cells[0].Value.ToString();
                    }
                    if (ClsSheetIndexingPast.dtSheetCustomProperties.Rows.Count <= 0)
                    {
                        foreach (Xceed.Grid.DataRow aDataRow1 in gridControl2.DataRows)
                        {
                            if (aDataRow1.Cells[2].Value.ToString() == "True")
                            {
                                newRow2 = ClsSheetIndexingPast.dtSheetCustomProperties.NewRow();
                                newRow2[0] = aDataRow1.Cells[0].Value.ToString();
                                newRow2[1] = aDataRow1.Cells[1].Value.ToString();
                                ClsSheetIndexingPast.dtSheetCustomProperties.Rows.Add(newRow2);
                                ClsDataObject.SelectedProperty = aDataRow1.Cells[0].Value.ToString();
                                break;
                            }
                        }
                    }
                }

                // An empty SelectedProperty means neither grid gave a choice, so the code falls
                // back to the tree selection and the first grid row.
                if (string.IsNullOrEmpty(ClsDataObject.SelectedProperty))
                {
                    // IsNodeValue records whether a tree node was selected, and a warning is shown
                    // when none was.
                    if (advTree1.SelectedNode == null)
                    {
                        IsNodeValue = false;

                        MessageBoxEx.Show(this, "Please Select Sheet Set or Sheet.", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                        IsNodeValue = true;
                    
                    // When every node is selected, or none is counted as selected, the scope
                    // becomes all sheets. For example, with nodeCount 10, a selectedSheetCount of
                    // 10 or 0 gives all sheets, while 3 gives selected sheets.
                    if (nodeCount == selectedSheetCount || selectedSheetCount==0)
                    {
                       ClsDataObject.AllSheet = true;
                       ClsDataObject.SelectedSheet = false;
                       this.frmSheetIndexing.rbAllSheets.Checked = true;
                       frmSheetIndexing.rbSelectedSheets.Checked = false;
                    }
                    else if (nodeCount > 0)
                    {
                       ClsDataObject.AllSheet = false;
                       ClsDataObject.SelectedSheet = true;
                       frmSheetIndexing.rbAllSheets.Checked = false;
                       frmSheetIndexing.rbSelectedSheets.Checked = true;
                    }
                    // For a selected node whose image index is neither 2 nor 14, every sheet in
                    // its subset is selected and the grids are refilled through ShowProperties.
                    // This happens before the first row of gridControl1 is read below.
                    if (advTree1.SelectedNode.ImageIndex != 2 && advTree1.SelectedNode.ImageIndex != 14)
                    {
                        selectAllSheetsInThisSubsetToolStripMenuItem_Click(new object(),new EventArgs());
                        ShowProperties();
                    }

                    // The fallback takes the first row of gridControl1 as the property to index
                    // by, but only when its value cell is not null.
                    if (gridControl1.DataRows.Count > 0)
                    {
                        Xceed.Grid.Collections.ReadOnlyDataRowList aRow = gridControl1.DataRows;

                        if (aRow[0].Cells[1].Value != null)
                        {
                            if (aRow[0].Cells[1].Value != null)
                            {
                                newRow1 = ClsSheetIndexingPast.dtSheetProperties.NewRow();
                                newRow1[0] = aRow[0].Cells[0].Value.ToString();
                                newRow1[1] = aRow[0].Cells[1].Value.ToString();
                                ClsSheetIndexingPast.dtSheetProperties.Rows.Add(newRow1);

                                ClsDataObject.SelectedProperty = aRow[0].Cells[0].Value.ToString();
                            }
                        }
                    }

                    // If neither scope flag is set, they are copied from the current state of the
                    // radio buttons so that one of them reflects the form.
                    if (!ClsDataObject.AllSheet && !ClsDataObject.SelectedSheet)
                    {
                        ClsDataObject.AllSheet = this.frmSheetIndexing.rbAllSheets.Checked;
                        ClsDataObject.SelectedSheet = this.frmSheetIndexing.rbSelectedSheets.Checked;
                    }
                }
                else
                {
                    // A property was already chosen from the grids, so only the all-sheets or
                    // selected-sheets scope is settled here, by the same count rule as above.
                    if (nodeCount == selectedSheetCount || selectedSheetCount == 0)
                    {
                        ClsDataObject.AllSheet = true;
                        ClsDataObject.SelectedSheet = false;
                        frmSheetIndexing.rbAllSheets.Checked = true;
                        frmSheetIndexing.rbSelectedSheets.Checked = false;
                    }
                    else if (nodeCount > 0)
                    {
                        ClsDataObject.AllSheet = false;
                        ClsDataObject.SelectedSheet = true;
                        frmSheetIndexing.rbAllSheets.Checked = false;
                        frmSheetIndexing.rbSelectedSheets.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing cell value, is shown to the user and logged
                // with its source and stack trace. Tables filled up to that point are kept.
                MessageBoxEx.Show("Error Occured-SetValuestoClsSheetIndexing()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->SetValuestoClsSheetIndexing(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Sets each expandable panel's height from its expanded state, so the panels stack inside
        /// panelSheetSetProp.
        /// </summary>
        private void SheetSetPropertiesHeightSet()
        {
            if (expPanelSheetSet.Expanded == true)
            {
                expPanelSheetSet.Height = 165;
            }
            else
            {
                // A collapsed panel keeps 18 pixels, enough for its header.
                expPanelSheetSet.Height = 18;
            }

            if (expPanelProjectControl.Expanded == true)
            {
                expPanelProjectControl.Height = 114;
            }
            else
            {
                expPanelProjectControl.Height = 18;
            }

            if (expPanelSheetCustomProp.Expanded == true)
            {
                // An expanded sheet custom-property panel with no rows takes no height at all.
                if (gridSheetCustomProp.DataRows.Count == 0)
                {
                    expPanelSheetCustomProp.Height = 0;
                }
                else
                {
                    // The height grows with the row count at 17 pixels per row plus 47 for header
                    // and chrome; for example, 3 rows give 3 × 17 + 47 = 98.
                    expPanelSheetCustomProp.Height = gridSheetCustomProp.DataRows.Count * 17 + 47;
                }
            }
            else
            {
                expPanelSheetCustomProp.Height = 18;
            }

            if (expPanelSheetCreation.Expanded == true)
            {
                expPanelSheetCreation.Height = 98;
            }
            else
            {
                expPanelSheetCreation.Height = 18;
            }


            // This panel is sized last because the other four heights must already be set before
            // the remainder can be found.
            if (expPanelSheetSetCustomProp.Expanded == true)
            {
                if (gridSheetSetCustomProp.DataRows.Count == 0)
                {
                    // With no rows, the panel fills whatever space the other four panels leave.
                    // For example, a 600-pixel panel with heights 98, 98, 114 and 165 leaves 600 −
                    // 475 = 125.
                    expPanelSheetSetCustomProp.Height = this.panelSheetSetProp.Height 
                        - (expPanelSheetCreation.Height + expPanelSheetCustomProp.Height 
                        + expPanelProjectControl.Height + expPanelSheetSet.Height);
                }
                else
                {
                    expPanelSheetSetCustomProp.Height = gridSheetSetCustomProp.DataRows.Count * 17 + 47;
                }
            }
            else
            {
                // When collapsed, it also takes the remaining space, not the 18 pixels used by the
                // other panels.
                expPanelSheetSetCustomProp.Height = this.panelSheetSetProp.Height 
                    - (expPanelSheetCreation.Height + expPanelSheetCustomProp.Height 
                    + expPanelProjectControl.Height + expPanelSheetSet.Height);
            }
        }

        /// <summary>
        /// Subscribes column_SheetSetPropertiesGridWidthChanged to WidthChanged on every column of
        /// the five sheet-set grids, except the column at visible index 2. Each call adds another
        /// subscription, so calling this more than once makes the handler run once per call on
        /// every width change.
        /// </summary>
        private void SheetSetPropertiesCallGridEvents()
        {
            try
            {
                foreach (Xceed.Grid.Column column in gridSheetSetProp.Columns)
                {
                    if (column.VisibleIndex != 2)
                        column.WidthChanged += new EventHandler(column_SheetSetPropertiesGridWidthChanged);
                }

                foreach (Xceed.Grid.Column column in gridProjectControl.Columns)
                {
                    if (column.VisibleIndex != 2)
                        column.WidthChanged += new EventHandler(column_SheetSetPropertiesGridWidthChanged);
                }

                foreach (Xceed.Grid.Column column in gridSheetCustomProp.Columns)
                {
                    if (column.VisibleIndex != 2)
                        column.WidthChanged += new EventHandler(column_SheetSetPropertiesGridWidthChanged);
                }

                foreach (Xceed.Grid.Column column in gridSheetCreation.Columns)
                {
                    if (column.VisibleIndex != 2)
                        column.WidthChanged += new EventHandler(column_SheetSetPropertiesGridWidthChanged);
                }


                foreach (Xceed.Grid.Column column in gridSheetSetCustomProp.Columns)
                {
                    if (column.VisibleIndex != 2)
                        column.WidthChanged += new EventHandler(column_SheetSetPropertiesGridWidthChanged);
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured-SheetSetPropertiesCallGridEvents()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->SheetSetPropertiesCallGridEvents(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Builds one three-column table per AcSmSheet node in Doc, with localized Property, Value
        /// and Copy columns where Copy is boolean. Each table is added to dtsData, and the set is
        /// returned.
        /// </summary>
        private DataSet GetAllSheetValuesForSheetIndexing()
        {
            try
            {
                DataTable dt;
                DataRow dr;
                DataRow dr1;
                string title = string.Empty;
                string value = string.Empty;
                string drawingNumber = string.Empty;
                string discipline = string.Empty;
                string category = string.Empty;
                string description = string.Empty;
                string name = string.Empty;
                string issuePurpose = string.Empty;
                string revisionDate = string.Empty;
                string revisionNumber = string.Empty;
                // These flags record which properties were found for the current sheet. Each is
                // reset after its row is written, so a value from one sheet never fills an empty
                // field of the next.
                bool gotIssuePurpose = false;
                bool gotPurpose = false;
                bool gotCategory = false;
                bool gotDescription = false;
                bool gotDiscipline = false;
                bool gotRevisionDate = false;
                bool gotRevisionNumber = false;
                bool gotDrawingNumber = false;
                bool gotDonotPlot = false;
                bool gotTitle = false;

                foreach (XmlNode aSecondNode in Doc.SelectNodes(".//AcSmSheet"))
                {
                    string nodeName = aSecondNode.FirstChild.Name.ToString();
                    // dtsheet holds the standard sheet properties and dt holds the custom ones.
                    // Each starts with a labelled header row whose Copy cell is False.
                    dt = new DataTable();
                    dtsheet = new DataTable();
                    dtsheet.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    dtsheet.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    dtsheet.Columns.Add(m_ResourceManager.GetString("Copy"), System.Type.GetType("System.Boolean"));
                    dr1 = dtsheet.NewRow();
                    dr1[0] = "Sheet Properties";
                    dr1[2] = "False";
                    dtsheet.Rows.Add(dr1);
                    dt.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                    dt.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                    dt.Columns.Add(m_ResourceManager.GetString("Copy"), System.Type.GetType("System.Boolean"));
                    dr = dt.NewRow();
                    dr[0] = "SheetCustom Properties";
                    dr[2] = "False";
                    dt.Rows.Add(dr);

                    foreach (XmlNode aChildNode in aSecondNode)
                    {
                        // Each AcSmCustomPropertyValue in the custom property bag becomes a row
                        // named by its propname attribute. Its value comes from the child whose
                        // propname is "Value".
                        if (aChildNode.Name == "AcSmCustomPropertyBag")
                        {
                            foreach (XmlNode aAcSmCustomPropertyValue in aChildNode)
                            {
                                if (aAcSmCustomPropertyValue.Name == "AcSmCustomPropertyValue")
                                {
                                    string strpropname = aAcSmCustomPropertyValue.Attributes["propname"].Value;
                                    dr = dt.NewRow();
                                    dr[0] = strpropname.ToString();
                                    dr[2] = "False";
                                    foreach (XmlNode aValueNode in aAcSmCustomPropertyValue.ChildNodes)
                                    {
                                        if (aValueNode.Attributes["propname"].Value == "Value")
                                        {
                                            string strValue = aValueNode.InnerText.ToString();
                                            dr[1] = strValue.ToString();
                                        }
                                    }
                                }
                                dt.Rows.Add(dr);
                            }
                        }
                        // Every child other than the bag is matched by its propname attribute. A
                        // child without that attribute makes the lookup throw, which ends the
                        // whole loop in the catch below.
                        if (aChildNode.Attributes["propname"].Value == "Title")
                        {
                            name = aChildNode.InnerText.ToString();
                            gotTitle = true;
                        }
                        if (aChildNode.Attributes["propname"].Value == "Number")
                        {
                            drawingNumber = aChildNode.InnerText.ToString();
                            gotDrawingNumber = true;
                        }
                        // The DoNotPlot text is kept in the discipline variable and later turned
                        // into the include-for-publish row.
                        if (aChildNode.Attributes["propname"].Value == "DoNotPlot")
                        {
                            discipline = aChildNode.InnerText.ToString();
                            gotDonotPlot = true;
                        }
                        if (aChildNode.Attributes["propname"].Value == "Category")
                        {
                            category = aChildNode.InnerText.ToString(); ;
                            gotCategory = true;
                        }
                        // For Description or Desc, only the first match per sheet is kept. The
                        // gotDiscipline flag is the one that controls the output row.
                        if (!gotDescription)
                        {
                            if (aChildNode.Attributes["propname"].Value == "Description" || aChildNode.Attributes["propname"].Value == "Desc")
                            {
                                gotDescription = true;
                                description = aChildNode.InnerText.ToString();
                                gotDiscipline = true;
                            }
                        }

                        // Likewise, only the first Purpose or IssuePurpose is kept, and gotPurpose
                        // controls the output row.
                        if (!gotIssuePurpose)
                        {
                            if (aChildNode.Attributes["propname"].Value == "Purpose" || aChildNode.Attributes["propname"].Value == "IssuePurpose")
                            {
                                gotIssuePurpose = true;
                                issuePurpose = aChildNode.InnerText.ToString();
                                gotPurpose = true;
                            }
                        }
                        if (aChildNode.Attributes["propname"].Value == "RevisionDate")
                        {
                            revisionDate = aChildNode.InnerText.ToString();
                            gotRevisionDate = true;
                        }
                        if (aChildNode.Attributes["propname"].Value == "RevisionNumber")
                        {
                            revisionNumber = aChildNode.InnerText.ToString();
                            gotRevisionNumber = true;
                        }


                    }


                    // Eight rows follow in a fixed order: title, number, include for publish,
                    // category, description, purpose, revision date and revision number. A
                    // property that was not found gives an empty value.
                    dr1 = dtsheet.NewRow();
                    title = m_ResourceManager.GetString("SheetTitle");
                    if (gotTitle)
                        value = name;
                    else
                        value = string.Empty;
                    dr1[0] = title.ToString();
                    dr1[1] = value.ToString();
                    dr1[2] = "False";
                    dtsheet.Rows.Add(dr1);
                    gotTitle = false;

                    dr1 = dtsheet.NewRow();
                    title = m_ResourceManager.GetString("SheetNumber");
                    if (gotDrawingNumber)
                        value = drawingNumber;
                    else
                        value = string.Empty;
                    dr1[0] = title.ToString();
                    dr1[1] = value.ToString();
                    dr1[2] = "False";
                    dtsheet.Rows.Add(dr1);
                    gotDrawingNumber = false;

                    dr1 = dtsheet.NewRow();
                    title = m_ResourceManager.GetString("Includeforpublish");
                    dr1[0] = title.ToString();
                    // A DoNotPlot value of "-1" shows as no and "0" as yes, and a missing
                    // DoNotPlot also shows yes. Any other text leaves the value cell empty.
                    if (gotDonotPlot)
                    {
                        if (discipline == "-1")
                            dr1[1] = m_ResourceManager.GetString("no");
                        else if (discipline == "0")
                            dr1[1] = m_ResourceManager.GetString("yes");
                    }
                    else
                        dr1[1] = m_ResourceManager.GetString("yes");
                    dr1[2] = "False";
                    dtsheet.Rows.Add(dr1);
                    gotDonotPlot = false;

                    dr1 = dtsheet.NewRow();
                    title = m_ResourceManager.GetString("category");
                    if (gotCategory)
                        value = category;
                    else
                        value = string.Empty;
                    dr1[0] = title.ToString();
                    dr1[1] = value.ToString();
                    dr1[2] = "False";
                    dtsheet.Rows.Add(dr1);
                    gotCategory = false;

                    dr1 = dtsheet.NewRow();
                    title = m_ResourceManager.GetString("description");
                    if (gotDiscipline)
                        value = description;
                    else
                        value = string.Empty;
                    dr1[0] = title.ToString();
                    dr1[1] = value.ToString();
                    dr1[2] = "False";
                    dtsheet.Rows.Add(dr1);
                    gotDiscipline = false;

                    dr1 = dtsheet.NewRow();
                    title = m_ResourceManager.GetString("purpose");
                    if (gotPurpose)
                        value = issuePurpose;
                    else
                        value = string.Empty;
                    dr1[0] = title.ToString();
                    dr1[1] = value.ToString();
                    dr1[2] = "False";
                    dtsheet.Rows.Add(dr1);
                    gotPurpose = false;

                    dr1 = dtsheet.NewRow();
                    title = m_ResourceManager.GetString("revisionDate");
                    if (gotRevisionDate)
                        value = revisionDate;
                    else
                        value = string.Empty;
                    dr1[0] = title.ToString();
                    dr1[1] = value.ToString();
                    dr1[2] = "False";
                    dtsheet.Rows.Add(dr1);
                    gotRevisionDate = false;

                    dr1 = dtsheet.NewRow();
                    title = m_ResourceManager.GetString("revisionNumber");
                    if (gotRevisionNumber)
                        value = revisionNumber;
                    else
                        value = string.Empty;
                    dr1[0] = title.ToString();
                    dr1[1] = value.ToString();
                    dr1[2] = "False";
                    dtsheet.Rows.Add(dr1);
                    gotRevisionNumber = false;
                    // These two first-match guards are cleared only here, at the end of each
                    // sheet, so the next sheet can pick up its own description and purpose.
                    gotDescription = false;
                    gotIssuePurpose = false;
                    // The custom-property table is combined into the sheet table through
                    // dtcopyproperties before the result is stored. dtsData is not cleared in this
                    // method, so tables are appended to whatever it already holds.
                    dtsheet = dtcopyproperties(dtsheet, dt);
                    dtsData.Tables.Add(dtsheet);
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured-GetAllSheetValuesForSheetIndexing()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->GetAllSheetValuesForSheetIndexing(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
            // dtsData is returned even after an error, holding the tables added before the
            // failure.
            return dtsData;
        }

        /// <summary>
        /// Reapplies the form's localized resources for the culture named by lang, then resets the
        /// context menu texts from m_ResourceManager.
        /// </summary>
        public void ChangeLanguage(string lang)
        {
            // The resize handler of gridControl2 is detached while resources are applied, so
            // layout changes made during the pass do not trigger it. The finally block reattaches
            // it even when an error occurs.
            gridControl2.Resize -= new EventHandler(gridControl2_Resize);

            try
            {

                // Resources are applied four levels deep: the form's controls, their children,
                // grandchildren and great-grandchildren. Controls nested deeper keep their current
                // text. Each lookup uses the control's Name as the resource key.
                foreach (Control ctrl in this.Controls)
                {
                    System.ComponentModel.ComponentResourceManager resources =
                    new System.ComponentModel.ComponentResourceManager(typeof(SSMPropEditor));
                    resources.ApplyResources(ctrl, ctrl.Name, new System.Globalization.CultureInfo(lang));

                    foreach (Control c in ctrl.Controls)
                    {
                        System.ComponentModel.ComponentResourceManager lresources =
                      new System.ComponentModel.ComponentResourceManager(typeof(SSMPropEditor));
                        lresources.ApplyResources(c, c.Name, new System.Globalization.CultureInfo(lang));

                        foreach (Control sctrl in c.Controls)
                        {
                            System.ComponentModel.ComponentResourceManager ssresources =
                        new System.ComponentModel.ComponentResourceManager(typeof(SSMPropEditor));
                            ssresources.ApplyResources(sctrl, sctrl.Name, new System.Globalization.CultureInfo(lang));

                            foreach (Control sss_ctrl in sctrl.Controls)
                            {
                                System.ComponentModel.ComponentResourceManager ss_resources =
                            new System.ComponentModel.ComponentResourceManager(typeof(SSMPropEditor));
                                ss_resources.ApplyResources(sss_ctrl, sss_ctrl.Name, new System.Globalization.CultureInfo(lang));

                            }

                        }

                    }


                }
                // The context menu items are looked up by name. A missing item name throws and is
                // caught below, which leaves the later items unchanged.
                conMenuTree.Items["openSheetSetToolStripMenuItem"].Text = m_ResourceManager.GetString("OpenSheetSet");
                conMenuTree.Items["hideAllSheetsToolStripMenuItem"].Text = m_ResourceManager.GetString("HideAllSheets");
                conMenuTree.Items["showAllSheetsToolStripMenuItem"].Text = m_ResourceManager.GetString("ShowAllSheets");
                conMenuTree.Items["openToolStripMenuItem"].Text = m_ResourceManager.GetString("OpenDrawing");
                conMenuTree.Items["openFolderToolStripMenuItem"].Text = m_ResourceManager.GetString("OpenFolder");
                conMenuTree.Items["selectAllSheetsInThisSubsetToolStripMenuItem"].Text = m_ResourceManager.GetString("SelectAllSheetsInSubset");
                conMenuTree.Items["closeSheetToolStripMenuItem"].Text = m_ResourceManager.GetString("Closesheetset");
                conMenuTree.Items["sortToolStripMenuItem"].Text = m_ResourceManager.GetString("sort");
            }
            catch (Exception ex)
            {
                // Errors here are only logged; no message is shown.
                ClsLogError.TrackAutoChart("SSMPropEditor->ChangeLanguage(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
            finally
            {
                gridControl2.Resize += new EventHandler(gridControl2_Resize);
            }
        }
        #endregion

        private bool FindSelectedNode(string strNodes)
        {
            return true;
        }
        /// <summary>
        /// Deletes the temporary XML file at the given path. Any exception from File.Delete, such
        /// as a locked file or access denied, is shown in a message box and not logged.
        /// </summary>
        private void DeleteTempXML(string strTempXMLPath)
        {
            try
            {
                File.Delete(strTempXMLPath);

            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
