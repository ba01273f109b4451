/*
 * Service restart options, pointing to the burusftpwa-svc-restart manual page.
 */
using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb.Cli;

public class SvcRestartCliOptions : SvcRestartCliOptionsBase
{
	public override string? ManPageFileName => "burusftpwa-svc-restart";
}
