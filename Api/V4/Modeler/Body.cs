using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;
using OblaLio.Numeric;

namespace OblaLio.Api.V4.Modeler
{
    using OblaLio.Api.V4.Geometry;

    /// <summary>
    /// Public wrapper over an internal solid body. Every read goes through Result with read access,
    /// and the creation helpers take write access.
    /// </summary>
    public class Body : Topology, ITrimmedRegion, IBounded, ISpatial, IWrapper_IBounded, IWrapper_ISpatial, OblaLio.Api.V261.Geometry.IHasCollisionData
    {
        /// <summary>
        /// The body as it stands, for collisions.
        /// </summary>
        OblaLio.Api.V261.Geometry.TransformedData<ISolidBody> OblaLio.Api.V261.Geometry.IHasCollisionData.TransformedData
        {
            get { return new OblaLio.Api.V261.Geometry.TransformedData<ISolidBody> { Transform = OblaLio.Geometry.Matrix.Identity, Data = Subject }; }
        }

        #region Wrapping/Unwrapping

        internal Body(ISolidBody subject)
            : base(subject) { }

        internal new ISolidBody RawSubject { get { return (ISolidBody)base.RawSubject; } }

        /// <summary>
        /// Unwraps through the argument-checking path under the name "this", so a wrapper with no
        /// usable subject fails the same way a bad argument would.
        /// </summary>
        internal ISolidBody Subject { get { return Unwrap("this", this); } }

        internal static Exception FacesFromWrongBody
        {
            get { return new ArgumentException("The faces do not all belong to the body."); }
        }

        internal static Exception InconsistentBodies
        {
            get { return new ArgumentException("The bodies are not consistent with each other."); }
        }

        /// <summary>
        /// The tracker of the design body that holds the modeler body, or null for a body of no design.
        /// </summary>
        internal static OblaLio.Modeler.ITracker GetBodyTracker(ISolidBody body)
        {
            OblaLio.INominalBody nominalBody = OblaLio.NominalBody.GetNominalBody(body);
            return nominalBody == null ? null : new OblaLio.Modeler.BodyTracker(nominalBody);
        }

        /// <summary>
        /// Topology.Wrap picks the wrapper type via the registered Creator, so the cast holds only
        /// for ISolidBody subjects.
        /// </summary>
        internal static new Body Wrap(ISolidBody subject)
        {
            return (Body)Topology.Wrap(subject);
        }
        internal static ICollection<Body> Wrap(ICollection<ISolidBody> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }
        internal static IList<Body> Wrap(IList<ISolidBody> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }
        internal static ISolidBody Unwrap(string argName, Body wrapper)
        {
            return (ISolidBody)Topology.Unwrap(argName, wrapper);
        }
        internal static ICollection<ISolidBody> Unwrap(string argName, ICollection<Body> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }
        internal static IList<ISolidBody> Unwrap(string argName, IList<Body> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        #endregion

        #region Wrapper Creator

        /// <summary>
        /// Registered for ISolidBody so that Topology.Wrap builds a Body, not a plain Topology, for
        /// solid bodies.
        /// </summary>
        [Extension(typeof(ISolidBody))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Body((ISolidBody)subject);
            }
        }

        #endregion

        #region Single Call Helper

