using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace FlightDeck_BF6_Flight_Configurator.GUI
{
    /// <summary>
    /// Base of a borderless window skin. It fills its form, passes the window settings to that
    /// form, moves the form from the title band and resizes it from the bottom-right corner.
    /// Subclasses paint through PaintHook using G.
    /// </summary>
    public abstract class VTSThemeContainer : ContainerControl
    {
        private const int GripSize = 14;

        /// <summary>
        /// Named colours in the order they were set; Customization stores them in that order.
        /// </summary>
        private readonly List<KeyValuePair<string, Color>> _colors = new();

        private enum DragMode { None, Move, Resize }
        private DragMode _drag;
        private Point _dragStart;
        private Size _sizeAtStart;

        /// <summary>
        /// The Graphics of the paint in progress; valid only inside PaintHook.
        /// </summary>
        protected Graphics G = null!;

        /// <summary>
        /// Height of the title band, which is also the area that moves the form.
        /// </summary>
        protected int Header { get; set; } = 24;

        [Category("Window FlightDeck")] public FormBorderStyle BorderStyle { get; set; } = FormBorderStyle.None;
        [Category("Window FlightDeck")] public FormStartPosition StartPosition { get; set; } = FormStartPosition.CenterScreen;
        [Category("Window FlightDeck")] public Color TransparencyKey { get; set; } = Color.Empty;
        [Category("Window FlightDeck")] public bool Transparent { get; set; }
        [Category("Window FlightDeck")] public bool Movable { get; set; } = true;
        [Category("Window FlightDeck")] public bool Sizable { get; set; } = true;
        [Category("Window FlightDeck")] public bool SmartBounds { get; set; } = true;
        [Category("Window FlightDeck")] public bool NoRounding { get => _noRounding; set { _noRounding = value; Invalidate(); } }
        private bool _noRounding;
        [Category("Window FlightDeck")] public Image? Image { get; set; }

        /// <summary>
        /// The colour table as base64: each colour's ARGB value as four little-endian bytes, in
        /// the order the colours were set. Setting it recolours the names already set, in order,
        /// then calls ColorHook.
        /// </summary>
        [Category("Window FlightDeck")]
        public string Customization
        {
            get => Convert.ToBase64String(_colors.SelectMany(c => BitConverter.GetBytes(c.Value.ToArgb())).ToArray());
            set
            {
                var bytes = Convert.FromBase64String(value);
                for (int i = 0; i < _colors.Count && (i + 1) * 4 <= bytes.Length; i++)
                    _colors[i] = new KeyValuePair<string, Color>(_colors[i].Key, Color.FromArgb(BitConverter.ToInt32(bytes, i * 4)));
                ColorHook();
                Invalidate();
            }
        }

        protected VTSThemeContainer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        protected abstract void ColorHook();
        protected abstract void PaintHook();

        protected void SetColor(string name, Color color)
        {
            int index = _colors.FindIndex(c => c.Key == name);
            if (index >= 0) _colors[index] = new KeyValuePair<string, Color>(name, color);
            else _colors.Add(new KeyValuePair<string, Color>(name, color));
        }

        protected Color GetColor(string name) => _colors.First(c => c.Key == name).Value;

        protected Pen GetPen(string name) => new(GetColor(name));

        protected void DrawGradient(Color color1, Color color2, Rectangle rect, float angle)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return;
            using var brush = new LinearGradientBrush(rect, color1, color2, angle);
            G.FillRectangle(brush, rect);
        }

        protected void DrawBorders(Pen pen)
        {
            var rect = new Rectangle(0, 0, Width - 1, Height - 1);
            using var path = ThemeModule.GetResponsiveRoundedPath(rect, _noRounding ? 0 : 7);
            G.DrawPath(pen, path);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent is not Form form) return;
            form.FormBorderStyle = BorderStyle;
            form.StartPosition = StartPosition;
            if (Transparent) form.TransparencyKey = TransparencyKey;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            G = e.Graphics;
            PaintHook();
        }

        private bool InResizeGrip(Point p) => Sizable && p.X >= Width - GripSize && p.Y >= Height - GripSize;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || FindForm() is not Form form) return;
            _dragStart = e.Location;
            _sizeAtStart = form.Size;
            _drag = InResizeGrip(e.Location) ? DragMode.Resize : Movable && e.Y < Header ? DragMode.Move : DragMode.None;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = _drag == DragMode.Resize || InResizeGrip(e.Location) ? Cursors.SizeNWSE : Cursors.Default;
            if (_drag == DragMode.None || FindForm() is not Form form) return;

            var area = Screen.FromControl(form).WorkingArea;
            if (_drag == DragMode.Move)
            {
                // The container sits at the form's origin, so the pointer returns to _dragStart
                // once the form has moved by the same offset.
                var location = new Point(form.Left + e.X - _dragStart.X, form.Top + e.Y - _dragStart.Y);
                if (SmartBounds)
                    location = new Point(
                        Math.Max(area.Left, Math.Min(location.X, area.Right - form.Width)),
                        Math.Max(area.Top, Math.Min(location.Y, area.Bottom - form.Height)));
                form.Location = location;
            }
            else
            {
                var size = new Size(
                    Math.Max(form.MinimumSize.Width, _sizeAtStart.Width + e.X - _dragStart.X),
                    Math.Max(form.MinimumSize.Height, _sizeAtStart.Height + e.Y - _dragStart.Y));
                if (SmartBounds)
                    size = new Size(Math.Min(size.Width, area.Right - form.Left), Math.Min(size.Height, area.Bottom - form.Top));
                form.Size = size;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _drag = DragMode.None;
            base.OnMouseUp(e);
        }
    }
}
