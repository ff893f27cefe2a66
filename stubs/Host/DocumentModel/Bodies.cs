// Stand-in for the CAD application (host): design bodies of a part, with a design face for each face and a design edge for each edge of their modeler body.
using System.Collections.Generic;
using System.Drawing;
using OblaLio.Geometry;
using OblaLio.Modeler;

namespace OblaLio
{
    /// <summary>
    /// A design body wraps a modeler body: creating a NominalBody builds a BodyForm that makes one
    /// NominalFace for each modeler face and one NominalEdge for each modeler edge, each edge with
    /// two EdgePoints. The constructor also registers the body in a ConditionalWeakTable keyed by
    /// the modeler body, so GetNominalBody can map back, and a later design body replaces an
    /// earlier one for the same modeler body. A design face's Edges and AdjacentFaces and an edge's
    /// Faces go through the form's dictionaries, giving a null entry for any modeler face or edge
    /// the form lacks. Transform and Scale act on the modeler body and then call Changed; bounding
    /// boxes come from the modeler objects, and an EdgePoint reads its edge's start or end point on
    /// each call.
    /// </summary>
    public enum FillStyle
    {
        Shaded,
        Transparent,
        Metal,
        Empty,
        Opaque,
        OpaqueMetal,
        Default
    }

    public interface IDesignForm
    {
        ISolidBody Body { get; }
        INominalFace GetDesignFace(IFace face);
        INominalEdge GetDesignEdge(IEdge edge);
    }

    public interface IBodyForm : IDesignForm
    {
        ISolidBody Body { get; }
    }

    public partial interface INominalBody : IHasLayer, IBounded
    {
        new IPart Parent { get; }
        ICollection<INominalFace> Faces { get; }
        ICollection<INominalEdge> Edges { get; }
        IDesignForm Form { get; }
        FillStyle FillStyle { get; set; }
    }

    public interface IDesignFace : IBoundedGeometric
    {
        IFace ModelerFace { get; }
    }

    public interface INominalFace : IDesignFace, IBounded
    {
        new INominalBody Parent { get; }
        ICollection<INominalEdge> Edges { get; }
        ICollection<INominalFace> AdjacentFaces { get; }
    }

    public interface IDesignEdge : IBoundedGeometric
    {
        IEdge ModelerEdge { get; }
        ICollection<IEdgePoint> GetEndPoints();
    }

    public interface INominalEdge : IDesignEdge, IBounded
    {
        new INominalBody Parent { get; }
        ICollection<INominalFace> Faces { get; }
    }

    // An end of a design edge; its parent is the edge.
    public interface IEdgePoint : IBoundedGeometric
    {
        Point3D Point { get; }
    }

    // A design body: a modeler body placed in a part, with its layer, colour, visibility,
    // material and fill style.
    public partial class NominalBody : LayeredEvaluation, INominalBody, IHasMaterial, ITransformable, IScalable, INominalBodyOcc, OblaLio.Geometry.IHasModificationLock
    {
        BodyForm form;
        FillStyle fillStyle;
        IMaterial overrideMaterial;

        IPart INominalBody.Parent
        {
            get { return (IPart)Parent; }
        }

        NominalBody(IPart parent, ISolidBody body, string name, ILayer layer)
            : base(parent, layer)
        {
            Name = name;
            form = new BodyForm(this, body);
            nominalBodies.Remove(body);
            nominalBodies.Add(body, this);
        }

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<ISolidBody, NominalBody> nominalBodies = new System.Runtime.CompilerServices.ConditionalWeakTable<ISolidBody, NominalBody>();

        // The design body that holds the modeler body, or null.
        public static NominalBody GetNominalBody(ISolidBody body)
        {
            NominalBody nominal;
            return body != null && nominalBodies.TryGetValue(body, out nominal) ? nominal : null;
        }

        // A layer of null puts the body on the document's default layer.
        public static INominalBody CreateComplete(IPart parent, ISolidBody body, string name, ILayer layer)
        {
            return new NominalBody(parent, body, name, layer);
        }

        public ICollection<INominalFace> Faces
        {
            get { return GetChildren<INominalFace>(); }
        }

        public ICollection<INominalEdge> Edges
        {
            get { return GetChildren<INominalEdge>(); }
        }

        public IDesignForm Form
        {
            get { return form; }
        }

        public FillStyle FillStyle
        {
            get { return fillStyle; }
            set
            {
                fillStyle = value;
                Changed();
            }
        }

