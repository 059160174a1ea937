/*
 * Identifies where mapped data comes from by a name and a source type, with an optional original
 * id that defaults to 0. Names compare without regard to case.
 */
namespace CydeTec.Model.MetaData
{
    using System;

    public class MappingSource
    {
		internal const string DefaultDataType = "Text";

        internal MappingSource(string name, MappingSourceType type, int id = 0)
        {
            OriginalId = id;
            Name = name;
            Type = type;
        }

        public int OriginalId { get; set; }

        public string Name { get; internal set; }

        public MappingSourceType Type { get; internal set; }

        public string DataType { get; set; }

        public override bool Equals(object obj)
        {
            if (!(obj is MappingSource)) return false;

            return Equals(obj as MappingSource);
        }

        public override int GetHashCode()
        {
            // "Title" and "TITLE" of the same type hash alike, consistent with Equals.
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name) ^ Type.GetHashCode();
        }

        /// <summary>
        /// GetHashCode agrees with this: the name hashed without regard to case, with the type.
        /// </summary>
        private bool Equals(MappingSource obj)
        {
            return Name.Equals(obj.Name, StringComparison.InvariantCultureIgnoreCase) && Type == obj.Type;
        }
    }
}
