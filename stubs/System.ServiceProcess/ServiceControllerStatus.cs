// Stand-in for System.ServiceProcess' service states (the Windows service control manager is not on these machines).
namespace System.ServiceProcess;

public enum ServiceControllerStatus
{
	Stopped,
	Running
}
