/*
 * A panel that frames a Fill-docked Xceed GridControl with a rounded, anti-aliased border and owns
 * one shared grid style sheet. The static constructor builds the style sheet once. SetGridStyle
 * and SetWinComboBoxStyle apply it to grids, detail grids and combo-box drop-downs. When a grid is
 * added or the panel resizes, corner pixels are cut from the grid's Region so the border drawn in
 * OnPaint shows at the rounded corners. The 2-pixel dock padding keeps the docked grid inside that
 * border line.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.Utils.Drawing;

namespace AutoCADAutomation
{
    public class XceedGridContainer : WinPanel
    {
        public XceedGridContainer()
        {
            // Opaque with AllPaintingInWmPaint skips the default background erase, so OnPaint does
            // all drawing, including the fill; double buffering avoids flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            DockPadding.All = 2;
        }

        /// <summary>
        /// The override only adds the attributes that hide BackColor from the property grid and
        /// from designer serialization; the value passes straight through to the base.
        /// </summary>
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

        /// <summary>
        /// The getter-only shadow hides DockPadding from the designer. The returned edges object
        /// can still be changed, as the constructor does.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new DockPaddingEdges DockPadding
        {
            get
            {
                return base.DockPadding;
            }
        }

        /// <summary>
        /// StyleSheet for the GridControl embedded in this container
        /// </summary>
        public static readonly StyleSheet GridStyleSheet;

        /// <summary>
        /// Runs once, before first use of the type, so every grid styled through this class shares
        /// the same StyleSheet instance.
        /// </summary>
        static XceedGridContainer()
        {
            // Build a grid style sheet that is used to style the grid control(s) in
            // this container
            StyleSheet gridStyleSheet = new StyleSheet();

            // Hide the border around the container since the container is providing
            // this
            gridStyleSheet.Grid.BorderStyle = BorderStyle.None;

            // Default fore and back color for the overall grid
            gridStyleSheet.Grid.BackColor = System.Drawing.Color.White;
            gridStyleSheet.Grid.ForeColor = System.Drawing.Color.Black;
            gridStyleSheet.Grid.Font = new System.Drawing.Font("Verdana", 8.25f);

            // The active selection uses the same white as the grid's back color, and the inactive
            // selection is blue-grey.
            gridStyleSheet.Grid.SelectionBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            gridStyleSheet.Grid.SelectionForeColor = System.Drawing.Color.Black;
            gridStyleSheet.Grid.InactiveSelectionBackColor = System.Drawing.Color.FromArgb(176, 183, 214);
            gridStyleSheet.Grid.InactiveSelectionForeColor = System.Drawing.Color.Black;
            gridStyleSheet.Grid.GridLineColor = System.Drawing.Color.LightGray;

            // Styling specific to the fixed footer bar
            gridStyleSheet.FixedFooter.ForeColor = System.Drawing.Color.FromArgb(23, 40, 111);
            gridStyleSheet.FixedFooter.BackColor = System.Drawing.Color.FromArgb(246, 246, 251);
            // Builds a bold copy of the Verdana 8.25 grid font for the footer.
            gridStyleSheet.FixedFooter.Font = new System.Drawing.Font(gridStyleSheet.Grid.Font, System.Drawing.FontStyle.Bold);

            // Styling specific to the "header", where the column headers are
            // displayed.  The ColumnManagerRow has no data in this grid, but represents
            // the header bar with the column names.
            gridStyleSheet.FixedHeader.ForeColor = gridStyleSheet.FixedFooter.ForeColor;
            gridStyleSheet.FixedHeader.BackColor = gridStyleSheet.FixedFooter.BackColor;
            gridStyleSheet.FixedHeader.Font = gridStyleSheet.FixedFooter.Font;

            // Styling specific to the "header" and "footer" since they are shown by default
            // in all GridControl instances contained in this container.
            gridStyleSheet.GridFooter.BackColor = System.Drawing.Color.FromArgb(246, 246, 251);
            gridStyleSheet.GridHeader.BackColor = gridStyleSheet.GridFooter.BackColor;

            // Styling specific to the ColumnManagerRow, which does case as the "main header"
            gridStyleSheet.ColumnManagerRow.BackColor = System.Drawing.Color.FromArgb(232, 233, 239);
            gridStyleSheet.ColumnManagerRow.ForeColor = System.Drawing.Color.FromArgb(136, 53, 1);
            gridStyleSheet.ColumnManagerRow.Font = new System.Drawing.Font(gridStyleSheet.Grid.Font, System.Drawing.FontStyle.Bold);

            gridStyleSheet.RowSelectorPane.BackColor = gridStyleSheet.ColumnManagerRow.BackColor;

            // Styling for other UI elements in the grid
            gridStyleSheet.GroupByRow.BackColor = System.Drawing.Color.FromArgb(197, 197, 201);
            gridStyleSheet.GroupByRow.CellBackColor = gridStyleSheet.ColumnManagerRow.BackColor;
            gridStyleSheet.GroupByRow.CellForeColor = gridStyleSheet.ColumnManagerRow.ForeColor;
            gridStyleSheet.GroupByRow.CellFont = gridStyleSheet.ColumnManagerRow.Font;

            gridStyleSheet.GroupMargin.BackColor = System.Drawing.Color.FromArgb(236, 236, 241);
            gridStyleSheet.GroupManagerRow.BackColor = gridStyleSheet.GroupMargin.BackColor;

            // Styling for the "first" and "second" rows (the "data").  We just need
            // to establish one style here, the second can just inherit from
            // gridStyleSheet.Default
            gridStyleSheet.DataRows.Add(new VisualGridElementStyle()); // DataRows[0]
            gridStyleSheet.DataRows[0].ForeColor = System.Drawing.Color.FromArgb(23, 40, 111);
            gridStyleSheet.DataRows[0].BackColor = System.Drawing.Color.FromArgb(254, 235, 200);

            // Only the fore color is set for the second data-row style.
            gridStyleSheet.DataRows.Add(new VisualGridElementStyle()); // DataRows[1]
            gridStyleSheet.DataRows[1].ForeColor = System.Drawing.Color.FromArgb(29, 50, 139);

            GridStyleSheet = gridStyleSheet;
        }

        /// <summary>
        /// Throws ArgumentNullException on a null grid before applying the shared sheet.
        /// </summary>
        public static void SetGridStyle(GridControl gridControl)
        {
            if (gridControl == null)
                throw new ArgumentNullException("gridControl");

            gridControl.ApplyStyleSheet(XceedGridContainer.GridStyleSheet);
        }

        public static void SetGridStyle(DetailGrid detailGrid)
        {
            if (detailGrid == null)
                throw new ArgumentNullException("detailGrid");

            detailGrid.ApplyStyleSheet(XceedGridContainer.GridStyleSheet);
        }


        /// <summary>
        /// The sheet sets Grid.BorderStyle to None, so the drop-down's own border style is saved
        /// first and put back afterwards. The active selection colors are copied to the inactive
        /// ones so a selection looks the same while the drop-down lacks focus.
        /// </summary>
        public static void SetWinComboBoxStyle(WinComboBox winComboBox)
        {
            if (winComboBox == null)
                throw new ArgumentNullException("winComboBox");

            GridControl dropDownControl = winComboBox.DropDownControl;

            BorderStyle borderStyle = dropDownControl.BorderStyle;
            XceedGridContainer.SetGridStyle(dropDownControl);

            dropDownControl.InactiveSelectionBackColor = dropDownControl.SelectionBackColor;
            dropDownControl.InactiveSelectionForeColor = dropDownControl.SelectionForeColor;
            dropDownControl.BorderStyle = borderStyle;
        }



        /// <summary>
        /// An added grid is clipped at once only if it is already docked Fill; otherwise it is
        /// clipped on the next resize.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            GridControl gridControl = e.Control as GridControl;

            if (gridControl != null)
                SetGridRegion(gridControl);

            base.OnControlAdded(e);
        }

        // Draw the border for the container
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;

            // A Transparent back color skips the fill, and with the Opaque style nothing else
            // paints the background.
            if (this.BackColor != Color.Transparent)
            {
                using (SolidBrush backBrush = new SolidBrush(this.BackColor))
                {
                    e.Graphics.FillRectangle(backBrush, rect);
                }
            }

            // Draw the border
            Size borderCornerSize = new Size(9, 9);

            // Shrinking by one keeps the right and bottom arcs inside the client area, since the
            // pen draws on the edge pixel. For a 200x100 panel, Right becomes 199 and the right
            // arcs start at x 190.
            rect.Width--;
            rect.Height--;

            using (GraphicsPath path = new GraphicsPath())
            {
                // Each corner is a quarter of a 9x9 ellipse, with start angles 180, 270, 0 and 90
                // running clockwise. CloseFigure then joins the arcs with straight edges.
                path.AddArc(rect.X, rect.Y, borderCornerSize.Width, borderCornerSize.Height, 180, 90);  // Top Left corner
                path.AddArc(rect.Right - borderCornerSize.Width, rect.Y, borderCornerSize.Width, borderCornerSize.Height, 270, 90);// Top Right corner
                path.AddArc(rect.Right - borderCornerSize.Width, rect.Bottom - borderCornerSize.Height, borderCornerSize.Width, borderCornerSize.Height, 0, 90); // Bottom right corner
                path.AddArc(rect.X, rect.Bottom - borderCornerSize.Height, borderCornerSize.Width, borderCornerSize.Height, 90, 90); // Bottom Left

                path.CloseFigure();

                rect.Width++;
                rect.Height++;

                using (Pen borderPen = new Pen(Color.FromArgb(188, 188, 198)))
                {
                    // The smoothing mode is restored in finally so anti-aliasing does not carry
                    // into base.OnPaint.
                    System.Drawing.Drawing2D.SmoothingMode smoothingMode = e.Graphics.SmoothingMode;

                    try
                    {
                        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        e.Graphics.DrawPath(borderPen, path);
                    }
                    finally
                    {
                        e.Graphics.SmoothingMode = smoothingMode;
                    }
                }
            }

            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // The layout runs first so the docked grid has its new size before its region is
            // rebuilt from its ClientRectangle.
            this.PerformLayout();
            this.SetGridRegion(null);

            base.OnResize(e);
        }

        private void SetGridRegion(GridControl gridControl)
        {
            // With no grid given, the first GridControl among the child controls is used.
            if (gridControl == null)
            {
                foreach (Control ctrl in this.Controls)
                {
                    gridControl = ctrl as GridControl;

                    if (gridControl != null)
                        break;
                }
            }

            // If we couldn't find a GridControl automatically Dock'd to Fill, we're done
            if (gridControl == null || gridControl.Dock != DockStyle.Fill)
                return;

            Rectangle clientRect = gridControl.ClientRectangle;
            Region oldRegion = gridControl.Region;

            // Cuts three pixels from each corner, a 2x1 strip plus a 1x1 pixel beside it, making a
            // step that follows the rounded border. At the top-left these are (0,0), (1,0) and
            // (0,1).
            Region gridClipRegion = new Region(clientRect);
            gridClipRegion.Exclude(new Rectangle(clientRect.X, clientRect.Y, 2, 1));
            gridClipRegion.Exclude(new Rectangle(clientRect.X, clientRect.Y + 1, 1, 1));
            gridClipRegion.Exclude(new Rectangle(clientRect.X, clientRect.Bottom - 1, 2, 1));
            gridClipRegion.Exclude(new Rectangle(clientRect.X, clientRect.Bottom - 2, 1, 1));
            gridClipRegion.Exclude(new Rectangle(clientRect.Right - 2, clientRect.Y, 2, 1));
            gridClipRegion.Exclude(new Rectangle(clientRect.Right - 1, clientRect.Y + 1, 1, 1));
            gridClipRegion.Exclude(new Rectangle(clientRect.Right - 2, clientRect.Bottom - 1, 2, 1));
            gridClipRegion.Exclude(new Rectangle(clientRect.Right - 1, clientRect.Bottom - 2, 1, 1));

            gridControl.Region = gridClipRegion;

            // The previous region is disposed only after the new one is assigned, so the grid
            // never holds a disposed region.
            if (oldRegion != null)
            {
                oldRegion.Dispose();
            }
        }
    }
}
