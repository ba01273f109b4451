using Rebex.SftpServer;

namespace Rebex.SftpServer.AdminWeb;

public class lnxkl
{
	public bool dlcky => File.Exists(AppPaths.CustomizationFilePath);
}
