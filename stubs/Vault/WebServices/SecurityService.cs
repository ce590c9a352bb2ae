// Stand-in for the PDM (Vault) server's client library Autodesk.Connectivity.WebServices:
// the sign-in services. Sign-in is a plain stand-in: there is no user database, so any user name and
// password (or the current Windows account) is accepted; what must exist is the vault's folder in the
// store (see VaultStore.cs). The stand-in has no licences, so a read-only sign-in opens the same
// session as a normal one.
using System;

namespace Autodesk.Connectivity.WebServices
{
    public class SecurityService : WebServiceBase
    {
        public SecurityService()
            : base("SecurityService")
        {
        }

        public SecuritySvc.SecurityHeader SecurityHeaderValue
        {
            get { return SecurityHeader as SecuritySvc.SecurityHeader; }
            set { SecurityHeader = value; }
        }

        public void SignIn(string userName, string userPassword, string knowledgeVault)
        {
            Invoke("SignIn", new object[] { userName, userPassword, knowledgeVault }, () => Open(userName, knowledgeVault));
        }

        /// <summary>
        /// Signs in to the server only, with no vault; the session can then only sign out.
        /// </summary>
        public void SignIn2(string userName, string userPassword)
        {
            Invoke("SignIn2", new object[] { userName, userPassword }, () => Open(userName, null));
        }

        public void SignInReadOnly(string userName, string userPassword, string knowledgeVault)
        {
            Invoke("SignInReadOnly", new object[] { userName, userPassword, knowledgeVault }, () => Open(userName, knowledgeVault));
        }

        public void SignOut()
        {
            Invoke("SignOut", new object[0], () =>
            {
                VaultSession.SignOut(SecurityHeader == null ? null : SecurityHeader.Ticket);
                return new object[] { null };
            });
        }

        private object[] Open(string userName, string vaultName)
        {
            VaultSession session = VaultSession.SignIn(ServerName, vaultName, userName);
            SecurityHeaderValue = new SecuritySvc.SecurityHeader { Ticket = session.Ticket, UserId = session.UserId };
            return new object[] { null };
        }
    }

    public class WinAuthService : WebServiceBase
    {
        public WinAuthService()
            : base("WinAuthService")
        {
        }

        public WinAuthSvc.SecurityHeader SecurityHeaderValue
        {
            get { return SecurityHeader as WinAuthSvc.SecurityHeader; }
            set { SecurityHeader = value; }
        }

        /// <summary>
        /// Sends the current Windows account; the sign-in calls below use it as the user name.
        /// </summary>
        public bool UseDefaultCredentials { get; set; }

        public void SignIn(string knowledgeVault)
        {
            Invoke("SignIn", new object[] { knowledgeVault }, () => Open(knowledgeVault));
        }

        public void SignIn2()
        {
            Invoke("SignIn2", new object[0], () => Open(null));
        }

        public void SignInReadOnly(string knowledgeVault)
        {
            Invoke("SignInReadOnly", new object[] { knowledgeVault }, () => Open(knowledgeVault));
        }

        private object[] Open(string vaultName)
        {
            if (!UseDefaultCredentials)
            {
                throw VaultSession.Error(301, "Windows authentication needs the current Windows account (UseDefaultCredentials).");
            }
            VaultSession session = VaultSession.SignIn(ServerName, vaultName, Environment.UserName);
            SecurityHeaderValue = new WinAuthSvc.SecurityHeader { Ticket = session.Ticket, UserId = session.UserId };
            return new object[] { null };
        }
    }
}
