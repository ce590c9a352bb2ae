// Stand-in for the DevComponents DotNetBar library: super tooltips, shown through the plain
// Windows Forms ToolTip for controls and as the ToolTip text of an item's views.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class SuperTooltipInfo
    {
        public SuperTooltipInfo()
        {
        }

        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            HeaderText = headerText;
            FooterText = footerText;
            BodyText = bodyText;
            BodyImage = bodyImage;
            FooterImage = footerImage;
            Color = color;
        }

        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public string BodyText { get; set; }
        public Image BodyImage { get; set; }
        public Image FooterImage { get; set; }
        public eTooltipColor Color { get; set; }

        /// <summary>The text a plain tooltip shows: header, body and footer on their own lines.</summary>
        internal string PlainText
        {
            get
            {
                string text = "";
                foreach (string part in new[] { HeaderText, BodyText, FooterText })
                {
                    if (!string.IsNullOrEmpty(part))
                    {
                        text = text.Length == 0 ? part : text + "\n" + part;
                    }
                }
                return text;
            }
        }
    }

    public class SuperTooltip : Component
    {
        private readonly ToolTip toolTip = new ToolTip();
        private bool enabled = true;

        public SuperTooltip()
        {
        }

        /// <summary>The tooltip of each component, keyed by the component.</summary>
        public Hashtable SuperTooltipInfoTable { get; } = new Hashtable();

        public SuperTooltipInfo DefaultTooltipSettings { get; set; }

        public string LicenseKey { get; set; }

        public bool ShowTooltipImmediately
        {
            get { return toolTip.InitialDelay == 0; }
            set { toolTip.InitialDelay = value ? 0 : 500; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                toolTip.Active = value;
                foreach (object key in SuperTooltipInfoTable.Keys)
                {
                    if (key is BaseItem item)
                    {
                        item.SuperTooltipEnabled = value;
                        item.Refresh();
                    }
                }
            }
        }

        /// <summary>Gives a component its tooltip; null takes it away.</summary>
        public void SetSuperTooltip(IComponent component, SuperTooltipInfo info)
        {
            if (component == null)
            {
                return;
            }
            if (info == null)
            {
                SuperTooltipInfoTable.Remove(component);
            }
            else
            {
                SuperTooltipInfoTable[component] = info;
            }
            // A plain ToolTip gets only the joined header, body and footer text, so the images and
            // Color are dropped, where DotNetBar draws them in a styled popup. LicenseKey and
            // DefaultTooltipSettings are never read.
            string text = info?.PlainText;
            if (component is Control control)
            {
                toolTip.SetToolTip(control, text);
            }
            else if (component is BaseItem item)
            {
                item.SuperTooltipEnabled = enabled;
                item.SuperTooltipText = text;
            }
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
