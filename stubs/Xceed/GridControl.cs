// Stand-in for the Xceed Grid library: GridControl. The rows, cells and columns are kept in the
// grid's own lists (the values in the cells, or in the bound DataTable/DataView); a DataGridView
// in virtual mode shows them on screen and hands the user's edits, current cell, selection and
// column widths back to those lists, which raise the grid's events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Xceed.Editors;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Grid.Reporting;

namespace Xceed.Grid
{
    public class GridControl : Control, ISupportInitialize
    {
        private const int SelectorWidth = 20;
        // The height of the data rows and the column header row, as in the grid this stands in
        // for; the program sizes its groups for it.
        private const int RowHeight = 16;

        private readonly GridView view;
        private int initCount;
        private bool viewDirty;
        // Above zero while the grid itself changes the view, so the view's events are not read
        // back as user actions.
        private int viewSync;
        private bool pushingFromView;

        private object dataSource;
        private DataView boundView;
        private DataRow dataRowTemplate;
        private Row currentRow;
        private Column currentColumn;
        private bool readOnly;
        private GridReportStyle reportStyle;
        private SelectionMode selectionMode = SelectionMode.One;
        private GridScrollBars scrollBars = GridScrollBars.Both;

        // The editor control shown over a cell, when the cell's editor has one.
        private Control hostedControl;
        private Cell hostedCell;
        private CellEditorManager hostedManager;
        // A cell whose editor opens once the view has handled the key or click, and the letters
        // typed meanwhile.
        private Cell openingCell;
        private string typedText;

        public GridControl()
        {
            DataRows = new ReadOnlyDataRowList(this);
            Columns = new ColumnList(this);
            SelectedRows = new ReadOnlyRowList(this);
            FixedHeaderRows = new RowList(this);
            Groups = new ReadOnlyGroupList();
            GroupTemplates = new GroupList();
            DataRowTemplateStyles = new VisualGridElementStyleList(InvalidateView);
            FixedColumnSplitter = new FixedColumnSplitter(this);
            RowSelectorPane = new RowSelectorPane(this);
            SelectionVisualStyle = new VisualGridElementStyle();
            SelectionVisualStyle.BackColor = SystemColors.Highlight;
            SelectionVisualStyle.ForeColor = SystemColors.HighlightText;
            ReportSettings = new ReportSettings();
            dataRowTemplate = new DataRow();

            view = new GridView(this);
            view.Dock = DockStyle.Fill;
            view.VirtualMode = true;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.AllowUserToResizeRows = false;
            view.AllowUserToOrderColumns = false;
            view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            view.MultiSelect = false;
            view.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            view.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            view.RowHeadersWidth = SelectorWidth;
            view.RowTemplate.Height = RowHeight;
            view.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            view.ColumnHeadersHeight = RowHeight;
            view.ColumnHeadersVisible = false;
            view.BackgroundColor = SystemColors.Window;
            view.BorderStyle = BorderStyle.FixedSingle;
            view.EnableHeadersVisualStyles = false;
            // An own binding context keeps the view from rebinding (and moving its current cell)
            // when a form's binding context is made later.
            view.BindingContext = new BindingContext();

            view.CellValueNeeded += View_CellValueNeeded;
            view.CellValuePushed += View_CellValuePushed;
            view.CellFormatting += View_CellFormatting;
            view.CellPainting += View_CellPainting;
            view.CellBeginEdit += View_CellBeginEdit;
            view.KeyPress += View_KeyPress;
            view.CurrentCellDirtyStateChanged += View_CurrentCellDirtyStateChanged;
            view.CurrentCellChanged += View_CurrentCellChanged;
            view.SelectionChanged += View_SelectionChanged;
            view.ColumnWidthChanged += View_ColumnWidthChanged;
            view.CellClick += View_CellClick;
            view.CellDoubleClick += View_CellDoubleClick;
            view.RowHeaderMouseClick += View_RowHeaderMouseClick;
            view.DataError += View_DataError;
            view.Scroll += View_Scroll;
            view.Enter += View_FocusChanged;
            view.Leave += View_FocusChanged;
            Controls.Add(view);
        }

        #region Events

        public event EventHandler CurrentCellChanged;

        public event EventHandler CurrentRowChanged;

        public event EventHandler CurrentColumnChanged;

        public event EventHandler SelectedRowsChanged;

        #endregion

        #region Lists and parts

        public ReadOnlyDataRowList DataRows { get; }

        public ColumnList Columns { get; }

        public ReadOnlyRowList SelectedRows { get; }

        public RowList FixedHeaderRows { get; }

        public ReadOnlyGroupList Groups { get; }

        public GroupList GroupTemplates { get; }

        public VisualGridElementStyleList DataRowTemplateStyles { get; }

        public FixedColumnSplitter FixedColumnSplitter { get; }

        public RowSelectorPane RowSelectorPane { get; }

        public VisualGridElementStyle SelectionVisualStyle { get; }

        public ReportSettings ReportSettings { get; }

        public GridReportStyle ReportStyle
        {
            get { return reportStyle ?? (reportStyle = new GridReportStyle()); }
        }

        public void ResetReportStyle()
        {
            reportStyle = null;
        }

        /// <summary>
        /// Shows a print preview of the visible columns and rows.
        /// </summary>
        public void PrintPreview()
        {
            new Report(this).PrintPreview(new System.Drawing.Printing.PrinterSettings());
        }

        #endregion

        #region Settings

