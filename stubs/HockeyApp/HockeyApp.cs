// Stand-in for the HockeyApp Android SDK (CrashManager, MetricsManager): registration does nothing; no reports are sent.
using Android.App;
using Android.Content;

namespace HockeyApp.Android
{
	public static class CrashManager
	{
		public static void Register(Context context, string appIdentifier)
		{
		}
	}
}

namespace HockeyApp.Android.Metrics
{
	public static class MetricsManager
	{
		public static void Register(Context context, Application application, string appIdentifier)
		{
		}
	}
}
