using System;
using System.Collections.Generic;
using OblaLio.Geometry;
using OblaLio.Modeler;
using OblaLio.Collections;

namespace OblaLio.Api.V4.Modeler
{
    using OblaLio.Api.V4.Geometry;

    #region Single Call Helpers

    internal class BodySingleCall : RemoteObject
    {
        public Body CreatePlanarBody(Plane plane, ICollection<ITrimmedCurve> profile)
        {
            Argument.ObjectIsNotNull("plane", plane);
            Argument.ObjectIsNotNull("profile", profile);
            // An empty profile gives null, as documented, without taking write access.
            if (profile.Count == 0)
            {
                return null;
            }

            return Result(Access.Write, UseThread.Any, () => {
                var internalPlane = Plane.Unwrap("plane", plane);
                var internalProfile = TrimmedCurve.Unwrap("profile", profile);
                var body = CreateSection(internalPlane, internalProfile);
                return Body.Wrap(body);
            });
        }

        public Body ExtrudeProfile(Plane plane, ICollection<ITrimmedCurve> profile, double distance)
        {
            Argument.ObjectIsNotNull("plane", plane);
            Argument.ObjectIsNotNull("profile", profile);
            if (profile.Count == 0)
            {
                return null;
            }

            // A distance within length tolerance of zero counts as no extrusion and gives null.
            if (OblaLio.Geometry.Accuracy.LengthIsZero(distance))
            {
                return null;
            }

            return Result(Access.Write, UseThread.Any, () => {
                var internalPlane = Plane.Unwrap("plane", plane);
                var internalProfile = TrimmedCurve.Unwrap("profile", profile);
                var body = CreateSection(internalPlane, internalProfile);

                // The path is a single straight segment from the plane origin along its normal. A
                // negative distance points it against the normal. For example, a distance of 5
                // gives a segment from the origin to origin + 5·DirZ.
                var line = new OblaLio.Geometry.LineSegment(internalPlane.Origin, internalPlane.Origin + distance * internalPlane.DirZ);

                var path = CollectionHelper.Create<OblaLio.Geometry.ITrimmedCurve>(line);
                return Body.Wrap(SweepAlongPath(body, path));
            });
        }

        public Body SweepProfile(Plane plane, ICollection<ITrimmedCurve> profile, ICollection<ITrimmedCurve> path)
        {
            Argument.ObjectIsNotNull("plane", plane);
            Argument.ObjectIsNotNull("profile", profile);
            Argument.ObjectIsNotNull("path", path);
            if (profile.Count == 0)
            {
                return null;
            }
            if (path.Count == 0)
            {
                return null;
            }

            return Result(Access.Write, UseThread.Any, () => {
                var internalPlane = Plane.Unwrap("plane", plane);
                var internalProfile = TrimmedCurve.Unwrap("profile", profile);
                // The section is built before the path is unwrapped, so a bad profile is reported
                // before a bad path.
                var body = CreateSection(internalPlane, internalProfile);

                var internalPath = TrimmedCurve.Unwrap("path", path);
                return Body.Wrap(SweepAlongPath(body, internalPath));
            });
        }

        #region Internal

        private static ISolidBody CreateSection(IPlane plane, ICollection<OblaLio.Geometry.ITrimmedCurve> profile)
        {
            // Each section gets its own model, starting from an unbounded sheet on the plane.
            var model = DefaultModeler.Modeler.CreateModel();
            var body = model.CreateSheet(plane);

            var initialEdge = CollectionHelper.GetFirstMember(body.Edges);
            foreach (var curve in profile)
            {
                // The face list is copied before each imprint, because imprinting splits faces and
                // changes body.Faces while it is being walked.
                foreach (var face in CollectionHelper.Copy(body.Faces))
                {
                    face.ImprintCurve(curve, null);
                }
            }

            // If no curve split the sheet, nothing enclosed a region, so the profile counts as
            // open.
            if(body.Faces.Count == 1)
            {
                    body.Dispose();
                    throw new ArgumentException("The profile is not closed.");
            }

            // The faces on the sheet's original boundary edge are removed, so only regions
            // enclosed by the profile remain.
            body.DeleteFaces(initialEdge.Faces, null, null);
            if (body.Faces.Count > 1)
            {
                // With several regions left, the one region with an open inside edge is kept and
                // all the others are deleted. This assumes such an edge exists; when it does not,
                // the null edge fails on dereference.
                var badEdge = FindLaminarEdge(body);
                var badFace = CollectionHelper.GetSingleMember(badEdge.Faces);

                var goodFaces = new LazyList<IFace>(body.Faces);
                goodFaces.Remove(badFace);

                body.DeleteFaces(goodFaces.List, null, null);
            }

            // Merges split edges and faces left over from imprinting, so the section is minimal
            // before the sweep.
            body.DeleteMergeableTopology(null);
            return body;
        }

        private static IEdge FindLaminarEdge(ISolidBody body)
        {
            foreach (var edge in body.Edges)
            {
                if (edge.Type == EdgeType.OpenInside)
                {
                    return edge;
                }
            }
            return null;
        }

        private static ISolidBody SweepAlongPath(ISolidBody section, ICollection<OblaLio.Geometry.ITrimmedCurve> path)
        {
            ISolidBody body;
            // The section is disposed once the sweep is done, whether or not it succeeds. Only the
            // swept body outlives this call.
            using (section)
            {
                var model = DefaultModeler.Modeler.CreateModel();
                body = model.ExtrudeSketch(path, section, null, true);
            }
            return body;
        }
        #endregion
    }

    #endregion
}
