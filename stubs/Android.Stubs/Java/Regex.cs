// Stands in for java.util.regex's Pattern and Matcher (Mono.Android's Java.Util.Regex) over
// System.Text.RegularExpressions.
using System;
using System.Text.RegularExpressions;

namespace Java.Util.Regex
{
    public class Pattern
    {
        readonly System.Text.RegularExpressions.Regex regex;

        Pattern(string regex)
        {
            this.regex = new System.Text.RegularExpressions.Regex(regex);
        }

        public static Pattern Compile(string regex)
        {
            return new Pattern(regex);
        }

        public Matcher Matcher(string input)
        {
            return new Matcher(regex, input);
        }
    }

    public class Matcher
    {
        readonly System.Text.RegularExpressions.Regex regex;
        readonly string input;
        Match match;

        internal Matcher(System.Text.RegularExpressions.Regex regex, string input)
        {
            this.regex = regex;
            this.input = input;
        }

        /// <summary>Moves to the next match; false when there is none.</summary>
        public bool Find()
        {
            match = match == null ? regex.Match(input) : match.NextMatch();
            return match.Success;
        }

        /// <summary>The text of group <paramref name="group"/> of the current match; null if that group took no part.</summary>
        public string Group(int group)
        {
            if (match == null || !match.Success)
                throw new InvalidOperationException("No match found");
            var g = match.Groups[group];
            return g.Success ? g.Value : null;
        }
    }
}
