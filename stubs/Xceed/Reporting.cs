// Stand-in for the Xceed Grid library: reports (Xceed.Grid.Reporting). A report prints the
// grid's visible columns and data rows through Windows Forms printing (PrintDocument,
// PrintPreviewDialog), with a page header, a repeated column header row and the colours and
// fonts of a report style sheet. Style sheets are saved to and loaded from XML files.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Xceed.Utils.Collections;

namespace Xceed.Grid.Reporting
{
    public enum Unit
    {
        Inch
    }

    public static class UnitConverter
    {
        /// <summary>
        /// The unit argument is ignored and the value is always read as inches, so 0.5 gives 50 and
        /// 1.234 gives 123. Unit here defines only Inch, and for inches this gives the same
        /// hundredths of an inch as the library's conversion.
        /// </summary>
        public static int ToHundredthsOfAnInch(double value, Unit unit)
        {
            return (int)Math.Round(value * 100.0);
        }
    }

    public enum RowHeightExpansion
    {
        ExpandLast,
        MultipleLines,
        AdjustToFitCellContents,
        ExpandToFitCellContents
    }

    /// <summary>
    /// Thickness of a printed line, in hundredths of an inch.
    /// </summary>
    public sealed class ReportLineThickness
    {
        private ReportLineThickness(float width)
        {
            Width = width;
        }

        internal float Width { get; }

        public static ReportLineThickness Thin { get; } = new ReportLineThickness(1f);

        public static ReportLineThickness Medium { get; } = new ReportLineThickness(2f);

        public static ReportLineThickness ThinLineBorder { get; } = new ReportLineThickness(1f);

        public static ReportLineThickness ThickLineBorder { get; } = new ReportLineThickness(3f);
    }

    public class ReportBorder
    {
        internal ReportBorder()
        {
        }

        public ReportLineThickness Thickness { get; set; }
    }

    public class ReportTextElement
    {
        internal ReportTextElement()
        {
        }

        /// <summary>
        /// Text with fields: %Title%, %Page format=...% and %DateTime format=...%.
        /// </summary>
        public string TextFormat { get; set; } = string.Empty;
    }

    public class PageHeaderFooterStyle
    {
        internal PageHeaderFooterStyle()
        {
        }

        public ReportBorder BottomBorder { get; } = new ReportBorder();

        /// <summary>
        /// Space under the header, in hundredths of an inch.
        /// </summary>
        public int BottomMargin { get; set; }

        public Font Font { get; set; }

        public ReportTextElement LeftElement { get; } = new ReportTextElement();

        public ReportTextElement RightElement { get; } = new ReportTextElement();
    }

    public class ReportSettings
    {
        internal ReportSettings()
        {
        }

        public string Title { get; set; } = string.Empty;
    }

    public class RowReportStyle
    {
        private RowHeightExpansion rowHeightExpansion;
        private HorizontalAlignment horizontalAlignment;
        private VerticalAlignment verticalAlignment;

        internal RowReportStyle()
        {
        }

        public Font Font { get; set; }

        public Color BackColor { get; set; } = Color.Empty;

        public Color ForeColor { get; set; } = Color.Empty;

        public bool RepeatOnEachPage { get; set; } = true;

        public bool WordWrap { get; set; }

        /// <summary>
        /// Highest a row grows to fit its contents, in hundredths of an inch (0: no limit).
        /// </summary>
        public int RowHeightExpansionLimit { get; set; }

        public ReportBorder TopBorder { get; } = new ReportBorder();

