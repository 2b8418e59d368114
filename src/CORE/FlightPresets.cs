/*
 * Builds controller flight profiles as flat maps from game setting names to string values.
 * FlightScheme holds those values in RawVariables, fills in missing keys from the EngineBindings
 * default helicopter and jet tables, and writes pad bindings through BindAction. BindAction
 * expands an action key into its slots and stores the lines each PadBind produces.
 * FlightSchemeRegistry builds four fixed presets once, in a static field initializer.
 * BuildConfiguredScheme clones a template, then applies baseline keys, pitch flip, stick layout,
 * axis bindings and optional tuning in that order, so later steps overwrite earlier values.
 */
using System;
using System.Collections.Generic;
using static FlightDeck_BF6_Flight_Configurator.CORE.EngineBindings;

namespace FlightDeck_BF6_Flight_Configurator.CORE
{
    /// <summary>
    /// Only groups the enums and nested types; it holds no state and its constructor does nothing.
    /// </summary>
    public class FlightPresets
    {
        public FlightPresets()
        {
        }

        /// <summary>
        /// The numeric value of each member (0 to 3) is written as text to the Scheme2Sticks and
        /// Scheme5Sticks settings, so reordering the members changes saved profiles; for example
        /// Southpaw is written as "2".
        /// </summary>
        public enum StickLayoutType
        {
            Default,
            Legacy,
            Southpaw,
            LegacySouthpaw
        }

        /// <summary>
        /// Used as the key of FlightSchemeRegistry.Schemes and stored as BasePresetType on each
        /// preset built here.
        /// </summary>
        public enum FlightPresetType
        {
            Bf4Veteran,
            Bf3Classic,
            Bf2042Alternate,
            Bf6StockReset
        }

        /// <summary>
        /// One profile: RawVariables is the full set of settings that is written out, and the other
        /// properties describe the scheme and carry flags.
        /// </summary>
        public sealed class FlightScheme
        {
            public string Title { get; set; } = string.Empty;

            public string Subtitle { get; set; } = string.Empty;

            public string? SourceFilePath { get; set; }
            public bool IsCustom { get; set; }
            /// <summary>
            /// When true, ApplyStickAxes keeps the existing helicopter Ascend and Descend bindings
            /// and only moves the throttle to a stick if it is already on one.
            /// </summary>
            public bool HasCustomHeliBinds { get; set; }
            public bool HasCustomJetBinds { get; set; }
            /// <summary>
            /// The getter is true if either flag is set, and the setter writes both flags; for
            /// example heli true and jet false reads as true, and assigning false clears both.
            /// </summary>
            public bool HasCustomButtonBinds
            {
                get => HasCustomHeliBinds || HasCustomJetBinds;
                set
                {
                    HasCustomHeliBinds = value;
                    HasCustomJetBinds = value;
                }
            }
            /// <summary>
            /// Stays null unless set; each preset builder in FlightSchemeRegistry sets it to its
            /// own preset type.
            /// </summary>
            public FlightPresetType? BasePresetType { get; set; }



            /// <summary>
            /// The ordinal comparer makes keys case sensitive. Each write to an existing key
            /// replaces its value, which lets later steps override earlier preset values.
            /// </summary>
            public Dictionary<string, string> RawVariables { get; set; } = new Dictionary<string, string>(StringComparer.Ordinal);

            /// <summary>
            /// A scheme shown as text appears as its Title, which is empty by default.
            /// </summary>
            public override string ToString()
            {
                return Title;
            }

            /// <summary>
            /// Sets or overwrites one raw variable with the key exactly as given, then returns the
            /// same instance so calls can be chained.
            /// </summary>
            public FlightScheme AddGstInput(string key, string value)
            {
                RawVariables[key] = value;
                return this;
            }

            /// <summary>
            /// Adds each default helicopter and jet entry only where the key is missing, so
            /// existing bindings survive. Helicopter entries go in first, so if both tables share a
            /// key, the helicopter value is kept. The version key is then overwritten every time,
            /// and the same instance is returned.
            /// </summary>
            public FlightScheme EnsureBaselineTables()
            {
                // Heli
                var heliTable = EngineBindings.GetDefaultKeyBindingTable("helicopter");
                foreach (var (key, value) in heliTable)
                {
                    if (!RawVariables.ContainsKey(key))
                        RawVariables[key] = value;
                }

                // Jet
                var jetTable = EngineBindings.GetDefaultKeyBindingTable("jet");
                foreach (var (key, value) in jetTable)
                {
                    if (!RawVariables.ContainsKey(key))
                        RawVariables[key] = value;
                }

                RawVariables["GstKeyBinding.version"] = "2000007";
                return this;
            }

