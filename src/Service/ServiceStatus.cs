namespace Rebex.SftpServer.Service;

public enum ServiceStatus
{
	Unknown,
	NotInstalled,
	Stopped,
	Running
}
