/*
 * Draws a rounded push button entirely in OnPaint. Two flags drive its look; the mouse handlers
 * set them and call Invalidate, so each enter, leave, press or release triggers a repaint. The
 * paint pass picks a vertical gradient from the enabled, hovered and pressed states and fills the
 * rounded path. It then adds an inner highlight and an outer border, and centres the text last.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// Dark themed push button with hover and pressed states.
/// </summary>
public class FDButton : Control
{
    /// <summary>
    /// OnPaint reads this for the lighter gradient and the accent border. It is protected, so
    /// subclasses can read the same state.
    /// </summary>
    protected bool _isHovered;
    protected bool _isPressed;
    protected override Size DefaultSize => new(125, 35);
    private readonly int _borderRadius = 5;

    public FDButton()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        BackColor = Color.Transparent;
        DoubleBuffered = true;
        Cursor = Cursors.Hand;
        Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
    }

    /// <summary>
    /// Each handler changes the flag before calling Invalidate, so the queued repaint already sees
    /// the new state.
    /// </summary>
    protected override void OnMouseEnter(EventArgs e) { _isHovered = true; Invalidate(); base.OnMouseEnter(e); }
    protected override void OnMouseLeave(EventArgs e) { _isHovered = false; Invalidate(); base.OnMouseLeave(e); }
    protected override void OnMouseDown(MouseEventArgs e) { _isPressed = true; Invalidate(); base.OnMouseDown(e); }
    protected override void OnMouseUp(MouseEventArgs e) { _isPressed = false; Invalidate(); base.OnMouseUp(e); }

    protected override void OnPaint(PaintEventArgs e)
    {
        // Skips painting when the control is too small for a rounded path, since the rectangle
        // below is one pixel smaller than the control.
        if (Width <= 2 || Height <= 2) return;

        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

        // The rectangle is one pixel short of the control size so the 1-pixel border on the right
        // and bottom edges stays inside the client area.
        var rect = new Rectangle(0, 0, Width - 1, Height - 1);
        using var path = ThemeModule.GetResponsiveRoundedPath(rect, _borderRadius);

        var topColor = Color.FromArgb(40, 48, 62);
        var bottomColor = Color.FromArgb(30, 36, 46);

        // Order matters: disabled wins over everything, and pressed wins over hovered. A press
        // while the pointer is over the button therefore shows the pressed colours.
        if (!Enabled)
        {
            topColor = Color.FromArgb(26, 30, 38);
            bottomColor = Color.FromArgb(22, 26, 32);
        }
        else if (_isHovered && !_isPressed)
        {
            topColor = Color.FromArgb(52, 62, 80);
            bottomColor = Color.FromArgb(38, 46, 60);
        }
        else if (_isPressed)
        {
            topColor = Color.FromArgb(24, 29, 38);
            bottomColor = Color.FromArgb(28, 34, 44);
        }

        // An angle of 90 degrees runs the gradient from the top of rect to the bottom.
        using (var gradBrush = new LinearGradientBrush(rect, topColor, bottomColor, 90f))
        {
            e.Graphics.FillPath(gradBrush, path);
        }

        // Translucent highlight border
        if (Enabled && !_isPressed)
        {
            // The highlight is inset one pixel on each side, with a radius one smaller, so it sits
            // just inside the outer border. It is left out while pressed, so the button looks
            // pushed in.
            using var highlightPath = ThemeModule.GetResponsiveRoundedPath(new Rectangle(1, 1, Width - 3, Height - 3), _borderRadius - 1);
            using var highlightPen = new Pen(Color.FromArgb(22, 255, 255, 255), 1f);
            e.Graphics.DrawPath(highlightPen, highlightPath);
        }

        // The border uses the accent colour only while hovered and enabled. A disabled button
        // keeps the subtle border even under the pointer.
        using var borderPen = new Pen(_isHovered && Enabled ? FDPalette.AccentCyan : FDPalette.BorderSubtle, 1f);
        e.Graphics.DrawPath(borderPen, path);

        var textColor = Enabled ? FDPalette.TextPrimary : FDPalette.TextMuted;
        TextRenderer.DrawText(e.Graphics, Text, Font, rect, textColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
    }
}
