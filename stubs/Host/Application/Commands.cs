// Stand-in for the CAD application (host): plain commands that the API runs against a window or a document.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;
using OblaLio.Numeric;
using OblaLio.UserInterface;

namespace OblaLio.Commands
{
    public static class ZoomExtents
    {
        // Fits the view to the scene, or to the selection when fitSelection is set and something
        // is selected; keepScale only recentres the view.
        public static void Execute(IInteractionWindow window, bool animate, bool fitSelection, bool keepScale)
        {
            if (window == null)
                throw new ArgumentNullException("window");
            Box box = Box.Empty;
            if (fitSelection)
            {
                foreach (IEvaluation item in window.RootContext.Selection)
                    GraphicsView.AddBoxes(item, ref box);
            }
            if (box.IsEmpty)
                box = window.ActiveView.SceneBox;
            if (box.IsEmpty)
                return;
            if (keepScale)
            {
                Matrix projection = window.ActiveView.Projection;
                Point3D center = projection * box.Center;
                window.ActiveView.SetViewProjection(Matrix.CreateTranslation(Point3D.Origin - center) * projection, false, animate);
            }
            else
            {
                window.ActiveView.ZoomTo(box);
            }
        }
    }

    // Deletes objects and takes them out of the window's selection.
    public class DeleteObjectsCommand : SessionCommand
    {
        readonly IInteractionWindow window;
        readonly ICollection<IEvaluation> subjects;

        public DeleteObjectsCommand(IInteractionWindow window, ICollection<IEvaluation> subjects)
            : base("Delete")
        {
            if (subjects == null)
                throw new ArgumentNullException("subjects");
            this.window = window;
            this.subjects = subjects;
        }

        public static void Execute(IInteractionWindow window, IEvaluation subject)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            Execute(window, new[] { subject });
        }

        public static void Execute(IInteractionWindow window, ICollection<IEvaluation> subjects)
        {
            Session.Current.ExecuteCommand(new DeleteObjectsCommand(window, subjects));
        }

