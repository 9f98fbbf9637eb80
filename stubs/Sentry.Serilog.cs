// Replacement for Sentry.Serilog: a Serilog sink that hands events on to the Sentry SDK.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
	public class SentrySerilogOptions : SentryOptions
	{
		/// <summary>
		/// Levels left unset are Verbose in this stub, so every event is captured. Sentry.Serilog
		/// defaults breadcrumbs to Information and events to Error.
		/// </summary>
		public LogEventLevel MinimumBreadcrumbLevel { get; set; }

		public LogEventLevel MinimumEventLevel { get; set; }
	}

	public sealed class SentrySink : ILogEventSink, IDisposable
	{
		private readonly SentrySerilogOptions options;
		private readonly IDisposable sdk;

		public SentrySink(SentrySerilogOptions options)
		{
			this.options = options;
			this.sdk = SentrySdk.Init(options);
		}

		public void Emit(LogEvent logEvent)
		{
			var message = logEvent.RenderMessage();

			// Serilog's Verbose and Debug are Sentry's Debug; the levels above match one by one.
			var level = logEvent.Level <= LogEventLevel.Debug ? SentryLevel.Debug : (SentryLevel)(logEvent.Level - 1);
			if (logEvent.Level >= this.options.MinimumEventLevel)
			{
				SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = level });
			}

			if (logEvent.Level >= this.options.MinimumBreadcrumbLevel)
			{
				SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)(level - 1));
			}
		}

		public void Dispose()
		{
			this.sdk.Dispose();
		}
	}
}

namespace Serilog
{
	public static class SentrySinkExtensions
	{
		public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configure)
		{
			var options = new SentrySerilogOptions();
			configure(options);
			return loggerConfiguration.Sink(new SentrySink(options));
		}
	}
}
