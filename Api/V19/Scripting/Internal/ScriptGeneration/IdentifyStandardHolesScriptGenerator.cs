/*
 * Writes the script for identifying standard holes, choosing the form by how many holes the
 * initializer holds. With more than one hole it emits a StandardHoles.Convert call on
 * identifiedHoles. With exactly one it selects that hole's faces and converts by faces. With none
 * it returns an empty string.
 */
using System.Linq;
using System.Text;
using OblaLio.Api.Scripting;
using OblaLio.Commands;
using OblaLio.UserInterface;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class IdentifyStandardHolesScriptGenerator : ScriptGenerator<IdentifyStandardHolesCommandInitializer>
    {
        public IdentifyStandardHolesScriptGenerator()
            : base("IdentifyStandardHoles")
        {
            
        }


        public override string GenerateScript(IdentifyStandardHolesCommandInitializer initializer)
        {
                StringBuilder sb = new StringBuilder();
                // holes is counted up to twice and then read again by FirstOrDefault, so it must
                // yield the same items each time it is enumerated.
                if (initializer.holes.Count() > 1)
                {
                    sb.AppendLine("result = StandardHoles.Convert(identifiedHoles)");
                }
                else if (initializer.holes.Count() == 1)
                {
                    // The session's current record selection mode decides the selection text;
                    // every mode other than Fluent is written as ExplicitParents.
                    string selection = OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.SelectionMode==ScriptSelectionMode.Fluent ? 
                        ScriptingHelper.GenerateSelection(initializer.holes.FirstOrDefault().Faces, ScriptSelectionMode.Fluent) : 
                        ScriptingHelper.GenerateSelection(initializer.holes.FirstOrDefault().Faces, ScriptSelectionMode.ExplicitParents);
                    sb.AppendLine(string.Format("selection = {0}", selection));
                    sb.AppendLine("result = StandardHoles.ConvertByFaces(selection)");
                }

            return sb.ToString();
        }
    }
}
