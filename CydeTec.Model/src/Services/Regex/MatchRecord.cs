using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core.StringUtils;
using CydeTec.Model.MetaData;
using Math = System.Math;

namespace CydeTec.Model.Services.Regex
{
    /// <summary>
    ///     Record that holds the matched values from ExtractionRules.
    /// </summary>
    public class MatchRecord
    {
        /// <summary>
        ///     Constructs with the provided values.
        /// </summary>
        /// <param name="ruleId">Id of the match rule</param>
        /// <param name="extractedValue">Raw value from the crawled content</param>
        /// <param name="normalizedValue">Value after normalization by extraction rule</param>
        /// <param name="location">Location in the crawled content where the extracted value was found</param>
        /// <param name="isMasked">If the <see cref="NormalizedValue" /> needs to be masked</param>
        public MatchRecord(int ruleId, string extractedValue, string normalizedValue, long location, bool isMasked)
        {
            Init(ruleId, extractedValue, normalizedValue, location, isMasked);
        }

        /// <summary>
        ///     Constructs with the provided values.
        /// </summary>
        /// <param name="ruleId">Id of the match rule</param>
        /// <param name="extractedValue">Raw value from the crawled content</param>
        /// <param name="normalizedValue">Value after normalization by extraction rule</param>
        /// <param name="location">Location in the crawled content where the extracted value was found</param>
        /// <param name="maskingPart">Part of the <see cref="NormalizedValue" /> to mask</param>
        /// <param name="maskingPercentage">The percentage of the <see cref="NormalizedValue" /> to be masked</param>
        public MatchRecord(int ruleId, string extractedValue, string normalizedValue, long location,
                           MaskingPart maskingPart, decimal maskingPercentage)
        {
            // Masking is switched on whenever a part other than None is given.
            Init(ruleId, extractedValue, normalizedValue, location, maskingPart != MaskingPart.None, maskingPart,
                 maskingPercentage);
        }

        /// <summary>
        /// Equality uses the rule id, the extracted value compared case-insensitively, and the
        /// location. It must stay consistent with GetHashCode.
        /// </summary>
        protected bool Equals(MatchRecord other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return RuleId == other.RuleId &&
                   string.Equals(ExtractedValue, other.ExtractedValue, StringComparison.InvariantCultureIgnoreCase) &&
                   Location == other.Location;
        }


        /// <summary>
        ///     Id of the match rule
        /// </summary>
        public int RuleId { get; private set; }

        /// <summary>
        ///     Raw value from the crawled content
        /// </summary>
        public string ExtractedValue { get; private set; }

        /// <summary>
        ///     Value after normalization by extraction rule
        /// </summary>
        public string NormalizedValue { get; private set; }

        /// <summary>
        ///     Location in the crawled content where the extracted value was found
        /// </summary>
        public long Location { get; private set; }

        /// <summary>
        ///     Holds any secondary proximity matches
        /// </summary>
        /// <remarks>values are any matches that satisfy proximity distances to be recorded from this match</remarks>
        public IDictionary<int, HashSet<MatchRecord>> SecondaryProximityMatches { get; private set; }

        /// <summary>
        ///     If the <see cref="NormalizedValue" /> needs to be masked
        /// </summary>
        public bool IsMasked { get; private set; }

        /// <summary>
        ///     Part of the <see cref="NormalizedValue" /> to mask
        /// </summary>
        public MaskingPart MaskingPart { get; set; }

        /// <summary>
        ///     The percentage of the <see cref="NormalizedValue" /> to be masked
        /// </summary>
        public decimal MaskingPercentage { get; set; }

        /// <summary>
        ///     The masked or Normalized <see cref="NormalizedValue" /> depending on <see cref="IsMasked" />
        /// </summary>
        public string NormalizedOrMaskedValue => IsMasked
            ? MaskString.Mask(NormalizedValue, MaskingPart, MaskingPercentage)
            : NormalizedValue;

        /// <summary>
        /// ToString feeds GetHashCode. The case-sensitive value used there can give different
        /// hashes for records that Equals treats as equal when only the letter case differs.
        /// </summary>
        public override string ToString()
        {
            return $"{RuleId}!!!{ExtractedValue}!!!{Location}";
        }

