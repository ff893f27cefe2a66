/*
 * Extension methods that convert fill styles both ways between OblaLio.FillStyle and the FillStyle
 * type named unqualified in this namespace. Each maps the five members by matching name, not by
 * numeric value, so the two enums need not share values.
 */
using System;

namespace OblaLio.Api.V19.Scripting.Helpers
{
    internal static class FillStyleHelper
    {
        /// <summary>
        /// Converts the OblaLio enum to the unqualified FillStyle; for example, OpaqueMetal returns
        /// OpaqueMetal.
        /// </summary>
        public static FillStyle GetExternal(this OblaLio.FillStyle type)
        {
            switch (type)
            {
                case OblaLio.FillStyle.Empty:           return FillStyle.Empty;
                case OblaLio.FillStyle.Opaque:          return FillStyle.Opaque;
                case OblaLio.FillStyle.OpaqueMetal:     return FillStyle.OpaqueMetal;
                case OblaLio.FillStyle.Transparent:     return FillStyle.Transparent;
                case OblaLio.FillStyle.Default:        return FillStyle.Default;
                // Any value outside the five cases, such as an integer cast to the enum, throws
                // instead of passing through.
                default:                                         throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Inverse of GetExternal, so a round trip returns the starting member for each of the five
        /// cases.
        /// </summary>
        public static OblaLio.FillStyle GetInternal(this FillStyle type)
        {
            switch (type)
            {
                case FillStyle.Empty:           return OblaLio.FillStyle.Empty;
                case FillStyle.Opaque:          return OblaLio.FillStyle.Opaque;
                case FillStyle.OpaqueMetal:     return OblaLio.FillStyle.OpaqueMetal;
                case FillStyle.Transparent:     return OblaLio.FillStyle.Transparent;
                case FillStyle.Default:        return OblaLio.FillStyle.Default;
                // A member added to either enum reaches this throw until both methods get a case
                // for it.
                default:                        throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
