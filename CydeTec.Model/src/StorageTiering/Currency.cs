/*
 * Plain pair of a currency code and its display name.
 */
namespace CydeTec.Model.StorageTiering
{
    public class Currency
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
