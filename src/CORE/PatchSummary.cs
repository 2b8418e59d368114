/*
 * Immutable record carrying a success flag, a message, updated and injected counts, and a backup
 * path.
 */
using static FlightDeck_BF6_Flight_Configurator.CORE.FlightPresets;

namespace FlightDeck_BF6_Flight_Configurator.CORE
{
    public sealed record PatchSummary(
bool Success,
string Message,
int UpdatedCount,
int InjectedCount,
string BackupPath);
}
