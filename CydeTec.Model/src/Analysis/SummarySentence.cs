using System.Runtime.Serialization;

namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Represents a sentence within a document.
    /// </summary>
    [DataContract]
    public class SummarySentence
    {
        /// <summary>
        /// Create a new Summary Sentence
        /// </summary>
        /// <param name="text">The content of the sentence.</param>
        /// <param name="score">The sentence score.</param>
        public SummarySentence(string text, float score)
        {
            // The index properties stay at zero with this constructor.
            SentenceText = text;
            SentenceScore = score;
        }

        /// <summary>
        /// Create a new Summary Sentence with Paragraph and Sentence Index
        /// </summary>
        /// <param name="text">The content of the sentence.</param>
        /// <param name="score">The sentence score.</param>
        /// <param name="paragraphIndex">The paragraph index the sentence is associated with</param>
        /// <param name="sentenceIndex">The sentence index it is associated with</param>
        public SummarySentence(string text, float score, int paragraphIndex, short sentenceIndex)
        {
            SentenceText = text;
            SentenceScore = score;
            ParagraphIndex = paragraphIndex;
            SentenceIndex = sentenceIndex;
        }

        /// <summary>
        /// Gets and sets the paragraph index.
        /// </summary>
        [DataMember]
        public int ParagraphIndex { get; set; }

        /// <summary>
        /// Gets and sets the sentence index.
        /// </summary>
        [DataMember]
        public short SentenceIndex { get; set; }

        /// <summary>
        /// Gets and sets the weighting of this sentence.
        /// </summary>
        [DataMember]
        public float SentenceScore { get; set; }

        /// <summary>
        /// Gets and sets the content of the sentence.
        /// </summary>
        [DataMember]
        public string SentenceText { get; set; }

        /// <summary>
        /// Output runs the text straight into the paragraph tag. For example, "Hi", 0.5f, 2, 1
        /// gives "Hip:2, s: 1, score:0.5".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}p:{1}, s: {2}, score:{3}", SentenceText, ParagraphIndex, SentenceIndex, SentenceScore);
        }
    }
}
