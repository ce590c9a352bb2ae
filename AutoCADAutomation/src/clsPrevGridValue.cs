/*
 * Holds one row of sheet data as plain read/write properties: paths, file name, layout, sheet and
 * revision fields, a publish value and an edit flag. Each property wraps one private backing
 * field, and its getter and setter do nothing else. There is no validation, change notification or
 * cross-field logic, so callers can set the properties in any order. The System.ComponentModel
 * Category and Description attributes are what a Windows Forms PropertyGrid reads to group
 * properties and show help text.
 */
using System.Windows.Forms;
using System.ComponentModel;



namespace AutoCADAutomation
{
    /// <summary>
    /// Internal, so only code in this assembly can create it. With no explicit constructor, a new
    /// instance starts with every text field empty, the int at 0 and the flag false.
    /// </summary>
    internal class clsPrevGridValue
    {
        /// <summary>
        /// Text fields start as string.Empty rather than null, so a fresh instance can be read and
        /// concatenated without null checks. A setter can still store null, because no setter
        /// checks its value.
        /// </summary>
        string strExpectedPath = string.Empty;
        string strFoundPath = string.Empty;
        string strRelativePath = string.Empty;
        string strFullPath = string.Empty;
        string strUNCPath = string.Empty;
        string strLocalPath = string.Empty;
        string strSpecialPath = string.Empty;
        string strEnvironPath = string.Empty;
        string strFileName = string.Empty;
        string strLayout = string.Empty;
        string strSheetNumber = string.Empty;
        string strSheetTitle = string.Empty;
        string strDescription = string.Empty;
        string strRevisionNo = string.Empty;
        string strRevisionDate = string.Empty;
        string strPurpose = string.Empty;
        string strCategory = string.Empty;
        /// <summary>
        /// Typed as int rather than bool, so it can hold any integer. Nothing in this class
        /// restricts it to 0 or 1.
        /// </summary>
        int iIncludeForPublish = 0;
        bool bEditExpectedPath = false;

        //Variable
        [Category("Variable")]
        [Description("Purpose")]
        public string Purpose
        {
            get { return strPurpose; }
            set { strPurpose = value; }
        }

        /// <summary>
        /// Every property except EditExpectedPath carries the "Variable" category, so a categorized
        /// grid lists them together. Each Description only repeats its property's name.
        /// </summary>
        [Category("Variable")]
        [Description("Category")]
        public string Category
        {
            get { return strCategory; }
            set { strCategory = value; }
        }

        [Category("Variable")]
        [Description("RevisionNo")]
        public string RevisionNo
        {
            get { return strRevisionNo; }
            set { strRevisionNo = value; }
        }

        [Category("Variable")]
        [Description("RevisionDate")]
        public string RevisionDate
        {
            get { return strRevisionDate; }
            set { strRevisionDate = value; }
        }

        [Category("Variable")]
        [Description("IncludeForPublish")]
        public int IncludeForPublish
        {
            get { return iIncludeForPublish; }
            set { iIncludeForPublish = value; }
        }

        [Category("Variable")]
        [Description("Description")]
        public string Description
        {
            get { return strDescription; }
            set { strDescription = value; }
        }

        /// <summary>
        /// ExpectedPath and FoundPath are independent fields. Setting one never changes the other,
        /// and nothing here compares them.
        /// </summary>
        [Category("Variable")]
        [Description("ExpectedPath")]
        public string ExpectedPath
        {
            get { return strExpectedPath; }
            set { strExpectedPath = value; }
        }
        
        [Category("Variable")]
        [Description("FoundPath")]
        public string FoundPath
        {
            get { return strFoundPath; }
            set { strFoundPath = value; }
        }

        [Category("Variable")]
        [Description("RelativePath")]
        public string RelativePath
        {
            get { return strRelativePath; }
            set { strRelativePath = value; }
        }

        [Category("Variable")]
        [Description("FullPath")]
        public string FullPath
        {
            get { return strFullPath; }
            set { strFullPath = value; }
        }

        [Category("Variable")]
        [Description("UNCPath")]
        public string UNCPath
        {
            get { return strUNCPath; }
            set { strUNCPath = value; }
        }

        [Category("Variable")]
        [Description("LocalPath")]
        public string LocalPath
        {
            get { return strLocalPath; }
            set { strLocalPath = value; }
        }

        [Category("Variable")]
        [Description("SpecialPath")]
        public string SpecialPath
        {
            get { return strSpecialPath; }
            set { strSpecialPath = value; }
        }

        [Category("Variable")]
        [Description("EnvironPath")]
        public string EnvironPath
        {
            get { return strEnvironPath; }
            set { strEnvironPath = value; }
        }

        [Category("Variable")]
        [Description("FileName")]
        public string FileName
        {
            get { return strFileName; }
            set { strFileName = value; }
        }

        [Category("Variable")]
        [Description("Layout")]
        public string Layout
        {
            get { return strLayout; }
            set { strLayout = value; }
        }

        [Category("Variable")]
        [Description("SheetNumber")]
        public string SheetNumber
        {
            get { return strSheetNumber; }
            set { strSheetNumber = value; }
        }

        [Category("Variable")]
        [Description("SheetTitle")]
        public string SheetTitle
        {
            get { return strSheetTitle; }
            set { strSheetTitle = value; }
        }

        //Checkbox

        [Category("Boolen")]
        [Description("EditExpectedPath")]
        public bool EditExpectedPath
        {
            // This is the only property in the "Boolen" category, named exactly as written. A
            // categorized grid therefore lists it apart from the "Variable" properties.
            get { return bEditExpectedPath; }
            set { bEditExpectedPath = value; }
        }
    }
}
