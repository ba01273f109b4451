/*
 * Runs the built program with command-line arguments and checks its exit codes and printed text.
 * Help prints man pages with code 0; an unknown verb or option prints the parser's complaint plus
 * the index page with code 2. A service verb on a service that was never installed fails with code
 * 1, in colour on a terminal unless --no-color is given.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Burusftpwa.Tests;

public class CliTests : ProgramTest
{
	[Theory]
	[InlineData(0, "Verbs:", "help")]
	[InlineData(0, "burusftpwa run [--service]", "help", "run")]
	[InlineData(0, "burusftpwa svc-stop", "help", "svc-stop")]
	[InlineData(0, "Verbs:", "/?")]
	[InlineData(2, "Unknown verb: nosuchverb", "help", "nosuchverb")]
	[InlineData(2, "BadVerbSelectedError: nosuchverb", "nosuchverb")]
	[InlineData(2, "UnknownOptionError: nosuchoption", "run", "--nosuchoption")]
	public void HelpPrintsManPagesAndBadArgumentsPrintWhatIsWrongWithTheIndex(int code, string text, params string[] args)
	{
		var (exitCode, output) = Run(args);

		Assert.Equal(code, exitCode);
		Assert.Contains(text, output);
		// Every failing case also prints the index page, which contains the text "Verbs:".
		if (code != 0) Assert.Contains("Verbs:", output);
	}

	[Fact]
	public void AVerbOnAServiceThatIsNotInstalledFailsInColourUnlessNoColor()
	{
		// Matches ANSI colour sequences such as ESC[31m or ESC[0m.
		var colour = new Regex(@"\e\[[\d;]*m");

		// Nothing has installed the service in this test's services folder, so svc-stop fails.
		var (code, output) = RunOnTerminal("svc-stop");
		Assert.Equal(1, code);
		Assert.Contains("RebexBuruSftpWA is not installed", output);
		Assert.Matches(colour, output);

		(code, output) = RunOnTerminal("svc-stop", "--no-color");
		Assert.Equal(1, code);
		Assert.Contains("RebexBuruSftpWA is not installed", output);
		Assert.DoesNotMatch(colour, output);
	}

	// Colours go only to a terminal: `script` gives the program one.
	private (int Code, string Output) RunOnTerminal(params string[] args)
	{
		// script -q -e -c runs the command line on a pseudo-terminal and returns its exit code;
		// /dev/null discards the typescript. TERM names a colour terminal, and the data and
		// services folders are the test's own.
		var info = new ProcessStartInfo("script", ["-qec", string.Join(" ", [Path.Combine(AppContext.BaseDirectory, "burusftpwa"), .. args]), "/dev/null"])
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			Environment = { ["BURUSFTP_DATA"] = Data, ["SERVICES_DIR"] = Services, ["TERM"] = "xterm-256color" }
		};
		using var process = Process.Start(info)!;
		var output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return (process.ExitCode, output);
	}
}
