/*
 * Runs the run and certgen verbs against the test's data folder and checks what is served, printed
 * and logged: the login page over HTTP, an HTTPS binding using the generated certificate, exit
 * code 1 with a logged reason when there are no bindings, and an error naming a missing
 * certificate file.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Burusftpwa.Tests;

public class RunTests : ProgramTest
{
	[Fact]
	public async Task RunServesThePageOnTheBindingsWritesItsLogAndEndsOnSigterm()
	{
		var run = Start("run", "--log-level", "Debug");
		// The run verb prints this once it is up, so requests after it can connect.
		run.WaitFor("Press CTRL+C to exit");

		var page = await new HttpClient().GetStringAsync(Url);

		// Exit code 0 after SIGTERM shows an orderly stop.
		Assert.Equal(0, run.Terminate());
		Assert.Contains("<form id=\"login\">", page);
		Assert.Contains($"Loading web configuration {Path.Combine(Data, "webconfig.json")}", run.Output);
		Assert.Contains($"Listening on http://127.0.0.1:{Port}", run.Output);
		// With --log-level Debug, debug entries tagged [DBG] reach the log file in the data
		// folder's logs folder.
		Assert.Contains("[DBG]", File.ReadAllText(Path.Combine(Data, "logs", "burusftpwa.log")));
	}

	[Fact]
	public void RunWithoutBindingsFailsAndLogsWhy()
	{
		WriteFile("webconfig.json", """{"Bindings":[]}""");

		var (code, output) = Run("run");

		// The reason has to appear both on the console and in the log file.
		Assert.Equal(1, code);
		Assert.Contains("Server has no bindings", output);
		Assert.Contains("Server has no bindings", File.ReadAllText(Path.Combine(Data, "logs", "burusftpwa.log")));
	}

	[Fact]
	public async Task CertgenWritesACertificateThatAnHttpsBindingServes()
	{
		var (code, output) = Run("certgen");
		var file = Path.Combine(Data, "burusftpwa.pfx");
		// The generated file has to load without a password.
		using var certificate = X509CertificateLoader.LoadPkcs12FromFile(file, null);
		var httpsPort = FreePort();
		// One binding stays HTTP on Port, the other serves HTTPS on a second free port; the
		// relative CertificatePath is resolved against the data folder.
		WriteFile("webconfig.json", $$"""{"Bindings":[{"Port":{{Port}}},{"Port":{{httpsPort}},"CertificatePath":"burusftpwa.pfx"}]}""");
		var run = Start("run");
		run.WaitFor("Press CTRL+C to exit");
		// The callback accepts the server's certificate only if its thumbprint equals the
		// generated file's, so success proves that certificate is served.
		using var client = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (_, c, _, _) => c!.Thumbprint == certificate.Thumbprint });

		var response = await client.GetAsync($"https://localhost:{httpsPort}/");

		Assert.Equal(0, code);
		Assert.Contains(file, output);
		Assert.True(certificate.HasPrivateKey);
		// The subject alternative names are the machine's host name and then localhost.
		Assert.Equal([Dns.GetHostName(), "localhost"], certificate.Extensions.OfType<X509SubjectAlternativeNameExtension>().Single().EnumerateDnsNames());
		Assert.Equal(HttpStatusCode.OK, response.StatusCode);
		Assert.Contains($"Listening on https://127.0.0.1:{httpsPort}", run.Output);
		Assert.Contains($"Listening on http://127.0.0.1:{Port}", run.Output);
	}

	[Fact]
	public void RunWithAMissingCertificateFileFails()
	{
		WriteFile("webconfig.json", $$"""{"Bindings":[{"Port":{{Port}},"CertificatePath":"missing.pfx"}]}""");

		var (code, output) = Run("run");

		Assert.Equal(1, code);
		// The full path in the error shows the relative CertificatePath resolved against the data
		// folder, logged at error level.
		Assert.Contains($"ERR] Could not find file '{Path.Combine(Data, "missing.pfx")}'", output);
	}
}
