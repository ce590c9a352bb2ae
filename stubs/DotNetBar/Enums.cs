// Stand-in for the DevComponents DotNetBar library: the enumerations the program names.
// Look-and-feel values are stored by the controls and have no further effect.
namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The library's eStyle has more members than these, such as VisualStudio2012Dark, so code that
    /// names another style does not build against this stub.
    /// </summary>
    public enum eStyle
    {
        Office2007Blue,
        Office2007Silver,
        Office2007Black,
        Office2007VistaGlass,
        Office2010Blue,
        Office2010Silver,
        Office2010Black,
        Windows7Blue,
        VisualStudio2012Light,
        Metro
    }

    public enum eDotNetBarStyle
    {
        Office2003,
        Office2007,
        StyleManagerControlled
    }

    public enum eButtonColor
    {
        Flat,
        Orange,
        OrangeWithBackground,
        BlueOrb,
        BlueWithBackground,
        Office2007WithBackground
    }

    public enum eButtonStyle
    {
        Default,
        ImageAndText
    }

    public enum eButtonTextAlignment
    {
        Center,
        Left,
        Right
    }

    public enum eCornerType
    {
        Square,
        Rounded
    }

    public enum eStyleTextAlignment
    {
        Near,
        Center,
        Far
    }

    public enum eStyleBorderType
    {
        None,
        Solid
    }

    public enum eColorSchemePart
    {
        None,
        PanelBorder,
        PanelBackground,
        PanelBackground2,
        PanelText,
        ItemText,
        BarBackground,
        BarBackground2,
        ItemPressedBackground,
        ItemPressedBackground2,
        WindowBackground
    }

    public enum eBorderType
    {
        None,
        SingleLine,
        RaisedInner
    }

    public enum eTooltipColor
    {
        Default,
        System,
        Yellow,
        Lemon
    }

    public enum eOrientation
    {
        Horizontal,
        Vertical
    }

    public enum eItemAlignment
    {
        Near,
        Center,
        Far
    }

    public enum eCheckBoxStyle
    {
        CheckBox,
        RadioButton
    }

    public enum eMenuVisibility
    {
        VisibleAlways,
        VisibleIfRecentlyUsed
    }

    public enum eBarType
    {
        Toolbar,
        StatusBar
    }

    public enum eDockSide
    {
        None,
        Left,
        Right,
        Top,
        Bottom
    }

    public enum eGrabHandleStyle
    {
        None,
        ResizeHandle
    }

    public enum eHotTrackingStyle
    {
        Default,
        Image
    }

    public enum ePopupType
    {
        Menu,
        ToolBar
    }

    public enum eSymbolSet
    {
        Awesome,
        Material
    }
}
