using Castle.MicroKernel.Registration;

namespace Rebex.SftpServer.AdminWeb;

public static class kswaq
{
	public static ComponentRegistration<TService> vztxu<TService, TImpl>(ComponentRegistration<TService> registration, Func<TImpl> factory)
		where TService : class
		where TImpl : TService
		=> registration.UsingFactoryMethod(factory).Forward<TImpl>();
}
