/*
 * Uploads a tree of local files to a Vault folder, recording each item's already uploaded children
 * as dependency associations and as a bill of materials. clsHierarchyItem holds a local FileName,
 * a TargetPath, a UniqueID and a list of child items. Upload turns the children that already carry
 * a File into FileAssocParam entries through GetDependencies, builds a BOM through GetBOM, and
 * adds the file through the shared clsVaultIntegration.m_conn connection. A child is left out of
 * the associations and components unless it has a File, so children have to be uploaded before
 * their parent. GetBOM numbers components through _compCache, which maps UniqueID to component id,
 * and AddChildrenInst reads those ids to link parents and children.
 */
using System;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.IO;

using Xceed.Grid;
using Xceed.Editors;

namespace AutoCADAutomation
{
    public class clsHierarchyItem
    {
        string _fileName = string.Empty;
        string targetPath = string.Empty;
        string _uniqueId;

        /// <summary>
        /// Null until Upload succeeds. Once it is set, Upload returns it without contacting the
        /// server again.
        /// </summary>
        Autodesk.Connectivity.WebServices.File _file;
        public ArrayList _children = new ArrayList();
        /// <summary>
        /// Maps UniqueID to BOM component id. GetBOM and AddChildrenComp fill it, and
        /// AddChildrenInst reads it. A Hashtable rejects a null key, so UniqueID must be set on the
        /// item and its uploaded children before GetBOM runs.
        /// </summary>
        Hashtable _compCache = new Hashtable();

        public long FolderID;

        public clsHierarchyItem()
        {

        }

        public Autodesk.Connectivity.WebServices.File File
        { get { return _file; } }
        /// <summary>
        /// GetDependencies appends "/" and the bare file name to this value, so $/Sheets with a
        /// file A.dwg gives $/Sheets/A.dwg.
        /// </summary>
        public string TargetPath
        {
            get { return targetPath; }
            set { targetPath = value; }
        }

        /// <summary>
        /// Local path of the file. Upload opens it through FileInfo, and only its last segment is
        /// used for BOM names and expected Vault paths.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public string UniqueID
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }

