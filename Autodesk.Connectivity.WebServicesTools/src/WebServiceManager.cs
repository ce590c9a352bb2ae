using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;

#region Webservice Namespace references
using Autodesk.Connectivity.WebServices;
using acet = Autodesk.Connectivity.WebServices.AdminSvc;
using ac = Autodesk.Connectivity.WebServices;
using bvs = Autodesk.Connectivity.WebServices.BehaviorSvc;
using cat = Autodesk.Connectivity.WebServices.CategorySvc;
using ChangeOrderSvc = Autodesk.Connectivity.WebServices.ChangeOrderSvc;
using ds = Autodesk.Connectivity.WebServices.DocumentSvc;
using Ex = Autodesk.Connectivity.WebServices.DocumentExSvc;
using ItemSvc = Autodesk.Connectivity.WebServices.ItemSvc;
using JobSvc = Autodesk.Connectivity.WebServices.JobSvc;
using kvs = Autodesk.Connectivity.WebServices.KnowledgeVaultSvc;
using pkg = Autodesk.Connectivity.WebServices.PackageSvc;
using prop = Autodesk.Connectivity.WebServices.PropertySvc;
using RevisionSvc = Autodesk.Connectivity.WebServices.RevisionSvc;
using rpl = Autodesk.Connectivity.WebServices.ReplicationSvc;
using sec = Autodesk.Connectivity.WebServices.SecuritySvc;
using wa = Autodesk.Connectivity.WebServices.WinAuthSvc;

#endregion Webservice Namespace references

namespace Autodesk.Connectivity.WebServicesTools
{
    /// <summary>
    /// This class removes
    /// the handling of SecurityHeader object and provides a central cache for web services.
    /// </summary>
    public class WebServiceManager : IDisposable
    {
        /// <summary>
        /// Keyed by proxy Type, so each service has at most one proxy. Every proxy, including
        /// SecurityService and WinAuthService, lives here, and all share the ticket held by
        /// SecurityService.
        /// </summary>
        private Dictionary<Type, IWebService> m_services;
        /// <summary>
        /// Hooks are kept here so GetService can attach them to proxies created after the handler
        /// was added.
        /// </summary>
        private List<EventHandler<WebServiceInvokeEventArgs>> m_preEventHooks;
        private List<EventHandler<WebServiceInvokeEventArgs>> m_postEventHooks;
        private SecurityService m_securityService;
        private WinAuthService m_winAuthService;

        #region webservice variables
        private InformationService m_informationService;
        private DocumentService m_documentService;
        private DocumentServiceExtensions m_documentServiceExtensions;
        private KnowledgeVaultService m_knowledgeVaultService;
        private AdminService m_adminService;
        private BehaviorService m_behaviorService;
        private CategoryService m_categoryService;
        private ChangeOrderService m_changeOrderService;
        private ForumService m_forumService;
        private ItemService m_itemService;
        private JobService m_jobService;
        private PackageService m_packageService;
        private PropertyService m_propertyService;
        private ReplicationService m_replicationService;
        private RevisionService m_revisionService;

        #endregion webservice variables

        /// <summary>
        /// This class removes
        /// the handling of SecurityHeader object and provides a central cache for web services.
        /// </summary>
        /// <param name="credentials"></param>
        public WebServiceManager(IWebServiceCredentials credentials)
        {
            // The order matters. The dictionary and hook lists must exist before ReSignIn, whose
            // setter walks m_services, and before SignIn fills the cache. Sign-in failure surfaces
            // here as "Logon failed.".
            WebServiceCredentials = credentials;           

            m_services = new Dictionary<Type, IWebService>();
            m_preEventHooks = new List<EventHandler<WebServiceInvokeEventArgs>>();
            m_postEventHooks = new List<EventHandler<WebServiceInvokeEventArgs>>();

            // Registered while the cache is still empty, so every proxy later built by GetService
            // gets the retry handler. The SecurityService and WinAuthService created in SignIn are
            // not built by GetService.
            ReSignIn = true;

            SignIn();
        }

