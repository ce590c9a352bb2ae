/*
 * Derives a layout name and a drawing file name from a sheet number and title, as four
 * SSMPropEditor flags choose.
 */
using System;

namespace AutoCADAutomation.All_Classes
{
    internal class RenameRuleService
    {
        /// <summary>
        /// Applies layout and file renaming logic based on user prefix setting.
        /// </summary>
        public static void ApplyRenameRules( ref string sheetNumber, ref string sheetTitle, ref string layout, ref string fileName)
        {
            //Layout Name Rule
            if (SSMPropEditor.bchkLSheetTitle && !SSMPropEditor.bchkLPrefixwithSheetnumber)
            {
                // Only the title flag sets layout; with it off, layout comes back as passed in,
                // and a null title gives null.
                layout = sheetTitle?.Trim();
            }
            else if (SSMPropEditor.bchkLSheetTitle && SSMPropEditor.bchkLPrefixwithSheetnumber)
            {
                // Number A-101 and title Plan give A-101 Plan; a blank number gives just the
                // trimmed title.
                if (!string.IsNullOrWhiteSpace(sheetNumber))
                    layout = (sheetNumber + " " + sheetTitle).Trim();
                else
                    layout = sheetTitle?.Trim(); // fallback when sheet number is missing
            }

            //File Name Rule
            if (SSMPropEditor.bchkDSheetTitle && !SSMPropEditor.bchkDPrefixwithSheetnumber)
            {
                // The title is not trimmed here, and a null title yields just .dwg.
                fileName = sheetTitle + ".dwg";
            }
            else if (SSMPropEditor.bchkDSheetTitle && SSMPropEditor.bchkDPrefixwithSheetnumber)
            {
                if (!string.IsNullOrWhiteSpace(sheetNumber))
                    fileName = sheetNumber + " " + sheetTitle + ".dwg";
                else
                    fileName = sheetTitle + ".dwg"; // fallback
            }
        }
    }
}
