// Stand-in for the DevComponents DotNetBar library: the items that ribbons, bars, menus and the
// side navigation hold. An item keeps its own state (Text, Enabled, Visible, Checked, sub-items)
// and is shown through plain ToolStrip items that its host control makes; a click on such a view,
// or a call to RaiseClick, does what a user's click does.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A control that shows items and is told when they change or are clicked.</summary>
    internal interface IItemHost
    {
        void ItemsChanged();

        void ItemClicked(BaseItem item);
    }

    public class SubItemsCollection : Collection<BaseItem>
    {
        private readonly BaseItem ownerItem;
        private readonly IItemHost ownerHost;

        internal SubItemsCollection(BaseItem owner)
        {
            ownerItem = owner;
        }

        internal SubItemsCollection(IItemHost owner)
        {
            ownerHost = owner;
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                Items.Add(item);
                Attach(item);
            }
            Changed();
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            Attach(item);
            Changed();
        }

        protected override void SetItem(int index, BaseItem item)
        {
            base.SetItem(index, item);
            Attach(item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        private void Attach(BaseItem item)
        {
            item.Parent = ownerItem;
            item.DirectHost = ownerHost;
        }

        private void Changed()
        {
            if (ownerItem != null)
            {
                ownerItem.Host?.ItemsChanged();
            }
            else
            {
                ownerHost?.ItemsChanged();
            }
        }
    }

    public class BaseItem : Component
    {
        private string text = "";
        private bool enabled = true;
        private bool visible = true;
        private string tooltip = "";
        private string superTooltipText;
        private readonly List<ToolStripItem> views = new List<ToolStripItem>();

        public BaseItem()
        {
            SubItems = new SubItemsCollection(this);
        }

        public string Name { get; set; }

        public virtual string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                UpdateViews();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                UpdateViews();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                UpdateViews();
            }
        }

        public string Tooltip
        {
            get { return tooltip; }
            set
            {
                tooltip = value ?? "";
                UpdateViews();
            }
        }

        public SubItemsCollection SubItems { get; }

        /// <summary>The item whose SubItems hold this item, or null at the top of a control.</summary>
        public BaseItem Parent { get; internal set; }

        public event EventHandler Click;

        /// <summary>Clicks the item the way a user does; a disabled item ignores it.</summary>
        public void RaiseClick()
        {
            if (!Enabled)
            {
                return;
            }
            OnUserClick();
        }

        /// <summary>Redraws the item's views with its current state.</summary>
        public void Refresh()
        {
            UpdateViews();
        }

        internal IItemHost DirectHost { get; set; }

        /// <summary>The control showing this item, found through the item's parents.</summary>
        internal IItemHost Host
        {
            get
            {
                BaseItem item = this;
                while (item.Parent != null)
                {
                    item = item.Parent;
                }
                return item.DirectHost;
            }
        }

        internal string SuperTooltipText
        {
            get { return superTooltipText; }
            set
            {
                superTooltipText = value;
                UpdateViews();
            }
        }

        internal bool SuperTooltipEnabled { get; set; } = true;

        /// <summary>What a user's click does: the item's own action, then Click.</summary>
        internal virtual void OnUserClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            Host?.ItemClicked(this);
        }

        /// <summary>Makes a ToolStrip item that shows this item; null when it has no view.</summary>
        internal virtual ToolStripItem CreateView(bool inMenu)
        {
            ToolStripItem view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            view.Click += (sender, e) => RaiseClick();
            return RegisterView(view);
        }

        internal ToolStripItem RegisterView(ToolStripItem view)
        {
            views.Add(view);
            view.Disposed += (sender, e) => views.Remove(view);
            ApplyToView(view);
            return view;
        }

        internal void UpdateViews()
        {
            foreach (ToolStripItem view in views.ToArray())
            {
                ApplyToView(view);
            }
        }

        internal virtual void ApplyToView(ToolStripItem view)
        {
            view.Text = Text;
            view.Enabled = Enabled;
            if (view.Available != Visible)
            {
                view.Available = Visible;
                // Mono lays the strip out again when an item goes, not when one comes back.
                view.Owner?.PerformLayout();
            }
            string tip = SuperTooltipEnabled && !string.IsNullOrEmpty(superTooltipText) ? superTooltipText : tooltip;
            view.ToolTipText = string.IsNullOrEmpty(tip) ? null : tip;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (ToolStripItem view in views.ToArray())
                {
                    view.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>Runs a handler for every item that names it when one of them is clicked.</summary>
    public class Command : Component
    {
        public Command()
        {
        }

        public Command(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; }

        /// <summary>Raised with the clicked item as sender.</summary>
        public event EventHandler Executed;

        internal void Execute(BaseItem source)
        {
            Executed?.Invoke(source, EventArgs.Empty);
        }
    }

    public class ButtonItem : BaseItem
    {
        private bool isChecked;
        private Image image;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (value && !string.IsNullOrEmpty(OptionGroup))
                {
                    IEnumerable<BaseItem> siblings = Parent != null ? (IEnumerable<BaseItem>)Parent.SubItems : new BaseItem[0];
                    foreach (BaseItem sibling in siblings)
                    {
                        if (sibling != this && sibling is ButtonItem button && button.OptionGroup == OptionGroup)
                        {
                            button.Checked = false;
                        }
                    }
                }
                UpdateViews();
            }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                UpdateViews();
            }
        }

        /// <summary>Buttons sharing an option group behave like radio buttons.</summary>
        public string OptionGroup { get; set; }

        public Command Command { get; set; }

        public object CommandParameter { get; set; }

        /// <summary>
        /// FixedSize, ButtonStyle, ColorTable, the Symbol settings, KeyTips, AutoExpandOnClick,
        /// ItemAlignment and SubItemsExpandWidth are only stored in this stub. ApplyToView never
        /// reads them, so none of them changes a view. DotNetBar, by contrast, sizes, colours,
        /// draws and expands the button by them.
        /// </summary>
        public Size FixedSize { get; set; }

        public eButtonStyle ButtonStyle { get; set; }

        public eButtonColor ColorTable { get; set; }

        public string Symbol { get; set; }

        public Color SymbolColor { get; set; }

        public float SymbolSize { get; set; }

        public eSymbolSet SymbolSet { get; set; }

        public string KeyTips { get; set; }

        public bool AutoExpandOnClick { get; set; }

        public eItemAlignment ItemAlignment { get; set; }

        public int SubItemsExpandWidth { get; set; }

        internal override void OnUserClick()
        {
            if (!string.IsNullOrEmpty(OptionGroup))
            {
                Checked = true;
            }
            base.OnUserClick();
            Command?.Execute(this);
        }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            if (SubItems.Count == 0)
            {
                return base.CreateView(inMenu);
            }
            ToolStripDropDownItem view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            foreach (BaseItem item in ItemViews.Flatten(SubItems))
            {
                ToolStripItem child = item.CreateView(true);
                if (child != null)
                {
                    view.DropDownItems.Add(child);
                }
            }
            return RegisterView(view);
        }

        internal override void ApplyToView(ToolStripItem view)
        {
            base.ApplyToView(view);
            view.Image = image;
            view.DisplayStyle = image != null && string.IsNullOrEmpty(Text) ? ToolStripItemDisplayStyle.Image
                : image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
            if (view is ToolStripButton button)
            {
                button.Checked = isChecked;
            }
            else if (view is ToolStripMenuItem menuItem)
            {
                menuItem.Checked = isChecked;
            }
        }
    }

    public class CheckBoxChangeEventArgs : EventArgs
    {
        public CheckBoxChangeEventArgs(CheckBoxItem checkBoxItem)
        {
            CheckBoxItem = checkBoxItem;
        }

        public CheckBoxItem CheckBoxItem { get; }
    }

    public delegate void CheckBoxChangeEventHandler(object sender, CheckBoxChangeEventArgs e);

    /// <summary>A check box item; a click toggles Checked.</summary>
    public class CheckBoxItem : BaseItem
    {
        private bool isChecked;

        public event CheckBoxChangeEventHandler CheckedChanged;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                UpdateViews();
                CheckedChanged?.Invoke(this, new CheckBoxChangeEventArgs(this));
            }
        }

        internal override void OnUserClick()
        {
            Checked = !Checked;
            base.OnUserClick();
        }

        internal override void ApplyToView(ToolStripItem view)
        {
            base.ApplyToView(view);
            // Outside a menu the view is a plain button, and a bracket mark in its text stands in
            // for the check box DotNetBar draws. A menu item shows the state through its own
            // Checked instead, so its text is set back to Text alone.
            view.Text = (isChecked ? "[x] " : "[  ] ") + Text;
            if (view is ToolStripMenuItem menuItem)
            {
                menuItem.Checked = isChecked;
                menuItem.Text = Text;
            }
        }
    }

    public class LabelItem : BaseItem
    {
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                UpdateViews();
            }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                UpdateViews();
            }
        }

        public int PaddingLeft { get; set; }

        public int PaddingRight { get; set; }

        /// <summary>
        /// SingleLineColor and Stretch are stored but never reach the label's view in this stub,
        /// unlike DotNetBar, which draws and sizes the label by them.
        /// </summary>
        public Color SingleLineColor { get; set; }

        public bool Stretch { get; set; }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripLabel view = new ToolStripLabel();
            view.Click += (sender, e) => RaiseClick();
            return RegisterView(view);
        }

        internal override void ApplyToView(ToolStripItem view)
        {
            base.ApplyToView(view);
            view.Padding = new Padding(PaddingLeft, 0, PaddingRight, 0);
            if (!backColor.IsEmpty)
            {
                view.BackColor = backColor;
            }
            if (!foreColor.IsEmpty)
            {
                view.ForeColor = foreColor;
            }
        }
    }

    /// <summary>Groups items; its sub-items are shown in its place.</summary>
    public class ItemContainer : BaseItem
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public ElementStyle TitleStyle { get; } = new ElementStyle();

        public ElementStyle TitleMouseOverStyle { get; } = new ElementStyle();

        public eOrientation LayoutOrientation { get; set; }

        public Size FixedSize { get; set; }

        /// <summary>
        /// LayoutOrientation, FixedSize and the three styles are never read, because the container
        /// makes no view of its own. Its sub-items appear flat in the host's strip rather than laid
        /// out in the container's own box as DotNetBar does.
        /// </summary>
        internal override ToolStripItem CreateView(bool inMenu)
        {
            return null;
        }
    }

    /// <summary>An item that would host a control; the program puts none in it.</summary>
    public class ControlContainerItem : BaseItem
    {
        public bool AllowItemResize { get; set; }

        public eMenuVisibility MenuVisibility { get; set; }

        /// <summary>
        /// Returns no view, so the item takes no place in the strip, unlike DotNetBar, which shows
        /// the control it hosts. AllowItemResize and MenuVisibility are never read.
        /// </summary>
        internal override ToolStripItem CreateView(bool inMenu)
        {
            return null;
        }
    }

    /// <summary>The application button at the start of the ribbon's tab strip.</summary>
    public class Office2007StartButton : ButtonItem
    {
        public bool BackstageTabEnabled { get; set; }

        public bool CanCustomize { get; set; }

        public Cursor Cursor { get; set; }

        public eHotTrackingStyle HotTrackingStyle { get; set; }

        public Size ImageFixedSize { get; set; }

        public int ImagePaddingHorizontal { get; set; }

        public int ImagePaddingVertical { get; set; }

        public ePopupType PopupType { get; set; }

        public bool ShowSubItems { get; set; } = true;

        /// <summary>
        /// Shows only a bold text button that never lists its sub-items, so ShowSubItems, PopupType
        /// and the image settings have no effect. DotNetBar opens the application menu from this
        /// button.
        /// </summary>
        internal override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripButton view = new ToolStripButton();
            view.Font = new Font(view.Font, FontStyle.Bold);
            view.Click += (sender, e) => RaiseClick();
            return RegisterView(view);
        }

        internal override void ApplyToView(ToolStripItem view)
        {
            base.ApplyToView(view);
            view.DisplayStyle = ToolStripItemDisplayStyle.Text;
        }
    }

    /// <summary>A ribbon tab; clicking it selects it and shows its panel.</summary>
    public class RibbonTabItem : ButtonItem
    {
        private RibbonPanel panel;

        public RibbonPanel Panel
        {
            get { return panel; }
            set
            {
                panel = value;
                (Host as RibbonControl)?.UpdateTabs();
            }
        }

        public new bool Checked
        {
            get { return base.Checked; }
            set
            {
                base.Checked = value;
                if (value && Host is RibbonControl ribbon)
                {
                    ribbon.SelectedRibbonTabItem = this;
                }
            }
        }

        /// <summary>Selects the tab as a click on it does, without raising Click.</summary>
        public void Select()
        {
            if (Host is RibbonControl ribbon)
            {
                ribbon.SelectedRibbonTabItem = this;
            }
            else
            {
                base.Checked = true;
            }
        }

        internal override void OnUserClick()
        {
            Select();
            base.OnUserClick();
        }
    }

    public class ColorPreviewEventArgs : EventArgs
    {
        public ColorPreviewEventArgs(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public delegate void ColorPreviewEventHandler(object sender, ColorPreviewEventArgs e);

    /// <summary>
    /// A colour picker item. A click opens a colour dialog: Expanded is true while it is open
    /// (ExpandChange is raised on opening and closing), and a colour picked in it becomes
    /// SelectedColor, raising ColorPreview and SelectedColorChanged before the close.
    /// </summary>
    public class ColorPickerDropDown : ButtonItem
    {
        private Color selectedColor = Color.Empty;
        private bool expanded;

        public event EventHandler SelectedColorChanged;

        public event ColorPreviewEventHandler ColorPreview;

        public event EventHandler ExpandChange;

        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                if (selectedColor == value)
                {
                    return;
                }
                selectedColor = value;
                SelectedColorChanged?.Invoke(this, EventArgs.Empty);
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
                expanded = value;
                ExpandChange?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override void OnUserClick()
        {
            Expanded = true;
            try
            {
                // Opens the standard Windows colour dialog where DotNetBar drops down its own
                // colour palette. ColorPreview is raised once, with the chosen colour, rather than
                // for each colour the mouse moves over as in DotNetBar.
                using (ColorDialog dialog = new ColorDialog())
                {
                    dialog.Color = selectedColor.IsEmpty ? Color.White : selectedColor;
                    dialog.FullOpen = true;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        ColorPreview?.Invoke(this, new ColorPreviewEventArgs(dialog.Color));
                        SelectedColor = dialog.Color;
                    }
                }
            }
            finally
            {
                Expanded = false;
            }
            base.OnUserClick();
        }
    }

    /// <summary>The quick-access toolbar's drop-down that adds and removes its frequent commands.</summary>
    public class QatCustomizeItem : BaseItem
    {
        internal override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripDropDownButton view = new ToolStripDropDownButton();
            view.DropDownOpening += (sender, e) => FillMenu(view);
            view.DropDownItems.Add(new ToolStripMenuItem());
            return RegisterView(view);
        }

        internal override void ApplyToView(ToolStripItem view)
        {
            base.ApplyToView(view);
            view.Text = string.IsNullOrEmpty(Text) ? "\u25BE" : Text;
        }

        private void FillMenu(ToolStripDropDownButton view)
        {
            view.DropDownItems.Clear();
            RibbonControl ribbon = Host as RibbonControl;
            if (ribbon == null)
            {
                return;
            }
            foreach (BaseItem command in ribbon.QatFrequentCommands)
            {
                BaseItem target = command;
                ToolStripMenuItem entry = new ToolStripMenuItem(string.IsNullOrEmpty(command.Text) ? command.Name : command.Text);
                entry.Checked = ribbon.QuickToolbarItems.Contains(command);
                entry.Click += (sender, e) => ribbon.ToggleQuickToolbarItem(target);
                view.DropDownItems.Add(entry);
            }
        }
    }

    internal static class ItemViews
    {
        /// <summary>The items to show for a list: containers give way to their sub-items.</summary>
        internal static IEnumerable<BaseItem> Flatten(IEnumerable<BaseItem> items)
        {
            foreach (BaseItem item in items)
            {
                if (item is ItemContainer)
                {
                    foreach (BaseItem inner in Flatten(item.SubItems))
                    {
                        yield return inner;
                    }
                }
                else
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Fills a strip with the views of the items, replacing what it showed; a drop-down gets
        /// menu items.
        /// </summary>
        internal static void Fill(ToolStrip strip, IEnumerable<BaseItem> items)
        {
            strip.SuspendLayout();
            ToolStripItem[] old = new ToolStripItem[strip.Items.Count];
            strip.Items.CopyTo(old, 0);
            strip.Items.Clear();
            foreach (ToolStripItem item in old)
            {
                item.Dispose();
            }
            foreach (BaseItem item in Flatten(items))
            {
                ToolStripItem view = item.CreateView(strip is ToolStripDropDown);
                if (view != null)
                {
                    strip.Items.Add(view);
                }
            }
            strip.ResumeLayout();
        }
    }
}
