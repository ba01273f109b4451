/*
 * Service name of the web administration service, as used in service control.
 */
namespace Rebex.BuruSftp.Shared;

public static class ServiceIds
{
	public const string WebAdmin = "RebexBuruSftpWA";
}
