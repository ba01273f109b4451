/*
 * Reads the state of a named service through a ServiceController that it owns and disposes.
 */
using System.ServiceProcess;

namespace Rebex.SftpServer.Service;

public class ServiceStatusReader : IServiceStatusReader
{
	private readonly ServiceController _controller;

	public ServiceStatusReader(string name) => _controller = new ServiceController(name);

	public ServiceStatus GetStatus()
	{
		try
		{
			// The status is mapped by enum name, so each controller status name needs a
			// ServiceStatus member of the same name; InvalidOperationException means no such
			// service.
			return Enum.Parse<ServiceStatus>(_controller.Status.ToString());
		}
		catch (InvalidOperationException)
		{
			return ServiceStatus.NotInstalled;
		}
	}

	public void Dispose() => _controller.Dispose();
}
