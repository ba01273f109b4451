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
            var parseResult = qdruu.jfmos(AppController.VerbOptionsTypes, args);

            Rebex.SftpServer.Cli.VerbOptionsBase opts = parseResult.irwrq ?? new Rebex.SftpServer.Cli.VerbOptionsBaseline();

            // Disable console colors very early, so even the help text in CLI parsing later uses no colors.
            if (opts.NoColor) ftmen.etwuw();

            if (opts.OutputRestricted && parseResult is rornx)
                ftmen.jvrvp();

            var loggerManager = new AppContext();
            loggerManager.nobsm(opts);

            try
            {
                if (!qdruu.jwopz(parseResult, Path.Combine("burusftpwa", "_index"), out Rebex.SftpServer.Cli.VerbOptionsBase? verbOptions)) return (int)jcyyr.wihtf;
                if (verbOptions == null) return (int)jcyyr.govmt;

                var wc = Rebex.SftpServer.WebConfig.WebConfiguration.LoadOrDefault();

                var program = new AppController(wc);

                if (verbOptions is Cli.RunCliOptions)
                {
                    loggerManager.qutsu(verbOptions, wc.Logging);
                    loggerManager.ctaex();
                }

                program.Run(verbOptions, loggerManager);
                return 0;
            }
            catch (Exception ex)
            {
                return (int)dheqg.rdwld(ex);
            }
            finally
            {
                opts.WaitForKeyPressIfRequested();
                loggerManager.qzqzt();
            }
        }
    }
}
