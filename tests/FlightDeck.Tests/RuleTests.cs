/*
 * Exercises the configurator's core rules directly, without opening the form. Each test gets a
 * fresh profile folder from the TestHome constructor, which deletes Documents and writes
 * BasicProfile to ProfilePath before every test. Tests that need other content simply overwrite
 * ProfilePath or create files next to it. The tests check binding keys and values by building
 * their names with Key. They compare against the exact strings the core code writes into the
 * profile. Those strings include six-decimal tuning values and the "GstKeyBinding.version 2000007"
 * line.
 */
using FlightDeck_BF6_Flight_Configurator.CORE;
using static FlightDeck_BF6_Flight_Configurator.CORE.EngineBindings;
using static FlightDeck_BF6_Flight_Configurator.CORE.FlightPresets;

namespace FlightDeck.Tests;

/// <summary>
/// The rules the jobs rest on, called directly.
/// </summary>
public class RuleTests : TestHome
{
    /// <summary>
    /// Builds the key name that the core code writes for one binding field. The domain passes
    /// through with its casing unchanged, so a test with "Jet" expects a key with "Jet" in it.
    /// </summary>
    private static string Key(string domain, string conceptSlot, string field) => $"GstKeyBinding.{domain}.{conceptSlot}.{field}";

    [Fact]
    public void Default_table_slot_lookup_and_profile_lines()
    {
        // The helicopter table has no sprint entries and holds exactly twelve fewer keys than the
        // jet table. A domain spelled "Jet" still yields keys spelled "Jet".
        var jet = GetDefaultKeyBindingTable("jet");
        var heli = GetDefaultKeyBindingTable("helicopter");
        Assert.Equal("10", jet[Key("jet", "ConceptSprint.1", "button")]);
        Assert.DoesNotContain(heli.Keys, k => k.Contains("ConceptSprint"));
        Assert.Equal(jet.Count - 12, heli.Count);
        Assert.Contains(Key("Jet", "ConceptSprint.0", "type"), GetDefaultKeyBindingTable("Jet").Keys);

        // The slot lookup is case-sensitive: "BTN_EAST" resolves, but "btn_east" fails and leaves
        // an unbound value in the out parameter.
        Assert.True(PadInput.TryGetBindForSlot("BTN_EAST", out var east));
        Assert.Equal(PadInput.ButtonB_Circle, east);
        Assert.False(PadInput.TryGetBindForSlot("btn_east", out var unknown));
        Assert.True(unknown.IsUnbound);
        Assert.False(PadInput.RightStickY_Neg.IsUnbound);
        Assert.True(PadInput.RightStickY_Neg.IsStickAxis);

        // A keyboard PadBind(3, 8, 1) becomes four lines in concept slot 4: axis 3, button 8,
        // negate 1, and type "2" for the keyboard device.
        var lines = new PadBind(3, 8, 1, DeviceType.Keyboard).ToProfSaveLines("jet", "ConceptPitch", 4);
        Assert.Equal(new Dictionary<string, string>
        {
            [Key("jet", "ConceptPitch.4", "axis")] = "3",
            [Key("jet", "ConceptPitch.4", "button")] = "8",
            [Key("jet", "ConceptPitch.4", "negate")] = "1",
            [Key("jet", "ConceptPitch.4", "type")] = "2",
        }, lines);
    }

