/*
 * Compile-time constants for the plugin: its licensing module id, the logging endpoints, and the
 * project, source and release labels that EntryPoint adds to log events and Sentry tags.
 */
namespace Plugin
{
	/// <summary>
	///     Константы плагина.
	/// </summary>
	public static class Consts
	{
		/// <summary>
		/// Идентификатор модуля лицензирования iikoFront API
		/// </summary>
		public const int PluginLicenseModuleId = 21016318;

		public const string SentryDsn =
			"https://SENTRY_PUBLIC_KEY@sentry.example/PROJECT_ID";

		public const string ElkUrl = "https://logs.example";
		
		public const string ReleaseVersion = "6.3.9";
		
		/// <summary>
		/// ReleaseType is also used as the Sentry environment and is passed to the plugin's Run
		/// call.
		/// </summary>
		public const string ReleaseType = "dev";
		
		public const string ProjectName = "iiko-sailplay";
		
		public const string SourceName = "plugin";
		
		public const string PluginName = "SailPlayPlugin";
	}
}
