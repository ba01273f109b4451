/*
 * Dispatches a parsed command-line verb to its action: running the web administration host in the
 * console or as a Windows service, installing, uninstalling, starting, stopping or restarting that
 * service, or generating a certificate. The service manager is created lazily, so only the service
 * verbs construct it. The run path prints the configuration file paths and builds a generic host
 * with Windsor dependency injection, Kestrel and Serilog. Kestrel's listeners come from the web
 * configuration bindings through ConfigureKestrel.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using Castle.Windsor.MsDependencyInjection;
using DasMulli.Win32.ServiceUtils;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Rebex.BuruSftp.Common.Data;
using Rebex.BuruSftp.Shared;
using Rebex.SftpServer.AdminWeb.Cli;
using Rebex.SftpServer.Cli;
using Rebex.SftpServer.WebConfig;
using Serilog;
using Spectre.Console;

namespace Rebex.SftpServer.AdminWeb;


/// <summary>
/// Represents the main application controller which dispatches CLI verb options
/// to their actions
/// </summary>
public class AppController
{
	private readonly WebConfiguration _webConfiguration;
	private readonly Lazy<ServiceManager> _serviceManager;

	/// <summary>
	/// Array of supported CLI verb option types
	/// </summary>
	public static Type[] VerbOptionsTypes { get; } =
	new[]
	{
		typeof(RunCliOptions),
		typeof(SvcRestartCliOptions),
		typeof(SvcInstallCliOptions),
		typeof(SvcStartCliOptions),
		typeof(SvcStopCliOptions),
		typeof(SvcUninstallCliOptions),
		typeof(CertGenCliOptions),
		typeof(HelpCliOptions),
		typeof(WindowsHelpCliOptions)
	};

	public AppController(WebConfiguration webConfiguration)
	{
		_webConfiguration = webConfiguration ?? throw new ArgumentNullException(nameof(webConfiguration));
		// Lazy creation means the run and certgen verbs never construct a ServiceManager; the
		// first service verb creates it and later uses share that one instance.
		_serviceManager = new Lazy<ServiceManager>(() => new ServiceManager(ServiceIds.WebAdmin, "BuruWebAdministration", ServiceDescriptions.WebAdmin));
	}

	/// <summary>
	/// Runs a verb based on its options, performing all the verb actions
	/// </summary>
	/// <param name="verbOptions">The parsed verb options.</param>
	/// <param name="context">The app context.</param>
	public void Run(VerbOptionsBase verbOptions, AppContext context)
	{
		// Verbs without a case here, such as the help verbs listed in VerbOptionsTypes, fall
		// through to the NotSupportedException below.
		switch (verbOptions)
		{
			case RunCliOptions options:
				Run(options, context);
				return;
			case SvcInstallCliOptionsBase options:
				_serviceManager.Value.InstallService(options);
				return;
			case SvcUninstallCliOptionsBase options:
				_serviceManager.Value.UninstallService();
				return;
			case SvcRestartCliOptionsBase options:
				_serviceManager.Value.RestartService();
				return;
			case SvcStartCliOptionsBase options:
				Start(options);
				return;
			case SvcStopCliOptionsBase options:
				_serviceManager.Value.StopService();
				return;
			case CertGenCliOptions options:
				CertificatesHelper.CertGenVerb(options);
				return;
		}

		throw new NotSupportedException($"Verb {verbOptions.GetType().FullName} is not supported.");
	}

	private void Run(RunCliOptions options, AppContext context)
	{
		AnsiConsole.MarkupLine($"Buru SFTP Server version [s]{ReleaseInfo.versionString}[/]");
		AnsiConsole.MarkupLine($"Loading configuration [s]{AppPaths.ConfigurationFilePath.EscapeMarkup()}[/]");
		AnsiConsole.MarkupLine($"Loading web configuration [s]{AppPaths.WebConfigFilePath.EscapeMarkup()}[/]");
		AnsiConsole.MarkupLine($"Loading aliases [s]{AppPaths.AliasesIndexFilePath.EscapeMarkup()}[/]");
		AnsiConsole.MarkupLine($"Loading users [s]{AppPaths.UsersIndexFilePath.EscapeMarkup()}[/]");

		// When ClientApp is not under the current directory, the process switches to the
		// executable's folder, so the content root set below resolves files relative to the
		// install location; a null folder name raises InvalidOperationException.
		if (!Directory.Exists("ClientApp"))
		{
			string rootDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? throw new InvalidOperationException();
			Directory.SetCurrentDirectory(rootDirectory);
		}

		// The content root is read from the current directory, so this must come after the
		// directory switch above; ConfigureKestrel supplies the listeners.
		IHost host = Host.CreateDefaultBuilder()
			.UseServiceProviderFactory(new WindsorServiceProviderFactory())
			.ConfigureWebHost(builder => builder
				.UseKestrel(ConfigureKestrel)
				.UseContentRoot(Directory.GetCurrentDirectory())
				.UseStartup<Startup>()
			)
			.UseSerilog()
			.Build();

		// In service mode, Win32ServiceHost.Run blocks and hands the host to
		// RebexSftpServerService to drive its lifetime; otherwise the host is started and run from
		// the console.
		if (options.RunAsService)
		{
			var rebexSftpServerService = new RebexSftpServerService(host, context);
			var serviceHost = new Win32ServiceHost(rebexSftpServerService);
			serviceHost.Run();
		}
		else
		{
			// The finally block disposes the host lifetime and the host even when Start or the
			// wait throws.
			try
			{
				host.Start();
				Console.WriteLine("Press CTRL+C to exit");
				context.RunUntilCancelled();
				host.WaitForShutdown();
			}
			finally
			{
				(host.Services.GetService<IHostLifetime>() as IDisposable)?.Dispose();
				host.Dispose();
			}
		}
	}

	private void Start(SvcStartCliOptionsBase options)
	{
		try
		{
			// Listening endpoints are printed only after the service has started.
			_serviceManager.Value.StartService();
			_webConfiguration.PrintListeningEndpoints();
		}
		catch (System.ServiceProcess.TimeoutException e)
		{
			// On a start timeout the user is pointed to running the executable in the console, the
			// error is reported, and it is rethrown so the caller still sees the failure.
			ServiceManager.PrintStartFollowUpHelpMessage("burusftpwa.exe run");
			ErrorReporter.Capture(e);
			throw;
		}
	}

	internal static void PrintKestrelListenMessage(string protocol, IPEndPoint endpoint)
	{
		string message = $"{protocol}://{endpoint}";
		AnsiConsole.MarkupLine($"Listening on [s]{message.EscapeMarkup()}[/]");
	}

	private void ConfigureKestrel(KestrelServerOptions options)
	{
		// A null or empty binding list stops startup with an ApplicationException.
		if (_webConfiguration.Bindings == null || _webConfiguration.Bindings.Length == 0)
			throw new ApplicationException("Server has no bindings. It cannot be started.");

		// Each binding can yield several endpoint and certificate pairs, and each pair gets its
		// own listener: HTTPS when it has a certificate, plain HTTP when it does not.
		foreach (var pair in _webConfiguration.Bindings.SelectMany(binding => binding.GetEndpointCertificatePairs()))
			options.Listen(pair.Endpoint,
				cfg =>
				{
					if (pair.X509Certificate2 != null)
					{
						cfg.UseHttps(pair.X509Certificate2);
						PrintKestrelListenMessage("https", pair.Endpoint);
					}
					else
					{
						PrintKestrelListenMessage("http", pair.Endpoint);
					}
				});
	}
}
