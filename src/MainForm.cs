/*
 * Lets the user pick a PROFSAVEbf6mp_profile file, choose a button preset plus stick layout, pitch
 * inversion and sensitivity/deadzone values, preview the resulting variables, write them into the
 * profile, and manage backups and custom preset files. Presets are FlightScheme objects held as
 * _cmbScheme items, and control changes funnel into RefreshBindingPreview, which rebuilds a
 * configured scheme and redraws the visualizer and the table. The _suppressPreviewUpdate flag is
 * the shared guard: bulk updates set it so that the control events they fire neither redraw nor
 * save preferences, and one refresh runs at the end. Remap requests from the controller visualizer
 * edit the selected scheme's RawVariables in place. Apply hands the configured scheme to
 * ProfEngine, and app preferences live in a JSON file beside the executable.
 */
using System.Diagnostics;
using System.Drawing;
using System.Text.Json;
using System.Windows.Forms;
using FlightDeck_BF6_Flight_Configurator.CORE;
using static FlightDeck_BF6_Flight_Configurator.CORE.FlightPresets;
using FlightDeck_BF6_Flight_Configurator.GUI;
using FlightDeck_BF6_Flight_Configurator.Helpers;
using static FlightDeck_BF6_Flight_Configurator.CORE.EngineBindings;

namespace FlightDeck_BF6_Flight_Configurator
{
    public class MainForm : Form
    {
        /// <summary>
        /// Guard checked by the handlers that would redraw the preview or save preferences.
        /// SyncFromProfile and SyncUIFromPreset restore the prior value instead of clearing it, so
        /// calling them inside another suppressed block keeps the outer suppression in force.
        /// </summary>
        private bool _suppressPreviewUpdate;

        private System.ComponentModel.IContainer components = null!;
        private FDThemeContainer _themeShell = null!;
        private FDModernButton _btnClose = null!;
        private FDModernButton _btnMin = null!;
        private TableLayoutPanel _root = null!;
        private FDGroupBox _grpProfile = null!;
        private Panel _pnlProfileInner = null!;
        private FDComboBox _cmbProfilePath = null!;
        private FDModernButton _btnBrowse = null!;
        private FDGroupBox _grpPreset = null!;
        private Panel _pnlPresetContent = null!;
        private Label _lblPresetTag = null!;
        private FDComboBox _cmbScheme = null!;
        private Label _lblStickTag = null!;
        private FDComboBox _cmbSticks = null!;
        private FDCheckBox _chkInvertPitch = null!;
        private FDModernButton _btnImportPreset = null!;
        private FDModernButton _btnExportPreset = null!;
        private FDModernButton _btnDeletePreset = null!;
        private FDCheckBox _chkOverrideTuning = null!;
        private Label _lblHeliSens = null!;
        private FDSlider _sldHeliSens = null!;
        private NumericUpDown _numHeliSens = null!;
        private Label _lblJetSens = null!;
        private FDSlider _sldJetSens = null!;
        private NumericUpDown _numJetSens = null!;
        private Label _lblDeadzone = null!;
        private FDSlider _sldDeadzone = null!;
        private NumericUpDown _numDeadzone = null!;
        private FDGroupBox _grpInspector = null!;
        private FDModernButton _btnToggleVisual = null!;
        private Panel _pnlInspectorBody = null!;
        private FDControllerVisualizer _padVisualizer = null!;
        private ListView _lvBindings = null!;
        private ColumnHeader _colKey = null!;
        private ColumnHeader _colVal = null!;
        private ColumnHeader _colCat = null!;
        private FDGroupBox _grpBackups = null!;
        private FlowLayoutPanel _pnlBackupActions = null!;
        private FDModernButton _btnRestoreLatest = null!;
        private FDModernButton _btnSelectBackup = null!;
        private FDModernButton _btnOpenFolder = null!;
        private FDCheckBox _chkReadOnly = null!;
        private Panel _pnlApplySection = null!;
        private FDLaunchButton _btnApply = null!;
        private ContextMenuStrip _cmsBackups = null!;
        private FDTextBox _txtLog = null!;
        private Panel _pnlFooter = null!;
        private FDLabel _lblStudioBrand = null!;
        private FlowLayoutPanel _pnlFooterLinks = null!;
        private LinkLabel _lnkWebsite = null!;
        private LinkLabel _lnkDonate = null!;
        private FDCheckBox _chkCheckUpdates = null!;

        /// <summary>
        /// Points at the most recently constructed form; assigned in the constructor once the
        /// controls exist.
        /// </summary>
        public static MainForm Instance { get; private set; } = null!;
        /// <summary>
        /// Library folder for user presets next to the executable; ReloadPresetDropdown reads every
        /// .json and .ini file in it, and import and export copy files into it.
        /// </summary>
        private static string CustomPresetsDirectory =>
            Path.Combine(AppContext.BaseDirectory, "CustomPresets");

        /// <summary>
        /// Read once at startup by LoadAppPreferences and rewritten whole by every
        /// SaveAppPreferences call.
        /// </summary>
        private static string AppSettingsFilePath =>
            Path.Combine(AppContext.BaseDirectory, "flightdeck.settings.json");

        /// <summary>
        /// Only LoadAppPreferences assigns this, and SaveAppPreferences writes it back unchanged,
        /// so the stored value survives each save.
        /// </summary>
        private string _nexusApiKey = string.Empty;
        /// <summary>
        /// Title of the preset to reselect at startup; refreshed from the current selection
        /// whenever preferences are saved, and matched against dropdown titles ignoring case.
        /// </summary>
        private string _lastSelectedPresetTitle = string.Empty;

        /// <summary>
        /// Startup order matters: preferences load before the preset list so the last preset can be
        /// reselected, the preset is copied into the controls before the profile is read so the
        /// profile's tuning values win, and all of it runs under suppression so only one preview
        /// refresh happens at the end.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            Instance = this;

            EnsureCustomControls();
            // Docking lays controls out in reverse z-order, so sending the right-docked button to
            // the back docks it first and the Fill-docked combo then takes only the remaining
            // width.
            _btnBrowse.SendToBack();
            _cmbProfilePath.BringToFront();

            // The backup menu is rebuilt each time it opens; here it only gets its themed renderer
            // and default text style.
            _cmsBackups.Renderer = new ToolStripProfessionalRenderer(new ColorTable());
            _cmsBackups.ForeColor = FDPalette.TextPrimary;
            _cmsBackups.Font = new Font("Segoe UI", 9.25F, FontStyle.Regular);

            // Suppression starts before the stick combo index and the update checkbox are set, so
            // the events those assignments raise neither refresh the preview, save preferences nor
            // start an update check.
            _suppressPreviewUpdate = true;
            // Combo positions follow the order Enum.GetValues returns; SyncFromProfile and
            // SyncUIFromPreset later select a layout by an index clamped to 0..3.
            foreach (StickLayoutType layout in Enum.GetValues<StickLayoutType>())
            {
                _cmbSticks.Items.Add(layout);
            }
            if (_cmbSticks.Items.Count > 0) _cmbSticks.SelectedIndex = 0;

            // A missing or unreadable preferences file leaves the designer defaults in place.
            LoadAppPreferences();
            ReloadPresetDropdown(_lastSelectedPresetTitle);

            if (_cmbScheme.Items.Count > 0 && _cmbScheme.SelectedIndex < 0)
            {
                _cmbScheme.SelectedIndex = 0;
            }
            // Copies the selected preset's inversion, stick layout and tuning into the controls
            // before the profile is read.
            SyncUIFromPreset();
            // Reads the first detected profile, if any; its values overwrite those just taken from
            // the preset.
            LoadDetectedProfiles();
            _suppressPreviewUpdate = false;

            // The single refresh for all the state gathered above, run only after suppression is
            // lifted.
            RefreshBindingPreview();

            // The update check waits until the form is shown and runs only if the checkbox,
            // possibly restored from preferences, is still checked.
            Shown += async (_, _) =>
            {
                if (_chkCheckUpdates != null && _chkCheckUpdates.Checked)
                {
                    await UpdateEngine.CheckForUpdatesAsync();
                }
            };
        }

        /// <summary>
        /// Each visualizer handler is removed before being added, so a repeated call never attaches
        /// it twice and a remap is never handled twice. The tuning controls are then enabled to
        /// match the override checkbox, because its CheckedChanged handler did not run when the
        /// designer set Checked.
        /// </summary>
        private void EnsureCustomControls()
        {
            _padVisualizer.BringToFront();
            _padVisualizer.RemapRequested -= this.PadVisualizer_RemapRequested;
            _padVisualizer.RemapRequested += this.PadVisualizer_RemapRequested;
            _padVisualizer.StickLayoutSelected -= this.PadVisualizer_StickLayoutSelected;
            _padVisualizer.StickLayoutSelected += this.PadVisualizer_StickLayoutSelected;

            bool overrides = _chkOverrideTuning.Checked;
            _sldHeliSens.Enabled = overrides;
            _numHeliSens.Enabled = overrides;
            _sldJetSens.Enabled = overrides;
            _numJetSens.Enabled = overrides;
            _sldDeadzone.Enabled = overrides;
            _numDeadzone.Enabled = overrides;
        }

