/*
 * Builds Serilog loggers from the parsed command-line options. CreateLogger takes its minimum
 * level from the web logging section, writes to a file when the options carry a startup log file
 * setup, and also writes to the console for the startup log.
 */
using Rebex.SftpServer.Cli;
using Rebex.SftpServer.Config;
using Serilog;
using Serilog.Sinks.SystemConsole.Themes;

namespace Rebex.SftpServer.AdminWeb;

public static class AppLoggers
{
	public static ILogger CreateConsoleLogger(VerbOptionsBase opts) => WriteToConsole(new LoggerConfiguration(), opts).CreateLogger();

	public static ILogger CreateLogger(VerbOptionsBase opts, WebLoggingSection section, bool isStartupLog)
	{
		var configuration = new LoggerConfiguration().MinimumLevel.Is(section.MinLevel);
		if (opts.StartupLogFileSetup != null) configuration.WriteTo.File(opts.StartupLogFileSetup.Path);
		if (isStartupLog) WriteToConsole(configuration, opts);
		return configuration.CreateLogger();
	}

	/// <summary>
	/// NoColor or OutputRestricted selects ConsoleTheme.None; otherwise the theme argument is null,
	/// so the console sink keeps its default theme.
	/// </summary>
	private static LoggerConfiguration WriteToConsole(LoggerConfiguration configuration, VerbOptionsBase opts) =>
		configuration.WriteTo.Console(theme: opts.NoColor || opts.OutputRestricted ? ConsoleTheme.None : null);
}
