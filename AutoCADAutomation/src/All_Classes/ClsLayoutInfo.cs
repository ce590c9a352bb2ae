/*
 * Carries one sheet's layout-rename record: sheet id and title, the old and new layout name, the
 * drawing location, a renamed flag and an error text. Each property is a plain get/set over a
 * private field. The Category and Description attributes from System.ComponentModel are what a
 * PropertyGrid-style display uses to group and label the properties.
 */
using System.ComponentModel;

namespace AutoCADAutomation.All_Classes
{
    class ClsLayoutInfo
    {
        /// <summary>
        /// String fields start empty, so a record read before it is filled gives empty strings
        /// rather than null; assigning null through a setter does store null.
        /// </summary>
        private string strSheetId = string.Empty;
        private string strSheetName = string.Empty;
        private string strOldLayoutNameLst = string.Empty;
        private string strNewLayoutNameLst = string.Empty;
        private string strDwgLocationLst = string.Empty;
        /// <summary>
        /// Stays false until RenameStatus is set, so a new record counts as not renamed.
        /// </summary>
        private bool bLayoutRenamed = false;
        private string strLytChangeErrorDesc = string.Empty;

        [CategoryAttribute("Variable"), DescriptionAttribute("RenamedStatus")]
        public bool RenameStatus
        {
            get
            {
                return bLayoutRenamed;
            }
            set
            {
                bLayoutRenamed = value;
            }
        }


        [CategoryAttribute("Variable"), DescriptionAttribute("SheetID")]
        public string SheetID
        {
            get
            {
                return strSheetId;
            }
            set
            {
                strSheetId = value;
            }

        }


        /// <summary>
        /// SheetTitle reads and writes strSheetName; its description text is SheetNoName, which is
        /// what a property grid shows.
        /// </summary>
        [CategoryAttribute("Variable"), DescriptionAttribute("SheetNoName")]
        public string SheetTitle
        {
            get
            {
                return strSheetName;
            }
            set
            {
                strSheetName = value;
            }

        }


        [CategoryAttribute("Variable"), DescriptionAttribute("OldLayoutName")]
        public string strOldLytName
        {
            get
            {
                return strOldLayoutNameLst;
            }
            set
            {
                strOldLayoutNameLst = value;
            }
        }


        [CategoryAttribute("Variable"), DescriptionAttribute("NewLayoutName")]
        public string strNewLytName
        {
            get
            {
                return strNewLayoutNameLst;
            }
            set
            {
                strNewLayoutNameLst = value;
            }
        }

        [CategoryAttribute("Variable"), DescriptionAttribute("DrawingLocation")]
        public string strDrawingLocation
        {
            get
            {
                return strDwgLocationLst;
            }
            set
            {
                strDwgLocationLst = value;
            }
        }

        [CategoryAttribute("Variable"), DescriptionAttribute("ErrorDescOnRenaming")]
        public string strLytRnmErrorDesc
        {
            get
            {
                return strLytChangeErrorDesc;
            }
            set
            {
                strLytChangeErrorDesc = value;
            }
        }
    }
}
