using CydeTec.Core;
using CydeTec.Model.MetaData.Dto;

namespace CydeTec.Model.Reporting
{
    /// <summary>
    /// summary of a metadata field
    /// </summary>
    public class FieldDefinition
    {
        /// <summary>
        /// Internal so that instances outside the assembly come through the Create factories.
        /// </summary>
        internal FieldDefinition()
        {
        }

        /// <summary>
        /// Gets or sets field id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets field name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Creates the specified id.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The <see cref="FieldDefinition"/>.
        /// </returns>
        public static FieldDefinition Create(int id, string name)
        {
            // The id/name factory requires a positive id and a non-empty name.
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNullOrEmpty(name, "name");
            return new FieldDefinition { Id = id, Name = name };
        }

        /// <summary>
        /// Creates the specified DTO.
        /// </summary>
        /// <param name="dto">
        /// The DTO.
        /// </param>
        /// <returns>
        /// The <see cref="FieldDefinition"/>.
        /// </returns>
        public static FieldDefinition Create(FieldDefinitionDto dto)
        {
            // The DTO factory checks only that the DTO is present; its id and name are copied
            // without validation.
            Guard.NotNull(() => dto, dto);
            return new FieldDefinition
            {
                Id = dto.Id,
                Name = dto.Name
            };
        }
    }
}
