// Stand-in for the DevComponents DotNetBar library: the simple controls, each built on its
// Windows Forms counterpart (ButtonX on Button, LabelX on Label, TextBoxX on TextBox, CheckBoxX
// on CheckBox, GroupPanel and ExpandablePanel on Panel, ExpandableSplitter on Splitter).
// Colour and style settings are stored and have no further effect.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ButtonX : Button
    {
        private eButtonTextAlignment textAlignment = eButtonTextAlignment.Center;
        private ToolTip toolTip;
        private string tooltipText;

        public eButtonColor ColorTable { get; set; }

        public eDotNetBarStyle Style { get; set; }

        public eButtonTextAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                textAlignment = value;
                TextAlign = value == eButtonTextAlignment.Left ? ContentAlignment.MiddleLeft
                    : value == eButtonTextAlignment.Right ? ContentAlignment.MiddleRight
                    : ContentAlignment.MiddleCenter;
            }
        }

        public string Tooltip
        {
            get { return tooltipText; }
            set
            {
                tooltipText = value;
                if (toolTip == null)
                {
                    toolTip = new ToolTip();
                }
                toolTip.SetToolTip(this, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip?.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    public class ExpandedChangeEventArgs : EventArgs
    {
        public ExpandedChangeEventArgs(bool newExpandedValue)
        {
            NewExpandedValue = newExpandedValue;
        }

        public bool NewExpandedValue { get; }
    }

    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

    /// <summary>
    /// A panel under a title bar. Collapsing it leaves only the title bar and hides its content;
    /// a click on the title bar toggles it when ExpandOnTitleClick is set, or on the arrow at
    /// its right end.
    /// </summary>
    public class ExpandablePanel : Panel
    {
        private bool expanded = true;
        private int titleHeight = 26;
        private int expandedHeight;
        private string titleText = "";
        private DockStyle expandedDock = DockStyle.None;

        public ExpandablePanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Padding = new Padding(0, titleHeight, 0, 0);
        }

        public event ExpandChangeEventHandler ExpandedChanged;

        public ItemStyle Style { get; } = new ItemStyle();

        public ItemStyle TitleStyle { get; } = new ItemStyle();

        public Color CanvasColor { get; set; }

        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        public Color DisabledBackColor { get; set; }

        public bool ExpandOnTitleClick { get; set; }

        public string TitleText
        {
            get { return titleText; }
            set
            {
                titleText = value ?? "";
                Invalidate(TitleBounds);
            }
        }

        public int TitleHeight
        {
            get { return titleHeight; }
            set
            {
                titleHeight = Math.Max(0, value);
                Padding = new Padding(Padding.Left, titleHeight, Padding.Right, Padding.Bottom);
                if (!expanded)
                {
                    Height = titleHeight;
                }
                Invalidate();
            }
        }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value)
                {
                    return;
                }
                expanded = value;
                if (expanded)
                {
                    if (expandedDock == DockStyle.Fill)
                    {
                        Dock = DockStyle.Fill;
                    }
                    if (Dock != DockStyle.Fill && expandedHeight > titleHeight)
                    {
                        Height = expandedHeight;
                    }
                }
                else
                {
                    expandedHeight = Height;
                    expandedDock = Dock;
                    if (Dock == DockStyle.Fill)
                    {
                        Dock = DockStyle.Top;
                    }
                    Height = titleHeight;
                }
                foreach (Control control in Controls)
                {
                    control.Visible = expanded;
                }
                Invalidate();
                ExpandedChanged?.Invoke(this, new ExpandedChangeEventArgs(expanded));
            }
        }

        private Rectangle TitleBounds => new Rectangle(0, 0, Width, titleHeight);

        private Rectangle ArrowBounds => new Rectangle(Width - titleHeight, 0, titleHeight, titleHeight);

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Visible = expanded;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left && TitleBounds.Contains(e.Location)
                && (ExpandOnTitleClick || ArrowBounds.Contains(e.Location)))
            {
                Expanded = !Expanded;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (titleHeight <= 0)
            {
                return;
            }
            Rectangle title = TitleBounds;
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, title);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, titleHeight - 1);
            TextRenderer.DrawText(e.Graphics, titleText, Font, new Rectangle(4, 0, Math.Max(0, Width - titleHeight - 4), titleHeight),
                SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            Rectangle arrow = ArrowBounds;
            int cx = arrow.X + arrow.Width / 2;
            int cy = arrow.Y + arrow.Height / 2;
            Point[] glyph = expanded
                ? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) }
                : new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) };
            e.Graphics.FillPolygon(SystemBrushes.ControlText, glyph);
        }
    }

    /// <summary>A splitter whose double click hides or shows the control it is bound to.</summary>
    public class ExpandableSplitter : Splitter
    {
        public Control ExpandableControl { get; set; }

        public Color BackColor2 { get; set; }
        public Color ExpandFillColor { get; set; }
        public Color ExpandLineColor { get; set; }
        public Color GripDarkColor { get; set; }
        public Color GripLightColor { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public Color HotExpandFillColor { get; set; }
        public Color HotExpandLineColor { get; set; }
        public Color HotGripDarkColor { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }

        /// <summary>
        /// Here only a double click toggles the bound control, and it does so by flipping its
        /// Visible flag. The library's ExpandableSplitter instead tracks this with an Expanded
        /// property and an ExpandedChanged event, which this stub lacks.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (ExpandableControl != null)
            {
                ExpandableControl.Visible = !ExpandableControl.Visible;
            }
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();

        public Color DisabledBackColor { get; set; }

        /// <summary>When set, Enter in a single-line box does not beep.</summary>
        public bool PreventEnterBeep { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (PreventEnterBeep && !Multiline && e.KeyChar == '\r')
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }

    /// <summary>A check box; with the RadioButton style, checking it unchecks its radio siblings.</summary>
    public class CheckBoxX : CheckBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public eDotNetBarStyle Style { get; set; }

        public eCheckBoxStyle CheckBoxStyle { get; set; }

        /// <summary>The value that stands for the current check state.</summary>
        public object CheckValue { get; set; }

        /// <summary>
        /// Clicks change only Checked, and CheckValue is never updated by this class. The library's
        /// CheckBoxX keeps CheckValue in step with the check state.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (CheckBoxStyle == eCheckBoxStyle.RadioButton && Checked)
            {
                // A radio button stays checked when clicked again.
                OnClickWithoutToggle(e);
                return;
            }
            base.OnClick(e);
        }

        private void OnClickWithoutToggle(EventArgs e)
        {
            AutoCheck = false;
            try
            {
                base.OnClick(e);
            }
            finally
            {
                AutoCheck = true;
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (CheckBoxStyle == eCheckBoxStyle.RadioButton && Checked && Parent != null)
            {
                foreach (Control sibling in Parent.Controls)
                {
                    if (sibling != this && sibling is CheckBoxX radio && radio.CheckBoxStyle == eCheckBoxStyle.RadioButton)
                    {
                        radio.Checked = false;
                    }
                }
            }
            base.OnCheckedChanged(e);
        }
    }

    /// <summary>
    /// A panel that shows its Text as a title above its content, inside a border of 3 pixels a side
    /// that its content keeps clear of.
    /// </summary>
    public class GroupPanel : Panel
    {
        private int titleHeight;

        public GroupPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            Padding = new Padding(3);
        }

        public ElementStyle Style { get; } = new ElementStyle();

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public ElementStyle StyleMouseDown { get; } = new ElementStyle();

        public ElementStyle StyleMouseOver { get; } = new ElementStyle();

        public Color CanvasColor { get; set; }

        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        public Color DisabledBackColor { get; set; }

        public bool AntiAlias { get; set; }

        /// <summary>
        /// DrawTitleBox is only stored. OnPaint draws the title the same way whatever its value,
        /// while in the library this setting decides whether a title box is drawn.
        /// </summary>
        public bool DrawTitleBox { get; set; } = true;

        [System.ComponentModel.Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                int newTitleHeight = string.IsNullOrEmpty(value) ? 0 : Font.Height + 4;
                if (newTitleHeight != titleHeight)
                {
                    Padding = new Padding(Padding.Left, Padding.Top - titleHeight + newTitleHeight, Padding.Right, Padding.Bottom);
                    titleHeight = newTitleHeight;
                }
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (titleHeight > 0)
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(2, 0, Width - 4, titleHeight), ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
