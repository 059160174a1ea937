using System;
using System.Collections;
using CydeTec.Core;
using Re2.Net;

namespace CydeTec.Model.Services.Regex
{
    /// <summary>
    /// Wraps match results from either the .NET or the Re2 engine. RegexEngineType decides how
    /// MatchEnumerator.Current and group items are cast, so it must match the engine that produced
    /// them.
    /// </summary>
    public class RegexMatchCollection
    {
        private IEnumerator _groupEnumerator;

        /// <summary>
        ///     MatchCount
        /// </summary>
        public int MatchCount { get; set; }

        /// <summary>
        ///     MatchEnumerator
        /// </summary>
        public IEnumerator MatchEnumerator { get; set; }

        /// <summary>
        ///     RegexEngineType
        /// </summary>
        public RegexEngineType RegexEngineType { get; set; }

        /// <summary>
        ///     MatchCollection from the .Net regex engine
        /// </summary>
        public System.Text.RegularExpressions.MatchCollection NetMatches { get; set; }

        /// <summary>
        ///     MatchCollection from the Re2 regex engine.
        /// </summary>
        public MatchCollection Re2Matches { get; set; }

        /// <summary>
        ///     Gets the capure groups for the match returned by MatchEnumerator.Current.
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator GetGroupsEnumeratorForCurrent()
        {
            if (RegexEngineType == RegexEngineType.Re2)
            {
                var match = (Match) MatchEnumerator.Current;

                if (match != null)
                {
                    // The group enumerator is kept for CurrentGroupWasSuccess. If the current
                    // match is null, the previous enumerator is returned unchanged.
                    _groupEnumerator = match.Groups.GetEnumerator();
                }
            }
            else
            {
                var match = (System.Text.RegularExpressions.Match) MatchEnumerator.Current;
                if (match != null)
                {
                    _groupEnumerator = match.Groups.GetEnumerator();
                }
            }

            return _groupEnumerator;
        }

        /// <summary>
        ///     Indicates if the retrieved capture group has been successfully captured. This is determined by the
        ///     Success property on the group.
        /// </summary>
        /// <returns>True if the group was successful. False if otherwise.</returns>
        public bool CurrentGroupWasSuccess()
        {
            // Only valid after GetGroupsEnumeratorForCurrent has been called, and it reads the
            // enumerator's current item, so MoveNext must have been called on it.
            if (_groupEnumerator != null)
            {
                if (RegexEngineType == RegexEngineType.Re2)
                {
                    var current = (Group) _groupEnumerator.Current;
                    return current != null && current.Success;
                }

                else
                {
                    var current = (System.Text.RegularExpressions.Group) _groupEnumerator.Current;
                    return current != null && current.Success;
                }
            }

            throw new ANException("No groups have been retrieved. RegexMatchCollection::GetGroupsEnumeratorForCurrent must be called first");
        }

        /// <summary>
        ///     Gets the index the of the current match.
        /// </summary>
        /// <returns>
        ///     Index of current match from the current engine.
        /// </returns>
        public int GetCurrentIndex()
        {
            if (RegexEngineType == RegexEngineType.Re2)
            {
                var match = (Match) MatchEnumerator.Current;
                if (match != null)
                {
                    return match.Index;
                }
            }
            else
            {
                var match = (System.Text.RegularExpressions.Match) MatchEnumerator.Current;
                if (match != null)
                {
                    return match.Index;
                }
            }

            throw new ANException("Current match was null");
        }

        /// <summary>
        ///     Gets the next char in the specified string for the current match.
        ///     Used by word break rules.
        /// </summary>
        /// <param name="str">String to get next char from.</param>
        /// <returns>Next char in string or char.MinValue if current match item is the last item in the string.</returns>
        public char GetNextCharForCurrentMatch(string str)
        {
            // The character right after the match is read. A match ending at the end of the string
            // raises IndexOutOfRangeException, which is turned into char.MinValue.
            char nextChar;
            try
            {
                if (RegexEngineType == RegexEngineType.Re2)
                {
                    var match = (Match) MatchEnumerator.Current;
                    if (match != null)
                    {
                        nextChar = str[match.Index + match.Length];
                    }
                    else
                    {
                        throw new ANException("Current match was null");
                    }
                }
                else
                {
                    var match = (System.Text.RegularExpressions.Match) MatchEnumerator.Current;
                    if (match != null)
                    {
                        nextChar = str[match.Index + match.Length];
                    }
                    else
                    {
                        throw new ANException("Current match was null");
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
                nextChar = Char.MinValue;
            }

            return nextChar;
        }

        /// <summary>
        ///     Gets the value for the specified capture group for the current match.
        /// </summary>
        /// <param name="captureIndex">Capture group index to get the value for.</param>
        /// <returns>Capture group value.</returns>
        public string GetExtractedValue(int captureIndex)
        {
            string extractedValue;
            if (RegexEngineType == RegexEngineType.Re2)
            {
                var match = (Match) MatchEnumerator.Current;
                extractedValue = GetExtractedValue(match, captureIndex);
            }
            else
            {
                var match = (System.Text.RegularExpressions.Match) MatchEnumerator.Current;
                extractedValue = GetExtractedValue(match, captureIndex);
            }
            return extractedValue;
        }

        /// <summary>
        /// Index 0 is the whole match. A missing group index behaves as each engine's Groups
        /// indexer defines.
        /// </summary>
        private string GetExtractedValue(Match match, int captureIndex)
        {
            return match.Groups[captureIndex].Value;
        }

        private string GetExtractedValue(System.Text.RegularExpressions.Match match, int captureIndex)
        {
            return match.Groups[captureIndex].Value;
        }
    }
}
