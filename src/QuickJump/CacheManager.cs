using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using log4net;

namespace QuickJump
{
    /// <summary>
    /// Calculates sort order of files. The vocabulary is a list of strings that the user has opened.
    /// </summary>
    sealed class CacheManager : IDisposable
    {
        private CacheStore _vocab;
        private readonly log4net.ILog _log = log4net.LogManager.GetLogger("FileSorder");

        /// <summary>
        /// Records that the user opened a file or folder.
        /// </summary>
        /// <param name="path">full path to file/folder added</param>
        internal void RecordEntry(string path, string action)
        {
            // The vocabulary loads lazily; if loading yields null, recording is skipped, and
            // loading is tried again on the next call.
            if (!TryGetVocabulary())
                return;

            if (string.IsNullOrEmpty(path))
                return;

            // Paths are lowercased so entries differing only by case count as one.
            var lc = path.ToLowerInvariant();
            BackgroundRunner.RunLogged(() => _vocab.InsertRecord(lc, action), "FileSorder", "FailedToAddHistoryFile");
        }

        /// <summary>
        /// This routine sorts the given list by the occurrence counts of its items. The
        /// order of operations is:
        /// 
        /// 1) Gets occurence counts for each string in the dictionary
        /// 2) Sorts the list by that count
        /// </summary>
        /// <param name="token">The search-token used to generate the list</param>
        /// <param name="list">the list of items to score and sort</param>
        internal void SortEntries(string token, List<Candidate> list)
        {
            if (!TryGetVocabulary())
                return;

            try
            {
                // Filled by the store with a score per key; keys it lacks score zero.
                var transducer = new Dictionary<string, int>();

                var swScore = Stopwatch.StartNew();
                _vocab.LoadCounts(token.ToLowerInvariant(), ref transducer);
                swScore.Stop();

                var swSort = Stopwatch.StartNew();
                var pos = 0;
                // Counts comparisons in pos for the debug log only.
                SortExtensions.SortList(list, (x, y) =>
                {
                    // compare for descending sort
                    transducer.TryGetValue(x.Key(), out int xScore);
                    transducer.TryGetValue(y.Key(), out int yScore);
                    pos++;
                    // The negation gives descending order, so the most opened items come first;
                    // equal scores rely on SortList for their order.
                    return -xScore.CompareTo(yScore);
                    });
                swSort.Stop();

                this._log.DebugFormat(CultureInfo.InvariantCulture,
                    $"Vocab {swScore.ElapsedMilliseconds} Sort {swSort.ElapsedMilliseconds} Count { transducer.Count } Compares {pos}"
                    );
            }
            catch (Exception ex)
            {
                LogConfig.LogError("FileSorder", "FailedToAddHistoryFile", ex);
            }
        }

        private bool TryGetVocabulary()
        {
            if (_vocab == null)
                _vocab = CacheStore.Open();
            return _vocab != null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool fDisposing)
        {
            // Disposing sets _vocab to null, so a later call reloads the store.
            if (fDisposing && _vocab != null)
            {
                _vocab.Dispose();
                _vocab = null;
            }
        }
    }
}
