// Stand-in for the CAD application (host): the modeler's topology interfaces (body, shell, face, loop, fin, edge, vertex) and small modeler values that the API calls.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    public interface ITopology : IModelerInternal
    {
        bool IsDeleted { get; }
        ISolidBody Body { get; }
        TopologyKey Key { get; }
    }

    public partial interface ISolidBody : ITopology, IBounded, ISpatial, ITransformable, IScalable, IDisposable, IBody, IBodyWithFaces
    {
        ICollection<IShell> Shells { get; }
        ICollection<IFace> Faces { get; }
        ICollection<IEdge> Edges { get; }
        ICollection<IVertex> Vertices { get; }
        bool IsManifold { get; }
        bool IsClosedBody { get; }
        ISolidBody Copy(CopyTracker tracker);
        IBodyRendering GetFacetRendering(ICollection<IFace> faces, TessellationInfo tessellation);
        Box GetExactCostlyBoundingBox(Matrix trans);
        void DeleteFaces(ICollection<IFace> faces, ICollection<IEdge> openedEdges, ICollection<IEdge> deletedEdges);
        void DeleteMergeableTopology(CopyTracker tracker);
    }

    public enum ShellType
    {
        Outer,
        Inner
    }

    public interface IShell : ITopology
    {
        ICollection<IFace> Faces { get; }
        ShellType Type { get; }
    }

    public interface IFace : ITopology, ITrimmedSurface
    {
        IList<ILoop> Loops { get; }
        ICollection<IEdge> Edges { get; }
        ICollection<IFace> AdjacentFaces { get; }
        bool IsReversed { get; }
        IFace GetAdjacentFace(IEdge edge);
        void ImprintCurve(ITrimmedCurve curve, CopyTracker tracker);
    }

    public interface ILoop : ITopology
    {
        IFace Face { get; }
        bool IsOuter { get; }
        IList<IFin> Fins { get; }
        IList<IEdge> Edges { get; }
    }

    public interface IFin : ITopology
    {
        ILoop Loop { get; }
        IEdge Edge { get; }
        bool IsReversed { get; }
    }

    // Manifold: the edge has a face on each side; OpenInside: a face on one side only.
    public enum EdgeType
    {
        Manifold,
        OpenInside
    }

    public interface IEdge : ITopology, ITrimmedCurve
    {
        Point3D MidPoint { get; }
        ICollection<IFace> Faces { get; }
        ICollection<IFin> Fins { get; }
        IVertex Start { get; }
        IVertex End { get; }
        bool IsReversed { get; }
        bool IsSmooth { get; }
        EdgeType Type { get; }
    }

    public interface IVertex : ITopology, IBounded, ISpatial
    {
        Point3D Position { get; }
        ICollection<IFace> Faces { get; }
        ICollection<IEdge> Edges { get; }
    }

    public enum AxisId
    {
        X,
        Y,
        Z
    }

    // The update state of a document object: its version and its identity.
    [Serializable]
    public struct ObjectId
    {
        private readonly int versionIndex;
        private readonly int value;

        public ObjectId(int versionIndex, int value)
        {
            this.versionIndex = versionIndex;
            this.value = value;
        }

        public int VersionIndex { get { return versionIndex; } }
        public int Value { get { return value; } }
    }
}
