/*
 * Converts a byte count held in a long to megabytes, gigabytes or terabytes as a double, using
 * binary units of 1024.
 */
namespace CydeTec.Core.Extensions
{
    public static class Int64Extensions
    {
		private const long OneKb = 1024;
		private const long OneMb = OneKb * OneKb;
		private const long OneGb = OneMb * OneKb;
		private const long OneTb = OneGb * OneKb;

		public static double ToMegabytes(this long value)
		{
			// Example: 1572864 / 1048576 gives 1.5.
			return ((double)value / OneMb);
		}

		public static double ToGigabytes(this long value)
		{
			return ((double)value / OneGb);
		}

		public static double ToTerabytes(this long value)
		{
			return ((double)value / OneTb);
		}
    }
}
