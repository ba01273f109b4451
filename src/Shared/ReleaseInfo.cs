/*
 * Holds the program's version number, read once from its assembly.
 */
namespace Rebex.BuruSftp.Shared;

public static class ReleaseInfo
{
	public static readonly string versionString = typeof(ReleaseInfo).Assembly.GetName().Version!.ToString();
}
