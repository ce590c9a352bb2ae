// Stand-in for the DevComponents AdvTree library: the tree control. It draws its nodes itself
// (one row a node, its cells side by side) and keeps the selection, which may hold many nodes.
// Its select, deselect, expand, click and drop events are raised both when the user acts on
// screen and when code changes SelectedNode, SelectedNodes or Expanded.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public class AdvTree : Control, ISupportInitialize
    {
        private const int Indent = 18;
        private const int CellGap = 6;

        private readonly VScrollBar vScroll;
        private readonly HScrollBar hScroll;
        private readonly ToolTip toolTip = new ToolTip();
        private readonly List<Node> rows = new List<Node>();
        private Node selectedNode;
        private Node anchorNode;
        private int updateDepth;
        private bool layoutDirty = true;
        private int contentWidth;
        private Node mouseDownNode;
        private Point mouseDownPoint;
        private bool mouseDownDeferred;
        private bool dragging;
        private Node hoverNode;

        public AdvTree()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            Nodes = new NodeCollection(this, false);
            SelectedNodes = new NodeCollection(this, true);
            vScroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };
            hScroll = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
            vScroll.ValueChanged += (sender, e) => Invalidate();
            hScroll.ValueChanged += (sender, e) => Invalidate();
            Controls.Add(vScroll);
            Controls.Add(hScroll);
            BackColor = SystemColors.Window;
        }

        public event AdvTreeNodeCancelEventHandler BeforeNodeSelect;

        public event AdvTreeNodeEventHandler AfterNodeSelect;

        public event AdvTreeNodeEventHandler AfterNodeDeselect;

        public event AdvTreeNodeCancelEventHandler BeforeExpand;

        public event AdvTreeNodeCancelEventHandler BeforeCollapse;

        public event TreeDragDropEventHandler BeforeNodeDrop;

        public event TreeDragDropEventHandler AfterNodeDrop;

        public event TreeNodeMouseEventHandler NodeClick;

        /// <summary>The root nodes.</summary>
        public NodeCollection Nodes { get; }

        /// <summary>The selected nodes; adding or removing a node selects or deselects it.</summary>
        public NodeCollection SelectedNodes { get; }

        /// <summary>The selected node (the last one selected); setting it selects it alone.</summary>
        public Node SelectedNode
        {
            get { return selectedNode; }
            set { SelectOnly(value); }
        }

        /// <summary>The position of the selected node among the nodes shown, or -1.</summary>
        public int SelectedIndex
        {
            get
            {
                EnsureLayout();
                return selectedNode == null ? -1 : rows.IndexOf(selectedNode);
            }
        }

        public HScrollBar HScrollBar => hScroll;

        /// <summary>The scroll offset, read as negative values; either sign may be assigned.</summary>
        public Point AutoScrollPosition
        {
            get { return new Point(-hScroll.Value, -vScroll.Value); }
            set
            {
                EnsureLayout();
                hScroll.Value = Clamp(Math.Abs(value.X), hScroll);
                vScroll.Value = Clamp(Math.Abs(value.Y), vScroll);
                Invalidate();
            }
        }

        public ImageList ImageList { get; set; }

        public bool MultiSelect { get; set; }

        public eMultiSelectRule MultiSelectRule { get; set; }

        /// <summary>Whether the user may drag nodes onto other nodes.</summary>
        public bool DragDropEnabled { get; set; } = true;

        /// <summary>
        /// DragDropNodeCopyEnabled is only stored in this stub. A drop here always moves the
        /// dragged nodes, even with Ctrl held. AdvTree, with this set, can copy nodes on a drop
        /// instead.
        /// </summary>
        public bool DragDropNodeCopyEnabled { get; set; }

        public string PathSeparator { get; set; } = "\\";

        /// <summary>
        /// This stub paints only BackColor and never reads BackgroundStyle. AdvTree draws its
        /// background and border from this style.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        /// <summary>
        /// NodeStyle and the Styles collection are kept but never read. Nodes here are drawn with
        /// the control's Font, ForeColor and system colours, whereas AdvTree draws each node from
        /// its style.
        /// </summary>
        public ElementStyle NodeStyle { get; set; }

        public ElementStyleCollection Styles { get; } = new ElementStyleCollection();

        /// <summary>
        /// This stub draws no connector lines between nodes, whatever NodesConnector holds.
        /// </summary>
        public NodeConnector NodesConnector { get; set; }

        /// <summary>
        /// ExpandButtonType, and ExpandWidth below, are ignored by this stub. Every expand button
        /// is the same small plus or minus box, drawn in a slot Indent pixels wide (18).
        /// </summary>
        public eExpandButtonType ExpandButtonType { get; set; }

        public int ExpandWidth { get; set; }

        /// <summary>
        /// HotTracking is only stored in this stub, and the node under the mouse is never
        /// highlighted. AdvTree highlights that node when this is set.
        /// </summary>
        public bool HotTracking { get; set; }

        /// <summary>
        /// KeyboardSearchEnabled is only stored, so typing letters selects nothing in this stub,
        /// and OnKeyDown handles only the four arrow keys. AdvTree, with this set, moves the
        /// selection to a node matching the typed text.
        /// </summary>
        public bool KeyboardSearchEnabled { get; set; }

        /// <summary>
        /// This stub has no cell editing at all, so EndCellEditingOnLostFocus has nothing to end.
        /// </summary>
        public bool EndCellEditingOnLostFocus { get; set; }

        /// <summary>
        /// SelectionFocusAware is ignored. OnPaint always fills a selected row with the highlight
        /// colour when focused and a light grey when not, so this stub acts as focus-aware even
        /// when this is false.
        /// </summary>
        public bool SelectionFocusAware { get; set; }

        public string LicenseKey { get; set; }

        private int RowHeight
        {
            get
            {
                int imageHeight = ImageList != null ? ImageList.ImageSize.Height : 0;
                return Math.Max(Font.Height, imageHeight) + 4;
            }
        }

        public void BeginUpdate()
        {
            updateDepth++;
        }

        public void EndUpdate()
        {
            if (updateDepth > 0)
            {
                updateDepth--;
            }
            if (updateDepth == 0)
            {
                InvalidateLayout();
            }
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        /// <summary>Lays the nodes out again after changes to them.</summary>
        public void RefreshItems()
        {
            layoutDirty = true;
            Invalidate();
        }

        public void RecalcLayout()
        {
            layoutDirty = true;
            EnsureLayout();
            Invalidate();
        }

        /// <summary>The node shown at the point (in client coordinates), or null.</summary>
        public Node GetNodeAt(Point point)
        {
            EnsureLayout();
            int row = (point.Y + vScroll.Value) / RowHeight;
            if (point.Y < 0 || row < 0 || row >= rows.Count)
            {
                return null;
            }
            return rows[row];
        }

        /// <summary>The first node, depth first, whose own text equals the text.</summary>
        public Node FindNodeByText(string text)
        {
            return AllNodes(Nodes).FirstOrDefault(node => node.Text == text);
        }

        internal void InvalidateLayout()
        {
            layoutDirty = true;
            if (updateDepth == 0)
            {
                Invalidate();
            }
        }

        /// <summary>Takes a node that left the tree, and the nodes under it, out of the selection.</summary>
        internal void ForgetNode(Node node)
        {
            HashSet<Node> gone = new HashSet<Node>(AllNodes(new[] { node }));
            foreach (Node selected in SelectedNodes.ToArray())
            {
                if (gone.Contains(selected))
                {
                    SelectedNodes.RemoveWithoutEvents(selected);
                }
            }
            if (selectedNode != null && gone.Contains(selectedNode))
            {
                selectedNode = SelectedNodes.LastOrDefault();
            }
            if (anchorNode != null && gone.Contains(anchorNode))
            {
                anchorNode = null;
            }
            InvalidateLayout();
        }

        /// <summary>Raises BeforeExpand or BeforeCollapse; false when a handler cancels.</summary>
        internal bool OnBeforeExpandChange(Node node, bool expanding)
        {
            AdvTreeNodeCancelEventArgs e = new AdvTreeNodeCancelEventArgs(node);
            if (expanding)
            {
                BeforeExpand?.Invoke(this, e);
            }
            else
            {
                BeforeCollapse?.Invoke(this, e);
            }
            return !e.Cancel;
        }

        internal void ScrollIntoView(Node node)
        {
            EnsureLayout();
            int row = rows.IndexOf(node);
            if (row < 0)
            {
                return;
            }
            int top = row * RowHeight;
            int visibleHeight = ViewHeight;
            if (top < vScroll.Value)
            {
                vScroll.Value = Clamp(top, vScroll);
            }
            else if (top + RowHeight > vScroll.Value + visibleHeight)
            {
                vScroll.Value = Clamp(top + RowHeight - visibleHeight, vScroll);
            }
        }

        /// <summary>Selects the node alone (null clears the selection), with the select events.</summary>
        private void SelectOnly(Node node)
        {
            if (node == null)
            {
                if (selectedNode == null && SelectedNodes.Count == 0)
                {
                    return;
                }
                if (!RaiseBeforeNodeSelect(null))
                {
                    return;
                }
                Node[] old = SelectedNodes.ToArray();
                SelectedNodes.ClearWithoutEvents();
                selectedNode = null;
                Invalidate();
                foreach (Node deselected in old)
                {
                    AfterNodeDeselect?.Invoke(this, new AdvTreeNodeEventArgs(deselected));
                }
                AfterNodeSelect?.Invoke(this, new AdvTreeNodeEventArgs(null));
                return;
            }
            if (node == selectedNode && SelectedNodes.Count == 1 && SelectedNodes[0] == node)
            {
                return;
            }
            if (!RaiseBeforeNodeSelect(node))
            {
                return;
            }
            List<Node> deselectedNodes = new List<Node>();
            foreach (Node selected in SelectedNodes.ToArray())
            {
                if (selected != node)
                {
                    SelectedNodes.RemoveWithoutEvents(selected);
                    deselectedNodes.Add(selected);
                }
            }
            if (!SelectedNodes.Contains(node))
            {
                SelectedNodes.AddWithoutEvents(node);
            }
            selectedNode = node;
            anchorNode = node;
            ScrollIntoView(node);
            Invalidate();
            foreach (Node deselected in deselectedNodes)
            {
                AfterNodeDeselect?.Invoke(this, new AdvTreeNodeEventArgs(deselected));
            }
            AfterNodeSelect?.Invoke(this, new AdvTreeNodeEventArgs(node));
        }

        /// <summary>Adds a node to the selection; false when it is not selected in the end.</summary>
        internal bool SelectionAdd(Node node)
        {
            if (node == null)
            {
                return false;
            }
            if (SelectedNodes.Contains(node))
            {
                return true;
            }
            if (!MultiSelect)
            {
                SelectOnly(node);
                return SelectedNodes.Contains(node);
            }
            if (!RaiseBeforeNodeSelect(node))
            {
                return false;
            }
            SelectedNodes.AddWithoutEvents(node);
            selectedNode = node;
            Invalidate();
            AfterNodeSelect?.Invoke(this, new AdvTreeNodeEventArgs(node));
            return true;
        }

        internal void SelectionRemove(Node node)
        {
            if (node == null || !SelectedNodes.Contains(node))
            {
                return;
            }
            SelectedNodes.RemoveWithoutEvents(node);
            if (selectedNode == node)
            {
                selectedNode = SelectedNodes.LastOrDefault();
            }
            Invalidate();
            AfterNodeDeselect?.Invoke(this, new AdvTreeNodeEventArgs(node));
        }

        internal void SelectionClear()
        {
            Node[] old = SelectedNodes.ToArray();
            SelectedNodes.ClearWithoutEvents();
            selectedNode = null;
            Invalidate();
            foreach (Node node in old)
            {
                AfterNodeDeselect?.Invoke(this, new AdvTreeNodeEventArgs(node));
            }
        }

        private bool RaiseBeforeNodeSelect(Node node)
        {
            AdvTreeNodeCancelEventArgs e = new AdvTreeNodeCancelEventArgs(node);
            BeforeNodeSelect?.Invoke(this, e);
            return !e.Cancel;
        }

        private static IEnumerable<Node> AllNodes(IEnumerable<Node> nodes)
        {
            foreach (Node node in nodes)
            {
                yield return node;
                foreach (Node child in AllNodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        private int ViewHeight => Math.Max(0, ClientSize.Height - (hScroll.Visible ? hScroll.Height : 0));

        private int ViewWidth => Math.Max(0, ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0));

        private static int Clamp(int value, ScrollBar bar)
        {
            int max = Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1);
            return Math.Max(bar.Minimum, Math.Min(value, max));
        }

        private void EnsureLayout()
        {
            if (!layoutDirty)
            {
                return;
            }
            layoutDirty = false;
            rows.Clear();
            AddRows(Nodes);
            contentWidth = 0;
            foreach (Node node in rows)
            {
                contentWidth = Math.Max(contentWidth, CellStart(node) + CellWidths(node).Sum() + CellGap);
            }
            UpdateScrollBars();
        }

        private void AddRows(IEnumerable<Node> nodes)
        {
            foreach (Node node in nodes)
            {
                if (!node.Visible)
                {
                    continue;
                }
                rows.Add(node);
                if (node.Expanded)
                {
                    AddRows(node.Nodes);
                }
            }
        }

        private void UpdateScrollBars()
        {
            int contentHeight = rows.Count * RowHeight;
            bool needV = contentHeight > ClientSize.Height;
            bool needH = contentWidth > ClientSize.Width - (needV ? vScroll.Width : 0);
            if (needH && !needV)
            {
                needV = contentHeight > ClientSize.Height - hScroll.Height;
            }
            SetScrollBar(vScroll, needV, contentHeight, ClientSize.Height - (needH ? hScroll.Height : 0), RowHeight);
            SetScrollBar(hScroll, needH, contentWidth, ClientSize.Width - (needV ? vScroll.Width : 0), Indent);
        }

        private static void SetScrollBar(ScrollBar bar, bool needed, int content, int view, int step)
        {
            bar.Visible = needed;
            if (!needed)
            {
                bar.Value = 0;
                return;
            }
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, content);
            bar.LargeChange = Math.Max(1, view);
            bar.SmallChange = Math.Max(1, step);
            bar.Value = Clamp(bar.Value, bar);
        }

        private int CellStart(Node node)
        {
            return node.Level * Indent + Indent;
        }

        private int[] CellWidths(Node node)
        {
            int[] widths = new int[node.Cells.Count];
            for (int i = 0; i < widths.Length; i++)
            {
                Cell cell = node.Cells[i];
                int width = string.IsNullOrEmpty(cell.Text) ? 0 : TextRenderer.MeasureText(cell.Text, Font).Width;
                if (ImageOf(cell.Images.ImageIndex) != null)
                {
                    width += ImageList.ImageSize.Width + 2;
                }
                widths[i] = width == 0 ? 0 : width + CellGap;
            }
            return widths;
        }

        private Image ImageOf(int index)
        {
            return ImageList != null && index >= 0 && index < ImageList.Images.Count ? ImageList.Images[index] : null;
        }

        private bool ShowsExpandButton(Node node)
        {
            return node.ExpandVisibility == eNodeExpandVisibility.Visible
                || (node.ExpandVisibility == eNodeExpandVisibility.Auto && node.Nodes.Any(child => child.Visible));
        }

        private Rectangle ExpandButtonBounds(int row, Node node)
        {
            int x = node.Level * Indent - hScroll.Value;
            int y = row * RowHeight - vScroll.Value;
            return new Rectangle(x, y, Indent, RowHeight);
        }

        /// <summary>The cell of the node under the x position, or null.</summary>
        private Cell CellAt(Node node, int x)
        {
            int left = CellStart(node) - hScroll.Value;
            int[] widths = CellWidths(node);
            for (int i = 0; i < widths.Length; i++)
            {
                if (widths[i] > 0 && x >= left && x < left + widths[i])
                {
                    return node.Cells[i];
                }
                left += widths[i];
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            EnsureLayout();
            Graphics g = e.Graphics;
            int rowHeight = RowHeight;
            int first = Math.Max(0, vScroll.Value / rowHeight);
            int width = ViewWidth;
            for (int row = first; row < rows.Count; row++)
            {
                int y = row * rowHeight - vScroll.Value;
                if (y > ViewHeight)
                {
                    break;
                }
                Node node = rows[row];
                bool selected = SelectedNodes.Contains(node);
                int left = CellStart(node) - hScroll.Value;
                if (selected)
                {
                    g.FillRectangle(Focused ? SystemBrushes.Highlight : SystemBrushes.ControlLight, new Rectangle(left, y, Math.Max(width, contentWidth) - left, rowHeight));
                }
                if (ShowsExpandButton(node))
                {
                    Rectangle button = ExpandButtonBounds(row, node);
                    int cx = button.X + button.Width / 2;
                    int cy = button.Y + button.Height / 2;
                    Rectangle box = new Rectangle(cx - 4, cy - 4, 8, 8);
                    g.DrawRectangle(SystemPens.ControlDark, box);
                    g.DrawLine(SystemPens.ControlText, cx - 2, cy, cx + 2, cy);
                    if (!node.Expanded)
                    {
                        g.DrawLine(SystemPens.ControlText, cx, cy - 2, cx, cy + 2);
                    }
                }
                Color textColor = selected && Focused ? SystemColors.HighlightText : ForeColor;
                int[] widths = CellWidths(node);
                for (int i = 0; i < node.Cells.Count; i++)
                {
                    Cell cell = node.Cells[i];
                    int x = left;
                    Image image = ImageOf(cell.Images.ImageIndex);
                    if (image != null)
                    {
                        g.DrawImage(image, x, y + (rowHeight - ImageList.ImageSize.Height) / 2, ImageList.ImageSize.Width, ImageList.ImageSize.Height);
                        x += ImageList.ImageSize.Width + 2;
                    }
                    if (!string.IsNullOrEmpty(cell.Text))
                    {
                        TextRenderer.DrawText(g, cell.Text, Font, new Point(x, y + 2), textColor);
                    }
                    left += widths[i];
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            layoutDirty = true;
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            InvalidateLayout();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            mouseDownNode = null;
            mouseDownDeferred = false;
            dragging = false;
            Node node = GetNodeAt(e.Location);
            if (node != null)
            {
                int row = rows.IndexOf(node);
                if (e.Button == MouseButtons.Left && ShowsExpandButton(node) && ExpandButtonBounds(row, node).Contains(e.Location))
                {
                    node.Expanded = !node.Expanded;
                }
                else
                {
                    mouseDownNode = node;
                    mouseDownPoint = e.Location;
                    node.SelectedCell = CellAt(node, e.X) ?? node.SelectedCell;
                    SelectByMouse(node, e.Button);
                }
            }
            base.OnMouseDown(e);
        }

        private void SelectByMouse(Node node, MouseButtons button)
        {
            Keys modifiers = ModifierKeys;
            bool selected = SelectedNodes.Contains(node);
            if (MultiSelect && button == MouseButtons.Left && (modifiers & Keys.Control) != 0)
            {
                if (selected)
                {
                    SelectedNodes.Remove(node);
                }
                else if (FitsSelection(node))
                {
                    SelectedNodes.Add(node);
                }
                else
                {
                    SelectOnly(node);
                }
                anchorNode = node;
            }
            else if (MultiSelect && button == MouseButtons.Left && (modifiers & Keys.Shift) != 0 && anchorNode != null && rows.Contains(anchorNode))
            {
                int from = rows.IndexOf(anchorNode);
                int to = rows.IndexOf(node);
                Node anchor = anchorNode;
                List<Node> range = rows.GetRange(Math.Min(from, to), Math.Abs(to - from) + 1)
                    .Where(candidate => candidate == node || MultiSelectRule != eMultiSelectRule.SameLevelAll || candidate.Level == node.Level)
                    .ToList();
                SelectOnly(anchor);
                foreach (Node candidate in range)
                {
                    SelectedNodes.Add(candidate);
                }
                anchorNode = anchor;
            }
            else if (selected && SelectedNodes.Count > 1)
            {
                // A press on a node of a multiple selection keeps the selection for dragging;
                // releasing without a drag selects the node alone.
                mouseDownDeferred = button == MouseButtons.Left;
            }
            else
            {
                SelectOnly(node);
            }
        }

        private bool FitsSelection(Node node)
        {
            if (MultiSelectRule == eMultiSelectRule.AnyNode || SelectedNodes.Count == 0)
            {
                return true;
            }
            Node first = SelectedNodes[0];
            return MultiSelectRule == eMultiSelectRule.SameLevelAll ? first.Level == node.Level : first.Parent == node.Parent;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (mouseDownNode != null && e.Button == MouseButtons.Left && DragDropEnabled && !dragging)
            {
                Size dragSize = SystemInformation.DragSize;
                if (Math.Abs(e.X - mouseDownPoint.X) > dragSize.Width || Math.Abs(e.Y - mouseDownPoint.Y) > dragSize.Height)
                {
                    dragging = true;
                    Cursor = Cursors.Hand;
                    // The real tree drags its nodes with the system drag and drop, so the drag
                    // enters the tree itself first.
                    OnDragEnter(new DragEventArgs(new DataObject(mouseDownNode), 0, e.X, e.Y, DragDropEffects.Move, DragDropEffects.Move));
                }
            }
            Node node = GetNodeAt(e.Location);
            if (node != hoverNode)
            {
                hoverNode = node;
                string tip = null;
                if (node != null)
                {
                    Cell cell = CellAt(node, e.X);
                    tip = cell != null && !string.IsNullOrEmpty(cell.Tooltip) ? cell.Tooltip : node.Tooltip;
                }
                toolTip.SetToolTip(this, string.IsNullOrEmpty(tip) ? null : tip);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Node downNode = mouseDownNode;
            mouseDownNode = null;
            if (dragging)
            {
                dragging = false;
                Cursor = Cursors.Default;
                Node target = GetNodeAt(e.Location);
                if (target != null && downNode != null)
                {
                    DropNodes(downNode, target);
                }
            }
            else if (downNode != null)
            {
                if (mouseDownDeferred)
                {
                    SelectOnly(downNode);
                }
                if (GetNodeAt(e.Location) == downNode)
                {
                    NodeClick?.Invoke(this, new TreeNodeMouseEventArgs(downNode, e.Button, e.Clicks, e.X, e.Y));
                }
            }
            mouseDownDeferred = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            Node node = GetNodeAt(e.Location);
            if (node != null && e.Button == MouseButtons.Left && node.Nodes.Count > 0)
            {
                node.Expanded = !node.Expanded;
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hoverNode = null;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (vScroll.Visible)
            {
                vScroll.Value = Clamp(vScroll.Value - Math.Sign(e.Delta) * 3 * RowHeight, vScroll);
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Moves the dragged nodes (the selection when the pressed node is selected) under the
        /// target node, between BeforeNodeDrop, which may cancel, and AfterNodeDrop.
        /// </summary>
        private void DropNodes(Node pressed, Node target)
        {
            List<Node> dragged = SelectedNodes.Contains(pressed) ? SelectedNodes.ToList() : new List<Node> { pressed };
            dragged.RemoveAll(node => node == target || IsAncestorOf(node, target) || node.Parent == target);
            if (dragged.Count == 0)
            {
                return;
            }
            Node primary = dragged.Contains(pressed) ? pressed : dragged[0];
            TreeDragDropEventArgs e = new TreeDragDropEventArgs(primary, primary.Parent, target);
            BeforeNodeDrop?.Invoke(this, e);
            if (e.Cancel)
            {
                return;
            }
            foreach (Node node in dragged)
            {
                target.Nodes.Add(node);
            }
            AfterNodeDrop?.Invoke(this, e);
        }

        private static bool IsAncestorOf(Node ancestor, Node node)
        {
            for (Node parent = node.Parent; parent != null; parent = parent.Parent)
            {
                if (parent == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            EnsureLayout();
            int row = selectedNode != null ? rows.IndexOf(selectedNode) : -1;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (row > 0)
                    {
                        SelectOnly(rows[row - 1]);
                    }
                    break;
                case Keys.Down:
                    if (row + 1 < rows.Count)
                    {
                        SelectOnly(rows[row + 1]);
                    }
                    break;
                case Keys.Left:
                    if (selectedNode != null && selectedNode.Expanded && selectedNode.Nodes.Count > 0)
                    {
                        selectedNode.Expanded = false;
                    }
                    else if (selectedNode?.Parent != null)
                    {
                        SelectOnly(selectedNode.Parent);
                    }
                    break;
                case Keys.Right:
                    if (selectedNode != null && !selectedNode.Expanded && selectedNode.Nodes.Count > 0)
                    {
                        selectedNode.Expanded = true;
                    }
                    break;
            }
            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
