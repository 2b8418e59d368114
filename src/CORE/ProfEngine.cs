/*
 * Locates the game's text profile files under the user's Documents folders, reads flight tuning
 * values from them, and writes a preset scheme back into them. Profiles are parsed as one "key
 * value" pair per line, split at the first space. ReadMap serves the read paths, while ApplyScheme
 * rewrites the line list in place so unrelated lines keep their order. Each apply first copies the
 * profile to a timestamped ".bak_" file beside it, which GetBackupFiles and the restore methods
 * later find. Apply and restore both stop while a listed game process is running, and presets go
 * to and from INI or JSON files through export and import.
 */
using System.Diagnostics;
using System.Text;

namespace FlightDeck_BF6_Flight_Configurator.CORE;

public static class ProfEngine
{
    /// <summary>
    /// Names passed to Process.GetProcessesByName, which matches process names without the ".exe"
    /// extension; a match on any one of them counts as the game running.
    /// </summary>
    private static readonly string[] GameProcessNames = { "BF6", "Battlefield6", "bf6mp", "EAAntiCheat.GameServiceLauncher" };

    /// <summary>
    /// Returns each profile file found under game-named folders in the Documents locations, with
    /// case-insensitive duplicates removed; an empty list means nothing matched.
    /// </summary>
    public static List<string> FindProfilePaths()
    {
        var candidates = new List<string>();
        var userProfile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        // Two of these paths can point to the same folder, and the shell Documents path can come
        // back empty, so blanks are dropped and repeats collapsed case-insensitively before
        // searching.
        var roots = new[]
        {
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
            Path.Combine(userProfile, "Documents"),
            Path.Combine(userProfile, "OneDrive", "Documents")
        }.Where(root => !string.IsNullOrWhiteSpace(root)).Distinct(StringComparer.OrdinalIgnoreCase);

        foreach (var root in roots)
        {
            if (!Directory.Exists(root)) continue;
            // An access error anywhere in one root abandons the rest of that root, but files
            // already added from it are kept and the loop goes on to the next root.
            try
            {
                // Only top-level folders matching the wildcard are searched, but inside each one
                // the file search goes through every subfolder.
                foreach (var gameFolder in Directory.EnumerateDirectories(root, "*Battlefield*6*", SearchOption.TopDirectoryOnly))
                {
                    foreach (var file in Directory.EnumerateFiles(gameFolder, "PROFSAVE*", SearchOption.AllDirectories))
                        if (IsValidProfileFile(file)) candidates.Add(file);
                }
            }
            catch
            {
            }
        }

        return candidates.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
    }

