namespace OblaLio.Api.V4
{
    public static class DraftingFont
    {
        /// <summary>
        /// Public static readonly fields rather than constants, so callers read the font names at
        /// run time.
        /// </summary>
        public readonly static string Asme = "OblaLio ASME CB";
        public readonly static string Iso = "OblaLio ISO CB";
    }
}
