/*
 * Builds and describes the engine's key-binding settings, each a group of four string entries
 * named GstKeyBinding.<domain>.<concept>.<slot> with .axis, .button, .negate and .type suffixes.
 * GetDefaultKeyBindingTable produces a full default table for one domain. ActionSlots maps
 * configurator action names onto concept and slot pairs in that table. PadInput supplies
 * ready-made controller bindings, and PadBind.ToProfSaveLines turns one of them into entries of
 * the same shape. A caller can look up an action's slots, resolve a pad key to a PadBind, and
 * overwrite the matching four entries in the default table.
 */
using System;
using System.Collections.Generic;

namespace FlightDeck_BF6_Flight_Configurator.CORE
{
    /// <summary>
    /// Holds only static members and nested types; no instance state is used.
    /// </summary>
    public class EngineBindings
    {

        /// <summary>
        /// Returns a fresh dictionary on each call, so callers may change it without affecting
        /// later calls. The domain string is inserted into every key exactly as given, while the
        /// jet check below ignores case: with domain "Jet" the keys read GstKeyBinding.Jet... and
        /// the sprint slots are still added.
        /// </summary>
        public static Dictionary<string, string> GetDefaultKeyBindingTable(string domain)
        {
            // The ordinal comparer makes key lookups case-sensitive, so a caller must use the same
            // casing of domain and concept that built the table.
            var table = new Dictionary<string, string>(StringComparer.Ordinal);

            // Writes the four entries for one concept slot; the indexer overwrites, so seeding the
            // same concept and slot twice keeps the later values. For domain "jet",
            // Seed("ConceptBrake", 0, 0, 57, 0, 2) yields GstKeyBinding.jet.ConceptBrake.0.axis =
            // "0", .button = "57", .negate = "0" and .type = "2".
            void Seed(string concept, int slot, int axis, int button, int negate, int type)
            {
                string prefix = $"GstKeyBinding.{domain}.{concept}.{slot}";
                table[prefix + ".axis"] = axis.ToString();
                table[prefix + ".button"] = button.ToString();
                table[prefix + ".negate"] = negate.ToString();
                // The type number matches the DeviceType values declared below (0 Mouse, 1
                // Controller, 2 Keyboard, 3 Joystick), and rows with axis 56 use the value of
                // PadInput.PadButtonAxis.
                table[prefix + ".type"] = type.ToString();
            }

            // Each concept and slot pair appears once, so the 90 unconditional calls give 360
            // entries. Slot numbers within a concept run from 0 without gaps, and ActionSlots
            // refers to some of them by index.
            Seed("ConceptAbilityChoice3", 0, axis: 56, button: 6, negate: 0, type: 1);
            Seed("ConceptBrake", 0, axis: 0, button: 57, negate: 0, type: 2);
            Seed("ConceptBrake", 1, axis: 0, button: 29, negate: 1, type: 2);
            Seed("ConceptBrake", 2, axis: 56, button: 60, negate: 1, type: 1);
            Seed("ConceptBrake", 3, axis: 56, button: 60, negate: 0, type: 1);
            Seed("ConceptBrake", 4, axis: 56, button: 60, negate: 1, type: 3);
            Seed("ConceptBreathControl", 0, axis: 56, button: 8, negate: 0, type: 0);
            Seed("ConceptBreathControl", 1, axis: 0, button: 47, negate: 0, type: 2);
            Seed("ConceptBreathControl", 2, axis: 56, button: 1, negate: 0, type: 1);
            Seed("ConceptCameraPitch", 0, axis: 10, button: 60, negate: 0, type: 1);
            Seed("ConceptCameraPitch", 1, axis: 0, button: 208, negate: 1, type: 2);
            Seed("ConceptCameraPitch", 2, axis: 0, button: 200, negate: 0, type: 2);
            Seed("ConceptCameraPitch", 3, axis: 56, button: 60, negate: 0, type: 3);
            Seed("ConceptCameraPitch", 4, axis: 1, button: 8, negate: 0, type: 0);
            Seed("ConceptCameraYaw", 0, axis: 9, button: 60, negate: 0, type: 1);
            Seed("ConceptCameraYaw", 1, axis: 0, button: 203, negate: 1, type: 2);
            Seed("ConceptCameraYaw", 2, axis: 0, button: 205, negate: 0, type: 2);
            Seed("ConceptCameraYaw", 3, axis: 56, button: 60, negate: 0, type: 3);
            Seed("ConceptCameraYaw", 4, axis: 0, button: 8, negate: 0, type: 0);
            Seed("ConceptChangeVehicle", 0, axis: 0, button: 18, negate: 0, type: 2);
            Seed("ConceptChangeVehicle", 1, axis: 56, button: 60, negate: 0, type: 1);
            Seed("ConceptFire", 0, axis: 0, button: 157, negate: 0, type: 2);
            Seed("ConceptFire", 1, axis: 56, button: 15, negate: 0, type: 1);
            Seed("ConceptFire", 2, axis: 56, button: 0, negate: 0, type: 0);
            Seed("ConceptFlickLookForward", 0, axis: 56, button: 60, negate: 0, type: 1);
            Seed("ConceptFlickLookForward", 1, axis: 0, button: 255, negate: 0, type: 2);
            Seed("ConceptFlickLookForward", 2, axis: 0, button: 255, negate: 1, type: 2);
            Seed("ConceptFlickLookSide", 0, axis: 56, button: 60, negate: 0, type: 1);
            Seed("ConceptFlickLookSide", 1, axis: 0, button: 255, negate: 0, type: 2);
            Seed("ConceptFlickLookSide", 2, axis: 0, button: 255, negate: 1, type: 2);
            Seed("ConceptGraniteScoreboardMenu", 0, axis: 0, button: 15, negate: 0, type: 2);
            Seed("ConceptGyroButton", 0, axis: 56, button: 60, negate: 0, type: 1);
            Seed("ConceptMapSize", 0, axis: 0, button: 50, negate: 0, type: 2);
            Seed("ConceptMoveFB", 0, axis: 0, button: 17, negate: 0, type: 2);
            Seed("ConceptMoveFB", 1, axis: 0, button: 31, negate: 1, type: 2);
            Seed("ConceptMoveFB", 2, axis: 56, button: 15, negate: 0, type: 1);
            Seed("ConceptMoveFB", 3, axis: 56, button: 60, negate: 0, type: 3);
            Seed("ConceptMoveFB", 4, axis: 56, button: 60, negate: 1, type: 3);
            Seed("ConceptMoveFB", 5, axis: 56, button: 14, negate: 1, type: 1);
            Seed("ConceptNextPosition", 0, axis: 56, button: 5, negate: 0, type: 1);
            Seed("ConceptNextPosition", 1, axis: 0, button: 255, negate: 0, type: 2);
            Seed("ConceptPingClear", 0, axis: 0, button: 255, negate: 0, type: 2);
            Seed("ConceptPingClear", 1, axis: 56, button: 60, negate: 0, type: 1);
            Seed("ConceptPingInput", 0, axis: 0, button: 16, negate: 0, type: 2);
            Seed("ConceptPingInput", 1, axis: 56, button: 0, negate: 0, type: 1);
            Seed("ConceptPingInput", 2, axis: 56, button: 2, negate: 0, type: 0);
            Seed("ConceptPitch", 0, axis: 0, button: 208, negate: 0, type: 2);
            Seed("ConceptPitch", 1, axis: 0, button: 200, negate: 1, type: 2);
            Seed("ConceptPitch", 2, axis: 10, button: 60, negate: 1, type: 1);
            Seed("ConceptPitch", 3, axis: 1, button: 8, negate: 1, type: 0);
            Seed("ConceptPitch", 4, axis: 56, button: 60, negate: 0, type: 3);
            Seed("ConceptPitch", 5, axis: 56, button: 60, negate: 1, type: 3);
            Seed("ConceptQuickLoadout", 0, axis: 0, button: 21, negate: 0, type: 2);
            Seed("ConceptRoll", 0, axis: 0, button: 203, negate: 1, type: 2);
            Seed("ConceptRoll", 1, axis: 0, button: 205, negate: 0, type: 2);
            Seed("ConceptRoll", 2, axis: 9, button: 60, negate: 0, type: 1);
            Seed("ConceptRoll", 3, axis: 56, button: 60, negate: 0, type: 3);
            Seed("ConceptRoll", 4, axis: 0, button: 8, negate: 0, type: 0);
            Seed("ConceptRoll", 5, axis: 56, button: 60, negate: 1, type: 3);
            Seed("ConceptScoreboard", 0, axis: 0, button: 255, negate: 0, type: 2);
            Seed("ConceptSelectInventoryItem1", 0, axis: 0, button: 2, negate: 0, type: 2);
            Seed("ConceptSelectInventoryItem1", 1, axis: 56, button: 4, negate: 0, type: 1);
            Seed("ConceptSelectInventoryItem2", 0, axis: 0, button: 3, negate: 0, type: 2);
            Seed("ConceptSelectInventoryItem2", 1, axis: 56, button: 60, negate: 0, type: 1);
            Seed("ConceptSelectPosition2", 0, axis: 0, button: 60, negate: 0, type: 2);
            Seed("ConceptSelectPosition3", 0, axis: 0, button: 61, negate: 0, type: 2);
            Seed("ConceptSelectPosition4", 0, axis: 0, button: 62, negate: 0, type: 2);
            Seed("ConceptSelectPosition5", 0, axis: 0, button: 63, negate: 0, type: 2);
            Seed("ConceptSelectPosition6", 0, axis: 0, button: 64, negate: 0, type: 2);
            Seed("ConceptSplitMapQuickLoadout", 0, axis: 56, button: 13, negate: 0, type: 1);
            // Only the jet domain, compared ignoring case, gets the three ConceptSprint slots,
            // which raises the table to 372 entries; a lookup of ConceptSprint keys in any other
            // domain's table finds none.
            if (string.Equals(domain, "jet", StringComparison.OrdinalIgnoreCase))
            {
                Seed("ConceptSprint", 0, axis: 0, button: 42, negate: 0, type: 2);
                Seed("ConceptSprint", 1, axis: 56, button: 10, negate: 0, type: 1);
                Seed("ConceptSprint", 2, axis: 56, button: 60, negate: 0, type: 3);
            }
            Seed("ConceptSwitchInventoryItem", 0, axis: 0, button: 33, negate: 0, type: 2);
            Seed("ConceptSwitchInventoryItem", 1, axis: 16, button: 8, negate: 0, type: 0);
            Seed("ConceptSwitchInventoryItem", 2, axis: 56, button: 4, negate: 0, type: 1);
            Seed("ConceptSwitchToDynamicGadget1", 0, axis: 0, button: 4, negate: 0, type: 2);
            Seed("ConceptSwitchToDynamicGadget1", 1, axis: 56, button: 2, negate: 0, type: 1);
            Seed("ConceptSwitchToDynamicGadget1", 2, axis: 56, button: 4, negate: 0, type: 0);
            Seed("ConceptSwitchToDynamicGadget2", 0, axis: 0, button: 5, negate: 0, type: 2);
            Seed("ConceptSwitchToDynamicGadget2", 1, axis: 56, button: 3, negate: 0, type: 1);
            Seed("ConceptSwitchToDynamicGadget2", 2, axis: 56, button: 3, negate: 0, type: 0);
            Seed("ConceptToggleCamera", 0, axis: 0, button: 46, negate: 0, type: 2);
            Seed("ConceptToggleCamera", 1, axis: 56, button: 11, negate: 0, type: 1);
            Seed("ConceptYaw", 0, axis: 0, button: 30, negate: 1, type: 2);
            Seed("ConceptYaw", 1, axis: 0, button: 32, negate: 0, type: 2);
            Seed("ConceptYaw", 2, axis: 0, button: 60, negate: 0, type: 1);
            Seed("ConceptYaw", 3, axis: 56, button: 60, negate: 0, type: 3);
            Seed("ConceptYaw", 4, axis: 56, button: 8, negate: 0, type: 0);
            Seed("ConceptYaw", 5, axis: 56, button: 60, negate: 1, type: 3);
            Seed("ConceptZoom", 0, axis: 56, button: 1, negate: 0, type: 0);
            Seed("ConceptZoom", 1, axis: 0, button: 255, negate: 0, type: 2);
            Seed("ConceptZoom", 2, axis: 56, button: 14, negate: 0, type: 1);

            return table;
        }