    [Fact]
    public void BindAction_guards_domains_and_keeps_default_negate_for_button_binds()
    {
        // Each of these three binds is refused: jet SwitchSeat, the jet-only Afterburner on a
        // helicopter, and an unknown action. No variable is written.
        var scheme = new FlightScheme()
            .BindAction("jet", "SwitchSeat", PadInput.ButtonA_Cross)
            .BindAction("helicopter", "Afterburner", PadInput.LeftStickClick)
            .BindAction("jet", "NoSuchAction", PadInput.ButtonA_Cross);
        Assert.Empty(scheme.RawVariables);

        // "HELI" is accepted and lands under the "helicopter" domain. Jet SwapWeapon on DPadLeft
        // writes button 2 into two concept slots at once.
        scheme.BindAction("HELI", "Fire", new PadBind(56, 7, 1, DeviceType.Keyboard))
              .BindAction("jet", "Pitch", PadInput.ButtonY_Tri)
              .BindAction("helicopter", "Pitch", PadInput.RightStickY_Pos)
              .BindAction("jet", "SwapWeapon", PadInput.DPadLeft);
        Assert.Equal("7", scheme.RawVariables[Key("helicopter", "ConceptFire.1", "button")]);
        Assert.Equal("1", scheme.RawVariables[Key("helicopter", "ConceptFire.1", "negate")]);
        // The test expects type "1" here, even though ToProfSaveLines gave type "2" for the same
        // keyboard device above.
        Assert.Equal("1", scheme.RawVariables[Key("helicopter", "ConceptFire.1", "type")]);
        // The jet pitch bound to a face button keeps negate "1" in slot 2. The helicopter pitch
        // bound to a stick direction gets "0".
        Assert.Equal("1", scheme.RawVariables[Key("jet", "ConceptPitch.2", "negate")]);
        Assert.Equal("0", scheme.RawVariables[Key("helicopter", "ConceptPitch.2", "negate")]);
        Assert.Equal("2", scheme.RawVariables[Key("jet", "ConceptSelectInventoryItem1.1", "button")]);
        Assert.Equal("2", scheme.RawVariables[Key("jet", "ConceptSwitchInventoryItem.2", "button")]);
    }

    /// <summary>
    /// Each row gives the axis numbers written for yaw, pitch, roll and throttle. Legacy swaps yaw
    /// and roll compared with Default. Southpaw then swaps pitch and throttle compared with Legacy.
    /// LegacySouthpaw is Default with pitch and throttle swapped. For example, the Southpaw row
    /// expects yaw 9, pitch 1, roll 0 and throttle 10.
    /// </summary>
    [Theory]
    [InlineData(StickLayoutType.Default, 0, 10, 9, 1)]
    [InlineData(StickLayoutType.Legacy, 9, 10, 0, 1)]
    [InlineData(StickLayoutType.Southpaw, 9, 1, 0, 10)]
    [InlineData(StickLayoutType.LegacySouthpaw, 0, 1, 9, 10)]
    public void ApplyStickAxes_places_each_axis_per_layout(StickLayoutType layout, int yaw, int pitch, int roll, int throttle)
    {
        var scheme = new FlightScheme();
        FlightSchemeRegistry.ApplyStickAxes(scheme, layout, triggersAreThrottle: false, invertPitch: false);

        foreach (var domain in new[] { "helicopter", "jet" })
        {
            var axes = new[] { "ConceptYaw.2", "ConceptPitch.2", "ConceptRoll.2", "ConceptMoveFB.2" }
                .Select(slot => int.Parse(scheme.RawVariables[Key(domain, slot, "axis")]));
            Assert.Equal(new[] { yaw, pitch, roll, throttle }, axes);
            // With invertPitch false, pitch negate is "0" in both domains. With the throttle on a
            // stick, slot 5 of the throttle concept holds button "60".
            Assert.Equal("0", scheme.RawVariables[Key(domain, "ConceptPitch.2", "negate")]);
            Assert.Equal("60", scheme.RawVariables[Key(domain, "ConceptMoveFB.5", "button")]);
        }
    }

