using System;
using System.Data;

namespace AutoCADAutomation.All_Classes
{
    /// <summary>
    /// Provides helper methods for building sheet set datasets engine does not depend on UI.
    /// </summary>
    internal static class SheetsetHelper
    {
        /// <summary>
        /// Adds a Main / Relative / Environment / Special group of rows to a DataTable
        /// using a reusable, loop-driven structure.  
        /// </summary>
        /// <param name="dt">Target DataTable</param>
        /// <param name="mainName">Name of the main property</param>
        /// <param name="mainValue">Value of the main property</param>
        /// <param name="relativeLabel">Display label for relative location row</param>
        /// <param name="relativeValue">Value of the relative location</param>
        /// <param name="environLabel">Display label for environment location row</param>
        /// <param name="environValue">Environment location value</param>
        /// <param name="specialLabel">Display label for special location row</param>
        /// <param name="specialValue">Special location value</param>
        public static void AddSectionWithPaths(DataTable dt, string mainName, string mainValue, string relativeLabel, string relativeValue, string environLabel, string environValue, string specialLabel, string specialValue)
        {
            // Adds four rows in fixed order: main, relative, environment, special.
            AddRow(dt, mainName, mainValue);
            AddRow(dt, relativeLabel, relativeValue);
            AddRow(dt, environLabel, environValue);
            AddRow(dt, specialLabel, specialValue);
        }

        /// <summary>
        /// Adds a single row to a DataTable.
        /// Keeps logic small enough for BuildAsheetSet to call easily.
        /// </summary>
        /// <param name="dt">Target DataTable</param>
        /// <param name="name">Property name</param>
        /// <param name="value">Property value</param>
        private static void AddRow(DataTable dt, string name, string value)
        {
            // The table needs at least three columns: name, value and a text import flag.
            DataRow dr = dt.NewRow();
            dr[0] = name;
            dr[1] = value ?? ""; // Prevent NullReference if value comes as null
            // Stored as the text "False", not a boolean.
            dr[2] = "False";     // Default import status
            dt.Rows.Add(dr);
        }
    }
}