            /// <summary>
            /// Any casing of "heli" becomes "helicopter", and other domains pass through unchanged.
            /// The guards below compare with exact case, so "Jet" would not match the jet guard. An
            /// action key missing from ActionSlots leaves the scheme unchanged without any error.
            /// </summary>
            public FlightScheme BindAction(string domain, string actionKey, PadBind bind)
            {
                string normalized = domain.Equals("heli", StringComparison.OrdinalIgnoreCase) ? "helicopter" : domain;
                if (!EngineBindings.ActionSlots.TryGetValue(actionKey, out var slots))
                    return this;

                // Each slot of the action gets its own lines; values already stored under the same
                // keys are overwritten.
                foreach (var slot in slots)
                {
                    // Mapping guards
                    if (normalized == "jet" && slot.Concept == "ConceptNextPosition") continue;
                    if (normalized == "helicopter" && slot.Concept == "ConceptSprint") continue;

                    // On ConceptMoveFB, ConceptBrake and ConceptPitch slots, a stick-axis bind
                    // keeps its own Negate, and any other bind takes the slot's DefaultNegate. For
                    // example, a bind with IsStickAxis false and Negate 1 on a slot whose
                    // DefaultNegate is 0 is written with 0. On all other concepts the bind's
                    // Negate is used as is.
                    int specificNegate = (slot.Concept == "ConceptMoveFB" || slot.Concept == "ConceptBrake" || slot.Concept == "ConceptPitch") 
                        ? (bind.IsStickAxis ? bind.Negate : slot.DefaultNegate) 
                        : bind.Negate;

                    // A new PadBind is built with the chosen negate, and the device type is always
                    // Controller whatever the incoming bind holds.
                    var pb = new PadBind(bind.Axis, bind.Button, specificNegate, EngineBindings.DeviceType.Controller);
                    var lines = pb.ToProfSaveLines(normalized, slot.Concept, slot.SlotIndex);
                    foreach (var kvp in lines)
                    {
                        RawVariables[kvp.Key] = kvp.Value;
                    }
                }
                return this;
            }

            public FlightScheme BindHeliAction(string actionKey, PadBind bind) => BindAction("helicopter", actionKey, bind);
            public FlightScheme BindJetAction(string actionKey, PadBind bind) => BindAction("jet", actionKey, bind);

            /// <summary>
            /// Copies every stored property and then every variable into the copy's own dictionary.
            /// Adding, changing or removing keys on the clone therefore leaves the source's
            /// dictionary as it was. HasCustomButtonBinds is derived from the two domain flags, so
            /// it needs no copy.
            /// </summary>
            public FlightScheme Clone()
            {
                var copy = new FlightScheme
                {
                    Title = Title,
                    Subtitle = Subtitle,
                    SourceFilePath = SourceFilePath,
                    IsCustom = IsCustom,
                    HasCustomHeliBinds = HasCustomHeliBinds,
                    HasCustomJetBinds = HasCustomJetBinds,
                    BasePresetType = BasePresetType
                };

                foreach (var (key, value) in RawVariables)
                {
                    copy.RawVariables[key] = value;
                }

                return copy;
            }
        }

        public static class FlightSchemeRegistry
        {
            /// <summary>
            /// Shared by every caller for the life of the process; the field cannot be reassigned,
            /// but any code can add to or remove from the list.
            /// </summary>
            public static readonly List<FlightScheme> CustomSchemes = new List<FlightScheme>();

