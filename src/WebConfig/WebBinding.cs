/*
 * Describes one listening address and port with an optional certificate, and expands them into
 * endpoints.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Rebex.SftpServer.WebConfig;

public class WebBinding
{
	public string Address { get; set; } = "127.0.0.1";

	public int Port { get; set; } = 5880;

	public string? CertificatePath { get; set; }

	public IEnumerable<(IPEndPoint Endpoint, X509Certificate2? X509Certificate2)> GetEndpointCertificatePairs()
	{
		// A relative path is taken from the data folder; with no path, every pair carries a null
		// certificate.
		var certificate = CertificatePath == null
			? null
			: X509CertificateLoader.LoadPkcs12FromFile(Path.Combine(AppPaths.DataFolder, CertificatePath), null);
		// A host name may resolve to several addresses, and each one gets the same port and
		// certificate.
		return Dns.GetHostAddresses(Address).Select(address => (new IPEndPoint(address, Port), certificate));
	}
}
