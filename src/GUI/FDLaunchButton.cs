using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// High contrast styled launch activation key.
/// </summary>
[DefaultEvent("Click")]
public class FDLaunchButton : Control
{
    private bool _isHovered;
    private bool _isPressed;
    private int _borderRadius = 6;

    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int CornerRadius { get => _borderRadius; set { _borderRadius = value; Invalidate(); } }

    private Color _accentColor = FDPalette.AccentCyan;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color AccentColor { get => _accentColor; set { _accentColor = value; Invalidate(); } }

    private Image? _icon;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Image? Icon { get => _icon; set { _icon = value; Invalidate(); } }

    private string _subText = string.Empty;
    /// <summary>
    /// A second, smaller line drawn under the caption. Empty keeps the caption centred alone.
    /// </summary>
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string SubText { get => _subText; set { _subText = value; Invalidate(); } }

    public FDLaunchButton()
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

        // Every state's gradient is shaded from AccentColor.
        var topColor = ControlPaint.Dark(_accentColor, 0.05f);
        var bottomColor = ControlPaint.Dark(_accentColor, 0.3f);

        // Enabled is not consulted here, so a disabled control paints with the same colours.
        if (_isHovered && !_isPressed)
        {
            topColor = ControlPaint.Light(_accentColor, 0.15f);
            bottomColor = ControlPaint.Dark(_accentColor, 0.15f);
        }
        else if (_isPressed)
        {
            // Pressed takes precedence over hover.
            topColor = ControlPaint.Dark(_accentColor, 0.35f);
            bottomColor = ControlPaint.Dark(_accentColor, 0.45f);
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

        // With a SubText the caption takes the upper part and the smaller line sits below it.
        using var subFont = new Font(Font.FontFamily, Math.Max(6f, Font.Size * 0.62f), FontStyle.Bold);
        var captionSize = TextRenderer.MeasureText(e.Graphics, Text, Font);
        int subHeight = string.IsNullOrEmpty(_subText) ? 0 : TextRenderer.MeasureText(e.Graphics, _subText, subFont).Height;
        var captionRect = new Rectangle(0, (Height - captionSize.Height - subHeight) / 2, Width, captionSize.Height);
        TextRenderer.DrawText(e.Graphics, Text, Font, captionRect, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        if (subHeight > 0)
            TextRenderer.DrawText(e.Graphics, _subText, subFont, new Rectangle(0, captionRect.Bottom, Width, subHeight), Color.FromArgb(215, 255, 255, 255), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

        if (_icon != null)
        {
            // The icon sits left of the caption, as tall as the caption line.
            e.Graphics.DrawImage(_icon, new Rectangle((Width - captionSize.Width) / 2 - captionSize.Height - 6, captionRect.Y, captionSize.Height, captionSize.Height));
        }
    }
}
