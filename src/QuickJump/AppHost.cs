using System;
using System.IO;

namespace QuickJump
{
    /// <summary>
    /// The company and product names the program runs under, and the folders derived from them.
    /// </summary>
    internal sealed class AppHost
    {
        private static AppHost instance;
        private readonly string company;
        private readonly string product;

        private AppHost(string company, string product)
        {
            this.company = company;
            this.product = product;
        }

        internal static void Initialize(string company, string product)
        {
            instance = new AppHost(company, product);
        }

        internal static AppHost GetInstance()
        {
            return instance;
        }

        internal string GetProductName()
        {
            return product;
        }

        internal string GetRegistryPath()
        {
            return @"Software\" + company + @"\" + product;
        }

        internal string GetCompanyFolder(Environment.SpecialFolder folder, string name)
        {
            return Path.Combine(Environment.GetFolderPath(folder), company, name);
        }

        internal string GetAppFolder()
        {
            return GetCompanyFolder(Environment.SpecialFolder.LocalApplicationData, product);
        }

        /// <summary>
        /// A path for writing also gets its folder created.
        /// </summary>
        internal string GetFilePath(string name, bool forWriting)
        {
            string path = Path.Combine(GetAppFolder(), name);
            if (forWriting)
                PathHelper.EnsureParentDirectory(path);
            return path;
        }

        internal string GetUserName()
        {
            return Environment.UserName;
        }
    }

    internal static class Dates
    {
        internal static long MillisecondsBetween(DateTime later, DateTime earlier)
        {
            return (long)(later - earlier).TotalMilliseconds;
        }

        internal static bool IsUnset(DateTime date)
        {
            return date == default(DateTime);
        }
    }
}
