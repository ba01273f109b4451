/*
 * Starts the program with two accounts sharing one password and checks the site as a client does.
 * Sign-in succeeds only for the webadmin account with the right password, and API requests
 * redirect before it and after sign-out. The hub reports service status and users-file changes,
 * and the customization API returns a default title or the customization file's title.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.SignalR.Client;

namespace Burusftpwa.Tests;

public class WebTests : ProgramTest
{
	private readonly CookieContainer _cookies = new();
	private readonly HttpClient _client;

	public WebTests()
	{
		// "secret" for both; only admin has the role webadmin
		const string hash = "2BB80D537B1DA3E38BD30361AA855686BDE0EACD7162FEF6A25FE97BF527A25B";
		WriteFile("users.json", $$"""{"Users":[{"Name":"admin","PasswordHash":"{{hash}}","Roles":["webadmin"]},{"Name":"bob","PasswordHash":"{{hash}}","Roles":[]}]}""");
		// The shared cookie container carries the sign-in cookie to later requests and to the hub;
		// redirects are not followed, so a redirect status stays visible.
		_client = new HttpClient(new HttpClientHandler { CookieContainer = _cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Url) };
		// Each test gets its own running program, started after users.json is in place.
		Start("run").WaitFor("Press CTRL+C to exit");
	}

	[Fact]
	public async Task OnlyAWebadminWithTheRightPasswordSignsInAndSignsOut()
	{
		// Each pair fails a different check: wrong password, unknown name, missing role, empty
		// password, empty name.
		foreach (var (name, password) in new[] { ("admin", "wrong"), ("nobody", "secret"), ("bob", "secret"), ("admin", ""), ("", "") })
			Assert.Equal(HttpStatusCode.Unauthorized, (await SignIn(name, password)).StatusCode);
		// An API request without sign-in is redirected, not refused with 401.
		Assert.Equal(HttpStatusCode.Redirect, (await _client.GetAsync("api/customization")).StatusCode);
		// A hub connection without the sign-in cookie must fail to start.
		await Assert.ThrowsAnyAsync<Exception>(() => new HubConnectionBuilder().WithUrl(Url + "hub").Build().StartAsync());

		Assert.Equal(HttpStatusCode.OK, (await SignIn("admin", "secret")).StatusCode);
		Assert.Equal(HttpStatusCode.OK, (await _client.GetAsync("api/customization")).StatusCode);

		await _client.PostAsync("logout", null);
		Assert.Equal(HttpStatusCode.Redirect, (await _client.GetAsync("api/customization")).StatusCode);
	}

	[Fact]
	public async Task TheHubSendsTheServiceStatusAndConfigurationChanges()
	{
		await SignIn("admin", "secret");
		var statuses = new BlockingCollection<string>();
		var changes = new SemaphoreSlim(0);
		await using var hub = new HubConnectionBuilder().WithUrl(Url + "hub", o => o.Cookies = _cookies).Build();
		hub.On<string>("ReceiveServiceStatus", statuses.Add);
		hub.On("ConfigurationChanged", () => changes.Release());
		await hub.StartAsync();

		// No service file exists yet, so the first status, expected within 10 seconds, is
		// NotInstalled.
		Assert.True(statuses.TryTake(out var status, 10000));
		Assert.Equal("NotInstalled", status);
		Directory.CreateDirectory(Services);
		// A file with a command line but no process id counts as installed but Stopped.
		File.WriteAllText(Path.Combine(Services, "RebexBuruSftp"), "true\n");
		Assert.True(statuses.TryTake(out status, 10000));
		Assert.Equal("Stopped", status);

		// Rewriting users.json has to reach hub clients as a ConfigurationChanged message.
		WriteFile("users.json", """{"Users":[]}""");
		Assert.True(await changes.WaitAsync(10000));
	}

	[Fact]
	public async Task CustomizationIsTheDefaultOrTheCustomizationFile()
	{
		await SignIn("admin", "secret");

		Assert.Equal("Buru SFTP Server", (await _client.GetFromJsonAsync<Customization>("api/customization"))!.ProductTitle);
		// The new file is picked up by the running program without a restart.
		WriteFile("customization.json", """{"ProductTitle":"Acme SFTP"}""");
		Assert.Equal("Acme SFTP", (await _client.GetFromJsonAsync<Customization>("api/customization"))!.ProductTitle);
	}

	private Task<HttpResponseMessage> SignIn(string name, string password) =>
		_client.PostAsync("login", new FormUrlEncodedContent(new Dictionary<string, string> { ["name"] = name, ["password"] = password }));

	/// <summary>
	/// Reads only the product title from the customization JSON.
	/// </summary>
	private record Customization(string ProductTitle);
}
