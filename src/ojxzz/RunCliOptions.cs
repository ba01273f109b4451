using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb.Cli;

[Verb("run")]
public class RunCliOptions : VerbOptionsBase
{
	public override string ManPageFileName => "burusftpwa-run";

	public override LogFileSetup StartupLogFileSetup => LogFileSetup.Create(AppPaths.WebAdminLogFile);
}
