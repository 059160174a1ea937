namespace CydeTec.Model.Search
{
    /// <summary>
    /// Search-side theme, separate from the Analysis Theme. It uses a double score and a state, and
    /// is set only through constructors.
    /// </summary>
    public class Theme 
    {
        /// <summary>
        /// Gets the text of the theme.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Gets the score of the theme.
        /// </summary>
        public double Score { get; private set; }

        /// <summary>
        /// Gets the state of the theme.
        /// </summary>
        public string State { get; private set; }

        /// <summary>
        /// Creates a theme.
        /// </summary>
        public Theme()
        { }

        /// <summary>
        /// Creates a theme.
        /// </summary>
        /// <param name="text">The text of a theme.</param>
        public Theme(string text) : this(text, 0D, null)
        { }

        /// <summary>
        /// Creates a theme.
        /// </summary>
        /// <param name="text">The text of a theme.</param>
        /// <param name="score">The score of the theme.</param>
        /// <param name="state">The state of the theme.</param>
        public Theme(string text, double score, string state)
        {
            Text = text;
            Score = score;
            State = state;
        }
    }
}
