/*
 * Generates a self-signed 2048-bit RSA certificate for this machine and writes it as a PFX file at
 * the certificate path in the data folder.
 */
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Rebex.SftpServer;
using Rebex.SftpServer.Cli;
using Spectre.Console;

namespace Rebex.BuruSftp.Shared;

public static class CertificatesHelper
{
	public static void CertGenVerb(CertGenCliOptionsBase options)
	{
		using var key = RSA.Create(2048);
		// The subject names the host, and the alternative names below also add localhost so local
		// connections match.
		var request = new CertificateRequest($"CN={Dns.GetHostName()}", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		var names = new SubjectAlternativeNameBuilder();
		names.AddDnsName(Dns.GetHostName());
		names.AddDnsName("localhost");
		request.CertificateExtensions.Add(names.Build());
		// Starting one day back keeps it valid on clients whose clocks run slightly behind; it
		// expires five years from now.
		using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(5));
		Directory.CreateDirectory(AppPaths.DataFolder);
		// Exported without a password, replacing any existing file.
		File.WriteAllBytes(AppPaths.CertificateFilePath, certificate.Export(X509ContentType.Pfx));
		AnsiConsole.MarkupLine($"Certificate written to [s]{AppPaths.CertificateFilePath.EscapeMarkup()}[/]");
	}
}
