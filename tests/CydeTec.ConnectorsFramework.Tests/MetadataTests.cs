/*
 * Runs xUnit tests of MetadataMappingPlan, UnsupportedMetadataUtils and UnreadableLocationEvent. A
 * stub field accepts every value unchanged, so the tests see only the plan's own behaviour: how it
 * prints, rejects duplicates and joins errors. Other tests check that unsupported metadata calls
 * throw and how the event formats its message.
 */
using System;
using System.Collections.Generic;
using CydeTec.Core.Events;
using Xunit;

namespace CydeTec.ConnectorsFramework.Tests
{
    public class MetadataTests
    {
        /// <summary>
        /// Minimal field: IsValid always accepts, and Parse returns the value unchanged.
        /// </summary>
        private class Field : IMetadataField
        {
            public Field(string name, string displayName)
            {
                Name = name;
                DisplayName = displayName;
            }

            public string Id { get; set; }
            public string Name { get; }
            public string DisplayName { get; }
            public MetadataFieldType Type { get; set; }
            public bool IsMandatory { get; set; }
            public string DefaultValue { get; set; }
            public string StorageFieldName { get; set; }
            public IEnumerable<IFieldProperty> Properties { get; set; }
            public bool IsValid(string value) => true;
            public string Parse(string value) => value;
            public bool SupportsAppend { get; set; }
        }

        [Fact]
        public void PlanListsItsMappingsWithUnescapedValues()
        {
            var plan = new MetadataMappingPlan();
            // The value holds HTML entities, which the plan's text shows unescaped.
            plan.AddMapping(new Field("title", "Title"), "a&amp;b &lt;c&gt; &#233;");
            plan.AddMapping(new Field("author", "Author"), "x");

            // Mappings are printed as DisplayName=value joined by ";", in the order they were
            // added.
            Assert.Equal("Title=a&b <c> é;Author=x", plan.ToString());
        }

        [Fact]
        public void SecondMappingForTheSameFieldNameIsRejected()
        {
            var plan = new MetadataMappingPlan();
            plan.AddMapping(new Field("T", "T"), "a");

            // Duplicates are found by Name, so a different display name does not help.
            var error = Assert.Throws<ArgumentException>(() => plan.AddMapping(new Field("T", "Other"), "b"));
            Assert.Contains("Duplicate mapping!", error.Message);
            // The rejected mapping is not kept.
            Assert.Single(plan.Mappings);
        }

        [Fact]
        public void InvalidOrEmptyPlansPrintNothingAndErrorsAreJoined()
        {
            var plan = new MetadataMappingPlan();
            // An empty plan prints an empty string.
            Assert.Equal(string.Empty, plan.ToString());

            plan.AddMapping(new Field("t", "T"), "a");
            plan.AddMappingError("first");
            plan.AddMappingError("second");
            plan.IsValid = false;

            // A plan marked invalid prints nothing even though it has a mapping.
            Assert.Equal(string.Empty, plan.ToString());
            // Errors are joined with "; " in the order they were added.
            Assert.Equal("first; second", plan.GetMappingErrors());
        }

        [Fact]
        public void UnsupportedMetadataUtilsSupportsNothing()
        {
            IMetadataUtils utils = new UnsupportedMetadataUtils();

            Assert.False(utils.IsMetadataSupported());
            Assert.Throws<NotSupportedException>(() => utils.ReadFileMetadata("/x"));
            Assert.Throws<NotSupportedException>(() => utils.WriteFileMetadata("/x", new MetadataMappingPlan()));
        }

        [Fact]
        public void UnreadableLocationEventNamesTheLocations()
        {
            IAggregatedEvent e = new UnreadableLocationEvent(this, "denied", new[] { "a", "b" });

            Assert.Same(this, e.Sender);
            Assert.Equal("Connector location warning: denied. The following location(s) cannot be read: a, b", ((UnreadableLocationEvent)e).Message);
            // An empty location list is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => new UnreadableLocationEvent(this, "denied", new string[0]));
        }
    }
}
