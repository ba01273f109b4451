// Stand-in for Windows DPAPI key protection (DPAPI is not on these machines): the keys stay as they are written.
using Microsoft.AspNetCore.DataProtection;

namespace Rebex.SftpServer.AdminWeb;

public static class DataProtectionDpapi
{
	/// <summary>
	/// Returns the builder unchanged, so the keys stay unencrypted, unlike the library's version,
	/// which protects them with Windows DPAPI.
	/// </summary>
	public static IDataProtectionBuilder ProtectKeysWithDpapi(this IDataProtectionBuilder builder) => builder;
}
