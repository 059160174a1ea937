using System;
using CydeTec.Core;

namespace CydeTec.Model.Services.Regex
{
    /// <summary>
    ///     Base class implementing IRegexEngine.
    /// </summary>
    public abstract class RegexEngine : IRegexEngine, IDisposable
    {
        /// <summary>
        ///     Constructor for the engine.
        /// </summary>
        protected RegexEngine(bool caseSensitive)
        {
            // Type is not set by the constructor, so subclasses or callers must assign it.
            CaseSensitive = caseSensitive;
        }

        /// <summary>
        ///     Matches from a content.
        /// </summary>
        /// <param name="content">Content to match against.</param>
        /// <returns>Match collection. (Must call Dispose when done with the collection.)</returns>
        public abstract RegexMatchCollection GetMatches(string content);

        #region Props

        /// <summary>
        ///     RegexEngineType
        /// </summary>
        public RegexEngineType Type { get; set; }

        /// <summary>
        ///     Used to indicate if rule matches are case sensitive.
        /// </summary>
        public bool CaseSensitive { get; set; }

        #endregion

        #region IDisposable implementation

        /// <summary>
        ///     Dispose method. (Provided if anything needs to be disposed.)
        /// </summary>
        public virtual void Dispose()
        {
        }

        #endregion
    }
}
