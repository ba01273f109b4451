/*
 * Reports whether a file exists at the customization file path.
 */
using Rebex.SftpServer;

namespace Rebex.SftpServer.AdminWeb;

public class UICustomizationService
{
	public bool HasCustomization => File.Exists(AppPaths.CustomizationFilePath);
}
