using CydeTec.Model.Actions.ActionData;
using CydeTec.Model.Data.StorageTiering;
using CydeTec.Model.StorageTiering;

namespace CydeTec.Model.Data.Reporting
{
    /// <summary>
    /// Each member has an explicit value and the numbers are not contiguous, so a new member needs
    /// a value of its own; changing an existing one changes what stored integers mean.
    /// </summary>
    public enum ReportDataType
    {
        //no configured type, relies only on action data type
        Uninitialized = 0,
        FilesByCreatedDate = 1,
        FilesByModifiedDate = 2,
        FileExtensions = 3,
        Containers = 5,
        CalculatedFields = 6,
        DuplicationData = 8,
        FilesByLastAccessedDate = 9,
        FilesByOwner = 10,

        // Exact duplicates report data type
        ExactDuplicates = 11,

        // content duplicates report data type
        ContentDuplicates = 12,
    }
}
