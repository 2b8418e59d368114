/*
 * Paints a horizontal bar whose filled part is proportional to Value within the Minimum to Maximum
 * range. The three setters keep Minimum ≤ Value ≤ Maximum at all times: changing a bound drags the
 * others along, and Value is clamped. OnPaint can therefore compute the fill width without further
 * checks.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// Modern styled cockpit progress and telemetry bar.
/// </summary>
public class FDProgressBar : Control
{
    private int _minimum = 0;
    [Category("Behavior FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int Minimum
    {
        get => _minimum;
        set
        {
            // Negative bounds are rejected. Raising Minimum above Value or Maximum pulls them up
            // to match, so setting Minimum = 150 on a 0 to 100 bar gives 150 to 150 with Value
            // 150.
            if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
            _minimum = value;
            if (value > _value) _value = value;
            if (value > _maximum) _maximum = value;
            Invalidate();
        }
    }

    private int _maximum = 100;
    [Category("Behavior FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int Maximum
    {
        get => _maximum;
        set
        {
            if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
            _maximum = value;
            // Lowering Maximum below Value or Minimum pulls them down, so Maximum = 20 with Value
            // 50 leaves Value at 20.
            if (value < _value) _value = value;
            if (value < _minimum) _minimum = value;
            Invalidate();
        }
    }

    private int _value = 0;
    [Category("Behavior FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int Value
    {
        get => _value;
        set
        {
            // Math.Clamp cannot throw here, because the bound setters keep _minimum no greater
            // than _maximum.
            _value = Math.Clamp(value, _minimum, _maximum);
            Invalidate();
        }
    }

    /// <summary>
    /// Increment goes through the Value setter, so the result is clamped. A negative amount moves
    /// the bar back.
    /// </summary>
    public void Increment(int amount) => Value += amount;

    public FDProgressBar()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        // The bar is not selectable, so it does not take keyboard focus.
        SetStyle(ControlStyles.Selectable, false);
        Size = new Size(200, 18);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        if (Width <= 4 || Height <= 4) return;

        var g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;

        using var path = ThemeModule.GetResponsiveRoundedPath(new Rectangle(0, 0, Width - 1, Height - 1), 5);
        using var trackBrush = new SolidBrush(FDPalette.SurfaceInput);
        g.FillPath(trackBrush, path);

        // The range is at least 1 to avoid dividing by zero when Minimum equals Maximum; the fill
        // width is then zero.
        double range = Math.Max(1, _maximum - _minimum);
        // Example: a 0 to 100 bar, Value 25, Width 200 gives 25 / 100 * 197 = 49.25, rounded to 49
        // pixels.
        int progressWidth = (int)Math.Round((_value - _minimum) / range * (Width - 3));
        // A fill of two pixels or less is not drawn, so an empty or nearly empty bar shows only
        // the track.
        if (progressWidth > 2)
        {
            var progressRect = new Rectangle(1, 1, progressWidth, Height - 3);
            using var progressPath = ThemeModule.GetResponsiveRoundedPath(progressRect, 4);
            using var gradBrush = new LinearGradientBrush(
                progressRect,
                FDPalette.AccentCyan,
                Color.FromArgb(0, 125, 190),
                90f);
            g.FillPath(gradBrush, progressPath);
        }

        // The border is drawn last so it sits over the edge of the fill.
        using var borderPen = new Pen(FDPalette.BorderSubtle, 1f);
        g.DrawPath(borderPen, path);
    }
}
