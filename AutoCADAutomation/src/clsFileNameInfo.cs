/*
 * Describes one sheet's file reference: its id, number and title, then a file name and six kinds
 * of path, each kept twice, once as the original value and once as the current one. The class only
 * stores values. No property compares, copies or derives anything, so filling the original side,
 * editing the current side and setting PathChanged are all left to the caller. The Category and
 * Description attributes group every property under one heading for System.ComponentModel
 * consumers such as a PropertyGrid.
 */
using System.ComponentModel;

namespace AutoCADAutomation
{
    class clsFileNameInfo
    {
        /// <summary>
        /// The string fields start as string.Empty, so unset values read back as empty strings, not
        /// null.
        /// </summary>
        private string strSheetId = string.Empty;
        private string strSheetNo = string.Empty;
        private string strSheetTitle = string.Empty;
        /// <summary>
        /// Original and current members are paired by kind: file name, relative, full, UNC,
        /// special, environ and local. The current value does not start as a copy of the original;
        /// both sides begin empty.
        /// </summary>
        private string strOrginalFileName=string.Empty;
        private string strCurrentFileName=string.Empty;
        private string strOrginalRelativePath=string.Empty;
        private string strCurrentRelativePath=string.Empty;
        private string strOrginalFullPath=string.Empty;
        private string strCurrentFullPath=string.Empty;
        private string strOrginalUNCPath=string.Empty;
        private string strCurrentUNCPath=string.Empty;
        /// <summary>
        /// Left without an initializer, so it defaults to false. It is a stored flag, not a
        /// computed one, and assigning any Current property leaves it unchanged.
        /// </summary>
        private bool bPathChanged;
        private string strOrginalSpecialPath = string.Empty;
        private string strCurrentSpecialPath = string.Empty;
        private string strOrginalEnvironPath = string.Empty;
        private string strCurrentEnvironPath = string.Empty;
        private string strOrginalLocalPath = string.Empty;
        private string strCurrentLocalPath = string.Empty;
        
        /// <summary>
        /// SheetTitle, SheetNo and SheetID have no original and current split, so each holds only
        /// one value per sheet.
        /// </summary>
        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("SheetTitle")]
        public string SheetTitle
        {
            get { return strSheetTitle; }
            set { strSheetTitle = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("SheetNo")]
        public string SheetNo
        {
            get { return strSheetNo; }
            set { strSheetNo = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Sheet tag id")]
        public string SheetID
        {
            get { return strSheetId; }
            set { strSheetId = value; }
        }

        /// <summary>
        /// Code that changes a Current path must also set PathChanged itself. The getter only
        /// returns the stored flag, so a reader cannot tell from it whether the two sides still
        /// differ.
        /// </summary>
        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Path value changed check")]
        public bool PathChanged
        {
            get { return bPathChanged; }
            set { bPathChanged = value; }
        }

        /// <summary>
        /// This property is declared as OrignalFileName, while the path properties begin with
        /// Orginal, so code that looks properties up by name must use each name exactly as
        /// declared.
        /// </summary>
        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Orignal filename vale of the DST file")]
        public string OrignalFileName
        {
            get { return strOrginalFileName; }
            set { strOrginalFileName = value; }
        }


        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Current filename vale of the DST file")]
        public string CurrentFileName
        {
            get { return strCurrentFileName; }
            set { strCurrentFileName = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Orignal Relative path")]
        public string OrginalRelativePath
        {
            get { return strOrginalRelativePath; }
            set { strOrginalRelativePath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Current  Relative path")]
        public string CurrentRelativePath
        {
            get { return strCurrentRelativePath; }
            set { strCurrentRelativePath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Orignal Full path")]
        public string OrginalFullPath
        {
            get { return strOrginalFullPath; }
            set { strOrginalFullPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Current Full path")]
        public string CurrentFullPath
        {
            get { return strCurrentFullPath; }
            set { strCurrentFullPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Orignal UNC path")]
        public string OrginalUNCPath 
        {
            get { return strOrginalUNCPath; }
            set { strOrginalUNCPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Current UNC path")]
        public string CurrentUNCPath 
        {
            get { return strCurrentUNCPath; }
            set { strCurrentUNCPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Orignal Special path")]
        public string OrginalSpecialPath
        {
            get { return strOrginalSpecialPath; }
            set { strOrginalSpecialPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Current Special path")]
        public string CurrentSpecialPath
        {
            get { return strCurrentSpecialPath; }
            set { strCurrentSpecialPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Orignal Environ path")]
        public string OrginalEnvironPath
        {
            get { return strOrginalEnvironPath; }
            set { strOrginalEnvironPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Current Environ path")]
        public string CurrentEnvironPath
        {
            get { return strCurrentEnvironPath; }
            set { strCurrentEnvironPath = value; }
        }

        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Orignal Local path")]
        public string OrginalLocalPath
        {
            get { return strOrginalLocalPath; }
            set { strOrginalLocalPath = value; }
        }

        /// <summary>
        /// As with the other pairs, nothing links the local form to the relative, full, UNC,
        /// special or environ forms, so the six current paths can disagree unless the caller keeps
        /// them in step.
        /// </summary>
        [System.ComponentModel.Category("Variable")]
        [System.ComponentModel.Description("Current Local path")]
        public string CurrentLocalPath
        {
            get { return strCurrentLocalPath; }
            set { strCurrentLocalPath = value; }
        }
    }
}
