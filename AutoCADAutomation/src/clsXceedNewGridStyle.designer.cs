using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using Xceed.Grid;
using Xceed.Editors;

namespace AutoCADAutomation
{
    public class clsXceedNewGridStyle : WinPanel
    {
        public static readonly StyleSheet GridStyleSheet = new StyleSheet();

        static clsXceedNewGridStyle()
        {
            // Grid.Grid contains base default info, it must be set first
            GridStyleSheet.Grid.BorderStyle = BorderStyle.None;
            GridStyleSheet.Grid.BackColor = Color.White;
            GridStyleSheet.Grid.ForeColor = Color.Black;
            GridStyleSheet.Grid.Font = new Font("Verdana", 8.25f);

            GridStyleSheet.Grid.SelectionBackColor = SystemColors.Highlight;
            GridStyleSheet.Grid.SelectionForeColor = Color.White;
            GridStyleSheet.Grid.InactiveSelectionBackColor = Color.FromArgb(176, 183, 214);
            GridStyleSheet.Grid.InactiveSelectionForeColor = Color.Black;
            GridStyleSheet.Grid.GridLineColor = Color.LightGray;

            GridStyleSheet.FixedFooter.ForeColor = Color.FromArgb(23, 40, 111);
            GridStyleSheet.FixedFooter.BackColor = Color.FromArgb(246, 246, 251);
            GridStyleSheet.FixedFooter.Font = new Font(GridStyleSheet.Grid.Font, FontStyle.Bold);

            GridStyleSheet.FixedHeader.ForeColor = GridStyleSheet.FixedFooter.ForeColor;
            GridStyleSheet.FixedHeader.BackColor = GridStyleSheet.FixedFooter.BackColor;
            GridStyleSheet.FixedHeader.Font = GridStyleSheet.FixedFooter.Font;

            GridStyleSheet.GridFooter.BackColor = Color.FromArgb(246, 246, 251);
            GridStyleSheet.GridHeader.BackColor = GridStyleSheet.GridFooter.BackColor;

            GridStyleSheet.ColumnManagerRow.BackColor = Color.FromArgb(232, 233, 239);
            GridStyleSheet.ColumnManagerRow.ForeColor = Color.FromArgb(136, 53, 1);
            GridStyleSheet.ColumnManagerRow.Font = new Font(GridStyleSheet.Grid.Font, FontStyle.Bold);

            GridStyleSheet.RowSelectorPane.BackColor = GridStyleSheet.ColumnManagerRow.BackColor;

            GridStyleSheet.GroupByRow.BackColor = Color.FromArgb(197, 197, 201);
            GridStyleSheet.GroupByRow.CellBackColor = GridStyleSheet.ColumnManagerRow.BackColor;
            GridStyleSheet.GroupByRow.CellForeColor = GridStyleSheet.ColumnManagerRow.ForeColor;
            GridStyleSheet.GroupByRow.CellFont = GridStyleSheet.ColumnManagerRow.Font;

            GridStyleSheet.GroupMargin.BackColor = Color.FromArgb(236, 236, 241);
            GridStyleSheet.GroupManagerRow.BackColor = GridStyleSheet.GroupMargin.BackColor;

            GridStyleSheet.DataRows.Add(new VisualGridElementStyle());
            GridStyleSheet.DataRows[0].ForeColor = Color.FromArgb(23, 40, 111);
            GridStyleSheet.DataRows[0].BackColor = Color.FromArgb(193, 205, 193);
            GridStyleSheet.DataRows.Add(new VisualGridElementStyle());
            GridStyleSheet.DataRows[1].ForeColor = Color.FromArgb(29, 50, 139);
        }

        public static void SetGridStyleNewStyle(GridControl gridControl)
        {
            if (gridControl == null)
                throw new System.ArgumentNullException("gridControl");

            gridControl.ApplyStyleSheet(GridStyleSheet);
        }

        public static void SetGridStyleNewStyle(DetailGrid detailGrid)
        {
            if (detailGrid == null)
                throw new System.ArgumentNullException("detailGrid");

            detailGrid.ApplyStyleSheet(GridStyleSheet);
        }

