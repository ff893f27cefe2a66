using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Object that can be moved by a matrix.
    /// </summary>
    public interface ITransformable
    {
        /// <summary>
        /// Transform the object with a matrix.
        /// </summary>
        /// <param name="trans">The Matrix that represents the geometric transform.</param>
        void Transform(Matrix trans);
    }
}
