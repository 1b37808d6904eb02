using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ArgumentSpec {
    private readonly string name;

    private readonly int index;

    private readonly bool firstFlag;

    private readonly bool secondFlag;

    internal ArgumentSpec(string name, int index, bool firstFlag = false, bool secondFlag = false) {
        this.name = name;
        this.index = index;
        this.firstFlag = firstFlag;
        this.secondFlag = secondFlag;
    }

    private static readonly char[] separators = new char[] { ':' };

    /// <returns><c>null</c> when <paramref name="text"/> is unparsable.</returns>
    internal static ArgumentSpec Parse(string text, int index) {
        if (string.IsNullOrEmpty(text)) return null;

        // has drive letter
        if (text.Length > 1 && text[1] == ':' && IsAsciiLetter(text[0])) return new ArgumentSpec(text, index);

        // invalid control sequence
        if (text[text.Length - 1] == ':') return null;

        // RemoveEmptyEntries folds repeated colons, so "a::b" splits the same as "a:b".
        string[] parts = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);

        if (parts.Length == 0) return null;
        if (parts.Length == 1) {
            return new ArgumentSpec(parts[0], index);
        }

        bool first = false;
        bool second = false;
        // Every part except the last must be a recognised prefix; a repeated prefix is allowed and
        // sets its flag again. Any other part rejects the whole text.
        foreach (string part in parts.Take(parts.Length - 1)) {
            if (part == ResourceStrings.ars(-1386159686)) {
                second = true;
                continue;
            }
            if (part == ResourceStrings.ars(-1386159697)) {
                first = true;
                continue;
            }
            // unrecognized sequence
            return null;
        }

        return new ArgumentSpec(parts[parts.Length - 1], index, first, second);
    }

    /// <summary>
    /// Index is left out of equality and the hash on purpose of this code's contract, so the same
    /// spec at different positions compares equal.
    /// </summary>
    public override bool Equals(object obj) {
        ArgumentSpec other = obj as ArgumentSpec;
        if (other == null) return false;

        return this.GetName() == other.GetName()
            && this.GetFirstFlag() == other.GetFirstFlag() && this.GetSecondFlag() == other.GetSecondFlag();
    }

    public override int GetHashCode() {
        int hash = (-1043502251 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.GetName()));
        hash = hash * -1521134295 + this.GetFirstFlag().GetHashCode();
        hash = hash * -1521134295 + this.GetSecondFlag().GetHashCode();
        return hash;
    }

    internal string GetName() {
        return this.name;
    }

    internal int GetIndex() {
        return this.index;
    }

    internal bool GetFirstFlag() {
        return this.firstFlag;
    }

    internal bool GetSecondFlag() {
        return this.secondFlag;
    }

    private static bool IsAsciiLetter(char c) {
        if (c >= 'a' && c <= 'z') return true;
        if (c >= 'A' && c <= 'Z') return true;
        return false;
    }
}
