// Stand-in for the PDM (Vault) server's client library Autodesk.Connectivity.WebServices:
// the common part of the service proxies (address, certificates, security header, invoke events).
// A proxy call runs the server (VaultStore) in this process instead of sending a SOAP request.
using System;
using System.Security.Cryptography.X509Certificates;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary>
    /// The ticket and user a proxy sends with every call.
    /// </summary>
    public interface ISecurityHeader
    {
        string Ticket { get; set; }
        long UserId { get; set; }
    }

    public interface IWebService
    {
        string Url { get; set; }
        X509CertificateCollection ClientCertificates { get; }
        ISecurityHeader SecurityHeader { get; set; }
        bool AllowInvokeEvents { get; set; }
        event EventHandler<WebServiceInvokeEventArgs> PreInvokeEvents;
        event EventHandler<WebServiceInvokeEventArgs> PostInvokeEvents;
    }

    /// <summary>
    /// Describes one proxy call. After a failed call a PostInvokeEvents handler may replace
    /// Exception with null and put the retried result in ReturnValue: slot 0 the return value,
    /// then the out values in parameter order.
    /// </summary>
    public class WebServiceInvokeEventArgs : EventArgs
    {
        internal WebServiceInvokeEventArgs(string methodName, object[] parameters)
        {
            MethodName = methodName;
            Parameters = parameters;
        }

        public string MethodName { get; private set; }
        public object[] Parameters { get; private set; }
        public object ReturnValue { get; set; }
        public Exception Exception { get; set; }
    }

    /// <summary>
    /// Base of every service proxy. Each proxy can be made with no arguments; its Url names the
    /// server (the host part), as the proxies of the real library do.
    /// </summary>
    public abstract class WebServiceBase : IWebService
    {
        protected WebServiceBase(string serviceName)
        {
            Url = "http://localhost/AutodeskDM/Services/" + serviceName + ".asmx";
            ClientCertificates = new X509CertificateCollection();
            AllowInvokeEvents = true;
        }

        public string Url { get; set; }
        public X509CertificateCollection ClientCertificates { get; private set; }
        public ISecurityHeader SecurityHeader { get; set; }
        public bool AllowInvokeEvents { get; set; }
        public event EventHandler<WebServiceInvokeEventArgs> PreInvokeEvents;
        public event EventHandler<WebServiceInvokeEventArgs> PostInvokeEvents;

        /// <summary>
        /// The server name the Url points at.
        /// </summary>
        internal string ServerName
        {
            get { return new Uri(Url).Host; }
        }

        /// <summary>
        /// Runs one call: the pre events, the call itself, then the post events, which may retry a
        /// failed call. Returns the return value followed by the out values.
        /// </summary>
        internal object[] Invoke(string methodName, object[] parameters, Func<object[]> call)
        {
            WebServiceInvokeEventArgs e = new WebServiceInvokeEventArgs(methodName, parameters);
            bool raiseEvents = AllowInvokeEvents;
            if (raiseEvents && PreInvokeEvents != null)
            {
                PreInvokeEvents(this, e);
            }
            try
            {
                e.ReturnValue = call();
            }
            catch (Exception ex)
            {
                e.Exception = ex;
            }
            if (raiseEvents && PostInvokeEvents != null)
            {
                PostInvokeEvents(this, e);
            }
            if (e.Exception != null)
            {
                throw e.Exception;
            }
            return (object[])e.ReturnValue;
        }

        /// <summary>
        /// The session of the ticket in the security header; a missing or unknown ticket is the
        /// server's error 300.
        /// </summary>
        internal VaultSession Session
        {
            get { return VaultSession.Find(SecurityHeader == null ? null : SecurityHeader.Ticket); }
        }
    }
}
