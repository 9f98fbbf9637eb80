// Stand-in for the SailPlay core (SailPlayPlugin): not its loyalty logic, only the start and stop that EntryPoint drives.
using System;
using System.Collections.Generic;
using Serilog;

namespace SailPlayPlugin
{
	public static class PluginContext
	{
		public static void Initialize()
		{
			Log.Information("SailPlay context initialized.");
		}
	}

	public static class Plugin
	{
		public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
		{
			subscriptions.Push(new Subscription());
			Log.Information(
				"SailPlay started: {ProjectName} {ReleaseVersion} {ReleaseType}",
				projectName,
				releaseVersion,
				releaseType);
		}

		public static void Stop()
		{
			Log.Information("SailPlay stopped.");
		}

		private sealed class Subscription : IDisposable
		{
			public void Dispose()
			{
				Log.Information("SailPlay subscription released.");
			}
		}
	}
}
