// Stand-in for the PDM (Vault) server's client library Autodesk.Connectivity.WebServices:
// the other service proxies the program's WebServiceManager hands out. The program calls none of
// their methods, so they carry only the common proxy part (address, certificates, header, events).

namespace Autodesk.Connectivity.WebServices
{
    public class InformationService : WebServiceBase
    {
        public InformationService()
            : base("InformationService")
        {
        }
    }

    public class DocumentServiceExtensions : WebServiceBase
    {
        public DocumentServiceExtensions()
            : base("DocumentServiceExtensions")
        {
        }
    }

    public class KnowledgeVaultService : WebServiceBase
    {
        public KnowledgeVaultService()
            : base("KnowledgeVaultService")
        {
        }
    }

    public class AdminService : WebServiceBase
    {
        public AdminService()
            : base("AdminService")
        {
        }
    }

    public class BehaviorService : WebServiceBase
    {
        public BehaviorService()
            : base("BehaviorService")
        {
        }
    }

    public class CategoryService : WebServiceBase
    {
        public CategoryService()
            : base("CategoryService")
        {
        }
    }

    public class ChangeOrderService : WebServiceBase
    {
        public ChangeOrderService()
            : base("ChangeOrderService")
        {
        }
    }

    public class ForumService : WebServiceBase
    {
        public ForumService()
            : base("ForumService")
        {
        }
    }

    public class ItemService : WebServiceBase
    {
        public ItemService()
            : base("ItemService")
        {
        }
    }

    public class JobService : WebServiceBase
    {
        public JobService()
            : base("JobService")
        {
        }
    }

    public class PackageService : WebServiceBase
    {
        public PackageService()
            : base("PackageService")
        {
        }
    }

    public class PropertyService : WebServiceBase
    {
        public PropertyService()
            : base("PropertyService")
        {
        }
    }

    public class ReplicationService : WebServiceBase
    {
        public ReplicationService()
            : base("ReplicationService")
        {
        }
    }

    public class RevisionService : WebServiceBase
    {
        public RevisionService()
            : base("RevisionService")
        {
        }
    }
}