            /// <summary>
            /// Works on a clone, so the template, which may be one of the shared Schemes entries,
            /// is never changed. Tuning is applied last so that, when enabled, it overrides the
            /// template's sensitivity and deadzone values.
            /// </summary>
            public static FlightScheme BuildConfiguredScheme(
                FlightScheme templateScheme,
                StickLayoutType stickLayout,
                bool invertPitch,
                bool applyTuningOverrides,
                decimal heliSens,
                decimal jetSens,
                decimal centerDeadzone)
            {
                var scheme = templateScheme.Clone();

                // Ensure baseline tables exist so stock keys are not missing.
                scheme.EnsureBaselineTables();


                // FlipY = "1" means pulling back (pitch axis -1.0) moves the aircraft nose UP (positive pitch).
                // FlipY = "0" means pulling back moves the aircraft nose DOWN (negative pitch).
                // Because bind negation defaults to '0', we must explicitly set FlipY to "1" when "Invert Pitch" is ON.
                string flipYValue = invertPitch ? "1" : "0";
                scheme.AddGstInput("GstInput.Scheme2FlipY", flipYValue);
                scheme.AddGstInput("GstInput.Scheme5FlipY", flipYValue);
                // Only schemes 2 and 5 follow invertPitch; schemes 1, 3 and 4 are forced to "0" on
                // every call, whatever the template held.
                scheme.AddGstInput("GstInput.Scheme1FlipY", "0");
                scheme.AddGstInput("GstInput.Scheme3FlipY", "0");
                scheme.AddGstInput("GstInput.Scheme4FlipY", "0");

                // The enum's numeric value is formatted with the invariant culture; for example
                // LegacySouthpaw gives "3".
                string layoutIdx = ((int)stickLayout).ToString(System.Globalization.CultureInfo.InvariantCulture);
                scheme.AddGstInput("GstInput.Scheme2Sticks", layoutIdx);
                scheme.AddGstInput("GstInput.Scheme5Sticks", layoutIdx);

                bool triggersAreThrottle = false;
                // Only Scheme5Buttons is read, and the result drives both the helicopter and jet
                // bindings. A missing key means triggers are the throttle; otherwise any trimmed
                // value other than "0" counts as on. For example "1" gives true, " 0 " gives
                // false, and an empty string gives true.
                if (scheme.RawVariables.TryGetValue("GstInput.Scheme5Buttons", out var b5Val))
                {
                    triggersAreThrottle = b5Val.Trim() != "0";
                }
                else
                {
                    triggersAreThrottle = true;
                }

                // Runs after EnsureBaselineTables, so the ConceptMoveFB slot 2 keys read by
                // IsThrottleBoundToStick are present unless the table lacks them.
                ApplyStickAxes(scheme, stickLayout, triggersAreThrottle, invertPitch);

                // When false, the template's own sensitivity and deadzone values are kept. Values
                // are written with six decimals and no range check; for example 1.5 becomes
                // "1.500000" and 0.1234567 rounds to "0.123457". Each sensitivity goes to two
                // keys, and the deadzone goes to both sticks.
                if (applyTuningOverrides)
                {
                    string heliSensStr = heliSens.ToString("0.000000", System.Globalization.CultureInfo.InvariantCulture);
                    string jetSensStr = jetSens.ToString("0.000000", System.Globalization.CultureInfo.InvariantCulture);
                    string deadzoneStr = centerDeadzone.ToString("0.000000", System.Globalization.CultureInfo.InvariantCulture);

                    scheme.AddGstInput("GstInput.VehicleSensitivityHelicopterPilot", heliSensStr);
                    scheme.AddGstInput("GstInput.VehicleSensitivityPlanePilot", jetSensStr);
                    scheme.AddGstInput("GstInput.Scheme5Sensitivity", heliSensStr);
                    scheme.AddGstInput("GstInput.Scheme2Sensitivity", jetSensStr);
                    scheme.AddGstInput("GstInput.GamepadLeftStickDeadzoneCenter", deadzoneStr);
                    scheme.AddGstInput("GstInput.GamepadRightStickDeadzoneCenter", deadzoneStr);
                }

                return scheme;
            }

