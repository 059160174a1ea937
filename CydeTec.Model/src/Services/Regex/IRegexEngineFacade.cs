/*
 * Creates a regex engine of the requested type for one pattern and one case setting.
 */
namespace CydeTec.Model.Services.Regex
{
    public interface IRegexEngineFacade
    {
        IRegexEngine GetEngine(RegexEngineType type, string pattern, bool caseSensitive);
    }
}