        /// <summary>
        /// Finalizer to be able to sign out
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        ~WebServiceManager()
        {
            // Also reached after Dispose. The second SignOut does nothing, because the first one
            // nulled the security headers it checks.
            SignOut();
        }

        private IWebServiceCredentials WebServiceCredentials { get; set; }

        /// <summary>
        /// Determine if a sign-in should occur whenever a invoke results in an error.
        /// </summary>
        public bool ReSignIn
        {
            set
            {
                // Each true adds another registration, and a duplicate runs the handler once per
                // registration. Each false removes one.
                if (value)
                {
                    AddEventHandler(EventType.Post, webService_ReSignin);
                }
                else
                {
                    RemoveEventHandler(EventType.Post, webService_ReSignin);
                }
            }
        }

        /// <summary>
        /// Enum for type of event handler
        /// </summary>
        private enum EventType { Pre, Post };

        /// <summary>
        /// Adds an event handler to the event chain
        /// </summary>
        /// <param name="eventType">The type of event to associate with</param>
        /// <param name="handler">The handler to be called when the event triggers</param>
        private void AddEventHandler(EventType eventType, EventHandler<WebServiceInvokeEventArgs> handler)
        {
            if (eventType == EventType.Pre)
            {
                m_preEventHooks.Add(handler);
            }
            else if (eventType == EventType.Post)
            {
                m_postEventHooks.Add(handler);
            }

            //attach the new event handler to any services already in the cache
            foreach (IWebService ws in m_services.Values)
            {
                if (eventType == EventType.Pre)
                {
                    ws.PreInvokeEvents += handler;
                }
                else if (eventType == EventType.Post)
                {
                    ws.PostInvokeEvents += handler;
                }
            }
        }

        /// <summary>
        /// Removes an event handler from the event chain
        /// </summary>
        /// <param name="eventType">The type of event to associate with</param>
        /// <param name="handler">The handler to be called when the event triggers</param>
        private void RemoveEventHandler(EventType eventType, EventHandler<WebServiceInvokeEventArgs> handler)
        {
            if (eventType == EventType.Pre)
            {
                m_preEventHooks.Remove(handler);
            }
            else if (eventType == EventType.Post)
            {
                m_postEventHooks.Remove(handler);
            }

            //remove the new event handler from any services already in the cache
            foreach (IWebService ws in m_services.Values)
            {
                if (eventType == EventType.Pre)
                {
                    ws.PreInvokeEvents -= handler;
                }
                else if (eventType == EventType.Post)
                {
                    ws.PostInvokeEvents -= handler;
                }
            }
        }