    [Fact]
    public void ApplyStickAxes_moves_only_a_stick_throttle_when_binds_are_custom()
    {
        // Both domains are marked custom. The helicopter throttle sits on a stick, and the jet's
        // Ascend sits on a trigger.
        var scheme = new FlightScheme { HasCustomHeliBinds = true, HasCustomJetBinds = true }
            .BindHeliAction("ThrottleAxis", PadInput.LeftStickY_Pos)
            .BindJetAction("Ascend", PadInput.RightTrigger_RT);
        FlightSchemeRegistry.ApplyStickAxes(scheme, StickLayoutType.Southpaw, triggersAreThrottle: false);

        // Under Southpaw, only the helicopter stick throttle moves, to axis 10. The jet trigger
        // stays on button 15, no slot 5 button is added, and jet pitch keeps negate "1".
        Assert.Equal("10", scheme.RawVariables[Key("helicopter", "ConceptMoveFB.2", "axis")]);
        Assert.Equal("15", scheme.RawVariables[Key("jet", "ConceptMoveFB.2", "button")]);
        Assert.False(scheme.RawVariables.ContainsKey(Key("jet", "ConceptMoveFB.5", "button")));
        Assert.Equal("1", scheme.RawVariables[Key("jet", "ConceptPitch.2", "negate")]);

        var triggers = new FlightScheme();
        // With triggers as throttle, the jet throttle concept takes button 15 in slot 2 and button
        // 14 in slot 5.
        FlightSchemeRegistry.ApplyStickAxes(triggers, StickLayoutType.Default, triggersAreThrottle: true);
        Assert.Equal(("15", "14"), (triggers.RawVariables[Key("jet", "ConceptMoveFB.2", "button")], triggers.RawVariables[Key("jet", "ConceptMoveFB.5", "button")]));
    }

    [Fact]
    public void BuildConfiguredScheme_leaves_the_template_alone_and_writes_tuning_only_when_asked()
    {
        var template = FlightSchemeRegistry.Schemes[FlightPresetType.Bf6StockReset];
        // Snapshot of the template's entries, used to prove that BuildConfiguredScheme works on a
        // copy.
        var before = template.RawVariables.ToList();

        // Legacy writes Scheme2Sticks "1", and the false flag gives FlipY "0". Tuning values are
        // written with six decimals, so 1.2345678 rounds to "1.234568" and 0.5 becomes "0.500000".
        var tuned = FlightSchemeRegistry.BuildConfiguredScheme(template, StickLayoutType.Legacy, false, true, 1.2345678m, 0.5m, 0.1m);
        Assert.Equal(before, template.RawVariables.ToList());
        Assert.Equal(("1", "0", "0"), (tuned.RawVariables["GstInput.Scheme2Sticks"], tuned.RawVariables["GstInput.Scheme5FlipY"], tuned.RawVariables["GstInput.Scheme3FlipY"]));
        Assert.Equal(("1.234568", "0.500000", "0.100000"), (tuned.RawVariables["GstInput.Scheme5Sensitivity"], tuned.RawVariables["GstInput.Scheme2Sensitivity"], tuned.RawVariables["GstInput.GamepadRightStickDeadzoneCenter"]));
        // Stock puts the throttle on a stick, so Descend is cleared.
        Assert.Equal("60", tuned.RawVariables[Key("helicopter", "ConceptMoveFB.5", "button")]);

        // With the tuning flag false, no sensitivity key appears. The true flag writes
        // Scheme2FlipY as "1".
        var untuned = FlightSchemeRegistry.BuildConfiguredScheme(template, StickLayoutType.Default, true, false, 2m, 2m, 0.2m);
        Assert.False(untuned.RawVariables.ContainsKey("GstInput.VehicleSensitivityPlanePilot"));
        Assert.Equal("1", untuned.RawVariables["GstInput.Scheme2FlipY"]);
    }

