/*
 * Returns a Guid used as the identifier of the system.
 */
using System;

namespace CydeTec.Model.Providers.SystemInfo
{
    public interface ISystemIdProvider
    {
        Guid GetIdentifier();
    }
}
