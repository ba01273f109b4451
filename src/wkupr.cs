using System.Reactive.Subjects;
using System.Text.Json;
using Rebex.BuruSftp.Common.Data;

namespace Rebex.SftpServer.AdminWeb;

public class wkupr : votzu, IObservable<gxsxu>, IDisposable
{
	private readonly Subject<gxsxu> _changes = new();
	private readonly string _path;
	private readonly bool _mustExist;
	private readonly FileSystemWatcher? _watcher;

	private wkupr(string path, bool watch, bool mustExist)
	{
		_path = path;
		_mustExist = mustExist;
		Users = Load();
		if (!watch) return;

		var folder = Path.GetDirectoryName(Path.GetFullPath(path))!;
		Directory.CreateDirectory(folder);
		_watcher = new FileSystemWatcher(folder, Path.GetFileName(path));
		_watcher.Changed += OnChanged;
		_watcher.Created += OnChanged;
		_watcher.Deleted += OnChanged;
		_watcher.Renamed += OnChanged;
		_watcher.EnableRaisingEvents = true;
	}

	public gxsxu Users { get; private set; }

	public static wkupr yncvt(string path, bool watch, bool mustExist) => new(path, watch, mustExist);

	public IDisposable Subscribe(IObserver<gxsxu> observer) => _changes.Subscribe(observer);

	public void Dispose() => _watcher?.Dispose();

	private gxsxu Load() => _mustExist || File.Exists(_path) ? JsonSerializer.Deserialize<gxsxu>(File.ReadAllText(_path))! : new();

	private void OnChanged(object sender, FileSystemEventArgs e)
	{
		try
		{
			Users = Load();
		}
		catch (Exception ex) when (ex is IOException or JsonException)
		{
			return; // the file is still being written: its next change event reads it
		}
		_changes.OnNext(Users);
	}
}
