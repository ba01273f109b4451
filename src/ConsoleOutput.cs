/*
 * Changes the default Spectre.Console profile: DisableColors removes colour, and Restrict also
 * turns off ANSI codes, Unicode and links.
 */
using Spectre.Console;

namespace Rebex.SftpServer.AdminWeb;

public static class ConsoleOutput
{
	public static void DisableColors() => AnsiConsole.Profile.Capabilities.ColorSystem = ColorSystem.NoColors;

	public static void Restrict()
	{
		DisableColors();
		AnsiConsole.Profile.Capabilities.Ansi = false;
		AnsiConsole.Profile.Capabilities.Unicode = false;
		AnsiConsole.Profile.Capabilities.Links = false;
	}
}
