/*
 * Service uninstall options, pointing to the burusftpwa-svc-uninstall manual page.
 */
using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb.Cli;

public class SvcUninstallCliOptions : SvcUninstallCliOptionsBase
{
	public override string? ManPageFileName => "burusftpwa-svc-uninstall";
}
