/*
 * Gives DesignBodyGeneral its Boolean operations, bounding box, trimmed-region shape and nullable
 * visibility members. The Boolean operations unwrap the tool bodies, call BooleanHelper with this
 * body's subject and wrap the bodies it returns. Measures and point queries are answered from the
 * master body's shape. Points are moved into master space with TransformToMaster and back with its
 * inverse.
 */
using System.Collections.Generic;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;

    /// <summary>
    /// The members of V4's design body interface that the V261 wrapper answers as V4 did:
    /// Booleans, the bounding box, the trimmed region and the nullable visibility.
    /// </summary>
    partial class DesignBodyGeneral : IWrapper_IBounded, IWrapper_IHasLayer
    {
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

        /// <summary>
        /// Same pattern as Unite: a null check first, then the operation under main-thread write
        /// access.
        /// </summary>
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

            public double Volume
            {
                get
                {
                    // Volume scales with the cube of the transform's scale, so that factor is
                    // divided out: with scale 2 and a master volume of 80, the occurrence reports
                    // 80 / 8 = 10.
                    double scale = this.wrapper.TransformToMaster.Scale;
                    return this.wrapper.Master.Shape.Volume / (scale * scale * scale);
                }
            }

            public double SurfaceArea
            {
                get
                {
                    double scale = this.wrapper.TransformToMaster.Scale;
                    // Area scales with the square of the scale: scale 2 and a master area of 40
                    // give 40 / 4 = 10.
                    return this.wrapper.Master.Shape.SurfaceArea / (scale * scale);
                }
            }

            public Box GetBoundingBox(Matrix trans)
            {
                return this.wrapper.GetBoundingBox(trans);
            }

            public Point ProjectPoint(Point point)
            {
                Matrix trans = this.wrapper.TransformToMaster;
                // The point is mapped into master space, projected onto the master shape, and the
                // result is mapped back with the inverse transform.
                return trans.Inverse * this.wrapper.Master.Shape.ProjectPoint(trans * point);
            }

            public bool ContainsPoint(Point point)
            {
                // A membership test needs no mapping back, so only the query point is moved into
                // master space.
                return this.wrapper.Master.Shape.ContainsPoint(this.wrapper.TransformToMaster * point);
            }
        }

        /// <summary>
        /// Made on first use and reused for later reads of IHasTrimmedRegion.Shape.
        /// </summary>
        TrimmedRegion region;

        ITrimmedRegion IHasTrimmedRegion.Shape
        {
            get { return region ?? (region = new TrimmedRegion(this)); }
        }

        #endregion

        #region IBounded Members

        public Box GetBoundingBox(Matrix trans)
        {
            // BoundedHelper receives the wrapper itself and reaches the geometry through
            // IWrapper_IBounded.Subject below.
            return RemoteObject.Result(
                RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                delegate { return BoundedHelper.GetBoundingBox(this, trans); });
        }

        #endregion

        #region IHasVisibility Members

        bool? IHasVisibility.IsVisible(IAppearanceContext context)
        {
            // These explicit IHasVisibility members forward to GetVisibility and SetVisibility,
            // passing the nullable value through unchanged.
            return GetVisibility(context);
        }

        void IHasVisibility.SetVisible(IAppearanceContext context, bool? visible)
        {
            SetVisibility(context, visible);
        }

        #endregion

        /// <summary>
        /// Both explicit Subject members give helpers the same validated body, typed as IBounded or
        /// IHasLayer.
        /// </summary>
        OblaLio.Geometry.IBounded IWrapper_IBounded.Subject
        {
            get { return this.Subject; }
        }

        OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get { return this.Subject; }
        }
    }
}
