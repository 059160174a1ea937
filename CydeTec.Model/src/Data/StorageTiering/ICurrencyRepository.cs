using System.Collections.Generic;
using CydeTec.Model.StorageTiering;

namespace CydeTec.Model.Data.StorageTiering
{
    /// <summary>
    /// When onlyDefault is true, only the default currencies are returned. Delete is soft, so the
    /// code stays recorded.
    /// </summary>
    public interface ICurrencyRepository
    {
        /// <summary>
        /// Gets a list of posible currencies
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> GetCurrencies(bool onlyDefault = false);

        /// <summary>
        /// Adds a new storage tier currency
        /// </summary>
        /// <param name="currency"></param>
        void AddCurrency(Currency currency);

        /// <summary>
        /// Soft deletes a currency to make it unavailable
        /// </summary>
        /// <param name="code"></param>
        void Delete(string code);
    }
}