        public Autodesk.Connectivity.WebServices.File Upload(long folderID)
        {
            try
            {

                // An item that is already uploaded is returned as is, so calling Upload twice on a
                // child shared by two parents adds it only once.
                if (this.File != null)
                    return _file;
                FileInfo fileInfo = new FileInfo(this.FileName);
                ArrayList expectedPaths = new ArrayList(); ;
                ArrayList SubFileuniqueIDs = new ArrayList();
                // The three lists line up by index. A child without File set adds no path, no
                // unique id and no dependency id.
                ArrayList deps = GetDependencies(ref expectedPaths, ref SubFileuniqueIDs); ;
                Autodesk.Connectivity.WebServices.FileAssocParam[] fassociations = null;
                // Assigned file associations, as needed.
                Int64[] depArray = null;
                // Index j pairs depArray[j], expectedPaths[j] and SubFileuniqueIDs[j]. With no
                // uploaded children, fassociations stays null and AddFile receives null
                // associations.
                if (deps.Count > 0)
                {
                    fassociations = new Autodesk.Connectivity.WebServices.FileAssocParam[deps.Count];
                    depArray = (Int64[])deps.ToArray(typeof(System.Int64));
                    for (int j = 0; j < deps.Count; j++)
                    {
                        Autodesk.Connectivity.WebServices.FileAssocParam assoc = new Autodesk.Connectivity.WebServices.FileAssocParam();
                        assoc.CldFileId = depArray[j];
                        assoc.ExpectedVaultPath = expectedPaths[j].ToString();
                        assoc.RefId = SubFileuniqueIDs[j].ToString();
                        assoc.Source = "AutoCAD SSM DataFile";
                        assoc.Typ = Autodesk.Connectivity.WebServices.AssociationType.Dependency; ;
                        fassociations[j] = assoc;
                    }
                }

                Autodesk.Connectivity.WebServices.BOM bom = GetBOM();
                try
                {
                    string comment = string.Empty;
                    // Cleared first, so that if any step below throws, the caught exception leaves
                    // Upload returning null.
                    _file = null;
                    Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute localFilePath = new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(fileInfo);
                    Autodesk.Connectivity.WebServices.Folder folder = new Autodesk.Connectivity.WebServices.Folder();
                    // The folder is fetched from the server by id, replacing the empty Folder
                    // built on the line above, and is then wrapped as a framework Folder entity
                    // for FileManager.AddFile.
                    folder = clsVaultIntegration.m_conn.WebServiceManager.DocumentService.GetFolderById(folderID);
                    Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder fo = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(clsVaultIntegration.m_conn, folder);
                    _file = (Autodesk.Connectivity.WebServices.File)clsVaultIntegration.m_conn.FileManager.AddFile(fo, comment, fassociations, bom, Autodesk.Connectivity.WebServices.FileClassification.None, false, localFilePath);
                }
                catch (Exception exp)
                {
                    // Errors are swallowed here and in the outer catch, so a caller learns of a
                    // failure only from the null return.
                    exp.ToString();
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return _file;
        }

        /// <summary>
        /// Builds the BOM rooted at this item. The root gets id 0 and XRefId -1, and child
        /// components get ids by their position in compArray in depth-first order. For example, a
        /// parent with children A and B, where A has child C, gives the parent 0, A 1, C 2 and B 3.
        /// </summary>
        private Autodesk.Connectivity.WebServices.BOM GetBOM()
        {
            ArrayList compArray = new ArrayList();
            ArrayList instArray = new ArrayList();
            Autodesk.Connectivity.WebServices.BOMComp parentComp = new Autodesk.Connectivity.WebServices.BOMComp();
            Autodesk.Connectivity.WebServices.BOM bom = new Autodesk.Connectivity.WebServices.BOM();
            try
            {
                parentComp.Id = 0;
                parentComp.UniqueId = this.UniqueID;
                parentComp.XRefId = -1;
                parentComp.XRefTyp = Autodesk.Connectivity.WebServices.XRefTypeEnum.None;
                // Leaf when the item has no children, Assembly otherwise. Child components follow
                // the same rule.
                parentComp.CompTyp = _children.Count == 0 ? Autodesk.Connectivity.WebServices.ComponentTypeEnum.Leaf : Autodesk.Connectivity.WebServices.ComponentTypeEnum.Assembly;
                parentComp.BaseQty = 1.0;
                parentComp.BaseUOM = "Each";
                parentComp.BOMStruct = Autodesk.Connectivity.WebServices.BOMStructureEnum.Normal;
                parentComp.Name = System.IO.Path.GetFileName(this.FileName);
                compArray.Add(parentComp);
                // Registers the root under id 0 before any child, so instances whose parent is
                // this item resolve ParId to 0.
                _compCache.Add(this.UniqueID, parentComp.Id);
                // Components must be added before instances, because AddChildrenInst reads the ids
                // that AddChildrenComp stores in _compCache.
                this.AddChildrenComp(this, ref compArray);
                this.AddChildrenInst(this, ref instArray);
                bom.CompArray = (Autodesk.Connectivity.WebServices.BOMComp[])compArray.ToArray(typeof(Autodesk.Connectivity.WebServices.BOMComp));
                bom.InstArray = (Autodesk.Connectivity.WebServices.BOMInst[])instArray.ToArray(typeof(Autodesk.Connectivity.WebServices.BOMInst));
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return bom;
        }

        /// <summary>
        /// Looks only at direct children, not grandchildren. It appends to the caller's two lists
        /// in the same order as the returned ids, so index j matches across all three.
        /// </summary>
        private ArrayList GetDependencies(ref ArrayList expectedPaths, ref ArrayList SubFileuniqueIDs)
        {
            ArrayList vaultFileDeps = new ArrayList();
            try
            {
                for (int i = 0; i < _children.Count; i++)
                {
                    clsHierarchyItem item = (clsHierarchyItem)_children[i];
                    if (item.File != null)
                    {
                        vaultFileDeps.Add(item.File.Id);
                        expectedPaths.Add(item.TargetPath.ToString() + "/" + System.IO.Path.GetFileName(item.FileName));
                        SubFileuniqueIDs.Add(item.UniqueID);
                    }
                }
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
            return vaultFileDeps;
        }

        /// <summary>
        /// Adds one component per distinct UniqueID. A child that is already cached is skipped, so
        /// a shared file appears once in CompArray. A child without File, whose upload failed, is
        /// left out, as in GetDependencies.
        /// </summary>
        void AddChildrenComp(clsHierarchyItem parentItem, ref ArrayList compArray)
        {
            try
            {
                foreach (clsHierarchyItem child in parentItem._children)
                {
                    if (!_compCache.ContainsKey(child.UniqueID) && child.File != null)
                    {
                        Autodesk.Connectivity.WebServices.BOMComp comp = new Autodesk.Connectivity.WebServices.BOMComp();
                        // The id equals the component's index in compArray, because it is taken
                        // before the Add.
                        comp.Id = compArray.Count;
                        comp.UniqueId = child.UniqueID;
                        comp.XRefId = child.File.Id;
                        comp.XRefTyp = Autodesk.Connectivity.WebServices.XRefTypeEnum.Explicit;
                        comp.CompTyp = child._children.Count == 0 ? Autodesk.Connectivity.WebServices.ComponentTypeEnum.Leaf : Autodesk.Connectivity.WebServices.ComponentTypeEnum.Assembly;
                        comp.BaseQty = -1.0;
                        comp.BaseUOM = "";
                        comp.BOMStruct = Autodesk.Connectivity.WebServices.BOMStructureEnum.Normal;
                        comp.Name = System.IO.Path.GetFileName(child.FileName);
                        compArray.Add(comp);
                        _compCache.Add(comp.UniqueId, comp.Id);
                        // Recursion happens only for a newly added child, so each shared subtree
                        // is walked once.
                        AddChildrenComp(child, ref compArray);
                    }
                }
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }

        /// <summary>
        /// Adds one instance for every parent-child link, walking the whole tree again without the
        /// cache check. A file used under two parents therefore gets two instances pointing at the
        /// same component id. Instance ids count up from 1 in depth-first order.
        /// </summary>
        void AddChildrenInst(clsHierarchyItem parentItem, ref ArrayList instArray)
        {
            try
            {
                foreach (clsHierarchyItem child in parentItem._children)
                {
                    Autodesk.Connectivity.WebServices.BOMInst inst = new Autodesk.Connectivity.WebServices.BOMInst();
                    inst.Id = instArray.Count + 1;
                    // Both ends are looked up by UniqueID in _compCache, so AddChildrenComp must
                    // have run first.
                    inst.ParId = Convert.ToInt64(_compCache[parentItem.UniqueID]);
                    inst.CldId = Convert.ToInt64(_compCache[child.UniqueID]);
                    inst.Quant = 1;
                    inst.QuantOverde = -1.0;
                    inst.BOMStructOverde = Autodesk.Connectivity.WebServices.BOMStructureOverrideEnum.Sys_Default;
                    instArray.Add(inst);
                    AddChildrenInst(child, ref instArray);
                }
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }
    }

    /// <summary>
    /// Plain holder of four text values. Every field starts as null, and nothing in this class sets
    /// them.
    /// </summary>
    public class TreeTagItem
    {
        public string DisplayValue = null;
        public string UniqueId = null;
        public string VaultStatus = null;
        public string ErrorMessages = null;
    }
}
