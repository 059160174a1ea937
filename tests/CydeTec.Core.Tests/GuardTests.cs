/*
 * Tests Guard argument checks. On failure each check throws ArgumentException or
 * ArgumentNullException naming the parameter, taken either from a name string or from a lambda
 * that selects the variable. On success it returns without effect.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace CydeTec.Core.Tests
{
    public class GuardTests
    {
        [Fact]
        public void GuardsNameTheParameterInTheirMessage()
        {
            long v = 10;
            int count = 3;

            // An empty string throws ArgumentException with the name in its message, while null
            // throws ArgumentNullException.
            var empty = Assert.Throws<ArgumentException>(() => Guard.ArgumentNullOrEmpty("", "x"));
            Assert.StartsWith("The parameter x was null or empty", empty.Message);
            Assert.Equal("x", Assert.Throws<ArgumentNullException>(() => Guard.ArgumentNullOrEmpty((string)null, "x")).ParamName);

            // The lambda form takes the parameter name from the captured variable, so ParamName is
            // "v" or "count". The bounds are strict: 10 fails GreaterThan(10) and 3 fails
            // LessThan(3), while the OrEqualTo forms accept 10.
            var greater = Assert.Throws<ArgumentException>(() => Guard.GreaterThan(() => v, v, 10));
            Assert.StartsWith("Parameter must be greater than 10.", greater.Message);
            Assert.Equal("v", greater.ParamName);
            Assert.Equal("count", Assert.Throws<ArgumentException>(() => Guard.LessThan(() => count, count, 3)).ParamName);

            Guard.GreaterThanOrEqualTo(() => v, v, 10);
            Guard.LessThanOrEqualTo(() => v, v, 10);
        }

        [Theory]
        [InlineData("1,2.5,3", true)]
        [InlineData("1,,2", false)]
        [InlineData("1,x", false)]
        public void NumericCsvNeedsANumberInEveryPiece(string csv, bool valid)
        {
            var error = Record.Exception(() => Guard.ArgumentNotNumericCsv(csv, "csv"));

            Assert.Equal(valid, error == null);
        }

        [Theory]
        [InlineData("a@b.com", true)]
        [InlineData("First.Last+tag@mail.example.org", true)]
        [InlineData("a@b", false)]
        [InlineData("a b@c.com", false)]
        public void EmailMustLookLikeAnAddress(string email, bool valid)
        {
            var error = Record.Exception(() => Guard.ArgumentEmail(email, "email"));

            Assert.Equal(valid, error == null);
        }

        [Fact]
        public void EitherOrNeedsExactlyOne()
        {
            // One present value passes. An empty string and an int 0 both count as absent, so ""
            // with null, and 0 with 5, behave like one value or none. Two nulls give a different
            // message from "" and null.
            Guard.EitherOrArgumentsRequired("a", null, "first", "second");
            Guard.EitherOrArgumentsRequired(0, 5, "first", "second");
            Assert.Contains("one must be provided", Assert.Throws<ArgumentException>(() => Guard.EitherOrArgumentsRequired("", null, "first", "second")).Message);
            Assert.Contains("only one should be specified", Assert.Throws<ArgumentException>(() => Guard.EitherOrArgumentsRequired(1, 2, "first", "second")).Message);
            Assert.Contains("Neither first or second", Assert.Throws<ArgumentException>(() => Guard.EitherOrArgumentsRequired((object)null, null, "first", "second")).Message);
        }

        [Fact]
        public void DatesAndSequencesAreChecked()
        {
            // MinValue is accepted, while a date of Local kind throws.
            Guard.ArgumentNotUtcDate(DateTime.MinValue, "d");
            Assert.Throws<ArgumentException>(() => Guard.ArgumentNotUtcDate(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Local), "d"));
            // A range whose start is after its end throws. NotInFuture throws for a past time and
            // InFuture for a future one.
            Assert.Throws<ArgumentException>(() => Guard.ArgumentNotValidDateRange(new DateTime(2020, 1, 2), new DateTime(2020, 1, 1), "range"));
            Assert.Throws<ArgumentException>(() => Guard.ArgumentNotInFuture(DateTime.UtcNow.AddMinutes(-1), "d"));
            Assert.Throws<ArgumentException>(() => Guard.ArgumentInFuture(DateTime.UtcNow.AddMinutes(1), "d"));

            IEnumerable<int> none = new int[0];
            // An empty sequence throws ArgumentNullException through the lambda overload but
            // ArgumentException through ArgumentNullOrEmpty. ArgumentIsNotAsExpected throws when
            // its check returns true and joins the names with ", " in ParamName.
            Assert.Throws<ArgumentNullException>(() => Guard.EnumerableNotNullOrEmpty(() => none, none));
            Assert.Throws<ArgumentException>(() => Guard.ArgumentNullOrEmpty(none, "none"));
            Assert.Equal("start, end", Assert.Throws<ArgumentException>(() => Guard.ArgumentIsNotAsExpected(() => true, new[] { "start", "end" })).ParamName);
        }
    }
}