        public RowHeightExpansion RowHeightExpansion
        {
            get { return rowHeightExpansion; }
            // Any value assigned only sets Expands, which lets RowHeight grow the row to its
            // tallest wrapped cell, up to RowHeightExpansionLimit. ExpandLast and
            // ExpandToFitCellContents therefore act alike here, unlike Xceed, where each value
            // selects its own way of sizing the row.
            set
            {
                rowHeightExpansion = value;
                Expands = true;
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return horizontalAlignment; }
            // Any value assigned, Left or Right as much as Center, only sets Centered, so DrawRow
            // centres the cell text. Xceed aligns the text as set. A style whose alignment is
            // never assigned keeps the StringFormat default, near alignment.
            set
            {
                horizontalAlignment = value;
                Centered = true;
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get { return verticalAlignment; }
            // DrawRow sends only Bottom to the lower edge and centres the text for every other
            // value assigned. Xceed places the text at the edge the value names. A style never
            // assigned keeps the StringFormat default, the top of the cell.
            set
            {
                verticalAlignment = value;
                VerticalAlignmentSet = true;
            }
        }

        internal bool Expands { get; private set; }

        internal bool Centered { get; private set; }

        internal bool VerticalAlignmentSet { get; private set; }
    }

    /// <summary>
    /// No code in this stub reads HeaderRow, SummaryRow, KeepTogether, TopMargin or the grid
    /// style's GroupLevels. GridReportDocument prints the grid's data rows as one flat list, so
    /// these settings change nothing on the page, unlike Xceed, whose reports apply them to the
    /// group header and summary rows.
    /// </summary>
    public class GroupReportStyle
    {
        public GroupReportStyle()
        {
        }

        public RowReportStyle HeaderRow { get; } = new RowReportStyle();

        public RowReportStyle SummaryRow { get; } = new RowReportStyle();

        public bool KeepTogether { get; set; }

        public int TopMargin { get; set; }
    }

    public class GridReportStyle : GroupReportStyle
    {
        internal GridReportStyle()
        {
        }

        public GroupReportStyleList GroupLevels { get; } = new GroupReportStyleList();

        public Font Font { get; set; }
    }

    public class GroupReportStyleList : ListBase
    {
        internal GroupReportStyleList()
        {
        }

        public GroupReportStyle this[int index]
        {
            get { return (GroupReportStyle)Items[index]; }
        }

        public void Add(GroupReportStyle style)
        {
            Items.Add(style);
        }
    }

    /// <summary>
    /// The look of a report: page header, column header row, data rows and grid lines.
    /// </summary>
    public class ReportStyleSheet
    {
        internal ReportStyleSheet()
        {
            PageHeader.LeftElement.TextFormat = "%Title%";
            PageHeader.RightElement.TextFormat = "Page %Page%";
            PageHeader.BottomBorder.Thickness = ReportLineThickness.Thin;
            PageHeader.BottomMargin = 10;
        }

        public PageHeaderFooterStyle PageHeader { get; } = new PageHeaderFooterStyle();

        internal Color HeaderBackColor = Color.LightGray;
        internal Color HeaderForeColor = Color.Black;
        internal Font HeaderFont;
        internal Color RowBackColor = Color.White;
        internal Color AlternateRowBackColor = Color.Empty;
        internal Color RowForeColor = Color.Black;
        internal Font RowFont;
        internal Color GridLineColor = Color.Gray;
        internal ReportLineThickness GridLineThickness = ReportLineThickness.Thin;

        public static ReportStyleSheet Contemporary
        {
            get { return Make(Color.DarkSlateGray, Color.White, new Font("Tahoma", 9f, FontStyle.Bold), new Font("Tahoma", 9f), Color.WhiteSmoke, Color.Silver, ReportLineThickness.Thin); }
        }

        public static ReportStyleSheet CorporateAerated
        {
            get { return Make(Color.Navy, Color.White, new Font("Arial", 10f, FontStyle.Bold), new Font("Arial", 10f), Color.AliceBlue, Color.LightSteelBlue, ReportLineThickness.Thin); }
        }

        public static ReportStyleSheet CorporateCompact
        {
            get { return Make(Color.Navy, Color.White, new Font("Arial", 8f, FontStyle.Bold), new Font("Arial", 8f), Color.Empty, Color.LightSteelBlue, ReportLineThickness.Thin); }
        }

