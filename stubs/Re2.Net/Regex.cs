// Stand-in for the Re2.Net library (Re2.Net.Regex, RegexOptions, MatchCollection, Match,
// GroupCollection, Group): only the members the product calls, with the matching handed to
// System.Text.RegularExpressions.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sre = System.Text.RegularExpressions;

namespace Re2.Net
{
    /// <summary>
    /// Options of a Re2 expression.
    /// </summary>
    [System.Flags]
    public enum RegexOptions
    {
        None = 0,
        IgnoreCase = 1
    }

    /// <summary>
    /// A compiled regular expression; the matching is done by System.Text.RegularExpressions.
    /// </summary>
    public class Regex
    {
        private readonly Sre.Regex _regex;

        public Regex(string pattern) : this(pattern, RegexOptions.None)
        {
        }

        public Regex(string pattern, RegexOptions options)
        {
            var netOptions = Sre.RegexOptions.CultureInvariant;
            if ((options & RegexOptions.IgnoreCase) != 0)
            {
                netOptions |= Sre.RegexOptions.IgnoreCase;
            }

            _regex = new Sre.Regex(pattern, netOptions);
        }

        public bool IsMatch(string input)
        {
            return _regex.IsMatch(input);
        }

        public Match Match(string input)
        {
            return new Match(_regex.Match(input));
        }

        public MatchCollection Matches(string input)
        {
            return new MatchCollection(_regex.Matches(input));
        }
    }

    /// <summary>
    /// The successful matches of an expression in an input.
    /// </summary>
    public class MatchCollection : IEnumerable<Match>
    {
        private readonly List<Match> _matches;

        internal MatchCollection(Sre.MatchCollection matches)
        {
            _matches = matches.Cast<Sre.Match>().Select(m => new Match(m)).ToList();
        }

        public int Count
        {
            get { return _matches.Count; }
        }

        public Match this[int index]
        {
            get { return _matches[index]; }
        }

        public IEnumerator<Match> GetEnumerator()
        {
            return _matches.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A captured group: where it starts, how long it is and what it holds.
    /// </summary>
    public class Group
    {
        internal Group(Sre.Group group)
        {
            Success = group.Success;
            Index = group.Index;
            Length = group.Length;
            Value = group.Value;
        }

        public bool Success { get; private set; }

        public int Index { get; private set; }

        public int Length { get; private set; }

        public string Value { get; private set; }
    }

    /// <summary>
    /// One match; group 0 is the whole match.
    /// </summary>
    public class Match : Group
    {
        internal Match(Sre.Match match) : base(match)
        {
            Groups = new GroupCollection(match.Groups);
        }

        public GroupCollection Groups { get; private set; }
    }

    /// <summary>
    /// The groups of a match, by number.
    /// </summary>
    public class GroupCollection : IEnumerable<Group>
    {
        private readonly List<Group> _groups;

        internal GroupCollection(Sre.GroupCollection groups)
        {
            _groups = groups.Cast<Sre.Group>().Select(g => new Group(g)).ToList();
        }

        public int Count
        {
            get { return _groups.Count; }
        }

        public Group this[int index]
        {
            get { return _groups[index]; }
        }

        public IEnumerator<Group> GetEnumerator()
        {
            return _groups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
