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

        internal static void ams(string company, string product)
        {
            instance = new AppHost(company, product);
        }

        internal static AppHost amq()
        {
            return instance;
        }

        internal static AppHost GetInstance()
        {
            return amq();
        }

        internal string amu()
        {
            return product;
        }

        internal string amx()
        {
            return @"Software\" + company + @"\" + product;
        }

        internal string anc(Environment.SpecialFolder folder, string name)
        {
            return Path.Combine(Environment.GetFolderPath(folder), company, name);
        }

        internal string GetAppFolder()
        {
            return anc(Environment.SpecialFolder.LocalApplicationData, product);
        }

        /// <summary>
        /// A path for writing also gets its folder created.
        /// </summary>
        internal string ana(string name, bool forWriting)
        {
            string path = Path.Combine(GetAppFolder(), name);
            if (forWriting)
                Launcher2.EnsureParentDirectory(path);
            return path;
        }

        internal string GetFilePath(string name, bool forWriting)
        {
            return ana(name, forWriting);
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

        internal static bool bfh(DateTime date)
        {
            return date == default(DateTime);
        }
    }
}
