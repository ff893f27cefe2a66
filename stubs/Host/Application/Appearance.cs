// Stand-in for the CAD application (host): plain appearance, active-layer and active-part helpers for windows.
using System;
using System.Drawing;

namespace OblaLio.UserInterface
{
    // Something that shows the layers of a document and has a layer new objects go on.
    public interface IHasPresentation
    {
        IPresentation Presentation { get; }
        ILayer ActiveLayer { get; set; }
    }

    public static class PresentationHelper
    {
        // The active layer; the document's default layer when none is set or it was deleted.
        public static Layer GetLayer(IHasPresentation subject)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            ILayer layer = subject.ActiveLayer;
            if (layer == null || layer.IsDeleted)
                layer = subject.Presentation.DefaultLayer;
            return (Layer)layer;
        }

        public static void SetLayer(IHasPresentation subject, ILayer layer)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            if (layer == null)
                throw new ArgumentNullException("layer");
            subject.ActiveLayer = layer;
        }
    }

    // Colour and visibility as seen in a context: a context's override comes first, then the
    // object's own value, then its layer's. A null context means the object itself.
    public static class AppearanceHelper
    {
        public static Color? GetColorOverride(IHasLayer subject, IHasVisualOverride context)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            return context != null ? context.GetColorOverride(subject) : subject.Color;
        }

        public static void SetColor(IHasLayer subject, Color? color, IHasVisualOverride context)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            if (context != null)
                context.SetColorOverride(subject, color);
            else
                subject.Color = color;
        }

        public static bool? GetVisibleOverride(IHasVisibility subject, IHasVisualOverride context)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            return context != null ? context.GetVisibilityOverride(subject) : subject.Visibility;
        }

        public static void SetVisible(IHasVisibility subject, bool? visible, IHasVisualOverride context)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            if (context != null)
                context.SetVisibilityOverride(subject, visible);
            else
                subject.Visibility = visible;
        }

        public static bool? IsVisible(IHasVisibility subject, IHasVisualOverride context)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            bool? visible = context != null ? context.GetVisibilityOverride(subject) : null;
            if (!visible.HasValue)
                visible = subject.Visibility;
            if (!visible.HasValue)
            {
                ILayer layer = LayerOf(subject);
                if (layer != null)
                    visible = IsVisible(layer, context);
            }
            return visible;
        }

        public static Color? GetColor(IHasLayer subject, IHasVisualOverride context)
        {
            if (subject == null)
                throw new ArgumentNullException("subject");
            Color? color = context != null ? context.GetColorOverride(subject) : null;
            if (!color.HasValue)
                color = subject.Color;
            if (!color.HasValue)
            {
                ILayer layer = LayerOf(subject);
                if (layer != null)
                    color = GetColor(layer, context);
            }
            return color;
        }

        public static FillStyle GetFillStyle(INominalBody body)
        {
            if (body == null)
                throw new ArgumentNullException("body");
            return body.FillStyle;
        }

        public static void SetFillStyle(INominalBody body, FillStyle fillStyle)
        {
            if (body == null)
                throw new ArgumentNullException("body");
            body.FillStyle = fillStyle;
        }

        static ILayer LayerOf(IHasVisibility subject)
        {
            IHasLayer layered = subject as IHasLayer;
            if (layered == null)
                return null;
            ILayer layer = layered.Layer;
            return ReferenceEquals(layer, subject) ? null : layer;
        }
    }

    public static class CurrentPartHelper
    {
        // The part a window works in: the part it shows, or none.
        public static IPart GetCurrentPart(IInteractionWindow window)
        {
            if (window == null)
                throw new ArgumentNullException("window");
            return window.Object as IPart;
        }
    }
}