        /// <summary>
        /// Sign in the current session with the security and windows authentication web services
        /// </summary>
        private void SignIn()
        {
            // Cached entries are kept and only their headers are nulled. The security and
            // authentication proxies are reused below if present.
            ClearServicesCache();

            try
            {
                SecurityService securityService = null;
                if (m_services.ContainsKey(typeof(SecurityService)))
                {
                    securityService = (SecurityService)m_services[typeof(SecurityService)];
                }
                else
                {
                    securityService = new SecurityService();
                    m_services.Add(typeof(SecurityService), securityService);
                }

                WinAuthService winAuthService = null;
                if (m_services.ContainsKey(typeof(WinAuthService)))
                {
                    winAuthService = (WinAuthService)m_services[typeof(WinAuthService)];
                }
                else
                {
                    winAuthService = new WinAuthService();
                    m_services.Add(typeof(WinAuthService), winAuthService);
                }

                // Uses the cached certificate collection. GetService reads the certificate store
                // again for each new proxy.
                securityService.Url = AdjustWebMethodUrlHostName(securityService.Url, WebServiceCredentials.ServerName);
                securityService.ClientCertificates.AddRange(ClientCertificates);

                winAuthService.Url = AdjustWebMethodUrlHostName(winAuthService.Url, WebServiceCredentials.ServerName);
                winAuthService.ClientCertificates.AddRange(ClientCertificates);
                // The authentication service sends the current Windows logon rather than explicit
                // credentials.
                winAuthService.UseDefaultCredentials = true;

                SecurityHeaderInfo securityHeader = null;
                // Credentials that cannot sign in must already carry a SecurityHeaderInfo. A null
                // one fails below and becomes "Logon failed.".
                if (WebServiceCredentials.SupportsSignIn)
                {
                    //this sets the SecurityHeader.UserId and Ticket for both services
                    // as well as returning the SecurityHeaderInfo for initializing other services
                    securityHeader = WebServiceCredentials.SignIn(securityService, winAuthService);
                }
                else
                {
                    //if the credentials for this vault have already been authenticated and 
                    // are merely providing copies, use the tickets provided.
                    securityHeader = WebServiceCredentials.SecurityHeaderInfo;
                }

                securityService.SecurityHeaderValue = new sec.SecurityHeader();
                securityService.SecurityHeaderValue.UserId = securityHeader.UserId;
                securityService.SecurityHeaderValue.Ticket = securityHeader.Ticket;

                winAuthService.SecurityHeaderValue = new wa.SecurityHeader();
                winAuthService.SecurityHeaderValue.UserId = securityHeader.UserId;
                winAuthService.SecurityHeaderValue.Ticket = securityHeader.Ticket;
            }
            catch
            {
                // Every failure, whatever its type, is replaced by this plain Exception with no
                // inner exception.
                throw new Exception("Logon failed.");
            }
        }

        /// <summary>
        /// Clears the security headers of the cached web services
        /// </summary>
        private void ClearServicesCache()
        {
            // Entries stay in m_services, so GetService will not rebuild these proxies later.
            foreach (IWebService ws in m_services.Values)
            {
                ws.SecurityHeader = null;
            }
        }

        /// <summary>
        /// Copies the security tickets from the securityheader webservice to all
        /// cached web services.
        /// </summary>
        private void ResetSecurityHeaders()
        {
            SecurityService securitySvc = SecurityService;

            // Proxies whose header was nulled by ClearServicesCache are skipped and get no new
            // ticket.
            foreach (IWebService ws in m_services.Values)
            {
                if (ws.SecurityHeader != null)
                {
                    ws.SecurityHeader.Ticket = securitySvc.SecurityHeader.Ticket;
                    ws.SecurityHeader.UserId = securitySvc.SecurityHeader.UserId;
                }
            }
        }

        /// <summary>
        /// Signs out of the security and windows authentication web services
        /// </summary>
        private void SignOut()
        {
            SecurityService securityService = m_services.ContainsKey(typeof(SecurityService)) ? (SecurityService)m_services[typeof(SecurityService)] : null;

            // Runs only when sign-in built the security proxy, its header is still set and the
            // credentials support sign-out.
            if (securityService != null && securityService.SecurityHeader != null && WebServiceCredentials.SupportsSignOut)
            {
                try
                {
                    WebServiceCredentials.SignOut(SecurityService, WinAuthService);
                }
                catch
                {
                    //if the sign out has a catch, it means the user has already been signed out.
                }
                finally
                {
                    // Runs whether sign-out succeeded or threw, so a later call fails the header
                    // check and returns.
                    ClearServicesCache();
                }
            }
        }
                