        protected internal override bool Run()
        {
            foreach (IEvaluation subject in subjects)
            {
                if (subject != null && !subject.IsDeleted)
                    subject.Delete();
            }
            if (window != null)
            {
                List<IEvaluation> kept = new List<IEvaluation>();
                foreach (IEvaluation item in window.RootContext.Selection)
                {
                    if (!item.IsDeleted)
                        kept.Add(item);
                }
                if (kept.Count != window.RootContext.Selection.Count)
                    window.RootContext.Selection = kept;
            }
            return true;
        }
    }

    public static class DeleteLayerCommand
    {
        // Deletes the layers of that name in the window's document; what lay on them moves to
        // the default layer.
        public static void Execute(IInteractionWindow window, string name)
        {
            if (window == null)
                throw new ArgumentNullException("window");
            IPresentation presentation = Presentation.GetPresentation(window.Object);
            List<ILayer> doomed = new List<ILayer>();
            foreach (ILayer layer in presentation.Layers)
            {
                if (layer.Name == name && !ReferenceEquals(layer, presentation.DefaultLayer))
                    doomed.Add(layer);
            }
            if (doomed.Count == 0)
                return;
            Session.Current.StartCommand("Delete Layer");
            try
            {
                MoveToDefaultLayer(Design.GetDesign(window.Object.Context), doomed, presentation.DefaultLayer);
                foreach (ILayer layer in doomed)
                    layer.Delete();
                if (doomed.Contains(window.RootContext.ActiveLayer))
                    window.RootContext.ActiveLayer = null;
            }
            finally
            {
                Session.Current.EndCommand();
            }
        }

        static void MoveToDefaultLayer(IEvaluation subject, List<ILayer> doomed, ILayer defaultLayer)
        {
            IHasLayer layered = subject as IHasLayer;
            if (layered != null && !(subject is ILayer) && doomed.Contains(layered.Layer))
                layered.Layer = defaultLayer;
            foreach (IEvaluation child in subject.GetChildren<IEvaluation>())
                MoveToDefaultLayer(child, doomed, defaultLayer);
        }
    }

    public static class UserSetUnitsCommand
    {
        public static void Execute(IEvaluation subject, Units units, Units alternateUnits)
        {
            Execute(subject, units, alternateUnits, false, true);
        }

        // Sets the units the object is shown in: those of a drawing sheet that has units of its
        // own, otherwise the document's.
        public static void Execute(IEvaluation subject, Units units, Units alternateUnits, bool asSessionCommand, bool updateDisplays)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            if (DocumentUnitHelper.HasIndependentOverrideUnits(subject) == true)
                Execute(subject, units, alternateUnits, asSessionCommand, updateDisplays, true);
            else
                Execute(Design.GetDesign(subject.Context), units, alternateUnits, asSessionCommand, updateDisplays, false);
        }

        // Sets the units of the document, or of a drawing sheet, which then has units of its own
        // or follows the document's. A null alternate keeps the current alternate units.
        public static void Execute(IEvaluation subject, Units units, Units alternateUnits, bool asSessionCommand, bool updateDisplays, bool overridesDocumentUnits)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            if (units == null)
                throw new ArgumentNullException("units");
            Run(asSessionCommand, updateDisplays, delegate
            {
                DocumentUnitHelper.SetUnits(subject, units, alternateUnits, overridesDocumentUnits);
            });
        }

        // Sets the units new documents get, from the units the user set them in: the user's
        // settings keep them as the default and alternate units (a null alternate keeps the
        // current one). They override no document's units, so overridesDocumentUnits is null.
        public static void Execute(IObjectUnits objectUnits, Units units, Units alternateUnits, bool asSessionCommand, bool updateDisplays, bool? overridesDocumentUnits)
        {
            if (objectUnits == null)
                throw new ArgumentNullException("objectUnits");
            if (units == null)
                throw new ArgumentNullException("units");
            if (overridesDocumentUnits.HasValue)
                throw new ArgumentException("The default units override no document's units.", "overridesDocumentUnits");
            Run(asSessionCommand, updateDisplays, delegate
            {
                UserSettings.Default.DefaultUnits = units;
                if (alternateUnits != null)
                    UserSettings.Default.DefaultAlternateUnits = alternateUnits;
            });
        }

        // As a session command the change is a command of its own; otherwise it joins the running one.
        static void Run(bool asSessionCommand, bool updateDisplays, Action change)
        {
            if (asSessionCommand)
                Session.Current.StartCommand("Units");
            try
            {
                change();
            }
            finally
            {
                if (asSessionCommand)
                    Session.Current.EndCommand();
            }
            if (updateDisplays)
                GraphicsSceneContext.UpdateDisplays();
        }
    }

    public class CommandResults
    {
        readonly List<INominalBody> nominalBodies = new List<INominalBody>();

        public ICollection<INominalBody> NominalBodies
        {
            get { return nominalBodies.ToArray(); }
        }

        internal void SetNominalBodies(IEnumerable<INominalBody> bodies)
        {
            nominalBodies.Clear();
            nominalBodies.AddRange(bodies);
        }
    }

    public class IntersectOptions
    {
        public enum IntersectOperationType
        {
            Intersect,
            Subtract
        }

        public IntersectOperationType Operation { get; set; }
    }

    // Body booleans need a solid modeler, which the stand-in does not have. What it can answer
    // honestly is the case of bodies whose boxes are apart, which cannot touch.
    static class BodyBoxes
    {
        internal static bool AreApart(INominalBody a, INominalBody b)
        {
            return Box.Intersect(a.GetBoundingBox(Matrix.Identity), b.GetBoundingBox(Matrix.Identity)).IsEmpty;
        }

        internal static NotSupportedException NoModeler(string operation)
        {
            return new NotSupportedException("The stand-in application has no solid modeler to " + operation + " bodies that may overlap.");
        }
    }

    // Merges the first body with the others; fails when no other body touches it.
    public class MergeBodiesCommand : SessionCommand
    {
        readonly InteractionContext context;
        readonly List<INominalBody> bodies;
        readonly bool keepToolBodies;
        readonly CommandResults results;

        public MergeBodiesCommand(InteractionContext context, ICollection<INominalBody> bodies, bool keepToolBodies, CommandResults results)
            : base("Merge")
        {
            if (bodies == null)
                throw new ArgumentNullException("bodies");
            this.context = context;
            this.bodies = new List<INominalBody>(bodies);
            this.keepToolBodies = keepToolBodies;
            this.results = results ?? new CommandResults();
        }

        protected internal override bool Run()
        {
            results.SetNominalBodies(bodies);
            if (bodies.Count < 2)
                return false;
            INominalBody target = bodies[0];
            for (int i = 1; i < bodies.Count; i++)
            {
                if (!ReferenceEquals(bodies[i], target) && !BodyBoxes.AreApart(target, bodies[i]))
                    throw BodyBoxes.NoModeler("merge");
            }
            return false;
        }
    }

    // Intersects the targets with the tools, or subtracts the tools from them.
    public class IntersectBodiesCommand : SessionCommand
    {
        readonly List<INominalBody> targets;
        readonly List<INominalBody> tools;
        readonly IntersectOptions options;
        readonly CommandResults results;

        public IntersectBodiesCommand(ICollection<INominalBody> targets, ICollection<INominalBody> tools, CommandResults results)
            : this(targets, tools, new IntersectOptions(), results)
        {
        }

        public IntersectBodiesCommand(ICollection<INominalBody> targets, ICollection<INominalBody> tools, IntersectOptions options, CommandResults results)
            : base("Intersect")
        {
            if (targets == null)
                throw new ArgumentNullException("targets");
            if (tools == null)
                throw new ArgumentNullException("tools");
            this.targets = new List<INominalBody>(targets);
            this.tools = new List<INominalBody>(tools);
            this.options = options ?? new IntersectOptions();
            this.results = results ?? new CommandResults();
        }

        // With every tool apart from every target, a subtraction leaves the targets as they are
        // and an intersection leaves nothing.
        protected internal override bool Run()
        {
            foreach (INominalBody target in targets)
            {
                foreach (INominalBody tool in tools)
                {
                    if (!BodyBoxes.AreApart(target, tool))
                        throw BodyBoxes.NoModeler(options.Operation == IntersectOptions.IntersectOperationType.Subtract ? "subtract" : "intersect");
                }
            }
            if (options.Operation == IntersectOptions.IntersectOperationType.Subtract)
            {
                results.SetNominalBodies(targets);
                return true;
            }
            results.SetNominalBodies(new INominalBody[0]);
            return false;
        }
    }
}

