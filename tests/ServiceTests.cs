/*
 * Drives the service verbs end to end against a service file in the test's services folder.
 * Install writes the command line, start runs the site and adds its process id as a second line,
 * restart changes that id, stop drops it and uninstall deletes the file. A service that never runs
 * makes start report a timeout with follow-up help.
 */
namespace Burusftpwa.Tests;

public class ServiceTests : ProgramTest
{
	private string ServiceFile => Path.Combine(Services, "RebexBuruSftpWA");

	[Fact]
	public async Task InstallStartRestartStopAndUninstallTheServiceThatRunsTheSite()
	{
		Assert.Equal(0, Run("svc-install").Code);
		Assert.Equal($"\"{Path.Combine(AppContext.BaseDirectory, "burusftpwa")}\" run --service", File.ReadAllLines(ServiceFile)[0]);

		var (code, output) = Run("svc-start");
		Assert.Equal(0, code);
		Assert.Contains($"Listening on http://127.0.0.1:{Port}", output);
		var firstProcess = File.ReadAllLines(ServiceFile)[1];
		Assert.Contains("<form", await new HttpClient().GetStringAsync(Url));

		Assert.Equal(0, Run("svc-restart").Code);
		// A new process id on the second line shows the service was really restarted.
		Assert.NotEqual(firstProcess, File.ReadAllLines(ServiceFile)[1]);
		Assert.Contains("<form", await new HttpClient().GetStringAsync(Url));

		Assert.Equal(0, Run("svc-stop").Code);
		Assert.Single(File.ReadAllLines(ServiceFile));
		// After stop nothing listens on the port, so the request fails.
		await Assert.ThrowsAsync<HttpRequestException>(() => new HttpClient().GetStringAsync(Url));

		Assert.Equal(0, Run("svc-uninstall").Code);
		Assert.False(File.Exists(ServiceFile));
	}

	[Fact]
	public void AServiceThatDoesNotRunInTimeFailsWithTheFollowUpHelp()
	{
		Run("svc-install");
		// Without bindings the service process cannot run, so start waits until its timeout.
		WriteFile("webconfig.json", """{"Bindings":[]}""");

		var (code, output) = Run("svc-start");

		Assert.Equal(1, code);
		Assert.Contains("burusftpwa.exe run", output);
		Assert.Contains("RebexBuruSftpWA did not reach Running in time", output);
	}
}
