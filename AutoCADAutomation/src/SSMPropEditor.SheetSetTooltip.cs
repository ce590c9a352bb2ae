/*
 * Part of the SSMPropEditor form that attaches rich tooltips to its buttons, menu items and one
 * check box, merges several property tables into one table of shared properties, and builds the
 * text shown for sheet and sheet set nodes in the tree. DisplaySheetSetToolTip reads every
 * tooltip's texts, images and color from the form's own resources and registers them with
 * superTooltipSSM2. dtTempData stores a copy of each table in dtstempDtCollection, and
 * GetCommonProperty then folds the tables of a DataSet through CompareDataTable, so a value that
 * differs between tables is replaced by the localized "varies" text. GetDisplayString and
 * GetRootNodeText read AcSmProp children of sheet set XML nodes, and GetDisplayString also records
 * each sheet ID and its display string in the shared static fields strID, hsh, arrSheetIds and
 * arrSheetNames.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.XPath;
using System.ComponentModel;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using System.ComponentModel.Design;
using System.Resources;
using System.Reflection;
using AutoCADAutomation.All_Classes;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region "Methods"

        /// <summary>
        /// This method is used to display the tooltip.
        /// </summary>
        private void DisplaySheetSetToolTip()
        {
            // The ComponentResourceManager reads the form's own resource file, found through the
            // form type, so every key below must exist there under the exact control name, with
            // matching case.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoCADAutomation.SSMPropEditor));
            // The handler is added on every call of this method, so running it again adds another
            // subscription and LocalizeString then runs once more per event.
            LocalizationKeys.LocalizeString += new DotNetBarManager.LocalizeStringEventHandler(this.LocalizeString);

            // Each control uses six resource entries whose keys are the control name plus
            // ".SuperTooltip" with no suffix and with suffixes 1 to 5: three strings, two images
            // and a color. A missing image key gives null, which the Image cast accepts, but a
            // missing color key makes the cast to the eTooltipColor enum throw, because a null
            // object cannot be unboxed to a value type.
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoExportSheetDataToText = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnExportSheetDataToText.SuperTooltip"), resources.GetString("btnExportSheetDataToText.SuperTooltip1"), resources.GetString("btnExportSheetDataToText.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnExportSheetDataToText.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnExportSheetDataToText.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnExportSheetDataToText.SuperTooltip5"))));
            // SetSuperTooltip binds the info to the control inside the superTooltipSSM2 component,
            // and that component shows the tooltip when the user hovers over the control.
            superTooltipSSM2.SetSuperTooltip(btnExportSheetDataToText, superTooltipInfoExportSheetDataToText);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoExportSheetDataToExcel = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnExportSheetDataToExcel.SuperTooltip"), resources.GetString("btnExportSheetDataToExcel.SuperTooltip1"), resources.GetString("btnExportSheetDataToExcel.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnExportSheetDataToExcel.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnExportSheetDataToExcel.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnExportSheetDataToExcel.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnExportSheetDataToExcel, superTooltipInfoExportSheetDataToExcel);
            // The sheet set export buttons use the same six-key pattern as the sheet export
            // buttons above. Only the key prefix changes.
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoExportSheetSetDataToText = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnExportSheetSetDataToText.SuperTooltip"), resources.GetString("btnExportSheetSetDataToText.SuperTooltip1"), resources.GetString("btnExportSheetSetDataToText.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnExportSheetSetDataToText.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnExportSheetSetDataToText.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnExportSheetSetDataToText.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnExportSheetSetDataToText, superTooltipInfoExportSheetSetDataToText);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoExportSheetSetDataToExcel = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnExportSheetSetDataToExcel.SuperTooltip"), resources.GetString("btnExportSheetSetDataToExcel.SuperTooltip1"), resources.GetString("btnExportSheetSetDataToExcel.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnExportSheetSetDataToExcel.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnExportSheetSetDataToExcel.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnExportSheetSetDataToExcel.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnExportSheetSetDataToExcel, superTooltipInfoExportSheetSetDataToExcel);
            // Variable names here do not always match the key: the next block is named
            // GeneratePreview but reads the btnReportPreview keys. The key prefix, not the
            // variable name, must match the control being set.
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoCreateGridReport = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnCreateGridReport.SuperTooltip"), resources.GetString("btnCreateGridReport.SuperTooltip1"), resources.GetString("btnCreateGridReport.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnCreateGridReport.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnCreateGridReport.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnCreateGridReport.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnCreateGridReport, superTooltipInfoCreateGridReport);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoGeneratePreview = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnReportPreview.SuperTooltip"), resources.GetString("btnReportPreview.SuperTooltip1"), resources.GetString("btnReportPreview.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnReportPreview.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnReportPreview.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnReportPreview.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnReportPreview, superTooltipInfoGeneratePreview);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoCopyProperties = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnCopyProperties.SuperTooltip"), resources.GetString("btnCopyProperties.SuperTooltip1"), resources.GetString("btnCopyProperties.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnCopyProperties.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnCopyProperties.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnCopyProperties.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnCopyProperties, superTooltipInfoCopyProperties);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoPasteProperties = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnPasteProperties.SuperTooltip"), resources.GetString("btnPasteProperties.SuperTooltip1"), resources.GetString("btnPasteProperties.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnPasteProperties.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnPasteProperties.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnPasteProperties.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnPasteProperties, superTooltipInfoPasteProperties);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfobtnSheetCount = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnSheetCount.SuperTooltip"), resources.GetString("btnSheetCount.SuperTooltip1"), resources.GetString("btnSheetCount.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnSheetCount.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnSheetCount.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnSheetCount.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnSheetCount, superTooltipInfobtnSheetCount);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfobtnPasteSelectedSheetcount = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnPasteSelectedSheetcount.SuperTooltip"), resources.GetString("btnPasteSelectedSheetcount.SuperTooltip1"), resources.GetString("btnPasteSelectedSheetcount.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnPasteSelectedSheetcount.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnPasteSelectedSheetcount.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnPasteSelectedSheetcount.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnPasteSelectedSheetcount, superTooltipInfobtnPasteSelectedSheetcount);
            // This entry attaches a tooltip to a check box, not a button, and uses the same key
            // pattern.
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfochkSheetswithNoPublish = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("chkSheetswithNoPublish.SuperTooltip"), resources.GetString("chkSheetswithNoPublish.SuperTooltip1"), resources.GetString("chkSheetswithNoPublish.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("chkSheetswithNoPublish.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("chkSheetswithNoPublish.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("chkSheetswithNoPublish.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(chkSheetswithNoPublish, superTooltipInfochkSheetswithNoPublish);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfobtnCheckAll = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnCheckAll.SuperTooltip"), resources.GetString("btnCheckAll.SuperTooltip1"), resources.GetString("btnCheckAll.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnCheckAll.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnCheckAll.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnCheckAll.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnCheckAll, superTooltipInfobtnCheckAll);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfobtnUnCheckAll = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnUnCheckAll.SuperTooltip"), resources.GetString("btnUnCheckAll.SuperTooltip1"), resources.GetString("btnUnCheckAll.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnUnCheckAll.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnUnCheckAll.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnUnCheckAll.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnUnCheckAll, superTooltipInfobtnUnCheckAll);
            
            // The key prefix starts with a capital B here because it follows the control name
            // BtnCancel. Resource lookups are case-sensitive by default, so the key case must
            // match the entry in the file.
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoCancelButton = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("BtnCancel.SuperTooltip"), resources.GetString("BtnCancel.SuperTooltip1"), resources.GetString("BtnCancel.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("BtnCancel.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("BtnCancel.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("BtnCancel.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(BtnCancel, superTooltipInfoCancelButton);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoApply = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnApply.SuperTooltip"), resources.GetString("btnApply.SuperTooltip1"), resources.GetString("btnApply.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnApply.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnApply.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnApply.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnApply, superTooltipInfoApply);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoIncrementValueProperty = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnIncrementValue.SuperTooltip"), resources.GetString("btnIncrementValue.SuperTooltip1"), resources.GetString("btnIncrementValue.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnIncrementValue.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnIncrementValue.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnIncrementValue.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnIncrementValue, superTooltipInfoIncrementValueProperty);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoFind = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnFind.SuperTooltip"), resources.GetString("btnFind.SuperTooltip1"), resources.GetString("btnFind.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnFind.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnFind.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnFind.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnFind, superTooltipInfoFind);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoImportSheetDataFromText = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnImportSheetDataFromText.SuperTooltip"), resources.GetString("btnImportSheetDataFromText.SuperTooltip1"), resources.GetString("btnImportSheetDataFromText.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnImportSheetDataFromText.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnImportSheetDataFromText.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnImportSheetDataFromText.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnImportSheetDataFromText, superTooltipInfoImportSheetDataFromText);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoImportSheetDataFromExcel = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnImportSheetDataFromExcel.SuperTooltip"), resources.GetString("btnImportSheetDataFromExcel.SuperTooltip1"), resources.GetString("btnImportSheetDataFromExcel.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnImportSheetDataFromExcel.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnImportSheetDataFromExcel.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnImportSheetDataFromExcel.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnImportSheetDataFromExcel, superTooltipInfoImportSheetDataFromExcel);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoImportSheetSetDataFromText = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnImportSheetSetDataFromText.SuperTooltip"), resources.GetString("btnImportSheetSetDataFromText.SuperTooltip1"), resources.GetString("btnImportSheetSetDataFromText.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnImportSheetSetDataFromText.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnImportSheetSetDataFromText.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnImportSheetSetDataFromText.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnImportSheetSetDataFromText, superTooltipInfoImportSheetSetDataFromText);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoImportSheetSetDataFromExcel = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnImportSheetSetDataFromExcel.SuperTooltip"), resources.GetString("btnImportSheetSetDataFromExcel.SuperTooltip1"), resources.GetString("btnImportSheetSetDataFromExcel.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnImportSheetSetDataFromExcel.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnImportSheetSetDataFromExcel.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnImportSheetSetDataFromExcel.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnImportSheetSetDataFromExcel, superTooltipInfoImportSheetSetDataFromExcel);
            // The three btn...QAT buttons and btnHelp get their tooltips in the same way, each
            // from keys named after its own control.
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoRibbonBarOpen = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnOpenQAT.SuperTooltip"), resources.GetString("btnOpenQAT.SuperTooltip1"), resources.GetString("btnOpenQAT.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnOpenQAT.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnOpenQAT.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnOpenQAT.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnOpenQAT, superTooltipInfoRibbonBarOpen);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoRibbonBarApply = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnApplyQAT.SuperTooltip"), resources.GetString("btnApplyQAT.SuperTooltip1"), resources.GetString("btnApplyQAT.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnApplyQAT.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnApplyQAT.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnApplyQAT.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnApplyQAT, superTooltipInfoRibbonBarApply);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoRibbonBarSave = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnSaveQAT.SuperTooltip"), resources.GetString("btnSaveQAT.SuperTooltip1"), resources.GetString("btnSaveQAT.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnSaveQAT.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnSaveQAT.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnSaveQAT.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnSaveQAT, superTooltipInfoRibbonBarSave);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfoRibbonBarHelp = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnHelp.SuperTooltip"), resources.GetString("btnHelp.SuperTooltip1"), resources.GetString("btnHelp.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnHelp.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnHelp.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnHelp.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnHelp, superTooltipInfoRibbonBarHelp);
            // The sideNav items are set through the same SetSuperTooltip call as the buttons. The
            // key prefix for each item is its own control name, for example sideNavOptions.
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfosideNavOpenMenu = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("sideNavOpenMenu.SuperTooltip"), resources.GetString("sideNavOpenMenu.SuperTooltip1"), resources.GetString("sideNavOpenMenu.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("sideNavOpenMenu.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("sideNavOpenMenu.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("sideNavOpenMenu.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(sideNavOpenMenu, superTooltipInfosideNavOpenMenu);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfosidenavApplyMenu = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("sideNavApplyMenu.SuperTooltip"), resources.GetString("sideNavApplyMenu.SuperTooltip1"), resources.GetString("sideNavApplyMenu.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("sideNavApplyMenu.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("sideNavApplyMenu.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("sideNavApplyMenu.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(sideNavApplyMenu, superTooltipInfosidenavApplyMenu);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfosideNavSaveMenu = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("sideNavSaveMenu.SuperTooltip"), resources.GetString("sideNavSaveMenu.SuperTooltip1"), resources.GetString("sideNavSaveMenu.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("sideNavSaveMenu.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("sideNavSaveMenu.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("sideNavSaveMenu.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(sideNavSaveMenu, superTooltipInfosideNavSaveMenu);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfosideNavOption = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("sideNavOptions.SuperTooltip"), resources.GetString("sideNavOptions.SuperTooltip1"), resources.GetString("sideNavOptions.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("sideNavOptions.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("sideNavOptions.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("sideNavOptions.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(sideNavOptions, superTooltipInfosideNavOption);
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfosideNavExit = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("sideNavExit.SuperTooltip"), resources.GetString("sideNavExit.SuperTooltip1"), resources.GetString("sideNavExit.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("sideNavExit.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("sideNavExit.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("sideNavExit.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(sideNavExit, superTooltipInfosideNavExit);


            // btnPastedate is registered last, after the side navigation items, still with its own
            // key prefix.
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfobtnPastedate = new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btnPastedate.SuperTooltip"), resources.GetString("btnPastedate.SuperTooltip1"), resources.GetString("btnPastedate.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btnPastedate.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btnPastedate.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btnPastedate.SuperTooltip5"))));
            superTooltipSSM2.SetSuperTooltip(btnPastedate, superTooltipInfobtnPastedate);
            // HideToolTipBox is called only after every tooltip above has been registered.
            HideToolTipBox();
        }
        /// <summary>
        /// This method is used to add a copy of the temp datatable to the datatable collection.
        /// </summary>
        /// <param name="dtTemp"></param>
        private void dtTempData(DataTable dtTemp)
        {
            // Copy duplicates both the schema and the rows. The stored table is therefore
            // independent of the caller's table, and it can be added even when the caller's table
            // already belongs to another DataSet, which Tables.Add would otherwise reject. The
            // copy keeps the table name, so adding a second table with the same non-empty name as
            // one already in the collection makes Add throw.
            dtTemp = dtTemp.Copy();
            // Each call appends one more table. Nothing here clears dtstempDtCollection, so it
            // keeps growing until other code empties it.
            dtstempDtCollection.Tables.Add(dtTemp);
        }
      
        
        /// <summary>
        /// Compares the tables of the passed dataset 
        /// </summary>
        /// <param name="dtsTempdata"></param>
          private DataTable GetCommonProperty(DataSet dtsTempdata)
        {
            // The method returns null when the DataSet has no tables, or when the DataSet itself
            // is null, because the exception is caught below.
            DataTable dtgenTable = null;
            try
            {
                if (dtsTempdata.Tables.Count > 0)
                {
                    // The fold starts from the first table, and the counter j makes the loop skip
                    // that same table. With tables A, B and C, the result is
                    // CompareDataTable(CompareDataTable(A, B), C). With only one table, the method
                    // returns that table itself, not a rebuilt three-column table.
                    dtgenTable = dtsTempdata.Tables[0];
                    int j = 0;
                    foreach (DataTable tabletemp in dtsTempdata.Tables)
                    {
                        if (!j.Equals(0))
                        {
                            // Each pass replaces dtgenTable with a new table that holds only the
                            // properties found in both inputs. The set of properties can therefore
                            // only shrink as more tables are folded in.
                            dtgenTable = CompareDataTable(dtgenTable, tabletemp);
                           
                        }
                        j++;
                    }
                }
            }
            catch (Exception ex)
            {
                // After the error is shown and logged, the method still returns dtgenTable. At
                // that point dtgenTable holds whatever the fold had reached when the error
                // occurred, or null.
                MessageBoxEx.Show("Error Occured-GetCommonProperty()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->GetCommonProperty(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            return dtgenTable;

         
        }
        /// <summary>
          /// Compares General and Temp Datatable
        /// </summary>
        /// <param name="dtgenTable"></param>
        /// <param name="dtTempTable"></param>
        /// <returns></returns>
          private DataTable CompareDataTable(DataTable dtgenTable, DataTable dtTempTable)
        {
            string propertyName;
            // The result is always a fresh table with three columns: property name, value, and a
            // Boolean Copy column. The column names are taken from the same resource strings used
            // to read both input tables.
            DataTable dtTable = new DataTable();
            try
            {
                // Both input tables must have columns whose names equal the PropertyStr, ValueStr
                // and Copy resource strings. If a column is missing, the row indexer throws, and
                // the catch below returns the rows built so far.
                dtTable.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
                dtTable.Columns.Add(m_ResourceManager.GetString("ValueStr"));
                dtTable.Columns.Add(m_ResourceManager.GetString("Copy"), System.Type.GetType("System.Boolean"));
                // The outer loop goes through the general table in its own row order. The inner
                // loop looks for the first row in the temp table with the same property name,
                // using an exact, case-sensitive match. A property missing from the temp table
                // adds no row, so the result holds only names present in both tables.
                for (int k = 0; k < dtgenTable.Rows.Count; k++)
                {
                    propertyName = dtgenTable.Rows[k][m_ResourceManager.GetString("PropertyStr")].ToString();
                    for (int l = 0; l < dtTempTable.Rows.Count; l++)
                    {
                        if (propertyName == dtTempTable.Rows[l][m_ResourceManager.GetString("PropertyStr")].ToString())
                        {

                            // _flag marks properties whose values are compared without regard to
                            // case. _flag1 records whether the two values count as equal.
                            bool _flag = false;
                            bool _flag1 = false;
                            // The path and file-name properties whose names match these eight
                            // localized resource strings are compared after ToUpper. Every other
                            // property must match character for character.
                            if (propertyName.Equals(m_ResourceManager.GetString("ExpectedPath")))
                            {
                                _flag = true;
                            }
                            else if (propertyName.Equals(m_ResourceManager.GetString("FoundPath")))
                            {

                                _flag = true;
                            }
                            else if (propertyName.Equals(m_ResourceManager.GetString("Relative_FileName")))
                            {
                                _flag = true;
                            }
                            else if (propertyName.Equals(m_ResourceManager.GetString("FilePath")))
                            {
                                _flag = true;
                            }
                            else if (propertyName.Equals(m_ResourceManager.GetString("Unc_FileName")))
                            {
                                _flag = true;
                            }
                            else if (propertyName.Equals(m_ResourceManager.GetString("Local_FileName")))
                            {
                                _flag = true;
                            }
                            else if (propertyName.Equals(m_ResourceManager.GetString("SpecialFolder_FileName")))
                            {
                                _flag = true;
                            }
                            else if (propertyName.Equals(m_ResourceManager.GetString("Environ_FileName")))
                            {
                                _flag = true;
                            }

                            // IsMultiNodeSelected is set as soon as any shared property name is
                            // found. It stays true after this method returns, for other code of
                            // the form to read.
                            IsMultiNodeSelected = true;
                            if (_flag == true)
                            {
                                // Example: the values C:\Sheets\A.dwg and c:\sheets\a.dwg match
                                // for a path property because both sides are upper-cased with the
                                // current culture. For a Title property, the same pair would not
                                // match.
                                if (dtgenTable.Rows[k][m_ResourceManager.GetString("ValueStr")].ToString().ToUpper() == dtTempTable.Rows[l][m_ResourceManager.GetString("ValueStr")].ToString().ToUpper())
                                {
                                    _flag1 = true;
                                }
                                else
                                {
                                    _flag1 = false;
                                }
                            }
                            else
                            {
                                if (dtgenTable.Rows[k][m_ResourceManager.GetString("ValueStr")].ToString() == dtTempTable.Rows[l][m_ResourceManager.GetString("ValueStr")].ToString())
                                {
                                    _flag1 = true;
                                }
                                else
                                {
                                    _flag1 = false;
                                }
                            }
                            if (_flag1)
                            {
                                // When the values match, the row keeps the temp table's value and
                                // Copy flag. The Copy flag therefore always comes from the later
                                // table in the fold.
                                DataRow dr = dtTable.NewRow();
                                dr[0] = propertyName;
                                dr[1] = dtTempTable.Rows[l][m_ResourceManager.GetString("ValueStr")].ToString();
                                dr[2] = dtTempTable.Rows[l][m_ResourceManager.GetString("Copy")].ToString();
                                dtTable.Rows.Add(dr);
                                // The break stops at the first temp row with this name. Later rows
                                // in the temp table with the same name are never compared, while
                                // duplicate names in the general table each produce their own row.
                                break;
                            }
                            else
                            {
                                // Example: Title "Plan" in one table and "Section" in the next
                                // gives the row Title with the "varies" text. In the next fold,
                                // that text is compared against the third table's value, and the
                                // row normally stays "varies".
                                DataRow dr = dtTable.NewRow();
                                dr[0] = propertyName;
                                dr[1] = m_ResourceManager.GetString("varies");
                                dr[2] = dtTempTable.Rows[l][m_ResourceManager.GetString("Copy")].ToString();
                                dtTable.Rows.Add(dr);
                                break;
                            }

                        }
                    }

                    
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured-CompareDataTable()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->CompareDataTable(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
            }
            // The returned table may be partly filled when an exception was caught above. The
            // caller receives it without any sign that the comparison stopped early.
            return dtTable;
        }
      
       
        /// <summary>
        /// Gets display string for tree node
        /// </summary>
        /// <param name="SheetNode">
        /// Node under a Sheet element
        /// </param>
        /// <returns>
        /// Display string of the node
        /// </returns>
        private static string GetDisplayString(XmlNode SheetNode)
        {
            // The method is static and cannot use the form's instance resource manager, so it
            // creates its own over the Localization resources. This manager is used only for the
            // error caption in the catch block.
            ResourceManager m_ResourceManager = new ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());
           // The method returns the empty string when the node has no Name, Number or Title
           // properties.
           string strDisplayString = string.Empty ;
            try
            {
           
                // First pass over the direct AcSmProp children: a property named exactly "Name"
                // returns its text at once. This early return also skips the ID recording below,
                // so such nodes are never added to hsh, arrSheetIds or arrSheetNames. An AcSmProp
                // without a propname attribute makes the indexer return null and throws into the
                // catch.
                foreach (XmlNode sheetNode in SheetNode.SelectNodes("AcSmProp"))
                {
                    if (sheetNode.Attributes["propname"].InnerText == "Name")
                    {
                        return sheetNode.InnerText;
                    }
                }
                // Second pass reads Number and Title. If a name occurs more than once, the last
                // occurrence wins.
                XmlNodeList nodelist = SheetNode.SelectNodes("AcSmProp");
                string sheetno = string.Empty;
                string SheetName = string.Empty;
                foreach (XmlNode sheetNode in nodelist)
                {
                    if (sheetNode.Attributes["propname"].InnerText == "Number")
                    {
                        sheetno = sheetNode.InnerText;
                        // The parent of a direct AcSmProp child is SheetNode itself, so strID
                        // becomes this node's ID attribute. strID is a static field, and it is
                        // assigned only when a Number or Title property exists. Otherwise it keeps
                        // the value from the previous call, and the block below then uses that
                        // value.
                        SSMPropEditor.strID = sheetNode.ParentNode.Attributes["ID"].Value.ToString();
                    }
                    if (sheetNode.Attributes["propname"].InnerText == "Title")
                    {
                        SheetName = sheetNode.InnerText;
                        SSMPropEditor.strID = sheetNode.ParentNode.Attributes["ID"].Value.ToString();
                    }
                }

                // Example: Number "A-101" and Title "Plan" give "A-101 - Plan". A blank or
                // whitespace-only number gives just the trimmed title, "Plan". In the combined
                // form, neither part is trimmed.
                if (string.IsNullOrEmpty(sheetno.Trim()))
                {
                    strDisplayString = SheetName.Trim();
                }
                else
                {
                    strDisplayString = sheetno + " - " + SheetName;
                }
                // IDs are recorded only when blnIsVault is false and strID is non-empty. hsh is
                // keyed by ID, so an ID seen again keeps its first display string. arrSheetIds and
                // arrSheetNames are appended together, so the same index in both lists refers to
                // the same sheet.
                if (!(blnIsVault) && (!string.IsNullOrEmpty(SSMPropEditor.strID)))
                {
                    if (!hsh.ContainsKey(SSMPropEditor.strID))
                    {
                        hsh.Add(SSMPropEditor.strID, strDisplayString);
                        SSMPropEditor.arrSheetIds.Add(SSMPropEditor.strID);
                        SSMPropEditor.arrSheetNames.Add(strDisplayString);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured-GetDisplayString()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->GetDisplayString(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                // Unlike the other methods here, this method shows and logs the error and then
                // rethrows it. The exception therefore reaches GetRootNodeText or any other
                // caller.
                throw ex;
            }
            return strDisplayString;
        }

        /// <summary>
        /// Gets the root node's text to display in the tree
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        private string GetRootNodeText(XmlNodeList List)
        {
            // The method returns the empty string when the list has no usable AcSmSheetSet node.
            string strDataSheet = string.Empty ;
            for (int i = 0; i < List.Count; i++)
            {
                XmlNode inode = List[i];
                // Nodes whose names IsInExcludeList accepts are skipped before their name is
                // tested. A name in the exclude list can therefore never be chosen, even if it
                // were AcSmSheetSet.
                if (!IsInExcludeList(inode.Name))
                {
                    if (inode.Name == "AcSmSheetSet")
                    {
                        // Only the first AcSmSheetSet in list order is used. Because this goes
                        // through GetDisplayString, it can also record the sheet set's ID in the
                        // shared static collections, and any exception rethrown there passes
                        // through this method uncaught.
                        strDataSheet = GetDisplayString(inode);
                        break;

                    }
                }
            }
            return strDataSheet;
        }
        #endregion

    }
}