        /// <summary>
        /// Maps each configurator action, matched ignoring case, to the concept slots it writes.
        /// SwapWeapon is the only action with two slots, and Ascend and ThrottleAxis share
        /// ConceptMoveFB slot 2. Each DefaultNegate repeats the negate value seeded for that slot
        /// in the default table, for example 1 for Descend's ConceptMoveFB slot 5 and for Pitch's
        /// ConceptPitch slot 2. Every slot named here is seeded with type 1, the Controller value.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, ConceptSlot[]> ActionSlots =
            new Dictionary<string, ConceptSlot[]>(StringComparer.OrdinalIgnoreCase)
            {

                ["Ascend"] = new[] { new ConceptSlot("ConceptMoveFB", 2, 0) },
                ["Descend"] = new[] { new ConceptSlot("ConceptMoveFB", 5, 1) },
                ["ThrottleAxis"] = new[] { new ConceptSlot("ConceptMoveFB", 2, 0) },

                ["Afterburner"] = new[] { new ConceptSlot("ConceptSprint", 1, 0) },

                ["Fire"] = new[] { new ConceptSlot("ConceptFire", 1, 0) },
                ["Zoom"] = new[] { new ConceptSlot("ConceptZoom", 2, 0) },
                ["Countermeasures"] = new[] { new ConceptSlot("ConceptSwitchToDynamicGadget1", 1, 0) },
                ["RepairGadget2"] = new[] { new ConceptSlot("ConceptSwitchToDynamicGadget2", 1, 0) },

                ["SwapWeapon"] = new[] {
                    new ConceptSlot("ConceptSelectInventoryItem1",  1, 0),
                    new ConceptSlot("ConceptSwitchInventoryItem",   2, 0)
                },

                ["ChaseCam"] = new[] { new ConceptSlot("ConceptToggleCamera", 1, 0) },
                ["Freelook"] = new[] { new ConceptSlot("ConceptBreathControl", 2, 0) },
                ["Ping"] = new[] { new ConceptSlot("ConceptPingInput", 1, 0) },
                ["SwitchSeat"] = new[] { new ConceptSlot("ConceptNextPosition", 0, 0) },
                ["ReloadExit"] = new[] { new ConceptSlot("ConceptAbilityChoice3", 0, 0) },

                ["Yaw"] = new[] { new ConceptSlot("ConceptYaw", 2, 0) },
                ["Pitch"] = new[] { new ConceptSlot("ConceptPitch", 2, 1) },
                ["Roll"] = new[] { new ConceptSlot("ConceptRoll", 2, 0) },
            };

