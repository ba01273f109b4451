/*
 * A class without members, with a static Default instance created once.
 */
namespace Rebex.BuruSftp.Common.Data;

public class gjpxt
{
	public static gjpxt Default { get; } = new();
}
