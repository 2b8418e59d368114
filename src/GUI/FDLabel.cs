using System.ComponentModel;
using System.Drawing.Text;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// Two-tone brand label: Value1 in the primary text colour, Value2 right after it in cyan.
/// </summary>
public class FDLabel : Control
{
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string Value1 { get => _value1; set { _value1 = value; Invalidate(); } }
    private string _value1 = string.Empty;

    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string Value2 { get => _value2; set { _value2 = value; Invalidate(); } }
    private string _value2 = string.Empty;

    public FDLabel()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        BackColor = Color.Transparent;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        const TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;

        // Value2 starts where Value1 ends, both centred vertically in the full height.
        int firstWidth = TextRenderer.MeasureText(e.Graphics, _value1, Font, Size, flags).Width;
        TextRenderer.DrawText(e.Graphics, _value1, Font, new Rectangle(0, 0, firstWidth, Height), FDPalette.TextPrimary, flags);
        TextRenderer.DrawText(e.Graphics, _value2, Font, new Rectangle(firstWidth, 0, Math.Max(0, Width - firstWidth), Height), FDPalette.AccentCyan, flags);
    }
}