        public IMaterial OverrideMaterial
        {
            get { return overrideMaterial; }
            set
            {
                overrideMaterial = value;
                Changed();
            }
        }

        public Box GetBoundingBox(Matrix trans)
        {
            return ((IBounded)form.Body).GetBoundingBox(trans);
        }

        public void Transform(Matrix trans)
        {
            ((ITransformable)form.Body).Transform(trans);
            Changed();
        }

        public void Scale(NonUniformScale scale)
        {
            ((IScalable)form.Body).Scale(scale);
            Changed();
        }

        public INominalBody Master
        {
            get { return this; }
        }

        public bool TryGetExtremePoint(Direction dirA, Direction dirB, Direction dirC, out Point3D point)
        {
            return ExtremePoints.TryGetExtremePoint(ExtremePoints.GetFacetPoints(form.Body), dirA, dirB, dirC, out point);
        }

        // Maps the faces and edges of the modeler body to the design faces and edges made for
        // them when the body was placed.
        class BodyForm : IBodyForm
        {
            readonly ISolidBody body;
            readonly Dictionary<IFace, NominalFace> faces = new Dictionary<IFace, NominalFace>();
            readonly Dictionary<IEdge, NominalEdge> edges = new Dictionary<IEdge, NominalEdge>();

            public BodyForm(NominalBody owner, ISolidBody body)
            {
                this.body = body;
                foreach (IFace face in body.Faces)
                    faces.Add(face, new NominalFace(owner, face));
                foreach (IEdge edge in body.Edges)
                    edges.Add(edge, new NominalEdge(owner, edge));
            }

            public ISolidBody Body
            {
                get { return body; }
            }

            public INominalFace GetDesignFace(IFace face)
            {
                NominalFace designFace;
                return face != null && faces.TryGetValue(face, out designFace) ? designFace : null;
            }

            public INominalEdge GetDesignEdge(IEdge edge)
            {
                NominalEdge designEdge;
                return edge != null && edges.TryGetValue(edge, out designEdge) ? designEdge : null;
            }
        }
    }

    public class NominalFace : Evaluation, INominalFace
    {
        readonly NominalBody body;
        readonly IFace face;

        internal NominalFace(NominalBody body, IFace face)
            : base(body)
        {
            this.body = body;
            this.face = face;
        }

        INominalBody INominalFace.Parent
        {
            get { return body; }
        }

        public IFace ModelerFace
        {
            get { return face; }
        }

        public ICollection<INominalEdge> Edges
        {
            get
            {
                var result = new List<INominalEdge>();
                foreach (IEdge edge in face.Edges)
                    result.Add(body.Form.GetDesignEdge(edge));
                return result;
            }
        }

        public ICollection<INominalFace> AdjacentFaces
        {
            get
            {
                var result = new List<INominalFace>();
                foreach (IFace other in face.AdjacentFaces)
                    result.Add(body.Form.GetDesignFace(other));
                return result;
            }
        }

        public Box GetBoundingBox(Matrix trans)
        {
            return ((IBounded)face).GetBoundingBox(trans);
        }
    }

    public class NominalEdge : Evaluation, INominalEdge
    {
        readonly NominalBody body;
        readonly IEdge edge;
        readonly EdgePoint start;
        readonly EdgePoint end;

        internal NominalEdge(NominalBody body, IEdge edge)
            : base(body)
        {
            this.body = body;
            this.edge = edge;
            start = new EdgePoint(this, true);
            end = new EdgePoint(this, false);
        }

        INominalBody INominalEdge.Parent
        {
            get { return body; }
        }

        public IEdge ModelerEdge
        {
            get { return edge; }
        }

        public ICollection<INominalFace> Faces
        {
            get
            {
                var result = new List<INominalFace>();
                foreach (IFace face in edge.Faces)
                    result.Add(body.Form.GetDesignFace(face));
                return result;
            }
        }

        public ICollection<IEdgePoint> GetEndPoints()
        {
            return new List<IEdgePoint> { start, end };
        }

        public Box GetBoundingBox(Matrix trans)
        {
            return ((IBounded)edge).GetBoundingBox(trans);
        }
    }

    public class EdgePoint : Evaluation, IEdgePoint
    {
        readonly NominalEdge edge;
        readonly bool isStart;

        internal EdgePoint(NominalEdge edge, bool isStart)
            : base(edge, true)
        {
            this.edge = edge;
            this.isStart = isStart;
        }

        public Point3D Point
        {
            get { return isStart ? edge.ModelerEdge.StartPoint : edge.ModelerEdge.EndPoint; }
        }
    }
}
