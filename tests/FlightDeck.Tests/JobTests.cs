using FlightDeck_BF6_Flight_Configurator.CORE;
using FlightDeck_BF6_Flight_Configurator.GUI;
using FlightDeck_BF6_Flight_Configurator.Helpers;
using static FlightDeck_BF6_Flight_Configurator.CORE.FlightPresets;

namespace FlightDeck.Tests;

/// <summary>
/// One test a job, driven through MainForm's controls as a user would.
/// </summary>
public class JobTests : TestHome
{
    [Fact]
    public void Start_lists_the_detected_profile_and_loads_its_tuning_and_custom_binds()
    {
        File.WriteAllText(ProfilePath, BasicProfile +
            "GstInput.Scheme5Buttons 4\n" +
            "GstKeyBinding.helicopter.ConceptFire.1.axis 56\n" +
            "GstKeyBinding.helicopter.ConceptFire.1.button 7\n");

        var form = NewForm();

        Assert.Equal(new object[] { ProfilePath }, Find<FDComboBox>(form, "_cmbProfilePath").Items.Cast<object>());
        Assert.Contains("Auto-detected 1 PROFSAVEbf6mp_profile file(s).", Log(form));
        Assert.Contains("[PROFILE] Loaded your saved custom controller bindings", Log(form));
        Assert.Equal(1.45m, Find<NumericUpDown>(form, "_numHeliSens").Value);
        Assert.Equal(1.45m, Find<FDSlider>(form, "_sldHeliSens").Value);
        Assert.Equal(0.75m, Find<NumericUpDown>(form, "_numJetSens").Value);
        Assert.Equal(0.12m, Find<NumericUpDown>(form, "_numDeadzone").Value);
        Assert.Equal(StickLayoutType.Southpaw, Find<FDComboBox>(form, "_cmbSticks").SelectedItem);
        Assert.False(Find<FDCheckBox>(form, "_chkInvertPitch").Checked);

        Assert.Equal("1.450000", Row(form, "GstInput.VehicleSensitivityHelicopterPilot"));
        Assert.Equal("2", Row(form, "GstInput.Scheme5Sticks"));
        Assert.Equal("0", Row(form, "GstInput.Scheme5FlipY"));
        Assert.Equal("7", Row(form, "GstKeyBinding.helicopter.ConceptFire.1.button"));
    }

    [Fact]
    public void Choosing_preset_sticks_pitch_and_tuning_changes_the_inspector_rows()
    {
        var form = NewForm();
        var schemes = Find<FDComboBox>(form, "_cmbScheme");
        Assert.Equal("2", Row(form, "GstInput.ControllerAimingCurveVehicle"));

        schemes.SelectedIndex = 1;
        Assert.Equal("1", Row(form, "GstInput.ControllerAimingCurveVehicle"));
        Assert.Equal(((FlightScheme)schemes.SelectedItem!).Subtitle, Find<FDGroupBox>(form, "_grpPreset").SubTitle);

        Find<FDComboBox>(form, "_cmbSticks").SelectedItem = StickLayoutType.Legacy;
        Assert.Equal("1", Row(form, "GstInput.Scheme5Sticks"));
        Assert.Equal("9", Row(form, "GstKeyBinding.helicopter.ConceptYaw.2.axis"));

        Find<FDCheckBox>(form, "_chkInvertPitch").Checked = true;
        Assert.Equal("1", Row(form, "GstInput.Scheme2FlipY"));

        Find<NumericUpDown>(form, "_numJetSens").Value = 2.5m;
        Assert.Equal("2.500000", Row(form, "GstInput.VehicleSensitivityPlanePilot"));
        Assert.Equal("2.500000", Row(form, "GstInput.Scheme2Sensitivity"));
    }

