/*
 * Contract for reading a CSV stream as a sequence of typed rows.
 */
using System.Collections.Generic;
using System.IO;

namespace CydeTec.IO
{
    public interface ICsvStreamConverter
    {
        IEnumerable<T> GetRows<T>(Stream stream);
    }
}
