/*
 * Holds a full name and a local name, both set once by the constructor and exposed only through
 * read-only properties.
 */
namespace CydeTec.Core.StringUtils
{
	public struct FullAndLocalNames
	{
		private readonly string fullName;
		private readonly string localName;

		public FullAndLocalNames(string full, string local)
		{
			fullName = full;
			localName = local;
		}

		public string FullName
		{
			get
			{
				return fullName;
			}
		}

		public string LocalName
		{
			get
			{
				return localName;
			}
		}
	}
}
