/*
 * Validates a reference-type object and returns a boolean. It is contravariant in T.
 */
namespace CydeTec.Model
{
    public interface IModelValidator<in T> 
        where T : class
    {
        bool Validate(T obj);
    }
}
