/*
 * Checks the extraction-rule value converters, the check-digit helpers and the national identifier
 * lookups through their public calls. Each test builds a fresh factory from seven data-type
 * converters plus any validators it passes in, asks it for the converter of a data type or rule,
 * and asserts on IsValid and Normalize. The nested validator is written as a plug-in would write
 * one, so the lookups by moniker, by assembly and class name, and by rule can be checked against a
 * known instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using CydeTec.Model.MetaData;
using CydeTec.Model.MetaData.ValueConverters;
using Xunit;

namespace CydeTec.Model.Tests
{
    public class ValueConverterTests
    {
        /// <summary>
        /// Every call returns a new factory, so tests share no converter state; no converter here
        /// has the BankAccountSwift or NationalIdentifier data type, which is why those types throw
        /// below.
        /// </summary>
        private static ExtractionRuleValueConverterFactory NewFactory(params INationalIdentifierValidator[] validators)
        {
            return new ExtractionRuleValueConverterFactory(
                new IExtractionRuleValueConverter[]
                {
                    new StringExtractionRuleValueConverter(),
                    new IntegerExtractionRuleValueConverter(),
                    new DecimalExtractionRuleValueConverter(),
                    new LocalDateExtractionRuleValueConverter(),
                    new AnyDateExtractionRuleValueConverter(),
                    new CreditCardExtractionRuleValueConverter(),
                    new IbanExtractionRuleValueConverter()
                },
                validators);
        }

        [Fact]
        public void IbanIsNormalisedAndChecked()
        {
            var converter = NewFactory().Get(RuleDataType.BankAccountIban);

            Assert.True(converter.IsValid("gb82 west 1234 5698 7654 32"));
            Assert.Equal("GB82WEST12345698765432", converter.Normalize("gb82 west 1234 5698 7654 32"));
        }

        /// <summary>
        /// Separators differ by type: hyphens and spaces pass for card numbers but dots do not, and
        /// spaces pass for IBANs but hyphens do not. Integer rejects 3000000000 because it is above
        /// Int32.MaxValue (2147483647), and Decimal takes 1,234.5 but not 1.234,5 or exponent
        /// notation.
        /// </summary>
        [Theory]
        [InlineData(RuleDataType.CreditCard, "4111-1111 1111 1111", true)]
        [InlineData(RuleDataType.CreditCard, "4111 1111 1111 1112", false)]
        [InlineData(RuleDataType.CreditCard, "4111.1111.1111.1111", false)]
        [InlineData(RuleDataType.CreditCard, "  ", false)]
        [InlineData(RuleDataType.BankAccountIban, "GB82WEST12345698765433", false)]
        [InlineData(RuleDataType.BankAccountIban, "GB82", false)]
        [InlineData(RuleDataType.BankAccountIban, "GB82-WEST-1234-5698-7654-32", false)]
        [InlineData(RuleDataType.Decimal, "1,234.5", true)]
        [InlineData(RuleDataType.Decimal, "1.234,5", false)]
        [InlineData(RuleDataType.Decimal, "1e5", false)]
        [InlineData(RuleDataType.Integer, "-1,000", true)]
        [InlineData(RuleDataType.Integer, "1.0", false)]
        [InlineData(RuleDataType.Integer, "3000000000", false)]
        [InlineData(RuleDataType.String, "a\tb", true)]
        [InlineData(RuleDataType.String, "abc\u0001", false)]
        [InlineData(RuleDataType.AnyDate, "2020-03-04", true)]
        [InlineData(RuleDataType.AnyDate, "", false)]
        public void ValuesAreValidatedByDataType(RuleDataType dataType, string value, bool expected)
        {
            Assert.Equal(expected, NewFactory().Get(dataType).IsValid(value));
        }

        /// <summary>
        /// Numbers lose grouping and surrounding spaces, and decimals lose trailing zeros but keep
        /// one decimal place, so 5 becomes 5.0; String and AnyDate values come back unchanged.
        /// </summary>
        [Theory]
        [InlineData(RuleDataType.CreditCard, "4111-1111 1111 1111", "4111111111111111")]
        [InlineData(RuleDataType.Decimal, "5", "5.0")]
        [InlineData(RuleDataType.Decimal, " 1,234.5000 ", "1234.5")]
        [InlineData(RuleDataType.Integer, "1,000", "1000")]
        [InlineData(RuleDataType.String, " as is ", " as is ")]
        [InlineData(RuleDataType.AnyDate, "4 March 2020", "4 March 2020")]
        public void ValuesAreNormalisedByDataType(RuleDataType dataType, string value, string expected)
        {
            Assert.Equal(expected, NewFactory().Get(dataType).Normalize(value));
        }

        /// <summary>
        /// The converter is fetched before the culture changes, so the culture is read when IsValid
        /// and Normalize run, not when the converter is made; the result is year/month/day with
        /// two-digit parts.
        /// </summary>
        [Theory]
        [InlineData("March 4th, 2020", "2020/03/04")]
        [InlineData("1st August 2019", "2019/08/01")]
        [InlineData("22nd Feb 2021", "2021/02/22")]
        public void LocalDatesFollowTheCurrentCulture(string value, string expected)
        {
            var converter = NewFactory().Get(RuleDataType.LocalDate);
            var previous = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");

                Assert.True(converter.IsValid(value));
                Assert.Equal(expected, converter.Normalize(value));
            }
            finally
            {
                // Restoring in finally keeps en-US from leaking into later tests on this thread,
                // even when an assertion fails.
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        /// <summary>
        /// Replacing the check digit 3 of 79927398713 with 0 breaks the sum; a lone 0 passes
        /// because its sum, 0, is a multiple of 10.
        /// </summary>
        [Theory]
        [InlineData("79927398713", true)]
        [InlineData("79927398710", false)]
        [InlineData("4111111111111111", true)]
        [InlineData("0", true)]
        public void LuhnChecksum(string digits, bool expected)
        {
            Assert.Equal(expected, LuhnValidator.Check(digits));
        }

        /// <summary>
        /// A NationalIdentifier rule gets the very converter its own validator exposes, while other
        /// rules go by data type. A rule holding the not-found validator, or a bare
        /// NationalIdentifier type with no rule, throws ArgumentException.
        /// </summary>
        [Fact]
        public void NationalIdentifierRulesUseTheirRegisteredValidator()
        {
            var validator = new EvenDigitsValidator();
            var factory = NewFactory(validator);
            var rule = new RegexRule { DataType = RuleDataType.NationalIdentifier, NationalIdentifierValidator = validator };
            var unknown = new RegexRule { DataType = RuleDataType.NationalIdentifier, NationalIdentifierValidator = new NotFoundNationalIdentifierValidator() };

            Assert.Same(validator.RuleValueConverter, factory.Get(rule));
            Assert.IsType<IbanExtractionRuleValueConverter>(factory.Get(new RegexRule { DataType = RuleDataType.BankAccountIban }));
            Assert.Throws<ArgumentException>(() => factory.Get(unknown));
            Assert.Throws<ArgumentException>(() => factory.Get(RuleDataType.NationalIdentifier));
            Assert.Throws<ArgumentException>(() => factory.Get(RuleDataType.BankAccountSwift));
        }

        /// <summary>
        /// For 1234567 the weighted sum is 1×8+2×7+3×6+4×5+5×4+6×3+7×2 = 112 and 112 mod 11 = 2;
        /// difference 11 gives 11−2 = 9, difference 0 gives the remainder 2, and all zeros give
        /// 11−0 = 11, kept as two characters.
        /// </summary>
        [Theory]
        [InlineData("1234567", new[] { 8, 7, 6, 5, 4, 3, 2 }, 11, 11, "9")]
        [InlineData("1234567", new[] { 8, 7, 6, 5, 4, 3, 2 }, 11, 0, "2")]
        [InlineData("0000000", new[] { 8, 7, 6, 5, 4, 3, 2 }, 11, 11, "11")]
        [InlineData("12345", new[] { 1, 1 }, 10, 0, "3")]
        public void ModuloNumberAlgorithm(string value, int[] multipliers, int mod, int difference, string expected)
        {
            Assert.Equal(expected, value.ModuloNumberAlgorithm(multipliers, mod, difference));
        }

        [Theory]
        [InlineData("12345678Z", "0123456789", 23, 23, 9, "5")]
        [InlineData("AB1", "ABCDEFGHIJ", 11, 11, 8, "4")]
        public void CheckCharacterIndexAlgorithm(string value, string characters, int mod, int difference, int length, string expected)
        {
            Assert.Equal(expected, value.CheckCharacterIndexAlgorithm(characters, mod, difference, length));
        }

        /// <summary>
        /// A rule maps one whole result string to another, an input with no rule is returned as
        /// given, and a second rule for the same input throws.
        /// </summary>
        [Fact]
        public void CheckCharactersAreConvertedByRule()
        {
            var converter = new NationalIdentifierCharacterValueConverter();
            converter.AddRule("10", "X");
            converter.AddRule("11", "0");

            Assert.Equal("X", converter.ConvertValues("10"));
            Assert.Equal("0", converter.ConvertValues("11"));
            Assert.Equal("7", converter.ConvertValues("7"));
            Assert.Throws<ArgumentException>(() => converter.AddRule("10", "Y"));
        }

        /// <summary>
        /// An unknown moniker or type name gives a NotFoundNationalIdentifierValidator rather than
        /// null or an exception. When two validators share an assembly and class name, that lookup
        /// also gives the not-found validator, while lookup by moniker still returns the first one
        /// registered.
        /// </summary>
        [Fact]
        public void ValidatorFactoryFallsBackToNotFound()
        {
            var validator = new EvenDigitsValidator();
            var factory = new NationalIdentifierValidatorFactory(new INationalIdentifierValidator[] { validator });
            var twice = new NationalIdentifierValidatorFactory(new INationalIdentifierValidator[] { validator, new EvenDigitsValidator() });

            Assert.Same(validator, factory.Get("Even digits"));
            Assert.Same(validator, factory.Get(validator.AssemblyName, validator.ClassName));
            Assert.IsType<NotFoundNationalIdentifierValidator>(factory.Get("Unknown"));
            Assert.IsType<NotFoundNationalIdentifierValidator>(factory.Get(validator.AssemblyName, "Other.Class"));
            Assert.IsType<NotFoundNationalIdentifierValidator>(twice.Get(validator.AssemblyName, validator.ClassName));
            Assert.Same(validator, twice.Get("Even digits"));
        }

        /// <summary>
        /// A national identifier validator as a plug-in writes one: digits whose sum is even.
        /// </summary>
        internal class EvenDigitsValidator : NationalIdentifierValidator
        {
            /// <summary>
            /// Holding one converter per validator makes RuleValueConverter return the same object
            /// each time, which the Assert.Same in the rule test needs.
            /// </summary>
            private readonly IExtractionRuleValueConverter _converter = new EvenDigitsConverter();

            public override string ValidatorMoniker => "Even digits";

            public override IExtractionRuleValueConverter RuleValueConverter => _converter;

            private class EvenDigitsConverter : IExtractionRuleValueConverter
            {
                public RuleDataType DataType => RuleDataType.NationalIdentifier;

                public bool IsValid(string rawValue)
                {
                    var value = Normalize(rawValue);
                    // All multipliers 1, modulus 2 and difference 0 give the digit sum mod 2, so
                    // 1234 (sum 10) yields 0 and is valid; an empty value is rejected first.
                    return value.Length > 0 && value.ModuloNumberAlgorithm(Enumerable.Repeat(1, value.Length).ToArray(), 2, 0) == "0";
                }

                public string Normalize(string rawValue)
                {
                    return rawValue.Replace(" ", string.Empty);
                }
            }
        }
    }
}
