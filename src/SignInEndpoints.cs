/*
 * Maps POST /login, which checks the form's name and password against the backend users and, on a
 * match, signs in with a cookie carrying name and webadmin role claims. POST /logout signs out.
 */
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Rebex.BuruSftp.Common.Data;

namespace Rebex.SftpServer.AdminWeb;

public static class SignInEndpoints
{
	public static void Map(IApplicationBuilder app) => app.UseEndpoints(endpoints =>
	{
		endpoints.MapPost("/login", async (HttpContext context) =>
		{
			var form = await context.Request.ReadFormAsync();
			string name = form["name"].ToString(), password = form["password"].ToString();
			// The password is hashed as uppercase hex of SHA-256 over its UTF-8 bytes; the stored
			// hash is compared ignoring case, so hex in either case matches.
			var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
			// A user must match the name, hold the webadmin role and have the hash; an unknown
			// name, a missing role, a wrong or empty password all give 401 alike.
			if (!context.RequestServices.GetRequiredService<BackendUsers>().Users.Any(user => user.Name == name
				&& user.Roles.Contains("webadmin") && hash.Equals(user.PasswordHash, StringComparison.OrdinalIgnoreCase)))
				return Results.Unauthorized();

			Claim[] claims = [new(ClaimTypes.Name, name), new(ClaimTypes.Role, "webadmin")];
			await context.SignInAsync(new ClaimsPrincipal(new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme)));
			return Results.Ok();
		});
		endpoints.MapPost("/logout", (HttpContext context) => context.SignOutAsync());
	});
}
