/*
 * Polls the status of the service named RebexBuruSftp every two seconds on a background task that
 * the constructor starts. It pushes the status text to every connected SignalR client only when
 * the status changes. Dispose releases the status reader and cancels the token, which aborts the
 * pending delay and ends the loop.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;
using Rebex.SftpServer.AdminWeb.Controllers.Api;
using Rebex.SftpServer.Service;

namespace Rebex.SftpServer.AdminWeb;

public class RTAppInfoSender : IDisposable
{
	private readonly IHubContext<RTAppInfoHub, IRTAppInfoHubClient> _hub;
	private readonly IServiceStatusReader _serviceManager;
	private readonly CancellationTokenSource _cts = new();

	public RTAppInfoSender(IHubContext<RTAppInfoHub, IRTAppInfoHubClient> hub, ServiceStatusReaderFactory serviceManager)
	{
		_hub = hub ?? throw new ArgumentNullException(nameof(hub));
		_serviceManager = serviceManager("RebexBuruSftp");

		Task.Run(TaskRunner);
	}

	public ServiceStatus ServiceStatus { get; private set; }

	public void Dispose()
	{
		_serviceManager.Dispose();
		_cts.Cancel();
	}

	private Task TaskRunner() => TaskRunner(_cts.Token);

	private async Task TaskRunner(CancellationToken ctsToken)
	{
		do
		{
			var oldStatus = ServiceStatus;

			ServiceStatus = _serviceManager.GetStatus();

			// The first read is compared with the enum's default value, so a first status equal to
			// that default is not pushed.
			if (oldStatus != ServiceStatus)
			{
				await _hub.Clients.All.ReceiveServiceStatus(ServiceStatus.ToString()).ConfigureAwait(false);
			}

			await Task.Delay(2000, ctsToken).ConfigureAwait(false);
		}
		while (!ctsToken.IsCancellationRequested);
	}
}
