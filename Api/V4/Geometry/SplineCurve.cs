using OblaLio.Collections;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
	/// <summary>
	/// Picks the wrapper type for an ISpline from its modeler curve: NurbsCurve, ProceduralCurve,
	/// or plain Curve.
	/// </summary>
	internal class SplineCurve
	{
		private static readonly NurbsCurve.Creator nurbsCurveWrapperCreator = new NurbsCurve.Creator();
		private static readonly ProceduralCurve.Creator procCurveWrapperCreator = new ProceduralCurve.Creator();

		[Extension(typeof(ISpline))]
		internal class Creator
			: WrapperCreator<object, Base>
		{
			public override Base CreateWrapper(object subject)
			{
				var spline = (ISpline)subject;
				var curve = spline.GetModelerCurve();
				// The NURBS check comes first, so a curve that is both kinds is wrapped as a
				// NurbsCurve.
				if (curve is INurbsCurve)
				{
      					return nurbsCurveWrapperCreator.CreateWrapper(spline);
				}

				if (curve is IProceduralCurve)
				{
      					return procCurveWrapperCreator.CreateWrapper(spline);
				}
				// Any other curve kind falls back to the generic Curve wrapper.
				return Curve.Wrap(spline);
			}
		}
	}
}
