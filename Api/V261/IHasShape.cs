namespace OblaLio.Api.V261
{
    /// <summary>
    /// An object that has a shape.
    /// </summary>
    public interface IHasShape
    {
        /// <summary>
        /// Gets the shape of the object.
        /// </summary>
        OblaLio.Api.V10.Geometry.IShape Shape { get; }
    }
}