namespace OblaLio.Commands.SheetMetal
{
    // Changes the sheet-metal values of a part; a value left null keeps the current one.
    public class ModifySheetMetalPropertiesCommand : SessionCommand
    {
        readonly IInteractionWindow window;
        readonly IPart part;
        readonly double? thickness;
        readonly ValueDefinition? innerRadius;
        readonly double? kFactor;
        readonly CommandResults results;

        public ModifySheetMetalPropertiesCommand(IInteractionWindow window, IPart part, double? thickness, ValueDefinition? innerRadius, double? kFactor, CommandResults results)
            : base("Sheet Metal Properties")
        {
            if (part == null)
                throw new ArgumentNullException("part");
            this.window = window;
            this.part = part;
            this.thickness = thickness;
            this.innerRadius = innerRadius;
            this.kFactor = kFactor;
            this.results = results;
        }

        protected internal override bool Run()
        {
            SheetMetalBehavior behavior = SheetMetalBehavior.GetBehavior(part) as SheetMetalBehavior;
            if (behavior == null)
                return false;
            if (thickness.HasValue)
                behavior.Thickness = thickness.Value;
            if (innerRadius.HasValue)
                behavior.InnerRadius = innerRadius.Value.Value;
            if (kFactor.HasValue)
                behavior.KFactor = kFactor.Value;
            return true;
        }
    }
}
