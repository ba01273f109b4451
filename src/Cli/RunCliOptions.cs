/*
 * Options for the run verb; the service option hosts it as a Windows service, and startup logging
 * uses the web admin log file.
 */
using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb.Cli;

[Verb("run")]
public class RunCliOptions : VerbOptionsBase
{
	[Option("service")]
	public bool RunAsService { get; set; }

	public override string ManPageFileName => "burusftpwa-run";

	public override LogFileSetup StartupLogFileSetup => LogFileSetup.Create(AppPaths.WebAdminLogFile);
}
