// Stand-in for the Xceed Grid library: the grid elements (rows, cells, columns and the look-only
// parts). Values and read-only state live here; the GridControl shows them in its hosted view and
// keeps a bound data source in step.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Grid.Reporting;
using Xceed.Grid.Viewers;

namespace Xceed.Grid
{
    [Flags]
    public enum GridScrollBars
    {
        Horizontal = 1,
        Vertical = 2,
        Both = Horizontal | Vertical,
        ForcedHorizontal = 4
    }

    public enum CellEditorDisplayConditions
    {
        CheckedFocusedCell
    }

    public enum AutoHeightMode
    {
        CellsExcludingMerged
    }

    public enum HorizontalAlignment
    {
        Center
    }

    public enum VerticalAlignment
    {
        Center,
        Bottom
    }

    public abstract class GridElement
    {
        private bool visible = true;

        internal GridElement()
        {
        }

        public virtual bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
    }

    public abstract class Row : GridElement
    {
        internal GridControl Grid;

        internal Row()
        {
        }

        public bool IsSelected
        {
            get { return Grid != null && Grid.IsRowSelected(this); }
            set
            {
                if (Grid != null)
                    Grid.SetRowSelected(this, value);
            }
        }
    }

    public abstract class CellRow : Row
    {
        private bool beginEditCalled;

        internal CellRow()
        {
        }

        public CellList Cells { get; } = new CellList();

        public event EventHandler CellValueChanged;

        /// <summary>
        /// True between BeginEdit and EndEdit, and while one of the row's cells is open in an
        /// editor on screen.
        /// </summary>
        public bool IsBeingEdited
        {
            get { return beginEditCalled || (Grid != null && Grid.IsEditingRow(this)); }
        }

        public void BeginEdit()
        {
            beginEditCalled = true;
        }

        /// <summary>
        /// Commits the value being typed in an editor on screen into the row's cell, then ends
        /// the edit.
        /// </summary>
        public void EndEdit()
        {
            if (Grid != null)
                Grid.CommitEditOnRow(this);
            beginEditCalled = false;
        }

        internal virtual void RaiseCellValueChanged()
        {
            CellValueChanged?.Invoke(this, EventArgs.Empty);
        }

