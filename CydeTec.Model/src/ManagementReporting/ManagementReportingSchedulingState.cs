/*
 * Builds the scheduling settings for the management reporting database through two static
 * factories, since every property except the database can only be set inside the class. The first
 * factory takes a processing mode, checks that an automatic schedule has a day and an hour, and
 * fetches the credential by id through the credential service. The second takes an already-built
 * task and credential and derives the mode from a manual-only flag. Both wrap the instance name
 * and database name in a new ManagementReportingDatabase.
 */
using System;

using CydeTec.Core;
using CydeTec.Model.CredentialManagement;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Services.CredentialManagement;

namespace CydeTec.Model.ManagementReporting
{
    public class ManagementReportingSchedulingState
    {
        public ManagementReportingProcessingMode ProcessingMode { get; private set; }

        public ManagementReportingCredentialType CredentialType { get; private set; }

        public Credential Credential { get; private set; }

        public DayOfWeek DayOfWeek { get; private set; }

        /// <summary>
        /// Holds an hour. It is checked to be 0 to 23 only for automatic scheduling, so a manual
        /// state from the second factory may hold any int.
        /// </summary>
        public int TimeOfDay { get; private set; }

        public TaskData Task { get; private set; }

        /// <summary>
        /// This is the only property with a public setter, so the database can be replaced after
        /// the state has been created.
        /// </summary>
        public ManagementReportingDatabase ManagementReportingDatabase { get; set; }

        /// <summary>
        /// Automatic mode needs a day and an hour from 0 to 23. A credentialId of zero or less
        /// skips the lookup and leaves a credential with Id 0. Task is always left null here.
        /// </summary>
        public static ManagementReportingSchedulingState Create(ICredentialManagementService credentialService, ManagementReportingProcessingMode processingMode, DayOfWeek? dayOfWeek = DayOfWeek.Sunday, int? timeOfDay = null, string instanceName = null, string databaseName = null, ManagementReportingCredentialType credentialType = ManagementReportingCredentialType.NotInitialized, int credentialId = default)
        {
            // This rejects a processing mode whose numeric value is not greater than zero.
            Guard.ArgumentNotGreaterThanZero((int)processingMode, nameof(processingMode));

            // Only automatic mode checks day and time. Other modes accept nulls, and these are
            // filled in when the object is built below.
            if (processingMode == ManagementReportingProcessingMode.Automatically)
            {
                if (dayOfWeek == null)
                {
                    throw new ArgumentException("A valid Day of the Week must be provided when scheduling management reporting database", nameof(dayOfWeek));
                }

                if (timeOfDay == null)
                {
                    throw new ArgumentException("A valid Time of Day must be provided when scheduling management reporting database", nameof(timeOfDay));
                }

                // Both nulls were rejected above, so this range test sees a real value: 24 or -1
                // throws, while 0 and 23 pass.
                if (timeOfDay < 0 || timeOfDay > 23)
                {
                    throw new ArgumentException($"A Time of Day must be a valid hour of the day (0-23) - {timeOfDay}", nameof(timeOfDay));
                }
            }

            // Starting from a non-null credential means callers that pass no positive id still get
            // a Credential object to read an Id from.
            var credential = new Credential { Id = 0 };
            if (credentialId > 0)
            {
                // Vault errors are rewrapped with a message for the user. The inner exception of
                // the original is passed on, not the original itself.
                try
                {
                    // Only the three exception types below are rewrapped. Any other exception
                    // thrown by FetchCredential reaches the caller unchanged.
                    credential = credentialService.FetchCredential(credentialId);
                }
                catch (RemoteCredentialInaccessibleException ex)
                {
                    throw new ANException("Could not communicate with the remote CyberArk Vault, please check that it and the local CyberArk service are running.",
                                            ex.InnerException);
                }
                catch (RemoteCredentialUnlicensedException ex)
                {
                    throw new ANException("An attempt was made to use CyberArk credentials, but the Discovery Center instance is not licensed to use CyberArk.",
                                            ex.InnerException);
                }
                catch (RemoteCredentialUndefinedException ex)
                {
                    throw new ANException("The requested CyberArk credential is not recognised by the remote CyberArk vault.", 
                                            ex.InnerException);
                }
            }

            // A null day becomes Sunday and a null hour becomes 0. So a manual call that passes
            // null for both yields Sunday at hour 0.
            return new ManagementReportingSchedulingState
                   {
                       CredentialType = credentialType,
                       Credential = credential,
                       ProcessingMode = processingMode,
                       DayOfWeek = dayOfWeek ?? DayOfWeek.Sunday,
                       TimeOfDay = timeOfDay ?? 0,
                       ManagementReportingDatabase = new ManagementReportingDatabase {Instance = instanceName, Name = databaseName}
                   };
        }

        /// <summary>
        /// The hour is checked only when scheduling is automatic, so manual states can hold any
        /// value. The task is required.
        /// </summary>
        public static ManagementReportingSchedulingState Create(bool manualOnly, DayOfWeek dayOfWeek, int timeOfDay, TaskData task, string instanceName, string dbName, ManagementReportingCredentialType credentialType = ManagementReportingCredentialType.NotInitialized, Credential credential = null)
        {
            Guard.NotNull(() => task, task);

            // The day is a non-nullable DayOfWeek here, so only the hour needs checking when
            // scheduling is automatic.
            if (!manualOnly)
            {
                if (timeOfDay < 0 || timeOfDay > 23)
                {
                    throw new ArgumentException($"A Time of Day must be a valid hour of the day (0-23) - {timeOfDay}", nameof(timeOfDay));
                }
            }

            // Unlike the first factory, this one stores the credential as given, so Credential is
            // null when the argument is omitted. ProcessingMode can only come out as Manually or
            // Automatically.
            return new ManagementReportingSchedulingState
                   {
                       ProcessingMode = manualOnly ? ManagementReportingProcessingMode.Manually : ManagementReportingProcessingMode.Automatically,
                       DayOfWeek = dayOfWeek,
                       TimeOfDay = timeOfDay,
                       Task = task,
                       CredentialType = credentialType,
                       Credential = credential,
                       ManagementReportingDatabase = new ManagementReportingDatabase { Instance = instanceName, Name = dbName}
                   };
        }

    }
}
