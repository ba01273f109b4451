using Spectre.Console;

namespace Rebex.SftpServer.AdminWeb;

public static class ftmen
{
	public static void etwuw() => AnsiConsole.Profile.Capabilities.ColorSystem = ColorSystem.NoColors;

	public static void jvrvp()
	{
		etwuw();
		AnsiConsole.Profile.Capabilities.Ansi = false;
		AnsiConsole.Profile.Capabilities.Unicode = false;
		AnsiConsole.Profile.Capabilities.Links = false;
	}
}
