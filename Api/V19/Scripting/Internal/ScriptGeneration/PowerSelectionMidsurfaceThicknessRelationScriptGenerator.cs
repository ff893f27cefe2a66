/*
 * Emits a PowerSelection.Bodies.ByMidsurfaceThickness call that searches all bodies, with the
 * comparison mapped by SearchCriteriaHelper.GetExternal into a SizeComparison member name.
 * FromSeed picks the seed selection as the first argument; otherwise the stored Thickness is
 * written.
 */
using OblaLio.Api.Scripting;
using OblaLio.Inference;
using SearchCriteriaHelper = OblaLio.Api.V19.Scripting.PowerSelection.SearchCriteriaHelper;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class PowerSelectionMidsurfaceThicknessRelationScriptGenerator : ScriptGenerator<MidsurfaceBodyThicknessRelationScripter>
    {
        public PowerSelectionMidsurfaceThicknessRelationScriptGenerator()
            : base("PowerSelectionMidsurfaceThicknessRelation")
        {
        }

        public override string GenerateScript(MidsurfaceBodyThicknessRelationScripter initializer)
        {
            var info = "PowerSelectOptions(True)";
            if (initializer.FromSeed)
            {
                return string.Format("PowerSelection.Bodies.ByMidsurfaceThickness({0}, \n\t{1}, \n\tSearchCriteria.SizeComparison.{2})",ScriptingHelper.GenerateSelection(initializer.SeedItems), info, SearchCriteriaHelper.GetExternal(initializer.Comparison));
            }

            // Thickness goes through GenerateCodeForLength2, not the GenerateCodeForLength used by
            // the volume and mesh-size generators.
            return string.Format("PowerSelection.Bodies.ByMidsurfaceThickness({0}, \n\t{1}, \n\tSearchCriteria.SizeComparison.{2})", ScriptingHelper.GenerateCodeForLength2(initializer.Thickness), info, SearchCriteriaHelper.GetExternal(initializer.Comparison));
        }
    }
}
