using System;
using System.Data;
using System.Xml;
using AutoCADAutomation;
using AutoCADAutomation.All_Classes;

namespace AutoCADAutomation.All_Classes
{
    class PropertyIfValueExists
    {
        #region METHODS

        /// <summary>
        /// Checks if a property exists and has a valid value in XML generation.
        /// </summary>
        public static bool AddXmlPropertyIfValueExists(SSMPropEditor editor,XmlDocument doc, XmlNode parentNode, DataTable dtTemp, string propertyResourceKey, string xmlPropName, int gridColumnIndex)
        {
            // Quotes are doubled because DataTable.Select filter strings use single-quoted
            // literals. Example: O'Neil becomes 'O''Neil'.
            string filterExpr = SSMPropEditor.m_ResourceManager.GetString("PropertyStr").Replace("'", "''") + " = " + "'" + SSMPropEditor.m_ResourceManager.GetString(propertyResourceKey).Replace("'", "''") + "'";

            DataRow[] dr = dtTemp.Select(filterExpr);
            // Only the first match's second column counts; blank values, or a property the node
            // already has, add nothing and return false.
            if (dr.Length > 0 && !string.IsNullOrWhiteSpace(dr[0][1].ToString()) && parentNode.SelectSingleNode("AcSmProp[@propname='" + xmlPropName + "']") == null)
            {
                string propValue = dr[0][1].ToString();

                XmlElement element = doc.CreateElement("AcSmProp");
                element.SetAttribute("propname", xmlPropName);
                // The vt attribute is set to 8 on every property written here.
                element.SetAttribute("vt", "8");


                XmlText text = doc.CreateTextNode(editor.EncodingNonBreakingSpace(propValue, "Grid1", gridColumnIndex));

                parentNode.AppendChild(element);
                element.AppendChild(text);

                return true;
            }

            return false;
        }
        #endregion METHODS
    }
}
