using OblaLio.Api.V4.Geometry;
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A named set of document objects, which may also drive a dimension.
    /// </summary>
    public interface IGroup : IDocObject, IDeletable
    {
        Moniker<IGroup> Moniker { get; }
        Group Master { get; }
        IGroup Original { get; }
        IGroup GetOccurrence(IList<Instance> pathToMaster);
        IGroup GetOccurrence(Instance instance);
        IGroup GetOccurrence(IDocObject companionOcc);
        ICollection<IDocObject> Members { get; }
        /// <summary>
        /// Returns false when the group has no dimension value to read.
        /// </summary>
        bool TryGetDimensionValue(out double value, out DimensionType dimensionType);
        void SetDimensionValue(double value);
    }
}