        /// <summary>
        /// The row that new data rows are made from. Handlers on its events are raised for those
        /// rows too.
        /// </summary>
        public DataRow DataRowTemplate
        {
            get { return dataRowTemplate; }
            set
            {
                DataRow oldTemplate = dataRowTemplate;
                dataRowTemplate = value ?? new DataRow();
                foreach (DataRow row in DataRows.Items)
                {
                    if (row.Template == oldTemplate)
                        row.Template = dataRowTemplate;
                }
                InvalidateView();
            }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                InvalidateView();
            }
        }

        public bool SingleClickEdit { get; set; }

        public CellEditorDisplayConditions CellEditorDisplayConditions { get; set; }

        public bool HideSelection { get; set; } = true;

        public bool ShowFocusRectangle { get; set; }

        public bool ShowUnlinkedColumns { get; set; } = true;

        public SelectionMode SelectionMode
        {
            get { return selectionMode; }
            set
            {
                selectionMode = value;
                view.MultiSelect = value == SelectionMode.MultiSimple || value == SelectionMode.MultiExtended;
            }
        }

        public GridScrollBars ScrollBars
        {
            get { return scrollBars; }
            set
            {
                scrollBars = value;
                bool horizontal = (value & (GridScrollBars.Horizontal | GridScrollBars.ForcedHorizontal)) != 0;
                bool vertical = (value & GridScrollBars.Vertical) != 0;
                if (horizontal && vertical)
                    view.ScrollBars = System.Windows.Forms.ScrollBars.Both;
                else if (horizontal)
                    view.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
                else if (vertical)
                    view.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                else
                    view.ScrollBars = System.Windows.Forms.ScrollBars.None;
            }
        }

        public BorderStyle BorderStyle
        {
            get { return view.BorderStyle; }
            set { view.BorderStyle = value; }
        }

        public Color SelectionBackColor
        {
            get { return SelectionVisualStyle.BackColor; }
            set
            {
                SelectionVisualStyle.BackColor = value;
                InvalidateView();
            }
        }

        public Color SelectionForeColor
        {
            get { return SelectionVisualStyle.ForeColor; }
            set
            {
                SelectionVisualStyle.ForeColor = value;
                InvalidateView();
            }
        }

        public Color InactiveSelectionBackColor { get; set; } = Color.Empty;

        public Color InactiveSelectionForeColor { get; set; } = Color.Empty;

        /// <summary>
        /// Copies the style sheet's colours and fonts onto the grid.
        /// </summary>
        public void ApplyStyleSheet(StyleSheet styleSheet)
        {
            if (styleSheet == null)
                throw new ArgumentNullException("styleSheet");

            VisualGridElementStyle grid = styleSheet.Grid;
            if (!grid.BackColor.IsEmpty)
                BackColor = grid.BackColor;
            if (!grid.ForeColor.IsEmpty)
                ForeColor = grid.ForeColor;
            if (grid.Font != null)
                Font = grid.Font;
            BorderStyle = grid.BorderStyle;
            if (!grid.SelectionBackColor.IsEmpty)
                SelectionBackColor = grid.SelectionBackColor;
            if (!grid.SelectionForeColor.IsEmpty)
                SelectionForeColor = grid.SelectionForeColor;
            InactiveSelectionBackColor = grid.InactiveSelectionBackColor;
            InactiveSelectionForeColor = grid.InactiveSelectionForeColor;
            if (!grid.GridLineColor.IsEmpty)
                view.GridColor = grid.GridLineColor;

            VisualGridElementStyle header = styleSheet.ColumnManagerRow;
            if (!header.BackColor.IsEmpty)
                view.ColumnHeadersDefaultCellStyle.BackColor = header.BackColor;
            if (!header.ForeColor.IsEmpty)
                view.ColumnHeadersDefaultCellStyle.ForeColor = header.ForeColor;
            if (header.Font != null)
                view.ColumnHeadersDefaultCellStyle.Font = header.Font;
            if (!styleSheet.RowSelectorPane.BackColor.IsEmpty)
                view.RowHeadersDefaultCellStyle.BackColor = styleSheet.RowSelectorPane.BackColor;

            DataRowTemplateStyles.Items.Clear();
            foreach (VisualGridElementStyle style in styleSheet.DataRows)
                DataRowTemplateStyles.Items.Add(style);
            InvalidateView();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            view.BackgroundColor = BackColor;
            view.DefaultCellStyle.BackColor = BackColor;
            base.OnBackColorChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            view.DefaultCellStyle.ForeColor = ForeColor;
            base.OnForeColorChanged(e);
        }