        public static ReportStyleSheet CorporateConfidential
        {
            get
            {
                ReportStyleSheet sheet = Make(Color.Maroon, Color.White, new Font("Arial", 9f, FontStyle.Bold), new Font("Arial", 9f), Color.MistyRose, Color.RosyBrown, ReportLineThickness.Thin);
                sheet.PageHeader.RightElement.TextFormat = "CONFIDENTIAL" + Environment.NewLine + "Page %Page%";
                return sheet;
            }
        }

        public static ReportStyleSheet CorporateLined
        {
            get { return Make(Color.White, Color.Black, new Font("Arial", 9f, FontStyle.Bold), new Font("Arial", 9f), Color.Empty, Color.Black, ReportLineThickness.Medium); }
        }

        public static ReportStyleSheet SoftGray
        {
            get { return Make(Color.Gainsboro, Color.DimGray, new Font("Verdana", 8.25f, FontStyle.Bold), new Font("Verdana", 8.25f), Color.WhiteSmoke, Color.LightGray, ReportLineThickness.Thin); }
        }

        public static ReportStyleSheet SteelBlue
        {
            get { return Make(Color.SteelBlue, Color.White, new Font("Verdana", 8.25f, FontStyle.Bold), new Font("Verdana", 8.25f), Color.LightSteelBlue, Color.SteelBlue, ReportLineThickness.Thin); }
        }

        public static ReportStyleSheet Typewriter
        {
            get { return Make(Color.White, Color.Black, new Font("Courier New", 9f, FontStyle.Bold), new Font("Courier New", 9f), Color.Empty, Color.Black, ReportLineThickness.Thin); }
        }

        private static ReportStyleSheet Make(Color headerBack, Color headerFore, Font headerFont, Font rowFont, Color alternateBack, Color lineColor, ReportLineThickness lineThickness)
        {
            ReportStyleSheet sheet = new ReportStyleSheet();
            sheet.HeaderBackColor = headerBack;
            sheet.HeaderForeColor = headerFore;
            sheet.HeaderFont = headerFont;
            sheet.RowFont = rowFont;
            sheet.AlternateRowBackColor = alternateBack;
            sheet.GridLineColor = lineColor;
            sheet.GridLineThickness = lineThickness;
            sheet.PageHeader.Font = new Font(headerFont.FontFamily, 12f, FontStyle.Bold);
            return sheet;
        }

        /// <summary>
        /// Writes the style sheet to an XML file. An existing file is replaced only when
        /// overwrite is true.
        /// </summary>
        public void Save(string fileName, bool overwrite)
        {
            if (!overwrite && File.Exists(fileName))
                throw new IOException("The file '" + fileName + "' already exists.");

            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("ReportStyleSheet");
            document.AppendChild(root);

            XmlElement header = document.CreateElement("PageHeader");
            SetFont(header, "font", PageHeader.Font);
            header.SetAttribute("bottomMargin", PageHeader.BottomMargin.ToString(CultureInfo.InvariantCulture));
            header.SetAttribute("bottomBorder", ThicknessName(PageHeader.BottomBorder.Thickness));
            header.SetAttribute("left", PageHeader.LeftElement.TextFormat);
            header.SetAttribute("right", PageHeader.RightElement.TextFormat);
            root.AppendChild(header);

            XmlElement columnHeader = document.CreateElement("ColumnManagerRow");
            SetColor(columnHeader, "backColor", HeaderBackColor);
            SetColor(columnHeader, "foreColor", HeaderForeColor);
            SetFont(columnHeader, "font", HeaderFont);
            root.AppendChild(columnHeader);

            XmlElement rows = document.CreateElement("DataRows");
            SetColor(rows, "backColor", RowBackColor);
            SetColor(rows, "alternateBackColor", AlternateRowBackColor);
            SetColor(rows, "foreColor", RowForeColor);
            SetFont(rows, "font", RowFont);
            root.AppendChild(rows);

            XmlElement lines = document.CreateElement("GridLines");
            SetColor(lines, "color", GridLineColor);
            lines.SetAttribute("thickness", ThicknessName(GridLineThickness));
            root.AppendChild(lines);

            document.Save(fileName);
        }

