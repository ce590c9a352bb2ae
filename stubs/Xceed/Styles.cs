// Stand-in for the Xceed Grid library: element styles and style sheets. A GridControl reads
// them when it paints its hosted view (see GridControl.ApplyStyleSheet and the cell formatting).
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
    /// <summary>
    /// Colours of an element; Color.Empty means "not set", so the element keeps its default.
    /// </summary>
    public class GridElementStyle
    {
        public Color BackColor { get; set; } = Color.Empty;

        public Color ForeColor { get; set; } = Color.Empty;
    }

    public class VisualGridElementStyle : GridElementStyle
    {
        public VisualGridElementStyle()
        {
        }

        public Font Font { get; set; }

        public BorderStyle BorderStyle { get; set; } = BorderStyle.FixedSingle;

        public Color CellBackColor { get; set; } = Color.Empty;

        public Font CellFont { get; set; }

        public Color CellForeColor { get; set; } = Color.Empty;

        public Color GridLineColor { get; set; } = Color.Empty;

        public Color InactiveSelectionBackColor { get; set; } = Color.Empty;

        public Color InactiveSelectionForeColor { get; set; } = Color.Empty;

        public Color SelectionBackColor { get; set; } = Color.Empty;

        public Color SelectionForeColor { get; set; } = Color.Empty;
    }

    /// <summary>
    /// A set of element styles that ApplyStyleSheet copies onto a grid.
    /// </summary>
    public class StyleSheet
    {
        public StyleSheet()
        {
            DataRows = new VisualGridElementStyleList(null);
        }

        public VisualGridElementStyle Grid { get; } = new VisualGridElementStyle();

        public VisualGridElementStyle ColumnManagerRow { get; } = new VisualGridElementStyle();

        public VisualGridElementStyle FixedFooter { get; } = new VisualGridElementStyle();

        public VisualGridElementStyleList DataRows { get; }

        public VisualGridElementStyle GroupByRow { get; } = new VisualGridElementStyle();

        public VisualGridElementStyle FixedHeader { get; } = new VisualGridElementStyle();

        public VisualGridElementStyle GridFooter { get; } = new VisualGridElementStyle();

        public VisualGridElementStyle GroupMargin { get; } = new VisualGridElementStyle();

        public VisualGridElementStyle GridHeader { get; } = new VisualGridElementStyle();

        public VisualGridElementStyle GroupManagerRow { get; } = new VisualGridElementStyle();

        public VisualGridElementStyle RowSelectorPane { get; } = new VisualGridElementStyle();
    }
}