        public override void Refresh()
        {
            InvalidateView();
            base.Refresh();
        }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0)
                initCount--;
            if (initCount == 0 && viewDirty)
                RebuildViewColumns();
        }

        internal int RowSelectorWidth
        {
            get { return view.RowHeadersVisible ? view.RowHeadersWidth : 0; }
        }

        internal void OnFixedRowsChanged()
        {
            bool hasHeader = false;
            foreach (Row row in FixedHeaderRows.Items)
            {
                if (row is ColumnManagerRow)
                    hasHeader = true;
                row.Grid = this;
            }
            view.ColumnHeadersVisible = hasHeader;
        }

        // The column header row of the grid, if it has one (the report repeats it).
        internal ColumnManagerRow ColumnManagerRow
        {
            get
            {
                foreach (Row row in FixedHeaderRows.Items)
                {
                    if (row is ColumnManagerRow)
                        return (ColumnManagerRow)row;
                }
                return null;
            }
        }

        #endregion

        #region Data source

        /// <summary>
        /// A DataTable or DataView. Its columns become DataBoundColumns and its rows data rows;
        /// cell values are read from and written to the source rows, and changes to the source
        /// show in the grid. Null removes the bound columns and the rows.
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (value != null && !(value is DataTable) && !(value is DataView))
                    throw new ArgumentException("The data source must be a DataTable or a DataView.", "value");

                if (boundView != null)
                    boundView.ListChanged -= BoundView_ListChanged;
                CloseHostedEditor(true);
                RemoveRows(new List<object>(DataRows.Items));
                List<Column> boundColumns = new List<Column>();
                foreach (Column column in Columns.Items)
                {
                    if (column is DataBoundColumn)
                        boundColumns.Add(column);
                }
                foreach (Column column in boundColumns)
                    RemoveColumnCore(column);

                dataSource = value;
                boundView = value is DataTable ? ((DataTable)value).DefaultView : (DataView)value;

                if (boundView != null)
                {
                    AddMissingBoundColumns();
                    ReconcileRows();
                    boundView.ListChanged += BoundView_ListChanged;
                }
                RebuildViewColumns();
            }
        }

        private void AddMissingBoundColumns()
        {
            foreach (DataColumn sourceColumn in boundView.Table.Columns)
            {
                if (Columns[sourceColumn.ColumnName] == null)
                    AddColumnCore(new DataBoundColumn(sourceColumn));
            }
        }

        private void BoundView_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemChanged:
                    // Values are read from the source rows, so showing them again is enough.
                    InvalidateView();
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    List<Column> gone = new List<Column>();
                    foreach (Column column in Columns.Items)
                    {
                        DataBoundColumn bound = column as DataBoundColumn;
                        if (bound != null && !boundView.Table.Columns.Contains(bound.SourceColumn.ColumnName))
                            gone.Add(column);
                    }
                    foreach (Column column in gone)
                        RemoveColumnCore(column);
                    AddMissingBoundColumns();
                    RebuildViewColumns();
                    break;
                case ListChangedType.ItemAdded:
                    // Only the added source row gets a data row; rows taken out of the grid with
                    // DataRows.Clear stay out (AddNew has already made the row of its own record).
                    System.Data.DataRow added = boundView[e.NewIndex].Row;
                    foreach (DataRow row in DataRows.Items)
                    {
                        if (row.SourceRow == added)
                            return;
                    }
                    DataRow addedRow = CreateRow();
                    addedRow.SourceRow = added;
                    DataRows.Items.Add(addedRow);
                    SyncViewRows();
                    break;
                default:
                    ReconcileRows();
                    break;
            }
        }

        // Makes the data rows follow the rows of the bound view, keeping the row objects (and
        // their cell settings) of source rows that are still there.
        private void ReconcileRows()
        {
            Dictionary<System.Data.DataRow, DataRow> existing = new Dictionary<System.Data.DataRow, DataRow>();
            List<object> dropped = new List<object>();
            foreach (DataRow row in DataRows.Items)
            {
                if (row.SourceRow != null && !existing.ContainsKey(row.SourceRow))
                    existing.Add(row.SourceRow, row);
                else
                    dropped.Add(row);
            }

            List<object> rows = new List<object>();
            foreach (DataRowView rowView in boundView)
            {
                DataRow row;
                if (existing.TryGetValue(rowView.Row, out row))
                {
                    existing.Remove(rowView.Row);
                }
                else
                {
                    row = CreateRow();
                    row.SourceRow = rowView.Row;
                }
                rows.Add(row);
            }
            dropped.AddRange(existing.Values);

            DataRows.Items.Clear();
            DataRows.Items.AddRange(rows);
            ForgetRows(dropped);
            SyncViewRows();
        }

        #endregion

        #region Rows

        private DataRow CreateRow()
        {
            DataRow row = new DataRow();
            row.Grid = this;
            row.Template = dataRowTemplate;
            foreach (Column column in Columns.Items)
                row.Cells.Items.Add(new Cell(row, column));
            return row;
        }

        /// <summary>
        /// Adds a data row made from the template; in a bound grid a new source row is added to
        /// the source table as well.
        /// </summary>
        internal DataRow AddNewDataRow()
        {
            CommitEditOnView();
            DataRow row = CreateRow();
            row.BeginEdit();
            DataRows.Items.Add(row);
            if (boundView != null)
            {
                System.Data.DataRow sourceRow = boundView.Table.NewRow();
                row.SourceRow = sourceRow;
                boundView.Table.Rows.Add(sourceRow);
            }
            SyncViewRows();
            return row;
        }

        /// <summary>
        /// Removes all data rows from the grid; in a bound grid their source rows are removed
        /// from the source table as well (as a data row's removal does), so rows added after the
        /// clear are the only ones shown.
        /// </summary>
        internal void ClearDataRows()
        {
            CloseHostedEditor(false);
            List<object> rows = new List<object>(DataRows.Items);
            RemoveRows(rows);
            if (boundView == null)
                return;
            boundView.ListChanged -= BoundView_ListChanged;
            foreach (DataRow row in rows)
            {
                if (row.SourceRow != null && row.SourceRow.RowState != DataRowState.Detached)
                    row.SourceRow.Table.Rows.Remove(row.SourceRow);
            }
            boundView.ListChanged += BoundView_ListChanged;
        }

        private void RemoveRows(List<object> rows)
        {
            foreach (object row in rows)
                DataRows.Items.Remove(row);
            ForgetRows(rows);
            SyncViewRows();
        }

        // Detaches removed rows and takes them out of the selection and the current row.
        private void ForgetRows(List<object> rows)
        {
            if (rows.Count == 0)
                return;
            bool selectionChanged = false;
            foreach (Row row in rows)
            {
                if (SelectedRows.Items.Remove(row))
                    selectionChanged = true;
                if (hostedCell != null && hostedCell.ParentRow == row)
                    CloseHostedEditor(false);
                row.Grid = null;
            }
            if (currentRow != null && rows.Contains(currentRow))
                SetCurrent(null, currentColumn, false);
            if (selectionChanged)
                SelectedRowsChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Columns

        internal void AddColumn(Column column)
        {
            AddColumnCore(column);
            RebuildViewColumns();
        }

        private void AddColumnCore(Column column)
        {
            column.Grid = this;
            Columns.Items.Add(column);
            int position = column.PendingVisibleIndex;
            if (position >= 0 && position < Columns.DisplayOrder.Count)
                Columns.DisplayOrder.Insert(position, column);
            else
                Columns.DisplayOrder.Add(column);
            foreach (DataRow row in DataRows.Items)
                row.Cells.Items.Add(new Cell(row, column));
        }

        private void RemoveColumnCore(Column column)
        {
            Columns.Items.Remove(column);
            Columns.DisplayOrder.Remove(column);
            column.Grid = null;
            foreach (DataRow row in DataRows.Items)
                row.Cells.Items.RemoveAll(item => ((Cell)item).ParentColumn == column);
            if (currentColumn == column)
                SetCurrent(currentRow, null, false);
        }

        internal void ClearColumns()
        {
            CloseHostedEditor(false);
            foreach (Column column in new List<object>(Columns.Items))
                RemoveColumnCore(column);
            RebuildViewColumns();
        }

        internal void MoveColumn(Column column, int visibleIndex)
        {
            List<Column> order = Columns.DisplayOrder;
            order.Remove(column);
            order.Insert(Math.Max(0, Math.Min(visibleIndex, order.Count)), column);
            RebuildViewColumns();
        }

        internal void OnColumnWidthSet(Column column)
        {
            DataGridViewColumn viewColumn = ViewColumnOf(column);
            if (viewColumn == null)
                return;
            viewSync++;
            try
            {
                viewColumn.Width = column.Width;
            }
            finally
            {
                viewSync--;
            }
        }

        private static Cell CellOf(CellRow row, Column column)
        {
            foreach (Cell cell in row.Cells.Items)
            {
                if (cell.ParentColumn == column)
                    return cell;
            }
            return null;
        }

        private DataGridViewColumn ViewColumnOf(Column column)
        {
            foreach (DataGridViewColumn viewColumn in view.Columns)
            {
                if (viewColumn.Tag == column)
                    return viewColumn;
            }
            return null;
        }

        #endregion

        #region Current cell and selection

        public Cell CurrentCell
        {
            get
            {
                CellRow row = currentRow as CellRow;
                if (row == null || currentColumn == null)
                    return null;
                return CellOf(row, currentColumn);
            }
            set
            {
                if (value == null)
                    SetCurrent(null, null, false);
                else
                    SetCurrent(value.ParentRow, value.ParentColumn, false);
            }
        }

        public Row CurrentRow
        {
            get { return currentRow; }
            set { SetCurrent(value, currentColumn, false); }
        }

        public Column CurrentColumn
        {
            get { return currentColumn; }
            set { SetCurrent(currentRow, value, false); }
        }

        private Column FirstVisibleColumn()
        {
            foreach (Column column in Columns.DisplayOrder)
            {
                if (column.Visible)
                    return column;
            }
            return Columns.DisplayOrder.Count > 0 ? Columns.DisplayOrder[0] : null;
        }

        private void SetCurrent(Row row, Column column, bool fromView)
        {
            if (row != null && row.Grid != this)
                return;
            if (column != null && column.Grid != this)
                return;
            if (column == null && row is CellRow)
                column = FirstVisibleColumn();

            bool rowChanged = row != currentRow;
            bool columnChanged = column != currentColumn;
            if (!rowChanged && !columnChanged)
                return;

            if (hostedCell != null && (hostedCell.ParentRow != row || hostedCell.ParentColumn != column))
                CloseHostedEditor(true);

            Row leftRow = currentRow;
            currentColumn = column;
            if (rowChanged && columnChanged && leftRow != null)
            {
                // A move that changes row and column raises CurrentColumnChanged while the row
                // being left is current (as Tab from a row's last cell); a move made by a handler
                // meanwhile stands.
                CurrentColumnChanged?.Invoke(this, EventArgs.Empty);
                if (currentRow != leftRow || currentColumn != column)
                    return;
                columnChanged = false;
            }
            currentRow = row;
            if (!fromView)
            {
                PushCurrentToView();
                ReadSelectionFromView();
            }

            if (rowChanged)
                CurrentRowChanged?.Invoke(this, EventArgs.Empty);
            if (columnChanged)
                CurrentColumnChanged?.Invoke(this, EventArgs.Empty);
            CurrentCellChanged?.Invoke(this, EventArgs.Empty);
        }

        private void PushCurrentToView()
        {
            if (initCount > 0)
                return;
            int rowIndex = currentRow == null ? -1 : DataRows.Items.IndexOf(currentRow);
            DataGridViewColumn viewColumn = currentColumn == null ? null : ViewColumnOf(currentColumn);
            viewSync++;
            try
            {
                if (rowIndex >= 0 && rowIndex < view.RowCount && viewColumn != null)
                    view.CurrentCell = view[viewColumn.Index, rowIndex];
                else if (rowIndex < 0)
                    view.CurrentCell = null;
            }
            catch (InvalidOperationException)
            {
                // The view refuses to leave a cell whose edit cannot be committed.
            }
            finally
            {
                viewSync--;
            }
        }

        internal bool IsRowSelected(Row row)
        {
            return SelectedRows.Items.Contains(row);
        }

        internal void SetRowSelected(Row row, bool selected)
        {
            DataRow dataRow = row as DataRow;
            if (selected && dataRow != null && !dataRow.CanBeSelected)
                return;
            if (selected == SelectedRows.Items.Contains(row))
                return;
            if (selected)
                SelectedRows.Items.Add(row);
            else
                SelectedRows.Items.Remove(row);
            PushSelectionToView();
            SelectedRowsChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void ClearSelection()
        {
            bool hadSelection = SelectedRows.Items.Count > 0;
            SelectedRows.Items.Clear();
            PushSelectionToView();
            if (hadSelection)
                SelectedRowsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void PushSelectionToView()
        {
            if (initCount > 0 || view.ColumnCount == 0)
                return;
            viewSync++;
            try
            {
                view.ClearSelection();
                foreach (Row row in SelectedRows.Items)
                {
                    int index = DataRows.Items.IndexOf(row);
                    if (index >= 0 && index < view.RowCount)
                        view.Rows[index].Selected = true;
                }
            }
            finally
            {
                viewSync--;
            }
        }

        // Takes the selection the user made on screen; rows that cannot be selected are left out.
        private void ReadSelectionFromView()
        {
            List<int> indexes = new List<int>();
            foreach (DataGridViewRow viewRow in view.SelectedRows)
                indexes.Add(viewRow.Index);
            indexes.Sort();

            List<object> selection = new List<object>();
            bool refused = false;
            foreach (int index in indexes)
            {
                if (index < 0 || index >= DataRows.Items.Count)
                    continue;
                DataRow row = (DataRow)DataRows.Items[index];
                if (row.CanBeSelected)
                    selection.Add(row);
                else
                    refused = true;
            }
            if (refused)
                PushSelectionToView();

            bool same = selection.Count == SelectedRows.Items.Count;
            for (int i = 0; same && i < selection.Count; i++)
                same = SelectedRows.Items.Contains(selection[i]);
            if (same)
                return;
            SelectedRows.Items.Clear();
            SelectedRows.Items.AddRange(selection);
            SelectedRowsChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Editing

        internal bool IsEditingRow(CellRow row)
        {
            if (hostedCell != null && hostedCell.ParentRow == row)
                return true;
            return view.IsCurrentCellInEditMode && view.CurrentCell != null && DataRows.Items.IndexOf(row) == view.CurrentCell.RowIndex;
        }

        internal void CommitEditOnRow(CellRow row)
        {
            if (hostedCell != null && hostedCell.ParentRow == row)
                CloseHostedEditor(true);
            if (view.IsCurrentCellInEditMode && view.CurrentCell != null && DataRows.Items.IndexOf(row) == view.CurrentCell.RowIndex)
                view.EndEdit();
        }

        private void CommitEditOnView()
        {
            CloseHostedEditor(true);
            if (view.IsCurrentCellInEditMode)
                view.EndEdit();
        }

        internal void EnterEdit(Cell cell)
        {
            SetCurrent(cell.ParentRow, cell.ParentColumn, false);
            if (CurrentCell != cell || cell.ReadOnly)
                return;
            if (!view.ContainsFocus)
                view.Focus();
            if (!OpenHostedEditor(cell, true))
                view.BeginEdit(true);
        }

        // Called after a cell got a new value: the editor on screen shows it, the view repaints.
        internal void OnCellValueSet(Cell cell)
        {
            if (hostedCell == cell)
                hostedManager.SetEditedValue(hostedControl, cell.Value);
            if (!pushingFromView && view.IsCurrentCellInEditMode && CellAt(view.CurrentCell) == cell)
                view.CancelEdit();
            InvalidateView();
        }

        // With selectAll false, a text editor has the caret after its text instead of the text
        // selected (see GridView.BeginEdit).
        private bool OpenHostedEditor(Cell cell, bool selectAll)
        {
            CellEditorManager manager = cell.CellEditorManager;
            if (manager == null)
                return false;
            Control control = manager.CreateEditControl(cell);
            if (control == null)
                return false;

            CloseHostedEditor(true);
            int rowIndex = DataRows.Items.IndexOf(cell.ParentRow);
            DataGridViewColumn viewColumn = ViewColumnOf(cell.ParentColumn);
            if (rowIndex < 0 || viewColumn == null)
            {
                control.Dispose();
                return true;
            }

            hostedCell = cell;
            hostedManager = manager;
            hostedControl = control;
            PlaceHostedEditor(view.GetCellDisplayRectangle(viewColumn.Index, rowIndex, true));
            control.PreviewKeyDown += HostedControl_PreviewKeyDown;
            control.KeyDown += HostedControl_KeyDown;
            control.Leave += HostedControl_Leave;
            ComboBox comboBox = control as ComboBox;
            if (comboBox != null)
                comboBox.SelectedIndexChanged += HostedComboBox_SelectedIndexChanged;

            manager.RaiseSettingControlAppearance(control, cell);
            // The view fills the grid, so cell coordinates in the view are the same in the grid.
            viewSync++;
            try
            {
                Controls.Add(control);
                control.BringToFront();
            }
            finally
            {
                viewSync--;
            }
            manager.RaiseActivatingControl(control, cell);
            // Added after the handlers of the activation, so it runs after the picker they show.
            WinTextBox textBox = control as WinTextBox;
            if (textBox != null)
            {
                foreach (WinButton button in textBox.SideButtons)
                    button.Click += SideButton_Click;
                // Else Mono selects the text when the text box is first focused.
                if (!selectAll)
                    textBox.Select(textBox.TextLength, 0);
            }
            control.Focus();
            return true;
        }

        // The editor covers the cell; one that cannot be as low as the cell (a drop-down list)
        // shows its middle part.
        private void PlaceHostedEditor(Rectangle bounds)
        {
            hostedControl.Bounds = bounds;
            int over = hostedControl.Height - bounds.Height;
            if (over > 0)
            {
                hostedControl.Top -= over / 2;
                hostedControl.Region = new Region(new Rectangle(0, over / 2, bounds.Width, bounds.Height));
            }
        }

        // Under Mono no control has the keys after a modal dialog closes (with no window manager,
        // nothing gives the focus back to the form); after a side button's picker they go back to
        // the editor, or to the view if the picker has closed the editor.
        private void SideButton_Click(object sender, EventArgs e)
        {
            if (hostedControl != null)
                hostedControl.Focus();
            else
                view.Focus();
        }

        // A choice in a drop-down list is written to the cell at once.
        private void HostedComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender != hostedControl || hostedCell.ReadOnly)
                return;
            hostedCell.Value = hostedManager.GetEditedValue(hostedControl);
        }

        // Tab in an editor is the grid's, not the form's.
        private void HostedControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && !e.Control)
                e.IsInputKey = true;
        }

        private void HostedControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender != hostedControl)
                return;
            if (e.KeyCode == Keys.Tab && !e.Control)
            {
                // The edit is committed and the move made as Tab in the view makes it.
                e.Handled = true;
                CloseHostedEditor(true);
                view.Focus();
                view.Tab(e.Shift);
            }
            else if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                CloseHostedEditor(true);
                view.Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                CloseHostedEditor(false);
                view.Focus();
            }
        }

        private void HostedControl_Leave(object sender, EventArgs e)
        {
            if (sender == hostedControl && !hostedControl.ContainsFocus)
                CloseHostedEditor(true);
        }

        private void CloseHostedEditor(bool commit)
        {
            if (hostedControl == null)
                return;
            Control control = hostedControl;
            Cell cell = hostedCell;
            CellEditorManager manager = hostedManager;
            hostedControl = null;
            hostedCell = null;
            hostedManager = null;

            if (commit && !cell.ReadOnly && cell.ParentRow.Grid == this)
                cell.Value = manager.GetEditedValue(control);

            control.PreviewKeyDown -= HostedControl_PreviewKeyDown;
            control.KeyDown -= HostedControl_KeyDown;
            control.Leave -= HostedControl_Leave;
            Controls.Remove(control);
            // The control may be closing from inside one of its own events.
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(new MethodInvoker(control.Dispose));
            else
                control.Dispose();
        }

        #endregion

        #region View

        internal void InvalidateView()
        {
            view.Invalidate();
        }

        private void SyncViewRows()
        {
            if (initCount > 0)
            {
                viewDirty = true;
                return;
            }
            viewSync++;
            try
            {
                int count = view.ColumnCount > 0 ? DataRows.Items.Count : 0;
                if (view.RowCount != count)
                {
                    if (view.IsCurrentCellInEditMode)
                        view.CancelEdit();
                    view.RowCount = count;
                }
            }
            finally
            {
                viewSync--;
            }
            // As in the grid this stands in for, a grid that has data rows has a current row:
            // the first one, until another is made current.
            if (currentRow == null && DataRows.Items.Count > 0)
                SetCurrent((Row)DataRows.Items[0], null, false);
            PushCurrentToView();
            PushSelectionToView();
            view.Invalidate();
        }

        /// <summary>
        /// Rebuilds the view's columns from the visible columns, in display order.
        /// </summary>
        internal void RebuildViewColumns()
        {
            if (initCount > 0)
            {
                viewDirty = true;
                return;
            }
            viewDirty = false;
            CloseHostedEditor(true);

            viewSync++;
            try
            {
                if (view.IsCurrentCellInEditMode)
                    view.EndEdit();
                view.Rows.Clear();
                view.Columns.Clear();
                List<DataGridViewColumn> viewColumns = new List<DataGridViewColumn>();
                foreach (Column column in Columns.DisplayOrder)
                {
                    if (!column.Visible)
                        continue;
                    DataGridViewColumn viewColumn;
                    if (column.ShowsCheckBox)
                    {
                        viewColumn = new DataGridViewCheckBoxColumn();
                        viewColumn.ValueType = typeof(bool);
                    }
                    else
                    {
                        viewColumn = new DataGridViewTextBoxColumn();
                        viewColumn.ValueType = typeof(string);
                    }
                    viewColumn.Tag = column;
                    viewColumn.Name = column.FieldName;
                    viewColumn.HeaderText = column.Title;
                    viewColumn.MinimumWidth = Math.Max(2, column.MinWidth);
                    viewColumn.Width = Math.Max(viewColumn.MinimumWidth, column.Width);
                    viewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    if (!column.BackColor.IsEmpty)
                        viewColumn.DefaultCellStyle.BackColor = column.BackColor;
                    viewColumns.Add(viewColumn);
                }
                if (FixedColumnSplitter.Visible && viewColumns.Count > 1)
                {
                    viewColumns[0].Frozen = true;
                    viewColumns[0].DividerWidth = FixedColumnSplitter.Thickness;
                }
                view.Columns.AddRange(viewColumns.ToArray());
                view.RowCount = viewColumns.Count > 0 ? DataRows.Items.Count : 0;
            }
            finally
            {
                viewSync--;
            }
            // Rows added between BeginInit and EndInit get their first current row here.
            if (currentRow == null && DataRows.Items.Count > 0)
                SetCurrent((Row)DataRows.Items[0], null, false);
            PushCurrentToView();
            PushSelectionToView();
            view.Invalidate();
        }

        private Cell CellAt(int columnIndex, int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= DataRows.Items.Count || columnIndex < 0 || columnIndex >= view.ColumnCount)
                return null;
            Column column = view.Columns[columnIndex].Tag as Column;
            return column == null ? null : CellOf((CellRow)DataRows.Items[rowIndex], column);
        }

        private Cell CellAt(DataGridViewCell viewCell)
        {
            return viewCell == null ? null : CellAt(viewCell.ColumnIndex, viewCell.RowIndex);
        }

        private void View_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            Cell cell = CellAt(e.ColumnIndex, e.RowIndex);
            if (cell == null)
                return;
            object value = cell.Value;
            if (view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                e.Value = ToBoolean(value);
                return;
            }
            if (cell.CellViewerManager != null)
                e.Value = cell.CellViewerManager.GetDisplayText(value is DBNull ? null : value);
            else
                e.Value = value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static bool ToBoolean(object value)
        {
            if (value is bool)
                return (bool)value;
            if (value == null || value is DBNull)
                return false;
            bool result;
            if (bool.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out result))
                return result;
            try
            {
                return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void View_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            Cell cell = CellAt(e.ColumnIndex, e.RowIndex);
            if (cell == null || cell.ReadOnly)
                return;
            object value = e.Value;
            if (view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                value = value is CheckState ? (CheckState)value == CheckState.Checked : ToBoolean(value);
            else if (value == null || value is DBNull)
                value = string.Empty;

            pushingFromView = true;
            try
            {
                cell.Value = value;
            }
            finally
            {
                pushingFromView = false;
            }
        }

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            Cell cell = CellAt(e.ColumnIndex, e.RowIndex);
            if (cell == null)
                return;

            if (DataRowTemplateStyles.Count > 0)
            {
                VisualGridElementStyle rowStyle = DataRowTemplateStyles[e.RowIndex % DataRowTemplateStyles.Count];
                if (!rowStyle.BackColor.IsEmpty)
                    e.CellStyle.BackColor = rowStyle.BackColor;
                if (!rowStyle.ForeColor.IsEmpty)
                    e.CellStyle.ForeColor = rowStyle.ForeColor;
                if (rowStyle.Font != null)
                    e.CellStyle.Font = rowStyle.Font;
            }
            if (!cell.ParentColumn.BackColor.IsEmpty)
                e.CellStyle.BackColor = cell.ParentColumn.BackColor;
            if (!cell.BackColor.IsEmpty)
                e.CellStyle.BackColor = cell.BackColor;

            bool active = view.ContainsFocus || !HideSelection;
            Color selectionBack = active || InactiveSelectionBackColor.IsEmpty ? SelectionVisualStyle.BackColor : InactiveSelectionBackColor;
            Color selectionFore = active || InactiveSelectionForeColor.IsEmpty ? SelectionVisualStyle.ForeColor : InactiveSelectionForeColor;
            if (!selectionBack.IsEmpty)
                e.CellStyle.SelectionBackColor = selectionBack;
            if (!selectionFore.IsEmpty)
                e.CellStyle.SelectionForeColor = selectionFore;
        }

        // The view leaves out a line of text that is not wholly inside its cell, as in rows of
        // RowHeight; the text is drawn here on one line over the cell's own background.
        private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                return;
            e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
            Rectangle text = new Rectangle(e.CellBounds.X + 2, e.CellBounds.Y, e.CellBounds.Width - 4, e.CellBounds.Height);
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue, CultureInfo.CurrentCulture), e.CellStyle.Font, text,
                selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            e.Handled = true;
        }

        private void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            Cell cell = CellAt(e.ColumnIndex, e.RowIndex);
            if (cell == null || cell.ReadOnly || !cell.CanBeCurrent)
            {
                e.Cancel = true;
                return;
            }
            if (cell.CellEditorManager != null && cell.CellEditorManager.CreatesOwnControl)
            {
                e.Cancel = true;
                bool selectAll = view.SelectsAll;
                openingCell = cell;
                typedText = null;
                BeginInvoke(new MethodInvoker(() =>
                {
                    string typed = typedText;
                    openingCell = null;
                    typedText = null;
                    if (CurrentCell == cell && OpenHostedEditor(cell, selectAll) && typed != null && hostedControl is TextBox)
                        ((TextBox)hostedControl).SelectedText = typed;
                }));
            }
        }

        // The letters of the key that opens a cell's own editor go into it, as the view passes them
        // on to its editor.
        private void View_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (openingCell != null && !char.IsControl(e.KeyChar))
            {
                typedText += e.KeyChar;
                e.Handled = true;
            }
        }

        private void View_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (!view.IsCurrentCellDirty || !(view.CurrentCell is DataGridViewCheckBoxCell))
                return;
            Cell cell = CellAt(view.CurrentCell);
            if (cell != null && cell.ReadOnly)
                view.CancelEdit();
            else
                view.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void View_CurrentCellChanged(object sender, EventArgs e)
        {
            if (viewSync > 0)
                return;
            DataGridViewCell viewCell = view.CurrentCell;
            if (viewCell == null || viewCell.RowIndex >= DataRows.Items.Count)
            {
                SetCurrent(null, currentColumn, true);
                return;
            }
            SetCurrent((Row)DataRows.Items[viewCell.RowIndex], view.Columns[viewCell.ColumnIndex].Tag as Column, true);
        }

        private void View_SelectionChanged(object sender, EventArgs e)
        {
            if (viewSync > 0)
                return;
            ReadSelectionFromView();
        }

        private void View_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (viewSync > 0)
                return;
            Column column = e.Column.Tag as Column;
            if (column != null)
                column.SetWidthFromView(e.Column.Width);
        }

        private void View_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (SingleClickEdit && e.RowIndex >= 0 && e.ColumnIndex >= 0 && !(view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn))
                view.BeginEdit(false);
        }

        private void View_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && !view.IsCurrentCellInEditMode && hostedControl == null)
                view.BeginEdit(false);
        }

        private void View_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < DataRows.Items.Count)
                ((DataRow)DataRows.Items[e.RowIndex]).RowSelector.RaiseClick();
        }

        private void View_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        // An editor moves with its cell while the cell is in view (as when a move made in code
        // scrolls to the cell it opens).
        private void View_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.NewValue == e.OldValue || hostedCell == null)
                return;
            Rectangle bounds = view.GetCellDisplayRectangle(ViewColumnOf(hostedCell.ParentColumn).Index, DataRows.Items.IndexOf(hostedCell.ParentRow), true);
            if (bounds.Height > 0)
                PlaceHostedEditor(bounds);
            else
                CloseHostedEditor(true);
        }

        // Tab from the last cell (Shift+Tab from the first) goes round to the first (last) cell; the
        // focus then leaves the grid, unless a handler of that move has moved on in the grid.
        private bool TabAround(bool back)
        {
            int last = DataRows.Items.Count - 1;
            DataGridViewCell viewCell = view.CurrentCell;
            if (last < 0 || viewCell == null || viewCell.RowIndex != (back ? 0 : last) || viewCell.ColumnIndex != (back ? 0 : view.ColumnCount - 1))
                return false;
            CommitEditOnView();
            Cell target = CellAt(back ? view.ColumnCount - 1 : 0, back ? last : 0);
            SetCurrent(target.ParentRow, target.ParentColumn, false);
            // Forward, the next control after the view, which is the grid's last part; back, the
            // one before the grid.
            if (CurrentCell == target)
                FindForm()?.SelectNextControl(back ? this : (Control)view, !back, true, true, true);
            return true;
        }

        /// <summary>The view, with Tab going round the grid's cells.</summary>
        private class GridView : DataGridView
        {
            private readonly GridControl grid;

            internal GridView(GridControl grid)
            {
                this.grid = grid;
            }

            internal void Tab(bool back)
            {
                ProcessDataGridViewKey(new KeyEventArgs(back ? Keys.Tab | Keys.Shift : Keys.Tab));
            }

            // Whether the edit being begun selects the text, also for an editor the grid shows
            // over the cell.
            internal bool SelectsAll { get; private set; }

            // Mono keeps a one-line text box as high as its font, at the top of the cell, which cuts
            // the lower part of letters such as g and p; the view's editor is made a multi-line
            // text box without wrapping, as high as the row less its line. An edit begun by a
            // click (selectAll false) has the caret after the text: Mono draws the lower part of
            // selected letters below the highlight, in its text colour on the white background.
            public override bool BeginEdit(bool selectAll)
            {
                SelectsAll = selectAll;
                if (!base.BeginEdit(selectAll))
                    return false;
                TextBox textBox = EditingControl as TextBox;
                if (textBox != null && CurrentCell != null)
                {
                    textBox.Multiline = true;
                    textBox.WordWrap = false;
                    Rectangle cell = GetCellDisplayRectangle(CurrentCell.ColumnIndex, CurrentCell.RowIndex, true);
                    textBox.Bounds = new Rectangle(textBox.Left, cell.Top, textBox.Width, cell.Height - 1);
                    if (!selectAll)
                        textBox.Select(textBox.TextLength, 0);
                }
                return true;
            }

            protected override bool ProcessDataGridViewKey(KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Tab && !e.Control && grid.TabAround(e.Shift))
                    return true;
                return base.ProcessDataGridViewKey(e);
            }

            // The view scrolls by whole columns: a last column a little wider than the room left
            // would be scrolled to the left edge, with the columns before it out of view, when it
            // becomes current. The grid this stands in for scrolls by pixels and leaves them in
            // view; here the last column is shown as wide as the room, when that is at least its
            // minimum width.
            protected override void OnLayout(LayoutEventArgs e)
            {
                base.OnLayout(e);
                if (ColumnCount < 2 || !(Columns[ColumnCount - 1].Tag is Column column))
                    return;
                // The room is the width inside the border, less the selectors and a scroll bar.
                int room = ClientSize.Width - 2 - grid.RowSelectorWidth - (VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0);
                for (int i = 0; i < ColumnCount - 1; i++)
                    room -= Columns[i].Width + Columns[i].DividerWidth;
                int width = room < column.Width && room >= Columns[ColumnCount - 1].MinimumWidth ? room : column.Width;
                if (Columns[ColumnCount - 1].Width != width)
                {
                    grid.viewSync++;
                    try
                    {
                        Columns[ColumnCount - 1].Width = width;
                    }
                    finally
                    {
                        grid.viewSync--;
                    }
                }
            }
        }

        private void View_FocusChanged(object sender, EventArgs e)
        {
            view.Invalidate();
        }

        #endregion
    }
}
