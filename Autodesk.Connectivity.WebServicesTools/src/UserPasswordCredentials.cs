/*
 * Holds a user name and password with a target server and vault, and signs in through the security
 * service. The stored values choose among vault-less, read-only or normal sign-in. SignIn must run
 * before SecurityHeaderInfo holds a value, because the header is copied from the service only
 * after the sign-in call returns. SignOut ends the session through the same security service.
 */
using System.ComponentModel;

using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.Extensibility.Framework; // ExtensionException, ErrorCodes

namespace Autodesk.Connectivity.WebServicesTools
{
	/// <summary>
	/// Wraps user name and password authentication for the website.
	/// </summary>
	public class UserPasswordCredentials : IWebServiceCredentials
	{
		public string UserName { get; private set; }
		public string Password { get; private set; }
		public bool ReadOnly { get; private set; }

        public UserPasswordCredentials(string serverName, string vaultName, string userName, string password)
            : this(serverName, vaultName, userName, password, false)
        {
        }

		/// <summary>
		/// Values are stored as given, and nothing is checked until SignIn runs.
		/// </summary>
		public UserPasswordCredentials(string serverName, string vaultName, string userName, string password, bool readOnly)
		{
			ServerName = serverName;
			VaultName = vaultName;
			UserName = userName;
			Password = password;
			ReadOnly = readOnly;
		}

		#region IWebServiceCredentials Members

		public string ServerName { get; private set; }
		public string VaultName { get; private set; }

		public bool RequiresSignIn { get { return true; } }
		public bool RequiresSignOut { get { return true; } }
		public bool SupportsSignIn { get { return true; } }
		public bool SupportsSignOut { get { return true; } }
		
		public SecurityHeaderInfo SecurityHeaderInfo { get; private set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public SecurityHeaderInfo SignIn(SecurityService secSvc, WinAuthService winAuthSvc)
		{
			// If null or empty, always try the 2-parameter signin (login 
			// to any vault servable by this server)
			if ((VaultName == null) || (VaultName == string.Empty))
			{
				// Read-only sign-in needs a vault name, so a null or empty vault with ReadOnly set
				// fails before any service call.
				if (ReadOnly)
				{
					throw new ExtensionException(ErrorCodes.EXTENSION_INTERNAL_EXCEPTION, "ReadOnly not supported for vault-less sign-in");
				}
				secSvc.SignIn2(UserName, Password);
			}
			else if (ReadOnly)
				secSvc.SignInReadOnly(UserName, Password, VaultName);
			else
				secSvc.SignIn(UserName, Password, VaultName);

			// Reads the user id and ticket the service holds after sign-in; if the sign-in call
			// throws, this line is not reached and the property keeps its earlier value.
			SecurityHeaderInfo = new SecurityHeaderInfo(secSvc.SecurityHeaderValue.UserId, secSvc.SecurityHeaderValue.Ticket);
			return SecurityHeaderInfo;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SignOut(SecurityService secSvc, WinAuthService winAuthSvc)
		{
			secSvc.SignOut();
		}

		#endregion
}
}