        // Lets a data row raise the handlers subscribed on its template with itself as sender.
        internal void InvokeCellValueChangedHandlers(object sender)
        {
            CellValueChanged?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class DataRow : CellRow, ISupportInitialize
    {
        private bool? readOnly;
        private bool? canBeSelected;
        private RowReportStyle reportStyle;

        // The template this row was made from. Handlers on the template's CellValueChanged and
        // RowSelector.Click are raised for this row too, as long as they stay subscribed there.
        internal DataRow Template;

        // The source row when the grid is bound to a DataTable or DataView.
        internal System.Data.DataRow SourceRow;

        public DataRow()
        {
            RowSelector = new RowSelector(this);
        }

        public int Index
        {
            get { return Grid == null ? -1 : Grid.DataRows.Items.IndexOf(this); }
        }

        public RowReportStyle ReportStyle
        {
            get { return reportStyle ?? (reportStyle = new RowReportStyle()); }
        }

        public void ResetReportStyle()
        {
            reportStyle = null;
        }

        public bool CanBeSelected
        {
            get
            {
                if (canBeSelected.HasValue)
                    return canBeSelected.Value;
                return Template == null || Template.CanBeSelected;
            }
            set { canBeSelected = value; }
        }

        public RowSelector RowSelector { get; }

        public bool ReadOnly
        {
            get
            {
                if (readOnly.HasValue)
                    return readOnly.Value;
                return Template != null && Template.ReadOnly;
            }
            set
            {
                readOnly = value;
                Grid?.InvalidateView();
            }
        }

        public bool AllowCellNavigation { get; set; } = true;

        internal override void RaiseCellValueChanged()
        {
            base.RaiseCellValueChanged();
            if (Template != null && Template != this)
                Template.InvokeCellValueChangedHandlers(this);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class ColumnManagerRow : Row, ISupportInitialize
    {
        private RowReportStyle reportStyle;

        public ColumnManagerRow()
        {
        }

        public RowReportStyle ReportStyle
        {
            get { return reportStyle ?? (reportStyle = new RowReportStyle()); }
        }

        public void ResetReportStyle()
        {
            reportStyle = null;
        }

        public AutoHeightMode AutoHeightMode { get; set; } = AutoHeightMode.CellsExcludingMerged;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class GroupByRow : Row
    {
        public GroupByRow()
        {
        }
    }

    /// <summary>
    /// A group of rows. The stand-in grid does not group rows, so its group lists stay empty.
    /// </summary>
    public class Group
    {
        private GroupReportStyle reportStyle;

        internal Group()
        {
        }

        public GroupMargin SideMargin { get; } = new GroupMargin();

        public GroupReportStyle ReportStyle
        {
            get { return reportStyle ?? (reportStyle = new GroupReportStyle()); }
        }

        public void ResetReportStyle()
        {
            reportStyle = null;
        }
    }

    public class GroupMargin
    {
        internal GroupMargin()
        {
        }

        public int Width { get; internal set; } = 16;
    }

    public class RowSelector
    {
        private readonly DataRow row;

        internal RowSelector(DataRow row)
        {
            this.row = row;
        }

        public event EventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            if (row.Template != null && row.Template != row)
                row.Template.RowSelector.Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RowSelectorPane
    {
        private readonly GridControl grid;

        internal RowSelectorPane(GridControl grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// The width of the row selectors on the left of the rows.
        /// </summary>
        public int Width
        {
            get { return grid.RowSelectorWidth; }
        }
    }

    public class FixedColumnSplitter
    {
        private readonly GridControl grid;
        private bool visible;

        internal FixedColumnSplitter(GridControl grid)
        {
            this.grid = grid;
        }

        internal const int Thickness = 3;

        /// <summary>
        /// When visible, the first column is fixed and a splitter line is drawn after it.
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                grid.RebuildViewColumns();
            }
        }

        public int Width
        {
            get { return visible ? Thickness : 0; }
        }

        public bool AllowDrop { get; set; }

        public bool AllowRepositioning { get; set; }
    }

    public class DetailGrid
    {
        private StyleSheet styleSheet;

        internal DetailGrid()
        {
        }

        public void ApplyStyleSheet(StyleSheet styleSheet)
        {
            this.styleSheet = styleSheet;
        }
    }

    public class Cell
    {
        private object value;
        private bool? readOnly;
        private CellEditorManager cellEditorManager;
        private Color backColor = Color.Empty;

        internal Cell()
        {
        }

        internal Cell(CellRow parentRow, Column parentColumn)
        {
            ParentRow = parentRow;
            ParentColumn = parentColumn;
        }

        public CellRow ParentRow { get; }

        internal Column ParentColumn { get; }

        public string FieldName
        {
            get { return ParentColumn == null ? null : ParentColumn.FieldName; }
        }

        /// <summary>
        /// The cell's value. In a bound grid it is read from and written to the source row.
        /// Setting a different value raises CellValueChanged on the row.
        /// </summary>
        public object Value
        {
            get
            {
                DataColumn source = BoundSourceColumn;
                if (source != null)
                    return SourceRow[source];
                return value;
            }
            set
            {
                object newValue = ParentColumn == null ? value : ParentColumn.Coerce(value);
                object oldValue = Value;
                if (SameValue(oldValue, newValue))
                    return;

                DataColumn source = BoundSourceColumn;
                if (source != null)
                    SourceRow[source] = newValue ?? DBNull.Value;
                else
                    this.value = newValue;

                if (ParentRow.Grid != null)
                    ParentRow.Grid.OnCellValueSet(this);
                ParentRow.RaiseCellValueChanged();
            }
        }

        /// <summary>
        /// Set explicitly, or else read-only when its row, its column or the grid is.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                if (readOnly.HasValue)
                    return readOnly.Value;
                DataRow dataRow = ParentRow as DataRow;
                if (dataRow != null && dataRow.ReadOnly)
                    return true;
                if (ParentColumn != null && ParentColumn.ReadOnly)
                    return true;
                return ParentRow != null && ParentRow.Grid != null && ParentRow.Grid.ReadOnly;
            }
            set
            {
                readOnly = value;
                ParentRow?.Grid?.InvalidateView();
            }
        }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                ParentRow?.Grid?.InvalidateView();
            }
        }

        /// <summary>
        /// The editor used when the cell is edited: the one set on the cell, or else its column's.
        /// </summary>
        public CellEditorManager CellEditorManager
        {
            get
            {
                if (cellEditorManager != null)
                    return cellEditorManager;
                return ParentColumn == null ? null : ParentColumn.CellEditorManager;
            }
            set { cellEditorManager = value; }
        }

        public CellViewerManager CellViewerManager { get; set; }

        public bool CanBeCurrent { get; set; } = true;

        /// <summary>
        /// Makes the cell current and opens its editor.
        /// </summary>
        public void EnterEdit()
        {
            GridControl grid = ParentRow == null ? null : ParentRow.Grid;
            if (grid != null)
                grid.EnterEdit(this);
        }

        private System.Data.DataRow SourceRow
        {
            get
            {
                DataRow dataRow = ParentRow as DataRow;
                return dataRow == null ? null : dataRow.SourceRow;
            }
        }

        // The source column when the value is read from a live source row.
        internal DataColumn BoundSourceColumn
        {
            get
            {
                DataBoundColumn column = ParentColumn as DataBoundColumn;
                System.Data.DataRow sourceRow = SourceRow;
                if (column == null || column.SourceColumn == null || sourceRow == null)
                    return null;
                if (sourceRow.RowState == DataRowState.Deleted || sourceRow.RowState == DataRowState.Detached)
                    return null;
                if (sourceRow.Table != column.SourceColumn.Table)
                    return null;
                return column.SourceColumn;
            }
        }

        private static bool SameValue(object a, object b)
        {
            bool aEmpty = a == null || a is DBNull;
            bool bEmpty = b == null || b is DBNull;
            if (aEmpty || bEmpty)
                return aEmpty && bEmpty;
            return a.Equals(b);
        }
    }

