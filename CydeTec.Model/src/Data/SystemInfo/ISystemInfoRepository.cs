/*
 * Reads system information: a manifest, and statistics either as one string or as batches of
 * strings.
 */
using CydeTec.Model.SystemInfo;
using System.Collections.Generic;

namespace CydeTec.Model.Data.SystemInfo
{
    public interface ISystemInfoRepository
    {
        Manifest GetSystemManifest();
        IEnumerable<string> GetBatchedStatistics();
        string GetStatistics();
    }
}
