/*
 * Contract for deciding whether a proposed UserState is allowed.
 */
namespace Rebex.SftpServer.AdminWeb;

public interface IUserStatePolicy
{
	bool IsAllowed(UserState proposedUserState);
}
