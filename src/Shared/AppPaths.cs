/*
 * Resolves every file and folder path the program uses under one data folder. That folder comes
 * from the BURUSFTP_DATA environment variable or else Rebex/BuruSftp under the common application
 * data folder.
 */
namespace Rebex.SftpServer;

public static class AppPaths
{
	/// <summary>
	/// Read once at type initialization, so changing the variable later in the same process has no
	/// effect.
	/// </summary>
	public static string DataFolder { get; } = Environment.GetEnvironmentVariable("BURUSFTP_DATA")
		?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Rebex", "BuruSftp");

	public static string ConfigurationFilePath => InDataFolder("config.yaml");

	public static string WebConfigFilePath => InDataFolder("webconfig.json");

	public static string AliasesIndexFilePath => InDataFolder("aliases.json");

	public static string UsersIndexFilePath => InDataFolder("users.json");

	public static string CustomizationFilePath => InDataFolder("customization.json");

	public static string CertificateFilePath => InDataFolder("burusftpwa.pfx");

	/// <summary>
	/// The logs subfolder is part of the path, so anything writing this file may need to create it
	/// first.
	/// </summary>
	public static string WebAdminLogFile => InDataFolder(Path.Combine("logs", "burusftpwa.log"));

	public static string DataProtectionKeysFolder => InDataFolder("keys");

	public static string PluginsFolder => InDataFolder("plugins");

	private static string InDataFolder(string name) => Path.Combine(DataFolder, name);
}
