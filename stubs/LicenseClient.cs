// Stand-in for the licence client library that LicenseController.cs imports (not available
// here). It refuses every key, reports not licensed, and counts the evaluation days from a
// first-run date that it keeps in the state file it is given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TechHit.Licensing.Til.Common;

namespace TechHit.Licensing.Til.Common
{
    public sealed class SystemTrait
    {
    }

    public sealed class KeyInstallResult
    {
        public bool Success { get; internal set; }
        public string UserMessage { get; internal set; }
    }
}

namespace TechHit.Licensing.Til
{
    public sealed class TilClient
    {
        private readonly string stateFile;
        private readonly uint evalDays;
        private string diagnostics;

        public TilClient(string stateFile, uint evalDays)
        {
            this.stateFile = stateFile;
            this.evalDays = evalDays;
        }

        /// <summary>
        /// Records the first-run date when none is kept yet.
        /// </summary>
        public bool StartupCheck(List<SystemTrait> traits)
        {
            if (!File.Exists(stateFile))
                File.WriteAllText(stateFile, DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            return true;
        }

        public bool IsLicensed()
        {
            return false;
        }

        public string GetLicenseInfo(bool full)
        {
            return string.Empty;
        }

        public bool ReleaseKey()
        {
            return false;
        }

        public uint GetEvalDaysLeft()
        {
            StartupCheck(null);
            DateTime firstRun = DateTime.ParseExact(File.ReadAllText(stateFile).Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            double used = (DateTime.Today - firstRun).TotalDays;
            return used >= evalDays ? 0u : evalDays - (uint)Math.Max(0, used);
        }

        public bool PrecheckKey(string key)
        {
            return false;
        }

        public KeyInstallResult InstallKey(string key)
        {
            diagnostics = "InstallKey: no licence server is reachable from this stand-in";
            return new KeyInstallResult { Success = false, UserMessage = "The licence key was not accepted." };
        }

        /// <summary>
        /// The diagnostics of the last call, then cleared when asked to.
        /// </summary>
        public string DiagGetText(bool clear)
        {
            string text = diagnostics;
            if (clear)
                diagnostics = null;
            return text;
        }
    }
}
