/*
 * Regex rule that finds any of a list of keywords and builds its expression from them instead of
 * accepting one. Keywords arrive as JSON through ExtractionArguments and are trimmed before use.
 * Setting them clears the cached pattern, so Expression rebuilds it lazily. Each preferred term
 * shares one capture group with its synonyms, so the index of the group that succeeds identifies
 * the keyword, and GetExtractedValue returns that keyword's preferred term. Case sensitivity comes
 * from inline regex flags per keyword, which is why the rule's own flag always reads false.
 */
using System.Collections.Generic;
using CydeTec.Model.Services.Regex;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CydeTec.Core.StringUtils;

namespace CydeTec.Model.MetaData
{
    public class KeywordRule : RegexRule
    {
        /// <summary>
        /// Lookbehind and lookahead require a keyword to be bounded by the start or end of input,
        /// by connector punctuation such as underscore, or by a non-word character. Because of
        /// this, "tax" inside "syntax" does not match.
        /// </summary>
        private static readonly string BeginKeyWord = @"(?<=(?:^|\p{Pc}|\W))";
        private static readonly string EndKeyWord = @"(?=(?:$|\p{Pc}|\W))";
        /// <summary>
        /// Regex.Escape turns spaces into "\ ". This regex finds runs of them so BuildRegex can
        /// widen each run into a flexible separator.
        /// </summary>
        private static readonly Regex SpaceReplacer = new Regex(@"(\\\ )+");
        private string _pattern;
        private IEnumerable<Keyword> _keywords;

        /// <summary>
        /// Setting the keywords will reset the Regex Expression
        /// </summary>
        public IEnumerable<Keyword> Keywords
        {
            get => _keywords;
            set
            {
                _keywords = value;
                _pattern = null;
            }
        }


        /// <summary>
        /// Keywords use a special regex structure to look up the matches, since the individual keywords many have different Cases values, set your case sensitives on the individual keywords instead
        /// </summary>
        public override bool CaseSensitive
        {
            get => false;
            set => throw new NotSupportedException("Keyword Rule CaseSensitivity cannot be set, set CaseSensitive on each Keyword term instead");
        }

        public override string Expression
        {
            get => _pattern ?? (_pattern = BuildRegex());
            set => throw new NotSupportedException("Keyword Rule Expressions are readonly.");
        }

        public override string ExtractionArguments
        {
            // Nulls and defaults are skipped, so synonym lists that are null and CaseSensitive
            // values of false are left out of the JSON.
            get => JsonConvert.SerializeObject(Keywords, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore});
            set
            {
                // A null or empty string keeps the current keywords and cached pattern.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                ParseExtractionArguments(value);
            }
        }

        public override void ParseExtractionArguments(string args)
        {
            // Assigning through the Keywords property rather than the field also clears the cached
            // pattern.
            Keywords = JsonConvert.DeserializeObject<List<Keyword>>(args);
            foreach (var keyword in Keywords)
            {
                // Only top-level terms are trimmed and passed to CollapseWhiteSpace here. Their
                // spaces later become the flexible separator pattern.
                keyword.Term = StringFormatters.CollapseWhiteSpace(keyword.Term.Trim());
            }
        }
        protected override string GetExtractedValue(RegexMatchCollection matchCollection)
        {
            string extractedValue = null;
            var i = 0; //init to zero, in other cases we add to i at the end of loop instead of in while loop, save upper matches and iterate manually
            var keywordEnumerator = Keywords.GetEnumerator();
            
            var groupMatchEnumerator = matchCollection.GetGroupsEnumeratorForCurrent();
            groupMatchEnumerator.MoveNext(); // Group 0, which is the keyword match group.
            while (groupMatchEnumerator.MoveNext())
            {
                if (!keywordEnumerator.MoveNext()) // If we have more matches than there are keywords, the expression is broken.
                {
                    throw new ApplicationException(string.Format("There are {0} or more keyword matches, but only {1} keyword definitions.", i + 1, i));
                }
                if (matchCollection.CurrentGroupWasSuccess()) // Probably an unnecessary check, but just in case...
                {
                    // All alternatives sit inside one non-capturing group, so at most one capture
                    // group succeeds per match. The preferred term is returned even when one of
                    // its synonyms matched.
                    extractedValue = keywordEnumerator.Current.Term;
                    break;
                }
                i++;
            }
            // The result is null when no group succeeded.
            return extractedValue;
        }

        protected override string NormalizeResult(string extractedValue)
        {
            // No normalization is applied, so the result is the stored preferred term exactly.
            return extractedValue;
        }

        private string BuildRegex()
        {
            // With no keywords the expression is null.
            if (Keywords == null)
            {
                return null;
            }
            // For example, keywords A (with synonym B) and C give the begin lookbehind, then
            // "(?:(A|B)|(C))", then the end lookahead. An empty list gives "(?:)".
            var buffer = new StringBuilder();
            buffer.Append(BeginKeyWord);
            buffer.Append("(?:");
            var keywordEnumerator = Keywords.GetEnumerator();
            if(keywordEnumerator.MoveNext())
            {
                buffer.Append("(");
                AddPreferredTermAndSynonymsToRegexPattern(buffer, keywordEnumerator);
                while (keywordEnumerator.MoveNext())
                {
                    buffer.Append(")|(");
                    AddPreferredTermAndSynonymsToRegexPattern(buffer, keywordEnumerator);
                }
                buffer.Append(")");
            }
            buffer.Append(')');
            buffer.Append(EndKeyWord);

            // Each run of escaped spaces becomes one or more connector punctuation or non-word
            // characters other than tab or vertical tab. "credit card" therefore also matches
            // "credit-card", "credit_card" and "credit  card".
            return SpaceReplacer.Replace(buffer.ToString(), @"(?:[\p{Pc}]|[^\w\t\x0B])+");
        }

        private static void AddPreferredTermAndSynonymsToRegexPattern(StringBuilder buffer, IEnumerator<Keyword> keywordEnumerator)
        {
            // The preferred term comes first in its group, and its synonyms follow as alternatives
            // within the same capture group.
            var preferredTerm = keywordEnumerator.Current;
            MakeTermCaseSensitive(preferredTerm, buffer);

            if (preferredTerm.Synonyms != null)
            {
                foreach (var synonym in preferredTerm.Synonyms)
                {
                    buffer.Append("|");
                    MakeTermCaseSensitive(synonym, buffer);
                }
            }
        }

        private static void MakeTermCaseSensitive(Keyword keyword, StringBuilder buffer)
        {
            // "(?-i)" turns on case-sensitive matching for this one term, and "(?i)" restores
            // case-insensitive matching for what follows. Escaping makes regex metacharacters in
            // the term match literally.
            var start = keyword.CaseSensitive ? "(?-i)" : "";
            var end = keyword.CaseSensitive ? "(?i)" : "";
            buffer.AppendFormat("{0}{1}{2}", start, System.Text.RegularExpressions.Regex.Escape(keyword.Term), end);
        }
    }
}
