/*
 * Base for end-to-end tests: each instance gets a temporary data folder whose webconfig.json binds
 * one HTTP port, starts program processes through Start or Run, and on Dispose kills what still
 * runs and deletes the folder.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace Burusftpwa.Tests;

// Each test gets its own data folder (BURUSFTP_DATA), stand-in service folder and loopback port.
public abstract class ProgramTest : IDisposable
{
	private readonly List<ProgramProcess> _started = [];

	protected ProgramTest()
	{
		Port = FreePort();
		// Tests that need other bindings overwrite this file before starting the program.
		WriteFile("webconfig.json", $$"""{"Bindings":[{"Port":{{Port}}}]}""");
	}

	/// <summary>
	/// Property initializers run before the constructor body, so the folder exists when the
	/// constructor writes webconfig.json.
	/// </summary>
	protected string Data { get; } = Directory.CreateTempSubdirectory().FullName;

	protected string Services => Path.Combine(Data, "services");

	protected int Port { get; }

	protected string Url => $"http://127.0.0.1:{Port}/";

	protected static int FreePort()
	{
		// Port 0 lets the system choose a free loopback port; it is released when the listener is
		// disposed, ready for the program to bind.
		using var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	protected void WriteFile(string name, string content) => File.WriteAllText(Path.Combine(Data, name), content);

	protected ProgramProcess Start(params string[] args)
	{
		var process = new ProgramProcess(Data, args);
		_started.Add(process);
		return process;
	}

	protected (int Code, string Output) Run(params string[] args)
	{
		var process = Start(args);
		return (process.WaitForExit(), process.Output);
	}

	public void Dispose()
	{
		var services = Directory.Exists(Services) ? Directory.GetFiles(Services) : [];
		// A service file with a second line holds the process id of a service started detached,
		// which is not in the started list, so it is killed by id.
		foreach (var pid in services.Select(File.ReadAllLines).Where(lines => lines.Length > 1).Select(lines => int.Parse(lines[1])))
			Process.Start("kill", ["-KILL", pid.ToString()]).WaitForExit();
		foreach (var process in _started.Where(process => !process.Process.HasExited))
			process.Process.Kill();
		Directory.Delete(Data, true);
	}
}
