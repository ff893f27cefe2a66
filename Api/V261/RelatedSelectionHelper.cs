/*
 * Extension methods that convert selection results between the public and internal forms. A null
 * input gives null.
 */
using System.Linq;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    internal static class RelatedSelectionHelper
    {
        public static SelectionResult ToExternal(this SelectionResultInternal resultInternal)
        {
            SelectionResult result_;
            if (resultInternal == null)
            {
                result_ = null;
            }
            else
            {
                // Items are wrapped into public document objects, and the label is kept.
                result_ = SelectionResult.Create(resultInternal.Label, DocObjectGeneral.Wrap(resultInternal.Items));
            }
            return result_;
        }

        public static SelectionResultInternal ToInternal(this SelectionResult result)
        {
            SelectionResultInternal result_;
            if (result == null)
            {
                result_ = null;
            }
            else
            {
                // "items" is passed as the argument name to Unwrap, and the unwrapped objects
                // become the internal IEvaluation array.
                result_ = new SelectionResultInternal(result.Label, DocObjectGeneral.Unwrap("items", result.Items).ToArray<IEvaluation>());
            }
            return result_;
        }
    }
}