        /// <summary>
        /// Builds a new helper on every access, so the static creation methods share no state
        /// between calls.
        /// </summary>
        private static BodySingleCall SingleCall { get { return new BodySingleCall(); } }

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether all faces of the body form a closed shell.
        /// </summary>
        public bool IsClosed
        {
            get { return Result(Access.Read, UseThread.Any, () => Subject.IsClosedBody); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a copy of this body.
        /// </summary>
        /// <param name="oldFaceToNewFace">If non-null, is filled with the mappings from faces in
        /// the original body to faces in the copied body.</param>
        /// <param name="oldEdgeToNewEdge">If non-null, is filled with the mappings from edges in
        /// the original body to edges in the copied body.</param>
        /// <returns>An exact copy of the original body.</returns>
        public Body CreateCopy(IDictionary<Face, Face> oldFaceToNewFace, IDictionary<Edge, Edge> oldEdgeToNewEdge)
        {
            // Tracking is requested only for the maps the caller asked for. With both maps null no
            // tracker is made and the copy runs untracked.
            var options = TrackerOptions.None;
            if (oldFaceToNewFace != null) options |= TrackerOptions.OldToNewFaces;
            if (oldEdgeToNewEdge != null) options |= TrackerOptions.OldToNewEdges;
            var tracker = options == TrackerOptions.None ? null : new CopyTracker(options);
            var subject = Result(Access.Read, UseThread.Any, () => Subject.Copy(tracker));
            if (tracker != null) {
                if (oldFaceToNewFace != null) {
                    // Walks the new body's faces and asks the tracker for each one's source.
                    // Existing entries in the caller's map are overwritten, not cleared first.
                    foreach (var newFace in subject.Faces) {
                        oldFaceToNewFace[Face.Wrap(tracker.GetOldFace(newFace))] = Face.Wrap(newFace);
                    }
                }
                if (oldEdgeToNewEdge != null) {
                    foreach (var newEdge in subject.Edges) {
                        oldEdgeToNewEdge[Edge.Wrap(tracker.GetOldEdge(newEdge))] = Edge.Wrap(newEdge);
                    }
                }
            }
            return Wrap(subject);
        }

        /// <summary>
        /// Creates a body from copies of some of this body's faces.
        /// </summary>
        /// <param name="faces">The faces of this body to copy.</param>
        /// <param name="faceMap">Filled with the mappings from the given faces to their copies.</param>
        /// <param name="edgeMap">Filled with the mappings from this body's edges to their copies.</param>
        /// <returns>A new body holding copies of the faces.</returns>
        public Body CopyFaces(ICollection<Face> faces, out IDictionary<Face, Face> faceMap, out IDictionary<Edge, Edge> edgeMap)
        {
            Argument.ObjectIsNotNull("faces", faces);
            var internalFaces = Face.Unwrap("faces", faces);
            var tracker = new CopyTracker(TrackerOptions.OldToNewFaces | TrackerOptions.OldToNewEdges);
            var subject = Result(Access.Read, UseThread.Any, () => Subject.CopyFaces(internalFaces, tracker));
            faceMap = new Dictionary<Face, Face>();
            edgeMap = new Dictionary<Edge, Edge>();
            foreach (var newFace in subject.Faces)
                faceMap[Face.Wrap(tracker.GetOldFace(newFace))] = Face.Wrap(newFace);
            foreach (var newEdge in subject.Edges)
                edgeMap[Edge.Wrap(tracker.GetOldEdge(newEdge))] = Edge.Wrap(newEdge);
            return Wrap(subject);
        }

        /// <summary>
        /// Retrieves faceted representations for a body or an individual face of a body.
        /// </summary>
        /// <param name="faces">The faces for which the faceted representation is required or <c>null*</c>
        /// for the entire body.</param>
        /// <param name="facetSense">Determines if any transformation is applied to the faceted data.</param>
        /// <param name="surfaceDeviation">The maximum deviation of the facets to the exact body (length unit).</param>
        /// <param name="angleDeviation">The maximum deviation of the facets to the exact body (radians).</param>
        /// <returns>A dictionary of <see cref="Face">Faces</see> to <see cref="FaceTessellation">face renderings</see>.</returns>
        public IDictionary<Face, FaceTessellation> GetTessellation(ICollection<Face> faces, FacetSense facetSense, double surfaceDeviation, double angleDeviation)
        {
            // A null collection stays null and means the whole body. It is passed through to the
            // facet call unchanged.
            var internalFaces = Face.Unwrap("faces", faces);
            if (internalFaces != null) {
                var body = Subject;
                foreach (var face in internalFaces) {
                    // Each face is compared against this body's subject. One foreign face rejects
                    // the whole request before any faceting work starts.
                    if (face.Body != body) throw new ArgumentException("Faces must belong to this body.","faces");
                }
            }
            Argument.LengthIsPositive("surfaceDeviation", surfaceDeviation);
            Argument.AngleIsPositive("angleDeviation", angleDeviation);
            return Result(Access.Read, UseThread.Any, () => {
                // The public angle is in radians, but the internal tessellation settings are built
                // from the degree value.
                var internalRendering = Subject.GetFacetRendering(internalFaces, new OblaLio.Geometry.TessellationInfo(surfaceDeviation, angleDeviation.ToDegrees()));
                var rendering = new Dictionary<Face, FaceTessellation>();
                foreach (var pair in internalRendering.FaceRendering) {
                    // facetSense is applied per face when the internal rendering is converted.
                    rendering[Face.Wrap(pair.Key)] = new FaceTessellation(pair.Value, facetSense);
                }
                return rendering;
            });
        }

        /// <summary>
        /// Gets the shells that comprise the body.
        /// </summary>
        public ICollection<Shell> Shells
        {
            get { return Result(Access.Read, UseThread.Any, () => Shell.Wrap(Subject.Shells)); }
        }

        /// <summary>
        /// Gets all faces that comprise the body.
        /// </summary>
        public ICollection<Face> Faces
        {
            get { return Result(Access.Read, UseThread.Any, () => Face.Wrap(Subject.Faces)); }
        }

        /// <summary>
        /// Gets all edges that comprise the body.
        /// </summary>
        public ICollection<Edge> Edges
        {
            get { return Result(Access.Read, UseThread.Any, () => Edge.Wrap(Subject.Edges)); }
        }

        /// <summary>
        /// Gets all vertices that comprise the body.
        /// </summary>
        public ICollection<Vertex> Vertices
        {
            get
            {
                return Result(Access.Read, UseThread.Any, () => {
                    // The body's vertices are gathered from edge endpoints. A set keeps a vertex
                    // shared by several edges to one entry, so a vertex that sits on no edge is
                    // never reported.
                    var internalVertices = new Set<IVertex>();
                    foreach (var edge in Subject.Edges)
                    {
                        internalVertices.Add(edge.Start);
                        internalVertices.Add(edge.End);
                    }
                    return Vertex.Wrap(internalVertices);
                });
            }
        }

        /// <summary>
        /// Creates a new planar body from a profile.
        /// </summary>
        /// <param name="plane">The plane on which the body is created.</param>
        /// <param name="profile">The curves that define the body's profile.</param>
        /// <returns>The body created from the profile or <c>null</c> if no profile is provided.</returns>
        /// <remarks>Curves do not have to be trimmed to their intersections. Curves that do not intersect the
        /// plane are ignored.</remarks>
        public static Body CreatePlanarBody(Plane plane, ICollection<ITrimmedCurve> profile)
        {
            return SingleCall.CreatePlanarBody(plane, profile);
        }

        /// <summary>
        /// Extrudes a new body in the direction normal to a plane.
        /// </summary>
        /// <param name="plane">The plane on which the body is created.</param>
        /// <param name="profile">The curves that define the body's profile.</param>
        /// <param name="distance">The extrusion distance.</param>
        /// <returns>The body created from the profile or <c>null</c> if no profile is provided or the
        /// extrusion distance is zero.</returns>
        /// <remarks>Curves do not have to be trimmed to their intersections. Curves that do not intersect the
        /// plane are ignored. A positive distance is in the positive direction of the plane normal.</remarks>
        public static Body ExtrudeProfile(Plane plane, ICollection<ITrimmedCurve> profile, double distance)
        {
            return SingleCall.ExtrudeProfile(plane, profile, distance);
        }

        /// <summary>
        /// Sweeps the profile along a curve path.
        /// </summary>
        /// <param name="plane">The plane on which the body is created.</param>
        /// <param name="profile">The curves that define the body's profile.</param>
        /// <param name="path">The curves that define the body's path.</param>
        /// <returns>The body created from the sweep or <c>null</c> if no profile is provided or
        /// no path is provided.</returns>
        /// <remarks>Curves do not have to be trimmed to their intersections. Curves that do not intersect the
        /// plane are ignored. The path must exist in a plane parallel to the profile. The start point of
        /// the path must exist in the plane containing the profile.
        /// The path must be designed such that the area defined by the profile does not collide
        /// with itself when being swept along the path.</remarks>
        public static Body SweepProfile(Plane plane, ICollection<ITrimmedCurve> profile, ICollection<ITrimmedCurve> path)
        {
            return SingleCall.SweepProfile(plane, profile, path);
        }

        #endregion

        #region Mass Properties

        /// <summary>
        /// Gets the volume of the body.
        /// </summary>
        public double Volume
        {
            get
            {
                return Result(Access.Read, UseThread.Any, delegate
                {
                    double volume;
                    OblaLio.Geometry.Point3D centerOfMass;
                    // When volume and centre of mass cannot be computed, the volume reads as 0
                    // instead of throwing. The centre of mass is discarded.
                    return MassProperties.TryGetVolumeAndCenterOfMass(Subject, out volume, out centerOfMass) ? volume : 0;
                });
            }
        }

        /// <summary>
        /// Gets the surface area of the body.
        /// </summary>
        public double SurfaceArea
        {
            get
            {
                return Result(Access.Read, UseThread.Any, delegate
                {
                    // The total is the plain sum of each face's area. A body with no faces gives
                    // 0.
                    double area = 0;
                    foreach (var face in Subject.Faces)
                    {
                        area += face.Area;
                    }

                    return area;
                });
            }
        }

        #endregion

        #region ISpatial Members

        /// <summary>
        /// Gets the bounding box of the object given a matrix (useful for transfering across planes).
        /// </summary>
        /// <param name="trans">The transformation.</param>
        /// <returns>The bounding box.</returns>
        public Box GetBoundingBox(Matrix trans)
        {
            // Uses the exact bounding box, which is costlier, computed in the frame given by
            // trans.
            return Result(Access.Read, UseThread.Any, () => Box.Wrap(Subject.GetExactCostlyBoundingBox(Matrix.Unwrap("trans", trans))));
        }

        /// <summary>
        /// Gets the poitn on the object that is closest to a query point.
        /// </summary>
        /// <param name="point">The query point.</param>
        /// <returns>The closest point on an object.</returns>
        public Point ProjectPoint(Point point)
        {
            return Result(Access.Read, UseThread.Any, () => SpatialHelper.ProjectPoint(this, point));
        }

        /// <summary>
        /// Determines if the object contains a point.
        /// </summary>
        /// <param name="point">The query point to test containment over.</param>
        public bool ContainsPoint(Point point)
        {
            return Result(Access.Read, UseThread.Any, () => SpatialHelper.ContainsPoint(this, point));
        }

        #endregion

        #region IBounded Members

        /// <summary>
        /// Exposes the internal subject so that shared IBounded and ISpatial helpers can work on it
        /// directly.
        /// </summary>
        OblaLio.Geometry.IBounded IWrapper_IBounded.Subject { get { return Subject; } }

        #endregion

        #region ISpatial Members

        OblaLio.Geometry.ISpatial IWrapper_ISpatial.Subject { get { return Subject; } }

        #endregion
    }
}