    [Fact]
    public void Apply_writes_the_scheme_keeps_a_backup_and_locks_the_file()
    {
        var form = NewForm();
        Find<FDCheckBox>(form, "_chkReadOnly").Checked = true;
        Find<NumericUpDown>(form, "_numHeliSens").Value = 2.2m;

        Click(Find<FDLaunchButton>(form, "_btnApply"));

        var lines = File.ReadAllLines(ProfilePath);
        Assert.Contains("GstInput.VehicleSensitivityHelicopterPilot 2.200000", lines);
        Assert.Contains("GstInput.Scheme5Sticks 2", lines);
        Assert.Contains("GstInput.OptionHelicopterAssist 0", lines);
        Assert.Contains("GstAudio.Volume 0.800000", lines);
        Assert.True(new FileInfo(ProfilePath).IsReadOnly);
        var backup = Assert.Single(ProfEngine.GetBackupFiles(ProfilePath));
        Assert.Equal(BasicProfile, File.ReadAllText(backup));
        Assert.Contains("[SUCCESS] Applied 'Battlefield 4 | Veteran Flight'", Log(form));

        var scheme = FlightSchemeRegistry.Schemes[FlightPresetType.Bf4Veteran];
        Assert.False(ProfEngine.ApplyScheme(Path.Combine(SettingsDir, "missing_profile"), scheme, false).Success);
        var chunks = Path.Combine(SettingsDir, "PROFSAVEbf6mp_chunks_profile");
        File.WriteAllText(chunks, "FBCHUNKS binary\n");
        var refused = ProfEngine.ApplyScheme(chunks, scheme, false);
        Assert.False(refused.Success);
        Assert.Contains("FBCHUNKS", refused.Message);
        Assert.Equal("FBCHUNKS binary\n", File.ReadAllText(chunks));
    }

    [Fact]
    public void Restore_latest_and_a_backup_chosen_from_the_menu_are_put_back()
    {
        var older = ProfilePath + ".bak_20240101_100000";
        var newer = ProfilePath + ".bak_20240202_100000";
        File.WriteAllText(older, "GstInput.VehicleSensitivityHelicopterPilot 0.500000\n");
        File.WriteAllText(newer, "GstInput.VehicleSensitivityHelicopterPilot 2.000000\n");
        File.SetLastWriteTimeUtc(older, new DateTime(2024, 1, 1));
        File.SetLastWriteTimeUtc(newer, new DateTime(2024, 2, 2));
        var form = NewForm();

        Click(Find<FDModernButton>(form, "_btnRestoreLatest"));
        Assert.Equal(File.ReadAllText(newer), File.ReadAllText(ProfilePath));
        Assert.Equal(2.0m, Find<NumericUpDown>(form, "_numHeliSens").Value);

        Click(Find<FDModernButton>(form, "_btnSelectBackup"));
        var menu = (ContextMenuStrip)Field(form, "_cmsBackups")!;
        MenuItem(menu.Items, "2024-01-01").PerformClick();
        menu.Close();
        Assert.Equal(File.ReadAllText(older), File.ReadAllText(ProfilePath));
        Assert.Equal(0.5m, Find<NumericUpDown>(form, "_numHeliSens").Value);
        Assert.Contains("[RESTORED] Restored backup 'PROFSAVEbf6mp_profile.bak_20240101_100000'.", Log(form));

        // The backup Apply makes of the restored file is the latest, though its content is old.
        Click(Find<FDLaunchButton>(form, "_btnApply"));
        Click(Find<FDModernButton>(form, "_btnRestoreLatest"));
        Assert.Equal(File.ReadAllText(older), File.ReadAllText(ProfilePath));
    }

    [Fact]
    public void View_files_with_no_profile_detected_logs_that_the_folder_is_missing()
    {
        Directory.Delete(Path.Combine(Home, "Documents"), true);
        var form = NewForm();

        Click(Find<FDModernButton>(form, "_btnOpenFolder"));
        Assert.Contains("[ERROR] Settings folder does not exist yet.", Log(form));
    }

