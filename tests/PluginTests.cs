/*
 * Runs the plug-in against a host log that writes into a StringWriter. xUnit creates a new
 * instance for each test, so the constructor resets iikoFront's static PluginContext before every
 * test, and Lines splits what the host log received. The tests check how the Serilog sink maps
 * levels, the order of start and stop, and that a failed start still reaches the host log.
 */
using System;
using System.IO;
using Plugin;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Tests
{
	/// <summary>
	///     One class, since iikoFront's PluginContext and Serilog's Log are static.
	/// </summary>
	public class PluginTests
	{
		private readonly StringWriter hostLog = new StringWriter();

		public PluginTests()
		{
			PluginContext.Log = new HostLog(this.hostLog);
			PluginContext.Operations = new HostOperations(
				new Terminal { Id = Guid.NewGuid(), Name = "Bar 1" },
				new Restaurant { Name = "Cafe", DepartmentCode = "D-01" });
		}

		/// <summary>
		/// TrimEnd drops the final newline, so the last element is the last logged line and not an
		/// empty string.
		/// </summary>
		private string[] Lines => this.hostLog.ToString().TrimEnd().Split(Environment.NewLine);

		[Fact]
		public void IikoSinkWritesEachLevelToTheHostLog()
		{
			var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger();

			logger.Error(new InvalidOperationException("boom"), "failed");
			logger.Error("error");
			logger.Information("info");
			logger.Warning("warning");

			Assert.Equal(
				new[] { "ERROR failed System.InvalidOperationException: boom", "ERROR error", "INFO info", "WARN warning" },
				this.Lines);
		}

		[Fact]
		public void StartsAndStops()
		{
			var plugin = new EntryPoint();
			Assert.Matches("WARN Start project:.*iiko-sailplay.*6.3.9.*dev", this.hostLog.ToString());

			plugin.Dispose();
			var lines = this.Lines;
			// The test requires the subscription to be released only after SailPlay has stopped.
			Assert.True(
				Array.IndexOf(lines, "INFO SailPlay subscription released.") > Array.IndexOf(lines, "INFO SailPlay stopped."));
			Assert.Equal("INFO Plugin stopped.", lines[lines.Length - 1]);
		}

		[Fact]
		public void AFailedStartIsLoggedToTheHost()
		{
			PluginContext.Operations = null;

			new EntryPoint();

			Assert.StartsWith("ERROR ", this.hostLog.ToString());
		}
	}
}
