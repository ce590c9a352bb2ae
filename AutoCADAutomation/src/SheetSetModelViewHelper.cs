using System;
using System.Text;
using System.Xml;
using Xceed.Grid;

namespace AutoCADAutomation
{
    /// <summary>
    /// Helpers for the SheetSet "Model View" project-file property. The value is
    /// kept as <c>AcSmFileReference</c> (variant type 13) children of the sheet
    /// set's <c>AcSmResources</c> block, one per semicolon-separated DWG name, each
    /// carrying an <c>AcSmProp propname="FileName"</c> child with the name text.
    /// </summary>
    internal static class SheetSetModelViewHelper
    {
        /// <summary>
        /// Replaces the sheet set's <c>AcSmResources</c> block's
        /// <c>AcSmFileReference</c> list with one entry per semicolon-separated
        /// name in <paramref name="modelViewValue"/> (empty value → removes all
        /// existing entries, leaving an empty <c>AcSmResources</c> block), creating
        /// the <c>AcSmSheetSet/AcSmResources</c> block itself if the source DWT's
        /// sheet set didn't have one. The <c>clsid</c> attribute on the new entries is
        /// taken from an existing <c>AcSmFileReference</c> entry under an
        /// <c>AcSmResources</c> block if one is present, otherwise from any
        /// <c>AcSmFileReference</c> entry inside the sheet set.
        /// </summary>
        public static void UpdateModelViewInXml(System.Xml.XmlDocument doc, string modelViewValue)
        {
            if (doc == null) return;

            // Only the node with propname 'SheetSet' is updated. Without it, the document is left
            // unchanged.
            XmlNode sheetSetNode = doc.SelectSingleNode("//AcSmSheetSet[@propname='SheetSet']");
            if (sheetSetNode == null) return;

            XmlNode resourcesNode = sheetSetNode.SelectSingleNode("AcSmResources");
            if (resourcesNode == null)
            {
                resourcesNode = doc.CreateElement("AcSmResources");
                sheetSetNode.AppendChild(resourcesNode);
            }

            // Resolved before the old entries are removed, so the clsid of an entry about to be
            // replaced can still be reused.
            string fileRefClsid = ResolveFileReferenceClsid(doc);

            XmlNodeList existingFileRefs = resourcesNode.SelectNodes("AcSmFileReference");
            if (existingFileRefs != null)
            {
                foreach (XmlNode existing in existingFileRefs)
                    resourcesNode.RemoveChild(existing);
            }

            if (string.IsNullOrWhiteSpace(modelViewValue)) return;

            // For example, " A.dwg; ;B.dwg" yields "A.dwg" and "B.dwg". The whitespace-only piece
            // survives the split but is dropped once trimmed.
            string[] names = modelViewValue.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string rawName in names)
            {
                string name = rawName.Trim();
                if (name == string.Empty) continue;

                XmlElement fileRef = doc.CreateElement("AcSmFileReference");
                if (!string.IsNullOrEmpty(fileRefClsid))
                    fileRef.SetAttribute("clsid", fileRefClsid);
                // A new ID ("g" plus 32 uppercase hex digits) is generated on every write, so IDs
                // never persist across saves.
                fileRef.SetAttribute("ID", "g" + System.Guid.NewGuid().ToString("N").ToUpper());
                fileRef.SetAttribute("vt", "13");

                XmlElement fileNameProp = doc.CreateElement("AcSmProp");
                fileNameProp.SetAttribute("propname", "FileName");
                fileNameProp.SetAttribute("vt", "8");
                fileNameProp.InnerText = name;
                fileRef.AppendChild(fileNameProp);

                resourcesNode.AppendChild(fileRef);
            }
        }

        private static string ResolveFileReferenceClsid(System.Xml.XmlDocument doc)
        {
            if (doc == null) return null;
            // A null result means the new entries are written without a clsid attribute.
            XmlNode existing = doc.SelectSingleNode("//AcSmResources/AcSmFileReference/@clsid");
            if (existing != null) return existing.Value;
            existing = doc.SelectSingleNode("//AcSmSheetSet//AcSmFileReference/@clsid");
            return existing == null ? null : existing.Value;
        }

        /// <summary>
        /// Reverses UpdateModelViewInXml. It joins trimmed FileName values with ";" in document
        /// order and skips blank ones. For example, "A.dwg" and "B.dwg" give "A.dwg;B.dwg".
        /// </summary>
        internal static string ReadModelViewFromXml(System.Xml.XmlDocument doc)
        {
            if (doc == null) return string.Empty;

            XmlNode sheetSetNode = doc.SelectSingleNode("//AcSmSheetSet[@propname='SheetSet']");
            if (sheetSetNode == null) return string.Empty;

            XmlNode resourcesNode = sheetSetNode.SelectSingleNode("AcSmResources");
            if (resourcesNode == null) return string.Empty;

            XmlNodeList fileRefs = resourcesNode.SelectNodes("AcSmFileReference");
            if (fileRefs == null || fileRefs.Count == 0) return string.Empty;

            System.Text.StringBuilder names = new System.Text.StringBuilder();
            foreach (XmlNode fileRef in fileRefs)
            {
                XmlNode fileNameProp = fileRef.SelectSingleNode("AcSmProp[@propname='FileName']");
                if (fileNameProp == null || string.IsNullOrWhiteSpace(fileNameProp.InnerText)) continue;
                if (names.Length > 0) names.Append(";");
                names.Append(fileNameProp.InnerText.Trim());
            }
            return names.ToString();
        }

        internal static void InjectModelViewIntoGrid(System.Xml.XmlDocument doc, GridControl gridSheetSetProp)
        {
            if (doc == null || gridSheetSetProp == null) return;
            // The model view is shown in row 3, cell 1. A grid with too few rows or cells is left
            // untouched.
            if (gridSheetSetProp.DataRows.Count <= 3 || gridSheetSetProp.DataRows[3].Cells.Count <= 1) return;
            string modelView = ReadModelViewFromXml(doc);
            gridSheetSetProp.DataRows[3].Cells[1].Value = modelView;
        }
    }
}
