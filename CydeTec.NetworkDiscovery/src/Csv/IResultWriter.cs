/*
 * Contract for result output: Reset clears earlier output, Prepare starts it, and
 * WriteShareDiscovery appends each batch of shares.
 */
using CydeTec.NetworkDiscovery.Model;
using CsvHelper;
using System.Collections.Generic;

namespace CydeTec.NetworkDiscovery.Csv
{
    public interface IResultWriter
    {
        void Reset();

        void Prepare();

        void WriteShareDiscovery(IEnumerable<Share> shares);
    }
}
