/*
 * Holds the minimum log event level, which is Information by default.
 */
using Serilog.Events;

namespace Rebex.SftpServer.Config;

public class WebLoggingSection
{
	public LogEventLevel MinLevel { get; set; } = LogEventLevel.Information;
}
