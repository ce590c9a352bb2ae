/*
 * Wraps another credentials object: server and vault names and sign-in/out support come from it,
 * while a user id and ticket supplied up front act as the security header. RequiresSignIn and
 * RequiresSignOut always report false. SignIn delegates to the inner credentials and replaces the
 * stored header with the result; SignOut only delegates.
 */
using Autodesk.Connectivity.WebServices;
using System.ComponentModel;

namespace Autodesk.Connectivity.WebServicesTools
{
    /// <summary>
    /// Credentials initialized with previously authenticated credentials and 
    /// provides read-only sign in information.
    /// </summary>
    public class ContainerCredentials : IWebServiceCredentials
    {
        private IWebServiceCredentials m_innerCredentials;

        public ContainerCredentials(IWebServiceCredentials innerCredentials, long userId, string ticket)
        {
            m_innerCredentials = innerCredentials;
            // The header is built here, so SecurityHeaderInfo can be read before any SignIn call.
            this.SecurityHeaderInfo = new SecurityHeaderInfo(userId, ticket);
        }

        #region IWebServiceCredentials methods
        public string ServerName
        {
            get { return m_innerCredentials.ServerName; }
        }

        public string VaultName
        {
            get { return m_innerCredentials.VaultName; }
        }

        public bool RequiresSignIn
        {
            // False regardless of what the inner credentials report.
            get { return false; }
        }

        public bool RequiresSignOut
        {
            get { return false; }
        }

        public bool SupportsSignIn
        {
            get { return m_innerCredentials.SupportsSignIn; }
        }

        public bool SupportsSignOut
        {
            get { return m_innerCredentials.SupportsSignOut; }
        }

        public SecurityHeaderInfo SecurityHeaderInfo { get; private set; }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SecurityHeaderInfo SignIn(SecurityService secSvc, WinAuthService winAuthSvc)
        {
            // Overwrites the constructor-supplied header, so later reads return this sign-in's id
            // and ticket.
            SecurityHeaderInfo = m_innerCredentials.SignIn(secSvc, winAuthSvc);
            return SecurityHeaderInfo;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SignOut(SecurityService secSvc, WinAuthService winAuthSvc)
        {
            // SecurityHeaderInfo is left unchanged and still holds the last id and ticket.
            m_innerCredentials.SignOut(secSvc, winAuthSvc);
        }
        #endregion
    }
}
