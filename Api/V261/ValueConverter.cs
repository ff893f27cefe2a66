namespace OblaLio.Api.V261
{
    /// <summary>
    /// Converts between values and the text that shows them.
    /// </summary>
    public abstract class ValueConverter
    {
        /// <summary>
        /// Formats a value as text.
        /// </summary>
        /// <param name="value">The value in system units.</param>
        /// <returns>The text that shows the value.</returns>
        public abstract string Format(double value);

        /// <summary>
        /// Reads a value from text.
        /// </summary>
        /// <param name="text">The text to read.</param>
        /// <param name="value">The value in system units, if the text could be read.</param>
        /// <returns><b>true</b> if the text could be read; otherwise <b>false</b>.</returns>
        public abstract bool TryParse(string text, out double value);
    }
}
