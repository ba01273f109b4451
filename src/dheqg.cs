using Rebex.BuruSftp.Shared;

namespace Rebex.SftpServer.AdminWeb;

public static class dheqg
{
	public static jcyyr rdwld(Exception ex)
	{
		ErrorReporter.Capture(ex);
		return jcyyr.Failure;
	}
}
