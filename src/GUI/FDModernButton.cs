using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// FDButton with an accent colour, an optional accent bar, icon box and primary fill.
/// </summary>
[DefaultEvent("Click")]
public class FDModernButton : FDButton
{
    private Color _accentColor = FDPalette.AccentCyan;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color AccentColor { get => _accentColor; set { _accentColor = value; Invalidate(); } }

    private bool _centerText = true;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool CenterText { get => _centerText; set { _centerText = value; Invalidate(); } }

    private int _cornerRadius = 6;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int CornerRadius { get => _cornerRadius; set { _cornerRadius = value; Invalidate(); } }

    private Image? _icon;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Image? Icon { get => _icon; set { _icon = value; Invalidate(); } }

    private bool _isPrimaryAction;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool IsPrimaryAction { get => _isPrimaryAction; set { _isPrimaryAction = value; Invalidate(); } }

    private bool _showAccentBar;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool ShowAccentBar { get => _showAccentBar; set { _showAccentBar = value; Invalidate(); } }

    private bool _showIconBox;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool ShowIconBox { get => _showIconBox; set { _showIconBox = value; Invalidate(); } }


    protected override void OnPaint(PaintEventArgs e)
    {
        if (Width <= 2 || Height <= 2) return;

        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

        var rect = new Rectangle(0, 0, Width - 1, Height - 1);
        using var path = ThemeModule.GetResponsiveRoundedPath(rect, _cornerRadius);

        // The same state order as FDButton: disabled first, then hover, then pressed.
        Color topColor, bottomColor;
        if (!Enabled)
        {
            topColor = Color.FromArgb(26, 30, 38);
            bottomColor = Color.FromArgb(22, 26, 32);
        }
        else if (_isPrimaryAction)
        {
            topColor = _isPressed ? ControlPaint.Dark(_accentColor, 0.1f) : _isHovered ? ControlPaint.Light(_accentColor, 0.2f) : _accentColor;
            bottomColor = ControlPaint.Dark(_accentColor, 0.15f);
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
        else
        {
            topColor = Color.FromArgb(40, 48, 62);
            bottomColor = Color.FromArgb(30, 36, 46);
        }

        using (var gradBrush = new LinearGradientBrush(rect, topColor, bottomColor, 90f))
            e.Graphics.FillPath(gradBrush, path);

        // A disabled button keeps its accent only as a faint tint, so it reads as inactive.
        var accent = Enabled ? _accentColor : Color.FromArgb(70, _accentColor);
        int textLeft = 8;

        if (_showAccentBar)
        {
            using var barBrush = new SolidBrush(accent);
            e.Graphics.FillRectangle(barBrush, new Rectangle(1, 4, 3, Height - 8));
            textLeft += 4;
        }

        if (_showIconBox && _icon != null)
        {
            int boxSize = Height - 10;
            var boxRect = new Rectangle(textLeft, 5, boxSize, boxSize);
            using (var boxPath = ThemeModule.GetResponsiveRoundedPath(boxRect, 3))
            using (var boxBrush = new SolidBrush(FDPalette.SurfaceInput))
                e.Graphics.FillPath(boxBrush, boxPath);
            e.Graphics.DrawImage(_icon, Rectangle.Inflate(boxRect, -2, -2));
            textLeft += boxSize + 6;
        }

        using var borderPen = new Pen(_isHovered && Enabled ? accent : FDPalette.BorderSubtle, 1f);
        e.Graphics.DrawPath(borderPen, path);

        var textColor = Enabled ? (_isPrimaryAction ? Color.White : ForeColor) : FDPalette.TextMuted;
        var textRect = _centerText ? rect : new Rectangle(textLeft, 0, Math.Max(0, Width - textLeft - 4), Height);
        var align = _centerText ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
        TextRenderer.DrawText(e.Graphics, Text, Font, textRect, textColor, align | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
    }
}
