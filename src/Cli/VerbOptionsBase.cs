/*
 * Holds the switches that every verb accepts: console colour and output restriction, a log level
 * override and an optional wait for a key press before exit.
 */
using Serilog.Events;

namespace Rebex.SftpServer.Cli;

public abstract class VerbOptionsBase
{
	[Option("no-color")]
	public bool NoColor { get; set; }

	[Option("output-restricted")]
	public bool OutputRestricted { get; set; }

	[Option("log-level")]
	public LogEventLevel? LogLevelOverride { get; set; }

	[Option("wait")]
	public bool Wait { get; set; }

	public virtual string? ManPageFileName => null;

	public virtual LogFileSetup? StartupLogFileSetup => null;

	public void WaitForKeyPressIfRequested()
	{
		if (!Wait) return;
		Console.WriteLine("Press any key to exit");
		// Passing true keeps the pressed key from being echoed.
		Console.ReadKey(true);
	}
}
