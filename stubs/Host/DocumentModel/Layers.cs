// Stand-in for the CAD application (host): the layers of a document, and the layer, colour and visibility each layered object keeps.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace OblaLio
{
    public interface IHasVisibility : IEvaluation
    {
        // The object's own visibility; null when it follows its layer.
        bool? Visibility { get; set; }
    }

    public interface IHasLayer : IHasVisibility
    {
        ILayer Layer { get; set; }

        // The object's own colour; null when it takes its layer's colour.
        Color? Color { get; set; }
    }

    public interface ILayer : IHasLayer
    {
        string Name { get; }
    }

    public interface IPresentation : IEvaluation
    {
        ICollection<ILayer> Layers { get; }
        ILayer DefaultLayer { get; }
    }

    // An object that lies on a layer and may have its own colour and visibility.
    public abstract class LayeredEvaluation : Evaluation, IHasLayer
    {
        public ModificationLockType ModificationLock { get; set; }

        ILayer layer;
        Color? color;
        bool? visibility;

        // A layer of null puts the object on the document's default layer.
        protected LayeredEvaluation(IEvaluation parent, ILayer layer)
            : base(parent)
        {
            this.layer = layer ?? Presentation.GetPresentation(Occurrence.GetMaster(parent)).DefaultLayer;
        }

        public ILayer Layer
        {
            get { return layer; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                layer = value;
                Changed();
            }
        }

        public Color? Color
        {
            get { return color; }
            set
            {
                color = value;
                Changed();
            }
        }

        public bool? Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                Changed();
            }
        }
    }

    // A layer: a name, a colour and a visibility that the objects on it take unless they have
    // their own. A layer lies on itself.
    public class Layer : Evaluation, ILayer
    {
        Color color;
        bool visible = true;

        internal Layer(IPresentation presentation, string name, Color color)
            : base(presentation)
        {
            base.Name = name;
            this.color = color;
        }

        public new string Name
        {
            get { return base.Name; }
        }

        ILayer IHasLayer.Layer
        {
            get { return this; }
            set { throw new InvalidOperationException("A layer cannot be put on another layer."); }
        }

        public Color? Color
        {
            get { return color; }
            set
            {
                if (!value.HasValue)
                    throw new ArgumentNullException("value", "A layer always has a colour.");
                color = value.Value;
                Changed();
            }
        }

        public bool? Visibility
        {
            get { return visible; }
            set
            {
                if (!value.HasValue)
                    throw new ArgumentNullException("value", "A layer is always either visible or hidden.");
                visible = value.Value;
                Changed();
            }
        }
    }

    // The layers of a document; a new document has one default layer.
    public class Presentation : Evaluation, IPresentation
    {
        readonly ILayer defaultLayer;

        internal Presentation(IEvalContext context)
            : base(context)
        {
            defaultLayer = new Layer(this, "Layer0", System.Drawing.Color.Black);
        }

        public static IPresentation GetPresentation(IEvalContext context)
        {
            return ((Document)context.Document).Presentation;
        }

        public static IPresentation GetPresentation(IEvaluation subject)
        {
            return GetPresentation(subject.Context);
        }

        public ICollection<ILayer> Layers
        {
            get { return GetChildren<ILayer>(); }
        }

        public ILayer DefaultLayer
        {
            get { return defaultLayer; }
        }
    }

    public static class LayerHelper
    {
        // The layer of that name, made with the colour when there is none yet.
        public static ILayer DemandLayer(IPresentation presentation, string name, Color color)
        {
            foreach (ILayer layer in presentation.Layers)
            {
                if (layer.Name == name)
                    return layer;
            }
            return new Layer(presentation, name, color);
        }
    }
}
