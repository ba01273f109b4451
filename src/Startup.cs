/*
 * ASP.NET Core startup for the admin web. The constructor registers plugins. ConfigureServices
 * sets up cookie authentication, data protection, antiforgery, MVC with a global role requirement,
 * response compression, SignalR, the SPA's static files and a Windsor container. Configure then
 * builds the request pipeline. Configuration is loaded inside ConfigureServices and feeds both the
 * cookie lifetime and the container. Static files are served before routing and authentication, so
 * SPA assets load without signing in. Sign-in endpoints are added before the SPA fallback, which
 * serves the app's default page for any request not handled earlier.
 */
using Microsoft.AspNetCore.Antiforgery;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.ResponseCompression;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Rebex.BuruSftp.WA.Server;
using Rebex.SftpServer.AdminWeb.Controllers.Api;
using Rebex.SftpServer.WebConfig;
using System.Diagnostics;
using Serilog;
using Castle.Windsor;
using System.IO;
using System.Reflection;
using System;

namespace Rebex.SftpServer.AdminWeb
{
    [Obfuscation]
    public class Startup
    {
        /// <summary>
        /// Header from which antiforgery validation reads the request token.
        /// </summary>
        public const string XsrfHeaderTokenName = "X-XSRF-TOKEN";
        public const string SpaSourcePath = "ClientApp";

        public Startup(IWebHostEnvironment _)
        {
            PluginRegistration.RegisterPlugins();
        }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            var wc = WebConfiguration.LoadOrDefault();

            services
                .AddAuthentication(opt => opt.DefaultAuthenticateScheme = CookieAuthenticationDefaults.AuthenticationScheme)
                .AddCookie(x =>
                {
                    // The configured session timeout sets how long the authentication cookie stays
                    // valid.
                    x.ExpireTimeSpan = wc.Experimental.SessionTimeout;
                });

            // Keys are kept in the data-protection folder and encrypted with Windows DPAPI, which
            // by default ties them to the current user account. Cookies and antiforgery tokens
            // therefore stay valid across restarts.
            services.AddDataProtection()
                .PersistKeysToFileSystem(new DirectoryInfo(AppPaths.DataProtectionKeysFolder))
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'ProtectKeysWithDpapi(DataProtectionBuilder)' is unsupported on: 'iOS', 'maccatalyst', 'tvOS', 'watchOS'
                .ProtectKeysWithDpapi();
#pragma warning restore CA1416 // This call site is reachable on all platforms. 'ProtectKeysWithDpapi(DataProtectionBuilder)' is unsupported on: 'iOS', 'maccatalyst', 'tvOS', 'watchOS'

            // https://github.com/aspnet/AspNetCore/issues/13617#issuecomment-518591734
            services.AddAntiforgery(x =>
            {
                x.HeaderName = XsrfHeaderTokenName;
                // HttpOnly keeps the antiforgery cookie away from scripts. SameAsRequest marks it
                // Secure only when the request came over HTTPS.
                x.Cookie.HttpOnly = true;
                x.Cookie.IsEssential = true;
                x.Cookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
            });

            services.AddMvc(x =>
            {
                x.EnableEndpointRouting = true;

                // Added as a global filter, so every MVC action requires an authenticated user in
                // the webadmin role unless it opts out with AllowAnonymous.
                var policy = new AuthorizationPolicyBuilder()
                    .RequireAuthenticatedUser()
                    .RequireRole("webadmin")
                    .Build();
                x.Filters.Add(new Microsoft.AspNetCore.Mvc.Authorization.AuthorizeFilter(policy));
            })
                .AddApplicationPart(typeof(CustomizationController).Assembly);

            services.AddResponseCompression(x =>
            {
                // ASP.NET Core does not compress HTTPS responses by default; enabling it matters
                // because compression is used for log downloads in Configure.
                x.EnableForHttps = true;
            });

            services.AddSignalR();
            services.AddSpaStaticFiles(configuration => configuration.RootPath = SpaSourcePath);

            var container = GetConfiguredWindsor(wc);
            // Registered as a singleton in the ASP.NET services so framework-created components
            // can resolve the container.
            services.AddSingleton<IWindsorContainer>(container);
        }

        public static WindsorContainer GetConfiguredWindsor(Rebex.SftpServer.WebConfig.WebConfiguration wc)
        {
            var container = new WindsorContainer();
            container
                .RegisterComponents(wc ?? throw new ArgumentNullException(nameof(wc)))
                .RegisterBackend();
            return container;
        }

        /// <summary>
        /// no-cache makes browsers revalidate each static file and the SPA default page on every
        /// use, so a newly deployed build is picked up.
        /// </summary>
        internal static StaticFileOptions GetStaticFilesOptions() => new StaticFileOptions
        {
            OnPrepareResponse = ctx => ctx.Context.Response.Headers["Cache-Control"] = "no-cache"
        };

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env, IAntiforgery antiforgery)
        {
            bool startNewJsBundler = false;

            if (startNewJsBundler)
            {
                app.UseDeveloperExceptionPage();
            }

            // Only requests under /log-download get compressed responses.
            app.UseWhen(x => x.Request.Path.StartsWithSegments("/log-download"), builder =>
            {
                builder.UseResponseCompression();
            });

            app.UseSpaStaticFiles(GetStaticFilesOptions());

            app.UseRouting();

            // Authentication has to follow routing and precede authorization, so the user is known
            // when endpoint policies are checked.
            app.UseAuthentication();
            app.UseAuthorization();


            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
                endpoints.MapHub<RTAppInfoHub>("/hub");

            });

            SignInEndpoints.Map(app);

            app.UseSpa(spa =>
            {
                spa.Options.DefaultPageStaticFileOptions = GetStaticFilesOptions();
                // To learn more about options for serving an Angular SPA from ASP.NET Core,
                // see https://go.microsoft.com/fwlink/?linkid=864501

                spa.Options.SourcePath = SpaSourcePath;

                if (startNewJsBundler)
                {
                    // launch the "npm run start" dev server to serve the frontend end in the memory
                    // frontend developers should just run "npm run start" in their GUI development environment
                    // the webPubish should always include frontend packaged in /ClientApp/dist folder
                    // node.js and npm must be installed for this to run

                    spa.Options.StartupTimeout = TimeSpan.FromMinutes(1);

                    var executingLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    var psi = new ProcessStartInfo("cmd")
                    {
                        Arguments = "/c npm run start",
                        WorkingDirectory = executingLocation + "\\..\\..\\..\\..\\webApp"
                    };
                    var serverProcess = Process.Start(psi) ?? throw new InvalidOperationException("Cannot start JS bundler");

                    app.ApplicationServices.GetRequiredService<IHostApplicationLifetime>()
                        .ApplicationStopping.Register(() =>
                        {
                            serverProcess.Close();
                            serverProcess.Dispose();
                        });
                    spa.UseProxyToSpaDevelopmentServer("http://localhost:8080");
                }
            });

            // GetService returns null rather than throwing when a type is not registered, so
            // startup continues either way.
            app.ApplicationServices.GetService<UsersFileStore>();
            app.ApplicationServices.GetService<RTAppInfoSender>();
        }
    }
}
