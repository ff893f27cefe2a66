using OblaLio.Api.V4.Geometry;
using Body = OblaLio.Api.V4.Modeler.Body;
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A body shown in a part, which may be the master itself or an occurrence reached through
    /// instances.
    /// </summary>
    public interface IDesignBody : IHasVisibility, ITransformable, IScalable, IHasTrimmedRegion, IBounded
    {
        Moniker<IDesignBody> Moniker { get; }
        DesignBody Master { get; }
        IDesignBody Original { get; }
        IDesignBody GetOccurrence(IList<Instance> pathToMaster);
        IDesignBody GetOccurrence(Instance instance);
        IDesignBody GetOccurrence(IDocObject companionOcc);
        IPart Parent { get; }
        ICollection<IDesignFace> Faces { get; }
        ICollection<IDesignEdge> Edges { get; }
        BodyStyle Style { get; }
        /// <summary>
        /// Each call returns a collection of bodies, so an operation may produce several bodies.
        /// </summary>
        ICollection<IDesignBody> Unite(ICollection<IDesignBody> toolBodies);
        ICollection<IDesignBody> Subtract(ICollection<IDesignBody> toolBodies);
        ICollection<IDesignBody> Intersect(ICollection<IDesignBody> toolBodies);
    }
}
