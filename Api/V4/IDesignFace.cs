using OblaLio.Api.V4.Geometry;
using Curve = OblaLio.Api.V4.Geometry.Curve;
using Line = OblaLio.Api.V4.Geometry.Line;
using System.Collections;
using System.Collections.Generic;
using Surface = OblaLio.Api.V4.Geometry.Surface;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A face of a design body, with its trimmed surface and bounds.
    /// </summary>
    public interface IDesignFace : IDocObject, IHasTrimmedSurface, IBounded
    {
        Moniker<IDesignFace> Moniker { get; }
        DesignFace Master { get; }
        IDesignFace Original { get; }
        IDesignFace GetOccurrence(IList<Instance> pathToMaster);
        IDesignFace GetOccurrence(Instance instance);
        IDesignFace GetOccurrence(IDocObject companionOcc);
        IDesignBody Parent { get; }
        ICollection<IDesignEdge> Edges { get; }
        /// <summary>
        /// Faces that share an edge with this face.
        /// </summary>
        ICollection<IDesignFace> AdjacentFaces { get; }
    }
}
