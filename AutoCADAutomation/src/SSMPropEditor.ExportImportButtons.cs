using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using AutoCADAutomation.All_Classes;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Schedule;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Xceed.Grid;
using Xceed.Utils.Collections;

namespace AutoCADAutomation
{
	public partial class SSMPropEditor : Office2007RibbonForm
	{
		private void btnExportSheetSetDataToText_Click(object sender, EventArgs e)
		{
			try
			{
				if (!advTree1.Nodes.Equals(null) && advTree1.Nodes.Count < 0)
				{
					return;
				}
				advTree1_BeforeNodeSelect(sender, null);
				var dataTable = new DataTable
				{
					TableName = "Sheet Set Properties"
				};
				var dataTable2 = new DataTable
				{
					TableName = "Project Control Properties"
				};
				var dataTable3 = new DataTable
				{
					TableName = "Sheet Custom Properties"
				};
				var dataTable4 = new DataTable
				{
					TableName = "Sheet Creation Properties"
				};
				var dataTable5 = new DataTable
				{
					TableName = "Sheet Set Custom Properties"
				};
				var dataSet = new DataSet();
				var SetDefaultValue = false;
				clsShowSHeetSetProperties.getSheetValues(Doc, ref dataTable, ref dataTable2, ref dataTable3, ref dataTable4, ref dataTable5, SetDefaultValue = false);
				dataSet.Tables.Add(dataTable);
				dataSet.Tables.Add(dataTable2);
				dataSet.Tables.Add(dataTable3);
				dataSet.Tables.Add(dataTable4);
				dataSet.Tables.Add(dataTable5);
				ExportSheetSetDataToText(dataSet);
				return;
			}
			catch (Exception ex)
			{
				MessageBoxEx.Show("Error Occured:" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "()->" + ex.ToString());
				ClsLogError.TrackAutoChart("SSMPropEditor->" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
				return;
			}
		}



		private void btnExportSheetSetDataToExcel_Click(object sender, EventArgs e)
		{
			try
			{
				if (!advTree1.Nodes.Equals(null) && advTree1.Nodes.Count < 0)
				{
					return;
				}
				if (iSheetCount == 0)
				{
					MessageBoxEx.Show(m_ResourceManager.GetString("NodataExport"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					advTree1_BeforeNodeSelect(sender, null);
					CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");
					var dataTable = new DataTable
					{
						TableName = "Sheet Set Properties"
					};
					var dataTable2 = new DataTable
					{
						TableName = "Project Control Properties"
					};
					var dataTable3 = new DataTable
					{
						TableName = "Sheet Custom Properties"
					};
					var dataTable4 = new DataTable
					{
						TableName = "Sheet Creation Properties"
					};
					var dataTable5 = new DataTable
					{
						TableName = "Sheet Set Custom Properties"
					};
					var dataSet = new DataSet();
					try
					{
						var SetDefaultValue = false;
						clsShowSHeetSetProperties.getSheetValues(Doc, ref dataTable, ref dataTable2, ref dataTable3, ref dataTable4, ref dataTable5, SetDefaultValue = false);
						dataSet.Tables.Add(dataTable);
						dataSet.Tables.Add(dataTable2);
						dataSet.Tables.Add(dataTable3);
						dataSet.Tables.Add(dataTable4);
						dataSet.Tables.Add(dataTable5);
						try
						{
							var TextFilePath = SaveFile(m_ResourceManager.GetString("SheetSet"));
							ExporttoExcelEPPlus_SheetSet(dataSet, TextFilePath);
							if (string.IsNullOrEmpty(TextFilePath))
							{
								return;
							}
							Thread.CurrentThread.CurrentCulture = currentCulture;
							MessageBoxEx.Show(m_ResourceManager.GetString("ExportSSDataSuc") + ".", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						catch (Exception ex)
						{
							ClsLogError.TrackAutoChart("SSMPropEditor->" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
						}
						finally
						{
							Thread.CurrentThread.CurrentCulture = currentCulture;
						}
						return;
					}
					catch (Exception ex2)
					{
						throw ex2;
					}
				}
			}
			catch (Exception ex3)
			{
				MessageBoxEx.Show("Error Occured:" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "()->" + ex3.ToString());
				ClsLogError.TrackAutoChart("SSMPropEditor->" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ", ex3.Source + " ==> " + ex3.Message + " ==> " + ex3.StackTrace + " ==> END ");
			}
		}

		private void btnImportSheetDataFromText_Click(object sender, EventArgs e)
		{
			ClsLogError.TrackAutoChart("PathCheck: " + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): starts", System.DateTime.Now.ToString());
			var dataSet = new DataSet();
			StoreDstAsOldLayoutProperties();
			try
			{
				openFileDialog1.DereferenceLinks = true;
				openFileDialog1.Filter = "txt " + m_ResourceManager.GetString("files") + "|*.txt";
				openFileDialog1.FileName = string.Empty;
				var dialogResult = openFileDialog1.ShowDialog();
				strBrowsedFiledPath = strfn;
				if (!dialogResult.Equals(DialogResult.OK))
				{
					return;
				}
				if (advTree1.Nodes.Count <= 0 || !File.Exists(openFileDialog1.FileName))
				{
					return;
				}
				var text = string.Empty;
				var flag = false;
				var list = new List<string>();
				using (var fileStream = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					using (var streamReader = new StreamReader(fileStream))
					{
						while ((text = streamReader.ReadLine()) != null)
						{
							if (!flag)
							{
								if (text.Contains("Internal ID (do not edit)"))
								{
									flag = true;
								}
							}
							else
							{
								list.Add(text.Trim());
							}
						}
					}
				}
				if (list.Count > 0)
				{
					var array = list[0].ToString().Split(Convert.ToChar("\t"));
					if (array.Length != 0)
					{
						var text2 = string.Empty;
						var i = 1;
						DataTable dataTable = new DataTable();
						while (i < list.Count)
						{
							dataTable = new DataTable();
							dataTable.Columns.Add(m_ResourceManager.GetString("PropertyStr"));
							dataTable.Columns.Add(m_ResourceManager.GetString("ValueStr"));
							text2 = list[i].ToString();
							if (!text2.Equals(string.Empty))
							{
								var array2 = text2.Split(Convert.ToChar("\t"));
								if (array2.Length != 0)
								{
									System.Data.DataRow dataRow;
									var k = 0;
									var flag2 = false;
									foreach (var text3 in array)
									{
										if (text3 == "Subset")
										{
											flag2 = true;
										}
										dataRow = dataTable.NewRow();
										// The text export writes a single space for an empty value.
										var text4 = (k < array2.Length && array2[k] != " ") ? array2[k].ToString() : string.Empty;
										if (text3 != null && text3 == m_ResourceManager.GetString("FileLayoutPath") && text4 != null)
										{
											var text5 = text4;
											if (VerifyFilenameFormat(text5))
											{
												if (!suppressValidationPopups)
												{
													MessageBoxEx.Show(this, m_ResourceManager.GetString("UnsupportedCharacters") + " \\ < > ? \" : * | `", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
												}
												text5 = RemoveUnSupportedChar(text5);
												text4 = text5;
											}
											else
											{
												var dialogResult2 = DialogResult.None;
												if (VerifyFilenameFormat(text5))
												{
													if (!suppressValidationPopups)
													{
														dialogResult2 = MessageBoxEx.Show(this, m_ResourceManager.GetString("UnsupportedCharacters") + Environment.NewLine + m_ResourceManager.GetString("UnsupportedCharacters2") + " \\ < > ? \" : ; * | = `" + Environment.NewLine + m_ResourceManager.GetString("AreUSure"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
													}
													if (dialogResult2 == DialogResult.No)
													{
														text5 = RemoveUnSupportedChar(text5, onlyInvalidPath: true);
														text4 = text5;
													}
												}
											}
										}
										dataRow[m_ResourceManager.GetString("PropertyStr")] = text3;
										dataRow[m_ResourceManager.GetString("ValueStr")] = text4;
										dataTable.Rows.Add(dataRow);
										k++;
									}
									if (!flag2 || !flag)
									{
										MessageBoxEx.Show(this, "Invalid text file. You are importing old version exported text file", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
										return;
									}
								}
								dataSet.Tables.Add(dataTable);
							}
							i++;
						}
					}
				}

				bIsImported = ImportDataSheet(dataSet);
				if (bIsImported)
				{
					UpdateFileInfoStatus(dataSet);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				MessageBoxEx.Show(this, "Error Occured:" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "()->" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				ClsLogError.TrackAutoChart("SSMPropEditor->" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
			}
			ClsLogError.TrackAutoChart("PathCheck: " + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ends", System.DateTime.Now.ToString());
		}

		private void btnImportSheetSetDataFromExcel_Click(object sender, EventArgs e)
		{
			ClsLogError.TrackAutoChart("PathCheck: " + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): starts", System.DateTime.Now.ToString());
			try
			{
				var filepath = getExcelFilename().ToString().Trim();
				if (string.IsNullOrEmpty(filepath))
				{
					return;
				}
				var firstRowIsColumnNames = true;
				var dataTable = new DataTable();
				using (var package = new ExcelPackage())
				{
					using (var stream = System.IO.File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						package.Load(stream);
					}
					if (package.Workbook.Worksheets == null || package.Workbook.Worksheets.Count == 0)
					{
						MessageBoxEx.Show(this, "The Excel file does not contain any worksheets.", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					var excelWorksheet = package.Workbook.Worksheets.First();
					if (excelWorksheet.Dimension == null)
					{
						MessageBoxEx.Show(this, "The Excel worksheet is empty. Please ensure the file contains data.", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					foreach (var firstRowCell in excelWorksheet.Cells[1, 1, 1, excelWorksheet.Dimension.End.Column])
					{
						dataTable.Columns.Add(firstRowIsColumnNames ? firstRowCell.Text : $"Column {firstRowCell.Start.Column}");
					}
					for (var j = (firstRowIsColumnNames ? 2 : 1); j <= excelWorksheet.Dimension.End.Row; j++)
					{
						var excelRange = excelWorksheet.Cells[j, 1, j, excelWorksheet.Dimension.End.Column];
						var dataRow = dataTable.Rows.Add();
						foreach (var excelRangeBase in excelRange)
						{
							var num = excelRangeBase.Start.Column - 1;
							if (num >= 0 && num < dataTable.Columns.Count)
							{
								dataRow[num] = excelRangeBase.Text;
							}
						}
					}
				}
				var tableStructure = clsShowSHeetSetProperties.getTableStructure();
				// Check if the table has exactly 3 columns
				if (dataTable.Columns.Count != 3)
				{
					MessageBoxEx.Show(this, "Invalid Excel file. You are importing old version exported excel file", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// Remove the first column
				dataTable.Columns.RemoveAt(0);

				// Check if after removal we have exactly 2 columns
				if (dataTable.Columns.Count != 2)
				{
					MessageBoxEx.Show(this, m_ResourceManager.GetString("SelectSheetDataNotSheetSet"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				try
				{
					dataTable.Columns.Add(m_ResourceManager.GetString("Copy"), Type.GetType("System.Boolean"));
					tableStructure = dataTable.Copy();
					clsShowSHeetSetProperties.ImportSheetValues(Doc, tableStructure);
					try
					{
						try
						{
							gridControl1.CurrentColumnChanged -= gridControl1_CurrentColumnChanged;
							gridSheetSetProp.Resize -= gridSheetSetProp_Resize;
							gridSheetSetProp.CurrentCellChanged -= gridSheetSetProp_CurrentCellChanged;
							gridSheetSetProp.CurrentRowChanged -= gridSheetSetProp_CurrentRowChanged;
							gridProjectControl.Resize -= gridProjectControl_Resize;
							gridProjectControl.CurrentCellChanged -= gridProjectControl_CurrentCellChanged;
							gridProjectControl.CurrentRowChanged -= gridProjectControl_CurrentRowChanged;
							gridSheetCustomProp.Resize -= gridSheetCustomProp_Resize;
							gridSheetCustomProp.CurrentCellChanged -= gridSheetCustomProp_CurrentCellChanged;
							gridSheetCustomProp.CurrentRowChanged -= gridSheetCustomProp_CurrentRowChanged;
							gridSheetCreation.Resize -= gridSheetCreation_Resize;
							gridSheetCreation.CurrentCellChanged -= gridSheetCreation_CurrentCellChanged;
							gridSheetCreation.CurrentRowChanged -= gridSheetCreation_CurrentRowChanged;
							gridSheetSetCustomProp.Resize -= gridSheetSetCustomProp_Resize;
							gridSheetSetCustomProp.CurrentCellChanged -= gridSheetSetCustomProp_CurrentCellChanged;
							gridSheetSetCustomProp.CurrentRowChanged -= gridSheetSetCustomProp_CurrentRowChanged;
							gridSheetSetProp.DataRows.Clear();
							gridProjectControl.DataRows.Clear();
							gridSheetCustomProp.DataRows.Clear();
							gridSheetCreation.DataRows.Clear();
							gridSheetSetCustomProp.DataRows.Clear();
							gridSheetSetProp.Columns.Clear();
							gridProjectControl.Columns.Clear();
							gridSheetCustomProp.Columns.Clear();
							gridSheetCreation.Columns.Clear();
							gridSheetSetCustomProp.Columns.Clear();
							clsShowSHeetSetProperties.ShowSheetSetProperties(Doc, btnApply.Enabled, gridSheetSetProp, gridProjectControl, gridSheetCustomProp, gridSheetCreation, gridSheetSetCustomProp);
							SheetSetEditingButtons();
							if (!chkShowCopyCheckboxes.Checked)
							{
								btnCheckAll.Enabled = false;
								btnUnCheckAll.Enabled = false;
								if (gridSheetSetProp.Columns.Count > 0)
								{
									gridSheetSetProp.Columns[2].Visible = false;
								}
								if (gridProjectControl.Columns.Count > 0)
								{
									gridProjectControl.Columns[2].Visible = false;
								}
								if (gridSheetCustomProp.Columns.Count > 0)
								{
									gridSheetCustomProp.Columns[2].Visible = false;
								}
								if (gridSheetCreation.Columns.Count > 0)
								{
									gridSheetCreation.Columns[2].Visible = false;
								}
								if (gridSheetSetCustomProp.Columns.Count > 0)
								{
									gridSheetSetCustomProp.Columns[2].Visible = false;
								}
							}
							else
							{
								btnCheckAll.Enabled = true;
								btnUnCheckAll.Enabled = true;
								if (gridSheetSetProp.Columns.Count > 0)
								{
									gridSheetSetProp.Columns[2].Visible = true;
								}
								if (gridProjectControl.Columns.Count > 0)
								{
									gridProjectControl.Columns[2].Visible = true;
								}
								if (gridSheetCustomProp.Columns.Count > 0)
								{
									gridSheetCustomProp.Columns[2].Visible = true;
								}
								if (gridSheetCreation.Columns.Count > 0)
								{
									gridSheetCreation.Columns[2].Visible = true;
								}
								if (gridSheetSetCustomProp.Columns.Count > 0)
								{
									gridSheetSetCustomProp.Columns[2].Visible = true;
								}
							}
						}
						catch
						{
						}
					}
					finally
					{
						gridControl1.CurrentColumnChanged += gridControl1_CurrentColumnChanged;
						gridSheetSetProp.Resize += gridSheetSetProp_Resize;
						gridSheetSetProp.CurrentCellChanged += gridSheetSetProp_CurrentCellChanged;
						gridSheetSetProp.CurrentRowChanged += gridSheetSetProp_CurrentRowChanged;
						gridProjectControl.Resize += gridProjectControl_Resize;
						gridProjectControl.CurrentCellChanged += gridProjectControl_CurrentCellChanged;
						gridProjectControl.CurrentRowChanged += gridProjectControl_CurrentRowChanged;
						gridSheetCustomProp.Resize += gridSheetCustomProp_Resize;
						gridSheetCustomProp.CurrentCellChanged += gridSheetCustomProp_CurrentCellChanged;
						gridSheetCustomProp.CurrentRowChanged += gridSheetCustomProp_CurrentRowChanged;
						gridSheetCreation.Resize += gridSheetCreation_Resize;
						gridSheetCreation.CurrentCellChanged += gridSheetCreation_CurrentCellChanged;
						gridSheetCreation.CurrentRowChanged += gridSheetCreation_CurrentRowChanged;
						gridSheetSetCustomProp.Resize += gridSheetSetCustomProp_Resize;
						gridSheetSetCustomProp.CurrentCellChanged += gridSheetSetCustomProp_CurrentCellChanged;
						gridSheetSetCustomProp.CurrentRowChanged += gridSheetSetCustomProp_CurrentRowChanged;
						gridSheetSetProp_Resize(null, EventArgs.Empty);
						gridProjectControl_Resize(null, EventArgs.Empty);
						gridSheetCustomProp_Resize(null, EventArgs.Empty);
						gridSheetCreation_Resize(null, EventArgs.Empty);
						gridSheetSetCustomProp_Resize(null, EventArgs.Empty);
					}
				}
				catch (Exception ex)
				{
					MessageBoxEx.Show("Error Occured:" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "()->" + ex.ToString());
					ClsLogError.TrackAutoChart("SSMPropEditor->" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
				}
			}
			catch (Exception ex2)
			{
				MessageBoxEx.Show("Error Occured:" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "()->" + ex2.ToString());
				ClsLogError.TrackAutoChart("SSMPropEditor->" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ", ex2.Source + " ==> " + ex2.Message + " ==> " + ex2.StackTrace + " ==> END ");
			}
			ClsLogError.TrackAutoChart("PathCheck: " + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ends", System.DateTime.Now.ToString());
		}

		private void btnExportSubsetDataToText_Click(object sender, EventArgs e)
		{
			try
			{
				if (!advTree1.Nodes.Equals(null) && advTree1.Nodes.Count < 0)
				{
					return;
				}
				advTree1_BeforeNodeSelect(sender, null);
				var dataTable = new DataTable
				{
					TableName = "Subset Properties"
				};
				var dataTable2 = new DataTable
				{
					TableName = "Subset Custom Properties"
				};
				var dataSet = new DataSet();
				var SetDefaultValue = false;
				var clsShowSubsetProperties = new clsShowSubsetProperties();
				clsShowSubsetProperties.getSubsetValues(Doc, ref dataTable, ref dataTable2, SetDefaultValue);
				dataSet.Tables.Add(dataTable);
				dataSet.Tables.Add(dataTable2);
				ExportSubsetDataToText(dataSet);
				return;
			}
			catch (Exception ex)
			{
				MessageBoxEx.Show("Error Occured:" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "()->" + ex.ToString());
				ClsLogError.TrackAutoChart("SSMPropEditor->" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
				return;
			}
		}

		private void btnExportSubsetDataToExcel_Click(object sender, EventArgs e)
		{
			try
			{
				if (!advTree1.Nodes.Equals(null) && advTree1.Nodes.Count < 0)
				{
					return;
				}
				var allSubsetsIncludingNested = clsShowSubsetProperties.GetAllSubsetsIncludingNested(Doc);
				if (allSubsetsIncludingNested.Count == 0)
				{
					MessageBoxEx.Show(m_ResourceManager.GetString("NodataExport"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					advTree1_BeforeNodeSelect(sender, null);
					CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");
					var dataTable = new DataTable
					{
						TableName = "Subset Properties"
					};
					var dataTable2 = new DataTable
					{
						TableName = "Subset Custom Properties"
					};
					var dataSet = new DataSet();
					try
					{
						bool SetDefaultValue = false;
						var clsShowSubsetProperties = new clsShowSubsetProperties();
						clsShowSubsetProperties.getSubsetValues(Doc, ref dataTable, ref dataTable2, SetDefaultValue);
						dataSet.Tables.Add(dataTable);
						dataSet.Tables.Add(dataTable2);
						try
						{
							var TextFilePath = SaveFile(m_ResourceManager.GetString("Subset"));
							ExporttoExcelEPPlus_Subset(dataSet, TextFilePath);
							if (string.IsNullOrEmpty(TextFilePath))
							{
								return;
							}
							Thread.CurrentThread.CurrentCulture = currentCulture;
							MessageBoxEx.Show(m_ResourceManager.GetString("ExportSSDataSuc") + ".", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						catch (Exception ex)
						{
							ClsLogError.TrackAutoChart("SSMPropEditor->" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
						}
						finally
						{
							Thread.CurrentThread.CurrentCulture = currentCulture;
						}
						return;
					}
					catch (Exception ex2)
					{
						throw ex2;
					}
				}
			}
			catch (Exception ex3)
			{
				MessageBoxEx.Show("Error Occured:" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "()->" + ex3.ToString());
				ClsLogError.TrackAutoChart("SSMPropEditor->" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ", ex3.Source + " ==> " + ex3.Message + " ==> " + ex3.StackTrace + " ==> END ");
			}
		}

		private void btnImportSubsetDataFromText_Click(object sender, EventArgs e)
		{
			ClsLogError.TrackAutoChart("PathCheck: " + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): starts", System.DateTime.Now.ToString());

			List<string> textLines = ImportSubsetData();

			if (textLines.Count == 0)
			{
				return;
			}

			// Validate the layout of the imported data before importing it
			try
			{
				string[] firstLine = textLines[0].Split('\t');

				// More than 3 columns means sheet set data
				if (firstLine.Length > 3)
				{
					MessageBoxEx.Show(this, m_ResourceManager.GetString("SelectSheetDataNotSheetSet"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// If data has 2 columns, it's old Subset format
				if (firstLine.Length == 2)
				{
					MessageBoxEx.Show(this, "Invalid text file. You are importing old version exported text file", m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			catch
			{
				ClsLogError.TrackAutoChart("PathCheck: " + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): error in validation", System.DateTime.Now.ToString());
			}

			try
			{
				// Initialize the properties management class
				clsShowSubsetProperties clsShowSubsetProp = new clsShowSubsetProperties();

				// Get the table structure and populate with imported data
				DataTable subsetTable = clsShowSubsetProp.getTableStructure();

				foreach (string line in textLines)
				{
					if (!string.IsNullOrWhiteSpace(line) && line.Contains("\t") && !line.Trim().Equals("Property\tValue", StringComparison.OrdinalIgnoreCase))
					{
						string[] parts = line.Split('\t');
						// Skip the total count row
						if (parts.Length >= 2 && parts[1].Trim().Equals(m_ResourceManager.GetString("TotalNoSheet"), StringComparison.OrdinalIgnoreCase))
						{
							continue;
						}

						// Process regular property rows
						if (parts.Length == 2)
						{
							// 2-column format: Property Name, Value
							string propertyName = parts[0].Trim();
							string value = parts[1].Trim();

							if (!string.IsNullOrEmpty(propertyName))
							{
								System.Data.DataRow row = subsetTable.NewRow();
								subsetTable.Rows.Add(setValue(row, propertyName, value));
							}
						}
						else if (parts.Length >= 3)
						{
							// 3-column format: the property name and value follow the first column
							string propertyName = parts[1].Trim();
							string value = parts[2].Trim();

							if (!string.IsNullOrEmpty(propertyName))
							{
								System.Data.DataRow row = subsetTable.NewRow();
								subsetTable.Rows.Add(setValue(row, propertyName, value));
							}
						}
					}
				}

				// Apply the imported data to the subset
				clsShowSubsetProp.ImportSubsetValues(Doc, subsetTable);

				// Refresh the display
				if (gridSubsetProperties != null && gridSubsetProperties.DataRows.Count > 0)
				{
					string currentSubsetId = GetCurrentSubsetId();
					if (!string.IsNullOrEmpty(currentSubsetId))
					{
						clsShowSubsetProp.ShowSubsetProperties(Doc, btnApply.Enabled, currentSubsetId, gridSubsetProperties);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBoxEx.Show("Error Occurred: " + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "() -> " + ex.ToString());
				ClsLogError.TrackAutoChart("SSMPropEditor->" + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
			}

			ClsLogError.TrackAutoChart("PathCheck: " + ((MethodBase.GetCurrentMethod().Name != null) ? MethodBase.GetCurrentMethod().Name : null) + "(): ends", System.DateTime.Now.ToString());
		}
	}
}
