namespace OblaLio.Api.V4.Modeler
{
    using System;
    using System.Collections.Generic;
    using Linq = System.Linq;
    using ModelerApi = OblaLio.Modeler;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Geometry;
    using OblaLio.Collections;
    
    /// <summary>The shell of a topology body.</summary>
    public class Shell : Topology
    {
        /// <summary>
        /// Wrappers are created through Creator, so code gets a Shell from Wrap rather than from
        /// this constructor.
        /// </summary>
        internal Shell(ModelerApi.IShell subject) : base(subject) { }
        
        internal new ModelerApi.IShell RawSubject
        {
            get { return (ModelerApi.IShell)base.RawSubject; }
        }
        
        /// <summary>
        /// Every public read goes through Unwrap, so a wrapper that no longer maps to a modeler
        /// shell fails here rather than inside a remote call.
        /// </summary>
        private ModelerApi.IShell Subject
        {
            get { return Unwrap("this", this); }
        }
        
        /// <summary>
        /// Topology.Wrap picks the wrapper class by the subject's type, so the cast holds only
        /// while Creator below is registered for IShell.
        /// </summary>
        internal new static Shell Wrap(ModelerApi.IShell subject)
        {
            return (Shell)Topology.Wrap((ModelerApi.ITopology)subject);
        }
        
        internal static ICollection<Shell> Wrap(ICollection<ModelerApi.IShell> subjects)
        {
            return CollectionHelper.ConvertAll<ModelerApi.IShell, Shell>(subjects, Wrap);
        }
        
        internal static IList<Shell> Wrap(IList<ModelerApi.IShell> subjects)
        {
            return ListHelper.ConvertAll<ModelerApi.IShell, Shell>(subjects, Wrap);
        }
        
        internal static ModelerApi.IShell Unwrap(string argName, Shell wrapper)
        {
            return (ModelerApi.IShell)Topology.Unwrap(argName, (Topology)wrapper);
        }
        internal static ICollection<ModelerApi.IShell> Unwrap(string argName, ICollection<Shell> wrappers)
        {
            return CollectionHelper.ConvertAll<Shell, ModelerApi.IShell>(wrappers, delegate(Shell wrapper) { return Unwrap(argName, wrapper); });
        }
        
        internal static IList<ModelerApi.IShell> Unwrap(string argName, IList<Shell> wrappers)
        {
            return ListHelper.ConvertAll<Shell, ModelerApi.IShell>(wrappers, delegate(Shell wrapper) { return Unwrap(argName, wrapper); });
        }
        
        /// <summary>Gets the faces of the shell.</summary>
        public ICollection<Face> Faces
        {
            get
            {
                // Reads run through RemoteObject.Result with read access on any thread, and the
                // face wrappers are built inside that delegate.
                return RemoteObject.Result<ICollection<Face>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
                {
                    return Face.Wrap(Subject.Faces);
                });
            }
        }
        
        /// <summary>Gets the edges of the shell.</summary>
        public ICollection<Edge> Edges
        {
            get
            {
                return RemoteObject.Result<ICollection<Edge>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
                {
                    // A set is used because two adjacent faces share an edge, so a plain list
                    // would report each shared edge twice.
                    OblaLio.Collections.Set<ModelerApi.IEdge> edges = new OblaLio.Collections.Set<ModelerApi.IEdge>();
                    foreach (ModelerApi.IFace face in Subject.Faces)
                    {
                        edges.AddRange(face.Edges);
                    }
                    return Edge.Wrap(edges);
                });
            }
        }
        
        /// <summary>Gets the vertices of the shell.</summary>
        public ICollection<Vertex> Vertices
        {
            get
            {
                return RemoteObject.Result<ICollection<Vertex>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
                {
                    // Each vertex is reached from every edge that touches it, so the set keeps one
                    // entry per vertex; a closed box yields 8 vertices, not 48 edge ends.
                    OblaLio.Collections.Set<ModelerApi.IVertex> vertices = new OblaLio.Collections.Set<ModelerApi.IVertex>();
                    foreach (ModelerApi.IFace face in Subject.Faces)
                    {
                        foreach (ModelerApi.IEdge edge in face.Edges)
                        {
                            vertices.Add(edge.Start);
                            vertices.Add(edge.End);
                        }
                    }
                    return Vertex.Wrap(vertices);
                });
            }
        }
        
        /// <summary>Gets whether the shell is an inner shell or outer shell.</summary>
        public ShellType Type
        {
            get
            {
                // Any modeler shell type other than Inner or Outer is reported as Outer, so
                // callers never see a third value.
                return RemoteObject.Result<ShellType>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
                {
                switch (Subject.Type)
                {
                    case ModelerApi.ShellType.Inner:
                    {
                        return ShellType.Inner;
                    }
                    case ModelerApi.ShellType.Outer:
                    {
                        return ShellType.Outer;
                    }
                    default:
                    {
                        return ShellType.Outer;
                    }
                }
                });
            }
        }
        
        /// <summary>
        /// The attribute links this creator to IShell; without it, wrapping a shell subject has no
        /// creator to build a Shell.
        /// </summary>
        [ExtensionAttribute(typeof(ModelerApi.IShell))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Shell((ModelerApi.IShell)subject);
            }
        }
    }
}
