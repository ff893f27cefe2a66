using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
	/// <summary>
	/// Represents planar faces or datums.
	/// </summary>
	/// <remarks>
	/// <para>
	/// <see cref="PointUV"/> parameters represent millimeter distances along
	/// the <see cref="XAxis"/> and <see cref="YAxis"/> directions from the 
	/// <see cref="Plane.RootPoint"/>.
	/// </para>
	/// </remarks>
	/// <nonVirtual name="OblaLio.Modeler.Plane"/>
	/// <seeAlso cref="Face.GetEdgesInPlane"/>
	/// <noPreliminary/>
	public class Plane : Surface, IHasFrame
	{
		internal Plane(IPlane subject)
			: base(subject)
		{
		}

		/// <summary>
		/// Hides the base Subject with the typed interface; the cast in Unwrap fails if the wrapped
		/// object is not an IPlane.
		/// </summary>
		new IPlane Subject => Unwrap("this", this);

		/// <summary>
		/// Goes through Surface.Wrap so the registered Creator builds the wrapper; the cast assumes
		/// that creator made a Plane.
		/// </summary>
		internal static new Plane Wrap(IPlane subject)
		{
			return (Plane)Surface.Wrap(subject);
		}

		internal static ICollection<Plane> Wrap(ICollection<IPlane> subjects)
		{
			return CollectionHelper.ConvertAll(
				subjects, Wrap);
		}

		internal static IList<Plane> Wrap(IList<IPlane> subjects)
		{
			return ListHelper.ConvertAll(
				subjects, Wrap);
		}

		/// <summary>
		/// The Extension attribute registers this creator for IPlane, so wrapping any IPlane
		/// subject yields a Plane.
		/// </summary>
		[Extension(typeof(IPlane))]
		internal new class Creator
			: WrapperCreator<object, Base>
		{
			public override Base CreateWrapper(object subject)
			{
				return new Plane((IPlane)subject);
			}
		}

		internal static new IPlane Unwrap(string argName, Plane wrapper)
		{
			return (IPlane)Surface.Unwrap(argName, wrapper);
		}

		internal static ICollection<IPlane> Unwrap(
			string argName, ICollection<Plane> wrappers)
		{
			return CollectionHelper.ConvertAll(
				wrappers,
				wrapper => Unwrap(argName, wrapper));
		}

		internal static IList<IPlane> Unwrap(
			string argName, IList<Plane> wrappers)
		{
			return ListHelper.ConvertAll(
				wrappers,
				wrapper => Unwrap(argName, wrapper));
		}

		/// <summary>
		/// Gets a plane with an XY frame.
		/// </summary>
		public static Plane PlaneXY => 
			Create(Frame.Create(Point.Origin, Direction.DirX, Direction.DirY));

		/// <summary>
		/// Gets a plane with a YZ frame.
		/// </summary>
		public static Plane PlaneYZ => 
			Create(Frame.Create(Point.Origin, Direction.DirY, Direction.DirZ));

		/// <summary>
		/// Gets a plane with a ZX frame.
		/// </summary>
		public static Plane PlaneZX => 
			Create(Frame.Create(Point.Origin, Direction.DirZ, Direction.DirX));

		/// <summary>
		/// A new instance is built on every access, so no state is kept between Create calls.
		/// </summary>
		static PlaneSingleCall SingleCall => new PlaneSingleCall();

		/// <summary>
		/// Transforms a <see cref="Plane"/> by a <see cref="Matrix"/>.
		/// </summary>
		/// <param name="trans"/>
		/// <param name="plane"/>
		/// <returns/>
		/// <seeAlso cref="Plane.CreateTransformedCopy"/>
		public static Plane operator *(Matrix trans, Plane plane)
		{
			// A null plane gives null rather than throwing, so a transform chain can pass null
			// through.
			if (plane == null) return null;
			return plane.CreateTransformedCopy(trans);
		}

		/// <summary>
		/// Creates a <see cref="Plane"/> transformed by a <see cref="Matrix"/>.
		/// </summary>
		/// <param name="trans"/>
		/// <returns/>
		public Plane CreateTransformedCopy(Matrix trans)
		{
			// The trans argument name is passed on so a failure in Unwrap can report which
			// argument was bad.
			return Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
		}

		/// <summary>
		/// Creates a new <see cref="Plane"/> from a coordinate frame.
		/// </summary>
		/// <param name="frame">
		/// The coordinate frame defining the infinite plane's root point and axes.
		/// </param>
		/// <returns>The new <see cref="Plane"/> object.</returns>
		public static Plane Create(Frame frame)
		{
			// Creation is delegated to the remote single-call object, which does the checks and
			// the model access.
			return SingleCall.Create(frame);
		}

		/// <summary>
		/// Returns the length of a given portion of the surface.
		/// </summary>
		public override double GetLength(PointUV paramA, PointUV paramB)
		{
			// Since this is plane, it is as simple as calculating the distance difference.
			return (paramB - paramA).Magnitude;
		}

		/// <summary>
		/// Offsets the specified UV point within this plane surface.
		/// </summary>
		/// <remarks>
		/// Planes will always return true.
		/// </remarks>
		public override bool TryOffsetWithinSurface(PointUV start, DirectionUV dir, double distance, out PointUV result)
		{
			// The UV parameters are millimetre distances in the plane, so a straight offset never
			// leaves the surface; e.g. (0, 0) moved 5 along (0.6, 0.8) gives (3, 4).
			result = start + dir * distance;
			return true;
		}

		/// <summary>
		/// Gets the coordinate frame defining the plane's root point and axes.
		/// </summary>
		public Frame Frame => OblaLio.Api.V4.Geometry.Frame.Wrap(((OblaLio.Geometry.IHasFrame)Subject).Frame);
	}
}
