// Stand-in for the PDM (Vault) server's client library Autodesk.Connectivity.WebServices:
// the data classes and enums the server sends and receives. Only the members the program uses.

namespace Autodesk.Connectivity.WebServices
{
    public enum FileAssociationTypeEnum
    {
        None,
        All
    }

    public enum CheckoutFileOptions
    {
        Master
    }

    public enum AssociationType
    {
        Dependency
    }

    public enum FileClassification
    {
        None
    }

    public enum ComponentTypeEnum
    {
        Leaf,
        Assembly
    }

    public enum BOMStructureEnum
    {
        Normal
    }

    public enum BOMStructureOverrideEnum
    {
        Sys_Default
    }

    public enum XRefTypeEnum
    {
        None,
        Explicit
    }

    /// <summary>
    /// One version of a file in the vault. Id names this version, MasterId the file across all its
    /// versions. CheckedOut and MaxCkInVerNum describe the file as it stood when the server answered.
    /// </summary>
    public class File
    {
        public long Id { get; set; }
        public long MasterId { get; set; }
        public string Name { get; set; }
        public int VerNum { get; set; }
        public int MaxCkInVerNum { get; set; }
        public bool CheckedOut { get; set; }
        public string Comm { get; set; }
        public FileClassification FileClass { get; set; }
    }

    /// <summary>
    /// A vault folder. FullName is the vault path, "$" for the root and "$/A/B" below it.
    /// </summary>
    public class Folder
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
    }

    /// <summary>
    /// Bill of materials kept with a file version: component 0 is the file itself.
    /// </summary>
    public class BOM
    {
        public BOMComp[] CompArray { get; set; }
        public BOMInst[] InstArray { get; set; }
    }

    public class BOMComp
    {
        public long Id { get; set; }
        public string UniqueId { get; set; }
        public string Name { get; set; }
        public long XRefId { get; set; }
        public XRefTypeEnum XRefTyp { get; set; }
        public ComponentTypeEnum CompTyp { get; set; }
        public double BaseQty { get; set; }
        public string BaseUOM { get; set; }
        public BOMStructureEnum BOMStruct { get; set; }
    }

    public class BOMInst
    {
        public long Id { get; set; }
        public long ParId { get; set; }
        public long CldId { get; set; }
        public double Quant { get; set; }
        public double QuantOverde { get; set; }
        public BOMStructureOverrideEnum BOMStructOverde { get; set; }
    }

    /// <summary>
    /// A link from a parent file version to a child file, as given when the parent was added or
    /// checked in.
    /// </summary>
    public class FileAssocParam
    {
        public long CldFileId { get; set; }
        public string RefId { get; set; }
        public string Source { get; set; }
        public AssociationType Typ { get; set; }
        public string ExpectedVaultPath { get; set; }
    }

    /// <summary>
    /// A stored link as the server reports it, with the child file.
    /// </summary>
    public class FileAssoc
    {
        public File CldFile { get; set; }
        public string RefId { get; set; }
        public string Source { get; set; }
        public AssociationType Typ { get; set; }
        public string ExpectedVaultPath { get; set; }
    }

    /// <summary>
    /// The links of one requested file.
    /// </summary>
    public class FileAssocArray
    {
        public FileAssoc[] FileAssocs { get; set; }
    }

    /// <summary>
    /// The download ticket a check-out hands back. The program never reads it; downloads go
    /// through the file manager.
    /// </summary>
    public class ByteArray
    {
    }
}
