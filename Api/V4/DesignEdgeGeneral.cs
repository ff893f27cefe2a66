namespace OblaLio.Api.V4
{
	using OblaLio.Api.V4.Geometry;
	using OblaLio.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Wraps a Body.Edge.
	/// </summary>
	/// <seealso cref="DesignBody" />
	internal class DesignEdgeGeneral : DocObjectGeneral, IDesignEdge, IHasTrimmedCurve, IBounded, IWrapper_IBounded
	{
		/// <summary>
		/// Created on first use of Shape and then reused by this wrapper.
		/// </summary>
		TrimmedCurve form;

		//APIReference from Body.GetDesignEdge
		//APIReference from Body.Edges
		//APIReference from Body.Faces[].Edges
		//APIReference from Edge.Original
		internal DesignEdgeGeneral(INominalEdge subject)
			: base(subject)
		{
		}

		/// <summary>
		/// Gives the base raw subject typed as an edge.
		/// </summary>
		internal new INominalEdge RawSubject { get { return (INominalEdge)base.RawSubject; } }
		/// <summary>
		/// Every member reads the edge through Unwrap with the argument name "this".
		/// </summary>
		private INominalEdge Subject { get { return Unwrap("this", this); } }

		#region wrap/unwrap
		/// <summary>
		/// The cast holds because the Creator below is registered for INominalEdge.
		/// </summary>
		internal static new IDesignEdge Wrap(INominalEdge subject)
		{
			return (IDesignEdge)DocObjectGeneral.Wrap(subject);
		}
		internal static ICollection<IDesignEdge> Wrap(ICollection<INominalEdge> subjects)
		{
			return CollectionHelper.ConvertAll(subjects, Wrap);
		}
		internal static IList<IDesignEdge> Wrap(IList<INominalEdge> subjects)
		{
			return ListHelper.ConvertAll(subjects, Wrap);
		}
		/// <summary>
		/// The argument name passed in is the one reported if the wrapper cannot be unwrapped.
		/// </summary>
		internal static INominalEdge Unwrap(string argName, IDesignEdge wrapper)
		{
			return (INominalEdge)DocObjectGeneral.Unwrap(argName, wrapper);
		}
		internal static ICollection<INominalEdge> Unwrap(string argName, ICollection<IDesignEdge> wrappers)
		{
			return CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
		}
		internal static IList<INominalEdge> Unwrap(string argName, IList<IDesignEdge> wrappers)
		{
			return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
		}
		#endregion

		#region IDesignEdge Members

		//APIProperty=Moniker
		/// <summary>
		/// Execute anytime.
		/// Gets the uniqueidentifier
		/// See <see cref="Moniker{DesignEdge}" />
		/// </summary>
		/// <value>The moniker.</value>
		public Moniker<IDesignEdge> Moniker
		{
			// The moniker is taken from the underlying edge, so wrappers of the same edge share
			// it.
			get { return Moniker<IDesignEdge>.GetMoniker(Subject); }
		}

		//APIProperty=Original
		/// <summary>
		/// Execute any time.
		/// If the edge is part of a copy, returns the same edge in original. If it is an original itself, returns NULL.
		/// </summary>
		/// <value>The original.</value>
		public new IDesignEdge Original { get { return (IDesignEdge)base.Original; } }

		//APIProperty=Master
		/// <summary>
		/// Execute any time.
		/// If the edge is part of an instance, returns the same edge in its master. If it in the master itself, returns this.
		/// </summary>
		/// <value>The master.</value>
		public new DesignEdge Master { get { return (DesignEdge)base.Master; } }

		//APIMethod=GetOccurrence(IList&lt;Instance&gt; instancePath)
		/// <summary>
		/// Execute anytime.
		/// Gets a reference to the object in the context of the instance path supplied.  Returns NULL if the object is not referenced in that context.
		/// </summary>
		/// <param name="instancePath">The instance path.</param>
		/// <returns>IDesignEdge.</returns>
		public new IDesignEdge GetOccurrence(IList<Instance> instancePath) { return (IDesignEdge)base.GetOccurrence(instancePath); }

		//APIMethod=GetOccurrence(Instance instance)
		/// <summary>
		/// Execute anytime.
		/// Gets a reference to the object in the context of the instance supplied.  Returns NULL if the object is not referenced in that context.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <returns>IDesignEdge.</returns>
		public new IDesignEdge GetOccurrence(Instance instance) { return (IDesignEdge)base.GetOccurrence(instance); }

		//APIMethod=GetOccurrence(IDocObject companionOcc)
		/// <summary>
		/// Execute any time.
		/// Gets the same DocObject, but references in the specified treeParent.
		///  Works the same as the Engine and user API.  See
		/// <code>
		/// IDocObject occ = InteractiveObject.GetOccurrence(context.ActiveObject);
		/// </code>
		/// </summary>
		/// <param name="companionOcc">The companion occ.</param>
		/// <returns>IDesignEdge.</returns>
		public new IDesignEdge GetOccurrence(IDocObject companionOcc) { return (IDesignEdge)base.GetOccurrence(companionOcc); }

		#endregion

		//APIMethod=Parent
		/// <summary>
		/// Execute anytime.
		/// Gets the design body that owns this edge.
		/// </summary>
		/// <value>The parent.</value>
		public new IDesignBody Parent { get { return (IDesignBody)base.Parent; } }

		#region Faces
		//APIMethod=Faces
		/// <summary>
		/// Gets the design faces containing this edge. See
		/// <see cref="DesignFace.Edges" />.
		/// </summary>
		/// <value>The faces.</value>
		/// <seealso cref="DesignFace.Edges" />
		public ICollection<IDesignFace> Faces { get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => DesignFaceGeneral.Wrap(Subject.Faces)); } }

		#endregion

		#region IHasTrimmedCurve Members

		//APIProperty=Shape
		/// <summary>
		/// Reader, may execute while any thread reads the model.
		/// Gets the shape.
		/// </summary>
		/// <value>The shape.</value>
		public ITrimmedCurve Shape { get { return form ?? (form = new TrimmedCurve(this)); } }

		//APIProperty=Curve
		/// <summary>
		/// Execute anytime.
		/// Gets the geometry.
		/// </summary>
		/// <value>The geometry.</value>
		public Curve Geometry { get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return Curve.Wrap(Subject.ModelerEdge.Curve); }); } }

		/// <summary>
		/// Execute anytime.
		/// See <see cref="iIHasGeometry.GetGeometry{TCurve}" />
		/// </summary>
		/// <typeparam name="TFilter">The type of the t filter.</typeparam>
		/// <returns>TFilter.</returns>
		public TFilter GetGeometry<TFilter>() where TFilter : Curve
		{
			// Returns null when the curve is not of type TFilter, rather than throwing.
			return this.Geometry as TFilter;
		}

		/// <summary>
		/// The interface view returns the same curve as Geometry.
		/// </summary>
		Geometry.Geometry IHasGeometry.Geometry { get { return Geometry; } }
		TFilter IHasGeometry.GetGeometry<TFilter>()
		{
			return this.Geometry as TFilter;
		}


		//APIProperty=IsReversed
		/// <summary>
		/// Execute anytime.
		/// True if the edge is reversed in the body.
		/// </summary>
		/// <value><c>true</c> if this instance is reversed; otherwise, <c>false</c>.</value>
		public bool IsReversed => Master.IsReversed;

		#endregion

		#region IBounded Members

		//APIMethod=GetBoundingBox
		/// <summary>
		/// Execute anytime.
		/// See <see cref="iIBounded.GetBoundingBox" />
		/// </summary>
		/// <param name="trans">The trans.</param>
		/// <returns>Box.</returns>
		public Box GetBoundingBox(Matrix trans)
		{
			return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => BoundedHelper.GetBoundingBox(this, trans));
		}

		#endregion
		OblaLio.Geometry.IBounded IWrapper_IBounded.Subject { get { return Subject; } }

		#region WrapperCreators
		/// <summary>
		/// Registered for INominalEdge, so edge wraps produce this general wrapper.
		/// </summary>
		[ExtensionAttribute(typeof(INominalEdge))]
		internal class Creator : WrapperCreator<IEvaluation, IDocObject>
		{
			public override IDocObject CreateWrapper(IEvaluation subject)
			{
				return new DesignEdgeGeneral((INominalEdge)subject);
			}
		}
		#endregion
		/// <summary>
		/// Forwards every member to the owning edge wrapper, so it always shows that edge's current
		/// modeler edge.
		/// </summary>
		private class TrimmedCurve : RemoteObject, ITrimmedCurve
		{
			private readonly DesignEdgeGeneral wrapper;
			public TrimmedCurve(DesignEdgeGeneral wrapper)
			{
				this.wrapper = wrapper;
			}
			//APIMethod=ProjectPoint(Point point)
			/// <summary>
			/// Execute anytime.
			/// See <see cref="ISpatial.ProjectPoint" />
			/// </summary>
			/// <param name="point">The point.</param>
			/// <returns>CurveEvaluation.</returns>
			public CurveEvaluation ProjectPoint(Point point)
			{
				// Unlike the other readers, it reads the modeler edge directly, without a Result
				// read call.
				return new CurveEvaluation(((OblaLio.Geometry.IHasCurve)wrapper.Subject.ModelerEdge).ProjectPoint(Point.Unwrap("point", point)));
			}

			//APIProperty=Bounds
			/// <summary>
			/// Execute anytime.
			/// Gets the parameter bounds of the shape.
			/// </summary>
			/// <value>The bounds.</value>
			public Interval Bounds
			{
				// The bounds are the parameter interval of the modeler edge, not a length; Length
				// gives that.
				get { return Interval.Wrap(wrapper.Subject.ModelerEdge.Interval); }
			}

			//APIProperty=Length
			/// <summary>
			/// Execute anytime.
			/// Gets the length of the shape.
			/// </summary>
			/// <value>The length.</value>
			public double Length
			{
				get { return wrapper.Subject.ModelerEdge.Length; }
			}

			//APIProperty=StartPoint
			/// <summary>
			/// Execute anytime.
			/// Gets the start point.
			/// </summary>
			/// <value>The start point.</value>
			public Point StartPoint
			{
				get { return Point.Wrap(wrapper.Subject.ModelerEdge.StartPoint); }
			}

			//APIProperty=EndPoint
			/// <summary>
			/// Execute anytime.
			/// Gets the end point.
			/// </summary>
			/// <value>The end point.</value>
			public Point EndPoint
			{
				get { return Point.Wrap(wrapper.Subject.ModelerEdge.EndPoint); }
			}

			//APIProperty=Curve
			/// <summary>
			/// Execute anytime.
			/// Gets the underlying curve.
			/// </summary>
			/// <value>The geometry.</value>
			public Curve Geometry => wrapper.Geometry;

			/// <summary>
			/// Execute anytime.
			/// See <see cref="iIHasGeometry.GetGeometry{TCurve}" />
			/// </summary>
			/// <typeparam name="TFilter">The type of the t filter.</typeparam>
			/// <returns>TFilter.</returns>
			public TFilter GetGeometry<TFilter>() where TFilter : Curve
			{
				return wrapper.GetGeometry<TFilter>();
			}

			/// <summary>
			/// The interface view gives the same curve as Geometry.
			/// </summary>
			Geometry.Geometry IHasGeometry.Geometry => wrapper.Geometry;

			TFilter IHasGeometry.GetGeometry<TFilter>()
			{
				return ((IHasGeometry)wrapper).GetGeometry<TFilter>();
			}

			//APIMethod=IsReversed
			/// <summary>
			/// Execute anytime.
			/// Returns true if the trimmed curve and the input curve have opposite directions.
			/// </summary>
			/// <value><c>true</c> if this instance is reversed; otherwise, <c>false</c>.</value>
			public bool IsReversed => wrapper.IsReversed;

			#region IBounded Members

			//APIMethod=iIBounded.GetBoundingBox                  
			/// <summary>
			/// Execute anytime.
			/// Gets aligned bounding box.
			/// </summary>
			/// <param name="trans">The trans.</param>
			/// <returns>Box.</returns>
			public Box GetBoundingBox(Matrix trans)
			{
				return wrapper.GetBoundingBox(trans);

			}

			#endregion

			#region ISpatial Members

			//APIMethod=iISpatial.ProjectPoint
			Point ISpatial.ProjectPoint(Point point)
			{
				// Returns only the projected point; the public ProjectPoint returns the full curve
				// evaluation.
				return Point.Wrap(((OblaLio.Geometry.ISpatial)wrapper.Subject.ModelerEdge).ProjectPoint(Point.Unwrap("point", point)));
			}

			//APIMethod=iISpatial.ContainsPoint
			/// <summary>
			/// Execute anytime.
			/// Returns true if the point is on the local domain of the shape within tolerance.
			/// </summary>
			/// <param name="point">The point.</param>
			/// <returns><c>true</c> if it contains the point.</returns>
			public bool ContainsPoint(Point point)
			{
				// Checks only the edge's own trimmed range, within tolerance.
				return wrapper.Subject.ModelerEdge.ContainsPoint(Point.Unwrap("point", point));

			}

			#endregion
		}
	}
}
