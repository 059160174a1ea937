/*
 * Loads per-file-type analysis capabilities from an ISupportedAnalysisProvider once, in the
 * constructor, into a dictionary keyed by FileId. Each query method then answers from that table.
 * Every query except IsZipFile throws ANException, with the id in its message, when the id is not
 * in the table.
 */
using CydeTec.Core;
using CydeTec.Model.Providers.SupportedAnalysis;
using System.Collections.Generic;

namespace CydeTec.Model.Analysis
{
    public class SupportedAnalysisLookup
    {
        /// <summary>
        /// Filled only in the constructor; no method shown here changes it afterwards.
        /// </summary>
        private readonly Dictionary<int, SupportedAnalysisTypes> _supportedAnalysisLookupTable = new Dictionary<int, SupportedAnalysisTypes>();

        public SupportedAnalysisLookup(ISupportedAnalysisProvider supportedAnalysisProvider)
        {
            foreach (var lookupRecord in supportedAnalysisProvider.LoadSupportedAnalysisTypes())
            {
                // Uses indexer assignment, so a later record with the same FileId replaces an
                // earlier one instead of throwing.
                _supportedAnalysisLookupTable[lookupRecord.FileId] = lookupRecord;
            }
        }

        public bool IsZipFile(int fileTypeId)
        {
            // Compares against a fixed id without reading the table, so it never throws for an
            // unknown id.
            return fileTypeId == 1802;
        }

        public bool IsPasswordProtected(int fileTypeId)
        {
            // An id missing from the table throws rather than returning false.
            if (_supportedAnalysisLookupTable.ContainsKey(fileTypeId))
            {
                return _supportedAnalysisLookupTable[fileTypeId].PasswordProtected;
            }
            else
            {
                throw new ANException(LookupFailureMessage(fileTypeId));
            }
        }

        public bool IsOfficeOpenXmlFormat(int fileTypeId)
        {
            if (_supportedAnalysisLookupTable.ContainsKey(fileTypeId))
            {
                return _supportedAnalysisLookupTable[fileTypeId].OfficeOpenXmlFormat;
            }
            else
            {
                throw new ANException(LookupFailureMessage(fileTypeId));
            }
        }

        public SupportedLinkAnalysisType AttemptLinkExtraction(int fileTypeId)
        {
            // Returns the stored link analysis type for the id; a missing id throws ANException.
            if (_supportedAnalysisLookupTable.ContainsKey(fileTypeId))
            {
                return _supportedAnalysisLookupTable[fileTypeId].LinkAnalysisType;
            }
            else
            {
                throw new ANException(LookupFailureMessage(fileTypeId));
            }
        }

        public SupportedThematicAnalysisType AttemptThematicAnalysis(int fileTypeId)
        {
            // Returns the stored thematic analysis type for the id; a missing id throws
            // ANException.
            if (_supportedAnalysisLookupTable.ContainsKey(fileTypeId))
            {
                return _supportedAnalysisLookupTable[fileTypeId].ThematicAnalysisType;
            }
            else
            {
                throw new ANException(LookupFailureMessage(fileTypeId));
            }
        }

        private static string LookupFailureMessage(int fileTypeId)
        {
            // For example, id 42 gives "File id not found in supported analysis lookup table :
            // 42".
            return string.Format("File id not found in supported analysis lookup table : {0}", fileTypeId);
        }
    }
}
