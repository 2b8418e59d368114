namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// The shared colours of the dark cockpit theme.
/// </summary>
public static class FDPalette
{
    public static readonly Color BgDeep = Color.FromArgb(14, 17, 22);
    public static readonly Color SurfaceDark = Color.FromArgb(20, 24, 31);
    public static readonly Color SurfaceCard = Color.FromArgb(25, 30, 38);
    public static readonly Color SurfaceInput = Color.FromArgb(18, 22, 28);
    public static readonly Color SurfaceHover = Color.FromArgb(34, 41, 52);
    public static readonly Color BorderSubtle = Color.FromArgb(45, 54, 68);
    public static readonly Color BorderFocus = Color.FromArgb(0, 145, 205);
    public static readonly Color AccentCyan = Color.FromArgb(0, 180, 240);
    public static readonly Color AccentOrange = Color.FromArgb(255, 102, 36);
    public static readonly Color HudGreen = Color.FromArgb(60, 210, 120);
    public static readonly Color TextPrimary = Color.FromArgb(240, 244, 248);
    public static readonly Color TextSecondary = Color.FromArgb(148, 160, 176);
    public static readonly Color TextMuted = Color.FromArgb(92, 104, 120);
}
