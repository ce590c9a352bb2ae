// Replacement of the PDM (Vault) server: its sign-in sessions. The server runs inside the program;
// the store it serves is a folder on this machine (see VaultStore.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using System.Xml;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary>
    /// One signed-in session, found again by its ticket. The server and vault names chosen at sign-in
    /// pick the folder &lt;store root&gt;/&lt;server&gt;/&lt;vault&gt;. The store root is the environment
    /// variable SSM_VAULT_STORE, or &lt;ApplicationData&gt;/SSMPropEditor/VaultStore when it is not set.
    /// </summary>
    internal class VaultSession
    {
        private const string ErrorNamespace = "http://AutodeskDM/Services";
        private static readonly Dictionary<string, VaultSession> Sessions = new Dictionary<string, VaultSession>();

        public string Ticket { get; private set; }
        public long UserId { get; private set; }
        public string UserName { get; private set; }
        private string m_vaultPath;

        public static string StoreRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("SSM_VAULT_STORE");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SSMPropEditor"), "VaultStore");
                }
                return root;
            }
        }

        /// <summary>
        /// Opens a session on the vault folder (registering folders and files put there by hand), or
        /// on the server alone when no vault is named. A missing server or vault folder is error 305.
        /// </summary>
        public static VaultSession SignIn(string serverName, string vaultName, string userName)
        {
            string serverPath = FindFolder(StoreRoot, serverName);
            if (serverPath == null)
            {
                throw Error(305, string.Format("The server '{0}' was not found: there is no folder {1}.", serverName, Path.Combine(StoreRoot, serverName)));
            }
            string vaultPath = null;
            if (!string.IsNullOrEmpty(vaultName))
            {
                vaultPath = FindFolder(serverPath, vaultName);
                if (vaultPath == null)
                {
                    throw Error(305, string.Format("The vault '{0}' does not exist on the server '{1}': there is no folder {2}.", vaultName, serverName, Path.Combine(serverPath, vaultName)));
                }
                VaultStore.Use(vaultPath, store => store.SyncWithDisk());
            }

            VaultSession session = new VaultSession();
            session.Ticket = Guid.NewGuid().ToString("N");
            session.UserName = userName ?? string.Empty;
            session.UserId = UserIdOf(session.UserName);
            session.m_vaultPath = vaultPath;
            lock (Sessions)
            {
                Sessions[session.Ticket] = session;
            }
            return session;
        }

        public static VaultSession Find(string ticket)
        {
            lock (Sessions)
            {
                VaultSession session;
                if (ticket == null || !Sessions.TryGetValue(ticket, out session))
                {
                    throw Error(300, "The sign-in ticket is not valid; sign in again.");
                }
                return session;
            }
        }

        public static void SignOut(string ticket)
        {
            Find(ticket);
            lock (Sessions)
            {
                Sessions.Remove(ticket);
            }
        }

        /// <summary>
        /// Runs work on the session's vault store.
        /// </summary>
        public T Use<T>(Func<VaultStore, T> work)
        {
            if (m_vaultPath == null)
            {
                throw Error(305, "This session was signed in without a vault.");
            }
            return VaultStore.Use(m_vaultPath, work);
        }

        /// <summary>
        /// A server error as the proxies report it: the message, and the error code in the fault
        /// detail (sl:sldetail/sl:errorcode).
        /// </summary>
        public static SoapException Error(int code, string message)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement detail = doc.CreateElement(SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
            XmlElement slDetail = doc.CreateElement("sl", "sldetail", ErrorNamespace);
            XmlElement errorCode = doc.CreateElement("sl", "errorcode", ErrorNamespace);
            errorCode.InnerText = code.ToString();
            slDetail.AppendChild(errorCode);
            detail.AppendChild(slDetail);
            return new SoapException(message, SoapException.ServerFaultCode, string.Empty, detail);
        }

        private static string FindFolder(string parent, string name)
        {
            if (!Directory.Exists(parent) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return null;
            }
            return Directory.GetDirectories(parent).FirstOrDefault(d => string.Equals(Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// There is no user database, so a user's id is worked out from the name: the same name
        /// always gives the same id.
        /// </summary>
        private static long UserIdOf(string userName)
        {
            long id = 17;
            foreach (char c in userName.ToLowerInvariant())
            {
                id = (id * 31 + c) % 1000000007L;
            }
            return id + 1;
        }
    }
}
