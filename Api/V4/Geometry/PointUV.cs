using System;
using OblaLio.Collections;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
	/// <summary>
	/// Represents the parameters of a point on a surface.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The <see cref="PointUV"/> structure represents a pair of values (<see cref="U"/>, <see cref="V"/>)
	/// that are assigned a specific meaning by the <see cref="Surface"/> in question based on its underlying
	/// mathematical representation.  OblaLio has limited understanding of this interpretation.
	/// </para>
	/// </remarks>
	/// <nonVirtual name="OblaLio.Geometry.ParamUV"/>
	/// <seeAlso cref="Surface.EvalParameterized"/>
	/// <implementable/>
	[Serializable]
	public struct PointUV
	{

		/// <summary>
		/// Immutable pair; every arithmetic operator returns a new value rather than changing this
		/// one.
		/// </summary>
		private readonly double u;
		private readonly double v;

		private PointUV(double u, double v)
		{
			this.u = u;
			this.v = v;
		}

		/// <summary>
		/// Copies both parameters from the internal type so add-in code never holds the internal
		/// struct itself.
		/// </summary>
		internal static PointUV Wrap(ParamUV subject)
		{
			return new PointUV(subject.U, subject.V);
		}

		/// <summary>
		/// argName is not used here; a struct cannot be null, so there is nothing to check before
		/// the copy.
		/// </summary>
		internal static ParamUV Unwrap(string argName, PointUV wrapper)
		{
			return new ParamUV(wrapper.U, wrapper.V);
		}

		/// <summary>
		/// Creates a new point from UV parameters.
		/// </summary>
		/// <param name="u"/>
		/// <param name="v"/>
		/// <returns/>
		/// <seeAlso cref="Surface.EvalParameterized"/>
		/// <related type="Method">
		/// <item>
		/// <description><see cref="Surface.GetPivot"/></description>
		/// <description>Computes the parameter representing (or closest to) the specified point.</description>
		/// </item>
		/// </related>
		public static PointUV Create(double u, double v)
		{
			return new PointUV(u, v);
		}

		/// <summary>
		/// Gets the U parameter.
		/// </summary>
		/// <returns/>
		/// <seeAlso cref="PointUV.Create"/>
		public double U => u;

		/// <summary>
		/// Gets the V parameter.
		/// </summary>
		/// <returns/>
		/// <seeAlso cref="PointUV.Create"/>
		public double V => v;

		/// <summary>
		/// Gets a value at a specific index.
		/// </summary>
		/// <returns/>
		/// <exception cref="IndexOutOfRangeException">
		/// Thrown when the specified index is outside the range [0, 1].
		/// </exception>
		/// <seeAlso cref="PointUV.Create">
		/// <see cref="PointUV.U"/>
		/// <see cref="PointUV.V"/>
		/// </seeAlso>
		public double this[int i]
		{
			get
			{
				// Only 0 and 1 are valid: 0 gives U and 1 gives V, so this[0] on (3, 4) returns 3.
				switch (i)
				{
					case 0: return u;
					case 1: return v;
					default: throw new IndexOutOfRangeException("Index should be 0 or 1.");
				}
			}
		}

		/// <summary>
		/// Point minus point gives a vector, e.g. (5, 7) - (2, 3) = (3, 4).
		/// </summary>
		public static VectorUV operator -(PointUV pointA, PointUV pointB)
		{
			return VectorUV.Create(pointA.U - pointB.U, pointA.V - pointB.V);
		}

		public static PointUV operator +(PointUV point, VectorUV vec)
		{
			return Create(point.U + vec.U, point.V + vec.V);
		}

		public static PointUV operator -(PointUV point, VectorUV vec)
		{
			return Create(point.U - vec.U, point.V - vec.V);
		}

		/// <summary>
		/// Scales both parameters about the origin, so (2, -1) * 3 = (6, -3).
		/// </summary>
		public static PointUV operator *(PointUV point, double scale)
		{
			return Create(point.U * scale, point.V * scale);
		}
		/// <summary>
		/// Puts the scale on the right so both operand orders give the same result.
		/// </summary>
		public static PointUV operator *(double scale, PointUV point)
		{
			return point * scale;
		}

		/// <summary>
		/// The origin.
		/// </summary>
		/// <table preserveTag="true">
		/// <tr><td><b>Value</b></td>
		/// 	<td><c>(0, 0)</c></td>
		/// </tr>
		/// </table>
		/// <seeAlso cref="PointUV.Create"/>
		public static readonly PointUV Origin = new PointUV(0, 0);

	}
}
