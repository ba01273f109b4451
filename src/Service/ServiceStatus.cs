/*
 * Service states, including NotInstalled, which ServiceStatusReader reports when querying fails.
 */
namespace Rebex.SftpServer.Service;

public enum ServiceStatus
{
	Unknown,
	NotInstalled,
	Stopped,
	StartPending,
	StopPending,
	ContinuePending,
	PausePending,
	Paused,
	Running
}
