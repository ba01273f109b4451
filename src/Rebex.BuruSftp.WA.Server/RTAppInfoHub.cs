/*
 * SignalR hub, open only to authorized users, that sends each client the current service status as
 * text as soon as it connects.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using Rebex.SftpServer.AdminWeb.Controllers.Api;

namespace Rebex.SftpServer.AdminWeb;

[Authorize]
public class RTAppInfoHub : Hub<IRTAppInfoHubClient>
{
	public readonly RTAppInfoSender Sender;

	public RTAppInfoHub(RTAppInfoSender sender)
	{
		// A null sender fails construction, because every connection reads its status.
		Sender = sender ?? throw new ArgumentNullException(nameof(sender));
	}

	public override async Task OnConnectedAsync()
	{
		await Clients.Caller.ReceiveServiceStatus(Sender.ServiceStatus.ToString()).ConfigureAwait(false);
	}
}
