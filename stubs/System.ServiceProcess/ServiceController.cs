// Stand-in for System.ServiceProcess.ServiceController and the Windows service control manager behind it, which these
// machines lack. Each service is a plain text file in one folder (SERVICES_DIR, else "services" in the temp folder):
// its command line, then its process id while it runs. Start runs the command line as a detached process; Stop sends
// SIGTERM to that process.
using System.Diagnostics;

namespace System.ServiceProcess;

public class ServiceController : IDisposable
{
	private static readonly string Folder = Environment.GetEnvironmentVariable("SERVICES_DIR") ?? Path.Combine(Path.GetTempPath(), "services");
	private readonly string _file;

	public ServiceController(string name) => _file = Path.Combine(Folder, name);

	public ServiceControllerStatus Status =>
		ReadLines() is [_, var pid] && IsAlive(int.Parse(pid)) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;

	public static void Create(string name, string commandLine)
	{
		Directory.CreateDirectory(Folder);
		File.WriteAllText(Path.Combine(Folder, name), commandLine + "\n");
	}

	public static void SetProcessId(string name, int? processId)
	{
		var file = Path.Combine(Folder, name);
		File.WriteAllText(file, File.ReadAllLines(file)[0] + "\n" + processId);
	}

	public void Delete()
	{
		ReadLines();
		File.Delete(_file);
	}

	public void Start() => Process.Start("/bin/sh", ["-c", $"exec {ReadLines()[0]} >/dev/null 2>&1 </dev/null"]).Dispose();

	public void Stop()
	{
		if (ReadLines() is [_, var pid]) Process.Start("kill", ["-TERM", pid]).WaitForExit();
	}

	public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
	{
		var stopwatch = Stopwatch.StartNew();
		while (Status != desiredStatus)
		{
			if (stopwatch.Elapsed > timeout) throw new TimeoutException($"Service {Path.GetFileName(_file)} did not reach {desiredStatus} in time.");
			Thread.Sleep(200);
		}
	}

	public void Dispose()
	{
	}

	private string[] ReadLines() => File.Exists(_file)
		? File.ReadAllLines(_file)
		: throw new InvalidOperationException($"Service {Path.GetFileName(_file)} is not installed.");

	private static bool IsAlive(int processId)
	{
		try
		{
			return !Process.GetProcessById(processId).HasExited;
		}
		catch (ArgumentException)
		{
			return false;
		}
	}
}

public class TimeoutException(string message) : Exception(message);
