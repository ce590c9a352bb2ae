using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Xceed.Editors;

namespace AutoCADAutomation
{
    public class XceedOptionsContainerNewStyle : WinPanel
    {
        public XceedOptionsContainerNewStyle()
        {
            SetStyle(ControlStyles.UserPaint
                   | ControlStyles.Opaque
                   | ControlStyles.AllPaintingInWmPaint
                   | ControlStyles.DoubleBuffer, true);

            DockPadding.Bottom = 8;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DockPaddingEdges DockPadding
        {
            get { return base.DockPadding; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;

            using (SolidBrush backgroundBrush = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(backgroundBrush, rect);
            }

            base.OnPaint(e);
        }
        
    }
}