        public static void SetWinComboBoxStyleNewStyle(WinComboBox winComboBox)
        {
            if (winComboBox == null)
                throw new System.ArgumentNullException("winComboBox");

            GridControl dropDownGridControl = winComboBox.DropDownControl;
            BorderStyle currentBorderStyle = dropDownGridControl.BorderStyle;

            XceedGridContainer.SetGridStyle(dropDownGridControl);

            dropDownGridControl.InactiveSelectionBackColor = dropDownGridControl.SelectionBackColor;
            dropDownGridControl.InactiveSelectionForeColor = dropDownGridControl.SelectionForeColor;

            dropDownGridControl.BorderStyle = currentBorderStyle;
        }

        public clsXceedNewGridStyle()
        {
            SetStyle(ControlStyles.UserPaint
                   | ControlStyles.Opaque
                   | ControlStyles.AllPaintingInWmPaint
                   | ControlStyles.DoubleBuffer, true);

            DockPadding.All = 2;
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

        protected override void OnControlAdded(ControlEventArgs e)
        {
            GridControl gridControl = e.Control as GridControl;

            if (gridControl != null)
                SetGridRegionNewStyle(gridControl);

            base.OnControlAdded(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;

            if (this.BackColor != Color.Transparent)
            {
                using (SolidBrush backgroundBrush = new SolidBrush(this.BackColor))
                {
                    e.Graphics.FillRectangle(backgroundBrush, rect);
                }
            }

            Size cornerSize = new Size(9, 9);

            rect.Width--;
            rect.Height--;

            GraphicsPath borderPath = new GraphicsPath();

            borderPath.AddArc(rect.X, rect.Y, cornerSize.Width, cornerSize.Height, 180, 90);
            borderPath.AddArc(rect.Right - cornerSize.Width, rect.Y, cornerSize.Width, cornerSize.Height, 270, 90);
            borderPath.AddArc(rect.Right - cornerSize.Width, rect.Bottom - cornerSize.Height, cornerSize.Width, cornerSize.Height, 0, 90);
            borderPath.AddArc(rect.X, rect.Bottom - cornerSize.Height, cornerSize.Width, cornerSize.Height, 90, 90);
            borderPath.CloseFigure();

            rect.Width++;
            rect.Height++;

            using (Pen borderPen = new Pen(Color.FromArgb(188, 188, 198)))
            {
                SmoothingMode previousSmoothingMode = e.Graphics.SmoothingMode;

                try
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    e.Graphics.DrawPath(borderPen, borderPath);
                }
                finally
                {
                    e.Graphics.SmoothingMode = previousSmoothingMode;
                }
            }

            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            this.PerformLayout();
            SetGridRegionNewStyle(null);
            base.OnResize(e);
        }

        private void SetGridRegionNewStyle(GridControl gridControl)
        {
            if (gridControl == null)
            {
                foreach (Control control in this.Controls)
                {
                    gridControl = control as GridControl;

                    if (gridControl != null)
                        break;
                }
            }

            if (gridControl == null || gridControl.Dock != DockStyle.Fill)
                return;

            Rectangle bounds = gridControl.ClientRectangle;
            System.Drawing.Region oldRegion = gridControl.Region;
            System.Drawing.Region newRegion = new System.Drawing.Region(bounds);

            newRegion.Exclude(new Rectangle(bounds.X, bounds.Y, 2, 1));
            newRegion.Exclude(new Rectangle(bounds.X, bounds.Y + 1, 1, 1));
            newRegion.Exclude(new Rectangle(bounds.X, bounds.Bottom - 1, 2, 1));
            newRegion.Exclude(new Rectangle(bounds.X, bounds.Bottom - 2, 1, 1));
            newRegion.Exclude(new Rectangle(bounds.Right - 2, bounds.Y, 2, 1));
            newRegion.Exclude(new Rectangle(bounds.Right - 1, bounds.Y + 1, 1, 1));
            newRegion.Exclude(new Rectangle(bounds.Right - 2, bounds.Bottom - 1, 2, 1));
            newRegion.Exclude(new Rectangle(bounds.Right - 1, bounds.Bottom - 2, 1, 1));

            gridControl.Region = newRegion;

            if (oldRegion != null)
                oldRegion.Dispose();
        }
    }
}