        /// <summary>
        /// Predefined controller bindings, all with DeviceType.Controller; sticks are identified by
        /// their axis number and buttons by their button number on the shared PadButtonAxis.
        /// </summary>
        public static class PadInput
        {
            /// <summary>
            /// Axis value shared by every pad button binding, while the sticks use their own axis
            /// numbers.
            /// </summary>
            public const int PadButtonAxis = 56;
            /// <summary>
            /// Paired with PadButtonAxis this button value means unbound, but with any other axis
            /// it marks a stick binding, so IsUnbound and IsStickAxis both test both fields.
            /// </summary>
            public const int AnalogOrUnboundButtonId = 60;

            /// <summary>
            /// Each stick axis has a positive and a negative binding that differ only in Negate;
            /// for example, RightStickY_Pos and RightStickY_Neg both use axis 10.
            /// </summary>
            public static readonly PadBind LeftStickX_Pos = new PadBind(Axis: 0, Button: AnalogOrUnboundButtonId, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind LeftStickX_Neg = new PadBind(Axis: 0, Button: AnalogOrUnboundButtonId, Negate: 1, Type: DeviceType.Controller);
            public static readonly PadBind LeftStickY_Pos = new PadBind(Axis: 1, Button: AnalogOrUnboundButtonId, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind LeftStickY_Neg = new PadBind(Axis: 1, Button: AnalogOrUnboundButtonId, Negate: 1, Type: DeviceType.Controller);
            public static readonly PadBind RightStickX_Pos = new PadBind(Axis: 9, Button: AnalogOrUnboundButtonId, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind RightStickX_Neg = new PadBind(Axis: 9, Button: AnalogOrUnboundButtonId, Negate: 1, Type: DeviceType.Controller);
            public static readonly PadBind RightStickY_Pos = new PadBind(Axis: 10, Button: AnalogOrUnboundButtonId, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind RightStickY_Neg = new PadBind(Axis: 10, Button: AnalogOrUnboundButtonId, Negate: 1, Type: DeviceType.Controller);

            /// <summary>
            /// Several of these match default table rows exactly: LeftTrigger_LT is axis 56, button
            /// 14, negate 0, type 1, the same values seeded for ConceptZoom slot 2.
            /// </summary>
            public static readonly PadBind DPadUp = new PadBind(Axis: PadButtonAxis, Button: 0, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind DPadDown = new PadBind(Axis: PadButtonAxis, Button: 1, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind DPadLeft = new PadBind(Axis: PadButtonAxis, Button: 2, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind DPadRight = new PadBind(Axis: PadButtonAxis, Button: 3, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind ButtonY_Tri = new PadBind(Axis: PadButtonAxis, Button: 4, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind ButtonA_Cross = new PadBind(Axis: PadButtonAxis, Button: 5, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind ButtonX_Square = new PadBind(Axis: PadButtonAxis, Button: 6, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind ButtonB_Circle = new PadBind(Axis: PadButtonAxis, Button: 7, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind LeftStickClick = new PadBind(Axis: PadButtonAxis, Button: 10, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind RightStickClick = new PadBind(Axis: PadButtonAxis, Button: 11, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind MenuStartButton = new PadBind(Axis: PadButtonAxis, Button: 12, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind ViewSelectButton = new PadBind(Axis: PadButtonAxis, Button: 13, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind LeftTrigger_LT = new PadBind(Axis: PadButtonAxis, Button: 14, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind RightTrigger_RT = new PadBind(Axis: PadButtonAxis, Button: 15, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind LeftBumper_LB = new PadBind(Axis: PadButtonAxis, Button: 16, Negate: 0, Type: DeviceType.Controller);
            public static readonly PadBind RightBumper_RB = new PadBind(Axis: PadButtonAxis, Button: 17, Negate: 0, Type: DeviceType.Controller);
            /// <summary>
            /// Compares equal to any PadBind with axis 56, button 60, negate 0 and Controller type,
            /// since record structs use value equality; IsUnbound itself ignores Negate and Type.
            /// </summary>
            public static readonly PadBind Unbound = new PadBind(Axis: PadButtonAxis, Button: AnalogOrUnboundButtonId, Negate: 0, Type: DeviceType.Controller);

            /// <summary>Maps a native physical hardware slot key to its corresponding pad assignment.</summary>
            public static bool TryGetBindForSlot(string slotKey, out PadBind bind)
            {
                // The string switch matches exactly and case-sensitively, so "lt" or a null key
                // falls to the discard arm and yields Unbound. No stick binding is ever returned
                // here; only the listed button keys resolve.
                bind = slotKey switch
                {
                    "LT" => LeftTrigger_LT,
                    "RT" => RightTrigger_RT,
                    "LB" => LeftBumper_LB,
                    "RB" => RightBumper_RB,
                    "LS_CLICK" => LeftStickClick,
                    "RS_CLICK" => RightStickClick,
                    "DPAD_UP" => DPadUp,
                    "DPAD_DOWN" => DPadDown,
                    "DPAD_LEFT" => DPadLeft,
                    "DPAD_RIGHT" => DPadRight,
                    "BTN_NORTH" => ButtonY_Tri,     // Xbox Y / PS Triangle
                    "BTN_SOUTH" => ButtonA_Cross,   // Xbox A / PS Cross
                    "BTN_WEST" => ButtonX_Square,  // Xbox X / PS Square
                    "BTN_EAST" => ButtonB_Circle,  // Xbox B / PS Circle
                    _ => Unbound
                };
                // False exactly when the default arm was taken, because none of the named button
                // binds has button 60 on axis 56; bind is still set to Unbound in that case.
                return !bind.IsUnbound;
            }
        }

        /// <summary>
        /// Identifies one seeded slot by concept name and slot index, the same pair that Seed and
        /// ToProfSaveLines use to build key prefixes.
        /// </summary>
        public readonly record struct ConceptSlot(string Concept, int SlotIndex, int DefaultNegate = 0);

        /// <summary>
        /// Each integer value ends up as the .type entry, through the cast in ToProfSaveLines or as
        /// a raw number in the default table.
        /// </summary>
        public enum DeviceType { Mouse = 0, Controller = 1, Keyboard = 2, Joystick = 3 }

        /// <summary>
        /// Value-type binding with record equality. Negate and Type default to 0 and Controller, so
        /// a two-argument construction gives a non-negated controller bind.
        /// </summary>
        public readonly record struct PadBind(
            int Axis,
            int Button,
            int Negate = 0,
            DeviceType Type = DeviceType.Controller)
        {

            /// <summary>
            /// True only for PadButtonAxis with the unbound button id; Negate and Type are ignored,
            /// so a negated Unbound still counts as unbound.
            /// </summary>
            public bool IsUnbound => Axis == PadInput.PadButtonAxis && Button == PadInput.AnalogOrUnboundButtonId;

            /// <summary>
            /// Stick bindings reuse the unbound button id on their own axis, so this is false for
            /// pad buttons and for Unbound; RightStickX_Pos (axis 9, button 60) gives true.
            /// </summary>
            public bool IsStickAxis => Axis != PadInput.PadButtonAxis && Button == PadInput.AnalogOrUnboundButtonId;

            /// <summary>
            /// Produces the same four keys that Seed writes, so the result can be copied over the
            /// default table to replace one slot; slotIndex defaults to 0. For LeftTrigger_LT with
            /// domain "jet", concept "ConceptZoom" and slot 2, the values are "56", "14", "0" and
            /// "1".
            /// </summary>
            public Dictionary<string, string> ToProfSaveLines(string domain, string concept, int slotIndex = 0)
            {
                string prefix = $"GstKeyBinding.{domain}.{concept}.{slotIndex}";
                var lines = new Dictionary<string, string>(StringComparer.Ordinal);
                lines[prefix + ".axis"] = Axis.ToString();
                lines[prefix + ".button"] = Button.ToString();
                lines[prefix + ".negate"] = Negate.ToString();
                // Casting the enum to its integer makes the entry hold a number such as "1" rather
                // than the name "Controller".
                lines[prefix + ".type"] = ((int)Type).ToString();
                return lines;
            }
        }
    }
}
