/*
 * Runs delegates with exception handling. Some helpers swallow all errors and return a fallback,
 * while others log through LogConfig.LogError. One helper runs the logged wrapper on a thread-pool
 * thread. TextProvider opens a location obtained from a callback through PathResolver.FormatPath.
 * Item wraps that location, with a shared Empty instance for blank input.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using log4net;
using System.IO;

namespace QuickJump
{
  internal static class BackgroundRunner
  {
    /// <summary>
    /// Every exception is dropped without logging, so a failure cannot be seen by the caller.
    /// </summary>
    internal static void RunSafely(Action action)
    {
      try
      {
        action();
      }
      catch
      {
      }
    }
    internal static T GetSafely<T>(Func<T> func, T fallback)
    {
      // The value from func is kept when it succeeds; on any exception, fallback is returned
      // instead.
      T rv = default;
      try
      {
        rv = func();
      }
      catch
      {
        rv = fallback;
      }
      return rv;
    }
    internal static void RunLogged(Action action, string source, string operation)
    {
      try
      {
        action();
      }
      catch (Exception ex)
      {
        LogConfig.LogError(source, operation, ex);
      }
    }
    internal static void RunInBackground(Action action, string source, string operation)
    {
      // The caller gets no result or exception back; failures only reach the log, tagged with
      // source and operation.
      System.Threading.ThreadPool.QueueUserWorkItem(state => RunLogged(action, source, operation));
    }
    internal static T GetLogged<T>(Func<T> func, T fallback, string source, string operation)
    {
      T rv = default;
      try
      {
        rv = func();
      }
      catch (Exception ex)
      {
        LogConfig.LogError(source, operation, ex);
        rv = fallback;
      }
      return rv;
    }
  }
  internal sealed class TextProvider : NamedItem
  {
    /// <summary>
    /// Read again on each call, so IsAvailable and OpenLocation always see the current value.
    /// </summary>
    private readonly Func<string>  locationProvider;
    private readonly ILog          log = LogManager.GetLogger("QuickJump._Location_ProcessStarter");
    internal TextProvider(Func<string> locationProvider)
    {
      this.locationProvider = locationProvider;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string Title()
    {
      return "OpenLocation";
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool CanOpen()
    {
      return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsAvailable()
    {
      return !string.IsNullOrWhiteSpace(GetLocation());
    }
    public void OpenPath(string setting)
    {
      OpenLocation(setting);
    }
    private void OpenLocation(string setting)
    {
      string location = GetLocation();
      log.DebugFormat("value = {0}, setting = {1}", location, setting);
      // A location without a colon gets a trailing backslash, so "Docs" becomes "Docs\" while
      // "C:\Docs" stays unchanged. FormatPath returns a problem text, which is non-empty on
      // failure.
      string problem = PathResolver.FormatPath(Item.Create(location.Contains(":") ? location : location + "\\", false), new PathFormat(null, setting));
      if (!string.IsNullOrEmpty(problem))
      {
        // Turns the reported problem into an exception, so callers of OpenPath see a failure
        // instead of an ignored string.
        throw new ApplicationException("of the problem: " + problem);
      }
    }
    private void StartInLocation(string command)
    {
      string location = GetLocation();
      log.DebugFormat("value = {0}, setting = {1}", location, command);
      Process.Start(new ProcessStartInfo("cmd.exe")
      {
        Arguments = string.Format(CultureInfo.InvariantCulture, "/c start \"\" /d \"{0}\" {1}", location, command),
        WindowStyle = ProcessWindowStyle.Hidden
      })?.Dispose();
    }
    private string GetLocation()
    {
      return locationProvider();
    }
  }
  internal sealed class Item
  {
    private string dataFolder = string.Empty;
    private Item() {}
    /// <summary>
    /// Shared instance with no data folder, returned for every blank location; its setters are
    /// private, so it cannot be altered.
    /// </summary>
    internal static readonly Item Empty = new Item();
    internal string GetDataFolder()
    {
      return dataFolder;
    }
    private void SetDataFolder(string folder)
    {
      dataFolder = folder;
    }
    internal bool IsPortable()
    {
      return isPortable;
    }
    private void SetPortable(bool portable)
    {
      isPortable = portable;
    }
    private bool isPortable = false;
    internal bool HasDataFolder()
    {
      return !string.IsNullOrWhiteSpace(GetDataFolder());
    }
    internal static Item Create(string location, bool portable)
    {
      // Null, empty and whitespace-only locations all yield Empty, which HasDataFolder reports as
      // false.
      if (string.IsNullOrWhiteSpace(location))
      {
        return Empty;
      }

      var item = new Item();
      item.SetDataFolder(location);
      item.SetPortable(portable);
      return item;
    }
  }
}
