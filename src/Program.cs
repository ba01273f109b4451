/*
 * Entry point that parses the command line, applies console settings, runs the selected verb
 * through AppController and turns the outcome into a process exit code. A console logger is
 * installed before anything else, so parse and configuration-load errors are logged. Only the run
 * verb switches to the configured startup logger. Whatever happens, the finally block waits for a
 * key press if one was requested and then flushes the logger.
 */
using System;
using System.IO;
using System.Reflection;

namespace Rebex.SftpServer.AdminWeb
{
	[Obfuscation]
	public class Program
    {
        public static int Main(string[] args)
        {
            var parseResult = CliParser.Parse(AppController.VerbOptionsTypes, args);

            // When parsing produced no options, a baseline options object supplies the console
            // flags used below.
            Rebex.SftpServer.Cli.VerbOptionsBase opts = parseResult.Options ?? new Rebex.SftpServer.Cli.VerbOptionsBaseline();

            // Disable console colors very early, so even the help text in CLI parsing later uses no colors.
            if (opts.NoColor) ConsoleOutput.DisableColors();

            // Output is restricted only after a successful parse.
            if (opts.OutputRestricted && parseResult is CliParseSuccess)
                ConsoleOutput.Restrict();

            var loggerManager = new AppContext();
            loggerManager.UseConsoleLogger(opts);

            try
            {
                // A false result means bad arguments. A true result with null options means no
                // verb needs to run, so the program exits with success.
                if (!CliParser.HandleResult(parseResult, Path.Combine("burusftpwa", "_index"), out Rebex.SftpServer.Cli.VerbOptionsBase? verbOptions)) return (int)ExitCode.BadArguments;
                if (verbOptions == null) return (int)ExitCode.Success;

                var wc = Rebex.SftpServer.WebConfig.WebConfiguration.LoadOrDefault();

                var program = new AppController(wc);

                if (verbOptions is Cli.RunCliOptions)
                {
                    loggerManager.Update(verbOptions, wc.Logging);
                    loggerManager.StartStartupLogger();
                }

                program.Run(verbOptions, loggerManager);
                return (int)ExitCode.Success;
            }
            catch (Exception ex)
            {
                // ErrorHandler maps the exception to the exit code that is returned.
                return (int)ErrorHandler.Handle(ex);
            }
            finally
            {
                opts.WaitForKeyPressIfRequested();
                loggerManager.CloseAndFlush();
            }
        }
    }
}
