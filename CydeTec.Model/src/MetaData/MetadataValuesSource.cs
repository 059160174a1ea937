/*
 * Describes where metadata values come from: a file path and whether statistics calculation is
 * suppressed.
 */
using Newtonsoft.Json;

namespace CydeTec.Model.MetaData
{
    public class MetadataValuesSource
    {
        public MetadataValuesSource()
        {

        }
         
        public MetadataValuesSource(string filePath,
                                    bool suppressStatistics)
        {
            FilePath = filePath;
            SuppressCalculateStatistics = suppressStatistics;
        }

        /// <summary>
        /// Accepts either JSON or a bare path. JSON such as
        /// {"FilePath":"a.csv","SuppressCalculateStatistics":true} copies both fields. Text that
        /// fails JSON reading becomes the path, with suppression left false.
        /// </summary>
        public MetadataValuesSource(string sourceString)
        {
            try
            {
                var obj = JsonConvert.DeserializeObject<MetadataValuesSource>(sourceString);
                FilePath = obj.FilePath;
                SuppressCalculateStatistics = obj.SuppressCalculateStatistics;
            }
            catch (JsonReaderException)
            {
                FilePath = sourceString;
            }

        }

        public string FilePath { get; set; }
        
        public bool SuppressCalculateStatistics { get; set; }

    }
}
