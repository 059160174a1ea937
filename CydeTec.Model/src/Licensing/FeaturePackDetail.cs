/*
 * Pairs a FeaturePack enum value with a display name and a custom flag, built either from an enum
 * value or from a name string.
 */
using System.Collections.Generic;
using CydeTec.Core;

// ReSharper disable once CheckNamespace
namespace CydeTec.Model.Licensing
{
    public class FeaturePackDetail
    {
        public FeaturePackDetail(FeaturePack featurePack)
        {
            FeaturePack = featurePack;
            Name = featurePack.ToString();
            IsCustom = false;
        }

        public FeaturePackDetail(string featurePackName)
        {
            Guard.ArgumentNullOrEmpty(featurePackName, nameof(featurePackName));

            // A name that does not parse as a FeaturePack member falls back to FeaturePack.Custom,
            // while Name still keeps the given string.
            FeaturePack = System.Enum.TryParse(featurePackName, out FeaturePack featurePack) ? featurePack : FeaturePack.Custom;
            Name = featurePackName;
            // IsCustom is true both for unparsed names and for a name that parses to Custom
            // itself.
            IsCustom = FeaturePack == FeaturePack.Custom;
        }

        public FeaturePack FeaturePack { get; set; }

        public string Name { get; set; }

        public bool IsCustom { get; set; }

        /// <summary>
        /// Neither constructor sets Features, so it stays null until assigned.
        /// </summary>
        public IEnumerable<Feature> Features { get; set;}
    }
}
