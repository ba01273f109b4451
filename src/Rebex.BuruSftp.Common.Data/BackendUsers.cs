/*
 * Shapes of the users JSON: entries with name, password hash and roles, plus optional defaults.
 */
namespace Rebex.BuruSftp.Common.Data;

public class BackendUsers
{
	public List<UserEntry> Users { get; set; } = [];

	public UserDefaults? xyfbl { get; set; }
}

public record UserEntry(string Name, string PasswordHash, string[] Roles);

public record UserDefaults(gjpxt eavne);
