/*
 * Holds the web settings loaded from the JSON web config file, falls back to defaults when the
 * file is absent, and prints every endpoint the bindings expand to.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Rebex.SftpServer.AdminWeb;
using Rebex.SftpServer.Config;

namespace Rebex.SftpServer.WebConfig;

public class WebConfiguration
{
	/// <summary>
	/// Enum values such as the minimum log level are read and written as their names.
	/// </summary>
	private static readonly JsonSerializerOptions JsonOptions = new() { Converters = { new JsonStringEnumConverter() } };

	public WebBinding[] Bindings { get; set; } = [new()];

	public WebLoggingSection Logging { get; set; } = new();

	public ExperimentalSection Experimental { get; set; } = new();

	/// <summary>
	/// JSON properties that are left out keep their initializer defaults.
	/// </summary>
	public static WebConfiguration LoadOrDefault() => File.Exists(AppPaths.WebConfigFilePath)
		? JsonSerializer.Deserialize<WebConfiguration>(File.ReadAllText(AppPaths.WebConfigFilePath), JsonOptions)!
		: new();

	public void PrintListeningEndpoints()
	{
		foreach (var pair in Bindings.SelectMany(binding => binding.GetEndpointCertificatePairs()))
			AppController.PrintKestrelListenMessage(pair.X509Certificate2 == null ? "http" : "https", pair.Endpoint);
	}
}
