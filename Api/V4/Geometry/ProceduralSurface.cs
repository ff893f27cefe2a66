using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
	/// <summary>
	/// Represents surfaces with procedural parameterization.
	/// </summary>
	/// <noPreliminary/>
	public class ProceduralSurface : Surface
	{
		internal ProceduralSurface(IProceduralSurface subject)
			: base(subject)
		{
		}

		/// <summary>
		/// Typed view of the wrapped subject; the cast fails if it is not an IProceduralSurface.
		/// </summary>
		new IProceduralSurface Subject => Unwrap("this", this);

		internal static new ProceduralSurface Wrap(IProceduralSurface subject)
		{
			return (ProceduralSurface)Surface.Wrap(subject);
		}

		internal static ICollection<ProceduralSurface> Wrap(ICollection<IProceduralSurface> subjects)
		{
			return CollectionHelper.ConvertAll(
				subjects, Wrap);
		}

		internal static IList<ProceduralSurface> Wrap(IList<IProceduralSurface> subjects)
		{
			return ListHelper.ConvertAll(
				subjects, Wrap);
		}

		[Extension(typeof(IProceduralSurface))]
		internal new class Creator
			: WrapperCreator<object, Base>
		{
			public override Base CreateWrapper(object subject)
			{
				return new ProceduralSurface((IProceduralSurface)subject);
			}
		}

		internal static new IProceduralSurface Unwrap(string argName, ProceduralSurface wrapper)
		{
			return (IProceduralSurface)Surface.Unwrap(argName, wrapper);
		}

		internal static ICollection<IProceduralSurface> Unwrap(
			string argName, ICollection<ProceduralSurface> wrappers)
		{
			return CollectionHelper.ConvertAll(
				wrappers,
				wrapper => Unwrap(argName, wrapper));
		}

		internal static IList<IProceduralSurface> Unwrap(
			string argName, IList<ProceduralSurface> wrappers)
		{
			return ListHelper.ConvertAll(
				wrappers,
				wrapper => Unwrap(argName, wrapper));
		}

		/// <summary>
		/// Returns a <see cref="NurbsSurface"/> representation of this surface.
		/// </summary>
		public NurbsSurface AsSpline(BoxUV region)
		{
			// Runs under read access; region is not used, so the whole surface is converted.
			return Result(Access.Read, () =>
			{
				// Returns null when the surface has no NURBS data.
				var data = ((IModelerSurface)Subject).GetNurbsData(false);
				if (data == null) return null;
				// Passes the orders, counts, closed and periodic flags, knots, controls and
				// weights for both directions, in that order, to build a new B-spline surface.
				var spline = (INurbsSurface)OblaLio.Modeler.DefaultModeler.Modeler.CreateBSplineSurface(
					data.uK, data.vK, data.uN, data.vN,
					data.uClosed, data.vClosed, data.uPeriodic, data.vPeriodic,
					data.uKnotsList, data.vKnotsList,
					data.controlsList, data.weightsList);
				return NurbsSurface.Wrap(spline);
			});
		}
	}
}
