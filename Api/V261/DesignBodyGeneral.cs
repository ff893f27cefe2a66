/*
 * Wraps a body occurrence (INominalBodyOcc) as an IDesignBody for the API. Reads and edits run
 * through RemoteObject.Result or Execute with read or write access, and each one resolves the
 * subject again through Unwrap. Name and the style properties go to the master body, while faces,
 * edges, transforms, scaling and suppression act on the occurrence. Shape is a lazily made
 * TrimmedSpace. It derives measures and point queries from the master's shape via
 * TransformToMaster and supplies the transform-plus-body pairs used for collision and separation.
 * The nested Creator, tagged for INominalBodyOcc, builds this wrapper for such subjects.
 */
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V261.Geometry;
using OblaLio.Api.V10.Geometry;
using TypeHelper = OblaLio.Geometry.TypeHelper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    partial class DesignBodyGeneral : DocObjectGeneral, IDesignBody, IHasVisibility, IDocObject, IKeepAliveObject, IHasDocument, IDeletable, ITransformable, IScalable, OblaLio.Api.V261.Geometry.IHasTrimmedSpace, OblaLio.Api.V261.Geometry.IHasTrimmedGeometry, IHasShape, IHasMassProperties, IHasSuppressState
    {
        /// <summary>
        /// Visibility helpers reach the layer-holding master through this member.
        /// </summary>
        IHasLayer IHasVisibility.Master
        {
            get
            {
                return this.Master;
            }
        }

        /// <summary>
        /// Returns the nullable state from VisibilityHelper.GetVisible; IsVisible below asks
        /// VisibilityHelper.IsVisible for a plain bool instead.
        /// </summary>
        public bool? GetVisibility(IAppearanceContext context)
        {
            return RemoteObject.Result<bool?>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => VisibilityHelper.GetVisible(this.Subject, context));
        }

        public void SetVisibility(IAppearanceContext context, bool? visible)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () => VisibilityHelper.SetVisible(this.Subject, context, visible));
        }

        public bool IsVisible(IAppearanceContext context)
        {
            return RemoteObject.Result<bool>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => VisibilityHelper.IsVisible(this.Subject, context));
        }

        /// <summary>
        /// The occurrence is passed to the base as an evaluation; RawSubject and Subject cast it
        /// back.
        /// </summary>
        internal DesignBodyGeneral(OblaLio.Modeler.INominalBodyOcc subject)
          : base((OblaLio.IEvaluation)subject)
        {
        }

        /// <summary>
        /// A bare cast of the base subject, whereas Subject below goes through Unwrap, so the
        /// checks Unwrap makes apply only there.
        /// </summary>
        internal OblaLio.Modeler.INominalBodyOcc RawSubject
        {
            get
            {
                return (OblaLio.Modeler.INominalBodyOcc)base.RawSubject;
            }
        }

        /// <summary>
        /// Resolved through Unwrap, with "this" as the argument name, on each access.
        /// </summary>
        private OblaLio.Modeler.INominalBodyOcc Subject
        {
            get
            {
                return (OblaLio.Modeler.INominalBodyOcc)Unwrap("this", (IDesignBody)this);
            }
        }

        /// <summary>
        /// DocObjectGeneral.Wrap chooses the wrapper type, and the cast assumes it yields an
        /// IDesignBody for a body subject.
        /// </summary>
        internal static IDesignBody Wrap(OblaLio.INominalBody subject)
        {
            return (IDesignBody)DocObjectGeneral.Wrap((OblaLio.IEvaluation)subject);
        }

        /// <summary>
        /// Both collection overloads convert element by element into new arrays; the IList overload
        /// casts to ICollection so it can reuse the same helper.
        /// </summary>
        internal static ICollection<IDesignBody> Wrap(ICollection<OblaLio.INominalBody> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ToArray<OblaLio.INominalBody, IDesignBody>(subjects, new Converter<OblaLio.INominalBody, IDesignBody>(DesignBodyGeneral.Wrap));
        }

        internal static IList<IDesignBody> Wrap(IList<OblaLio.INominalBody> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ToArray<OblaLio.INominalBody, IDesignBody>((ICollection<OblaLio.INominalBody>)subjects, new Converter<OblaLio.INominalBody, IDesignBody>(DesignBodyGeneral.Wrap));
        }

        internal static OblaLio.INominalBody Unwrap(string argName, IDesignBody wrapper)
        {
            return (OblaLio.INominalBody)DocObjectGeneral.Unwrap(argName, (IDocObject)wrapper);
        }

        /// <summary>
        /// Every element is unwrapped under the collection's argName.
        /// </summary>
        internal static ICollection<OblaLio.INominalBody> Unwrap(string argName, ICollection<IDesignBody> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ToArray<IDesignBody, OblaLio.INominalBody>(wrappers, (Converter<IDesignBody, OblaLio.INominalBody>)(wrapper => DesignBodyGeneral.Unwrap(argName, wrapper)));
        }

        internal static IList<OblaLio.INominalBody> Unwrap(string argName, IList<IDesignBody> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ToArray<IDesignBody, OblaLio.INominalBody>((ICollection<IDesignBody>)wrappers, (Converter<IDesignBody, OblaLio.INominalBody>)(wrapper => DesignBodyGeneral.Unwrap(argName, wrapper)));
        }

        /// <summary>
        /// Built from the validated subject and typed to IDesignBody.
        /// </summary>
        public Moniker<IDesignBody> Moniker
        {
            get
            {
                return Moniker<IDesignBody>.GetMoniker(this.Subject);
            }
        }

        /// <summary>
        /// Original, Master, Parent and the GetOccurrence overloads only narrow the base class
        /// results with casts.
        /// </summary>
        public new IDesignBody Original
        {
            get
            {
                return (IDesignBody)base.Original;
            }
        }

        public OblaLio.Api.V4.DesignBody Master
        {
            get
            {
                return (OblaLio.Api.V4.DesignBody)base.Master;
            }
        }

        public new IDesignBody GetOccurrence(IList<Instance> instancePath)
        {
            return (IDesignBody)base.GetOccurrence(instancePath);
        }

        public new IDesignBody GetOccurrence(Instance instance)
        {
            return (IDesignBody)base.GetOccurrence(instance);
        }

        public new IDesignBody GetOccurrence(IDocObject companionOcc)
        {
            return (IDesignBody)base.GetOccurrence(companionOcc);
        }

        /// <summary>
        /// Face and edge requests are answered from Faces and Edges and passed through
        /// DocObjectHelper.Filter with the requested type; any other child type goes to the base
        /// class.
        /// </summary>
        protected override IDocObject[] GetChildren(Type childType)
        {
            if (TypeHelper.IsType<IDesignFace>(childType))
                return DocObjectHelper.Filter<IDesignFace>((ICollection<IDesignFace>)this.Faces, childType);
            else if (TypeHelper.IsType<IDesignEdge>(childType))
                return DocObjectHelper.Filter<IDesignEdge>((ICollection<IDesignEdge>)this.Edges, childType);
            else
                return base.GetChildren(childType);
        }

        public new IPart Parent
        {
            get
            {
                return (IPart)base.Parent;
            }
        }

        public ICollection<IDesignFace> Faces
        {
            get
            {
                // Faces are read and wrapped inside one read access, giving a new collection on
                // each call; Edges below works the same way.
                return RemoteObject.Result<ICollection<IDesignFace>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => DesignFaceGeneral.Wrap(((OblaLio.INominalBody)this.Subject).Faces));
            }
        }

        public ICollection<IDesignEdge> Edges
        {
            get
            {
                return RemoteObject.Result<ICollection<IDesignEdge>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => DesignEdgeGeneral.Wrap(((OblaLio.INominalBody)this.Subject).Edges));
            }
        }

        /// <summary>
        /// Name and the three style properties read and write the master body rather than the
        /// occurrence.
        /// </summary>
        public string Name
        {
            get
            {
                return this.Master.Name;
            }
        }

        public BodyStyle Style
        {
            get
            {
                return this.Master.Style;
            }
            set
            {
                this.Master.Style = value;
            }
        }

        public BodyFinishStyle FinishStyle
        {
            get
            {
                return this.Master.FinishStyle;
            }
            set
            {
                this.Master.FinishStyle = value;
            }
        }

        public BodyRenderingStyle RenderingStyle
        {
            get
            {
                return this.Master.RenderingStyle;
            }
            set
            {
                this.Master.RenderingStyle = value;
            }
        }

        /// <summary>
        /// The matrix is unwrapped inside the write-access delegate and applied to the occurrence
        /// subject.
        /// </summary>
        public void Transform(Matrix trans)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () => ((OblaLio.Geometry.ITransformable)this.Subject).Transform(Matrix.Unwrap("trans", trans)));
        }

        /// <summary>
        /// All three factors are checked to be positive before write access is taken. scaleX,
        /// scaleY and scaleZ then form the vector of a NonUniformScale built on the unwrapped
        /// frame.
        /// </summary>
        public void Scale(Frame frame, double scaleX, double scaleY, double scaleZ)
        {
            Argument.LengthIsPositive("scaleX", scaleX);
            Argument.LengthIsPositive("scaleY", scaleY);
            Argument.LengthIsPositive("scaleZ", scaleZ);
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () => ((OblaLio.Geometry.IScalable)this.Subject).Scale(new OblaLio.Geometry.NonUniformScale(Frame.Unwrap("frame", frame), new OblaLio.Geometry.Vector(scaleX, scaleY, scaleZ))));
        }

        /// <summary>
        /// Made on the first read of Shape and reused; the explicit IHasTrimmedGeometry and
        /// IHasShape members return this same object.
        /// </summary>
        private DesignBodyGeneral.TrimmedSpace shape;
        public ITrimmedSpace Shape
        {
            get
            {
                return (ITrimmedSpace)(shape ?? (shape = new TrimmedSpace(this)));
            }
        }

        ITrimmedGeometry IHasTrimmedGeometry.Shape
        {
            get
            {
                return this.Shape;
            }
        }

        IShape IHasShape.Shape
        {
            get
            {
                return this.Shape;
            }
        }

        public MassProperties MassProperties
        {
            get
            {
                // When TryCreate yields no value the property is null; otherwise only the
                // VolumeOrAreaProperties part of its result is wrapped.
                OblaLio.BodyMassProperties? massProperties = NominalMassProperties.TryCreate((OblaLio.IEvaluation)this.Subject, true, null);
                if (!massProperties.HasValue)
                    return null;
                else
                    return MassProperties.Wrap(massProperties.Value.VolumeOrAreaProperties);
            }
        }

        /// <summary>
        /// Suppression queries and changes go through SuppressHelper on the occurrence subject: the
        /// reads use read access and the setter uses write access.
        /// </summary>
        public bool CanSuppress
        {
            get
            {
                return RemoteObject.Result<bool>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => SuppressHelper.CanSuppress(this.Subject));
            }
        }

        public bool IsSuppressed
        {
            get
            {
                return RemoteObject.Result<bool>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => SuppressHelper.GetIsSuppressed(this.Subject));
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () => SuppressHelper.SetIsSuppressed(this.Subject, value));
            }
        }

        /// <summary>
        /// Tagged with the occurrence interface through the Extension attribute; CreateWrapper
        /// casts the subject and builds the design body wrapper.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "CreatorT is consumed by dynamic loading")]
        [Extension(typeof(OblaLio.Modeler.INominalBodyOcc))]
        internal class Creator : WrapperCreator<OblaLio.IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(OblaLio.IEvaluation subject)
            {
                return (IDocObject)new DesignBodyGeneral((OblaLio.Modeler.INominalBodyOcc)subject);
            }
        }

        /// <summary>
        /// Serves as the body's shape. It holds the wrapper rather than the subject, so each call
        /// resolves the subject again through the wrapper.
        /// </summary>
        private class TrimmedSpace : RemoteObject, ITrimmedSpace, ITrimmedGeometry, IShape, IBounded, ISpatial, ISpaceShape, IHasCollisionData, IHasSeparationData
        {
            private readonly DesignBodyGeneral wrapper;

            private OblaLio.Modeler.INominalBodyOcc Subject
            {
                get
                {
                    return this.wrapper.Subject;
                }
            }

            public TrimmedSpace(DesignBodyGeneral wrapper)
            {
                this.wrapper = wrapper;
            }

            public double Volume
            {
                get
                {
                    // Same cube rule as the trimmed region: scale 3 and a master volume of 270
                    // give 270 / 27 = 10.
                    double scale = wrapper.TransformToMaster.Scale;
                    return wrapper.Master.Shape.Volume / (scale * scale * scale);
                }
            }

            public double SurfaceArea
            {
                get
                {
                    // Divided by the square of the scale; for example, scale 3 and a master area
                    // of 90 give 10.
                    double scale = wrapper.TransformToMaster.Scale;
                    return wrapper.Master.Shape.SurfaceArea / (scale * scale);
                }
            }

            /// <summary>
            /// Both queries hand this object to helpers, typed as ITrimmedSpace or
            /// ITrimmedGeometry, under read access.
            /// </summary>
            public Collision GetCollision(ITrimmedSpace other)
            {
                return RemoteObject.Result<Collision>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => TrimmedSpaceHelper.GetCollision((ITrimmedSpace)this, other));
            }

            public Separation GetClosestSeparation(ITrimmedGeometry other)
            {
                return RemoteObject.Result<Separation>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => TrimmedGeometryHelper.GetClosestSeparation((ITrimmedGeometry)this, other));
            }

            /// <summary>
            /// Returns a new Space wrapped around a new OblaLio.Geometry.Space on each read, built
            /// without reference to the body.
            /// </summary>
            private static Space Geometry
            {
                get
                {
                    return RemoteObject.Result<Space>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => new Space(new OblaLio.Geometry.Space()));
                }
            }

            Space ISpaceShape.Geometry
            {
                get
                {
                    return TrimmedSpace.Geometry;
                }
            }

            OblaLio.Api.V4.Geometry.Geometry IShape.Geometry
            {
                get
                {
                    return TrimmedSpace.Geometry;
                }
            }

            /// <summary>
            /// The as cast gives null when TFilter is not a type that the Space can be viewed as.
            /// </summary>
            TFilter IShape.GetGeometry<TFilter>()
            {
                return (object)TrimmedSpace.Geometry as TFilter;
            }

            /// <summary>
            /// Always false for this shape.
            /// </summary>
            bool IShape.IsReversed
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// The one-argument form asks for a non-tight box.
            /// </summary>
            public Box GetBoundingBox(Matrix trans)
            {
                return this.GetBoundingBox(trans, false);
            }

            /// <summary>
            /// Computed on the occurrence subject under read access, unlike Volume and
            /// ProjectPoint, which use the master.
            /// </summary>
            public Box GetBoundingBox(Matrix trans, bool tight)
            {
                return RemoteObject.Result<Box>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => BoundedHelper.GetBoundingBox((OblaLio.Geometry.IBounded)this.Subject, trans, tight));
            }

            /// <summary>
            /// The arguments are checked outside remote access: none may be zero, and each pair
            /// must be perpendicular.
            /// </summary>
            public Point GetExtremePoint(Direction dirA, Direction dirB, Direction dirC)
            {
                Argument.DirectionIsNotZero("dirA", dirA);
                Argument.DirectionIsNotZero("dirB", dirB);
                Argument.DirectionIsNotZero("dirC", dirC);
                Argument.DirectionsArePerpendicular("dirA", dirA, "dirB", dirB);
                Argument.DirectionsArePerpendicular("dirA", dirA, "dirC", dirC);
                Argument.DirectionsArePerpendicular("dirB", dirB, "dirC", dirC);
                // TryGetExtremePoint runs on the subject inside read access with the three
                // directions unwrapped; if it reports failure, Error.OperationFailed is thrown
                // instead of returning a point.
                return RemoteObject.Result<Point>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    OblaLio.Geometry.Point3D pnt;
                    if (!((OblaLio.Geometry.IHasExtremePoints)this.Subject).TryGetExtremePoint(Direction.Unwrap("dirA", dirA), Direction.Unwrap("dirB", dirB), Direction.Unwrap("dirC", dirC), out pnt))
                        throw Error.OperationFailed;
                    else
                        return Point.Wrap(pnt);
                });
            }

            public Point ProjectPoint(Point point)
            {
                Matrix transformToMaster = this.wrapper.TransformToMaster;
                // The point is moved into master space, projected there and moved back with the
                // inverse transform.
                return transformToMaster.Inverse * this.wrapper.Master.Shape.ProjectPoint(transformToMaster * point);
            }

            /// <summary>
            /// Only the query point is moved into master space, since the boolean answer needs no
            /// mapping back.
            /// </summary>
            public bool ContainsPoint(Point point)
            {
                return this.wrapper.Master.Shape.ContainsPoint(this.wrapper.TransformToMaster * point);
            }

            /// <summary>
            /// Pairs the master's solid body with the transform from master to this occurrence, so
            /// a consumer gets both the master body and the transform that places it.
            /// </summary>
            TransformedData<OblaLio.Modeler.ISolidBody> IHasCollisionData.TransformedData
            {
                get
                {
                    OblaLio.Modeler.INominalBodyOcc subject = this.Subject;
                    return new TransformedData<OblaLio.Modeler.ISolidBody>()
                    {
                        Transform = TransformOcc.GetTransformFromMaster((OblaLio.IEvaluation)subject),
                        Data = ((OblaLio.IBodyForm)subject.Master.Form).Body
                    };
                }
            }

            /// <summary>
            /// Same pairing for separation, with the master body cast to the bounded, extreme-point
            /// and span interface.
            /// </summary>
            TransformedData<OblaLio.Geometry.IBoundedSpatialWithExtremePointsAndSpan> IHasSeparationData.TransformedData
            {
                get
                {
                    OblaLio.Modeler.INominalBodyOcc subject = this.wrapper.Subject;
                    return new TransformedData<OblaLio.Geometry.IBoundedSpatialWithExtremePointsAndSpan>()
                    {
                        Transform = TransformOcc.GetTransformFromMaster((OblaLio.IEvaluation)subject),
                        Data = (OblaLio.Geometry.IBoundedSpatialWithExtremePointsAndSpan)((OblaLio.IBodyForm)subject.Master.Form).Body
                    };
                }
            }
        }
    }
}
