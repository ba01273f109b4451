/*
 * A class with one settable, nullable property of type wbeek.
 */
namespace Rebex.SftpServer.AdminWeb;

public class ytzzk
{
	public wbeek? bimeq { get; set; }
}
