namespace Rebex.SftpServer.AdminWeb;

public interface ktvgr
{
	bool wmnts(eyqqs proposedUserState);
}
