/*
 * Tests ArgumentsHolder, which maps single-letter switches registered with RegisterMap to names
 * and parses "/switch:value" or "/switch=value" arguments into values looked up by those names.
 */
using System;
using Xunit;

namespace CydeTec.Core.Tests
{
    public class ArgumentsHolderTests
    {
        [Fact]
        public void SwitchesAreMappedToNames()
        {
            var arguments = new ArgumentsHolder()
                .RegisterMap('u', "user")
                .RegisterMap('P', "path")
                .Parse(new[] { "/U:bob", "/p=\"C:\\data files\"", "/x:ignored" });

            // Switch letters match regardless of case, and quotes around a value are removed. The
            // unregistered x is skipped, so its name reads as null.
            Assert.Equal("bob", arguments["user"]);
            Assert.Equal("C:\\data files", arguments["path"]);
            Assert.Null(arguments["x"]);
        }

        [Theory]
        [InlineData("U:bob", typeof(ApplicationException))]
        [InlineData("/U", typeof(ArgumentOutOfRangeException))]
        public void MalformedArgumentsAreRefused(string argument, Type expected)
        {
            // An argument without a leading slash throws ApplicationException, and a switch with
            // no value throws ArgumentOutOfRangeException. The unregistered /P:x placed first
            // shows the error comes from the second argument.
            var holder = new ArgumentsHolder().RegisterMap('u', "user");

            Assert.Throws(expected, () => holder.Parse(new[] { "/P:x", argument }));
        }

        [Fact]
        public void SameSwitchTwiceIsRefused()
        {
            var holder = new ArgumentsHolder().RegisterMap('u', "user");

            // Repeating a switch in a different case throws, and so does registering a letter that
            // differs only in case.
            Assert.Throws<ArgumentException>(() => holder.Parse(new[] { "/u:a", "/U:b" }));
            Assert.Throws<ArgumentException>(() => holder.RegisterMap('U', "other"));
        }
    }
}
