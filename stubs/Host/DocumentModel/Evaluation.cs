// Stand-in for the CAD application (host): plain document objects - every object of a document is an evaluation with a parent, children, a context, a name and a moniker.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace OblaLio
{
    public interface IEvaluation
    {
        IEvaluation Parent { get; }
        IEvalContext Context { get; }
        bool IsDeleted { get; }
        bool IsImplicit { get; }
        IDefinition Definition { get; }
        IList<T> GetChildren<T>();
        void Delete();
    }

    public interface IEvalContext
    {
        IDocument Document { get; }
    }

    public interface IDefinition
    {
        Guid Id { get; }
        OblaLio.Modeler.ObjectId UpdateState { get; }
        OblaLio.Modeler.ObjectId ChangeState { get; }
    }

    public interface IHasMoniker<T>
    {
        IMoniker Moniker { get; }
    }

    public interface IMoniker
    {
        IEvaluation Resolve(IEvalContext context);
        ICollection<IEvaluation> ResolveSurvivors(IEvalContext context);
    }

    // The per-context appearance overrides an object holds for the objects shown inside it.
    public interface IHasVisualOverride : IEvaluation
    {
        bool? GetVisibilityOverride(IEvaluation subject);
        void SetVisibilityOverride(IEvaluation subject, bool? visible);
        Color? GetColorOverride(IEvaluation subject);
        void SetColorOverride(IEvaluation subject, Color? color);
    }

    public class Definition : IDefinition
    {
        static int lastNumber;
        readonly Guid id = Guid.NewGuid();
        readonly int number = System.Threading.Interlocked.Increment(ref lastNumber);
        int version;

        public Guid Id
        {
            get { return id; }
        }

        public OblaLio.Modeler.ObjectId UpdateState
        {
            get { return new OblaLio.Modeler.ObjectId(version, number); }
        }

        // The version the object's last change left it at.
        public OblaLio.Modeler.ObjectId ChangeState
        {
            get { return UpdateState; }
        }

        internal void Changed()
        {
            version++;
        }
    }

    // A master object of a document: it keeps its parent, its children in the order they were
    // added, its name and its appearance overrides.
    public abstract class Evaluation : IHasVisualOverride, IHasMoniker<IEvaluation>
    {
        readonly List<IEvaluation> children = new List<IEvaluation>();
        readonly Definition definition = new Definition();
        readonly EvalContext context;
        readonly Evaluation parent;
        readonly bool isImplicit;
        Dictionary<IEvaluation, bool?> visibilityOverrides;
        Dictionary<IEvaluation, Color?> colorOverrides;
        bool isDeleted;
        string name;

        // A top-level object of a document, such as its design or its layers.
        protected Evaluation(IEvalContext context)
        {
            this.context = (EvalContext)context;
            this.context.Register(this);
        }

        // An object added under a parent; an occurrence as parent stands for its master.
        protected Evaluation(IEvaluation parent, bool isImplicit = false)
        {
            this.parent = (Evaluation)Occurrence.GetMaster(parent);
            this.context = this.parent.context;
            this.isImplicit = isImplicit;
            this.parent.children.Add(this);
            this.context.Register(this);
            this.context.MarkModified();
        }

        public IEvaluation Parent
        {
            get { return parent; }
        }

        public IEvalContext Context
        {
            get { return context; }
        }

        public bool IsDeleted
        {
            get { return isDeleted; }
        }

        public bool IsImplicit
        {
            get { return isImplicit; }
        }

        public IDefinition Definition
        {
            get { return definition; }
        }

        public IMoniker Moniker
        {
            get { return new BasicMoniker(this); }
        }

        internal string Name
        {
            get { return name; }
            set
            {
                name = value;
                Changed();
            }
        }

        public IList<T> GetChildren<T>()
        {
            var result = new List<T>();
            foreach (IEvaluation child in children)
            {
                if (child is T)
                    result.Add((T)child);
            }
            return result;
        }

        public virtual void Delete()
        {
            if (isDeleted)
                return;
            foreach (IEvaluation child in new List<IEvaluation>(children))
                child.Delete();
            isDeleted = true;
            if (parent != null)
                parent.children.Remove(this);
            context.MarkModified();
        }

        // Records a change: the update state moves on and the document becomes modified.
        protected internal void Changed()
        {
            definition.Changed();
            context.MarkModified();
        }

        public bool? GetVisibilityOverride(IEvaluation subject)
        {
            bool? visible;
            if (visibilityOverrides != null && visibilityOverrides.TryGetValue(subject, out visible))
                return visible;
            return null;
        }

        public void SetVisibilityOverride(IEvaluation subject, bool? visible)
        {
            if (visibilityOverrides == null)
                visibilityOverrides = new Dictionary<IEvaluation, bool?>();
            if (visible.HasValue)
                visibilityOverrides[subject] = visible;
            else
                visibilityOverrides.Remove(subject);
            Changed();
        }

        public Color? GetColorOverride(IEvaluation subject)
        {
            Color? color;
            if (colorOverrides != null && colorOverrides.TryGetValue(subject, out color))
                return color;
            return null;
        }

        public void SetColorOverride(IEvaluation subject, Color? color)
        {
            if (colorOverrides == null)
                colorOverrides = new Dictionary<IEvaluation, Color?>();
            if (color.HasValue)
                colorOverrides[subject] = color;
            else
                colorOverrides.Remove(subject);
            Changed();
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(name) ? GetType().Name : GetType().Name + " " + name;
        }
    }

    // The context of one document: it knows the document and every object created in it, so a
    // moniker can find its object again.
    public class EvalContext : IEvalContext
    {
        readonly Document document;
        readonly Dictionary<Guid, Evaluation> objects = new Dictionary<Guid, Evaluation>();

        internal EvalContext(Document document)
        {
            this.document = document;
        }

        public IDocument Document
        {
            get { return document; }
        }

        internal void Register(Evaluation evaluation)
        {
            objects[evaluation.Definition.Id] = evaluation;
        }

        // An object of this document, or of another open one (the template of a component may
        // lie in another document).
        internal Evaluation Find(Guid id)
        {
            Evaluation evaluation = FindLocal(id);
            foreach (IDocument other in DocManager.Instance.Documents)
            {
                if (evaluation != null)
                    break;
                evaluation = ((EvalContext)DocManager.Instance.GetContext(other)).FindLocal(id);
            }
            return evaluation;
        }

        Evaluation FindLocal(Guid id)
        {
            Evaluation evaluation;
            if (objects.TryGetValue(id, out evaluation) && !evaluation.IsDeleted)
                return evaluation;
            return null;
        }

        internal void MarkModified()
        {
            document.IsModified = true;
        }
    }

    // The names of objects: a master keeps its own name, an occurrence shows its master's.
    public static class CaptionHelper
    {
        // The name, or when there is none and asked to, the empty text.
        public static string GetName(IEvaluation subject, bool allowEmpty)
        {
            string name;
            if (TryGetName(subject, out name))
                return name;
            if (allowEmpty)
                return string.Empty;
            throw new ArgumentException("The object has no name.", "subject");
        }

        public static bool TryGetName(IEvaluation subject, out string name)
        {
            var master = Occurrence.GetMaster(subject) as Evaluation;
            name = master != null ? master.Name : null;
            return !string.IsNullOrEmpty(name);
        }

        public static void SetName(IEvaluation subject, string name)
        {
            var master = Occurrence.GetMaster(subject) as Evaluation;
            if (master == null)
                throw new ArgumentException("The object cannot be named.", "subject");
            master.Name = name;
        }
    }
}
