using System;
using System.Collections.Generic;

namespace QuickJump
{
    internal interface CacheBase
    {
        bool HasChildNamed(string name);
        uint GetId();
        string GetDisplayName();
        string GetDescription();
        bool IsLeaf();
        bool Initialize();
        InstallResult Resolve(string source, string name);
    }

    internal sealed class InstallResult
    {
        internal readonly bool Success;
        internal readonly string Message;

        internal InstallResult(bool success, string message)
        {
            Success = success;
            Message = message;
        }
    }

    /// <summary>
    /// A way to open a folder, as listed in the options dialog.
    /// </summary>
    internal interface NamedItem
    {
        string Title();
        bool CanOpen();
        bool IsAvailable();
        void OpenPath(string path);
    }

    internal interface ConfigStore
    {
        FixedSizeItems Fetch();
        void Store(FixedSizeItems items);
    }

    internal interface ISettingsSource : IDisposable
    {
        bool IsCompactMode();
        string[] ExcludedNames();
        string[] IncludedNames();
        string DefaultLabel();
        bool IsHidden();
        bool IsLocked();
        bool IsPinned();
        int ReadCount(int defaultValue);
        Launcher BuildOptions();
        string ReadLabelById(uint id);
    }

    internal interface WatchEventSink
    {
        void FileOpened(string path);
        void RemoveEntry(string path);
    }

    internal interface ISupport
    {
        ResultBatch FindEntries(string searchText);
    }

    internal interface IStringSource
    {
        int Count { get; }
        IEnumerable<string> GetItemsFrom(int startIndex);
    }

    internal interface IMigrationSource
    {
        int GetTargetVersion();
        IEnumerable<string> GetStatements(int fromVersion);
    }

    internal abstract class PageRecord
    {
        public abstract bool IsLocked();
        public abstract string GetDescription();
    }

    /// <summary>
    /// The folder name and folder that replace the placeholders of a favourite; the folder is also
    /// the one the command starts in.
    /// </summary>
    internal sealed class PathFormat
    {
        private readonly string name;
        private readonly string folder;

        internal PathFormat(string name, string folder)
        {
            this.name = name;
            this.folder = folder;
        }

        internal string GetName()
        {
            return name;
        }

        internal string GetFolder()
        {
            return folder;
        }
    }
}