            /// <summary>
            /// The default invertPitch of true applies only to direct callers;
            /// BuildConfiguredScheme always passes its own flag. Yaw, pitch and roll are always
            /// rebound for both domains, while the throttle handling depends on the custom-bind
            /// flags.
            /// </summary>
            public static void ApplyStickAxes(FlightScheme scheme, StickLayoutType stickLayout, bool triggersAreThrottle, bool invertPitch = true)
            {
                // Only the two pitch binds built here carry the invert setting; the yaw, roll and
                // throttle binds are used from PadInput as they are.
                int negate = invertPitch ? 1 : 0; 
                var leftStickY = new PadBind(1, PadInput.AnalogOrUnboundButtonId, negate, EngineBindings.DeviceType.Controller);
                var rightStickY = new PadBind(10, PadInput.AnalogOrUnboundButtonId, negate, EngineBindings.DeviceType.Controller);
                PadBind yawBind, pitchBind, rollBind, throttleBind;

                // Any value not named below, including out-of-range casts, falls to the default
                // layout. In every layout, pitch and throttle sit on the Y axes of opposite
                // sticks, and yaw and roll sit on the X axes of opposite sticks.
                switch (stickLayout)
                {
                    case StickLayoutType.Legacy:
                        yawBind = PadInput.RightStickX_Pos;
                        pitchBind = rightStickY;
                        rollBind = PadInput.LeftStickX_Pos;
                        throttleBind = PadInput.LeftStickY_Pos;
                        break;
                    case StickLayoutType.Southpaw:
                        yawBind = PadInput.RightStickX_Pos;
                        pitchBind = leftStickY;
                        rollBind = PadInput.LeftStickX_Pos;
                        throttleBind = PadInput.RightStickY_Pos;
                        break;
                    case StickLayoutType.LegacySouthpaw:
                        yawBind = PadInput.LeftStickX_Pos;
                        pitchBind = leftStickY;
                        rollBind = PadInput.RightStickX_Pos;
                        throttleBind = PadInput.RightStickY_Pos;
                        break;
                    default:
                        yawBind = PadInput.LeftStickX_Pos;
                        pitchBind = rightStickY;
                        rollBind = PadInput.RightStickX_Pos;
                        throttleBind = PadInput.LeftStickY_Pos;
                        break;
                }

                // Both domains get the same stick axes, and these writes ignore the custom-bind
                // flags, so stick axes always replace any earlier bindings.
                scheme.BindHeliAction("Yaw", yawBind)
                      .BindHeliAction("Pitch", pitchBind)
                      .BindHeliAction("Roll", rollBind);

                scheme.BindJetAction("Yaw", yawBind)
                      .BindJetAction("Pitch", pitchBind)
                      .BindJetAction("Roll", rollBind);

                // Heli configuration
                if (!scheme.HasCustomHeliBinds)
                {
                    // In the trigger case, Ascend and Descend go to RT and LT. In the stick case,
                    // the throttle goes to the layout's throttle axis and Descend is unbound.
                    if (triggersAreThrottle)
                    {
                        scheme.BindHeliAction("Ascend", PadInput.RightTrigger_RT)
                              .BindHeliAction("Descend", PadInput.LeftTrigger_LT);
                    }
                    else
                    {
                        scheme.BindHeliAction("ThrottleAxis", throttleBind)
                              .BindHeliAction("Descend", PadInput.Unbound);
                    }
                }
                else
                {
                    // A custom throttle is moved only if slot 2 of ConceptMoveFB is already a
                    // stick axis, so a custom trigger or button throttle is left in place.
                    if (IsThrottleBoundToStick(scheme.RawVariables, "helicopter"))
                    {
                        scheme.BindHeliAction("ThrottleAxis", throttleBind);
                    }
                }

                // Jet configuration
                if (!scheme.HasCustomJetBinds)
                {
                    // Same decision as for the helicopter, using the jet flag and the jet keys.
                    if (triggersAreThrottle)
                    {
                        scheme.BindJetAction("Ascend", PadInput.RightTrigger_RT)
                              .BindJetAction("Descend", PadInput.LeftTrigger_LT);
                    }
                    else
                    {
                        scheme.BindJetAction("ThrottleAxis", throttleBind)
                              .BindJetAction("Descend", PadInput.Unbound);
                    }
                }
                else
                {
                    if (IsThrottleBoundToStick(scheme.RawVariables, "jet"))
                    {
                        scheme.BindJetAction("ThrottleAxis", throttleBind);
                    }
                }
            }

            /// <summary>
            /// Returns true only when both the axis and button keys for ConceptMoveFB slot 2 exist
            /// and parse as integers, the axis is not PadButtonAxis, and the button equals
            /// AnalogOrUnboundButtonId. A missing or non-numeric value gives false.
            /// </summary>
            private static bool IsThrottleBoundToStick(IReadOnlyDictionary<string, string> vars, string domain)
            {
                string axisKey = $"GstKeyBinding.{domain}.ConceptMoveFB.2.axis";
                string btnKey = $"GstKeyBinding.{domain}.ConceptMoveFB.2.button";

                if (vars.TryGetValue(axisKey, out string? axisStr) && vars.TryGetValue(btnKey, out string? btnStr))
                {
                    if (int.TryParse(axisStr, out int axis) && int.TryParse(btnStr, out int btn))
                    {
                        return axis != PadInput.PadButtonAxis && btn == PadInput.AnalogOrUnboundButtonId;
                    }
                }
                return false;
            }

