/*
 * Extension methods that register the admin web's components in a Castle Windsor container;
 * Startup calls RegisterComponents and then RegisterBackend on a new container. RegisterComponents
 * stores the already loaded web configuration as a singleton instance. It also wires factories for
 * UI customization, the users store, service status reading and a user-state policy that permits
 * everything. RegisterBackend adds the customization service, a ytzzk singleton and a transient
 * BackendUsers read from the users store. Several factories resolve components registered by the
 * other method, so both must run before anything is resolved. OnlyNewServices skips a registration
 * whose service is already registered, so earlier registrations take precedence.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using FluentValidation;
using Microsoft.AspNetCore.SignalR;
using Rebex.BuruSftp.Common.Data;
using Rebex.SftpServer;
using Rebex.SftpServer.AdminWeb;
using Rebex.SftpServer.AdminWeb.Controllers.Api;
using Rebex.SftpServer.Service;
using Rebex.SftpServer.WebConfig;
using System;

namespace Rebex.SftpServer.AdminWeb
{
    public static class ContainerSetup
    {
        public static IWindsorContainer RegisterComponents(this IWindsorContainer me, WebConfiguration wc)
        {
            if (wc == null) throw new ArgumentNullException(nameof(wc));

            me.Register(
                Component
                    .For<gmyaz>()
                    .UsingFactoryMethod(() => new gmyaz(pnmbt.ntams))
                    .LifestyleSingleton(),
                Component
                    .For<WebConfiguration>()
                    .Instance(wc)
                    .LifestyleSingleton(),
                Component
                    .For<UICustomization>()
                    .UsingFactoryMethod((k) =>
                    {
                        // Transient, so each resolve asks the customization service again. It
                        // loads the customization file only when a customization exists and
                        // otherwise returns the defaults.
                        var uiService = k.Resolve<UICustomizationService>();
                        if (!uiService.HasCustomization) return UICustomization.Default;
                        return UICustomizationFile.Load();
                    })
                    .LifestyleTransient(),
                Component
                    .For<IValidator<WebConfiguration>>()
                    .ImplementedBy<WebConfigurationValidator>()
                    .LifestyleTransient(),
                Component
                    .For<qihmm, wbeek>()
                    .UsingFactoryMethod((k) => k.Resolve<ytzzk>().bimeq)
                    .LifestyleSingleton()
                    .OnlyNewServices(),
                Component
                    .For<gjpxt>()
                    .UsingFactoryMethod((k) =>
                    {
                        var backendUsers = k.Resolve<BackendUsers>();
                        // Falls back to gjpxt.Default when the current users data has no xyfbl
                        // value. Being transient, it follows whatever users data is current at
                        // each resolve.
                        return backendUsers.xyfbl != null ? backendUsers.xyfbl.eavne : gjpxt.Default;
                    })
                    .LifestyleTransient(),
                Component.For<szzue>()
                    .LifestyleSingleton(),
                RegistrationHelper.UsingForwardedFactory<IUsersStore, UsersFileStore>(
                        Component.For<IUsersStore>(),
                        () => UsersFileStore.Open(AppPaths.UsersIndexFilePath, true, false))
                    .LifestyleSingleton()
                    .OnlyNewServices()
                    .OnCreate((k, v) => ((IObservable<BackendUsers>)v)
                        .Subscribe(_ => k.Resolve<IHubContext<RTAppInfoHub, IRTAppInfoHubClient>>().Clients.All.ConfigurationChanged())),
                Component
                    .For<ServiceStatusReaderFactory>()
                    .UsingFactoryMethod<ServiceStatusReaderFactory>(() => name => new ServiceStatusReader(name))
                    .LifestyleSingleton()
                    .OnlyNewServices(),
                Component
                    .For<RTAppInfoSender>()
                    .LifestyleSingleton(),
                Component
                    .For<IUserStatePolicy>()
                    .UsingFactoryMethod<IUserStatePolicy>((k) => new AllowAllPolicy())
                    .OnlyNewServices()
                    .LifestyleTransient()
            );
            return me;
        }

        public static IWindsorContainer RegisterBackend(this IWindsorContainer me)
        {
            me.Register(
                Component.For<UICustomizationService>().LifestyleSingleton(),
                Component.For<ytzzk>().LifestyleSingleton(),
                Component
                    .For<BackendUsers>()
                    .UsingFactoryMethod((k) => k.Resolve<IUsersStore>().Users)
                    .LifestyleTransient()
            );
            return me;
        }

        private class AllowAllPolicy : IUserStatePolicy
        {
            public bool IsAllowed(UserState proposedUserState) => true;
        }
    }
}
