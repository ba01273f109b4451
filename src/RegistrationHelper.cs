/*
 * Registers a Castle Windsor component through a factory and forwards it to TImpl, so that one
 * component resolves both as TService and as TImpl.
 */
using Castle.MicroKernel.Registration;

namespace Rebex.SftpServer.AdminWeb;

public static class RegistrationHelper
{
	public static ComponentRegistration<TService> UsingForwardedFactory<TService, TImpl>(ComponentRegistration<TService> registration, Func<TImpl> factory)
		where TService : class
		where TImpl : TService
		=> registration.UsingFactoryMethod(factory).Forward<TImpl>();
}
