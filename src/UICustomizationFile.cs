/*
 * Deserializes the UI customization from the customization file; File.ReadAllText throws when that
 * file is missing.
 */
using System.Text.Json;
using Rebex.SftpServer;
using Rebex.SftpServer.AdminWeb.Controllers.Api;

namespace Rebex.SftpServer.AdminWeb;

public static class UICustomizationFile
{
	public static UICustomization Load() => JsonSerializer.Deserialize<UICustomization>(File.ReadAllText(AppPaths.CustomizationFilePath))!;
}
