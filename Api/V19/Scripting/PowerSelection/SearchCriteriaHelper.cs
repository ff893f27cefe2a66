/*
 * Converts the internal OblaLio.Inference size comparison into the public
 * SearchCriteria.SizeComparison as an extension method, matching each member to the one of the
 * same name.
 */
using System;

namespace OblaLio.Api.V19.Scripting.PowerSelection
{
    internal static class SearchCriteriaHelper
    {
        public static SearchCriteria.SizeComparison GetExternal(this OblaLio.Inference.SizeComparison comparison)
        {
            switch (comparison)
            {
                case OblaLio.Inference.SizeComparison.Equal:   return SearchCriteria.SizeComparison.Equal;
                case OblaLio.Inference.SizeComparison.Smaller: return SearchCriteria.SizeComparison.Smaller;
                case OblaLio.Inference.SizeComparison.Larger:  return SearchCriteria.SizeComparison.Larger;
                // Any value outside the three named members, such as a cast integer, throws with
                // that value attached.
                default:                                       throw new ArgumentOutOfRangeException(nameof(comparison), comparison, null);
            }
        }
    }
}
