using OblaLio.Api.V4.Geometry;
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A part holding components, bodies, datum planes and coordinate systems.
    /// </summary>
    public interface IPart : IDesignCurveSite
    {
        Moniker<IPart> Moniker { get; }
        Part Master { get; }
        IPart Original { get; }
        IPart GetOccurrence(IList<Instance> pathToMaster);
        IPart GetOccurrence(Instance instance);
        IPart GetOccurrence(IDocObject companionOcc);
        IInstance Parent { get; }
        ICollection<IComponent> Components { get; }
        ICollection<IDesignBody> DesignBodies { get; }
        ICollection<IDatumPlane> DatumPlanes { get; }
        ICollection<ICoordinateSystem> CoordinateSystems { get; }
        /// <summary>
        /// Returns false when the part has no sheet metal properties.
        /// </summary>
        bool TryGetSheetMetalProperties(out double thickness, out double innerRadius, out double kFactor);
        /// <summary>
        /// Pass null to leave that property as it is.
        /// </summary>
        void SetSheetMetalProperties(double? thickness, double? innerRadius, double? kFactor);
        ICollection<IDesignCurve> GetDesignCurvesInPlane(Plane plane);
    }
}
