namespace OblaLio.Api.V19.Scripting.PowerSelection
{
    /// <summary>
    /// Criteria for power selection searches.
    /// </summary>
    public static class SearchCriteria
    {
        /// <summary>
        /// How the size of a found object compares with the size searched for.
        /// </summary>
        public enum SizeComparison
        {
            /// <summary>
            /// The same size.
            /// </summary>
            Equal,

            /// <summary>
            /// A smaller size.
            /// </summary>
            Smaller,

            /// <summary>
            /// A larger size.
            /// </summary>
            Larger
        }
    }
}
