/*
 * Reads a service's status; the delegate creates a disposable reader for a given service name.
 */
namespace Rebex.SftpServer.Service;

public interface IServiceStatusReader : IDisposable
{
	ServiceStatus GetStatus();
}

public delegate IServiceStatusReader ServiceStatusReaderFactory(string serviceName);
