/*
 * Process exit codes: success, failure, and bad command-line arguments.
 */
namespace Rebex.SftpServer.AdminWeb;

public enum ExitCode
{
	Success = 0,
	Failure = 1,
	BadArguments = 2
}
