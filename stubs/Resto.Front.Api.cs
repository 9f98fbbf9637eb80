// Stand-in for iikoFront's API (Resto.Front.Api): only what the plug-in calls, filled by the program that hosts it.
using System;
using System.IO;

namespace Resto.Front.Api
{
	public interface IFrontPlugin : IDisposable
	{
	}

	public static class PluginContext
	{
		public static HostLog Log { get; set; }

		public static HostOperations Operations { get; set; }
	}

	/// <summary>
	///     The host's log: one line for each call, starting with its level.
	/// </summary>
	public sealed class HostLog
	{
		private readonly TextWriter writer;

		public HostLog(TextWriter writer)
		{
			this.writer = writer;
		}

		public void Info(string message) => this.writer.WriteLine("INFO " + message);

		public void Warn(string message) => this.writer.WriteLine("WARN " + message);

		public void Error(string message) => this.writer.WriteLine("ERROR " + message);

		public void Error(string message, Exception exception) => this.writer.WriteLine("ERROR " + message + " " + exception);
	}

	public sealed class HostOperations
	{
		private readonly Terminal terminal;
		private readonly Restaurant restaurant;

		public HostOperations(Terminal terminal, Restaurant restaurant)
		{
			this.terminal = terminal;
			this.restaurant = restaurant;
		}

		public Terminal GetHostTerminal() => this.terminal;

		public Restaurant GetHostRestaurant() => this.restaurant;
	}

	public sealed class Terminal
	{
		public Guid Id { get; set; }

		public string Name { get; set; }
	}

	public sealed class Restaurant
	{
		public string Name { get; set; }

		public string DepartmentCode { get; set; }
	}
}

namespace Resto.Front.Api.Attributes
{
	/// <summary>
	///     The licence module that iikoFront checks before it creates the plug-in.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class PluginLicenseModuleIdAttribute : Attribute
	{
		public PluginLicenseModuleIdAttribute(int moduleId)
		{
			this.ModuleId = moduleId;
		}

		public int ModuleId { get; }
	}
}