            /// <summary>
            /// Starts from the baseline tables, then writes settings, then bindings, so each later
            /// write wins. Scheme2Buttons and Scheme5Buttons are "1", so BuildConfiguredScheme
            /// treats the triggers as throttle for this preset. This builder runs once, from the
            /// Schemes initializer.
            /// </summary>
            private static FlightScheme BuildBf4Veteran()
            {
                var scheme = new FlightScheme
                {
                    Title = "Battlefield 4 | Veteran Flight",
                    Subtitle = "RT/LT Collective & Throttle | LS Yaw | RS Pitch/Roll | LB Fire | RB Countermeasures | Zero Flight Assist",
                    BasePresetType = FlightPresetType.Bf4Veteran
                }.EnsureBaselineTables();

                scheme
                    .AddGstInput("GstInput.OptionHelicopterAssist", "0")
                    .AddGstInput("GstInput.OptionPlaneAssist", "0")
                    .AddGstInput("GstInput.OptionPlaneTerrainAvoidance", "0")
                    .AddGstInput("GstInput.OptionAirplanePilotControl", "1")
                    .AddGstInput("GstInput.PlaneFreelookDecouple", "1")
                    .AddGstInput("GstInput.VehicleAimRelativeControl", "0")
                    .AddGstInput("GstInput.VehicleDecoupleAimingController", "1")
                    .AddGstInput("GstInput.ControllerAimingCurveVehicle", "2")
                    .AddGstInput("GstInput.ControllerAimingCurveVehicleZoom", "2")
                    .AddGstInput("GstInput.ControllerAccelerationPresetsVehicle", "2")
                    .AddGstInput("GstInput.StickAimingAccelerationAmountVehicle", "0.000000")
                    .AddGstInput("GstInput.Scheme2Buttons", "1")
                    .AddGstInput("GstInput.Scheme2Sticks", "0")
                    .AddGstInput("GstInput.Scheme2FlipY", "1")
                    .AddGstInput("GstInput.Scheme2FlipCameraY", "0")
                    .AddGstInput("GstInput.Scheme5Buttons", "1")
                    .AddGstInput("GstInput.Scheme5Sticks", "0")
                    .AddGstInput("GstInput.Scheme5FlipY", "1")
                    .AddGstInput("GstInput.Scheme1Buttons", "0")
                    .AddGstInput("GstInput.Scheme1Sticks", "0")
                    .AddGstInput("GstInput.Scheme1FlipY", "0")
                    .AddGstInput("GstInput.Scheme1FlipCameraY", "0")
                    .AddGstInput("GstInput.Scheme3Buttons", "0")
                    .AddGstInput("GstInput.Scheme3Sticks", "0")
                    .AddGstInput("GstInput.Scheme3FlipY", "0")
                    .AddGstInput("GstInput.Scheme4Buttons", "0")
                    .AddGstInput("GstInput.Scheme4Sticks", "0")
                    .AddGstInput("GstInput.Scheme4FlipY", "0");

                // Each BindHeliAction call overwrites only the slots of its own action; actions
                // not listed keep their baseline defaults.
                scheme.BindHeliAction("Ascend", PadInput.RightTrigger_RT)
                      .BindHeliAction("Descend", PadInput.LeftTrigger_LT)
                      .BindHeliAction("Fire", PadInput.LeftBumper_LB)
                      .BindHeliAction("Countermeasures", PadInput.RightBumper_RB)
                      .BindHeliAction("Zoom", PadInput.RightStickClick)
                      .BindHeliAction("ChaseCam", PadInput.LeftStickClick)
                      .BindHeliAction("Freelook", PadInput.DPadUp)
                      .BindHeliAction("Ping", PadInput.DPadDown)
                      .BindHeliAction("RepairGadget2", PadInput.DPadRight)
                      .BindHeliAction("SwapWeapon", PadInput.ButtonY_Tri)
                      .BindHeliAction("ReloadExit", PadInput.ButtonX_Square)
                      .BindHeliAction("SwitchSeat", PadInput.ButtonA_Cross);

                scheme.BindJetAction("Ascend", PadInput.RightTrigger_RT)
                      .BindJetAction("Descend", PadInput.LeftTrigger_LT)
                      .BindJetAction("Afterburner", PadInput.LeftStickClick)
                      .BindJetAction("Fire", PadInput.LeftBumper_LB)
                      .BindJetAction("Countermeasures", PadInput.RightBumper_RB)
                      .BindJetAction("Zoom", PadInput.RightStickClick)
                      .BindJetAction("Freelook", PadInput.DPadDown)
                      .BindJetAction("ChaseCam", PadInput.DPadUp)
                      .BindJetAction("RepairGadget2", PadInput.DPadRight)
                      .BindJetAction("SwapWeapon", PadInput.ButtonY_Tri)
                      .BindJetAction("ReloadExit", PadInput.ButtonX_Square);

                return scheme;
            }

