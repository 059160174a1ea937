/*
 * Enumerations for notifications: message severity stored as a byte, record status, and
 * notification type.
 */
namespace CydeTec.Model.Notifications
{ 
    // corresponds to htmlMessageType
    public enum NotificationMessageType : byte
    {
        Alert = 1,
        Information = 2,
        Success = 3,
        Warning = 4,
        Error = 5
    }

    /// <summary>
    /// Byte-backed, with the zero value meaning the status was never set.
    /// </summary>
    public enum NotificationStatus : byte
    {
        Unitialized,
        Active,
        Deleted
    }
    
    /// <summary>
    /// Values are numbered in blocks by area: work packages from 1, saved views from 9, index
    /// events from 17, actions from 33, metadata import from 49, and reporting databases from 60
    /// and 70. Most areas pair a Completed value with a Failed one.
    /// </summary>
    public enum NotificationType
    {
        Unitialized = 0,
        WorkPackageCreated = 1,
        WorkPackageStatusChanged = 2,
        WorkPackageRefreshed = 3,
        SavedViewReviewersChanged = 9,
        SavedViewRefreshed = 10,
        IndexProcessingCompleted = 17,
        IndexProcessingFailed = 18,
        IndexReclassificationCompleted = 19,
        IndexReclassificationFailed = 20,
        IndexImportCompleted = 21,
        IndexImportFailed = 22,
        IndexExportCompleted = 23,
        IndexExportFailed = 24,
        ActionCompleted = 33,
        ActionFailed = 34,
        MetadataImportCompleted = 49,
        MetadataImportFailed = 50,
        ProcessReportingDatabaseCompleted = 60,
        ProcessReportingDatabaseFailed = 61,
        ManagementReportingDatabaseCompleted = 70,
        ManagementReportingDatabaseFailed = 75
    }
}
