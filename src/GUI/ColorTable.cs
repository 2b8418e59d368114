namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// Dark colours for the ToolStripProfessionalRenderer of the context menus.
/// </summary>
public class ColorTable : ProfessionalColorTable
{
    public override Color ToolStripDropDownBackground => FDPalette.SurfaceCard;
    public override Color ImageMarginGradientBegin => FDPalette.SurfaceDark;
    public override Color ImageMarginGradientMiddle => FDPalette.SurfaceDark;
    public override Color ImageMarginGradientEnd => FDPalette.SurfaceDark;
    // Mono paints the drop-down image margin from the ToolStrip gradient colours.
    public override Color ToolStripGradientBegin => FDPalette.SurfaceDark;
    public override Color ToolStripGradientEnd => FDPalette.SurfaceDark;
    public override Color MenuBorder => FDPalette.BorderSubtle;
    public override Color MenuItemBorder => FDPalette.AccentCyan;
    public override Color MenuItemSelected => FDPalette.SurfaceHover;
    public override Color MenuItemSelectedGradientBegin => FDPalette.SurfaceHover;
    public override Color MenuItemSelectedGradientEnd => FDPalette.SurfaceHover;
    public override Color MenuItemPressedGradientBegin => FDPalette.SurfaceInput;
    public override Color MenuItemPressedGradientEnd => FDPalette.SurfaceInput;
    public override Color CheckBackground => FDPalette.SurfaceHover;
    public override Color CheckSelectedBackground => FDPalette.SurfaceHover;
    public override Color CheckPressedBackground => FDPalette.SurfaceHover;
    public override Color SeparatorDark => FDPalette.BorderSubtle;
    public override Color SeparatorLight => FDPalette.SurfaceDark;
}