    [Fact]
    public void ReadCurrentTuning_clamps_values_and_defaults_what_is_missing()
    {
        // A missing file yields the defaults: flip on, Default layout, both sensitivities 1.00 and
        // deadzone 0.08.
        var missing = ProfEngine.ReadCurrentTuning(Path.Combine(SettingsDir, "absent_profile"));
        Assert.Equal(new ProfileTuningSnapshot(true, StickLayoutType.Default, 1.00m, 1.00m, 0.08m), missing);

        // Each value in this file is off in a different way: FlipY 0 turns flip off, Sticks 7
        // reads as LegacySouthpaw, 5.0 clamps to 3.00, -0.2 clamps to 0.10, and "abc" falls back
        // to 0.08.
        File.WriteAllText(ProfilePath,
            "GstInput.Scheme5FlipY 0\nGstInput.Scheme5Sticks 7\nGstInput.VehicleSensitivityHelicopterPilot 5.0\n" +
            "GstInput.VehicleSensitivityPlanePilot -0.2\nGstInput.GamepadLeftStickDeadzoneCenter abc\n");
        var clamped = ProfEngine.ReadCurrentTuning(ProfilePath);
        Assert.Equal(new ProfileTuningSnapshot(false, StickLayoutType.LegacySouthpaw, 3.00m, 0.10m, 0.08m), clamped);
    }

    [Fact]
    public void ApplyScheme_replaces_in_place_inserts_new_keys_and_rebuilds_the_binding_block()
    {
        // The profile starts with a legacy "heli" binding line, an old helicopter button of 9, a
        // version of 1000, and GstInput keys A and B.
        File.WriteAllText(ProfilePath,
            "GstAudio.Volume 1\n" +
            "GstKeyBinding.heli.ConceptFire.0.axis 3\n" +
            "GstKeyBinding.helicopter.ConceptFire.1.button 9\n" +
            "GstKeyBinding.version 1000\n" +
            "GstInput.A 1\n" +
            "GstInput.B 2\n" +
            "GstRender.X 1\n");
        // Only the helicopter binds are marked custom. The jet binding line therefore never
        // reaches the file.
        var scheme = new FlightScheme { Title = "T", HasCustomHeliBinds = true }
            .AddGstInput("GstInput.A", "1")
            .AddGstInput("GstInput.B", "5")
            .AddGstInput("GstInput.D", "4")
            .AddGstInput("GstInput.C", "3")
            .AddGstInput(Key("helicopter", "ConceptFire.1", "button"), "7")
            .AddGstInput(Key("helicopter", "ConceptFire.1", "axis"), "56")
            .AddGstInput(Key("jet", "ConceptFire.1", "button"), "4");

        var result = ProfEngine.ApplyScheme(ProfilePath, scheme, false);

        // Only B counts as updated, from 2 to 5, because A already held 1. Five values count as
        // injected.
        Assert.Equal((true, 1, 5), (result.Success, result.UpdatedCount, result.InjectedCount));
        // The legacy heli line and the old button 9 are gone, and the binding block is rewritten
        // with version 2000007. The new C and D keys follow the existing GstInput lines in sorted
        // order, even though D was added first.
        Assert.Equal(new[]
        {
            "GstAudio.Volume 1",
            "GstKeyBinding.helicopter.ConceptFire.1.axis 56",
            "GstKeyBinding.helicopter.ConceptFire.1.button 7",
            "GstKeyBinding.version 2000007",
            "GstInput.A 1",
            "GstInput.B 5",
            "GstInput.C 3",
            "GstInput.D 4",
            "GstRender.X 1",
        }, File.ReadAllLines(ProfilePath));

        // With no GstInput lines, new keys go to the end; a remaining binding line keeps a version line.
        File.WriteAllText(ProfilePath, "GstKeyBinding.infantry.Jump 1\nGstRender.X 1\n");
        ProfEngine.ApplyScheme(ProfilePath, new FlightScheme().AddGstInput("GstInput.Z", "1"), false);
        Assert.Equal(new[] { "GstKeyBinding.infantry.Jump 1", "GstRender.X 1", "GstKeyBinding.version 2000007", "GstInput.Z 1" }, File.ReadAllLines(ProfilePath));
    }

