/*
 * Carries out part creation and import for the static Part methods. Arguments are checked before
 * the Result call, so bad input fails before any work is queued; a new part is created in the
 * companion's parent design, and import runs on the main thread.
 */
using System.Diagnostics.CodeAnalysis;

namespace OblaLio.Api.V4
{
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    class PartSingleCall : RemoteObject
    {
        public Part Create(Part companion, string name)
        {
            Argument.ObjectIsNotNull("companion", companion);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return
            Result(
                Access.Write,
                UseThread.Any,
                delegate()
                {
                    OblaLio.IDesign design = Part.Unwrap("companion", companion).Parent;
                    return Part.Wrap(OblaLio.PartHelper.CreatePart(design, name, false));
                });
        }

        public IPart Create(IPart companion, string name)
        {
            Argument.ObjectIsNotNull("companion", companion);
            // The part is created beside the companion's master and then mapped into the
            // companion's instance path by GetOccurrence, so an occurrence companion yields an
            // occurrence.
            return Create(companion.Master, name).GetOccurrence(companion);
        }

        public Part Import(string pathName)
        {
            Argument.StringIsNotEmpty("pathName", pathName);
            return
            Result(
                Access.Write,
                UseThread.Main,
                delegate()
                {
                    return Part.Wrap(ApplicationManager.Application.ImportPart(pathName));
                });
        }
    }
}
