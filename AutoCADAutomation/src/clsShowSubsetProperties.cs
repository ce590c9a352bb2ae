using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Xceed.Grid;
using DevComponents.DotNetBar;
using Xceed.Grid.Editors;
using System.Xml;
using AutoCADAutomation;
using AutoCADAutomation.All_Classes;
using System.Resources;
using System.Reflection;

/// <summary>
/// Shows, saves, exports and imports the properties of Sheet Set Manager (SSM) subsets.
/// </summary>
public class clsShowSubsetProperties
{
        /// <summary>
        /// Displays the properties of a specific subset from the XML document in a grid.
        /// </summary>
        /// <param name="xmlDoc">The XML document containing the subset properties</param>
        /// <param name="bButtonsEnabled">If true, applies the container grid style; otherwise the new grid style</param>
        /// <param name="subsetId">The ID of the subset to display properties for</param>
        /// <param name="gridSubsetProp">The grid control to populate with properties</param>
        public void ShowSubsetProperties(System.Xml.XmlDocument xmlDoc,
                                                        bool bButtonsEnabled,
                                                        string subsetId,
                                                        Xceed.Grid.GridControl gridSubsetProp)
        {
            // A blank ID empties the grid and leaves the style and columns as they are.
            if (string.IsNullOrWhiteSpace(subsetId))
            {
                gridSubsetProp.DataRows.Clear();
                return;
            }

            // Reuse the multi-subset method with a single-item list
            ShowSubsetProperties(xmlDoc, bButtonsEnabled, new[] { subsetId }, gridSubsetProp, "Varies");
        }

