using System.Data;

namespace AutoCADAutomation
{
    /// <summary>
    /// Holds the DataTables that copy and paste move between grids, one table per property group.
    /// Form1 reassigns every field to a new empty table when a set is closed.
    /// </summary>
    public class clsCopyAndPasteProperties
    {
         public DataTable dtSheetSetProp = new DataTable();
         public DataTable dtProjectControl = new DataTable();
         public DataTable dtSheetCustom = new DataTable();
         public DataTable dtSheetCreation = new DataTable();
         public DataTable dtSheetSetCustom = new DataTable();
         public DataTable dtSheetProperties = new DataTable();
         public DataTable dtSheetCustomProperties = new DataTable();
    }
}
