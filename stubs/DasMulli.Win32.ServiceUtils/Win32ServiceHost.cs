// Stand-in for DasMulli.Win32.ServiceUtils' Win32ServiceHost (the Windows service control manager is not on these
// machines): runs the service in this process, records this process in the service's file while it runs
// (see the stand-in System.ServiceProcess.ServiceController), stops it on SIGTERM or Ctrl+C and returns when it stopped.
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace DasMulli.Win32.ServiceUtils;

public class Win32ServiceHost
{
	private readonly IWin32Service _service;

	public Win32ServiceHost(IWin32Service service) => _service = service;

	public int Run()
	{
		using var stopped = new ManualResetEventSlim();
		using var sigTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, Stop);
		using var sigInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, Stop);
		_service.Start([], stopped.Set);
		ServiceController.SetProcessId(_service.ServiceName, Environment.ProcessId);
		stopped.Wait();
		ServiceController.SetProcessId(_service.ServiceName, null);
		return 0;
	}

	private void Stop(PosixSignalContext context)
	{
		context.Cancel = true;
		_service.Stop();
	}
}
