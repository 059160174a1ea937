/*
 * JSON-serializable keyword term with a case flag and an optional single level of synonyms.
 * Assigning synonyms marks each child as a synonym, so a synonym can never receive synonyms of its
 * own. Matches compares a whole extracted value to the term using current-culture rules. Equality
 * and hashing cover the term, the case flag and the synonyms in their order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

namespace CydeTec.Model.MetaData
{
    [JsonObject]
    public class Keyword
    {
        /// <summary>
        /// Only the parent's Synonyms setter sets this flag. It limits nesting to one level.
        /// </summary>
        private bool _isSynonym;
        private IList<Keyword> _synonyms;

        [JsonProperty]
        public string Term { get; set; } 

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(false)]
        public bool CaseSensitive { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public IEnumerable<Keyword> Synonyms
        {
            get => _synonyms;
            set
            {
                // Null or empty assignments are ignored and leave existing synonyms in place, so
                // this setter cannot clear the list.
                if (value == null || !value.Any())
                {
                    return;
                }

                if (_isSynonym)
                {
                    throw new NotSupportedException("Synonym cannot contain child terms.");
                }
                
                foreach(var v in value)
                {
                    v._isSynonym = true;
                }

                // Copying to a list gives IsSynonymListTheSame the Count and indexer it uses.
                _synonyms = value.ToList(); // Ensure that _synonyms is not IEnumerable, safe O(n) op.
            }
        }

        public bool Matches(string extractedValue)
        {
            // This is a whole-string comparison, not a substring search. For example, the term
            // "Tax" matches "tax" only when CaseSensitive is false.
            return Term.Equals(extractedValue, CaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var o = obj as Keyword;
            if (o == null)
            {
                return false;
            }
            return Term == o.Term && CaseSensitive == o.CaseSensitive && IsSynonymListTheSame(o);
        }


        private bool IsSynonymListTheSame(Keyword other)
        {
            if (Synonyms == null && other.Synonyms == null)
            {
                return true;
            }

            if (Synonyms == null || other.Synonyms == null)
            {
                return false;
            }

            // Order matters here, so two keywords with the same synonyms in a different order are
            // not equal.
            if (_synonyms.Count != other._synonyms.Count)
            {
                return false;
            }
            for (var i = 0; i < _synonyms.Count; i++)
            {
                if (!_synonyms[i].Equals(other._synonyms[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            var hashCode = 0;
            // Starting from zero makes the first step equal to Term's hash. Each later value is
            // folded in by multiplying by 397 and XOR-ing, so synonym order also changes the hash.
            hashCode = (hashCode * 397) ^ Term.GetHashCode();
            hashCode = (hashCode * 397) ^ CaseSensitive.GetHashCode();
            if (_synonyms != null)
            {
                foreach(var s in _synonyms)
                {
                    hashCode = (hashCode * 397) ^ s.GetHashCode();
                }
            }
            return hashCode;
        }
    }
}
