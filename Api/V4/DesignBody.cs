using DesignBodyGeneral = OblaLio.Api.V261.DesignBodyGeneral;

namespace OblaLio.Api.V4
{
	using OblaLio.Api.V4.Geometry;
	using OblaLio.Api.V4.Modeler;
	using OblaLio.Collections;
	using OblaLio.Commands;
	using OblaLio.UserInterface;
	using System;
	using System.Collections.Generic;
	using System.Drawing;

	/// <summary>
	/// Represents a collection of faces representing a solid or sheet.
	/// </summary>
	/// <seealso cref="DesignBody" />
	public class DesignBody : DocObject, IDesignBody, IHasVisibility, ITransformable, IScalable, IHasTrimmedRegion, IBounded, IHasMaterial, IHasLayer, IHasColor, IHasName, IWrapper_IBounded, IWrapper_IHasLayer
	{
		/// <summary>
		/// Wraps an existing nominal body; new bodies come from Create or from the Creator
		/// registered below, never from callers directly.
		/// </summary>
		internal DesignBody(INominalBody subject)
			: base(subject)
		{

		}
		/// <summary>
		/// Every member reads the model through this, so each access goes through Unwrap with the
		/// argument name "this".
		/// </summary>
		private INominalBody Subject { get { return Unwrap("this", this); } }

		#region wrap/unwrap
		/// <summary>
		/// The cast holds because the Creator below is registered for NominalBody and builds a
		/// DesignBody for it.
		/// </summary>
		internal static new DesignBody Wrap(INominalBody subject)
		{
			return (DesignBody)DocObject.Wrap(subject);
		}
		/// <summary>
		/// Converts each element with the single-item Wrap, so a collection of n bodies gives n
		/// wrappers.
		/// </summary>
		internal static ICollection<DesignBody> Wrap(ICollection<INominalBody> subjects)
		{
			return CollectionHelper.ConvertAll(subjects, Wrap);
		}
		internal static IList<DesignBody> Wrap(IList<INominalBody> subjects)
		{
			return ListHelper.ConvertAll(subjects, Wrap);
		}
		/// <summary>
		/// The argument name passed in is the one reported if the wrapper cannot be unwrapped.
		/// </summary>
		internal static INominalBody Unwrap(string argName, DesignBody wrapper)
		{
			return (INominalBody)DocObject.Unwrap(argName, wrapper);
		}
		/// <summary>
		/// Each element is unwrapped under the same argument name, so a failure names the
		/// collection, not the element.
		/// </summary>
		internal static ICollection<INominalBody> Unwrap(string argName, ICollection<DesignBody> wrappers)
		{
			return CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
		}
		internal static IList<INominalBody> Unwrap(string argName, IList<DesignBody> wrappers)
		{
			return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
		}
		#endregion

		#region IDesignBody Members

		/// <summary>
		/// Execute anytime.
		/// Get the unique identifier.
		///  See <see cref="Moniker{DesignBody}" />.
		/// </summary>
		public Moniker<DesignBody> Moniker
		{
			// The moniker is taken from the underlying body, so two wrappers of the same body give
			// the same moniker.
			get { return Moniker<DesignBody>.GetMoniker(Subject); }
		}
		Moniker<IDesignBody> IDesignBody.Moniker
		{
			// The explicit interface version returns a moniker typed to the interface while naming
			// the same body.
			get { return Moniker<IDesignBody>.GetMoniker(Subject); }
		}

		/// <summary>
		/// Gets the master body.
		/// </summary>
		/// <value>The master body.</value>
		DesignBody IDesignBody.Master { get { return this; } }
		/// <summary>
		/// Execute anytime.
		/// Gets the original body, or <see langword="null" /> if this body is already an original.
		/// </summary>
		/// <value>The original body.</value>
		IDesignBody IDesignBody.Original { get { return null; } }
		/// <summary>
		/// Execute anytime.
		/// See <see cref="IDocObject.GetOccurrence(IList{Instance})" />.
		/// </summary>
		/// <param name="instancePath">The instance path.</param>
		/// <returns>IDesignBody.</returns>
		public new IDesignBody GetOccurrence(IList<Instance> instancePath) { return (IDesignBody)base.GetOccurrence(instancePath); }
		/// <summary>
		/// Execute anytime.
		/// See <see cref="IDocObject.GetOccurrence(Instance)" />.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <returns>IDesignBody.</returns>
		public new IDesignBody GetOccurrence(Instance instance) { return (IDesignBody)base.GetOccurrence(instance); }
		/// <summary>
		/// Execute anytime.
		/// See <see cref="IDocObject.GetOccurrence(IDocObject)" />.
		/// </summary>
		/// <param name="companionOcc">The companion occ.</param>
		/// <returns>IDesignBody.</returns>
		public new IDesignBody GetOccurrence(IDocObject companionOcc) { return (IDesignBody)base.GetOccurrence(companionOcc); }

