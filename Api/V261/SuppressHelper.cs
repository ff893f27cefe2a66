/*
 * Forwards suppression queries and changes to SuppressAttributeHelper after casting the object to
 * IEvaluation with as, so an object that is not an IEvaluation reaches the helper as null.
 */
using OblaLio.UserInterface;

namespace OblaLio.Api.V261
{
    using OblaLio;

    static class SuppressHelper
    {
        public static bool CanSuppress(IHasSuppressState eval)
        {
            return SuppressAttributeHelper.CanSuppress(eval as IEvaluation);
        }

        public static bool GetIsSuppressed(IHasSuppressState eval)
        {
            return SuppressAttributeHelper.IsSuppressed(eval as IEvaluation);
        }

        public static void SetIsSuppressed(IHasSuppressState eval, bool? suppress)
        {
            // Only true sets the suppress attribute; both false and null remove it.
            if (suppress.HasValue && suppress.Value) SuppressAttributeHelper.SetSuppressAttribute(eval as IEvaluation, true);
            else SuppressAttributeHelper.RemoveSuppressAttribute(eval as IEvaluation);
        }
    }
}
