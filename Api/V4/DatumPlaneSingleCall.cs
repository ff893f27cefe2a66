using System.Linq;
using OblaLio.Api.V4.Geometry;
using PresentationHelper = OblaLio.UserInterface.PresentationHelper;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Holds the checked Create logic used by the static DatumPlane.Create methods.
    /// </summary>
    internal class DatumPlaneSingleCall : RemoteObject
    {
        public DatumPlane Create(Part parent, string name, Plane plane)
        {
            Argument.ObjectIsNotNull("parent", parent);
            // The name must be non-empty and have no surrounding white space; leading or trailing
            // spaces are rejected, not trimmed.
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            Argument.ObjectIsNotNull("plane", plane);

            return
                RemoteObject.Result(
                    RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                    delegate
                    {
                        // The new datum takes the layer of the active window's root context, so
                        // creation depends on an active interaction window.
                        return
                            DatumPlane.Wrap(
                                Datum.CreateComplete(
                                    Part.Unwrap("parent", parent),
                                    OblaLio.Api.V4.Geometry.Plane.Unwrap("plane", plane),
                                    DatumType.Plane,
                                    PresentationHelper.GetLayer(
                                        OblaLio.UserInterface.InteractionWindow.ActiveWindow.RootContext),
                                    name));
                    });
        }

        public IDatumPlane Create(IPart parent, string name, Plane plane)
        {
            Argument.ObjectIsNotNull("parent", parent);

            // The plane is given in the occurrence's space. Multiplying by TransformToMaster moves
            // it into the master part, where the datum is created, and the result is then mapped
            // back to an occurrence under parent. The name and plane are checked by the overload
            // called here.
            return this.Create(parent.Master, name, parent.TransformToMaster * plane)
                .GetOccurrence(parent);
        }
    }
}
