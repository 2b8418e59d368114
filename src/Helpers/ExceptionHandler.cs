namespace FlightDeck_BF6_Flight_Configurator.Helpers;

/// <summary>
/// Keeps an error log beside the exe, next to flightdeck.settings.json.
/// </summary>
public static class ExceptionHandler
{
    public static string LogFilePath => Path.Combine(AppContext.BaseDirectory, "flightdeck.errors.log");

    /// <summary>
    /// Appends a timestamped entry with the message and stack trace. A failure to write the log
    /// is swallowed, so logging never raises a second error.
    /// </summary>
    public static void LogError(Exception ex)
    {
        try
        {
            File.AppendAllText(LogFilePath, $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {ex.GetType().FullName}: {ex.Message}{Environment.NewLine}{ex.StackTrace}{Environment.NewLine}{Environment.NewLine}");
        }
        catch { }
    }
}
