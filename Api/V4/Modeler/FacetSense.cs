using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4.Modeler
{
    /// <summary>
    /// Winding order of facets.
    /// </summary>
    public enum FacetSense
    {
        RightHanded,
        LeftHanded
    }
}