        /// <summary>
        /// Gets a specific web service.
        /// </summary>
        /// <typeparam name="T">The web service type</typeparam>
        /// <param name="serviceType">The web service's Type</param>
        /// <param name="securityHeaderType">The web service's SecurityHeader value Type</param>
        /// <returns>A cached web service</returns>
        private T GetService<T>(Type serviceType, Type securityHeaderType) where T : IWebService
        {
            T ws = default(T);
            // A new proxy copies the ticket current at creation. Later ticket changes reach it
            // only through ResetSecurityHeaders.
            if (!m_services.ContainsKey(serviceType))
            {
                // This getter throws when sign-in never cached the security proxy.
                SecurityService securitySvc = SecurityService;

                if (securitySvc == null)
                {
                    throw new Autodesk.Connectivity.Extensibility.Framework.ExtensionException(Autodesk.Connectivity.Extensibility.Framework.ErrorCodes.UNEXPECTED_ERROR,
                        "Attempt to use the ServiceManager before logging in");
                }

                // Needs a public parameterless constructor on serviceType.
                ws = (T)serviceType.Assembly.CreateInstance(serviceType.FullName);

                //hook up the webservice to any event handlers stored in cache.
                foreach (EventHandler<WebServiceInvokeEventArgs> preHook in m_preEventHooks)
                {
                    ws.PreInvokeEvents += preHook;
                }
                foreach (EventHandler<WebServiceInvokeEventArgs> postHook in m_postEventHooks)
                {
                    ws.PostInvokeEvents += postHook;
                }

                ws.Url = AdjustWebMethodUrlHostName(ws.Url, WebServiceCredentials.ServerName);
                // The https check is made on ServerName, so a bare host name such as "vault01"
                // gets no certificates even when the proxy URL is https.
                ws.ClientCertificates.AddRange(GetClientCertificatesIfRequired(WebServiceCredentials.ServerName));

                // The header type must come from the same service namespace as the proxy, because
                // it is cast to ISecurityHeader and assigned to this proxy.
                ISecurityHeader securityHeader = (ISecurityHeader)securityHeaderType.Assembly.CreateInstance(securityHeaderType.FullName);
                ws.SecurityHeader = securityHeader;

                //set the web service's header with the existing security service's header ticket values
                ws.SecurityHeader.Ticket = securitySvc.SecurityHeader.Ticket;
                ws.SecurityHeader.UserId = securitySvc.SecurityHeader.UserId;

                // Added last, so a throw above leaves nothing half-built in the cache.
                m_services.Add(serviceType, ws);
            }
            else
            {
                ws = (T)m_services[serviceType];
            }

            return ws;
        }

        /// <summary>
        /// On certain errors, this will login into the web service again.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">WebService event arguments</param>
        private void webService_ReSignin(object sender, WebServiceInvokeEventArgs e)
        {
            if (e.Exception == null) return;

            WebServiceErrorInfo errorInfo = new WebServiceErrorInfo(e.Exception);
            // Only web service error code 300 triggers a new sign-in. Every other error is left
            // for the caller.
            if (!errorInfo.IsWebServiceError || errorInfo.ErrorCode != 300)
                return;

            if (!this.WebServiceCredentials.SupportsSignIn)
            {
                return;
            }

            //don't call SignIn on the broken ticket again
            IWebService ws = sender as IWebService;
            // Stops invoke events on the retried call, so a second failure cannot re-enter this
            // handler and loop. Events are re-enabled at the end on success or failure.
            ws.AllowInvokeEvents = false;
            try
            {
                // Signs in through the credentials with the cached security proxies, then spreads
                // the new ticket to every proxy that still has a header.
                this.WebServiceCredentials.SignIn(SecurityService, WinAuthService);
                ResetSecurityHeaders();

                Type webServiceType = sender.GetType();

                // Marks the out parameters so InvokeMember writes their new values back into
                // e.Parameters.
                System.Reflection.ParameterModifier pm = new System.Reflection.ParameterModifier();
                if (e.Parameters.Length > 0)
                {
                    pm = new System.Reflection.ParameterModifier(e.Parameters.Length);
                }

                // Looks up by name only, so an overloaded method name throws
                // AmbiguousMatchException, which ends up in e.Exception.
                MethodInfo minfo = webServiceType.GetMethod(e.MethodName);
                ParameterInfo[] pinfos = minfo.GetParameters();

                int outArgCount = 0;
                if (pinfos != null)
                {
                    for (int i = 0; i < pinfos.Length; i++)
                    {
                        if (pinfos[i].IsOut)
                        {
                            pm[i] = true;
                            outArgCount++;
                        }
                    }
                }

                object rval = webServiceType.InvokeMember(e.MethodName,
                    BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public,
                    null,
                    sender,
                    e.Parameters,
                    new System.Reflection.ParameterModifier[1] { pm },
                    null,
                    null);

                // Layout: slot 0 holds the return value, then the out values in parameter order.
                // For example, Foo(int a, out string b, out int c) gives an array of length 3:
                // {rval, b, c}.
                e.ReturnValue = new object[1 + outArgCount];
                ((object[])e.ReturnValue)[0] = rval;

                if (pinfos != null)
                {
                    int j = 1;
                    foreach (ParameterInfo pinfo in pinfos)
                    {
                        if (pinfo.IsOut)
                        {
                            ((object[])e.ReturnValue)[j] = e.Parameters[pinfo.Position];
                            j++;
                        }
                    }
                }

                // Clearing the exception tells the invoker the retry succeeded.
                e.Exception = null;
            }
            catch (Exception ex)
            {
                // If the retry or sign-in fails, this exception replaces the original one.
                e.Exception = ex;
            }

            ws.AllowInvokeEvents = true;
        }

