// Stand-in for the Google Play plugin types that the game's interfaces name and nobody has; types
// only, nothing calls them. Not a port of the plugin.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public class PendingResult<R> { }

    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
