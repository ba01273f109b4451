namespace Rebex.SftpServer.AdminWeb;

public enum jcyyr
{
	govmt = 0,
	Failure = 1,
	wihtf = 2
}
