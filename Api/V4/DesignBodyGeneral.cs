using System.Collections.Generic;
using System.Linq;

using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// General wrapper for an INominalBody, which may be an occurrence. Shape and style are
    /// answered through the master, with the occurrence's transform applied.
    /// </summary>
    internal class DesignBodyGeneral : DocObjectGeneral, IDesignBody, IWrapper_IBounded, IWrapper_IHasLayer
    {
        internal DesignBodyGeneral(INominalBody subject)
            : base(subject)
        {
        }

        internal new INominalBody RawSubject
        {
            get { return (INominalBody)base.RawSubject; }
        }

        #region Subject

        INominalBody Subject
        {
            get { return DesignBodyGeneral.Unwrap("this", this); }
        }

        #endregion

        #region Wrappers/Unwrappers

        internal static IDesignBody Wrap(INominalBody subject)
        {
            // The cast relies on the Creator below being registered for INominalBody.
            return (IDesignBody)DocObjectGeneral.Wrap(subject);
        }

        internal static ICollection<IDesignBody> Wrap(ICollection<INominalBody> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static IList<IDesignBody> Wrap(IList<INominalBody> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static INominalBody Unwrap(string argName, IDesignBody wrapper)
        {
            // The argument name is reported when a wrapper fails to unwrap.
            return (INominalBody)DocObjectGeneral.Unwrap(argName, wrapper);
        }

        internal static ICollection<INominalBody> Unwrap(string argName, ICollection<IDesignBody> wrappers)
        {
            return CollectionHelper.ConvertAll(
                wrappers,
                delegate(IDesignBody wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<INominalBody> Unwrap(string argName, IList<IDesignBody> wrappers)
        {
            return ListHelper.ConvertAll(
                wrappers,
                delegate(IDesignBody wrapper) { return Unwrap(argName, wrapper); });
        }
        #endregion

        #region IDesignBody Members

        public Moniker<IDesignBody> Moniker
        {
            get
            {
                return OblaLio.Api.V4.Moniker<IDesignBody>.GetMoniker(this.Subject);
            }
        }

        public IDesignBody Original
        {
            get { return (IDesignBody)base.Original; }
        }

        public DesignBody Master
        {
            get { return (DesignBody)base.Master; }
        }

        public IDesignBody GetOccurrence(IList<Instance> instancePath)
        {
            return (IDesignBody)base.GetOccurrence(instancePath);
        }

        public IDesignBody GetOccurrence(Instance instance)
        {
            return (IDesignBody)base.GetOccurrence(instance);
        }

        public IDesignBody GetOccurrence(IDocObject companionOcc)
        {
            return (IDesignBody)base.GetOccurrence(companionOcc);
        }

        public IPart Parent
        {
            get { return (IPart)base.Parent; }
        }

        #endregion

        #region IDesignBody Members

        public ICollection<IDesignFace> Faces
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate { return DesignFaceGeneral.Wrap(this.Subject.Faces); });
            }
        }

        public ICollection<IDesignEdge> Edges
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate { return DesignEdgeGeneral.Wrap(this.Subject.Edges); });
            }
        }

        #endregion

        #region IDesignBody Members

        public ICollection<IDesignBody> Unite(ICollection<IDesignBody> toolBodies)
        {
            Argument.ObjectIsNotNull("toolBodies", toolBodies);

            // Boolean operations run under write access on the main thread, unlike other edits,
            // which may use any thread. The tool bodies are unwrapped inside the delegate, and the
            // result collection holds the bodies that come back.
            return
                RemoteObject.Result(
                    RemoteObject.Access.Write, RemoteObject.UseThread.Main,
                    delegate { return DesignBodyGeneral.Wrap(BooleanHelper.Unite(this.Subject, DesignBodyGeneral.Unwrap("toolBodies", toolBodies))); });
        }

        public ICollection<IDesignBody> Subtract(ICollection<IDesignBody> toolBodies)
        {
            Argument.ObjectIsNotNull("toolBodies", toolBodies);

            return
                RemoteObject.Result(
                    RemoteObject.Access.Write, RemoteObject.UseThread.Main,
                    delegate { return DesignBodyGeneral.Wrap(BooleanHelper.Subtract(this.Subject, DesignBodyGeneral.Unwrap("toolBodies", toolBodies))); });
        }

        public ICollection<IDesignBody> Intersect(ICollection<IDesignBody> toolBodies)
        {
            Argument.ObjectIsNotNull("toolBodies", toolBodies);

            return
                RemoteObject.Result(
                    RemoteObject.Access.Write, RemoteObject.UseThread.Main,
                    delegate { return DesignBodyGeneral.Wrap(BooleanHelper.Intersect(this.Subject, DesignBodyGeneral.Unwrap("toolBodies", toolBodies))); });
        }

        #endregion


        #region IHasBodyStyle Members

        public BodyStyle Style
        {
            // Style is stored on the master, so setting it through one occurrence changes every
            // occurrence of that body.
            get { return this.Master.Style; }
            set { this.Master.Style = value; }
        }

        #endregion

        #region ITransformable Members
        public void Transform(Matrix trans)
        {
            RemoteObject.Execute(
                RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                delegate { ((OblaLio.Geometry.ITransformable)this.Subject).Transform(V4.Geometry.Matrix.Unwrap("trans",trans)); });
        }
        #endregion
        #region IScalable Members

        public void Scale(Frame frame, double scaleX, double scaleY, double scaleZ)
        {
            // All three factors must be positive; zero or negative scales are rejected before any
            // write.
            Argument.LengthIsPositive("scaleX", scaleX);
            Argument.LengthIsPositive("scaleY", scaleY);
            Argument.LengthIsPositive("scaleZ", scaleZ);

            RemoteObject.Execute(
                RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                delegate
                {
                    ((OblaLio.Geometry.IScalable)Subject).Scale( 
                        new OblaLio.Geometry.NonUniformScale( 
                        OblaLio.Api.V4.Geometry.Frame.Unwrap("frame",frame), 
                        new OblaLio.Geometry.Vector( scaleX, scaleY, scaleZ ) ));
                });
        }

        #endregion

        #region IHasTrimmedRegion Members

        /// <summary>
        /// Answers measures from the master's shape, converted into occurrence space by the
        /// transform's scale factor.
        /// </summary>
        class TrimmedRegion : ITrimmedRegion
        {
            readonly DesignBodyGeneral wrapper;

            public TrimmedRegion(DesignBodyGeneral wrapper)
            {
                this.wrapper = wrapper;
            }

            #region ITrimmedRegion Members

            public double Volume
            {
                get
                {
                    double scale = this.wrapper.TransformToMaster.Scale;
                    // Volume varies with the cube of the length scale. For example, with a scale
                    // of 2 and a master volume of 16, the result is 16 / 8 = 2.
                    return this.wrapper.Master.Shape.Volume / (scale * scale * scale);
                }
            }

            public double SurfaceArea
            {
                get
                {
                    double scale = this.wrapper.TransformToMaster.Scale;
                    // Area varies with the square of the scale. For example, with a scale of 2 and
                    // a master area of 12, the result is 12 / 4 = 3.
                    return this.wrapper.Master.Shape.SurfaceArea / (scale * scale);
                }
            }

            #endregion

            #region IBounded Members

            public OblaLio.Api.V4.Geometry.Box GetBoundingBox(OblaLio.Api.V4.Geometry.Matrix trans)
            {
                return this.wrapper.GetBoundingBox(trans);
            }

            #endregion

            #region ISpatial Members

            public Point ProjectPoint(Point point)
            {
                Matrix trans = this.wrapper.TransformToMaster;
                // The point is moved into master space, projected there, and the result is mapped
                // back with the inverse transform.
                return
                    trans.Inverse * this.wrapper.Master.Shape.ProjectPoint(trans * point);
            }

            public bool ContainsPoint(Point point)
            {
                // The test point is mapped into master space before the master shape checks it.
                return this.wrapper.Master.Shape.ContainsPoint(this.wrapper.TransformToMaster * point);
            }

            #endregion
        }
        TrimmedRegion form;
        public ITrimmedRegion Shape
        {
            get
            {
                // The wrapper is created on first use and reused after that. It reads the master
                // on each call, so it never goes stale.
                if (form == null)
                    form = new TrimmedRegion(this);
                return form;
               
            }
        }

        #endregion

        #region IBounded Members

        public OblaLio.Api.V4.Geometry.Box GetBoundingBox(OblaLio.Api.V4.Geometry.Matrix trans)
        {
            // The bounding box comes from BoundedHelper, which works through the IWrapper_IBounded
            // subject.
            return RemoteObject.Result(
                RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                delegate { return BoundedHelper.GetBoundingBox(this, trans); });
        }

        #endregion

        #region IHasVisibility Members

        IHasLayer IHasVisibility.Master
        {
            get { return this.Master; }
        }

        public bool? IsVisible(IAppearanceContext context)
        {
            return RemoteObject.Result(
                RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                delegate { return VisibilityHelper.GetVisible(this, context); });
        }

        public void SetVisible(IAppearanceContext context, bool? visible)
        {
            RemoteObject.Execute(
                RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                delegate { VisibilityHelper.SetVisible(this, context, visible); });
        }

        #endregion

        OblaLio.Geometry.IBounded IWrapper_IBounded.Subject
        {
            get { return this.Subject; }
        }

        OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get { return this.Subject; }
        }

        [Extension(typeof(INominalBody))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new DesignBodyGeneral((INominalBody)subject);
            }
        }
    }
}
