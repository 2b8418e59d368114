/*
 * Restyles a drop-down list by painting the closed field itself and owner-drawing each row of the
 * open list. OnPaint draws the rounded field, the selected text and a chevron. OnDrawItem draws
 * the rows, marking the highlighted row with a hover background and an accent strip.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// Modern dark themed drop-down selection menu in custom paint mode.
/// </summary>
public class FDComboBox : ComboBox
{
    public FDComboBox()
    {
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        // OwnerDrawFixed makes the list call OnDrawItem for each row, at the fixed ItemHeight set
        // below.
        DrawMode = DrawMode.OwnerDrawFixed;
        // DropDownList blocks typing, so Text always matches the selected item, which OnPaint
        // draws.
        DropDownStyle = ComboBoxStyle.DropDownList;
        BackColor = FDPalette.SurfaceCard;
        ForeColor = FDPalette.TextPrimary;
        Font = new Font("Segoe UI", 9.75f, FontStyle.Regular);
        ItemHeight = 24;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

        using var path = ThemeModule.GetResponsiveRoundedPath(new Rectangle(0, 0, Width - 1, Height - 1), 5);
        using var bgBrush = new SolidBrush(FDPalette.SurfaceInput);
        using var borderPen = new Pen(Focused ? FDPalette.AccentCyan : FDPalette.BorderSubtle, 1f);
        e.Graphics.FillPath(bgBrush, path);
        e.Graphics.DrawPath(borderPen, path);

        // With no selection, no text is drawn; the field shows only its background, border and
        // arrow.
        if (SelectedIndex != -1)
        {
            using var textBrush = new SolidBrush(FDPalette.TextPrimary);
            e.Graphics.DrawString(Text, Font, textBrush, new PointF(8, (Height - Font.Height) / 2f));
        }

        using var arrowPen = new Pen(FDPalette.AccentCyan, 2.0f);
        // The chevron is 8 pixels wide and 4 tall, starting 18 pixels from the right edge. At a
        // height of 30 its point sits at (Width - 14, 17).
        int arrowX = Width - 18;
        int arrowY = Height / 2 - 2;
        e.Graphics.DrawLine(arrowPen, arrowX, arrowY, arrowX + 4, arrowY + 4);
        e.Graphics.DrawLine(arrowPen, arrowX + 4, arrowY + 4, arrowX + 8, arrowY);
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        // A negative index has no entry in Items, so nothing is drawn for it.
        if (e.Index < 0) return;
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        // Selected marks the row currently highlighted in the open list.
        bool isSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

        using (var bgBrush = new SolidBrush(isSelected ? FDPalette.SurfaceHover : FDPalette.SurfaceCard))
        {
            e.Graphics.FillRectangle(bgBrush, e.Bounds);
        }

        if (isSelected)
        {
            using var accentBrush = new SolidBrush(FDPalette.AccentCyan);
            // A 3-pixel accent strip on the left edge marks the highlighted row.
            e.Graphics.FillRectangle(accentBrush, new Rectangle(e.Bounds.X, e.Bounds.Y, 3, e.Bounds.Height));
        }

        using var textBrush = new SolidBrush(FDPalette.TextPrimary);
        // A null item is drawn as an empty row instead of failing on ToString.
        var itemText = Items[e.Index]?.ToString() ?? string.Empty;
        e.Graphics.DrawString(itemText, Font, textBrush, new PointF(e.Bounds.X + 8, e.Bounds.Y + 3));
    }
}
