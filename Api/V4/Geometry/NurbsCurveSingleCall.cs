using OblaLio.Modeler;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using OblaLio.Geometry;
using RemoteObject = OblaLio.Api.V4.RemoteObject;

namespace OblaLio.Api.V4.Geometry
{
	internal class NurbsCurveSingleCall
		: RemoteObject
	{
		public NurbsCurve Create(NurbsData data, ControlPoint[] controlPoints)
		{
			// Both arguments are checked before entering the write-access call.
			Argument.ObjectIsNotNull("data", data);
			Argument.ObjectIsNotNull("controlPoints", controlPoints);
			return Result(Access.PermittedWrite, () =>
			{
				var spline = new BSplineData();
				spline.Degree = data.Degree;
				spline.IsClosed = data.IsClosed;
				spline.IsPeriodic = data.IsPeriodic;
				var knots = data.Knots;
				var multiplicityArray = new int[knots.Count];
				var knotsArray = new double[knots.Count];
				for (int i = 0; i < knots.Count; i++)
				{
					multiplicityArray[i] = knots[i].Multiplicity;
					knotsArray[i] = knots[i].Parameter;
				}
				spline.KnotMultiplicityArray = multiplicityArray;
				spline.KnotsArray = knotsArray;

				// Always three coordinates per point, matching the stride of 3 used in the loop
				// below and in NurbsCurve.GetControlPoints.
				const int vertexDimension = 3;
				spline.VertexDimension = vertexDimension;

				var vertexArray = new double[vertexDimension * controlPoints.Length];
				// One weight is written per control point, so a curve built here always has a
				// weights array.
				var weightsArray = new double[controlPoints.Length];
				for (int i = 0; i < controlPoints.Length; i++)
				{
					var pt = controlPoints[i].Position;
					for (int j = 0; j < 3; j++)
						vertexArray[3 * i + j] = pt[j];
					weightsArray[i] = controlPoints[i].Weight;
				}
				spline.VertexArray = vertexArray;
				spline.WeightsArray = weightsArray;

				var nurbsCurve = OblaLio.Modeler.SplineCurve.Create(spline);
				// The cast assumes Curve.Wrap chooses NurbsCurve for the new spline.
				return (NurbsCurve)Curve.Wrap(nurbsCurve);
			});
		}
	}
}
