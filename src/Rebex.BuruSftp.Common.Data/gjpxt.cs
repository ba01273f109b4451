namespace Rebex.BuruSftp.Common.Data;

public class gjpxt
{
	public static gjpxt zjaez { get; } = new();
}
