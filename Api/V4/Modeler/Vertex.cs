namespace OblaLio.Api.V4.Modeler
{
    using System;
    using System.Collections.Generic;
    using Linq = System.Linq;
    using ModelerApi = OblaLio.Modeler;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Collections;
    
    /// <summary>A position at the start or end of an edge.</summary>
    public class Vertex : Topology, OblaLio.Api.V4.Geometry.IBounded, OblaLio.Api.V4.Geometry.ISpatial, IWrapper_IBounded, IWrapper_ISpatial
    {
        internal Vertex(ModelerApi.IVertex subject) : base(subject) { }
        
        internal new ModelerApi.IVertex RawSubject
        {
            get { return (ModelerApi.IVertex)base.RawSubject; }
        }
        
        private ModelerApi.IVertex Subject
        {
            get { return Unwrap("this", this); }
        }
        
        /// <summary>
        /// The cast holds only while the Creator below is registered for IVertex.
        /// </summary>
        internal new static Vertex Wrap(ModelerApi.IVertex subject)
        {
            return (Vertex)Topology.Wrap((ModelerApi.ITopology)subject);
        }
        
        internal static ICollection<Vertex> Wrap(ICollection<ModelerApi.IVertex> subjects)
        {
            return CollectionHelper.ConvertAll<ModelerApi.IVertex, Vertex>(subjects, Wrap);
        }
        
        internal static IList<Vertex> Wrap(IList<ModelerApi.IVertex> subjects)
        {
            return ListHelper.ConvertAll<ModelerApi.IVertex, Vertex>(subjects, Wrap);
        }
        
        internal static ModelerApi.IVertex Unwrap(string argName, Vertex wrapper)
        {
            return (ModelerApi.IVertex)Topology.Unwrap(argName, (Topology)wrapper);
        }
        internal static ICollection<ModelerApi.IVertex> Unwrap(string argName, ICollection<Vertex> wrappers)
        {
            return CollectionHelper.ConvertAll<Vertex, ModelerApi.IVertex>(wrappers, delegate(Vertex wrapper) { return Unwrap(argName, wrapper); });
        }
        
        internal static IList<ModelerApi.IVertex> Unwrap(string argName, IList<Vertex> wrappers)
        {
            return ListHelper.ConvertAll<Vertex, ModelerApi.IVertex>(wrappers, delegate(Vertex wrapper) { return Unwrap(argName, wrapper); });
        }
        
        /// <summary>Gets the position of the vertex.</summary>
        /// <remarks>
        /// <para>The position is the same as the start position of each edge that will be returned by the Edges property.</para>
        /// </remarks>
        public Point Position
        {
            get
            {
                return RemoteObject.Result<Point>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
                {
                    return Point.Wrap(Subject.Position);
                });
            }
        }
        
        /// <summary>Gets the faces that use the vertex.</summary>
        public ICollection<Face> Faces
        {
            get
            {
                return RemoteObject.Result<ICollection<Face>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
                {
                    return Face.Wrap(Subject.Faces);
                });
            }
        }
        
        /// <summary>Gets the edges that start at the vertex.</summary>
        public ICollection<Edge> Edges
        {
            get
            {
                return RemoteObject.Result<ICollection<Edge>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
                {
                    return Edge.Wrap(Subject.Edges);
                });
            }
        }
        
        /// <summary>Gets the shell that contains the vertex.</summary>
        /// <remarks>
        /// <para>If the shell has more than one face that uses the vertex, then only one of those faces will be used to get the shell.</para>
        /// <para>If the shell has no faces that use the vertex, then this property returns null.</para>
        /// </remarks>
        public Shell Shell
        {
            get
            {
                return RemoteObject.Result<Shell>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
                {
                    // Only the first face is checked; the doc comment accepts that choice when
                    // several faces use the vertex.
                    ICollection<ModelerApi.IFace> faces = Subject.Faces;
                    // A vertex with no faces skips the search and gets null.
                    if ((faces.Count > 0))
                    {
                        ModelerApi.IFace face = CollectionHelper.GetFirstMember<ModelerApi.IFace>(faces);
                        // The shell is found by asking each shell of the face's body whether it
                        // holds that face.
                        foreach (ModelerApi.IShell shell in face.Body.Shells)
                        {
                            if (shell.Faces.Contains(face))
                            {
                                return Shell.Wrap(shell);
                            }
                        }
                    }
                    // Also reached when no shell of the body lists the face.
                    return null;
                });
            }
        }
        
        /// <summary>Gets an axis-aligned bounding box that contains the object, transformed by the specified transformation.</summary>
        /// <param name="trans">The transformation to apply.</param>
        /// <returns>The axis-aligned bounding box that contains the object.</returns>
        public Box GetBoundingBox(Matrix trans)
        {
            return RemoteObject.Result<Box>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
            {
                // BoundedHelper receives this wrapper and reaches the modeler vertex through
                // IWrapper_IBounded.Subject below.
                return BoundedHelper.GetBoundingBox(this, trans);
            });
        }
        
        /// <summary>
        /// Explicit implementation, so ProjectPoint is reachable only through an ISpatial
        /// reference.
        /// </summary>
        Point ISpatial.ProjectPoint(Point point)
        {
            return RemoteObject.Result<Point>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
            {
                return SpatialHelper.ProjectPoint(this, point);
            });
        }
        
        /// <summary>Determines whether the object contains the specified point.</summary>
        public bool ContainsPoint(Point point)
        {
            return RemoteObject.Result<bool>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
            {
                return SpatialHelper.ContainsPoint(this, point);
            });
        }
        
        /// <summary>
        /// These explicit members give the geometry helpers the raw modeler vertex behind this
        /// wrapper.
        /// </summary>
        OblaLio.Geometry.IBounded IWrapper_IBounded.Subject
        {
            get { return this.Subject; }
        }
        
        OblaLio.Geometry.ISpatial IWrapper_ISpatial.Subject
        {
            get { return this.Subject; }
        }
        
        [ExtensionAttribute(typeof(ModelerApi.IVertex))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Vertex((ModelerApi.IVertex)subject);
            }
        }
    }
}
