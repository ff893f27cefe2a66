using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using OblaLio.Api.V19.Geometry;
using OblaLio.Api.V4;
using OblaLio.Commands.Script;
using OblaLio.UserInterface;

namespace OblaLio.Api.V19.Scripting.Internal
{
    /// <summary>
    /// Writes values and selections as script code. Lengths, areas and angles are written in the
    /// API's units (metres, square metres, radians), so a script passes back the values that
    /// were recorded.
    /// </summary>
    internal static class ScriptingHelper
    {
        public static string GenerateCodeForParameter(object parameter, ScriptValueType? type = null)
        {
            if (type == ScriptValueType.Length && !(parameter is double))
                throw new ArgumentException("A length must be a double.", "parameter");
            switch (parameter)
            {
                case null:
                    return "None";
                case bool value:
                    return GenerateCodeForBoolean(value);
                case string text:
                    return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                case Enum value:
                    return value.GetType().Name + "." + value;
                case double value:
                    return GenerateCodeForDouble(value);
                case Point2D point:
                    return Call("Point2D.Create", point.X, point.Y);
                case OblaLio.Api.V4.Geometry.DirectionUV dir:
                    return Call("DirectionUV.Create", dir.U, dir.V);
                case OblaLio.Geometry.Point3D point:
                    return Call("Point.Create", point.X, point.Y, point.Z);
                case OblaLio.Geometry.IPlane plane:
                    return string.Format("Plane.Create(Frame.Create({0}, {1}, {2}))",
                        GenerateCodeForParameter(plane.Origin),
                        Call("Direction.Create", plane.DirX.X, plane.DirX.Y, plane.DirX.Z),
                        Call("Direction.Create", plane.DirY.X, plane.DirY.Y, plane.DirY.Z));
                case IConvertible number when IsInteger(number):
                    return number.ToString(CultureInfo.InvariantCulture);
                default:
                    throw new ArgumentException(string.Format("A {0} cannot be written as script code.", parameter.GetType().Name), "parameter");
            }
        }

        /// <summary>
        /// A length, in metres.
        /// </summary>
        public static string GenerateCodeForLength(double length)
        {
            return GenerateCodeForParameter(length, ScriptValueType.Length);
        }

        /// <summary>
        /// An area, in square metres.
        /// </summary>
        public static string GenerateCodeForLength2(double area)
        {
            return GenerateCodeForDouble(area);
        }

        /// <summary>
        /// An angle, in radians.
        /// </summary>
        public static string GenerateCodeForAngle(double angle)
        {
            return GenerateCodeForDouble(angle);
        }

        public static string GenerateCodeForDouble(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static string GenerateCodeForBoolean(bool value)
        {
            return value ? "True" : "False";
        }

        /// <summary>
        /// The script code that selects the objects, written by the host's script recorder in the
        /// given mode, or in the recorder's own mode when none is given.
        /// </summary>
        public static string GenerateSelection(IEnumerable<IEvaluation> items, ScriptSelectionMode? mode = null, bool sorted = false)
        {
            Argument.ObjectIsNotNull("items", items);
            ScriptSelectionMode selectionMode = mode ?? Session.Current.ScriptingContext.ScriptRecordManager.SelectionMode;
            return new ScriptSelection(items.ToList(), selectionMode).GenerateSelection(sorted);
        }

        /// <summary>
        /// The script code that selects the objects picked at the points.
        /// </summary>
        public static string GenerateSelection(IEnumerable<SelectionPoint> points, ScriptSelectionMode? mode, bool sorted)
        {
            Argument.ObjectIsNotNull("points", points);
            return GenerateSelection(points.Select(point => point.Target).Distinct(), mode, sorted);
        }

        private static string Call(string function, params double[] values)
        {
            return function + "(" + string.Join(", ", values.Select(GenerateCodeForDouble)) + ")";
        }

        private static bool IsInteger(IConvertible value)
        {
            switch (value.GetTypeCode())
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return true;
                default:
                    return false;
            }
        }
    }
}
