/*
 * Adapts a generic host to the Win32 service interface of DasMulli.Win32.ServiceUtils. Start
 * launches the host in the background and invokes the stop callback when the run ends. Stop asks
 * the host to stop and disposes its lifetime. The startup logger is replaced by the regular one
 * only after the host has started, and the host is disposed whichever way the run ends.
 */
using DasMulli.Win32.ServiceUtils;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Rebex.SftpServer.AdminWeb
{
    public class RebexSftpServerService : IWin32Service
    {
        private readonly IHost host;
        private readonly AppContext loggerManager;
        public string ServiceName => "RebexBuruSftpWA";
        private Task? runTask;

        public RebexSftpServerService(IHost host, AppContext loggerManager)
        {
            this.host = host ?? throw new ArgumentNullException(nameof(host));
            this.loggerManager = loggerManager ?? throw new ArgumentNullException(nameof(loggerManager));
        }

        private async Task RunAsync(CancellationToken cancellationToken = default)
        {
            try
            {
                // If starting throws, StopStartupLogger is skipped and the startup logger stays
                // active, while the finally block still disposes the host.
                await host.StartAsync(cancellationToken).ConfigureAwait(false);

                loggerManager.StopStartupLogger();

                await host.WaitForShutdownAsync(cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                if (host is IAsyncDisposable disposableAsync)
                {
                    await disposableAsync.DisposeAsync().ConfigureAwait(false);
                }
                else
                {
                    host.Dispose();
                }
            }
        }

        public void Start(string[] startupArguments, ServiceStoppedCallback serviceStoppedCallback)
        {
            if (runTask != null) return;
            // ContinueWith runs the callback whether RunAsync completes, fails or is cancelled.
            runTask = RunAsync().ContinueWith(_ => { serviceStoppedCallback(); });
        }

        public void Stop()
        {
            if (runTask == null) return;
            // Clearing the task first makes further Stop calls return early.
            runTask = null;

            // Blocks the calling thread until the host stops, giving graceful shutdown at most ten
            // seconds.
            host.StopAsync(TimeSpan.FromSeconds(10)).Wait();

            if (host.Services.GetService<IHostLifetime>() is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }
    }
}
