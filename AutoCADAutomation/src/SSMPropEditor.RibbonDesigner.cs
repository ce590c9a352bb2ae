/*
 * Holds the ribbon item fields and the process-wide static state for the SSMPropEditor ribbon
 * form, and resizes those ribbon items to suit the screen DPI. InitializeComponentDegn reads the
 * DPI from a Graphics object created on the form. It then sets FixedSize, and SymbolSize where a
 * button shows a symbol, for exactly two DPI settings: 96 and 120. The method reads every ribbon
 * field it sizes, so those fields must already hold items before it is called. All fields below
 * marked static belong to the type, not to a form instance, so every editor window in the process
 * reads and writes the same values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using System.Resources;
using System.Reflection;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using DevComponents.DotNetBar.Rendering;
using Xceed.Grid;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    { 
        #region InitializeComponentDegn
        /// <summary>
        /// Initializes the component defign
        /// </summary>
        private void InitializeComponentDegn()
        {
            ComponentResourceManager cmpResManager = new ComponentResourceManager(typeof(SSMPropEditor));
            SuperTooltipInfo superTooltipInfo1 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo2 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo3 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo4 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo5 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo6 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo7 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo8 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo9 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo10 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo11 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo12 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo13 = new SuperTooltipInfo();
            SuperTooltipInfo superTooltipInfo14 = new SuperTooltipInfo();


            float dpiX, dpiY;
            // The Graphics object created on this form reports the DPI of the display the form
            // draws on, and this method reads only its DpiX and DpiY values.
            Graphics graphics = this.CreateGraphics();
            dpiX = graphics.DpiX; dpiY = graphics.DpiY;
            
            // Both axes must equal 96 exactly for this branch to run. A display at 144 DPI matches
            // neither branch, so every item keeps the sizes it already had and TabGroupHeight is
            // left unchanged.
            if(dpiX == 96 && dpiY == 96)
            {
            // Item containers get a width of 0 here, with only the height set. Buttons get an
            // explicit width of 100, or 140, 195 or 95 for the wider and narrower buttons below.
            this.ribbonControlSSM.TabGroupHeight = 14;
            this.btnLogin.FixedSize = new System.Drawing.Size(100, 26);
            this.btnVaultLogout.FixedSize = new System.Drawing.Size(100, 26);
            this.btnVaultCheckOut.FixedSize = new System.Drawing.Size(100, 26);
            this.btnVaultCheckIn.FixedSize = new System.Drawing.Size(100, 26);
            this.itemContainer27.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer28.FixedSize = new System.Drawing.Size(0, 26);
            this.btnRefreshVault.FixedSize = new System.Drawing.Size(100, 26);
            this.itemContainer30.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer15.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer16.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer17.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer21.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer29.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer23.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer24.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer7.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer8.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer12.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer13.FixedSize = new System.Drawing.Size(0, 26);
            this.itemContainer31.FixedSize = new System.Drawing.Size(0, 26);
            this.btnCopyProperties.FixedSize = new System.Drawing.Size(100, 26);
            this.btnCopyProperties.SymbolSize = 15F;
            this.btnPasteProperties.FixedSize = new System.Drawing.Size(100, 26);
            this.btnPasteProperties.SymbolSize = 15F;
            this.btnSheetIndex.FixedSize = new System.Drawing.Size(100, 26);
            this.btnSheetIndex.SymbolSize = 15F;
            this.btnSheetCount.FixedSize = new System.Drawing.Size(140, 26);
            // This button is the one item in this branch that is both wider (195) and shorter (17)
            // than the standard 26-pixel row.
            this.btnPasteSelectedSheetcount.FixedSize = new System.Drawing.Size(195, 17);
            this.btnCheckAll.FixedSize = new System.Drawing.Size(95, 26);
            this.btnCheckAll.SymbolSize = 18f;
            // btnUnCheckAll is 19 high at 96 DPI but 21 high at 120 DPI, while btnCheckAll goes
            // from 26 to 21. The two check buttons therefore differ in height only in this branch.
            this.btnUnCheckAll.FixedSize = new System.Drawing.Size(95, 19);
            this.btnUnCheckAll.SymbolSize = 18f;
            this.BtnCancel.FixedSize = new System.Drawing.Size(0, 26);
            this.BtnCancel.SymbolSize = 15F;
            // btnApply is one pixel taller than the other 26-pixel rows at 96 DPI, and becomes 20
            // high at 120 DPI.
            this.btnApply.FixedSize = new System.Drawing.Size(0, 27);
            this.btnApply.SymbolSize = 15F;
            this.btnIncrementValue.FixedSize = new System.Drawing.Size(100, 26);
            this.btnIncrementValue.SymbolSize = 15F;
            this.btnLockUnLock.FixedSize = new System.Drawing.Size(100, 26);
            this.btnFind.FixedSize = new System.Drawing.Size(100, 26);
            this.btnFind.SymbolSize = 15F;
            }
            else if(dpiX == 120 && dpiY == 120)
            {
                // At 120 DPI the standard row height drops from 26 to 21. Symbol sizes drop from
                // 15 to 12, and from 18 to 13 for the check buttons, so the same items take fewer
                // logical pixels. itemContainer15, itemContainer8 and btnApply are set to 20
                // instead of 21, and TabGroupHeight stays at 14 as in the 96 DPI branch.
                this.ribbonControlSSM.TabGroupHeight = 14;
                this.btnLogin.FixedSize = new System.Drawing.Size(100, 21);
                this.btnVaultLogout.FixedSize = new System.Drawing.Size(100, 21);
                this.btnVaultCheckOut.FixedSize = new System.Drawing.Size(100, 21);
                this.btnVaultCheckIn.FixedSize = new System.Drawing.Size(100, 21);
                this.itemContainer27.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer28.FixedSize = new System.Drawing.Size(0, 21);
                this.btnRefreshVault.FixedSize = new System.Drawing.Size(100, 21);
                this.itemContainer30.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer15.FixedSize = new System.Drawing.Size(0, 20);
                this.itemContainer16.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer17.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer21.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer29.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer23.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer24.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer7.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer8.FixedSize = new System.Drawing.Size(0, 20);
                this.itemContainer12.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer13.FixedSize = new System.Drawing.Size(0, 21);
                this.itemContainer31.FixedSize = new System.Drawing.Size(0, 21);
                this.btnCopyProperties.FixedSize = new System.Drawing.Size(100, 21);
                this.btnCopyProperties.SymbolSize = 12f;
                this.btnPasteProperties.FixedSize = new System.Drawing.Size(100, 21);
                this.btnPasteProperties.SymbolSize = 12f;
                this.btnSheetIndex.FixedSize = new System.Drawing.Size(100, 21);
                this.btnSheetIndex.SymbolSize = 12F;
                this.btnSheetCount.FixedSize = new System.Drawing.Size(140, 21);
                // At this DPI the paste-sheet-count button is narrower (180) but taller (19) than
                // its 195 by 17 size at 96 DPI.
                this.btnPasteSelectedSheetcount.FixedSize = new System.Drawing.Size(180, 19);
                this.btnCheckAll.FixedSize = new System.Drawing.Size(95, 21);
                this.btnCheckAll.SymbolSize = 13f;
                this.btnUnCheckAll.FixedSize = new System.Drawing.Size(95, 21);
                this.btnUnCheckAll.SymbolSize = 13f;
                this.BtnCancel.FixedSize = new System.Drawing.Size(0, 21);
                this.BtnCancel.SymbolSize = 12f;
                this.btnApply.FixedSize = new System.Drawing.Size(0, 20);
                this.btnApply.SymbolSize = 12F;
                this.btnIncrementValue.FixedSize = new System.Drawing.Size(100, 21);
                this.btnIncrementValue.SymbolSize = 12f;
                this.btnLockUnLock.FixedSize = new System.Drawing.Size(100, 21);
                this.btnFind.FixedSize = new System.Drawing.Size(100, 21);
                this.btnFind.SymbolSize = 12f;
            }
        }
        

        #endregion

        #region Global variables
        /// <summary>
        /// Because this list is static, entries added by one editor window stay visible to every
        /// later window until code removes them.
        /// </summary>
        public static List<TreeTagItem> lstTreeNodeStatus = new List<TreeTagItem>();
        public static string strAcCoreLoc = string.Empty;
        public static bool bIsAcCoreConsoleExist = false;
        public static string strAcadLoc = string.Empty;
        public static int iSortFlag = 0;
        /// <summary>
        /// Unlike most members here, this handler is stored per form instance, as a settable
        /// property.
        /// </summary>
        public EventHandler sideNavActivateLicense_click { get; set; }
        /// <summary>
        /// An untyped ArrayList, so reading its items needs a cast to whatever type was stored.
        /// </summary>
        public static ArrayList SearchWordIndex = new ArrayList();
        public static bool bTABMovement = false;
        public static bool bSave = false;

        //Added for Xml option checkout 
        public static bool bCheckOutAllChecked = false;
        public static bool bIsPasteBtnClicked = false;

        public static bool bFileExisting = false;
        public static bool bchkLSheetTitle = false;
        public static bool bchkLPrefixwithSheetnumber = false;

        public static bool bchkDSheetTitle = false;
        public static bool bchkDPrefixwithSheetnumber = false;

        public static bool bShowSheetSetTreeTooltip = true;

        //Added for Sheet Set Cell Super-tooltip to display file name for long file paths
        private static Dictionary<DevComponents.AdvTree.Cell, string> cellTooltipCache = new Dictionary<DevComponents.AdvTree.Cell, string>();
        /// <summary>
        /// Both tooltip caches are keyed by the tree cell or node object itself, so a lookup only
        /// hits for the exact instance that was stored. Being static, the entries outlive the form
        /// that created them unless they are removed.
        /// </summary>
        private static Dictionary<DevComponents.AdvTree.Node, string> nodeTooltipCache = new Dictionary<DevComponents.AdvTree.Node, string>();

        public static string strBrowsedFiledPath = string.Empty;
        public static string strID = String.Empty;
        public static string strSelectedGrid = string.Empty;

        /// <summary>
        /// Seven slots, each starting at -1. The array is static, so values written by one window
        /// are seen by the next.
        /// </summary>
        private static int[] iGrdIndexes = new int[] { -1, -1, -1, -1, -1, -1, -1 };
        private static List<string> strSelectedLst = new List<string>();
        private static List<string> strSelectedCellNameLst = new List<string>();
        public static string currentSheetName = string.Empty;
        public static string PreviousSelection = string.Empty;

        //Added for getting Server list
        public static List<string> lstNonExistServerName = new List<string>();
        /// <summary>
        /// These server and path lists start empty and are shared process-wide, so any entries from
        /// an earlier run of the editor in the same process remain.
        /// </summary>
        public static List<string> lstPathsCheck = new List<string>();
        public static List<string> ServerList = new List<string>();
        //Code File Path Hashtable 
        public static Hashtable hsh = new Hashtable();

        /// <summary>
        /// The resource set named AutoCADAutomation.Localization is looked up in the executing
        /// assembly when a resource is first requested, not here. If that resource set is absent,
        /// requesting a string throws MissingManifestResourceException.
        /// </summary>
        public static ResourceManager m_ResourceManager = new ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());
        #endregion

        #region Private_Variables

        /// <summary>
        /// Despite the region name, the fields from here on are public and static, so any code in
        /// the process can read or reassign them.
        /// </summary>
        public static bool blnIsVault = false;
        public static string strLayoutUnderSheet = string.Empty;
        public static string strDstLocation = string.Empty;
        public static string strOldLytNameTemp = string.Empty;

        public static bool isChangedOrder = false;
        public static string strSeletedNodeName = string.Empty;
        public static string strParentNode = string.Empty;
        /// <summary>
        /// blnAsc and blnDesc are two separate flags, both false at start, so the code can hold a
        /// state where neither direction is set.
        /// </summary>
        public static bool blnAsc = false;
        public static bool blnDesc = false;

        public static string sheetSort_Order_Style = string.Empty;
        /// <summary>
        /// These three hold the literal strings "Title", "NumberAndTitle" and "DragAndDrop". They
        /// are static but not readonly, so code can overwrite them.
        /// </summary>
        public static string _Tiltle = "Title";
        public static string _NumberAndTitle = "NumberAndTitle";
        public static string _IsDragAndDrop = "DragAndDrop";

        //Current DSS file being used
        public static Autodesk.Connectivity.WebServices.File currentDSSFile = null;

        //Added for Find and Replace.
        public static ArrayList arlFindReplSelectedSheetIds = new ArrayList();

        //Current selected Find key
        internal static String strOldFindKey = String.Empty;

        //Current selected Find-Replace nodes
        public static DevComponents.AdvTree.NodeCollection nodeColSelectedFindRepl = new DevComponents.AdvTree.NodeCollection();

        #endregion Private_Variables

        #region DevComponents Ribbon
        /// <summary>
        /// InitializeComponentDegn sets TabGroupHeight on this control, so the control must exist
        /// before that method runs.
        /// </summary>
        private DevComponents.DotNetBar.RibbonControl ribbonControlSSM;

        private DevComponents.DotNetBar.ItemContainer itemContainer17;

        private DevComponents.DotNetBar.ItemContainer itemContainer23;

        private DevComponents.DotNetBar.ItemContainer itemContainer24;

        /// <summary>
        /// Both buttons get a FixedSize width of 0 at either DPI, so only their heights are fixed
        /// by InitializeComponentDegn.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem BtnCancel;
        private DevComponents.DotNetBar.ButtonItem btnApply;

        /// <summary>
        /// At either DPI, btnIncrementValue gets the standard 100-wide row size and a symbol size,
        /// while btnLockUnLock gets only the size.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem btnIncrementValue;
        private DevComponents.DotNetBar.ButtonItem btnLockUnLock;

        private DevComponents.DotNetBar.ItemContainer itemContainer7;
        private DevComponents.DotNetBar.ItemContainer itemContainer8;
        private DevComponents.DotNetBar.ItemContainer itemContainer12;

        private DevComponents.DotNetBar.ItemContainer itemContainer13;

        /// <summary>
        /// The copy and paste buttons share the same size and symbol size at each DPI, so a change
        /// to one should normally be made to both.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem btnCopyProperties;
        private DevComponents.DotNetBar.ButtonItem btnPasteProperties;

        private DevComponents.DotNetBar.ButtonItem btnSheetCount;

        /// <summary>
        /// btnSheetIndex follows the standard 100-wide row, while btnSheetCount is 140 wide at both
        /// DPI settings.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem btnSheetIndex;
        private DevComponents.DotNetBar.ButtonItem btnPasteSelectedSheetcount;
        private DevComponents.DotNetBar.ItemContainer itemContainer21;
        private DevComponents.DotNetBar.ItemContainer itemContainer15;
        private DevComponents.DotNetBar.ItemContainer itemContainer16;

        /// <summary>
        /// The four login and vault buttons, plus btnRefreshVault, all use a width of 100 and the
        /// branch's standard row height.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem btnLogin;

        private DevComponents.DotNetBar.ButtonItem btnVaultCheckIn;
        private DevComponents.DotNetBar.ButtonItem btnVaultCheckOut;
        private DevComponents.DotNetBar.ButtonItem btnVaultLogout;
        private DevComponents.DotNetBar.ButtonItem btnRefreshVault;
        /// <summary>
        /// These containers are among those given a width of 0 and only a fixed height by
        /// InitializeComponentDegn.
        /// </summary>
        private DevComponents.DotNetBar.ItemContainer itemContainer27;
        private DevComponents.DotNetBar.ItemContainer itemContainer28;
        private DevComponents.DotNetBar.ItemContainer itemContainer29;
        private DevComponents.DotNetBar.ItemContainer itemContainer30;
        private DevComponents.DotNetBar.ItemContainer itemContainer31;

        /// <summary>
        /// btnFind follows the same size and symbol-size pattern as the copy and paste buttons at
        /// both DPI settings.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem btnFind;

        /// <summary>
        /// These two buttons are 95 wide at both DPI settings, and have larger symbols than the
        /// other buttons: 18 at 96 DPI and 13 at 120 DPI.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem btnCheckAll;
        private DevComponents.DotNetBar.ButtonItem btnUnCheckAll;

        #endregion
    }
}
