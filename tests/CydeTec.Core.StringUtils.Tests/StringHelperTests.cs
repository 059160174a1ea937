/*
 * Tests a set of string helpers: brace serialisation, Base64 over UTF-8, small parsers, batching
 * of long comma lists, order-free list comparison, a case-insensitive comparer and presentation
 * formatters. Each test is independent and checks outputs from literal inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace CydeTec.Core.StringUtils.Tests
{
    public class StringHelperTests
    {
        [Fact]
        public void BraceSerializingRoundTripsValuesWithBraces()
        {
            // Each value is wrapped in braces, and a closing brace inside a value is doubled, so
            // "b}c" becomes "{b}}c}" and splits back exactly. The number 3 comes back as the text
            // "3", and no values serialise to an empty string.
            var serialized = BraceSerializer.Serialize("a", "b}c", 3);

            Assert.Equal("{a}{b}}c}{3}", serialized);
            Assert.Equal(new[] { "a", "b}c", "3" }, BraceSerializer.Deserialize(serialized));
            Assert.Equal(string.Empty, BraceSerializer.Serialize());
        }

        [Theory]
        [InlineData("{a}{b")]
        [InlineData("{a}x")]
        [InlineData("a}{b}")]
        public void MalformedBraceStringsAreRejected(string serialized)
        {
            // ToList forces Deserialize to run, so its exception surfaces inside the lambda. An
            // unclosed group, text between groups and text before the first brace all throw.
            Assert.Throws<ArgumentException>(() => BraceSerializer.Deserialize(serialized).ToList());
        }

        [Fact]
        public void Base64RoundTripsUtf8AndMapsEmptyToNull()
        {
            // UTF-8 lets é round-trip. Empty input encodes to null, and null decodes to null.
            Assert.Equal("aGVsbG8=", Base64.Encode("hello"));
            Assert.Equal("héllo", Base64.Decode(Base64.Encode("héllo")));
            Assert.Null(Base64.Encode(""));
            Assert.Null(Base64.Decode(null));
        }

        [Fact]
        public void ParsersKeepDigitsAndNumbers()
        {
            // StripChars keeps the digits and '-' from "a1-2b". ParseCsv drops the non-numeric
            // piece x and gives an empty result for null. Parse<T> turns a name into an enum
            // value.
            Assert.Equal("1-2", "a1-2b".StripChars());
            Assert.Equal(new[] { 1, 3 }, StringParsers.ParseCsv("1,x,3"));
            Assert.Empty(StringParsers.ParseCsv(null));
            Assert.Equal(MaskingPart.Left, "Left".Parse<MaskingPart>());
        }

        [Fact]
        public void SplitEntriesBreaksLongListsAtCommasOnly()
        {
            // 300 three-digit entries plus 299 commas make a 1199-character list.
            var entries = Enumerable.Range(0, 300).Select(i => i.ToString("000")).ToList();
            var data = string.Join(",", entries);

            var batches = data.SplitEntries(100).ToList();

            // Batches stop at a comma within 100 characters until at most 900 are left, which
            // come back whole.
            Assert.All(batches.Take(batches.Count - 1), b => Assert.InRange(b.Length, 1, 100));
            // The last batch is longer than 100 characters. Flattening all batches gives back the
            // 300 entries in order, so no entry is cut in half. "short,list" is under 900
            // characters, so it comes back whole even with a limit of 4.
            Assert.InRange(batches.Last().Length, 101, 900);
            Assert.Equal(entries, batches.SelectMany(b => b.Split(',')));
            Assert.Equal(new[] { "short,list" }, "short,list".SplitEntries(4));
        }

        [Theory]
        [InlineData("a,b", "b,a", true)]
        [InlineData("a,b", "a,c", false)]
        [InlineData("a,b", "a", false)]
        public void CommaSeparatedListsCompareWithoutOrder(string first, string second, bool expected)
        {
            // Order does not matter, but each item must appear in both lists; a missing or
            // different item makes them unequal.
            Assert.Equal(expected, CommaSeparatedStringComparison.Compare(first, second));
        }

        [Fact]
        public void CaseInsensitiveComparerMatchesAndOrdersRegardlessOfCase()
        {
            var comparer = new CaseInsensitiveStringComparer();
            var lookup = new Dictionary<string, int>(comparer) { { "Author", 1 } };

            Assert.True(lookup.ContainsKey("AUTHOR"));
            Assert.Contains("zIP", new[] { "Zip" }, comparer);
            // null sorts first, and apple before Banana shows that case is ignored when ordering.
            Assert.Equal(new object[] { null, "apple", "Banana" }, new object[] { "Banana", null, "apple" }.OrderBy(x => x, comparer));
        }

        [Fact]
        public void FormattersShapeTextForPresentation()
        {
            // The 26 letters are cut to 20 characters: the first 10, "..." and the last 7.
            Assert.Equal("abcdefghij...tuvwxyz", StringFormatters.TruncateLongStringForPresentation("abcdefghijklmnopqrstuvwxyz", 20));
            // A space goes before each capital and before a run of digits. Text that is already
            // spaced is left alone, and enum values are handled too.
            Assert.Equal("Page Number 12", "PageNumber12".FormatCamelCase());
            Assert.Equal("Already spaced", "Already spaced".FormatCamelCase());
            Assert.Equal("Middle", MaskingPart.Middle.FormatCamelCase());
            Assert.Equal("a b c", "a  b\t c".CollapseWhiteSpace());
            // Each byte is written in uppercase hex with no leading zero, so 0x0A becomes A inside
            // the braces.
            Assert.Equal("{AFF}", StringFormatters.FormatByteArray(new byte[] { 0x0A, 0xFF }));
            // The single quote is doubled, as DataTable.Select expressions require.
            Assert.Equal("O''Brien", StringFormatters.EscapeStringForDataTableSelect("O'Brien"));
            Assert.Equal("a,b,c", "a".JoinWith(",", new[] { "b", "c" }));
            Assert.Equal("1-2", "{0}-{1}".FormatWith(1, 2));
        }
    }
}
