/*
 * Checks how extraction rules turn text into stored values. Keyword rules build one whole-word
 * regular expression from their terms and synonyms. Regex rules pick a capture group, and both
 * kinds normalise what they extract. FirstMatch runs a rule's expression through TestEngine, which
 * fills a RegexMatchCollection from the .NET or the Re2 library, then moves it to the first match;
 * the collection's readers then answer for that current match. The MatchRecord cases cover
 * proximity: a primary match gathers nearby secondary matches, which are then read back by rule
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Model.MetaData;
using CydeTec.Model.Services.Regex;
using Xunit;

namespace CydeTec.Model.Tests
{
    public class MatchingTests
    {
        /// <summary>
        /// Three keywords: one with a case-sensitive synonym, one plain, and one made of regex
        /// metacharacters that the built expression must escape.
        /// </summary>
        private static KeywordRule BigDataAndCloud()
        {
            return new KeywordRule
            {
                Keywords = new[]
                {
                    new Keyword { Term = "big data", Synonyms = new[] { new Keyword { Term = "BD", CaseSensitive = true } } },
                    new Keyword { Term = "cloud" },
                    new Keyword { Term = "C++" }
                }
            };
        }

        /// <summary>
        /// Runs the rule's expression over the text with the given engine and moves to the first match.
        /// </summary>
        private static RegexMatchCollection FirstMatch(RegexEngineType type, RegexRule rule, string text)
        {
            using (var engine = new TestEngine(type, rule.Expression, rule.CaseSensitive))
            {
                var matches = engine.GetMatches(text);
                // Returns null when nothing matches; otherwise the enumerator already sits on the
                // first match, which the collection's readers need before they can answer.
                return matches.MatchEnumerator.MoveNext() ? matches : null;
            }
        }

        [Fact]
        public void KeywordRuleFindsItsPreferredTerm()
        {
            var rule = BigDataAndCloud();

            var matches = FirstMatch(RegexEngineType.Re2, rule, "my big-data stack");

            // Each keyword becomes one alternative group, in list order. A space in a term matches
            // one or more underscore-class or non-word characters other than tab and vertical tab.
            // The case-sensitive synonym is wrapped in (?-i)…(?i), "C++" is escaped, and the
            // lookarounds need a start, an end, an underscore-class character or a non-word
            // character on each side.
            Assert.Equal(@"(?<=(?:^|\p{Pc}|\W))(?:(big(?:[\p{Pc}]|[^\w\t\x0B])+data|(?-i)BD(?i))|(cloud)|(C\+\+))(?=(?:$|\p{Pc}|\W))", rule.Expression);
            // Group 0 keeps the hyphen as found; "big-data" starts at index 3 of "my big-data
            // stack", and normalising maps it to the preferred term.
            Assert.Equal("big-data", matches.GetExtractedValue(0));
            Assert.Equal(3, matches.GetCurrentIndex());
            Assert.Equal("big data", rule.GetNormalizedValue(matches));
        }

        /// <summary>
        /// Rows: an underscore counts as a separator; the synonym matches only in its own case; a
        /// tab is not a separator; "bigdata" has no separator; "clouds" fails the trailing
        /// lookahead; every other match ignores case.
        /// </summary>
        [Theory]
        [InlineData("Big_Data rules", "big data")]
        [InlineData("our BD team", "big data")]
        [InlineData("our bd team", null)]
        [InlineData("big\tdata", null)]
        [InlineData("bigdata", null)]
        [InlineData("to the CLOUD.", "cloud")]
        [InlineData("clouds", null)]
        [InlineData("some C++ code", "C++")]
        public void KeywordsMatchWholeWordsOnly(string text, string expected)
        {
            var rule = BigDataAndCloud();

            var matches = FirstMatch(RegexEngineType.Re2, rule, text);

            Assert.Equal(expected, matches == null ? null : rule.GetNormalizedValue(matches));
        }

        [Fact]
        public void KeywordRuleExpressionFollowsItsKeywords()
        {
            // Arguments are JSON keywords; leading, trailing and repeated spaces in a term
            // collapse to single spaces.
            var rule = new KeywordRule { ExtractionArguments = "[{\"Term\":\"  tax   return \"}]" };

            Assert.Equal("tax return", rule.Keywords.Single().Term);
            // Expression follows Keywords, so replacing the list changes it. Setting Expression or
            // CaseSensitive directly, or giving a synonym synonyms of its own, throws
            // NotSupportedException.
            var first = rule.Expression;
            rule.Keywords = new[] { new Keyword { Term = "invoice" } };
            Assert.NotEqual(first, rule.Expression);
            Assert.Contains("(invoice)", rule.Expression);
            Assert.Throws<NotSupportedException>(() => rule.Expression = "x");
            Assert.Throws<NotSupportedException>(() => rule.CaseSensitive = true);
            Assert.Throws<NotSupportedException>(() => new Keyword { Synonyms = new[] { new Keyword { Term = "a" } } }.Synonyms.Single().Synonyms = new[] { new Keyword { Term = "b" } });
        }

        [Theory]
        [InlineData(RegexEngineType.DotNet)]
        [InlineData(RegexEngineType.Re2)]
        public void RegexRuleNormalisesItsCapture(RegexEngineType type)
        {
            // Capture 1 is everything after "Name:" and the spaces; normalising trims it and turns
            // each inner run of spaces and tabs into one space.
            var rule = new RegexRule { Expression = @"Name:\s*(.+)$", CaptureIndex = 1 };

            Assert.Equal("John Smith", rule.GetNormalizedValue(FirstMatch(type, rule, "Name:   John  \t  Smith  ")));
        }

        [Theory]
        [InlineData(RegexEngineType.DotNet)]
        [InlineData(RegexEngineType.Re2)]
        public void MatchCollectionReadsTheCurrentMatch(RegexEngineType type)
        {
            // Three groups; the optional third one is absent in both matches.
            var rule = new RegexRule { Expression = @"(\d+)-(\d+)(x)?" };
            var matches = FirstMatch(type, rule, "a 12-34 b 5-6");

            // Asking whether a group succeeded before a group enumerator is taken throws
            // ANException.
            Assert.Throws<ANException>(() => matches.CurrentGroupWasSuccess());
            Assert.Equal("34", matches.GetExtractedValue(2));
            // "12-34" starts at index 2 of "a 12-34 b 5-6" and ends before index 7, which holds
            // the space returned next.
            Assert.Equal(2, matches.GetCurrentIndex());
            Assert.Equal(' ', matches.GetNextCharForCurrentMatch("a 12-34 b 5-6"));
            // The group enumerator visits groups 0 to 3, so there are four results, and only the
            // optional (x) fails.
            var groups = matches.GetGroupsEnumeratorForCurrent();
            var success = new List<bool>();
            while (groups.MoveNext())
            {
                success.Add(matches.CurrentGroupWasSuccess());
            }
            Assert.Equal(new[] { true, true, true, false }, success);

            Assert.True(matches.MatchEnumerator.MoveNext());
            // The second match "5-6" starts at index 10 and ends the text, so the next character
            // is char.MinValue.
            Assert.Equal(10, matches.GetCurrentIndex());
            Assert.Equal(char.MinValue, matches.GetNextCharForCurrentMatch("a 12-34 b 5-6"));
            Assert.Equal(2, matches.MatchCount);
        }

        /// <summary>
        /// The primary "abcde" at 20 spans up to 25. The gap from the end of the earlier value to
        /// the start of the later one must not exceed the distance on that side. "xyzab" at 10 ends
        /// at 15, which is 5 short, so it passes with 5 and fails with 4. "q" at 27 is 2 past 25,
        /// so it passes with 2 and fails with 1. A secondary lying on the primary's own span is not
        /// counted.
        /// </summary>
        [Theory]
        [InlineData(5, 2, 10, "xyzab", true)]
        [InlineData(4, 2, 10, "xyzab", false)]
        [InlineData(5, 2, 15, "xyzab", true)]
        [InlineData(0, 2, 10, "xyzab", false)]
        [InlineData(5, 2, 27, "q", true)]
        [InlineData(5, 2, 25, "q", true)]
        [InlineData(5, 1, 27, "q", false)]
        [InlineData(5, 0, 27, "q", false)]
        [InlineData(5, 2, 20, "abcde", false)]
        public void MatchesAreInProximityWithinTheirDistances(int before, int after, long location, string value, bool expected)
        {
            var primary = new MatchRecord(1, "abcde", "abcde", 20, false);
            var secondary = new MatchRecord(2, value, value, location, false);

            Assert.Equal(expected, primary.IsInProximity(before, after, new HashSet<MatchRecord> { secondary }));
            // Secondaries found in proximity are kept under their rule id, so GetValuesToRecord(2)
            // returns them, and returns nothing when they are not near.
            Assert.Equal(expected ? new[] { secondary } : new MatchRecord[0], primary.GetValuesToRecord(2));
        }

        [Fact]
        public void ProximityMatchesAreRecordedForTheirRule()
        {
            var primary = new MatchRecord(1, "abcde", "abcde", 20, false);
            var before = new MatchRecord(2, "xyzab", "xyzab", 10, false);
            var after = new MatchRecord(2, "q", "q", 27, false);
            var far = new MatchRecord(2, "far", "far", 40, false);
            var field = new MultiValueRuleFieldDefinition { Rules = new ExtractionRule[] { new RegexRule { Id = 1 }, new RegexRule { Id = 2 } } };

            Assert.True(primary.IsInProximity(5, 2, new HashSet<MatchRecord> { before, after, far }));

            // The primary is recorded under its own rule id and the near matches under theirs;
            // "far" at 40 is 15 past 25, so it is dropped, and an id with no matches gives an
            // empty result.
            Assert.Equal(new[] { primary }, primary.GetValuesToRecord(1));
            Assert.Equal(new[] { before, after }, primary.GetValuesToRecord(2).OrderBy(r => r.Location));
            Assert.Empty(primary.GetValuesToRecord(3));
            // Only the after match is returned; its gap is 2, against 5 for the before match.
            Assert.Equal(new[] { after }, primary.GetBestClosestMatches(field));
            // Equality here does not depend on the value's case, the second text or the flag; rule
            // id 2, "xyzab" and location 10 are enough to match.
            Assert.Equal(new MatchRecord(2, "XYZAB", "other", 10, true), before);
        }

        /// <summary>
        /// A regex engine as the Model's callers make one, on either the .NET or the Re2 library.
        /// </summary>
        private sealed class TestEngine : RegexEngine
        {
            private readonly string _pattern;

            /// <summary>
            /// The base class keeps the case flag; Type chooses the library that GetMatches uses.
            /// </summary>
            public TestEngine(RegexEngineType type, string pattern, bool caseSensitive) : base(caseSensitive)
            {
                Type = type;
                _pattern = pattern;
            }

            public override RegexMatchCollection GetMatches(string content)
            {
                var collection = new RegexMatchCollection { RegexEngineType = Type };
                // Only the match field for the chosen library is filled, and the collection
                // records which type that is.
                if (Type == RegexEngineType.Re2)
                {
                    // The pattern is compiled again on every call, and ignoring case maps to
                    // IgnoreCase in either library.
                    collection.Re2Matches = new Re2.Net.Regex(_pattern, CaseSensitive ? Re2.Net.RegexOptions.None : Re2.Net.RegexOptions.IgnoreCase).Matches(content);
                    collection.MatchCount = collection.Re2Matches.Count;
                    // The enumerator starts before the first match, which is why FirstMatch calls
                    // MoveNext before the readers are used.
                    collection.MatchEnumerator = collection.Re2Matches.GetEnumerator();
                }
                else
                {
                    var options = CaseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase;
                    collection.NetMatches = new System.Text.RegularExpressions.Regex(_pattern, options).Matches(content);
                    collection.MatchCount = collection.NetMatches.Count;
                    collection.MatchEnumerator = collection.NetMatches.GetEnumerator();
                }
                return collection;
            }
        }
    }
}
