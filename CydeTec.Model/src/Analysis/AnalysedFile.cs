namespace CydeTec.Model.Analysis
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using MetaData;
    using Core;
    using Core.Utilities;
    using Reporting;
    using Topology;
    using MetadataValue = CydeTec.Model.MetaData.MetadataValue;
    /// <summary>
    /// Metadata values are held one per field name; repeated values for a field are joined into one
    /// entry.
    /// </summary>
    public class AnalysedFile : File
    {
        private ICollection<Theme> _themes;
        private ICollection<SummarySentence> _sentences;
        private Dictionary<string, MetadataValue> _metadataValues;

        /// <summary>
        /// Initialise a new instance of the AnalysedFile class
        /// </summary>
        internal AnalysedFile()
            : base()
        {
            _themes = new List<Theme>();
            _sentences = new List<SummarySentence>();
            _metadataValues = new Dictionary<string, MetadataValue>();
        }

        /// <summary>
        /// Get/set the analysis status of the file.
        /// This is either ready for analysis or not
        /// </summary>
        public AnalysisStatus AnalysisStatus { get; set; }

        /// <summary>
        /// File hash, which is not set if hashing not required
        /// </summary>
        public HashValue Hash { get; set; }

        /// <summary>
        /// File contents hash, which is not set if hashing not required
        /// </summary>
        public HashValue ContentHash { get; set; }

        /// <summary>
        /// File format, which is always set as part of file type detection
        /// </summary>
        public string FileFormat { get; set; }
        
        public DuplicationStatus DuplicationStatus { get; set; }
        
        public int DuplicateId { get; set; }

        /// <summary>
        /// Add a Theme extracted from analysing the file
        /// </summary>
        /// <param name="theme">Analysed Theme</param>
        public void AddTheme(Theme theme)
        {
            Guard.ArgumentNull(theme, "theme");

            this._themes.Add(theme);
        }

        /// <summary>
        /// Get the collection of analysed themes
        /// </summary>
        public IEnumerable<Theme> Themes
        {
            get { return _themes; }
            // A value that is not an ICollection becomes null, and a later AddTheme then throws.
            internal set { _themes = value as ICollection<Theme>; }
        }

        /// <summary>
        /// Add a summary sentence using the file
        /// </summary>
        /// <param name="sentence">Summary Sentence</param>
        public void AddSentence(SummarySentence sentence)
        {
            Guard.ArgumentNull(sentence, "sentence");

            this._sentences.Add(sentence);
        }

        /// <summary>
        /// Get the currently added set of analysed summary sentences
        /// </summary>
        public IEnumerable<SummarySentence> Sentences
        {
            get { return _sentences; }
            // As with Themes, a value that is not an ICollection becomes null.
            internal set { _sentences = value as ICollection<SummarySentence>; }
        }

        /// <summary>
        /// Add a configured metadata field value
        /// </summary>
        public void AddFieldValue(MetadataValue metadataValue)
        {
            Guard.ArgumentNull(metadataValue, "metadataValue");

            // Keyed by Field.Name, so two fields with the same name but different ids merge into
            // one entry.
            if(_metadataValues.ContainsKey(metadataValue.Field.Name))
            {
                // Appends to the stored object, which is the first instance the caller added, so
                // that instance changes.
                _metadataValues[metadataValue.Field.Name].AppendValue(metadataValue.FieldValue, "||");
            }
            else
            {
                _metadataValues.Add(metadataValue.Field.Name, metadataValue);
            }
        }

        /// <summary>
        /// Returns a collection of Metadata Values aggregated by Field
        /// </summary>
        public IEnumerable<MetadataValue> MetadataValues
        {
            get { return _metadataValues.Values; }
            internal set
            {
                // The previous values are always discarded; input that is not an ICollection
                // leaves the set empty.
                _metadataValues = new Dictionary<string, MetadataValue>();
                if(value is ICollection<MetadataValue> source)
                {
                    foreach(var metadataValue in source)
                    {
                        AddFieldValue(metadataValue);
                    }
                }
            }
        }

        public string EncodedFilenameWithExtension { get; set; }

        /// <summary>
        /// Get a field value for the specified Field
        /// </summary>
        public MetadataValue GetFieldValue(int fdid)
        {
            Guard.ArgumentNotGreaterThanZero(fdid, "fdid");

            // Searches by field id rather than by the name key; returns null when absent.
            return _metadataValues.Values.FirstOrDefault(x => x.Field.Id.Equals(fdid));
        }

        /// <summary>
        /// Get the basic property value for the property
        /// </summary>
        public string this[string propertyKey]
        {
            get
            {
                // Spaces are removed before parsing, so "File Format" matches FileFormat; on a
                // failed parse the key falls back to the enum default and, unless that is listed,
                // throws.
                Enum.TryParse(NormaliseKey(propertyKey), out BasicMetadataProperties key);
                switch (key)
                {
                    case BasicMetadataProperties.CreatedDate:
                        return FormatDate(CreatedDate);
                    case BasicMetadataProperties.FileFormat:
                        return FileFormat;
                    case BasicMetadataProperties.FileOwner:
                        return Owner;
                    case BasicMetadataProperties.LastAccessedDate:
                        return FormatDate(LastAccessedDate);
                    case BasicMetadataProperties.LastModifiedDate:
                        return FormatDate(LastModifiedDate);
                    case BasicMetadataProperties.SummarySentences:
                        // Sentences are joined with " ... " and themes with ", " for display.
                        return string.Join(" ... ", Sentences.Select(s => s.SentenceText));
                    case BasicMetadataProperties.Themes:
                        return string.Join(", ", Themes.Select(t => t.Text));
                    default:
                        throw new ArgumentException(string.Format("Property {0} is not recognised", propertyKey), "propertyKey");
                }
            }
        }

        private string NormaliseKey(string propertyKey)
        {
            // Throws when propertyKey is null.
            return propertyKey.Replace(" ", "");
        }

        private string FormatDate(DateTime value)
        {
            // Example: a file made at 9:05:03 AM on 3 March 2021 gives "2021/03/03 09:05:03"; "/"
            // is the culture's date separator.
            return value.ToString("yyyy/MM/dd HH:mm:ss");
        }

        public void SetFieldScores(int fdid, int distinctMatchCount, int totalMatchCount)
        {
            // Scores may only be set on a field value added before; a missing field throws.
            MetadataValue fieldValue = _metadataValues.Values.FirstOrDefault(x => x.Field.Id.Equals(fdid));

            if(fieldValue == null)
            {
                throw new ApplicationException(string.Format("Attempt to set field scores for missing field [rid = {0}, field = {1}]", Id, fdid));
            }

            fieldValue.DistinctMatchCount = distinctMatchCount;
            fieldValue.TotalMatchCount = totalMatchCount;
        }
    }
}
