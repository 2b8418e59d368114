/*
 * Paints a themed window frame on top of VTSThemeContainer. The constructor sets the layout and
 * registers named colors. PaintHook draws the header gradient, the accent line, the title, the
 * subtitle and the border, reading the colors back by those same names. The subtitle is a
 * designer-visible property that repaints whenever it is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FlightDeck_BF6_Flight_Configurator.GUI
{
    public class FDThemeContainer : VTSThemeContainer
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance FlightDeck")]
        public string SubHeader
        {
            get => _subHeader;
            // Invalidate requests a repaint so the new subtitle shows without waiting for another
            // paint trigger.
            set { _subHeader = value; Invalidate(); }
        }
        private string _subHeader = "BF6 PROFSAVE_PROFILE FLIGHT CONFIGURATOR";

        public FDThemeContainer()
        {
            Header    = 38;
            BackColor = FDPalette.BgDeep;
            Font      = new Font("Segoe UI", 10f, FontStyle.Bold);
            Text      = "FLIGHTDECK";
            // The top padding of 46 leaves 8 pixels below the 38-pixel header, so child controls
            // do not cover it.
            Padding   = new System.Windows.Forms.Padding(12, 46, 12, 12);

            // PaintHook reads these colors back by the same names, so renaming one here requires
            // renaming it there too.
            SetColor("Background",   FDPalette.BgDeep);
            SetColor("HeaderTop",    Color.FromArgb(22, 27, 36));
            SetColor("HeaderBottom", Color.FromArgb(16, 20, 27));
            SetColor("Border",       FDPalette.BorderSubtle);
            SetColor("Accent",       FDPalette.AccentCyan);
            SetColor("Text",         FDPalette.TextPrimary);
        }

        protected override void ColorHook() { }

        protected override void PaintHook()
        {
            G.SmoothingMode     = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            G.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            G.Clear(GetColor("Background"));

            Rectangle header = new(0, 0, Width, Header);
            DrawGradient(GetColor("HeaderTop"), GetColor("HeaderBottom"), header, 90f);

            using (Pen bottomLine = new(GetColor("Accent"), 1.5f))
                G.DrawLine(bottomLine, 0, Header, Width, Header);

            using (var tc  = new SolidBrush(GetColor("Text")))
            using (var ac  = new SolidBrush(GetColor("Accent")))
            using (var sec = new SolidBrush(FDPalette.TextSecondary))
            using (var sub = new Font("Segoe UI", 8f, FontStyle.Bold))
            {
                G.FillRectangle(ac, new Rectangle(12, 11, 4, 16));
                G.DrawString(Text, Font, tc, new PointF(22, 9));
                SizeF titleSize = G.MeasureString(Text, Font);
                // The subtitle starts 6 pixels past the measured title width, because the title is
                // drawn at x 22 and the subtitle at 28 plus that width.
                G.DrawString(_subHeader, sub, sec, new PointF(28 + titleSize.Width, 12));
            }

            using (Pen border = GetPen("Border"))
                DrawBorders(border);
        }
    }
}
