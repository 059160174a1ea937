using System;
using CydeTec.ConnectorsFramework;

namespace CydeTec.Model.Data
{
    /// <seealso cref="System.IDisposable" />
    public interface ILookupByStringIntCache : IDisposable
    {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <param name="stringVal">The string value.</param>
        /// <param name="intVal">The integer value.</param>
        /// <returns></returns>
        int GetId(string stringVal, int intVal);
    }
}
