/*
 * Tests the Mask string extension, which replaces a percentage of the characters in the chosen
 * part of a string with asterisks.
 */
using System;
using Xunit;

namespace CydeTec.Core.StringUtils.Tests
{
    public class MaskingTests
    {
        [Theory]
        [InlineData(MaskingPart.Left, "***4567890")]
        [InlineData(MaskingPart.Middle, "1234***890")]
        [InlineData(MaskingPart.Right, "1234567***")]
        public void MasksAQuarterOfTheChosenPartRoundingUp(MaskingPart part, string expected)
        {
            // 25% of 10 characters is 2.5, rounded up to 3 asterisks. Middle leaves four
            // characters before them and three after.
            Assert.Equal(expected, "1234567890".Mask(part, 25m));
        }

        [Fact]
        public void NoneMasksNothing()
        {
            // None is the same value as NotInitialized, and masking with it returns the text
            // unchanged.
            Assert.Equal(MaskingPart.NotInitialized, MaskingPart.None);
            Assert.Equal("1234", "1234".Mask(MaskingPart.None, 0m));
        }

        [Fact]
        public void MoreThanTheWholeStringThrows()
        {
            // 150% of four characters asks for more than the string holds, which throws.
            Assert.ThrowsAny<Exception>(() => "1234".Mask(MaskingPart.Right, 150m));
        }
    }
}
