// Stand-in for the DevComponents DotNetBar library: the side navigation (the program's file
// menu). Its items stand in a column on the left; an item with a panel shows that panel on the
// right when clicked, an item without one raises Click. The program opens and closes the side
// navigation through Visible.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class SideNav : Control, IItemHost
    {
        private readonly ToolStrip itemStrip;

        public SideNav()
        {
            Items = new SubItemsCollection(this);
            itemStrip = new ToolStrip
            {
                Dock = DockStyle.Left,
                LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow,
                GripStyle = ToolStripGripStyle.Hidden,
                AutoSize = false,
                Width = 170
            };
            Controls.Add(itemStrip);
        }

        public SubItemsCollection Items { get; }

        /// <summary>Shows the panel of the given item and hides the other panels.</summary>
        internal void ShowPanelOf(SideNavItem selected)
        {
            foreach (SideNavItem item in Items.OfType<SideNavItem>())
            {
                if (item.Panel != null)
                {
                    item.SetChecked(item == selected);
                    item.Panel.Visible = item == selected;
                }
            }
        }

        void IItemHost.ItemsChanged()
        {
            ItemViews.Fill(itemStrip, Items);
            foreach (ToolStripItem view in itemStrip.Items)
            {
                view.AutoSize = false;
                view.Size = new Size(itemStrip.Width - 4, 22);
                view.TextAlign = ContentAlignment.MiddleLeft;
            }
            SideNavItem shown = Items.OfType<SideNavItem>().FirstOrDefault(item => item.Panel != null && item.Checked);
            if (shown != null)
            {
                ShowPanelOf(shown);
            }
        }

        void IItemHost.ItemClicked(BaseItem item)
        {
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is SideNavPanel)
            {
                e.Control.Dock = DockStyle.Fill;
                // The item column is docked first so that the panel fills the rest.
                itemStrip.SendToBack();
            }
        }
    }

    public class SideNavPanel : Panel
    {
    }

    public class SideNavItem : ButtonItem
    {
        private SideNavPanel panel;

        public SideNavPanel Panel
        {
            get { return panel; }
            set
            {
                panel = value;
                if (panel != null && Checked)
                {
                    (Host as SideNav)?.ShowPanelOf(this);
                }
            }
        }

        public new bool Checked
        {
            get { return base.Checked; }
            set
            {
                base.Checked = value;
                if (value && panel != null)
                {
                    (Host as SideNav)?.ShowPanelOf(this);
                }
            }
        }

        internal void SetChecked(bool value)
        {
            base.Checked = value;
        }

        internal override void OnUserClick()
        {
            if (panel != null)
            {
                (Host as SideNav)?.ShowPanelOf(this);
            }
            base.OnUserClick();
        }
    }
}
