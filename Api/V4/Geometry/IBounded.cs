namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Object that gives a bounding box.
    /// </summary>
    public interface IBounded
    {
        /// <summary>
        /// The box is taken after applying trans.
        /// </summary>
        Box GetBoundingBox(Matrix trans);
    }
}
