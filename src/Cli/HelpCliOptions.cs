/*
 * Options for the help verb, whose optional first positional value names the verb to describe.
 */
namespace Rebex.SftpServer.Cli;

[Verb("help")]
public class HelpCliOptions : VerbOptionsBase
{
	[Value(0)]
	public string? VerbName { get; set; }
}
