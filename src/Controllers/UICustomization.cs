/*
 * Carries a product title, with Default supplying one built-in title.
 */
namespace Rebex.SftpServer.AdminWeb.Controllers.Api;

public record UICustomization(string ProductTitle)
{
	public static UICustomization Default { get; } = new("Buru SFTP Server");
}
