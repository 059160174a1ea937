/*
 * Defines which regex engine to use and a disposable engine that returns the matches found in
 * given content.
 */
using System;

namespace CydeTec.Model.Services.Regex
{
    [Flags]
    public enum RegexEngineType
    {
        DotNet = 0,
        Re2 = 1,
    }

    public interface IRegexEngine : IDisposable
    {
        RegexEngineType Type { get; set; }
        bool CaseSensitive { get; set; }

        RegexMatchCollection GetMatches(string content);
    }
}
