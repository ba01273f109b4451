using Rebex.BuruSftp.Common.Data;

namespace Rebex.SftpServer.AdminWeb;

public interface votzu
{
	gxsxu Users { get; }
}
