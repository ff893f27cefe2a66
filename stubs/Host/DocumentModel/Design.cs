// Stand-in for the CAD application (host): the design of a document, its parts and the components that place one part inside another.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio
{
    public interface IDesign : IEvaluation
    {
        ICollection<IPart> Parts { get; }
        IPart RootPart { get; }
    }

    public interface IRedlineDesign : IDesign
    {
    }

    public interface IPart : IEvaluation
    {
        new IDesign Parent { get; }
        ICollection<IComponent> Components { get; }
        ICollection<INominalBody> Bodies { get; }
        ICollection<IDatum> Datums { get; }
    }

    public interface IRedlinePart : IPart
    {
    }

    public interface IInstance : IEvaluation
    {
        IPart Source { get; }
        IPart SourceOccurrence { get; }
        T GetOccurrence<T>(T subject) where T : class;
    }

    public interface IComponent : IInstance
    {
        new IPart Parent { get; }
    }

    public interface ITransformInstance
    {
        Matrix Transform { get; set; }
    }

    // The design of a document: its parts (the main part first) and its drawings.
    public class Design : Evaluation, IDesign
    {
        internal Design(IEvalContext context)
            : base(context)
        {
        }

        public static IDesign GetDesign(IEvalContext context)
        {
            return ((Document)context.Document).Design;
        }

        public ICollection<IPart> Parts
        {
            get { return GetChildren<IPart>(); }
        }

        public IPart RootPart { get; internal set; }
    }

    public class Part : Evaluation, IPart, IHasMaterial
    {
        IMaterial overrideMaterial;

        internal Part(IDesign design, string name)
            : base(design)
        {
            Name = name;
        }

        public new IDesign Parent
        {
            get { return (IDesign)base.Parent; }
        }

        public ICollection<IComponent> Components
        {
            get { return GetChildren<IComponent>(); }
        }

        public ICollection<INominalBody> Bodies
        {
            get { return GetChildren<INominalBody>(); }
        }

        public ICollection<IDatum> Datums
        {
            get { return GetChildren<IDatum>(); }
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

        public override void Delete()
        {
            var design = (Design)Parent;
            if (design != null && design.RootPart == this)
                throw new InvalidOperationException("The main part cannot be deleted.");
            base.Delete();
        }
    }

    public static class PartHelper
    {
        // A new part of the design; the root part when isRoot is set.
        public static IPart CreatePart(IDesign design, string name, bool isRoot)
        {
            var part = new Part(design, name);
            if (isRoot)
                ((Design)design).RootPart = part;
            return part;
        }
    }

    // Places a template part inside a parent part with a transform; objects of the template are
    // seen through it as occurrences.
    public class Component : Evaluation, IComponent, ITransformInstance
    {
        readonly IPart source;
        readonly Dictionary<IEvaluation, IEvaluation> occurrences = new Dictionary<IEvaluation, IEvaluation>();
        Matrix transform;

        protected Component(IEvaluation parent, IPart source, Matrix transform)
            : base(CheckParent(parent, source))
        {
            this.source = source;
            this.transform = transform;
        }

        public static IComponent Create(IPart parent, IPart template)
        {
            return new Component(parent, Occurrence.GetMaster(template), Matrix.Identity);
        }

        public new IPart Parent
        {
            get { return base.Parent as IPart; }
        }

        public IPart Source
        {
            get { return source; }
        }

        public IPart SourceOccurrence
        {
            get { return GetOccurrence(source); }
        }

        public Matrix Transform
        {
            get { return transform; }
            set
            {
                transform = value;
                Changed();
            }
        }

        // The occurrence of an object of the template (itself perhaps an occurrence) as seen
        // through this component; the same object always gives the same occurrence.
        public T GetOccurrence<T>(T subject) where T : class
        {
            if (subject == null)
                return null;
            var original = (IEvaluation)subject;
            IEvaluation occurrence;
            lock (occurrences)
            {
                if (!occurrences.TryGetValue(original, out occurrence))
                {
                    occurrence = Occurrence.Create(this, original);
                    occurrences.Add(original, occurrence);
                }
            }
            return (T)(object)occurrence;
        }

        // The parent must not lie inside the template, or the part would contain itself.
        static IEvaluation CheckParent(IEvaluation parent, IPart source)
        {
            if (Contains(source, Occurrence.GetMaster(parent)))
                throw new ArgumentException("A part cannot contain itself.", "source");
            return parent;
        }

        static bool Contains(IPart part, IEvaluation target)
        {
            if (part == target)
                return true;
            foreach (IComponent component in part.Components)
            {
                if (component.Source != null && Contains(component.Source, target))
                    return true;
            }
            return false;
        }
    }
}
