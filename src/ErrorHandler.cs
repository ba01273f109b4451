/*
 * Reports an exception through ErrorReporter.Capture and maps every exception to the Failure exit
 * code.
 */
using Rebex.BuruSftp.Shared;

namespace Rebex.SftpServer.AdminWeb;

public static class ErrorHandler
{
	public static ExitCode Handle(Exception ex)
	{
		ErrorReporter.Capture(ex);
		return ExitCode.Failure;
	}
}
