/*
 * A panel that paints its own solid background in OnPaint and keeps 8 pixels of dock padding at
 * the bottom. BackColor and DockPadding are hidden from the property grid and designer
 * serialization.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.Utils.Drawing;

namespace AutoCADAutomation
{
    public class XceedOptionsContainer : WinPanel
    {
        public XceedOptionsContainer()
        {
            // With the default erase turned off, the fill in OnPaint is the only background
            // drawing. Unlike the grid container, the fill also runs for a Transparent back color.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            DockPadding.Bottom = 8;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new DockPaddingEdges DockPadding
        {
            get
            {
                return base.DockPadding;
            }
        }

        // Draw the background for the container
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;

            using (SolidBrush backBrush = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(backBrush, rect);
            }

           base.OnPaint(e);
        }
    }
}
