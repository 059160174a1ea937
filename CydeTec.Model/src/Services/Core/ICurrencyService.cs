using System.Collections.Generic;
using System.Threading.Tasks;
using CydeTec.Model.StorageTiering;

namespace CydeTec.Model.Services.Core
{
    /// <summary>
    /// Contract for holding a service to deal with currency.
    /// </summary>
    public interface ICurrencyService
    {
        /// <summary>
        /// Get a dictionary mapping all available currency codes to the countries using it.
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> GetDefaultCodes();
        
        /// <summary>
        /// Asynchronous and non-default variants of the code lookups. The dictionaries map a
        /// currency code to its countries.
        /// </summary>
        Dictionary<string, string> GetCodes();
        Task<Dictionary<string, string>> GetCodesAsync();
        Task<Dictionary<string, string>> GetDefaultCodesAsync();

        /// <summary>
        /// Get the current currency code.
        /// </summary>
        /// <returns></returns>
        string GetCode();
        /// <summary>
        /// Asynchronous form of GetCode.
        /// </summary>
        Task<string> GetCodeAsync();

        /// <summary>
        /// Save the currency code.
        /// </summary>
        void SaveCode(string currency);
        /// <summary>
        /// Asynchronous form of SaveCode.
        /// </summary>
        Task SaveCodeAsync(string currency);

        /// <summary>
        /// Adds a currency, or deletes one by its code.
        /// </summary>
        void AddCurrency(Currency currency);
        void Delete(string code);
    }
}
