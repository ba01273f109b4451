/*
 * Service stop options, pointing to the burusftpwa-svc-stop manual page.
 */
using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb.Cli;

public class SvcStopCliOptions : SvcStopCliOptionsBase
{
	public override string? ManPageFileName => "burusftpwa-svc-stop";
}
