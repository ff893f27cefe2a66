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
    /// Represents an edge of a body.
    /// </summary>
    /// <remarks> An edge is the topological representation of a curve.
    /// </remarks>
    public class Edge : Topology, ITrimmedCurve, IHasGeometry<Curve>, IHasGeometry, IBounded, ISpatial, IWrapper_ITrimmedCurve, IWrapper_IBounded, IWrapper_ISpatial
    {
        /// <summary>
        /// Wrappers are built through the Creator below, so this constructor stays internal;
        /// callers obtain an Edge from Wrap rather than constructing one directly.
        /// </summary>
        internal Edge(IModelerEdge subject)
            : base(subject)
        {
        }

        /// <summary>
        /// Gets the internal subject
        /// </summary>
        internal new IModelerEdge RawSubject
        {
            get { return (IModelerEdge) base.RawSubject; }
        }

        /// <summary>
        /// Goes through Unwrap with the name "this", so a wrapper whose subject cannot be unwrapped
        /// reports against the instance itself rather than against an argument.
        /// </summary>
        IModelerEdge Subject
        {
            get { return Unwrap("this", this); }
        }

        /// <summary>
        /// Wrap is routed through the shared Topology wrapper lookup and the result is cast back,
        /// so the Creator registered for IModelerEdge must always produce an Edge or this cast
        /// fails.
        /// </summary>
        internal static Edge Wrap(IModelerEdge subject)
        {
            return (Edge) Wrap((ITopology) subject);
        }

        /// <summary>
        /// Each element is wrapped with the single-item Wrap above, so the result follows the
        /// per-item behaviour of that method, including for null members.
        /// </summary>
        internal static ICollection<Edge> Wrap(ICollection<IModelerEdge> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static IList<Edge> Wrap(IList<IModelerEdge> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        /// <summary>
        /// The argument name is passed through so that an unwrap failure names the caller's
        /// parameter rather than an internal one.
        /// </summary>
        internal static IModelerEdge Unwrap(string argName, Edge wrapper)
        {
            return (IModelerEdge) Unwrap(argName, (Topology) wrapper);
        }

        /// <summary>
        /// The same argument name is used for every element, so an error from any member of the
        /// collection reports the collection's parameter name.
        /// </summary>
        internal static ICollection<IModelerEdge> Unwrap(string argName, ICollection<Edge> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<IModelerEdge> Unwrap(string argName, IList<Edge> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Returns True if the edge is smooth. A smooth edge has a tangent continuous
        /// underlying curve along its entire trimmed interval. If the underlying curve does not
        /// exist, this property always returns False.
        /// </summary>
        public bool IsSmooth
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=>(Subject.IsSmooth)); }
        }

        public ICollection<Face> Faces
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Face.Wrap(Subject.Faces)); }
        }

        public ICollection<Fin> Fins
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Fin.Wrap(Subject.Fins)); }
        }

        public Vertex StartVertex
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Vertex.Wrap(Subject.Start)); }
        }

        public Vertex EndVertex
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Vertex.Wrap(Subject.End)); }
        }

        public Shell Shell
        {
            get { 
                // Walks from the edge to a face, then to the face's body, to find the shell, so
                // the lookup depends on the edge having at least one face.
                return RemoteObject.Result(Access.Read, UseThread.Any, () => {
                                                                           ICollection<IModelerFace> faces = Subject.Faces;
                                                                           IModelerFace face;
                                                                           // An edge with no faces has no way to reach a body
                                                                           // here, so the property returns null instead of
                                                                           // looking any further.
                                                                           if (faces.Count > 0)
                                                                           {
                                                                               // Only the first face is checked, on the basis that
                                                                               // every face of an edge lies in the same shell; a
                                                                               // shell holding other faces of the edge would not be
                                                                               // found through them.
                                                                               face = CollectionHelper.GetFirstMember(faces);
                                                                               foreach (IShell shell in face.Body.Shells)
                                                                               {
                                                                                   if (shell.Faces.Contains(face))
                                                                                   {
                                                                                       return Shell.Wrap(shell);
                                                                                   }
                                                                               }
                                                                           }
                                                                           // Null is returned both when the edge has no faces
                                                                           // and when no shell of the body contains the chosen
                                                                           // face.
                                                                           return null;
                                                                       }); 
            }
        }

        /// <summary>
        /// Evaluates the closest point on the edge to the specified Point.
        /// </summary>
        public CurveEvaluation ProjectPoint(Point point)
        {
            // Like the other members, this call is routed through RemoteObject.Result with
            // Access.Read, so the subject is read under the same access guard.
            return RemoteObject.Result(Access.Read, UseThread.Any, () => new CurveEvaluation(((OblaLio.Geometry.IHasCurve)Subject).ProjectPoint(Point.Unwrap("point", point))));
        }

        /// <summary>
        ///     Gets the bounds of the geometry.
        /// </summary>
        public Interval Bounds
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=> Interval.Wrap(Subject.Interval)); }
        }

        /// <summary>
        /// Gets the length of the trimmed curve.
        /// </summary>
        public double Length
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Subject.Length); }
        }

        /// <summary>
        /// Gets the start point of the curve based on bounds.Start parameter value in this curve's parameterization.
        /// </summary>
        public Point StartPoint
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=> Point.Wrap(Subject.StartPoint)); }
        }

        /// <summary>
        /// Gets the end point of the curve at bounds.End parameter value in this curve's parameterization.
        /// </summary>
        public Point EndPoint
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Point.Wrap(Subject.EndPoint)); }
        }

        /// <summary>
        /// Gets the underlying geometry as an geometry.
        /// </summary>
        public Curve Geometry
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Curve.Wrap(Subject.Curve)); }
        }

        /// <summary>
        /// Gets the underlying geometry as an geometry.
        /// </summary>
        public TFilter GetGeometry<TFilter>() where TFilter:Curve
        {
            // The helper receives this wrapper, not the raw subject, so the filtering works on the
            // wrapped Curve types and the TFilter constraint applies to them.
            return RemoteObject.Result(Access.Read, UseThread.Any, () => TrimmedCurveHelper.GetCurve<TFilter>(this));
        }

        Geometry.Geometry IHasGeometry.Geometry
        {
            get { return Geometry; }
        }

        TFilter IHasGeometry.GetGeometry<TFilter>()
        {
            // The explicit interface version casts with "as", so a geometry that is not a TFilter
            // gives null rather than throwing.
            return this.Geometry as TFilter;
        }

        /// <summary>
        /// Determines if this trimmed curve has a flipped parameterization.
        /// </summary>
        public bool IsReversed
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=>Subject.IsReversed); }
        }

        /// <summary>
        /// Returns a box that bounds the object with optional transformation
        /// </summary>
        /// <param name="trans">Optional transformation to apply before bounding.</param>
        /// <returns>The box that bounds the object.</returns>
        public Box GetBoundingBox(Matrix trans)
        {
            // The helper is given this wrapper together with the optional transformation; how a
            // null transformation is handled is left to BoundedHelper.
            return RemoteObject.Result(Access.Read, UseThread.Any, () => BoundedHelper.GetBoundingBox(this, trans));
        }

        /// <summary>
        ///     Evaluates the closest point on the geometry to the specified point.
        /// </summary>
        Point ISpatial.ProjectPoint(Point point)
        {
            // This is an explicit implementation returning a Point, while the public ProjectPoint
            // returns a CurveEvaluation, so the result depends on how the instance is referenced.
            return RemoteObject.Result(Access.Read, UseThread.Any, () => SpatialHelper.ProjectPoint(this, point));
        }

        /// <summary>
        ///     Determines if the point is contained within this object.
        /// </summary>
        public bool ContainsPoint(Point point)
        {
            return RemoteObject.Result(Access.Read, UseThread.Any, () => SpatialHelper.ContainsPoint(this, point));
        }

        #region WrapperDetails

        /// <summary>
        /// Each wrapper interface exposes the same unwrapped subject, so the shared helpers can
        /// reach the modeler edge through whichever interface they accept.
        /// </summary>
        OblaLio.Geometry.ITrimmedCurve IWrapper_ITrimmedCurve.Subject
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
        /// The Extension attribute associates this creator with IModelerEdge, and the cast in
        /// Edge.Wrap depends on that mapping.
        /// </summary>
        [Extension(typeof (IModelerEdge))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Edge((IModelerEdge) subject);
            }
        }

        #endregion
    }
}
