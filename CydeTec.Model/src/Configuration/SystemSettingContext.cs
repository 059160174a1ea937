/*
 * Identifies where a setting applies by its type, parent id and context id. Two contexts are equal
 * only when all three match. Because the hash multiplies the three hashes, any component that
 * hashes to zero makes the whole hash zero.
 */
namespace CydeTec.Model.Configuration
{
	public class SystemSettingContext
	{
		internal SystemSettingContext()
		{
		}

		public SystemSettingType SettingType { get; set; }

		public int ParentId { get; set; }

		public int ContextId { get; set; }

		public override bool Equals(object obj)
		{
			if (obj is SystemSettingContext)
			{
				var ctx = obj as SystemSettingContext;

				return ((SettingType == ctx.SettingType) && (ParentId == ctx.ParentId) && (ContextId == ctx.ContextId));
			}
			return false;
		}

		public override int GetHashCode()
		{
			return (SettingType.GetHashCode() * ParentId.GetHashCode() * ContextId.GetHashCode());
		}
	}
}
