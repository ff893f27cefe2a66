namespace OblaLio.Api.V4
{
    using System.Drawing;
    using OblaLio.Geometry;
    using OblaLio.UserInterface;

    static class ColorHelper
    {
        /// <summary>
        /// The context must be a DocObject that also implements IHasVisualOverride, otherwise the
        /// casts throw.
        /// </summary>
        public static Color? GetColor(IWrapper_IHasLayer wrapper, IAppearanceContext context)
        {
            IHasVisualOverride unwrapped_context = (IHasVisualOverride)DocObject.Unwrap("context", (DocObject)context);
            return AppearanceHelper.GetColorOverride(wrapper.Subject, unwrapped_context);
        }

        /// <summary>
        /// A null color is passed through to AppearanceHelper unchanged.
        /// </summary>
        public static void SetColor(IWrapper_IHasLayer wrapper, IAppearanceContext context, Color? color)
        {
            IHasVisualOverride unwrapped_context = (IHasVisualOverride)DocObject.Unwrap("context", (DocObject)context);
            AppearanceHelper.SetColor(wrapper.Subject, color, unwrapped_context);
        }
    }
}