        /// <summary>
        /// Displays the properties of one or more subsets in a grid and displays "Varies" when values differ.
        /// </summary>
        public void ShowSubsetProperties(System.Xml.XmlDocument xmlDoc,
                bool bButtonsEnabled,
                IEnumerable<string> subsetIds,
                Xceed.Grid.GridControl gridSubsetProp,
                string variesText = "Varies")
        {
            try
            {
                // A null list empties the grid and returns before any styling. An empty or
                // all-invalid list reaches the early return further down and leaves a cleared
                // grid.
                if (subsetIds == null)
                {
                    gridSubsetProp.DataRows.Clear();
                    return;
                }

                if (bButtonsEnabled)
                {
                    XceedGridContainer.SetGridStyle(gridSubsetProp);
                }
                else
                {
                    clsXceedNewGridStyle.SetGridStyleNewStyle(gridSubsetProp);
                }

                // Rows are rebuilt inside BeginInit and EndInit, and the finally block runs
                // EndInit even on the early return or an exception.
                gridSubsetProp.BeginInit();

                try
                {
                    gridSubsetProp.DataRows.Clear();
                    gridSubsetProp.Invalidate();

                    // Define fixed standard properties (always shown first, in this order)
                    var standardPropertyOrder = new List<string>
                    {
                        "Subset Name",
                        "Description",
                        "Create Folder Hierarchy",
                        "Publish Sheets in Subset",
                        "New Sheet Location",
                        "Sheet Creation Template",
                        "Prompt for Template"
                    };

                    // HashSet for dedupe
                    var orderSet = new HashSet<string>(standardPropertyOrder, StringComparer.OrdinalIgnoreCase);

                    var propertyBags = new List<Dictionary<string, string>>();

                    // For unique ids
                    var seenIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                    // Examine each selected subset
                    foreach (var subsetId in subsetIds)
                    {
                        if (string.IsNullOrWhiteSpace(subsetId))
                            continue;

                        // Deduplicate ids from incoming enumerable
                        if (!seenIds.Add(subsetId))
                            continue;

                        var subsetNode = FindSubsetNode(xmlDoc, subsetId);
                        if (subsetNode == null)
                            continue;

                        // Extraction may append "Custom: ..." and path rows to
                        // standardPropertyOrder. Those rows come after the fixed ones, in the
                        // order they are first met across subsets.
                        propertyBags.Add(ExtractSubsetPropertyBag(subsetNode, standardPropertyOrder, orderSet));
                    }

                    // Nothing matched, so the grid stays empty. The finally block still runs
                    // EndInit.
                    if (propertyBags.Count == 0)
                        return;

                    // A blank varies text falls back to "Varies" so differing values never show as
                    // blank.
                    var safeVariesText = string.IsNullOrWhiteSpace(variesText) ? "Varies" : variesText;

                    // Show the properties in order, including those added while extracting the subsets
                    foreach (var propertyName in standardPropertyOrder)
                    {
                        var aggregatedValue = AggregateValues(propertyName, propertyBags, safeVariesText);
                        InsertProperty(gridSubsetProp, propertyName, aggregatedValue);
                    }
                }
                finally
                {
                    gridSubsetProp.EndInit();
                }

                // Refresh grid and restore preferences
                gridSubsetProp.Refresh();
                // The first column is re-shaded after Refresh because the grid style set above may
                // have reset its colour.
                if (gridSubsetProp.Columns.Count > 0)
                {
                    gridSubsetProp.Columns[0].BackColor = Color.LightGray;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and logged but not rethrown, so callers cannot tell that the
                // grid is partly filled.
                MessageBoxEx.Show("Error Occured: ShowSubsetProperties() -> " + ex.Message);
                ClsLogError.TrackAutoChart("clsShowSubsetProperties->ShowSubsetProperties(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        public static void SaveSubsetProperties(XmlDocument doc, GridControl gridSubset, string subsetId)
        {
            // Only the first match is used, and the ID match here is case-sensitive.
            // FindSubsetNode, used for display, compares IDs case-insensitively, so an ID that
            // displays may still not be found here and the save silently does nothing.
            XmlNode subsetNode = doc.SelectSingleNode(".//AcSmSubset[@ID='" + subsetId + "']");
            if (subsetNode == null)
            {
                return;
            }

            Dictionary<string, string> standardProperties = new Dictionary<string, string>
            {
                {"Description", "Desc"},
                {"Subset Name", "Name"},
                {"Publish Sheets in Subset", "DwfType"},
                {"Prompt for Template", "PromptForTemplate"}
                // Create Folder Hierarchy, New Sheet Location and Sheet Creation Template are not saved
            };

            foreach (Xceed.Grid.DataRow row in gridSubset.DataRows)
            {
                string propertyName = Convert.ToString(row.Cells[0].Value);
                string propertyValue = Convert.ToString(row.Cells[1].Value);

                // These rows are display-only and are never written back.
                if (propertyName == "Create Folder Hierarchy" ||
                    propertyName == "New Sheet Location" ||
                    propertyName == "Sheet Creation Template" ||
                    propertyName == "Relative Path" ||
                    propertyName == "Environ Path" ||
                    propertyName == "SpecialFolder Path")
                {
                    continue;
                }

                // A row still showing the literal "Varies" is skipped so it does not overwrite
                // each subset's own value. This only works when the display used the default
                // varies text.
                if (!string.IsNullOrEmpty(propertyName) && propertyValue != "Varies")
                {
                    // A "Custom: x" row updates the Value child of the custom property value x.
                    if (propertyName.StartsWith("Custom: "))
                    {
                        XmlNode customValueNode = subsetNode.SelectSingleNode("./AcSmCustomPropertyValue[@propname='" + propertyName.Substring(8) + "']/AcSmProp[@propname='Value']");
                        if (customValueNode != null)
                        {
                            customValueNode.InnerText = propertyValue;
                        }
                        continue;
                    }

                    // Map grid property name to XML property name (fall back to the propertyName itself)
                    string xmlPropertyName = propertyName;
                    // Names not in the map are used as raw propname values.
                    if (standardProperties.ContainsKey(propertyName))
                    {
                        xmlPropertyName = standardProperties[propertyName];
                    }

                    // Find the existing property node
                    XmlNode propertyNode = subsetNode.SelectSingleNode("./AcSmProp[@propname='" + xmlPropertyName + "']");

                    // The fallback searches all descendants, but a matching AcSmProp of a sheet or
                    // a nested subset is ignored so that one is created on this subset instead.
                    if (propertyNode == null)
                    {
                        propertyNode = subsetNode.SelectSingleNode(".//AcSmProp[@propname='" + xmlPropertyName + "']");
                        if (propertyNode != null && propertyNode.SelectSingleNode("ancestor::*[self::AcSmSubset or self::AcSmSheet][1]") != subsetNode)
                        {
                            propertyNode = null;
                        }
                    }

                    if (propertyNode != null)
                    {
                        // Update existing property node
                        propertyNode.InnerText = propertyValue;
                    }
                    else
                    {
                        // Create new property node
                        XmlElement newPropNode = doc.CreateElement("AcSmProp");
                        newPropNode.SetAttribute("propname", xmlPropertyName);
                        // vt "8" is the type code the existing AcSmProp string nodes carry; the
                        // value is written as text.
                        newPropNode.SetAttribute("vt", "8");
                        newPropNode.InnerText = propertyValue;
                        subsetNode.AppendChild(newPropNode);
                    }
                }
            }
        }

        /// <summary>
        /// Null, blank and repeated IDs are ignored. Repeats are compared case-insensitively, the
        /// same way ShowSubsetProperties compares them.
        /// </summary>
        public static void SaveSubsetProperties(XmlDocument doc, GridControl gridSubset, IEnumerable<string> subsetIds)
        {
            if (subsetIds == null)
                return;

            var seenIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var id in subsetIds)
            {
                if (string.IsNullOrWhiteSpace(id)) continue;
                if (!seenIds.Add(id)) continue;
                // The same grid rows are written to every selected subset. An edited value
                // therefore becomes common to all of them, and rows left as "Varies" are
                // untouched.
                SaveSubsetProperties(doc, gridSubset, id);
            }
        }

        /// <summary>
        /// Extracts a comprehensive property bag for a single subset including all standard and custom properties
        /// Each subset has its own complete hierarchy of properties
        /// </summary>

        private Dictionary<string, string> ExtractSubsetPropertyBag(XmlNode subsetNode, List<string> propertyOrder, HashSet<string> orderSet)
        {
            // Keys are case-insensitive, so custom properties differing only in case merge and the
            // last one wins.
            var properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // Get basic subset properties
            properties["Subset Name"] = subsetNode.SelectSingleNode("./AcSmProp[@propname='Name']")?.InnerText ?? "N/A";
            properties["Description"] = subsetNode.SelectSingleNode("./AcSmProp[@propname='Desc']")?.InnerText ?? string.Empty;
            properties["Create Folder Hierarchy"] = "No";  // Not read from the XML
            properties["Publish Sheets in Subset"] = subsetNode.SelectSingleNode("./AcSmProp[@propname='DwfType']")?.InnerText ?? "No";

            // New Sheet Location - Extract, flatten, and format from Vault XML
            // Vault XML structure: <AcSmFileReference propname="NewSheetLocation"><AcSmProp propname="FileName">/Designs/filename.dwg</AcSmProp></AcSmFileReference>
            var newSheetLocNode = subsetNode.SelectSingleNode("./AcSmFileReference[@propname='NewSheetLocation']");
            if (newSheetLocNode != null)
            {
                string fileName = newSheetLocNode.SelectSingleNode("./AcSmProp[@propname='FileName']")?.InnerText ?? "";
                string relativeFileName = newSheetLocNode.SelectSingleNode("./AcSmProp[@propname='Relative_FileName']")?.InnerText ?? "";
                string environFileName = newSheetLocNode.SelectSingleNode("./AcSmProp[@propname='Environ_FileName']")?.InnerText ?? "";
                string specialFolderFileName = newSheetLocNode.SelectSingleNode("./AcSmProp[@propname='SpecialFolder_FileName']")?.InnerText ?? "";
                properties["New Sheet Location"] = fileName;
                properties["Relative Path"] = relativeFileName;
                properties["Environ Path"] = environFileName;
                properties["SpecialFolder Path"] = specialFolderFileName;

                // Path rows are registered only when a subset has a NewSheetLocation node. A
                // subset without one has no entry for them and aggregates them as empty.
                EnsureOrder("Relative Path", propertyOrder, orderSet);
                EnsureOrder("Environ Path", propertyOrder, orderSet);
                EnsureOrder("SpecialFolder Path", propertyOrder, orderSet);
            }
            else
            {
                // This placeholder takes part in aggregation like a real value. A mix of subsets
                // with and without a location therefore shows the varies text.
                properties["New Sheet Location"] = "Varies/Not Set";
            }

            // Sheet Creation Template - Extract and format from Vault XML
            // Vault XML structure: <AcSmAcDbLayoutReference propname="DefDwtLayout"><AcSmProp propname="FileName">[filepath]filename.dwt</AcSmProp></AcSmAcDbLayoutReference>
            var templateNode = subsetNode.SelectSingleNode("./AcSmAcDbLayoutReference[@propname='DefDwtLayout']");
            if (templateNode != null)
            {
                string templateFile = templateNode.SelectSingleNode("./AcSmProp[@propname='FileName']")?.InnerText ?? "[filepath]filename.dwt";
                // The displayed value is wrapped as "Sheet(...)". SaveSubsetProperties and
                // ImportSubsetProperty skip this row, so the wrapper never reaches the XML.
                properties["Sheet Creation Template"] = $"Sheet({templateFile})";
            }
            else
            {
                properties["Sheet Creation Template"] = "N/A";
            }

            properties["Prompt for Template"] = subsetNode.SelectSingleNode("./AcSmProp[@propname='PromptForTemplate']")?.InnerText ?? "No";

            var customPropertyNodes = subsetNode.SelectNodes("./AcSmCustomPropertyValue");
            if (customPropertyNodes != null)
            {
                foreach (XmlNode customNode in customPropertyNodes)
                {
                    var propName = customNode.Attributes["propname"]?.Value ?? string.Empty;
                    if (string.IsNullOrWhiteSpace(propName))
                        continue;

                    // The "Custom: " prefix keeps custom names apart from standard rows of the
                    // same name. ImportSubsetProperty strips exactly this prefix.
                    var displayName = $"Custom: {propName}";
                    EnsureOrder(displayName, propertyOrder, orderSet);
                    // Custom rows show the text of the Value child, as getSubsetValues does.
                    properties[displayName] = customNode.SelectSingleNode("./AcSmProp[@propname='Value']")?.InnerText ?? string.Empty;
                }
            }

            return properties;
        }

        /// <summary>
        /// Aggregates a property value across multiple property bags, returning the varies text if values differ
        /// </summary>

        private static string AggregateValues(string propertyName, List<Dictionary<string, string>> propertyBags, string variesText)
        {
            string baseline = null;
            var hasBaseline = false;

            foreach (var bag in propertyBags)
            {
                var value = string.Empty;
                if (bag.TryGetValue(propertyName, out var bagValue))
                {
                    value = bagValue ?? string.Empty;
                }

                if (!hasBaseline)
                {
                    baseline = value;
                    hasBaseline = true;
                    continue;
                }

                // The first bag sets the baseline and every later bag must equal it exactly, with
                // case significant. A property missing from a bag counts as an empty string, so a
                // custom property present on only some subsets shows the varies text unless its
                // value is empty everywhere.
                if (!string.Equals(baseline ?? string.Empty, value ?? string.Empty, StringComparison.Ordinal))
                {
                    return variesText;
                }
            }

            return baseline ?? string.Empty;
        }

        /// <summary>
        /// Finds a subset node by its ID across all subsets (including nested subsets)
        /// </summary>

        private static XmlNode FindSubsetNode(XmlDocument xmlDoc, string subsetId)
        {
            if (xmlDoc == null || string.IsNullOrWhiteSpace(subsetId))
                return null;

            var normalizedId = subsetId.ToUpperInvariant();
            // XPath 1.0 has no case-insensitive compare, so translate() upper-cases the
            // attribute's ASCII letters and the argument is upper-cased to match. For example
            // "ab12" and "AB12" both compare as "AB12". Letters outside a-z are left as they are
            // on the attribute side only.
            return xmlDoc.SelectSingleNode("//AcSmSubset[translate(@ID,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='" + normalizedId + "']");
        }

        /// <summary>
        /// Ensures a property is in the order list and set
        /// </summary>

        private static void EnsureOrder(string propertyName, List<string> propertyOrder, HashSet<string> orderSet)
        {
            if (orderSet.Contains(propertyName))
                return;

            propertyOrder.Add(propertyName);
            orderSet.Add(propertyName);
        }

        private void InsertProperty(Xceed.Grid.GridControl grid, string name, string value)
        {
            // A row is added unless both name and value are empty, so a value with no name still
            // gets a row.
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(value)) return;
            // The columns are rebuilt whenever there are fewer than three, which covers the first
            // insert after the grid style was applied.
            if (grid.Columns.Count < 3)
            {
                grid.Columns.Clear();
                var propNameCol = new Column("PropertyName", typeof(string));
                propNameCol.Title = "Property ";
                propNameCol.Width = 160;
                propNameCol.BackColor = Color.LightGray;
                propNameCol.CanBeSorted = false;

                var propValCol = new Column("PropertyValue", typeof(string));
                propValCol.Title = "Value";
                // The value column fills what is left after the name and selection columns (160 +
                // 80) plus a margin, for example a 650-pixel grid gives 400.
                propValCol.Width = grid.Width - 250;
                propValCol.CanBeSorted = false;

                var propSelectionCol = new Column("Selection", typeof(bool));
                propSelectionCol.Title = "Selection";
                propSelectionCol.Width = 80;
                propSelectionCol.CellEditorManager = new CheckBoxEditor();
                propSelectionCol.CanBeSorted = false;

                grid.Columns.Add(propNameCol);
                grid.Columns.Add(propValCol);
                grid.Columns.Add(propSelectionCol);
                grid.Dock = DockStyle.Fill;
            }
            Xceed.Grid.DataRow subsetDATA;
            subsetDATA = grid.DataRows.AddNew();
            subsetDATA.Cells["PropertyName"].Value = name;
            subsetDATA.Cells["PropertyValue"].Value = value;
            subsetDATA.Cells["Selection"].Value = false;
        }

        /// <summary>
        /// Gets all subsets including nested subsets from the XML document
        /// </summary>

        public static List<System.Xml.XmlNode> GetAllSubsetsIncludingNested(System.Xml.XmlDocument xmlDoc)
        {
            var allSubsets = new List<System.Xml.XmlNode>();

            if (xmlDoc == null)
                return allSubsets;

            // Get all AcSmSubset nodes at any level
            var subsetNodes = xmlDoc.SelectNodes("//AcSmSubset");
            if (subsetNodes != null)
            {
                foreach (System.Xml.XmlNode node in subsetNodes)
                {
                    allSubsets.Add(node);
                }
            }

            return allSubsets;
        }

        public void getSubsetValues(System.Xml.XmlDocument XmlDoc, ref System.Data.DataTable dtSubsetProp, ref System.Data.DataTable dtSubsetCustomProp, bool isExportChecked)
        {
            try
            {
                // Columns are added to the tables passed in, so each table must start empty or
                // adding them throws a duplicate column error. ImportSubsetValues looks the
                // columns up by these same resource names.
                dtSubsetProp.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                dtSubsetProp.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                dtSubsetProp.Columns.Add(m_ResourceManager.GetString("Copy"), Type.GetType("System.Boolean"));

                // Create custom properties datatable
                dtSubsetCustomProp.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                dtSubsetCustomProp.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                dtSubsetCustomProp.Columns.Add(m_ResourceManager.GetString("Copy"), Type.GetType("System.Boolean"));

                // Get all subsets including nested subsets
                var allSubsets = GetAllSubsetsIncludingNested(XmlDoc);

                foreach (XmlNode subsetNode in allSubsets)
                {
                    // Get the subset name for hierarchical path display
                    string subsetName = subsetNode.SelectSingleNode("./AcSmProp[@propname='Name']")?.InnerText;
                    string subsetId = subsetNode.Attributes["ID"]?.Value ?? string.Empty;

                    // Build hierarchical path for display
                    var hierarchicalPath = BuildSubsetHierarchyPath(subsetNode, XmlDoc);

                    // Add subset name with hierarchical path
                    System.Data.DataRow dr = dtSubsetProp.NewRow();
                    // Each subset block begins with a "Subset Name" row holding the full hierarchy
                    // path, not the plain name. ImportSubsetValues splits the table into groups at
                    // these rows.
                    dr[0] = "Subset Name";
                    dr[1] = hierarchicalPath;
                    dr[2] = isExportChecked;
                    dtSubsetProp.Rows.Add(dr);

                    // Add standard properties
                    // Export, or value is not empty
                    string description = subsetNode.SelectSingleNode("./AcSmProp[@propname='Desc']")?.InnerText ?? string.Empty;
                    // When isExportChecked is false, empty values are left out. Publish and Prompt
                    // rows are always added because they default to "No".
                    if ((!string.IsNullOrEmpty(description) || isExportChecked))
                    {
                        dr = dtSubsetProp.NewRow();
                        dr[0] = "Description";
                        dr[1] = description;
                        dr[2] = isExportChecked;
                        dtSubsetProp.Rows.Add(dr);
                    }

                    string publishInSubset = subsetNode.SelectSingleNode("./AcSmProp[@propname='DwfType']")?.InnerText ?? "No";
                    dr = dtSubsetProp.NewRow();
                    dr[0] = "Publish Sheets in Subset";
                    dr[1] = publishInSubset;
                    dr[2] = isExportChecked;
                    dtSubsetProp.Rows.Add(dr);

                    string promptForTemplate = subsetNode.SelectSingleNode("./AcSmProp[@propname='PromptForTemplate']")?.InnerText ?? "No";
                    dr = dtSubsetProp.NewRow();
                    dr[0] = "Prompt for Template";
                    dr[1] = promptForTemplate;
                    dr[2] = isExportChecked;
                    dtSubsetProp.Rows.Add(dr);

                    // Handle New Sheet Location
                    var newSheetLocationNode = subsetNode.SelectSingleNode("./AcSmFileReference[@propname='NewSheetLocation']");
                    // Subsets with no NewSheetLocation node get no row even when exporting.
                    if (newSheetLocationNode != null)
                    {
                        string filePath = newSheetLocationNode.SelectSingleNode("./AcSmProp[@propname='FileName']")?.InnerText ?? string.Empty;
                        // Export, or value is not empty
                        if ((!string.IsNullOrEmpty(filePath) || isExportChecked))
                        {
                            dr = dtSubsetProp.NewRow();
                            dr[0] = "New Sheet Location";
                            dr[1] = filePath;
                            dr[2] = isExportChecked;
                            dtSubsetProp.Rows.Add(dr);
                        }
                    }

                    // Handle Sheet Creation Template
                    var sheetTemplateNode = subsetNode.SelectSingleNode("./AcSmAcDbLayoutReference[@propname='DefDwtLayout']");
                    if (sheetTemplateNode != null)
                    {
                        string templatePath = sheetTemplateNode.SelectSingleNode("./AcSmProp[@propname='FileName']")?.InnerText ?? string.Empty;
                        // Export, or value is not empty
                        if ((!string.IsNullOrEmpty(templatePath) || isExportChecked))
                        {
                            dr = dtSubsetProp.NewRow();
                            dr[0] = "Sheet Creation Template";
                            dr[1] = templatePath;
                            dr[2] = isExportChecked;
                            dtSubsetProp.Rows.Add(dr);
                        }
                    }

                    // Handle custom properties separately
                    var customPropertyNodes = subsetNode.SelectNodes("./AcSmCustomPropertyValue");
                    if (customPropertyNodes != null)
                    {
                        // Custom rows go into a separate table without any subset header. They can
                        // only be tied back to their subset by their order.
                        foreach (XmlNode customNode in customPropertyNodes)
                        {
                            string propName = customNode.Attributes["propname"]?.Value ?? string.Empty;
                            if (string.IsNullOrWhiteSpace(propName))
                                continue;

                            // Get the value - customNode is the AcSmCustomPropertyValue node, need to find its AcSmProp child
                            string customValue = customNode.SelectSingleNode("./AcSmProp[@propname='Value']")?.InnerText ?? string.Empty;

                            System.Data.DataRow drCustom = dtSubsetCustomProp.NewRow();
                            drCustom[0] = propName; // No "Custom: " prefix needed in dedicated table
                            drCustom[1] = customValue;
                            drCustom[2] = isExportChecked;
                            dtSubsetCustomProp.Rows.Add(drCustom);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: getSubsetValues() ->" + ex.ToString());
                ClsLogError.TrackAutoChart("clsShowSubsetProperties->getSubsetValues(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Builds the hierarchical path for a subset to show its nesting structure
        /// Example: "Drawing_1 > Subset_A > Subset_A1"
        /// </summary>

        private string BuildSubsetHierarchyPath(XmlNode subsetNode, XmlDocument xmlDoc)
        {
            var pathParts = new List<string>();
            var currentNode = subsetNode;

            // Get the current subset name
            string currentName = currentNode.SelectSingleNode("./AcSmProp[@propname='Name']")?.InnerText ?? "N/A";
            pathParts.Add(currentName);

            // Traverse up the hierarchy to build the full path
            while (currentNode != null && currentNode.ParentNode != null)
            {
                var parent = currentNode.ParentNode;

                // Check if parent is an AcSmSubset
                if (parent.Name == "AcSmSubset")
                {
                    string parentName = parent.SelectSingleNode("./AcSmProp[@propname='Name']")?.InnerText ?? "N/A";
                    pathParts.Insert(0, parentName);
                    currentNode = parent;
                }
                else if (parent.Name == "AcSmSheetSet")
                {
                    // Reached the top level (Sheet Set)
                    break;
                }
                else
                {
                    // Move up through other container nodes
                    currentNode = parent;
                }
            }

            // Return the joined path with separator
            return string.Join(" > ", pathParts);
        }

        /// <summary>
        /// The columns are the same as those built in getSubsetValues, so tables built here work
        /// with ImportSubsetValues.
        /// </summary>
        public DataTable getTableStructure()
        {
            return (new DataTable() { Columns = { m_ResourceManager.GetString("PropertyStr"), m_ResourceManager.GetString("ValueStr"), 
                { m_ResourceManager.GetString("Copy"), Type.GetType("System.Boolean") } } });
        }



        public void ImportSubsetValues(System.Xml.XmlDocument XmlDoc, DataTable dtImportedSubset)
        {
            try
            {
                // Group data by subset hierarchy path
                var subsetGroups = new Dictionary<string, List<System.Data.DataRow>>();
                string currentHierarchyPath = null;

                foreach (System.Data.DataRow dr in dtImportedSubset.Rows)
                {
                    string propertyName = dr[m_ResourceManager.GetString("PropertyStr")]?.ToString() ?? string.Empty;
                    string subsetValue = dr[m_ResourceManager.GetString("ValueStr")]?.ToString() ?? string.Empty;

                    // Rows are grouped by the most recent "Subset Name" row. Rows before the first
                    // one, or after a header with an empty path, are dropped.
                    if (propertyName == "Subset Name")
                    {
                        currentHierarchyPath = subsetValue;
                        if (!string.IsNullOrEmpty(currentHierarchyPath))
                        {
                            // A repeated path reuses its group, so rows from both blocks are
                            // applied to the same subset in order.
                            if (!subsetGroups.ContainsKey(currentHierarchyPath))
                            {
                                subsetGroups[currentHierarchyPath] = new List<System.Data.DataRow>();
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(currentHierarchyPath) && subsetGroups.ContainsKey(currentHierarchyPath))
                    {
                        subsetGroups[currentHierarchyPath].Add(dr);
                    }
                }

                // Process each subset group by hierarchy path
                foreach (var group in subsetGroups)
                {
                    string hierarchyPath = group.Key;
                    List<System.Data.DataRow> properties = group.Value;

                    // Find the subset node using hierarchical path
                    XmlNode subsetNode = FindSubsetByHierarchyPath(XmlDoc, hierarchyPath);

                    if (subsetNode != null)
                    {
                        // Update properties for this subset
                        foreach (System.Data.DataRow propDr in properties)
                        {
                            string propertyName = propDr[m_ResourceManager.GetString("PropertyStr")]?.ToString() ?? string.Empty;
                            string propertyValue = propDr[m_ResourceManager.GetString("ValueStr")]?.ToString() ?? string.Empty;

                            if (!string.IsNullOrEmpty(propertyName))
                            {
                                // The "Subset Name" header row itself never reaches here, so a
                                // rename cannot happen through import.
                                ImportSubsetProperty(subsetNode, XmlDoc, propertyName, propertyValue);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured: ImportSubsetValues() ->" + ex.ToString());
                ClsLogError.TrackAutoChart("clsShowSubsetProperties->ImportSubsetValues(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
        }

        /// <summary>
        /// Finds a subset node by its hierarchical path (e.g., "Drawing_1 > Subset_A > Subset_A1")
        /// </summary>
        private XmlNode FindSubsetByHierarchyPath(System.Xml.XmlDocument xmlDoc, string hierarchyPath)
        {
            if (string.IsNullOrEmpty(hierarchyPath))
                return null;

            // Split the hierarchy path and get the target subset name (last part)
            string[] pathParts = hierarchyPath.Split(new[] { " > " }, StringSplitOptions.RemoveEmptyEntries);
            if (pathParts.Length == 0)
                return null;

            // The last segment is only a quick filter. The match must still agree with the full
            // rebuilt path, ignoring case. Subsets with the same name and the same path resolve to
            // the first one in the document.
            string targetSubsetName = pathParts[pathParts.Length - 1].Trim();

            // Find all subsets with the target name
            var allSubsets = xmlDoc.SelectNodes("//AcSmSubset");
            if (allSubsets != null)
            {
                foreach (XmlNode subsetNode in allSubsets)
                {
                    string subsetName = subsetNode.SelectSingleNode("./AcSmProp[@propname='Name']")?.InnerText ?? string.Empty;

                    // Check if this subset matches the target name
                    if (subsetName.Equals(targetSubsetName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Verify the hierarchical path matches
                        string nodeHierarchyPath = BuildSubsetHierarchyPath(subsetNode, xmlDoc);
                        if (nodeHierarchyPath.Equals(hierarchyPath, StringComparison.OrdinalIgnoreCase))
                        {
                            return subsetNode;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Imports and updates a single subset property in the Vault XML
        /// (Sync and Publish actions are NOT performed here; they are performed from AutoCAD)
        /// </summary>

        private void ImportSubsetProperty(XmlNode subsetNode, XmlDocument xmlDoc, string propertyName, string propertyValue)
        {
            try
            {
                // Standard properties mapping
                Dictionary<string, string> standardProperties = new Dictionary<string, string>
                {
                    {"Description", "Desc"},
                    {"Subset Name", "Name"},
                    {"Publish Sheets in Subset", "DwfType"},
                    {"Prompt for Template", "PromptForTemplate"}
                };

                // Skip fixed standard properties - Import preserves existing values for these
                if (propertyName == "Create Folder Hierarchy" ||
                    propertyName == "New Sheet Location" ||
                    propertyName == "Sheet Creation Template")
                {
                    return;
                }

                // Get XML property name
                string xmlPropertyName = propertyName;
                if (standardProperties.ContainsKey(propertyName))
                {
                    xmlPropertyName = standardProperties[propertyName];
                }

                // Handle custom properties specially
                if (propertyName.StartsWith("Custom: "))
                {
                    // 8 is the length of "Custom: ".
                    string customPropertyName = propertyName.Substring(8); // Remove "Custom: " prefix
                    ImportCustomProperty(subsetNode, xmlDoc, customPropertyName, propertyValue);
                    return;
                }

                // Handle standard properties
                XmlNode propertyNode = subsetNode.SelectSingleNode($"./AcSmProp[@propname='{xmlPropertyName}']");
                if (propertyNode != null)
                {
                    propertyNode.InnerText = propertyValue;
                }
                else
                {
                    // Create new property element if it doesn't exist
                    XmlElement newPropNode = xmlDoc.CreateElement("AcSmProp");
                    newPropNode.SetAttribute("propname", xmlPropertyName);
                    newPropNode.SetAttribute("vt", "8");
                    newPropNode.InnerText = propertyValue;
                    subsetNode.AppendChild(newPropNode);
                }

            }
            catch (Exception ex)
            {
                // Failures are only logged, so one bad row does not stop the rest of the import.
                ClsLogError.TrackAutoChart("clsShowSubsetProperties->ImportSubsetProperty(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Imports a custom property value to AcSmCustomPropertyValue node in the Export XML
        /// </summary>

        private void ImportCustomProperty(XmlNode subsetNode, XmlDocument xmlDoc, string propertyName, string propertyValue)
        {
            try
            {
                // Custom property values live directly under the subset node.
                // Check if this custom property already exists directly under the subset (not nested)
                XmlNode existingCustomProp = subsetNode.SelectSingleNode($"./AcSmCustomPropertyValue[@propname='{propertyName}']");

                if (existingCustomProp == null)
                {
                    // Create new custom property
                    XmlNode newCustomProp = xmlDoc.CreateElement("AcSmCustomPropertyValue");
                    newCustomProp.Attributes.Append(xmlDoc.CreateAttribute("propname"));
                    newCustomProp.Attributes["propname"].Value = propertyName;

                    // Add Flags property
                    XmlElement flagsProp = xmlDoc.CreateElement("AcSmProp");
                    flagsProp.SetAttribute("propname", "Flags");
                    // The new node follows the same layout as the existing custom values: a Flags
                    // AcSmProp (vt 3) and a string Value AcSmProp (vt 8).
                    flagsProp.SetAttribute("vt", "3");
                    flagsProp.InnerText = "1";
                    newCustomProp.AppendChild(flagsProp);

                    // Add Value property
                    XmlElement valueProp = xmlDoc.CreateElement("AcSmProp");
                    valueProp.SetAttribute("propname", "Value");
                    valueProp.SetAttribute("vt", "8");
                    valueProp.InnerText = propertyValue;
                    newCustomProp.AppendChild(valueProp);

                    subsetNode.AppendChild(newCustomProp);
                }
                else
                {
                    // Update existing custom property value
                    XmlNode valueNode = existingCustomProp.SelectSingleNode("./AcSmProp[@propname='Value']");
                    // An existing property with no Value child is left unchanged.
                    if (valueNode != null)
                    {
                        valueNode.InnerText = propertyValue;
                    }
                }

            }
            catch (Exception ex)
            {
                ClsLogError.TrackAutoChart("clsShowSubsetProperties->ImportCustomProperty(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace);
            }
        }

        #region Fields

        private Dictionary<string, string> StandardSubsetProperties = new Dictionary<string, string>
        {
            {"Name", "Subset Name" },
            {"Desc", "Description" },
            {"DwfType", "Publish Sheets in Subset" },
            {"PromptForTemplate", "Prompt for Template" }
        };

        System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #endregion

        #region Constructor

        public clsShowSubsetProperties() { }

        #endregion
    }
