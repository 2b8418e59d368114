using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// Flat decimal slider with an accent fill up to the value and a round thumb.
/// </summary>
[DefaultEvent("ValueChanged")]
public class FDSlider : Control
{
    public event EventHandler? ValueChanged;

    private const int ThumbRadius = 6;
    private bool _dragging;

    private decimal _minimum;
    [Category("Behavior FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public decimal Minimum { get => _minimum; set { _minimum = value; Value = _value; Invalidate(); } }

    private decimal _maximum = 1m;
    [Category("Behavior FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public decimal Maximum { get => _maximum; set { _maximum = value; Value = _value; Invalidate(); } }

    private decimal _value;
    [Category("Behavior FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public decimal Value
    {
        get => _value;
        set
        {
            // Clamped to the range; the event fires only on an actual change.
            var clamped = Math.Clamp(value, _minimum, _maximum);
            if (clamped == _value) return;
            _value = clamped;
            Invalidate();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private Color _accentColor = FDPalette.AccentCyan;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color AccentColor { get => _accentColor; set { _accentColor = value; Invalidate(); } }

    public FDSlider()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        BackColor = Color.Transparent;
        Size = new Size(120, 23);
        Cursor = Cursors.Hand;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left) { _dragging = true; SetValueFromX(e.X); }
        base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (_dragging) SetValueFromX(e.X);
        base.OnMouseMove(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        _dragging = false;
        base.OnMouseUp(e);
    }

    /// <summary>
    /// The track runs between the thumb radii, so both ends of the range can be reached.
    /// </summary>
    private void SetValueFromX(int x)
    {
        decimal ratio = Math.Clamp((decimal)(x - ThumbRadius) / Math.Max(1, Width - 2 * ThumbRadius), 0m, 1m);
        Value = Math.Round(_minimum + (_maximum - _minimum) * ratio, 2);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        if (Width <= 2 * ThumbRadius || Height <= 4) return;
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

        int trackWidth = Width - 2 * ThumbRadius;
        decimal range = _maximum - _minimum;
        int thumbX = ThumbRadius + (range > 0 ? (int)Math.Round((_value - _minimum) / range * trackWidth) : 0);
        int midY = Height / 2;
        var accent = Enabled ? _accentColor : Color.FromArgb(90, _accentColor);

        using (var trackPath = ThemeModule.GetResponsiveRoundedPath(new Rectangle(ThumbRadius, midY - 2, trackWidth, 4), 2))
        using (var trackBrush = new SolidBrush(FDPalette.SurfaceInput))
        using (var trackPen = new Pen(FDPalette.BorderSubtle, 1f))
        {
            e.Graphics.FillPath(trackBrush, trackPath);
            e.Graphics.DrawPath(trackPen, trackPath);
        }

        using (var fillBrush = new SolidBrush(accent))
            e.Graphics.FillRectangle(fillBrush, ThumbRadius, midY - 2, thumbX - ThumbRadius, 4);

        var thumbRect = new Rectangle(thumbX - ThumbRadius, midY - ThumbRadius, ThumbRadius * 2, ThumbRadius * 2);
        using var thumbBrush = new SolidBrush(Enabled ? FDPalette.TextPrimary : FDPalette.TextMuted);
        using var thumbPen = new Pen(accent, 2f);
        e.Graphics.FillEllipse(thumbBrush, thumbRect);
        e.Graphics.DrawEllipse(thumbPen, thumbRect);
    }
}