            /// <summary>
            /// Same settings as the BF4 preset except that the aiming curve and acceleration preset
            /// values are "1". The helicopter Zoom is on DPadUp, and neither domain binds Ping or
            /// RepairGadget2.
            /// </summary>
            private static FlightScheme BuildBf3Classic()
            {
                var scheme = new FlightScheme
                {
                    Title = "Battlefield 3 | Classic Alternate",
                    Subtitle = "RT/LT Throttle | LB Fire | RB Countermeasures | Linear 1:1 BF3 Stick Response | Zero Assist",
                    BasePresetType = FlightPresetType.Bf3Classic
                }.EnsureBaselineTables();

                scheme
                    .AddGstInput("GstInput.OptionHelicopterAssist", "0")
                    .AddGstInput("GstInput.OptionPlaneAssist", "0")
                    .AddGstInput("GstInput.OptionPlaneTerrainAvoidance", "0")
                    .AddGstInput("GstInput.OptionAirplanePilotControl", "1")
                    .AddGstInput("GstInput.PlaneFreelookDecouple", "1")
                    .AddGstInput("GstInput.VehicleAimRelativeControl", "0")
                    .AddGstInput("GstInput.VehicleDecoupleAimingController", "1")
                    .AddGstInput("GstInput.ControllerAimingCurveVehicle", "1")
                    .AddGstInput("GstInput.ControllerAimingCurveVehicleZoom", "1")
                    .AddGstInput("GstInput.ControllerAccelerationPresetsVehicle", "1")
                    .AddGstInput("GstInput.StickAimingAccelerationAmountVehicle", "0.000000")
                    .AddGstInput("GstInput.Scheme2Buttons", "1")
                    .AddGstInput("GstInput.Scheme2Sticks", "0")
                    .AddGstInput("GstInput.Scheme2FlipY", "1")
                    .AddGstInput("GstInput.Scheme2FlipCameraY", "0")
                    .AddGstInput("GstInput.Scheme5Buttons", "1")
                    .AddGstInput("GstInput.Scheme5Sticks", "0")
                    .AddGstInput("GstInput.Scheme5FlipY", "1")
                    .AddGstInput("GstInput.Scheme1Buttons", "0")
                    .AddGstInput("GstInput.Scheme1Sticks", "0")
                    .AddGstInput("GstInput.Scheme1FlipY", "0")
                    .AddGstInput("GstInput.Scheme1FlipCameraY", "0")
                    .AddGstInput("GstInput.Scheme3Buttons", "0")
                    .AddGstInput("GstInput.Scheme3Sticks", "0")
                    .AddGstInput("GstInput.Scheme3FlipY", "0")
                    .AddGstInput("GstInput.Scheme4Buttons", "0")
                    .AddGstInput("GstInput.Scheme4Sticks", "0")
                    .AddGstInput("GstInput.Scheme4FlipY", "0");

                scheme.BindHeliAction("Ascend", PadInput.RightTrigger_RT)
                      .BindHeliAction("Descend", PadInput.LeftTrigger_LT)
                      .BindHeliAction("Fire", PadInput.LeftBumper_LB)
                      .BindHeliAction("Countermeasures", PadInput.RightBumper_RB)
                      .BindHeliAction("Zoom", PadInput.DPadUp)
                      .BindHeliAction("Freelook", PadInput.DPadDown)
                      .BindHeliAction("ChaseCam", PadInput.LeftStickClick)
                      .BindHeliAction("SwapWeapon", PadInput.ButtonY_Tri)
                      .BindHeliAction("ReloadExit", PadInput.ButtonX_Square)
                      .BindHeliAction("SwitchSeat", PadInput.ButtonA_Cross);

                scheme.BindJetAction("Ascend", PadInput.RightTrigger_RT)
                      .BindJetAction("Descend", PadInput.LeftTrigger_LT)
                      .BindJetAction("Afterburner", PadInput.LeftStickClick)
                      .BindJetAction("Fire", PadInput.LeftBumper_LB)
                      .BindJetAction("Countermeasures", PadInput.RightBumper_RB)
                      .BindJetAction("Zoom", PadInput.RightStickClick)
                      .BindJetAction("Freelook", PadInput.DPadDown)
                      .BindJetAction("ChaseCam", PadInput.DPadUp)
                      .BindJetAction("SwapWeapon", PadInput.ButtonY_Tri)
                      .BindJetAction("ReloadExit", PadInput.ButtonX_Square);

                return scheme;
            }

