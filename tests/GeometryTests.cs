/*
 * Tests V4 geometry value types, including points, vectors, matrices, frames, boxes and UV values,
 * which are computed without the gate. It also tests curves and surfaces wrapped around host
 * geometry with Wrap, since their Create calls are refused. Expected values come from hand-traced
 * coordinates and are compared to 9 decimal places unless stated otherwise.
 */
using System;
using OblaLio.Api.V4.Geometry;
using Xunit;
using Host = OblaLio.Geometry;

namespace OblaLio.Tests
{
    /// <summary>
    /// V4 geometry: value types computed locally, curves and surfaces evaluated on wrappers of
    /// host geometry (the Create calls end at the licence gate; see GateTests).
    /// </summary>
    public class GeometryTests
    {
        const double Tol = 1e-9;

        /// <summary>
        /// Compares each coordinate rounded to 9 decimal places, so values are equal within about
        /// 5e-10 and not exactly.
        /// </summary>
        static void AssertPoint(double x, double y, double z, Point p)
        {
            Assert.Equal(x, p.X, 9);
            Assert.Equal(y, p.Y, 9);
            Assert.Equal(z, p.Z, 9);
        }

        /// <summary>
        /// Builds a new wrapped Z axis through the origin on every read, so no test shares an
        /// instance.
        /// </summary>
        static Line ZAxis
        {
            get { return Line.Wrap(new Host.Line(Host.Point3D.Origin, Host.Direction.DirZ)); }
        }

        [Fact]
        public void PointsAndVectorsAddAndSubtract()
        {
            Point a = Point.Create(1, 2, 3);
            Point b = Point.Create(4, 6, 3);
            // d = (3, 4, 0) with magnitude 5; a + d gives back b, and its direction equals the
            // direction of (3, 4, 0) whatever the length.
            Vector d = b - a;
            Assert.Equal(5, d.Magnitude, 9);
            AssertPoint(4, 6, 3, a + d);
            AssertPoint(2, 4, 6, a * 2);
            Assert.Equal(Direction.Create(3, 4, 0), d.Direction);
        }

        [Fact]
        public void RotationMovesAPointWhereTheRotationPutsItAndIsFoundAgain()
        {
            Matrix rotation = Matrix.CreateRotation(ZAxis, Math.PI / 2);
            // A quarter turn about Z takes (1, 0, 5) to (0, 1, 5), and the height 5 is unchanged.
            AssertPoint(0, 1, 5, rotation * Point.Create(1, 0, 5));

            Line axis;
            double angle;
            Assert.True(rotation.TryGetRotation(out axis, out angle));
            Assert.Equal(Math.PI / 2, angle, 9);
            Assert.Equal(Direction.DirZ, axis.Direction);
            // A pure translation has no rotation axis, so TryGetRotation reports false.
            Assert.False(Matrix.CreateTranslation(Vector.Create(1, 0, 0)).TryGetRotation(out axis, out angle));
        }

        [Fact]
        public void TranslationScaleAndInverseCompose()
        {
            Matrix move = Matrix.CreateTranslation(Vector.Create(1, 2, 3));
            Matrix scale = Matrix.CreateScale(2, Point.Create(1, 1, 1));
            Point p = Point.Create(2, 1, 1);
            // Scaling by 2 about (1, 1, 1) sends (2, 1, 1) to (1, 1, 1) + 2·(1, 0, 0) = (3, 1, 1).
            // In move * scale the scale is applied first, so the translation by (1, 2, 3) then
            // gives (4, 3, 4).
            AssertPoint(3, 1, 1, scale * p);
            AssertPoint(4, 3, 4, move * scale * p);
            // The inverse of the composed matrix takes (4, 3, 4) back to the starting point (2, 1,
            // 1).
            AssertPoint(2, 1, 1, (move * scale).Inverse * (move * scale * p));
            Assert.Equal(2, scale.Scale, 9);
            Assert.True((move * move.Inverse).IsIdentity);
            // A scale factor of zero cannot be inverted and is rejected.
            Assert.Throws<ArgumentException>(() => Matrix.CreateScale(0, Point.Origin));
        }

        [Fact]
        public void MappingTakesWorldCoordinatesIntoTheFrame()
        {
            // The frame origin is (10, 0, 0), with its X axis along world Y and its Y axis along
            // world −X. The mapping sends (1, 0, 0) to the origin plus one unit along world Y,
            // which is (10, 1, 0), and sends DirX to DirY.
            Frame frame = Frame.Create(Point.Create(10, 0, 0), Direction.DirY, -Direction.DirX);
            Matrix mapping = Matrix.CreateMapping(frame);
            AssertPoint(10, 1, 0, mapping * Point.Create(1, 0, 0));
            Assert.Equal(Direction.DirY, mapping * Direction.DirX);
            // Two identical axis directions cannot span a frame and are rejected.
            Assert.Throws<ArgumentException>(() => Frame.Create(Point.Origin, Direction.DirX, Direction.DirX));
        }