    [Fact]
    public void Visual_controller_remaps_the_selected_preset()
    {
        var form = NewForm();
        var pad = Find<FDControllerVisualizer>(form, "_padVisualizer");
        Paint(pad);
        string Bind(string domain, string concept) => Row(form, $"GstKeyBinding.{domain}.{concept}.button")!;

        // Exclusive: Fire leaves LB for LT, and Descend, displaced from LT, takes LB.
        Choose(pad, "LT", "Fire Weapon");
        Assert.Equal("14", Bind("helicopter", "ConceptFire.1"));
        Assert.Equal("16", Bind("helicopter", "ConceptMoveFB.5"));
        Assert.Contains("[REMAP] Helicopter: Bound LT Trigger -> Fire Weapon", Log(form));
        var labels = (Dictionary<string, string>)Field(pad, "_heliBinds")!;
        Assert.Equal(("Fire Weapon", "Descend"), (labels["LT"], labels["LB"]));

        Choose(pad, "LT", "Stack / Combine", "Toggle + Zoom Optics");
        Assert.Equal("14", Bind("helicopter", "ConceptZoom.2"));
        Assert.Equal("14", Bind("helicopter", "ConceptFire.1"));
        Assert.Equal("Fire Weapon/Zoom Optics", labels["LT"]);
        Choose(pad, "LT", "Stack / Combine", "Toggle + Zoom Optics");
        Assert.Equal("60", Bind("helicopter", "ConceptZoom.2"));

        Choose(pad, "LT", "Swap Button With", "RT");
        Assert.Equal("15", Bind("helicopter", "ConceptFire.1"));
        Assert.Equal("14", Bind("helicopter", "ConceptMoveFB.2"));

        Choose(pad, "RT", "Unbind");
        Assert.Equal("60", Bind("helicopter", "ConceptFire.1"));

        Choose(pad, "LT", "Copy All Helicopter");
        Assert.Equal("14", Bind("jet", "ConceptMoveFB.2"));
        Assert.Equal("60", Bind("jet", "ConceptFire.1"));

        Choose(pad, "LT", "Reset All Binds");
        Assert.Equal("16", Bind("helicopter", "ConceptFire.1"));
        Assert.Equal("15", Bind("helicopter", "ConceptMoveFB.2"));

        Choose(pad, "LS_AXES", "Legacy (");
        Assert.Equal(StickLayoutType.Legacy, Find<FDComboBox>(form, "_cmbSticks").SelectedItem);
    }

    /// <summary>
    /// Clicks a slot's row as the last paint laid it out, then the menu item (and sub-item).
    /// </summary>
    private static void Choose(FDControllerVisualizer pad, string slotKey, string item, string? subItem = null)
    {
        var zone = ((System.Collections.IEnumerable)Field(pad, "_hitZones")!).Cast<object>()
            .First(z => (string)z.GetType().GetProperty("SlotKey")!.GetValue(z)! == slotKey);
        var box = (Rectangle)zone.GetType().GetProperty("BoxRect")!.GetValue(zone)!;
        Raise(pad, "OnMouseDown", Mouse(box.X + 4, box.Y + 4));
        var menu = (ContextMenuStrip)Field(pad, "_cmsRemap")!;
        var chosen = MenuItem(menu.Items, item);
        (subItem == null ? chosen : MenuItem(chosen.DropDownItems, subItem)).PerformClick();
        menu.Close();
        Paint(pad);
    }

    /// <summary>
    /// A paint lays out the rows that clicks are tested against; the window is never shown, so
    /// its Shown update check does not run.
    /// </summary>
    private static void Paint(Control control)
    {
        using var bitmap = new Bitmap(control.Width, control.Height);
        using var graphics = Graphics.FromImage(bitmap);
        Raise(control, "OnPaint", new PaintEventArgs(graphics, control.ClientRectangle));
    }

    [Fact]
    public void Exported_presets_import_back_and_custom_presets_are_listed()
    {
        var template = FlightSchemeRegistry.Schemes[FlightPresetType.Bf3Classic].Clone();
        template.BindHeliAction("Fire", EngineBindings.PadInput.ButtonB_Circle);
        template.HasCustomHeliBinds = true;
        var scheme = FlightSchemeRegistry.BuildConfiguredScheme(template, StickLayoutType.LegacySouthpaw, false, true, 1.3m, 0.9m, 0.1m);
        scheme.Title = "My Preset";
        scheme.Subtitle = "Notes";
        Directory.CreateDirectory(CustomPresetsDir);

        foreach (var extension in new[] { ".json", ".ini" })
        {
            var file = Path.Combine(CustomPresetsDir, "Mine" + extension);
            ProfEngine.ExportPresetToFile(scheme, file);
            var imported = ProfEngine.ImportPresetFromFile(file);
            Assert.Equal(("My Preset", "Notes", true, false), (imported.Title, imported.Subtitle, imported.HasCustomHeliBinds, imported.HasCustomJetBinds));
            Assert.Equal(scheme.RawVariables.OrderBy(kv => kv.Key), imported.RawVariables.OrderBy(kv => kv.Key));
        }

        var form = NewForm();
        var schemes = Find<FDComboBox>(form, "_cmbScheme");
        var custom = schemes.Items.Cast<FlightScheme>().Where(s => s.IsCustom).ToList();
        Assert.Equal(new[] { "Mine.ini", "Mine.json" }, custom.Select(s => Path.GetFileName(s.SourceFilePath)));
        Assert.False(Find<FDModernButton>(form, "_btnDeletePreset").Enabled);
        schemes.SelectedItem = custom[0];
        Assert.True(Find<FDModernButton>(form, "_btnDeletePreset").Enabled);
        Assert.Equal("Notes", Find<FDGroupBox>(form, "_grpPreset").SubTitle);
    }

