using System;
using System.Collections.Generic;

using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using IModelerEdge = OblaLio.Modeler.IEdge;
using IModelerFace = OblaLio.Modeler.IFace;
using IShell = OblaLio.Modeler.IShell;
using ITopology = OblaLio.Modeler.ITopology;

namespace OblaLio.Api.V4.Modeler
{
    /// <summary>
    /// Represents a face of a body.
    /// </summary>
    public class Face : Topology, ITrimmedSurface, IHasGeometry<Surface>, IHasGeometry, IBounded, ISpatial, IWrapper_ITrimmedSurface, IWrapper_IBounded, IWrapper_ISpatial
    {
        /// <summary>
        /// Wrappers are built through the Creator below, so this constructor stays internal;
        /// callers obtain a Face from Wrap.
        /// </summary>
        internal Face(IModelerFace subject)
            : base(subject)
        {
        }

        /// <summary>
        /// Gets the internal subject
        /// </summary>
        internal new IModelerFace RawSubject
        {
            get { return (IModelerFace) base.RawSubject; }
        }

        IModelerFace Subject
        {
            get { return Unwrap("this", this); }
        }

        internal static Face Wrap(IModelerFace subject)
        {
            // This is cast back from the shared Topology wrapper lookup, so the Creator registered
            // for IModelerFace must always produce a Face.
            return (Face) Wrap((ITopology) subject);
        }

