namespace AutoCADAutomation
{
    public partial class SSMPropEditor : DevComponents.DotNetBar.Office2007RibbonForm
    {
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SSMPropEditor));
            this.btnExportSubsetDataToText = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportSubsetDataToExcel = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportSubsetDataFromText = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportSubsetDataFromExcel = new DevComponents.DotNetBar.ButtonItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column11 = new Xceed.Grid.ColumnManagerCell();
            this.contextMenuBar2 = new DevComponents.DotNetBar.ContextMenuBar();
            this.node1 = new DevComponents.AdvTree.Node();
            this.conMenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openSheetSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideAllSheetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllSheetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllSheetsInThisSubsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortBySheetTitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortBySheetNumberAndTitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeSheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.ribbonControlSSM = new DevComponents.DotNetBar.RibbonControl();
            this.ribbonPanel1 = new DevComponents.DotNetBar.RibbonPanel();
            this.ribValut = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer20 = new DevComponents.DotNetBar.ItemContainer();
            this.btnLogin = new DevComponents.DotNetBar.ButtonItem();
            this.btnVaultLogout = new DevComponents.DotNetBar.ButtonItem();
            this.lblSelectedVaultFileStatus = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer25 = new DevComponents.DotNetBar.ItemContainer();
            this.btnVaultCheckOut = new DevComponents.DotNetBar.ButtonItem();
            this.btnVaultCheckIn = new DevComponents.DotNetBar.ButtonItem();
            this.lblSelectedVaultFileStatusValue = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer26 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer27 = new DevComponents.DotNetBar.ItemContainer();
            this.chkKeepCheckOut = new DevComponents.DotNetBar.CheckBoxItem();
            this.itemContainer28 = new DevComponents.DotNetBar.ItemContainer();
            this.btnRefreshVault = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer30 = new DevComponents.DotNetBar.ItemContainer();
            this.chkCheckOutAll = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbnClipboard = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer19 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer15 = new DevComponents.DotNetBar.ItemContainer();
            this.btnCopyProperties = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer16 = new DevComponents.DotNetBar.ItemContainer();
            this.btnPasteProperties = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer18 = new DevComponents.DotNetBar.ItemContainer();
            this.btnSheetIndex = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer14 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer17 = new DevComponents.DotNetBar.ItemContainer();
            this.btnSheetCount = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer21 = new DevComponents.DotNetBar.ItemContainer();
            this.btnPasteSelectedSheetcount = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer29 = new DevComponents.DotNetBar.ItemContainer();
            this.btnCheckAll = new DevComponents.DotNetBar.ButtonItem();
            this.btnUnCheckAll = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer22 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer23 = new DevComponents.DotNetBar.ItemContainer();
            this.chkShowCopyCheckboxes = new DevComponents.DotNetBar.CheckBoxItem();
            this.itemContainer24 = new DevComponents.DotNetBar.ItemContainer();
            this.chkSheetswithNoPublish = new DevComponents.DotNetBar.CheckBoxItem();
            this.itemContainer33 = new DevComponents.DotNetBar.ItemContainer();
            this.btnPastedate = new DevComponents.DotNetBar.ButtonItem();
            this.rbnEditSheetSet = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainerApplyCancel = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer7 = new DevComponents.DotNetBar.ItemContainer();
            this.BtnCancel = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer8 = new DevComponents.DotNetBar.ItemContainer();
            this.btnApply = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer32 = new DevComponents.DotNetBar.ItemContainer();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainerIncrUnlock = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer12 = new DevComponents.DotNetBar.ItemContainer();
            this.btnIncrementValue = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer13 = new DevComponents.DotNetBar.ItemContainer();
            this.btnLockUnLock = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer31 = new DevComponents.DotNetBar.ItemContainer();
            this.btnFind = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonPanel3 = new DevComponents.DotNetBar.RibbonPanel();
            this.ribBarImport = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer10 = new DevComponents.DotNetBar.ItemContainer();
            this.btnImportSheetDataFromText = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportSheetDataFromExcel = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer11 = new DevComponents.DotNetBar.ItemContainer();
            this.btnImportSheetSetDataFromText = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportSheetSetDataFromExcel = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainerSubsetImport = new DevComponents.DotNetBar.ItemContainer();
            this.ribbonPanel2 = new DevComponents.DotNetBar.RibbonPanel();
            this.rbnExport = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.btnExportSheetDataToText = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportSheetDataToExcel = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer6 = new DevComponents.DotNetBar.ItemContainer();
            this.btnExportSheetSetDataToText = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportSheetSetDataToExcel = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainerSubsetExport = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer9 = new DevComponents.DotNetBar.ItemContainer();
            this.btnCreateGridReport = new DevComponents.DotNetBar.ButtonItem();
            this.btnReportPreview = new DevComponents.DotNetBar.ButtonItem();
            this.office2007StartButton1 = new DevComponents.DotNetBar.Office2007StartButton();
            this.rbnHome = new DevComponents.DotNetBar.RibbonTabItem();
            this.rbnTabExport = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribTabImport = new DevComponents.DotNetBar.RibbonTabItem();
            this.btnStyle = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleMetro = new DevComponents.DotNetBar.ButtonItem();
            this.themeCommand = new DevComponents.DotNetBar.Command(this.components);
            this.buttonStyleOffice2010Black = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleOffice2010Blue = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleOffice2010Silver = new DevComponents.DotNetBar.ButtonItem();
            this.buttonWindows7 = new DevComponents.DotNetBar.ButtonItem();
            this.btnStyle2007Black = new DevComponents.DotNetBar.ButtonItem();
            this.btnStyle2007Blue = new DevComponents.DotNetBar.ButtonItem();
            this.btnStyle2007Silver = new DevComponents.DotNetBar.ButtonItem();
            this.btnStyle2012Light = new DevComponents.DotNetBar.ButtonItem();
            this.colorPickerCustom = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.btnOpenQAT = new DevComponents.DotNetBar.ButtonItem();
            this.btnApplyQAT = new DevComponents.DotNetBar.ButtonItem();
            this.btnSaveQAT = new DevComponents.DotNetBar.ButtonItem();
            this.btnHelp = new DevComponents.DotNetBar.ButtonItem();
            this.btnJTBSSM = new DevComponents.DotNetBar.ButtonItem();
            this.btnJTBSSMDoc = new DevComponents.DotNetBar.ButtonItem();
            this.buttonCheckForUpdate = new DevComponents.DotNetBar.ButtonItem();
            this.qatCustomizeItem1 = new DevComponents.DotNetBar.QatCustomizeItem();
            this.grpLeft = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.advTree1 = new DevComponents.AdvTree.AdvTree();
            this.imageList12 = new System.Windows.Forms.ImageList(this.components);
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.picturePreview = new System.Windows.Forms.PictureBox();
            this.grpRight = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.grpSheetCustomProperties = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.gridControl2 = new Xceed.Grid.GridControl();
            this.dataRowTemplate2 = new Xceed.Grid.DataRow();
            this.dataRowStyle1 = new Xceed.Grid.VisualGridElementStyle();
            this.columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();
            this.WindowsPanelSheetCustom = new System.Windows.Forms.Panel();
            this.lblSheetCustomProperties = new System.Windows.Forms.Label();
            this.grpSheetProperties = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.WindowsPanelSheetProp = new System.Windows.Forms.Panel();
            this.lblSheetProperties = new System.Windows.Forms.Label();
            this.grpSubsetProperties = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.gridSubsetProperties = new Xceed.Grid.GridControl();
            this.dataRowSubsetTemplate = new Xceed.Grid.DataRow();
            this.columnManagerRowSubset = new Xceed.Grid.ColumnManagerRow();
            this.lblSubsetProperties = new System.Windows.Forms.Label();
            this.panelSheetSetProp = new System.Windows.Forms.Panel();
            this.expPanelSheetSetCustomProp = new DevComponents.DotNetBar.ExpandablePanel();
            this.gridSheetSetCustomProp = new Xceed.Grid.GridControl();
            this.dataRow6 = new Xceed.Grid.DataRow();
            this.columnManagerRow8 = new Xceed.Grid.ColumnManagerRow();
            this.expPanelSheetCreation = new DevComponents.DotNetBar.ExpandablePanel();
            this.gridSheetCreation = new Xceed.Grid.GridControl();
            this.dataRow5 = new Xceed.Grid.DataRow();
            this.columnManagerRow7 = new Xceed.Grid.ColumnManagerRow();
            this.expPanelSheetCustomProp = new DevComponents.DotNetBar.ExpandablePanel();
            this.gridSheetCustomProp = new Xceed.Grid.GridControl();
            this.dataRow4 = new Xceed.Grid.DataRow();
            this.columnManagerRow6 = new Xceed.Grid.ColumnManagerRow();
            this.expPanelProjectControl = new DevComponents.DotNetBar.ExpandablePanel();
            this.gridProjectControl = new Xceed.Grid.GridControl();
            this.dataRow3 = new Xceed.Grid.DataRow();
            this.columnManagerRow5 = new Xceed.Grid.ColumnManagerRow();
            this.expPanelSheetSet = new DevComponents.DotNetBar.ExpandablePanel();
            this.gridSheetSetProp = new Xceed.Grid.GridControl();
            this.dataRow1 = new Xceed.Grid.DataRow();
            this.columnManagerRow3 = new Xceed.Grid.ColumnManagerRow();
            this.WindowsPanelSheetSetProp = new System.Windows.Forms.Panel();
            this.lblSheetSetProperties = new System.Windows.Forms.Label();
            this.grpFillGridAndTree = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.superTooltipSSM2 = new DevComponents.DotNetBar.SuperTooltip();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.labelStatus = new DevComponents.DotNetBar.LabelItem();
            this.controlContainerItem18 = new DevComponents.DotNetBar.ControlContainerItem();
            this.dataRow2 = new Xceed.Grid.DataRow();
            this.groupByRow4 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow4 = new Xceed.Grid.ColumnManagerRow();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.styleManager1 = new DevComponents.DotNetBar.StyleManager(this.components);
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.superTooltipSSM = new DevComponents.DotNetBar.SuperTooltip();
            this.sideNav1 = new DevComponents.DotNetBar.Controls.SideNav();
            this.sideNavPanel1 = new DevComponents.DotNetBar.Controls.SideNavPanel();
            this.btnRecent9 = new DevComponents.DotNetBar.ButtonX();
            this.btnRecent8 = new DevComponents.DotNetBar.ButtonX();
            this.btnRecent7 = new DevComponents.DotNetBar.ButtonX();
            this.btnRecent6 = new DevComponents.DotNetBar.ButtonX();
            this.btnRecent5 = new DevComponents.DotNetBar.ButtonX();
            this.btnRecent4 = new DevComponents.DotNetBar.ButtonX();
            this.btnRecent3 = new DevComponents.DotNetBar.ButtonX();
            this.btnRecent2 = new DevComponents.DotNetBar.ButtonX();
            this.btnRecent1 = new DevComponents.DotNetBar.ButtonX();
            this.sideNavOpenMenu = new DevComponents.DotNetBar.Controls.SideNavItem();
            this.sideNavRecentSheetSets = new DevComponents.DotNetBar.Controls.SideNavItem();
            this.sideNavCloseSheet = new DevComponents.DotNetBar.Controls.SideNavItem();
            this.sideNavApplyMenu = new DevComponents.DotNetBar.Controls.SideNavItem();
            this.sideNavSaveMenu = new DevComponents.DotNetBar.Controls.SideNavItem();
            this.sideNavOpenFromVault = new DevComponents.DotNetBar.Controls.SideNavItem();
            this.sideNavSetWorkingFolder = new DevComponents.DotNetBar.Controls.SideNavItem();
            this.sideNavActivateLicense = new DevComponents.DotNetBar.Controls.SideNavItem();
            this.sideNavOptions = new DevComponents.DotNetBar.Controls.SideNavItem();
            this.sideNavExit = new DevComponents.DotNetBar.Controls.SideNavItem();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar2)).BeginInit();
            this.conMenuTree.SuspendLayout();
            this.ribbonControlSSM.SuspendLayout();
            this.ribbonPanel1.SuspendLayout();
            this.ribbonPanel3.SuspendLayout();
            this.ribbonPanel2.SuspendLayout();
            this.grpLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advTree1)).BeginInit();
            this.previewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picturePreview)).BeginInit();
            this.grpRight.SuspendLayout();
            this.grpSheetCustomProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).BeginInit();
            this.WindowsPanelSheetCustom.SuspendLayout();
            this.grpSheetProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.WindowsPanelSheetProp.SuspendLayout();
            this.grpSubsetProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSubsetProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowSubsetTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowSubset)).BeginInit();
            this.panelSheetSetProp.SuspendLayout();
            this.expPanelSheetSetCustomProp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSheetSetCustomProp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow8)).BeginInit();
            this.expPanelSheetCreation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSheetCreation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow7)).BeginInit();
            this.expPanelSheetCustomProp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSheetCustomProp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow6)).BeginInit();
            this.expPanelProjectControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridProjectControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow5)).BeginInit();
            this.expPanelSheetSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSheetSetProp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow3)).BeginInit();
            this.WindowsPanelSheetSetProp.SuspendLayout();
            this.grpFillGridAndTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow4)).BeginInit();
            this.sideNav1.SuspendLayout();
            this.sideNavPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExportSubsetDataToText
            // 
            this.btnExportSubsetDataToText.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportSubsetDataToText.Name = "btnExportSubsetDataToText";
            this.btnExportSubsetDataToText.Symbol = "\uF08B";
            this.btnExportSubsetDataToText.SymbolColor = System.Drawing.Color.Gray;
            this.btnExportSubsetDataToText.SymbolSize = 16F;
            this.btnExportSubsetDataToText.Click += new System.EventHandler(this.btnExportSubsetDataToText_Click);
            // 
            // btnExportSubsetDataToExcel
            // 
            this.btnExportSubsetDataToExcel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportSubsetDataToExcel.Name = "btnExportSubsetDataToExcel";
            this.btnExportSubsetDataToExcel.Symbol = "\uF08B";
            this.btnExportSubsetDataToExcel.SymbolColor = System.Drawing.Color.Gray;
            this.btnExportSubsetDataToExcel.SymbolSize = 16F;
            this.btnExportSubsetDataToExcel.Click += new System.EventHandler(this.btnExportSubsetDataToExcel_Click);
            // 
            // btnImportSubsetDataFromText
            // 
            this.btnImportSubsetDataFromText.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportSubsetDataFromText.Name = "btnImportSubsetDataFromText";
            this.btnImportSubsetDataFromText.Symbol = "\uF090";
            this.btnImportSubsetDataFromText.SymbolColor = System.Drawing.Color.Gray;
            this.btnImportSubsetDataFromText.SymbolSize = 16F;
            this.btnImportSubsetDataFromText.Click += new System.EventHandler(this.btnImportSubsetDataFromText_Click);
            // 
            // btnImportSubsetDataFromExcel
            // 
            this.btnImportSubsetDataFromExcel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportSubsetDataFromExcel.Name = "btnImportSubsetDataFromExcel";
            this.btnImportSubsetDataFromExcel.Symbol = "\uF090";
            this.btnImportSubsetDataFromExcel.SymbolColor = System.Drawing.Color.Gray;
            this.btnImportSubsetDataFromExcel.SymbolSize = 16F;
            this.btnImportSubsetDataFromExcel.Click += new System.EventHandler(this.btnImportSubsetDataFromExcel_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // contextMenuBar2
            // 
            this.contextMenuBar2.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            resources.ApplyResources(this.contextMenuBar2, "contextMenuBar2");
            this.contextMenuBar2.IsMaximized = false;
            this.contextMenuBar2.Name = "contextMenuBar2";
            this.contextMenuBar2.Stretch = true;
            this.contextMenuBar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.contextMenuBar2.TabStop = false;
            // 
            // node1
            // 
            this.node1.Expanded = true;
            this.node1.HostedControl = this.contextMenuBar2;
            this.node1.Name = "node1";
            resources.ApplyResources(this.node1, "node1");
            // 
            // conMenuTree
            // 
            this.conMenuTree.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.conMenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openSheetSetToolStripMenuItem,
            this.hideAllSheetsToolStripMenuItem,
            this.showAllSheetsToolStripMenuItem,
            this.openToolStripMenuItem,
            this.openFolderToolStripMenuItem,
            this.selectAllSheetsInThisSubsetToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.closeSheetToolStripMenuItem});
            this.conMenuTree.Name = "conMenuTree";
            resources.ApplyResources(this.conMenuTree, "conMenuTree");
            // 
            // openSheetSetToolStripMenuItem
            // 
            this.openSheetSetToolStripMenuItem.Name = "openSheetSetToolStripMenuItem";
            resources.ApplyResources(this.openSheetSetToolStripMenuItem, "openSheetSetToolStripMenuItem");
            this.openSheetSetToolStripMenuItem.Click += new System.EventHandler(this.openSheetSetToolStripMenuItem_Click);
            // 
            // hideAllSheetsToolStripMenuItem
            // 
            this.hideAllSheetsToolStripMenuItem.Name = "hideAllSheetsToolStripMenuItem";
            resources.ApplyResources(this.hideAllSheetsToolStripMenuItem, "hideAllSheetsToolStripMenuItem");
            this.hideAllSheetsToolStripMenuItem.Click += new System.EventHandler(this.hideAllSheetsToolStripMenuItem_Click);
            // 
            // showAllSheetsToolStripMenuItem
            // 
            this.showAllSheetsToolStripMenuItem.Name = "showAllSheetsToolStripMenuItem";
            resources.ApplyResources(this.showAllSheetsToolStripMenuItem, "showAllSheetsToolStripMenuItem");
            this.showAllSheetsToolStripMenuItem.Click += new System.EventHandler(this.showAllSheetsToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // openFolderToolStripMenuItem
            // 
            this.openFolderToolStripMenuItem.Name = "openFolderToolStripMenuItem";
            resources.ApplyResources(this.openFolderToolStripMenuItem, "openFolderToolStripMenuItem");
            this.openFolderToolStripMenuItem.Click += new System.EventHandler(this.openFolderToolStripMenuItem_Click);
            // 
            // selectAllSheetsInThisSubsetToolStripMenuItem
            // 
            this.selectAllSheetsInThisSubsetToolStripMenuItem.Name = "selectAllSheetsInThisSubsetToolStripMenuItem";
            resources.ApplyResources(this.selectAllSheetsInThisSubsetToolStripMenuItem, "selectAllSheetsInThisSubsetToolStripMenuItem");
            this.selectAllSheetsInThisSubsetToolStripMenuItem.Click += new System.EventHandler(this.selectAllSheetsInThisSubsetToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortBySheetTitleToolStripMenuItem,
            this.sortBySheetNumberAndTitleToolStripMenuItem});
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            resources.ApplyResources(this.sortToolStripMenuItem, "sortToolStripMenuItem");
            this.sortToolStripMenuItem.Click += new System.EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // sortBySheetTitleToolStripMenuItem
            // 
            this.sortBySheetTitleToolStripMenuItem.Name = "sortBySheetTitleToolStripMenuItem";
            resources.ApplyResources(this.sortBySheetTitleToolStripMenuItem, "sortBySheetTitleToolStripMenuItem");
            this.sortBySheetTitleToolStripMenuItem.Click += new System.EventHandler(this.sortBySheetTitleToolStripMenuItem_Click);
            // 
            // sortBySheetNumberAndTitleToolStripMenuItem
            // 
            this.sortBySheetNumberAndTitleToolStripMenuItem.Name = "sortBySheetNumberAndTitleToolStripMenuItem";
            resources.ApplyResources(this.sortBySheetNumberAndTitleToolStripMenuItem, "sortBySheetNumberAndTitleToolStripMenuItem");
            this.sortBySheetNumberAndTitleToolStripMenuItem.Click += new System.EventHandler(this.sortBySheetNumberAndTitleToolStripMenuItem_Click);
            // 
            // closeSheetToolStripMenuItem
            // 
            this.closeSheetToolStripMenuItem.Name = "closeSheetToolStripMenuItem";
            resources.ApplyResources(this.closeSheetToolStripMenuItem, "closeSheetToolStripMenuItem");
            this.closeSheetToolStripMenuItem.Click += new System.EventHandler(this.closeSheetToolStripMenuItem_Click);
            // 
            // ribbonControlSSM
            // 
            this.ribbonControlSSM.BackColor = System.Drawing.Color.White;
            this.ribbonControlSSM.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonControlSSM.CaptionVisible = true;
            this.ribbonControlSSM.Controls.Add(this.ribbonPanel1);
            this.ribbonControlSSM.Controls.Add(this.ribbonPanel3);
            this.ribbonControlSSM.Controls.Add(this.ribbonPanel2);
            resources.ApplyResources(this.ribbonControlSSM, "ribbonControlSSM");
            this.ribbonControlSSM.ForeColor = System.Drawing.Color.Black;
            this.ribbonControlSSM.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.office2007StartButton1,
            this.rbnHome,
            this.rbnTabExport,
            this.ribTabImport,
            this.btnStyle});
            this.ribbonControlSSM.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
            this.ribbonControlSSM.Name = "ribbonControlSSM";
            this.ribbonControlSSM.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnOpenQAT,
            this.btnApplyQAT,
            this.btnSaveQAT,
            this.btnHelp,
            this.qatCustomizeItem1});
            this.ribbonControlSSM.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonControlSSM.SystemText.MaximizeRibbonText = resources.GetString("ribbonControlSSM.SystemText.MaximizeRibbonText");
            this.ribbonControlSSM.SystemText.MinimizeRibbonText = resources.GetString("ribbonControlSSM.SystemText.MinimizeRibbonText");
            this.ribbonControlSSM.SystemText.QatAddItemText = resources.GetString("ribbonControlSSM.SystemText.QatAddItemText");
            this.ribbonControlSSM.SystemText.QatCustomizeMenuLabel = resources.GetString("ribbonControlSSM.SystemText.QatCustomizeMenuLabel");
            this.ribbonControlSSM.SystemText.QatCustomizeText = resources.GetString("ribbonControlSSM.SystemText.QatCustomizeText");
            this.ribbonControlSSM.SystemText.QatDialogAddButton = resources.GetString("ribbonControlSSM.SystemText.QatDialogAddButton");
            this.ribbonControlSSM.SystemText.QatDialogCancelButton = resources.GetString("ribbonControlSSM.SystemText.QatDialogCancelButton");
            this.ribbonControlSSM.SystemText.QatDialogCaption = resources.GetString("ribbonControlSSM.SystemText.QatDialogCaption");
            this.ribbonControlSSM.SystemText.QatDialogCategoriesLabel = resources.GetString("ribbonControlSSM.SystemText.QatDialogCategoriesLabel");
            this.ribbonControlSSM.SystemText.QatDialogOkButton = resources.GetString("ribbonControlSSM.SystemText.QatDialogOkButton");
            this.ribbonControlSSM.SystemText.QatDialogPlacementCheckbox = resources.GetString("ribbonControlSSM.SystemText.QatDialogPlacementCheckbox");
            this.ribbonControlSSM.SystemText.QatDialogRemoveButton = resources.GetString("ribbonControlSSM.SystemText.QatDialogRemoveButton");
            this.ribbonControlSSM.SystemText.QatPlaceAboveRibbonText = resources.GetString("ribbonControlSSM.SystemText.QatPlaceAboveRibbonText");
            this.ribbonControlSSM.SystemText.QatPlaceBelowRibbonText = resources.GetString("ribbonControlSSM.SystemText.QatPlaceBelowRibbonText");
            this.ribbonControlSSM.SystemText.QatRemoveItemText = resources.GetString("ribbonControlSSM.SystemText.QatRemoveItemText");
            this.ribbonControlSSM.TabGroupHeight = 14;
            this.ribbonControlSSM.SelectedRibbonTabChanged += new System.EventHandler(this.ribbonControlSSM_SelectedRibbonTabChanged);
            // 
            // ribbonPanel1
            // 
            this.ribbonPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonPanel1.Controls.Add(this.ribValut);
            this.ribbonPanel1.Controls.Add(this.rbnClipboard);
            this.ribbonPanel1.Controls.Add(this.rbnEditSheetSet);
            resources.ApplyResources(this.ribbonPanel1, "ribbonPanel1");
            this.ribbonPanel1.Name = "ribbonPanel1";
            this.ribbonPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // ribValut
            // 
            this.ribValut.AutoOverflowEnabled = true;
            this.ribValut.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribValut.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribValut.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.ribValut, "ribValut");
            this.ribValut.DragDropSupport = true;
            this.ribValut.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer20,
            this.itemContainer25,
            this.itemContainer26});
            this.ribValut.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribValut.Name = "ribValut";
            this.ribValut.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribValut.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribValut.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribValut.ItemClick += new System.EventHandler(this.ribValut_ItemClick);
            // 
            // itemContainer20
            // 
            this.itemContainer20.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer20.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer20.Name = "itemContainer20";
            this.itemContainer20.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnLogin,
            this.btnVaultLogout,
            this.lblSelectedVaultFileStatus});
            this.itemContainer20.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer20.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnLogin
            // 
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.btnLogin, "btnLogin");
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnVaultLogout
            // 
            this.btnVaultLogout.Enabled = false;
            this.btnVaultLogout.Name = "btnVaultLogout";
            resources.ApplyResources(this.btnVaultLogout, "btnVaultLogout");
            this.btnVaultLogout.Click += new System.EventHandler(this.btnVaultLogout_Click);
            // 
            // lblSelectedVaultFileStatus
            // 
            this.lblSelectedVaultFileStatus.BackColor = System.Drawing.Color.DarkSlateBlue;
            this.lblSelectedVaultFileStatus.ForeColor = System.Drawing.Color.White;
            this.lblSelectedVaultFileStatus.Name = "lblSelectedVaultFileStatus";
            resources.ApplyResources(this.lblSelectedVaultFileStatus, "lblSelectedVaultFileStatus");
            this.lblSelectedVaultFileStatus.Visible = false;
            // 
            // itemContainer25
            // 
            this.itemContainer25.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer25.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer25.Name = "itemContainer25";
            this.itemContainer25.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnVaultCheckOut,
            this.btnVaultCheckIn,
            this.lblSelectedVaultFileStatusValue});
            this.itemContainer25.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer25.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnVaultCheckOut
            // 
            this.btnVaultCheckOut.Enabled = false;
            this.btnVaultCheckOut.Name = "btnVaultCheckOut";
            resources.ApplyResources(this.btnVaultCheckOut, "btnVaultCheckOut");
            this.btnVaultCheckOut.Click += new System.EventHandler(this.btnVaultCheckOut_Click);
            // 
            // btnVaultCheckIn
            // 
            this.btnVaultCheckIn.Enabled = false;
            this.btnVaultCheckIn.Name = "btnVaultCheckIn";
            resources.ApplyResources(this.btnVaultCheckIn, "btnVaultCheckIn");
            this.btnVaultCheckIn.Click += new System.EventHandler(this.btnVaultCheckIn_Click);
            // 
            // lblSelectedVaultFileStatusValue
            // 
            this.lblSelectedVaultFileStatusValue.BackColor = System.Drawing.Color.DarkSlateBlue;
            this.lblSelectedVaultFileStatusValue.ForeColor = System.Drawing.Color.White;
            this.lblSelectedVaultFileStatusValue.Name = "lblSelectedVaultFileStatusValue";
            resources.ApplyResources(this.lblSelectedVaultFileStatusValue, "lblSelectedVaultFileStatusValue");
            this.lblSelectedVaultFileStatusValue.Visible = false;
            // 
            // itemContainer26
            // 
            this.itemContainer26.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer26.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer26.Name = "itemContainer26";
            this.itemContainer26.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer27,
            this.itemContainer28,
            this.itemContainer30});
            this.itemContainer26.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer26.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer27
            // 
            this.itemContainer27.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer27.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer27.Name = "itemContainer27";
            this.itemContainer27.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkKeepCheckOut});
            this.itemContainer27.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer27.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // chkKeepCheckOut
            // 
            this.chkKeepCheckOut.Enabled = false;
            this.chkKeepCheckOut.Name = "chkKeepCheckOut";
            resources.ApplyResources(this.chkKeepCheckOut, "chkKeepCheckOut");
            // 
            // itemContainer28
            // 
            this.itemContainer28.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer28.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer28.Name = "itemContainer28";
            this.itemContainer28.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnRefreshVault});
            this.itemContainer28.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer28.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnRefreshVault
            // 
            this.btnRefreshVault.Enabled = false;
            this.btnRefreshVault.Name = "btnRefreshVault";
            resources.ApplyResources(this.btnRefreshVault, "btnRefreshVault");
            this.btnRefreshVault.Click += new System.EventHandler(this.btnRefreshVault_Click);
            // 
            // itemContainer30
            // 
            this.itemContainer30.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer30.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer30.Name = "itemContainer30";
            this.itemContainer30.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkCheckOutAll});
            this.itemContainer30.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer30.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // chkCheckOutAll
            // 
            this.chkCheckOutAll.Enabled = false;
            this.chkCheckOutAll.Name = "chkCheckOutAll";
            resources.ApplyResources(this.chkCheckOutAll, "chkCheckOutAll");
            this.chkCheckOutAll.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.chkCheckOutAll_CheckedChanged);
            // 
            // rbnClipboard
            // 
            this.rbnClipboard.AutoOverflowEnabled = true;
            this.rbnClipboard.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnClipboard.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnClipboard.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbnClipboard, "rbnClipboard");
            this.rbnClipboard.DragDropSupport = true;
            this.rbnClipboard.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer19,
            this.itemContainer14,
            this.itemContainer22});
            this.rbnClipboard.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbnClipboard.Name = "rbnClipboard";
            this.rbnClipboard.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbnClipboard.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnClipboard.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnClipboard.Click += new System.EventHandler(this.rbnClipboard_Click);
            // 
            // itemContainer19
            // 
            this.itemContainer19.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer19.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer19.Name = "itemContainer19";
            this.itemContainer19.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer15,
            this.itemContainer16,
            this.itemContainer18});
            this.itemContainer19.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer19.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer15
            // 
            this.itemContainer15.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer15.Name = "itemContainer15";
            this.itemContainer15.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCopyProperties});
            this.itemContainer15.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer15.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnCopyProperties
            // 
            this.btnCopyProperties.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnCopyProperties.FixedSize = new System.Drawing.Size(100, 25);
            this.btnCopyProperties.Name = "btnCopyProperties";
            this.btnCopyProperties.Symbol = "\uF0C5";
            this.btnCopyProperties.SymbolColor = System.Drawing.Color.Gray;
            this.btnCopyProperties.SymbolSize = 15F;
            resources.ApplyResources(this.btnCopyProperties, "btnCopyProperties");
            this.btnCopyProperties.Click += new System.EventHandler(this.btnCopyProperties_Click);
            // 
            // itemContainer16
            // 
            this.itemContainer16.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer16.Name = "itemContainer16";
            this.itemContainer16.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnPasteProperties});
            this.itemContainer16.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer16.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnPasteProperties
            // 
            this.btnPasteProperties.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPasteProperties.FixedSize = new System.Drawing.Size(100, 25);
            this.btnPasteProperties.Name = "btnPasteProperties";
            this.btnPasteProperties.Symbol = "\uF0EA";
            this.btnPasteProperties.SymbolColor = System.Drawing.Color.Gray;
            this.btnPasteProperties.SymbolSize = 15F;
            resources.ApplyResources(this.btnPasteProperties, "btnPasteProperties");
            this.btnPasteProperties.Click += new System.EventHandler(this.btnPasteProperties_Click);
            // 
            // itemContainer18
            // 
            this.itemContainer18.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer18.Name = "itemContainer18";
            this.itemContainer18.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSheetIndex});
            this.itemContainer18.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer18.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnSheetIndex
            // 
            this.btnSheetIndex.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSheetIndex.FixedSize = new System.Drawing.Size(100, 25);
            this.btnSheetIndex.Name = "btnSheetIndex";
            this.btnSheetIndex.Symbol = "\uF0CB";
            this.btnSheetIndex.SymbolColor = System.Drawing.Color.Gray;
            this.btnSheetIndex.SymbolSize = 15F;
            resources.ApplyResources(this.btnSheetIndex, "btnSheetIndex");
            this.btnSheetIndex.Click += new System.EventHandler(this.btnSheetIndex_Click);
            // 
            // itemContainer14
            // 
            this.itemContainer14.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer14.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer14.Name = "itemContainer14";
            this.itemContainer14.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer17,
            this.itemContainer21,
            this.itemContainer29});
            this.itemContainer14.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer14.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer17
            // 
            this.itemContainer17.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer17.Name = "itemContainer17";
            this.itemContainer17.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSheetCount});
            this.itemContainer17.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer17.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnSheetCount
            // 
            this.btnSheetCount.FixedSize = new System.Drawing.Size(140, 25);
            this.btnSheetCount.Name = "btnSheetCount";
            resources.ApplyResources(this.btnSheetCount, "btnSheetCount");
            this.btnSheetCount.Click += new System.EventHandler(this.btnSheetCount_Click);
            // 
            // itemContainer21
            // 
            this.itemContainer21.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer21.Name = "itemContainer21";
            this.itemContainer21.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnPasteSelectedSheetcount});
            this.itemContainer21.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer21.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnPasteSelectedSheetcount
            // 
            this.btnPasteSelectedSheetcount.FixedSize = new System.Drawing.Size(195, 15);
            this.btnPasteSelectedSheetcount.Name = "btnPasteSelectedSheetcount";
            resources.ApplyResources(this.btnPasteSelectedSheetcount, "btnPasteSelectedSheetcount");
            this.btnPasteSelectedSheetcount.Click += new System.EventHandler(this.btnPasteSelectedSheetcount_Click);
            // 
            // itemContainer29
            // 
            this.itemContainer29.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer29.Name = "itemContainer29";
            this.itemContainer29.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCheckAll,
            this.btnUnCheckAll});
            this.itemContainer29.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer29.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnCheckAll.FixedSize = new System.Drawing.Size(95, 25);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Symbol = "\uF046";
            this.btnCheckAll.SymbolColor = System.Drawing.Color.Gray;
            this.btnCheckAll.SymbolSize = 18F;
            resources.ApplyResources(this.btnCheckAll, "btnCheckAll");
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // btnUnCheckAll
            // 
            this.btnUnCheckAll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnUnCheckAll.FixedSize = new System.Drawing.Size(95, 19);
            this.btnUnCheckAll.Name = "btnUnCheckAll";
            this.btnUnCheckAll.Symbol = "\uF096";
            this.btnUnCheckAll.SymbolColor = System.Drawing.Color.Gray;
            this.btnUnCheckAll.SymbolSize = 18F;
            resources.ApplyResources(this.btnUnCheckAll, "btnUnCheckAll");
            this.btnUnCheckAll.Click += new System.EventHandler(this.btnUnCheckAll_Click);
            // 
            // itemContainer22
            // 
            this.itemContainer22.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer22.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer22.Name = "itemContainer22";
            this.itemContainer22.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer23,
            this.itemContainer24,
            this.itemContainer33});
            this.itemContainer22.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer22.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer23
            // 
            this.itemContainer23.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer23.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer23.Name = "itemContainer23";
            this.itemContainer23.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkShowCopyCheckboxes});
            this.itemContainer23.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer23.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // chkShowCopyCheckboxes
            // 
            this.chkShowCopyCheckboxes.Name = "chkShowCopyCheckboxes";
            resources.ApplyResources(this.chkShowCopyCheckboxes, "chkShowCopyCheckboxes");
            this.chkShowCopyCheckboxes.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.chkShowCopyCheckboxes_CheckedChanged);
            // 
            // itemContainer24
            // 
            this.itemContainer24.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer24.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer24.Name = "itemContainer24";
            this.itemContainer24.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkSheetswithNoPublish});
            this.itemContainer24.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer24.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // chkSheetswithNoPublish
            // 
            this.chkSheetswithNoPublish.Name = "chkSheetswithNoPublish";
            resources.ApplyResources(this.chkSheetswithNoPublish, "chkSheetswithNoPublish");
            this.chkSheetswithNoPublish.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.chkSheetswithNoPublish_CheckedChanged);
            // 
            // itemContainer33
            // 
            this.itemContainer33.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer33.Name = "itemContainer33";
            this.itemContainer33.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnPastedate});
            this.itemContainer33.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer33.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnPastedate
            // 
            this.btnPastedate.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPastedate.FixedSize = new System.Drawing.Size(100, 25);
            this.btnPastedate.Name = "btnPastedate";
            this.btnPastedate.Symbol = "\uF073";
            this.btnPastedate.SymbolColor = System.Drawing.Color.Gray;
            this.btnPastedate.SymbolSize = 15F;
            this.btnPastedate.Click += new System.EventHandler(this.btnPastedate_Click);
            // 
            // rbnEditSheetSet
            // 
            this.rbnEditSheetSet.AutoOverflowEnabled = true;
            this.rbnEditSheetSet.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnEditSheetSet.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnEditSheetSet.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbnEditSheetSet, "rbnEditSheetSet");
            this.rbnEditSheetSet.DragDropSupport = true;
            this.rbnEditSheetSet.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainerApplyCancel,
            this.itemContainerIncrUnlock});
            this.rbnEditSheetSet.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbnEditSheetSet.Name = "rbnEditSheetSet";
            this.rbnEditSheetSet.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbnEditSheetSet.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnEditSheetSet.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnEditSheetSet.Click += new System.EventHandler(this.rbnEditSheetSet_Click);
            // 
            // itemContainerApplyCancel
            // 
            this.itemContainerApplyCancel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainerApplyCancel.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainerApplyCancel.Name = "itemContainerApplyCancel";
            this.itemContainerApplyCancel.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer7,
            this.itemContainer8,
            this.itemContainer32});
            this.itemContainerApplyCancel.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainerApplyCancel.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer7
            // 
            this.itemContainer7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer7.Name = "itemContainer7";
            this.itemContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BtnCancel});
            this.itemContainer7.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer7.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // BtnCancel
            // 
            this.BtnCancel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BtnCancel.FixedSize = new System.Drawing.Size(0, 25);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Symbol = "\uF057";
            this.BtnCancel.SymbolColor = System.Drawing.Color.Gray;
            this.BtnCancel.SymbolSize = 15F;
            resources.ApplyResources(this.BtnCancel, "BtnCancel");
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // itemContainer8
            // 
            this.itemContainer8.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer8.Name = "itemContainer8";
            this.itemContainer8.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnApply});
            this.itemContainer8.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer8.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnApply
            // 
            this.btnApply.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnApply.FixedSize = new System.Drawing.Size(0, 26);
            this.btnApply.Name = "btnApply";
            this.btnApply.Symbol = "\uF058";
            this.btnApply.SymbolColor = System.Drawing.Color.Gray;
            this.btnApply.SymbolSize = 15F;
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // itemContainer32
            // 
            this.itemContainer32.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer32.FixedSize = new System.Drawing.Size(0, 27);
            this.itemContainer32.Name = "itemContainer32";
            this.itemContainer32.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem1});
            this.itemContainer32.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer32.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // buttonItem1
            // 
            this.buttonItem1.FixedSize = new System.Drawing.Size(0, 25);
            this.buttonItem1.Name = "buttonItem1";
            this.superTooltipSSM2.SetSuperTooltip(this.buttonItem1, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("buttonItem1.SuperTooltip"), resources.GetString("buttonItem1.SuperTooltip1"), resources.GetString("buttonItem1.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("buttonItem1.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("buttonItem1.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("buttonItem1.SuperTooltip5")))));
            // 
            // itemContainerIncrUnlock
            // 
            this.itemContainerIncrUnlock.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainerIncrUnlock.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainerIncrUnlock.Name = "itemContainerIncrUnlock";
            this.itemContainerIncrUnlock.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer12,
            this.itemContainer13,
            this.itemContainer31});
            this.itemContainerIncrUnlock.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainerIncrUnlock.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer12
            // 
            this.itemContainer12.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer12.Name = "itemContainer12";
            this.itemContainer12.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnIncrementValue});
            this.itemContainer12.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer12.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnIncrementValue
            // 
            this.btnIncrementValue.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnIncrementValue.FixedSize = new System.Drawing.Size(100, 25);
            this.btnIncrementValue.Name = "btnIncrementValue";
            this.btnIncrementValue.Symbol = "\uF012";
            this.btnIncrementValue.SymbolColor = System.Drawing.Color.Gray;
            this.btnIncrementValue.SymbolSize = 15F;
            resources.ApplyResources(this.btnIncrementValue, "btnIncrementValue");
            this.btnIncrementValue.Click += new System.EventHandler(this.btnIncrementValue_Click);
            // 
            // itemContainer13
            // 
            this.itemContainer13.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer13.Name = "itemContainer13";
            this.itemContainer13.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnLockUnLock});
            this.itemContainer13.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer13.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnLockUnLock
            // 
            this.btnLockUnLock.FixedSize = new System.Drawing.Size(100, 25);
            this.btnLockUnLock.Name = "btnLockUnLock";
            resources.ApplyResources(this.btnLockUnLock, "btnLockUnLock");
            this.btnLockUnLock.Click += new System.EventHandler(this.btnLockUnLock_Click);
            // 
            // itemContainer31
            // 
            this.itemContainer31.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer31.Name = "itemContainer31";
            this.itemContainer31.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnFind});
            this.itemContainer31.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer31.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnFind
            // 
            this.btnFind.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnFind.FixedSize = new System.Drawing.Size(100, 25);
            this.btnFind.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnFind.Name = "btnFind";
            this.btnFind.Symbol = "\uF002";
            this.btnFind.SymbolColor = System.Drawing.Color.Gray;
            this.btnFind.SymbolSize = 15F;
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // ribbonPanel3
            // 
            this.ribbonPanel3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonPanel3.Controls.Add(this.ribBarImport);
            resources.ApplyResources(this.ribbonPanel3, "ribbonPanel3");
            this.ribbonPanel3.Name = "ribbonPanel3";
            this.ribbonPanel3.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel3.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel3.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // ribBarImport
            // 
            this.ribBarImport.AutoOverflowEnabled = true;
            this.ribBarImport.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribBarImport.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribBarImport.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.ribBarImport, "ribBarImport");
            this.ribBarImport.DragDropSupport = true;
            this.ribBarImport.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer10,
            this.itemContainer11,
            this.itemContainerSubsetImport});
            this.ribBarImport.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribBarImport.Name = "ribBarImport";
            this.ribBarImport.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribBarImport.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribBarImport.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer10
            // 
            this.itemContainer10.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer10.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer10.Name = "itemContainer10";
            this.itemContainer10.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnImportSheetDataFromText,
            this.btnImportSheetDataFromExcel});
            this.itemContainer10.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer10.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnImportSheetDataFromText
            // 
            this.btnImportSheetDataFromText.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportSheetDataFromText.Name = "btnImportSheetDataFromText";
            this.btnImportSheetDataFromText.Symbol = "\uF090";
            this.btnImportSheetDataFromText.SymbolColor = System.Drawing.Color.Gray;
            this.btnImportSheetDataFromText.SymbolSize = 16F;
            this.btnImportSheetDataFromText.Click += new System.EventHandler(this.btnImportSheetDataFromText_Click);
            // 
            // btnImportSheetDataFromExcel
            // 
            this.btnImportSheetDataFromExcel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportSheetDataFromExcel.Name = "btnImportSheetDataFromExcel";
            this.btnImportSheetDataFromExcel.Symbol = "\uF090";
            this.btnImportSheetDataFromExcel.SymbolColor = System.Drawing.Color.Gray;
            this.btnImportSheetDataFromExcel.SymbolSize = 16F;
            this.btnImportSheetDataFromExcel.Click += new System.EventHandler(this.btnImportSheetDataFromExcel_Click);
            // 
            // itemContainer11
            // 
            this.itemContainer11.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer11.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer11.Name = "itemContainer11";
            this.itemContainer11.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnImportSheetSetDataFromText,
            this.btnImportSheetSetDataFromExcel});
            this.itemContainer11.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer11.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnImportSheetSetDataFromText
            // 
            this.btnImportSheetSetDataFromText.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportSheetSetDataFromText.Name = "btnImportSheetSetDataFromText";
            this.btnImportSheetSetDataFromText.Symbol = "\uF090";
            this.btnImportSheetSetDataFromText.SymbolColor = System.Drawing.Color.Gray;
            this.btnImportSheetSetDataFromText.SymbolSize = 16F;
            this.btnImportSheetSetDataFromText.Click += new System.EventHandler(this.btnImportSheetSetDataFromText_Click);
            // 
            // btnImportSheetSetDataFromExcel
            // 
            this.btnImportSheetSetDataFromExcel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportSheetSetDataFromExcel.Name = "btnImportSheetSetDataFromExcel";
            this.btnImportSheetSetDataFromExcel.Symbol = "\uF090";
            this.btnImportSheetSetDataFromExcel.SymbolColor = System.Drawing.Color.Gray;
            this.btnImportSheetSetDataFromExcel.SymbolSize = 16F;
            this.btnImportSheetSetDataFromExcel.Click += new System.EventHandler(this.btnImportSheetSetDataFromExcel_Click);
            // 
            // itemContainerSubsetImport
            // 
            this.itemContainerSubsetImport.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainerSubsetImport.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainerSubsetImport.Name = "itemContainerSubsetImport";
            this.itemContainerSubsetImport.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnImportSubsetDataFromText,
            this.btnImportSubsetDataFromExcel});
            this.itemContainerSubsetImport.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainerSubsetImport.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // ribbonPanel2
            // 
            this.ribbonPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonPanel2.Controls.Add(this.rbnExport);
            resources.ApplyResources(this.ribbonPanel2, "ribbonPanel2");
            this.ribbonPanel2.Name = "ribbonPanel2";
            this.ribbonPanel2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // rbnExport
            // 
            this.rbnExport.AutoOverflowEnabled = true;
            this.rbnExport.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnExport.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnExport.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbnExport, "rbnExport");
            this.rbnExport.DragDropSupport = true;
            this.rbnExport.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer5,
            this.itemContainer6,
            this.itemContainerSubsetExport,
            this.itemContainer9});
            this.rbnExport.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbnExport.Name = "rbnExport";
            this.rbnExport.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbnExport.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnExport.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer5
            // 
            this.itemContainer5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer5.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExportSheetDataToText,
            this.btnExportSheetDataToExcel});
            this.itemContainer5.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer5.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnExportSheetDataToText
            // 
            this.btnExportSheetDataToText.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportSheetDataToText.Name = "btnExportSheetDataToText";
            this.btnExportSheetDataToText.Symbol = "\uF08B";
            this.btnExportSheetDataToText.SymbolColor = System.Drawing.Color.Gray;
            this.btnExportSheetDataToText.SymbolSize = 16F;
            this.btnExportSheetDataToText.Click += new System.EventHandler(this.btnExportSheetDataToText_Click);
            // 
            // btnExportSheetDataToExcel
            // 
            this.btnExportSheetDataToExcel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportSheetDataToExcel.Name = "btnExportSheetDataToExcel";
            this.btnExportSheetDataToExcel.Symbol = "\uF08B";
            this.btnExportSheetDataToExcel.SymbolColor = System.Drawing.Color.Gray;
            this.btnExportSheetDataToExcel.SymbolSize = 16F;
            this.btnExportSheetDataToExcel.Click += new System.EventHandler(this.btnExportSheetDataToExcel_Click);
            // 
            // itemContainer6
            // 
            this.itemContainer6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer6.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer6.Name = "itemContainer6";
            this.itemContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExportSheetSetDataToText,
            this.btnExportSheetSetDataToExcel});
            this.itemContainer6.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer6.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnExportSheetSetDataToText
            // 
            this.btnExportSheetSetDataToText.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportSheetSetDataToText.Name = "btnExportSheetSetDataToText";
            this.btnExportSheetSetDataToText.Symbol = "\uF08B";
            this.btnExportSheetSetDataToText.SymbolColor = System.Drawing.Color.Gray;
            this.btnExportSheetSetDataToText.SymbolSize = 16F;
            this.btnExportSheetSetDataToText.Click += new System.EventHandler(this.btnExportSheetSetDataToText_Click);
            // 
            // btnExportSheetSetDataToExcel
            // 
            this.btnExportSheetSetDataToExcel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportSheetSetDataToExcel.Name = "btnExportSheetSetDataToExcel";
            this.btnExportSheetSetDataToExcel.Symbol = "\uF08B";
            this.btnExportSheetSetDataToExcel.SymbolColor = System.Drawing.Color.Gray;
            this.btnExportSheetSetDataToExcel.SymbolSize = 16F;
            this.btnExportSheetSetDataToExcel.Click += new System.EventHandler(this.btnExportSheetSetDataToExcel_Click);
            // 
            // itemContainerSubsetExport
            // 
            this.itemContainerSubsetExport.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainerSubsetExport.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainerSubsetExport.Name = "itemContainerSubsetExport";
            this.itemContainerSubsetExport.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExportSubsetDataToText,
            this.btnExportSubsetDataToExcel});
            this.itemContainerSubsetExport.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainerSubsetExport.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer9
            // 
            this.itemContainer9.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer9.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer9.Name = "itemContainer9";
            this.itemContainer9.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCreateGridReport,
            this.btnReportPreview});
            this.itemContainer9.TitleMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer9.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnCreateGridReport
            // 
            this.btnCreateGridReport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnCreateGridReport.Name = "btnCreateGridReport";
            this.btnCreateGridReport.Symbol = "\uF00B";
            this.btnCreateGridReport.SymbolColor = System.Drawing.Color.Gray;
            this.btnCreateGridReport.SymbolSize = 16F;
            this.btnCreateGridReport.Click += new System.EventHandler(this.btnCreateGridReport_Click);
            // 
            // btnReportPreview
            // 
            this.btnReportPreview.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnReportPreview.Name = "btnReportPreview";
            this.btnReportPreview.Symbol = "\uF15C";
            this.btnReportPreview.SymbolColor = System.Drawing.Color.Gray;
            this.btnReportPreview.SymbolSize = 16F;
            this.btnReportPreview.Click += new System.EventHandler(this.btnReportPreview_Click);
            // 
            // office2007StartButton1
            // 
            this.office2007StartButton1.AutoExpandOnClick = true;
            this.office2007StartButton1.CanCustomize = false;
            this.office2007StartButton1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.office2007StartButton1.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.office2007StartButton1.Image = ((System.Drawing.Image)(resources.GetObject("office2007StartButton1.Image")));
            this.office2007StartButton1.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.office2007StartButton1.ImagePaddingHorizontal = 0;
            this.office2007StartButton1.ImagePaddingVertical = 1;
            this.office2007StartButton1.KeyTips = "F";
            this.office2007StartButton1.Name = "office2007StartButton1";
            this.office2007StartButton1.PopupType = DevComponents.DotNetBar.ePopupType.ToolBar;
            this.office2007StartButton1.ShowSubItems = false;
            resources.ApplyResources(this.office2007StartButton1, "office2007StartButton1");
            this.office2007StartButton1.Click += new System.EventHandler(this.office2007StartButton1_Click);
            // 
            // rbnHome
            // 
            this.rbnHome.Checked = true;
            this.rbnHome.KeyTips = "H";
            this.rbnHome.Name = "rbnHome";
            this.rbnHome.Panel = this.ribbonPanel1;
            resources.ApplyResources(this.rbnHome, "rbnHome");
            this.rbnHome.Click += new System.EventHandler(this.rbnHome_Click);
            // 
            // rbnTabExport
            // 
            this.rbnTabExport.KeyTips = "E";
            this.rbnTabExport.Name = "rbnTabExport";
            this.rbnTabExport.Panel = this.ribbonPanel2;
            resources.ApplyResources(this.rbnTabExport, "rbnTabExport");
            this.rbnTabExport.Click += new System.EventHandler(this.rbnTabExport_Click);
            // 
            // ribTabImport
            // 
            this.ribTabImport.Name = "ribTabImport";
            this.ribTabImport.Panel = this.ribbonPanel3;
            resources.ApplyResources(this.ribTabImport, "ribTabImport");
            this.ribTabImport.Click += new System.EventHandler(this.ribTabImport_Click);
            // 
            // btnStyle
            // 
            this.btnStyle.AutoExpandOnClick = true;
            this.btnStyle.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Center;
            this.btnStyle.KeyTips = "Y";
            this.btnStyle.Name = "btnStyle";
            this.btnStyle.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonStyleMetro,
            this.buttonStyleOffice2010Black,
            this.buttonStyleOffice2010Blue,
            this.buttonStyleOffice2010Silver,
            this.buttonWindows7,
            this.btnStyle2007Black,
            this.btnStyle2007Blue,
            this.btnStyle2007Silver,
            this.btnStyle2012Light,
            this.colorPickerCustom});
            resources.ApplyResources(this.btnStyle, "btnStyle");
            // 
            // buttonStyleMetro
            // 
            this.buttonStyleMetro.Checked = true;
            this.buttonStyleMetro.Command = this.themeCommand;
            resources.ApplyResources(this.buttonStyleMetro, "buttonStyleMetro");
            this.buttonStyleMetro.Name = "buttonStyleMetro";
            this.buttonStyleMetro.OptionGroup = "style";
            // 
            // themeCommand
            // 
            this.themeCommand.Name = "themeCommand";
            this.themeCommand.Executed += new System.EventHandler(this.themeCommand_Executed);
            // 
            // buttonStyleOffice2010Black
            // 
            this.buttonStyleOffice2010Black.Command = this.themeCommand;
            resources.ApplyResources(this.buttonStyleOffice2010Black, "buttonStyleOffice2010Black");
            this.buttonStyleOffice2010Black.Name = "buttonStyleOffice2010Black";
            this.buttonStyleOffice2010Black.OptionGroup = "style";
            // 
            // buttonStyleOffice2010Blue
            // 
            this.buttonStyleOffice2010Blue.Command = this.themeCommand;
            resources.ApplyResources(this.buttonStyleOffice2010Blue, "buttonStyleOffice2010Blue");
            this.buttonStyleOffice2010Blue.Name = "buttonStyleOffice2010Blue";
            this.buttonStyleOffice2010Blue.OptionGroup = "style";
            // 
            // buttonStyleOffice2010Silver
            // 
            this.buttonStyleOffice2010Silver.Command = this.themeCommand;
            resources.ApplyResources(this.buttonStyleOffice2010Silver, "buttonStyleOffice2010Silver");
            this.buttonStyleOffice2010Silver.Name = "buttonStyleOffice2010Silver";
            this.buttonStyleOffice2010Silver.OptionGroup = "style";
            // 
            // buttonWindows7
            // 
            this.buttonWindows7.Command = this.themeCommand;
            resources.ApplyResources(this.buttonWindows7, "buttonWindows7");
            this.buttonWindows7.Name = "buttonWindows7";
            this.buttonWindows7.OptionGroup = "style";
            // 
            // btnStyle2007Black
            // 
            this.btnStyle2007Black.Command = this.themeCommand;
            resources.ApplyResources(this.btnStyle2007Black, "btnStyle2007Black");
            this.btnStyle2007Black.Name = "btnStyle2007Black";
            this.btnStyle2007Black.OptionGroup = "style";
            // 
            // btnStyle2007Blue
            // 
            this.btnStyle2007Blue.Command = this.themeCommand;
            resources.ApplyResources(this.btnStyle2007Blue, "btnStyle2007Blue");
            this.btnStyle2007Blue.Name = "btnStyle2007Blue";
            this.btnStyle2007Blue.OptionGroup = "style";
            // 
            // btnStyle2007Silver
            // 
            this.btnStyle2007Silver.Command = this.themeCommand;
            resources.ApplyResources(this.btnStyle2007Silver, "btnStyle2007Silver");
            this.btnStyle2007Silver.Name = "btnStyle2007Silver";
            this.btnStyle2007Silver.OptionGroup = "style";
            // 
            // btnStyle2012Light
            // 
            this.btnStyle2012Light.Command = this.themeCommand;
            resources.ApplyResources(this.btnStyle2012Light, "btnStyle2012Light");
            this.btnStyle2012Light.Name = "btnStyle2012Light";
            this.btnStyle2012Light.OptionGroup = "style";
            // 
            // colorPickerCustom
            // 
            this.colorPickerCustom.Name = "colorPickerCustom";
            resources.ApplyResources(this.colorPickerCustom, "colorPickerCustom");
            this.colorPickerCustom.SelectedColorChanged += new System.EventHandler(this.colorPickerCustom_SelectedColorChanged);
            this.colorPickerCustom.ColorPreview += new DevComponents.DotNetBar.ColorPreviewEventHandler(this.colorPickerCustom_ColorPreview);
            this.colorPickerCustom.ExpandChange += new System.EventHandler(this.colorPickerCustom_ExpandChange);
            // 
            // btnOpenQAT
            // 
            this.btnOpenQAT.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenQAT.Image")));
            this.btnOpenQAT.KeyTips = "O";
            this.btnOpenQAT.Name = "btnOpenQAT";
            this.btnOpenQAT.Click += new System.EventHandler(this.btnOpenQAT_Click);
            // 
            // btnApplyQAT
            // 
            this.btnApplyQAT.Image = ((System.Drawing.Image)(resources.GetObject("btnApplyQAT.Image")));
            this.btnApplyQAT.Name = "btnApplyQAT";
            this.btnApplyQAT.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnSaveQAT
            // 
            this.btnSaveQAT.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveQAT.Image")));
            this.btnSaveQAT.KeyTips = "S";
            this.btnSaveQAT.Name = "btnSaveQAT";
            this.btnSaveQAT.Click += new System.EventHandler(this.btnSaveQAT_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.AutoExpandOnClick = true;
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.KeyTips = "Q";
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnJTBSSM,
            this.btnJTBSSMDoc,
            this.buttonCheckForUpdate});
            // 
            // btnJTBSSM
            // 
            this.btnJTBSSM.KeyTips = "J";
            this.btnJTBSSM.Name = "btnJTBSSM";
            resources.ApplyResources(this.btnJTBSSM, "btnJTBSSM");
            this.btnJTBSSM.Click += new System.EventHandler(this.btnJTBSSM_Click);
            // 
            // btnJTBSSMDoc
            // 
            this.btnJTBSSMDoc.KeyTips = "J";
            this.btnJTBSSMDoc.Name = "btnJTBSSMDoc";
            this.btnJTBSSMDoc.Click += new System.EventHandler(this.btnJTBSSMDoc_Click);
            // 
            // buttonCheckForUpdate
            // 
            this.buttonCheckForUpdate.Name = "buttonCheckForUpdate";
            resources.ApplyResources(this.buttonCheckForUpdate, "buttonCheckForUpdate");
            this.buttonCheckForUpdate.Click += new System.EventHandler(this.buttonCheckForUpdate_Click);
            // 
            // qatCustomizeItem1
            // 
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            // 
            // grpLeft
            // 
            this.grpLeft.BackColor = System.Drawing.Color.Transparent;
            this.grpLeft.CanvasColor = System.Drawing.SystemColors.Control;
            this.grpLeft.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.grpLeft.Controls.Add(this.advTree1);
            this.grpLeft.Controls.Add(this.previewPanel);
            this.grpLeft.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.grpLeft, "grpLeft");
            this.grpLeft.Name = "grpLeft";
            this.grpLeft.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.grpLeft.Style.BackColorGradientAngle = 90;
            this.grpLeft.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.grpLeft.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpLeft.Style.BorderBottomWidth = 1;
            this.grpLeft.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.grpLeft.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpLeft.Style.BorderLeftWidth = 1;
            this.grpLeft.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpLeft.Style.BorderRightWidth = 1;
            this.grpLeft.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpLeft.Style.BorderTopWidth = 1;
            this.grpLeft.Style.CornerDiameter = 4;
            this.grpLeft.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.grpLeft.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.grpLeft.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.grpLeft.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.grpLeft.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpLeft.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // advTree1
            // 
            this.advTree1.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTree1.BackColor = System.Drawing.SystemColors.Window;
            this.advTree1.BackgroundStyle.Class = "TreeBorderKey";
            this.advTree1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.advTree1.CausesValidation = false;
            resources.ApplyResources(this.advTree1, "advTree1");
            this.advTree1.DragDropEnabled = false;
            this.advTree1.DragDropNodeCopyEnabled = false;
            this.advTree1.EndCellEditingOnLostFocus = false;
            this.advTree1.ExpandButtonType = DevComponents.AdvTree.eExpandButtonType.None;
            this.advTree1.HotTracking = true;
            this.advTree1.ImageList = this.imageList12;
            this.advTree1.KeyboardSearchEnabled = false;
            this.advTree1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.advTree1.MultiSelect = true;
            this.advTree1.MultiSelectRule = DevComponents.AdvTree.eMultiSelectRule.SameLevelAll;
            this.advTree1.Name = "advTree1";
            this.advTree1.NodesConnector = this.nodeConnector1;
            this.advTree1.NodeStyle = this.elementStyle1;
            this.advTree1.PathSeparator = ";";
            this.advTree1.Styles.Add(this.elementStyle1);
            this.advTree1.BeforeCollapse += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeCollapse);
            this.advTree1.BeforeExpand += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeExpand);
            this.advTree1.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeNodeSelect);
            this.advTree1.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeSelect_1);
            this.advTree1.AfterNodeDeselect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTree1_AfterNodeDeselect);
            this.advTree1.BeforeNodeDrop += new DevComponents.AdvTree.TreeDragDropEventHandler(this.AdvTree1_BeforeNodeDrop);
            this.advTree1.AfterNodeDrop += new DevComponents.AdvTree.TreeDragDropEventHandler(this.AdvTree1_AfterNodeDrop);
            this.advTree1.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advTree1_NodeClick);
            this.advTree1.Click += new System.EventHandler(this.advTree1_Click);
            this.advTree1.DragDrop += new System.Windows.Forms.DragEventHandler(this.advTree1_DragDrop);
            this.advTree1.DragEnter += new System.Windows.Forms.DragEventHandler(this.advTree1_DragEnter);
            this.advTree1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.advTree1_KeyUp);
            this.advTree1.MouseLeave += new System.EventHandler(this.advTree1_MouseLeave);
            this.advTree1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.advTree1_MouseMove);
            this.advTree1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.advTree1_MouseUp);
            // 
            // imageList12
            // 
            this.imageList12.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList12.ImageStream")));
            this.imageList12.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList12.Images.SetKeyName(0, "SheetSet.ico");
            this.imageList12.Images.SetKeyName(1, "Subset.ico");
            this.imageList12.Images.SetKeyName(2, "sheet.ico");
            this.imageList12.Images.SetKeyName(3, "AvailableForCheckOut.ico");
            this.imageList12.Images.SetKeyName(4, "CheckedOutToYou.ico");
            this.imageList12.Images.SetKeyName(5, "NotVaultFile.ico");
            this.imageList12.Images.SetKeyName(6, "AvailableToBeCheckedOut_butLocalCopyIsNewer.ico");
            this.imageList12.Images.SetKeyName(7, "CheckedOutByYou.ico");
            this.imageList12.Images.SetKeyName(8, "HistoricalRevisionFile.ico");
            this.imageList12.Images.SetKeyName(9, "Locked_Not Up-to-date.ico");
            this.imageList12.Images.SetKeyName(10, "Locked_Up-to-date.ico");
            this.imageList12.Images.SetKeyName(11, "NotMatchWithLatestVersion.ico");
            this.imageList12.Images.SetKeyName(12, "QuickChangeByAnotherUser.ico");
            this.imageList12.Images.SetKeyName(13, "StatusNotDetermined.ico");
            this.imageList12.Images.SetKeyName(14, "sheet missing.ico");
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // previewPanel
            // 
            this.previewPanel.BackColor = System.Drawing.SystemColors.Control;
            this.previewPanel.Controls.Add(this.picturePreview);
            resources.ApplyResources(this.previewPanel, "previewPanel");
            this.previewPanel.Name = "previewPanel";
            // 
            // picturePreview
            // 
            this.picturePreview.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.picturePreview, "picturePreview");
            this.picturePreview.Name = "picturePreview";
            this.picturePreview.TabStop = false;
            // 
            // grpRight
            // 
            this.grpRight.BackColor = System.Drawing.Color.Transparent;
            this.grpRight.CanvasColor = System.Drawing.SystemColors.Control;
            this.grpRight.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.grpRight.Controls.Add(this.grpSheetCustomProperties);
            this.grpRight.Controls.Add(this.WindowsPanelSheetCustom);
            this.grpRight.Controls.Add(this.grpSheetProperties);
            this.grpRight.Controls.Add(this.WindowsPanelSheetProp);
            this.grpRight.Controls.Add(this.grpSubsetProperties);
            this.grpRight.Controls.Add(this.panelSheetSetProp);
            this.grpRight.Controls.Add(this.WindowsPanelSheetSetProp);
            this.grpRight.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.grpRight, "grpRight");
            this.grpRight.Name = "grpRight";
            this.grpRight.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.grpRight.Style.BackColorGradientAngle = 90;
            this.grpRight.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.grpRight.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpRight.Style.BorderBottomWidth = 1;
            this.grpRight.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.grpRight.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpRight.Style.BorderLeftWidth = 1;
            this.grpRight.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpRight.Style.BorderRightWidth = 1;
            this.grpRight.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpRight.Style.BorderTopWidth = 1;
            this.grpRight.Style.CornerDiameter = 4;
            this.grpRight.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.grpRight.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.grpRight.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.grpRight.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.grpRight.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpRight.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // grpSheetCustomProperties
            // 
            this.grpSheetCustomProperties.BackColor = System.Drawing.Color.White;
            this.grpSheetCustomProperties.CanvasColor = System.Drawing.SystemColors.Control;
            this.grpSheetCustomProperties.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.grpSheetCustomProperties.Controls.Add(this.gridControl2);
            this.grpSheetCustomProperties.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.grpSheetCustomProperties, "grpSheetCustomProperties");
            this.grpSheetCustomProperties.Name = "grpSheetCustomProperties";
            this.grpSheetCustomProperties.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.grpSheetCustomProperties.Style.BackColorGradientAngle = 90;
            this.grpSheetCustomProperties.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.grpSheetCustomProperties.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSheetCustomProperties.Style.BorderBottomWidth = 1;
            this.grpSheetCustomProperties.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.grpSheetCustomProperties.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSheetCustomProperties.Style.BorderLeftWidth = 1;
            this.grpSheetCustomProperties.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSheetCustomProperties.Style.BorderRightWidth = 1;
            this.grpSheetCustomProperties.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSheetCustomProperties.Style.BorderTopWidth = 1;
            this.grpSheetCustomProperties.Style.CornerDiameter = 4;
            this.grpSheetCustomProperties.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.grpSheetCustomProperties.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.grpSheetCustomProperties.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.grpSheetCustomProperties.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.grpSheetCustomProperties.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpSheetCustomProperties.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // gridControl2
            // 
            this.gridControl2.DataRowTemplate = this.dataRowTemplate2;
            this.gridControl2.DataRowTemplateStyles.Add(this.dataRowStyle1);
            resources.ApplyResources(this.gridControl2, "gridControl2");
            this.gridControl2.FixedColumnSplitter.Visible = true;
            this.gridControl2.FixedHeaderRows.Add(this.columnManagerRow2);
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.ScrollBars = Xceed.Grid.GridScrollBars.Vertical;
            this.gridControl2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.gridControl2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridControl2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControl2.SelectionVisualStyle.ForeColor = System.Drawing.Color.White;
            this.gridControl2.ShowFocusRectangle = true;
            this.gridControl2.ShowUnlinkedColumns = false;
            this.gridControl2.SingleClickEdit = true;
            this.gridControl2.CurrentCellChanged += new System.EventHandler(this.gridControl2_CurrentCellChanged);
            this.gridControl2.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);
            this.gridControl2.SelectedRowsChanged += new System.EventHandler(this.gridControl2_SelectedRowsChanged);
            this.gridControl2.Enter += new System.EventHandler(this.GridEnterEvent);
            this.gridControl2.Resize += new System.EventHandler(this.gridControl2_Resize);
            this.dataRowTemplate2.CellValueChanged += new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
            // 
            // WindowsPanelSheetCustom
            // 
            this.WindowsPanelSheetCustom.BackColor = System.Drawing.Color.Navy;
            this.WindowsPanelSheetCustom.Controls.Add(this.lblSheetCustomProperties);
            resources.ApplyResources(this.WindowsPanelSheetCustom, "WindowsPanelSheetCustom");
            this.WindowsPanelSheetCustom.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.WindowsPanelSheetCustom.Name = "WindowsPanelSheetCustom";
            // 
            // lblSheetCustomProperties
            // 
            resources.ApplyResources(this.lblSheetCustomProperties, "lblSheetCustomProperties");
            this.lblSheetCustomProperties.ForeColor = System.Drawing.Color.White;
            this.lblSheetCustomProperties.Name = "lblSheetCustomProperties";
            // 
            // grpSheetProperties
            // 
            this.grpSheetProperties.BackColor = System.Drawing.Color.White;
            this.grpSheetProperties.CanvasColor = System.Drawing.SystemColors.Control;
            this.grpSheetProperties.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.grpSheetProperties.Controls.Add(this.gridControl1);
            this.grpSheetProperties.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.grpSheetProperties, "grpSheetProperties");
            this.grpSheetProperties.Name = "grpSheetProperties";
            this.grpSheetProperties.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.grpSheetProperties.Style.BackColorGradientAngle = 90;
            this.grpSheetProperties.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.grpSheetProperties.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSheetProperties.Style.BorderBottomWidth = 1;
            this.grpSheetProperties.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.grpSheetProperties.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSheetProperties.Style.BorderLeftWidth = 1;
            this.grpSheetProperties.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSheetProperties.Style.BorderRightWidth = 1;
            this.grpSheetProperties.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSheetProperties.Style.BorderTopWidth = 1;
            this.grpSheetProperties.Style.CornerDiameter = 4;
            this.grpSheetProperties.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.grpSheetProperties.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.grpSheetProperties.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.grpSheetProperties.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.grpSheetProperties.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpSheetProperties.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // gridControl1
            // 
            this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.FixedColumnSplitter.AllowDrop = true;
            this.gridControl1.FixedColumnSplitter.AllowRepositioning = true;
            this.gridControl1.FixedColumnSplitter.Visible = true;
            this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ScrollBars = Xceed.Grid.GridScrollBars.Vertical;
            this.gridControl1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControl1.SingleClickEdit = true;
            this.gridControl1.CurrentCellChanged += new System.EventHandler(this.gridControl1_CurrentCellChanged);
            this.gridControl1.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);
            this.gridControl1.SelectedRowsChanged += new System.EventHandler(this.gridControl1_SelectedRowsChanged);
            this.gridControl1.Enter += new System.EventHandler(this.GridEnterEvent);
            this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
            this.dataRowTemplate1.AllowCellNavigation = true;
            this.dataRowTemplate1.CellValueChanged += new System.EventHandler(this.dataRowTemplate1_CellValueChanged);
            this.columnManagerRow1.AutoHeightMode = Xceed.Grid.AutoHeightMode.CellsExcludingMerged;
            // 
            // WindowsPanelSheetProp
            // 
            this.WindowsPanelSheetProp.BackColor = System.Drawing.Color.Navy;
            this.WindowsPanelSheetProp.Controls.Add(this.lblSheetProperties);
            resources.ApplyResources(this.WindowsPanelSheetProp, "WindowsPanelSheetProp");
            this.WindowsPanelSheetProp.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.WindowsPanelSheetProp.Name = "WindowsPanelSheetProp";
            // 
            // lblSheetProperties
            // 
            resources.ApplyResources(this.lblSheetProperties, "lblSheetProperties");
            this.lblSheetProperties.Name = "lblSheetProperties";
            // 
            // grpSubsetProperties
            // 
            this.grpSubsetProperties.BackColor = System.Drawing.Color.Navy;
            this.grpSubsetProperties.CanvasColor = System.Drawing.SystemColors.Control;
            this.grpSubsetProperties.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.grpSubsetProperties.Controls.Add(this.gridSubsetProperties);
            this.grpSubsetProperties.Controls.Add(this.lblSubsetProperties);
            this.grpSubsetProperties.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.grpSubsetProperties, "grpSubsetProperties");
            this.grpSubsetProperties.Name = "grpSubsetProperties";
            this.grpSubsetProperties.Style.BackColorGradientAngle = 90;
            this.grpSubsetProperties.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSubsetProperties.Style.BorderBottomWidth = 1;
            this.grpSubsetProperties.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.grpSubsetProperties.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSubsetProperties.Style.BorderLeftWidth = 1;
            this.grpSubsetProperties.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSubsetProperties.Style.BorderRightWidth = 1;
            this.grpSubsetProperties.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpSubsetProperties.Style.BorderTopWidth = 1;
            this.grpSubsetProperties.Style.CornerDiameter = 4;
            this.grpSubsetProperties.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.grpSubsetProperties.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.grpSubsetProperties.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.grpSubsetProperties.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpSubsetProperties.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // gridSubsetProperties
            // 
            this.gridSubsetProperties.DataRowTemplate = this.dataRowSubsetTemplate;
            resources.ApplyResources(this.gridSubsetProperties, "gridSubsetProperties");
            this.gridSubsetProperties.FixedHeaderRows.Add(this.columnManagerRowSubset);
            this.gridSubsetProperties.Name = "gridSubsetProperties";
            this.gridSubsetProperties.ScrollBars = Xceed.Grid.GridScrollBars.Both;
            this.gridSubsetProperties.CurrentRowChanged += new System.EventHandler(this.gridSubsetProperties_CurrentRowChanged);
            this.gridSubsetProperties.CurrentCellChanged += new System.EventHandler(this.gridSubsetProperties_CurrentCellChanged);
            this.gridSubsetProperties.SelectedRowsChanged += new System.EventHandler(this.gridSubsetProperties_SelectedRowsChanged);
            this.gridSubsetProperties.Resize += new System.EventHandler(this.gridSubsetProperties_Resize);
            // 
            // lblSubsetProperties
            // 
            this.lblSubsetProperties.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblSubsetProperties, "lblSubsetProperties");
            this.lblSubsetProperties.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblSubsetProperties.Name = "lblSubsetProperties";
            // 
            // panelSheetSetProp
            // 
            resources.ApplyResources(this.panelSheetSetProp, "panelSheetSetProp");
            this.panelSheetSetProp.Controls.Add(this.expPanelSheetSetCustomProp);
            this.panelSheetSetProp.Controls.Add(this.expPanelSheetCreation);
            this.panelSheetSetProp.Controls.Add(this.expPanelSheetCustomProp);
            this.panelSheetSetProp.Controls.Add(this.expPanelProjectControl);
            this.panelSheetSetProp.Controls.Add(this.expPanelSheetSet);
            this.panelSheetSetProp.Name = "panelSheetSetProp";
            // 
            // expPanelSheetSetCustomProp
            // 
            resources.ApplyResources(this.expPanelSheetSetCustomProp, "expPanelSheetSetCustomProp");
            this.expPanelSheetSetCustomProp.CanvasColor = System.Drawing.SystemColors.Control;
            this.expPanelSheetSetCustomProp.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expPanelSheetSetCustomProp.Controls.Add(this.gridSheetSetCustomProp);
            this.expPanelSheetSetCustomProp.DisabledBackColor = System.Drawing.Color.Empty;
            this.expPanelSheetSetCustomProp.ExpandOnTitleClick = true;
            this.expPanelSheetSetCustomProp.Name = "expPanelSheetSetCustomProp";
            this.expPanelSheetSetCustomProp.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expPanelSheetSetCustomProp.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expPanelSheetSetCustomProp.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expPanelSheetSetCustomProp.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expPanelSheetSetCustomProp.Style.GradientAngle = 90;
            this.expPanelSheetSetCustomProp.TitleHeight = 20;
            this.expPanelSheetSetCustomProp.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expPanelSheetSetCustomProp.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expPanelSheetSetCustomProp.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expPanelSheetSetCustomProp.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expPanelSheetSetCustomProp.TitleStyle.GradientAngle = 90;
            this.expPanelSheetSetCustomProp.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expPanelSheetSetCustomProp_ExpandedChanged);
            // 
            // gridSheetSetCustomProp
            // 
            this.gridSheetSetCustomProp.BackColor = System.Drawing.Color.White;
            this.gridSheetSetCustomProp.DataRowTemplate = this.dataRow6;
            resources.ApplyResources(this.gridSheetSetCustomProp, "gridSheetSetCustomProp");
            this.gridSheetSetCustomProp.FixedHeaderRows.Add(this.columnManagerRow8);
            this.gridSheetSetCustomProp.Name = "gridSheetSetCustomProp";
            this.gridSheetSetCustomProp.ScrollBars = Xceed.Grid.GridScrollBars.Both;
            this.gridSheetSetCustomProp.SingleClickEdit = true;
            this.gridSheetSetCustomProp.CurrentRowChanged += new System.EventHandler(this.gridSheetSetCustomProp_CurrentRowChanged);
            this.gridSheetSetCustomProp.CurrentCellChanged += new System.EventHandler(this.gridSheetSetCustomProp_CurrentCellChanged);
            this.gridSheetSetCustomProp.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);
            this.gridSheetSetCustomProp.Enter += new System.EventHandler(this.GridEnterEvent);
            this.gridSheetSetCustomProp.Resize += new System.EventHandler(this.gridSheetSetCustomProp_Resize);
            this.dataRow6.RowSelector.Click += new System.EventHandler(this.dataRow6_RowSelector_Click);
            this.dataRow6.CellValueChanged += new System.EventHandler(this.dataRowTemplate2_CellValueChanged);
            this.columnManagerRow8.AutoHeightMode = Xceed.Grid.AutoHeightMode.CellsExcludingMerged;
            resources.ApplyResources(this.columnManagerRow8, "columnManagerRow8");
            // 
            // expPanelSheetCreation
            // 
            resources.ApplyResources(this.expPanelSheetCreation, "expPanelSheetCreation");
            this.expPanelSheetCreation.CanvasColor = System.Drawing.SystemColors.Control;
            this.expPanelSheetCreation.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expPanelSheetCreation.Controls.Add(this.gridSheetCreation);
            this.expPanelSheetCreation.DisabledBackColor = System.Drawing.Color.Empty;
            this.expPanelSheetCreation.ExpandOnTitleClick = true;
            this.expPanelSheetCreation.Name = "expPanelSheetCreation";
            this.expPanelSheetCreation.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expPanelSheetCreation.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expPanelSheetCreation.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expPanelSheetCreation.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expPanelSheetCreation.Style.GradientAngle = 90;
            this.expPanelSheetCreation.TitleHeight = 20;
            this.expPanelSheetCreation.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expPanelSheetCreation.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expPanelSheetCreation.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expPanelSheetCreation.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expPanelSheetCreation.TitleStyle.GradientAngle = 90;
            this.expPanelSheetCreation.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expPanelSheetCreation_ExpandedChanged);
            // 
            // gridSheetCreation
            // 
            this.gridSheetCreation.BackColor = System.Drawing.Color.White;
            this.gridSheetCreation.DataRowTemplate = this.dataRow5;
            resources.ApplyResources(this.gridSheetCreation, "gridSheetCreation");
            this.gridSheetCreation.FixedHeaderRows.Add(this.columnManagerRow7);
            this.gridSheetCreation.Name = "gridSheetCreation";
            this.gridSheetCreation.ScrollBars = Xceed.Grid.GridScrollBars.Both;
            this.gridSheetCreation.SingleClickEdit = true;
            this.gridSheetCreation.CurrentRowChanged += new System.EventHandler(this.gridSheetCreation_CurrentRowChanged);
            this.gridSheetCreation.CurrentCellChanged += new System.EventHandler(this.gridSheetCreation_CurrentCellChanged);
            this.gridSheetCreation.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);
            this.gridSheetCreation.Enter += new System.EventHandler(this.GridEnterEvent);
            this.gridSheetCreation.Resize += new System.EventHandler(this.gridSheetCreation_Resize);
            this.dataRow5.RowSelector.Click += new System.EventHandler(this.dataRow5_RowSelector_Click);
            this.columnManagerRow7.AutoHeightMode = Xceed.Grid.AutoHeightMode.CellsExcludingMerged;
            // 
            // expPanelSheetCustomProp
            // 
            resources.ApplyResources(this.expPanelSheetCustomProp, "expPanelSheetCustomProp");
            this.expPanelSheetCustomProp.CanvasColor = System.Drawing.SystemColors.Control;
            this.expPanelSheetCustomProp.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expPanelSheetCustomProp.Controls.Add(this.gridSheetCustomProp);
            this.expPanelSheetCustomProp.DisabledBackColor = System.Drawing.Color.Empty;
            this.expPanelSheetCustomProp.ExpandOnTitleClick = true;
            this.expPanelSheetCustomProp.Name = "expPanelSheetCustomProp";
            this.expPanelSheetCustomProp.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expPanelSheetCustomProp.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expPanelSheetCustomProp.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expPanelSheetCustomProp.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expPanelSheetCustomProp.Style.GradientAngle = 90;
            this.expPanelSheetCustomProp.TitleHeight = 20;
            this.expPanelSheetCustomProp.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expPanelSheetCustomProp.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expPanelSheetCustomProp.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expPanelSheetCustomProp.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expPanelSheetCustomProp.TitleStyle.GradientAngle = 90;
            this.expPanelSheetCustomProp.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expPanelSheetCustomProp_ExpandedChanged);
            // 
            // gridSheetCustomProp
            // 
            this.gridSheetCustomProp.BackColor = System.Drawing.Color.White;
            this.gridSheetCustomProp.DataRowTemplate = this.dataRow4;
            resources.ApplyResources(this.gridSheetCustomProp, "gridSheetCustomProp");
            this.gridSheetCustomProp.FixedHeaderRows.Add(this.columnManagerRow6);
            this.gridSheetCustomProp.Name = "gridSheetCustomProp";
            this.gridSheetCustomProp.ScrollBars = Xceed.Grid.GridScrollBars.Both;
            this.gridSheetCustomProp.SingleClickEdit = true;
            this.gridSheetCustomProp.CurrentRowChanged += new System.EventHandler(this.gridSheetCustomProp_CurrentRowChanged);
            this.gridSheetCustomProp.CurrentCellChanged += new System.EventHandler(this.gridSheetCustomProp_CurrentCellChanged);
            this.gridSheetCustomProp.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);
            this.gridSheetCustomProp.Enter += new System.EventHandler(this.GridEnterEvent);
            this.gridSheetCustomProp.Resize += new System.EventHandler(this.gridSheetCustomProp_Resize);
            this.dataRow4.RowSelector.Click += new System.EventHandler(this.dataRow4_RowSelector_Click);
            this.columnManagerRow6.AutoHeightMode = Xceed.Grid.AutoHeightMode.CellsExcludingMerged;
            // 
            // expPanelProjectControl
            // 
            resources.ApplyResources(this.expPanelProjectControl, "expPanelProjectControl");
            this.expPanelProjectControl.CanvasColor = System.Drawing.SystemColors.Control;
            this.expPanelProjectControl.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expPanelProjectControl.Controls.Add(this.gridProjectControl);
            this.expPanelProjectControl.DisabledBackColor = System.Drawing.Color.Empty;
            this.expPanelProjectControl.ExpandOnTitleClick = true;
            this.expPanelProjectControl.Name = "expPanelProjectControl";
            this.expPanelProjectControl.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expPanelProjectControl.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expPanelProjectControl.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expPanelProjectControl.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expPanelProjectControl.Style.GradientAngle = 90;
            this.expPanelProjectControl.TitleHeight = 20;
            this.expPanelProjectControl.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expPanelProjectControl.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expPanelProjectControl.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expPanelProjectControl.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expPanelProjectControl.TitleStyle.GradientAngle = 90;
            this.expPanelProjectControl.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expPanelProjectControl_ExpandedChanged);
            // 
            // gridProjectControl
            // 
            this.gridProjectControl.BackColor = System.Drawing.Color.White;
            this.gridProjectControl.DataRowTemplate = this.dataRow3;
            resources.ApplyResources(this.gridProjectControl, "gridProjectControl");
            this.gridProjectControl.FixedHeaderRows.Add(this.columnManagerRow5);
            this.gridProjectControl.HideSelection = false;
            this.gridProjectControl.Name = "gridProjectControl";
            this.gridProjectControl.ScrollBars = Xceed.Grid.GridScrollBars.Both;
            this.gridProjectControl.SingleClickEdit = true;
            this.gridProjectControl.CurrentRowChanged += new System.EventHandler(this.gridProjectControl_CurrentRowChanged);
            this.gridProjectControl.CurrentCellChanged += new System.EventHandler(this.gridProjectControl_CurrentCellChanged);
            this.gridProjectControl.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);
            this.gridProjectControl.Enter += new System.EventHandler(this.GridEnterEvent);
            this.gridProjectControl.Resize += new System.EventHandler(this.gridProjectControl_Resize);
            this.dataRow3.RowSelector.Click += new System.EventHandler(this.dataRow3_RowSelector_Click);
            this.columnManagerRow5.AutoHeightMode = Xceed.Grid.AutoHeightMode.CellsExcludingMerged;
            // 
            // expPanelSheetSet
            // 
            resources.ApplyResources(this.expPanelSheetSet, "expPanelSheetSet");
            this.expPanelSheetSet.CanvasColor = System.Drawing.SystemColors.Control;
            this.expPanelSheetSet.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expPanelSheetSet.Controls.Add(this.gridSheetSetProp);
            this.expPanelSheetSet.DisabledBackColor = System.Drawing.Color.Empty;
            this.expPanelSheetSet.ExpandOnTitleClick = true;
            this.expPanelSheetSet.Name = "expPanelSheetSet";
            this.expPanelSheetSet.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expPanelSheetSet.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expPanelSheetSet.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expPanelSheetSet.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.expPanelSheetSet.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expPanelSheetSet.Style.GradientAngle = 90;
            this.expPanelSheetSet.TitleHeight = 20;
            this.expPanelSheetSet.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expPanelSheetSet.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expPanelSheetSet.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expPanelSheetSet.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expPanelSheetSet.TitleStyle.GradientAngle = 90;
            this.expPanelSheetSet.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expPanelSheetSet_ExpandedChanged);
            // 
            // gridSheetSetProp
            // 
            this.gridSheetSetProp.BackColor = System.Drawing.Color.White;
            this.gridSheetSetProp.DataRowTemplate = this.dataRow1;
            resources.ApplyResources(this.gridSheetSetProp, "gridSheetSetProp");
            this.gridSheetSetProp.FixedHeaderRows.Add(this.columnManagerRow3);
            this.gridSheetSetProp.Name = "gridSheetSetProp";
            this.gridSheetSetProp.ScrollBars = Xceed.Grid.GridScrollBars.Both;
            this.gridSheetSetProp.SingleClickEdit = true;
            this.gridSheetSetProp.CurrentRowChanged += new System.EventHandler(this.gridSheetSetProp_CurrentRowChanged);
            this.gridSheetSetProp.CurrentCellChanged += new System.EventHandler(this.gridSheetSetProp_CurrentCellChanged);
            this.gridSheetSetProp.CurrentColumnChanged += new System.EventHandler(this.gridControl1_CurrentColumnChanged);
            this.gridSheetSetProp.Enter += new System.EventHandler(this.GridEnterEvent);
            this.gridSheetSetProp.Leave += new System.EventHandler(this.gridSheetSetProp_Leave);
            this.gridSheetSetProp.Resize += new System.EventHandler(this.gridSheetSetProp_Resize);
            this.dataRow1.RowSelector.Click += new System.EventHandler(this.dataRow1_RowSelector_Click);
            this.columnManagerRow3.AutoHeightMode = Xceed.Grid.AutoHeightMode.CellsExcludingMerged;
            // 
            // WindowsPanelSheetSetProp
            // 
            this.WindowsPanelSheetSetProp.BackColor = System.Drawing.Color.Navy;
            this.WindowsPanelSheetSetProp.Controls.Add(this.lblSheetSetProperties);
            resources.ApplyResources(this.WindowsPanelSheetSetProp, "WindowsPanelSheetSetProp");
            this.WindowsPanelSheetSetProp.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.WindowsPanelSheetSetProp.Name = "WindowsPanelSheetSetProp";
            // 
            // lblSheetSetProperties
            // 
            resources.ApplyResources(this.lblSheetSetProperties, "lblSheetSetProperties");
            this.lblSheetSetProperties.Name = "lblSheetSetProperties";
            // 
            // grpFillGridAndTree
            // 
            this.grpFillGridAndTree.AntiAlias = false;
            this.grpFillGridAndTree.BackColor = System.Drawing.Color.Transparent;
            this.grpFillGridAndTree.CanvasColor = System.Drawing.SystemColors.Control;
            this.grpFillGridAndTree.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.grpFillGridAndTree.Controls.Add(this.grpRight);
            this.grpFillGridAndTree.Controls.Add(this.expandableSplitter1);
            this.grpFillGridAndTree.Controls.Add(this.grpLeft);
            this.grpFillGridAndTree.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.grpFillGridAndTree, "grpFillGridAndTree");
            this.grpFillGridAndTree.DrawTitleBox = false;
            this.grpFillGridAndTree.Name = "grpFillGridAndTree";
            this.grpFillGridAndTree.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.grpFillGridAndTree.Style.BackColorGradientAngle = 90;
            this.grpFillGridAndTree.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.grpFillGridAndTree.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpFillGridAndTree.Style.BorderBottomWidth = 1;
            this.grpFillGridAndTree.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.grpFillGridAndTree.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpFillGridAndTree.Style.BorderLeftWidth = 1;
            this.grpFillGridAndTree.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpFillGridAndTree.Style.BorderRightWidth = 1;
            this.grpFillGridAndTree.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpFillGridAndTree.Style.BorderTopWidth = 1;
            this.grpFillGridAndTree.Style.CornerDiameter = 4;
            this.grpFillGridAndTree.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.grpFillGridAndTree.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.grpFillGridAndTree.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.grpFillGridAndTree.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.grpFillGridAndTree.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpFillGridAndTree.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.ExpandableControl = this.grpLeft;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.SystemColors.ControlText;
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.ForeColor = System.Drawing.Color.Black;
            this.expandableSplitter1.GripDarkColor = System.Drawing.SystemColors.ControlText;
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(142)))), ((int)(((byte)(75)))));
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(207)))), ((int)(((byte)(139)))));
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.SystemColors.ControlText;
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            resources.ApplyResources(this.expandableSplitter1, "expandableSplitter1");
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.TabStop = false;
            // 
            // superTooltipSSM2
            // 
            resources.ApplyResources(this.superTooltipSSM2, "superTooltipSSM2");
            this.superTooltipSSM2.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            // 
            // bar1
            // 
            resources.ApplyResources(this.bar1, "bar1");
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.bar1.AntiAlias = true;
            this.bar1.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.bar1.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelStatus});
            this.bar1.ItemSpacing = 2;
            this.bar1.Name = "bar1";
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabStop = false;
            // 
            // labelStatus
            // 
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.PaddingLeft = 2;
            this.labelStatus.PaddingRight = 2;
            this.labelStatus.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.labelStatus.Stretch = true;
            // 
            // controlContainerItem18
            // 
            this.controlContainerItem18.AllowItemResize = true;
            this.controlContainerItem18.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem18.Name = "controlContainerItem18";
            // 
            // groupByRow4
            // 
            this.groupByRow4.Visible = false;
            this.columnManagerRow4.AutoHeightMode = Xceed.Grid.AutoHeightMode.CellsExcludingMerged;
            // 
            // styleManager1
            // 
            this.styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.Metro;
            this.styleManager1.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(163)))), ((int)(((byte)(26))))));
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = true;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // superTooltipSSM
            // 
            resources.ApplyResources(this.superTooltipSSM, "superTooltipSSM");
            this.superTooltipSSM.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            // 
            // sideNav1
            // 
            this.sideNav1.Controls.Add(this.sideNavPanel1);
            this.sideNav1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.sideNavOpenMenu,
            this.sideNavRecentSheetSets,
            this.sideNavCloseSheet,
            this.sideNavApplyMenu,
            this.sideNavSaveMenu,
            this.sideNavOpenFromVault,
            this.sideNavSetWorkingFolder,
            this.sideNavActivateLicense,
            this.sideNavOptions,
            this.sideNavExit});
            resources.ApplyResources(this.sideNav1, "sideNav1");
            this.sideNav1.Name = "sideNav1";
            // 
            // sideNavPanel1
            // 
            this.sideNavPanel1.Controls.Add(this.btnRecent9);
            this.sideNavPanel1.Controls.Add(this.btnRecent8);
            this.sideNavPanel1.Controls.Add(this.btnRecent7);
            this.sideNavPanel1.Controls.Add(this.btnRecent6);
            this.sideNavPanel1.Controls.Add(this.btnRecent5);
            this.sideNavPanel1.Controls.Add(this.btnRecent4);
            this.sideNavPanel1.Controls.Add(this.btnRecent3);
            this.sideNavPanel1.Controls.Add(this.btnRecent2);
            this.sideNavPanel1.Controls.Add(this.btnRecent1);
            resources.ApplyResources(this.sideNavPanel1, "sideNavPanel1");
            this.sideNavPanel1.Name = "sideNavPanel1";
            // 
            // btnRecent9
            // 
            this.btnRecent9.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRecent9.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            resources.ApplyResources(this.btnRecent9, "btnRecent9");
            this.btnRecent9.Name = "btnRecent9";
            this.btnRecent9.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRecent9.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRecent9.Click += new System.EventHandler(this.btnRecent1_Click);
            this.btnRecent9.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRecent1_MouseMove);
            // 
            // btnRecent8
            // 
            this.btnRecent8.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRecent8.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            resources.ApplyResources(this.btnRecent8, "btnRecent8");
            this.btnRecent8.Name = "btnRecent8";
            this.btnRecent8.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRecent8.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRecent8.Click += new System.EventHandler(this.btnRecent1_Click);
            this.btnRecent8.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRecent1_MouseMove);
            // 
            // btnRecent7
            // 
            this.btnRecent7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRecent7.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            resources.ApplyResources(this.btnRecent7, "btnRecent7");
            this.btnRecent7.Name = "btnRecent7";
            this.btnRecent7.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRecent7.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRecent7.Click += new System.EventHandler(this.btnRecent1_Click);
            this.btnRecent7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRecent1_MouseMove);
            // 
            // btnRecent6
            // 
            this.btnRecent6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRecent6.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            resources.ApplyResources(this.btnRecent6, "btnRecent6");
            this.btnRecent6.Name = "btnRecent6";
            this.btnRecent6.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRecent6.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRecent6.Click += new System.EventHandler(this.btnRecent1_Click);
            this.btnRecent6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRecent1_MouseMove);
            // 
            // btnRecent5
            // 
            this.btnRecent5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRecent5.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            resources.ApplyResources(this.btnRecent5, "btnRecent5");
            this.btnRecent5.Name = "btnRecent5";
            this.btnRecent5.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRecent5.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRecent5.Click += new System.EventHandler(this.btnRecent1_Click);
            this.btnRecent5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRecent1_MouseMove);
            // 
            // btnRecent4
            // 
            this.btnRecent4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRecent4.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            resources.ApplyResources(this.btnRecent4, "btnRecent4");
            this.btnRecent4.Name = "btnRecent4";
            this.btnRecent4.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRecent4.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRecent4.Click += new System.EventHandler(this.btnRecent1_Click);
            this.btnRecent4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRecent1_MouseMove);
            // 
            // btnRecent3
            // 
            this.btnRecent3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRecent3.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            resources.ApplyResources(this.btnRecent3, "btnRecent3");
            this.btnRecent3.Name = "btnRecent3";
            this.btnRecent3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRecent3.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRecent3.Click += new System.EventHandler(this.btnRecent1_Click);
            this.btnRecent3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRecent1_MouseMove);
            // 
            // btnRecent2
            // 
            this.btnRecent2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRecent2.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            resources.ApplyResources(this.btnRecent2, "btnRecent2");
            this.btnRecent2.Name = "btnRecent2";
            this.btnRecent2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRecent2.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRecent2.Click += new System.EventHandler(this.btnRecent1_Click);
            this.btnRecent2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRecent1_MouseMove);
            // 
            // btnRecent1
            // 
            this.btnRecent1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRecent1.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            resources.ApplyResources(this.btnRecent1, "btnRecent1");
            this.btnRecent1.Name = "btnRecent1";
            this.btnRecent1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRecent1.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRecent1.Click += new System.EventHandler(this.btnRecent1_Click);
            this.btnRecent1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRecent1_MouseMove);
            // 
            // sideNavOpenMenu
            // 
            this.sideNavOpenMenu.FixedSize = new System.Drawing.Size(0, 25);
            this.sideNavOpenMenu.Name = "sideNavOpenMenu";
            this.sideNavOpenMenu.Symbol = "\uF07C";
            this.sideNavOpenMenu.SymbolSize = 13F;
            this.sideNavOpenMenu.Click += new System.EventHandler(this.btnOpenQAT_Click);
            // 
            // sideNavRecentSheetSets
            // 
            this.sideNavRecentSheetSets.Checked = true;
            this.sideNavRecentSheetSets.FixedSize = new System.Drawing.Size(0, 25);
            this.sideNavRecentSheetSets.Name = "sideNavRecentSheetSets";
            this.sideNavRecentSheetSets.Panel = this.sideNavPanel1;
            this.sideNavRecentSheetSets.Symbol = "\uF0EA";
            this.sideNavRecentSheetSets.SymbolSize = 16F;
            resources.ApplyResources(this.sideNavRecentSheetSets, "sideNavRecentSheetSets");
            // 
            // sideNavCloseSheet
            // 
            this.sideNavCloseSheet.FixedSize = new System.Drawing.Size(0, 25);
            this.sideNavCloseSheet.Name = "sideNavCloseSheet";
            this.sideNavCloseSheet.Symbol = "\uF00D";
            this.sideNavCloseSheet.SymbolSize = 13F;
            resources.ApplyResources(this.sideNavCloseSheet, "sideNavCloseSheet");
            this.sideNavCloseSheet.Click += new System.EventHandler(this.sideNavCloseSheet_Click);
            // 
            // sideNavApplyMenu
            // 
            this.sideNavApplyMenu.FixedSize = new System.Drawing.Size(0, 25);
            this.sideNavApplyMenu.Name = "sideNavApplyMenu";
            this.sideNavApplyMenu.Symbol = "\uF046";
            this.sideNavApplyMenu.SymbolSize = 13F;
            resources.ApplyResources(this.sideNavApplyMenu, "sideNavApplyMenu");
            this.sideNavApplyMenu.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // sideNavSaveMenu
            // 
            this.sideNavSaveMenu.FixedSize = new System.Drawing.Size(0, 25);
            this.sideNavSaveMenu.Name = "sideNavSaveMenu";
            this.sideNavSaveMenu.Symbol = "\uF0C7";
            this.sideNavSaveMenu.SymbolSize = 13F;
            resources.ApplyResources(this.sideNavSaveMenu, "sideNavSaveMenu");
            this.sideNavSaveMenu.Click += new System.EventHandler(this.btnSaveQAT_Click);
            // 
            // sideNavOpenFromVault
            // 
            this.sideNavOpenFromVault.FixedSize = new System.Drawing.Size(0, 25);
            this.sideNavOpenFromVault.Name = "sideNavOpenFromVault";
            this.sideNavOpenFromVault.Symbol = "\uF0B1";
            this.sideNavOpenFromVault.SymbolSize = 13F;
            resources.ApplyResources(this.sideNavOpenFromVault, "sideNavOpenFromVault");
            this.sideNavOpenFromVault.Click += new System.EventHandler(this.sideNavOpenFromVault_Click);
            // 
            // sideNavSetWorkingFolder
            // 
            this.sideNavSetWorkingFolder.FixedSize = new System.Drawing.Size(0, 25);
            this.sideNavSetWorkingFolder.Name = "sideNavSetWorkingFolder";
            this.sideNavSetWorkingFolder.Symbol = "58056";
            this.sideNavSetWorkingFolder.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.sideNavSetWorkingFolder.SymbolSize = 13F;
            resources.ApplyResources(this.sideNavSetWorkingFolder, "sideNavSetWorkingFolder");
            this.sideNavSetWorkingFolder.Click += new System.EventHandler(this.sideNavSetWorkingFolder_Click);
            // 
            // sideNavActivateLicense
            // 
            this.sideNavActivateLicense.FixedSize = new System.Drawing.Size(0, 25);
            this.sideNavActivateLicense.Name = "sideNavActivateLicense";
            this.sideNavActivateLicense.Symbol = "\uF13E";
            this.sideNavActivateLicense.SymbolSize = 13F;
            resources.ApplyResources(this.sideNavActivateLicense, "sideNavActivateLicense");
            this.sideNavActivateLicense.Click += new System.EventHandler(this.sideNavActivateLicense_Click);
            // 
            // sideNavOptions
            // 
            this.sideNavOptions.FixedSize = new System.Drawing.Size(0, 25);
            this.sideNavOptions.Name = "sideNavOptions";
            this.sideNavOptions.Symbol = "\uF013";
            this.sideNavOptions.SymbolSize = 13F;
            this.sideNavOptions.Click += new System.EventHandler(this.sideNavOptions_Click);
            // 
            // sideNavExit
            // 
            this.sideNavExit.FixedSize = new System.Drawing.Size(0, 25);
            this.sideNavExit.Name = "sideNavExit";
            this.sideNavExit.Symbol = "\uF057";
            this.sideNavExit.SymbolSize = 13F;
            this.sideNavExit.Click += new System.EventHandler(this.sideNavExit_Click);
            // 
            // SSMPropEditor
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sideNav1);
            this.Controls.Add(this.grpFillGridAndTree);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.ribbonControlSSM);
            this.KeyPreview = true;
            this.Name = "SSMPropEditor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SSMPropEditor_FormClosing);
            this.Load += new System.EventHandler(this.SSMPropEditor_Load);
            this.Shown += new System.EventHandler(this.SSMPropEditor_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.SSMPropEditor_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.SSMPropEditor_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SSMPropEditor_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar2)).EndInit();
            this.conMenuTree.ResumeLayout(false);
            this.ribbonControlSSM.ResumeLayout(false);
            this.ribbonControlSSM.PerformLayout();
            this.ribbonPanel1.ResumeLayout(false);
            this.ribbonPanel3.ResumeLayout(false);
            this.ribbonPanel2.ResumeLayout(false);
            this.grpLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.advTree1)).EndInit();
            this.previewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picturePreview)).EndInit();
            this.grpRight.ResumeLayout(false);
            this.grpSheetCustomProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).EndInit();
            this.WindowsPanelSheetCustom.ResumeLayout(false);
            this.WindowsPanelSheetCustom.PerformLayout();
            this.grpSheetProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.WindowsPanelSheetProp.ResumeLayout(false);
            this.WindowsPanelSheetProp.PerformLayout();
            this.grpSubsetProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSubsetProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowSubsetTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowSubset)).EndInit();
            this.panelSheetSetProp.ResumeLayout(false);
            this.expPanelSheetSetCustomProp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSheetSetCustomProp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow8)).EndInit();
            this.expPanelSheetCreation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSheetCreation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow7)).EndInit();
            this.expPanelSheetCustomProp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSheetCustomProp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow6)).EndInit();
            this.expPanelProjectControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridProjectControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow5)).EndInit();
            this.expPanelSheetSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSheetSetProp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow3)).EndInit();
            this.WindowsPanelSheetSetProp.ResumeLayout(false);
            this.WindowsPanelSheetSetProp.PerformLayout();
            this.grpFillGridAndTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow4)).EndInit();
            this.sideNav1.ResumeLayout(false);
            this.sideNav1.PerformLayout();
            this.sideNavPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
