/*
 * Loads every .dll in the plugins folder into the process and does nothing when that folder is
 * absent.
 */
using System.Reflection;
using Rebex.SftpServer;

namespace Rebex.BuruSftp.WA.Server;

public static class PluginRegistration
{
	public static void RegisterPlugins()
	{
		if (!Directory.Exists(AppPaths.PluginsFolder)) return;
		foreach (var file in Directory.GetFiles(AppPaths.PluginsFolder, "*.dll"))
			Assembly.LoadFrom(file);
	}
}
