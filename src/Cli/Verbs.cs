/*
 * Declares the verb names for service control and certificate generation as abstract option
 * classes, plus a concrete class with only the shared options.
 */
namespace Rebex.SftpServer.Cli;

public class VerbOptionsBaseline : VerbOptionsBase;

[Verb("svc-install")]
public abstract class SvcInstallCliOptionsBase : VerbOptionsBase;

[Verb("svc-uninstall")]
public abstract class SvcUninstallCliOptionsBase : VerbOptionsBase;

[Verb("svc-start")]
public abstract class SvcStartCliOptionsBase : VerbOptionsBase;

[Verb("svc-stop")]
public abstract class SvcStopCliOptionsBase : VerbOptionsBase;

[Verb("svc-restart")]
public abstract class SvcRestartCliOptionsBase : VerbOptionsBase;

[Verb("certgen")]
public abstract class CertGenCliOptionsBase : VerbOptionsBase;

/// <summary>
/// Lets a Windows-style /? argument parse as a verb of its own.
/// </summary>
[Verb("/?")]
public class WindowsHelpCliOptions : VerbOptionsBase;
