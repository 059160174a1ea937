/*
 * Builds navigation Page objects whose license requirements come from one semicolon-separated
 * string. PageBuilder splits that string, collects every token that parses as a Feature into
 * RequiredFeatures, and takes a FeaturePack from the remaining tokens. Page only holds the result,
 * and its equality members let pages be compared or kept in hash sets by path alone.
 */
using System;
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Model.Licensing;

namespace CydeTec.Model.UI
{
    /// <summary>
    /// A navigation page. Equality ignores case on Path only, and the hash code uses Path only,
    /// ignoring case.
    /// </summary>
    public class Page
    {
        internal Page()
        {
        }

        public string Title { get; set; }
        public string Path { get; set; }
        public bool Hidden { get; set; }
        public IEnumerable<string> Roles { get; set; }
        public FeaturePack RequiredLicense { get; set; }
        public List<Feature> RequiredFeatures { get; set; }
        public string RestrictionSetting { get; set; }

        public override int GetHashCode()
        {
            // Throws if Path is null. The builder prevents that, but the setters are
            // public.
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(Path);
        }

        public override bool Equals(object obj)
        {
            return obj is Page && Equals(obj as Page);
        }

        public bool Equals(Page other)
        {
            if (other == null)
                return false;

            return Path.Equals(other.Path, StringComparison.InvariantCultureIgnoreCase);
        }
    }

    public static class PageBuilder
    {
        /// <summary>
        /// Convenience overload with no roles. The main Build turns the null into an empty list, so
        /// Roles is never null on built pages.
        /// </summary>
        public static Page Build(string title, string path, string requiredLicense)
        {
            return Build(title, path, null, requiredLicense);
        }

        public static Page Build(string title, string path, IEnumerable<string> roles, string requiredLicense, string restrictionSetting = null, bool hidden = false)
        {
            Guard.ArgumentNullOrEmpty(title, "title");
            Guard.ArgumentNullOrEmpty(path, "path");

            var features = new List<Feature>();
            // Stays NotInitialized when requiredLicense is null or empty, or when no token names a
            // FeaturePack.
            var featurePack = FeaturePack.NotInitialized;
            if (!string.IsNullOrEmpty(requiredLicense))
            {
                var licenseParts = requiredLicense.Split(';');
                foreach (var license in licenseParts)
                {
                    Feature feature;
                    // Feature is tried first, so a token that parses as both enums counts only as
                    // a Feature. Numeric tokens also succeed here, since Enum.TryParse accepts
                    // numbers.
                    if (Enum.TryParse(license, out feature))
                    {
                        features.Add(feature);
                        continue;
                    }

                    FeaturePack testLicense;
                    if (Enum.TryParse(license, out testLicense))
                    {
                        // Later pack tokens overwrite earlier ones, so with two pack names the
                        // last one wins. Tokens that match neither enum are dropped.
                        featurePack = testLicense;
                    }
                }
            }

            return new Page
            {
                Title = title,
                Path = path,
                Hidden = hidden,
                Roles = roles ?? new List<string>(),
                RequiredLicense = featurePack,
                RequiredFeatures = features,
                RestrictionSetting = restrictionSetting
            };
        }
    }
}
