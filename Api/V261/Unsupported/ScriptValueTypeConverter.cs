/*
 * Translates the public script value type into the internal one that the rest of the program uses.
 */
namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4;
    using ScriptValueType = OblaLio.Api.V19.ScriptValueType;

    internal static class ScriptValueTypeConverter
    {
        public static OblaLio.ScriptValueType GetInternal(ScriptValueType type)
        {
            switch (type)
            {
                case ScriptValueType.Length: return OblaLio.ScriptValueType.length;
            }
            // Every value other than Length reaches this line and throws.
            throw Error.UnexpectedCase("Unknown script value type.");
        }
    }
}