    public class ColumnManagerCell : Cell
    {
        public ColumnManagerCell()
        {
        }
    }

    public class Column : GridElement
    {
        private int width = 100;
        private int minWidth = 5;
        private bool readOnly;
        private CellEditorManager cellEditorManager;
        private Color backColor = Color.Empty;
        private string title;
        private int pendingVisibleIndex = -1;

        internal GridControl Grid;

        public Column(string fieldName, Type dataType)
        {
            FieldName = fieldName;
            DataType = dataType ?? typeof(object);
        }

        internal string FieldName { get; }

        internal Type DataType { get; }

        public string Title
        {
            get { return string.IsNullOrEmpty(title) ? FieldName : title; }
            set
            {
                title = value;
                Grid?.RebuildViewColumns();
            }
        }

        public override bool Visible
        {
            get { return base.Visible; }
            set
            {
                if (base.Visible == value)
                    return;
                base.Visible = value;
                Grid?.RebuildViewColumns();
            }
        }

        /// <summary>
        /// Width in pixels, never below MinWidth. A change raises WidthChanged.
        /// </summary>
        public int Width
        {
            get { return width; }
            set
            {
                int newWidth = Math.Max(value, minWidth);
                if (newWidth == width)
                    return;
                width = newWidth;
                Grid?.OnColumnWidthSet(this);
                WidthChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        // Width taken from the screen after the user dragged the column border.
        internal void SetWidthFromView(int newWidth)
        {
            if (newWidth == width)
                return;
            width = newWidth;
            WidthChanged?.Invoke(this, EventArgs.Empty);
        }

        public int MinWidth
        {
            get { return minWidth; }
            set
            {
                minWidth = Math.Max(0, value);
                Grid?.RebuildViewColumns();
                if (width < minWidth)
                    Width = minWidth;
            }
        }

        /// <summary>
        /// Position in the grid's display order (hidden columns keep theirs).
        /// </summary>
        public int VisibleIndex
        {
            get
            {
                if (Grid == null)
                    return pendingVisibleIndex;
                return Grid.Columns.DisplayOrder.IndexOf(this);
            }
            set
            {
                if (Grid == null)
                    pendingVisibleIndex = value;
                else
                    Grid.MoveColumn(this, value);
            }
        }

        internal int PendingVisibleIndex
        {
            get { return pendingVisibleIndex; }
        }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                Grid?.RebuildViewColumns();
            }
        }

        public event EventHandler WidthChanged;

        public bool CanBeSorted { get; set; } = true;

        public virtual bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                Grid?.InvalidateView();
            }
        }

        /// <summary>
        /// The column's editor; a check box for Boolean columns and a text box for others unless
        /// one is set.
        /// </summary>
        public CellEditorManager CellEditorManager
        {
            get
            {
                if (cellEditorManager == null)
                {
                    if (DataType == typeof(bool))
                        cellEditorManager = new CheckBoxEditor();
                    else
                        cellEditorManager = new TextEditor();
                }
                return cellEditorManager;
            }
            set
            {
                cellEditorManager = value;
                Grid?.RebuildViewColumns();
            }
        }

        internal bool ShowsCheckBox
        {
            get { return CellEditorManager is CheckBoxEditor; }
        }

        // Converts a value to the column's data type where it can; other values are kept as given.
        internal object Coerce(object value)
        {
            if (value == null || value is DBNull || DataType == typeof(object) || DataType.IsInstanceOfType(value))
                return value;
            try
            {
                return Convert.ChangeType(value, DataType, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return value;
            }
        }
    }

    /// <summary>
    /// A column made for a field of the grid's data source.
    /// </summary>
    public class DataBoundColumn : Column
    {
        internal DataBoundColumn(DataColumn sourceColumn)
            : base(sourceColumn.ColumnName, sourceColumn.DataType)
        {
            SourceColumn = sourceColumn;
            if (!string.IsNullOrEmpty(sourceColumn.Caption))
                Title = sourceColumn.Caption;
        }

        internal DataColumn SourceColumn { get; }

        public GridControl GridControl
        {
            get { return Grid; }
        }

        /// <summary>
        /// Also read-only while the source column is.
        /// </summary>
        public override bool ReadOnly
        {
            get { return base.ReadOnly || SourceColumn.ReadOnly; }
            set { base.ReadOnly = value; }
        }
    }
}
