/*
 * Calls a server hub can make on its clients: service status as text and configuration-change
 * notices.
 */
using System.Reflection;
using System.Threading.Tasks;

namespace Rebex.SftpServer.AdminWeb.Controllers.Api;

[Obfuscation]
public interface IRTAppInfoHubClient
{
	Task ReceiveServiceStatus(string serviceStatus);
	Task ConfigurationChanged();
}
