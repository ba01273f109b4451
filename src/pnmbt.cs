/*
 * Declares a static class holding a single string constant.
 */
namespace Rebex.SftpServer.AdminWeb;

public static class pnmbt
{
	public const string ntams = "";
}
