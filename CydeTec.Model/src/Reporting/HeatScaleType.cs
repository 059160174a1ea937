/*
 * Says whether a heat scale is computed by raw value or by percentage.
 */
namespace CydeTec.Model.Reporting
{
    public enum HeatScaleType
    {
        NotInitialized = 0, // 0 not initialised
        ByValue = 1,
        ByPercentage = 2
    }
}
