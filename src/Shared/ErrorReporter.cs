/*
 * Logs an exception at error level, using its innermost exception's message as the text.
 */
using Serilog;

namespace Rebex.BuruSftp.Shared;

public static class ErrorReporter
{
	public static void Capture(Exception e) => Log.Error(e, "{Message}", e.GetBaseException().Message);
}
