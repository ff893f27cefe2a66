using System;
using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
	/// <summary>
	/// Represents spherical surfaces.
	/// </summary>
	/// <remarks>
	/// <para>
	/// <see cref="PointUV"/> parameters represent angles in radians: <see cref="PointUV.U"/> is the longitude
	/// and <see cref="PointUV.V"/> the latitude, which ranges from -pi/2 to pi/2.
	/// </para>
	/// </remarks>
	/// <nonVirtual name="OblaLio.Modeler.Sphere"/>
	/// <seeAlso cref="Face.GetEdgesInPlane"/>
	/// <noPreliminary/>
	public class Sphere : Surface, IHasFrame
	{
		internal Sphere(ISphere subject)
			: base(subject)
		{
		}

		new ISphere Subject => Unwrap("this", this);

		/// <summary>
		/// Goes through Surface.Wrap so the registered Creator builds the Sphere wrapper.
		/// </summary>
		internal static new Sphere Wrap(ISphere subject)
		{
			return (Sphere)Surface.Wrap(subject);
		}

		internal static ICollection<Sphere> Wrap(ICollection<ISphere> subjects)
		{
			return CollectionHelper.ConvertAll(
				subjects, Wrap);
		}

		internal static IList<Sphere> Wrap(IList<ISphere> subjects)
		{
			return ListHelper.ConvertAll(
				subjects, Wrap);
		}

		[Extension(typeof(ISphere))]
		internal new class Creator
			: WrapperCreator<object, Base>
		{
			public override Base CreateWrapper(object subject)
			{
				return new Sphere((ISphere)subject);
			}
		}

		internal static new ISphere Unwrap(string argName, Sphere wrapper)
		{
			return (ISphere)Surface.Unwrap(argName, wrapper);
		}

		internal static ICollection<ISphere> Unwrap(
			string argName, ICollection<Sphere> wrappers)
		{
			return CollectionHelper.ConvertAll(
				wrappers,
				wrapper => Unwrap(argName, wrapper));
		}

		internal static IList<ISphere> Unwrap(
			string argName, IList<Sphere> wrappers)
		{
			return ListHelper.ConvertAll(
				wrappers,
				wrapper => Unwrap(argName, wrapper));
		}

		/// <summary>
		/// A new instance is built on every access, so no state is kept between Create calls.
		/// </summary>
		static SphereSingleCall SingleCall => new SphereSingleCall();

		/// <summary>
		/// Transforms a <see cref="Sphere"/> by a <see cref="Matrix"/>.
		/// </summary>
		/// <param name="trans"/>
		/// <param name="sphere"/>
		/// <returns/>
		/// <seeAlso cref="Sphere.CreateTransformedCopy"/>
		public static Sphere operator *(Matrix trans, Sphere sphere)
		{
			// A null sphere gives null rather than throwing.
			if (sphere == null) return null;
			return sphere.CreateTransformedCopy(trans);
		}

		/// <summary>
		/// Creates a <see cref="Sphere"/> transformed by a <see cref="Matrix"/>.
		/// </summary>
		/// <param name="trans"/>
		/// <returns/>
		public Sphere CreateTransformedCopy(Matrix trans)
		{
			return Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
		}

		/// <summary>
		/// Creates a new <see cref="Sphere"/> from a coordinate frame.
		/// </summary>
		/// <param name="frame">
		/// The coordinate frame defining the sphere's center and axes.
		/// </param>
		/// <param name="radius">Radius that is larger than 0</param>
		/// <returns>The new <see cref="Sphere"/> object.</returns>
		public static Sphere Create(Frame frame, double radius)
		{
			// The radius check and the model access happen in the remote single-call object.
			return SingleCall.Create(frame, radius);
		}

		///<summary>Gets the radius of the sphere in mm.</summary>
		public double Radius => Subject.Radius;

		/// <summary>
		/// Returns the length of a given arc on the surface.
		/// </summary>
		public override double GetLength(PointUV paramA, PointUV paramB)
		{
			// Uses exact formulas for the two special cases. A pure latitude change is a
			// great-circle arc: e.g. radius 10 and dV of pi/2 gives about 15.71.
			var difference = paramB - paramA;
			var diff = difference.Direction;
			if (Accuracy.AngleIsZero(diff.U))
				return Math.Abs(difference.V * Radius);
			// A pure longitude change follows a circle of latitude of radius R cos(V): e.g. R 10,
			// V 0, dU of pi gives about 31.42. Any other direction is measured by the base class.
			if (Accuracy.AngleIsZero(diff.V)) {
				var overlap = Radius * Math.Cos(paramA.V);
				return Math.Abs(difference.U * overlap); }
			return base.GetLength(paramA, paramB);
		}

		/// <summary>
		/// Returns <see langword="true"/>, and the <see cref="PointUV"/>
		/// offset from a parameter on the surface. Returns <see langword="false"/>
		/// if the offset parameter lies outside the surface.
		/// </summary>
		/// <param name="start">
		/// The original parameter on this <see cref="Sphere"/>.
		/// </param>
		/// <param name="dir">
		/// The <see cref="DirectionUV"/> indicating the offset direction.
		/// </param>
		/// <param name="distance">
		/// The distance to offset from the <paramref name="start"/> by.
		/// </param>
		/// <param name="result">
		/// Returns the <see cref="PointUV"/> on this <see cref="Sphere"/>
		/// from the given <paramref name="start"/> parameter, offset by
		/// the given <paramref name="distance"/> in the
		/// <paramref name="dir"/>ection.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the <paramref name="result"/> could be
		/// calculated.
		/// </returns>
		public override bool TryOffsetWithinSurface(PointUV start, DirectionUV dir, double distance, out PointUV result)
		{
			// A pure latitude move turns the distance into an angle by dividing by the radius. It
			// fails when the result passes either pole, at plus or minus pi/2.
			if (Accuracy.AngleIsZero(dir.U))
			{
				result = start + dir * (distance / Radius);
				return (Accuracy.CompareAngles(result.V, -Math.PI / 2) >= 0)
					&& (Accuracy.CompareAngles(result.V, Math.PI / 2) <= 0);
			}
			// A pure longitude move divides the distance by the radius of the latitude circle. At
			// a pole that radius is zero, so the point stays where it is and the call still
			// returns true.
			if (Accuracy.LengthIsZero(dir.V)) {
				var overlap = Radius * Math.Cos(start.V);
				result = Accuracy.LengthIsZero(overlap) ? start : start + dir * (distance / overlap);
				return true; }
			return base.TryOffsetWithinSurface(start, dir, distance, out result);
		}

		/// <summary>
		/// Gets the coordinate frame defining the sphere's center and axes.
		/// </summary>
		public Frame Frame => OblaLio.Api.V4.Geometry.Frame.Wrap(((OblaLio.Geometry.IHasFrame)Subject).Frame);
	}
}
