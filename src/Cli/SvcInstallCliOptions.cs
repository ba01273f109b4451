/*
 * Service install options, pointing to the burusftpwa-svc-install manual page.
 */
using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb.Cli;

public class SvcInstallCliOptions : SvcInstallCliOptionsBase
{
	public override string? ManPageFileName => "burusftpwa-svc-install";
}
