namespace CydeTec.Model.Indexing
{
	/// <summary>
	/// Encapulates the value and associated operator (type)
	/// </summary>
	public class ConditionalAnalysisFilter
	{
		/// <summary>
		/// Gets or sets the field id.
		/// </summary>
		/// <value>The field id.</value>
		public int FieldId { get; set; }

		/// <summary>
		/// Gets or sets the conditional operator.
		/// </summary>
		/// <value>The operator.</value>
		public ConditionalAnalysisFilterType Type { get; set; }

		/// <summary>
		/// Gets or sets if this particular rule is field based analysis.
		/// </summary>
		/// <value><c>true</c> if this rule is field based analysis.</value>
		public bool IsAnalysisField { get; set; }
	}
}
