/*
 * Creates string-keyed caches and string-and-int caches of a given type and size. The factory
 * itself is disposable.
 */
using System;
using CydeTec.ConnectorsFramework;

namespace CydeTec.Model.Data
{
    public interface ILookupCacheFactory : IDisposable
    {
        ILookupCache CreateLookupCache(LookupCacheType cacheType, int size);
        ILookupByStringIntCache CreateLookupByStringAndIntCache(StringAndIntLookupCacheType cacheType, int size);
    }
}
