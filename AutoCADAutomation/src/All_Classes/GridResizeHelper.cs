/*
 * Lays out the sheet set panels and grids so their first columns line up and the middle column
 * takes the spare width. FixSheetSetGridAlignment takes the first-column width from the sheet set
 * property grid and applies it to all five grids. ResizeSheetSetGrid docks the panels and then
 * resizes one grid. Both go through ResizeGridSafe, which calls AutoResizeGridColumns.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;

namespace AutoCADAutomation.All_Classes
{
    public static class GridResizeHelper
    {
        /// <summary>
        /// Aligns the first column of all sheet set grids to the width of the sheet set property grid.
        /// </summary>
        public static void FixSheetSetGridAlignment(Control sheetSetContainer, GridControl gridSheetSetProp, GridControl gridProjectControl, GridControl gridSheetCustomProp, GridControl gridSheetCreation, GridControl gridSheetSetCustomProp)
        {
            if (sheetSetContainer == null || sheetSetContainer.IsDisposed)
                return;

            // BeginInvoke queues the work on the container's UI thread and returns at once, so the
            // width is read when the queued call runs, not when this method is called.
            sheetSetContainer.BeginInvoke(new MethodInvoker(() =>
            {
                int firstColumnWidth = GetFirstColumnWidth(gridSheetSetProp);
                ResizeGridSafe(gridSheetSetProp, firstColumnWidth);
                ResizeGridSafe(gridProjectControl, firstColumnWidth);
                ResizeGridSafe(gridSheetCustomProp, firstColumnWidth);
                ResizeGridSafe(gridSheetCreation, firstColumnWidth);
                ResizeGridSafe(gridSheetSetCustomProp, firstColumnWidth);
            }));
        }

        private static void ResizeGridSafe(GridControl grid, int firstColumnWidth)
        {
            // Null, disposed and hidden grids, and grids with fewer than two columns, are left
            // alone.
            if (grid == null || grid.IsDisposed || !grid.Visible)
                return;

            if (grid.Columns == null || grid.Columns.Count < 2)
                return;

            // Layout is suspended while dock and widths change, and it is resumed in finally even
            // if a step throws.
            grid.SuspendLayout();
            try
            {
                grid.Dock = DockStyle.Fill;
                grid.PerformLayout();
                AutoResizeGridColumns(grid, firstColumnWidth);
                grid.Refresh();
            }
            finally
            {
                grid.ResumeLayout();
            }
        }

        private static void AutoResizeGridColumns(GridControl grid, int firstColumnWidth)
        {
            // Worked case: width 600, first column 150, third column max(40, MinWidth) = 40,
            // leaves 600 - 150 - 40 - 8 = 402 for the second column, applied only if above its
            // MinWidth. A hidden first or third column is neither set nor subtracted.
            int totalWidth = grid.DisplayRectangle.Width;
            if (totalWidth <= 0)
                return;

            int usedWidth = 0;

            // First column keeps the shared width
            if (grid.Columns[0].Visible && firstColumnWidth > 0)
            {
                grid.Columns[0].Width = firstColumnWidth;
                usedWidth += firstColumnWidth;
            }

            // Third column gets a small fixed width
            if (grid.Columns.Count > 2 && grid.Columns[2].Visible)
            {
                grid.Columns[2].Width = Math.Max(40, grid.Columns[2].MinWidth);
                usedWidth += grid.Columns[2].Width;
            }

            // Second column takes the rest
            int remainingWidth = totalWidth - usedWidth - 8;
            if (remainingWidth > grid.Columns[1].MinWidth)
                grid.Columns[1].Width = remainingWidth;
        }

        private static int GetFirstColumnWidth(GridControl grid)
        {
            if (grid == null || grid.Columns == null || grid.Columns.Count == 0)
                return 0;

            // Never below the column's MinWidth; 0 when the grid has no columns, which makes
            // AutoResizeGridColumns leave the first column as it is.
            return Math.Max(grid.Columns[0].Width, grid.Columns[0].MinWidth);
        }

        internal static void ResizeSheetSetGrid(Panel parentPanel, Control expPanelSheetSet, Control expPanelProjectControl, Control expPanelSheetCustomProp, Control expPanelSheetCreation, Control expPanelSheetSetCustomProp, GridControl xceedGrid)
        {
            // Only these three are checked; the other four panels are used directly and must not
            // be null.
            if (parentPanel == null || expPanelSheetSetCustomProp == null || xceedGrid == null)
                return;

            parentPanel.SuspendLayout();
            try
            {
                expPanelSheetSet.Dock = DockStyle.Top;
                expPanelProjectControl.Dock = DockStyle.Top;
                expPanelSheetCustomProp.Dock = DockStyle.Top;
                expPanelSheetCreation.Dock = DockStyle.Top;

                // Last panel fills the remaining space unless the panel scrolls
                expPanelSheetSetCustomProp.Dock = parentPanel.VerticalScroll.Visible ? DockStyle.Top : DockStyle.Fill;

                // A last panel with zero height is docked Top instead of Fill.
                if (expPanelSheetSetCustomProp.Height == 0)
                    expPanelSheetSetCustomProp.Dock = DockStyle.Top;

                expPanelSheetSetCustomProp.PerformLayout();
                ResizeGridSafe(xceedGrid, GetFirstColumnWidth(xceedGrid));
            }
            finally
            {
                parentPanel.ResumeLayout(true);
            }
        }
    }
}
