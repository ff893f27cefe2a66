/*
 * Emits a PowerSelection.Edges.WithMeshControlSize call. Its search options come from
 * PowerSelectionScriptGeneratorHelper, with FromSeed passed through so the options match the
 * branch taken. With FromSeed the first argument is the seed selection. Otherwise it is Radius
 * written as a length, and the comparison becomes a SizeComparison member name.
 */
using OblaLio.Api.Scripting;
using OblaLio.Inference;
using SearchCriteriaHelper = OblaLio.Api.V19.Scripting.PowerSelection.SearchCriteriaHelper;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class PowerSelectionEdgeMeshSizeControlScriptGenerator : ScriptGenerator<MeshEdgeControlElementSizeScripter>
    {
        public PowerSelectionEdgeMeshSizeControlScriptGenerator()
            : base("PowerSelectionEdgeMeshSizeControl")
        {
        }

        public override string GenerateScript(MeshEdgeControlElementSizeScripter initializer)
        {
            // With FromSeed set, the helper restricts the search only through OtherBodiesScripting
            // and ignores the seeds' parent bodies.
            var info = PowerSelectionScriptGeneratorHelper.GenerateSearchInfoScript(initializer.SearchInfo, initializer.SeedItems, initializer.FromSeed);
            if (initializer.FromSeed)
            {
                return string.Format("PowerSelection.Edges.WithMeshControlSize({0}, \n\t{1}, \n\tSearchCriteria.SizeComparison.{2})", ScriptingHelper.GenerateSelection(initializer.SeedItems), info, SearchCriteriaHelper.GetExternal(initializer.Comparison));
            }
            return string.Format("PowerSelection.Edges.WithMeshControlSize({0}, \n\t{1}, \n\tSearchCriteria.SizeComparison.{2})", ScriptingHelper.GenerateCodeForLength(initializer.Radius), info, SearchCriteriaHelper.GetExternal(initializer.Comparison));
        }
    }
}