        internal static ReportStyleSheet Load(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            ReportStyleSheet sheet = new ReportStyleSheet();

            XmlElement header = document.DocumentElement["PageHeader"];
            if (header != null)
            {
                sheet.PageHeader.Font = GetFont(header, "font");
                int margin;
                if (int.TryParse(header.GetAttribute("bottomMargin"), NumberStyles.Integer, CultureInfo.InvariantCulture, out margin))
                    sheet.PageHeader.BottomMargin = margin;
                sheet.PageHeader.BottomBorder.Thickness = ThicknessOf(header.GetAttribute("bottomBorder"));
                sheet.PageHeader.LeftElement.TextFormat = header.GetAttribute("left");
                sheet.PageHeader.RightElement.TextFormat = header.GetAttribute("right");
            }

            XmlElement columnHeader = document.DocumentElement["ColumnManagerRow"];
            if (columnHeader != null)
            {
                sheet.HeaderBackColor = GetColor(columnHeader, "backColor");
                sheet.HeaderForeColor = GetColor(columnHeader, "foreColor");
                sheet.HeaderFont = GetFont(columnHeader, "font");
            }

            XmlElement rows = document.DocumentElement["DataRows"];
            if (rows != null)
            {
                sheet.RowBackColor = GetColor(rows, "backColor");
                sheet.AlternateRowBackColor = GetColor(rows, "alternateBackColor");
                sheet.RowForeColor = GetColor(rows, "foreColor");
                sheet.RowFont = GetFont(rows, "font");
            }

            XmlElement lines = document.DocumentElement["GridLines"];
            if (lines != null)
            {
                sheet.GridLineColor = GetColor(lines, "color");
                sheet.GridLineThickness = ThicknessOf(lines.GetAttribute("thickness"));
            }
            return sheet;
        }

        private static void SetColor(XmlElement element, string name, Color color)
        {
            element.SetAttribute(name, color.IsEmpty ? string.Empty : ColorTranslator.ToHtml(color));
        }

        private static Color GetColor(XmlElement element, string name)
        {
            string text = element.GetAttribute(name);
            return string.IsNullOrEmpty(text) ? Color.Empty : ColorTranslator.FromHtml(text);
        }

        private static void SetFont(XmlElement element, string name, Font font)
        {
            if (font != null)
                element.SetAttribute(name, new FontConverter().ConvertToInvariantString(font));
        }

        private static Font GetFont(XmlElement element, string name)
        {
            string text = element.GetAttribute(name);
            return string.IsNullOrEmpty(text) ? null : (Font)new FontConverter().ConvertFromInvariantString(text);
        }

        private static string ThicknessName(ReportLineThickness thickness)
        {
            if (thickness == null)
                return string.Empty;
            return thickness.Width.ToString(CultureInfo.InvariantCulture);
        }

