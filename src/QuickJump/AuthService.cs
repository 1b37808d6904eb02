using System;
using System.Collections.Generic;
using System.Globalization;
using log4net;
using QuickJump.Properties;
using TechHit.Licensing.Til;

namespace QuickJump
{
    internal enum AuthMode
    {
        Default,
        Purchase,
        Register
    }

    /// <summary>
    /// Where the program's settings come from: the registry policy store, or the defaults.
    /// </summary>
    internal enum StoreKind
    {
        Registry,
        Defaults
    }

    /// <summary>
    /// A value made on first use and kept.
    /// </summary>
    internal sealed class LazyResult<T>
    {
        private readonly Lazy<T> value;

        internal LazyResult(Func<T> factory)
        {
            value = new Lazy<T>(factory);
        }

        internal bool __n5e444c70643eb2e8debf0d83(T expected)
        {
            return EqualityComparer<T>.Default.Equals(value.Value, expected);
        }
    }

    /// <summary>
    /// The program's licence service over the licence controllers. A licensee name preset by the
    /// policy takes the place of the name the user types.
    /// </summary>
    internal sealed class AuthService
    {
        private const uint TrialDays = 30;
        private readonly CacheBase provider;
        private readonly string presetName;

        internal sealed class KeyServer
        {
            internal string Name;
            internal string Address;
        }

        internal AuthService(string presetName, bool commandLine)
        {
            this.presetName = presetName;
            var client = new TilClient(AppHost.GetInstance().GetFilePath("License.dat", true), TrialDays);
            provider = new CompositeItem(new CacheBase[] { new LicenseController(client, LogManager.GetLogger("License")) });
        }

        internal LazyResult<StoreKind> apu()
        {
            return new LazyResult<StoreKind>(() => provider.Initialize() ? StoreKind.Registry : StoreKind.Defaults);
        }

        internal bool IsRegistered()
        {
            return provider.IsLeaf();
        }

        internal uint GetDaysLeft()
        {
            return provider.GetId();
        }

        internal bool IsExpired()
        {
            return !IsRegistered() && GetDaysLeft() == 0;
        }

        internal string GetOwnerName()
        {
            return provider.GetDisplayName();
        }

        internal bool RequiresName()
        {
            return string.IsNullOrEmpty(presetName);
        }

        internal bool Register(string name, string key, out string error)
        {
            InstallResult result = provider.Resolve(RequiresName() ? name : presetName, key);
            error = result.Message;
            return result.Success;
        }

        /// <summary>
        /// The licence text of the about box.
        /// </summary>
        internal string apx()
        {
            if (IsRegistered())
                return "Registered to " + GetOwnerName();
            if (IsExpired())
                return "Unregistered: the evaluation period has ended.";
            return string.Format(CultureInfo.CurrentCulture, "Unregistered: {0} evaluation days left.", GetDaysLeft());
        }

        /// <summary>
        /// The registration dialog of the command-line option.
        /// </summary>
        internal void apz()
        {
            ShowDialog(AuthMode.Register);
        }

        /// <summary>
        /// After each use: asks for a purchase once the evaluation has ended.
        /// </summary>
        internal void aqd()
        {
            if (IsExpired())
                ShowDialog(AuthMode.Purchase);
        }

        private void ShowDialog(AuthMode mode)
        {
            using (CredentialsDialog dialog = new CredentialsDialog(this, mode))
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// No key is known to belong to another server.
        /// </summary>
        internal static KeyServer FindServer(string key)
        {
            return null;
        }

        internal static string GetPurchaseUrl(bool expired)
        {
            return Resources.HomePageUrl + (expired ? "buy?expired=1" : "buy");
        }

        internal static string GetWelcomeUrl()
        {
            return Resources.HomePageUrl + "welcome";
        }
    }
}
