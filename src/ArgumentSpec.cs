/*
 * Parses one command-line token into a name and two optional flags, and keeps the token's position
 * as an index. Parse returns null for empty, malformed or unrecognized input. Equals and
 * GetHashCode look only at the name and the two flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ArgumentSpec {
    private readonly string name;

    private readonly int index;

    private readonly bool excluding;

    private readonly bool nameOnly;

    internal ArgumentSpec(string name, int index, bool excluding = false, bool nameOnly = false) {
        this.name = name;
        this.index = index;
        this.excluding = excluding;
        this.nameOnly = nameOnly;
    }

    private static readonly char[] separators = new char[] { ':' };

    /// <returns><c>null</c> when <paramref name="text"/> is unparsable.</returns>
    internal static ArgumentSpec Parse(string text, int index) {
        if (string.IsNullOrEmpty(text)) return null;

        // has drive letter
        if (text.Length > 1 && text[1] == ':' && IsAsciiLetter(text[0])) return new ArgumentSpec(text, index);

        // invalid control sequence
        if (text[text.Length - 1] == ':') return null;

        // Leading or repeated colons leave no empty parts, so ":name" parses like "name", and
        // "a::b" gives the two parts a and b.
        string[] parts = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);

        if (parts.Length == 0) return null;
        if (parts.Length == 1) {
            return new ArgumentSpec(parts[0], index);
        }

        bool excluding = false;
        bool nameOnly = false;
        // Every part before the last must equal one of two resource strings, each setting its
        // flag. A prefix may repeat, but any other prefix makes the whole token unparsable.
        foreach (string part in parts.Take(parts.Length - 1)) {
            if (part == ResourceStrings.GetString(-1386159686)) {
                nameOnly = true;
                continue;
            }
            if (part == ResourceStrings.GetString(-1386159697)) {
                excluding = true;
                continue;
            }
            // unrecognized sequence
            return null;
        }

        // The last part is always the name: for "p:q:name" with p and q both recognized, the name
        // is "name".
        return new ArgumentSpec(parts[parts.Length - 1], index, excluding, nameOnly);
    }

    /// <summary>
    /// Index plays no part here, which matches GetHashCode ignoring it, so equal specs at different
    /// positions hash alike.
    /// </summary>
    public override bool Equals(object obj) {
        ArgumentSpec other = obj as ArgumentSpec;
        if (other == null) return false;

        return this.GetName() == other.GetName()
            && this.IsExcluding() == other.IsExcluding() && this.IsNameOnly() == other.IsNameOnly();
    }

    public override int GetHashCode() {
        int hash = (-1043502251 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.GetName()));
        hash = hash * -1521134295 + this.IsExcluding().GetHashCode();
        hash = hash * -1521134295 + this.IsNameOnly().GetHashCode();
        return hash;
    }

    internal string GetName() {
        return this.name;
    }

    internal int GetIndex() {
        return this.index;
    }

    internal bool IsExcluding() {
        return this.excluding;
    }

    internal bool IsNameOnly() {
        return this.nameOnly;
    }

    private static bool IsAsciiLetter(char c) {
        if (c >= 'a' && c <= 'z') return true;
        if (c >= 'A' && c <= 'Z') return true;
        return false;
    }
}
