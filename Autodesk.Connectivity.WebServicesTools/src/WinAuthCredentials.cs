/*
 * Signs in with the caller's Windows identity through the Windows authentication service, choosing
 * vault, read-only vault or vault-less sign-in from the stored vault name and flag. The returned
 * user id and ticket are copied into SecurityHeaderInfo for later calls, while SignOut is sent
 * through the security service.
 */
using System.ComponentModel;

using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.Extensibility.Framework; // ExtensionException, ErrorCodes

namespace Autodesk.Connectivity.WebServicesTools
{
	/// <summary>
	/// Wraps Windows authentication for the website.
	/// </summary>
	public class WinAuthCredentials : IWebServiceCredentials
	{
		public bool ReadOnly { get; private set; }
		/// <summary>
		/// Stores information about the vault-server to connect to.
		/// </summary>
		/// <param name="serverName">IIS machine name</param>
		/// <param name="vaultName">IIS vault configuration element name</param>
		public WinAuthCredentials(string serverName, string vaultName, bool readOnly)
		{
			ServerName = serverName;
			VaultName = vaultName;
			ReadOnly = readOnly;
		}

		public WinAuthCredentials(string serverName, string vaultName)
            : this(serverName, vaultName, false)
        {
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
			// A non-empty vault name selects vault sign-in; null and empty both fall to the
			// vault-less branch.
			if (VaultName != null && VaultName != string.Empty ) 
			{
				if (ReadOnly)
				{
					winAuthSvc.SignInReadOnly(VaultName);
				}
				else
				{
					winAuthSvc.SignIn(VaultName);
				}
			}
			else
			{
				if (ReadOnly)
				{
					// Throws before contacting the server, as the user-password credentials do,
					// since read-only sign-in has no vault-less form here.
					throw new ExtensionException(ErrorCodes.EXTENSION_INTERNAL_EXCEPTION, "ReadOnly not supported for vault-less sign-in");
				}
				winAuthSvc.SignIn2();
			}
			// Header values come from winAuthSvc, the service that just signed in, not from
			// secSvc.
			SecurityHeaderInfo = new SecurityHeaderInfo(winAuthSvc.SecurityHeaderValue.UserId, winAuthSvc.SecurityHeaderValue.Ticket);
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
