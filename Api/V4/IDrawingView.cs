using OblaLio.Api.V4.Geometry;
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// An instance placed on a drawing sheet that shows a part.
    /// </summary>
    public interface IDrawingView : IInstance, ITransformable
    {
        Moniker<IDrawingView> Moniker { get; }
        DrawingView Master { get; }
        IDrawingView Original { get; }
        IDrawingView GetOccurrence(IList<Instance> pathToMaster);
        IDrawingView GetOccurrence(Instance instance);
        IDrawingView GetOccurrence(IDocObject companionOcc);
        IDrawingSheet Parent { get; }
        /// <summary>
        /// Narrows IInstance.Content to a part.
        /// </summary>
        IPart Content { get; }
    }
}
