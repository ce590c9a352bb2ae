// Stand-in for the Xceed Grid library: the list classes of Xceed.Utils.Collections and
// Xceed.Grid.Collections. Every list keeps its items in the ListBase store; the grid fills and
// empties the read-only lists itself.
using System;
using System.Collections;
using System.Collections.Generic;
using Xceed.Utils.Collections;

namespace Xceed.Utils.Collections
{
    public abstract class ListBase : IEnumerable
    {
        internal readonly List<object> Items = new List<object>();

        public int Count
        {
            get { return Items.Count; }
        }

        // Enumerates a copy, so a loop body may change the grid (for example a cell write that
        // moves a bound row) without breaking the loop.
        public IEnumerator GetEnumerator()
        {
            return Items.ToArray().GetEnumerator();
        }
    }
}

namespace Xceed.Grid.Collections
{
    public class DataRowList : ListBase
    {
        internal DataRowList()
        {
        }

        public DataRow this[int index]
        {
            get { return (DataRow)Items[index]; }
        }
    }

    /// <summary>
    /// The data rows of a grid. Clear and AddNew go through the grid so the screen and a bound
    /// data source follow.
    /// </summary>
    public class ReadOnlyDataRowList : DataRowList
    {
        private readonly GridControl grid;

        internal ReadOnlyDataRowList(GridControl grid)
        {
            this.grid = grid;
        }

        public void Clear()
        {
            grid.ClearDataRows();
        }

        public DataRow AddNew()
        {
            return grid.AddNewDataRow();
        }
    }

    public class ReadOnlyRowList : ListBase
    {
        private readonly GridControl grid;

        internal ReadOnlyRowList(GridControl grid)
        {
            this.grid = grid;
        }

        public void Clear()
        {
            grid.ClearSelection();
        }
    }

    public class RowList : ListBase
    {
        private readonly GridControl grid;

        internal RowList(GridControl grid)
        {
            this.grid = grid;
        }

        public void Add(Row row)
        {
            Items.Add(row);
            grid.OnFixedRowsChanged();
        }
    }

    public class CellList : ListBase
    {
        internal CellList()
        {
        }

        public Cell this[int index]
        {
            get { return (Cell)Items[index]; }
        }

        /// <summary>
        /// The cell of the column with this field name; unknown names throw, as an index out of
        /// range does.
        /// </summary>
        public Cell this[string fieldName]
        {
            get
            {
                foreach (Cell cell in Items)
                {
                    if (string.Equals(cell.FieldName, fieldName, StringComparison.Ordinal))
                        return cell;
                }
                foreach (Cell cell in Items)
                {
                    if (string.Equals(cell.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                        return cell;
                }
                throw new ArgumentException("No column has the field name '" + fieldName + "'.", "fieldName");
            }
        }
    }

    public class ColumnList : ListBase
    {
        private readonly GridControl grid;

        // Display order of all columns, hidden ones included; VisibleIndex is a position in it.
        internal readonly List<Column> DisplayOrder = new List<Column>();

        internal ColumnList(GridControl grid)
        {
            this.grid = grid;
        }

        public Column this[int index]
        {
            get { return (Column)Items[index]; }
        }

        internal Column this[string fieldName]
        {
            get
            {
                foreach (Column column in Items)
                {
                    if (string.Equals(column.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                        return column;
                }
                return null;
            }
        }

        public void Add(Column column)
        {
            if (column == null)
                throw new ArgumentNullException("column");
            if (Items.Contains(column))
                return;
            if (this[column.FieldName] != null)
                throw new ArgumentException("A column with the field name '" + column.FieldName + "' is already in the grid.", "column");
            grid.AddColumn(column);
        }

        public void Clear()
        {
            grid.ClearColumns();
        }

        public Column GetColumnAtVisibleIndex(int visibleIndex)
        {
            if (visibleIndex < 0 || visibleIndex >= DisplayOrder.Count)
                return null;
            return DisplayOrder[visibleIndex];
        }
    }

    public class GroupList : ListBase
    {
        internal GroupList()
        {
        }
    }

    public class ReadOnlyGroupList : ListBase
    {
        internal ReadOnlyGroupList()
        {
        }
    }

    public class VisualGridElementStyleList : ListBase
    {
        private readonly Action changed;

        internal VisualGridElementStyleList(Action changed)
        {
            this.changed = changed;
        }

        public VisualGridElementStyle this[int index]
        {
            get { return (VisualGridElementStyle)Items[index]; }
        }

        public void Add(VisualGridElementStyle style)
        {
            Items.Add(style);
            changed?.Invoke();
        }
    }
}