            /// <summary>
            /// Differs from the other custom presets: VehicleDecoupleAimingController is "0", the
            /// curves and acceleration preset are "3", and the acceleration amount is 0.5. RB is
            /// Zoom and DPadLeft is Countermeasures.
            /// </summary>
            private static FlightScheme BuildBf2042Alternate()
            {
                var scheme = new FlightScheme
                {
                    Title = "Battlefield 2042 | Alternate",
                    Subtitle = "RT/LT Ascend & Descend | LB Fire | RB Zoom/Spot | D-Pad Left Flares | 2042 Curves",
                    BasePresetType = FlightPresetType.Bf2042Alternate
                }.EnsureBaselineTables();

                scheme
                    .AddGstInput("GstInput.OptionHelicopterAssist", "0")
                    .AddGstInput("GstInput.OptionPlaneAssist", "0")
                    .AddGstInput("GstInput.OptionPlaneTerrainAvoidance", "0")
                    .AddGstInput("GstInput.OptionAirplanePilotControl", "1")
                    .AddGstInput("GstInput.PlaneFreelookDecouple", "1")
                    .AddGstInput("GstInput.VehicleAimRelativeControl", "0")
                    .AddGstInput("GstInput.VehicleDecoupleAimingController", "0")
                    .AddGstInput("GstInput.ControllerAimingCurveVehicle", "3")
                    .AddGstInput("GstInput.ControllerAimingCurveVehicleZoom", "3")
                    .AddGstInput("GstInput.ControllerAccelerationPresetsVehicle", "3")
                    .AddGstInput("GstInput.StickAimingAccelerationAmountVehicle", "0.500000")
                    .AddGstInput("GstInput.Scheme2Buttons", "1")
                    .AddGstInput("GstInput.Scheme2Sticks", "0")
                    .AddGstInput("GstInput.Scheme2FlipY", "1")
                    .AddGstInput("GstInput.Scheme2FlipCameraY", "0")
                    .AddGstInput("GstInput.Scheme5Buttons", "1")
                    .AddGstInput("GstInput.Scheme5Sticks", "0")
                    .AddGstInput("GstInput.Scheme5FlipY", "1")
                    .AddGstInput("GstInput.Scheme1Buttons", "0")
                    .AddGstInput("GstInput.Scheme1Sticks", "0")
                    .AddGstInput("GstInput.Scheme1FlipY", "0")
                    .AddGstInput("GstInput.Scheme1FlipCameraY", "0")
                    .AddGstInput("GstInput.Scheme3Buttons", "0")
                    .AddGstInput("GstInput.Scheme3Sticks", "0")
                    .AddGstInput("GstInput.Scheme3FlipY", "0")
                    .AddGstInput("GstInput.Scheme4Buttons", "0")
                    .AddGstInput("GstInput.Scheme4Sticks", "0")
                    .AddGstInput("GstInput.Scheme4FlipY", "0");

                scheme.BindHeliAction("Ascend", PadInput.RightTrigger_RT)
                      .BindHeliAction("Descend", PadInput.LeftTrigger_LT)
                      .BindHeliAction("Fire", PadInput.LeftBumper_LB)
                      .BindHeliAction("Zoom", PadInput.RightBumper_RB)
                      .BindHeliAction("Countermeasures", PadInput.DPadLeft)
                      .BindHeliAction("Freelook", PadInput.DPadUp)
                      .BindHeliAction("ChaseCam", PadInput.RightStickClick)
                      .BindHeliAction("SwapWeapon", PadInput.ButtonY_Tri)
                      .BindHeliAction("ReloadExit", PadInput.ButtonX_Square)
                      .BindHeliAction("SwitchSeat", PadInput.ButtonA_Cross);

                scheme.BindJetAction("Ascend", PadInput.RightTrigger_RT)
                      .BindJetAction("Descend", PadInput.LeftTrigger_LT)
                      .BindJetAction("Afterburner", PadInput.LeftStickClick)
                      .BindJetAction("Fire", PadInput.LeftBumper_LB)
                      .BindJetAction("Zoom", PadInput.RightBumper_RB)
                      .BindJetAction("Countermeasures", PadInput.DPadLeft)
                      .BindJetAction("Freelook", PadInput.DPadDown)
                      .BindJetAction("ChaseCam", PadInput.RightStickClick)
                      .BindJetAction("SwapWeapon", PadInput.ButtonY_Tri)
                      .BindJetAction("ReloadExit", PadInput.ButtonX_Square);

                return scheme;
            }

