/*
 * Starts the built program with a data folder and arguments, merging its standard output and error
 * line by line into one buffer. Output events arrive on other threads, so the buffer is read and
 * written under a lock. WaitFor polls that buffer, and Terminate sends SIGTERM and returns the
 * exit code.
 */
using System.Diagnostics;
using System.Text;

namespace Burusftpwa.Tests;

// The program started as a user starts it, with its output collected.
public sealed class ProgramProcess
{
	private readonly StringBuilder _output = new();

	public ProgramProcess(string data, string[] args)
	{
		// SERVICES_DIR puts the service files inside the test's data folder.
		var info = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "burusftpwa"), args)
		{
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			Environment = { ["BURUSFTP_DATA"] = data, ["SERVICES_DIR"] = Path.Combine(data, "services") }
		};
		Process = Process.Start(info)!;
		Process.OutputDataReceived += Collect;
		Process.ErrorDataReceived += Collect;
		Process.BeginOutputReadLine();
		Process.BeginErrorReadLine();
	}

	public Process Process { get; }

	public string Output
	{
		get { lock (_output) return _output.ToString(); }
	}

	/// <summary>
	/// Polls every 100 ms for up to 30 seconds, failing at once if the program has exited without
	/// printing the text.
	/// </summary>
	public void WaitFor(string text)
	{
		var until = DateTime.Now.AddSeconds(30);
		while (!Output.Contains(text))
		{
			Assert.False(Process.HasExited || DateTime.Now > until, $"No '{text}' in:\n{Output}");
			Thread.Sleep(100);
		}
	}

	public int WaitForExit()
	{
		Process.WaitForExit();
		return Process.ExitCode;
	}

	public int Terminate()
	{
		// SIGTERM lets the program shut down itself, so the exit code is the one it chooses.
		Process.Start("kill", ["-TERM", Process.Id.ToString()]).WaitForExit();
		return WaitForExit();
	}

	private void Collect(object sender, DataReceivedEventArgs e)
	{
		// e.Data is null at the end of a stream, which appends just an empty line.
		lock (_output) _output.AppendLine(e.Data);
	}
}
