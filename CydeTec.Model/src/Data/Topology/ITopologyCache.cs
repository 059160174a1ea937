/*
 * Maps topology strings (protocol, server, domain, path and file extension) to integer ids.
 * Extensions can also be looked up or inserted as a batch, which returns FileExtension objects.
 */
using CydeTec.Model.Topology;
using System.Collections.Generic;

namespace CydeTec.Model.Data.Topology
{
    public interface ITopologyCache
    {
        int LookUpProtocolId(string protocol);
        int LookUpServerId(string server);
        int LookUpDomainId(string domain);
        int LookUpPathId(string path);
        int LookUpPathIdWithoutAppendingSlash(string path);
        int LookUpExtensionId(string extension, bool isContainer);
        IEnumerable<FileExtension> LookUpOrInsertExtensions(ICollection<string> extensions);
    }
}