        internal static ICollection<Face> Wrap(ICollection<IModelerFace> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static IList<Face> Wrap(IList<IModelerFace> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static IModelerFace Unwrap(string argName, Face wrapper)
        {
            return (IModelerFace) Unwrap(argName, (Topology) wrapper);
        }

        internal static ICollection<IModelerFace> Unwrap(string argName, ICollection<Face> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<IModelerFace> Unwrap(string argName, IList<Face> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Returns a collection of the edges that make up the face.
        /// </summary>
        public ICollection<Edge> Edges
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=>Edge.Wrap(Subject.Edges)); }
        }

        /// <summary>
        /// Returns a collection of the loops that make up the face.
        /// </summary>
        public ICollection<Loop> Loops
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Loop.Wrap(Subject.Loops)); }
        }

        /// <summary>
        /// Returns a collection of the faces that are adjoining.
        /// </summary>
        public ICollection<Face> AdjacentFaces
        {
            // Wrap here resolves to Face.Wrap for collections, so the adjacent faces come back as
            // Face wrappers built by the same factory.
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Wrap(Subject.AdjacentFaces)); }
        }

        /// <summary>
        /// Gets the shell of this face.
        /// </summary>
        public Shell Shell
        {
            get
            {
                return RemoteObject.Result(Access.Read, UseThread.Any, () =>
                                                                       {
                                                                           // The subject is read once and reused, so the
                                                                           // containment test compares the same instance that
                                                                           // supplied the body.
                                                                           IModelerFace face = Subject;
                                                                           // Shells are searched in the order the body returns
                                                                           // them, and the first one that contains the face is
                                                                           // returned.
                                                                           foreach (IShell shell in face.Body.Shells)
                                                                           {
                                                                               if (shell.Faces.Contains(face))
                                                                                   return Shell.Wrap(shell);
                                                                           }
                                                                           // The result is null when no shell of the body lists
                                                                           // this face.
                                                                           return null;
                                                                       });
            }
        }

        /// <summary>
        /// Returns the face that lies on the other side of the given edge.
        /// </summary>
        /// <param name="edge">The edge shared between this face and the desired face.</param>
        public Face GetAdjacentFace(Edge edge)
        {
            // A null edge is rejected before any remote call, so it never reaches Edge.Unwrap or
            // the modeler.
            Argument.ObjectIsNotNull("edge", edge);
            return RemoteObject.Result(Access.Read, UseThread.Any, () => Wrap(Subject.GetAdjacentFace(Edge.Unwrap("edge", edge))));
        }

        /// <summary>
        /// Evaluates the closest point on the face's surface to the specified Point.
        /// </summary>
        public SurfaceEvaluation ProjectPoint(Point point)
        {
            // Reading Geometry goes through its own remote read, and the projection runs on the
            // subject inside RemoteObject.Result.
            return RemoteObject.Result(Access.Read, UseThread.Any, () => new SurfaceEvaluation(Geometry, ((OblaLio.Geometry.IHasSurface) Subject).ProjectPoint(Point.Unwrap("point", point))));
        }

        /// <summary>
        /// Gets the bounds of the geometry.
        /// </summary>
        public BoxUV BoxUV
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => BoxUV.Wrap(Subject.BoxUV)); }
        }

        /// <summary>
        /// Gets the area of the face.
        /// </summary>
        public double Area
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Subject.Area); }
        }

        /// <summary>
        /// Determines if the parameterization is within the geometry.
        /// </summary>
        public bool ContainsParam(PointUV param)
        {
            // This runs against the subject inside RemoteObject.Result, so it takes the same read
            // access that the other members use.
            return RemoteObject.Result(Access.Read, UseThread.Any, () => ((OblaLio.Geometry.ITrimmedSurface) Subject).ContainsParam(PointUV.Unwrap("param", param)));
        }

        /// <summary>
        /// Gets the underlying geometry as an geometry.
        /// </summary>
        public Surface Geometry
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=>Surface.Wrap(Subject.Surface)); }
        }

        /// <summary>
        /// Gets the underlying geometry as an geometry.
        /// </summary>
        public TFilter GetGeometry<TFilter>() where TFilter : Surface
        {
            return RemoteObject.Result(Access.Read, UseThread.Any, ()=>TrimmedSurfaceHelper.GetSurface<TFilter>(this));
        }

        Geometry.Geometry IHasGeometry.Geometry
        {
            get { return Geometry; }
        }

        TFilter IHasGeometry.GetGeometry<TFilter>()
        {
            // Returns null rather than throwing when the surface is not a TFilter.
            return this.Geometry as TFilter;
        }

        /// <summary>
        /// Determines if this trimmed surface has a flipped direction.
        /// </summary>
        public bool IsReversed
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=>( Subject.IsReversed)); }
        }

        /// <summary>
        /// Returns a box that bounds the object with optional transformation
        /// </summary>
        /// <param name="trans">Optional transformation to apply before bounding.</param>
        /// <returns>The box that bounds the object.</returns>
        public Box GetBoundingBox(Matrix trans)
        {
            return RemoteObject.Result(Access.Read, UseThread.Any, ()=>BoundedHelper.GetBoundingBox(this, trans));
        }

        /// <summary>
        ///     Evaluates the closest point on the geometry to the specified point.
        /// </summary>
        Point ISpatial.ProjectPoint(Point point)
        {
            return RemoteObject.Result(Access.Read, UseThread.Any, ()=>SpatialHelper.ProjectPoint(this, point));
        }

        /// <summary>
        ///     Determines if the point is contained within this object.
        /// </summary>
        public bool ContainsPoint(Point point)
        {
            return RemoteObject.Result(Access.Read, UseThread.Any, ()=>SpatialHelper.ContainsPoint(this, point));
        }

        #region WrapperDetails

        /// <summary>
        /// Each wrapper interface exposes the same unwrapped subject for use by the shared helpers.
        /// </summary>
        OblaLio.Geometry.ITrimmedSurface IWrapper_ITrimmedSurface.Subject
        {
            get { return Subject; }
        }

        OblaLio.Geometry.IBounded IWrapper_IBounded.Subject
        {
            get { return Subject; }
        }

        OblaLio.Geometry.ISpatial IWrapper_ISpatial.Subject
        {
            get { return Subject; }
        }

        /// <summary>
        /// The Extension attribute associates this creator with IModelerFace, and the cast in
        /// Face.Wrap depends on that mapping.
        /// </summary>
        [Extension(typeof (IModelerFace))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Face((IModelerFace) subject);
            }
        }

        #endregion
    }
}
