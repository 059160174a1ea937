using System;

namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// A resource (server, folder, archive or file) returned by a connector.
    /// </summary>
    public interface IResource
    {
        Uri ResourceUrl { get; }

        bool IsFolder { get; }

        bool IsArchive { get; }

        IResourceType Type { get; }
    }
}
