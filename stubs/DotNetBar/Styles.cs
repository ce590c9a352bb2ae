// Stand-in for the DevComponents DotNetBar library: style, colour-scheme, theme and
// localisation types. They only store what the program sets; the stand-in controls draw in the
// plain Windows Forms way, so these values have no further effect.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    public class ElementStyle : Component
    {
        public string Name { get; set; }
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
        public int CornerDiameter { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
        public Color BackColor { get; set; }
        public Color TextColor { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
    }

    public class ElementStyleCollection : Collection<ElementStyle>
    {
    }

    /// <summary>A colour given directly or as a part of the colour scheme.</summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>The style of an ExpandablePanel and of its title.</summary>
    public class ItemStyle
    {
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
        public StringAlignment Alignment { get; set; }
    }

    /// <summary>The application-wide theme. It is remembered and has no further effect.</summary>
    public class StyleManager : Component
    {
        public StyleManager()
        {
        }

        public StyleManager(IContainer container)
        {
            container?.Add(this);
        }

        public static eStyle Style { get; set; } = eStyle.Office2007Blue;

        public static Color ColorTint { get; set; } = Color.Empty;

        public static Metro.ColorTables.MetroColorGeneratorParameters MetroColorGeneratorParameters { get; set; } = Metro.ColorTables.MetroColorGeneratorParameters.Default;

        public static void ChangeStyle(eStyle newStyle, Color colorTint)
        {
            Style = newStyle;
            ColorTint = colorTint;
        }

        public eStyle ManagerStyle
        {
            get { return Style; }
            set { Style = value; }
        }

        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters
        {
            get { return MetroColorGeneratorParameters; }
            set { MetroColorGeneratorParameters = value; }
        }
    }

    /// <summary>Keys of the library's own texts that the program may translate.</summary>
    public static class LocalizationKeys
    {
        public const string MessageBoxYesButton = "messageboxyesbutton";
        public const string MessageBoxNoButton = "messageboxnobutton";
        public const string MessageBoxCancelButton = "messageboxcancelbutton";

        /// <summary>Asked for a translation of one of the library's texts.</summary>
        public static event DotNetBarManager.LocalizeStringEventHandler LocalizeString;
    }

    public class LocalizeEventArgs : EventArgs
    {
        public LocalizeEventArgs(string key)
        {
            Key = key;
        }

        public string Key { get; }
        public string LocalizedValue { get; set; }
        public bool Handled { get; set; }
    }

    public class DotNetBarManager : Component
    {
        public delegate void LocalizeStringEventHandler(object sender, LocalizeEventArgs e);
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    /// <summary>The two colours a Metro colour table is generated from.</summary>
    public struct MetroColorGeneratorParameters
    {
        private readonly Color canvasColor;
        private readonly Color baseColor;

        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
            this.canvasColor = canvasColor;
            this.baseColor = baseColor;
        }

        public static MetroColorGeneratorParameters Default => new MetroColorGeneratorParameters(Color.White, Color.FromArgb(43, 87, 154));

        public static MetroColorGeneratorParameters DarkBlue => new MetroColorGeneratorParameters(Color.White, Color.FromArgb(0, 45, 150));
    }
}