        [Fact]
        public void BoxesIntervalsAndUvValues()
        {
            Box box = Box.Create(Point.Create(0, 0, 0), Point.Create(2, 4, 6));
            AssertPoint(1, 2, 3, box.Center);
            // Translating by (1, 1, 1) gives the box (1, 1, 1)–(3, 5, 7). The & operator overlaps
            // the two boxes to (1, 1, 1)–(2, 4, 6), and | encloses both boxes up to (3, 5, 7).
            Box moved = Matrix.CreateTranslation(Vector.Create(1, 1, 1)) * box;
            AssertPoint(1, 1, 1, moved.MinCorner);
            AssertPoint(1, 1, 1, (box & moved).MinCorner);
            AssertPoint(3, 5, 7, (box | moved).MaxCorner);

            Interval interval = Interval.Create(1, 4);
            Assert.Equal(3, interval.Span, 9);
            PointUV uv = PointUV.Create(1, 2) + VectorUV.Create(2, 2);
            Assert.Equal(3, uv.U, 9);
            Assert.Equal(4, uv.V, 9);
            BoxUV boxUV = BoxUV.Create(Interval.Create(0, 2), Interval.Create(0, 4));
            Assert.Equal(1, boxUV.Center.U, 9);
            // EqualLengths passes for a difference of a tenth of LinearResolution and fails for
            // ten times it.
            Assert.True(Accuracy.EqualLengths(1, 1 + Accuracy.LinearResolution / 10));
            Assert.False(Accuracy.EqualLengths(1, 1 + Accuracy.LinearResolution * 10));
        }

        [Fact]
        public void CurvesEvaluateProjectAndMeasure()
        {
            // A circle of radius 2 lies in the XY plane. At π/2 it is at (0, 2, 0) and moves
            // towards −X. (5, 0, 1) projects onto (2, 0, 0), and the arc over [0, π] is half of
            // 4π.
            Circle circle = Circle.Wrap(new Host.Circle(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY, 2));
            AssertPoint(0, 2, 0, circle.Evaluate(Math.PI / 2).Point);
            Assert.Equal(-Direction.DirX, circle.Evaluate(Math.PI / 2).Tangent);
            CurveEvaluation projected = circle.ProjectPoint(Point.Create(5, 0, 1));
            AssertPoint(2, 0, 0, projected.Point);
            Assert.Equal(2 * Math.PI, circle.GetLength(Interval.Create(0, Math.PI)), 9);

            Line line = ZAxis;
            // On the unit-direction Z axis, the parameter of the foot of (4, 4, 3) is its height
            // 3.
            Assert.Equal(3, line.ProjectPoint(Point.Create(4, 4, 3)).Param, 9);
            // The copy is shifted by 1 in X, so the parameter 7 evaluates to (1, 0, 7).
            Line moved = line.CreateTransformedCopy(Matrix.CreateTranslation(Vector.Create(1, 0, 0)));
            AssertPoint(1, 0, 7, moved.Evaluate(7).Point);

            // A quarter arc of the radius-2 circle runs from (2, 0, 0) to (0, 2, 0).
            CurveSegment segment = CurveSegment.Create(circle, Interval.Create(0, Math.PI / 2));
            AssertPoint(2, 0, 0, segment.StartPoint);
            AssertPoint(0, 2, 0, segment.EndPoint);
        }

        [Fact]
        public void SurfacesEvaluateAndProject()
        {
            Sphere sphere = Sphere.Wrap(new Host.Sphere(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY, 3));
            // (0, 0, 10) projects onto the sphere's pole (0, 0, 3), where the normal points
            // outward along +Z.
            SurfaceEvaluation onSphere = sphere.ProjectPoint(Point.Create(0, 0, 10));
            AssertPoint(0, 0, 3, onSphere.Point);
            Assert.Equal(Direction.DirZ, onSphere.Normal);

            Cylinder cylinder = Cylinder.Wrap(new Host.Cylinder(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY, 1));
            // Projecting onto the radius-1 cylinder keeps the height 4 and pulls (5, 0, 4) in to
            // (1, 0, 4).
            AssertPoint(1, 0, 4, cylinder.ProjectPoint(Point.Create(5, 0, 4)).Point);

            Plane plane = Plane.Wrap(new Host.Plane(new Host.Point3D(0, 0, 2), Host.Direction.DirX, Host.Direction.DirY));
            SurfaceEvaluation onPlane = plane.ProjectPoint(Point.Create(3, 4, 9));
            AssertPoint(3, 4, 2, onPlane.Point);
            AssertPoint(3, 4, 2, plane.Evaluate(onPlane.Param).Point);
            // On this plane the UV distance from (0, 0) to (3, 4) is the 3-4-5 length, 5.
            Assert.Equal(5, plane.GetLength(PointUV.Create(0, 0), PointUV.Create(3, 4)), 9);

            // An arch z = 2u(1 - u) over the unit square; the closest point to (0.3, 0.2, 3) lies at u = 0.481823.
            var arch = NurbsSurface.Wrap((Host.INurbsSurface)OblaLio.Modeler.DefaultModeler.Modeler.CreateBSplineSurface(3, 2, 3, 2, false, false, false, false,
                new double[] { 0, 0, 0, 1, 1, 1 }, new double[] { 0, 0, 1, 1 }, new double[] { 0, 0, 0, 0, 1, 0, 0.5, 0, 1, 0.5, 1, 1, 1, 0, 0, 1, 1, 0 }, new double[] { 1, 1, 1, 1, 1, 1 }));
            Point off = Point.Create(0.3, 0.2, 3);
            // The expected distance is given to 6 decimals, so it is compared at that precision
            // rather than 9.
            Assert.Equal(2.507262, (arch.ProjectPoint(off).Point - off).Magnitude, 6);
        }
    }
}
