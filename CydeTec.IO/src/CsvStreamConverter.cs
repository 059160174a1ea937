/*
 * Lazily reads a CSV stream, turning each record into a T with CsvHelper. Being an iterator, it
 * runs the null guard only when enumeration starts, and it disposes the stream when enumeration
 * ends or is abandoned.
 */
using System.Collections.Generic;
using System.IO;
using CydeTec.Core;
using CsvHelper;

namespace CydeTec.IO
{
    public class CsvStreamConverter : ICsvStreamConverter
    {
        public IEnumerable<T> GetRows<T>(Stream stream)
        {
            Guard.NotNull(() => stream, stream);

            using (stream)
            using (var streamReader = new StreamReader(stream))
            {
                var reader = new CsvReader(streamReader);
                while (reader.Read())
                {
                    yield return reader.GetRecord<T>();
                }
            }
            
        }
    }
}
