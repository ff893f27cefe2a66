/*
 * Subclasses can replace the transformations for a collection of document objects; by default the
 * given transformations are returned unchanged.
 */
using OblaLio.Api.V261.Geometry;
using System.Collections.Generic;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    public abstract class MoveToolHandler : KeepAliveObject
    {
        public virtual Transformations GetOverrideTransformations(ICollection<IDocObject> objects, Transformations transformations)
        {
            return transformations;
        }
    }
}
