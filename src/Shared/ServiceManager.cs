/*
 * Installs, removes, starts, stops and restarts one service identified by an id, and reports each
 * outcome on the console. Installing registers the current executable with "run --service" as its
 * command line. Starting and stopping wait up to ten seconds for the target state.
 */
using System.ServiceProcess;
using Rebex.SftpServer.Cli;
using Spectre.Console;

namespace Rebex.BuruSftp.Shared;

public class ServiceManager
{
	private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
	private readonly string _id;
	private readonly string _displayName;
	private readonly string _description;

	public ServiceManager(string id, string displayName, string description)
	{
		_id = id;
		_displayName = displayName;
		_description = description;
	}

	public static void PrintStartFollowUpHelpMessage(string command) =>
		AnsiConsole.MarkupLine($"The service did not start in time. Run [s]{command.EscapeMarkup()}[/] to see why.");

	public void InstallService(SvcInstallCliOptionsBase options)
	{
		// Quoting the executable path keeps a path containing spaces as one argument.
		ServiceController.Create(_id, $"\"{Environment.ProcessPath}\" run --service");
		AnsiConsole.MarkupLine($"Service [s]{_id}[/] installed.");
		AnsiConsole.MarkupLine($"{_displayName}: {_description}");
	}

	public void UninstallService()
	{
		using var controller = new ServiceController(_id);
		controller.Delete();
		AnsiConsole.MarkupLine($"Service [s]{_id}[/] uninstalled.");
	}

	public void StartService()
	{
		using var controller = new ServiceController(_id);
		controller.Start();
		// Throws when Running is not reached within Timeout, so the success line below is printed
		// only when the service really started.
		controller.WaitForStatus(ServiceControllerStatus.Running, Timeout);
		AnsiConsole.MarkupLine($"Service [s]{_id}[/] started.");
	}

	public void StopService()
	{
		using var controller = new ServiceController(_id);
		controller.Stop();
		controller.WaitForStatus(ServiceControllerStatus.Stopped, Timeout);
		AnsiConsole.MarkupLine($"Service [s]{_id}[/] stopped.");
	}

	public void RestartService()
	{
		// Stop waits for Stopped before Start runs, so a stop that times out throws and the start
		// is never attempted.
		StopService();
		StartService();
	}
}
