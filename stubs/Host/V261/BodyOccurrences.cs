// Stand-in for the CAD application: design bodies as masters or occurrences, extreme points of bodies, and the mass properties of a design body computed from its facets.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;
using OblaLio.Modeler;

namespace OblaLio.Modeler
{
    // A design body, master or occurrence.
    public interface INominalBodyOcc : INominalBody, IHasSuppressState, IHasExtremePoints
    {
        INominalBody Master { get; }
    }
}

namespace OblaLio
{

    // The volume (or, for an open body, nothing) and centre of mass of a body, in the space of the
    // object they were computed for.
    public class VolumeOrAreaProperties
    {
        public VolumeOrAreaProperties(double volume, Point3D centerOfMass)
        {
            Volume = volume;
            CenterOfMass = centerOfMass;
        }

        public double Volume { get; private set; }
        public Point3D CenterOfMass { get; private set; }
    }

    public struct BodyMassProperties
    {
        public BodyMassProperties(VolumeOrAreaProperties volumeOrAreaProperties, double? density)
            : this()
        {
            VolumeOrAreaProperties = volumeOrAreaProperties;
            Density = density;
        }

        public VolumeOrAreaProperties VolumeOrAreaProperties { get; private set; }
        public double? Density { get; private set; }
    }

    public static class NominalMassProperties
    {
        // The mass properties of a design body, master or occurrence: from the facets of its
        // modeler body, seen through the occurrence's transform; none for an open body or an
        // object that is not a design body.
        public static BodyMassProperties? TryCreate(IEvaluation subject, bool includeHidden, double? density)
        {
            var body = subject as INominalBodyOcc;
            var form = body != null ? body.Master.Form as IBodyForm : null;
            if (form == null)
                return null;
            double volume;
            Point3D center;
            if (!OblaLio.Modeler.MassProperties.TryGetVolumeAndCenterOfMass(form.Body, out volume, out center))
                return null;
            Matrix transform = TransformOcc.GetTransformFromMaster(subject);
            double scale = transform.Scale;
            return new BodyMassProperties(new VolumeOrAreaProperties(volume * scale * scale * scale, transform * center), density);
        }
    }

    public static class ExtremePoints
    {
        // The point of the set furthest along dirA, then, among equals, along dirB, then dirC.
        public static bool TryGetExtremePoint(IEnumerable<Point3D> points, Direction dirA, Direction dirB, Direction dirC, out Point3D point)
        {
            point = Point3D.Origin;
            bool found = false;
            foreach (Point3D candidate in points)
            {
                if (!found || Compare(candidate, point, dirA, dirB, dirC) > 0)
                {
                    point = candidate;
                    found = true;
                }
            }
            return found;
        }

        static int Compare(Point3D a, Point3D b, params Direction[] directions)
        {
            Vector d = a - b;
            foreach (Direction direction in directions)
            {
                double along = Vector.Dot(d, direction.UnitVector);
                if (along > Accuracy.LengthAccuracy)
                    return 1;
                if (along < -Accuracy.LengthAccuracy)
                    return -1;
            }
            return 0;
        }

        // The facet vertices of a modeler body.
        public static IEnumerable<Point3D> GetFacetPoints(ISolidBody body)
        {
            foreach (IFaceRendering rendering in body.GetFacetRendering(null, null).FaceRendering.Values)
            {
                foreach (FacetVertex vertex in rendering.Vertices)
                    yield return vertex.Position;
            }
        }
    }
}

namespace OblaLio.Geometry
{
    public interface IHasExtremePoints
    {
        bool TryGetExtremePoint(Direction dirA, Direction dirB, Direction dirC, out Point3D point);
    }

    public interface IBoundedSpatialWithExtremePointsAndSpan : IBounded, ISpatial, IHasExtremePoints
    {
    }
}

namespace OblaLio.Modeler
{
    public enum CollisionType
    {
        None,
        Intersect,
        AInsideB,
        BInsideA,
        Same
    }

    public static class BodyCollision
    {
        // How two placed bodies meet, judged from their facet points: one is inside the other when
        // all its points lie in or on the other; they intersect when a point of either lies in or
        // on the other; otherwise they do not meet.
        public static CollisionType Classify(ISolidBody a, Matrix transformA, ISolidBody b, Matrix transformB)
        {
            bool allAInB, anyAInB, allBInA, anyBInA;
            Count(a, transformA, b, transformB, out allAInB, out anyAInB);
            Count(b, transformB, a, transformA, out allBInA, out anyBInA);
            if (allAInB && allBInA)
                return CollisionType.Same;
            if (allAInB)
                return CollisionType.AInsideB;
            if (allBInA)
                return CollisionType.BInsideA;
            return anyAInB || anyBInA ? CollisionType.Intersect : CollisionType.None;
        }

        static void Count(ISolidBody body, Matrix transform, ISolidBody other, Matrix otherTransform, out bool all, out bool any)
        {
            Matrix toOther = otherTransform.Inverse * transform;
            all = true;
            any = false;
            bool none = true;
            foreach (Point3D point in ExtremePoints.GetFacetPoints(body))
            {
                none = false;
                bool inside = other.ContainsPoint(toOther * point);
                all &= inside;
                any |= inside;
            }
            all &= !none;
        }
    }
}

namespace OblaLio.Geometry
{
    public static class SeparationHelper
    {
        // The closest points of two placed objects: among the extreme points of each object along
        // the axes and the points of the other projected from them, the pair closest together.
        public static void GetClosestPoints(IBoundedSpatialWithExtremePointsAndSpan a, Matrix transformA, IBoundedSpatialWithExtremePointsAndSpan b, Matrix transformB, out Point3D pointA, out Point3D pointB)
        {
            pointA = pointB = Point3D.Origin;
            double best = double.MaxValue;
            foreach (Point3D candidate in Candidates(a, transformA))
            {
                Point3D onB = transformB * b.ProjectPoint(transformB.Inverse * candidate);
                Point3D onA = transformA * a.ProjectPoint(transformA.Inverse * onB);
                double distance = (onB - onA).Magnitude;
                if (distance < best)
                {
                    best = distance;
                    pointA = onA;
                    pointB = onB;
                }
            }
        }

        static IEnumerable<Point3D> Candidates(IBoundedSpatialWithExtremePointsAndSpan subject, Matrix transform)
        {
            Direction[] axes = { Direction.DirX, Direction.DirY, Direction.DirZ };
            for (int i = 0; i < 3; i++)
            {
                foreach (int sign in new[] { 1, -1 })
                {
                    Point3D point;
                    Direction along = sign > 0 ? axes[i] : -axes[i];
                    if (subject.TryGetExtremePoint(along, axes[(i + 1) % 3], axes[(i + 2) % 3], out point))
                        yield return transform * point;
                }
            }
        }
    }
}

namespace OblaLio
{
    // The finish and rendering styles of design bodies, kept by master body.
    public static class BodyAppearance
    {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IEvaluation, int[]> styles = new System.Runtime.CompilerServices.ConditionalWeakTable<IEvaluation, int[]>();

        public static int GetFinishStyle(INominalBody body)
        {
            return Styles(body)[0];
        }

        public static void SetFinishStyle(INominalBody body, int style)
        {
            Styles(body)[0] = style;
        }

        public static int GetRenderingStyle(INominalBody body)
        {
            return Styles(body)[1];
        }

        public static void SetRenderingStyle(INominalBody body, int style)
        {
            Styles(body)[1] = style;
        }

        static int[] Styles(INominalBody body)
        {
            return styles.GetValue(Occurrence.GetMaster<IEvaluation>(body), key => new int[2]);
        }
    }
}
