/*
 * Describes an analysis type identified by Id, with its SystemSetting options held in a dictionary
 * keyed by each setting's Key. Equality and hashing use Id alone. The nested AnalysisComparer
 * sorts types by a fixed sequence table and throws for any id outside it.
 */
using CydeTec.Model.Configuration;
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Analysis
{
    public class AnalysisType 
    {
        /// <summary>
        /// These ids are also the keys of AnalysisComparer's sequence table.
        /// </summary>
        public const int Duplicate = 1;
        public const int FileFormat = 2;
        public const int Thematic = 4;
        public const int Metadata = 5;

        /// <summary>
        /// Options are keyed by SystemSetting.Key; the Options setter and the indexer read and
        /// write this dictionary.
        /// </summary>
        private readonly IDictionary<string, SystemSetting> _options;

        public AnalysisType()
        {
            _options = new Dictionary<string, SystemSetting>();
        }

        public short Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public IEnumerable<SystemSetting> Options
        {
            // Returns a new list on each call, so adding to or removing from the result does not
            // change the stored options.
            get { return new List<SystemSetting>(_options.Values); }
            set
            {
                // Replaces all existing options; a null value leaves none. Two settings with the
                // same Key make Dictionary.Add throw, which leaves the options partly filled.
                _options.Clear();
                if (value != null)
                {
                    foreach (var setting in value)
                    {
                        _options.Add(setting.Key, setting);
                    }
                }
            }
        }

        public SystemSetting this[string key]
        {
            get
            {
                // A missing key returns null instead of throwing; a null key makes ContainsKey
                // throw.
                if (_options.ContainsKey(key))
                {
                    return _options[key];
                }
                return null;
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as AnalysisType;

            // Two instances with the same Id are equal even when Name, Description or Options
            // differ.
            return other != null && Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format("Id: {0}; Name: {1}; Description: {2}", Id, Name, Description);
        }

        #region Comparer
        public class AnalysisComparer : IComparer<AnalysisType>
        {
            /// <summary>
            /// Each sequence value equals its id, so the order is ascending id: Duplicate (1),
            /// FileFormat (2), Thematic (4), Metadata (5).
            /// </summary>
            readonly Dictionary<int, int> _requiredAnalysisOrder = new Dictionary<int, int>()
            {
                {Duplicate,1},
                {FileFormat,2},
                {Thematic, 4},
                {Metadata, 5}
            };

            private int GetAnalysisSequenceOrder(AnalysisType analysisType)
            {
                // Any id outside the table throws, with the type's Name in the message.
                if (!_requiredAnalysisOrder.ContainsKey(analysisType.Id))
                    throw new Exception(String.Format("Unknown analysis type '{0}'", analysisType.Name));

                return _requiredAnalysisOrder[analysisType.Id];
            }

            public int Compare(AnalysisType analysis1, AnalysisType analysis2)
            {
                // For example, comparing Thematic with Duplicate gives 4.CompareTo(1), a positive
                // value, so Thematic sorts after Duplicate.
                return GetAnalysisSequenceOrder(analysis1).CompareTo(GetAnalysisSequenceOrder(analysis2));
            }
        }
        #endregion
    }
}
