using System.Text.Json;
using System.Text.Json.Nodes;
using static FlightDeck_BF6_Flight_Configurator.CORE.FlightPresets;

namespace FlightDeck_BF6_Flight_Configurator.CORE;

/// <summary>
/// Shared tuning state that both modes need to read.
/// </summary>
public sealed record ProfileTuningSnapshot(
    bool InvertPitch,
    StickLayoutType StickLayout,
    decimal HeliSensitivity,
    decimal JetSensitivity,
    decimal CenterDeadzone);