        /// <summary>
        /// Each known property is applied only when its JSON type matches; a CheckUpdatesOnStart
        /// stored as a string, a non-string title or key, and unknown properties are skipped.
        /// Values applied before a read or parse failure stay, and the exception is swallowed.
        /// </summary>
        private void LoadAppPreferences()
        {
            try
            {
                if (!File.Exists(AppSettingsFilePath)) return;

                using JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(AppSettingsFilePath));
                JsonElement root = doc.RootElement;

                if (root.TryGetProperty("CheckUpdatesOnStart", out JsonElement checkEl))
                {
                    if (checkEl.ValueKind == JsonValueKind.True || checkEl.ValueKind == JsonValueKind.False)
                    {
                        if (_chkCheckUpdates != null)
                        {
                            _chkCheckUpdates.Checked = checkEl.GetBoolean();
                        }
                    }
                }

                if (root.TryGetProperty("LastSelectedPreset", out JsonElement presetEl) && presetEl.ValueKind == JsonValueKind.String)
                {
                    // A null or whitespace-only title becomes empty, which ReloadPresetDropdown
                    // treats as nothing to look for.
                    _lastSelectedPresetTitle = presetEl.GetString()?.Trim() ?? string.Empty;
                }

                if (root.TryGetProperty("NexusApiKey", out JsonElement keyEl) && keyEl.ValueKind == JsonValueKind.String)
                {
                    _nexusApiKey = keyEl.GetString()?.Trim() ?? string.Empty;
                }
            }
            catch { }
        }

        /// <summary>
        /// Records the current preset title, then serializes an anonymous object whose property
        /// names are the ones LoadAppPreferences reads, overwriting the file. Errors are swallowed,
        /// so a failed save only loses this preference change.
        /// </summary>
        private void SaveAppPreferences()
        {
            try
            {
                // With nothing selected, the previously remembered title is kept rather than
                // cleared.
                if (_cmbScheme.SelectedItem is FlightScheme curr)
                {
                    _lastSelectedPresetTitle = curr.Title;
                }

                // A null update checkbox is saved as true, the designer default.
                var prefs = new
                {
                    CheckUpdatesOnStart = _chkCheckUpdates?.Checked ?? true,
                    LastSelectedPreset = _lastSelectedPresetTitle,
                    NexusApiKey = _nexusApiKey
                };

                string json = JsonSerializer.Serialize(prefs, new JsonSerializerOptions { WriteIndented = true });
                File.WriteAllText(AppSettingsFilePath, json);
            }
            catch { }
        }

        /// <summary>
        /// Returns early during startup loading, so restoring the stored value neither rewrites the
        /// file nor starts a check. Turning the box on saves and checks at once; turning it off
        /// only saves.
        /// </summary>
        private async void ChkCheckUpdates_CheckedChanged(object? sender, EventArgs e)
        {
            if (_suppressPreviewUpdate) return;
            SaveAppPreferences();
            if (_chkCheckUpdates.Checked)
            {
                await UpdateEngine.CheckForUpdatesAsync();
            }
        }

        /// <summary>
        /// Setting SelectedItem raises the stick combo's SelectedIndexChanged, which refreshes the
        /// preview, so no refresh is called here.
        /// </summary>
        private void PadVisualizer_StickLayoutSelected(object? sender, StickLayoutType stickLayout)
        {
            _cmbSticks.SelectedItem = stickLayout;
            ConsoleLog("[STICKS] Switched Analog Stick Layout to " + stickLayout + ".");
        }

        /// <summary>
        /// Edits the selected scheme's RawVariables in place, picking one branch by the event's
        /// flags in this priority: reset, copy to the other vehicle, swap with another slot,
        /// unbind, then bind an action. Dropdown items are clones, so these edits stay on the item
        /// until it is exported or the list is reloaded, which rebuilds items from the registry and
        /// the preset files.
        /// </summary>
        private void PadVisualizer_RemapRequested(object? sender, ControllerRemapEventArgs e)
        {
            if (_cmbScheme.SelectedItem is not FlightScheme scheme) return;

            scheme.EnsureBaselineTables();

            // Only "heli" is normalized; any other domain string passes through unchanged and is
            // labelled Jet in log lines. The result forms key prefixes such as
            // GstKeyBinding.helicopter.<concept>.<slot>.
            string domain = e.Domain.Equals("heli", StringComparison.OrdinalIgnoreCase) ? "helicopter" : e.Domain;
            string vehicleName = domain == "helicopter" ? "Helicopter" : "Jet";

            if (e.ResetToDefault)
            {
                FlightScheme? defaultScheme = null;
                // A scheme whose BasePresetType is in the registry resets from a fresh clone of
                // that entry, which the dropdown clones never altered; otherwise a scheme whose
                // source file still exists is re-read from it. If neither applies, nothing changes
                // and nothing is logged.
                if (scheme.BasePresetType.HasValue && FlightSchemeRegistry.Schemes.TryGetValue(scheme.BasePresetType.Value, out FlightScheme? basePreset))
                {
                    defaultScheme = basePreset.Clone();
                }
                else if (!string.IsNullOrWhiteSpace(scheme.SourceFilePath) && File.Exists(scheme.SourceFilePath))
                {
                    defaultScheme = ProfEngine.ImportPresetFromFile(scheme.SourceFilePath);
                }

                if (defaultScheme != null)
                {
                    // This replaces every raw variable, tuning values included, and not only the
                    // bindings. SyncUIFromPreset below pulls those values back into the controls.
                    scheme.RawVariables.Clear();
                    foreach (var kvp in defaultScheme.RawVariables)
                    {
                        scheme.RawVariables[kvp.Key] = kvp.Value;
                    }
                    // The custom-bind flags come from the default too, so a reset can switch them
                    // back off.
                    scheme.HasCustomHeliBinds = defaultScheme.HasCustomHeliBinds;
                    scheme.HasCustomJetBinds = defaultScheme.HasCustomJetBinds;

                    SyncUIFromPreset();
                    RefreshBindingPreview();
                    ConsoleLog("[RESET] Restored '" + scheme.Title + "' button bindings to preset default.");
                }
                return;
            }

            // Copies each action's first-slot bind from this vehicle to the other. SwitchSeat is
            // never copied to the jet and Afterburner never to the helicopter, and an action with
            // no parseable bind on the source keeps whatever the target has.
            if (e.CopyToOtherVehicle)
            {
                string otherDomain = domain == "helicopter" ? "jet" : "helicopter";
                foreach (string action in ActionSlots.Keys)
                {
                    // Axis actions are skipped here as in GetActionsBoundToPadBind, so only button
                    // binds move.
                    if (action == "Yaw" || action == "Pitch" || action == "Roll" || action == "ThrottleAxis") continue;
                    if (otherDomain == "jet" && action == "SwitchSeat") continue;
                    if (otherDomain == "helicopter" && action == "Afterburner") continue;

                    PadBind? curBind = GetCurrentPadBindForAction(scheme.RawVariables, domain, action);
                    if (curBind.HasValue)
                    {
                        scheme.BindAction(otherDomain, action, curBind.Value);
                    }
                }

                // Both vehicles now count as custom, and both per-vehicle button scheme keys plus
                // the three assist keys get the same values the single-slot edits below write.
                scheme.HasCustomHeliBinds = true;
                scheme.HasCustomJetBinds = true;
                scheme.RawVariables["GstInput.Scheme5Buttons"] = "4";
                scheme.RawVariables["GstInput.Scheme2Buttons"] = "4";
                scheme.RawVariables["GstInput.OptionHelicopterAssist"] = "0";
                scheme.RawVariables["GstInput.OptionPlaneAssist"] = "0";
                scheme.RawVariables["GstInput.OptionPlaneTerrainAvoidance"] = "0";

                // Tuning values are untouched, so the preview is refreshed but the controls are
                // not re-synced.
                RefreshBindingPreview();
                ConsoleLog("[SYNC] Copied " + vehicleName + " button bindings to " + (otherDomain == "helicopter" ? "Helicopter" : "Jet") + ".");
                return;
            }

            // An unknown slot key ends the request here, before any scheme key or custom flag is
            // written.
            if (!PadInput.TryGetBindForSlot(e.SlotKey, out PadBind padTarget)) return;

            // Each edit below marks only this vehicle as custom and writes its own button scheme
            // key; the three assist keys get 0 in both branches.
            if (domain == "helicopter")
            {
                scheme.RawVariables["GstInput.Scheme5Buttons"] = "4";
                scheme.RawVariables["GstInput.OptionHelicopterAssist"] = "0";
                scheme.RawVariables["GstInput.OptionPlaneAssist"] = "0";
                scheme.RawVariables["GstInput.OptionPlaneTerrainAvoidance"] = "0";
                scheme.HasCustomHeliBinds = true;
            }
            else
            {
                scheme.RawVariables["GstInput.Scheme2Buttons"] = "4";
                scheme.RawVariables["GstInput.OptionHelicopterAssist"] = "0";
                scheme.RawVariables["GstInput.OptionPlaneAssist"] = "0";
                scheme.RawVariables["GstInput.OptionPlaneTerrainAvoidance"] = "0";
                scheme.HasCustomJetBinds = true;
            }

            // Swap: every action whose first slot is on the source button moves to the target, and
            // every action on the target moves to the source. Both lists are collected before any
            // rebind; collecting the second after the first loop would also pick up the actions
            // just moved and send them back.
            if (!string.IsNullOrEmpty(e.SwapTargetSlotKey) && PadInput.TryGetBindForSlot(e.SwapTargetSlotKey, out PadBind swapTarget))
            {
                List<string> actionsOnSource = GetActionsBoundToPadBind(scheme.RawVariables, domain, padTarget);
                List<string> actionsOnTarget = GetActionsBoundToPadBind(scheme.RawVariables, domain, swapTarget);

                foreach (string act in actionsOnSource) scheme.BindAction(domain, act, swapTarget);
                foreach (string act in actionsOnTarget) scheme.BindAction(domain, act, padTarget);

                RefreshBindingPreview();
                ConsoleLog("[SWAP] " + vehicleName + ": Swapped " + _padVisualizer.GetFriendlySlotName(e.SlotKey) + " <-> " + _padVisualizer.GetFriendlySlotName(e.SwapTargetSlotKey) + ".");
                return;
            }

            // Clears every action on the slot, which can be several when actions were stacked.
            if (e.Concept == "UNBIND")
            {
                List<string> actionsOnSource = GetActionsBoundToPadBind(scheme.RawVariables, domain, padTarget);
                foreach (string act in actionsOnSource)
                {
                    scheme.BindAction(domain, act, PadInput.Unbound);
                }

                RefreshBindingPreview();
                ConsoleLog("[UNBIND] " + vehicleName + ": Cleared " + _padVisualizer.GetFriendlySlotName(e.SlotKey) + ".");
                return;
            }

            // Binds e.Concept to the slot. With StackAction the slot keeps its other actions, and
            // a request for an action already on the slot toggles it off. Without it, each other
            // action on the slot moves to the button e.Concept held before, or is unbound when
            // that was unbound or a stick axis. Example: button X holds action A and action B sits
            // on button Y; binding B to X moves A to Y and B to X.
            if (!string.IsNullOrEmpty(e.Concept))
            {
                List<string> actionsOnTarget = GetActionsBoundToPadBind(scheme.RawVariables, domain, padTarget);
                // Read before any rebind, so this is the button the action held before this
                // request.
                PadBind? currentTargetBindForAction = GetCurrentPadBindForAction(scheme.RawVariables, domain, e.Concept);

                if (e.StackAction)
                {
                    if (actionsOnTarget.Contains(e.Concept))
                    {
                        scheme.BindAction(domain, e.Concept, PadInput.Unbound);
                    }
                    else
                    {
                        scheme.BindAction(domain, e.Concept, padTarget);
                    }
                }
                else
                {
                    foreach (string act in actionsOnTarget)
                    {
                        if (!act.Equals(e.Concept, StringComparison.OrdinalIgnoreCase))
                        {
                            if (currentTargetBindForAction.HasValue && !currentTargetBindForAction.Value.IsUnbound && !currentTargetBindForAction.Value.IsStickAxis)
                            {
                                scheme.BindAction(domain, act, currentTargetBindForAction.Value);
                            }
                            else
                            {
                                scheme.BindAction(domain, act, PadInput.Unbound);
                            }
                        }
                    }
                    scheme.BindAction(domain, e.Concept, padTarget);
                }

                RefreshBindingPreview();
                string friendlyAction = FDControllerVisualizer.FormatActionName(e.Concept, domain);
                ConsoleLog("[REMAP] " + vehicleName + ": Bound " + _padVisualizer.GetFriendlySlotName(e.SlotKey) + " -> " + friendlyAction + " (GstKeyBinding.version 2000007).");
            }
        }

        /// <summary>
        /// Returns the non-axis actions whose first slot in the given domain has exactly the
        /// target's axis and button. The negate value is not compared, and an action whose axis or
        /// button key is missing or not an integer never matches. Results follow the enumeration
        /// order of ActionSlots.
        /// </summary>
        private static List<string> GetActionsBoundToPadBind(IReadOnlyDictionary<string, string> vars, string domain, PadBind target)
        {
            var result = new List<string>();
            foreach (var kvp in ActionSlots)
            {
                string action = kvp.Key;
                var slots = kvp.Value;
                if (action == "Yaw" || action == "Pitch" || action == "Roll" || action == "ThrottleAxis") continue;

                // Only the first slot of each action is considered; further slots never count as
                // bound here.
                var slot = slots[0];
                string prefix = $"GstKeyBinding.{domain}.{slot.Concept}.{slot.SlotIndex}";

                if (vars.TryGetValue(prefix + ".axis", out string? axStr) &&
                    vars.TryGetValue(prefix + ".button", out string? btnStr))
                {
                    if (int.TryParse(axStr, out int ax) && int.TryParse(btnStr, out int btn))
                    {
                        if (ax == target.Axis && btn == target.Button)
                        {
                            result.Add(action);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the first slot's axis and button for actionKey and wraps them as a controller
        /// PadBind. Returns null for an unknown action or when either key is missing or not an
        /// integer; a missing or non-integer negate key counts as 0. Example: axis "3", button "12"
        /// and no negate key give PadBind(3, 12, 0, Controller).
        /// </summary>
        private static PadBind? GetCurrentPadBindForAction(IReadOnlyDictionary<string, string> vars, string domain, string actionKey)
        {
            if (!ActionSlots.TryGetValue(actionKey, out var slots)) return null;
            var slot = slots[0];
            string prefix = $"GstKeyBinding.{domain}.{slot.Concept}.{slot.SlotIndex}";

            if (vars.TryGetValue(prefix + ".axis", out string? axStr) &&
                vars.TryGetValue(prefix + ".button", out string? btnStr))
            {
                if (int.TryParse(axStr, out int ax) && int.TryParse(btnStr, out int btn))
                {
                    int neg = vars.TryGetValue(prefix + ".negate", out string? negStr) && int.TryParse(negStr, out int n) ? n : 0;
                    return new PadBind(ax, btn, neg, DeviceType.Controller);
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the preset list from scratch: a clone of each registry scheme, then every .json
        /// or .ini file in the library folder sorted by file name ignoring case, with the
        /// registry's CustomSchemes refilled alongside. A file that fails to import is skipped
        /// without a log line. The first item whose title matches selectTitle ignoring case is
        /// selected, so a custom preset titled like a built-in loses to the built-in.
        /// </summary>
        private void ReloadPresetDropdown(string? selectTitle = null)
        {
            _cmbScheme.Items.Clear();

            FlightSchemeRegistry.CustomSchemes.Clear();

            foreach (KeyValuePair<FlightPresetType, FlightScheme> kvp in FlightSchemeRegistry.Schemes)
            {
                // Cloning keeps remaps on the dropdown item from changing the registry entry that
                // reset-to-default reads.
                var builtinClone = kvp.Value.Clone();
                builtinClone.IsCustom = false;
                _cmbScheme.Items.Add(builtinClone);
            }

            if (Directory.Exists(CustomPresetsDirectory))
            {
                string[] customFiles = Directory.EnumerateFiles(CustomPresetsDirectory)
                    .Where(f => f.EndsWith(".json", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".ini", StringComparison.OrdinalIgnoreCase))
                    .OrderBy(Path.GetFileName, StringComparer.OrdinalIgnoreCase)
                    .ToArray();

                foreach (string file in customFiles)
                {
                    try
                    {
                        // The file is fully parsed here, so the preset's title comes from its
                        // content, not its file name.
                        FlightScheme custom = ProfEngine.ImportPresetFromFile(file);
                        custom.IsCustom = true;
                        custom.SourceFilePath = file;
                        FlightSchemeRegistry.CustomSchemes.Add(custom);
                        _cmbScheme.Items.Add(custom);
                    }
                    catch { }
                }
            }

            if (!string.IsNullOrWhiteSpace(selectTitle))
            {
                for (int i = 0; i < _cmbScheme.Items.Count; i++)
                {
                    if (_cmbScheme.Items[i] is FlightScheme item &&
                        string.Equals(item.Title, selectTitle, StringComparison.OrdinalIgnoreCase))
                    {
                        _cmbScheme.SelectedIndex = i;
                        return;
                    }
                }
            }

            // Items.Clear left no selection, so with no title match and a non-empty list this
            // selects the first item.
            if (_cmbScheme.Items.Count > 0 && _cmbScheme.SelectedIndex < 0)
            {
                _cmbScheme.SelectedIndex = 0;
            }
        }

        private void BtnClose_Click(object? sender, EventArgs e) => Close();

        private void BtnMin_Click(object? sender, EventArgs e) => WindowState = FormWindowState.Minimized;

        private void BtnBrowse_Click(object? sender, EventArgs e) => BrowseProfile();

        private void CmbProfilePath_SelectedIndexChanged(object? sender, EventArgs e) => SyncFromProfile();

        /// <summary>
        /// Returns early while suppressed; bulk reloads call the same three steps themselves once
        /// the list is final.
        /// </summary>
        private void CmbScheme_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (_suppressPreviewUpdate) return;
            SyncUIFromPreset();
            RefreshBindingPreview();
            SaveAppPreferences();
        }

        private void CmbSticks_SelectedIndexChanged(object? sender, EventArgs e) => RefreshBindingPreview();

        private void ChkInvertPitch_CheckedChanged(object? sender, EventArgs e) => RefreshBindingPreview();

        /// <summary>
        /// Turning overrides off only disables the tuning controls; their values remain and still
        /// reach BuildConfiguredScheme alongside the unchecked flag.
        /// </summary>
        private void ChkOverrideTuning_CheckedChanged(object? sender, EventArgs e)
        {
            bool enabled = _chkOverrideTuning.Checked;
            _sldHeliSens.Enabled = enabled; _numHeliSens.Enabled = enabled;
            _sldJetSens.Enabled = enabled; _numJetSens.Enabled = enabled;
            _sldDeadzone.Enabled = enabled; _numDeadzone.Enabled = enabled;
            RefreshBindingPreview();
        }

        /// <summary>
        /// Slider and numeric box mirror each other: a slider change sets the box, whose handler
        /// refreshes the preview. The inequality checks stop the two from setting each other back
        /// and forth, and since only the numeric handlers refresh, each step gives one refresh.
        /// </summary>
        private void SldHeliSens_ValueChanged(object? sender, EventArgs e)
        {
            if (_numHeliSens.Value != _sldHeliSens.Value) _numHeliSens.Value = _sldHeliSens.Value;
        }

        private void NumHeliSens_ValueChanged(object? sender, EventArgs e)
        {
            if (_sldHeliSens.Value != _numHeliSens.Value) _sldHeliSens.Value = _numHeliSens.Value;
            RefreshBindingPreview();
        }

        private void SldJetSens_ValueChanged(object? sender, EventArgs e)
        {
            if (_numJetSens.Value != _sldJetSens.Value) _numJetSens.Value = _sldJetSens.Value;
        }

        private void NumJetSens_ValueChanged(object? sender, EventArgs e)
        {
            if (_sldJetSens.Value != _numJetSens.Value) _sldJetSens.Value = _numJetSens.Value;
            RefreshBindingPreview();
        }

        private void SldDeadzone_ValueChanged(object? sender, EventArgs e)
        {
            if (_numDeadzone.Value != _sldDeadzone.Value) _numDeadzone.Value = _sldDeadzone.Value;
        }

        private void NumDeadzone_ValueChanged(object? sender, EventArgs e)
        {
            if (_sldDeadzone.Value != _numDeadzone.Value) _sldDeadzone.Value = _numDeadzone.Value;
            RefreshBindingPreview();
        }

        private void TuningNumeric_ValueChanged(object? sender, EventArgs e) => RefreshBindingPreview();

        private void BtnImportPreset_Click(object? sender, EventArgs e) => ImportCustomPreset();

        private void BtnExportPreset_Click(object? sender, EventArgs e) => ExportCurrentPreset();

        private void BtnDeletePreset_Click(object? sender, EventArgs e) => DeleteSelectedCustomPreset();

        private void BtnApply_Click(object? sender, EventArgs e) => ApplySelectedScheme();

        private void BtnRestoreLatest_Click(object? sender, EventArgs e) => RestoreLatestBackupFile();

        private void BtnSelectBackup_Click(object? sender, EventArgs e) => ShowBackupSelectorMenu();

        private void BtnOpenFolder_Click(object? sender, EventArgs e) => OpenProfileFolder();

        private void LnkWebsite_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://studio.example/") { UseShellExecute = true });
        }

        private void LnkDonate_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://buymeacoffee.com/example-creator") { UseShellExecute = true });
        }

        /// <summary>
        /// Exactly one of the visualizer and the table is visible at a time, and the button text
        /// names what the next click does.
        /// </summary>
        private void BtnToggleVisual_Click(object? sender, EventArgs e)
        {
            if (_padVisualizer == null) return;
            bool show = !_padVisualizer.Visible;
            _padVisualizer.Visible = show;
            _lvBindings.Visible = !show;
            if (show)
            {
                _btnToggleVisual.Text = "Hide Visual Map (Table)";
                _btnToggleVisual.AccentColor = FDPalette.AccentOrange;
                _padVisualizer.BringToFront();
            }
            else
            {
                _btnToggleVisual.Text = "Show Visual Controller";
                _btnToggleVisual.AccentColor = FDPalette.AccentCyan;
                _lvBindings.BringToFront();
            }
        }

        /// <summary>
        /// Replaces the profile combo's contents with the paths ProfEngine finds; the first is
        /// selected and read into the controls.
        /// </summary>
        private void LoadDetectedProfiles()
        {
            List<string> detected = ProfEngine.FindProfilePaths();
            _cmbProfilePath.Items.Clear();

            foreach (string path in detected)
            {
                _cmbProfilePath.Items.Add(path);
            }

            if (_cmbProfilePath.Items.Count > 0)
            {
                _cmbProfilePath.SelectedIndex = 0;
                SyncFromProfile();
                ConsoleLog("Auto-detected " + detected.Count + " PROFSAVEbf6mp_profile file(s).");
            }
            else
            {
                ConsoleLog("No PROFSAVEbf6mp_profile auto-detected. Click 'Browse...' to locate your Battlefield 6 settings folder.");
            }
        }

        /// <summary>
        /// Reads inversion, stick layout, tuning and the read-only attribute from the selected
        /// profile into the controls, then lets ProfEngine.SyncLiveUserProfile update the selected
        /// scheme from the profile's saved bindings. A path that does not exist is ignored. Any
        /// exception is swallowed, leaving the controls partly updated, and the preview is
        /// refreshed once at the end unless an outer caller still suppresses it.
        /// </summary>
        private void SyncFromProfile()
        {
            string path = _cmbProfilePath.Text.Trim();
            if (!File.Exists(path)) return;

            bool wasSuppressed = _suppressPreviewUpdate;
            _suppressPreviewUpdate = true;
            try
            {
                ProfileTuningSnapshot snap = ProfEngine.ReadCurrentTuning(path);
                _chkInvertPitch.Checked = snap.InvertPitch;

                // Clamped into 0..3 before being used as the combo index.
                _cmbSticks.SelectedIndex = Math.Clamp((int)snap.StickLayout, 0, 3);

                // Each numeric box is set before its slider; a value outside the box's range
                // throws, and the catch below swallows it, skipping the assignments that follow.
                if (_numHeliSens != null) _numHeliSens.Value = snap.HeliSensitivity;
                if (_sldHeliSens != null) _sldHeliSens.Value = snap.HeliSensitivity;
                if (_numJetSens != null) _numJetSens.Value = snap.JetSensitivity;
                if (_sldJetSens != null) _sldJetSens.Value = snap.JetSensitivity;
                if (_numDeadzone != null) _numDeadzone.Value = snap.CenterDeadzone;
                if (_sldDeadzone != null) _sldDeadzone.Value = snap.CenterDeadzone;

                // Mirrors the file's current attribute, so Apply keeps or changes the lock as the
                // box now shows.
                _chkReadOnly.Checked = new FileInfo(path).IsReadOnly;

                // Runs after the tuning values are set and changes the scheme object itself, which
                // is the dropdown item, not the registry entry.
                if (_cmbScheme.SelectedItem is FlightScheme activeScheme)
                {
                    if (ProfEngine.SyncLiveUserProfile(path, activeScheme))
                    {
                        ConsoleLog("[PROFILE] Loaded your saved custom controller bindings from PROFSAVEbf6mp_profile.");
                    }
                }
            }
            catch { }
            finally
            {
                _suppressPreviewUpdate = wasSuppressed;
            }

            RefreshBindingPreview();
        }

        /// <summary>
        /// Copies the preset's flip, stick and tuning keys into the controls under suppression,
        /// then restores the caller's suppression state without refreshing. A missing or unparsable
        /// key leaves its control as it was, so a value from the previous preset or profile can
        /// remain. Delete is enabled only for custom presets.
        /// </summary>
        private void SyncUIFromPreset()
        {
            if (_cmbScheme.SelectedItem is not FlightScheme scheme) return;

            bool wasSuppressed = _suppressPreviewUpdate;
            _suppressPreviewUpdate = true;
            try
            {
                if (_btnDeletePreset != null)
                {
                    _btnDeletePreset.Enabled = scheme.IsCustom;
                }

                if (scheme.RawVariables.TryGetValue("GstInput.Scheme5FlipY", out string? flipStr))
                {
                    // Only exactly "1" after trimming checks the box; any other value unchecks it.
                    _chkInvertPitch.Checked = flipStr.Trim() == "1";
                }

                if (scheme.RawVariables.TryGetValue("GstInput.Scheme5Sticks", out string? sticksStr) && int.TryParse(sticksStr.Trim(), out int sIdx))
                {
                    _cmbSticks.SelectedIndex = Math.Clamp(sIdx, 0, 3);
                }

                // Parsed with the invariant culture so a dot decimal separator works under any
                // system locale.
                if (scheme.RawVariables.TryGetValue("GstInput.VehicleSensitivityHelicopterPilot", out string? hSensStr) &&
                    decimal.TryParse(hSensStr.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out decimal hSens))
                {
                    // Clamped to the same 0.10 to 3.00 range the sensitivity boxes are built with,
                    // so setting Value cannot throw; a stored 4.5 becomes 3.00.
                    decimal clampedH = Math.Clamp(hSens, 0.10M, 3.00M);
                    _numHeliSens.Value = clampedH;
                    if (_sldHeliSens != null) _sldHeliSens.Value = clampedH;
                }

                if (scheme.RawVariables.TryGetValue("GstInput.VehicleSensitivityPlanePilot", out string? jSensStr) &&
                    decimal.TryParse(jSensStr.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out decimal jSens))
                {
                    decimal clampedJ = Math.Clamp(jSens, 0.10M, 3.00M);
                    _numJetSens.Value = clampedJ;
                    if (_sldJetSens != null) _sldJetSens.Value = clampedJ;
                }

                if (scheme.RawVariables.TryGetValue("GstInput.GamepadLeftStickDeadzoneCenter", out string? dzStr) &&
                    decimal.TryParse(dzStr.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out decimal dz))
                {
                    // Clamped to the deadzone boxes' 0.00 to 0.50 range; a stored 0.8 becomes
                    // 0.50.
                    decimal clampedDZ = Math.Clamp(dz, 0.00M, 0.50M);
                    _numDeadzone.Value = clampedDZ;
                    if (_sldDeadzone != null) _sldDeadzone.Value = clampedDZ;
                }
            }
            finally
            {
                _suppressPreviewUpdate = wasSuppressed;
            }
        }

        /// <summary>
        /// Combines the selected preset with the current control values through
        /// FlightSchemeRegistry.BuildConfiguredScheme. With no selection it falls back to the
        /// Bf4Veteran registry entry, and with no stick selection to the enum's default value. The
        /// tuning values are passed even when overrides are off, together with the flag.
        /// </summary>
        private FlightScheme BuildActiveConfiguredScheme()
        {
            FlightScheme baseScheme = (_cmbScheme.SelectedItem as FlightScheme)
                ?? FlightSchemeRegistry.Schemes[FlightPresetType.Bf4Veteran];

            StickLayoutType stickLayout = _cmbSticks.SelectedItem is StickLayoutType sl ? sl : default;

            return FlightSchemeRegistry.BuildConfiguredScheme(
                baseScheme,
                stickLayout,
                _chkInvertPitch.Checked,
                _chkOverrideTuning.Checked,
                _numHeliSens.Value,
                _numJetSens.Value,
                _numDeadzone.Value);
        }

        /// <summary>
        /// Rebuilds the configured scheme and shows it twice: the visualizer loads its raw
        /// variables and the table lists every variable with a category. Skipped while suppressed
        /// or with no preset selected.
        /// </summary>
        private void RefreshBindingPreview()
        {
            if (_suppressPreviewUpdate || _cmbScheme.SelectedItem == null) return;

            FlightScheme active = BuildActiveConfiguredScheme();
            _grpPreset.SubTitle = active.Subtitle;

            _padVisualizer?.LoadScheme(active.RawVariables);

            // Batching the clear and the adds avoids a repaint for each row.
            _lvBindings.BeginUpdate();
            _lvBindings.Items.Clear();
            foreach (var kvp in active.RawVariables)
            {
                bool isHeli = kvp.Key.StartsWith("GstKeyBinding.helicopter.", StringComparison.Ordinal);
                bool isJet = kvp.Key.StartsWith("GstKeyBinding.jet.", StringComparison.Ordinal);
                bool isVer = kvp.Key.Equals("GstKeyBinding.version", StringComparison.Ordinal);

                // The first matching rule wins, in this order: helicopter bind prefix, jet bind
                // prefix, the exact version key, a key containing Sensitivity or Deadzone, a key
                // containing Scheme1, Scheme3 or Scheme4, then everything else. Example:
                // GstInput.VehicleSensitivityPlanePilot is Sensitivity / Deadzone, while a
                // GstKeyBinding.jet key stays Jet Bind even if it contains Sensitivity.
                string category = isHeli ? "Helicopter Bind" : (isJet ? "Jet Bind" : (isVer ? "KeyBind Schema Version" : (kvp.Key.Contains("Sensitivity") || kvp.Key.Contains("Deadzone") ? "Sensitivity / Deadzone" : (kvp.Key.Contains("Scheme1") || kvp.Key.Contains("Scheme3") || kvp.Key.Contains("Scheme4") ? "Ground / Tank Safeguard" : "Flight Physics / Curve"))));

                var item = new ListViewItem(new[] { kvp.Key, kvp.Value, category });
                _lvBindings.Items.Add(item);
            }
            _lvBindings.EndUpdate();

        }

        /// <summary>
        /// Writes the configured scheme into the profile path shown in the combo, with the
        /// read-only choice. On failure the message is logged and shown and preferences are not
        /// saved; on success the preset title is saved and the counts and backup name are logged.
        /// </summary>
        private void ApplySelectedScheme()
        {
            string path = _cmbProfilePath.Text.Trim();
            if (_cmbScheme.SelectedItem == null) return;

            FlightScheme activeScheme = BuildActiveConfiguredScheme();
            PatchSummary result = ProfEngine.ApplyScheme(path, activeScheme, _chkReadOnly.Checked);

            if (!result.Success)
            {
                ConsoleLog("[ERROR] " + result.Message);
                MessageBox.Show(result.Message, "Patch Aborted", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SaveAppPreferences();

            ConsoleLog("[SUCCESS] " + result.Message);
            ConsoleLog("  -> Stick Layout: " + _cmbSticks.SelectedItem + " | Invert Pitch: " + (_chkInvertPitch.Checked ? "ON" : "OFF") + " | Custom Binds: " + (activeScheme.HasCustomButtonBinds ? "YES (v2000007)" : "NO (Preset)"));
            ConsoleLog("  -> Updated " + result.UpdatedCount + " existing keys | Injected " + result.InjectedCount + " lines.");
            ConsoleLog("  -> Backup created: " + Path.GetFileName(result.BackupPath));
        }

        /// <summary>
        /// Each chosen file is parsed first, so a broken file is reported and not copied, then
        /// copied into the library folder under its own name, replacing any file of that name; a
        /// file already in the library is not copied onto itself. The list is rebuilt once after
        /// all files and selects the last preset that imported, or the first item if none did.
        /// </summary>
        private void ImportCustomPreset()
        {
            using var openDialog = new OpenFileDialog
            {
                Title = "Import FlightDeck Preset(s) (.json or .ini)",
                Filter = "FlightDeck Presets (*.json;*.ini)|*.json;*.ini|JSON Preset (*.json)|*.json|INI Preset (*.ini)|*.ini",
                Multiselect = true
            };
            if (openDialog.ShowDialog() != DialogResult.OK || openDialog.FileNames.Length == 0) return;

            Directory.CreateDirectory(CustomPresetsDirectory);
            string? lastImportedTitle = null;

            foreach (string file in openDialog.FileNames)
            {
                try
                {
                    FlightScheme importScheme = ProfEngine.ImportPresetFromFile(file);
                    string destinationPath = Path.Combine(CustomPresetsDirectory, Path.GetFileName(file));

                    if (!string.Equals(Path.GetFullPath(file), Path.GetFullPath(destinationPath), StringComparison.OrdinalIgnoreCase))
                    {
                        File.Copy(file, destinationPath, overwrite: true);
                    }

                    lastImportedTitle = importScheme.Title;
                    ConsoleLog($"[IMPORTED] Added custom preset '{importScheme.Title}' ({Path.GetFileName(file)}).");
                }
                catch (Exception ex)
                {
                    ConsoleLog($"[ERROR] Failed to import {Path.GetFileName(file)}: {ex.Message}");
                    ExceptionHandler.LogError(ex);
                    MessageBox.Show($"Could not import '{Path.GetFileName(file)}':\n{ex.Message}", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Suppressed so clearing and refilling the combo neither refreshes nor saves against a
            // half-built list; the three calls after it do that work once.
            _suppressPreviewUpdate = true;
            ReloadPresetDropdown(lastImportedTitle);
            _suppressPreviewUpdate = false;

            SyncUIFromPreset();
            RefreshBindingPreview();
            SaveAppPreferences();
        }

        /// <summary>
        /// Exports the configured scheme, not the bare preset, so the file holds the current stick,
        /// inversion and tuning choices. A built-in preset's suggested name gets the stick layout
        /// appended; a custom preset keeps its title. The file is written where the user picks,
        /// copied into the library if saved elsewhere, and the list is reloaded with it selected.
        /// </summary>
        private void ExportCurrentPreset()
        {
            FlightScheme baseScheme = BuildActiveConfiguredScheme();
            string defaultName = baseScheme.IsCustom ? baseScheme.Title : $"{baseScheme.Title} ({_cmbSticks.SelectedItem})";
            string defaultNotes = $"Sticks: {_cmbSticks.SelectedItem} | Invert Pitch: {(_chkInvertPitch.Checked ? "ON" : "OFF")} | Heli Sens: {_numHeliSens.Value:0.00} | Jet Sens: {_numJetSens.Value:0.00} | DZ: {_numDeadzone.Value:0.00}";

            if (!PromptExportMetadata(ref defaultName, ref defaultNotes)) return;

            baseScheme.Title = defaultName;
            baseScheme.Subtitle = defaultNotes;
            baseScheme.IsCustom = true;

            Directory.CreateDirectory(CustomPresetsDirectory);
            // Splits the title on characters invalid in file names, drops empty pieces and joins
            // them with underscores. Example: "Low: Heli/Jet" becomes "Low_ Heli_Jet"; a title
            // made only of invalid characters becomes CustomFlightPreset.
            string safeName = string.Join("_", baseScheme.Title.Split(Path.GetInvalidFileNameChars(), StringSplitOptions.RemoveEmptyEntries)).Trim();
            if (string.IsNullOrWhiteSpace(safeName)) safeName = "CustomFlightPreset";

            using var saveDialog = new SaveFileDialog
            {
                Title = "Export FlightDeck Preset (.json or .ini)",
                Filter = "JSON Preset (*.json)|*.json|INI Preset (*.ini)|*.ini",
                InitialDirectory = CustomPresetsDirectory,
                FileName = safeName + ".json"
            };
            if (saveDialog.ShowDialog() != DialogResult.OK) return;

            try
            {
                ProfEngine.ExportPresetToFile(baseScheme, saveDialog.FileName);

                string libraryCopy = Path.Combine(CustomPresetsDirectory, Path.GetFileName(saveDialog.FileName));
                if (!string.Equals(Path.GetFullPath(saveDialog.FileName), Path.GetFullPath(libraryCopy), StringComparison.OrdinalIgnoreCase))
                {
                    File.Copy(saveDialog.FileName, libraryCopy, overwrite: true);
                }

                _suppressPreviewUpdate = true;
                // Selecting by title means a title equal to a built-in one selects the built-in,
                // which is listed first.
                ReloadPresetDropdown(baseScheme.Title);
                _suppressPreviewUpdate = false;
                SyncUIFromPreset();
                RefreshBindingPreview();
                SaveAppPreferences();

                ConsoleLog($"[EXPORTED] Saved custom preset '{baseScheme.Title}' to {Path.GetFileName(saveDialog.FileName)}.");
            }
            catch (Exception ex)
            {
                ExceptionHandler.LogError(ex);
                ConsoleLog($"[ERROR] Failed to export preset: {ex.Message}");
                MessageBox.Show($"Could not export preset:\n{ex.Message}", "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only custom presets can be deleted, and only after a Yes. The file is deleted if it
        /// still exists; a delete error is logged, and the list is reloaded either way with the
        /// first item selected.
        /// </summary>
        private void DeleteSelectedCustomPreset()
        {
            if (_cmbScheme.SelectedItem is not FlightScheme scheme || !scheme.IsCustom) return;

            DialogResult result = MessageBox.Show(
                "Delete custom preset '" + scheme.Title + "' from Flight Deck?",
                "Delete Custom Preset",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result != DialogResult.Yes) return;

            try
            {
                if (!string.IsNullOrWhiteSpace(scheme.SourceFilePath) && File.Exists(scheme.SourceFilePath))
                {
                    File.Delete(scheme.SourceFilePath);
                }

                ConsoleLog($"[DELETED] Removed custom preset '{scheme.Title}'.");
            }
            catch (Exception ex)
            {
                ExceptionHandler.LogError(ex);
                ConsoleLog($"[ERROR] Could not delete preset file: {ex.Message}");
            }

            _suppressPreviewUpdate = true;
            ReloadPresetDropdown(null);
            _suppressPreviewUpdate = false;
            SyncUIFromPreset();
            RefreshBindingPreview();
            SaveAppPreferences();
        }

        /// <summary>
        /// Returns false on Cancel or close, leaving both arguments untouched. On OK, each field
        /// replaces its argument, trimmed, only when it is not blank, so a cleared field keeps the
        /// suggestion.
        /// </summary>
        private bool PromptExportMetadata(ref string presetTitle, ref string presetSubtitle)
        {
            using var dialog = new Form
            {
                Text = "Export Custom Flight Preset",
                Size = new Size(460, 235),
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent,
                MaximizeBox = false,
                MinimizeBox = false,
                BackColor = FDPalette.SurfaceDark,
                ForeColor = FDPalette.TextPrimary,
                Font = new Font("Segoe UI", 9.5F, FontStyle.Regular)
            };

            var lblName = new Label { Text = "Preset Name (shown in dropdown):", Location = new Point(16, 16), AutoSize = true, Font = new Font("Segoe UI", 9F, FontStyle.Bold), ForeColor = FDPalette.AccentCyan };
            var txtName = new TextBox { Text = presetTitle, Location = new Point(16, 38), Size = new Size(410, 26), BackColor = FDPalette.BgDeep, ForeColor = FDPalette.TextPrimary, BorderStyle = BorderStyle.FixedSingle };

            var lblNotes = new Label { Text = "Preset Description / Notes:", Location = new Point(16, 76), AutoSize = true, Font = new Font("Segoe UI", 9F, FontStyle.Bold), ForeColor = FDPalette.TextSecondary };
            var txtNotes = new TextBox { Text = presetSubtitle, Location = new Point(16, 98), Size = new Size(410, 26), BackColor = FDPalette.BgDeep, ForeColor = FDPalette.TextPrimary, BorderStyle = BorderStyle.FixedSingle };

            var btnSave = new Button { Text = "Continue to Save...", DialogResult = DialogResult.OK, Location = new Point(206, 142), Size = new Size(130, 32), FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(0, 145, 205), ForeColor = Color.White, Font = new Font("Segoe UI", 9F, FontStyle.Bold) };
            btnSave.FlatAppearance.BorderSize = 0;

            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(344, 142), Size = new Size(82, 32), FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(34, 41, 52), ForeColor = FDPalette.TextPrimary };
            btnCancel.FlatAppearance.BorderSize = 0;

            dialog.Controls.AddRange(new Control[] { lblName, txtName, lblNotes, txtNotes, btnSave, btnCancel });
            // Enter and Escape map to these buttons, whose DialogResult values close the dialog.
            dialog.AcceptButton = btnSave;
            dialog.CancelButton = btnCancel;

            if (dialog.ShowDialog(this) != DialogResult.OK) return false;

            if (!string.IsNullOrWhiteSpace(txtName.Text)) presetTitle = txtName.Text.Trim();
            if (!string.IsNullOrWhiteSpace(txtNotes.Text)) presetSubtitle = txtNotes.Text.Trim();
            return true;
        }

        /// <summary>
        /// On success the controls are re-read from the restored profile; on failure the message is
        /// logged and shown and the controls stay as they were.
        /// </summary>
        private void RestoreSpecificBackup(string profilePath, string backupPath)
        {
            PatchSummary result = ProfEngine.RestoreFromSpecificBackup(profilePath, backupPath);
            if (!result.Success)
            {
                ConsoleLog("[ERROR] " + result.Message);
                MessageBox.Show(result.Message, "Restore Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SyncFromProfile();
            ConsoleLog("[RESTORED] " + result.Message);
        }

        /// <summary>
        /// The picker starts in the profile's folder when that folder exists, otherwise in the
        /// dialog's default folder.
        /// </summary>
        private void BrowseAndRestoreBackup(string profilePath)
        {
            string? dir = string.IsNullOrEmpty(profilePath) ? null : Path.GetDirectoryName(profilePath);
            using var dialog = new OpenFileDialog
            {
                Title = "Select Backup File to Restore",
                Filter = "BF6 Profile Backups (*.bak_*)|*.bak_*|All Files (*.*)|*.*",
                InitialDirectory = !string.IsNullOrEmpty(dir) && Directory.Exists(dir) ? dir : string.Empty
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                RestoreSpecificBackup(profilePath, dialog.FileName);
            }
        }

        /// <summary>
        /// A failure here, such as finding no backup, is shown as information rather than a
        /// warning.
        /// </summary>
        private void RestoreLatestBackupFile()
        {
            string path = _cmbProfilePath.Text.Trim();
            PatchSummary result = ProfEngine.RestoreLatestBackup(path);

            if (!result.Success)
            {
                ConsoleLog("[RESTORE] " + result.Message);
                MessageBox.Show(result.Message, "Restore Latest Backup", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            SyncFromProfile();
            ConsoleLog("[RESTORED LATEST] " + result.Message);
        }

        /// <summary>
        /// Rebuilt each time it opens: ProfEngine's backups for the current path, then a separator
        /// and a browse entry, shown just below the button. Each click handler captures the path
        /// and backup of its own iteration, so a click restores over the path that was selected
        /// when the menu opened.
        /// </summary>
        private void ShowBackupSelectorMenu()
        {
            string profilePath = _cmbProfilePath.Text.Trim();
            List<string> backups = ProfEngine.GetBackupFiles(profilePath);

            _cmsBackups.Items.Clear();

            if (backups.Count == 0)
            {
                var emptyItem = new ToolStripMenuItem("No .bak_ files found in folder") { Enabled = false };
                _cmsBackups.Items.Add(emptyItem);
            }
            else
            {
                for (int i = 0; i < backups.Count; i++)
                {
                    string backupPath = backups[i];
                    // Tags depend only on position: the first entry is marked Latest and the last
                    // Original; with one backup both apply and Latest wins.
                    string displayName = FormatBackupDisplayName(Path.GetFileName(backupPath), i == 0, i == backups.Count - 1);
                    var item = new ToolStripMenuItem(displayName) { ForeColor = FDPalette.TextPrimary };
                    item.Click += (_, _) => RestoreSpecificBackup(profilePath, backupPath);
                    _cmsBackups.Items.Add(item);
                }
            }

            _cmsBackups.Items.Add(new ToolStripSeparator());

            var browseItem = new ToolStripMenuItem("Browse for backup file...") { ForeColor = FDPalette.AccentCyan };
            browseItem.Click += (_, _) => BrowseAndRestoreBackup(profilePath);
            _cmsBackups.Items.Add(browseItem);

            _cmsBackups.Show(_btnSelectBackup, new Point(0, _btnSelectBackup.Height + 2));
        }

        /// <summary>
        /// Builds a readable label when the text after .bak_ is exactly a yyyyMMdd_HHmmss stamp;
        /// any other name, including one with characters after the stamp, is returned unchanged.
        /// The length check requires the 5 characters of .bak_ plus the 15 of the stamp before
        /// Substring runs.
        /// </summary>
        private static string FormatBackupDisplayName(string fileName, bool isNewest, bool isOldest)
        {
            int bakIdx = fileName.IndexOf(".bak_", StringComparison.OrdinalIgnoreCase);
            if (bakIdx >= 0 && fileName.Length >= bakIdx + 5 + 15)
            {
                string tsStr = fileName.Substring(bakIdx + 5);
                if (DateTime.TryParseExact(tsStr, "yyyyMMdd_HHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime ts))
                {
                    string tags = isNewest ? " (Latest)" : (isOldest ? " (Original)" : string.Empty);
                    // Shows 12-hour time with AM/PM, then the raw file name and any tag.
                    return $"{ts:yyyy-MM-dd  hh:mm:ss tt}  |  {fileName}{tags}";
                }
            }
            return fileName;
        }

        /// <summary>
        /// The folder is quoted so a path with spaces stays one argument; a missing path or folder
        /// is logged instead.
        /// </summary>
        private void OpenProfileFolder()
        {
            string path = _cmbProfilePath.Text.Trim();
            string? dir = string.IsNullOrEmpty(path) ? null : Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
            {
                Process.Start(new ProcessStartInfo("explorer.exe", "\"" + dir + "\"") { UseShellExecute = true });
            }
            else
            {
                ConsoleLog("[ERROR] Settings folder does not exist yet.");
            }
        }

        /// <summary>
        /// Starts in the Documents subfolder named in the code when it exists. The chosen path is
        /// added to the combo once, and selecting it raises SelectedIndexChanged, which reads the
        /// profile.
        /// </summary>
        private void BrowseProfile()
        {
            using var dialog = new OpenFileDialog
            {
                Title = "Select Battlefield 6 Profile (PROFSAVEbf6mp_profile)",
                Filter = "BF6 Profile Files (PROFSAVE*_profile*)|PROFSAVE*_profile*;PROFSAVE*|All Files (*.*)|*.*",
                CheckFileExists = true
            };

            string defaultDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Battlefield 6");
            if (Directory.Exists(defaultDir))
            {
                dialog.InitialDirectory = defaultDir;
            }

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (!_cmbProfilePath.Items.Contains(dialog.FileName))
                {
                    _cmbProfilePath.Items.Add(dialog.FileName);
                }
                _cmbProfilePath.SelectedItem = dialog.FileName;
            }
        }

        /// <summary>
        /// Appends a line stamped with 24-hour local time and scrolls it into view.
        /// </summary>
        private void ConsoleLog(string text)
        {
            _txtLog.AppendText("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + text + Environment.NewLine);
            _txtLog.ScrollToBottom();
        }

        private void MainForm_Load(object? sender, EventArgs e)
        {
            _themeShell.Text = "FLIGHT DECK v." + UpdateEngine.currentVersion;
        }

        /// <summary>
        /// The container owns the backup context menu, which was created with it, so disposing it
        /// releases that menu too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree and wires the handlers. Each handler is attached after its
        /// control's initial Checked or Value is set, so those designer values raise no handler.
        /// The visualizer starts visible with the table hidden, matching the toggle's initial text,
        /// and Delete starts disabled until a custom preset is selected.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            _themeShell = new FDThemeContainer();
            _btnClose = new FDModernButton();
            _btnMin = new FDModernButton();
            _root = new TableLayoutPanel();
            _grpProfile = new FDGroupBox();
            _pnlProfileInner = new Panel();
            _cmbProfilePath = new FDComboBox();
            _btnBrowse = new FDModernButton();
            _grpPreset = new FDGroupBox();
            _pnlPresetContent = new Panel();
            _lblPresetTag = new Label();
            _cmbScheme = new FDComboBox();
            _lblStickTag = new Label();
            _cmbSticks = new FDComboBox();
            _chkInvertPitch = new FDCheckBox();
            _btnImportPreset = new FDModernButton();
            _btnExportPreset = new FDModernButton();
            _btnDeletePreset = new FDModernButton();
            _chkOverrideTuning = new FDCheckBox();
            _lblHeliSens = new Label();
            _sldHeliSens = new FDSlider();
            _numHeliSens = new NumericUpDown();
            _lblJetSens = new Label();
            _sldJetSens = new FDSlider();
            _numJetSens = new NumericUpDown();
            _lblDeadzone = new Label();
            _sldDeadzone = new FDSlider();
            _numDeadzone = new NumericUpDown();
            _grpInspector = new FDGroupBox();
            _btnToggleVisual = new FDModernButton();
            _pnlInspectorBody = new Panel();
            _padVisualizer = new FDControllerVisualizer();
            _lvBindings = new ListView();
            _colKey = new ColumnHeader();
            _colVal = new ColumnHeader();
            _colCat = new ColumnHeader();
            _grpBackups = new FDGroupBox();
            _pnlBackupActions = new FlowLayoutPanel();
            _btnRestoreLatest = new FDModernButton();
            _btnSelectBackup = new FDModernButton();
            _btnOpenFolder = new FDModernButton();
            _chkReadOnly = new FDCheckBox();
            _chkCheckUpdates = new FDCheckBox();
            _pnlApplySection = new Panel();
            _btnApply = new FDLaunchButton();
            _txtLog = new FDTextBox();
            _pnlFooter = new Panel();
            _lblStudioBrand = new FDLabel();
            _pnlFooterLinks = new FlowLayoutPanel();
            _lnkDonate = new LinkLabel();
            _lnkWebsite = new LinkLabel();
            _cmsBackups = new ContextMenuStrip(components);
            _themeShell.SuspendLayout();
            _root.SuspendLayout();
            _grpProfile.SuspendLayout();
            _pnlProfileInner.SuspendLayout();
            _grpPreset.SuspendLayout();
            _pnlPresetContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_numHeliSens).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_numJetSens).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_numDeadzone).BeginInit();
            _grpInspector.SuspendLayout();
            _pnlInspectorBody.SuspendLayout();
            _grpBackups.SuspendLayout();
            _pnlBackupActions.SuspendLayout();
            _pnlApplySection.SuspendLayout();
            _pnlFooter.SuspendLayout();
            _pnlFooterLinks.SuspendLayout();
            SuspendLayout();

            _themeShell.BackColor = Color.FromArgb(14, 17, 22);
            _themeShell.BorderStyle = FormBorderStyle.None;
            _themeShell.Controls.Add(_btnClose);
            _themeShell.Controls.Add(_btnMin);
            _themeShell.Controls.Add(_root);
            _themeShell.Customization = "FhEO/yQbFv8bFBD/RDYt//C0AP/49PD/";
            _themeShell.Dock = DockStyle.Fill;
            _themeShell.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            _themeShell.Image = null;
            _themeShell.Location = new Point(0, 0);
            _themeShell.Movable = true;
            _themeShell.Name = "_themeShell";
            _themeShell.NoRounding = false;
            _themeShell.Padding = new Padding(12, 46, 12, 12);
            _themeShell.Sizable = true;
            _themeShell.Size = new Size(940, 810);
            _themeShell.SmartBounds = true;
            _themeShell.StartPosition = FormStartPosition.CenterScreen;
            _themeShell.SubHeader = "|   BF6 Flight Configurator";
            _themeShell.TabIndex = 0;
            _themeShell.Text = "FLIGHT DECK";
            _themeShell.TransparencyKey = Color.Empty;
            _themeShell.Transparent = false;

            _btnClose.AccentColor = Color.FromArgb(255, 102, 36);
            _btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnClose.BackColor = Color.Transparent;
            _btnClose.CenterText = true;
            _btnClose.CornerRadius = 6;
            _btnClose.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            _btnClose.ForeColor = Color.FromArgb(240, 244, 248);
            _btnClose.Icon = null;
            _btnClose.IsPrimaryAction = false;
            _btnClose.Location = new Point(894, 6);
            _btnClose.Name = "_btnClose";
            _btnClose.ShowAccentBar = false;
            _btnClose.ShowIconBox = true;
            _btnClose.Size = new Size(34, 26);
            _btnClose.TabIndex = 0;
            _btnClose.Text = "✕";
            _btnClose.Click += BtnClose_Click;

            _btnMin.AccentColor = Color.FromArgb(0, 180, 240);
            _btnMin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnMin.BackColor = Color.Transparent;
            _btnMin.CenterText = true;
            _btnMin.CornerRadius = 6;
            _btnMin.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            _btnMin.ForeColor = Color.FromArgb(240, 244, 248);
            _btnMin.Icon = null;
            _btnMin.IsPrimaryAction = false;
            _btnMin.Location = new Point(856, 6);
            _btnMin.Name = "_btnMin";
            _btnMin.ShowAccentBar = false;
            _btnMin.ShowIconBox = true;
            _btnMin.Size = new Size(34, 26);
            _btnMin.TabIndex = 1;
            _btnMin.Text = "—";
            _btnMin.Click += BtnMin_Click;

            _root.BackColor = Color.FromArgb(14, 17, 22);
            _root.ColumnCount = 1;
            _root.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _root.Controls.Add(_grpProfile, 0, 0);
            _root.Controls.Add(_grpPreset, 0, 1);
            _root.Controls.Add(_grpInspector, 0, 2);
            _root.Controls.Add(_grpBackups, 0, 3);
            _root.Controls.Add(_pnlApplySection, 0, 4);
            _root.Controls.Add(_txtLog, 0, 5);
            _root.Controls.Add(_pnlFooter, 0, 6);
            _root.Dock = DockStyle.Fill;
            _root.Location = new Point(12, 46);
            _root.Name = "_root";
            _root.Padding = new Padding(4);
            _root.RowCount = 7;
            _root.RowStyles.Add(new RowStyle(SizeType.Absolute, 100F));
            _root.RowStyles.Add(new RowStyle(SizeType.Absolute, 134F));
            _root.RowStyles.Add(new RowStyle(SizeType.Percent, 68F));
            _root.RowStyles.Add(new RowStyle(SizeType.Absolute, 96F));
            _root.RowStyles.Add(new RowStyle(SizeType.Absolute, 64F));
            _root.RowStyles.Add(new RowStyle(SizeType.Percent, 32F));
            _root.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            _root.Size = new Size(916, 752);
            _root.TabIndex = 2;

            _grpProfile.BackColor = Color.Transparent;
            _grpProfile.Controls.Add(_pnlProfileInner);
            _grpProfile.Dock = DockStyle.Fill;
            _grpProfile.Font = new Font("Segoe UI", 10F);
            _grpProfile.Location = new Point(7, 7);
            _grpProfile.Name = "_grpProfile";
            _grpProfile.Padding = new Padding(12, 48, 12, 10);
            _grpProfile.Size = new Size(902, 94);
            _grpProfile.SubTitle = "Select your PROFSAVEbf6mp_profile configuration file path";
            _grpProfile.TabIndex = 0;
            _grpProfile.Title = "1. BF6 Config Path";

            _pnlProfileInner.BackColor = Color.FromArgb(20, 24, 31);
            _pnlProfileInner.Controls.Add(_cmbProfilePath);
            _pnlProfileInner.Controls.Add(_btnBrowse);
            _pnlProfileInner.Dock = DockStyle.Fill;
            _pnlProfileInner.Location = new Point(12, 48);
            _pnlProfileInner.Name = "_pnlProfileInner";
            _pnlProfileInner.Padding = new Padding(0, 1, 0, 3);
            _pnlProfileInner.Size = new Size(878, 36);
            _pnlProfileInner.TabIndex = 0;

            _cmbProfilePath.BackColor = Color.FromArgb(25, 30, 38);
            _cmbProfilePath.Dock = DockStyle.Fill;
            _cmbProfilePath.DrawMode = DrawMode.OwnerDrawFixed;
            _cmbProfilePath.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbProfilePath.Font = new Font("Segoe UI", 9.75F);
            _cmbProfilePath.ForeColor = Color.FromArgb(240, 244, 248);
            _cmbProfilePath.ItemHeight = 24;
            _cmbProfilePath.Location = new Point(0, 1);
            _cmbProfilePath.Name = "_cmbProfilePath";
            _cmbProfilePath.Size = new Size(768, 30);
            _cmbProfilePath.TabIndex = 0;
            _cmbProfilePath.SelectedIndexChanged += CmbProfilePath_SelectedIndexChanged;

            _btnBrowse.AccentColor = Color.FromArgb(0, 180, 240);
            _btnBrowse.BackColor = Color.Transparent;
            _btnBrowse.CenterText = true;
            _btnBrowse.CornerRadius = 6;
            _btnBrowse.Dock = DockStyle.Right;
            _btnBrowse.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _btnBrowse.ForeColor = Color.FromArgb(240, 244, 248);
            _btnBrowse.Icon = null;
            _btnBrowse.IsPrimaryAction = false;
            _btnBrowse.Location = new Point(768, 1);
            _btnBrowse.Name = "_btnBrowse";
            _btnBrowse.ShowAccentBar = true;
            _btnBrowse.ShowIconBox = true;
            _btnBrowse.Size = new Size(110, 32);
            _btnBrowse.TabIndex = 1;
            _btnBrowse.Text = "Browse...";
            _btnBrowse.Click += BtnBrowse_Click;

            _grpPreset.BackColor = Color.Transparent;
            _grpPreset.Controls.Add(_pnlPresetContent);
            _grpPreset.Dock = DockStyle.Fill;
            _grpPreset.Font = new Font("Segoe UI", 10F);
            _grpPreset.Location = new Point(7, 107);
            _grpPreset.Name = "_grpPreset";
            _grpPreset.Padding = new Padding(12, 48, 12, 10);
            _grpPreset.Size = new Size(902, 128);
            _grpPreset.SubTitle = "Mix & match button presets, stick layouts, pitch inversion, and sensitivity/deadzone overrides";
            _grpPreset.TabIndex = 1;
            _grpPreset.Title = "2. Flight Control Scheme & Stick Tuning";

            _pnlPresetContent.BackColor = Color.FromArgb(20, 24, 31);
            _pnlPresetContent.Controls.Add(_lblPresetTag);
            _pnlPresetContent.Controls.Add(_cmbScheme);
            _pnlPresetContent.Controls.Add(_lblStickTag);
            _pnlPresetContent.Controls.Add(_cmbSticks);
            _pnlPresetContent.Controls.Add(_chkInvertPitch);
            _pnlPresetContent.Controls.Add(_btnImportPreset);
            _pnlPresetContent.Controls.Add(_btnExportPreset);
            _pnlPresetContent.Controls.Add(_btnDeletePreset);
            _pnlPresetContent.Controls.Add(_chkOverrideTuning);
            _pnlPresetContent.Controls.Add(_lblHeliSens);
            _pnlPresetContent.Controls.Add(_sldHeliSens);
            _pnlPresetContent.Controls.Add(_numHeliSens);
            _pnlPresetContent.Controls.Add(_lblJetSens);
            _pnlPresetContent.Controls.Add(_sldJetSens);
            _pnlPresetContent.Controls.Add(_numJetSens);
            _pnlPresetContent.Controls.Add(_lblDeadzone);
            _pnlPresetContent.Controls.Add(_sldDeadzone);
            _pnlPresetContent.Controls.Add(_numDeadzone);
            _pnlPresetContent.Dock = DockStyle.Fill;
            _pnlPresetContent.Location = new Point(12, 48);
            _pnlPresetContent.Name = "_pnlPresetContent";
            _pnlPresetContent.Size = new Size(878, 70);
            _pnlPresetContent.TabIndex = 0;

            _lblPresetTag.AutoSize = true;
            _lblPresetTag.Font = new Font("Segoe UI", 8.75F, FontStyle.Bold);
            _lblPresetTag.ForeColor = Color.FromArgb(148, 160, 176);
            _lblPresetTag.Location = new Point(0, 7);
            _lblPresetTag.Name = "_lblPresetTag";
            _lblPresetTag.Size = new Size(54, 15);
            _lblPresetTag.TabIndex = 0;
            _lblPresetTag.Text = "Buttons:";

            _cmbScheme.BackColor = Color.FromArgb(25, 30, 38);
            _cmbScheme.DrawMode = DrawMode.OwnerDrawFixed;
            _cmbScheme.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbScheme.Font = new Font("Segoe UI", 9.5F);
            _cmbScheme.ForeColor = Color.FromArgb(240, 244, 248);
            _cmbScheme.ItemHeight = 22;
            _cmbScheme.Location = new Point(56, 1);
            _cmbScheme.Name = "_cmbScheme";
            _cmbScheme.Size = new Size(223, 28);
            _cmbScheme.TabIndex = 1;
            _cmbScheme.SelectedIndexChanged += CmbScheme_SelectedIndexChanged;

            _lblStickTag.AutoSize = true;
            _lblStickTag.Font = new Font("Segoe UI", 8.75F, FontStyle.Bold);
            _lblStickTag.ForeColor = Color.FromArgb(148, 160, 176);
            _lblStickTag.Location = new Point(285, 7);
            _lblStickTag.Name = "_lblStickTag";
            _lblStickTag.Size = new Size(43, 15);
            _lblStickTag.TabIndex = 2;
            _lblStickTag.Text = "Sticks:";

            _cmbSticks.BackColor = Color.FromArgb(25, 30, 38);
            _cmbSticks.DrawMode = DrawMode.OwnerDrawFixed;
            _cmbSticks.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbSticks.Font = new Font("Segoe UI", 9.5F);
            _cmbSticks.ForeColor = Color.FromArgb(240, 244, 248);
            _cmbSticks.ItemHeight = 22;
            _cmbSticks.Location = new Point(331, 1);
            _cmbSticks.Name = "_cmbSticks";
            _cmbSticks.Size = new Size(145, 28);
            _cmbSticks.TabIndex = 3;
            _cmbSticks.SelectedIndexChanged += CmbSticks_SelectedIndexChanged;

            _chkInvertPitch.BackColor = Color.FromArgb(20, 24, 31);
            _chkInvertPitch.Checked = true;
            _chkInvertPitch.Font = new Font("Segoe UI", 9.25F);
            _chkInvertPitch.Location = new Point(484, 3);
            _chkInvertPitch.Name = "_chkInvertPitch";
            _chkInvertPitch.Size = new Size(100, 24);
            _chkInvertPitch.TabIndex = 4;
            _chkInvertPitch.Text = "Invert Pitch";
            _chkInvertPitch.CheckedChanged += ChkInvertPitch_CheckedChanged;

            _btnImportPreset.AccentColor = Color.FromArgb(0, 180, 240);
            _btnImportPreset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnImportPreset.BackColor = Color.Transparent;
            _btnImportPreset.CenterText = true;
            _btnImportPreset.CornerRadius = 6;
            _btnImportPreset.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            _btnImportPreset.ForeColor = Color.FromArgb(240, 244, 248);
            _btnImportPreset.Icon = null;
            _btnImportPreset.IsPrimaryAction = false;
            _btnImportPreset.Location = new Point(594, 1);
            _btnImportPreset.Name = "_btnImportPreset";
            _btnImportPreset.ShowAccentBar = true;
            _btnImportPreset.ShowIconBox = true;
            _btnImportPreset.Size = new Size(102, 28);
            _btnImportPreset.TabIndex = 5;
            _btnImportPreset.Text = "Import Preset";
            _btnImportPreset.Click += BtnImportPreset_Click;

            _btnExportPreset.AccentColor = Color.FromArgb(0, 180, 240);
            _btnExportPreset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnExportPreset.BackColor = Color.Transparent;
            _btnExportPreset.CenterText = true;
            _btnExportPreset.CornerRadius = 6;
            _btnExportPreset.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            _btnExportPreset.ForeColor = Color.FromArgb(240, 244, 248);
            _btnExportPreset.Icon = null;
            _btnExportPreset.IsPrimaryAction = false;
            _btnExportPreset.Location = new Point(702, 1);
            _btnExportPreset.Name = "_btnExportPreset";
            _btnExportPreset.ShowAccentBar = true;
            _btnExportPreset.ShowIconBox = true;
            _btnExportPreset.Size = new Size(102, 28);
            _btnExportPreset.TabIndex = 6;
            _btnExportPreset.Text = "Export Preset";
            _btnExportPreset.Click += BtnExportPreset_Click;

            _btnDeletePreset.AccentColor = Color.FromArgb(255, 102, 36);
            _btnDeletePreset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnDeletePreset.BackColor = Color.Transparent;
            _btnDeletePreset.CenterText = true;
            _btnDeletePreset.CornerRadius = 6;
            _btnDeletePreset.Enabled = false;
            _btnDeletePreset.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            _btnDeletePreset.ForeColor = Color.FromArgb(240, 244, 248);
            _btnDeletePreset.Icon = null;
            _btnDeletePreset.IsPrimaryAction = false;
            _btnDeletePreset.Location = new Point(810, 1);
            _btnDeletePreset.Name = "_btnDeletePreset";
            _btnDeletePreset.ShowAccentBar = true;
            _btnDeletePreset.ShowIconBox = true;
            _btnDeletePreset.Size = new Size(68, 28);
            _btnDeletePreset.TabIndex = 7;
            _btnDeletePreset.Text = "Delete";
            _btnDeletePreset.Click += BtnDeletePreset_Click;

            _chkOverrideTuning.BackColor = Color.FromArgb(20, 24, 31);
            _chkOverrideTuning.Checked = true;
            _chkOverrideTuning.Font = new Font("Segoe UI", 9F);
            _chkOverrideTuning.Location = new Point(0, 40);
            _chkOverrideTuning.Name = "_chkOverrideTuning";
            _chkOverrideTuning.Size = new Size(165, 24);
            _chkOverrideTuning.TabIndex = 8;
            _chkOverrideTuning.Text = "Tune Sens & Deadzone:";
            _chkOverrideTuning.CheckedChanged += ChkOverrideTuning_CheckedChanged;

            _lblHeliSens.AutoSize = true;
            _lblHeliSens.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            _lblHeliSens.ForeColor = Color.FromArgb(0, 180, 240);
            _lblHeliSens.Location = new Point(170, 44);
            _lblHeliSens.Name = "_lblHeliSens";
            _lblHeliSens.Size = new Size(32, 15);
            _lblHeliSens.TabIndex = 9;
            _lblHeliSens.Text = "Heli:";

            _sldHeliSens.AccentColor = Color.FromArgb(0, 180, 240);
            _sldHeliSens.BackColor = Color.FromArgb(20, 24, 31);
            _sldHeliSens.Location = new Point(206, 40);
            _sldHeliSens.Maximum = new decimal(new int[] { 300, 0, 0, 131072 });
            _sldHeliSens.Minimum = new decimal(new int[] { 10, 0, 0, 131072 });
            _sldHeliSens.Name = "_sldHeliSens";
            _sldHeliSens.Size = new Size(92, 23);
            _sldHeliSens.TabIndex = 10;
            _sldHeliSens.Value = new decimal(new int[] { 100, 0, 0, 131072 });
            _sldHeliSens.ValueChanged += SldHeliSens_ValueChanged;

            _numHeliSens.BackColor = Color.FromArgb(18, 22, 28);
            _numHeliSens.BorderStyle = BorderStyle.FixedSingle;
            _numHeliSens.DecimalPlaces = 2;
            _numHeliSens.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _numHeliSens.ForeColor = Color.FromArgb(240, 244, 248);
            _numHeliSens.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            _numHeliSens.Location = new Point(302, 40);
            _numHeliSens.Maximum = new decimal(new int[] { 300, 0, 0, 131072 });
            _numHeliSens.Minimum = new decimal(new int[] { 10, 0, 0, 131072 });
            _numHeliSens.Name = "_numHeliSens";
            _numHeliSens.Size = new Size(58, 23);
            _numHeliSens.TabIndex = 11;
            _numHeliSens.Value = new decimal(new int[] { 100, 0, 0, 131072 });
            _numHeliSens.ValueChanged += NumHeliSens_ValueChanged;

            _lblJetSens.AutoSize = true;
            _lblJetSens.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            _lblJetSens.ForeColor = Color.FromArgb(0, 180, 240);
            _lblJetSens.Location = new Point(372, 44);
            _lblJetSens.Name = "_lblJetSens";
            _lblJetSens.Size = new Size(27, 15);
            _lblJetSens.TabIndex = 12;
            _lblJetSens.Text = "Jet:";

            _sldJetSens.AccentColor = Color.FromArgb(0, 180, 240);
            _sldJetSens.BackColor = Color.FromArgb(20, 24, 31);
            _sldJetSens.Location = new Point(402, 40);
            _sldJetSens.Maximum = new decimal(new int[] { 300, 0, 0, 131072 });
            _sldJetSens.Minimum = new decimal(new int[] { 10, 0, 0, 131072 });
            _sldJetSens.Name = "_sldJetSens";
            _sldJetSens.Size = new Size(92, 23);
            _sldJetSens.TabIndex = 13;
            _sldJetSens.Value = new decimal(new int[] { 100, 0, 0, 131072 });
            _sldJetSens.ValueChanged += SldJetSens_ValueChanged;

            _numJetSens.BackColor = Color.FromArgb(18, 22, 28);
            _numJetSens.BorderStyle = BorderStyle.FixedSingle;
            _numJetSens.DecimalPlaces = 2;
            _numJetSens.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _numJetSens.ForeColor = Color.FromArgb(240, 244, 248);
            _numJetSens.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            _numJetSens.Location = new Point(498, 40);
            _numJetSens.Maximum = new decimal(new int[] { 300, 0, 0, 131072 });
            _numJetSens.Minimum = new decimal(new int[] { 10, 0, 0, 131072 });
            _numJetSens.Name = "_numJetSens";
            _numJetSens.Size = new Size(58, 23);
            _numJetSens.TabIndex = 14;
            _numJetSens.Value = new decimal(new int[] { 100, 0, 0, 131072 });
            _numJetSens.ValueChanged += NumJetSens_ValueChanged;

            _lblDeadzone.AutoSize = true;
            _lblDeadzone.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            _lblDeadzone.ForeColor = Color.FromArgb(255, 102, 36);
            _lblDeadzone.Location = new Point(568, 44);
            _lblDeadzone.Name = "_lblDeadzone";
            _lblDeadzone.Size = new Size(66, 15);
            _lblDeadzone.TabIndex = 15;
            _lblDeadzone.Text = "Deadzone:";

            _sldDeadzone.AccentColor = Color.FromArgb(255, 102, 36);
            _sldDeadzone.BackColor = Color.FromArgb(20, 24, 31);
            _sldDeadzone.Location = new Point(636, 40);
            _sldDeadzone.Maximum = new decimal(new int[] { 50, 0, 0, 131072 });
            _sldDeadzone.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            _sldDeadzone.Name = "_sldDeadzone";
            _sldDeadzone.Size = new Size(92, 23);
            _sldDeadzone.TabIndex = 16;
            _sldDeadzone.Value = new decimal(new int[] { 6, 0, 0, 131072 });
            _sldDeadzone.ValueChanged += SldDeadzone_ValueChanged;

            _numDeadzone.BackColor = Color.FromArgb(18, 22, 28);
            _numDeadzone.BorderStyle = BorderStyle.FixedSingle;
            _numDeadzone.DecimalPlaces = 2;
            _numDeadzone.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _numDeadzone.ForeColor = Color.FromArgb(240, 244, 248);
            _numDeadzone.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            _numDeadzone.Location = new Point(732, 40);
            _numDeadzone.Maximum = new decimal(new int[] { 50, 0, 0, 131072 });
            _numDeadzone.Name = "_numDeadzone";
            _numDeadzone.Size = new Size(58, 23);
            _numDeadzone.TabIndex = 17;
            _numDeadzone.Value = new decimal(new int[] { 6, 0, 0, 131072 });
            _numDeadzone.ValueChanged += NumDeadzone_ValueChanged;

            _grpInspector.BackColor = Color.Transparent;
            _grpInspector.Controls.Add(_btnToggleVisual);
            _grpInspector.Controls.Add(_pnlInspectorBody);
            _grpInspector.Dock = DockStyle.Fill;
            _grpInspector.Font = new Font("Segoe UI", 10F);
            _grpInspector.Location = new Point(7, 241);
            _grpInspector.Name = "_grpInspector";
            _grpInspector.Padding = new Padding(12, 50, 12, 12);
            _grpInspector.Size = new Size(902, 212);
            _grpInspector.SubTitle = "Variables that will be updated or injected into PROFSAVEbf6mp_profile";
            _grpInspector.TabIndex = 2;
            _grpInspector.Title = "3. Keybind & Stick Axis Inspector";

            _btnToggleVisual.AccentColor = Color.FromArgb(255, 102, 36);
            _btnToggleVisual.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnToggleVisual.BackColor = Color.Transparent;
            _btnToggleVisual.CenterText = true;
            _btnToggleVisual.CornerRadius = 6;
            _btnToggleVisual.Font = new Font("Segoe UI", 8.75F, FontStyle.Bold);
            _btnToggleVisual.ForeColor = Color.FromArgb(240, 244, 248);
            _btnToggleVisual.Icon = null;
            _btnToggleVisual.IsPrimaryAction = false;
            _btnToggleVisual.Location = new Point(704, 11);
            _btnToggleVisual.Name = "_btnToggleVisual";
            _btnToggleVisual.ShowAccentBar = true;
            _btnToggleVisual.ShowIconBox = true;
            _btnToggleVisual.Size = new Size(186, 28);
            _btnToggleVisual.TabIndex = 0;
            _btnToggleVisual.Text = "Hide Visual Map (Table)";
            _btnToggleVisual.Click += BtnToggleVisual_Click;

            _pnlInspectorBody.BackColor = Color.FromArgb(20, 24, 31);
            _pnlInspectorBody.Controls.Add(_padVisualizer);
            _pnlInspectorBody.Controls.Add(_lvBindings);
            _pnlInspectorBody.Dock = DockStyle.Fill;
            _pnlInspectorBody.Location = new Point(12, 50);
            _pnlInspectorBody.Name = "_pnlInspectorBody";
            _pnlInspectorBody.Size = new Size(878, 150);
            _pnlInspectorBody.TabIndex = 1;

            _padVisualizer.ActiveVehicle = FDControllerVisualizer.VehicleMode.Helicopter;
            _padVisualizer.BackColor = Color.Transparent;
            _padVisualizer.ControllerStyle = FDControllerVisualizer.PadStyle.Xbox;
            _padVisualizer.Dock = DockStyle.Fill;
            _padVisualizer.Location = new Point(0, 0);
            _padVisualizer.Name = "_padVisualizer";
            _padVisualizer.Size = new Size(878, 150);
            _padVisualizer.TabIndex = 1;

            _lvBindings.BackColor = Color.FromArgb(18, 22, 28);
            _lvBindings.BorderStyle = BorderStyle.None;
            _lvBindings.Columns.AddRange(new ColumnHeader[] { _colKey, _colVal, _colCat });
            _lvBindings.Dock = DockStyle.Fill;
            _lvBindings.ForeColor = Color.FromArgb(240, 244, 248);
            _lvBindings.FullRowSelect = true;
            _lvBindings.GridLines = true;
            _lvBindings.Location = new Point(0, 0);
            _lvBindings.Name = "_lvBindings";
            _lvBindings.Size = new Size(878, 150);
            _lvBindings.TabIndex = 0;
            _lvBindings.UseCompatibleStateImageBehavior = false;
            _lvBindings.View = View.Details;
            _lvBindings.Visible = false;

            _colKey.Text = "Key";
            _colKey.Width = 460;
            _colVal.Text = "Target Value";
            _colVal.Width = 130;
            _colCat.Text = "Category";
            _colCat.Width = 180;

            _grpBackups.BackColor = Color.Transparent;
            _grpBackups.Controls.Add(_pnlBackupActions);
            _grpBackups.Dock = DockStyle.Fill;
            _grpBackups.Font = new Font("Segoe UI", 10F);
            _grpBackups.Location = new Point(7, 459);
            _grpBackups.Name = "_grpBackups";
            _grpBackups.Padding = new Padding(12, 48, 12, 10);
            _grpBackups.Size = new Size(902, 90);
            _grpBackups.SubTitle = "Roll back to a previous snapshot, open the settings folder, or lock the file Read-Only";
            _grpBackups.TabIndex = 3;
            _grpBackups.Title = "4. Profile Backups & File Management";

            _pnlBackupActions.BackColor = Color.FromArgb(20, 24, 31);
            _pnlBackupActions.Controls.Add(_btnRestoreLatest);
            _pnlBackupActions.Controls.Add(_btnSelectBackup);
            _pnlBackupActions.Controls.Add(_btnOpenFolder);
            _pnlBackupActions.Controls.Add(_chkReadOnly);
            _pnlBackupActions.Controls.Add(_chkCheckUpdates);
            _pnlBackupActions.Dock = DockStyle.Fill;
            _pnlBackupActions.Location = new Point(12, 48);
            _pnlBackupActions.Name = "_pnlBackupActions";
            _pnlBackupActions.Size = new Size(878, 32);
            _pnlBackupActions.TabIndex = 0;
            _pnlBackupActions.WrapContents = false;

            _btnRestoreLatest.AccentColor = Color.FromArgb(255, 102, 36);
            _btnRestoreLatest.BackColor = Color.Transparent;
            _btnRestoreLatest.CenterText = true;
            _btnRestoreLatest.CornerRadius = 6;
            _btnRestoreLatest.Font = new Font("Segoe UI", 9.25F, FontStyle.Bold);
            _btnRestoreLatest.ForeColor = Color.FromArgb(240, 244, 248);
            _btnRestoreLatest.Icon = null;
            _btnRestoreLatest.IsPrimaryAction = false;
            _btnRestoreLatest.Location = new Point(0, 0);
            _btnRestoreLatest.Margin = new Padding(0, 0, 10, 0);
            _btnRestoreLatest.Name = "_btnRestoreLatest";
            _btnRestoreLatest.ShowAccentBar = true;
            _btnRestoreLatest.ShowIconBox = true;
            _btnRestoreLatest.Size = new Size(170, 32);
            _btnRestoreLatest.TabIndex = 0;
            _btnRestoreLatest.Text = "Restore Latest";
            _btnRestoreLatest.Click += BtnRestoreLatest_Click;

            _btnSelectBackup.AccentColor = Color.FromArgb(0, 180, 240);
            _btnSelectBackup.BackColor = Color.Transparent;
            _btnSelectBackup.CenterText = true;
            _btnSelectBackup.CornerRadius = 6;
            _btnSelectBackup.Font = new Font("Segoe UI", 9.25F, FontStyle.Bold);
            _btnSelectBackup.ForeColor = Color.FromArgb(240, 244, 248);
            _btnSelectBackup.Icon = null;
            _btnSelectBackup.IsPrimaryAction = false;
            _btnSelectBackup.Location = new Point(180, 0);
            _btnSelectBackup.Margin = new Padding(0, 0, 10, 0);
            _btnSelectBackup.Name = "_btnSelectBackup";
            _btnSelectBackup.ShowAccentBar = true;
            _btnSelectBackup.ShowIconBox = true;
            _btnSelectBackup.Size = new Size(175, 32);
            _btnSelectBackup.TabIndex = 1;
            _btnSelectBackup.Text = "Select Backup ▾";
            _btnSelectBackup.Click += BtnSelectBackup_Click;

            _btnOpenFolder.AccentColor = Color.FromArgb(0, 180, 240);
            _btnOpenFolder.BackColor = Color.Transparent;
            _btnOpenFolder.CenterText = true;
            _btnOpenFolder.CornerRadius = 6;
            _btnOpenFolder.Font = new Font("Segoe UI", 9.25F, FontStyle.Bold);
            _btnOpenFolder.ForeColor = Color.FromArgb(240, 244, 248);
            _btnOpenFolder.Icon = null;
            _btnOpenFolder.IsPrimaryAction = false;
            _btnOpenFolder.Location = new Point(365, 0);
            _btnOpenFolder.Margin = new Padding(0, 0, 16, 0);
            _btnOpenFolder.Name = "_btnOpenFolder";
            _btnOpenFolder.ShowAccentBar = false;
            _btnOpenFolder.ShowIconBox = true;
            _btnOpenFolder.Size = new Size(150, 32);
            _btnOpenFolder.TabIndex = 2;
            _btnOpenFolder.Text = "View Files ↗";
            _btnOpenFolder.Click += BtnOpenFolder_Click;

            _chkReadOnly.BackColor = Color.FromArgb(20, 24, 31);
            _chkReadOnly.Checked = false;
            _chkReadOnly.Font = new Font("Segoe UI", 9.75F);
            _chkReadOnly.Location = new Point(531, 4);
            _chkReadOnly.Margin = new Padding(0, 4, 0, 0);
            _chkReadOnly.Name = "_chkReadOnly";
            _chkReadOnly.Size = new Size(160, 26);
            _chkReadOnly.TabIndex = 3;
            _chkReadOnly.Text = "Lock Read-Only";

            _chkCheckUpdates.BackColor = Color.FromArgb(20, 24, 31);
            _chkCheckUpdates.Checked = true;
            _chkCheckUpdates.Font = new Font("Segoe UI", 9.5F);
            _chkCheckUpdates.Location = new Point(699, 4);
            _chkCheckUpdates.Margin = new Padding(8, 4, 0, 0);
            _chkCheckUpdates.Name = "_chkCheckUpdates";
            _chkCheckUpdates.Size = new Size(172, 26);
            _chkCheckUpdates.TabIndex = 4;
            _chkCheckUpdates.Text = "Check Updates on Start";
            _chkCheckUpdates.CheckedChanged += ChkCheckUpdates_CheckedChanged;

            _pnlApplySection.BackColor = Color.Transparent;
            _pnlApplySection.Controls.Add(_btnApply);
            _pnlApplySection.Dock = DockStyle.Fill;
            _pnlApplySection.Location = new Point(7, 555);
            _pnlApplySection.Name = "_pnlApplySection";
            _pnlApplySection.Padding = new Padding(0, 4, 0, 4);
            _pnlApplySection.Size = new Size(902, 58);
            _pnlApplySection.TabIndex = 4;

            _btnApply.AccentColor = Color.FromArgb(0, 180, 240);
            _btnApply.BackColor = Color.Transparent;
            _btnApply.CornerRadius = 8;
            _btnApply.Dock = DockStyle.Fill;
            _btnApply.Font = new Font("Segoe UI", 11.5F, FontStyle.Bold);
            _btnApply.ForeColor = Color.FromArgb(240, 244, 248);
            _btnApply.Icon = null;
            _btnApply.Location = new Point(0, 4);
            _btnApply.Name = "_btnApply";
            _btnApply.Size = new Size(902, 50);
            _btnApply.SubText = "WRITE TO PROFSAVEbf6mp_profile";
            _btnApply.TabIndex = 0;
            _btnApply.Text = "APPLY FLIGHT DECK PROFILE";
            _btnApply.Click += BtnApply_Click;

            _txtLog.BackColor = Color.Transparent;
            _txtLog.Dock = DockStyle.Fill;
            _txtLog.Font = new Font("Consolas", 9F);
            _txtLog.Location = new Point(7, 619);
            _txtLog.MaxLength = 32767;
            _txtLog.Multiline = true;
            _txtLog.Name = "_txtLog";
            _txtLog.ReadOnly = true;
            _txtLog.Size = new Size(902, 97);
            _txtLog.TabIndex = 5;
            _txtLog.TextAlign = HorizontalAlignment.Left;
            _txtLog.UseSystemPasswordChar = false;

            _pnlFooter.BackColor = Color.Transparent;
            _pnlFooter.Controls.Add(_lblStudioBrand);
            _pnlFooter.Controls.Add(_pnlFooterLinks);
            _pnlFooter.Dock = DockStyle.Fill;
            _pnlFooter.Location = new Point(7, 722);
            _pnlFooter.Name = "_pnlFooter";
            _pnlFooter.Padding = new Padding(2, 0, 2, 0);
            _pnlFooter.Size = new Size(902, 23);
            _pnlFooter.TabIndex = 6;

            _lblStudioBrand.BackColor = Color.Transparent;
            _lblStudioBrand.Dock = DockStyle.Left;
            _lblStudioBrand.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            _lblStudioBrand.Location = new Point(2, 0);
            _lblStudioBrand.Name = "_lblStudioBrand";
            _lblStudioBrand.Size = new Size(185, 23);
            _lblStudioBrand.TabIndex = 0;
            _lblStudioBrand.Value1 = "EXAMPLE";
            _lblStudioBrand.Value2 = " WORKS";

            _pnlFooterLinks.BackColor = Color.Transparent;
            _pnlFooterLinks.Controls.Add(_lnkDonate);
            _pnlFooterLinks.Controls.Add(_lnkWebsite);
            _pnlFooterLinks.Dock = DockStyle.Right;
            _pnlFooterLinks.FlowDirection = FlowDirection.RightToLeft;
            _pnlFooterLinks.Location = new Point(500, 0);
            _pnlFooterLinks.Name = "_pnlFooterLinks";
            _pnlFooterLinks.Size = new Size(400, 23);
            _pnlFooterLinks.TabIndex = 1;
            _pnlFooterLinks.WrapContents = false;

            _lnkDonate.ActiveLinkColor = Color.White;
            _lnkDonate.AutoSize = true;
            _lnkDonate.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _lnkDonate.LinkBehavior = LinkBehavior.HoverUnderline;
            _lnkDonate.LinkColor = Color.FromArgb(255, 102, 36);
            _lnkDonate.Location = new Point(283, 3);
            _lnkDonate.Margin = new Padding(0, 3, 2, 0);
            _lnkDonate.Name = "_lnkDonate";
            _lnkDonate.Size = new Size(115, 15);
            _lnkDonate.TabIndex = 1;
            _lnkDonate.TabStop = true;
            _lnkDonate.Text = "Buy Me a Coffee ☕";
            _lnkDonate.VisitedLinkColor = Color.FromArgb(255, 102, 36);
            _lnkDonate.LinkClicked += LnkDonate_LinkClicked;

            _lnkWebsite.ActiveLinkColor = Color.White;
            _lnkWebsite.AutoSize = true;
            _lnkWebsite.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _lnkWebsite.LinkBehavior = LinkBehavior.HoverUnderline;
            _lnkWebsite.LinkColor = Color.FromArgb(0, 180, 240);
            _lnkWebsite.Location = new Point(142, 3);
            _lnkWebsite.Margin = new Padding(0, 3, 18, 0);
            _lnkWebsite.Name = "_lnkWebsite";
            _lnkWebsite.Size = new Size(123, 15);
            _lnkWebsite.TabIndex = 0;
            _lnkWebsite.TabStop = true;
            _lnkWebsite.Text = "studio.example ↗";
            _lnkWebsite.VisitedLinkColor = Color.FromArgb(0, 180, 240);
            _lnkWebsite.LinkClicked += LnkWebsite_LinkClicked;

            _cmsBackups.Name = "_cmsBackups";
            _cmsBackups.Size = new Size(61, 4);

            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(14, 17, 22);
            ClientSize = new Size(940, 810);
            Controls.Add(_themeShell);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (System.Drawing.Icon?)resources.GetObject("$this.Icon");
            MinimumSize = new Size(920, 740);
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FLIGHT DECK | BF6 FLIGHT CONFIGURATOR";
            Load += MainForm_Load;
            _themeShell.ResumeLayout(false);
            _root.ResumeLayout(false);
            _grpProfile.ResumeLayout(false);
            _pnlProfileInner.ResumeLayout(false);
            _grpPreset.ResumeLayout(false);
            _pnlPresetContent.ResumeLayout(false);
            _pnlPresetContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_numHeliSens).EndInit();
            ((System.ComponentModel.ISupportInitialize)_numJetSens).EndInit();
            ((System.ComponentModel.ISupportInitialize)_numDeadzone).EndInit();
            _grpInspector.ResumeLayout(false);
            _pnlInspectorBody.ResumeLayout(false);
            _grpBackups.ResumeLayout(false);
            _pnlBackupActions.ResumeLayout(false);
            _pnlApplySection.ResumeLayout(false);
            _pnlFooter.ResumeLayout(false);
            _pnlFooterLinks.ResumeLayout(false);
            _pnlFooterLinks.PerformLayout();
            ResumeLayout(false);
        }
    }
}
