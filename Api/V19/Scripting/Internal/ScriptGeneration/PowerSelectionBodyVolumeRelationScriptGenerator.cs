/*
 * Emits a PowerSelection.Bodies.ByVolume call that searches all bodies. The comparison is
 * translated by SearchCriteriaHelper.GetExternal into a SearchCriteria.SizeComparison member name.
 * FromSeed picks the first argument: the seed selection, or the stored Volume rendered through
 * GenerateCodeForLength.
 */
using OblaLio.Api.Scripting;
using OblaLio.Inference;
using SearchCriteriaHelper = OblaLio.Api.V19.Scripting.PowerSelection.SearchCriteriaHelper;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class PowerSelectionBodyVolumeRelationScriptGenerator : ScriptGenerator<BodyVolumeRelationScripter>
    {
        public PowerSelectionBodyVolumeRelationScriptGenerator()
            : base("PowerSelectionBodyVolumeRelation")
        {
        }

        public override string GenerateScript(BodyVolumeRelationScripter initializer)
        {
            var info = "PowerSelectOptions(True)";
            if (initializer.FromSeed)
            {
                return string.Format("PowerSelection.Bodies.ByVolume({0}, \n\t{1}, \n\tSearchCriteria.SizeComparison.{2})", ScriptingHelper.GenerateSelection(initializer.SeedItems), info, SearchCriteriaHelper.GetExternal(initializer.Comparison));
            }
            // This branch differs from the seed branch only in its first argument; the options and
            // comparison text are identical.
            return string.Format("PowerSelection.Bodies.ByVolume({0}, \n\t{1}, \n\tSearchCriteria.SizeComparison.{2})", ScriptingHelper.GenerateCodeForLength(initializer.Volume), info, SearchCriteriaHelper.GetExternal(initializer.Comparison));
        }
    }
}
