// Stand-in for the PDM (Vault) server's client library Autodesk.Connectivity.WebServices:
// the security header type of each service, one per service namespace.

namespace Autodesk.Connectivity.WebServices.AdminSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.BehaviorSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.CategorySvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.ChangeOrderSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.DocumentSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.DocumentExSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.ForumSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.ItemSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.JobSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.KnowledgeVaultSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.PackageSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.PropertySvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.ReplicationSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.RevisionSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.SecuritySvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices.WinAuthSvc
{
    public class SecurityHeader : ISecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }
}
