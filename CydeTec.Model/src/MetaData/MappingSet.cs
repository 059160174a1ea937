/*
 * Holds mappings keyed by destination field name, with at most one mapping per destination.
 * AddMapping throws on a second mapping for the same destination, while MergeMapping silently
 * keeps the existing one. IgnoreMapping hides a destination from Mappings and from the source and
 * destination queries built on it, but GetMapping still returns the hidden entry. TotalMappings
 * reports the live count once any mapping is loaded, and the stored number otherwise.
 */
namespace CydeTec.Model.MetaData
{
    using System.Collections.Generic;
    using System.Linq;
    using Core;
    using ConnectorsFramework;

    public class MappingSet
    {
        private readonly IDictionary<string, Mapping> _mappings;
		private readonly ICollection<string> _ignoredMappings;
		private int _totalMappings;

        public MappingSet()
        {
            _mappings = new Dictionary<string, Mapping>();
			_ignoredMappings = new List<string>();
        }

        public int? Id { get; set; }

        public string Name { get; set; }

		/// <summary>
		/// For example, if 10 is stored and no mappings are loaded, the result is 10; after three
		/// AddMapping calls it is 3.
		/// </summary>
		public int TotalMappings
		{
			get
			{
				if (_mappings.Count > 0)
				{
					return _mappings.Count;
				}
				return _totalMappings;
			}
			set
			{
				_totalMappings = value;
			}
		}

		public IEnumerable<Mapping> Mappings
        {
			get
			{
				// If we are ignoring any mappings then filter the list to exclude any where the destination is in the ignored collection
				if (_ignoredMappings.Any())
				{
					// The filter runs when the result is enumerated, so destinations ignored after
					// this call are still excluded.
					return _mappings.Values.Where(m => !_ignoredMappings.Contains(m.Destination.Name));
				}
				// Otherwise, just return the list
				return _mappings.Values;
			}
        }

        public void AddMapping(Mapping mapping)
        {
            if (_mappings.ContainsKey(mapping.Destination.Name))
            {
                throw new ANUserException("Mapping Set contains duplicate destination mapping.");
            }
            _mappings.Add(mapping.Destination.Name, mapping);
        }

		public void MergeMapping(Mapping mapping)
		{
			// If there already is a mapping to this destination then ignore. Everything in the import is defined in the mapping source instead.
			if (_mappings.ContainsKey(mapping.Destination.Name))
			{
				return;
			}

			_mappings.Add(mapping.Destination.Name, mapping);
		}

        public Mapping GetMapping(string destination)
        {
            if (!_mappings.ContainsKey(destination))
            {
                return null;
            }
            return _mappings[destination];
        }

		public void IgnoreMapping(string destination)
		{
			_ignoredMappings.Add(destination);
		}

		/// <summary>
		/// Distinct relies on MappingSource equality, so sources named "Title" and "title" with the
		/// same type come out once.
		/// </summary>
		public IEnumerable<MappingSource> GetSourceFields(MappingSourceType type)
        {
            return Mappings.Select(m => m.Source).Where(s => s.Type == type).Distinct();
        }

        public IEnumerable<IMetadataField> GetDestinationFields()
        {
            return Mappings.Select(m => m.Destination);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is MappingSet)) return false;

            return Equals(obj as MappingSet);
        }

        /// <summary>
        /// Two sets are equal only when both have an Id and the ids match; sets without an Id never
        /// compare equal.
        /// </summary>
        private bool Equals(MappingSet obj)
        {
            if (Id != null && obj.Id != null)
            {
                return Id.Equals(obj.Id);
            }
            return false;
        }
    }
}
