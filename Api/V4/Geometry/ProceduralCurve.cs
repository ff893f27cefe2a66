using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
	/// <summary>
	/// Represents curves with procedural parameterization.
	/// </summary>
	/// <noPreliminary/>
	public class ProceduralCurve : Curve
	{
		internal ProceduralCurve(ISpline subject)
			: base(subject)
		{
		}

		/// <summary>
		/// Typed view of the wrapped spline; the cast in Unwrap fails if the subject is not an
		/// ISpline.
		/// </summary>
		new ISpline Subject => Unwrap("this", this);

		internal static new ProceduralCurve Wrap(ISpline subject)
		{
			return (ProceduralCurve)Curve.Wrap(subject);
		}

		internal static ICollection<ProceduralCurve> Wrap(ICollection<ISpline> subjects)
		{
			return CollectionHelper.ConvertAll(
				subjects, Wrap);
		}

		internal static IList<ProceduralCurve> Wrap(IList<ISpline> subjects)
		{
			return ListHelper.ConvertAll(
				subjects, Wrap);
		}

		/// <summary>
		/// Registered for ISpline, the same type that NurbsCurve and SplineCurve also register for.
		/// </summary>
		[Extension(typeof(ISpline))]
		internal new class Creator
			: WrapperCreator<object, Base>
		{
			public override Base CreateWrapper(object subject)
			{
				return new ProceduralCurve((ISpline)subject);
			}
		}

		internal static new ISpline Unwrap(string argName, ProceduralCurve wrapper)
		{
			return (ISpline)Curve.Unwrap(argName, wrapper);
		}

		internal static ICollection<ISpline> Unwrap(
			string argName, ICollection<ProceduralCurve> wrappers)
		{
			return CollectionHelper.ConvertAll(
				wrappers,
				wrapper => Unwrap(argName, wrapper));
		}

		internal static IList<ISpline> Unwrap(
			string argName, IList<ProceduralCurve> wrappers)
		{
			return ListHelper.ConvertAll(
				wrappers,
				wrapper => Unwrap(argName, wrapper));
		}

		/// <summary>
		/// Returns a <see cref="NurbsCurve"/> representation of this curve.
		/// </summary>
		public NurbsCurve AsSpline(Interval region)
		{
			// Runs under read access; region is not used, so the whole curve is converted.
			return Result(Access.Read, () =>
			{
				var data = Subject.GetBSplineData();
				// Returns null when the spline has no B-spline data.
				if (data == null) return null;
				var spline = OblaLio.Modeler.SplineCurve.Create(data);
				return NurbsCurve.Wrap((ISpline)spline);
			});
		}
	}
}
