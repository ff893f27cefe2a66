namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Typed curve geometry together with its trimmed shape.
    /// </summary>
    public interface IHasTrimmedCurve : IHasGeometry<Curve>
    {
        ITrimmedCurve Shape { get; }
    }
}
