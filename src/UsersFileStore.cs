/*
 * Keeps a users list loaded from a JSON file and, when watching, reloads it on each change,
 * creation, deletion or rename of that file, pushing each successfully loaded list to subscribers.
 * The constructor loads before watching, so Users is set with or without a watcher. A missing file
 * gives an empty list unless mustExist is true, in which case reading throws.
 */
using System.Reactive.Subjects;
using System.Text.Json;
using Rebex.BuruSftp.Common.Data;

namespace Rebex.SftpServer.AdminWeb;

public class UsersFileStore : IUsersStore, IObservable<BackendUsers>, IDisposable
{
	private readonly Subject<BackendUsers> _changes = new();
	private readonly string _path;
	private readonly bool _mustExist;
	private readonly FileSystemWatcher? _watcher;

	private UsersFileStore(string path, bool watch, bool mustExist)
	{
		_path = path;
		_mustExist = mustExist;
		Users = Load();
		if (!watch) return;

		var folder = Path.GetDirectoryName(Path.GetFullPath(path))!;
		// The folder is created so the watcher can start even before the users file exists.
		Directory.CreateDirectory(folder);
		_watcher = new FileSystemWatcher(folder, Path.GetFileName(path));
		_watcher.Changed += OnChanged;
		_watcher.Created += OnChanged;
		_watcher.Deleted += OnChanged;
		_watcher.Renamed += OnChanged;
		_watcher.EnableRaisingEvents = true;
	}

	public BackendUsers Users { get; private set; }

	public static UsersFileStore Open(string path, bool watch, bool mustExist) => new(path, watch, mustExist);

	public IDisposable Subscribe(IObserver<BackendUsers> observer) => _changes.Subscribe(observer);

	public void Dispose() => _watcher?.Dispose();

	private BackendUsers Load() => _mustExist || File.Exists(_path) ? JsonSerializer.Deserialize<BackendUsers>(File.ReadAllText(_path))! : new();

	private void OnChanged(object sender, FileSystemEventArgs e)
	{
		try
		{
			// On deletion, mustExist false yields an empty list, while mustExist true throws
			// FileNotFoundException, an IOException, so the old list stays.
			Users = Load();
		}
		catch (Exception ex) when (ex is IOException or JsonException)
		{
			return; // the file is still being written: its next change event reads it
		}
		// Subscribers hear only of loads that succeeded.
		_changes.OnNext(Users);
	}
}
