/*
 * Contract for a source that exposes the current backend user list.
 */
using Rebex.BuruSftp.Common.Data;

namespace Rebex.SftpServer.AdminWeb;

public interface IUsersStore
{
	BackendUsers Users { get; }
}
