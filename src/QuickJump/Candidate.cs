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

        internal string pd()
        {
            return path;
        }

        internal string pf()
        {
            return name;
        }

        internal string Key()
        {
            return path.ToLowerInvariant();
        }

        internal string GetFilePath()
        {
            return pd();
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
    /// A search text split at white space into parsed segments; apf is the whole query with single
    /// spaces.
    /// </summary>
    internal sealed class SearchQuery
    {
        internal readonly ArgumentSpec[] ape;
        internal readonly string apf;

        internal SearchQuery(string query)
        {
            string[] words = (query ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            ape = words.Select((word, index) => ArgumentSpec.Parse(word, index)).Where(segment => segment != null).ToArray();
            apf = string.Join(" ", words);
        }
    }
}
