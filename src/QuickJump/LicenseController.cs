using System;
using System.Collections.Generic;
using System.Diagnostics;
using TechHit.Licensing.Til;
using TechHit.Licensing.Til.Common;


namespace QuickJump
{
    /// <summary>
    /// Thin wrapper over a TilClient; the Log helpers only write when the client returns
    /// diagnostics text, so a call with no diagnostics leaves no log line.
    /// </summary>
    sealed class LicenseController : CacheBase
    {
        private readonly TilClient _client;
        private readonly log4net.ILog _log;

        internal LicenseController(TilClient client, log4net.ILog log)
        {
            _client = client;
            _log = log;
        }

        public bool HasChildNamed(string name)
        {
            return Log(new KeyPrechecker { owner = this, key = name }.PrecheckKey, "PrecheckKey");
        }

        public InstallResult Resolve(string source, string name)
        {
            return Log(new KeyInstaller { owner = this, key = name }.InstallKey, "InstallKey");
        }

        /// <summary>
        /// Logs the given message along with diagnostics text.
        /// </summary>
        /// <returns>result</returns>
        private T Log<T>(T result, string diagMessage, string message)
        {
            if (!string.IsNullOrEmpty(diagMessage))
            {
                _log.InfoFormat(ResourceStrings.LicenseOpDiag, message, diagMessage);
            }
            return result;
        }

        /// <summary>
        /// Logs execution time and diagnostics text, if there is any diagnostics text.
        /// </summary>
        /// <returns>the return value of the function</returns>
        private T Log<T>(Func<T> func, string message)
        {
            // The stopwatch starts before the call, so the logged time covers only the client
            // operation and not the diagnostics fetch.
            var sw = Stopwatch.StartNew();
            var res = func();
            // Diagnostics are read after the call so they describe that call.
            var diag = _client.DiagGetText(true);
            if (!string.IsNullOrEmpty(diag))
            {
                _log.InfoFormat(ResourceStrings.LicenseOpTimeDiag, message, sw.ElapsedMilliseconds, diag);
            }
            return res;
        }

        public string GetDescription()
        {
            return string.Empty;
        }

        public bool Initialize()
        {
            // A null trait list is cast to pick the List overload among the StartupCheck
            // overloads.
            return _client.StartupCheck((List<SystemTrait>)null);
        }

        public bool IsLeaf()
        {
            return _client.IsLicensed();
        }

        public string GetDisplayName()
        {
            return _client.GetLicenseInfo(false);
        }

        private bool ReleaseKey()
        {
            return _client.ReleaseKey();
        }

        public uint GetId()
        {
            return _client.GetEvalDaysLeft();
        }

        private sealed class KeyInstaller
        {
            public LicenseController owner;
            public string key;

            internal InstallResult InstallKey()
            {
                // Copies only Success and UserMessage into InstallResult, so other fields of the
                // client result are dropped here.
                var res = owner._client.InstallKey(key);
                return new InstallResult(res.Success, res.UserMessage);
            }
        }

        private sealed class KeyPrechecker
        {
            public LicenseController owner;
            public string key;

            internal bool PrecheckKey()
            {
                return owner._client.PrecheckKey(key);
            }
        }
    }
}
