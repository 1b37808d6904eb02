/*
 * Matches strings against case-insensitive wildcard patterns, where * is any run and ? any one
 * character.
 */
using System.Text.RegularExpressions;

internal sealed class WildcardMatcher
{
    private sealed class PatternBuilder
    {
        public string text;
        public WildcardMatcher owner;

        /// <summary>
        /// "*.txt" escapes to "\*\.txt" and becomes "^.*\.txt$", matching "Notes.TXT".
        /// </summary>
        internal void BuildPattern()
        {
            var pattern = "^" + Regex.Escape(text)
                        .Replace("\\*", ".*")
                        .Replace("\\?", ".") + "$";
            this.owner.regex = new Regex(pattern, RegexOptions.IgnoreCase);
        }
    }

    private Regex regex;

    /// <summary>
    /// Returns false while no pattern has been built.
    /// </summary>
    internal bool IsMatch(
        string value)
    {
        if (this.regex != null)
        {
            return this.regex.IsMatch(value);
        }

        return false;
    }
}
