/*
 * Holds two sketch-layout generators. LayoutSuperSketchScriptGenerator selects the command's
 * container and emits a SketchHelper.SetSketchLayout call, with the layout flag as a boolean
 * literal. CreateLayoutScriptGenerator emits one assignment setting SketchHelper.LayoutCurves from
 * DoLayout. Neither keeps state between calls.
 */
using System.Collections.Generic;
using System.Text;
using OblaLio.Api.Scripting;
using OblaLio.Commands;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class LayoutSuperSketchScriptGenerator : ScriptGenerator<LayoutSuperSketchCommandInitializer>
    {
        public LayoutSuperSketchScriptGenerator()
            : base("LayoutSuperSketch")
        {
        }

        public override string GenerateScript(LayoutSuperSketchCommandInitializer initializer)
        {
            StringBuilder sb = new StringBuilder();

            // The single container is wrapped in a one-item list so it can go through the
            // list-based GenerateSelection.
            sb.AppendLine(string.Format("selection = {0}", ScriptingHelper.GenerateSelection(new List<IEvaluation> { initializer.Container })));
            sb.AppendLine(string.Format("result = SketchHelper.SetSketchLayout(selection, {0})\n", ScriptingHelper.GenerateCodeForBoolean(initializer.Layout)));
            
            return sb.ToString();
        }
    }

    public class CreateLayoutScriptGenerator : ScriptGenerator<LayoutCurveScripter>
    {
        public CreateLayoutScriptGenerator()
            : base("CreateLayout") { }

        public override string GenerateScript(LayoutCurveScripter initializer)
        {
            return string.Format("SketchHelper.LayoutCurves = {0}", ScriptingHelper.GenerateCodeForBoolean(initializer.DoLayout));
        }
    }
}
