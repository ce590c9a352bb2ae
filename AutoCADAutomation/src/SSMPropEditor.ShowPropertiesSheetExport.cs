/*
 * Refreshes the property grids of a sheet-set editor form from the nodes selected in a tree, and
 * exports sheet data to text or Excel. Each entry point first checks whether any grid holds rows
 * and a "leave" flag marks pending edits, then either asks through the apply-alert dialog or saves
 * silently before continuing. ShowProperties reloads the XML document when flagged, clears every
 * grid, then shows either the sheet-set view (one selected node with image index 0) or the sheet
 * view (nodes with image index 2 or 14) and fills the matching grids. Grid event handlers are
 * detached while grids are cleared or filled and reattached in finally blocks, so they do not
 * react to these programmatic changes. The Excel export runs under the en-US culture and restores
 * the caller's culture afterwards.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using AutoCADAutomation.All_Classes;
namespace AutoCADAutomation
{
	public partial class SSMPropEditor : Office2007RibbonForm
	{
		/// <summary>
		/// Rebuilds the right-hand panels for the current tree selection; pending edits are saved
		/// or dropped first, so the grids never mix old edits with newly loaded data.
		/// </summary>
		private void ShowProperties()
		{
			try
			{
				// The document is reloaded from xmlpath only when another step has marked it
				// changed, and the flag is reset so later calls reuse the loaded copy.
				if (this.bDSTChanged)
				{
					this.Doc.Load(this.xmlpath);
					this.bDSTChanged = false;
				}
				this.bTreeAfterSelect = false;
				// The pending-edit prompt is only considered when at least one of the seven grids
				// has rows; with every grid empty there is nothing to save.
				if (this.gridControl1.DataRows.Count > 0 || this.gridControl2.DataRows.Count > 0 || this.gridSheetSetProp.DataRows.Count > 0 || this.gridProjectControl.DataRows.Count > 0 || this.gridSheetCustomProp.DataRows.Count > 0 || this.gridSheetCreation.DataRows.Count > 0 || this.gridSheetSetCustomProp.DataRows.Count > 0)
				{
					// These leave flags mark grids whose values were edited since the last save;
					// this check includes the sheet-creation flag.
					if (this.bFirstGridLeave || this.bSecondGridLeave || this.bSheetSetLeave || this.bProjControlLeave || this.bSheetCustomLeave || this.bSheetSetCustomLeave || this.bSheetcreationleave)
					{
						// While find/replace is running, no prompt or save happens here and the
						// leave flags keep their values.
						if (!frmFindReplace.FindReplaceInprocess)
						{
							// The dialog appears only if the user has not chosen "don't show
							// again" and the read-only alert is not hidden; when
							// bReadOnlyAlertHide is true, neither branch runs and nothing is
							// saved.
							if (!frmApplyAlert.bDontShowAgain && !bReadOnlyAlertHide)
							{
								this.frmApplyAlert.ShowDialog();
								this.bAlertShowed = true;
								// Yes without No saves. If the dialog closes with neither answer
								// set, both branches are skipped and the leave flags stay set, so
								// the prompt can return on the next call.
								if (this.frmApplyAlert.bYes && !this.frmApplyAlert.bNo)
								{
									// An empty layout name with Cancel available aborts the
									// refresh through the cancel handler and returns before any
									// grid is cleared.
									if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
									{
										BtnCancel_Click(new object(), new EventArgs());
										return;
									}
									// SaveAllProperties(false) runs before the flags are cleared;
									// if it throws, the outer catch reports it and the flags stay
									// set.
									this.SaveAllProperties(false);
									this.bAlertShowed = true;
									this.bFirstGridLeave = false;
									this.bSecondGridLeave = false;
									this.bSheetSetLeave = false;
									this.bProjControlLeave = false;
									this.bSheetCustomLeave = false;
									this.bSheetSetCustomLeave = false;
									this.IsInProcess = true;
									this.bSheetcreationleave = false;
								}
								else if (!this.frmApplyAlert.bYes && this.frmApplyAlert.bNo)
								{
									// Choosing No discards the pending edits by clearing every
									// leave flag without saving.
									this.bAlertShowed = false;
									this.bFirstGridLeave = false;
									this.bSecondGridLeave = false;
									this.bSheetSetLeave = false;
									this.bProjControlLeave = false;
									this.bSheetCustomLeave = false;
									this.bSheetSetCustomLeave = false;
									this.bSheetcreationleave = false;
								}
							}
							else if (frmApplyAlert.bDontShowAgain && !bReadOnlyAlertHide)
							{
								// With "don't show again" set, edits are saved silently, using the
								// same empty-layout-name check as the Yes path.
								if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
								{
									BtnCancel_Click(new object(), new EventArgs());
									return;
								}
								this.SaveAllProperties(false);
								this.bAlertShowed = true;
								this.bFirstGridLeave = false;
								this.bSecondGridLeave = false;
								this.bSheetSetLeave = false;
								this.bProjControlLeave = false;
								this.bSheetCustomLeave = false;
								this.bSheetSetCustomLeave = false;
								this.IsInProcess = true;
								this.bSheetcreationleave = false;
							}
						}
					}
				}
				Cursor.Current = Cursors.WaitCursor;
				// The selection lists are emptied here and rebuilt from the tree below, so they
				// only ever hold the current selection.
				this.arrSelectedNodes.Clear();
				this.arrSelectedSheetIDs.Clear();
				this.ArrAllSheetTextinSubset.Clear();
				this.ArrSelSheetText.Clear();
				// Handlers are detached while the data source is set to null, so they do not run
				// against a grid that is being emptied.
				this.gridControl2.CurrentCellChanged -= this.gridControl2_CurrentCellChanged;
				this.gridControl2.SelectedRowsChanged -= this.gridControl2_SelectedRowsChanged;
				this.gridControl2.DataSource = null;
				this.gridControl2.CurrentCellChanged += this.gridControl2_CurrentCellChanged;
				this.gridControl2.SelectedRowsChanged += this.gridControl2_SelectedRowsChanged;
				try
				{
					// Failures while clearing the first grid's dataset are ignored.
					if (this.dtsFirstGrid.Tables.Count != 0)
					{
						this.dtsFirstGrid.Tables.Clear();
					}
				}
				catch
				{
				}
				try
				{
					try
					{
						// Handlers are detached before rows and columns are cleared; the finally
						// block reattaches them even if clearing throws.
						this.gridControl1.CurrentCellChanged -= this.gridControl1_CurrentCellChanged;
						this.gridControl1.SelectedRowsChanged -= this.gridControl1_SelectedRowsChanged;
						this.gridControl1.DataRows.Clear();
						this.gridControl1.Columns.Clear();
					}
					catch (System.Exception ex)
					{
						// A failure here is logged and shown, but the refresh continues.
						ClsLogError.TrackAutoChart("SSMPropEditor->btnShowProperties_Click():Unable to Clear GridControl1: ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
						MessageBoxEx.Show("Error Occured: btnShowProperties_Click():Unable to Clear GridControl1: -> " + ex.Message + Environment.NewLine + ex.StackTrace);
					}
				}
				finally
				{
					this.gridControl1.CurrentCellChanged += this.gridControl1_CurrentCellChanged;
					this.gridControl1.SelectedRowsChanged += this.gridControl1_SelectedRowsChanged;
				}
				try
				{
					// Any failure while clearing the sheet-set grids is ignored, and the sheet-set
					// branch below clears them again.
					this.gridSheetSetProp.DataRows.Clear();
					this.gridProjectControl.DataRows.Clear();
					this.gridSheetCustomProp.DataRows.Clear();
					this.gridSheetCreation.DataRows.Clear();
					this.gridSheetSetCustomProp.DataRows.Clear();
				}
				catch
				{
				}
				this.gridControl1.Refresh();
				// Both datasets are replaced on every call, so data from an earlier selection is
				// never reused.
				this.dtsData = new DataSet();
				this.dtstempDtCollection = new DataSet();
				// The first condition does not depend on the loop node, so it is true only when
				// exactly one node with image index 0 is selected. Otherwise each node with image
				// index 2 or 14 adds to the sheet lists, and nodes with other image indices are
				// skipped.
				foreach (Node node in this.advTree1.SelectedNodes)
				{
					if (this.advTree1.SelectedNodes.Count == 1 && this.advTree1.SelectedNode.ImageIndex == 0)
					{
						this.grpRight.Visible = true;
						this.WindowsPanelSheetSetProp.Visible = true;
						this.panelSheetSetProp.Visible = true;
						this.WindowsPanelSheetProp.Visible = false;
						this.gridControl2.Resize -= this.gridControl2_Resize;
						this.WindowsPanelSheetCustom.Visible = false;
						this.gridControl2.Resize += this.gridControl2_Resize;
						this.grpSheetCustomProperties.Visible = false;
						this.grpSheetProperties.Visible = false;
						// In the sheet-set view the panel fills the area and only the last
						// expandable panel fills; the others stack at the top.
						this.panelSheetSetProp.Dock = DockStyle.Fill;
						this.SheetSetPropertiesHeightSet();
						this.expPanelSheetSet.Dock = DockStyle.Top;
						this.expPanelProjectControl.Dock = DockStyle.Top;
						this.expPanelSheetCustomProp.Dock = DockStyle.Top;
						this.expPanelSheetCreation.Dock = DockStyle.Top;
						this.expPanelSheetSetCustomProp.Dock = DockStyle.Fill;
					}
					else if (node.ImageIndex == 2 || node.ImageIndex == 14)
					{
						this.grpRight.Visible = true;
						this.WindowsPanelSheetSetProp.Visible = false;
						this.panelSheetSetProp.Dock = DockStyle.Top;
						this.panelSheetSetProp.Visible = false;
						this.WindowsPanelSheetProp.Visible = true;
						this.gridControl2.Resize -= this.gridControl2_Resize;
						this.WindowsPanelSheetCustom.Visible = true;
						this.gridControl2.Resize += this.gridControl2_Resize;
						this.grpSheetCustomProperties.Visible = true;
						this.grpSheetProperties.Visible = true;
						// The node's Tag must be a TreeTagItem. Its DisplayValue and UniqueId are
						// added together, so both lists share the same index for each sheet.
						TreeTagItem treeTagItem = new TreeTagItem();
						treeTagItem = (TreeTagItem)node.Tag;
						if (this.arrSelectedNodes != null)
						{
							this.arrSelectedNodes.Add(treeTagItem.DisplayValue);
							this.arrSelectedSheetIDs.Add(treeTagItem.UniqueId);
						}
					}
				}
				// An empty tree skips both views and shows the "select sheet" message.
				if (this.advTree1.Nodes.Count > 0)
				{
					if (this.advTree1.SelectedNodes.Count == 1 && this.advTree1.SelectedNode.ImageIndex == 0)
					{
						this.gridSheetSetProp.DataRows.Clear();
						this.gridProjectControl.DataRows.Clear();
						this.gridSheetCustomProp.DataRows.Clear();
						this.gridSheetCreation.DataRows.Clear();
						this.gridSheetSetCustomProp.DataRows.Clear();
						// A browsed file path, when present, replaces the path the sheet-set
						// loader uses.
						if (!string.IsNullOrEmpty(strBrowsedFiledPath))
						{
							this.clsShowSHeetSetProperties.strDstPathName = strBrowsedFiledPath;
						}
						try
						{
							try
							{
								// Value-change, column, resize and row/cell-change handlers are
								// detached while the five sheet-set grids are filled.
								this.dataRow6.CellValueChanged -= this.dataRowTemplate2_CellValueChanged;
								this.dataRowTemplate2.CellValueChanged -= this.dataRowTemplate2_CellValueChanged;
								this.gridControl1.CurrentColumnChanged -= this.gridControl1_CurrentColumnChanged;
								this.gridSheetSetProp.Resize -= this.gridSheetSetProp_Resize;
								this.gridSheetSetProp.CurrentCellChanged -= this.gridSheetSetProp_CurrentCellChanged;
								this.gridSheetSetProp.CurrentRowChanged -= this.gridSheetSetProp_CurrentRowChanged;
								this.gridProjectControl.Resize -= this.gridProjectControl_Resize;
								this.gridProjectControl.CurrentCellChanged -= this.gridProjectControl_CurrentCellChanged;
								this.gridProjectControl.CurrentRowChanged -= this.gridProjectControl_CurrentRowChanged;
								this.gridSheetCustomProp.Resize -= this.gridSheetCustomProp_Resize;
								this.gridSheetCustomProp.CurrentCellChanged -= this.gridSheetCustomProp_CurrentCellChanged;
								this.gridSheetCustomProp.CurrentRowChanged -= this.gridSheetCustomProp_CurrentRowChanged;
								this.gridSheetCreation.Resize -= this.gridSheetCreation_Resize;
								this.gridSheetCreation.CurrentCellChanged -= this.gridSheetCreation_CurrentCellChanged;
								this.gridSheetCreation.CurrentRowChanged -= this.gridSheetCreation_CurrentRowChanged;
								this.gridSheetSetCustomProp.Resize -= this.gridSheetSetCustomProp_Resize;
								this.gridSheetSetCustomProp.CurrentCellChanged -= this.gridSheetSetCustomProp_CurrentCellChanged;
								this.gridSheetSetCustomProp.CurrentRowChanged -= this.gridSheetSetCustomProp_CurrentRowChanged;
								// Fills the five grids from the loaded document; btnApply.Enabled
								// is passed to the loader. Exceptions from the fill are swallowed,
								// and the finally block still reattaches every handler.
								this.clsShowSHeetSetProperties.ShowSheetSetProperties(this.Doc, this.btnApply.Enabled, this.gridSheetSetProp, this.gridProjectControl, this.gridSheetCustomProp, this.gridSheetCreation, this.gridSheetSetCustomProp);
							}
							catch
							{
							}
						}
						finally
						{
							this.dataRow6.CellValueChanged += this.dataRowTemplate2_CellValueChanged;
							this.dataRowTemplate2.CellValueChanged += this.dataRowTemplate2_CellValueChanged;
							this.gridControl1.CurrentColumnChanged += this.gridControl1_CurrentColumnChanged;
							this.gridSheetSetProp.Resize += this.gridSheetSetProp_Resize;
							this.gridSheetSetProp.CurrentCellChanged += this.gridSheetSetProp_CurrentCellChanged;
							this.gridSheetSetProp.CurrentRowChanged += this.gridSheetSetProp_CurrentRowChanged;
							this.gridProjectControl.Resize += this.gridProjectControl_Resize;
							this.gridProjectControl.CurrentCellChanged += this.gridProjectControl_CurrentCellChanged;
							this.gridProjectControl.CurrentRowChanged += this.gridProjectControl_CurrentRowChanged;
							this.gridSheetCustomProp.Resize += this.gridSheetCustomProp_Resize;
							this.gridSheetCustomProp.CurrentCellChanged += this.gridSheetCustomProp_CurrentCellChanged;
							this.gridSheetCustomProp.CurrentRowChanged += this.gridSheetCustomProp_CurrentRowChanged;
							this.gridSheetCreation.Resize += this.gridSheetCreation_Resize;
							this.gridSheetCreation.CurrentCellChanged += this.gridSheetCreation_CurrentCellChanged;
							this.gridSheetCreation.CurrentRowChanged += this.gridSheetCreation_CurrentRowChanged;
							this.gridSheetSetCustomProp.Resize += this.gridSheetSetCustomProp_Resize;
							this.gridSheetSetCustomProp.CurrentCellChanged += this.gridSheetSetCustomProp_CurrentCellChanged;
							this.gridSheetSetCustomProp.CurrentRowChanged += this.gridSheetSetCustomProp_CurrentRowChanged;
						}
						new TreeTagItem();
						// Node 0 is taken as the sheet-set root. Its name has each '&' doubled
						// because WinForms labels treat a single '&' as a mnemonic marker; for
						// example "A&B" becomes "A&&B" and displays as "A&B".
						string text = ((TreeTagItem)this.advTree1.Nodes[0].Tag).DisplayValue.ToString().Replace("&", "&&");
						this.lblSheetSetProperties.Text = m_ResourceManager.GetString("LabelSheetSetProperties") + " - " + text;
						// The first row of a freshly filled grid may come back selected, so it is
						// deselected in each non-empty grid.
						if (this.gridSheetSetProp.DataRows.Count > 0 && this.gridSheetSetProp.DataRows[0].IsSelected)
						{
							this.gridSheetSetProp.DataRows[0].IsSelected = false;
						}
						if (this.gridProjectControl.DataRows.Count > 0 && this.gridProjectControl.DataRows[0].IsSelected)
						{
							this.gridProjectControl.DataRows[0].IsSelected = false;
						}
						if (this.gridSheetCustomProp.DataRows.Count > 0 && this.gridSheetCustomProp.DataRows[0].IsSelected)
						{
							this.gridSheetCustomProp.DataRows[0].IsSelected = false;
						}
						if (this.gridSheetCreation.DataRows.Count > 0 && this.gridSheetCreation.DataRows[0].IsSelected)
						{
							this.gridSheetCreation.DataRows[0].IsSelected = false;
						}
						if (this.gridSheetSetCustomProp.DataRows.Count > 0 && this.gridSheetSetCustomProp.DataRows[0].IsSelected)
						{
							this.gridSheetSetCustomProp.DataRows[0].IsSelected = false;
						}
						// The saved expanded or collapsed state of each panel is read from
						// per-user registry keys; a missing key leaves that panel as it is.
						RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\SheetSetGridExpanded");
						RegistryKey registryKey2 = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\ProjectControlGridExpanded");
						RegistryKey registryKey3 = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\SheetCustomGridExpanded");
						RegistryKey registryKey4 = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\SheetCreationGridExpanded");
						RegistryKey registryKey5 = Registry.CurrentUser.OpenSubKey("SOFTWARE\\FENROTOR World\\SSMPropEditor\\SheetSetCustomGridExpanded");
						if (registryKey != null)
						{
							try
							{
								// The stored value must be the string "True" or "False". A missing
								// value or any other text throws inside the try, and the panel
								// keeps its current state.
								this.expPanelSheetSet.Expanded = Convert.ToBoolean(registryKey.GetValue("bGridSheetSet").ToString());
							}
							catch
							{
							}
						}
						if (registryKey2 != null)
						{
							try
							{
								this.expPanelProjectControl.Expanded = Convert.ToBoolean(registryKey2.GetValue("bGridProjectControl").ToString());
							}
							catch
							{
							}
						}
						if (registryKey3 != null)
						{
							try
							{
								this.expPanelSheetCustomProp.Expanded = Convert.ToBoolean(registryKey3.GetValue("bGridSheetCustom").ToString());
							}
							catch
							{
							}
						}
						if (registryKey4 != null)
						{
							try
							{
								this.expPanelSheetCreation.Expanded = Convert.ToBoolean(registryKey4.GetValue("bGridSheetCreation").ToString());
							}
							catch
							{
							}
						}
						if (registryKey5 != null)
						{
							try
							{
								this.expPanelSheetSetCustomProp.Expanded = Convert.ToBoolean(registryKey5.GetValue("bGridSheetSetCustom").ToString());
							}
							catch
							{
							}
						}
						// Heights are recalculated after the expanded states change, because
						// collapsing or expanding a panel changes the space it needs.
						this.SheetSetPropertiesHeightSet();
						// Column index 2 of each grid holds the copy checkboxes; the index is used
						// only when the grid has columns. Hiding the column also disables the
						// check-all and uncheck-all buttons.
						if (!this.chkShowCopyCheckboxes.Checked)
						{
							this.btnCheckAll.Enabled = false;
							this.btnUnCheckAll.Enabled = false;
							if (this.gridSheetSetProp.Columns.Count > 0)
							{
								this.gridSheetSetProp.Columns[2].Visible = false;
							}
							if (this.gridProjectControl.Columns.Count > 0)
							{
								this.gridProjectControl.Columns[2].Visible = false;
							}
							if (this.gridSheetCustomProp.Columns.Count > 0)
							{
								this.gridSheetCustomProp.Columns[2].Visible = false;
							}
							if (this.gridSheetCreation.Columns.Count > 0)
							{
								this.gridSheetCreation.Columns[2].Visible = false;
							}
							if (this.gridSheetSetCustomProp.Columns.Count > 0)
							{
								this.gridSheetSetCustomProp.Columns[2].Visible = false;
							}
						}
						else
						{
							// When the sheet set is open read-only, the check-all and uncheck-all
							// buttons keep their current state and only the column is shown.
							if (!this.openRO)
							{
								this.btnCheckAll.Enabled = true;
								this.btnUnCheckAll.Enabled = true;
							}
							if (this.gridSheetSetProp.Columns.Count > 0)
							{
								this.gridSheetSetProp.Columns[2].Visible = true;
							}
							if (this.gridProjectControl.Columns.Count > 0)
							{
								this.gridProjectControl.Columns[2].Visible = true;
							}
							if (this.gridSheetCustomProp.Columns.Count > 0)
							{
								this.gridSheetCustomProp.Columns[2].Visible = true;
							}
							if (this.gridSheetCreation.Columns.Count > 0)
							{
								this.gridSheetCreation.Columns[2].Visible = true;
							}
							if (this.gridSheetSetCustomProp.Columns.Count > 0)
							{
								this.gridSheetSetCustomProp.Columns[2].Visible = true;
							}
						}
						// Run after column visibility changes so the last column takes up the
						// remaining width.
						this.ExpandLastColumnSheetShetRegion();
					}
					else if (this.arrSelectedNodes.Count >= 1)
					{
						// The sheet grids are filled from the selection lists gathered in the loop
						// above; the cursor is reset here, inside this branch.
						this.addsheetvalue();
						Cursor.Current = Cursors.Arrow;
						if (this.gridControl1.DataRows.Count > 0 && this.gridControl1.DataRows[0].IsSelected)
						{
							this.gridControl1.DataRows[0].IsSelected = false;
						}
						if (this.gridControl2.DataRows.Count > 0 && this.gridControl2.DataRows[0].IsSelected)
						{
							this.gridControl2.DataRows[0].IsSelected = false;
						}
					}
					else
					{
						// Reached when nodes exist but no single root and no sheet node is
						// selected.
						MessageBoxEx.Show(m_ResourceManager.GetString("SelectSheet"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					// Every leave flag is cleared once a view is loaded or refused, so the freshly
					// loaded grids start with no pending edits.
					this.bFirstGridLeave = false;
					this.bSecondGridLeave = false;
					this.bSheetSetLeave = false;
					this.bProjControlLeave = false;
					this.bSheetCustomLeave = false;
					this.bSheetSetCustomLeave = false;
					this.bSheetcreationleave = false;
				}
				else
				{
					// Shown when the tree has no nodes.
					MessageBoxEx.Show(m_ResourceManager.GetString("SelectSheet"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				// Docking is redone on every call. The last panel fills the remaining space only
				// when no vertical scrollbar is visible; with a scrollbar it stacks at the top.
				this.expPanelSheetSet.Dock = DockStyle.Top;
				this.expPanelProjectControl.Dock = DockStyle.Top;
				this.expPanelSheetCustomProp.Dock = DockStyle.Top;
				this.expPanelSheetCreation.Dock = DockStyle.Top;
				if (this.panelSheetSetProp.VerticalScroll.Visible)
				{
					this.expPanelSheetSetCustomProp.Dock = DockStyle.Top;
				}
				else
				{
					this.expPanelSheetSetCustomProp.Dock = DockStyle.Fill;
				}
				// A panel with zero height cannot usefully fill, so it falls back to top docking.
				if (this.expPanelSheetSetCustomProp.Height == 0)
				{
					this.expPanelSheetSetCustomProp.Dock = DockStyle.Top;
				}
				// Grid event wiring and last-column sizing run after the layout is final.
				this.SheetSetPropertiesCallGridEvents();
				this.ExpandLastColumnSheetShetRegion();
			}
			catch (System.Exception ex2)
			{
				// Any other failure is shown with its full text and logged under the button
				// handler's name.
				MessageBoxEx.Show("Error Occured:btnShowProperties_Click()->" + ex2.ToString());
				ClsLogError.TrackAutoChart("SSMPropEditor->btnShowProperties_Click(): ", ex2.Source + " ==> " + ex2.Message + " ==> " + ex2.StackTrace + " ==> END ");
			}
		}

		/// <summary>
		/// Exports sheet data to text after dealing with pending edits in the same way
		/// ShowProperties does.
		/// </summary>
		private void btnExportSheetDataToText_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.advTree1.Nodes != null && this.advTree1.Nodes.Count < 0)
				{
					return;
				}
				// The tree's before-select handler runs with null event args before the export, so
				// its work happens just as if the selection were about to change.
				this.advTree1_BeforeNodeSelect(sender, null);
				if (this.gridControl1.DataRows.Count > 0 || this.gridControl2.DataRows.Count > 0 || this.gridSheetSetProp.DataRows.Count > 0 || this.gridProjectControl.DataRows.Count > 0 || this.gridSheetCustomProp.DataRows.Count > 0 || this.gridSheetCreation.DataRows.Count > 0 || this.gridSheetSetCustomProp.DataRows.Count > 0)
				{
					// Only six leave flags are checked and reset here; the sheet-creation flag is
					// not among them.
					if (this.bFirstGridLeave || this.bSecondGridLeave || this.bSheetSetLeave || this.bProjControlLeave || this.bSheetCustomLeave || this.bSheetSetCustomLeave)
					{
						// IsInProcess is false while the prompt and save run and set to true once
						// this block ends, unless it returns early through Cancel.
						this.IsInProcess = false;
						if (!frmApplyAlert.bDontShowAgain && !bReadOnlyAlertHide)
						{
							this.frmApplyAlert.ShowDialog();
							this.bAlertShowed = true;
							if (this.frmApplyAlert.bYes && !this.frmApplyAlert.bNo)
							{
								if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
								{
									BtnCancel_Click(new object(), new EventArgs());
									return;
								}
								this.SaveAllProperties(false);
								this.bAlertShowed = true;
								this.bFirstGridLeave = false;
								this.bSecondGridLeave = false;
								this.bSheetSetLeave = false;
								this.bProjControlLeave = false;
								this.bSheetCustomLeave = false;
								this.bSheetSetCustomLeave = false;
							}
							else if (!this.frmApplyAlert.bYes && this.frmApplyAlert.bNo)
							{
								this.bAlertShowed = false;
								this.bFirstGridLeave = false;
								this.bSecondGridLeave = false;
								this.bSheetSetLeave = false;
								this.bProjControlLeave = false;
								this.bSheetCustomLeave = false;
								this.bSheetSetCustomLeave = false;
							}
						}
						else if (frmApplyAlert.bDontShowAgain && !bReadOnlyAlertHide)
						{
							// The "don't show again" path saves without asking, using the same
							// empty-layout-name check as the Yes path.
							if (CheckIsLayoutNameEmpty() && BtnCancel.Enabled)
							{
								BtnCancel_Click(new object(), new EventArgs());
								return;
							}
							this.SaveAllProperties(false);
							this.bAlertShowed = true;
							this.bFirstGridLeave = false;
							this.bSecondGridLeave = false;
							this.bSheetSetLeave = false;
							this.bProjControlLeave = false;
							this.bSheetCustomLeave = false;
							this.bSheetSetCustomLeave = false;
						}
						this.IsInProcess = true;
					}
				}
				// The export runs whether or not edits were saved; choosing No only clears the
				// flags.
				this.DataExportToText();
			}
			catch (System.Exception ex)
			{
				MessageBoxEx.Show("Error Occured:btnExportSheetDataToText_Click()->" + ex.ToString());
				ClsLogError.TrackAutoChart("SSMPropEditor->btnExportSheetDataToText_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
			}
		}

		/// <summary>
		/// Exports the sheet list to an Excel file, showing a message instead when no sheet data is
		/// available.
		/// </summary>
		private void btnExportSheetDataToExcel_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.advTree1.Nodes != null && this.advTree1.Nodes.Count < 0)
				{
					return;
				}
				ClsLogError.TrackAutoChart("SSMPropEditor->btnExportSheetDataToExcel_Click(): ", "Enter into first try block");
				this.advTree1_BeforeNodeSelect(sender, null);
				// The caller's culture is kept so that the finally block can restore it after the
				// export has run under en-US.
				CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");
				try
				{
					ClsLogError.TrackAutoChart("SSMPropEditor->btnExportSheetDataToExcel_Click(): ", "Enter into second try block");
					// The check below reads arrSheetIds and dtsFileData after this call; no sheet
					// IDs, a null dataset or a dataset with no tables all count as "no sheets".
					this.ExportSheetDataList();
					if (arrSheetIds.Count <= 0 || this.dtsFileData == null || this.dtsFileData.Tables.Count <= 0)
					{
						MessageBoxEx.Show(m_ResourceManager.GetString("SheetNoAvail"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						try
						{
							// The file is chosen through SaveFile with the localized "Sheets" text
							// and then written from dtsFileData.
							string text = this.SaveFile(m_ResourceManager.GetString("Sheets"));
							this.ExporttoExcelEPPlus(this.dtsFileData, text);
							// The culture is restored before the success message so the message
							// uses the user's culture; the finally block restores it again.
							Thread.CurrentThread.CurrentCulture = currentCulture;
							MessageBoxEx.Show(m_ResourceManager.GetString("ExportSucc") + ".", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						catch (System.Exception ex)
						{
							// Failures while saving or writing the file are logged only and no
							// message is shown.
							ClsLogError.TrackAutoChart("SSMPropEditor->btnExportSheetDataToExcel_Click(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
						}
					}
				}
				catch (System.Exception ex2)
				{
					throw ex2;
				}
				finally
				{
					// Runs on every path, so the thread never stays on en-US after this handler.
					Thread.CurrentThread.CurrentCulture = currentCulture;
				}
			}
			catch (System.Exception ex3)
			{
				// Failures from outside the file-writing block end up here and are shown and
				// logged.
				MessageBoxEx.Show("Error Occured:btnExportSheetDataToExcel_Click()->" + ex3.ToString());
				ClsLogError.TrackAutoChart("SSMPropEditor->btnExportSheetDataToExcel_Click(): ", ex3.Source + " ==> " + ex3.Message + " ==> " + ex3.StackTrace + " ==> END ");
			}
		}
	}
}
