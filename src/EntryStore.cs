using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Keeps recently opened files in a list, which sets save order, and a dictionary keyed by
/// PathHelper.ToUpperCase for lookup. Both are replaced or changed only under _recentFilesLock, so
/// they always hold the same entries.
/// </summary>
internal sealed class EntryStore : ISupport, WatchEventSink
{
    private List<Candidate> _recentFiles;
    private Dictionary<string, Candidate> _recentFilesLookup;
    private WatchConfig _watchConfig;
    private readonly object _recentFilesLock = new object();
    private readonly ILog _logger = LogManager.GetLogger("QuickJump");

    internal EntryStore(WatchConfig watchConfig)
    {
        _recentFiles = new List<Candidate>();
        _recentFilesLookup = new Dictionary<string, Candidate>();
        _watchConfig = watchConfig;
        // Load runs before the handler is attached, so no active-changed pruning can run during
        // the initial load.
        Load();
        _watchConfig.AddActiveChangedHandler(new EventHandler(IsVisualStudioActiveChanged));
    }

    private void IsVisualStudioActiveChanged(object sender, EventArgs e)
    {
        RemoveUnloadedFiles();
    }

    public ResultBatch FindEntries(string searchText)
    {
        lock (_recentFilesLock)
        {
            return new ResultBatch(ParallelMatcher.SearchParallel(_recentFiles, searchText), _recentFiles.Count);
        }
    }

    public void SaveMapping()
    {
        SaveToFile();
    }

    public void FileOpened(string filePath)
    {
        lock (_recentFilesLock)
        {
            // Lookup goes by file key, not raw path, so paths giving the same key share one entry
            // and keep their first-seen position in the list.
            var fileKey = PathHelper.ToUpperCase(filePath);
            if (!_recentFilesLookup.ContainsKey(fileKey))
            {
                var fileLine = new Candidate(filePath);
                // A repeat open only refreshes the timestamp and never moves the entry, so list
                // order stays first-opened order.
                fileLine.MarkAsOpened(DateTime.Now.Ticks);
                var file = fileLine;
                _recentFilesLookup.Add(fileKey, file);
                _recentFiles.Add(file);
            }
            else
            {
                _recentFilesLookup[fileKey].MarkAsOpened(DateTime.Now.Ticks);
            }
        }
    }

    public List<string> GetRecentFiles(long maxAgeTicks)
    {
        List<Candidate> recentFilesMatching = null;
        lock (_recentFilesLock)
        {
            recentFilesMatching = _recentFiles.FindAll((Candidate fileLine) =>
            {
                // Keeps entries whose last-opened ticks are strictly below maxAgeTicks, so the
                // argument is a cutoff in DateTime ticks, not a duration.
                return fileLine.GetLastOpenedTicks() < maxAgeTicks;
            });
        }

        // The path mapping happens outside the lock and works on the copy returned by FindAll.
        return recentFilesMatching.ConvertAll((Candidate fileLine) =>
        {
            return fileLine.GetFilePath();
        });
    }

    public void Flush()
    {
        SaveToFile();
    }

    public void RemoveEntry(string filePath)
    {
        lock (_recentFilesLock)
        {
            var fileKey = PathHelper.ToUpperCase(filePath);
            if (_recentFilesLookup.ContainsKey(fileKey))
            {
                Candidate file = _recentFilesLookup[fileKey];
                _recentFiles.Remove(file);
                _recentFilesLookup.Remove(fileKey);
            }
        }
    }

    public void Load()
    {
        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        bool fileExists = false;
        // Passes false for reading; SaveToFile asks for the path with true, so the two paths may
        // differ.
        string mappingsFilePath = GetMappingsFilePath(false);
        int lineCount = 0;
        int loadedFiles = 0;
        stopwatch.Start();
        BackgroundRunner.RunLogged(() =>
        {
            fileExists = File.Exists(mappingsFilePath);
            if (fileExists)
                using (TextReader reader = File.OpenText(mappingsFilePath))
                {
                    string filePath = null;
                    // One path per line. Lines that fail IsWatched are counted but skipped,
                    // so the log shows loaded against total lines.
                    while ((filePath = reader.ReadLine()) != null)
                    {
                        lineCount++;
                        if (!_watchConfig.IsWatched(filePath))
                        {
                            continue;
                        }
                        // FileOpened stamps each loaded entry with the current time, so reloaded
                        // items get no saved age.
                        FileOpened(filePath);
                        loadedFiles++;
                    }
                }
        }, "QuickJump", ResourceStrings.GetString(-1386160968));

        stopwatch.Stop();

        // Collect, wait for finalizers, collect again, so objects freed only by finalizers are
        // reclaimed too.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();

        _logger.DebugFormat(CultureInfo.InvariantCulture, "LoadHistory for [{0}]: Took [{1}]ms - Total files loaded [{2}] of [{3}]", mappingsFilePath, stopwatch.ElapsedMilliseconds, loadedFiles, lineCount);
    }

    public void SaveToFile()
    {
        System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
        int lineCount = 0;
        string filePath = GetMappingsFilePath(true);
        // CR LF, bytes 13 and 10, written after every path, so Load's ReadLine sees one path per
        // line.
        var newLinesBytes = new byte[] { 13, 10 };

        BackgroundRunner.RunLogged(() =>
        {
            using (FileStream writer = File.Create(filePath))
            {
                // The lock is held for the whole write, so opens and removals wait until saving
                // ends.
                lock (_recentFilesLock)
                {
                    foreach (var fileLine in _recentFiles)
                    {
                        BackgroundRunner.RunLogged(() =>
                        {
                            var fileLineBuffer = System.Text.Encoding.UTF8.GetBytes(fileLine.GetFilePath());
                            writer.Write(fileLineBuffer, 0, fileLineBuffer.Length);
                            writer.Write(newLinesBytes, 0, newLinesBytes.Length);
                            lineCount++;
                        }, "QuickJump", ResourceStrings.GetString(-1386161932));
                    }
                }
                _logger.DebugFormat(CultureInfo.InvariantCulture, "SaveMappingSync [{0}] took: [{1}ms] - Line Count [{2}] - Total recent files: [{3}]",
                    filePath, sw.ElapsedMilliseconds, lineCount, _recentFiles.Count);
            }
        }, "QuickJump", "File Map saved.");
    }

    private static string GetMappingsFilePath(bool forWriting)
    {
        AppHost host = AppHost.GetInstance();
        string fileName = ResourceStrings.GetString(-1386162117);
        return host.GetFilePath(fileName, forWriting);
    }

    /// <summary>
    /// Rebuilds both collections from the entries that still pass IsWatched and swaps them in
    /// together under the lock, keeping list and lookup in step.
    /// </summary>
    private void RemoveUnloadedFiles()
    {
        var logsFilesToSave = new List<Candidate>();
        var logsFilesToSaveLookup = new Dictionary<string, Candidate>();
        lock (_recentFilesLock)
        {
            foreach (var fileLine in _recentFiles)
            {
                if (_watchConfig.IsWatched(fileLine.GetFilePath()))
                {
                    string fileKey = PathHelper.ToUpperCase(fileLine.GetFilePath());
                    logsFilesToSave.Add(fileLine);
                    logsFilesToSaveLookup[fileKey] = fileLine;
                }
            }
            _recentFiles = logsFilesToSave;
            _recentFilesLookup = logsFilesToSaveLookup;
        }
    }
}
