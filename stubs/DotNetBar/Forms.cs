// Stand-in for the DevComponents DotNetBar library: the Office 2007 style forms, built on the
// plain Windows Forms Form, and MessageBoxEx, which forwards to MessageBox.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class Office2007Form : Form
    {
        private string titleText;

        /// <summary>The caption shown in the title bar; it replaces Text there.</summary>
        public string TitleText
        {
            get { return titleText ?? Text; }
            set
            {
                titleText = value;
                Text = value;
            }
        }
    }

    public class Office2007RibbonForm : Office2007Form
    {
        private RibbonControl ribbonControl;

        /// <summary>The form's ribbon: the one set here or else the first one among its controls.</summary>
        public RibbonControl RibbonControl
        {
            get
            {
                if (ribbonControl != null)
                {
                    return ribbonControl;
                }
                foreach (Control control in Controls)
                {
                    if (control is RibbonControl ribbon)
                    {
                        return ribbon;
                    }
                }
                return null;
            }
            set { ribbonControl = value; }
        }
    }

    public static class MessageBoxEx
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}
