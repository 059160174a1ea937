/*
 * Enumerates Left, Right and Middle, with None an alias of NotInitialized at zero, which is the
 * default value.
 */
namespace CydeTec.Core.StringUtils
{
	public enum MaskingPart
	{
		NotInitialized = 0,
		None = NotInitialized,
		Left,
		Right,
        Middle
	};
}
