// Stand-in for the CAD application (host): the fixed view projections - each maps world space to a view whose x points right, y up and z towards the viewer.
using OblaLio.Geometry;

namespace OblaLio
{
    public sealed class ViewProjection
    {
        static readonly ViewProjection fixedInstance = new ViewProjection();

        readonly Matrix top;
        readonly Matrix bottom;
        readonly Matrix front;
        readonly Matrix back;
        readonly Matrix left;
        readonly Matrix right;
        readonly Matrix trimetric;
        readonly Matrix isometric;

        ViewProjection()
        {
            top = Create(new Direction(1, 0, 0), new Direction(0, 1, 0));
            bottom = Create(new Direction(-1, 0, 0), new Direction(0, 1, 0));
            front = Create(new Direction(-1, 0, 0), new Direction(0, 0, 1));
            back = Create(new Direction(1, 0, 0), new Direction(0, 0, 1));
            left = Create(new Direction(0, -1, 0), new Direction(0, 0, 1));
            right = Create(new Direction(0, 1, 0), new Direction(0, 0, 1));
            isometric = CreateLookingFrom(new Direction(1, -1, 1));
            trimetric = CreateLookingFrom(new Direction(1, -2, 3));
        }

        public static ViewProjection FixedInstance
        {
            get { return fixedInstance; }
        }

        public Matrix Top { get { return top; } }
        public Matrix Bottom { get { return bottom; } }
        public Matrix Front { get { return front; } }
        public Matrix Back { get { return back; } }
        public Matrix Left { get { return left; } }
        public Matrix Right { get { return right; } }
        public Matrix Trimetric { get { return trimetric; } }
        public Matrix Isometric { get { return isometric; } }

        // The view whose right and up directions are the given world directions.
        static Matrix Create(Direction viewRight, Direction viewUp)
        {
            return Matrix.CreateTransformToFrame(new Frame(Point3D.Origin, viewRight, viewUp)).Inverse;
        }

        // The view from the given side, with world z pointing up on the screen.
        static Matrix CreateLookingFrom(Direction towardsViewer)
        {
            Direction viewRight = Direction.Cross(Direction.DirZ, towardsViewer);
            Direction viewUp = Direction.Cross(towardsViewer, viewRight);
            return Create(viewRight, viewUp);
        }
    }
}
