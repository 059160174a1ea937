/*
 * AllFields is 3, the sum of SkimFields 1 and ContentFields 2.
 */
namespace CydeTec.Model.Services.MetaData
{
    public enum FieldPopulationMode
    {
        SkimFields = 1,
        ContentFields = 2,
        AllFields = 3
    }
}
