using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;

/// <summary>
/// Serves listed assemblies from this assembly's manifest resources when normal probing fails, and
/// remembers names it could not serve.
/// </summary>
internal static class AssemblyResolver
{
    private static object _assembliesToSkipLock;
    private static Dictionary<string, bool> _assembliesToSkip;
    private static Dictionary<string, string> _embeddedAssemblies;
    private static Dictionary<string, string> _compressedEmbeddedAssemblies;
    private static int _isInitialized;

    static AssemblyResolver()
    {
        _assembliesToSkipLock = new object();
        _assembliesToSkip = new Dictionary<string, bool>();
        // Lookup keys are lower-cased assembly names, optionally culture-prefixed, matched
        // ignoring case.
        _embeddedAssemblies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        _compressedEmbeddedAssemblies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        _embeddedAssemblies.Add("log4net", "QuickJump.Support.log4net.dll");
        _embeddedAssemblies.Add("System.Data.SQLite", "QuickJump.System.Data.SQLite.dll.compressed");
    }

    private static string GetCultureName(CultureInfo cultureInfo)
    {
        // A null culture counts as the empty name, so it matches a neutral culture.
        return cultureInfo == null ? String.Empty : cultureInfo.Name;
    }

    private static Assembly GetAssemblyFromAppDomain(AssemblyName assemblyName)
    {
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            AssemblyName currentAssemblyName = assembly.GetName();

            if (String.Equals(currentAssemblyName.Name, assemblyName.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                if (String.Equals(GetCultureName(currentAssemblyName.CultureInfo), GetCultureName(assemblyName.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }
        }

        return null;
    }

    private static void DecompressStream(Stream source, Stream destination)
    {
        byte[] bytes = new byte[81920];
        int bytesRead;

        while ((bytesRead = source.Read(bytes, 0, bytes.Length)) != 0)
        {
            destination.Write(bytes, 0, bytesRead);
        }
    }

    private static Stream GetManifestResourceStream(string resourcePath)
    {
        Assembly currentAssembly = Assembly.GetExecutingAssembly();

        // Resources ending in ".compressed" are raw deflate data, inflated fully into memory and
        // rewound so callers read from the start.
        if (resourcePath.EndsWith(".compressed"))
        {
            using (Stream compressedStream = currentAssembly.GetManifestResourceStream(resourcePath))
            {
                using (DeflateStream deflateStream = new DeflateStream(compressedStream, CompressionMode.Decompress))
                {
                    MemoryStream uncompressedStream = new MemoryStream();
                    DecompressStream(deflateStream, uncompressedStream);
                    uncompressedStream.Position = 0;

                    return uncompressedStream;
                }
            }
        }
        else
        {
            return currentAssembly.GetManifestResourceStream(resourcePath);
        }
    }

    private static Stream CheckEmbeddedResources(Dictionary<string, string> embedded, string name)
    {
        string fullResoucePath;

        if (embedded.TryGetValue(name, out fullResoucePath))
        {
            return GetManifestResourceStream(fullResoucePath);
        }
        else
        {
            return null;
        }
    }

    private static byte[] ReadStream(Stream stream)
    {
        // Sizes the buffer from stream.Length, so the stream must be seekable.
        byte[] result = new byte[stream.Length];
        stream.Read(result, 0, result.Length);

        return result;
    }

    private static Assembly GetEmbeddedAssembly(
        Dictionary<string, string> embedded,
        Dictionary<string, string> compressedEmbedded,
        AssemblyName assemblyName)
    {
        // For a culture-specific request the key becomes "culture.name", for example "de.log4net".
        string resourceName = assemblyName.Name.ToLowerInvariant();

        if (assemblyName.CultureInfo != null)
        {
            if (!String.IsNullOrEmpty(assemblyName.CultureInfo.Name))
            {
                resourceName = assemblyName.CultureInfo.Name + "." + resourceName;
            }
        }

        byte[] assemblyData;

        using (Stream stream = CheckEmbeddedResources(embedded, resourceName))
        {
            if (stream == null)
            {
                return null;
            }

            assemblyData = ReadStream(stream);
        }

        // A hit in the second map is passed to Assembly.Load as symbol data beside the assembly
        // bytes.
        using (Stream compressedStream = CheckEmbeddedResources(compressedEmbedded, resourceName))
        {
            if (compressedStream != null)
            {
                byte[] pdbData = ReadStream(compressedStream);

                return Assembly.Load(assemblyData, pdbData);
            }
        }

        return Assembly.Load(assemblyData);
    }

    public static Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
    {
        lock (_assembliesToSkipLock)
        {
            // Names that failed before return null at once, skipping resource lookups.
            if (_assembliesToSkip.ContainsKey(e.Name))
            {
                return null;
            }
        }

        AssemblyName assemblyName = new AssemblyName(e.Name);

        // An assembly already loaded in the domain with the same name and culture is reused, so no
        // second copy is loaded.
        Assembly assembly = GetAssemblyFromAppDomain(assemblyName);

        if (assembly != null)
        {
            return assembly;
        }

        assembly = GetEmbeddedAssembly(_embeddedAssemblies, _compressedEmbeddedAssemblies, assemblyName);

        if (assembly == null)
        {
            lock (_assembliesToSkipLock)
            {
                _assembliesToSkip[e.Name] = true;
            }

            // For retargetable names it falls back to a normal Assembly.Load after the failure is
            // recorded.
            if ((assemblyName.Flags & AssemblyNameFlags.Retargetable) != 0)
            {
                assembly = Assembly.Load(assemblyName);
            }
        }

        return assembly;
    }

    public static void RegisterResolver()
    {
        // Interlocked.Exchange makes only the first call attach the handler.
        if (Interlocked.Exchange(ref _isInitialized, 1) == 1)
        {
            return;
        }

        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
    }
}
