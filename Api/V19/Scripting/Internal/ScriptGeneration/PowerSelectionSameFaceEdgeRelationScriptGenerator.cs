/*
 * Emits a PowerSelection.Edges.ByLengthSameFace call whose comparison is fixed at Equal. Its
 * arguments are, in order, the seed selection, the face selection, the search options and the
 * comparison.
 */
using OblaLio.Api.Scripting;
using OblaLio.Api.V19.Scripting.PowerSelection;
using OblaLio.Collections;
using OblaLio.Inference;
using SearchCriteriaHelper = OblaLio.Api.V19.Scripting.PowerSelection.SearchCriteriaHelper;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class PowerSelectionSameFaceEdgeRelationScriptGenerator : ScriptGenerator<SameFaceEdgeRelationScripter>
    {
        public PowerSelectionSameFaceEdgeRelationScriptGenerator()
            : base("PowerSelectionSameFaceEdgeRelation")
        {
        }

        public override string GenerateScript(SameFaceEdgeRelationScripter initializer)
        {
            var info = PowerSelectionScriptGeneratorHelper.GenerateSearchInfoScript(initializer.SearchInfo, initializer.SeedItems, true);
            // Placeholders are out of order: {3}, the face as a one-item list, is written second.
            // {2} is the enum value itself, whose ToString gives the member name Equal.
            return string.Format("PowerSelection.Edges.ByLengthSameFace({0}, \n\t{3}, \n\t{1}, \n\tSearchCriteria.SizeComparison.{2})", ScriptingHelper.GenerateSelection(initializer.SeedItems), info, SearchCriteria.SizeComparison.Equal, ScriptingHelper.GenerateSelection(initializer.Face.List()));
        }
    }
}
