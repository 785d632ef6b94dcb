// Stand-in for DevComponents DotNetBar: the enums the callers name. Member names are kept,
// because settings files store some of them by name.
namespace DevComponents.DotNetBar
{
    /// <summary>Button state set on a wizard page; Default lets the wizard decide by page position.</summary>
    public enum eWizardButtonState { Default, True, False }

    public enum eWizardPageChangeSource { BackButton, NextButton, Code }

    public enum eProgressItemType { Standard, Marquee }

    public enum eDotNetBarStyle { OfficeXP, Office2003, VS2005, Office2007 }

    public enum eStyleBorderType { None, Solid, Dash, Dot, DashDot, DashDotDot, Double, Etched }

    public enum eStyleTextAlignment { Near, Center, Far }

    public enum eColorSchemePart { None, PanelText, PanelBackground, PanelBorder }

    public enum eStyleBackgroundImage { Stretch, Center, Tile, TopLeft, TopRight, BottomLeft, BottomRight }

    public enum eTabStripStyle { Flat, Office2003, VS2005, Office2007Document, HighVisibility }

    public enum eTabStripAlignment { Top, Bottom, Left, Right }

    public enum eTabLayoutType { FitContainer, FixedWithNavigationBox, MultiLine }

    public enum eTooltipColor { Default, System, Blue, Gray }
}

namespace DevComponents.DotNetBar.Rendering
{
    /// <summary>Office 2007 base colour scheme (order kept: host code passes it as an int).</summary>
    public enum eOffice2007ColorScheme { Blue, Black, Silver, VistaGlass }
}
