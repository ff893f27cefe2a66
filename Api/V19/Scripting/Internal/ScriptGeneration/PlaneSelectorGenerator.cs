/*
 * Writes a script that sets the sketch plane and starts constraint sketching in one of two ways,
 * chosen when the script runs by its type variable. The block between the Start and End Parameters
 * markers assigns type, the frame origin, the X and Y direction components, and the selection. The
 * branches below read only those variables. Type 1 uses the selection, type 2 rebuilds the plane
 * from the frame values, and any other type leaves the script doing nothing.
 */
using System.Text;
using OblaLio.Api.Scripting;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class PlaneSelectorGenerator : ScriptGenerator<OblaLio.UserInterface.PlaneSelectorGenerator>
    {
        public PlaneSelectorGenerator()
            : base("PlaneSelector")
        {

        }

        public override string GenerateScript(OblaLio.UserInterface.PlaneSelectorGenerator initializer)
        {
            var sb = new StringBuilder();

            sb.AppendLine("# Start Parameters");
            // Only the type line carries the #Ignore marker. Origin coordinates are tagged as
            // lengths, while direction components are written without a value type.
            sb.AppendLine( "type = " + ScriptingHelper.GenerateCodeForParameter(initializer.Type) + " #Ignore");
            sb.AppendLine("originX = " + ScriptingHelper.GenerateCodeForParameter(initializer.Plane.Frame.Origin.X,ScriptValueType.Length));
            sb.AppendLine("originY = " + ScriptingHelper.GenerateCodeForParameter(initializer.Plane.Frame.Origin.Y, ScriptValueType.Length));
            sb.AppendLine("originZ = " + ScriptingHelper.GenerateCodeForParameter(initializer.Plane.Frame.Origin.Z, ScriptValueType.Length));
            sb.AppendLine("dirXX = " + ScriptingHelper.GenerateCodeForParameter(initializer.Plane.Frame.DirX.X));
            sb.AppendLine("dirXY = " + ScriptingHelper.GenerateCodeForParameter(initializer.Plane.Frame.DirX.Y));
            sb.AppendLine("dirXZ = " + ScriptingHelper.GenerateCodeForParameter(initializer.Plane.Frame.DirX.Z));
            sb.AppendLine("dirYX = " + ScriptingHelper.GenerateCodeForParameter(initializer.Plane.Frame.DirY.X));
            sb.AppendLine("dirYY = " + ScriptingHelper.GenerateCodeForParameter(initializer.Plane.Frame.DirY.Y));
            sb.AppendLine("dirYZ = " + ScriptingHelper.GenerateCodeForParameter(initializer.Plane.Frame.DirY.Z));
            // A missing initializer or Selection yields Selection.Empty(), so the type 1 branch
            // always has a value to pass.
            sb.AppendLine("selection = " + (initializer?.Selection?.GenerateSelection(false) ?? "Selection.Empty()"));
            sb.AppendLine("# End Parameters");

            sb.AppendLine("if type == 1:");
            sb.AppendLine("    ViewHelper.SetSketchPlane(selection)");
            sb.AppendLine("    SketchHelper.StartConstraintSketching()");

            sb.AppendLine("if type == 2:");
            // The plane is rebuilt from a frame made of the origin point and the two stored
            // directions, so the parameter names above must match these.
            sb.AppendLine("    ViewHelper.SetSketchPlane(Plane.Create(Frame.Create(Point.Create(originX, originY, originZ), Direction.Create(dirXX, dirXY, dirXZ), Direction.Create(dirYX, dirYY, dirYZ))))");
            sb.AppendLine("    SketchHelper.StartConstraintSketching()");


            return sb.ToString();

        }

    }
}
