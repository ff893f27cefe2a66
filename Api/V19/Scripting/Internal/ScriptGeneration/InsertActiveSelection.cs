/*
 * Renders the active selection as a script expression. Evaluated objects are preferred over picked
 * points, and Selection.Empty() is returned when both lists are null or empty.
 */
using OblaLio.Api.Scripting;
using OblaLio.Collections;
using OblaLio.Commands;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class InsertActiveSelection : ScriptGenerator<InsertSelectionScripter>
    {
      
        public InsertActiveSelection()
            : base("InsertActiveSelection")
        {
        }

        public override string GenerateScript(InsertSelectionScripter scripter)
        {
            if (scripter.SelectionEvals != null && scripter.SelectionEvals.Count > 0)
            {
                return ScriptingHelper.GenerateSelection(scripter.SelectionEvals, scripter.Mode);
            }
            if (scripter.SelectionPoints != null && scripter.SelectionPoints.Count > 0)
            {
                // Points are copied into a list and passed with false as the third argument of
                // GenerateSelection.
                return ScriptingHelper.GenerateSelection(scripter.SelectionPoints.ToList(), scripter.Mode, false);
            }
            return "Selection.Empty()";
        }
    }
}