    [Fact]
    public void Import_drops_legacy_heli_keys_and_the_4_marker_turns_custom_binds_on()
    {
        // The INI holds a comment line, a metadata section, and a variables section with a legacy
        // heli key. It also has a value that itself contains "=".
        var ini = Path.Combine(SettingsDir, "legacy.ini");
        File.WriteAllText(ini,
            "; comment\n[Metadata]\ntitle=Legacy\nHasCustomJetBinds=False\n[Variables]\n" +
            "GstKeyBinding.heli.ConceptFire.0.axis=3\nGstInput.Scheme5Buttons=4\nGstInput.Scheme2Buttons=1\nWeird=a=b\n=ignored\n");
        var fromIni = ProfEngine.ImportPresetFromFile(ini);
        // Scheme5Buttons "4" turns the helicopter binds custom. The jet binds stay off because
        // Scheme2Buttons is "1" and the metadata says False.
        Assert.Equal(("Legacy", true, false, true), (fromIni.Title, fromIni.HasCustomHeliBinds, fromIni.HasCustomJetBinds, fromIni.IsCustom));
        Assert.DoesNotContain(fromIni.RawVariables.Keys, k => k.StartsWith("GstKeyBinding.heli.", StringComparison.Ordinal));
        // A line is split at its first "=" only. The version is set to 2000007 even though the
        // file had none.
        Assert.Equal("a=b", fromIni.RawVariables["Weird"]);
        Assert.Equal("2000007", fromIni.RawVariables["GstKeyBinding.version"]);

        var json = Path.Combine(SettingsDir, "marker.json");
        // Without a title, the file name supplies the title and subtitle. Scheme2Buttons "4" turns
        // the jet binds custom, overriding false.
        File.WriteAllText(json, "{\"HasCustomJetBinds\": false, \"RawVariables\": {\"GstInput.Scheme2Buttons\": \"4\", \"GstKeyBinding.heli.X.0.axis\": \"1\"}}");
        var fromJson = ProfEngine.ImportPresetFromFile(json);
        Assert.Equal(("marker", "Custom Preset (marker.json)", true), (fromJson.Title, fromJson.Subtitle, fromJson.HasCustomJetBinds));
        Assert.False(fromJson.RawVariables.ContainsKey("GstKeyBinding.heli.X.0.axis"));

        File.WriteAllText(json, "not json");
        // ThrowsAny also accepts a subclass of JsonException.
        Assert.ThrowsAny<System.Text.Json.JsonException>(() => ProfEngine.ImportPresetFromFile(json));
    }

    [Fact]
    public void Profile_search_skips_backups_and_other_folders_and_backups_list_newest_first()
    {
        // The names and the write times disagree on purpose. The backup list follows last write
        // time, newest first, not the date in the name.
        var older = ProfilePath + ".bak_20250101_000000";
        var newer = ProfilePath + ".bak_20240101_000000";
        File.WriteAllText(older, "");
        File.WriteAllText(newer, "");
        File.SetLastWriteTimeUtc(older, new DateTime(2023, 1, 1));
        File.SetLastWriteTimeUtc(newer, new DateTime(2023, 6, 1));
        // A snapshot temp file, another profile's backup, and a same-named profile under another
        // game's folder must all stay out of the search.
        File.WriteAllText(ProfilePath + ".snapshot_temp", "");
        File.WriteAllText(Path.Combine(SettingsDir, "PROFSAVEother_profile.bak_20240101_000000"), "");
        Directory.CreateDirectory(Path.Combine(Home, "Documents", "Other Game"));
        File.WriteAllText(Path.Combine(Home, "Documents", "Other Game", "PROFSAVEbf6mp_profile"), "");

        Assert.Equal(new[] { ProfilePath }, ProfEngine.FindProfilePaths());
        Assert.Equal(new[] { newer, older }, ProfEngine.GetBackupFiles(ProfilePath));
        // An empty path yields no backups. A profile with no backups makes restore report failure.
        Assert.Empty(ProfEngine.GetBackupFiles(""));
        Assert.False(ProfEngine.RestoreLatestBackup(Path.Combine(SettingsDir, "PROFSAVEnone_profile")).Success);
    }
}
