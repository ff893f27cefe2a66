using OblaLio.UserInterface;

namespace OblaLio.Api.V4
{
    static class VisibilityHelper
    {
        /// <summary>
        /// context must be a DocObject wrapper whose subject implements IHasVisualOverride, and the
        /// wrapper's subject must implement IHasVisibility. Otherwise the casts throw
        /// InvalidCastException.
        /// </summary>
        public static bool? GetVisible(IWrapper_IHasLayer wrapper, IAppearanceContext context)
        {
            OblaLio.IHasVisualOverride visualOverride = (OblaLio.IHasVisualOverride)DocObject.Unwrap("context", (DocObject)context);
            return AppearanceHelper.GetVisibleOverride((OblaLio.IHasVisibility)wrapper.Subject, visualOverride);
        }
        
        /// <summary>
        /// A null visible is passed to AppearanceHelper unchanged, and the same casts apply as in
        /// GetVisible.
        /// </summary>
        public static void SetVisible(IWrapper_IHasLayer wrapper, IAppearanceContext context, bool? visible)
        {
            OblaLio.IHasVisualOverride visualOverride = (OblaLio.IHasVisualOverride)DocObject.Unwrap("context", (DocObject)context);
            AppearanceHelper.SetVisible((OblaLio.IHasVisibility)wrapper.Subject, visible, visualOverride);
        }

        /// <summary>
        /// The object's own visibility in the context, on the application's object itself.
        /// </summary>
        public static bool? GetVisible(OblaLio.IHasVisibility subject, IAppearanceContext context)
        {
            OblaLio.IHasVisualOverride visualOverride = (OblaLio.IHasVisualOverride)DocObject.Unwrap("context", (DocObject)context);
            return AppearanceHelper.GetVisibleOverride(subject, visualOverride);
        }

        public static void SetVisible(OblaLio.IHasVisibility subject, IAppearanceContext context, bool? visible)
        {
            OblaLio.IHasVisualOverride visualOverride = (OblaLio.IHasVisualOverride)DocObject.Unwrap("context", (DocObject)context);
            AppearanceHelper.SetVisible(subject, visible, visualOverride);
        }

        /// <summary>
        /// Whether the object shows in the context, following its layer where neither the context
        /// nor the object decides; undecided counts as visible, as for layers.
        /// </summary>
        public static bool IsVisible(OblaLio.IHasVisibility subject, IAppearanceContext context)
        {
            OblaLio.IHasVisualOverride visualOverride = (OblaLio.IHasVisualOverride)DocObject.Unwrap("context", (DocObject)context);
            return AppearanceHelper.IsVisible(subject, visualOverride) ?? true;
        }
    }
}
