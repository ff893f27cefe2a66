using System;

namespace OblaLio.Api.V10
{
    /// <summary>
    /// Options for the construction of a <see cref="CustomForm"/> beyond its height, which is given to Create.
    /// </summary>
    [Serializable]
    public class CustomFormOptions
    {
    }

    internal static class CustomFormOptionsHelper
    {
        /// <summary>
        /// The application's emboss options for a custom form; Create sets the height on them.
        /// </summary>
        public static OblaLio.Commands.SheetMetal.EmbossSheetMetalCommand.EmbossOptions ToInternal(this CustomFormOptions options)
        {
            return new OblaLio.Commands.SheetMetal.EmbossSheetMetalCommand.EmbossOptions();
        }
    }
}
