/*
 * Exposes curve utilities as static calls. Each public method on CurveMethods forwards to one
 * lazily created UnsupportedCurveMethodsStatic instance. That instance unwraps API geometry into
 * modeler objects, calls the modeler or geometry helpers, and wraps the results back into API
 * types. Planarity checks and NURBS construction do their work inside
 * ScriptHelper.ExecuteAllOnMainThread and read the captured results afterwards, so they depend on
 * that call having run the lambda before it returns. The parameter and length queries catch
 * exceptions and report them as a script error message instead of throwing.
 */
using System;
using System.Collections.Generic;
using OblaLio.Api.V261.Geometry;
using OblaLio.SessionCore;

namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using Geometry = OblaLio.Api.V4.Geometry;
    using Modeler = OblaLio.Api.V4.Modeler;
    public class CurveMethods 
    {
        /// <summary>
        /// Cached instance behind Static; it stays null until the first call goes through Static.
        /// </summary>
        static UnsupportedCurveMethodsStatic factory;
        /// <summary>
        /// Creates the instance through SingleCall.Create on first access and reuses it afterwards;
        /// every public method of this class goes through this property.
        /// </summary>
        static UnsupportedCurveMethodsStatic Static
        {
            get
            {
                return factory ?? (factory = SingleCall.Create<UnsupportedCurveMethodsStatic>());
            }
        }

        /// <summary>
        /// The helper fills a new list through its collection parameter and swallows modeler
        /// exceptions, so a failure shows up as a script error message rather than an exception.
        /// </summary>
        public static ICollection<OblaLio.Collections.Pair<bool, double>> FindCurveParamsAtLengths(Curve iCurve, double iStartParam, ICollection<double> iLengths)
        {
            ICollection<OblaLio.Collections.Pair<bool, double>> oParams = new List<OblaLio.Collections.Pair<bool, double>>();
            Static.FindCurveParamsAtLengths(iCurve, iStartParam, iLengths, oParams);

            return oParams;
        }

        public static ICollection<Geometry.ITrimmedCurve> ProjectToPlane(ITrimmedCurve trimmedCurve, Plane plane)
        {
            return Static.ProjectToPlane(trimmedCurve, plane);
        }

        public static double FindCurveLength(Curve iCurve, double iStartParam, double iEndParam)
        {
           return  Static.FindCurveLength(iCurve, iStartParam, iEndParam);
        }

        public static ITrimmedCurve MakeTrimmedCurve(NurbsCurveUV nurbsdefinition)
        {
            return Static.MakeTrimmedCurve(nurbsdefinition);
        }

        /// <summary>
        /// Same as the four-argument overload with linearExtension set to false.
        /// </summary>
        public static ITrimmedCurve Extend(ITrimmedCurve curve, bool fromStart, double distance)
        {
            return Static.Extend(curve, fromStart, distance);
        }

        public static ITrimmedCurve Extend(ITrimmedCurve curve, bool fromStart, double distance, bool linearExtension)
        {
            return Static.Extend(curve, fromStart, distance, linearExtension);
        }

        public static ITrimmedCurve ExtendUpTo(ITrimmedCurve curve, bool fromStart, ITrimmedSurface surf)
        {
            return Static.ExtendUpTo(curve, fromStart, surf);
        }

        public static ITrimmedCurve ExtendUpTo(ITrimmedCurve curve, bool fromStart, Plane plane)
        {
            return Static.ExtendUpTo(curve, fromStart, plane);
        }

        public static ITrimmedCurve Translate(ITrimmedCurve curve, Vector vector)
        {
            return Static.Translate(curve, vector);
        }

        public bool IsPlanar(ITrimmedCurve curve)
        {
            return Static.IsPlanar(curve);
        }
        public bool IsPlanar(ITrimmedCurve curve, out Plane plane)
        {
            return Static.IsPlanar(curve, out plane);
        }
        public static bool IsPlanarSet(List<ITrimmedCurve> curves)
        {
            return Static.IsPlanarSet(curves);
        }
        public static bool IsPlanarSet(List<ITrimmedCurve> curves, out Plane plane)
        {
            return Static.IsPlanarSet(curves, out plane);
        }

        public static bool IsPlanarSet(List<ITrimmedCurve> curves, double tolerance, out Plane plane)
        {
            return Static.IsPlanarSet(curves, tolerance, out plane);
        }

        /// <summary>
        /// Forwards to the ICollection overload of IsPlanarSet that also reports deviation; it
        /// returns true only when a plane was found.
        /// </summary>
        public static bool IsPlanarSet2(ICollection<ITrimmedCurve> curves, double tolerance, out Plane plane, out double deviation)
        {
            return Static.IsPlanarSet(curves, tolerance, out plane, out deviation);
        }
    }

    /// <summary>
    /// Does the work for CurveMethods: it converts API objects with Unwrap, which takes a parameter
    /// name, and converts results back with Wrap.
    /// </summary>
    internal class UnsupportedCurveMethodsStatic:RemoteStatic
    {
        internal void FindCurveParamsAtLengths(Curve iCurve, double iStartParam, ICollection<double> iLength, ICollection<OblaLio.Collections.Pair<bool,double>> oParams)
        {
            OblaLio.Geometry.ICurve curve = Curve.Unwrap("curve", iCurve);
            // Starts as an empty list so the copy loop below has something to iterate if the
            // modeler call throws before assigning its out argument.
            ICollection<OblaLio.Collections.Pair<bool,double>> foundParams = new List<OblaLio.Collections.Pair<bool, double>>();
            try
            {
                OblaLio.Modeler.DefaultModeler.Modeler.FindCurveParamsAtLengths(curve, iStartParam, iLength, out foundParams);
            }
            catch
            {
                // The exception is not rethrown: its text is replaced by a fixed error message
                // posted on the main thread, and execution goes on to copy whatever foundParams
                // holds.
                ScriptHelper.ExecuteAllOnMainThread(() => { ScriptHelper.SetScriptErrorMessage("Exception in modeler."); });
            }

            // Appends to the caller's collection rather than replacing it, so oParams keeps any
            // entries it already had.
            foreach (var foundParam in foundParams)
            {
                oParams.Add(foundParam);
            }
        }

        internal double FindCurveLength(Curve iCurve, double iStartParam, double iEndParam)
        {
           Curve.Unwrap("curve", iCurve);
            double length = 0.0;
            try
            {
                // The length is measured on the wrapped curve over the parameter range iStartParam
                // to iEndParam.
                length = iCurve.GetLength(Interval.Create(iStartParam, iEndParam));
            }
            catch(Exception e) 
            {
                // On failure the exception message becomes the script error and 0.0 is returned,
                // so a zero length can come from either an empty range or an error.
                ScriptHelper.ExecuteAllOnMainThread(() => { ScriptHelper.SetScriptErrorMessage(e.Message); });
            }

          
            return length;
        }

        public List<ITrimmedCurve> ProjectToPlane(ITrimmedCurve trimmedCurve, Plane plane)
        {
            List<ITrimmedCurve> projectedCurves = new List<ITrimmedCurve>();

            OblaLio.Geometry.ITrimmedCurve curve = Geometry.TrimmedCurve.Unwrap("curve", trimmedCurve);
            OblaLio.Geometry.IPlane plane1 = Geometry.Plane.Unwrap("plane", plane);

            // The plane is passed to the modeler's curve-to-surface projection, which returns a
            // collection of pieces; each piece is wrapped in order.
            var projectedCurveGeoms = OblaLio.Modeler.DefaultModeler.Modeler.ProjectTrimmedCurveToSurface(curve, plane1);
            foreach (OblaLio.Geometry.ITrimmedCurve projectedCurve in projectedCurveGeoms)
            {
                projectedCurves.Add(Geometry.TrimmedCurve.Wrap(projectedCurve));
            }

            return projectedCurves;
        }

        public Geometry.ITrimmedCurve Extend(Geometry.ITrimmedCurve curve, bool fromStart, double distance)
        {
            // Uses a parametric, not linear, extension.
            return Extend(curve, fromStart, distance, false);
        }

        public Geometry.ITrimmedCurve Extend(Geometry.ITrimmedCurve curve, bool fromStart, double distance, bool linearExtension)
        {
            Geometry.ITrimmedCurve trimmedNewCurve = null;
            // Zero and negative distances are rejected, because the direction comes from fromStart
            // and not from the sign.
            if (distance <= 0)
            {
                throw new InvalidOperationException("input distance must be positive");
            }
            // An extension at the start is passed on as a negative offset, so 5 becomes -5.
            if (fromStart)
                distance = -distance;

            OblaLio.Geometry.ITrimmedCurve trimmedCurve = Geometry.TrimmedCurve.Unwrap("curve", curve);

            // The extension begins at the trimmed interval's start or end parameter, whichever
            // side is being extended.
            double extParam = 0;
            if (fromStart)
                extParam = trimmedCurve.Interval.Start;
            else
                extParam = trimmedCurve.Interval.End;

            double paramSpan = trimmedCurve.Interval.Span;
            double geomLength = trimmedCurve.Length;
            // Converts the requested length into a parameter offset using the trimmed piece's
            // average parameter-per-length ratio. The ratio stays 1.0 only for a circle, ellipse,
            // line or helix extended linearly. For example, a spline with span 2 and length 10
            // gives 0.2, so a distance of 5 becomes a parameter offset of 1.0, or -1.0 from the
            // start.
            double nomialParamToLength = 1.0;
            if (!(trimmedCurve.IsGeometry<OblaLio.Geometry.ICircle>() || trimmedCurve.IsGeometry<OblaLio.Geometry.IEllipse>() || trimmedCurve.IsGeometry<OblaLio.Geometry.ILine>() || trimmedCurve.IsGeometry<OblaLio.Geometry.IHelix>()))
                nomialParamToLength = paramSpan / geomLength;
            else if (!linearExtension)
                nomialParamToLength = paramSpan / geomLength;

            double lenDistance = distance * nomialParamToLength;
            bool geomLengExtended = false;
            var extendedCurve = OblaLio.Modeler.ExtendCurveHelper.ExtendCurvePoint(trimmedCurve, extParam, fromStart, lenDistance, linearExtension, out geomLengExtended, false);
            // A null from the helper is passed through as a null result.
            if (extendedCurve != null)
                trimmedNewCurve = Geometry.TrimmedCurve.Wrap(extendedCurve);

            return trimmedNewCurve;
        }

        public Geometry.ITrimmedCurve ExtendUpTo(Geometry.ITrimmedCurve curve, bool fromStart, ITrimmedSurface face)
        {
            Geometry.ITrimmedCurve trimmedNewCurve = null;

            OblaLio.Geometry.ITrimmedCurve trimmedCurve = Geometry.TrimmedCurve.Unwrap("curve", curve);
            // Only modeler faces are handled; any other ITrimmedSurface, including null, yields
            // null without an error.
            if (face is Modeler.Face)
            {
                OblaLio.Modeler.IFace geomFace = Modeler.Face.Unwrap("face", face as Modeler.Face);
                var extendedCurve = OblaLio.Geometry.TrimCurveUpToHelper.ExtendCurvePointUpTo(trimmedCurve, fromStart, geomFace);

                if (extendedCurve != null)
                    trimmedNewCurve = Geometry.TrimmedCurve.Wrap(extendedCurve);
            }
            return trimmedNewCurve;
        }

        public Geometry.ITrimmedCurve ExtendUpTo(Geometry.ITrimmedCurve curve, bool fromStart, Plane plane)
        {
            Geometry.ITrimmedCurve trimmedNewCurve = null;
            OblaLio.Geometry.ITrimmedCurve trimmedCurve = Geometry.TrimmedCurve.Unwrap("curve", curve);
            OblaLio.Geometry.IPlane geomPlane = Geometry.Plane.Unwrap("plane", plane);
            var extendedCurve = OblaLio.Geometry.TrimCurveUpToHelper.ExtendCurvePointUpTo(trimmedCurve, fromStart, geomPlane);

            if (extendedCurve != null)
                trimmedNewCurve = Geometry.TrimmedCurve.Wrap(extendedCurve);

            return trimmedNewCurve;
        }

        public Geometry.ITrimmedCurve Translate(Geometry.ITrimmedCurve curve, Vector vector)
        {
            Geometry.ITrimmedCurve crv = null;

            OblaLio.Geometry.ITrimmedCurve trimmedCurve = Geometry.TrimmedCurve.Unwrap("curve", curve);
            OblaLio.Geometry.Matrix matrix = OblaLio.Geometry.Matrix.CreateTranslation(Geometry.Vector.Unwrap("vector", vector));

            // Transforms a copy of the underlying curve, then trims it again with the original
            // curve's parameter interval.
            OblaLio.Geometry.ICurve shiftedCurve = trimmedCurve.CurveCreateTransformedCopy(matrix);
            if (shiftedCurve != null)
                crv = Geometry.TrimmedCurve.Wrap(OblaLio.Geometry.TrimmedCurve.Create(shiftedCurve, trimmedCurve.Interval));

            return crv;
        }

        public bool IsPlanar(Geometry.ITrimmedCurve iCurve)
        {
            bool isplanar = false;
            OblaLio.Geometry.IPlane pl = null;

            OblaLio.Geometry.ITrimmedCurve curve = Geometry.TrimmedCurve.Unwrap("curves", iCurve);

            // The planarity test runs on the main thread, and isplanar is captured by the lambda
            // and read afterwards; the plane found here is discarded.
            ScriptHelper.ExecuteAllOnMainThread(() =>
            {
                isplanar = OblaLio.Geometry.TrimmedCurve.IsPlanarTrimmedCurve(curve, out pl);
            });
            return isplanar;
        }

        public bool IsPlanar(Geometry.ITrimmedCurve iCurve, out Plane plane)
        {
            plane = null;
            bool isplanar = false;
            // pl is a local rather than the out parameter, because C# lambdas cannot capture out
            // parameters; it is copied into plane after the call.
            OblaLio.Geometry.IPlane pl = null;

            OblaLio.Geometry.ITrimmedCurve curve = Geometry.TrimmedCurve.Unwrap("curves", iCurve);

            ScriptHelper.ExecuteAllOnMainThread(() =>
            {
                isplanar = OblaLio.Geometry.TrimmedCurve.IsPlanarTrimmedCurve(curve, out pl);
            });
           
            // The plane is wrapped only if the modeler produced one; otherwise the out parameter
            // stays null.
            if (pl != null)
                plane = Plane.Wrap(pl);

            return isplanar;
        }

        // Check if a set of curve are coplanar
        public bool IsPlanarSet(List<ITrimmedCurve> iCurves)
        {
            bool isplanar = false;

            IList<OblaLio.Geometry.ITrimmedCurve> curves = Geometry.TrimmedCurve.Unwrap("curves", iCurves);

            ScriptHelper.ExecuteAllOnMainThread(() =>
            {
                isplanar = OblaLio.Geometry.TrimmedCurve.IsPlanarSet(curves);
            });
            return isplanar;
        }

        // Check if a set of curve are coplanar
        public bool IsPlanarSet(List<ITrimmedCurve> iCurves, out Plane plane)
        {
            plane = null;

            OblaLio.Geometry.IPlane pl = null;
            IList<OblaLio.Geometry.ITrimmedCurve> curves = Geometry.TrimmedCurve.Unwrap("curves", iCurves);

            ScriptHelper.ExecuteAllOnMainThread(() =>
            {
                OblaLio.Geometry.TrimmedCurve.IsPlanarSet(curves, out pl);
            });
            if (pl != null)
                plane = Plane.Wrap(pl);
            // The helper's own boolean is ignored; the result is whether a plane came back.
            return plane != null;
        }

        // Check if a set of curve are coplanar within tolerance.
        public bool IsPlanarSet(List<ITrimmedCurve> iCurves, double tolerance, out Plane plane)
        {
            plane = null;

            OblaLio.Geometry.IPlane pl = null;
            IList<OblaLio.Geometry.ITrimmedCurve> curves = Geometry.TrimmedCurve.Unwrap("curves", iCurves);

            ScriptHelper.ExecuteAllOnMainThread(() =>
            {
                OblaLio.Geometry.TrimmedCurve.IsPlanarSet(curves, tolerance, out pl);
            });
            if (pl != null)
                plane = Plane.Wrap(pl);
            // As above, success here means only that a plane was returned within the given
            // tolerance.
            return plane != null;
        }

        // Returns true if a set of curve are coplanar within tolerance.
        public bool IsPlanarSet(ICollection<ITrimmedCurve> iCurves, double tolerance, out Plane plane, out double deviation)
        {
            deviation = -1;
            // dev and pl are locals because out parameters cannot be captured by the lambda; their
            // values are copied out after the main-thread call.
            double dev = -1;
            plane = null;

            OblaLio.Geometry.IPlane pl = null;
            ICollection<OblaLio.Geometry.ITrimmedCurve> curves = Geometry.TrimmedCurve.Unwrap("curves", iCurves);

            ScriptHelper.ExecuteAllOnMainThread(() =>
            {
                OblaLio.Geometry.TrimmedCurve.IsPlanarSet(curves, tolerance, out pl, out dev);
            });

            if (pl != null)
                plane = Plane.Wrap(pl);
            deviation = dev;
            return plane != null;
        }

        public Geometry.ITrimmedCurve MakeTrimmedCurve(V261.Geometry.NurbsCurveUV nurbsdefinition)
        {
            Geometry.ITrimmedCurve curve = null;
            // The NURBS definition is unwrapped before the main-thread call; the spline and the
            // trimmed curve built from it are created inside that call.
            var uvdata = V261.Geometry.NurbsCurveUV.Unwrap("def", nurbsdefinition);
            ScriptHelper.ExecuteAllOnMainThread(() =>
            {
                OblaLio.Geometry.ISpline nurbs = OblaLio.Modeler.SplineCurve.Create(uvdata.GetBSplineData());
                // If either creation step returns null, curve stays null and that is what the
                // caller receives.
                if (nurbs != null)
                {
                    var newcurve = OblaLio.Geometry.TrimmedCurve.Create(nurbs);
                    if (newcurve != null)
                        curve = TrimmedCurve.Wrap(newcurve);

                }
            });
            return curve;
        }
    }
}
