/*
 * Writes discovered shares to Discovery.csv in the current working directory. Every call opens the
 * file in append mode, so only the order Reset, Prepare, then WriteShareDiscovery gives a single
 * header followed by rows.
 */
using CydeTec.NetworkDiscovery.Model;
using CsvHelper;
using System.Collections.Generic;
using System.IO;

namespace CydeTec.NetworkDiscovery.Csv
{
    public class ResultCsvWriter : IResultWriter
    {
        public const string OutputFileName = "Discovery.csv";

        public void Reset()
        {
            if (File.Exists(OutputFileName))
            {
                File.Delete(OutputFileName);
            }
        }

        public void Prepare()
        {
            // Because of append mode, calling Prepare twice without Reset writes the header twice.
            using (var writer = new StreamWriter(OutputFileName, true))
            {
                using (CsvWriter csv = new CsvWriter(writer))
                {
                    csv.WriteHeader<Share>();
                }
            }
        }

        public void WriteShareDiscovery(IEnumerable<Share> shares)
        {
            using (var writer = new StreamWriter(OutputFileName, true))
            {
                using (CsvWriter csv = new CsvWriter(writer))
                {
                    // Ends the header row, which Prepare leaves without a line break. With an
                    // empty shares list, only this line break is written.
                    csv.NextRecord();

                    foreach (var share in shares)
                    {
                        csv.WriteRecord(share);
                        csv.NextRecord();
                    }
                }
            }
        }
    }
}
