/*
 * Wraps a log file path, with Create as a shorthand for the constructor.
 */
namespace Rebex.SftpServer.Cli;

public record LogFileSetup(string Path)
{
	public static LogFileSetup Create(string path) => new(path);
}
