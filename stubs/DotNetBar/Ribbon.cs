// Stand-in for the DevComponents DotNetBar library: the ribbon, its panels and bars, and the
// plain bars. They are drawn the plain Windows Forms way: the ribbon is a quick-access strip and a
// tab strip above the panel of the selected tab, and a bar shows its items in a ToolStrip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Texts of the ribbon's own commands and dialogs.</summary>
    public class RibbonLocalization
    {
        public string MaximizeRibbonText { get; set; }
        public string MinimizeRibbonText { get; set; }
        public string QatAddItemText { get; set; }
        public string QatCustomizeMenuLabel { get; set; }
        public string QatCustomizeText { get; set; }
        public string QatDialogAddButton { get; set; }
        public string QatDialogCancelButton { get; set; }
        public string QatDialogCaption { get; set; }
        public string QatDialogCategoriesLabel { get; set; }
        public string QatDialogOkButton { get; set; }
        public string QatDialogPlacementCheckbox { get; set; }
        public string QatDialogRemoveButton { get; set; }
        public string QatPlaceAboveRibbonText { get; set; }
        public string QatPlaceBelowRibbonText { get; set; }
        public string QatRemoveItemText { get; set; }
    }

    /// <summary>
    /// The ribbon: a quick-access toolbar strip, a strip with the start button, the tabs and the
    /// other top items, and below them the panel of the selected tab.
    /// </summary>
    public class RibbonControl : Control, IItemHost
    {
        private readonly ToolStrip qatStrip;
        private readonly ToolStrip tabStrip;
        private RibbonTabItem selectedTab;
        private Font ribbonStripFont;
        private bool captionVisible = true;

        public RibbonControl()
        {
            Items = new SubItemsCollection(this);
            QuickToolbarItems = new SubItemsCollection(this);
            tabStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = true };
            qatStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            Controls.Add(tabStrip);
            Controls.Add(qatStrip);
            Dock = DockStyle.Top;
            Height = 145;
        }

        public event EventHandler SelectedRibbonTabChanged;

        /// <summary>The start button, the tabs and the other items of the tab strip.</summary>
        public SubItemsCollection Items { get; }

        public SubItemsCollection QuickToolbarItems { get; }

        /// <summary>The commands offered by the quick-access toolbar's customize menu.</summary>
        public List<BaseItem> QatFrequentCommands { get; } = new List<BaseItem>();

        public RibbonLocalization SystemText { get; } = new RibbonLocalization();

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public eDotNetBarStyle Style { get; set; }

        public Font KeyTipsFont { get; set; }

        public int TabGroupHeight { get; set; }

        public bool CaptionVisible
        {
            get { return captionVisible; }
            set
            {
                captionVisible = value;
                qatStrip.Visible = value;
            }
        }

        /// <summary>The font of the tab strip; null goes back to the control's font.</summary>
        public Font RibbonStripFont
        {
            get { return ribbonStripFont; }
            set
            {
                ribbonStripFont = value;
                tabStrip.Font = value ?? Font;
            }
        }

        public RibbonTabItem SelectedRibbonTabItem
        {
            get { return selectedTab; }
            set
            {
                if (selectedTab == value)
                {
                    return;
                }
                selectedTab = value;
                UpdateTabs();
                SelectedRibbonTabChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The names of the quick-access toolbar's items, in order, separated by commas.</summary>
        public string QatLayout
        {
            get { return string.Join(",", QuickToolbarItems.Select(item => item.Name)); }
            set
            {
                List<BaseItem> candidates = QuickToolbarItems.Concat(QatFrequentCommands).ToList();
                List<BaseItem> layout = new List<BaseItem>();
                foreach (string name in (value ?? "").Split(','))
                {
                    BaseItem item = candidates.FirstOrDefault(candidate => candidate.Name == name.Trim());
                    if (item != null && !layout.Contains(item))
                    {
                        layout.Add(item);
                    }
                }
                if (layout.Count == 0)
                {
                    return;
                }
                QuickToolbarItems.Clear();
                QuickToolbarItems.AddRange(layout.ToArray());
            }
        }

        public void SelectFirstVisibleRibbonTab()
        {
            RibbonTabItem first = Items.OfType<RibbonTabItem>().FirstOrDefault(tab => tab.Visible);
            if (first != null)
            {
                SelectedRibbonTabItem = first;
            }
        }

        public void RecalcLayout()
        {
            ((IItemHost)this).ItemsChanged();
            PerformLayout();
        }

        /// <summary>Adds a frequent command to the quick-access toolbar, or takes it off again.</summary>
        internal void ToggleQuickToolbarItem(BaseItem item)
        {
            if (QuickToolbarItems.Contains(item))
            {
                QuickToolbarItems.Remove(item);
                return;
            }
            int index = QuickToolbarItems.Count;
            for (int i = 0; i < QuickToolbarItems.Count; i++)
            {
                if (QuickToolbarItems[i] is QatCustomizeItem)
                {
                    index = i;
                    break;
                }
            }
            QuickToolbarItems.Insert(index, item);
        }

        /// <summary>Shows the selected tab's panel and hides the others.</summary>
        internal void UpdateTabs()
        {
            if (selectedTab == null || !Items.Contains(selectedTab))
            {
                selectedTab = Items.OfType<RibbonTabItem>().FirstOrDefault(tab => tab.Checked)
                    ?? Items.OfType<RibbonTabItem>().FirstOrDefault(tab => tab.Visible);
            }
            foreach (RibbonTabItem tab in Items.OfType<RibbonTabItem>())
            {
                ((ButtonItem)tab).Checked = tab == selectedTab;
                if (tab.Panel != null)
                {
                    tab.Panel.Visible = tab == selectedTab;
                }
            }
        }

        void IItemHost.ItemsChanged()
        {
            ItemViews.Fill(qatStrip, QuickToolbarItems);
            ItemViews.Fill(tabStrip, Items);
            UpdateTabs();
        }

        void IItemHost.ItemClicked(BaseItem item)
        {
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RibbonPanel)
            {
                e.Control.Dock = DockStyle.Fill;
                UpdateTabs();
            }
            // The strips are docked first so that the panels fill what is left below them.
            if (e.Control != qatStrip && e.Control != tabStrip)
            {
                tabStrip.SendToBack();
                qatStrip.SendToBack();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (ribbonStripFont == null)
            {
                tabStrip.Font = Font;
            }
        }
    }

    /// <summary>
    /// The page of a ribbon tab; its ribbon bars stand side by side. A bar with AutoOverflowEnabled
    /// that does not fit in what the bars before it leave folds into one button.
    /// </summary>
    public class RibbonPanel : Panel
    {
        public ElementStyle Style { get; } = new ElementStyle();

        public ElementStyle StyleMouseDown { get; } = new ElementStyle();

        public ElementStyle StyleMouseOver { get; } = new ElementStyle();

        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RibbonBar)
            {
                e.Control.Dock = DockStyle.Left;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // The bars docked left stand in the reverse order of Controls. While the panel is
            // hidden its bars count as hidden too, so it lays them out again when it shows.
            SuspendLayout();
            int left = DisplayRectangle.Left;
            foreach (RibbonBar bar in Controls.Cast<Control>().Reverse().OfType<RibbonBar>().Where(bar => bar.Visible))
            {
                bar.Fold(bar.AutoOverflowEnabled && left + bar.FullWidth > DisplayRectangle.Right);
                left += bar.Width;
            }
            ResumeLayout(false);
            base.OnLayout(levent);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                PerformLayout();
            }
        }
    }

    /// <summary>
    /// A group of a ribbon tab: each top item (a container or a single item) becomes a column of
    /// buttons, with the group's title below them. Folded, the bar is one button with its title
    /// that drops its items down.
    /// </summary>
    public class RibbonBar : Control, IItemHost
    {
        private readonly FlowLayoutPanel columns;
        private readonly Label title;
        private readonly ToolStripDropDownButton foldButton;
        private readonly ToolStrip foldStrip;
        private bool folded;

        public RibbonBar()
        {
            Items = new SubItemsCollection(this);
            columns = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, FlowDirection = FlowDirection.LeftToRight };
            title = new Label { Dock = DockStyle.Bottom, TextAlign = ContentAlignment.MiddleCenter, Height = 16 };
            foldButton = new ToolStripDropDownButton();
            foldStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Visible = false };
            foldStrip.Items.Add(foldButton);
            Controls.Add(columns);
            Controls.Add(title);
            Controls.Add(foldStrip);
        }

        /// <summary>Raised after any of the bar's items is clicked, with the item as sender.</summary>
        public event EventHandler ItemClick;

        public SubItemsCollection Items { get; }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public ElementStyle BackgroundMouseOverStyle { get; } = new ElementStyle();

        public ElementStyle TitleStyle { get; } = new ElementStyle();

        public ElementStyle TitleStyleMouseOver { get; } = new ElementStyle();

        public eDotNetBarStyle Style { get; set; }

        public bool AutoOverflowEnabled { get; set; }

        public bool ContainerControlProcessDialogKey { get; set; }

        public bool DragDropSupport { get; set; }

        public string LicenseKey { get; set; }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                title.Text = value;
                foldButton.Text = value;
                FitWidth();
            }
        }

        void IItemHost.ItemsChanged()
        {
            columns.SuspendLayout();
            foreach (Control column in columns.Controls.Cast<Control>().ToArray())
            {
                column.Dispose();
            }
            foreach (BaseItem item in Items)
            {
                columns.Controls.Add(CreateColumn(item));
            }
            columns.ResumeLayout();
            ItemViews.Fill(foldButton.DropDown, Items);
            FitWidth();
        }

        /// <summary>The width of the bar unfolded.</summary>
        internal int FullWidth
        {
            get
            {
                int width = columns.Controls.Cast<Control>().Sum(column => column.PreferredSize.Width + 2);
                return Math.Max(width, TextRenderer.MeasureText(Text ?? "", Font).Width + 8) + 4;
            }
        }

        /// <summary>Shows the bar as one button that drops its items down, or as its columns.</summary>
        internal void Fold(bool value)
        {
            if (folded == value)
            {
                return;
            }
            folded = value;
            columns.Visible = !value;
            title.Visible = !value;
            foldStrip.Visible = value;
            FitWidth();
        }

        /// <summary>
        /// A vertical container stacks its items, a row each; any other item is a row of buttons.
        /// The bar's width follows the rows when their texts change.
        /// </summary>
        private Control CreateColumn(BaseItem item)
        {
            if (item is ItemContainer container && container.LayoutOrientation == eOrientation.Vertical)
            {
                FlowLayoutPanel stack = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Margin = new Padding(1) };
                foreach (BaseItem inner in container.SubItems)
                {
                    Control row = CreateColumn(inner);
                    row.Margin = Padding.Empty;
                    stack.Controls.Add(row);
                }
                return stack;
            }
            ToolStrip column = new ToolStrip
            {
                GripStyle = ToolStripGripStyle.Hidden,
                AutoSize = true,
                Dock = DockStyle.None,
                Margin = new Padding(1)
            };
            ItemViews.Fill(column, new[] { item });
            column.SizeChanged += (sender, e) => FitWidth();
            return column;
        }

        void IItemHost.ItemClicked(BaseItem item)
        {
            ItemClick?.Invoke(item, EventArgs.Empty);
        }

        private void FitWidth()
        {
            Width = folded ? foldStrip.PreferredSize.Width + 4 : FullWidth;
        }
    }

    /// <summary>A bar of items, here a ToolStrip filling the control; a status bar docks at the bottom.</summary>
    public class Bar : Control, IItemHost, ISupportInitialize
    {
        private readonly ToolStrip strip;
        private eBarType barType;

        public Bar()
        {
            Items = new SubItemsCollection(this);
            strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };
            Controls.Add(strip);
            Height = strip.PreferredSize.Height;
        }

        public SubItemsCollection Items { get; }

        public eBarType BarType
        {
            get { return barType; }
            set
            {
                barType = value;
                if (value == eBarType.StatusBar && Dock == DockStyle.None)
                {
                    Dock = DockStyle.Bottom;
                }
            }
        }

        public bool AntiAlias { get; set; }

        public eGrabHandleStyle GrabHandleStyle { get; set; }

        public bool IsMaximized { get; set; }

        public int ItemSpacing { get; set; }

        public bool Stretch { get; set; }

        public eDotNetBarStyle Style { get; set; }

        public eDockSide DockSide { get; set; }

        void IItemHost.ItemsChanged()
        {
            ItemViews.Fill(strip, Items);
        }

        void IItemHost.ItemClicked(BaseItem item)
        {
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A bar that holds context menus; it is not shown itself.</summary>
    public class ContextMenuBar : Bar
    {
    }
}
