using System.Runtime.Serialization;

namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Analysis theme with a weighting, serialised through its data members.
    /// </summary>
    [DataContract]
    public class Theme
    {
        public Theme(string text, float score)
        {
            Text = text;
            Score = score;
        }

        /// <summary>
        /// Gets and sets the content of the theme.
        /// </summary>
        [DataMember]
        public string Text { get; set; }

        /// <summary>
        /// Gets and sets the weighting of the theme.
        /// </summary>
        [DataMember]
        public float Score { get; set; }

        /// <summary>
        /// The doubled braces produce literal braces, so "tax" with 0.8 gives "{tax: 0.8}".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{{{0}: {1}}}", Text, Score);
        }
    }
}