        private static ReportLineThickness ThicknessOf(string text)
        {
            float width;
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out width))
                return null;
            if (width >= 3f)
                return ReportLineThickness.ThickLineBorder;
            if (width >= 2f)
                return ReportLineThickness.Medium;
            return ReportLineThickness.Thin;
        }
    }

    /// <summary>
    /// A report of a grid: its visible columns and data rows, laid out on pages.
    /// </summary>
    public class Report
    {
        private readonly GridControl grid;

        public Report(GridControl grid)
        {
            this.grid = grid ?? throw new ArgumentNullException("grid");
            ReportStyleSheet = new ReportStyleSheet();
        }

        internal Report(GridControl grid, ReportStyleSheet styleSheet)
        {
            this.grid = grid ?? throw new ArgumentNullException("grid");
            ReportStyleSheet = styleSheet;
        }

        public ReportStyleSheet ReportStyleSheet { get; }

        /// <summary>
        /// Shows the report in a print preview window. Without an installed printer the pages
        /// are laid out on letter-size paper and shown as images.
        /// </summary>
        public void PrintPreview(PrinterSettings printerSettings)
        {
            using (GridReportDocument document = (GridReportDocument)CreateDocument(printerSettings))
            {
                if (printerSettings != null && printerSettings.IsValid)
                {
                    using (PrintPreviewDialog dialog = new PrintPreviewDialog())
                    {
                        dialog.Document = document;
                        dialog.UseAntiAlias = true;
                        dialog.WindowState = FormWindowState.Maximized;
                        dialog.ShowDialog();
                    }
                }
                else
                {
                    // Without a printer the Landscape getter throws; the page bounds still follow
                    // the orientation the caller set.
                    Rectangle bounds = printerSettings == null ? Rectangle.Empty : printerSettings.DefaultPageSettings.Bounds;
                    bool landscape = bounds.Width > bounds.Height;
                    List<Bitmap> pages = document.RenderPages(landscape);
                    try
                    {
                        ShowPages(document.DocumentName, pages);
                    }
                    finally
                    {
                        foreach (Bitmap page in pages)
                            page.Dispose();
                    }
                }
            }
        }

        private static void ShowPages(string title, List<Bitmap> pages)
        {
            using (Form form = new Form())
            {
                form.Text = "Print preview - " + title;
                form.WindowState = FormWindowState.Maximized;
                form.ShowInTaskbar = false;
                FlowLayoutPanel panel = new FlowLayoutPanel();
                panel.Dock = DockStyle.Fill;
                panel.AutoScroll = true;
                panel.FlowDirection = FlowDirection.TopDown;
                panel.WrapContents = false;
                panel.BackColor = SystemColors.AppWorkspace;
                foreach (Bitmap page in pages)
                {
                    PictureBox picture = new PictureBox();
                    picture.Image = page;
                    picture.SizeMode = PictureBoxSizeMode.Zoom;
                    picture.Size = new Size(page.Width * 4 / 5, page.Height * 4 / 5);
                    picture.Margin = new Padding(12);
                    panel.Controls.Add(picture);
                }
                form.Controls.Add(panel);
                form.ShowDialog();
            }
        }

        internal PrintDocument CreateDocument(PrinterSettings printerSettings)
        {
            return new GridReportDocument(grid, ReportStyleSheet, printerSettings);
        }
    }

    // Lays the grid out on pages when the document is printed or previewed.
    internal class GridReportDocument : PrintDocument
    {
        private static readonly Regex FieldPattern = new Regex(@"%(\w+)(?:\s+format=([^%]*))?%");

        private readonly GridControl grid;
        private readonly ReportStyleSheet sheet;
        private List<Column> columns;
        private List<DataRow> rows;
        private int nextRow;
        private int pageNumber;
        private DateTime printTime;

        internal GridReportDocument(GridControl grid, ReportStyleSheet sheet, PrinterSettings printerSettings)
        {
            this.grid = grid;
            this.sheet = sheet;
            if (printerSettings != null)
            {
                PrinterSettings = printerSettings;
                DefaultPageSettings = (PageSettings)printerSettings.DefaultPageSettings.Clone();
            }
            DocumentName = string.IsNullOrEmpty(grid.ReportSettings.Title) ? "Grid report" : grid.ReportSettings.Title;
        }

        // Lays the pages out on letter-size images (100 pixels an inch, one-inch margins), for a
        // preview without a printer.
        internal List<Bitmap> RenderPages(bool landscape)
        {
            int width = landscape ? 1100 : 850;
            int height = landscape ? 850 : 1100;
            List<Bitmap> pages = new List<Bitmap>();
            OnBeginPrint(new PrintEventArgs());
            bool morePages = true;
            while (morePages)
            {
                Bitmap page = new Bitmap(width, height);
                page.SetResolution(100f, 100f);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    g.PageUnit = GraphicsUnit.Pixel;
                    PrintPageEventArgs args = new PrintPageEventArgs(g, new Rectangle(100, 100, width - 200, height - 200), new Rectangle(0, 0, width, height), null);
                    OnPrintPage(args);
                    morePages = args.HasMorePages;
                }
                pages.Add(page);
            }
            OnEndPrint(new PrintEventArgs());
            return pages;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            columns = new List<Column>();
            foreach (Column column in grid.Columns.DisplayOrder)
            {
                if (column.Visible)
                    columns.Add(column);
            }
            rows = new List<DataRow>();
            foreach (DataRow row in grid.DataRows)
                rows.Add(row);
            nextRow = 0;
            pageNumber = 0;
            printTime = DateTime.Now;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            pageNumber++;
            Graphics g = e.Graphics;
            RectangleF bounds = e.MarginBounds;
            float y = bounds.Top;

            y = DrawPageHeader(g, bounds, y);

            if (columns.Count == 0)
            {
                e.HasMorePages = false;
                return;
            }

            float[] widths = ColumnWidths(bounds.Width);
            float lineWidth = sheet.GridLineThickness == null ? 1f : sheet.GridLineThickness.Width;

            using (Pen linePen = new Pen(sheet.GridLineColor.IsEmpty ? Color.Gray : sheet.GridLineColor, lineWidth))
            {
                ColumnManagerRow headerRow = grid.ColumnManagerRow;
                RowReportStyle headerStyle = headerRow == null ? null : headerRow.ReportStyle;
                if (pageNumber == 1 || headerStyle == null || headerStyle.RepeatOnEachPage)
                    y = DrawColumnHeaders(g, bounds, y, widths, headerStyle, linePen);

                Font gridFont = grid.ReportStyle.Font ?? sheet.RowFont ?? grid.Font;
                int printedOnPage = 0;
                while (nextRow < rows.Count)
                {
                    DataRow row = rows[nextRow];
                    RowReportStyle rowStyle = row.ReportStyle;
                    Font font = rowStyle.Font ?? gridFont;
                    string[] texts = RowTexts(row);
                    float height = RowHeight(g, font, texts, widths, rowStyle);
                    if (y + height > bounds.Bottom && printedOnPage > 0)
                        break;

                    Color back = sheet.RowBackColor;
                    if (!sheet.AlternateRowBackColor.IsEmpty && nextRow % 2 == 1)
                        back = sheet.AlternateRowBackColor;
                    if (!rowStyle.BackColor.IsEmpty)
                        back = rowStyle.BackColor;
                    Color fore = rowStyle.ForeColor.IsEmpty ? (sheet.RowForeColor.IsEmpty ? Color.Black : sheet.RowForeColor) : rowStyle.ForeColor;

                    DrawRow(g, bounds.Left, y, height, widths, texts, font, back, fore, rowStyle, linePen);
                    y += height;
                    nextRow++;
                    printedOnPage++;
                }
            }
            e.HasMorePages = nextRow < rows.Count;
        }

        private float DrawPageHeader(Graphics g, RectangleF bounds, float y)
        {
            PageHeaderFooterStyle header = sheet.PageHeader;
            Font font = header.Font ?? new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
            string left = Expand(header.LeftElement.TextFormat);
            string right = Expand(header.RightElement.TextFormat);
            if (left.Length == 0 && right.Length == 0)
                return y;

            SizeF leftSize = g.MeasureString(left, font, (int)bounds.Width);
            SizeF rightSize = g.MeasureString(right, font, (int)bounds.Width);
            using (StringFormat rightFormat = new StringFormat())
            {
                rightFormat.Alignment = StringAlignment.Far;
                g.DrawString(left, font, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, leftSize.Height));
                g.DrawString(right, font, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, rightSize.Height), rightFormat);
            }
            y += Math.Max(leftSize.Height, rightSize.Height);

            if (header.BottomBorder.Thickness != null)
            {
                using (Pen pen = new Pen(Color.Black, header.BottomBorder.Thickness.Width))
                    g.DrawLine(pen, bounds.Left, y, bounds.Right, y);
                y += header.BottomBorder.Thickness.Width;
            }
            return y + header.BottomMargin;
        }

        private float DrawColumnHeaders(Graphics g, RectangleF bounds, float y, float[] widths, RowReportStyle style, Pen linePen)
        {
            Font font = (style == null ? null : style.Font) ?? sheet.HeaderFont ?? new Font(grid.Font, FontStyle.Bold);
            Color back = style != null && !style.BackColor.IsEmpty ? style.BackColor : sheet.HeaderBackColor;
            Color fore = style != null && !style.ForeColor.IsEmpty ? style.ForeColor : sheet.HeaderForeColor;
            string[] titles = new string[columns.Count];
            for (int i = 0; i < columns.Count; i++)
                titles[i] = columns[i].Title;

            RowReportStyle headerStyle = style ?? new RowReportStyle();
            float height = RowHeight(g, font, titles, widths, headerStyle.WordWrap || headerStyle.Expands ? headerStyle : null);
            DrawRow(g, bounds.Left, y, height, widths, titles, font, back, fore, headerStyle, linePen);
            return y + height;
        }

        private void DrawRow(Graphics g, float x, float y, float height, float[] widths, string[] texts, Font font, Color back, Color fore, RowReportStyle style, Pen linePen)
        {
            using (StringFormat format = new StringFormat())
            using (SolidBrush foreBrush = new SolidBrush(fore.IsEmpty ? Color.Black : fore))
            {
                format.Trimming = StringTrimming.EllipsisCharacter;
                if (style != null && style.Centered)
                    format.Alignment = StringAlignment.Center;
                if (style != null && style.VerticalAlignmentSet)
                    format.LineAlignment = style.VerticalAlignment == VerticalAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
                if (style == null || !(style.WordWrap || style.Expands))
                    format.FormatFlags |= StringFormatFlags.NoWrap;

                for (int i = 0; i < widths.Length; i++)
                {
                    RectangleF cell = new RectangleF(x, y, widths[i], height);
                    if (!back.IsEmpty)
                    {
                        using (SolidBrush backBrush = new SolidBrush(back))
                            g.FillRectangle(backBrush, cell);
                    }
                    RectangleF text = RectangleF.Inflate(cell, -3f, -1f);
                    g.DrawString(texts[i], font, foreBrush, text, format);
                    g.DrawRectangle(linePen, cell.X, cell.Y, cell.Width, cell.Height);
                    x += widths[i];
                }
            }
            if (style != null && style.TopBorder.Thickness != null)
            {
                using (Pen pen = new Pen(Color.Black, style.TopBorder.Thickness.Width))
                    g.DrawLine(pen, x - Sum(widths), y, x, y);
            }
        }

        // A single line, or as many lines as the longest wrapped text needs when the row expands,
        // up to the row's expansion limit.
        private static float RowHeight(Graphics g, Font font, string[] texts, float[] widths, RowReportStyle style)
        {
            float lineHeight = font.GetHeight(g) + 4f;
            if (style == null || !(style.Expands || style.WordWrap))
                return lineHeight;
            float height = lineHeight;
            for (int i = 0; i < texts.Length; i++)
            {
                SizeF size = g.MeasureString(texts[i], font, (int)Math.Max(1f, widths[i] - 6f));
                height = Math.Max(height, size.Height + 4f);
            }
            if (style.RowHeightExpansionLimit > 0)
                height = Math.Min(height, Math.Max(lineHeight, style.RowHeightExpansionLimit));
            return height;
        }

        // The grid's column widths scaled to the printable width.
        private float[] ColumnWidths(float pageWidth)
        {
            float[] widths = new float[columns.Count];
            float total = 0f;
            for (int i = 0; i < columns.Count; i++)
            {
                widths[i] = Math.Max(1, columns[i].Width);
                total += widths[i];
            }
            for (int i = 0; i < widths.Length; i++)
                widths[i] = widths[i] * pageWidth / total;
            return widths;
        }

        private static float Sum(float[] values)
        {
            float sum = 0f;
            foreach (float value in values)
                sum += value;
            return sum;
        }

        private string[] RowTexts(DataRow row)
        {
            string[] texts = new string[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                Cell cell = null;
                foreach (Cell candidate in row.Cells)
                {
                    if (candidate.ParentColumn == columns[i])
                        cell = candidate;
                }
                object value = cell == null ? null : cell.Value;
                if (value is DBNull)
                    value = null;
                if (cell != null && cell.CellViewerManager != null)
                    texts[i] = cell.CellViewerManager.GetDisplayText(value);
                else
                    texts[i] = Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            return texts;
        }

        private string Expand(string textFormat)
        {
            if (string.IsNullOrEmpty(textFormat))
                return string.Empty;
            return FieldPattern.Replace(textFormat, match =>
            {
                string format = match.Groups[2].Success ? match.Groups[2].Value.Trim() : null;
                switch (match.Groups[1].Value.ToUpperInvariant())
                {
                    case "TITLE":
                        return grid.ReportSettings.Title ?? string.Empty;
                    case "PAGE":
                        return pageNumber.ToString(format, CultureInfo.CurrentCulture);
                    case "DATETIME":
                        return printTime.ToString(string.IsNullOrEmpty(format) ? "g" : format, CultureInfo.CurrentCulture);
                    default:
                        return match.Value;
                }
            });
        }
    }

    /// <summary>
    /// Lets the user give the report a title, pick one of the style sheets saved in a folder,
    /// and preview or print the grid with it.
    /// </summary>
    public class GenerateReportForm : Form
    {
        private const string GridLookName = "(Grid)";

        private readonly GridControl grid;
        private readonly string styleFolder;
        private readonly TextBox titleBox = new TextBox();
        private readonly ListBox styleList = new ListBox();

        public GenerateReportForm(GridControl grid, string styleFolder)
        {
            this.grid = grid ?? throw new ArgumentNullException("grid");
            this.styleFolder = styleFolder;

            Text = "Generate Report";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 300);

            Label titleLabel = new Label { Text = "Title:", Location = new Point(12, 15), AutoSize = true };
            titleBox.Location = new Point(60, 12);
            titleBox.Width = 288;
            titleBox.Text = grid.ReportSettings.Title;

            Label styleLabel = new Label { Text = "Style:", Location = new Point(12, 45), AutoSize = true };
            styleList.Location = new Point(60, 42);
            styleList.Size = new Size(288, 206);
            styleList.Items.Add(GridLookName);
            if (!string.IsNullOrEmpty(styleFolder) && Directory.Exists(styleFolder))
            {
                string[] files = Directory.GetFiles(styleFolder, "*.xml");
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                    styleList.Items.Add(Path.GetFileNameWithoutExtension(file));
            }
            styleList.SelectedIndex = 0;
            styleList.DoubleClick += (sender, e) => Preview();

            Button previewButton = new Button { Text = "Preview", Location = new Point(112, 262), Size = new Size(75, 25) };
            previewButton.Click += (sender, e) => Preview();
            Button printButton = new Button { Text = "Print", Location = new Point(192, 262), Size = new Size(75, 25) };
            printButton.Click += (sender, e) => Print();
            Button closeButton = new Button { Text = "Close", Location = new Point(273, 262), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            CancelButton = closeButton;
            AcceptButton = previewButton;

            Controls.AddRange(new Control[] { titleLabel, titleBox, styleLabel, styleList, previewButton, printButton, closeButton });
        }

        private Report CreateReport()
        {
            grid.ReportSettings.Title = titleBox.Text;
            string name = styleList.SelectedItem as string;
            if (name == null || name == GridLookName)
                return new Report(grid);
            return new Report(grid, ReportStyleSheet.Load(Path.Combine(styleFolder, name + ".xml")));
        }

        private void Preview()
        {
            try
            {
                CreateReport().PrintPreview(new PrinterSettings());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Print()
        {
            try
            {
                using (PrintDocument document = CreateReport().CreateDocument(new PrinterSettings()))
                using (PrintDialog dialog = new PrintDialog())
                {
                    dialog.Document = document;
                    dialog.UseEXDialog = true;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        document.Print();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
