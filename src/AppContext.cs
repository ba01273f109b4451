/*
 * Holds the process-wide Serilog logger and swaps it through three stages: a console logger right
 * after argument parsing, a startup logger once options and logging settings are known, and the
 * regular logger after startup finishes. Update must run before either configured logger is
 * created, because both read the stored options and logging section. StopStartupLogger may run
 * only once. Every swap flushes and closes the outgoing global logger before assigning the new
 * one, and RunUntilCancelled blocks the calling thread until SIGINT or SIGTERM arrives.
 */
using Microsoft.Extensions.Hosting;
using Rebex.SftpServer.Config;
using Serilog;
using Serilog.Events;
using System;
using System.Runtime.InteropServices;

namespace Rebex.SftpServer.AdminWeb
{
    public class AppContext
    {
        private Rebex.SftpServer.Cli.VerbOptionsBase? options;
        private WebLoggingSection? loggingSection;
        /// <summary>
        /// Set by StopStartupLogger, so a second call throws instead of rebuilding the logger.
        /// </summary>
        private bool startupLoggerStopped;

        // CloseAndFlush needs to be called at the end of every execution path of the entire application.
        public void CloseAndFlush()
        {
            Log.CloseAndFlush();
        }

        public void UseConsoleLogger(Rebex.SftpServer.Cli.VerbOptionsBase opts) => ReplaceLogger(() => AppLoggers.CreateConsoleLogger(opts));

        public void StartStartupLogger()
        {
            EnsureUpdated();

            ReplaceLogger(() => AppLoggers.CreateLogger(options!, loggingSection!, isStartupLog: true));

            // The handler writes through Log.Logger as it is when the crash happens, which may be
            // the regular logger rather than the startup one.
            AppDomain.CurrentDomain.UnhandledException += (_, e) => Log.Logger.Fatal((Exception)e.ExceptionObject, "Unhandled exception crashed the application");
        }

        public void StopStartupLogger()
        {
            EnsureUpdated();
            if (startupLoggerStopped) throw new InvalidOperationException($"Startup logger already stopped.");
            startupLoggerStopped = true;

            ReplaceLogger(() => AppLoggers.CreateLogger(options!, loggingSection!, isStartupLog: false));
        }

        public void RunUntilCancelled()
        {
            StopStartupLogger();

            using var cancelled = new ManualResetEventSlim();
            // Either signal sets the event. The registrations are disposed when the method
            // returns, so the handlers only apply while this method waits.
            using var sigInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, _ => cancelled.Set());
            using var sigTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, _ => cancelled.Set());
            cancelled.Wait();
        }

        public void Update(Rebex.SftpServer.Cli.VerbOptionsBase opts, WebLoggingSection loggingConfiguration)
        {
            options = opts ?? throw new ArgumentNullException(nameof(opts));
            loggingSection = loggingConfiguration ?? throw new ArgumentNullException(nameof(loggingConfiguration));

            // The override is written into the passed section object, so the caller's
            // configuration sees the new MinLevel too. For example, a section at Information with
            // an override of Debug ends up at Debug.
            if (opts.LogLevelOverride.HasValue)
                loggingConfiguration.MinLevel = opts.LogLevelOverride.Value;
        }

        private void EnsureUpdated()
        {
            if (options == null) throw new InvalidOperationException("Update must be called first.");
            if (loggingSection == null) throw new InvalidOperationException("Update must be called first.");
        }

        private void ReplaceLogger(Func<ILogger> loggerFactory)
        {
            // Closing first flushes the buffered events of the outgoing logger before it is
            // replaced.
            Log.CloseAndFlush();
            Log.Logger = loggerFactory();
        }
    }
}