    /// <summary>
    /// Accepts names containing "_profile" only after rejecting ".bak_" and ".snapshot_temp" names,
    /// because the backups ApplyScheme creates keep the profile's name and would otherwise pass
    /// this test.
    /// </summary>
    private static bool IsValidProfileFile(string filePath)
    {
        var fileName = Path.GetFileName(filePath);
        if (fileName.Contains(".bak_", StringComparison.OrdinalIgnoreCase) ||
            fileName.EndsWith(".snapshot_temp", StringComparison.OrdinalIgnoreCase)) return false;
        return fileName.EndsWith("_profile", StringComparison.OrdinalIgnoreCase) ||
               fileName.Contains("_profile", StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsBattlefieldRunning() =>
        GameProcessNames.Any(name => Process.GetProcessesByName(name).Length > 0);

    /// <summary>
    /// Builds a snapshot from the live profile; each value falls back to a default when its key is
    /// missing or fails to parse, and parsed values are clamped into fixed ranges.
    /// </summary>
    public static ProfileTuningSnapshot ReadCurrentTuning(string profilePath)
    {
        var map = ReadMap(profilePath);
        // A missing flip key counts as inverted; only a present value other than "1" after
        // trimming turns inversion off.
        var invertPitch = !map.TryGetValue("GstInput.Scheme5FlipY", out var flip) || flip.Trim() == "1";
        var stickLayout = 0;
        // Out-of-range layouts are clamped rather than rejected, so 7 becomes 3 and -1 becomes 0,
        // and the cast at the end only ever sees 0 to 3.
        if (map.TryGetValue("GstInput.Scheme5Sticks", out var stickValue) && int.TryParse(stickValue.Trim(), out var stickNum))
            stickLayout = Math.Clamp(stickNum, 0, 3);

        var heli = 1.00m;
        // The invariant culture makes "1.25" parse the same under any system locale; a stored 4.5
        // comes out as 3.00 and 0.05 as 0.10.
        if (map.TryGetValue("GstInput.VehicleSensitivityHelicopterPilot", out var heliVal) &&
            decimal.TryParse(heliVal.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var h))
            heli = Math.Clamp(h, 0.10m, 3.00m);

        var jet = 1.00m;
        if (map.TryGetValue("GstInput.VehicleSensitivityPlanePilot", out var jetVal) &&
            decimal.TryParse(jetVal.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var j))
            jet = Math.Clamp(j, 0.10m, 3.00m);

        // The deadzone defaults to 0.08 and a parsed value is clamped to 0.00 through 0.50.
        var deadzone = 0.08m;
        if (map.TryGetValue("GstInput.GamepadLeftStickDeadzoneCenter", out var dzVal) &&
            decimal.TryParse(dzVal.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d))
            deadzone = Math.Clamp(d, 0.00m, 0.50m);

        return new ProfileTuningSnapshot(invertPitch, (FlightPresets.StickLayoutType)stickLayout, heli, jet, deadzone);
    }

    /// <summary>
    /// When the live profile has button value "4" for helicopter or jet, that vehicle's bindings
    /// are copied from the profile into targetScheme, which this method changes in place. Returns
    /// true if either vehicle was copied, and false for a missing or unparsable profile.
    /// </summary>
    public static bool SyncLiveUserProfile(string profilePath, FlightPresets.FlightScheme targetScheme)
    {
        var map = ReadMap(profilePath);
        // ReadMap returns an empty map for a missing file, so this check also covers a path that
        // no longer exists.
        if (map.Count == 0) return false;

        var wasHeliActive = map.TryGetValue("GstInput.Scheme5Buttons", out var hb) && hb.Trim() == "4";
        var wasJetActive = map.TryGetValue("GstInput.Scheme2Buttons", out var jb) && jb.Trim() == "4";

        if (wasHeliActive)
        {
            foreach (var (key, value) in map)
                if (key.StartsWith("GstKeyBinding.helicopter.", StringComparison.Ordinal))
                    targetScheme.RawVariables[key] = value;

            // These four brake keys are overwritten after the copy, whatever values the live
            // profile held for them.
            targetScheme.RawVariables["GstKeyBinding.helicopter.ConceptBrake.2.axis"] = "56";
            targetScheme.RawVariables["GstKeyBinding.helicopter.ConceptBrake.2.button"] = "60";
            targetScheme.RawVariables["GstKeyBinding.helicopter.ConceptBrake.3.axis"] = "56";
            targetScheme.RawVariables["GstKeyBinding.helicopter.ConceptBrake.3.button"] = "60";
            targetScheme.HasCustomHeliBinds = true;
            // With the button value set to "4" in the scheme, ApplyScheme treats its helicopter
            // binds as custom even if the flag is later cleared.
            targetScheme.RawVariables["GstInput.Scheme5Buttons"] = "4";
        }

        if (wasJetActive)
        {
            foreach (var (key, value) in map)
                if (key.StartsWith("GstKeyBinding.jet.", StringComparison.Ordinal))
                    targetScheme.RawVariables[key] = value;

            targetScheme.HasCustomJetBinds = true;
            targetScheme.RawVariables["GstInput.Scheme2Buttons"] = "4";
        }

        return wasHeliActive || wasJetActive;
    }

    /// <summary>
    /// Validates the target, backs it up, strips vehicle binding lines, updates or inserts GstInput
    /// lines, then re-inserts bindings with one version line and writes the file. Every early
    /// failure returns zero counts and an empty backup path without touching the file.
    /// </summary>
    public static PatchSummary ApplyScheme(string profilePath, FlightPresets.FlightScheme scheme, bool lockReadOnly)
    {
        if (!File.Exists(profilePath))
            return new PatchSummary(false, "Target profile file does not exist.", 0, 0, string.Empty);

        if (IsBattlefieldRunning())
            return new PatchSummary(false, "Battlefield 6 is currently running! Close the game first so it doesn't overwrite your profile on exit.", 0, 0, string.Empty);

        // Only the first line is read; an empty file yields an empty string and passes this check.
        var firstLine = File.ReadLines(profilePath).FirstOrDefault() ?? string.Empty;
        if (firstLine.StartsWith("FBCHUNKS", StringComparison.Ordinal))
            return new PatchSummary(false, "'" + Path.GetFileName(profilePath) + "' is the binary FBCHUNKS file. Select 'PROFSAVEbf6mp_profile' in the same folder instead.", 0, 0, string.Empty);

        var profileFile = new FileInfo(profilePath);
        // The flag is cleared before the backup and set again only at the end when lockReadOnly is
        // true, so an exception in between leaves the file writable.
        if (profileFile.IsReadOnly) profileFile.IsReadOnly = false;

        // Backup names resolve to the second, so two applies within one second overwrite the same
        // backup. The ".bak_" marker is what GetBackupFiles matches and IsValidProfileFile
        // excludes. The copy keeps the profile's write time, which a restored backup leaves old, so
        // it is set to now for GetBackupFiles' newest-first order.
        var backup = $"{profilePath}.bak_{DateTime.Now:yyyyMMdd_HHmmss}";
        File.Copy(profilePath, backup, true);
        File.SetLastWriteTimeUtc(backup, DateTime.UtcNow);

        // Either the flag or a button value of "4" marks the binds as custom, so a scheme that has
        // the value but not the flag still writes its binds.
        var hasCustomHeliThisScheme = scheme.HasCustomHeliBinds ||
            (scheme.RawVariables.TryGetValue("GstInput.Scheme5Buttons", out var sBtn5) && sBtn5.Trim() == "4");

        var hasCustomJetThisScheme = scheme.HasCustomJetBinds ||
            (scheme.RawVariables.TryGetValue("GstInput.Scheme2Buttons", out var sBtn2) && sBtn2.Trim() == "4");

        var rawLines = File.ReadAllLines(profilePath, Encoding.UTF8).ToList();
        // All existing helicopter, jet and version binding lines are removed first, including the
        // "heli." prefix that is never written back. The only such lines in the output are
        // therefore the ones built below from the scheme.
        var filteredLines = rawLines.Where(l =>
            !l.StartsWith("GstKeyBinding.heli.", StringComparison.Ordinal) &&
            !l.StartsWith("GstKeyBinding.helicopter.", StringComparison.Ordinal) &&
            !l.StartsWith("GstKeyBinding.jet.", StringComparison.Ordinal) &&
            !l.StartsWith("GstKeyBinding.version ", StringComparison.Ordinal)).ToList();

        var handledInputKeys = new HashSet<string>(StringComparer.Ordinal);
        var replacements = 0;
        var lastInputLineIndex = -1;

        // Each GstInput line whose key the scheme defines takes the scheme's value in place; other
        // lines, including those without a space, stay as they are and keep their position.
        for (var i = 0; i < filteredLines.Count; i++)
        {
            var line = filteredLines[i];
            var spaceIdx = line.IndexOf(' ');
            if (spaceIdx <= 0) continue;

            var key = line.Substring(0, spaceIdx);
            if (!key.StartsWith("GstInput.", StringComparison.Ordinal)) continue;

            lastInputLineIndex = i;
            // The last GstInput line is recorded whether or not it gets replaced, so new keys land
            // after the whole GstInput block.
            if (!scheme.RawVariables.TryGetValue(key, out var newVal)) continue;

            handledInputKeys.Add(key);
            // Only a differing value counts as a replacement. Example: a scheme with three
            // GstInput keys, two already in the file and one of those two with a different value,
            // gives one replacement here and one inserted line below. A key repeated in the file
            // has each occurrence rewritten.
            if (!string.Equals(line.Substring(spaceIdx + 1), newVal, StringComparison.Ordinal))
            {
                filteredLines[i] = $"{key} {newVal}";
                replacements++;
            }
        }

        // Scheme keys the file lacks are added in ordinal key order, so a given scheme always
        // inserts them in the same order.
        var unhandledInputLines = scheme.RawVariables
            .Where(kv => !handledInputKeys.Contains(kv.Key) && kv.Key.StartsWith("GstInput.", StringComparison.Ordinal))
            .OrderBy(kv => kv.Key, StringComparer.Ordinal)
            .Select(kv => $"{kv.Key} {kv.Value}")
            .ToList();

        var newlyInserted = unhandledInputLines.Count;
        if (unhandledInputLines.Count > 0)
        {
            // With no GstInput line in the file, the new lines go at the end.
            var insertionIndex = lastInputLineIndex >= 0 ? (lastInputLineIndex + 1) : filteredLines.Count;
            filteredLines.InsertRange(insertionIndex, unhandledInputLines);
        }

        var bindingLines = new List<string>();
        // Binding lines come straight from the scheme. A vehicle without custom binds gets no
        // binding lines at all, since its original lines were stripped above.
        if (hasCustomHeliThisScheme)
        {
            bindingLines.AddRange(scheme.RawVariables
                .Where(kv => kv.Key.StartsWith("GstKeyBinding.helicopter.", StringComparison.Ordinal))
                .OrderBy(kv => kv.Key, StringComparer.Ordinal)
                .Select(kv => $"{kv.Key} {kv.Value}"));
        }

        if (hasCustomJetThisScheme)
        {
            bindingLines.AddRange(scheme.RawVariables
                .Where(kv => kv.Key.StartsWith("GstKeyBinding.jet.", StringComparison.Ordinal))
                .OrderBy(kv => kv.Key, StringComparer.Ordinal)
                .Select(kv => $"{kv.Key} {kv.Value}"));
        }

        // The version line was stripped along with the bindings. It is added back once whenever
        // any binding line will be present, whether from the scheme or left in the file under
        // another prefix.
        var anyOtherBindingLines = filteredLines.Any(l => l.StartsWith("GstKeyBinding.", StringComparison.Ordinal));
        if (bindingLines.Count > 0 || anyOtherBindingLines)
        {
            bindingLines.Add("GstKeyBinding.version 2000007");
            // Bindings go directly before the first GstInput line, or at the end when there is
            // none.
            var bindInsertionIndex = filteredLines.FindIndex(l => l.StartsWith("GstInput.", StringComparison.Ordinal));
            if (bindInsertionIndex < 0) bindInsertionIndex = filteredLines.Count;
            filteredLines.InsertRange(bindInsertionIndex, bindingLines);
            newlyInserted += bindingLines.Count;
        }

        // Written as UTF-8 without a byte order mark, with each line ending in the platform
        // newline.
        using (var writer = new StreamWriter(profilePath, false, new UTF8Encoding(false)))
        {
            foreach (var line in filteredLines) writer.WriteLine(line);
        }

        if (lockReadOnly) profileFile.IsReadOnly = true;
        return new PatchSummary(true, $"Applied '{scheme.Title}' to {Path.GetFileName(profilePath)}.", replacements, newlyInserted, backup);
    }

    /// <summary>
    /// A path ending in ".ini" (any case) gets INI output and any other path gets indented JSON,
    /// with variables in ordinal key order in both. INI flags come out as "True" or "False", which
    /// bool.TryParse in ImportPresetFromFile reads back.
    /// </summary>
    public static void ExportPresetToFile(FlightPresets.FlightScheme scheme, string filePath)
    {
        if (filePath.EndsWith(".ini", StringComparison.OrdinalIgnoreCase))
        {
            var builder = new StringBuilder();
            builder.AppendLine("; FlightDeck | BF6 Flight Configurator Preset");
            builder.AppendLine("[Metadata]");
            builder.AppendLine($"Title={scheme.Title}");
            builder.AppendLine($"Subtitle={scheme.Subtitle}");
            builder.AppendLine($"HasCustomHeliBinds={scheme.HasCustomHeliBinds}");
            builder.AppendLine($"HasCustomJetBinds={scheme.HasCustomJetBinds}");
            builder.AppendLine();
            builder.AppendLine("[Variables]");
            // Import splits each line at its first '=', so a value may itself contain '='.
            foreach (var (key, value) in scheme.RawVariables.OrderBy(x => x.Key, StringComparer.Ordinal))
                builder.AppendLine($"{key}={value}");
            File.WriteAllText(filePath, builder.ToString(), Encoding.UTF8);
            return;
        }

        // File.Create truncates an existing file. The stream is declared before the writer, so the
        // writer is disposed first and flushes its buffered JSON before the file closes.
        using var stream = File.Create(filePath);
        using var writer = new System.Text.Json.Utf8JsonWriter(stream, new System.Text.Json.JsonWriterOptions { Indented = true });
        writer.WriteStartObject();
        writer.WriteString("Title", scheme.Title);
        writer.WriteString("Subtitle", scheme.Subtitle);
        writer.WriteBoolean("HasCustomHeliBinds", scheme.HasCustomHeliBinds);
        writer.WriteBoolean("HasCustomJetBinds", scheme.HasCustomJetBinds);
        writer.WriteStartObject("RawVariables");
        foreach (var (key, value) in scheme.RawVariables.OrderBy(x => x.Key, StringComparer.Ordinal))
            writer.WriteString(key, value);
        writer.WriteEndObject();
        writer.WriteEndObject();
    }

    /// <summary>
    /// Builds a custom scheme from a preset file, choosing INI or JSON by extension the same way
    /// export does. Title and subtitle default from the file name, then bind flags and stick axes
    /// are derived from the imported variables.
    /// </summary>
    public static FlightPresets.FlightScheme ImportPresetFromFile(string filePath)
    {
        var scheme = new FlightPresets.FlightScheme
        {
            Title = Path.GetFileNameWithoutExtension(filePath),
            Subtitle = "Custom Preset (" + Path.GetFileName(filePath) + ")",
            SourceFilePath = filePath,
            IsCustom = true
        }.EnsureBaselineTables();

        if (filePath.EndsWith(".ini", StringComparison.OrdinalIgnoreCase))
        {
            foreach (var line in File.ReadLines(filePath, Encoding.UTF8))
            {
                var trimmed = line.Trim();
                // Section headers are skipped, so [Metadata] and [Variables] keys share one
                // namespace: a variable named Title would set the title.
                if (string.IsNullOrEmpty(trimmed) ||
                    trimmed.StartsWith(';') ||
                    trimmed.StartsWith('#') ||
                    trimmed.StartsWith('[')) continue;

                var idx = trimmed.IndexOf('=');
                // Requiring idx > 0 drops lines with an empty key; the value is everything after
                // the first '=', trimmed.
                if (idx > 0)
                {
                    var key = trimmed.Substring(0, idx).Trim();
                    var val = trimmed.Substring(idx + 1).Trim();
                    // Metadata names match case-insensitively. Any other key is stored unless it
                    // has the "GstKeyBinding.heli." prefix; "GstKeyBinding.helicopter." keys do
                    // not match that prefix and are kept.
                    if (key.Equals("Title", StringComparison.OrdinalIgnoreCase)) scheme.Title = val;
                    else if (key.Equals("Subtitle", StringComparison.OrdinalIgnoreCase)) scheme.Subtitle = val;
                    else if (key.Equals("HasCustomHeliBinds", StringComparison.OrdinalIgnoreCase) && bool.TryParse(val, out var heliBinds)) scheme.HasCustomHeliBinds = heliBinds;
                    else if (key.Equals("HasCustomJetBinds", StringComparison.OrdinalIgnoreCase) && bool.TryParse(val, out var jetBinds)) scheme.HasCustomJetBinds = jetBinds;
                    else if (key.Equals("HasCustomButtonBinds", StringComparison.OrdinalIgnoreCase) && bool.TryParse(val, out var buttonBinds)) scheme.HasCustomButtonBinds = buttonBinds;
                    else if (!key.StartsWith("GstKeyBinding.heli.", StringComparison.Ordinal)) scheme.RawVariables[key] = val;
                }
            }
        }
        else
        {
            using var doc = System.Text.Json.JsonDocument.Parse(File.ReadAllBytes(filePath));
            var root = doc.RootElement;
            // A JSON null keeps the file-name default, while a non-string value makes GetString
            // throw.
            if (root.TryGetProperty("Title", out var titleElem)) { var valStr = titleElem.GetString(); if (valStr != null) scheme.Title = valStr; }
            if (root.TryGetProperty("Subtitle", out var subElem)) { var valStr = subElem.GetString(); if (valStr != null) scheme.Subtitle = valStr; }
            // A flag is applied only when it is a JSON boolean; any other kind leaves the default.
            if (root.TryGetProperty("HasCustomHeliBinds", out var heliElem) && (heliElem.ValueKind == System.Text.Json.JsonValueKind.True || heliElem.ValueKind == System.Text.Json.JsonValueKind.False))
                scheme.HasCustomHeliBinds = heliElem.GetBoolean();
            if (root.TryGetProperty("HasCustomJetBinds", out var jetElem) && (jetElem.ValueKind == System.Text.Json.JsonValueKind.True || jetElem.ValueKind == System.Text.Json.JsonValueKind.False))
                scheme.HasCustomJetBinds = jetElem.GetBoolean();
            if (root.TryGetProperty("RawVariables", out var varsElem) && varsElem.ValueKind == System.Text.Json.JsonValueKind.Object)
            {
                foreach (var prop in varsElem.EnumerateObject())
                {
                    if (!prop.Name.StartsWith("GstKeyBinding.heli.", StringComparison.Ordinal))
                        scheme.RawVariables[prop.Name] = prop.Value.GetString() ?? string.Empty;
                }
            }
        }

        // A button value of "4" forces the matching flag on; these lines never clear a flag that
        // the file set to true.
        if (scheme.RawVariables.TryGetValue("GstInput.Scheme5Buttons", out var hB) && hB.Trim() == "4") scheme.HasCustomHeliBinds = true;
        if (scheme.RawVariables.TryGetValue("GstInput.Scheme2Buttons", out var jB) && jB.Trim() == "4") scheme.HasCustomJetBinds = true;
        // Each imported scheme carries this version entry, whatever the file held.
        scheme.RawVariables["GstKeyBinding.version"] = "2000007";

        var importedStick = 0;
        // A missing or non-integer layout gives 0, and out-of-range numbers clamp to 0 through 3
        // as in ReadCurrentTuning.
        if (scheme.RawVariables.TryGetValue("GstInput.Scheme5Sticks", out var sticksVal) && int.TryParse(sticksVal.Trim(), out var sInt))
            importedStick = Math.Clamp(sInt, 0, 3);

        var invertPitch = !scheme.RawVariables.TryGetValue("GstInput.Scheme5FlipY", out var yVal) || yVal.Trim() == "1";
        // Triggers count as throttle unless Scheme5Buttons is exactly "0" after trimming, so a
        // missing key or "4" both count as throttle.
        var triggersAreThrottle = !scheme.RawVariables.TryGetValue("GstInput.Scheme5Buttons", out var bV5) || bV5.Trim() != "0";
        FlightPresets.FlightSchemeRegistry.ApplyStickAxes(scheme, (FlightPresets.StickLayoutType)importedStick, triggersAreThrottle, invertPitch);

        return scheme;
    }

    /// <summary>
    /// Lines without a space, or starting with one, are skipped; a later duplicate key overwrites
    /// an earlier one, and a missing file yields an empty map. Keys compare ordinally, so case
    /// matters.
    /// </summary>
    private static Dictionary<string, string> ReadMap(string path)
    {
        var dict = new Dictionary<string, string>(StringComparer.Ordinal);
        if (!File.Exists(path)) return dict;
        foreach (var line in File.ReadLines(path, Encoding.UTF8))
        {
            var spaceIdx = line.IndexOf(' ');
            if (spaceIdx > 0) dict[line.Substring(0, spaceIdx)] = line.Substring(spaceIdx + 1);
        }
        return dict;
    }

    /// <summary>
    /// Lists the "&lt;profile name&gt;.bak_*" files beside the profile, newest write time first; a
    /// blank path or a missing folder gives an empty list.
    /// </summary>
    public static List<string> GetBackupFiles(string profilePath)
    {
        if (string.IsNullOrWhiteSpace(profilePath)) return new List<string>();
        var dir = Path.GetDirectoryName(profilePath);
        var fileName = Path.GetFileName(profilePath);
        if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir)) return new List<string>();
        // Sorting by write time rather than by name depends on ApplyScheme stamping each backup
        // with the current time.
        return Directory.EnumerateFiles(dir, fileName + ".bak_*")
            .OrderByDescending(File.GetLastWriteTimeUtc)
            .ToList();
    }