    [Fact]
    public void Preferences_come_back_in_a_new_window()
    {
        var first = NewForm();
        Find<FDComboBox>(first, "_cmbScheme").SelectedIndex = 2;
        Find<FDCheckBox>(first, "_chkCheckUpdates").Checked = false;
        first.Dispose();

        var second = NewForm();
        Assert.Equal("Battlefield 2042 | Alternate", ((FlightScheme)Find<FDComboBox>(second, "_cmbScheme").SelectedItem!).Title);
        Assert.False(Find<FDCheckBox>(second, "_chkCheckUpdates").Checked);
    }

    [Fact]
    public void Update_check_asks_the_feed_named_by_the_environment_and_logs_a_failure()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        Environment.SetEnvironmentVariable("FLIGHTDECK_UPDATE_URL", $"http://127.0.0.1:{((System.Net.IPEndPoint)listener.LocalEndpoint).Port}/version.txt");
        File.Delete(ExceptionHandler.LogFilePath);
        var form = NewForm();
        var checkUpdates = Find<FDCheckBox>(form, "_chkCheckUpdates");
        checkUpdates.Checked = false;

        checkUpdates.Checked = true;
        Assert.True(listener.Server.Poll(20_000_000, System.Net.Sockets.SelectMode.SelectRead));
        using (var client = listener.AcceptTcpClient())
        {
            var stream = client.GetStream();
            Assert.Equal("GET /version.txt HTTP/1.1", new StreamReader(stream).ReadLine());
            // The program's own version: nothing is shown and nothing is logged.
            var answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 5\r\nConnection: close\r\n\r\n1.0.0");
            stream.Write(answer, 0, answer.Length);
        }
        listener.Stop();
        PumpUntil(() => false, 30);
        Assert.False(File.Exists(ExceptionHandler.LogFilePath));

        // The feed is gone: still nothing is shown, and the error log gains an entry.
        checkUpdates.Checked = false;
        checkUpdates.Checked = true;
        PumpUntil(() => File.Exists(ExceptionHandler.LogFilePath), 400);
        Assert.Contains("HttpRequestException", File.ReadAllText(ExceptionHandler.LogFilePath));
    }

    /// <summary>
    /// Lets the window's message loop run the check's continuation, as the running program would.
    /// </summary>
    private static void PumpUntil(Func<bool> done, int rounds)
    {
        for (var i = 0; i < rounds && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(50);
        }
    }

    [Fact]
    public void Title_band_moves_the_window_corner_resizes_it_and_a_slider_drives_its_number()
    {
        var form = NewForm();
        var shell = Find<FDThemeContainer>(form, "_themeShell");
        var start = form.Location;

        Raise(shell, "OnMouseDown", Mouse(300, 10));
        Raise(shell, "OnMouseMove", Mouse(340, 30));
        Raise(shell, "OnMouseUp", Mouse(340, 30));
        Assert.Equal(new Point(start.X + 40, start.Y + 20), form.Location);

        Raise(shell, "OnMouseDown", Mouse(shell.Width - 3, shell.Height - 3));
        Raise(shell, "OnMouseMove", Mouse(shell.Width + 17, shell.Height - 503));
        Raise(shell, "OnMouseUp", Mouse(0, 0));
        Assert.Equal(new Size(960, 740), form.Size);

        var slider = Find<FDSlider>(form, "_sldHeliSens");
        Raise(slider, "OnMouseDown", Mouse(slider.Width - 6, 10));
        Raise(slider, "OnMouseUp", Mouse(slider.Width - 6, 10));
        Assert.Equal(3.00m, Find<NumericUpDown>(form, "_numHeliSens").Value);
        Assert.Equal("3.000000", Row(form, "GstInput.VehicleSensitivityHelicopterPilot"));
    }
}
