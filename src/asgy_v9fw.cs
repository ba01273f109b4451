using ojxzz;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using FluentValidation;
using Microsoft.AspNetCore.SignalR;
using Rebex.BuruSftp.Common.Data;
using Rebex.SftpServer.AdminWeb.Controllers.Api;
using Rebex.SftpServer.WebConfig;
using System;

namespace ojxzz
{
    public static class upsev
    {
        public static IWindsorContainer iesmt(this IWindsorContainer me, WebConfiguration wc)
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
                        var uiService = k.Resolve<lnxkl>();
                        if (!uiService.dlcky) return UICustomization.Default;
                        return ikety.csnvt();
                    })
                    .LifestyleTransient(),
                Component
                    .For<IValidator<WebConfiguration>>()
                    .ImplementedBy<jrdut>()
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
                        var backendUsers = k.Resolve<gxsxu>();
                        return backendUsers.xyfbl != null ? backendUsers.xyfbl.eavne : gjpxt.zjaez;
                    })
                    .LifestyleTransient(),
                Component.For<szzue>()
                    .LifestyleSingleton(),
                kswaq.vztxu<votzu, wkupr>(
                        Component.For<votzu>(),
                        () => wkupr.yncvt(jcrxp.upmhi, true, false))
                    .LifestyleSingleton()
                    .OnlyNewServices()
                    .OnCreate((k, v) => ((IObservable<gxsxu>)(wkupr)(object)v)
                        .Subscribe(_ => k.Resolve<IHubContext<grjkh, IRTAppInfoHubClient>>().Clients.All.ConfigurationChanged())),
                Component
                    .For<swnrf>()
                    .UsingFactoryMethod<swnrf>(() => name => new yyqbz(name))
                    .LifestyleSingleton()
                    .OnlyNewServices(),
                Component
                    .For<rlbtr>()
                    .LifestyleSingleton(),
                Component
                    .For<ktvgr>()
                    .UsingFactoryMethod<ktvgr>((k) => new AllowAllPolicy())
                    .OnlyNewServices()
                    .LifestyleTransient()
            );
            return me;
        }

        private class AllowAllPolicy : ktvgr
        {
            public bool wmnts(eyqqs proposedUserState) => true;
        }
    }
}
