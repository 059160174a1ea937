/*
 * Turns a data reader into rows of strings: first the column names, then each record's values as
 * text. Because it is an iterator, records are read only as the caller enumerates.
 */
using System.Collections.Generic;
using System.Data;

namespace CydeTec.DiscoveryCenterDataAggregator.Queries
{
    class QueryMapper
    {
        public static IEnumerable<IEnumerable<string>> Map(IDataReader reader)
        {
            int fieldCount = reader.FieldCount;
            List<string> data = new List<string>(fieldCount);

            for (int i = 0; i < fieldCount; i++)
            {
                data.Add(reader.GetName(i));
            }

            yield return data;

            while (reader.Read())
            {
                // One list is cleared and refilled for every row, so each row must be used before
                // moving on.
                data.Clear();

                for (int i = 0; i < fieldCount; i++)
                {
                    data.Add(reader[i].ToString());
                }

                yield return data;
            }
        }
    }
}
