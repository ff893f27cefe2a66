using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Object that can be placed on a layer.
    /// </summary>
    public interface IHasLayer : IDocObject, IDeletable
    {
        Layer Layer { get; set; }
    }
}
