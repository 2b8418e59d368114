/*
 * Wraps a borderless standard TextBox inside a control that paints a rounded background and border
 * around it. The inner box sits 7 pixels in from each edge. UpdateBaseSize keeps that inset when
 * the control resizes or when the font or multiline mode changes. Text flows both ways: typing
 * copies into the outer Text, and setting the outer Text writes into the inner box. Focus changes
 * on the inner box repaint the frame, so the border tracks focus.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// Modern dark themed text entry field, supporting single or multi-line configurations.
/// </summary>
[DefaultEvent("TextChanged")]
public class FDTextBox : Control
{
    /// <summary>
    /// Underlying standard text box component.
    /// </summary>
    public readonly TextBox Base;

    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    private static extern nint SendMessage(nint hWnd, int wMsg, nint wParam, nint lParam);
    /// <summary>
    /// The Win32 vertical-scroll message and its scroll-to-bottom code, both sent by
    /// ScrollToBottom.
    /// </summary>
    private const int WM_VSCROLL = 0x115;
    private const int SB_BOTTOM = 7;

    protected override Size DefaultSize => new(200, 32);
    private readonly int _borderRadius = 5;

    public FDTextBox()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        BackColor = Color.Transparent;

        // The inner box has no border and uses the same background colour that OnPaint fills the
        // frame with, so the two read as one field.
        Base = new TextBox
        {
            Font = new Font("Segoe UI", 9.5f),
            BorderStyle = BorderStyle.None,
            ForeColor = FDPalette.TextPrimary,
            BackColor = FDPalette.SurfaceInput,
            Location = new Point(7, 7)
        };
        Controls.Add(Base);

        // Keeps the outer Text in step with typing, so this control raises TextChanged and Text
        // returns what the user entered.
        Base.TextChanged += (_, _) => base.Text = Base.Text;
        Base.KeyDown += OnBaseKeyDown;
        // Enter and Leave repaint the frame, because OnPaint picks the border from Base.Focused.
        Base.Enter += (_, _) => Invalidate();
        Base.Leave += (_, _) => Invalidate();

        UpdateBaseSize();
    }

    /// <summary>
    /// Scrolls text scroll layout down to display most recent text entries.
    /// </summary>
    public void ScrollToBottom()
    {
        // The message is sent only when the handle exists, because reading Handle earlier would
        // force the window to be created.
        if (Base.IsHandleCreated)
        {
            SendMessage(Base.Handle, WM_VSCROLL, SB_BOTTOM, IntPtr.Zero);
        }
    }

    public void AppendText(string text) => Base.AppendText(text);
    public void Clear() => Base.Clear();

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public HorizontalAlignment TextAlign { get => Base.TextAlign; set => Base.TextAlign = value; }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int MaxLength { get => Base.MaxLength; set => Base.MaxLength = value; }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool ReadOnly { get => Base.ReadOnly; set => Base.ReadOnly = value; }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool UseSystemPasswordChar { get => Base.UseSystemPasswordChar; set => Base.UseSystemPasswordChar = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool Multiline
    {
        get => Base.Multiline;
        set
        {
            // Word wrap and a vertical scroll bar follow multiline mode. The size is then
            // recomputed, because in single-line mode the control height follows the inner box.
            Base.Multiline = value;
            Base.WordWrap = value;
            Base.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
            UpdateBaseSize();
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string Text
    {
        get => base.Text;
        // Writing Base.Text raises its TextChanged, which copies the same value back into
        // base.Text; that repeat assignment changes nothing.
        set { base.Text = value; Base.Text = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override Font Font
    {
        get => base.Font;
        // The font goes to both controls, then sizing runs, because a single-line box's height
        // depends on its font.
        set { base.Font = value; Base.Font = value; UpdateBaseSize(); }
    }

    private void OnBaseKeyDown(object? s, KeyEventArgs e)
    {
        if (e.Control && e.KeyCode == Keys.A)
        {
            Base.SelectAll();
            // After selecting all text, SuppressKeyPress stops the key from reaching the TextBox
            // as input.
            e.SuppressKeyPress = true;
        }
    }

    private void UpdateBaseSize()
    {
        // Guards calls that arrive before the constructor has assigned Base.
        if (Base == null) return;
        // Example: a control 200 pixels wide gives an inner box 186 pixels wide, with 7 pixels on
        // each side.
        Base.Width = Math.Max(10, Width - 14);
        if (!Multiline)
        {
            // In single-line mode the control height is the inner box's height plus 14. Setting
            // Height raises OnResize and runs this method again, which then changes nothing.
            Height = Base.Height + 14;
        }
        else
        {
            // In multiline mode the inner box follows the control height instead.
            Base.Height = Math.Max(10, Height - 14);
        }
    }

    protected override void OnResize(EventArgs e)
    {
        UpdateBaseSize();
        base.OnResize(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Clicks on the frame around the inner box move focus into it.
        Base.Focus();
        base.OnMouseDown(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        if (Width <= 2 || Height <= 2) return;

        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

        using var path = ThemeModule.GetResponsiveRoundedPath(new Rectangle(0, 0, Width - 1, Height - 1), _borderRadius);
        using var bgBrush = new SolidBrush(Base.BackColor);
        e.Graphics.FillPath(bgBrush, path);

        // While the inner box has focus, the border switches colour and thickens from 1 to 1.5
        // pixels.
        using var borderPen = new Pen(Base.Focused ? FDPalette.BorderFocus : FDPalette.BorderSubtle, Base.Focused ? 1.5f : 1f);
        e.Graphics.DrawPath(borderPen, path);
    }
}
