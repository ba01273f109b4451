/*
 * Display text for the web administration service.
 */
namespace Rebex.BuruSftp.Shared;

public static class ServiceDescriptions
{
	public const string WebAdmin = "Web administration of Buru SFTP Server";
}
