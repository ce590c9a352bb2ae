// Stand-in for the DevComponents AdvTree library: the tree model (nodes, cells, collections),
// its event argument types and enumerations. The AdvTree control in AdvTree.cs shows it.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.AdvTree
{
    public enum eNodeExpandVisibility
    {
        Auto,
        Visible,
        Hidden
    }

    public enum eExpandButtonType
    {
        None,
        Rectangle,
        Ellipse
    }

    public enum eMultiSelectRule
    {
        SameParent,
        SameLevelAll,
        AnyNode
    }

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; }
    }

    public class AdvTreeNodeCancelEventArgs : EventArgs
    {
        public AdvTreeNodeCancelEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; }

        public bool Cancel { get; set; }
    }

    public class TreeDragDropEventArgs : EventArgs
    {
        public TreeDragDropEventArgs(Node node, Node oldParentNode, Node newParentNode)
        {
            Node = node;
            OldParentNode = oldParentNode;
            NewParentNode = newParentNode;
        }

        /// <summary>The dragged node.</summary>
        public Node Node { get; }

        public Node OldParentNode { get; }

        /// <summary>The node the dragged nodes were dropped on.</summary>
        public Node NewParentNode { get; }

        public bool Cancel { get; set; }
    }

    public class TreeNodeMouseEventArgs : MouseEventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseButtons button, int clicks, int x, int y)
            : base(button, clicks, x, y, 0)
        {
            Node = node;
        }

        public Node Node { get; }
    }

    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);

    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);

    public delegate void TreeDragDropEventHandler(object sender, TreeDragDropEventArgs e);

    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

    /// <summary>
    /// Only ImageIndex is kept here. The library's CellImages also holds images such as Image and
    /// ImageMouseOver, which this stub lacks.
    /// </summary>
    public class CellImages
    {
        private readonly Cell owner;
        private int imageIndex = -1;

        internal CellImages(Cell owner)
        {
            this.owner = owner;
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                imageIndex = value;
                owner.Changed();
            }
        }
    }

    /// <summary>A text with an image; a node shows its cells side by side, its own text first.</summary>
    public class Cell
    {
        private string text = "";

        public Cell()
        {
            Images = new CellImages(this);
        }

        public Cell(string text) : this()
        {
            this.text = text ?? "";
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                Changed();
            }
        }

        public string Tooltip { get; set; } = "";

        public CellImages Images { get; }

        public Node Parent { get; internal set; }

        internal void Changed()
        {
            Parent?.TreeControl?.InvalidateLayout();
        }

        internal Cell Copy()
        {
            Cell copy = new Cell(text);
            copy.Tooltip = Tooltip;
            copy.Images.ImageIndex = Images.ImageIndex;
            return copy;
        }
    }

    public class CellCollection : Collection<Cell>
    {
        private readonly Node owner;

        internal CellCollection(Node owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Cell item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
            item.Changed();
        }

        protected override void SetItem(int index, Cell item)
        {
            base.SetItem(index, item);
            item.Parent = owner;
            item.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            owner.TreeControl?.InvalidateLayout();
        }

        protected override void ClearItems()
        {
            foreach (Cell cell in this)
            {
                cell.Parent = null;
            }
            base.ClearItems();
            owner.TreeControl?.InvalidateLayout();
        }
    }

    public class Node
    {
        private bool expanded;
        private bool visible = true;

        public Node()
        {
            Cells = new CellCollection(this);
            Cells.Add(new Cell());
            Nodes = new NodeCollection(this);
        }

        public Node(string text) : this()
        {
            Cells[0].Text = text;
        }

        /// <summary>The node's own text, held by its first cell.</summary>
        public string Text
        {
            get { return Cells.Count > 0 ? Cells[0].Text : ""; }
            set { OwnCell.Text = value; }
        }

        /// <summary>The node's own image, the image of its first cell.</summary>
        public int ImageIndex
        {
            get { return Cells.Count > 0 ? Cells[0].Images.ImageIndex : -1; }
            set { OwnCell.Images.ImageIndex = value; }
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Tooltip { get; set; } = "";

        public bool Checked { get; set; }

        public Control HostedControl { get; set; }

        public eNodeExpandVisibility ExpandVisibility { get; set; }

        public CellCollection Cells { get; }

        public NodeCollection Nodes { get; }

        /// <summary>The cell last clicked in this node.</summary>
        public Cell SelectedCell { get; internal set; }

        public Node Parent { get; internal set; }

        /// <summary>The collection of the tree or node that holds this node.</summary>
        internal NodeCollection ParentCollection { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                TreeControl?.InvalidateLayout();
            }
        }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value)
                {
                    return;
                }
                AdvTree tree = TreeControl;
                if (tree != null && !tree.OnBeforeExpandChange(this, value))
                {
                    return;
                }
                expanded = value;
                tree?.InvalidateLayout();
            }
        }

        public int Level => Parent == null ? 0 : Parent.Level + 1;

        public int Index => ParentCollection?.IndexOf(this) ?? -1;

        public bool HasChildNodes => Nodes.Count > 0;

        /// <summary>The tree that shows this node, or null while it is in none.</summary>
        public AdvTree TreeControl
        {
            get
            {
                Node root = this;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }
                return root.ParentCollection?.RootTree;
            }
        }

        /// <summary>The next node shown below this one, skipping the content of collapsed nodes.</summary>
        public Node NextVisibleNode
        {
            get
            {
                if (expanded)
                {
                    Node child = Nodes.FirstOrDefault(n => n.Visible);
                    if (child != null)
                    {
                        return child;
                    }
                }
                Node current = this;
                while (current != null)
                {
                    NodeCollection siblings = current.ParentCollection;
                    if (siblings == null)
                    {
                        return null;
                    }
                    for (int i = siblings.IndexOf(current) + 1; i < siblings.Count; i++)
                    {
                        if (siblings[i].Visible)
                        {
                            return siblings[i];
                        }
                    }
                    current = current.Parent;
                }
                return null;
            }
        }

        private Cell OwnCell
        {
            get
            {
                if (Cells.Count == 0)
                {
                    Cells.Add(new Cell());
                }
                return Cells[0];
            }
        }

        public void Expand()
        {
            Expanded = true;
        }

        public void Collapse()
        {
            Expanded = false;
        }

        public void ExpandAll()
        {
            Expanded = true;
            foreach (Node child in Nodes.ToArray())
            {
                child.ExpandAll();
            }
        }

        public void CollapseAll()
        {
            foreach (Node child in Nodes.ToArray())
            {
                child.CollapseAll();
            }
            Expanded = false;
        }

        /// <summary>Expands the node's parents and scrolls the tree so that the node is shown.</summary>
        public void EnsureVisible()
        {
            for (Node parent = Parent; parent != null; parent = parent.Parent)
            {
                parent.Expanded = true;
            }
            TreeControl?.ScrollIntoView(this);
        }

        /// <summary>A copy of the node and its cells, without child nodes.</summary>
        public Node Copy()
        {
            Node copy = new Node();
            copy.Cells.Clear();
            foreach (Cell cell in Cells)
            {
                copy.Cells.Add(cell.Copy());
            }
            copy.Name = Name;
            copy.Tag = Tag;
            copy.Tooltip = Tooltip;
            copy.Checked = Checked;
            copy.HostedControl = HostedControl;
            copy.ExpandVisibility = ExpandVisibility;
            copy.visible = visible;
            copy.expanded = expanded;
            return copy;
        }

        /// <summary>A copy of the node with copies of all its child nodes.</summary>
        public Node DeepCopy()
        {
            Node copy = Copy();
            foreach (Node child in Nodes)
            {
                copy.Nodes.Add(child.DeepCopy());
            }
            return copy;
        }

        /// <summary>The texts of all cells, the node's own text first, separated by ", ".</summary>
        public override string ToString()
        {
            return string.Join(", ", Cells.Select(cell => cell.Text));
        }
    }

    /// <summary>
    /// A list of nodes: the root nodes of a tree, the child nodes of a node, a tree's selected
    /// nodes (adding and removing selects and deselects, with the tree's events), or a plain list.
    /// </summary>
    public class NodeCollection : Collection<Node>
    {
        private readonly Node ownerNode;
        private readonly AdvTree tree;
        private readonly bool isSelection;

        public NodeCollection()
        {
        }

        internal NodeCollection(Node owner)
        {
            ownerNode = owner;
        }

        internal NodeCollection(AdvTree tree, bool isSelection)
        {
            this.tree = tree;
            this.isSelection = isSelection;
        }

        /// <summary>The tree whose root nodes this collection holds.</summary>
        internal AdvTree RootTree => isSelection ? null : tree;

        private bool HoldsNodes => ownerNode != null || (tree != null && !isSelection);

        private AdvTree StructureTree => ownerNode != null ? ownerNode.TreeControl : RootTree;

        public new int Add(Node node)
        {
            if (isSelection)
            {
                return tree.SelectionAdd(node) ? IndexOf(node) : -1;
            }
            base.Add(node);
            return IndexOf(node);
        }

        public void AddRange(Node[] nodes)
        {
            foreach (Node node in nodes)
            {
                Add(node);
            }
        }

        public void CopyTo(Node[] array)
        {
            CopyTo(array, 0);
        }

        /// <summary>Sorts the nodes with the given comparer, which compares Node objects.</summary>
        public void Sort(IComparer comparer)
        {
            Node[] nodes = this.ToArray();
            Array.Sort(nodes, comparer);
            Items.Clear();
            foreach (Node node in nodes)
            {
                Items.Add(node);
            }
            StructureTree?.InvalidateLayout();
        }

        internal void AddWithoutEvents(Node node)
        {
            Items.Add(node);
        }

        internal void RemoveWithoutEvents(Node node)
        {
            Items.Remove(node);
        }

        internal void ClearWithoutEvents()
        {
            Items.Clear();
        }

        protected override void InsertItem(int index, Node item)
        {
            if (isSelection)
            {
                tree.SelectionAdd(item);
                return;
            }
            if (HoldsNodes)
            {
                if (item.ParentCollection == this)
                {
                    int old = IndexOf(item);
                    base.RemoveItem(old);
                    if (old < index)
                    {
                        index--;
                    }
                }
                AdvTree oldTree = null;
                if (item.ParentCollection != null && item.ParentCollection != this)
                {
                    // A node moves: it leaves its old place without losing its selection.
                    NodeCollection old = item.ParentCollection;
                    oldTree = old.StructureTree;
                    old.Items.Remove(item);
                    oldTree?.InvalidateLayout();
                }
                item.Parent = ownerNode;
                item.ParentCollection = this;
                base.InsertItem(index, item);
                AdvTree newTree = StructureTree;
                if (oldTree != null && oldTree != newTree)
                {
                    oldTree.ForgetNode(item);
                }
                newTree?.InvalidateLayout();
                return;
            }
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Node item)
        {
            RemoveAt(index);
            Insert(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Node node = this[index];
            if (isSelection)
            {
                tree.SelectionRemove(node);
                return;
            }
            AdvTree structureTree = StructureTree;
            base.RemoveItem(index);
            if (HoldsNodes)
            {
                Detach(node, structureTree);
            }
        }

        protected override void ClearItems()
        {
            if (isSelection)
            {
                tree.SelectionClear();
                return;
            }
            AdvTree structureTree = StructureTree;
            Node[] nodes = this.ToArray();
            base.ClearItems();
            if (HoldsNodes)
            {
                foreach (Node node in nodes)
                {
                    Detach(node, structureTree);
                }
            }
        }

        private void Detach(Node node, AdvTree structureTree)
        {
            node.Parent = null;
            node.ParentCollection = null;
            structureTree?.ForgetNode(node);
        }
    }
}
