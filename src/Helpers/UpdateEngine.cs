using System.Net.Http;

namespace FlightDeck_BF6_Flight_Configurator.Helpers;

/// <summary>
/// Compares this build's version with the one the update feed publishes.
/// </summary>
public static class UpdateEngine
{
    public static readonly string currentVersion = "1.0.0";

    private const string DefaultFeedUrl = "https://studio.example/flightdeck/version.txt";
    private const string DownloadPage = "https://studio.example/";

    /// <summary>
    /// FLIGHTDECK_UPDATE_URL, when set, replaces the default feed address.
    /// </summary>
    private static string FeedUrl
    {
        get
        {
            var fromEnvironment = Environment.GetEnvironmentVariable("FLIGHTDECK_UPDATE_URL");
            return string.IsNullOrWhiteSpace(fromEnvironment) ? DefaultFeedUrl : fromEnvironment!.Trim();
        }
    }

    /// <summary>
    /// Reads the feed's plain-text version and tells the user only when it is newer. Any failure,
    /// an unreachable feed or an answer that is not a version, goes to the error log and shows
    /// nothing.
    /// </summary>
    public static async Task CheckForUpdatesAsync()
    {
        try
        {
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
            var latest = Version.Parse((await client.GetStringAsync(FeedUrl)).Trim());
            if (latest <= Version.Parse(currentVersion)) return;

            MessageBox.Show(MainForm.Instance,
                $"FLIGHT DECK v{latest} is available (you have v{currentVersion}).\nDownload it from {DownloadPage}",
                "Update Available", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch (Exception ex)
        {
            ExceptionHandler.LogError(ex);
        }
    }
}
