// Stand-in for the PDM (Vault) server's client library Autodesk.DataManagement.Client.Framework:
// log-in and the connection it gives. The connection hands out the program's own WebServiceManager
// (Autodesk.Connectivity.WebServicesTools) and a file manager that moves files to and from the store.
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Results;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    [Flags]
    public enum AuthenticationFlags
    {
        Standard = 0,
        WindowsAuthentication = 1,
        ReadOnly = 2
    }

    public class Connection
    {
        internal Connection(WebServiceManager webServiceManager)
        {
            WebServiceManager = webServiceManager;
            FileManager = new Vault.Services.Connection.FileManager(this);
        }

        public WebServiceManager WebServiceManager { get; private set; }

        public Vault.Services.Connection.IFileManager FileManager { get; private set; }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    public class LogInResult
    {
        internal LogInResult()
        {
            ErrorMessages = new Dictionary<int, string>();
        }

        public bool Success { get; internal set; }
        public Connection Connection { get; internal set; }
        public Exception Exception { get; internal set; }

        /// <summary>
        /// Why the log-in failed, keyed by the server's error code (-1 when it gave none).
        /// </summary>
        public IDictionary<int, string> ErrorMessages { get; private set; }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Library
{
    public static class ConnectionManager
    {
        /// <summary>
        /// Signs in through the program's WebServiceManager: with the current Windows account when
        /// WindowsAuthentication is set, otherwise with the user name and password. On failure the
        /// result carries the server's reason (the WebServiceManager itself only says "Logon failed.").
        /// Signing in to the store is immediate, so there is no progress to report.
        /// </summary>
        public static LogInResult LogIn(string serverName, string vaultName, string userName, string password, AuthenticationFlags authenticationFlags, Action<string> progressCallback)
        {
            LogInResult result = new LogInResult();
            bool readOnly = (authenticationFlags & AuthenticationFlags.ReadOnly) != 0;
            IWebServiceCredentials credentials;
            if ((authenticationFlags & AuthenticationFlags.WindowsAuthentication) != 0)
            {
                credentials = new WinAuthCredentials(serverName, vaultName, readOnly);
            }
            else
            {
                credentials = new UserPasswordCredentials(serverName, vaultName, userName, password, readOnly);
            }
            WatchedCredentials watched = new WatchedCredentials(credentials);
            try
            {
                result.Connection = new Connection(new WebServiceManager(watched));
                result.Success = true;
            }
            catch (Exception ex)
            {
                Exception reason = watched.SignInError ?? ex;
                result.Exception = reason;
                result.ErrorMessages[new WebServiceErrorInfo(reason).ErrorCode] = reason.Message;
            }
            return result;
        }

        /// <summary>
        /// Passes everything to the given credentials and keeps the error of a failed sign-in.
        /// </summary>
        private class WatchedCredentials : IWebServiceCredentials
        {
            private readonly IWebServiceCredentials m_inner;

            public WatchedCredentials(IWebServiceCredentials inner)
            {
                m_inner = inner;
            }

            public Exception SignInError { get; private set; }

            public string ServerName
            {
                get { return m_inner.ServerName; }
            }

            public string VaultName
            {
                get { return m_inner.VaultName; }
            }

            public bool RequiresSignIn
            {
                get { return m_inner.RequiresSignIn; }
            }

            public bool RequiresSignOut
            {
                get { return m_inner.RequiresSignOut; }
            }

            public bool SupportsSignIn
            {
                get { return m_inner.SupportsSignIn; }
            }

            public bool SupportsSignOut
            {
                get { return m_inner.SupportsSignOut; }
            }

            public SecurityHeaderInfo SecurityHeaderInfo
            {
                get { return m_inner.SecurityHeaderInfo; }
            }

            public SecurityHeaderInfo SignIn(SecurityService secSvc, WinAuthService winAuthSvc)
            {
                try
                {
                    return m_inner.SignIn(secSvc, winAuthSvc);
                }
                catch (Exception ex)
                {
                    SignInError = ex;
                    throw;
                }
            }

            public void SignOut(SecurityService secSvc, WinAuthService winAuthSvc)
            {
                m_inner.SignOut(secSvc, winAuthSvc);
            }
        }
    }
}
