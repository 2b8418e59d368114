/*
 * Draws an interactive gamepad diagram that shows which helicopter or jet actions sit on each
 * button and stick, and turns clicks into remap requests for the host form. LoadScheme parses raw
 * binding variables into per-vehicle label and action-list dictionaries. OnPaint reads the active
 * vehicle's labels, draws the pad and callout boxes, and rebuilds the hit zones and tab rectangles
 * on every paint. Mouse handlers test the pointer against those zones from the last paint, so
 * hover and click only work after a paint has run. Clicking a callout opens a context menu whose
 * items raise RemapRequested or StickLayoutSelected. The control never changes its own bindings: a
 * new LoadScheme call is what shows a result.
 */
using FlightDeck_BF6_Flight_Configurator.CORE;
using static FlightDeck_BF6_Flight_Configurator.CORE.FlightPresets;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace FlightDeck_BF6_Flight_Configurator.GUI
{
    public class FDControllerVisualizer : Control
    {
        /// <summary>
        /// PadStyle only changes labels and glyphs and swaps the left stick and D-pad positions;
        /// VehicleMode selects which pair of dictionaries is read and which domain string goes into
        /// events.
        /// </summary>
        public enum PadStyle { Xbox, PlayStation }
        public enum VehicleMode { Helicopter, Jet }

        private PadStyle _style = PadStyle.Xbox;
        private VehicleMode _vehicle = VehicleMode.Helicopter;
        /// <summary>
        /// Tab rectangles are assigned in DrawTopToggles during each paint and stay empty until the
        /// first paint, so clicks on the tab strip do nothing before then.
        /// </summary>
        private Rectangle _rectHeliTab;
        private Rectangle _rectJetTab;
        private Rectangle _rectResetTab;
        private Rectangle _rectXboxTab;
        private Rectangle _rectPsTab;
        /// <summary>
        /// Slot key under the pointer, or null; set by OnMouseMove and read while painting to
        /// highlight both the callout box and the matching part of the pad drawing.
        /// </summary>
        private string? _hoveredSlotKey;
        private bool _hoverResetTab;

        /// <summary>
        /// One context menu reused for every slot; its items are rebuilt each time it opens, and it
        /// is disposed with the control.
        /// </summary>
        private readonly ContextMenuStrip _cmsRemap;

        // The remap menu is rebuilt on every click, so its item fonts are made once and shared.
        private static readonly Font MenuBoldFont = new("Segoe UI", 9F, FontStyle.Bold);
        private static readonly Font MenuItalicFont = new("Segoe UI", 8.25F, FontStyle.Italic);
        private static readonly Font MenuRegularFont = new("Segoe UI", 9F);

        /// <summary>
        /// Raised for every remap menu choice and for the Reset tab. Arguments are positional:
        /// vehicle domain, slot key, action key, a flag set only by the stack submenu, a second
        /// slot set only by the swap submenu, a flag set only by the copy item, and a flag set only
        /// by the reset entries.
        /// </summary>
        public event EventHandler<ControllerRemapEventArgs>? RemapRequested;
        /// <summary>
        /// Raised only from the analog-stick menu with the chosen layout; stick layouts never go
        /// through RemapRequested.
        /// </summary>
        public event EventHandler<StickLayoutType>? StickLayoutSelected;

        [Category("Appearance Cyanogen"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public PadStyle ControllerStyle
        {
            get => _style;
            // Every assignment repaints, even when the value is unchanged; a style change relabels
            // badges and moves the left stick and D-pad.
            set { _style = value; Invalidate(); }
        }

        [Category("Appearance Cyanogen"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public VehicleMode ActiveVehicle
        {
            get => _vehicle;
            set { _vehicle = value; Invalidate(); }
        }

        /// <summary>
        /// Per-vehicle display labels keyed by slot, e.g. "RT" holding "Fire Weapon/Zoom Optics"
        /// when two actions share it; keys compare case-insensitively.
        /// </summary>
        private readonly Dictionary<string, string> _heliBinds = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _jetBinds = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Per-vehicle raw action keys per slot, used to tick menu items and to find which slot
        /// already owns an action.
        /// </summary>
        private readonly Dictionary<string, List<string>> _heliSlotActions = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<string>> _jetSlotActions = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Rebuilt on every paint in drawing order; mouse handlers take the first zone whose box or
        /// pad hotspot contains the point.
        /// </summary>
        private readonly List<SlotHitZone> _hitZones = new();

        /// <summary>
        /// Entries offered in the remap menu, in menu order. HeliOnly hides an entry for the jet
        /// and JetOnly hides it for the helicopter, so each vehicle sees 12 of these 13. Axis
        /// actions such as Yaw or ThrottleAxis aren't listed and can't be picked here.
        /// </summary>
        private static readonly (string Key, string HeliName, string JetName, bool HeliOnly, bool JetOnly)[] AvailableActions =
        {
            ("Ascend", "Ascend (Up)", "Throttle Up", false, false),
            ("Descend", "Descend", "Airbrake", false, false),
            ("Afterburner", "Afterburner", "Afterburner", false, true),
            ("Fire", "Fire Weapon", "Fire Weapon", false, false),
            ("Countermeasures", "Flares / ECM", "Flares / ECM", false, false),
            ("Zoom", "Zoom Optics", "Zoom Optics", false, false),
            ("ChaseCam", "Chase Cam", "Chase Cam", false, false),
            ("Freelook", "Freelook", "Freelook", false, false),
            ("Ping", "Ping / Spot", "Ping / Spot", false, false),
            ("RepairGadget2", "Equipment / Repair", "Equipment 2", false, false),
            ("SwapWeapon", "Swap Wpn", "Swap Wpn", false, false),
            ("ReloadExit", "Reload / Exit", "Reload / Exit", false, false),
            ("SwitchSeat", "Switch Seat", "Switch Seat", true, false)
        };

        /// <summary>
        /// The 14 physical button slots that fill the swap submenu; stick axes are left out because
        /// they get the layout menu instead.
        /// </summary>
        private static readonly string[] AllButtonSlots =
            { "LT", "LB", "LS_CLICK", "DPAD_UP", "DPAD_DOWN", "DPAD_LEFT", "DPAD_RIGHT", "RT", "RB", "RS_CLICK", "BTN_NORTH", "BTN_WEST", "BTN_SOUTH", "BTN_EAST" };

        public FDControllerVisualizer()
        {
            // SupportsTransparentBackColor is required for the transparent BackColor set next;
            // double buffering keeps the full redraw on each hover change from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            // Default size fits the layout in OnPaint, where a width of 858 gives callout boxes
            // 319 px wide.
            Size = new Size(858, 195);
            Cursor = Cursors.Default;

            // The strip's own font is separate from the shared static item fonts, which are never
            // disposed per instance.
            _cmsRemap = new ContextMenuStrip { Renderer = new ToolStripProfessionalRenderer(new ColorTable()), ForeColor = FDPalette.TextPrimary, Font = new Font("Segoe UI", 9F) };
            _cmsRemap.ShowImageMargin = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _cmsRemap.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces all previously loaded bindings. Both vehicles' dictionaries are emptied first,
        /// so a slot missing from the new set shows "Unbound".
        /// </summary>
        public void LoadScheme(IReadOnlyDictionary<string, string> rawVariables)
        {
            _heliBinds.Clear();
            _jetBinds.Clear();
            _heliSlotActions.Clear();
            _jetSlotActions.Clear();

            // Helicopter first, then jet; each parse writes only its own pair of dictionaries.
            ParseDomainActions(rawVariables, "helicopter", _heliBinds, _heliSlotActions);
            ParseDomainActions(rawVariables, "jet", _jetBinds, _jetSlotActions);

            Invalidate();
        }

        /// <summary>
        /// For each engine action, builds the key of its first slot, such as
        /// "GstKeyBinding.jet.&lt;Concept&gt;.&lt;SlotIndex&gt;", and reads its ".axis" and
        /// ".button" values. An action is recorded only when both values exist and the pair maps to
        /// a known slot. Later actions on the same slot are appended to its label with "/" and
        /// added to its action list.
        /// </summary>
        private static void ParseDomainActions(IReadOnlyDictionary<string, string> vars, string domain, Dictionary<string, string> targetDisplay, Dictionary<string, List<string>> targetActions)
        {
            foreach (var (actionKey, slots) in EngineBindings.ActionSlots)
            {
                // These two skips match the menu filter below, where JetOnly entries are hidden
                // for the helicopter and HeliOnly entries for the jet. Afterburner is therefore
                // never parsed or offered for the helicopter, and SwitchSeat never for the jet.
                if (domain == "jet" && actionKey == "SwitchSeat") continue;
                if (domain == "helicopter" && actionKey == "Afterburner") continue;

                // Only the first slot of each action is read; any further slots listed for it
                // don't affect the display.
                var firstSlot = slots[0];
                string prefix = $"GstKeyBinding.{domain}.{firstSlot.Concept}.{firstSlot.SlotIndex}";

                // Both values must be present; if either is missing the action is skipped, and its
                // slot may stay unbound.
                if (vars.TryGetValue(prefix + ".axis", out var axVal) && vars.TryGetValue(prefix + ".button", out var btVal))
                {
                    // A value that fails to parse becomes 0 and is matched as 0 in the slot table.
                    int.TryParse(axVal, out int axis);
                    int.TryParse(btVal, out int btn);

                    string slotKey = MapFrostbiteToSlot(axis, btn);
                    if (!string.IsNullOrEmpty(slotKey))
                    {
                        if (!targetActions.TryGetValue(slotKey, out var list))
                        {
                            list = new List<string>();
                            targetActions[slotKey] = list;
                        }
                        // Keeps the same action key from appearing twice in one slot's list.
                        if (!list.Contains(actionKey))
                            list.Add(actionKey);

                        // The label check is a case-insensitive substring test, so a name already
                        // contained in the current label isn't appended again.
                        string formattedAct = FormatActionName(actionKey, domain);
                        if (!targetDisplay.TryGetValue(slotKey, out var currentLabel))
                            targetDisplay[slotKey] = formattedAct;
                        else if (!currentLabel.Contains(formattedAct, StringComparison.OrdinalIgnoreCase))
                            targetDisplay[slotKey] = $"{currentLabel}/{formattedAct}";
                    }
                }
            }
        }

        /// <summary>
        /// Translates an engine axis/button pair into this control's slot key. Pairs with button 60
        /// map to stick axes by axis number, and pairs with axis 56 map to buttons by button
        /// number. Anything else, including (56, 60), yields an empty string that the caller skips.
        /// Example: (56, 15) gives "RT" and (10, 60) gives "RS_Y".
        /// </summary>
        private static string MapFrostbiteToSlot(int axis, int button)
        {
            return (axis, button) switch
            {
                (56, 60) => string.Empty,
                (1, 60) => "LS_Y",
                (0, 60) => "LS_X",
                (3 or 10, 60) => "RS_Y",
                (2 or 9, 60) => "RS_X",
                (56, 0) => "DPAD_UP",
                (56, 1) => "DPAD_DOWN",
                (56, 2) => "DPAD_LEFT",
                (56, 3) => "DPAD_RIGHT",
                (56, 4) => "BTN_NORTH",
                (56, 5) => "BTN_SOUTH",
                (56, 6) => "BTN_WEST",
                (56, 7) => "BTN_EAST",
                (56, 10) => "LS_CLICK",
                (56, 11) => "RS_CLICK",
                (56, 14) => "LT",
                (56, 15) => "RT",
                (56, 16) => "LB",
                (56, 17) => "RB",
                _ => string.Empty
            };
        }

        /// <summary>
        /// Label used in the callout boxes; only Ascend and Descend depend on the domain, and
        /// unknown keys come back as the key itself. These strings are separate from the menu names
        /// in AvailableActions: RepairGadget2 shows "Equip / Repair" here and "Equipment / Repair"
        /// in the helicopter menu.
        /// </summary>
        public static string FormatActionName(string actionKey, string domain) => actionKey switch
        {
            "Ascend" => domain == "jet" ? "Throttle Up" : "Ascend (Up)",
            "Descend" => domain == "jet" ? "Airbrake" : "Descend",
            "ThrottleAxis" => "Throttle U/D",
            "Afterburner" => "Afterburner",
            "Fire" => "Fire Weapon",
            "Countermeasures" => "Flares / ECM",
            "RepairGadget2" => "Equip / Repair",
            "Zoom" => "Zoom Optics",
            "ChaseCam" => "Chase Cam",
            "Freelook" => "Freelook",
            "Ping" => "Ping / Spot",
            "SwapWeapon" => "Swap Wpn",
            "ReloadExit" => "Reload / Exit",
            "SwitchSeat" => "Switch Seat",
            "Yaw" => "Yaw",
            "Pitch" => "Pitch",
            "Roll" => "Roll",
            _ => actionKey
        };

        /// <summary>
        /// Long slot names used in the menu header; they follow the current pad style, and unknown
        /// keys are returned unchanged.
        /// </summary>
        public string GetFriendlySlotName(string slotKey)
        {
            bool isPs = _style == PadStyle.PlayStation;
            return slotKey switch
            {
                "LT" => isPs ? "L2 Trigger" : "LT Trigger",
                "RT" => isPs ? "R2 Trigger" : "RT Trigger",
                "LB" => isPs ? "L1 Bumper" : "LB Bumper",
                "RB" => isPs ? "R1 Bumper" : "RB Bumper",
                "LS_CLICK" => isPs ? "L3 (Left Stick Click)" : "LS Click (Left Stick)",
                "RS_CLICK" => isPs ? "R3 (Right Stick Click)" : "RS Click (Right Stick)",
                "DPAD_UP" => "D-Pad Up",
                "DPAD_DOWN" => "D-Pad Down",
                "DPAD_LEFT" => "D-Pad Left",
                "DPAD_RIGHT" => "D-Pad Right",
                "BTN_NORTH" => isPs ? "△ Triangle" : "Y Button",
                "BTN_WEST" => isPs ? "□ Square" : "X Button",
                "BTN_SOUTH" => isPs ? "✕ Cross" : "A Button",
                "BTN_EAST" => isPs ? "○ Circle" : "B Button",
                "LS_AXES" => "Left Analog Stick",
                "RS_AXES" => "Right Analog Stick",
                _ => slotKey
            };
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Repaints only when something was highlighted, so leaving an idle control costs
            // nothing.
            if (_hoveredSlotKey != null || _hoverResetTab)
            {
                _hoveredSlotKey = null;
                _hoverResetTab = false;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Top tabs only affect the cursor here; the reset tab also has a hover highlight, so
            // it is tracked separately.
            bool hoverTopTab = _rectHeliTab.Contains(e.Location) || _rectJetTab.Contains(e.Location) || _rectXboxTab.Contains(e.Location) || _rectPsTab.Contains(e.Location);
            bool hoverReset = _rectResetTab.Contains(e.Location);

            string? newSlot = null;
            // Zones come from the most recent paint. LS_CLICK and RS_CLICK have an empty pad
            // hotspot, so they are reached only through their callout boxes, while clicks on the
            // stick caps go to the axis zones.
            foreach (var zone in _hitZones)
            {
                if (zone.BoxRect.Contains(e.Location) || zone.PadHotspot.Contains(e.Location))
                {
                    newSlot = zone.SlotKey;
                    break;
                }
            }

            // Repaints only when the hovered slot or the reset hover changes, not on every pixel
            // of movement.
            if (newSlot != _hoveredSlotKey || hoverReset != _hoverResetTab)
            {
                _hoveredSlotKey = newSlot;
                _hoverResetTab = hoverReset;
                Invalidate();
            }

            Cursor = hoverTopTab || hoverReset || newSlot != null ? Cursors.Hand : Cursors.Default;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Left and right clicks act the same; other buttons are ignored.
            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right) return;

            // Top profile toggles
            if (_rectHeliTab.Contains(e.Location)) { ActiveVehicle = VehicleMode.Helicopter; return; }
            if (_rectJetTab.Contains(e.Location)) { ActiveVehicle = VehicleMode.Jet; return; }
            if (_rectXboxTab.Contains(e.Location)) { ControllerStyle = PadStyle.Xbox; return; }
            if (_rectPsTab.Contains(e.Location)) { ControllerStyle = PadStyle.PlayStation; return; }

            // Explicit Reset Tab
            if (_rectResetTab.Contains(e.Location))
            {
                // Reset from the tab carries an empty slot key, unlike the menu's reset entry,
                // which passes the clicked slot; only the last flag is set.
                string dom = _vehicle == VehicleMode.Helicopter ? "helicopter" : "jet";
                RemapRequested?.Invoke(this, new ControllerRemapEventArgs(dom, string.Empty, "", false, null, false, true));
                return;
            }

            // Check actions row zone hotspots directly
            foreach (var zone in _hitZones)
            {
                if (zone.BoxRect.Contains(e.Location) || zone.PadHotspot.Contains(e.Location))
                {
                    // The menu opens just under the callout box, even when the click landed on the
                    // pad drawing.
                    ShowRemapMenuForSlot(zone.SlotKey, new Point(zone.BoxRect.Left, zone.BoxRect.Bottom + 2));
                    break;
                }
            }
        }

        /// <summary>
        /// Builds one of two menus: a stick-layout menu for LS_AXES and RS_AXES, or a button menu
        /// with replace, stack, swap, copy, unbind and reset entries. Each item's handler captures
        /// the vehicle and slot at build time, so switching vehicle while the menu is open doesn't
        /// change what it sends.
        /// </summary>
        private void ShowRemapMenuForSlot(string slotKey, Point menuLocation)
        {
            // The strip is reused for every slot, so the previous items are disposed and removed
            // before the new ones are built.
            foreach (var old in _cmsRemap.Items.Cast<ToolStripItem>().ToList()) old.Dispose();
            _cmsRemap.Items.Clear();
            // The vehicle is read once here, and the lowercase key becomes the domain in every
            // event raised from this menu.
            var vehicleKey = _vehicle == VehicleMode.Helicopter ? "helicopter" : "jet";
            var vehName = _vehicle == VehicleMode.Helicopter ? "Helicopter" : "Jet";
            var binds = _vehicle == VehicleMode.Helicopter ? _heliBinds : _jetBinds;
            var slotActions = _vehicle == VehicleMode.Helicopter ? _heliSlotActions : _jetSlotActions;

            if (slotKey == "LS_AXES" || slotKey == "RS_AXES")
            {
                // --- ANALOG STICK LAYOUTS ONLY ---
                var axisHeader = new ToolStripMenuItem($"Analog Stick Layout ({vehName} & Air)") { Enabled = false, Font = MenuBoldFont, ForeColor = FDPalette.AccentCyan };
                _cmsRemap.Items.Add(axisHeader);
                _cmsRemap.Items.Add(new ToolStripSeparator());

                // Both sticks show the same four layouts, and the choice is reported without
                // saying which stick was clicked.
                var layouts = new[]
                {
                    (StickLayoutType.Default, "Default (LS: Yaw  |  RS: Pitch & Roll)"),
                    (StickLayoutType.Legacy, "Legacy (LS: Roll  |  RS: Pitch & Yaw)"),
                    (StickLayoutType.Southpaw, "Southpaw (LS: Pitch & Roll  |  RS: Yaw)"),
                    (StickLayoutType.LegacySouthpaw, "Legacy Southpaw (LS: Pitch & Yaw  |  RS: Roll)")
                };
                foreach (var (sType, name) in layouts)
                {
                    var item = new ToolStripMenuItem(name) { ForeColor = FDPalette.TextPrimary };
                    item.Click += (_, _) => StickLayoutSelected?.Invoke(this, sType);
                    _cmsRemap.Items.Add(item);
                }
                _cmsRemap.Show(this, menuLocation);
                return;
            }

            // --- PHYSICAL BUTTONS ONLY ---
            var friendlyName = GetFriendlySlotName(slotKey);
            // "Unbound" when the slot has no label, as in the callout boxes.
            var currentBind = GetBind(binds, slotKey);
            slotActions.TryGetValue(slotKey, out var currentActions);
            currentActions ??= new List<string>();

            var header = new ToolStripMenuItem($"Remap {friendlyName}  —  {vehName}") { Enabled = false, Font = MenuBoldFont, ForeColor = FDPalette.AccentCyan };
            _cmsRemap.Items.Add(header);
            var currItem = new ToolStripMenuItem($"Current: {currentBind}") { Enabled = false, Font = MenuItalicFont, ForeColor = FDPalette.TextSecondary };
            _cmsRemap.Items.Add(currItem);
            _cmsRemap.Items.Add(new ToolStripSeparator());

            // Plain items replace the slot's binding with one action, with the fourth argument
            // false. The bracketed badge names another slot that already holds that action, e.g.
            // "Fire Weapon   [RT]" when opened from LB. Actions already on this slot are ticked
            // and drawn bold instead.
            foreach (var act in AvailableActions)
            {
                if (vehicleKey == "helicopter" && act.JetOnly) continue;
                if (vehicleKey == "jet" && act.HeliOnly) continue;

                string dispName = vehicleKey == "helicopter" ? act.HeliName : act.JetName;
                string ownerSlot = FindSlotForAction(slotActions, act.Key);
                string suffix = !string.IsNullOrEmpty(ownerSlot) && !ownerSlot.Equals(slotKey, StringComparison.OrdinalIgnoreCase) ? $"   [{GetShortBadge(ownerSlot)}]" : string.Empty;
                // Ticks follow the slot's action list, not its label, so an action is ticked even
                // when its callout name differs from the menu text.
                bool isChecked = currentActions.Contains(act.Key);

                var menuItem = new ToolStripMenuItem(dispName + suffix) { Checked = isChecked, ForeColor = isChecked ? FDPalette.AccentCyan : FDPalette.TextPrimary, Font = isChecked ? MenuBoldFont : MenuRegularFont };
                menuItem.Click += (_, _) => RemapRequested?.Invoke(this, new ControllerRemapEventArgs(vehicleKey, slotKey, act.Key, false, null, false, false));
                _cmsRemap.Items.Add(menuItem);
            }

            _cmsRemap.Items.Add(new ToolStripSeparator());
            var stackMenu = new ToolStripMenuItem("Stack / Combine Action on This Button") { ForeColor = FDPalette.TextPrimary };
            // Same action list with the fourth argument true; the menu text describes these as
            // combining with, rather than replacing, what is on the button.
            foreach (var act in AvailableActions)
            {
                if (vehicleKey == "helicopter" && act.JetOnly) continue;
                if (vehicleKey == "jet" && act.HeliOnly) continue;
                string dispName = vehicleKey == "helicopter" ? act.HeliName : act.JetName;
                bool isChecked = currentActions.Contains(act.Key);
                var altItem = new ToolStripMenuItem($"Toggle + {dispName}") { Checked = isChecked, ForeColor = FDPalette.TextPrimary };
                altItem.Click += (_, _) => RemapRequested?.Invoke(this, new ControllerRemapEventArgs(vehicleKey, slotKey, act.Key, true, null, false, false));
                stackMenu.DropDownItems.Add(altItem);
            }
            _cmsRemap.Items.Add(stackMenu);

            var swapMenu = new ToolStripMenuItem("Swap Button With...") { ForeColor = FDPalette.TextPrimary };
            // Lists the other 13 button slots with their current labels; the chosen slot goes in
            // the fifth argument and the action key is empty.
            foreach (var otherSlot in AllButtonSlots)
            {
                if (otherSlot.Equals(slotKey, StringComparison.OrdinalIgnoreCase)) continue;
                var otherBind = GetBind(binds, otherSlot);
                var swapItem = new ToolStripMenuItem($"{GetShortBadge(otherSlot)}  ({otherBind})") { ForeColor = FDPalette.TextPrimary };
                swapItem.Click += (_, _) => RemapRequested?.Invoke(this, new ControllerRemapEventArgs(vehicleKey, slotKey, "", false, otherSlot, false, false));
                swapMenu.DropDownItems.Add(swapItem);
            }
            _cmsRemap.Items.Add(swapMenu);

            var otherVehName = _vehicle == VehicleMode.Helicopter ? "Jet" : "Helicopter";
            // Copies from the vehicle currently shown to the other one; the slot key is passed
            // along, though the label speaks of all button binds.
            var copyBtn = new ToolStripMenuItem($"Copy All {vehName} Button Binds to {otherVehName}") { ForeColor = FDPalette.HudGreen };
            copyBtn.Click += (_, _) => RemapRequested?.Invoke(this, new ControllerRemapEventArgs(vehicleKey, slotKey, "", false, null, true, false));
            _cmsRemap.Items.Add(copyBtn);

            _cmsRemap.Items.Add(new ToolStripSeparator());
            var unbindBtn = new ToolStripMenuItem($"Unbind / Clear {GetShortBadge(slotKey)}") { ForeColor = FDPalette.AccentOrange };
            // Unbinding is signalled by the action string "UNBIND", not by a flag.
            unbindBtn.Click += (_, _) => RemapRequested?.Invoke(this, new ControllerRemapEventArgs(vehicleKey, slotKey, "UNBIND", false, null, false, false));
            _cmsRemap.Items.Add(unbindBtn);

            var resetBtn = new ToolStripMenuItem($"Reset All Binds to Preset Default") { ForeColor = FDPalette.TextSecondary };
            resetBtn.Click += (_, _) => RemapRequested?.Invoke(this, new ControllerRemapEventArgs(vehicleKey, slotKey, "", false, null, false, true));
            _cmsRemap.Items.Add(resetBtn);

            _cmsRemap.Show(this, menuLocation);
        }

        /// <summary>
        /// Returns the first slot whose list holds the action, in dictionary enumeration order, or
        /// an empty string; if an action sits on several slots, only one of them appears in the
        /// badge.
        /// </summary>
        private static string FindSlotForAction(Dictionary<string, List<string>> slotActions, string actionKey)
        {
            foreach (var kvp in slotActions)
            {
                if (kvp.Value.Contains(actionKey))
                    return kvp.Key;
            }
            return string.Empty;
        }

        /// <summary>
        /// Short labels for menu badges; unlike the callout badges drawn in OnPaint, stick clicks
        /// read "LS"/"RS" here rather than "LSC"/"RSC".
        /// </summary>
        private string GetShortBadge(string slotKey)
        {
            bool isPs = _style == PadStyle.PlayStation;
            return slotKey switch
            {
                "LT" => isPs ? "L2" : "LT",
                "RT" => isPs ? "R2" : "RT",
                "LB" => isPs ? "L1" : "LB",
                "RB" => isPs ? "R1" : "RB",
                "LS_CLICK" => isPs ? "L3" : "LS",
                "RS_CLICK" => isPs ? "R3" : "RS",
                "DPAD_UP" => "D-UP",
                "DPAD_DOWN" => "D-DN",
                "DPAD_LEFT" => "D-LF",
                "DPAD_RIGHT" => "D-RT",
                "BTN_NORTH" => isPs ? "△" : "Y",
                "BTN_WEST" => isPs ? "□" : "X",
                "BTN_SOUTH" => isPs ? "✕" : "A",
                "BTN_EAST" => isPs ? "○" : "B",
                _ => slotKey
            };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Too small to lay out; the hit zones and tab rectangles keep their values from the
            // last full paint.
            if (Width <= 20 || Height <= 20) return;

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            using (var bgPath = ThemeModule.GetResponsiveRoundedPath(new Rectangle(0, 0, Width - 1, Height - 1), 6))
            using (var bgBrush = new SolidBrush(FDPalette.SurfaceInput))
            using (var bgPen = new Pen(FDPalette.BorderSubtle, 1F))
            {
                g.FillPath(bgBrush, bgPath);
                g.DrawPath(bgPen, bgPath);
            }

            DrawTopToggles(g);

            var activeBinds = _vehicle == VehicleMode.Helicopter ? _heliBinds : _jetBinds;
            bool isPs = _style == PadStyle.PlayStation;

            // Position controller body neatly in the center block
            int cx = Width / 2;
            // The centre is shifted 14 px down to leave room for the tab strip above.
            int cy = Height / 2 + 14;

            DrawControllerBody(g, cx, cy, isPs);

            // Cleared before the rows redraw, and each DrawInteractiveRow call adds its own zone,
            // so drawing and hit testing use the same rectangles.
            _hitZones.Clear();

            // Layout columns
            int boxWidth = Math.Clamp((Width - 220) / 2, 220, 320);
            int leftX = 12;
            int rightX = Width - boxWidth - 12;

            string lsStickString = CombineAxes(activeBinds, "LS_Y", "LS_X");
            string rsStickString = CombineAxes(activeBinds, "RS_Y", "RS_X");

            int topY = 33;
            // Five rows share the height below the tabs. At height 195, (195 - 33 - 5) / 5 = 31,
            // so rows start at 33, 64, 95, 126 and 157. The floor of 22 keeps the 22-px boxes from
            // overlapping.
            int rowGap = Math.Max(22, (Height - topY - 5) / 5);

            // Joystick hotspots match exactly the drawn joystick widget caps
            var analogLeftPoint = isPs ? new Point(cx - 26, cy + 12) : new Point(cx - 42, cy - 10);
            var dpadTargetPoint = isPs ? new Point(cx - 42, cy - 10) : new Point(cx - 26, cy + 16);
            var analogRightPoint = new Point(cx + 26, cy + 12);
            var faceTargetPoint = new Point(cx + 44, cy - 10);

            int boxGap = 5;
            int halfBox = (boxWidth - boxGap) / 2;
            // Split rows: with boxWidth 319 the inner width is 314, halves are 157 each, and the
            // stick row splits 54/46 into 169 for the axes box and 145 for the click box.
            int thirdBox = (int)((boxWidth - boxGap) * 0.54F);
            int fourthBox = boxWidth - boxGap - thirdBox;

            // LEFT COLUMN INTERACTIVE ZONES
            DrawInteractiveRow(g, "LT", leftX, topY, boxWidth, isPs ? "L2" : "LT", GetBind(activeBinds, "LT"), new Point(cx - 52, cy - 42), new Rectangle(cx - 66, cy - 54, 32, 16), isLeft: true, drawLeaderLine: true);
            DrawInteractiveRow(g, "LB", leftX, topY + rowGap, boxWidth, isPs ? "L1" : "LB", GetBind(activeBinds, "LB"), new Point(cx - 56, cy - 30), new Rectangle(cx - 72, cy - 38, 32, 14), isLeft: true, drawLeaderLine: true);
            
            // Stick axis boxes show the combined Y and X labels and open the layout menu; their
            // pad hotspot is a 26-px square over the stick cap.
            DrawInteractiveRow(g, "LS_AXES", leftX, topY + (rowGap * 2), thirdBox, "LS", lsStickString, analogLeftPoint, new Rectangle(analogLeftPoint.X - 13, analogLeftPoint.Y - 13, 26, 26), isLeft: true, drawLeaderLine: false);
            DrawInteractiveRow(g, "LS_CLICK", leftX + thirdBox + boxGap, topY + (rowGap * 2), fourthBox, isPs ? "L3" : "LSC", GetBind(activeBinds, "LS_CLICK"), analogLeftPoint, Rectangle.Empty, isLeft: true, drawLeaderLine: true);
            
            // In each paired row only one box draws its leader line unless hovered, while both
            // boxes keep their own pad hotspots.
            DrawInteractiveRow(g, "DPAD_UP", leftX, topY + (rowGap * 3), halfBox, "D-UP", GetBind(activeBinds, "DPAD_UP"), new Point(dpadTargetPoint.X, dpadTargetPoint.Y - 8), new Rectangle(dpadTargetPoint.X - 6, dpadTargetPoint.Y - 13, 12, 9), isLeft: true, drawLeaderLine: false);
            DrawInteractiveRow(g, "DPAD_DOWN", leftX + halfBox + boxGap, topY + (rowGap * 3), boxWidth - halfBox - boxGap, "D-DN", GetBind(activeBinds, "DPAD_DOWN"), new Point(dpadTargetPoint.X, dpadTargetPoint.Y + 8), new Rectangle(dpadTargetPoint.X - 6, dpadTargetPoint.Y + 4, 12, 9), isLeft: true, drawLeaderLine: true);
            
            DrawInteractiveRow(g, "DPAD_LEFT", leftX, topY + (rowGap * 4), halfBox, "D-LF", GetBind(activeBinds, "DPAD_LEFT"), new Point(dpadTargetPoint.X - 8, dpadTargetPoint.Y), new Rectangle(dpadTargetPoint.X - 13, dpadTargetPoint.Y - 6, 9, 12), isLeft: true, drawLeaderLine: false);
            DrawInteractiveRow(g, "DPAD_RIGHT", leftX + halfBox + boxGap, topY + (rowGap * 4), boxWidth - halfBox - boxGap, "D-RT", GetBind(activeBinds, "DPAD_RIGHT"), new Point(dpadTargetPoint.X + 8, dpadTargetPoint.Y), new Rectangle(dpadTargetPoint.X + 4, dpadTargetPoint.Y - 6, 9, 12), isLeft: true, drawLeaderLine: true);

            // RIGHT COLUMN INTERACTIVE ZONES
            DrawInteractiveRow(g, "RT", rightX, topY, boxWidth, isPs ? "R2" : "RT", GetBind(activeBinds, "RT"), new Point(cx + 52, cy - 42), new Rectangle(cx + 34, cy - 54, 32, 16), isLeft: false, drawLeaderLine: true);
            DrawInteractiveRow(g, "RB", rightX, topY + rowGap, boxWidth, isPs ? "R1" : "RB", GetBind(activeBinds, "RB"), new Point(cx + 56, cy - 30), new Rectangle(cx + 40, cy - 38, 32, 14), isLeft: false, drawLeaderLine: true);
            
            DrawInteractiveRow(g, "RS_AXES", rightX, topY + (rowGap * 2), thirdBox, "RS", rsStickString, analogRightPoint, new Rectangle(analogRightPoint.X - 13, analogRightPoint.Y - 13, 26, 26), isLeft: false, drawLeaderLine: true);
            DrawInteractiveRow(g, "RS_CLICK", rightX + thirdBox + boxGap, topY + (rowGap * 2), fourthBox, isPs ? "R3" : "RSC", GetBind(activeBinds, "RS_CLICK"), analogRightPoint, Rectangle.Empty, isLeft: false, drawLeaderLine: false);
            
            DrawInteractiveRow(g, "BTN_NORTH", rightX, topY + (rowGap * 3), halfBox, isPs ? "△" : "Y", GetBind(activeBinds, "BTN_NORTH"), new Point(faceTargetPoint.X, faceTargetPoint.Y - 9), new Rectangle(faceTargetPoint.X - 5, faceTargetPoint.Y - 14, 10, 10), isLeft: false, drawLeaderLine: true);
            DrawInteractiveRow(g, "BTN_WEST", rightX + halfBox + boxGap, topY + (rowGap * 3), boxWidth - halfBox - boxGap, isPs ? "□" : "X", GetBind(activeBinds, "BTN_WEST"), new Point(faceTargetPoint.X - 9, faceTargetPoint.Y), new Rectangle(faceTargetPoint.X - 14, faceTargetPoint.Y - 5, 10, 10), isLeft: false, drawLeaderLine: false);
            
            DrawInteractiveRow(g, "BTN_SOUTH", rightX, topY + (rowGap * 4), halfBox, isPs ? "✕" : "A", GetBind(activeBinds, "BTN_SOUTH"), new Point(faceTargetPoint.X, faceTargetPoint.Y + 9), new Rectangle(faceTargetPoint.X - 5, faceTargetPoint.Y + 4, 10, 10), isLeft: false, drawLeaderLine: true);
            DrawInteractiveRow(g, "BTN_EAST", rightX + halfBox + boxGap, topY + (rowGap * 4), boxWidth - halfBox - boxGap, isPs ? "○" : "B", GetBind(activeBinds, "BTN_EAST"), new Point(faceTargetPoint.X + 9, faceTargetPoint.Y), new Rectangle(faceTargetPoint.X + 4, faceTargetPoint.Y - 5, 10, 10), isLeft: false, drawLeaderLine: false);
        }

        /// <summary>
        /// Tab rectangles are recomputed on each paint; the platform tabs are anchored to the right
        /// edge so they follow resizes.
        /// </summary>
        private void DrawTopToggles(Graphics g)
        {
            _rectHeliTab = new Rectangle(12, 6, 94, 21);
            _rectJetTab = new Rectangle(110, 6, 68, 21);
            _rectResetTab = new Rectangle(184, 6, 94, 21);
            _rectPsTab = new Rectangle(Width - 110, 6, 98, 21);
            _rectXboxTab = new Rectangle(Width - 190, 6, 76, 21);

            DrawPillTab(g, _rectHeliTab, "HELICOPTER", _vehicle == VehicleMode.Helicopter, FDPalette.AccentCyan);
            DrawPillTab(g, _rectJetTab, "JET", _vehicle == VehicleMode.Jet, FDPalette.AccentCyan);
            // The reset tab has no selected state; it lights up only while hovered.
            DrawPillTab(g, _rectResetTab, "RESET BINDS", _hoverResetTab, FDPalette.AccentOrange);
            DrawPillTab(g, _rectXboxTab, "XBOX", _style == PadStyle.Xbox, FDPalette.HudGreen);
            DrawPillTab(g, _rectPsTab, "PLAYSTATION", _style == PadStyle.PlayStation, Color.FromArgb(80, 150, 255));

            int rightmostLeft = _rectResetTab.Right + 8;
            int availableW = _rectXboxTab.Left - rightmostLeft - 8;
            // The hint appears only when more than 120 px are free between the reset and Xbox
            // tabs; at width 858 the gap is 668 - 286 - 8 = 374.
            if (availableW > 120)
            {
                var hintRect = new Rectangle(rightmostLeft, 6, availableW, 21);
                using var hintFont = new Font("Segoe UI", 7.75F, FontStyle.Italic);
                TextRenderer.DrawText(g, "Click any button or callout to remap", hintFont, hintRect, FDPalette.TextSecondary, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// Active tabs get a faint fill of their accent colour (alpha 45), an accent border and
        /// white text; inactive ones share a fixed dark fill.
        /// </summary>
        private static void DrawPillTab(Graphics g, Rectangle rect, string text, bool active, Color activeColor)
        {
            using var path = ThemeModule.GetResponsiveRoundedPath(rect, 4);
            using var fill = new SolidBrush(active ? Color.FromArgb(45, activeColor) : Color.FromArgb(24, 29, 38));
            using var pen = new Pen(active ? activeColor : FDPalette.BorderSubtle, 1F);

            g.FillPath(fill, path);
            g.DrawPath(pen, path);

            using var f = new Font("Segoe UI", 7.5F, FontStyle.Bold);
            var color = active ? Color.White : FDPalette.TextSecondary;
            TextRenderer.DrawText(g, text, f, rect, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Draws the pad outline from arcs, a top line and four Bezier curves forming the grips. It
        /// then highlights the part tied to the hovered slot: a shoulder arc for triggers and
        /// bumpers, a stick cap for axes or clicks, the D-pad cross, or a single face button.
        /// </summary>
        private void DrawControllerBody(Graphics g, int cx, int cy, bool isPs)
        {
            using var body = new GraphicsPath();
            // Smooth console handles
            body.AddArc(cx - 78, cy - 42, 45, 45, 180, 90);               // Top Left
            body.AddLine(cx - 55, cy - 42, cx + 55, cy - 42);             // Top Width
            body.AddArc(cx + 33, cy - 42, 45, 45, 270, 90);               // Top Right
            body.AddBezier(new Point(cx + 78, cy - 18), new Point(cx + 92, cy + 28), new Point(cx + 72, cy + 56), new Point(cx + 52, cy + 52));
            body.AddBezier(new Point(cx + 52, cy + 52), new Point(cx + 38, cy + 48), new Point(cx + 32, cy + 24), new Point(cx + 18, cy + 24));
            body.AddLine(cx + 18, cy + 24, cx - 18, cy + 24);
            body.AddBezier(new Point(cx - 18, cy + 24), new Point(cx - 32, cy + 24), new Point(cx - 38, cy + 48), new Point(cx - 52, cy + 52));
            body.AddBezier(new Point(cx - 52, cy + 52), new Point(cx - 72, cy + 56), new Point(cx - 92, cy + 28), new Point(cx - 78, cy - 18));
            body.CloseFigure();

            // Vertical gradient from a lighter top to a darker bottom, over a box slightly larger
            // than the pad outline.
            using var fillBrush = new LinearGradientBrush(new Rectangle(cx - 95, cy - 50, 190, 110), Color.FromArgb(34, 41, 54), Color.FromArgb(20, 25, 34), 90F);
            using var outline = new Pen(FDPalette.AccentCyan, 1.4F);
            g.FillPath(fillBrush, body);
            g.DrawPath(outline, body);

            // Trigger and bumper share one arc per side, so hovering either lights the same arc.
            bool hoverLt = _hoveredSlotKey is "LT" or "LB";
            bool hoverRt = _hoveredSlotKey is "RT" or "RB";
            using var pLeft = new Pen(hoverLt ? FDPalette.AccentOrange : FDPalette.BorderFocus, hoverLt ? 2.2F : 1.2F);
            using var pRight = new Pen(hoverRt ? FDPalette.AccentOrange : FDPalette.BorderFocus, hoverRt ? 2.2F : 1.2F);
            g.DrawArc(pLeft, cx - 64, cy - 52, 30, 16, 180, 180);
            g.DrawArc(pRight, cx + 34, cy - 52, 30, 16, 180, 180);

            // Must stay in step with the hotspot points in OnPaint.
            Point analogL = isPs ? new Point(cx - 26, cy + 12) : new Point(cx - 42, cy - 10);
            Point dpadIcon = isPs ? new Point(cx - 42, cy - 10) : new Point(cx - 26, cy + 16);
            Point analogR = new Point(cx + 26, cy + 12);

            bool hoverLs = _hoveredSlotKey is "LS_AXES" or "LS_CLICK";
            bool hoverRs = _hoveredSlotKey is "RS_AXES" or "RS_CLICK";

            using var jLBg = new SolidBrush(hoverLs ? Color.FromArgb(45, FDPalette.AccentOrange) : Color.FromArgb(16, 20, 26));
            using var jLPen = new Pen(hoverLs ? FDPalette.AccentOrange : FDPalette.AccentCyan, hoverLs ? 2.2F : 1.5F);
            g.FillEllipse(jLBg, analogL.X - 12, analogL.Y - 12, 24, 24);
            g.DrawEllipse(jLPen, analogL.X - 12, analogL.Y - 12, 24, 24);

            using var jRBg = new SolidBrush(hoverRs ? Color.FromArgb(45, FDPalette.AccentOrange) : Color.FromArgb(16, 20, 26));
            using var jRPen = new Pen(hoverRs ? FDPalette.AccentOrange : FDPalette.AccentCyan, hoverRs ? 2.2F : 1.5F);
            g.FillEllipse(jRBg, analogR.X - 12, analogR.Y - 12, 24, 24);
            g.DrawEllipse(jRPen, analogR.X - 12, analogR.Y - 12, 24, 24);

            bool hoverDpad = _hoveredSlotKey is "DPAD_UP" or "DPAD_DOWN" or "DPAD_LEFT" or "DPAD_RIGHT";
            using var dpadPen = new Pen(hoverDpad ? FDPalette.AccentOrange : FDPalette.TextSecondary, hoverDpad ? 1.8F : 1.2F);
            // The D-pad is two overlapping 8 × 22 rectangles forming a cross centred on the icon
            // point.
            g.DrawRectangle(dpadPen, dpadIcon.X - 4, dpadIcon.Y - 11, 8, 22);
            g.DrawRectangle(dpadPen, dpadIcon.X - 11, dpadIcon.Y - 4, 22, 8);

            // Face buttons sit 9 px around the centre (cx + 44, cy - 10) as 8-px circles; the
            // callout hotspots are 10-px squares around the same points.
            int faceX = cx + 44, faceY = cy - 10;
            DrawFaceButton(g, new Rectangle(faceX - 4, faceY - 13, 8, 8), _hoveredSlotKey == "BTN_NORTH");
            DrawFaceButton(g, new Rectangle(faceX - 4, faceY + 5, 8, 8), _hoveredSlotKey == "BTN_SOUTH");
            DrawFaceButton(g, new Rectangle(faceX - 13, faceY - 4, 8, 8), _hoveredSlotKey == "BTN_WEST");
            DrawFaceButton(g, new Rectangle(faceX + 5, faceY - 4, 8, 8), _hoveredSlotKey == "BTN_EAST");
        }

        /// <summary>
        /// Hovered buttons are filled and get a thicker white ring; others get only an orange
        /// outline.
        /// </summary>
        private static void DrawFaceButton(Graphics g, Rectangle rect, bool hovered)
        {
            if (hovered)
            {
                using var fill = new SolidBrush(FDPalette.AccentCyan);
                g.FillEllipse(fill, rect);
            }
            using var pen = new Pen(hovered ? Color.White : FDPalette.AccentOrange, hovered ? 1.8F : 1.2F);
            g.DrawEllipse(pen, rect);
        }

        /// <summary>
        /// Draws one callout box and registers its hit zone. The box height is fixed at 22 px,
        /// matching the 22-px row floor in OnPaint.
        /// </summary>
        private void DrawInteractiveRow(Graphics g, string slotKey, int x, int y, int width, string badge, string actionText, Point targetPt, Rectangle padHotspot, bool isLeft, bool drawLeaderLine)
        {
            // "Unbound" from GetBind or CombineAxes counts as no assignment, which dims the box,
            // tag and text.
            bool hasAssignment = !string.IsNullOrEmpty(actionText) && actionText != "Unbound";
            bool isHovered = string.Equals(_hoveredSlotKey, slotKey, StringComparison.OrdinalIgnoreCase);

            var rowRect = new Rectangle(x, y, width, 22);
            _hitZones.Add(new SlotHitZone(slotKey, badge, rowRect, padHotspot));

            // The leader runs 10 px outward from the box edge facing the pad, then straight to the
            // target point.
            if (drawLeaderLine || isHovered)
            {
                var anchorX = isLeft ? rowRect.Right : rowRect.Left;
                var breakX = isLeft ? anchorX + 10 : anchorX - 10;
                using var pen = new Pen(isHovered ? FDPalette.AccentOrange : hasAssignment ? Color.FromArgb(105, FDPalette.AccentCyan) : Color.FromArgb(40, 70, 80, 95), isHovered ? 1.6F : 1F);
                g.DrawLine(pen, new Point(anchorX, y + 11), new Point(breakX, y + 11));
                g.DrawLine(pen, new Point(breakX, y + 11), targetPt);
            }

            var bgColor = isHovered ? FDPalette.SurfaceHover : Color.FromArgb(24, 30, 39);
            var borderColor = isHovered ? FDPalette.AccentOrange : hasAssignment ? Color.FromArgb(95, FDPalette.AccentCyan) : FDPalette.BorderSubtle;

            using (var path = ThemeModule.GetResponsiveRoundedPath(rowRect, 4))
            using (var bgBrush = new SolidBrush(bgColor))
            using (var bgPen = new Pen(borderColor, isHovered ? 1.5F : 1F))
            {
                g.FillPath(bgBrush, path);
                g.DrawPath(bgPen, path);
            }

            // Badges of one or two characters get a 28-px tag, and longer ones such as "D-UP" or
            // "LSC" get 36 px; the action text starts 6 px after the tag.
            int tagWidth = badge.Length <= 2 ? 28 : 36;
            var tagRect = new Rectangle(x + 3, y + 2, tagWidth, 18);
            var tagBg = isHovered ? FDPalette.AccentOrange : hasAssignment ? FDPalette.AccentCyan : Color.FromArgb(40, 48, 60);

            using (var tagPath = ThemeModule.GetResponsiveRoundedPath(tagRect, 3))
            using (var tagBrush = new SolidBrush(tagBg))
                g.FillPath(tagBrush, tagPath);

            using var badgeFont = new Font("Segoe UI", 7.25F, FontStyle.Bold);
            TextRenderer.DrawText(g, badge, badgeFont, tagRect, hasAssignment || isHovered ? Color.FromArgb(12, 16, 22) : FDPalette.TextSecondary, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

            string displayStr = hasAssignment ? actionText : "Unbound";
            int tLeft = x + tagWidth + 6;
            // Never below 10 px, so a very narrow box still gets a measurable text area.
            int maxActionW = Math.Max(10, width - tagWidth - 8);
            var textRect = new Rectangle(tLeft, y, maxActionW, 22);

            // Shrinks the font in 0.25-pt steps from 8 pt until the text fits, stopping at 6.25 pt
            // after at most 7 steps; anything still too wide is cut with an ellipsis when drawn.
            float fSize = 8.0F;
            var fStyle = hasAssignment ? FontStyle.Bold : FontStyle.Regular;
            // Each trial font is disposed before the next one is made, and the final one is
            // disposed after drawing.
            var testFont = new Font("Segoe UI", fSize, fStyle);
            while (TextRenderer.MeasureText(g, displayStr, testFont).Width > maxActionW && fSize > 6.25f)
            {
                fSize -= 0.25f;
                testFont.Dispose();
                testFont = new Font("Segoe UI", fSize, fStyle);
            }

            var actionColor = isHovered ? Color.White : (hasAssignment ? FDPalette.TextPrimary : FDPalette.TextMuted);
            TextRenderer.DrawText(g, displayStr, testFont, textRect, actionColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            testFont.Dispose();
        }

        /// <summary>
        /// Missing slots read as "Unbound", the value DrawInteractiveRow checks for.
        /// </summary>
        private static string GetBind(Dictionary<string, string> map, string key) => map.TryGetValue(key, out string? val) ? val : "Unbound";

        /// <summary>
        /// Joins the distinct labels of the given axis slots with " + ". For example, "Pitch" on
        /// LS_Y and "Roll" on LS_X give "Pitch + Roll", while the same label on both appears once.
        /// With neither slot present it returns "Unbound".
        /// </summary>
        private static string CombineAxes(Dictionary<string, string> map, params string[] keys)
        {
            var found = new List<string>();
            foreach (var k in keys)
            {
                if (map.TryGetValue(k, out var v) && !found.Contains(v))
                    found.Add(v);
            }
            return found.Count > 0 ? string.Join(" + ", found) : "Unbound";
        }

        /// <summary>
        /// One clickable area per callout: BoxRect is the callout box and PadHotspot the matching
        /// spot on the pad drawing, which may be empty.
        /// </summary>
        private readonly record struct SlotHitZone(string SlotKey, string BadgeLabel, Rectangle BoxRect, Rectangle PadHotspot);
    }
}
