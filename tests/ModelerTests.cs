/*
 * Tests the version 4 modeler wrappers on host bodies made by calling the non-public static
 * CreateSection and SweepAlongPath methods of BodySingleCall through reflection. CallBehindGate
 * finds each method by name and rethrows the exception it raises, so tests can check its real type
 * and message. Rectangle and PlaneXY feed CreateSection, and Block sweeps that section along a
 * line in z. The resulting block is then wrapped, and each gated member in the list is checked to
 * throw the licence refusal.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;
using Xunit;
using Host = OblaLio.Geometry;
using HostModeler = OblaLio.Modeler;

namespace OblaLio.Tests
{
    /// <summary>
    /// V4 modeler bodies and topology. Body creation ends at the licence gate; the section and
    /// sweep code behind it is called directly, and the ungated members run on the bodies it makes.
    /// </summary>
    public class ModelerTests
    {
        /// <summary>
        /// Looked up once by its full name in the assembly that defines Body, and shared by every
        /// call below.
        /// </summary>
        static readonly Type BodySingleCall = typeof(Body).Assembly.GetType("OblaLio.Api.V4.Modeler.BodySingleCall");

        static object CallBehindGate(string name, params object[] args)
        {
            try
            {
                // Only non-public static methods are searched. The null target and the args array
                // follow Invoke's rules for a static call, so the argument order must match the
                // method's parameters.
                return BodySingleCall.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps whatever the target throws in TargetInvocationException. Throwing
                // the inner exception lets Assert.Throws see ArgumentException or the refusal
                // itself.
                throw e.InnerException;
            }
        }

        static ICollection<Host.ITrimmedCurve> Rectangle(double width, double height)
        {
            // The corners run counter-clockwise in z = 0: (0,0), (width,0), (width,height) and
            // (0,height).
            Host.Point3D[] c = { Host.Point3D.Origin, new Host.Point3D(width, 0, 0), new Host.Point3D(width, height, 0), new Host.Point3D(0, height, 0) };
            var profile = new List<Host.ITrimmedCurve>();
            // The (i + 1) % 4 wraps the last segment back to the start, so the profile closes. For
            // i = 3 it joins (0,height) to c[0].
            for (int i = 0; i < 4; i++)
                profile.Add(new Host.LineSegment(c[i], c[(i + 1) % 4]));
            return profile;
        }

        static Host.IPlane PlaneXY
        {
            // A new plane is built on each read, through the origin with x and y axes, so it holds
            // the z = 0 profile.
            get { return new Host.Plane(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY); }
        }

        /// <summary>The body that ExtrudeProfile builds behind the gate: a 2 x 1 x 3 block.</summary>
        static HostModeler.ISolidBody Block()
        {
            // The 2 x 1 rectangle becomes a planar section and is swept 3 along z. Both steps go
            // through the reflected methods, so their argument checks apply.
            var section = (HostModeler.ISolidBody)CallBehindGate("CreateSection", PlaneXY, Rectangle(2, 1));
            var path = new List<Host.ITrimmedCurve> { new Host.LineSegment(Host.Point3D.Origin, new Host.Point3D(0, 0, 3)) };
            return (HostModeler.ISolidBody)CallBehindGate("SweepAlongPath", section, path);
        }

        [Fact]
        public void SectionOfAClosedProfileIsOnePlanarFaceAndAnOpenOneIsRefused()
        {
            // A closed profile of four segments yields a single face with one edge per segment.
            var section = (HostModeler.ISolidBody)CallBehindGate("CreateSection", PlaneXY, Rectangle(2, 1));
            Assert.Equal(1, section.Faces.Count);
            Assert.Equal(4, section.Edges.Count);

            var open = new List<Host.ITrimmedCurve>(Rectangle(2, 1));
            // Index 3 is the closing segment from (0,height) to the origin. Without it the profile
            // ends away from its start, so CreateSection must reject it.
            open.RemoveAt(3);
            ArgumentException e = Assert.Throws<ArgumentException>(() => CallBehindGate("CreateSection", PlaneXY, open));
            Assert.Equal("The profile is not closed.", e.Message);
        }

        [Fact]
        public void ExtrudedBlockHasTheFacesAndEdgesOfABlock()
        {
            HostModeler.ISolidBody block = Block();
            // The six faces are the section, its swept copy and one side per profile segment. The
            // twelve edges are four on each end and four along the sweep.
            Assert.Equal(6, block.Faces.Count);
            Assert.Equal(12, block.Edges.Count);
        }

        [Fact]
        public void GatedBodyMembersEndAtTheLicenceGate()
        {
            HostModeler.ISolidBody block = Block();
            // Wrapping succeeds. The refusal is expected only from the members called in the loop.
            Body body = Body.Wrap(block);
            // Each delegate touches one member, and property reads are assigned to locals so the
            // lambda is a statement. Faces, edges and shells are taken straight from the host
            // block, because reading them through body is itself refused.
            foreach (Action call in new Action[] {
                () => { var v = body.Volume; }, () => { var a = body.SurfaceArea; },
                () => { var f = body.Faces; }, () => { var s = body.Shells; }, () => { var c = body.IsClosed; },
                () => Face.Wrap(OblaLio.Collections.CollectionHelper.GetFirstMember(block.Faces)).ProjectPoint(Point.Origin),
                () => Face.Wrap(OblaLio.Collections.CollectionHelper.GetFirstMember(block.Faces)).ContainsParam(PointUV.Origin),
                () => Edge.Wrap(OblaLio.Collections.CollectionHelper.GetFirstMember(block.Edges)).ProjectPoint(Point.Origin),
                () => { var t = Shell.Wrap(OblaLio.Collections.CollectionHelper.GetFirstMember(block.Shells)).Type; },
                () => body.CreateCopy(new Dictionary<Face, Face>(), null),
                () => { IDictionary<Face, Face> f; IDictionary<Edge, Edge> e; body.CopyFaces(new List<Face> { Face.Wrap(OblaLio.Collections.CollectionHelper.GetFirstMember(block.Faces)) }, out f, out e); } })
            {
                // The message is compared in full, so changing the refusal text fails every case
                // in this loop.
                InvalidOperationException e = Assert.Throws<InvalidOperationException>(call);
                Assert.Equal("This copy of OblaLio is not licensed for the specified operation.", e.Message);
            }
        }
    }
}
