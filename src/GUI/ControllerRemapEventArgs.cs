namespace FlightDeck_BF6_Flight_Configurator.GUI;

/// <summary>
/// A remap request raised by the visual controller. Concept holds the action key, "UNBIND", or
/// an empty string for swap, copy and reset requests.
/// </summary>
public sealed class ControllerRemapEventArgs(
    string domain,
    string slotKey,
    string concept,
    bool stackAction,
    string? swapTargetSlotKey,
    bool copyToOtherVehicle,
    bool resetToDefault) : EventArgs
{
    public string Domain { get; } = domain;
    public string SlotKey { get; } = slotKey;
    public string Concept { get; } = concept;
    public bool StackAction { get; } = stackAction;
    public string? SwapTargetSlotKey { get; } = swapTargetSlotKey;
    public bool CopyToOtherVehicle { get; } = copyToOtherVehicle;
    public bool ResetToDefault { get; } = resetToDefault;
}
