using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Object that can be scaled by a different factor along each axis.
    /// </summary>
    public interface IScalable
    {
        /// <summary>
        /// Scale the object 
        /// </summary>
        /// <param name="frame">The frame in which to perform the scale</param>
        /// <param name="scaleX">The scale along the frame XAxis</param>
        /// <param name="scaleY">The scale along the frame YAxis</param>
        /// <param name="scaleZ">The scale along the frame ZAxis</param>
        void Scale(Frame frame, double scaleX, double scaleY, double scaleZ);
    }
}