    public static PatchSummary RestoreLatestBackup(string profilePath)
    {
        var backups = GetBackupFiles(profilePath);
        if (backups.Count == 0)
            return new PatchSummary(false, "No backup files (.bak_*) found in the settings folder yet.", 0, 0, string.Empty);
        // The first entry is the newest by write time.
        return RestoreFromSpecificBackup(profilePath, backups[0]);
    }

    /// <summary>
    /// Copies the chosen backup over the profile after the same running-game check ApplyScheme
    /// uses. No backup of the current profile is taken, the read-only flag is not set again, and
    /// the summary carries the source backup path with both counts zero.
    /// </summary>
    public static PatchSummary RestoreFromSpecificBackup(string profilePath, string backupFilePath)
    {
        if (string.IsNullOrWhiteSpace(profilePath))
            return new PatchSummary(false, "No target profile path selected.", 0, 0, string.Empty);
        if (!File.Exists(backupFilePath))
            return new PatchSummary(false, "Backup file not found: " + Path.GetFileName(backupFilePath), 0, 0, string.Empty);
        if (IsBattlefieldRunning())
            return new PatchSummary(false, "Close Battlefield 6 before restoring a backup.", 0, 0, string.Empty);

        var profileFile = new FileInfo(profilePath);
        // A missing profile passes this step, and File.Copy then creates it.
        if (profileFile.Exists && profileFile.IsReadOnly) profileFile.IsReadOnly = false;

        File.Copy(backupFilePath, profilePath, true);
        return new PatchSummary(true, "Restored backup '" + Path.GetFileName(backupFilePath) + "'.", 0, 0, backupFilePath);
    }
}
