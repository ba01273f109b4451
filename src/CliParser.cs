/*
 * Parses command-line arguments into one of the given verb option types and acts on the outcome.
 * Parse errors and help requests print a page from the man folder beside the program, and a parsed
 * verb is handed back through the out parameter. HandleResult returns false on errors and on an
 * unknown verb in a help request, and true otherwise.
 */
using System.Reflection;
using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb;

public static class CliParser
{
	public static CliParseResult Parse(Type[] types, string[] args)
	{
		// Built-in help and version are off, so help arrives as ordinary verb options and is
		// handled in HandleResult.
		var result = new Parser(s => { s.AutoHelp = false; s.AutoVersion = false; }).ParseArguments(args, types);
		return result is Parsed<object> ? new CliParseSuccess(result) : new CliParseResult(result);
	}

	public static bool HandleResult(CliParseResult result, string indexPage, out VerbOptionsBase? options)
	{
		options = null;
		switch (result.Options)
		{
			case null:
				foreach (var error in result.Result.Errors)
					Console.WriteLine(error is TokenError tokenError ? $"{error.Tag}: {tokenError.Token}" : error.Tag.ToString());
				PrintPage(indexPage);
				return false;
			case HelpCliOptions { VerbName: not null } help:
				var verb = AppController.VerbOptionsTypes.FirstOrDefault(t => t.GetCustomAttribute<VerbAttribute>()?.Name == help.VerbName);
				if (verb == null)
				{
					Console.WriteLine($"Unknown verb: {help.VerbName}");
					PrintPage(indexPage);
					return false;
				}
				// An instance of the verb type is created only to read its man page name; a null
				// name falls back to the index page.
				var page = ((VerbOptionsBase)Activator.CreateInstance(verb)!).ManPageFileName;
				PrintPage(page == null ? indexPage : Path.Combine(Path.GetDirectoryName(indexPage)!, page));
				return true;
			// This case follows the one with a verb name, so it catches only help without one.
			case HelpCliOptions or WindowsHelpCliOptions:
				PrintPage(indexPage);
				return true;
		}
		options = result.Options;
		return true;
	}

	private static void PrintPage(string page) => Console.Write(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "man", page)));
}
