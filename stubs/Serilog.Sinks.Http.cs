// Replacement for Serilog.Sinks.Http: posts log events to an address as a JSON array, in batches.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Json;

namespace Serilog.Sinks.Http
{
	public static class LoggerSinkConfigurationExtensions
	{
		public static LoggerConfiguration Http(this LoggerSinkConfiguration loggerConfiguration, string requestUri)
		{
			return loggerConfiguration.Sink(new HttpSink(requestUri), new BatchingOptions());
		}
	}

	public sealed class HttpSink : IBatchedLogEventSink
	{
		private static readonly HttpClient Client = new HttpClient();

		/// <summary>
		/// JsonFormatter writes Serilog's own JSON without the rendered message. Serilog.Sinks.Http
		/// formats events with NormalRenderedTextFormatter by default.
		/// </summary>
		private readonly JsonFormatter formatter = new JsonFormatter();
		private readonly string requestUri;

		public HttpSink(string requestUri)
		{
			this.requestUri = requestUri;
		}

		public async Task EmitBatchAsync(IReadOnlyCollection<LogEvent> batch)
		{
			var events = batch.Select(logEvent =>
			{
				var json = new StringWriter();
				this.formatter.Format(logEvent, json);
				return json.ToString();
			});
			var content = new StringContent("[" + string.Join(",", events) + "]", Encoding.UTF8, "application/json");

			// A failed post fails the batch, so that Serilog retries it.
			var response = await Client.PostAsync(this.requestUri, content);
			response.EnsureSuccessStatusCode();
		}

		public Task OnEmptyBatchAsync() => Task.CompletedTask;
	}
}
