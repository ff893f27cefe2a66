/*
 * Maps a body relation type to a PowerSelection.Bodies script call. Every call it emits searches
 * all bodies with PowerSelectOptions(True). Solid, surface, color and mesh-control relations
 * produce text. Body type, midsurface and thickness relations return null. Any other enum value
 * throws ArgumentOutOfRangeException.
 */
using System;
using OblaLio.Api.Scripting;
using OblaLio.Inference;
using SearchCriteriaHelper = OblaLio.Api.V19.Scripting.PowerSelection.SearchCriteriaHelper;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class PowerSelectionBodyRelationScriptGenerator : ScriptGenerator<BodyRelationScripter>
    {
        public PowerSelectionBodyRelationScriptGenerator()
            : base("PowerSelectionBodyRelation")
        {
        }

        public override string GenerateScript(BodyRelationScripter initializer)
        {
            var info = "PowerSelectOptions(True)";
            switch (initializer.RelationType)
            {
                case BodyInferredRelation.RelationType.SolidBody:
                    return string.Format("PowerSelection.Bodies.AllSolidBodies({0})", info);

                case BodyInferredRelation.RelationType.SurfaceBody:
                    return string.Format("PowerSelection.Bodies.AllSurfaceBodies({0})", info);

                case BodyInferredRelation.RelationType.Color:
                    // The format indices are swapped, so the seed selection at index 1 is written
                    // first and the options second, separated by a newline and tab.
                    return string.Format("PowerSelection.Bodies.ByColor({1}, \n\t{0})", info, ScriptingHelper.GenerateSelection(initializer.SeedItems));

                case BodyInferredRelation.RelationType.BodyType:
                    //Unused
                    return null;

                case BodyInferredRelation.RelationType.MeshControl:
                    {
                        info = "PowerSelectOptions(True)";
                        // Non-null seed items are placed ahead of the options, even when the
                        // collection is empty; a null SeedItems yields a call with the options
                        // alone.
                        if (initializer.SeedItems != null)
                        {
                            return string.Format("PowerSelection.Bodies.WithMeshControl({0}, \n\t{1})", ScriptingHelper.GenerateSelection(initializer.SeedItems), info);
                        }
                        return string.Format("PowerSelection.Bodies.WithMeshControl({0})", info);
                    }
                case BodyInferredRelation.RelationType.IsMidsurface:
                case BodyInferredRelation.RelationType.IsThinSolid:
                case BodyInferredRelation.RelationType.MinThickness:
                case BodyInferredRelation.RelationType.MaxThickness:
                    //Unused
                    return null;

                default:
                    // Reached only by enum values not listed above, such as a value added to
                    // RelationType later or an out-of-range cast.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
