/*
 * Tests the transformation model. A set must keep its mappings in insertion order and reject one
 * that repeats an existing action, old value and new value on an overlapping target. The builder
 * must reject incomplete mappings and unnamed sets, naming the bad parameter. Selection
 * descriptions must list values sorted, cut after ten with a count prefix when truncation is asked
 * for, and come out empty if any value is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Model.Actions;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Actions.Transformation;
using Xunit;

namespace CydeTec.Model.Tests
{
    /// <summary>
    /// Transformation sets built through TransformationBuilder, duplicate (overlapping) mappings,
    /// and the selections description of report action configurations.
    /// </summary>
    public class TransformationTests
    {
        [Fact]
        public void Builder_BuildsSetThatRefusesOverlappingMapping()
        {
            // The third argument seeds TotalTransformations before any mapping is added; after the
            // adds the count must match the mappings actually held.
            var set = TransformationBuilder.Build(1, "Illegal characters", 4);
            Assert.Equal(4, set.TotalTransformations);

            set.AddTransformation(TransformationBuilder.Build(1, "&", "and", TransformationAction.Replace, TransformationTarget.File));
            set.AddTransformation(TransformationBuilder.Build(2, "#", "", TransformationAction.Remove, TransformationTarget.File | TransformationTarget.Folder));

            // The third mapping repeats "&" to "and" with Replace, and its File|Folder target
            // overlaps the first mapping's File target, so it must be refused.
            var error = Assert.Throws<ANUserException>(() => set.AddTransformation(
                TransformationBuilder.Build(3, "&", "and", TransformationAction.Replace, TransformationTarget.File | TransformationTarget.Folder)));
            Assert.Equal("Character mapping Set [Illegal characters] contains duplicate mapping.", error.Message);
            // The refused mapping must leave the count and the order of the two accepted mappings
            // unchanged.
            Assert.Equal(2, set.TotalTransformations);
            Assert.Equal(new[] { "&", "#" }, set.Transformations.Select(t => t.OldValue));
        }

        /// <summary>
        /// Each row differs from the stored "a" to "b" Replace File mapping in one respect. A
        /// Folder-only target does not overlap File, and "A" differs from "a", so values are
        /// compared case-sensitively.
        /// </summary>
        [Theory]
        [InlineData(TransformationAction.Replace, TransformationTarget.Folder, "a", "b", false)]
        [InlineData(TransformationAction.Remove, TransformationTarget.File, "a", "b", false)]
        [InlineData(TransformationAction.Replace, TransformationTarget.File, "A", "b", false)]
        [InlineData(TransformationAction.Replace, TransformationTarget.File, "a", "c", false)]
        [InlineData(TransformationAction.Replace, TransformationTarget.File, "a", "b", true)]
        [InlineData(TransformationAction.Replace, TransformationTarget.File | TransformationTarget.Folder, "a", "b", true)]
        public void AddTransformation_RefusesOnlySameActionValuesAndOverlappingTarget(
            TransformationAction action, TransformationTarget target, string oldValue, string newValue, bool isDuplicate)
        {
            var set = TransformationBuilder.Build(1, "Set");
            set.AddTransformation(TransformationBuilder.Build(1, "a", "b", TransformationAction.Replace, TransformationTarget.File));
            var second = TransformationBuilder.Build(2, oldValue, newValue, action, target);

            // Record.Exception returns null when nothing is thrown, so the type test is false for
            // accepted mappings.
            var error = Record.Exception(() => set.AddTransformation(second));

            Assert.Equal(isDuplicate, error is ANUserException);
            Assert.Equal(isDuplicate ? 1 : 2, set.TotalTransformations);
        }

        /// <summary>
        /// A Replace with an empty or null new value is reported under the combined parameter name
        /// "action, newValue".
        /// </summary>
        [Theory]
        [InlineData("", "x", TransformationAction.Replace, TransformationTarget.File, "oldValue")]
        [InlineData("a", "x", TransformationAction.Uninitialized, TransformationTarget.File, "action")]
        [InlineData("a", "x", TransformationAction.Remove, TransformationTarget.Uninitialized, "target")]
        [InlineData("a", "", TransformationAction.Replace, TransformationTarget.File, "action, newValue")]
        [InlineData("a", null, TransformationAction.Replace, TransformationTarget.Folder, "action, newValue")]
        public void Builder_RefusesIncompleteTransformation(string oldValue, string newValue, TransformationAction action,
            TransformationTarget target, string paramName)
        {
            var error = Assert.ThrowsAny<ArgumentException>(() => TransformationBuilder.Build(1, oldValue, newValue, action, target));

            Assert.Equal(paramName, error.ParamName);
        }

        [Fact]
        public void Builder_RefusesUnnamedSet()
        {
            Assert.Throws<ArgumentException>("name", () => TransformationBuilder.Build(1, ""));
        }

        public static IEnumerable<object[]> Selections()
        {
            // The 25 keys are inserted in descending order and the values are zero-padded, so text
            // order matches numeric order and the output can only be sorted if the code sorts it.
            var many = Enumerable.Range(1, 25).Reverse().ToDictionary(i => i, i => "v" + i.ToString("00"));
            var ten = Enumerable.Range(1, 10).ToDictionary(i => i, i => "v" + i.ToString("00"));

            // More than ten values with truncation give a count prefix, the first ten sorted, and
            // a trailing " ..."; exactly ten are listed with no prefix.
            yield return new object[] { many, true, "25 selections including v01, v02, v03, v04, v05, v06, v07, v08, v09, v10 ..." };
            yield return new object[] { many, false, string.Join(", ", Enumerable.Range(1, 25).Select(i => "v" + i.ToString("00"))) };
            yield return new object[] { ten, true, "v01, v02, v03, v04, v05, v06, v07, v08, v09, v10" };
            yield return new object[] { new Dictionary<int, string> { { 7, "Pdf" }, { 3, "Docx" } }, true, "Docx, Pdf" };
            // One empty value makes the whole description empty, even though "Docx" is set.
            yield return new object[] { new Dictionary<int, string> { { 7, "" }, { 3, "Docx" } }, true, "" };
            yield return new object[] { new Dictionary<int, string>(), true, "" };
        }

        [Theory]
        [MemberData(nameof(Selections))]
        public void GetSelectionsDescription_SortsAndTruncatesToTen(Dictionary<int, string> selections, bool truncate, string expected)
        {
            // The configuration holds only the action type and the selections; the description is
            // built from those selections alone.
            var configuration = new DeleteReportActionConfiguration { ActionType = ActionType.Delete, Selections = selections };

            Assert.Equal(expected, configuration.GetSelectionsDescription(truncate));
        }
    }
}
