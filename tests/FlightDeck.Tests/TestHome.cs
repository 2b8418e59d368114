using System.Reflection;
using FlightDeck_BF6_Flight_Configurator;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlightDeck.Tests;

/// <summary>
/// Each test starts from an empty Documents folder under the tests' own HOME, with no custom
/// presets, settings or error log beside the exe, and an update feed that refuses at once.
/// </summary>
public abstract class TestHome : IDisposable
{
    public static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    public static readonly string SettingsDir = Path.Combine(Home, "Documents", "Battlefield 6", "settings");
    public static readonly string ProfilePath = Path.Combine(SettingsDir, "PROFSAVEbf6mp_profile");
    public static readonly string CustomPresetsDir = Path.Combine(AppContext.BaseDirectory, "CustomPresets");
    public static readonly string SettingsFile = Path.Combine(AppContext.BaseDirectory, "flightdeck.settings.json");

    public const string BasicProfile =
        "GstAudio.Volume 0.800000\n" +
        "GstInput.Scheme5Sticks 2\n" +
        "GstInput.Scheme5FlipY 0\n" +
        "GstInput.VehicleSensitivityHelicopterPilot 1.450000\n" +
        "GstInput.VehicleSensitivityPlanePilot 0.750000\n" +
        "GstInput.GamepadLeftStickDeadzoneCenter 0.120000\n" +
        "GstRender.Fullscreen 1\n";

    private readonly List<Form> _forms = new();

    protected TestHome()
    {
        // The tests rewrite Documents: they run only with HOME at the folder the README names.
        if (!Home.Contains("flightdeck-test-home"))
            throw new InvalidOperationException("Run the tests with -e HOME=/tmp/flightdeck-test-home, never the real home.");
        Environment.SetEnvironmentVariable("FLIGHTDECK_UPDATE_URL", "http://127.0.0.1:9/version.txt");
        if (Directory.Exists(Path.Combine(Home, "Documents"))) Directory.Delete(Path.Combine(Home, "Documents"), true);
        if (Directory.Exists(CustomPresetsDir)) Directory.Delete(CustomPresetsDir, true);
        File.Delete(SettingsFile);
        Directory.CreateDirectory(SettingsDir);
        File.WriteAllText(ProfilePath, BasicProfile);
    }

    public void Dispose()
    {
        foreach (var form in _forms) form.Dispose();
    }

    protected MainForm NewForm()
    {
        var form = new MainForm();
        _forms.Add(form);
        return form;
    }

    protected static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

    protected static object? Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(target);

    /// <summary>
    /// Calls a protected On… handler the way a user's input would reach it.
    /// </summary>
    protected static void Raise(Control control, string handler, EventArgs args) =>
        typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(control, new object[] { args });

    protected static void Click(Control control) => Raise(control, "OnClick", EventArgs.Empty);

    protected static MouseEventArgs Mouse(int x, int y) => new(MouseButtons.Left, 1, x, y, 0);

    protected static string Log(Form form) => Find<Control>(form, "_txtLog").Text;

    /// <summary>
    /// The value the inspector table shows for a key.
    /// </summary>
    protected static string? Row(Form form, string key) =>
        Find<ListView>(form, "_lvBindings").Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == key)?.SubItems[1].Text;

    protected static ToolStripMenuItem MenuItem(ToolStripItemCollection items, string textStart) =>
        items.OfType<ToolStripMenuItem>().First(i => i.Text.StartsWith(textStart, StringComparison.Ordinal));
}
