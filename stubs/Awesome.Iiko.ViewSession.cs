// Stand-in for Awesome.Iiko.ViewSession: the WPF session that the plug-in's windows are shown in (no WPF here).
using Serilog;

namespace Awesome.Iiko.ViewSession
{
	public static class ViewSession
	{
		public static void Initialize()
		{
			Log.Information("View session opened.");
		}

		public static void Shutdown()
		{
			Log.Information("View session closed.");
		}
	}
}
