namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Typed surface geometry together with its trimmed shape.
    /// </summary>
    public interface IHasTrimmedSurface : IHasGeometry<Surface>
    {
        ITrimmedSurface Shape { get; }
    }
}
