/*
 * Shows a modal dialog that collects a vault user name, password, vault name and server, tests
 * them through clsVaultIntegration.VaultLogin and records the outcome in the static
 * clsVaultIntegration.blnIsVaultConnected flag. The OK button validates again and reruns the
 * connection test without the success message. It then either saves the details to VaultLogin.dat
 * beside the executable or deletes that file, and closes with OK; a failed test closes with
 * Cancel. On load, a saved file refills the boxes, read in the same field order it was written.
 * The password is encrypted with Windows data protection for the current user and Base64 encoded,
 * and VaultLoginDetails carries the five values between form and file.
 */
namespace AutoCADAutomation
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Security.AccessControl;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.Text;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;

    /// <summary>
    /// Class to handle the Vault Login details
    /// </summary>
    public class frmVaultLogin : Office2007Form
    {
        #region private members

        private IContainer components;
        private ButtonX btnVaultTestConnection;
        private ButtonX btnVaultTestCancel;
        private ButtonX btnVaultTestOk;
        private LabelX lblLoginMessage;
        private TextBoxX txtVaultUserName;
        private TextBoxX txtVaultPassword;
        private TextBoxX txtVaultServerName;
        private LabelX lblVaultServer;
        private LabelX lblVaultPassword;
        private LabelX lblVaultUserName;
        private CheckBoxX chkRememberMe;
        private TextBoxX txtVaultName;
        private LabelX lblVaultName;
        private GroupPanel grpLoginDetails;
       
        /// <summary>
        /// Set only while the OK handler reuses the test-connection handler, so a successful test
        /// shows no success box; failure messages still appear.
        /// </summary>
        private bool isConChecked = false;       
        /// <summary>
        /// Remembered-login file in the application's startup folder: written by the OK handler,
        /// read on load, and deleted when Remember Me is cleared at OK.
        /// </summary>
        private string LoginFile = Application.StartupPath + "\\VaultLogin.dat";
        private CheckBoxX chkUseWindowsCredentails;        

        #region Resourse Manager Region
        // Declare Resourse Manager object to reference the resource file
        public ResourceManager m_ResourceManager2 = new ResourceManager("AutoCADAutomation.SSMPropEditor", Assembly.GetExecutingAssembly());
        #endregion
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="frmVaultLogin" /> class.
        /// </summary>
        public frmVaultLogin()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Verify the given credentials
        /// </summary>
        /// <param name="sender">Object that raised the event</param>
        /// <param name="e">Event arguments</param>
        private void btnVaultTestConnection_Click(object sender, EventArgs e)
        {
            // IsValidated already shows its own message and focuses the empty box, so the handler
            // only needs to stop.
            if (!this.IsValidated())
            {
                return;
            }
            
            clsVaultIntegration vaultConnection = new clsVaultIntegration();
            string loginType = string.Empty;
            // This string is passed to VaultLogin and later saved; the load handler treats only
            // the exact text "Windows" as Windows authentication.
            if (chkUseWindowsCredentails.Checked)
            {
                loginType = "Windows";
            }
            else
            {
                loginType = "Vault";
            }

            string lstrErrorString=string.Empty;

            // All four box values are trimmed before use; lstrErrorString is filled by VaultLogin
            // and appended to the failure message.
            if (vaultConnection.VaultLogin(this.txtVaultUserName.Text.Trim(), this.txtVaultPassword.Text.Trim(), this.txtVaultName.Text.Trim(), this.txtVaultServerName.Text.Trim(), loginType, ref lstrErrorString))
            {
                this.btnVaultTestOk.Enabled = true;
                if (!isConChecked)
                {
                    MessageBoxEx.Show(m_ResourceManager.GetString("ConnectionSuccess"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // The static flag is how the result reaches the OK handler, which reads it right
                // after calling this method.
                clsVaultIntegration.blnIsVaultConnected = true;
            }
            else
            {
                this.btnVaultTestOk.Enabled = false;
                clsVaultIntegration.blnIsVaultConnected = false;
                // Any error text containing "is not compatible" is swapped for a fixed
                // version-mismatch message before it is shown.
                if (lstrErrorString.Contains("is not compatible") == true)
                {
                    lstrErrorString = "Your Client version is not compatible with the Server. Please contact Fabrikam Administrator";
                }
                MessageBoxEx.Show(m_ResourceManager.GetString("ConnectionFail") + Environment.NewLine + lstrErrorString, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks the validations of the given parameters
        /// </summary>
        /// <returns>Returns Boolean value indicating the validation success</returns>
        public bool IsValidated()
        {
            // Checks run in the order user name, server, vault name and stop at the first empty
            // one; text of only spaces counts as empty because it is trimmed first. The password
            // is not checked, so an empty password passes.
            if (string.IsNullOrEmpty(this.txtVaultUserName.Text.Trim()))
            {
                this.txtVaultUserName.Focus();
                MessageBoxEx.Show(m_ResourceManager.GetString("UserNameNotEmpty"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (string.IsNullOrEmpty(this.txtVaultServerName.Text.Trim()))
            {
                this.txtVaultServerName.Focus();
                MessageBoxEx.Show(m_ResourceManager.GetString("ServerNameNotEmpty"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (string.IsNullOrEmpty(this.txtVaultName.Text.Trim()))
            {
                this.txtVaultName.Focus();
                MessageBoxEx.Show(m_ResourceManager.GetString("VaultNameNotEmpty"), m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Close the login form
        /// </summary>
        /// <param name="sender">Object that raised the event</param>
        /// <param name="e">Event arguments</param>
        private void btnVaultTestCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown modally closes it, here with Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Save the credentials and close the form
        /// </summary>
        /// <param name="sender">Object that raised the event</param>
        /// <param name="e">Event arguments</param>
        private void btnVaultTestOk_Click(object sender, EventArgs e)
        {
            if (!this.IsValidated())
            {
                return;
            }

            // The flag brackets the call so only the success box is suppressed; the result comes
            // from the static flag, not a return value.
            isConChecked = true;
            this.btnVaultTestConnection_Click(sender, e);
            isConChecked = false;
            if (clsVaultIntegration.blnIsVaultConnected)
            {
                if (this.chkRememberMe.Checked)
                {
                    string loginType = string.Empty;
                    if (chkUseWindowsCredentails.Checked)
                    {
                        loginType = "Windows";
                    }
                    else
                    {
                        loginType = "Vault";
                    }

                    VaultLoginDetails vaultLoginDetails = new VaultLoginDetails(this.txtVaultUserName.Text.Trim(), this.txtVaultPassword.Text.Trim(), this.txtVaultName.Text.Trim(), this.txtVaultServerName.Text.Trim(), loginType);
                    // The file holds five length-prefixed strings in the order user name,
                    // protected password, vault name, server name, login type, and the load
                    // handler must read them in that same order. Null fields are written as empty
                    // strings because BinaryWriter.Write(string) throws on null.
                    FileStream loginFile = new FileStream(this.LoginFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    BinaryWriter writer = new BinaryWriter(loginFile);
                    writer.Write(vaultLoginDetails.VaultUsername ?? string.Empty);
                    // Only the password is transformed; an empty password is written as an empty
                    // string, not as ciphertext.
                    writer.Write(ProtectPassword(vaultLoginDetails.VaultPassword ?? string.Empty));
                    writer.Write(vaultLoginDetails.VaultName ?? string.Empty);
                    writer.Write(vaultLoginDetails.VaultServerName ?? string.Empty);
                    writer.Write(vaultLoginDetails.LoginType ?? string.Empty);
                    writer.Flush();
                    loginFile.Close();
                }
                else
                {
                    try
                    {
                        // Clearing Remember Me removes any saved login; a failed delete is
                        // ignored, so the dialog still closes with OK.
                        if (File.Exists(this.LoginFile))
                        {
                            File.Delete(this.LoginFile);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // A failed test has already shown its error; the dialog then closes with Cancel
                // instead of staying open.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Load the remembered credentials when the dialog loads
        /// </summary>
        /// <param name="sender">Object that raised the event</param>
        /// <param name="e">Event arguments</param>
        private void frmVaultLogin_Load(object sender, EventArgs e)
        {
           
            if (File.Exists(this.LoginFile))
            {
                // FileShare.ReadWrite lets the file open even while another handle has it open for
                // writing.
                FileStream loginFile = new FileStream(this.LoginFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                BinaryReader reader = new BinaryReader(loginFile);
                VaultLoginDetails vaultLoginDetails = null;
                try
                {
                    string userName = reader.ReadString();
                    // UnprotectPassword returns the raw text instead of throwing when the value
                    // cannot be decoded or decrypted.
                    string password = UnprotectPassword(reader.ReadString());
                    vaultLoginDetails = new VaultLoginDetails(userName, password, reader.ReadString(), reader.ReadString(), reader.ReadString());
                }
                catch (Exception)
                {
                    // A short or damaged file, for example one raising EndOfStreamException,
                    // leaves all boxes empty and Remember Me unchecked; finally still closes the
                    // stream.
                    return;
                }
                finally
                {
                    loginFile.Close();
                }

                this.txtVaultUserName.Text = vaultLoginDetails.VaultUsername;
                this.txtVaultPassword.Text = vaultLoginDetails.VaultPassword;
                this.txtVaultName.Text = vaultLoginDetails.VaultName;
                this.txtVaultServerName.Text = vaultLoginDetails.VaultServerName;
                // The boxes are filled before the check box is set because setting it to true
                // raises CheckedChanged, which clears them and puts in the current Windows user
                // name and the fixed password text, so for Windows logins the saved user name is
                // replaced. Setting it to false while already false raises no event.
                if (vaultLoginDetails.LoginType == "Windows")
                {
                    chkUseWindowsCredentails.Checked = true;
                }
                else
                {
                    chkUseWindowsCredentails.Checked = false;
                }
                this.chkRememberMe.Checked = true;
            }
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes with DPAPI in CurrentUser scope and Base64-encodes the result
        /// so it fits in a string field; only the same Windows user can decrypt it. Null or empty
        /// input is written as an empty string.
        /// </summary>
        private static string ProtectPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }

            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Reverses ProtectPassword: Base64 decode, DPAPI unprotect for the current user, UTF-8
        /// decode. If the text is not Base64 or cannot be decrypted, for example by a different
        /// Windows user, the stored text is returned unchanged, so a value saved without protection
        /// still loads.
        /// </summary>
        private static string UnprotectPassword(string stored)
        {
            if (string.IsNullOrEmpty(stored))
            {
                return string.Empty;
            }

            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }

        /// <summary>
        /// Both boxes are cleared on every toggle, so switching either way discards whatever was
        /// typed.
        /// </summary>
        private void chkUseWindowsCredentails_CheckedChanged(object sender, EventArgs e)
        {
            this.txtVaultPassword.Text = string.Empty;
            this.txtVaultUserName.Text = string.Empty;

            if (chkUseWindowsCredentails.Checked == true)
            {
                this.txtVaultPassword.Text = "Vault";
                this.txtVaultPassword.Enabled = false;
                this.txtVaultUserName.Enabled = false;

                this.txtVaultUserName.Text = WindowsIdentity.GetCurrent().Name;
            }
            else
            {
                this.txtVaultUserName.Enabled = true;
                this.txtVaultPassword.Enabled = true;
            }
        }

        public static void AddFileSecurity(string fileName, string account, FileSystemRights rights, AccessControlType controlType)
        {
            // Read-modify-write of the file's access control list: the new allow or deny entry is
            // added to the current descriptor and the whole descriptor is written back, so other
            // entries stay. The file must already exist.
            FileSecurity fSecurity = File.GetAccessControl(fileName);
            fSecurity.AddAccessRule(new FileSystemAccessRule(account, rights, controlType));
            File.SetAccessControl(fileName, fSecurity);
        }

        public static void RemoveFileSecurity(string fileName, string account, FileSystemRights rights, AccessControlType controlType)
        {
            FileSecurity fSecurity = File.GetAccessControl(fileName);
            // RemoveAccessRule takes away only the given rights from matching entries for that
            // account and control type; its success result is not checked, and the descriptor is
            // written back either way.
            fSecurity.RemoveAccessRule(new FileSystemAccessRule(account, rights, controlType));
            File.SetAccessControl(fileName, fSecurity);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><c>True</c> if disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose call, not on the
            // finalizer path.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component in the VaultLogin form
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmVaultLogin));
            this.btnVaultTestConnection = new ButtonX();
            this.btnVaultTestCancel = new ButtonX();
            this.btnVaultTestOk = new ButtonX();
            this.lblLoginMessage = new LabelX();
            this.txtVaultUserName = new TextBoxX();
            this.txtVaultPassword = new TextBoxX();
            this.txtVaultServerName = new TextBoxX();
            this.lblVaultServer = new LabelX();
            this.lblVaultPassword = new LabelX();
            this.lblVaultUserName = new LabelX();
            this.chkRememberMe = new CheckBoxX();
            this.txtVaultName = new TextBoxX();
            this.lblVaultName = new LabelX();
            this.grpLoginDetails = new GroupPanel();
            this.chkUseWindowsCredentails = new CheckBoxX();
            this.grpLoginDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnVaultTestConnection
            // 
            this.btnVaultTestConnection.AccessibleRole = AccessibleRole.PushButton;
            this.btnVaultTestConnection.BackColor = Color.Transparent;
            this.btnVaultTestConnection.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnVaultTestConnection.Location = new Point(3, 178);
            this.btnVaultTestConnection.Name = "btnVaultTestConnection";
            this.btnVaultTestConnection.Size = new Size(90, 23);
            this.btnVaultTestConnection.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnVaultTestConnection.TabIndex = 7;
            this.btnVaultTestConnection.Text = "Test Connection";

            this.btnVaultTestConnection.Click += new EventHandler(this.btnVaultTestConnection_Click);

            // 
            // btnVaultTestCancel
            // 
            this.btnVaultTestCancel.AccessibleRole = AccessibleRole.PushButton;
            this.btnVaultTestCancel.BackColor = Color.Transparent;
            this.btnVaultTestCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnVaultTestCancel.Location = new Point(196, 177);
            this.btnVaultTestCancel.Name = "btnVaultTestCancel";
            this.btnVaultTestCancel.Size = new Size(75, 23);
            this.btnVaultTestCancel.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnVaultTestCancel.TabIndex = 9;
            this.btnVaultTestCancel.Text = "Close";

            this.btnVaultTestCancel.Click += new EventHandler(this.btnVaultTestCancel_Click);

            // 
            // btnVaultTestOk
            // 
            this.btnVaultTestOk.AccessibleRole = AccessibleRole.PushButton;
            this.btnVaultTestOk.BackColor = Color.Transparent;
            this.btnVaultTestOk.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnVaultTestOk.Location = new Point(107, 178);
            this.btnVaultTestOk.Name = "btnVaultTestOk";
            this.btnVaultTestOk.Size = new Size(75, 23);
            this.btnVaultTestOk.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnVaultTestOk.TabIndex = 8;
            this.btnVaultTestOk.Text = "OK";

            this.btnVaultTestOk.Click += new EventHandler(this.btnVaultTestOk_Click);

            // 
            // lblLoginMessage
            // 
            this.lblLoginMessage.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblLoginMessage.Location = new Point(55, 4);
            this.lblLoginMessage.Name = "lblLoginMessage";
            this.lblLoginMessage.Size = new Size(109, 23);
            this.lblLoginMessage.TabIndex = 0;
            // 
            // txtVaultUserName
            // 
            this.txtVaultUserName.BackColor = Color.White;
            // 
            // 
            // 
            this.txtVaultUserName.Border.Class = "TextBoxBorder";
            this.txtVaultUserName.Border.CornerType = eCornerType.Square;
            this.txtVaultUserName.DisabledBackColor = Color.White;
            this.txtVaultUserName.ForeColor = Color.Black;
            this.txtVaultUserName.Location = new Point(93, 4);
            this.txtVaultUserName.Name = "txtVaultUserName";
            this.txtVaultUserName.PreventEnterBeep = true;
            this.txtVaultUserName.Size = new Size(167, 20);
            this.txtVaultUserName.TabIndex = 0;
            // 
            // txtVaultPassword
            // 
            this.txtVaultPassword.BackColor = Color.White;
            // 
            // 
            // 
            this.txtVaultPassword.Border.Class = "TextBoxBorder";
            this.txtVaultPassword.Border.CornerType = eCornerType.Square;
            this.txtVaultPassword.DisabledBackColor = Color.White;
            this.txtVaultPassword.ForeColor = Color.Black;
            this.txtVaultPassword.Location = new Point(93, 32);
            this.txtVaultPassword.Name = "txtVaultPassword";
            this.txtVaultPassword.PasswordChar = '*';
            this.txtVaultPassword.PreventEnterBeep = true;
            this.txtVaultPassword.Size = new Size(167, 20);
            this.txtVaultPassword.TabIndex = 1;
            // 
            // txtVaultServerName
            // 
            this.txtVaultServerName.BackColor = Color.White;
            // 
            // 
            // 
            this.txtVaultServerName.Border.Class = "TextBoxBorder";
            this.txtVaultServerName.Border.CornerType = eCornerType.Square;
            this.txtVaultServerName.DisabledBackColor = Color.White;
            this.txtVaultServerName.ForeColor = Color.Black;
            this.txtVaultServerName.Location = new Point(93, 60);
            this.txtVaultServerName.Name = "txtVaultServerName";
            this.txtVaultServerName.PreventEnterBeep = true;
            this.txtVaultServerName.Size = new Size(167, 20);
            this.txtVaultServerName.TabIndex = 3;
            // 
            // lblVaultServer
            // 
            this.lblVaultServer.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblVaultServer.Location = new Point(7, 60);
            this.lblVaultServer.Name = "lblVaultServer";
            this.lblVaultServer.Size = new Size(75, 23);
            this.lblVaultServer.TabIndex = 2;
            this.lblVaultServer.Text = "Server";
            // 
            // lblVaultPassword
            // 
            this.lblVaultPassword.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblVaultPassword.Location = new Point(7, 31);
            this.lblVaultPassword.Name = "lblVaultPassword";
            this.lblVaultPassword.Size = new Size(75, 23);
            this.lblVaultPassword.TabIndex = 1;
            this.lblVaultPassword.Text = "Password";
            // 
            // lblVaultUserName
            // 
            this.lblVaultUserName.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblVaultUserName.Location = new Point(7, 3);
            this.lblVaultUserName.Name = "lblVaultUserName";
            this.lblVaultUserName.Size = new Size(75, 23);
            this.lblVaultUserName.TabIndex = 0;
            this.lblVaultUserName.Text = "User Name";
            // 
            // chkRememberMe
            // 
            this.chkRememberMe.BackgroundStyle.CornerType = eCornerType.Square;
            this.chkRememberMe.Location = new Point(93, 134);
            this.chkRememberMe.Name = "chkRememberMe";
            this.chkRememberMe.Size = new Size(167, 23);
            this.chkRememberMe.Style = eDotNetBarStyle.StyleManagerControlled;
            this.chkRememberMe.TabIndex = 6;
            this.chkRememberMe.Text = "Remember Me";
            // 
            // txtVaultName
            // 
            this.txtVaultName.BackColor = Color.White;
            // 
            // 
            // 
            this.txtVaultName.Border.Class = "TextBoxBorder";
            this.txtVaultName.Border.CornerType = eCornerType.Square;
            this.txtVaultName.DisabledBackColor = Color.White;
            this.txtVaultName.ForeColor = Color.Black;
            this.txtVaultName.Location = new Point(93, 87);
            this.txtVaultName.Name = "txtVaultName";
            this.txtVaultName.PreventEnterBeep = true;
            this.txtVaultName.Size = new Size(167, 20);
            this.txtVaultName.TabIndex = 4;
            // 
            // lblVaultName
            // 
            this.lblVaultName.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblVaultName.Location = new Point(7, 86);
            this.lblVaultName.Name = "lblVaultName";
            this.lblVaultName.Size = new Size(75, 23);
            this.lblVaultName.TabIndex = 6;
            this.lblVaultName.Text = "Vault Name";
            // 
            // grpLoginDetails
            // 
            this.grpLoginDetails.BackColor = Color.Transparent;
            this.grpLoginDetails.CanvasColor = Color.Transparent;
            this.grpLoginDetails.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            this.grpLoginDetails.Controls.Add(this.chkUseWindowsCredentails);
            this.grpLoginDetails.Controls.Add(this.lblVaultName);
            this.grpLoginDetails.Controls.Add(this.txtVaultName);
            this.grpLoginDetails.Controls.Add(this.chkRememberMe);
            this.grpLoginDetails.Controls.Add(this.lblVaultUserName);
            this.grpLoginDetails.Controls.Add(this.lblVaultPassword);
            this.grpLoginDetails.Controls.Add(this.lblVaultServer);
            this.grpLoginDetails.Controls.Add(this.txtVaultServerName);
            this.grpLoginDetails.Controls.Add(this.txtVaultPassword);
            this.grpLoginDetails.Controls.Add(this.txtVaultUserName);
            this.grpLoginDetails.DisabledBackColor = Color.Empty;
            this.grpLoginDetails.Location = new Point(3, 5);
            this.grpLoginDetails.Name = "grpLoginDetails";
            this.grpLoginDetails.Size = new Size(269, 164);
            // 
            // 
            // 
            this.grpLoginDetails.Style.BackColor = Color.Transparent;
            this.grpLoginDetails.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.WindowBackground;
            this.grpLoginDetails.Style.BackColorGradientAngle = 90;
            this.grpLoginDetails.Style.BorderBottom = eStyleBorderType.Solid;
            this.grpLoginDetails.Style.BorderBottomWidth = 1;
            this.grpLoginDetails.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.grpLoginDetails.Style.BorderLeft = eStyleBorderType.Solid;
            this.grpLoginDetails.Style.BorderLeftWidth = 1;
            this.grpLoginDetails.Style.BorderRight = eStyleBorderType.Solid;
            this.grpLoginDetails.Style.BorderRightWidth = 1;
            this.grpLoginDetails.Style.BorderTop = eStyleBorderType.Solid;
            this.grpLoginDetails.Style.BorderTopWidth = 1;
            this.grpLoginDetails.Style.CornerDiameter = 4;
            this.grpLoginDetails.Style.CornerType = eCornerType.Rounded;
            this.grpLoginDetails.Style.TextAlignment = eStyleTextAlignment.Center;
            this.grpLoginDetails.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.grpLoginDetails.Style.TextLineAlignment = eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.grpLoginDetails.StyleMouseDown.CornerType = eCornerType.Square;
            // 
            // 
            // 
            this.grpLoginDetails.StyleMouseOver.CornerType = eCornerType.Square;
            this.grpLoginDetails.TabIndex = 0;
            // 
            // chkUseWindowsCredentails
            // 
            this.chkUseWindowsCredentails.BackgroundStyle.CornerType = eCornerType.Square;
            this.chkUseWindowsCredentails.Location = new Point(93, 109);
            this.chkUseWindowsCredentails.Name = "chkUseWindowsCredentails";
            this.chkUseWindowsCredentails.Size = new Size(167, 23);
            this.chkUseWindowsCredentails.Style = eDotNetBarStyle.StyleManagerControlled;
            this.chkUseWindowsCredentails.TabIndex = 5;
            this.chkUseWindowsCredentails.Text = "Windows Authentication";
            this.chkUseWindowsCredentails.CheckedChanged += new System.EventHandler(this.chkUseWindowsCredentails_CheckedChanged);
            // 
            // frmVaultLogin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(284, 211);
            this.ControlBox = false;
            this.Controls.Add(this.grpLoginDetails);
            this.Controls.Add(this.lblLoginMessage);
            this.Controls.Add(this.btnVaultTestOk);
            this.Controls.Add(this.btnVaultTestConnection);
            this.Controls.Add(this.btnVaultTestCancel);
            this.DoubleBuffered = true;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new Size(300, 250);
            this.MinimumSize = new Size(300, 250);
            this.Name = "frmVaultLogin";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Login to Vault server";

            this.Load += new System.EventHandler(this.frmVaultLogin_Load);

            this.grpLoginDetails.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Resource Manager Region

        //Declare resourcemanager to read the contents of resourse file
        public static ResourceManager m_ResourceManager = new ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());

        #endregion
    }

    /// <summary>
    /// Class to declare the Vault login details
    /// </summary>
    [Serializable()]
    public class VaultLoginDetails
    {
        /// <summary>
        /// VaultPassword holds clear text in memory; protection is applied only when the form
        /// writes it to the login file.
        /// </summary>
        public string VaultUsername;
        public string VaultPassword;
        public string VaultName;
        public string VaultServerName;
        public string LoginType;
        /// <summary>
        /// Stores the arguments as given, with no trimming or null checks; the form passes
        /// already-trimmed box text.
        /// </summary>
        public VaultLoginDetails(string UserName, string Password, string VaultName, string ServerName,string loginType)
        {
            this.VaultUsername = UserName;
            this.VaultPassword = Password;
            this.VaultName = VaultName;
            this.VaultServerName = ServerName;
            this.LoginType = loginType;
        }
    }
}
