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
    }
}
