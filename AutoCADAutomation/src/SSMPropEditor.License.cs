using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor
    {
        /// <summary>
        /// The licence made by OtherLanguageSelected through AlviRio.License.NewLicense. It stays
        /// null until that check has run.
        /// </summary>
        private AlviRio.License mLicense;

        /// <summary>
        /// The value Licensed and TrialOK return for a confirmed licence or a running trial.
        /// </summary>
        private bool const_Licensed()
        {
            return true;
        }

        /// <summary>
        /// Asks the licence library again after the check in OtherLanguageSelected. trialMode is
        /// true only when there is no licence but the trial is still running. The caller shows the
        /// plain title and leaves regOK as it is only when expCodeTampered is true, so a licence the
        /// library confirms is reported through it; any other case ends as "not registered".
        /// </summary>
        private void CheckLicense(ref bool expCodeTampered, ref bool trialMode)
        {
            expCodeTampered = false;
            trialMode = false;
            if (mLicense == null)
            {
                return;
            }
            int remainingDays = 0;
            bool licCheckMode = true;
            bool licensed = mLicense.Licensed(false, false, licCheckMode) == const_Licensed();
            if (licensed)
            {
                expCodeTampered = true;
            }
            else
            {
                trialMode = mLicense.TrialOK(ref remainingDays, ref licCheckMode) == const_Licensed();
            }
        }

        /// <summary>
        /// "License Activation": asks for a key and hands it to the licence library. Only when the
        /// library accepts the key and then confirms the licence is the whole check in
        /// OtherLanguageSelected run again; otherwise the user is told the program is not
        /// registered, and regOK is left as it was.
        /// </summary>
        private void ActivateLicense()
        {
            string strTitle = m_ResourceManager.GetString("License Activation");
            string strKey;
            using (Form frmKey = new Form())
            {
                TextBox txtKey = new TextBox();
                Button btnOK = new Button();
                Button btnCancelKey = new Button();
                frmKey.Text = strTitle;
                frmKey.FormBorderStyle = FormBorderStyle.FixedDialog;
                frmKey.StartPosition = FormStartPosition.CenterParent;
                frmKey.MinimizeBox = false;
                frmKey.MaximizeBox = false;
                frmKey.ShowInTaskbar = false;
                frmKey.ClientSize = new System.Drawing.Size(360, 76);
                txtKey.SetBounds(12, 12, 336, 20);
                btnOK.Text = m_ResourceManager.GetString("OKbutton");
                btnOK.DialogResult = DialogResult.OK;
                btnOK.SetBounds(192, 42, 75, 23);
                btnCancelKey.Text = m_ResourceManager.GetString("Cancel");
                btnCancelKey.DialogResult = DialogResult.Cancel;
                btnCancelKey.SetBounds(273, 42, 75, 23);
                frmKey.Controls.AddRange(new Control[] { txtKey, btnOK, btnCancelKey });
                frmKey.AcceptButton = btnOK;
                frmKey.CancelButton = btnCancelKey;
                if (frmKey.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                strKey = txtKey.Text.Trim();
            }

            if (mLicense != null && mLicense.Activate(strKey) && mLicense.Licensed(false, false, true) == const_Licensed())
            {
                OtherLanguageSelected();
                return;
            }
            MessageBoxEx.Show(m_ResourceManager.GetString("notRegistered") + "\n" + m_ResourceManager.GetString("contactForTrial"), strTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
