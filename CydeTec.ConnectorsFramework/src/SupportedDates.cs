using System;

namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// Which dates of a file are written.
    /// </summary>
    [Flags]
    public enum SupportedDates
    {
        None = 0,
        Created = 1,
        Modified = 2,
        Accessed = 4
    }
}
