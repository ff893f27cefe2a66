/*
 * Checks that V4 geometry and modeler calls stop at the licence refusal and that argument errors
 * are reported before that refusal. Each gated call goes through AssertRefused, and the plain
 * xUnit asserts cover the cases that must fail or return earlier.
 */
using System;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;
using Xunit;

// The host stand-in keeps one session, one active window and one command flag for the process, so
// test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OblaLio.Tests
{
    /// <summary>
    /// Every call through RemoteObject.Execute/Result meets the licence check, which the host
    /// stand-in always refuses; argument checks made before the gate answer first.
    /// </summary>
    public class GateTests
    {
        const string Refusal = "This copy of OblaLio is not licensed for the specified operation.";

        /// <summary>
        /// A refusal counts only as an InvalidOperationException whose message equals Refusal
        /// exactly, so an argument error or any other exception makes the test fail instead of
        /// passing as a refusal.
        /// </summary>
        static void AssertRefused(Action call)
        {
            InvalidOperationException e = Assert.Throws<InvalidOperationException>(call);
            Assert.Equal(Refusal, e.Message);
        }

        [Fact]
        public void GeometryCreationEndsAtTheLicenceGate()
        {
            Frame world = Frame.World;
            AssertRefused(() => Line.Create(Point.Origin, Direction.DirZ));
            AssertRefused(() => Circle.Create(world, 1));
            AssertRefused(() => Ellipse.Create(world, 2, 1));
            AssertRefused(() => Plane.Create(world));
            // Reading the PlaneXY property is enough to reach the gate; the local only forces the
            // getter to run inside the lambda.
            AssertRefused(() => { var p = Plane.PlaneXY; });
            AssertRefused(() => Cylinder.Create(world, 1));
            AssertRefused(() => Cone.Create(world, 1, 0.5));
            AssertRefused(() => Sphere.Create(world, 1));
            AssertRefused(() => Torus.Create(world, 2, 1));
        }

        [Fact]
        public void ArgumentChecksAnswerBeforeTheGate()
        {
            Frame world = Frame.World;
            // A zero-length direction is rejected with ParamName "dir", and this happens before
            // any refusal; zero and negative radii below follow the same order.
            ArgumentException e = Assert.Throws<ArgumentException>(() => Line.Create(Point.Origin, Direction.Zero));
            Assert.Equal("dir", e.ParamName);
            Assert.Throws<ArgumentException>(() => Circle.Create(world, 0));
            Assert.Throws<ArgumentException>(() => Sphere.Create(world, -1));
        }

        [Fact]
        public void ModelerCallsEndAtTheLicenceGate()
        {
            // Wrap builds wrappers around host geometry without passing the gate, which Create
            // does not manage.
            Plane plane = Plane.Wrap(new OblaLio.Geometry.Plane(OblaLio.Geometry.Point3D.Origin, OblaLio.Geometry.Direction.DirX, OblaLio.Geometry.Direction.DirY));
            Line xAxis = Line.Wrap(new OblaLio.Geometry.Line(OblaLio.Geometry.Point3D.Origin, OblaLio.Geometry.Direction.DirX));
            ITrimmedCurve[] profile = { CurveSegment.Create(xAxis, Interval.Create(0, 1)) };
            // The order is a null plane check first, then an empty profile returning null without
            // a refusal, and only then the gate for a real profile.
            Assert.Throws<ArgumentNullException>(() => Body.CreatePlanarBody(null, profile));
            Assert.Null(Body.CreatePlanarBody(plane, new ITrimmedCurve[0]));
            AssertRefused(() => Body.CreatePlanarBody(plane, profile));
        }
    }
}
