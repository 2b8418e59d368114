using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// High contrast styled launch activation key.
/// </summary>
[DefaultEvent("Click")]
public class LaunchButton : Control
{
    private bool _isHovered;
    private bool _isPressed;
    private readonly int _borderRadius = 6;

    public LaunchButton()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        DoubleBuffered = true;
        // Size is set in the constructor rather than through DefaultSize, so the designer
        // serialises it.
        Size = new(240, 56);
        Cursor = Cursors.Hand;
        Font = new Font("Segoe UI", 13.5f, FontStyle.Bold);
        // Default caption. Setting Text replaces it.
        Text = "APPLY FLIGHT SCHEME";
        BackColor = Color.Transparent;
    }

    /// <summary>
    /// Each handler records hover or press before Invalidate, then calls base so Click and the
    /// mouse events still fire.
    /// </summary>
    protected override void OnMouseEnter(EventArgs e) { _isHovered = true; Invalidate(); base.OnMouseEnter(e); }
    protected override void OnMouseLeave(EventArgs e) { _isHovered = false; Invalidate(); base.OnMouseLeave(e); }
    protected override void OnMouseDown(MouseEventArgs e) { _isPressed = true; Invalidate(); base.OnMouseDown(e); }
    protected override void OnMouseUp(MouseEventArgs e) { _isPressed = false; Invalidate(); base.OnMouseUp(e); }

    protected override void OnPaint(PaintEventArgs e)
    {
        if (Width <= 2 || Height <= 2) return;

        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

        var rect = new Rectangle(0, 0, Width - 1, Height - 1);
        using var path = ThemeModule.GetResponsiveRoundedPath(rect, _borderRadius);

        var topColor = Color.FromArgb(0, 165, 225);
        var bottomColor = Color.FromArgb(0, 120, 175);

        // Enabled is not consulted here, so a disabled control paints with the same colours.
        if (_isHovered && !_isPressed)
        {
            topColor = Color.FromArgb(25, 190, 250);
            bottomColor = Color.FromArgb(0, 145, 205);
        }
        else if (_isPressed)
        {
            // Pressed takes precedence over hover.
            topColor = Color.FromArgb(0, 110, 160);
            bottomColor = Color.FromArgb(0, 95, 140);
        }

        using var gradBrush = new LinearGradientBrush(rect, topColor, bottomColor, 90f);
        e.Graphics.FillPath(gradBrush, path);

        // Unlike FDButton, the inner highlight is drawn in every state, including pressed.
        using var highlightPath = ThemeModule.GetResponsiveRoundedPath(new Rectangle(1, 1, Width - 3, Height - 3), _borderRadius - 1);
        using var highlightPen = new Pen(Color.FromArgb(45, 255, 255, 255), 1f);
        e.Graphics.DrawPath(highlightPen, highlightPath);

        // The dark outer border is drawn last so it sits over both the gradient and the highlight.
        using var borderPen = new Pen(Color.FromArgb(14, 18, 24), 1f);
        e.Graphics.DrawPath(borderPen, path);

        TextRenderer.DrawText(e.Graphics, Text, Font, rect, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
    }
}
