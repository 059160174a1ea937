namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Immutable capability record for one file type, keyed by FileId in SupportedAnalysisLookup.
    /// </summary>
    public class SupportedAnalysisTypes
    {
        /// <summary>
        /// File Type Identifier
        /// </summary>
        public int FileId { get; private set; }

        /// <summary>
        /// Link Analysis Type
        /// </summary>
        public SupportedLinkAnalysisType LinkAnalysisType { get; private set; }

        /// <summary>
        /// Thematic Analysis Type
        /// </summary>
        public SupportedThematicAnalysisType ThematicAnalysisType { get; private set; }

        /// <summary>
        /// Office Open XML Format
        /// </summary>
        public bool OfficeOpenXmlFormat { get; private set; }


        /// <summary>
        /// Password Protected
        /// </summary>
        public bool PasswordProtected { get; private set; }

        /// <summary>
        /// SupportedAnalysisTypes
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="linkAnalysisType"></param>
        /// <param name="thematicAnalysisType"></param>
        /// <param name="isOfficeOpenXmlFormat"></param>
        /// <param name="isPasswordProtected"></param>
        public SupportedAnalysisTypes(int fileId, SupportedLinkAnalysisType linkAnalysisType, SupportedThematicAnalysisType thematicAnalysisType, bool isOfficeOpenXmlFormat, bool isPasswordProtected)
        {
            FileId = fileId;
            LinkAnalysisType = linkAnalysisType;
            ThematicAnalysisType = thematicAnalysisType;
            OfficeOpenXmlFormat = isOfficeOpenXmlFormat;
            PasswordProtected = isPasswordProtected;
        }
    }
}
