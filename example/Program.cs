using System;
using Plugin;
using Resto.Front.Api;

namespace Example
{
	/// <summary>
	///     The host's part: fills iikoFront's context, creates the plug-in as iikoFront does at start
	///     and disposes it as iikoFront does at shutdown.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			// Filled before EntryPoint is created, which reads both; args needs three items
			// (terminal, restaurant, department code).
			PluginContext.Log = new HostLog(Console.Out);
			PluginContext.Operations = new HostOperations(
				new Terminal { Id = Guid.NewGuid(), Name = args[0] },
				new Restaurant { Name = args[1], DepartmentCode = args[2] });

			var plugin = new EntryPoint();
			Console.ReadLine();
			plugin.Dispose();
		}
	}
}
