using OblaLio.Api.V4.Geometry;
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Base contract for every document object: its place in the document tree and its link from an
    /// occurrence back to the master.
    /// </summary>
    public interface IDocObject : IDeletable
    {
        Document Document { get; }
        DocObject Root { get; }
        IDocObject Parent { get; }
        TDocObject GetParent<TDocObject>() where TDocObject : class, IDocObject;
        ICollection<IDocObject> Children { get; }
        ICollection<TDocObject> GetChildren<TDocObject>() where TDocObject : class, IDocObject;

        Moniker<IDocObject> Moniker { get; }
        IDocObject Original { get; }
        DocObject Master { get; }
        /// <summary>
        /// Maps geometry of this occurrence into the master's space.
        /// </summary>
        Matrix TransformToMaster { get; }
        IList<Instance> PathToMaster { get; }
        Instance Instance { get; }
        /// <summary>
        /// Each typed interface repeats these GetOccurrence overloads with a narrower return type.
        /// </summary>
        IDocObject GetOccurrence(IList<Instance> instancePath);
        IDocObject GetOccurrence(Instance instance);
        IDocObject GetOccurrence(IDocObject companionOcc);
    }
}
