/*
 * Emits a PowerSelection.Bodies.BySurfaceArea call that searches all bodies, with the comparison
 * mapped by SearchCriteriaHelper.GetExternal. FromSeed picks the seed selection as the first
 * argument; otherwise the stored SurfaceArea is written.
 */
using OblaLio.Api.Scripting;
using OblaLio.Inference;
using SearchCriteriaHelper = OblaLio.Api.V19.Scripting.PowerSelection.SearchCriteriaHelper;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class PowerSelectionSurfaceAreaRelationScriptGenerator : ScriptGenerator<SurfaceAreaRelationScripter>
    {
        public PowerSelectionSurfaceAreaRelationScriptGenerator()
            : base("PowerSelectionSurfaceAreaRelation")
        {
        }

        public override string GenerateScript(SurfaceAreaRelationScripter initializer)
        {
            var info = "PowerSelectOptions(True)";
            if (initializer.FromSeed)
            {
                return string.Format("PowerSelection.Bodies.BySurfaceArea({0}, \n\t{1}, \n\tSearchCriteria.SizeComparison.{2})", ScriptingHelper.GenerateSelection(initializer.SeedItems), info, SearchCriteriaHelper.GetExternal(initializer.Comparison));
            }
            // The area is formatted through GenerateCodeForLength2, the same formatter the
            // midsurface thickness generator uses.
            return string.Format("PowerSelection.Bodies.BySurfaceArea({0}, \n\t{1}, \n\tSearchCriteria.SizeComparison.{2})", ScriptingHelper.GenerateCodeForLength2(initializer.SurfaceArea), info, SearchCriteriaHelper.GetExternal(initializer.Comparison));
        }
    }
}
