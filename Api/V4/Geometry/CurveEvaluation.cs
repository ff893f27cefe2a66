using OblaLio.Api.V4.Geometry;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Result of evaluating or projecting onto a curve: parameter, point and unit tangent. Values
    /// are read from the held subject on each access.
    /// </summary>
    public class CurveEvaluation : RemoteObject
    {
        readonly ICurveEvaluation subject;
        internal CurveEvaluation(ICurveEvaluation subject)
        {
            this.subject = subject;
        }
        public double Param
        {
            get { return this.subject.Param; }
        }
        public Point Point
        {
            get { return Point.Wrap(this.subject.Point); }
        }
        public Direction Tangent
        {
            get { return Direction.Wrap(this.subject.Tangent); }
        }
    }
}
