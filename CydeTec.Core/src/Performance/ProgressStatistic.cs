namespace CydeTec.Core.Performance
{
    /// <summary>
    /// A progress figure with its unit.
    /// </summary>
    public class ProgressStatistic
    {
        public double Value { get; set; }

        public ProgressUnit Unit { get; set; }

        /// <summary>
        /// An empty statistic: no items processed yet.
        /// </summary>
        public static ProgressStatistic NewStatistic()
        {
            return new ProgressStatistic { Value = 0, Unit = ProgressUnit.Value };
        }
    }
}
