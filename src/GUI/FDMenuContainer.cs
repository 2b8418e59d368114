/*
 * Draws a rounded, dark container that hosts child controls below a header. The header holds an
 * optional 32-pixel icon and a bold title. Setting Title or Icon repaints. When an icon is
 * present, the title moves right and is centred against it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// Dynamic titlebar header container for simulator cockpit sub-boards.
/// </summary>
public class FDMenuContainer : ContainerControl
{
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string Title { get => _title; set { _title = value; Invalidate(); } }
    private string _title = "FlightDeck Module";

    /// <summary>
    /// The control only draws this image and does not dispose it.
    /// </summary>
    private Image? _icon;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Image? Icon { get => _icon; set { _icon = value; Invalidate(); } }

    protected override Size DefaultSize => new(260, 130);

    public FDMenuContainer()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        BackColor = Color.Transparent;
        Font = new Font("Segoe UI", 10f, FontStyle.Regular);
        // A top padding of 42 keeps children below the header, which spans y = 10 to 42 when an
        // icon is shown.
        Padding = new Padding(12, 42, 12, 12);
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

        int xOffset = 12;
        int yOffset = 10;
        int iconSize = 32;

        if (_icon != null)
        {
            e.Graphics.DrawImage(_icon, new Rectangle(xOffset, yOffset, iconSize, iconSize));
            // Moves the title past the icon plus an 8-pixel gap, from x = 12 to x = 52.
            xOffset += iconSize + 8;
        }

        using var titleFont = new Font("Segoe UI", 11.5f, FontStyle.Bold);
        using var titleBrush = new SolidBrush(FDPalette.TextPrimary);

        // With an icon, the title is centred on it vertically: yOffset plus half the difference
        // between 32 and the font height. Without one, the title sits at y = 10.
        float titleY = _icon != null ? (yOffset + (iconSize - titleFont.Height) / 2f) : yOffset;
        e.Graphics.DrawString(_title, titleFont, titleBrush, new PointF(xOffset, titleY));
    }
}
