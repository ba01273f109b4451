/*
 * Service start options, pointing to the burusftpwa-svc-start manual page.
 */
using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb.Cli;

public class SvcStartCliOptions : SvcStartCliOptionsBase
{
	public override string? ManPageFileName => "burusftpwa-svc-start";
}
