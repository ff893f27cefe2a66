/*
 * Creates sketch circles for the scripting API and produces script text that recreates an existing
 * circle. The creation overloads accept different inputs: wrapped 3D points, selections, 2D
 * coordinates on the active section plane, or a complete circle. Each one turns its input into
 * core geometry, hands either three points or one trimmed curve to a command initializer, and runs
 * it against the active window's root context. Each returns the success flag and the created
 * curves together as a SketchCurveResult. GenerateScriptCircle emits calls to these Create
 * overloads, writing either 3D values or 2D section-plane values depending on the window's section
 * mode. The overloads that take 2D coordinates need an active section plane and throw without one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OblaLio.Api.V19.Geometry;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V19.Scripting.Commands.CommandOptions;
using OblaLio.Api.V19.Scripting.Commands.CommandResults;
using OblaLio.Api.V19.Scripting.Helpers;
using OblaLio.Api.V19.Scripting.Selection;
using OblaLio.Commands;
using OblaLio.Scripting;
using OblaLio.UserInterface;
using ModifiedCurveTable = OblaLio.Sketch.ModifiedCurveTable;

namespace OblaLio.Api.V19.Scripting.Commands
{
	public class SketchCircle
	{
		/// <summary>
		/// Only the first value of the generator's table is read, and First throws if the table is
		/// empty. If that value is not a trimmed curve, or its underlying curve is not a circle,
		/// the method returns null instead of script text.
		/// </summary>
		internal static string GenerateScriptCircle(OblaLio.Api.V19.Scripting.Internal.ScriptGeneration.IGenerateCurveScript generater)
		{
			// Each AppendLine adds one script statement, so the output is a multi-line script
			// whose last line assigns the created curve to result.
			var sb = new StringBuilder();

			var trimmedCurve = generater.Table.Values.First() as OblaLio.Geometry.ITrimmedCurve;
			if (trimmedCurve == null)
				return null;

			var curve = trimmedCurve.Curve as OblaLio.Geometry.ICircle;
			if (curve == null)
				return null;


			// In Site mode the origin and plane are written as full 3D values. In every other mode
			// the origin is written as UV coordinates on the active section plane, which the
			// Point2D overloads evaluate back onto that plane.
			if (InteractionWindow.ActiveWindow.SectionMode == UserInterface.SectionMode.Site)
			{
				// A full circle needs no options: its span is 2π within tolerance and its start
				// and end points coincide. For example, an arc whose interval runs from 0 to π has
				// a span of π, so it falls to the else branch and writes StartParam and EndParam.
				if (OblaLio.Geometry.Accuracy.EqualDoubles(trimmedCurve.Interval.Span, 2 * Math.PI) &&
				    trimmedCurve.StartPoint == trimmedCurve.EndPoint)
				{
					sb.AppendLine(string.Format("origin = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(
							curve.Origin, null)));
					sb.AppendLine(string.Format("radius = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForLength(
							curve.Radius)));
					sb.AppendLine(string.Format("plane = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(
							curve.Plane, null)));
					sb.AppendLine(string.Format("result = SketchCircle.Create(origin, radius, plane)"));
				}
				else
				{
					// The start and end parameters come from projecting the trimmed curve's end
					// points back onto the circle. The interval is not read directly. The end
					// value is passed through AngleHelper.ClampMin with the start as its minimum,
					// and that clamped value is written as EndParam.
					var startParam = curve.ProjectPoint(trimmedCurve.StartPoint).Param;
					var endParam = curve.ProjectPoint(trimmedCurve.EndPoint).Param;
					var clampParam = OblaLio.Geometry.AngleHelper.ClampMin(endParam, startParam);

					sb.AppendLine(string.Format("options = SketchCircleOptions()"));
					sb.AppendLine(string.Format("options.StartParam = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(startParam,
							null)));
					sb.AppendLine(string.Format("options.EndParam = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(clampParam,
							null)));
					sb.AppendLine(string.Format("origin = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(
							curve.Origin, null)));
					sb.AppendLine(string.Format("radius = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForLength(
							curve.Radius)));
					sb.AppendLine(string.Format("plane = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(
							curve.Plane, null)));
					// This overload call passes options, so the replayed arc is trimmed to the
					// written StartParam and EndParam.
					sb.AppendLine(string.Format("result = SketchCircle.Create(origin, options, radius, plane)"));
				}
			}
			else
			{
				// SectionPlane is dereferenced without a check here, so this branch relies on the
				// window having a section plane whenever it is not in Site mode.
				var sectionPlane = InteractionWindow.ActiveWindow.SectionPlane;

				var startParam = curve.ProjectPoint(trimmedCurve.StartPoint).Param;
				var endParam = curve.ProjectPoint(trimmedCurve.EndPoint).Param;
				var clampParam = OblaLio.Geometry.AngleHelper.ClampMin(endParam, startParam);

				// The circle's 3D origin is projected onto the section plane, and its U and V
				// parameters become the Point2D literal written as origin.
				var paramUV = sectionPlane.ProjectPoint(curve.Origin).Param;
				sb.AppendLine(string.Format("origin = {0}",
					OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(
						Point2D.Create(paramUV.U, paramUV.V), null)));
				if (OblaLio.Geometry.Accuracy.EqualDoubles(trimmedCurve.Interval.Span, 2 * Math.PI) &&
				    trimmedCurve.StartPoint == trimmedCurve.EndPoint)
				{
					// For a full circle in a section plane only origin and radius are needed. The
					// replayed Create(Point2D, double) builds its circle around the plane's
					// normal.
					sb.AppendLine(string.Format("result = SketchCircle.Create(origin, {0})",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForLength(curve.Radius)));
				}
				else
				{
					// This plane passes through the world origin but keeps the section plane's
					// axes. Projecting a direction's tip onto it gives the direction's components
					// along those axes, with no offset from where the section plane sits. For
					// example, take a section plane with origin (2,0,0) and x and y as its axes:
					// projecting (1,0,0) onto it would yield U = -1, while this plane yields U =
					// 1.
					var sectionPlane2 = new OblaLio.Geometry.Plane(OblaLio.Geometry.Point3D.Origin,
						sectionPlane.DirX, sectionPlane.DirY);

					// The circle's axis directions are turned into points so they can be
					// projected. Create(Point2D, SketchCircleOptions, double) reverses this by
					// evaluating DirU and DirV on a plane built the same way.
					var projCurveDirX =
						sectionPlane2.ProjectPoint(new OblaLio.Geometry.Point3D(curve.DirX.X, curve.DirX.Y, curve.DirX.Z));
					var projCurveDirY =
						sectionPlane2.ProjectPoint(new OblaLio.Geometry.Point3D(curve.DirY.X, curve.DirY.Y, curve.DirY.Z));

					sb.AppendLine(string.Format("options = SketchCircleOptions()"));
					sb.AppendLine(string.Format("options.DirU = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(
							DirectionUV.Create(projCurveDirX.Param.U, projCurveDirX.Param.V), null)));
					sb.AppendLine(string.Format("options.DirV = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(
							DirectionUV.Create(projCurveDirY.Param.U, projCurveDirY.Param.V), null)));
					sb.AppendLine(string.Format("options.StartParam = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(startParam,
							null)));
					sb.AppendLine(string.Format("options.EndParam = {0}",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForParameter(clampParam,
							null)));
					sb.AppendLine(string.Format("result = SketchCircle.Create(origin, options, {0})",
						OblaLio.Api.V19.Scripting.Internal.ScriptingHelper.GenerateCodeForLength(curve.Radius)));
				}
			}
			// The script is returned only when a circle was found. Both early returns above yield
			// null rather than an empty string.
			return sb.ToString();
		}

		#region Create3PointCircle

        /// <inheritdoc cref="Create3PointCircle(Point2D,Point2D,Point2D)" />
		[OblaLio.Scripting.LocalizedParameter("point1", "ScriptPoint1")]
		[OblaLio.Scripting.LocalizedParameter("point2", "ScriptPoint2")]
		[OblaLio.Scripting.LocalizedParameter("point3", "ScriptPoint3")]
        public static OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult
			Create3PointCircle(OblaLio.Api.V4.Geometry.Point point1,
			                   OblaLio.Api.V4.Geometry.Point point2,
			                   OblaLio.Api.V4.Geometry.Point point3)
		{
			// The three wrapped points are unwrapped to core points in argument order and passed
			// as a list to the three-point circle command.
			IList<OblaLio.Geometry.Point3D> list =
				new List<OblaLio.Geometry.Point3D>();
			list.Add(WrapperHelper.RemoveWrapper(point1));
			list.Add(WrapperHelper.RemoveWrapper(point2));
			list.Add(WrapperHelper.RemoveWrapper(point3));
            // The window's root context is passed as both of the initializer's first two
            // arguments.
            var commandInitializer = new ThreePointCircleCommandInitializer(
				InteractionWindow.ActiveWindow.RootContext,
				InteractionWindow.ActiveWindow.RootContext,
				list);
			// C# evaluates arguments left to right, so Execute runs before CreatedOrModifiedCurves
			// is read. The result therefore carries the curves produced by this execution.
			return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult
				(commandInitializer.Execute(), commandInitializer.CreatedOrModifiedCurves);
		}

		/// <inheritdoc cref="Create3PointCircle(Point2D,Point2D,Point2D)" />
		[OblaLio.Scripting.LocalizedParameter("point1", "ScriptPoint1")]
		[OblaLio.Scripting.LocalizedParameter("point2", "ScriptPoint2")]
		[OblaLio.Scripting.LocalizedParameter("point3", "ScriptPoint3")]
		public static OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult Create3PointCircle(
			OblaLio.Api.V19.Scripting.Selection.ISelection point1,
			OblaLio.Api.V19.Scripting.Selection.ISelection point2,
			OblaLio.Api.V19.Scripting.Selection.ISelection point3)
		{
			// Each selection is resolved on its own, wrapped in a one-element list, so each of the
			// three points comes from exactly one selection.
			var selection1 = GeometryHelper.GetPointFromSelection(new List<ISelection> { point1 });
			var selection2 = GeometryHelper.GetPointFromSelection(new List<ISelection> { point2 });
			var selection3 = GeometryHelper.GetPointFromSelection(new List<ISelection> { point3 });
			IList<OblaLio.Geometry.Point3D> list =
				new List<OblaLio.Geometry.Point3D>();
			list.Add(WrapperHelper.RemoveWrapper(selection1));
			list.Add(WrapperHelper.RemoveWrapper(selection2));
			list.Add(WrapperHelper.RemoveWrapper(selection3));
			var commandInitializer = new ThreePointCircleCommandInitializer(
				InteractionWindow.ActiveWindow.RootContext,
				InteractionWindow.ActiveWindow.RootContext,
				list);
			return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult
				(commandInitializer.Execute(), commandInitializer.CreatedOrModifiedCurves);
		}

		/// <summary>
		/// Creates a circle from three points.
		/// </summary>
		/// <param name="point1">The location of the first point.</param>
		/// <param name="point2">The location of the second point.</param>
		/// <param name="point3">The location of the third point.</param>
		/// <returns>The SketchCurveResult of the created circle.</returns>
		[OblaLio.Scripting.LocalizedParameter("point1", "ScriptPoint1")]
		[OblaLio.Scripting.LocalizedParameter("point2", "ScriptPoint2")]
		[OblaLio.Scripting.LocalizedParameter("point3", "ScriptPoint3")]
		public static OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult
			Create3PointCircle(Point2D point1,
			                   Point2D point2,
			                   Point2D point3)
		{
			// The 2D points are UV parameters on the active section plane. Without that plane they
			// cannot be placed, so the method throws instead of choosing a plane.
			var plane = InteractionWindow.ActiveWindow.SectionPlane;
			if (plane == null)
				throw new ArgumentException("Must have an active sketch plane");

			// Each Point2D's X and Y become the U and V of a plane evaluation. This gives the 3D
			// point handed to the three-point command.
			var p1 = plane.Evaluate(new OblaLio.Geometry.ParamUV(point1.X, point1.Y)).Point;
			var p2 = plane.Evaluate(new OblaLio.Geometry.ParamUV(point2.X, point2.Y)).Point;
			var p3 = plane.Evaluate(new OblaLio.Geometry.ParamUV(point3.X, point3.Y)).Point;

			IList<OblaLio.Geometry.Point3D> list = new List<OblaLio.Geometry.Point3D>();
			list.Add(p1);
			list.Add(p2);
			list.Add(p3);
			var commandInitializer = new ThreePointCircleCommandInitializer(
				InteractionWindow.ActiveWindow.RootContext,
				InteractionWindow.ActiveWindow.RootContext,
				list);
			return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult
				(commandInitializer.Execute(), commandInitializer.CreatedOrModifiedCurves);
		}

		#endregion

		/// <inheritdoc cref="Create(Point2D,double)" />
		/// <param name="sketchPlane">
		/// The sketch plane in which the circle is constructed.
		/// If not supplied, the active sketch plane is used; if there is none, a plane is derived from
		/// <paramref name="center" />. The plane must contain <paramref name="center" />.
		/// </param>
		[OblaLio.Scripting.LocalizedParameter("center", "ScriptCenter")]
		[OblaLio.Scripting.LocalizedParameter("sketchPlane", "ScriptSketchPlane")]
		[OblaLio.Scripting.ValueParameter("radius", OblaLio.ScriptValueType.length, double.MinValue, double.MaxValue, true, "ScriptRadius")]
		public static OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult Create(
            OblaLio.Api.V4.Geometry.Point center, double radius, Plane sketchPlane = null)
        {
            // A radius equal to zero within Accuracy tolerance returns an unsuccessful result with
            // no curves, and no command is executed.
            if (OblaLio.Geometry.Accuracy.EqualDoubles(radius, 0))
				return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult(false, null);

            // The plane is chosen in order: first the caller's plane, then the active section
            // plane, then a plane derived from the center point alone.
            if (sketchPlane == null)
                sketchPlane = OblaLio.Api.V4.Geometry.Plane.Wrap(InteractionWindow.ActiveWindow.SectionPlane);

            if (sketchPlane == null)
                sketchPlane = ScriptSketchHelper.SketchPlaneFromPoints(new List<Point> { center }, false);

            // The circle is later built only from center and the plane's normal. This check
            // ensures the resulting circle actually lies in the chosen sketch plane.
            if (!sketchPlane.ContainsPoint(center))
                throw new ArgumentException("Parameter \"sketchPlane\" must contain point \"center\"");

            // The table holds a single entry under a null key: an untrimmed circle around the
            // sketch plane's frame Z direction, passed to a Create-type sketch command.
            var createCurveData = new ModifiedCurveTable();
			createCurveData.Add(null,
                OblaLio.Geometry.TrimmedCurve.Create(WrapperHelper.RemoveWrapper(
	            OblaLio.Api.V4.Geometry.Circle.Create(Frame.Create(center, sketchPlane.Frame.DirZ), radius))));
			var sketchData = createCurveData;
			var commandInitializer = new SketchCurveModificationCommandInitializer(
				OblaLio.UserInterface.InteractionWindow.ActiveWindow.RootContext,
				SketchCommandType.Create, false,
				sketchData);
			return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult
				(commandInitializer.Execute(), commandInitializer.CreatedOrModifiedCurves);
		}

		/// <summary>
		/// Constructs a circle in the active sketch plane.
		/// To construct a circle in a different plane, use <see cref="Create(Point,double)" /> or its overrides.
		/// </summary>
		/// <param name="center">The location of the circle center.</param>
		/// <param name="radius">The radius of the circle.</param>
		/// <returns>The SketchCurveResult of the created circle.</returns>
		[OblaLio.Scripting.LocalizedParameter("center", "ScriptCenter")]
		[OblaLio.Scripting.ValueParameter("radius", OblaLio.ScriptValueType.length, double.MinValue, double.MaxValue, true, "ScriptRadius")]
		public static OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult Create(
			Point2D center, double radius)
		{
			// Zero radius is rejected the same way as in the 3D overload, before any check of the
			// section plane.
			if (OblaLio.Geometry.Accuracy.EqualDoubles(radius, 0))
				return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult(false, null);

			var plane = InteractionWindow.ActiveWindow.SectionPlane;
			if (plane == null)
				throw new ArgumentException("Must have an active sketch plane");

			// The center's X and Y are evaluated as UV on the active section plane to get the 3D
			// center. The circle's normal is then taken from that plane's DirZ.
			var point = plane.Evaluate(new OblaLio.Geometry.ParamUV(center.X, center.Y)).Point;

			var createCurveData = new ModifiedCurveTable();
			createCurveData.Add(null,
				OblaLio.Geometry.TrimmedCurve.Create(
					new OblaLio.Geometry.Circle(point, plane.DirZ, radius)));
			var sketchData = createCurveData;
			var commandInitializer = new SketchCurveModificationCommandInitializer(
				OblaLio.UserInterface.InteractionWindow.ActiveWindow.RootContext,
				SketchCommandType.Create, false,
				sketchData);
			return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult
				(commandInitializer.Execute(), commandInitializer.CreatedOrModifiedCurves);
		}


		#region SketchCircleOptions

        /// <inheritdoc cref="Create(Point2D,SketchCircleOptions,double)" />
        /// <param name="sketchPlane">
        /// The sketch plane in which the circle is constructed.
        /// If not supplied, the active sketch plane is used.
        /// </param>
		[OblaLio.Scripting.LocalizedParameter("center", "ScriptCenter")]
		[OblaLio.Scripting.LocalizedParameter("options", "ScriptOptions")]
		[OblaLio.Scripting.LocalizedParameter("sketchPlane", "ScriptSketchPlane")]
		[OblaLio.Scripting.ValueParameter("radius", OblaLio.ScriptValueType.length, double.MinValue, double.MaxValue, true, "ScriptRadius")]
		public static OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult Create(
			OblaLio.Api.V4.Geometry.Point center, SketchCircleOptions options, double radius, Plane sketchPlane = null)
		{
			// Unlike Create(Point, double), this overload does not derive a plane from the center.
			// When neither a sketch plane nor an active section plane exists, it throws.
			if (OblaLio.Geometry.Accuracy.EqualDoubles(radius, 0))
				return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult(false, null);
			if (sketchPlane == null)
				sketchPlane = OblaLio.Api.V4.Geometry.Plane.Wrap(
					InteractionWindow.ActiveWindow.SectionPlane);
			if (sketchPlane == null)
				throw new ArgumentException("Must have an active sketch plane");

			// A null options argument is replaced by a default SketchCircleOptions, so StartParam
			// and EndParam can always be read below.
			if (options == null)
				options = new SketchCircleOptions();

			var createCurveData = new ModifiedCurveTable();
			// The circle's axes come from the sketch plane's DirX and DirY. The curve is trimmed
			// to the interval from options.StartParam to options.EndParam, so its extent depends
			// on those option values.
			createCurveData.Add(null,
				OblaLio.Geometry.TrimmedCurve.Create(
					new OblaLio.Geometry.Circle(WrapperHelper.RemoveWrapper(center),
					                               WrapperHelper.RemoveWrapper(sketchPlane).DirX,
					                               WrapperHelper.RemoveWrapper(sketchPlane).DirY,
					                               radius),
					new OblaLio.Geometry.Interval(options.StartParam, options.EndParam)));
			var sketchData = createCurveData;
			var commandInitializer = new SketchCurveModificationCommandInitializer(
				OblaLio.UserInterface.InteractionWindow.ActiveWindow.RootContext,
				SketchCommandType.Create, false,
				sketchData);
			return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult
				(commandInitializer.Execute(), commandInitializer.CreatedOrModifiedCurves);
		}

		/// <inheritdoc cref="Create(Point2D,double)" />
		/// <param name="options">The circle options.</param>
		[OblaLio.Scripting.LocalizedParameter("center", "ScriptCenter")]
		[OblaLio.Scripting.LocalizedParameter("options", "ScriptOptions")]
		[OblaLio.Scripting.ValueParameter("radius", OblaLio.ScriptValueType.length, double.MinValue, double.MaxValue, true, "ScriptRadius")]
		public static OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult Create(
			Point2D center, SketchCircleOptions options, double radius)
		{
			if (OblaLio.Geometry.Accuracy.EqualDoubles(radius, 0))
				return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult(false, null);

			var plane = InteractionWindow.ActiveWindow.SectionPlane;
			if (plane == null)
				throw new ArgumentException("Must have an active sketch plane");

			// The center is placed on the active section plane from its UV coordinates, as in
			// Create(Point2D, double).
			var point = plane.Evaluate(new OblaLio.Geometry.ParamUV(center.X, center.Y)).Point;
			if (options == null)
				options = new SketchCircleOptions();

			// The plane is built through the world origin with the section plane's axes, so
			// evaluating DirU and DirV there gives pure 3D directions. The section plane's own
			// origin is not added to them. This matches the projection GenerateScriptCircle uses
			// when it writes DirU and DirV.
			OblaLio.Geometry.Plane projPlane =
				new OblaLio.Geometry.Plane(OblaLio.Geometry.Point3D.Origin, plane.DirX, plane.DirY);
			var dirU = projPlane.Evaluate(new OblaLio.Geometry.ParamUV(options.DirU.U, options.DirU.V)).Point;
			var dirV = projPlane.Evaluate(new OblaLio.Geometry.ParamUV(options.DirV.U, options.DirV.V)).Point;
			// The evaluated points are reinterpreted as Direction values, and they become the two
			// axes of the circle.
			var direction1 = new OblaLio.Geometry.Direction(dirU.X, dirU.Y, dirU.Z);
			var direction2 = new OblaLio.Geometry.Direction(dirV.X, dirV.Y, dirV.Z);


			var createCurveData = new ModifiedCurveTable();
			// The circle is built from the evaluated axes rather than the section plane's axes,
			// and is then trimmed to the options' StartParam to EndParam interval.
			createCurveData.Add(null,
				OblaLio.Geometry.TrimmedCurve.Create(
					new OblaLio.Geometry.Circle(point, direction1, direction2, radius),
					new OblaLio.Geometry.Interval(options.StartParam, options.EndParam)));
			var sketchData = createCurveData;
			var commandInitializer = new SketchCurveModificationCommandInitializer(
				OblaLio.UserInterface.InteractionWindow.ActiveWindow.RootContext,
				SketchCommandType.Create, false,
				sketchData);
			return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult
				(commandInitializer.Execute(), commandInitializer.CreatedOrModifiedCurves);
		}

		#endregion

		#region Copy

		/// <summary>
		/// Constructs a circle using the provided definition.
		/// </summary>
		/// <param name="circle">The circle definition in which to create.</param>
        /// <param name="sketchPlane">
        /// The sketch plane that is shown while the circle is constructed.
        /// If not supplied, the plane of <paramref name="circle" /> is used.
        /// </param>
		[OblaLio.Scripting.LocalizedParameter("circle", "ScriptCircle")]
		[OblaLio.Scripting.LocalizedParameter("sketchPlane", "ScriptSketchPlane")]
		public static OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult Create(
			OblaLio.Api.V4.Geometry.Circle circle, Plane sketchPlane = null)
		{
			// Before the curve is created, the view switches to sketch mode on the caller's plane
			// if one is given, otherwise on the circle's own plane.
			ViewHelper.SetViewMode(InteractionMode.Sketch, sketchPlane ?? circle.Plane);
			
			var createCurveData = new ModifiedCurveTable();
			// The circle is unwrapped with its parameter name and added untrimmed, so the sketch
			// receives the full circle regardless of the plane chosen for the view.
			createCurveData.Add(null, OblaLio.Geometry.TrimmedCurve.Create(
				Api.V4.Geometry.Circle.Unwrap(nameof(circle), circle) ));

			var sketchData = createCurveData;
			var commandInitializer = new SketchCurveModificationCommandInitializer(
				OblaLio.UserInterface.InteractionWindow.ActiveWindow.RootContext,
				SketchCommandType.Create, false,
				sketchData);
			return new OblaLio.Api.V19.Scripting.Commands.CommandResults.SketchCurveResult
				(commandInitializer.Execute(), commandInitializer.CreatedOrModifiedCurves);
		}

		#endregion
	}
}
