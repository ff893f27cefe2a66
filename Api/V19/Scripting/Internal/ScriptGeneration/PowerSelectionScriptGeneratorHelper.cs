/*
 * Builds the PowerSelectOptions argument for power-selection scripts, choosing between searching
 * all bodies and searching a listed set of bodies.
 */
using System.Collections.Generic;
using System.Linq;
using OblaLio.Inference;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class PowerSelectionScriptGeneratorHelper
    {
        public static string GenerateSearchInfoScript(SearchInfo info, ICollection<IEvaluation> seedItems, bool bySeed = false)
        {
            // SearchAllBodiesScripting overrides every other setting.
            if (info.SearchAllBodiesScripting)
            {
                return "PowerSelectOptions(True)";
            }
            // In seed mode only OtherBodiesScripting restricts the search; if it is null or empty,
            // the result is PowerSelectOptions(False) with no bodies.
            if (bySeed)
            {
                if (info.OtherBodiesScripting != null && info.OtherBodiesScripting.Count > 0)
                {
                    return string.Format("PowerSelectOptions(False, {0})", ScriptingHelper.GenerateSelection(info.OtherBodiesScripting));
                }
                return "PowerSelectOptions(False)";
            }
            // Outside seed mode, the parent bodies of non-null seeds are collected without
            // removing duplicates. For example, two edges on one body list that body twice.
            var scriptSelection = seedItems
                .Where(s => s != null && s.Parent is INominalBody)
                .Select(s => s.Parent as INominalBody)
                .ToList();
            if (info.OtherBodiesScripting != null)
            {
                scriptSelection.AddRange(info.OtherBodiesScripting);
            }
            // When neither seeds nor other bodies give a body, the search falls back to all
            // bodies.
            if (scriptSelection.Count == 0)
            {
                return "PowerSelectOptions(True)";
            }
            return string.Format("PowerSelectOptions(False, {0})", ScriptingHelper.GenerateSelection(scriptSelection));

        }
    }
}
