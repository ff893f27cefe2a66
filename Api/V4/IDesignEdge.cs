using OblaLio.Api.V4.Geometry;
using Curve = OblaLio.Api.V4.Geometry.Curve;
using Line = OblaLio.Api.V4.Geometry.Line;
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// An edge of a design body, reached from either the body or its faces.
    /// </summary>
    public interface IDesignEdge : IDocObject, IDeletable, IHasTrimmedCurve, IBounded
    {
        Moniker<IDesignEdge> Moniker { get; }
        DesignEdge Master { get; }
        IDesignEdge Original { get; }
        IDesignEdge GetOccurrence(IList<Instance> pathToMaster);
        IDesignEdge GetOccurrence(Instance instance);
        IDesignEdge GetOccurrence(IDocObject companionOcc);
        IDesignBody Parent { get; }
        /// <summary>
        /// The faces that meet at this edge.
        /// </summary>
        ICollection<IDesignFace> Faces { get; }
    }
}
