using OblaLio.Api.V4.Geometry;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A layer that sets visibility and color for its members in each context.
    /// </summary>
    public interface ILayer : IDocObject
    {
        Moniker<ILayer> Moniker { get; }
        Layer Master { get; }
        ILayer Original { get; }
        ILayer GetOccurrence(IList<Instance> pathToMaster);
        ILayer GetOccurrence(Instance instance);
        ILayer GetOccurrence(IDocObject companionOcc);
        /// <summary>
        /// Unlike IHasVisibility, layer visibility and color are not nullable.
        /// </summary>
        bool IsVisible(IAppearanceContext context);
        void SetVisible(IAppearanceContext context, bool visible);
        Color GetColor(IAppearanceContext context);
        void SetColor(IAppearanceContext context, Color color);
    }
}