        /// <summary>
        ///     Determines if this <see cref="MatchRecord" /> is in proximity to any items in the provided list
        /// </summary>
        /// <param name="beforeProximity"></param>
        /// <param name="afterProximity"></param>
        /// <param name="secondaryMatches"></param>
        /// <returns></returns>
        public bool IsInProximity(int beforeProximity, int afterProximity, HashSet<MatchRecord> secondaryMatches)
        {
            // A record qualifies if it ends before this match starts within beforeProximity
            // characters, or starts after this match ends within afterProximity characters. A
            // distance of 0 or less disables that side.
            var inProximity = new HashSet<MatchRecord>();

            foreach (var record in secondaryMatches)
            {
                var validBeforeProximity = false;
                var validAfterProximity = false;

                if (beforeProximity > 0 && record.Location < Location)
                {
                    var valuesEnd = record.Location + record.ExtractedValue.Length;
                    // Example: a record at 10 with length 5 ends at 15. With this match at 20, the
                    // gap is 5, which passes when beforeProximity is 5 or more. An end equal to
                    // Location (a gap of 0) is accepted, as on the after side.
                    validBeforeProximity = valuesEnd <= Location && Location - valuesEnd <= beforeProximity;
                }

                if (afterProximity > 0 && record.Location > Location)
                {
                    var valuesEnd = Location + ExtractedValue.Length;
                    var difference = record.Location - valuesEnd;

                    // On the after side a gap of 0, meaning the record starts right where this
                    // match ends, is accepted.
                    validAfterProximity = difference >= 0 && difference <= afterProximity;
                }

                if (validBeforeProximity || validAfterProximity)
                {
                    inProximity.Add(record);
                }
            }

            // All qualifying records are stored under the rule id of whichever one the set
            // enumerates first. A call for the same rule id replaces any earlier set.
            if (inProximity.Any())
            {
                var ruleId = inProximity.First().RuleId;
                SecondaryProximityMatches[ruleId] = inProximity;
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MatchRecord);
        }

        /// <summary>
        ///     Gets the best, closest match for the <see cref="MetaData.MultiValueRuleFieldDefinition" />
        /// </summary>
        /// <param name="multiMatchField"></param>
        /// <returns></returns>
        public IList<MatchRecord> GetBestClosestMatches(MultiValueRuleFieldDefinition multiMatchField)
        {
            var proximityResult = new List<MatchRecord>();

            // Only proximity groups whose rule id belongs to the field's rules are considered.
            foreach (
                var secondaryMatch in SecondaryProximityMatches
                    .Where(secondaryMatch => multiMatchField.Rules.Any(r => r.Id == secondaryMatch.Key)))
            {
                // Picks the match nearest by start position. On a tie, the later element in
                // enumeration order wins. Aggregate throws on an empty set.
                var closestMatch = secondaryMatch.Value
                    .Aggregate((x, y) => Math.Abs(x.Location - Location) < Math.Abs(y.Location - Location) ? x : y);

                if (closestMatch == null)
                {
                    proximityResult.Clear();
                    break;
                }

                proximityResult.Add(closestMatch);
            }

            return proximityResult;
        }

        /// <summary>
        ///     Gets all matches found for the specified rule id
        /// </summary>
        /// <param name="ruleId"></param>
        /// <returns></returns>
        public IEnumerable<MatchRecord> GetValuesToRecord(int ruleId)
        {
            // The primary rule returns this record alone. An unknown rule id returns an empty set
            // rather than null.
            if (RuleId == ruleId)
            {
                return new List<MatchRecord> {this};
            }

            return SecondaryProximityMatches.ContainsKey(ruleId)
                ? SecondaryProximityMatches[ruleId]
                : new HashSet<MatchRecord>();
        }

        private void Init(int ruleId, string extractedValue, string normalizedValue, long location, bool isMasked,
                          MaskingPart maskingPart = MaskingPart.None, decimal maskingPercentage = decimal.Zero)
        {
            RuleId = ruleId;
            ExtractedValue = extractedValue;
            NormalizedValue = normalizedValue;
            Location = location;
            // A fresh dictionary per record, so proximity results are never shared between
            // records.
            SecondaryProximityMatches = new Dictionary<int, HashSet<MatchRecord>>();
            MaskingPart = maskingPart;
            MaskingPercentage = maskingPercentage;
            IsMasked = isMasked;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
