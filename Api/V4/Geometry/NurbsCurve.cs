using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
	/// <summary>
	/// Represent the mathematical shape of edge trim curves with NURBS definitions.
	/// </summary>
	/// <nonExtrinsic name="OblaLio.Geometry.NurbsCurveData.weightsList">
	/// OblaLio does not support nonrational weighting. Use <see cref="NurbsCurve.ControlPoints"/> instead.
	/// </nonExtrinsic>
	public class NurbsCurve : Curve
	{
		/// <summary>
		/// Cached when first read and never refreshed afterwards, so a later change to the subject
		/// is not seen here.
		/// </summary>
		bool isRational;
		NurbsData nurbsData;
		ControlPoint[] controlPoints;

		internal NurbsCurve(ISpline subject)
			: base(subject)
		{
		}

		new ISpline Subject => Unwrap("this", this);

		internal static new NurbsCurve Wrap(ISpline subject)
		{
			return (NurbsCurve)Curve.Wrap(subject);
		}

		internal static ICollection<NurbsCurve> Wrap(ICollection<ISpline> subjects)
		{
			return CollectionHelper.ConvertAll(
				subjects, Wrap);
		}

		internal static IList<NurbsCurve> Wrap(IList<ISpline> subjects)
		{
			return ListHelper.ConvertAll(
				subjects, Wrap);
		}

		[Extension(typeof(ISpline))]
		internal new class Creator
			: WrapperCreator<object, Base>
		{
			public override Base CreateWrapper(object subject)
			{
				return new NurbsCurve((ISpline)subject);
			}
		}

		internal static new ISpline Unwrap(string argName, NurbsCurve wrapper)
		{
			return (ISpline)Curve.Unwrap(argName, wrapper);
		}

		internal static ICollection<ISpline> Unwrap(
			string argName, ICollection<NurbsCurve> wrappers)
		{
			return CollectionHelper.ConvertAll(
				wrappers,
				wrapper => Unwrap(argName, wrapper));
		}

		internal static IList<ISpline> Unwrap(
			string argName, IList<NurbsCurve> wrappers)
		{
			return ListHelper.ConvertAll(
				wrappers,
				wrapper => Unwrap(argName, wrapper));
		}

		static NurbsCurveSingleCall SingleCall => new NurbsCurveSingleCall();

		/// <summary>
		/// Transforms a <see cref="NurbsCurve"/> by a <see cref="Matrix"/>.
		/// </summary>
		/// <param name="trans"/>
		/// <param name="curve"/>
		/// <returns/>
		/// <seeAlso cref="NurbsCurve.CreateTransformedCopy"/>
		public static NurbsCurve operator *(Matrix trans, NurbsCurve curve)
		{
			if (curve == null) return null;
			return curve.CreateTransformedCopy(trans);
		}

		/// <summary>
		/// Creates a <see cref="NurbsCurve"/> transformed by a <see cref="Matrix"/>.
		/// </summary>
		/// <param name="trans"/>
		/// <returns/>
		public NurbsCurve CreateTransformedCopy(Matrix trans)
		{
			// Goes through Curve.Wrap, so the cast fails if the transformed spline is no longer a
			// NURBS curve.
			return (NurbsCurve)Curve.Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
		}

		/// <summary>
		/// Creates a new <see cref="NurbsCurve"/>.
		/// </summary>
		public static NurbsCurve Create(NurbsData data, ControlPoint[] controlPoints)
		{
			return SingleCall.Create(data, controlPoints);
		}

		void EnsureData()
		{
			// The cache is keyed on controlPoints. If no data is found, the fields stay unset and
			// the next call tries again.
			if (controlPoints != null) return;
			var data = Subject.GetBSplineData();
			if (data == null) return;
			var weightsArray = data.WeightsArray;
			// The curve counts as rational if any weight differs from exactly 1; a null weights
			// array means non-rational.
			isRational = false;
			if (weightsArray != null)
			{
				foreach (var weight in weightsArray)
				{
					if (weight != 1)
					{
						isRational = true;
						break;
					}
				}
			}

			var vertexArray = data.VertexArray;
			// Counts points by the given dimension. GetControlPoints reads a stride of 3, so other
			// dimensions are repacked into xyz triples first.
			var dim = data.VertexDimension;
			var nControlPoints = vertexArray.Length / dim;
			if (dim != 3)
			{
				var packed = new double[3 * nControlPoints];
				for (int i = 0; i < nControlPoints; i++)
					for (int k = 0; k < 3 && k < dim; k++)
						packed[3 * i + k] = vertexArray[dim * i + k];
				vertexArray = packed;
			}
			controlPoints = GetControlPoints(nControlPoints, vertexArray, weightsArray);

			// One more than the degree, e.g. degree 3 gives 4.
			var nKnots = data.Degree + 1;
			nurbsData = new NurbsData(nKnots, data.IsClosed, data.IsPeriodic, GetKnots(data.KnotsArray, data.KnotMultiplicityArray));
		}

		static ControlPoint[] GetControlPoints(int nControlPoints, double[] vertexArray, double[] weightsArray)
		{
			var result = new ControlPoint[nControlPoints];
			for (int i = 0; i < nControlPoints; i++)
			{
				// Coordinates are packed as xyz triples, so point i starts at 3i; e.g. point 2 is
				// at index 6.
				var ii = 3 * i;
				var x= vertexArray[ii];
				var y = vertexArray[ii + 1];
				var z = vertexArray[ii + 2];
				var ij = i;
				var w = weightsArray != null ? weightsArray[ij] : 1;
				result[i] = new ControlPoint(Point.Create(x, y, z), w);
			}
			return result;
		}

		private static Knot[] GetKnots(double[] knotsArray, int[] multiplicityArray)
		{
			// The knot and multiplicity arrays are paired by index, so the multiplicity array must
			// be at least as long.
			var result = new Knot[knotsArray.Length];
			for (int i = 0; i < knotsArray.Length; i++)
				result[i] = new Knot(knotsArray[i], multiplicityArray[i]);
			return result;
		}

		/// <summary>
		/// Indicates if this <see cref="NurbsCurve"/> contains rational B-Spline segments.
		/// </summary>
		public bool IsRational
		{
			get
			{
				EnsureData();
				return isRational;
			}
		}

		/// <summary>
		/// Gets the topology data for this <see cref="NurbsCurve"/>.
		/// </summary>
		public NurbsData Data
		{
			get
			{
				EnsureData();
				return nurbsData;
			}
		}

		/// <summary>
		/// Gets the <see cref="ControlPoint"/> array for this <see cref="NurbsCurve"/>.
		/// </summary>
		public ControlPoint[] ControlPoints
		{
			get
			{
				EnsureData();
				return controlPoints;
			}
		}
	}
}
