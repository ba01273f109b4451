// Stand-in for DasMulli.Win32.ServiceUtils' service contract (the Windows service host is not on these machines).
namespace DasMulli.Win32.ServiceUtils;

public interface IWin32Service
{
	string ServiceName { get; }

	void Start(string[] startupArguments, ServiceStoppedCallback serviceStoppedCallback);

	void Stop();
}

public delegate void ServiceStoppedCallback();
