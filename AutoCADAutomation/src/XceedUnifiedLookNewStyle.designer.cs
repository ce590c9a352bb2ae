using Xceed.Grid;
using Xceed.Editors;
using System.Drawing;
using System.Windows.Forms;

namespace AutoCADAutomation
{
    public class XceedUnifiedLookNewStyle
    {
        public static Form GetStartUpFormNewStyle(Control userControl, string title)
        {
            userControl.Dock = DockStyle.Fill;

            Form startUpForm = new Form();
            startUpForm.SuspendLayout();

            startUpForm.BackColor = Color.White;
            startUpForm.ForeColor = Color.Black;
            startUpForm.Controls.Add(userControl);
            startUpForm.StartPosition = FormStartPosition.WindowsDefaultLocation;
            startUpForm.DockPadding.All = 8;
            startUpForm.Font = new Font("Verdana", 8.25f);
            startUpForm.ClientSize = new Size(800 + startUpForm.DockPadding.Left + startUpForm.DockPadding.Right, 574 + startUpForm.DockPadding.Top + startUpForm.DockPadding.Bottom);
            startUpForm.MinimumSize = startUpForm.Size;
            startUpForm.Text = title;

            startUpForm.ResumeLayout(false);

            return startUpForm;
        }
    }
}
