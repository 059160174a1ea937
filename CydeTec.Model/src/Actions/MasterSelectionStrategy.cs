/*
 * Holds a strategy type and, for the AreaOfInterest type only, the area built by AoiBuilder. The
 * constructor is internal, so outside the assembly instances come from the Create factories. The
 * DTO overload forwards to the typed overload.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.Dto;

namespace CydeTec.Model.Actions
{
	public class MasterSelectionStrategy
	{
		internal MasterSelectionStrategy()
		{
		}

		public MasterSelectionStrategyType Type { get; set; }

		public AreaOfInterest Location { get; set; }

		public override string ToString()
		{
			// Location is set only for AreaOfInterest; every other type shows its formatted enum
			// name instead.
			return this.Type == MasterSelectionStrategyType.AreaOfInterest
					? string.Format("Area of Interest: {0}", this.Location.Name)
					: StringFormatters.FormatCamelCase(this.Type);
		}

		public static MasterSelectionStrategy Create(MasterSelectionStrategyType type, int aoiId = 0, string aoiName = null)
		{
			AreaOfInterest loc = null;
			// The type's numeric value and, for an area of interest, aoiId must pass the
			// greater-than-zero guard. Without a name, AoiBuilder builds the area from the id
			// alone.
			Guard.ArgumentNotGreaterThanZero((int)type, "type");
			if (type == MasterSelectionStrategyType.AreaOfInterest)
			{
				Guard.ArgumentNotGreaterThanZero(aoiId, "aoiId");
				loc = string.IsNullOrEmpty(aoiName) ? AoiBuilder.Build(aoiId) : AoiBuilder.Build(aoiId, aoiName, null, false, false);
			}
			return new MasterSelectionStrategy { Type = type, Location = loc };
		}

		public static MasterSelectionStrategy Create(MasterSelectionStrategyDto dto)
		{
			Guard.NotNull(() => dto, dto);

			var type = (MasterSelectionStrategyType)dto.Type;
			// When the DTO carries an area, its id and name are passed even for other types, and
			// the typed Create ignores them there.
			if (dto.AoiLocation != null)
			{
				return Create(type, dto.AoiLocation.Id, dto.AoiLocation.Name);
			}
			return Create(type);
		}
	}
}
