/*
 * Paints a toggle checkbox as an 18-pixel rounded box followed by a text label, with the checked
 * state held in one field. Clicking flips Checked through its setter, which raises CheckedChanged
 * and repaints. Code that sets Checked therefore gets the same event as a click.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// Modern dark theme toggle checkbox component.
/// </summary>
[DefaultEvent("CheckedChanged")]
public class FDCheckBox : Control
{
    public event EventHandler? CheckedChanged;

    private bool _checked;
    [Category("Appearance FlightDeck"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool Checked
    {
        get => _checked;
        // Returns early when the value does not change, so a repeated assignment raises no event
        // and queues no repaint.
        set { if (_checked == value) return; _checked = value; CheckedChanged?.Invoke(this, EventArgs.Empty); Invalidate(); }
    }

    public FDCheckBox()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        BackColor = Color.Transparent;
        Font = new Font("Segoe UI", 9.75f, FontStyle.Regular);
        Size = new Size(180, 24);
        Cursor = Cursors.Hand;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Any mouse button toggles the box, and it does so on press rather than on release.
        Checked = !Checked;
        base.OnMouseDown(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

        // Centres the box vertically; at the default height of 24 it starts at y = 3.
        var boxRect = new Rectangle(0, (Height - 18) / 2, 18, 18);
        using var boxPath = ThemeModule.GetResponsiveRoundedPath(boxRect, 4);
        using var boxBrush = new SolidBrush(_checked ? FDPalette.AccentCyan : FDPalette.SurfaceInput);
        using var boxBorder = new Pen(_checked ? FDPalette.AccentCyan : FDPalette.BorderSubtle, 1f);
        e.Graphics.FillPath(boxBrush, boxPath);
        e.Graphics.DrawPath(boxBorder, boxPath);

        if (_checked)
        {
            using var checkPen = new Pen(Color.FromArgb(14, 18, 24), 2.2f);
            // The two strokes form the tick. With the box at y = 3, they run from (4, 12) to (8,
            // 16) and on to (14, 8).
            e.Graphics.DrawLine(checkPen, boxRect.X + 4, boxRect.Y + 9, boxRect.X + 8, boxRect.Bottom - 5);
            e.Graphics.DrawLine(checkPen, boxRect.X + 8, boxRect.Bottom - 5, boxRect.Right - 4, boxRect.Y + 5);
        }

        using var textBrush = new SolidBrush(FDPalette.TextPrimary);
        // The text starts at x = 26, eight pixels past the box, and is centred vertically by its
        // measured height.
        float yPos = (Height - e.Graphics.MeasureString(Text, Font).Height) / 2f;
        e.Graphics.DrawString(Text, Font, textBrush, new PointF(26, yPos));
    }
}
