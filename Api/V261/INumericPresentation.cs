namespace OblaLio.Api.V261
{
    /// <summary>
    /// Shows numbers as text and reads them back.
    /// </summary>
    public interface INumericPresentation
    {
        /// <summary>
        /// Formats a value in system units as text.
        /// </summary>
        string Format(double systemValue);

        /// <summary>
        /// Reads a value in system units from text.
        /// </summary>
        bool TryParse(string text, out double systemValue);
    }
}
