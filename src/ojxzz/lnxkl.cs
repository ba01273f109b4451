using Rebex.SftpServer;

namespace ojxzz;

public class lnxkl
{
	public bool dlcky => File.Exists(AppPaths.CustomizationFilePath);
}
