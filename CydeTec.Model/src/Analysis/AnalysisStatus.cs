/*
 * Lists the outcomes of analysing a document, from success or waiting through to failures. The
 * values are explicit and not contiguous, so any integer stored or compared for a status depends
 * on these exact numbers.
 */
namespace CydeTec.Model.Analysis
{
    public enum AnalysisStatus
    {
        /// <summary>
        /// Zero is the default for an unset status.
        /// </summary>
        NotInitialized = 0,

        SuccessfullyAnalyzed = 1,

        WaitingForAnalysis = 2,

        InternalServerError = 3,

        DocumentTemporarilyUnavailable = 4,

        AccessAttemptTimedOut = 5,

        OutOfMemory = 6,

        UnableToRetrieveFile = 7,

        TemporaryFileMissing = 8,

        PasswordProtected = 16,

        DiskSpace = 17,

        DocumentConversionFailed = 18,

        CorruptFile = 32,

        UnexpectedEndOfFile = 33,

        UnsupportedFormat = 34,

        NoContent = 35,

        UnknownLanguage = 48,

        TooBig = 64,

        TooSmall = 65,

        ExcludedFromAnalysis = 66,

        RegexAnalysisTimeOut = 67,

        PreviousErrorPreventsAnalysis = 96,

        FailedXPathMatch = 128,

        NoCategory = 129,

        UndefinedError = 255
    }
}
