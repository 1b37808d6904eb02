/*
 * Runs the tray application's session. Start loads settings and wires the stores, the polling
 * scheduler, the folder watcher and the global hot key, and Stop shuts them down. The watched
 * folders live in watchConfig, which feeds entryStore, the scheduler and the folder watcher.
 * Favorites go through pathResolver, which sits on a combined SQL and file store. The Show methods
 * use fields that only Start sets, and they read and write Settings.Default. Each save of those
 * settings re-registers the hot key and the run-at-startup entry through the SettingsSaving
 * handler that Start attaches.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using log4net;

using QuickJump.Properties;

using TechHit.Forms.About;

namespace QuickJump
{
  internal sealed class AppSession
  {
    /// <summary>
    /// Single id used for both Register and Unregister, so a re-registration replaces the previous
    /// binding rather than adding a second one.
    /// </summary>
    private const int HotKeyId = 1;

    private AuthService authService;
    private HotKeyRegistry hotKeyRegistry;
    private EntryStore entryStore;
    private Scheduler scheduler;
    private FolderWatcher folderWatcher;
    private PathResolver pathResolver;
    private Launcher launcher;
    /// <summary>
    /// Created eagerly because Start loads into it before entryStore, the scheduler and the folder
    /// watcher are built from it.
    /// </summary>
    private WatchConfig watchConfig = new WatchConfig();
    private RecentList recentList = new RecentList();
    private readonly ILog log = LogManager.GetLogger("QuickJump.AppSession");

    internal AppSession()
    {
    }
    private LazyResult<StoreKind> GetStoreState()
    {
      return authService.apu();
    }
    /// <summary>
    /// Reading RunOnStartup forces the settings file to load, so a damaged file surfaces here as a
    /// ConfigurationException. Returns true after deleting that file, which leaves the next run on
    /// default values. Returns false when the settings read normally.
    /// </summary>
    private bool ResetCorruptedSettings()
    {
      try
      {
        bool rv = Settings.Default.RunOnStartup;
        // The result is discarded; the call only makes sure the value is really read.
        rv.ToString(CultureInfo.InvariantCulture);
      }
      catch (ConfigurationException ex)
      {
        // The file name can be empty on the outer exception, so the inner
        // ConfigurationErrorsException is tried as a second source.
        string fileName = ex.Filename;
        if (string.IsNullOrEmpty(fileName))
        {
          ConfigurationErrorsException configEx = ex.InnerException as ConfigurationErrorsException;
          if (configEx != null)
          {
            fileName = configEx.Filename;
          }
        }
        log.ErrorFormat("Settings are corrupted, reverting to defaults, application = {0}, settings file = {1}", AppHost.GetInstance().GetProductName(), fileName);
        // Without a known file name nothing is deleted, but the method still reports corruption.
        if (!string.IsNullOrEmpty(fileName))
        {
          File.Delete(fileName);
        }
        return true;
      }
      return false;
    }
    /// <summary>
    /// Returns false without wiring anything when the settings were just reset, or when launched at
    /// logon while run-at-startup is off. In both cases every component field stays null, which
    /// Stop tolerates.
    /// </summary>
    internal bool Start(OptionFlags flags)
    {
      if (ResetCorruptedSettings())
      {
        return false;
      }
      Settings settings = Settings.Default;
      // Syncs the startup entry with the stored flag before the logon check, so turning the option
      // off also removes the entry.
      SystemHelper.SetRunAtStartup(AppHost.GetInstance().GetProductName(), settings.RunOnStartup);
      if (flags.IsStartedAtLogon() && !settings.RunOnStartup)
      {
        return false;
      }
      LogConfig.SetDebugLogging(settings.TroubleshootingLog);
      using (ConfigSettingsReader reader = new ConfigSettingsReader(NullSession.Instance))
      {
        authService = new AuthService(reader.DefaultLabel(), false);
      }
      using (ISettingsSource source = OpenSettingsSource())
      {
        // The data folder is roaming or local depending on source.IsPinned(); it must be loaded
        // before entryStore is created from watchConfig.
        watchConfig.Load(source, GetDataPath(source.IsPinned()));
        entryStore = new EntryStore(watchConfig);
        launcher = source.BuildOptions();
        // Copies a launcher supplied by the source into the hot-key settings; a null launcher
        // leaves the settings unchanged.
        StoreLauncher(settings, launcher);
        if (!source.IsLocked())
        {
          ShowWelcomeWizard();
        }
        // At logon the interval is 600000 ms (10 minutes). Otherwise it is 5000 ms (5 seconds).
        int intervalMs = flags.IsStartedAtLogon() ? 600000 : 5000;
        // The value read is treated as minutes and multiplied by 60 * 1000, so a count of 240
        // becomes 14,400,000 ms.
        scheduler = new PollingScheduler(watchConfig, entryStore, intervalMs, source.ReadCount(240) * 60 * 1000, source.IsHidden());
        FileStore fileStore = new FileStore(GetLogPath(source.IsPinned()));
        // Reads merge the SQL-backed source with the file store, while writes go only to the file
        // store.
        CombinedStore combinedStore = new CombinedStore(new SqlSource(source), fileStore);
        pathResolver = new PathResolver(combinedStore);
      }
      hotKeyRegistry = new HotKeyRegistry();
      // The handler is attached before the first registration, so a key press right after Register
      // is not missed.
      hotKeyRegistry.AddActivatedHandler(OnActivationRequested);
      RegisterHotKey(GetLauncher(settings));
      scheduler.Start();
      folderWatcher = new FolderWatcher(watchConfig);
      folderWatcher.SetChangeSink(entryStore);
      // Fires on every Settings.Save, including those from the options, lookup and import paths,
      // keeping the live hot key and startup entry in line with what was saved.
      settings.SettingsSaving += (sender, e) =>
      {
        Settings applicationSettings = Settings.Default;
        RegisterHotKey(GetLauncher(applicationSettings));
        SystemHelper.SetRunAtStartup(AppHost.GetInstance().GetProductName(), applicationSettings.RunOnStartup);
      };
      using (CacheManager cache = new CacheManager())
      {
        // Creates the LOG table when it does not exist yet; the empty list means no entries are
        // sorted.
        cache.SortEntries("create table if not exists LOG (TSMS INTEGER)", new List<Candidate>());
      }
      SystemHelper.TrimWorkingSet();
      return true;
    }
    internal void Stop()
    {
      // Each null check covers the case where Start returned early and the field was never
      // assigned.
      if (hotKeyRegistry != null)
      {
        hotKeyRegistry.Unregister(HotKeyId);
      }

      if (scheduler != null)
      {
        scheduler.Stop();
      }

      if (entryStore != null)
      {
        // Flushed after the scheduler is stopped, so the scheduler no longer feeds entries into
        // the store while it is written.
        entryStore.Flush();
      }
    }
    internal void OnActivationRequested(object sender, HotKeyRegistry.ActivatedEventArgs args)
    {
      ShowMainForm();
    }
    internal void ShowWelcomeWizard()
    {
      Settings applicationSettings = Settings.Default;
      // Once the user unticks "show again", the flag is saved false and later starts skip the
      // dialog.
      if (!applicationSettings.ShowWelcomeWizard)
      {
        return;
      }
      using (ShowOnStartupDialog dialog = new ShowOnStartupDialog(this))
      {
        dialog.ShowDialog();
        if (!dialog.ShouldShowAgain())
        {
          applicationSettings.ShowWelcomeWizard = false;
          applicationSettings.Save();
        }
      }
    }
    private void RegisterHotKey(Launcher hotKey)
    {
      // Clears any earlier binding first; when Register fails, the old key is already gone and
      // only the error box remains.
      hotKeyRegistry.Unregister(HotKeyId);

      if (!hotKeyRegistry.Register(HotKeyId, hotKey))
      {
        string bindErrorMessage = HotKeyRegistry.Describe(hotKey);
        MessageBox.Show(
            string.Format(CultureInfo.CurrentCulture, Resources.BindErrorMessageFormat, bindErrorMessage, AppHost.GetInstance().GetProductName()),
            AppHost.GetInstance().GetProductName(),
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
      }
    }
    internal void ShowMainForm()
    {
      // Brings an already open lookup window forward, restoring it if minimized, instead of
      // opening a second one.
      Form lookupFolderForm = Application.OpenForms["LookupFolderForm"];
      if (lookupFolderForm != null)
      {
        if (lookupFolderForm.WindowState == FormWindowState.Minimized)
        {
          lookupFolderForm.WindowState = FormWindowState.Normal;
        }
        lookupFolderForm.Activate();
        return;
      }
      FavoritesModel favoritesModel = new FavoritesModel();
      // entryStore is passed in two argument positions; the lambda lets the form poll whether a
      // scan is running. NoDriveCheck is inverted into a "check drives" flag.
      FavoritesForm favoritesForm = new FavoritesForm(this, entryStore, favoritesModel, entryStore, recentList.GetItems(), LoadLookupSettings(), () =>
        {
          return scheduler.IsScanning();
        },
        !Settings.Default.NoDriveCheck,
        authService);
      try
      {
        if (favoritesForm.ShowDialog() == DialogResult.OK)
        {
          Candidate candidate = favoritesForm.GetChosen();
          // Stores which path the search text led to, and also adds the candidate to the in-memory
          // recent list.
          favoritesModel.SetChosenPath(favoritesForm.GetSearchText(), candidate.GetFilePath());
          recentList.Add(candidate);
          RecordSelection(candidate, favoritesForm.GetSearchText());
          authService.aqd();
        }
        // Window layout is saved whether the dialog was accepted or cancelled; a null result is
        // ignored by SaveLookupSettings.
        SaveLookupSettings(favoritesForm.GetLookupSettings());
      }
      finally
      {
        favoritesForm.Dispose();
      }
    }
    internal void ShowFolderLocations(IWin32Window owner)
    {
      Form lookupLocationForm = Application.OpenForms["LookupLocationForm"];
      if (lookupLocationForm != null)
      {
        lookupLocationForm.Activate();
        return;
      }
      FolderLocationsForm locationsDialog;
      using (ISettingsSource source = OpenSettingsSource())
      {
        FolderLocationsForm locationsForm = new FolderLocationsForm(watchConfig.GetEntries(), source.IsCompactMode(), LoadLocationLayout());
        locationsDialog = locationsForm;
        try
        {
          if (locationsDialog.ShowDialog(owner) == DialogResult.OK)
          {
            // replace = true swaps the whole folder list, unlike the import path, which passes
            // false.
            SaveFolders(locationsDialog.GetEntries(), true);
          }
          SaveLocationLayout(locationsDialog.GetLayout());
        }
        finally
        {
          locationsDialog.Dispose();
        }
      }
    }
    internal bool TryRunFavorite(uint index, PathFormat format, IWin32Window owner)
    {
      // A null return means success; any other string is the message that is shown to the user.
      string errorMessage = pathResolver.GetPathByIndex(index, format);
      if (errorMessage == null)
      {
        return true;
      }
      ShowError(owner, errorMessage);
      return false;
    }
    internal static void ShowError(IWin32Window owner, string ex)
    {
      string errorMessage = string.Format(CultureInfo.CurrentCulture, Resources.OpenReferencedFolderErrorMessageFormat, ex);
      MessageBox.Show(owner, errorMessage, AppHost.GetInstance().GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
    internal void ShowFavorites(IWin32Window owner)
    {
      Form folderOpenerForm = Application.OpenForms["FolderOpenerForm"];
      if (folderOpenerForm != null)
      {
        folderOpenerForm.Activate();
        return;
      }
      // Edits the favorites held by pathResolver and writes them back only on OK.
      using (PathListDialog pathListDialog = new PathListDialog(pathResolver.GetItems()))
      {
        if (pathListDialog.ShowDialog(owner) == DialogResult.OK)
        {
          pathResolver.SetItems(pathListDialog.GetResult());
        }
      }
    }
    /// <summary>
    /// The data folder is chosen by the same IsPinned rule used in Start, so loading and saving use
    /// one location.
    /// </summary>
    internal void SaveFolders(WatchEntry[] entries, bool replace)
    {
      watchConfig.SetEntries(entries, replace);
      using (ISettingsSource source = OpenSettingsSource())
      {
        watchConfig.Save(GetDataPath(source.IsPinned()));
      }
    }
    internal void ClearCache()
    {
      watchConfig.MarkAllPending();
    }
    internal void ShowOptions(IWin32Window owner)
    {
      Form settingsForm = Application.OpenForms["SettingsForm"];
      if (settingsForm != null)
      {
        settingsForm.Activate();
        return;
      }
      // Passes whether the settings source supplied its own launcher.
      using (OptionsForm optionsForm = new OptionsForm(!(launcher == null)))
      {
        optionsForm.ShowDialog(owner);
      }
      // Re-applies the troubleshooting flag so that a change made in the dialog takes effect at
      // once.
      LogConfig.SetDebugLogging(Settings.Default.TroubleshootingLog);
    }
    internal void ShowExportSettings(IWin32Window owner)
    {
      SettingsDialogs.Export(owner, () => { return LoadPreferences(); });
    }
    internal void ShowImportSettings(IWin32Window owner)
    {
      SettingsDialogs.Import(owner, (preferences) =>
      {
        OnPreferencesAccepted(preferences);
      });
    }
    private LookupSettings LoadLookupSettings()
    {
      Settings settings = Settings.Default;
      return new LookupSettings
      {
        Placement = settings.LookupPlc,
        FontSize = settings.LVFontSize,
        Transparency = decimal.ToInt32(settings.FolderLookupFormTransparency)
      };
    }
    private static void SaveLookupSettings(LookupSettings lookupSettings)
    {
      // A null layout means there is nothing to save, and the settings are left untouched.
      if (lookupSettings == null)
      {
        return;
      }
      Settings settings = Settings.Default;
      settings.LookupPlc = lookupSettings.Placement;
      settings.LVFontSize = lookupSettings.FontSize;
      settings.FolderLookupFormTransparency = lookupSettings.Transparency;
      settings.Save();
    }
    private NameIndexKey LoadLocationLayout()
    {
      Settings settings = Settings.Default;
      return new NameIndexKey
      {
        Name = settings.LocationPlc,
        Index = settings.FolderLocationsFormFolderNameWidthP
      };
    }
    private static void SaveLocationLayout(NameIndexKey layout)
    {
      if (layout == null)
      {
        return;
      }
      Settings settings = Settings.Default;
      settings.LocationPlc = layout.Name;
      settings.FolderLocationsFormFolderNameWidthP = layout.Index;
      settings.Save();
    }
    /// <summary>
    /// Snapshot for export. The hot key always comes from the stored settings, even when a
    /// source-supplied launcher is active.
    /// </summary>
    private Preferences LoadPreferences()
    {
      Settings settings = Settings.Default;
      Launcher hotKey = CreateLauncher(settings);
      TextPair opener = new TextPair
      {
        Primary = settings.FolderOpenerName,
        Secondary = settings.FolderOpenerCustomValue
      };
      Preferences preferences = new Preferences
      {
        HotKey = hotKey,
        Folders = watchConfig.GetEntries(),
        Opener = opener,
        Favorites = pathResolver.GetItems(),
        RunOnStartup = settings.RunOnStartup
      };
      return preferences;
    }
    private static Launcher CreateLauncher(Settings settings)
    {
      return Launcher.Create(
        settings.HotKeyQJKey,
        settings.HotKeyQJModAlt,
        settings.HotKeyQJModCtrl,
        settings.HotKeyQJModShift,
        settings.HotKeyQJModWin,
        Launcher.Default);
    }
    /// <summary>
    /// A launcher supplied by the settings source takes priority over the hot key stored in the
    /// settings.
    /// </summary>
    private Launcher GetLauncher(Settings settings)
    {
      if (launcher == null)
      {
        return CreateLauncher(settings);
      }
      return launcher;
    }
    /// <summary>
    /// Null HotKey, Opener or Favorites leave the current values untouched. Save fires
    /// SettingsSaving before the folders are merged with replace = false.
    /// </summary>
    private void ApplyPreferences(Preferences preferences)
    {
      Settings settings = Settings.Default;
      StoreLauncher(settings, preferences.HotKey);
      if (preferences.Opener != null)
      {
        settings.FolderOpenerName = preferences.Opener.Primary;
        settings.FolderOpenerCustomValue = preferences.Opener.Secondary;
      }
      if (preferences.Favorites != null)
      {
        pathResolver.SetItems(preferences.Favorites);
      }
      settings.RunOnStartup = preferences.RunOnStartup;
      settings.Save();
      SaveFolders(preferences.Folders, false);
    }
    /// <summary>
    /// Splits the launcher into the four modifier flags and the key that CreateLauncher later reads
    /// back.
    /// </summary>
    private static void StoreLauncher(Settings settings, Launcher hotKey)
    {
      if (hotKey == null)
      {
        return;
      }
      settings.HotKeyQJModAlt = hotKey.HasAlt();
      settings.HotKeyQJModCtrl = hotKey.HasCtrl();
      settings.HotKeyQJModShift = hotKey.HasShift();
      settings.HotKeyQJModWin = hotKey.HasWin();
      settings.HotKeyQJKey = hotKey.GetKey();
    }
    internal static void OpenHomePage()
    {
      SystemHelper.OpenTarget(Resources.HomePageUrl);
    }
    internal static void OpenSupportPage()
    {
      SystemHelper.OpenTarget(Resources.SupportPageUrl);
    }
    internal static void OpenUpgradePage()
    {
      SystemHelper.OpenTarget(BuildUpgradeUrl());
    }
    internal static string BuildUpgradeUrl()
    {
      return "Feedback: " + SystemHelper.GetAppVersion();
    }
    internal void ShowAboutBox(IWin32Window owner)
    {
      using (Process currentProcess = Process.GetCurrentProcess())
      using (AboutProductForm aboutForm = new AboutProductForm(
          AboutProductInfo.FromModule(currentProcess.MainModule.FileName),
          authService.apx(),
          currentProcess.MainModule.FileName,
          true))
      {
        aboutForm.ShowDialog(owner);
      }
    }
    private ISettingsSource OpenSettingsSource()
    {
      // When this check fails, the shared NullSession.Instance is returned instead of a new reader.
      bool isPrimary = GetStoreState().__n5e444c70643eb2e8debf0d83(default(StoreKind));
      // Logs the check result as 1 or 0.
      log.InfoFormat("is primary instance = parse ok = {0}", Convert.ToInt32(isPrimary));
      if (!isPrimary)
      {
        return NullSession.Instance;
      }
      // Each call returns a new reader, which the callers dispose through their using blocks.
      return new ConfigSettingsReader(NullSession.Instance);
    }
    /// <summary>
    /// Stores a pairing of search text to chosen path only when text was typed and it differs from
    /// the path. For example, "docs" chosen as "C:\Docs" is recorded, but an empty search is not.
    /// The elapsed time is logged whether or not anything was written.
    /// </summary>
    private void RecordSelection(Candidate candidate, string previousValue)
    {
      Stopwatch stopwatch = Stopwatch.StartNew();
      if (previousValue.Length > 0)
      {
        if (candidate.GetFilePath() != previousValue)
        {
          using (CacheManager cache = new CacheManager())
          {
            cache.RecordEntry(previousValue, candidate.GetFilePath());
          }
        }
      }
      log.DebugFormat("save color sync time time = {0}", stopwatch.ElapsedMilliseconds);
    }
    private static Environment.SpecialFolder GetDataSpecialFolder(bool roaming)
    {
      // Roaming maps to the roaming profile folder, otherwise to the machine-local folder.
      if (roaming)
      {
        return Environment.SpecialFolder.ApplicationData;
      }
      return Environment.SpecialFolder.LocalApplicationData;
    }
    private static string GetDataPath(bool roaming)
    {
      return AppHost.GetInstance().GetCompanyFolder(GetDataSpecialFolder(roaming), "QuickJump");
    }
    private static string GetLogPath(bool roaming)
    {
      // Kept beside the data folder under the same roaming rule, but in its own subfolder.
      return AppHost.GetInstance().GetCompanyFolder(GetDataSpecialFolder(roaming), "QuickJump.Logging");
    }
    private void OnPreferencesAccepted(Preferences preferences)
    {
      ApplyPreferences(preferences);
    }
  }
}
