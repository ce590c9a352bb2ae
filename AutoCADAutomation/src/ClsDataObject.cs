/*
 * Holds one shared set of sheet-indexing options in static fields, so every part of the program
 * that reads or writes these properties sees the same values for the life of the process. Each
 * property passes straight through to its backing field, with no checks or side effects, and
 * nothing here resets the values between uses.
 */
namespace AutoCADAutomation
{
    public class ClsDataObject
    {
        

        /// <summary>
        /// By default SelectedSheet is the only one of the three sheet flags that is true; each
        /// setter stores its flag on its own, so any combination can be set, including all true or
        /// all false.
        /// </summary>
        private static bool bSheetIndexingAllSheet = false;
        private static bool bSheetIndexingSelectedSheet = true;
        private static bool bSheetIndexingNoPublish = false;
        /// <summary>
        /// Stays false until something sets OKClick; because it is static, a true value left from
        /// an earlier use remains until it is cleared.
        /// </summary>
        private static bool bOK = false;
        private static string strSheetIndexingPrefix=string.Empty;
        private static string strSheetIndexingSuffix=string.Empty;        
        private static string strSelectedProperty=string.Empty;
        /// <summary>
        /// Increment, StartNumber and padding accept any int, including zero or negative values,
        /// since the setters store the value as given.
        /// </summary>
        private static int iSheetIndexingIncrement = 1;
        private static int iSheetIndexingStartNumber = 1;
        private static int ipadding = 0;

        
        public static string Prefix
        {
            get { return strSheetIndexingPrefix; }
            set { strSheetIndexingPrefix = value; }
        }

        public static string Suffix
        {
            get { return strSheetIndexingSuffix; }
            set { strSheetIndexingSuffix = value; }
        }


        public static string SelectedProperty
        {
            get { return strSelectedProperty; }
            set { strSelectedProperty = value; }
        }

        public static int StartNumber
        {
            get { return iSheetIndexingStartNumber; }
            set { iSheetIndexingStartNumber = value; }
        }

        public static int Increment
        {
            get { return iSheetIndexingIncrement; }
            set { iSheetIndexingIncrement = value; }
        }

        public static int padding
        {
            get { return ipadding; }
            set { ipadding = value; }
        }

        public static bool AllSheet
        {
            get { return bSheetIndexingAllSheet; }
            set { bSheetIndexingAllSheet = value; }
        }

        public static bool SelectedSheet
        {
            get { return bSheetIndexingSelectedSheet; }
            set { bSheetIndexingSelectedSheet = value; }
        }

        public static bool NoPublish
        {
            get { return bSheetIndexingNoPublish; }
            set { bSheetIndexingNoPublish = value; }
        }

        public static bool OKClick
        {
            get { return bOK; }
            set { bOK = value; }
        }

    }    
}
