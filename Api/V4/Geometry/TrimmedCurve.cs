/*
 * Converts between internal trimmed curves and the public ITrimmedCurve wrapper, one at a time or
 * in collections. Wrap builds a CurveSegment directly for line segments and arcs, and hands any
 * other subject to Base.CreateWrapper. Unwrap reads the raw subject back from the wrapper, and the
 * collection overloads map each element through the single-item forms.
 */
using System;
using System.Collections.Generic;
using OblaLio.Collections;

namespace OblaLio.Api.V4.Geometry
{
    internal static class TrimmedCurve
    {
        internal static ITrimmedCurve Wrap(OblaLio.Geometry.ITrimmedCurve subject)
        {
            // Line segments and arcs become a CurveSegment without going through
            // Base.CreateWrapper.
            if (subject is OblaLio.Geometry.LineSegment || subject is OblaLio.Geometry.Arc)
            {
                return new CurveSegment(subject);
            }
            // Any other subject gets whatever wrapper Base.CreateWrapper returns, cast to
            // ITrimmedCurve.
            return (ITrimmedCurve) Base.CreateWrapper(subject);
        }

        internal static ICollection<ITrimmedCurve> Wrap(ICollection<OblaLio.Geometry.ITrimmedCurve> subjects)
        {
            return CollectionHelper.ConvertAll<OblaLio.Geometry.ITrimmedCurve, ITrimmedCurve>(subjects, new Converter<OblaLio.Geometry.ITrimmedCurve, ITrimmedCurve>(Wrap));
        }

        internal static IList<ITrimmedCurve> Wrap(IList<OblaLio.Geometry.ITrimmedCurve> subjects)
        {
            return ListHelper.ConvertAll<OblaLio.Geometry.ITrimmedCurve, ITrimmedCurve>(subjects, new Converter<OblaLio.Geometry.ITrimmedCurve, ITrimmedCurve>(Wrap));
        }

        internal static OblaLio.Geometry.ITrimmedCurve Unwrap(string argName, ITrimmedCurve wrapper)
        {
            // A null wrapper gives null; otherwise the wrapper must derive from Base, or the cast
            // throws.
            if (wrapper == null)
                return null;
            return (OblaLio.Geometry.ITrimmedCurve) ((Base) wrapper).RawSubject;
        }

        internal static ICollection<OblaLio.Geometry.ITrimmedCurve> Unwrap(string argName, ICollection<ITrimmedCurve> wrappers)
        {
            return CollectionHelper.ConvertAll<ITrimmedCurve, OblaLio.Geometry.ITrimmedCurve>(wrappers, (ITrimmedCurve wrapper) => Unwrap(argName, wrapper));
        }

        internal static IList<OblaLio.Geometry.ITrimmedCurve> Unwrap(string argName, IList<ITrimmedCurve> wrappers)
        {
            return ListHelper.ConvertAll<ITrimmedCurve, OblaLio.Geometry.ITrimmedCurve>(wrappers, (ITrimmedCurve wrapper) => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Turns any subject created under the ITrimmedCurve registration into a CurveSegment.
        /// </summary>
        [ExtensionAttribute(typeof(OblaLio.Geometry.ITrimmedCurve))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new CurveSegment((OblaLio.Geometry.ITrimmedCurve) subject);
            }
        }
    }
}
