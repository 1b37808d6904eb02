/*
 * Reads typed settings from one subkey name under both HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER. A
 * value found under the machine key wins, and the user key is read only when the machine value is
 * absent. The typed getters turn missing or mistyped values into null or a caller-supplied
 * default.
 */
using System;
using Microsoft.Win32;

internal sealed class RegistrySettings : System.IDisposable {
    private readonly RegistryValueReader machineReader;

    private readonly RegistryValueReader userReader;

    internal RegistrySettings(string subKeyName) {
        machineReader = new RegistryValueReader(Microsoft.Win32.Registry.LocalMachine, subKeyName);
        userReader = new RegistryValueReader(Microsoft.Win32.Registry.CurrentUser, subKeyName);
    }

    internal object GetRaw(string name) {
        object value = machineReader.GetValue(name);
        if (value == null) value = userReader.GetValue(name);
        return value;
    }

    internal bool? GetNullableBool(string name) {
        try {
            object value = this.GetRaw(name);
            // The value must be a DWORD (a boxed int), and any nonzero number reads as true. Any
            // other stored type throws InvalidCastException, which is caught below, so it reads as
            // null.
            return (value == null) ? (bool?)null : Convert.ToBoolean((int)value);
        } catch (System.Exception) {
            return null;
        }
    }

    internal bool GetBool(string name, bool defaultValue) {
        bool result = GetNullableBool(name) ?? defaultValue;
        return result;
    }

    internal int? GetNullableInt(string name) {
        try {
            object value = this.GetRaw(name);
            // Only a boxed int passes the unboxing cast; a string value such as "5" yields null
            // rather than being parsed.
            return (value == null) ? (int?)null : (int)value;
        } catch (System.Exception) {
            return null;
        }
    }

    internal int GetInt(string name, int defaultValue) {
        int result = GetNullableInt(name) ?? defaultValue;
        return result;
    }

    internal string GetString(string name) {
        try {
            object value = this.GetRaw(name);
            return (value == null) ? null : (string)value;
        } catch (System.Exception) {
            return null;
        }
    }

    internal string GetStringOr(string name, string defaultValue) {
        string result = GetString(name) ?? defaultValue;
        return result;
    }

    /// <summary>
    /// If the machine subkey exists, its result is returned even when the value is missing there,
    /// because GetStrings then parses the default text. The user key is consulted only when the
    /// machine subkey itself is absent.
    /// </summary>
    internal string[] GetStringArray(string name, string parameter) {
        string[] values = machineReader.GetStrings(name, parameter);
        if (values != null) return values;

        values = userReader.GetStrings(name, parameter);
        return values;
    }

    public void Dispose() {
        machineReader?.Dispose();
        userReader?.Dispose();
    }
}
