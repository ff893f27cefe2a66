/*
 * Translates between the internal script selection mode and the public script selection type in
 * both directions. The two mappings are not inverses of each other.
 */
namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4;
    using OblaLio.UserInterface;

    internal static class SelectionModeConverter
    {
        public static ScriptSelectionType ToExternal(ScriptSelectionMode mode)
        {
            switch (mode)
            {
                case ScriptSelectionMode.Fluent: return ScriptSelectionType.SmartVariable;
                // Fluent and ExplicitParents both become SmartVariable, so
                // ToInternal(ToExternal(ExplicitParents)) gives Fluent, not ExplicitParents.
                case ScriptSelectionMode.ExplicitParents: return ScriptSelectionType.SmartVariable;
                case ScriptSelectionMode.ById: return ScriptSelectionType.Id;
            }
            throw Error.UnexpectedCase("Unknown script selection mode.");
        }

        public static ScriptSelectionMode ToInternal(ScriptSelectionType type)
        {
            switch (type)
            {
                case ScriptSelectionType.SmartVariable: return ScriptSelectionMode.Fluent;
                // Index has no internal mode of its own and is treated as ById, which ToExternal
                // then returns as Id.
                case ScriptSelectionType.Index: return ScriptSelectionMode.ById;
                case ScriptSelectionType.Id: return ScriptSelectionMode.ById;
            }
            throw Error.UnexpectedCase("Unknown script selection type.");
        }
    }
}