            /// <summary>
            /// Makes no BindAction calls, so the bindings stay as the EngineBindings defaults.
            /// Scheme2Buttons and Scheme5Buttons are "0", so BuildConfiguredScheme binds the
            /// throttle to a stick instead of the triggers.
            /// </summary>
            private static FlightScheme BuildBf6Stock()
            {
                var scheme = new FlightScheme
                {
                    Title = "Battlefield 6 - Stock Default",
                    Subtitle = "Restores stock Battlefield 6 flight settings and default controls",
                    BasePresetType = FlightPresetType.Bf6StockReset
                }.EnsureBaselineTables();

                scheme
                    .AddGstInput("GstInput.OptionHelicopterAssist", "1")
                    .AddGstInput("GstInput.OptionPlaneAssist", "0")
                    .AddGstInput("GstInput.OptionPlaneTerrainAvoidance", "1")
                    .AddGstInput("GstInput.OptionAirplanePilotControl", "1")
                    .AddGstInput("GstInput.PlaneFreelookDecouple", "0")
                    .AddGstInput("GstInput.VehicleAimRelativeControl", "0")
                    .AddGstInput("GstInput.VehicleDecoupleAimingController", "0")
                    .AddGstInput("GstInput.ControllerAimingCurveVehicle", "0")
                    .AddGstInput("GstInput.ControllerAimingCurveVehicleZoom", "0")
                    .AddGstInput("GstInput.ControllerAccelerationPresetsVehicle", "0")
                    .AddGstInput("GstInput.StickAimingAccelerationAmountVehicle", "0.700000")
                    .AddGstInput("GstInput.Scheme1Buttons", "0")
                    .AddGstInput("GstInput.Scheme1Sticks", "0")
                    .AddGstInput("GstInput.Scheme1FlipY", "0")
                    .AddGstInput("GstInput.Scheme1FlipCameraY", "0")
                    .AddGstInput("GstInput.Scheme2Buttons", "0")
                    .AddGstInput("GstInput.Scheme2Sticks", "0")
                    .AddGstInput("GstInput.Scheme2FlipY", "1")
                    .AddGstInput("GstInput.Scheme2FlipCameraY", "0")
                    .AddGstInput("GstInput.Scheme3Buttons", "0")
                    .AddGstInput("GstInput.Scheme3Sticks", "0")
                    .AddGstInput("GstInput.Scheme3FlipY", "0")
                    .AddGstInput("GstInput.Scheme4Buttons", "0")
                    .AddGstInput("GstInput.Scheme4Sticks", "0")
                    .AddGstInput("GstInput.Scheme4FlipY", "0")
                    .AddGstInput("GstInput.Scheme5Buttons", "0")
                    .AddGstInput("GstInput.Scheme5Sticks", "0")
                    .AddGstInput("GstInput.Scheme5FlipY", "1");

                return scheme;
            }


            /// <summary>
            /// Built once when the class is first used. The read-only interface stops entries from
            /// being replaced through it, but each FlightScheme is shared and can still be changed,
            /// so changes should go through Clone or BuildConfiguredScheme.
            /// </summary>
            public static readonly IReadOnlyDictionary<FlightPresetType, FlightScheme> Schemes =
                new Dictionary<FlightPresetType, FlightScheme>
                {
                    [FlightPresetType.Bf4Veteran] = BuildBf4Veteran(),
                    [FlightPresetType.Bf3Classic] = BuildBf3Classic(),
                    [FlightPresetType.Bf2042Alternate] = BuildBf2042Alternate(),
                    [FlightPresetType.Bf6StockReset] = BuildBf6Stock()
                };
        }
    }
}
