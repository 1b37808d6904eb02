using System;
using System.IO;
using System.Linq;

namespace QuickJump
{
    /// <summary>
    /// An indexed folder: its full path, its name and when it was last opened or seen.
    /// </summary>
    internal sealed class Candidate
    {
        private readonly string path;
        private readonly string name;
        private long lastOpenedTicks;

        internal Candidate(string path)
        {
            this.path = path;
            name = Path.GetFileName(PathHelper.TrimTrailingSeparator(path));
        }

        internal string GetFilePath()
        {
            return path;
        }

        internal string GetName()
        {
            return name;
        }

        internal string Key()
        {
            return path.ToLowerInvariant();
        }

        internal void MarkAsOpened(long ticks)
        {
            lastOpenedTicks = ticks;
        }

        internal long GetLastOpenedTicks()
        {
            return lastOpenedTicks;
        }
    }

    /// <summary>
    /// A search text split at white space into parsed segments; Text is the whole query with single
    /// spaces.
    /// </summary>
    internal sealed class SearchQuery
    {
        internal readonly ArgumentSpec[] Segments;
        internal readonly string Text;

        internal SearchQuery(string query)
        {
            string[] words = (query ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            Segments = words.Select((word, index) => ArgumentSpec.Parse(word, index)).Where(segment => segment != null).ToArray();
            Text = string.Join(" ", words);
        }
    }
}
