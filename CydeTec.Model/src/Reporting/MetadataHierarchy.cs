using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Reporting
{
    /// <summary>
    /// A class that represents the object from the database
    /// </summary>
    public class MetadataHierarchy
    {
        /// <summary>
        /// Gets or sets the FD ID.
        /// </summary>
        public int FdId { get; set; }

        /// <summary>
        /// Gets or sets the MS ID.
        /// </summary>
        public int MsId { get; set; }

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the name of the value.
        /// </summary>
        public string ValueName { get; set; }
    }

    /// <summary>
    /// Represents a field, which is a field and its possible values
    /// </summary>
    public class MetadataField
    {
        /// <summary>
        /// Starts empty so Values.Add works without setup; the setter may replace it, including
        /// with null.
        /// </summary>
        private IList<MetadataValue> _values = new List<MetadataValue>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataField"/> class.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        public MetadataField(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        public IList<MetadataValue> Values
        {
            get
            {
                return _values;
            }
            set
            {
                _values = value;
            }
        }
    }

    /// <summary>
    /// Represents a pair of id/value used for metadata fields and values
    /// </summary>
    public class MetadataValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataValue"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        public MetadataValue(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Class that helps creation of the metadata fields
    /// </summary>
    public class MetadataHierarchyMapper
    {
        /// <summary>
        /// Maps a bunch of hierachies into fields and values
        /// </summary>
        /// <param name="metadataHierarchies">
        /// The metadata Hierarchies.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable{T}"/>.
        /// </returns>
        public static IEnumerable<MetadataField> Map(IEnumerable<MetadataHierarchy> metadataHierarchies)
        {
            // Flat database rows share a field id; this groups them so each field appears once
            // with all its values.
            var fields = new Dictionary<int, MetadataField>();
            foreach (var hierarchy in metadataHierarchies)
            {
                var value = new MetadataValue(hierarchy.MsId, hierarchy.ValueName);
                // The first row for a field id fixes its FieldName; later rows with other names
                // for the same id are not checked.
                if (!fields.ContainsKey(hierarchy.FdId))
                {
                    var field = new MetadataField(hierarchy.FdId, hierarchy.FieldName);
                    field.Values.Add(value);
                    fields.Add(hierarchy.FdId, field);
                }
                else
                {
                    // Duplicate value rows are kept, so a repeated MsId appears twice under the
                    // field.
                    fields[hierarchy.FdId].Values.Add(value);
                }
            }

            foreach (var metadataField in fields.Values)
            {
                // Values are sorted by name within each field, while fields keep dictionary order.
                var orderedValues = from val in metadataField.Values
                                    orderby val.Name
                                    select val;
                metadataField.Values = orderedValues.ToList();
            }


            // An empty input gives an empty sequence.
            return fields.Values;
        }
    }
}
