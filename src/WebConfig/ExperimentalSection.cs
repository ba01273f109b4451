/*
 * Holds experimental settings; the session timeout defaults to twenty minutes.
 */
namespace Rebex.SftpServer.WebConfig;

public class ExperimentalSection
{
	public TimeSpan SessionTimeout { get; set; } = TimeSpan.FromMinutes(20);
}
