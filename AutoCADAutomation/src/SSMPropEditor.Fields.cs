/*
 * Declares the state of a form that edits sheet set, subset and sheet properties, and builds that
 * form in its constructor. Field initializers run before the constructor body, so every field here
 * with an initializer (the Vault tree, the tooltip timer, most helper forms, the collections)
 * exists before InitializeComponent is called. Fields without an initializer stay null, zero or
 * false until some piece of the form assigns them. The constructor builds the designer controls,
 * then a second set of controls, then the helpers reached through fields. Only after that does it
 * wire the tooltip timer and apply the saved preview setting, the language step and the Vault
 * state, in that order. Every other piece of the form reads and writes the shared fields declared
 * here, so a field must mean the same thing in all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using AutoCADAutomation.All_Classes;

namespace AutoCADAutomation
{
    /// <summary>
    /// The main form's declarations that no other piece holds: the designer controls that
    /// InitializeComponent creates, the controls made at run time, the state the pieces share,
    /// the helper forms and classes they call through fields, and the constructor.
    /// </summary>
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region Constructor

        /// <summary>
        /// Order matters here: controls come first, then helpers, then the handlers and settings
        /// calls that read them.
        /// </summary>
        public SSMPropEditor()
        {
            // Creates and lays out the designer controls declared below, so anything that touches
            // them must come after this call.
            InitializeComponent();
            // Runs only after the designer controls exist, so it can build on them.
            InitializeComponentDegn();

            // The helper dialogs and classes the pieces call through fields declared elsewhere.
            frmSettings = new frmSettings();
            // frmSettings, created just before these, must exist before the preview-pane call
            // further down. That call reads frmSettings.bViewDrawingPreview and would throw a
            // NullReferenceException if the field were still null.
            frmApplyAlert = new frmApplyAlert();
            // Both are created once per form, so whatever state they keep lives as long as this
            // window.
            clsIncrementValue = new clsIncrementValue();
            clsCopyAndPasteProperties = new clsCopyAndPasteProperties();

            // The hover timer of the sheet tooltip (advTree1_MouseMove starts it).
            tooltipTimer.Tick += new EventHandler(TooltipTimer_Tick);

            // The drawing preview pane starts as the saved setting says.
            ApplyPreviewPaneVisibility(frmSettings.bViewDrawingPreview);

            // Texts, licence check and window title, then the Vault ribbon group.
            OtherLanguageSelected();
            // Called last, so nothing it sets on the Vault ribbon group is changed by the earlier
            // constructor steps.
            EnableVaultSettings();
        }

        #endregion Constructor

        #region Designer controls

        /// <summary>
        /// Stays null unless InitializeComponent assigns a container to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.ButtonItem btnExportSubsetDataToText;
        private DevComponents.DotNetBar.ButtonItem btnExportSubsetDataToExcel;
        private DevComponents.DotNetBar.ButtonItem btnImportSubsetDataFromText;
        private DevComponents.DotNetBar.ButtonItem btnImportSubsetDataFromExcel;
        /// <summary>
        /// One dialog instance serves every open, and properties such as Filter and FileName carry
        /// over from one showing to the next.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column11;
        private DevComponents.DotNetBar.ContextMenuBar contextMenuBar2;
        private System.Windows.Forms.ContextMenuStrip conMenuTree;
        private System.Windows.Forms.ToolStripMenuItem openSheetSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideAllSheetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAllSheetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllSheetsInThisSubsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortBySheetTitleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortBySheetNumberAndTitleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeSheetToolStripMenuItem;
        /// <summary>
        /// Kept on the form like openFileDialog1, so settings made for one save stay until they are
        /// changed.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanel1;
        private DevComponents.DotNetBar.RibbonBar ribValut;
        private DevComponents.DotNetBar.ItemContainer itemContainer20;
        private DevComponents.DotNetBar.LabelItem lblSelectedVaultFileStatus;
        private DevComponents.DotNetBar.ItemContainer itemContainer25;
        private DevComponents.DotNetBar.LabelItem lblSelectedVaultFileStatusValue;
        private DevComponents.DotNetBar.ItemContainer itemContainer26;
        private DevComponents.DotNetBar.CheckBoxItem chkKeepCheckOut;
        private DevComponents.DotNetBar.RibbonBar rbnClipboard;
        private DevComponents.DotNetBar.ItemContainer itemContainer19;
        private DevComponents.DotNetBar.ItemContainer itemContainer18;
        private DevComponents.DotNetBar.ItemContainer itemContainer14;
        private DevComponents.DotNetBar.ItemContainer itemContainer22;
        private DevComponents.DotNetBar.CheckBoxItem chkSheetswithNoPublish;
        private DevComponents.DotNetBar.ItemContainer itemContainer33;
        private DevComponents.DotNetBar.ButtonItem btnPastedate;
        private DevComponents.DotNetBar.RibbonBar rbnEditSheetSet;
        private DevComponents.DotNetBar.ItemContainer itemContainerApplyCancel;
        private DevComponents.DotNetBar.ItemContainer itemContainer32;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ItemContainer itemContainerIncrUnlock;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanel3;
        private DevComponents.DotNetBar.RibbonBar ribBarImport;
        private DevComponents.DotNetBar.ItemContainer itemContainer10;
        private DevComponents.DotNetBar.ItemContainer itemContainer11;
        private DevComponents.DotNetBar.ItemContainer itemContainerSubsetImport;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanel2;
        private DevComponents.DotNetBar.RibbonBar rbnExport;
        private DevComponents.DotNetBar.ItemContainer itemContainer5;
        private DevComponents.DotNetBar.ItemContainer itemContainer6;
        private DevComponents.DotNetBar.ItemContainer itemContainerSubsetExport;
        private DevComponents.DotNetBar.ItemContainer itemContainer9;
        private DevComponents.DotNetBar.Office2007StartButton office2007StartButton1;
        private DevComponents.DotNetBar.RibbonTabItem rbnHome;
        private DevComponents.DotNetBar.RibbonTabItem rbnTabExport;
        private DevComponents.DotNetBar.RibbonTabItem ribTabImport;
        private DevComponents.DotNetBar.ButtonItem btnStyle;
        private DevComponents.DotNetBar.ButtonItem buttonStyleMetro;
        private DevComponents.DotNetBar.Command themeCommand;
        private DevComponents.DotNetBar.ButtonItem buttonStyleOffice2010Black;
        private DevComponents.DotNetBar.ButtonItem buttonStyleOffice2010Blue;
        private DevComponents.DotNetBar.ButtonItem buttonStyleOffice2010Silver;
        private DevComponents.DotNetBar.ButtonItem buttonWindows7;
        private DevComponents.DotNetBar.ButtonItem btnStyle2007Black;
        private DevComponents.DotNetBar.ButtonItem btnStyle2007Blue;
        private DevComponents.DotNetBar.ButtonItem btnStyle2007Silver;
        private DevComponents.DotNetBar.ButtonItem btnStyle2012Light;
        private DevComponents.DotNetBar.ColorPickerDropDown colorPickerCustom;
        private DevComponents.DotNetBar.ButtonItem btnOpenQAT;
        private DevComponents.DotNetBar.ButtonItem btnApplyQAT;
        private DevComponents.DotNetBar.ButtonItem btnSaveQAT;
        private DevComponents.DotNetBar.ButtonItem btnHelp;
        private DevComponents.DotNetBar.ButtonItem btnJTBSSM;
        private DevComponents.DotNetBar.ButtonItem btnJTBSSMDoc;
        private DevComponents.DotNetBar.ButtonItem buttonCheckForUpdate;
        private DevComponents.DotNetBar.QatCustomizeItem qatCustomizeItem1;
        private System.Windows.Forms.ImageList imageList12;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private System.Windows.Forms.Panel previewPanel;
        private System.Windows.Forms.PictureBox picturePreview;
        private DevComponents.DotNetBar.Controls.GroupPanel grpRight;
        private DevComponents.DotNetBar.Controls.GroupPanel grpSheetCustomProperties;
        private Xceed.Grid.VisualGridElementStyle dataRowStyle1;
        private System.Windows.Forms.Panel WindowsPanelSheetCustom;
        private System.Windows.Forms.Label lblSheetCustomProperties;
        private DevComponents.DotNetBar.Controls.GroupPanel grpSheetProperties;
        private System.Windows.Forms.Panel WindowsPanelSheetProp;
        private System.Windows.Forms.Label lblSheetProperties;
        private DevComponents.DotNetBar.Controls.GroupPanel grpSubsetProperties;
        private Xceed.Grid.DataRow dataRowSubsetTemplate;
        private Xceed.Grid.ColumnManagerRow columnManagerRowSubset;
        private System.Windows.Forms.Label lblSubsetProperties;
        private System.Windows.Forms.Panel panelSheetSetProp;
        private DevComponents.DotNetBar.ExpandablePanel expPanelSheetSetCustomProp;
        private Xceed.Grid.DataRow dataRow6;
        private Xceed.Grid.ColumnManagerRow columnManagerRow8;
        private DevComponents.DotNetBar.ExpandablePanel expPanelSheetCreation;
        private Xceed.Grid.DataRow dataRow5;
        private Xceed.Grid.ColumnManagerRow columnManagerRow7;
        private DevComponents.DotNetBar.ExpandablePanel expPanelSheetCustomProp;
        private Xceed.Grid.DataRow dataRow4;
        private Xceed.Grid.ColumnManagerRow columnManagerRow6;
        private DevComponents.DotNetBar.ExpandablePanel expPanelProjectControl;
        private Xceed.Grid.DataRow dataRow3;
        private Xceed.Grid.ColumnManagerRow columnManagerRow5;
        private DevComponents.DotNetBar.ExpandablePanel expPanelSheetSet;
        private Xceed.Grid.DataRow dataRow1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow3;
        private System.Windows.Forms.Panel WindowsPanelSheetSetProp;
        private System.Windows.Forms.Label lblSheetSetProperties;
        private DevComponents.DotNetBar.Controls.GroupPanel grpFillGridAndTree;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        private DevComponents.DotNetBar.SuperTooltip superTooltipSSM2;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.LabelItem labelStatus;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem18;
        private Xceed.Grid.DataRow dataRow2;
        private Xceed.Grid.GroupByRow groupByRow4;
        private Xceed.Grid.ColumnManagerRow columnManagerRow4;
        /// <summary>
        /// Also reused, so the last selected path remains set for the next showing.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private DevComponents.DotNetBar.StyleManager styleManager1;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private DevComponents.DotNetBar.SuperTooltip superTooltipSSM;
        private DevComponents.DotNetBar.Controls.SideNav sideNav1;
        private DevComponents.DotNetBar.Controls.SideNavPanel sideNavPanel1;
        private DevComponents.DotNetBar.ButtonX btnRecent9;
        private DevComponents.DotNetBar.ButtonX btnRecent8;
        private DevComponents.DotNetBar.ButtonX btnRecent7;
        private DevComponents.DotNetBar.ButtonX btnRecent6;
        private DevComponents.DotNetBar.ButtonX btnRecent5;
        private DevComponents.DotNetBar.ButtonX btnRecent4;
        private DevComponents.DotNetBar.ButtonX btnRecent3;
        private DevComponents.DotNetBar.ButtonX btnRecent2;
        private DevComponents.DotNetBar.ButtonX btnRecent1;
        private DevComponents.DotNetBar.Controls.SideNavItem sideNavOpenMenu;
        private DevComponents.DotNetBar.Controls.SideNavItem sideNavRecentSheetSets;
        private DevComponents.DotNetBar.Controls.SideNavItem sideNavCloseSheet;
        private DevComponents.DotNetBar.Controls.SideNavItem sideNavApplyMenu;
        private DevComponents.DotNetBar.Controls.SideNavItem sideNavSaveMenu;
        private DevComponents.DotNetBar.Controls.SideNavItem sideNavOpenFromVault;
        private DevComponents.DotNetBar.Controls.SideNavItem sideNavSetWorkingFolder;
        private DevComponents.DotNetBar.Controls.SideNavItem sideNavActivateLicense;
        private DevComponents.DotNetBar.Controls.SideNavItem sideNavOptions;
        private DevComponents.DotNetBar.Controls.SideNavItem sideNavExit;
        private DevComponents.AdvTree.Node node1;

        #endregion Designer controls

        #region Controls created at run time

        /// <summary>
        /// These are built in code rather than by the designer, so each is null until the code that
        /// makes it has run.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem btnExitQAT;
        private DevComponents.DotNetBar.ButtonItem btnOptionsQAT;
        private DevComponents.AdvTree.Node advTreeNodeVault;
        private DevComponents.DotNetBar.ElementStyle _RightAlignFileSizeStyle;

        /// <summary>
        /// Off-screen tree in which the Vault check-in hierarchy is built (never shown).
        /// </summary>
        private DevComponents.AdvTree.AdvTree advTreeForVault = new DevComponents.AdvTree.AdvTree();
        /// <summary>
        /// Null until a node is assigned.
        /// </summary>
        private DevComponents.AdvTree.Node advTreeNode;
        /// <summary>
        /// Null until an array is assigned, and the array's length fixes how many buttons it can
        /// hold.
        /// </summary>
        private ButtonX[] buttons;
        private SheetTooltipWindow sheetTooltipWindow;
        /// <summary>
        /// Interval is in milliseconds, so the first tick comes 500 ms after the timer starts and
        /// then every 500 ms while it stays enabled. A Windows Forms timer raises Tick on the UI
        /// thread, so its handler can work with controls directly.
        /// </summary>
        private System.Windows.Forms.Timer tooltipTimer = new System.Windows.Forms.Timer { Interval = 500 };

        #endregion Controls created at run time

        #region Helper forms and classes

        /// <summary>
        /// Starts null, unlike the helper forms below that are created with this form, so it has to
        /// be created before first use.
        /// </summary>
        private frmFindReplace frmFindAndReplace;
        /// <summary>
        /// These are made by field initializers before the constructor body runs, and the same
        /// instance is reused on every call rather than built fresh.
        /// </summary>
        private clsVaultIntegration vaultIntegration = new clsVaultIntegration();
        private frmRenameLayoutAlert frmRenameLayoutAlert = new frmRenameLayoutAlert();
        private All_Forms.frmRenameMacting frmRenameMacting = new All_Forms.frmRenameMacting();
        private frmSheetIndexing frmSheetIndexing = new frmSheetIndexing();
        private ClsSheetIndexingPast ClsSheetIndexingPast = new ClsSheetIndexingPast();
        private All_Forms.frmLabelBlockforViews frmLabelBlockforViews = new All_Forms.frmLabelBlockforViews();
        private clsShowSheetSetProperties clsShowSHeetSetProperties = new clsShowSheetSetProperties();
        private frmModelView frmModelView = new frmModelView();
        private frmCalloutBlocks frmCalloutBlocks = new frmCalloutBlocks();
        private frmSheetCreationTemplate frmSheetCreationTemplate = new frmSheetCreationTemplate();
        private frmCheckoutConfirmAlert objFrmCheckoutConfirmAlert = new frmCheckoutConfirmAlert();
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private frmDisplayProgress progressAlert;
        private clsCurrentGridValue CurrentGridValue;
        /// <summary>
        /// Looks up resources under the base name AutoCADAutomation.SSMPropEditor embedded in this
        /// assembly. A culture-specific lookup falls back to the neutral resources when that
        /// culture has no entry of its own.
        /// </summary>
        private ResourceManager m_ResourceManager2 = new ResourceManager("AutoCADAutomation.SSMPropEditor", Assembly.GetExecutingAssembly());

        #endregion Helper forms and classes

        #region Sheet set file and licence state

        /// <summary>
        /// False by default, as is every bool field here that has no initializer.
        /// </summary>
        private bool regOK;
        private string strfn;
        private string strdstPath;
        private string xmlpath;
        private string xmltemppath;
        private string dblpath;
        private string strSheetSetName;
        private string strOrginalCurrentDirectory;
        /// <summary>
        /// FileInfo caches the file's attributes after the first read, so length or time values can
        /// be stale until Refresh is called.
        /// </summary>
        private FileInfo finfo;
        /// <summary>
        /// A FileStream held in a field keeps its OS handle open, along with the sharing mode it
        /// was opened with, until it is disposed. Meanwhile other processes may be blocked from the
        /// file.
        /// </summary>
        private FileStream fstream;
        private FileStream fstreamLock;
        private bool bDSTChanged;
        private bool bSheetSetClosed;
        private bool isClosing;
        private bool isOperationCanceled;
        private bool bIsImported;
        private bool suppressValidationPopups;
        private bool bCannotbeSaved;
        private bool bsheetTitle;
        private bool bsheetNumber;
        private bool bInnertextNumber;
        private bool bInnertextTitle;
        private bool bNotVaries;
        private bool xmlUpdated;
        private bool xmlUpdated1;
        /// <summary>
        /// Made once with the form, so text appended during one use stays in it until it is
        /// cleared.
        /// </summary>
        private StringBuilder strSheetNameGiven = new StringBuilder();

        #endregion Sheet set file and licence state

        #region Tree and grid state

        /// <summary>
        /// Kept as constants so every piece compares against one spelling.
        /// </summary>
        private const string _AcSmSheetSet = "AcSmSheetSet";
        private const string _AcSmSubset = "AcSmSubset";
        private const string _AcSmSheet = "AcSmSheet";
        // Tags of the entries in the sort dictionaries: _Sheet marks a subset, _File a sheet.
        private const string _Sheet = "Sheet";
        private const string _File = "File";
        private string _Key;

        /// <summary>
        /// Static, so these two lists are shared by every instance of the form and keep their
        /// contents after a form closes, until code clears them.
        /// </summary>
        private static ArrayList arrSheetIds = new ArrayList();
        private static ArrayList arrSheetNames = new ArrayList();
        /// <summary>
        /// Non-generic ArrayLists hold object, so each read must be cast back to the type that was
        /// added, and a wrong cast throws InvalidCastException.
        /// </summary>
        private ArrayList arlAllShees = new ArrayList();
        private ArrayList arlSelectedSheets = new ArrayList();
        private ArrayList arlNodeCollection = new ArrayList();
        private ArrayList arrAllNodesinTreeview = new ArrayList();
        private ArrayList ArrAllSheetTextinSubset = new ArrayList();
        private ArrayList ArrSelSheetText = new ArrayList();
        private ArrayList arrNewSelectedNodes = new ArrayList();
        private ArrayList arrSelectedNodeID = new ArrayList();
        private ArrayList arrSelectedNodeName = new ArrayList();
        private ArrayList arrSubsets = new ArrayList();
        private List<Node> arrAdvTree = new List<Node>();
        /// <summary>
        /// Add throws ArgumentException on a key that is already present, while assignment through
        /// the indexer overwrites the old value.
        /// </summary>
        private Dictionary<string, int> DraggedNodeID = new Dictionary<string, int>();
        private List<string> DraggedNodeName = new List<string>();
        /// <summary>
        /// Same duplicate-key rule as DraggedNodeID, and both dictionaries start empty.
        /// </summary>
        private Dictionary<string, string> dSelectedHashID = new Dictionary<string, string>();
        private Dictionary<string, string> strSubsetNode = new Dictionary<string, string>();
        /// <summary>
        /// Starts as string.Empty rather than null, so string calls on it work before any drag has
        /// happened.
        /// </summary>
        private string _DraggedNodeParent = string.Empty;
        private int _DragCount;
        private string duplicatenode;
        private string selectedHashNo;
        private int bMsgBox;
        private bool IsSelectednode;
        private bool IsNodeValue;
        private bool _isBulkSelecting;
        private bool bTreeAfterSelect;
        private bool bNodeCheck;
        private bool isUpdating;
        private bool validData;
        private string filename;

        /// <summary>
        /// Each DataSet starts with no tables. Tables["name"] returns null for a missing table, and
        /// Tables[0] throws until a table is added.
        /// </summary>
        private DataSet dtsData = new DataSet();
        private DataSet dtsFileData = new DataSet();
        private DataSet dtstempDtCollection = new DataSet();
        /// <summary>
        /// Null until assigned, unlike the DataSets above.
        /// </summary>
        private DataTable dtComboTable;
        private DataTable dtsheet;
        private string strHashNo;
        private string strSheetNumberValue;
        private bool ischeck;
        private bool bClickSheetGrid;
        private bool bClickSheetCustomGrid;
        private string GridChangeTitleValue;
        private string GridChangeNumberValue;
        private int extramargin;
        private int iSheetCount;
        private int iSelectedSheetCount;
        private int nodeCount;
        private int selectedSheetCount;
        private List<clsFileNameInfo> objFileNameInfo = new List<clsFileNameInfo>();

        private Node currentNode;
        private Node currentTooltipNode;
        /// <summary>
        /// Starts empty rather than null, so comparing it with a node's text works before the first
        /// tooltip is shown.
        /// </summary>
        private string currentTooltipText = string.Empty;
        /// <summary>
        /// Point is a struct, so this starts at (0, 0) rather than null.
        /// </summary>
        private Point lastMousePos;

        #endregion Tree and grid state

        #region Layout and drawing renames

        private List<ClsLayoutInfo> objLayoutInfo = new List<ClsLayoutInfo>();
        private List<string> renameLayoutsList = new List<string>();
        private List<string> lstNewSheetId = new List<string>();
        private List<string> lstNewSheetName = new List<string>();
        private List<string> lstNewSheetLytName = new List<string>();
        private List<string> lstNewSheetDwgLoc = new List<string>();
        private List<string> lstOldSheetId = new List<string>();
        private List<string> lstOldSheetName = new List<string>();
        private List<string> lstOldSheetLytName = new List<string>();
        private List<string> lstOldSheetDwgLoc = new List<string>();
        private string strCurrentLayoutID;
        private string strLayoutDWGPath;
        private string strLayoutOldName;
        private string strLayoutNewName;
        private string getnewPath;
        private string modelViewLocations;
        private bool frmRenameDrawingFilenames;

        #endregion Layout and drawing renames

        #region Find and replace

        /// <summary>
        /// Holds objects like the other ArrayLists, so reads need a cast.
        /// </summary>
        private ArrayList arlFindReplSelectedSheetNodes = new ArrayList();
        private string gridName;
        private int gRowIndex;
        private bool bWordFound;
        private bool bIsNodeChanged;
        private bool bIsSearchFound;
        private bool SearchInProcess;
        private string strFindKeyMemory;
        private string strReplaceKeyMemory;
        private string strFindReplCurrentNode;
        private string strFindReplCurrentSheetId;
        /// <summary>
        /// -1 is not a valid list index, so it marks that no node has been found until a search
        /// sets it.
        /// </summary>
        private int iFoundNodeIndex = -1;
        /// <summary>
        /// default(Color) is Color.Empty, whose IsEmpty is true, until a colour is assigned.
        /// </summary>
        private Color col;

        #endregion Find and replace

        #region Vault

        private List<TreeTagItem> lstTreeTagItems = new List<TreeTagItem>();
        private List<string> lstCheckOutFile = new List<string>();
        private string strVaultCheckOutCurrentPath;
        private string strVaultCheckOutRootPath;
        private string strBtnPressed;
        /// <summary>
        /// Both flags start false.
        /// </summary>
        private bool IsVaultProcess;
        private bool IsVaultOperationProgress;

        #endregion Vault

        #region Appearance and preview

        private string strFormBackColor;
        private string strShowTooltips;
        private bool bColorPickerNotTrigger;
        private bool bColorChanged;
        private bool m_ColorSelected;
        /// <summary>
        /// An enum field starts at the eStyle value 0 until code sets it.
        /// </summary>
        private eStyle m_eStyle;

        /// <summary>
        /// A const, so the value is fixed at build time and shared by every instance.
        /// </summary>
        private const int PreviewPanelDefaultHeight = 150;
        /// <summary>
        /// Starts empty. Reading a missing key through the indexer throws KeyNotFoundException,
        /// while TryGetValue returns false. Each entry keeps its Image referenced for as long as
        /// the entry stays in the dictionary.
        /// </summary>
        private Dictionary<string, Tuple<Image, DateTime>> previewCache = new Dictionary<string, Tuple<Image, DateTime>>();

        #endregion Appearance and preview
    }
}
