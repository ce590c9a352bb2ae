/*
 * Carries eight path strings and a file name for one entry as a plain property bag, with no logic
 * linking its fields. Every property has the same Category and its own Description.
 * System.ComponentModel consumers such as a PropertyGrid read these attributes to group all the
 * properties under one heading and to show the text as help.
 */
using System.ComponentModel;
namespace AutoCADAutomation
{
    class clsCurrentGridValue
    {
        /// <summary>
        /// Each field starts as string.Empty, so a getter returns an empty string rather than null
        /// until it is set; the setters accept any value, null included, without checks.
        /// </summary>
        private string strExpectedPath = string.Empty;
        private string strFoundPath = string.Empty;
        private string strRelativePath = string.Empty;
        private string strFullPath = string.Empty;
        private string strUNCPath = string.Empty;
        private string strLocalPath = string.Empty;        
        private string strSpecialPath = string.Empty;
        private string strEnvironPath = string.Empty;
        private string strFileName = string.Empty;

        /// <summary>
        /// The Description text here repeats the property name, so a grid shows only that name as
        /// help for this entry, as it does for every property in this class.
        /// </summary>
        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("ExpectedPath")]
        public string ExpectedPath
        {
            get { return strExpectedPath; }
            set { strExpectedPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("FoundPath")]
        public string FoundPath
        {
            get { return strFoundPath; }
            set { strFoundPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("RelativePath")]
        public string RelativePath
        {
            get { return strRelativePath; }
            set { strRelativePath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("FullPath")]
        public string FullPath
        {
            get { return strFullPath; }
            set { strFullPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("UNCPath")]
        public string UNCPath
        {
            get { return strUNCPath; }
            set { strUNCPath = value; }
        }      

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("LocalPath")]
        public string LocalPath
        {
            get { return strLocalPath; }
            set { strLocalPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("SpecialPath")]
        public string SpecialPath
        {
            get { return strSpecialPath; }
            set { strSpecialPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("EnvironPath")]
        public string EnvironPath
        {
            get { return strEnvironPath; }
            set { strEnvironPath = value; }
        }

        /// <summary>
        /// FileName is kept apart from the path fields; nothing here derives it from them or keeps
        /// it consistent with them.
        /// </summary>
        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("FileName")]
        public string FileName
        {
            get { return strFileName; }
            set { strFileName = value; }
        }

    }
}
