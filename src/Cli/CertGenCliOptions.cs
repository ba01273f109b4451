/*
 * Options for the certgen verb, pointing to its manual page.
 */
using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb.Cli;

public class CertGenCliOptions : CertGenCliOptionsBase
{
	public override string? ManPageFileName => "burusftpwa-certgen";
}
