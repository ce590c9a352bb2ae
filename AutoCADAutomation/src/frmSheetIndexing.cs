/*
 * Backs a fixed-size dialog that gathers sheet numbering settings and writes them into the static
 * ClsDataObject as the user edits. On load it swaps in localized captions and tooltips and resets
 * the inputs. Each control's change handler then copies its value straight into a matching
 * ClsDataObject field. OK copies prefix and suffix, sets OKClick and closes, while Cancel closes
 * through its DialogResult alone, so callers can read OKClick to tell the two apart.
 */
using DevComponents.DotNetBar;
using System;
using System.Windows.Forms;

namespace AutoCADAutomation
{
	public partial class frmSheetIndexing : Office2007Form
	{
		/// <summary>
		/// Used only for the error box caption when loading fails.
		/// </summary>
		public System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", System.Reflection.Assembly.GetExecutingAssembly());

		public System.Resources.ResourceManager m_ResourceManager2 = new System.Resources.ResourceManager("AutoCADAutomation.SSMPropEditor", System.Reflection.Assembly.GetExecutingAssembly());
		public frmSheetIndexing()
		{
			InitializeComponent();
		}

		private void frmSheetIndexing_Load(object sender, System.EventArgs e)
		{
			try
			{
				// An exception on any line below jumps to the catch, so controls after the failing
				// line keep their designer text and defaults.
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager("AutoCADAutomation.Localization", System.Reflection.Assembly.GetExecutingAssembly());
				((System.Windows.Forms.Control)sender).Text = resources.GetString("SheetIndexing");
				grbSheetIndex.Text = resources.GetString("Sheettoindex");
				rbAllSheets.Text = resources.GetString("AllSheets");
				rbSelectedSheets.Text = resources.GetString("SelectedSheets");
				chkSheetwithNopublish.Text = resources.GetString("IncludesheetswithNoPublish");
				lblStartNumber.Text = resources.GetString("StartNumber");
				lblPadding.Text = resources.GetString("Minimumvaluelength");
				lblIncrement.Text = resources.GetString("Increment");
				lblPrefix.Text = resources.GetString("Prefix");
				lblSuffix.Text = resources.GetString("Suffix");
				btnOK.Text = resources.GetString("OKbutton");
				btnCancel.Text = resources.GetString("Cancel");
				superTooltipSSM.SetSuperTooltip(lblPadding, new SuperTooltipInfo(resources.GetString("Minimumvaluelength"), "", resources.GetString("PadValue"), null, null, eTooltipColor.System));
				superTooltipSSM.SetSuperTooltip(nUpDownPadding, new SuperTooltipInfo(resources.GetString("Minimumvaluelength"), "", resources.GetString("PadValue"), null, null, eTooltipColor.System));
				// The designer already sets these same values, so these assignments raise no
				// CheckedChanged or ValueChanged and write nothing to ClsDataObject; those fields
				// change only when the user edits a control.
				chkSheetwithNopublish.Checked = false;
				nUpDownStartNumber.Value = 1m;
				nUpDownIncrement.Value = 1m;
				nUpDownPadding.Value = 1m;
				txtPrefix.Text = string.Empty;
				txtSuffix.Text = string.Empty;
				// Reads ClsDataObject.SelectedProperty once, at load, and appends it to the
				// localized caption.
				lblSelectedProp.Text = resources.GetString("SelectedProperty") + ClsDataObject.SelectedProperty;
			}
			catch (Exception ex)
			{
				MessageBoxEx.Show(ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void rbAllSheets_CheckedChanged(object sender, System.EventArgs e)
		{
			ClsDataObject.AllSheet = rbAllSheets.Checked;
		}

		private void rbSelectedSheets_CheckedChanged(object sender, System.EventArgs e)
		{
			ClsDataObject.SelectedSheet = rbSelectedSheets.Checked;
		}

		private void chkSheetwithNopublish_CheckedChanged(object sender, System.EventArgs e)
		{
			ClsDataObject.NoPublish = chkSheetwithNopublish.Checked;
		}

		private void nUpDownStartNumber_ValueChanged(object sender, System.EventArgs e)
		{
			// The designer's maximum of 10000 and zero decimal places keep the value whole and
			// within int range; the minimum is the default 0.
			ClsDataObject.StartNumber = Convert.ToInt32(nUpDownStartNumber.Value);
		}

		private void nUpDownPadding_ValueChanged(object sender, System.EventArgs e)
		{
			// The designer keeps this between 1 and 20.
			ClsDataObject.padding = Convert.ToInt32(nUpDownPadding.Value);
		}

		private void nUpDownIncrement_ValueChanged(object sender, System.EventArgs e)
		{
			ClsDataObject.Increment = Convert.ToInt32(nUpDownIncrement.Value);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Prefix and suffix are read only here, so text typed before Cancel never reaches
			// ClsDataObject.
			ClsDataObject.Prefix = txtPrefix.Text;
			ClsDataObject.Suffix = txtSuffix.Text;
			ClsDataObject.OKClick = true;
			Close();
		}
	}
}
