namespace CydeTec.Model.Search
{
    /// <summary>
    /// Immutable sentence text. The parameterless constructor leaves it null.
    /// </summary>
    public class Sentence
    {
        /// <summary>
        /// Gets the text of the sentence
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Creates a new sentence.
        /// </summary>
        public Sentence()
        { }

        /// <summary>
        /// Creates a new sentence with text.
        /// </summary>
        /// <param name="text">The text of the sentence.</param>
        public Sentence(string text)
        {
            Text = text;
        }
    }
}
