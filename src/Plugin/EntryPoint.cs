/*
 * The iikoFront host constructs this entry point and later disposes it. The constructor sets up
 * Serilog with HTTP, Sentry and host-log sinks, initializes the view session and starts the
 * SailPlay plugin, which adds its disposables to a shared stack. Dispose undoes these steps in
 * reverse order. Failures are written to the host log instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Awesome.Iiko.ViewSession;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using SailPlayPlugin;
using Serilog;
using Serilog.Events;
using Serilog.Sinks.Http;
using PluginContext = Resto.Front.Api.PluginContext;

namespace Plugin
{
	/// <inheritdoc cref="IFrontPlugin" />
	/// <summary>
	///     Входная точка в программу.
	/// </summary>
	[PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
	public sealed class EntryPoint : IFrontPlugin
	{
		/// <summary>
		///     Коллекция подписок. Заполняется в Run(),
		///     освобождается в порядке, обратном порядку подписывания. В методе Dispose().
		/// </summary>
		private readonly Stack<IDisposable> subscriptions;

		/// <summary>
		///     Конструктор. Входная точка в программу. Инициализация компонентов.
		/// </summary>
		public EntryPoint()
		{
			// The stack is created before the try, so Dispose never finds it null even if startup
			// fails.
			this.subscriptions = new Stack<IDisposable>();

			try
			{
				this.InitializeComponents();
				ViewSession.Initialize();
				SailPlayPlugin.Plugin.Run(
					this.subscriptions,
					Consts.ProjectName,
					Consts.ReleaseType,
					Consts.ReleaseVersion);

				// This is logged at Warning so that it reaches the Sentry minimum event level and
				// also appears in the host log.
				Log.Warning(
					"Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
					Consts.ProjectName,
					Consts.ReleaseVersion,
					Consts.ReleaseType);
			}
			catch (Exception e)
			{
				// The host log is used directly here because the Serilog logger may not have been
				// created.
				PluginContext.Log.Error(e.Message, e);
			}
		}

		/// <summary>
		///     Инициализация компонентов плагина.
		/// </summary>
		private void InitializeComponents()
		{
			InitializeLogger();
			SailPlayPlugin.PluginContext.Initialize();
		}

		private static void InitializeLogger()
		{
			Log.Logger = new LoggerConfiguration()
				.Enrich.WithProperty("ProjectName", Consts.ProjectName)
				.Enrich.WithProperty("SourceName", Consts.SourceName)
				.Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
				.Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
				.WriteTo.Http(Consts.ElkUrl)
				.WriteTo.Sentry(item =>
				{
					item.Dsn = Consts.SentryDsn;
					item.SendDefaultPii = true;
					item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
					item.MaxBreadcrumbs = 100;
					item.Environment = Consts.ReleaseType;
					item.Release = Consts.ReleaseVersion;
					// Information and above are kept as breadcrumbs, and only Warning and above
					// are sent to Sentry as events.
					item.MinimumBreadcrumbLevel = LogEventLevel.Information;
					item.MinimumEventLevel = LogEventLevel.Warning;
					item.DefaultTags.Add("ProjectName", Consts.ProjectName);
					item.DefaultTags.Add("SourceName", Consts.SourceName);
					item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
					item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
					AddIikoTags(item);
				})
				.WriteTo.IikoSink()
				.CreateLogger();
		}

		/// <summary>
		/// Terminal and restaurant tags are read from the host once, when the Sentry options are
		/// built, so they stay fixed for the logger's lifetime.
		/// </summary>
		private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item){
			var terminal = PluginContext.Operations.GetHostTerminal();
			item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
			item.DefaultTags.Add("TerminalName", terminal.Name);
			var restaurant = PluginContext.Operations.GetHostRestaurant();
			item.DefaultTags.Add("RestaurantName", restaurant.Name);
			item.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
		}
		/// <summary>
		///     Метод, вызываемый при закрытии плагина. Освобождает ресурсы.
		/// </summary>
		public void Dispose()
		{
			try
			{
				// InvalidComObjectException is ignored silently, and any other error is written to
				// the host log.
				SailPlayPlugin.Plugin.Stop();
			}
			catch (InvalidComObjectException)
			{
			}
			catch (Exception e)
			{
				PluginContext.Log.Error(e.Message, e);
			}

			// Popping disposes subscriptions newest first, and one failure does not stop the rest
			// from being disposed.
			while (this.subscriptions.Any())
			{
				try
				{
					this.subscriptions.Pop().Dispose();
				}
				catch (InvalidComObjectException)
				{
				}
				catch (Exception e)
				{
					PluginContext.Log.Error(e.Message, e);
				}
			}

			try
			{
				ViewSession.Shutdown();
			}
			catch (Exception e)
			{
				PluginContext.Log.Error(e.Message, e);
			}

			// Flushing comes last so messages logged during shutdown still reach the HTTP and
			// Sentry sinks.
			Log.CloseAndFlush();
			PluginContext.Log.Info("Plugin stopped.");
		}
	}
}
