using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Object that can be given a material.
    /// </summary>
    public interface IHasMaterial : IDocObject, IDeletable
    {
        Material Material { get; set; }
    }
}
