/*
 * Wraps one registry subkey opened read-only under a given root; when the subkey is missing, the
 * key stays null and every read returns null.
 */
using Microsoft.Win32;

internal sealed class RegistryValueReader : System.IDisposable {
    private readonly string subKeyName;
    private readonly RegistryKey key;

    internal RegistryValueReader(RegistryKey root, string subKeyName) {
        this.subKeyName = subKeyName;
        key = root.OpenSubKey(subKeyName);
    }

    internal object GetValue(string name) {
        object value = null;

        if (key != null) {
            value = key.GetValue(name);
        }

        return value;
    }

    /// <summary>
    /// Null when the key is missing; a missing value is parsed from defaultText.
    /// </summary>
    internal string[] GetStrings(string name, string defaultText) {
        if (key == null) return null;

        object value = key.GetValue(name, defaultText);
        // A multi-string value comes back directly as string[]. Anything else is turned into text
        // and split on semicolons with empty entries dropped, so "a;;b" gives [a, b].
        return value as string[] ?? System.Convert.ToString(value).Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    public void Dispose() {
        key?.Dispose();
    }
}
