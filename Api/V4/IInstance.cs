using OblaLio.Api.V4.Geometry;
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A placed occurrence of some content, which can be transformed.
    /// </summary>
    public interface IInstance : IDocObject, ITransformable
    {
        Moniker<IInstance> Moniker { get; }
        Instance Master { get; }
        IInstance Original { get; }
        IInstance GetOccurrence(IList<Instance> pathToMaster);
        IInstance GetOccurrence(Instance instance);
        IInstance GetOccurrence(IDocObject companionOcc);
        IDocObject Content { get; }
    }
}
