/*
 * Sort order flag; Asc is zero, so an unset value means ascending.
 */
namespace CydeTec.Model.Data
{
    public enum SortDirection
    {
        Asc = 0,
        Desc = 1,
    }
}
