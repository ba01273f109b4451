using Rebex.BuruSftp.Shared;

namespace ojxzz;

public static class dheqg
{
	public static jcyyr rdwld(Exception ex)
	{
		ErrorReporter.Capture(ex);
		return jcyyr.Failure;
	}
}