        /// <summary>
        /// Gets the cached security webservice created at sign in
        /// </summary>
        public SecurityService SecurityService
        {
            get
            {
                // Cached in a field after the first lookup. It throws instead of returning null
                // when sign-in never cached the proxy.
                if (m_securityService == null)
                {
                    if (!m_services.ContainsKey(typeof(SecurityService)))
                    {
                        throw new Extensibility.Framework.ExtensionException(Extensibility.Framework.ErrorCodes.UNEXPECTED_ERROR,"Attempt to use the ServiceManager before logging in");
                    }

                    m_securityService = (SecurityService)m_services[typeof(SecurityService)];

                    if (m_securityService == null)
                    {
                        throw new Extensibility.Framework.ExtensionException(Extensibility.Framework.ErrorCodes.UNEXPECTED_ERROR,"Attempt to use the ServiceManager before logging in");
                    }
                }

                return m_securityService;
            }
        }

        /// <summary>
        /// Gets the cached windows authentication webservice created at sign in
        /// </summary>
        public WinAuthService WinAuthService
        {
            get
            {
                if (m_winAuthService == null)
                {
                    if (!m_services.ContainsKey(typeof(WinAuthService)))
                    {
                        throw new Extensibility.Framework.ExtensionException(Extensibility.Framework.ErrorCodes.UNEXPECTED_ERROR, "Attempt to use the ServiceManager before logging in");
                    }

                    m_winAuthService = (WinAuthService)m_services[typeof(WinAuthService)];

                    if (m_winAuthService == null)
                    {
                        throw new Extensibility.Framework.ExtensionException(Extensibility.Framework.ErrorCodes.UNEXPECTED_ERROR, "Attempt to use the ServiceManager before logging in");
                    }
                }

                return m_winAuthService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public InformationService InformationService
        {
            get
            {
                // Built without GetService, so this proxy gets neither a security header nor the
                // stored invoke hooks. It gets only the adjusted URL and certificates.
                if (m_informationService == null)
                {
                    if (!m_services.ContainsKey(typeof(InformationService)))
                    {
                        // The SecurityService getter throws before login, so this throws too.
                        if (SecurityService == null)
                        {
                            throw new Extensibility.Framework.ExtensionException(Extensibility.Framework.ErrorCodes.UNEXPECTED_ERROR,
                                "Attempt to use the ServiceManager before logging in");
                        }

                        m_informationService = new InformationService();

                        m_informationService.Url = AdjustWebMethodUrlHostName(m_informationService.Url, WebServiceCredentials.ServerName);
                        m_informationService.ClientCertificates.AddRange(GetClientCertificatesIfRequired(WebServiceCredentials.ServerName));

                        m_services.Add(typeof(InformationService), m_informationService);
                    }
                    else
                    {
                        m_informationService = (InformationService)m_services[typeof(InformationService)];
                    }
                }

                return m_informationService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public DocumentService DocumentService
        {
            get
            {
                // Each getter caches in its own field, so the dictionary is only read on first
                // use.
                if (m_documentService == null)
                {
                    m_documentService = GetService<DocumentService>(typeof(DocumentService), typeof(ds.SecurityHeader));
                }
                return m_documentService;
            }
        }


        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public DocumentServiceExtensions DocumentServiceExtensions
        {
            get
            {
                if (m_documentServiceExtensions == null)
                {
                    m_documentServiceExtensions = GetService<DocumentServiceExtensions>(typeof(DocumentServiceExtensions), typeof(Ex.SecurityHeader));
                }
                return m_documentServiceExtensions;
            }
        }



        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public KnowledgeVaultService KnowledgeVaultService
        {
            get
            {
                if (m_knowledgeVaultService == null)
                {
                    m_knowledgeVaultService = GetService<KnowledgeVaultService>(typeof(KnowledgeVaultService), typeof(kvs.SecurityHeader));
                }
                return m_knowledgeVaultService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public AdminService AdminService
        {
            get
            {
                if (m_adminService == null)
                {
                    m_adminService = GetService<AdminService>(typeof(AdminService), typeof(acet.SecurityHeader));
                }
                return m_adminService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public BehaviorService BehaviorService
        {
            get
            {
                if (m_behaviorService == null)
                {
                    m_behaviorService = GetService<BehaviorService>(typeof(BehaviorService), typeof(bvs.SecurityHeader));
                }
                return m_behaviorService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public CategoryService CategoryService
        {
            get
            {
                if (m_categoryService == null)
                {
                    m_categoryService = GetService<CategoryService>(typeof(CategoryService), typeof(cat.SecurityHeader));
                }
                return m_categoryService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public ChangeOrderService ChangeOrderService
        {
            get
            {
                if (m_changeOrderService == null)
                {
                    m_changeOrderService = GetService<ChangeOrderService>(typeof(ChangeOrderService), typeof(ChangeOrderSvc.SecurityHeader));
                }
                return m_changeOrderService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public ForumService ForumService
        {
            get
            {
                if (m_forumService == null)
                {
                    m_forumService = GetService<ForumService>(typeof(ForumService), typeof(Autodesk.Connectivity.WebServices.ForumSvc.SecurityHeader));
                }
                return m_forumService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public ItemService ItemService
        {
            get
            {
                if (m_itemService == null)
                {
                    m_itemService = GetService<ItemService>(typeof(ItemService), typeof(ItemSvc.SecurityHeader));
                }
                return m_itemService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public JobService JobService
        {
            get
            {
                if (m_jobService == null)
                {
                    m_jobService = GetService<JobService>(typeof(JobService), typeof(JobSvc.SecurityHeader));
                }
                return m_jobService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public PackageService PackageService
        {
            get
            {
                if (m_packageService == null)
                {
                    m_packageService = GetService<PackageService>(typeof(PackageService), typeof(pkg.SecurityHeader));
                }
                return m_packageService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public PropertyService PropertyService
        {
            get
            {
                if (m_propertyService == null)
                {
                    m_propertyService = GetService<PropertyService>(typeof(PropertyService), typeof(prop.SecurityHeader));
                }
                return m_propertyService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public ReplicationService ReplicationService
        {
            get
            {
                if (m_replicationService == null)
                {
                    m_replicationService = GetService<ReplicationService>(typeof(ReplicationService), typeof(rpl.SecurityHeader));
                }
                return m_replicationService;
            }
        }

        /// <summary>
        /// Gets a cached webservice. The webservice is initialized if it doesn't exist
        /// </summary>
        public RevisionService RevisionService
        {
            get
            {
                if (m_revisionService == null)
                {
                    m_revisionService = GetService<RevisionService>(typeof(RevisionService), typeof(RevisionSvc.SecurityHeader));
                }
                return m_revisionService;
            }
        }
        /// <summary>
        /// Gets all client certificates
        /// </summary>
        /// <returns>All Client certificates in User's personal certificate store</returns>
        private System.Security.Cryptography.X509Certificates.X509CertificateCollection GetClientCertificatesFromUserCertificateStore()
        {
            // This is the fallback when the store cannot be opened. The catch also resets to an
            // empty collection.
            System.Security.Cryptography.X509Certificates.X509CertificateCollection certCollection = new System.Security.Cryptography.X509Certificates.X509CertificateCollection();

            System.Security.Cryptography.X509Certificates.X509Store store = new System.Security.Cryptography.X509Certificates.X509Store(
                System.Security.Cryptography.X509Certificates.StoreName.My,
                System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);

            try
            {
                //MaxAllowed: Opens a store as read-only or read-write, depending on the 
                // permissions granted by the operating system.

                store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.MaxAllowed | System.Security.Cryptography.X509Certificates.OpenFlags.OpenExistingOnly);
                certCollection = store.Certificates;
            }
            catch
            {
                certCollection = new System.Security.Cryptography.X509Certificates.X509CertificateCollection();
            }
            finally
            {
                // Closes the store on every path, including after a failed Open.
                store.Close();
            }

            return certCollection;
        }

        /// <summary>
        /// This method returns client certificates when the url uses https.
        /// </summary>
        /// <returns>Returns all certificates in user personal store, or an empty collection.</returns>
        private System.Security.Cryptography.X509Certificates.X509CertificateCollection GetClientCertificatesIfRequired(string url)
        {
            System.Security.Cryptography.X509Certificates.X509CertificateCollection clientCertificates;

            if (url.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase))
            {
                clientCertificates = GetClientCertificatesFromUserCertificateStore();
            }
            else
            {
                return new System.Security.Cryptography.X509Certificates.X509CertificateCollection();
            }
            return clientCertificates;
        }

        /// <summary>
        /// This property gets the client certificates for the server and
        /// caches them after the first call.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509CertificateCollection ClientCertificates
        {
            get
            {
                // Read once on first use. Certificates added to the store later are not picked up
                // by SignIn.
                if (m_ClientCertificates == null)
                {
                    m_ClientCertificates = GetClientCertificatesIfRequired(WebServiceCredentials.ServerName);
                }
                return m_ClientCertificates;
            }
        }

        private System.Security.Cryptography.X509Certificates.X509CertificateCollection m_ClientCertificates = null;

        /// <summary>
        /// This method adjusts web method url host name based on supplied remote host.
        /// </summary>
        /// <param name="url">The proxy url.</param>
        /// <param name="remoteHost">The remote host.</param>
        /// <returns>Web method url with host name adjusted.</returns>
        private static string AdjustWebMethodUrlHostName(string url, string remoteHost)
        {
            UriBuilder URIToReplace = new UriBuilder(url);

            if (!remoteHost.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase) &&
                    !remoteHost.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase))
            {
                Regex ipv6scope = new Regex(":.*:");
                Regex ipv6complete = new Regex(@"\[.*:.*:.*\]");
                if (ipv6scope.IsMatch(remoteHost) && !ipv6complete.IsMatch(remoteHost))
                {
                    remoteHost = string.Format(@"{0}://[{1}]", URIToReplace.Scheme, remoteHost);
                }
                else
                {
                    remoteHost = string.Format(@"{0}://{1}", URIToReplace.Scheme, remoteHost);
                }
            }

            Uri ReplacementURI = new Uri(remoteHost);

            URIToReplace.Scheme = ReplacementURI.Scheme;
            URIToReplace.Host = ReplacementURI.Host;
            // Without a port in remoteHost, Uri reports the scheme default. For example, a proxy
            // on port 8080 with remoteHost "vault01" ends up on port 80, or on 443 for https.
            URIToReplace.Port = ReplacementURI.Port;
            return URIToReplace.Uri.ToString();
        }

        /// <summary>
        /// The implementation of the IDisposable.Dispose method. Signs out of
        /// the web services.
        /// </summary>
        public void Dispose()
        {
            // Safe to call more than once. After the first sign-out, headers are null and later
            // calls do nothing.
            SignOut();
        }

    }
}