		#region Creation Methods

		/// <summary>
		/// Argument checks run on the calling thread before any model access; the model write runs
		/// inside Result with write access.
		/// </summary>
		internal class DesignBodySingleCall : RemoteObject
		{
			public DesignBody Create(Part parent, string name, Body modelerBody)
			{
				// All four arguments are checked before Result is called, so a bad argument never
				// reaches the model write.
				Argument.ObjectIsNotNull("parent", parent);
				// The name must be non-empty and have no leading or trailing whitespace; "Box"
				// passes, " Box" fails.
				Argument.StringIsNotEmpty("name", name);
				Argument.StringIsNotTrimmable("name", name);
				Argument.ObjectIsNotNull("modelerBody", modelerBody);

				return Result(Access.Write, UseThread.Any, delegate
				{
					// CreateComplete gets the unwrapped parent and shape plus the name; the final
					// argument is passed as null.
					INominalBody subject = NominalBody.CreateComplete(Part.Unwrap("parent", parent), Body.Unwrap("modelerBody", modelerBody), name, null);
					return Wrap(subject);
				});
			}

			/// <summary>
			/// The application keeps a body as it is given it, manifold or not (edges with more than
			/// two faces, sheets meeting at a vertex), so this makes the design body as Create does.
			/// </summary>
			public DesignBody CreateNonManifold(Part parent, string name, Body modelerBody)
			{
				return Create(parent, name, modelerBody);
			}
		}

		/// <summary>
		/// Returns a new helper object on each call, so no state is kept between Create calls.
		/// </summary>
		private static DesignBodySingleCall SingleCall { get { return new DesignBodySingleCall(); } }

		/// <summary>
		/// Execute anytime.
		/// Creates a new design body with the specified parent, name, and shape.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="name">The name.</param>
		/// <param name="modelerBody">The modeler body.</param>
		/// <returns>DesignBody.</returns>
		public static DesignBody Create(Part parent, string name, Body modelerBody)
		{
			return SingleCall.Create(parent, name, modelerBody);
		}

		/// <summary>
		/// Execute anytime.
		/// Creates a new design body with the specified parent, name, and shape, which may be
		/// non-manifold.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="name">The name.</param>
		/// <param name="modelerBody">The modeler body, manifold or not.</param>
		/// <returns>DesignBody.</returns>
		public static DesignBody CreateNonManifold(Part parent, string name, Body modelerBody)
		{
			return SingleCall.CreateNonManifold(parent, name, modelerBody);
		}
		#endregion

		/// <summary>
		/// Execute anytime.
		/// Gets the parent part.
		/// </summary>
		/// <value>The parent.</value>
		public new Part Parent { get { return (Part)base.Parent; } }
		//APIProperty=Parent
		IPart IDesignBody.Parent
		{
			// Forwards to the typed Parent, so both views return the same part.
			get { return Parent; }
		}

