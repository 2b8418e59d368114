/*
 * Draws a rounded, dark panel that hosts child controls below a painted header. The header holds
 * an accent bar, a bold title and a smaller subtitle. Both text properties repaint when set. The
 * large top padding keeps laid-out children out of the header area.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// Rich LCD glass module group panel.
/// </summary>
public class FDGroupBox : ContainerControl
{
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string Title { get => _title; set { _title = value; Invalidate(); } }
    private string _title = "Flight Control Group";

    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string SubTitle { get => _subTitle; set { _subTitle = value; Invalidate(); } }
    private string _subTitle = "Configure Battlefield 6 PROFSAVE_profile axis & button mappings";

    protected override Size DefaultSize => new(280, 140);

    public FDGroupBox()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        BackColor = Color.Transparent;
        Font = new Font("Segoe UI", 10f, FontStyle.Regular);
        // A top padding of 50 clears the header: the subtitle starts at y = 30 and the accent bar
        // ends at y = 43.
        Padding = new Padding(12, 50, 12, 12);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // Below 5 pixels in either direction nothing is painted.
        if (Width <= 4 || Height <= 4) return;

        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

        using var path = ThemeModule.GetResponsiveRoundedPath(new Rectangle(0, 0, Width - 1, Height - 1), 7);
        using var bgBrush = new SolidBrush(FDPalette.SurfaceDark);
        using var borderPen = new Pen(FDPalette.BorderSubtle, 1f);
        e.Graphics.FillPath(bgBrush, path);
        e.Graphics.DrawPath(borderPen, path);

        using var headerAccentBrush = new SolidBrush(FDPalette.AccentCyan);
        // A 3-pixel-wide bar spanning the title and subtitle lines, 12 pixels in from the left
        // edge.
        e.Graphics.FillRectangle(headerAccentBrush, new Rectangle(12, 13, 3, 30));

        // The header fonts are created and disposed on each paint and do not follow the control's
        // Font property.
        using var titleFont = new Font("Segoe UI", 11.5f, FontStyle.Bold);
        using var titleBrush = new SolidBrush(FDPalette.TextPrimary);
        e.Graphics.DrawString(_title, titleFont, titleBrush, new PointF(20, 10));

        using var subFont = new Font("Segoe UI", 8.5f, FontStyle.Regular);
        using var subBrush = new SolidBrush(FDPalette.TextSecondary);
        e.Graphics.DrawString(_subTitle, subFont, subBrush, new PointF(21, 30));
    }
}