		//APIProperty=Faces
		/// <summary>
		/// Reader, may execute while any thread reads the model.
		/// Gets the design faces.
		/// </summary>
		/// <value>The faces.</value>
		public ICollection<DesignFace> Faces { get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => DesignFace.Wrap(Subject.Faces)); } }
		/// <summary>
		/// The interface view wraps the same faces with the general wrapper type, so its elements
		/// are IDesignFace.
		/// </summary>
		ICollection<IDesignFace> IDesignBody.Faces { get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => DesignFaceGeneral.Wrap(Subject.Faces)); } }

		//APIProperty=Edges
		/// <summary>
		/// Reader, may execute while any thread reads the model.
		/// Gets the design edges.
		/// </summary>
		/// <value>The edges.</value>
		public ICollection<DesignEdge> Edges { get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => DesignEdge.Wrap(Subject.Edges)); } }
		/// <summary>
		/// Like Faces, the interface view wraps the same edges with the general edge wrapper.
		/// </summary>
		ICollection<IDesignEdge> IDesignBody.Edges { get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => DesignEdgeGeneral.Wrap(Subject.Edges)); } }

		/// <summary>
		/// Execute anytime.
		/// See <see cref="IDesignBody.GetDesignFace" />.
		/// </summary>
		/// <param name="modelerFace">The modeler face.</param>
		/// <returns>DesignFace.</returns>
		public DesignFace GetDesignFace(Face modelerFace)
		{
			// A null face gives null rather than an argument error.
			if (modelerFace == null)
				return null;
			// The body's form maps the modeler face back to its design face, which is then
			// wrapped.
			return RemoteObject.Result(Access.Read, UseThread.Any, () => DesignFace.Wrap(Subject.Form.GetDesignFace(Face.Unwrap("modelerFace", modelerFace))));
		}

		/// <summary>
		/// Execute anytime.
		/// See <see cref="IDesignBody.GetDesignEdge" />.
		/// </summary>
		/// <param name="modelerEdge">The modeler edge.</param>
		/// <returns>DesignEdge.</returns>
		public DesignEdge GetDesignEdge(Edge modelerEdge)
		{
			// A null edge gives null rather than an argument error.
			if (modelerEdge == null)
				return null;
			return RemoteObject.Result(Access.Read, UseThread.Any, () => DesignEdge.Wrap(Subject.Form.GetDesignEdge(Edge.Unwrap("modelerEdge", modelerEdge))));
		}

		/// <summary>
		/// Execute in main thread.
		/// Performs a binary union operation on the target body and toolBody collection.
		/// Returns a collection of one design body and any remaining tool bodies that do not intersect the target body.
		/// </summary>
		/// <param name="toolBodies">The tool bodies.</param>
		/// <returns>ICollection&lt;DesignBody&gt;.</returns>
		public ICollection<DesignBody> Unite(ICollection<DesignBody> toolBodies)
		{
			// Only the collection is null-checked here; each element is checked when it is
			// unwrapped inside the call.
			Argument.ObjectIsNotNull("toolBodies", toolBodies);
			// Needs write access on the main thread, because the union runs as a command in the
			// active window.
			return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, () => Wrap(BooleanHelper.Unite(Subject, Unwrap("toolBodies", toolBodies))));
		}

		/// <summary>
		/// Execute in main thread.
		/// Performs a binary subtraction operation on the target body and toolBodies collection.
		/// Returns a collection of one design body and any remaining tool bodies that do not intersect the target body.
		/// </summary>
		/// <param name="toolBodies">The tool bodies.</param>
		/// <returns>ICollection&lt;DesignBody&gt;.</returns>
		public ICollection<DesignBody> Subtract(ICollection<DesignBody> toolBodies)
		{
			// Null check happens before the main-thread write is queued.
			Argument.ObjectIsNotNull("toolBodies", toolBodies);
			// The target body is the one subtracted from; the tool bodies are what is removed.
			return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, () => Wrap(BooleanHelper.Subtract(Subject, Unwrap("toolBodies", toolBodies))));
		}

		/// <summary>
		/// Execute in main thread.
		/// Performs a binary intersection operation on the target body and toolBodies collection.
		/// Returns a collection of one design body and any remaining tool bodies that do not intersect the target body.
		/// </summary>
		/// <param name="toolBodies">The tool bodies.</param>
		/// <returns>ICollection&lt;DesignBody&gt;.</returns>
		public ICollection<DesignBody> Intersect(ICollection<DesignBody> toolBodies)
		{
			// Null check happens before the main-thread write is queued.
			Argument.ObjectIsNotNull("toolBodies", toolBodies);
			// The result holds whatever bodies the intersect command reports.
			return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, () => Wrap(BooleanHelper.Intersect(Subject, Unwrap("toolBodies", toolBodies))));
		}

		/// <summary>
		/// Same as Unite, but the tool bodies are unwrapped and the results wrapped through the
		/// general body wrapper.
		/// </summary>
		ICollection<IDesignBody> IDesignBody.Unite(ICollection<IDesignBody> toolBodies)
		{
			Argument.ObjectIsNotNull("toolBodies", toolBodies);
			return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, () => DesignBodyGeneral.Wrap(BooleanHelper.Unite(Subject, DesignBodyGeneral.Unwrap("toolBodies", toolBodies))));
		}
		ICollection<IDesignBody> IDesignBody.Subtract(ICollection<IDesignBody> toolBodies)
		{
			Argument.ObjectIsNotNull("toolBodies", toolBodies);
			return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, () => DesignBodyGeneral.Wrap(BooleanHelper.Subtract(Subject, DesignBodyGeneral.Unwrap("toolBodies", toolBodies))));
		}
		ICollection<IDesignBody> IDesignBody.Intersect(ICollection<IDesignBody> toolBodies)
		{
			Argument.ObjectIsNotNull("toolBodies", toolBodies);
			return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, () => DesignBodyGeneral.Wrap(BooleanHelper.Intersect(Subject, DesignBodyGeneral.Unwrap("toolBodies", toolBodies))));
		}

		#endregion

		#region IHasColor Members

		/// <summary>
		/// Execute anytime.
		/// Get or set the material.
		/// </summary>
		/// <value>The material.</value>
		public Material Material
		{
			// Reads only the override material of the body, not one it might inherit.
			get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => OblaLio.Api.V4.Material.Wrap(((OblaLio.IHasMaterial)Subject).OverrideMaterial)); }
			set
			{
				RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
				{
					// The owner is captured so its context can be compared with the material's.
					INominalBody owner = Subject;
					IMaterial subject = OblaLio.Api.V4.Material.Unwrap("value", value);
					// #132324: Check and make sure the material is in teh correct documnet.
					if (subject != null && subject.Context != owner.Context)
					{
						// A material from another document is rejected; a null value passes and
						// clears the override.
						throw new ArgumentException("The material does belong to the correct document.");
					}
					
					((OblaLio.IHasMaterial)Subject).OverrideMaterial = subject;
				});
			}
		}

		/// <summary>
		/// Execute anytime.
		/// Gets or sets the object's visual style.
		/// Replaced with  <see cref="Material" />.
		/// </summary>
		/// <value>The style.</value>
		public BodyStyle Style
		{
			get
			{
				return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate
				{
					// Any fill style other than transparent or metal is reported as opaque.
					switch (AppearanceHelper.GetFillStyle(Subject))
					{
						case FillStyle.Shaded:
						default:
							return BodyStyle.Opaque;
						case FillStyle.Transparent:
							return BodyStyle.Transparent;
						case FillStyle.Metal:
							return BodyStyle.Metal;
					}
				});
			}
			set
			{
				RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
				{
					FillStyle fillStyle;
					switch (value)
					{
						// Unknown BodyStyle values fall back to shaded, like opaque.
						case BodyStyle.Opaque:
						default:
							fillStyle = FillStyle.Shaded;
							break;
						case BodyStyle.Transparent:
							fillStyle = FillStyle.Transparent;
							break;
						case BodyStyle.Metal:
							fillStyle = FillStyle.Metal;
							break;
					}

					AppearanceHelper.SetFillStyle(Subject, fillStyle);
				});
			}
		}

		/// <summary>
		/// Gets or sets the finish of the body.
		/// </summary>
		public OblaLio.Api.V261.BodyFinishStyle FinishStyle
		{
			get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return (OblaLio.Api.V261.BodyFinishStyle)BodyAppearance.GetFinishStyle(Subject); }); }
			set { RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate { BodyAppearance.SetFinishStyle(Subject, (int)value); }); }
		}

		/// <summary>
		/// Gets or sets how the body is rendered.
		/// </summary>
		public OblaLio.Api.V261.BodyRenderingStyle RenderingStyle
		{
			get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return (OblaLio.Api.V261.BodyRenderingStyle)BodyAppearance.GetRenderingStyle(Subject); }); }
			set { RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate { BodyAppearance.SetRenderingStyle(Subject, (int)value); }); }
		}

		#endregion

		#region ITransformable Members

		/// <summary>
		/// Execute anytime.
		/// See <see cref="iITransformable.Transform" />.
		/// </summary>
		/// <param name="trans">The trans.</param>
		public void Transform(Matrix trans)
		{
			// The matrix is unwrapped inside the write call, so a bad argument is reported there.
			RemoteObject.Execute(Access.Write, UseThread.Any, () => ((OblaLio.Geometry.ITransformable)Subject).Transform(Matrix.Unwrap("trans", trans)));
		}
		#endregion

		#region IScalable Members

		/// <summary>
		/// Execute anytime.
		/// See <see cref="iIScalable.Scale" />.
		/// </summary>
		/// <param name="frame">The frame.</param>
		/// <param name="scaleX">The scale X.</param>
		/// <param name="scaleY">The scale Y.</param>
		/// <param name="scaleZ">The scale Z.</param>
		public void Scale(Frame frame, double scaleX, double scaleY, double scaleZ)
		{
			// All three factors must be positive; a zero or negative factor is rejected before the
			// model is touched.
			Argument.LengthIsPositive("scaleX", scaleX);
			Argument.LengthIsPositive("scaleY", scaleY);
			Argument.LengthIsPositive("scaleZ", scaleZ);

			RemoteObject.Execute(Access.Write, UseThread.Any, delegate
				{
					((OblaLio.Geometry.IScalable)Subject).Scale(new OblaLio.Geometry.NonUniformScale(Frame.Unwrap("frame", frame),
																							  new OblaLio.Geometry.Vector(scaleX, scaleY, scaleZ)));
				});
		}

		#endregion

		#region IHasName Members

		/// <summary>
		/// Execute anytime.
		/// Get or set the name of the body.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			// Names go through NameHelper with this wrapper, not the raw body.
			get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => NameHelper.GetName(this)); }
			set { RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate { NameHelper.SetName(this, value); }); }
		}

		#endregion

		#region IHasTrimmedRegion Members


		/// <summary>
		/// Execute anytime.
		/// Gets the shape.
		/// </summary>
		/// <value>The shape.</value>
		public Body Shape { get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => Body.Wrap(((IBodyForm)Subject.Form).Body)); } }
		/// <summary>
		/// The interface view returns the same Body as Shape.
		/// </summary>
		ITrimmedRegion IHasTrimmedRegion.Shape { get { return Shape; } }
		#endregion

		#region IBounded Members

		/// <summary>
		/// Execute anytime.
		/// See <see cref="iIBounded.GetBoundingBox" />.
		/// </summary>
		/// <param name="trans">The trans.</param>
		/// <returns>Box.</returns>
		public Box GetBoundingBox(Matrix trans)
		{
			// The transform is passed through as given.
			return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => BoundedHelper.GetBoundingBox(this, trans));
		}

		#endregion

		#region IHasLayer Members

		/// <summary>
		/// Execute anytime.
		/// Get or set the layer.
		/// </summary>
		/// <value>The layer.</value>
		public Layer Layer
		{
			// The layer is read through LayerHelper using this wrapper.
			get { return
				RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => LayerHelper.GetLayer(this)); }
			set { RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate { LayerHelper.SetLayer(this, value); }); }
		}

		#endregion

		#region IHasColor Members

		/// <summary>
		/// The body is its own master for color, so the layer used for color comes from this body.
		/// </summary>
		IHasLayer IHasColor.Master { get { return this; } }
		/// <summary>
		/// Execute anytime.
		/// See <see cref="iIHasColor.GetColor" />.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>System.Nullable&lt;Color&gt;.</returns>
		public System.Nullable<Color> GetColor(IAppearanceContext context)
		{
			// The value is nullable; null is passed through as returned by ColorHelper.
			return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => ColorHelper.GetColor(this, context));
		}

		/// <summary>
		/// Execute anytime.
		/// See <see cref="iIHasColor.SetColor" />.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="color">The color.</param>
		public void SetColor(IAppearanceContext context, System.Nullable<Color> color)
		{
			// A null color is passed through to ColorHelper.
			RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate { ColorHelper.SetColor(this, context, color); });
		}

		#endregion

		#region IHasVisibility Members

		/// <summary>
		/// The body is its own master for visibility.
		/// </summary>
		IHasLayer IHasVisibility.Master { get { return this; } }
		/// <summary>
		/// Execute anytime.
		/// See <see cref="iIHasVisibility.IsVisible" />.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>System.Nullable&lt;System.Boolean&gt;.</returns>
		public System.Nullable<Boolean> IsVisible(IAppearanceContext context)
		{
			// The value is nullable; null is passed through as returned by VisibilityHelper.
			return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => VisibilityHelper.GetVisible(this, context));
		}

		/// <summary>
		/// Execute anytime.
		/// See <see cref="iIHasVisibility.SetVisible" />.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="visible">The visible.</param>
		public void SetVisible(IAppearanceContext context, System.Nullable<Boolean> visible)
		{
			RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate { VisibilityHelper.SetVisible(this, context, visible); });
		}

		#endregion

		#region IBounded Members

		/// <summary>
		/// Gives the bounded-helper code the raw body behind this wrapper.
		/// </summary>
		OblaLio.Geometry.IBounded IWrapper_IBounded.Subject { get { return Subject; } }

		#endregion

		/// <summary>
		/// Gives the layer-helper code the raw body behind this wrapper.
		/// </summary>
		OblaLio.IHasLayer IWrapper_IHasLayer.Subject { get { return Subject; } }

		#region Wrapper creators
		/// <summary>
		/// Registered for NominalBody, so Wrap builds DesignBody objects for those subjects.
		/// </summary>
		[ExtensionAttribute(typeof(NominalBody))]
		internal class Creator : WrapperCreator<IEvaluation, IDocObject>
		{
			public override IDocObject CreateWrapper(IEvaluation subject)
			{
				return new DesignBody((INominalBody)subject);
			}
		}

		#endregion
	}

	/// <summary>
	/// Runs body booleans as model commands; the results come back through the CommandResults
	/// passed in.
	/// </summary>
	internal static class BooleanHelper
	{
		public static ICollection<INominalBody> Unite(INominalBody targetBody, ICollection<INominalBody> toolBodies)
		{
			// The target body is listed first, ahead of the tool bodies.
			List<INominalBody> bodies = new List<INominalBody>();
			bodies.Add(targetBody);
			// A tool body that repeats the target is added again.
			bodies.AddRange(toolBodies);

			// if the bodies intersect, it will return "True"
			// if the bpdues do not intersect, it will return "False"
			// result will be only be different if bodies intersect
			CommandResults results = new CommandResults();
			// The merge uses the active window's root context, so a window must be active. A false
			// return means nothing merged and is raised as an error.
			if (!Session.Current.ExecuteCommand(new MergeBodiesCommand(((IHasRootContext)InteractionWindow.ActiveWindow).RootContext, bodies, false, results)))
			{
				throw new InvalidOperationException("The tool bodies do not intersect with the target body.");
			}

			// After a merge, this holds the merged body and any tool bodies left separate.
			return results.NominalBodies;
		}

		public static ICollection<INominalBody> Subtract(INominalBody targetBody, ICollection<INominalBody> toolBodies)
		{

			// The same intersect command runs both operations; only this option makes it subtract.
			IntersectOptions options = new IntersectOptions();
			options.Operation = IntersectOptions.IntersectOperationType.Subtract;

			CommandResults commandResult = new CommandResults();
			// The command's return value is not checked, so a failed subtract gives whatever the
			// results hold.
			Session.Current.ExecuteCommand(new IntersectBodiesCommand(CollectionHelper.Create(new INominalBody[] { targetBody }), toolBodies, options, commandResult));

			return commandResult.NominalBodies;
		}

		public static ICollection<INominalBody> Intersect(INominalBody targetBody, ICollection<INominalBody> toolBodies)
		{
			CommandResults commandResult = new CommandResults();
			// Without options the intersect command does its default operation; its return value
			// is not checked.
			Session.Current.ExecuteCommand(new IntersectBodiesCommand(CollectionHelper.Create(new INominalBody[] { targetBody }), toolBodies, commandResult));

			return commandResult.NominalBodies;
		}
	}
}
