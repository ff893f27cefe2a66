using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using OblaLio.Api.V10.Geometry;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;
using SurfaceEvaluation = OblaLio.Api.V4.Geometry.SurfaceEvaluation;

namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Describes a spot weld on the part. Contains a list of spot welds for each spot weld joint.
    /// </summary>
    [Serializable]
    public struct SpotWeld
    {
        private readonly Dictionary<IDesignFace, SurfaceEvaluation> desFaceToSurfaceEval;

        internal SpotWeld(Dictionary<IDesignFace, SurfaceEvaluation> desFaceToSurfaceEval)
        {
            this.desFaceToSurfaceEval = desFaceToSurfaceEval;
        }

        /// <summary>
        /// Get a map from the design face the weld point was spot welded on to the weld point location.
        /// </summary>
        public IDictionary<IDesignFace, SurfaceEvaluation> WeldPoints 
        {
            get { return this.desFaceToSurfaceEval; }
        }
    }


    internal static class SpotWeldHelper
    {
        /// <summary>
        /// Get the list of spot welds from the internal spot weld.
        /// </summary>
        /// <param name="spotWeld">the internal representation for a spot weld</param>
        /// <returns>a list of spot welds</returns>
        public static ICollection<SpotWeld> GetSpotWelds(ISpotWeld spotWeld)
        {
            LazyList<SpotWeld> spotWelds = new LazyList<SpotWeld>();
            IEvalContext ctx = spotWeld.Context;

            // iterate through the weld pairs
            foreach (Pair<SpotWeldPoint, SpotWeldPoint[]> weldPair in spotWeld.Geometry.WeldPairs)
            {
                // ignore spot welds of a single point
                if (weldPair.Second == null || weldPair.Second.Length == 0)
                {
                    continue;
                }

                // Create a dictionary mapping from the nominal face to the spot weld point location
                Dictionary<IDesignFace, SurfaceEvaluation> desFaceToSurfaceEval =
                    new Dictionary<IDesignFace, SurfaceEvaluation>();

                // build the spot weld point locations on nominal faces for the 'x' part of the welding pair
                AddWeldPoint(desFaceToSurfaceEval, weldPair.First, ctx);

                // build the spot weld point locations on nominal faces for the 'y' parts of the welding pair, 
                // one y part for each joint
                foreach (SpotWeldPoint weldPoint in weldPair.Second)
                {
                    AddWeldPoint(desFaceToSurfaceEval, weldPoint, ctx);
                }

                // aggregate the spot welds
                spotWelds.Add(new SpotWeld(desFaceToSurfaceEval));
            }

            // return an immutable list of all the spot welds
            return spotWelds.List;
        }

        /// <summary>
        /// A helper for adding a weld point to the spot weld.
        /// </summary>
        private static void AddWeldPoint(
            Dictionary<IDesignFace, SurfaceEvaluation> desFaceToSurfaceEval,
            SpotWeldPoint weldPoint, 
            IEvalContext context)
        {
            // Get it as a design face
            IDesignFace face = DesignFaceGeneral.Wrap(weldPoint.GetNominalFace(context));

            // x-part: Get the surface evaluation of the weld point
            // the surface evaluation is a view on design face geometry in addition to
            // the surface evaluation's uv and surface normal
            OblaLio.Geometry.SurfaceEvaluation weldPointSurfaceEval = new OblaLio.Geometry.SurfaceEvaluation(
                weldPoint.UV,
                weldPoint.Location,
                weldPoint.SurfaceNormal);

            // map the weld point location from a nominal face to the SurfaceEvaluation
            desFaceToSurfaceEval.Add(face, new OblaLio.Api.V4.Geometry.SurfaceEvaluation(face.Shape.Geometry, weldPointSurfaceEval));
        }
    }

    class SpotWeldJointGeneral : DocObjectGeneral, ISpotWeldJoint
    {
        internal SpotWeldJointGeneral(ISpotWeldOcc subject) : base(subject) { }
        #region IWrapper<ISpotWeldOcc> Members
        internal new ISpotWeldOcc RawSubject
        {
            get { return (ISpotWeldOcc)base.RawSubject; }
        }

        #endregion
        #region ISpotWeldJoint Members
        private ISpotWeldOcc Subject
        {
            get { return (ISpotWeldOcc)Unwrap("this", this); }
        }
        #endregion

        #region statics
        internal static new ISpotWeldJoint Wrap(ISpotWeld subject)
        {
            return (ISpotWeldJoint)DocObjectGeneral.Wrap(subject);
        }

        internal static new ICollection<ISpotWeldJoint> Wrap(ICollection<ISpotWeld> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static new IList<ISpotWeldJoint> Wrap(IList<ISpotWeld> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static new ISpotWeld Unwrap(string argName, ISpotWeldJoint wrapper)
        {
            return (ISpotWeld)DocObjectGeneral.Unwrap(argName, wrapper);
        }

        internal static new ICollection<ISpotWeld> Unwrap(string argName, ICollection<ISpotWeldJoint> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, (ISpotWeldJoint)wrapper));
        }

        internal static new IList<ISpotWeld> Unwrap(string argName, IList<ISpotWeldJoint> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, (ISpotWeldJoint)wrapper));
        }
        #endregion

        #region ISpotWeldJoint properties
        public Moniker<ISpotWeldJoint> Moniker
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return V4.Moniker<ISpotWeldJoint>.GetMoniker(Subject); }
        }

        #endregion

        #region ISpotWeldJoint Members

        public ISpotWeldJoint Original
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (ISpotWeldJoint)base.Original; }
        }

        public new SpotWeldJoint Master
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (SpotWeldJoint)base.Master; }
        }
        #endregion

        #region ISpotWeldJoint Members

        #region IHasOcc<ISpotWeldJoint> Members

        /// <summary>
        /// Access this <see cref="ISpotWeldJoint"/> as an occurrence found by following the
        /// list of instances.
        /// </summary>
        /// <param name="instancePath">The instance path. Cannot be null or empty.</param>
        /// <returns>An occurrence of this instance.</returns>
        public new ISpotWeldJoint GetOccurrence(IList<Instance> instancePath)
        {
            return (ISpotWeldJoint)base.GetOccurrence(instancePath);
        }

        /// <summary>
        /// Access this instance as an occurrence of one of the owner's instances.
        /// </summary>
        /// <param name="instance">The instance. Cannot be <c>null</c>.</param>
        /// <returns>An occurrence of this object with one assembly level of context.</returns>
        /// <exception cref="T:System.InvalidOperationException">If <paramref name="instance"/> is not an instance
        /// of this object's owner.</exception>
        public new ISpotWeldJoint GetOccurrence(Instance instance)
        {
            return (ISpotWeldJoint)base.GetOccurrence(instance);
        }

        /// <summary>
        /// Gets the occurrence of this object identified by the companion occurrence.
        /// </summary>
        /// <param name="companionOcc">The companion occurrence.</param>
        /// <returns>The companion's wrapped subject as an occurrence of this object.</returns>
        /// <exception cref="T:System.ArgumentNullException">If <paramref name="companionOcc">companionOcc</paramref> is <c>null</c>.</exception>
        /// <exception cref="T:System.ArgumentException">If the companion is not an occurrence of this object's <see href="HasOcc<ISpotWeldJoint>.Master">Master</see>.</exception>
        public new ISpotWeldJoint GetOccurrence(IDocObject companionOcc)
        {
            return (ISpotWeldJoint)base.GetOccurrence(companionOcc);
        }
        #endregion

        /// <summary>
        /// Gets the part within which this joint lies within.
        /// </summary>
        public IPart Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (IPart)base.Parent; }
        }

        /// <summary>
        /// Gets design faces with spot welds on them.
        /// </summary>
        public ICollection<IDesignFace> DesignFaces
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    // combine the base face with the mating faces as these are the list of the faces in the part
                    ISpotWeld spotWeld = Subject;
                    Set<INominalFace> nominalFaces = new Set<INominalFace>();
                    nominalFaces.AddRange(spotWeld.BaseFaces);
                    nominalFaces.AddRange(spotWeld.MatingFaces);
                    return DesignFaceGeneral.Wrap(nominalFaces);
                });
            }
        }


        /// <summary>
        /// Get the spot welds for each joint.
        /// </summary>
        /// <remarks>
        /// A spot weld is collection of weld points. Each weld point is located on a design face.
        /// 
        /// When a spot weld joint between two (or more) parts is created, each weld (a spot weld joint may have multiple spot welds)
        /// contains a weld point for each part. One part is considered to be the master, the other parts are considered
        /// to be the slaves.
        /// 
        /// Currently SpotWeldJoint only allows two parts in the weld joint and therefore only allows 2 weld points in each weld.
        /// In the future, spot weld joints will be able to contain multiple parts, which means spot weld joints will be able to have
        /// multiple weld points on a weld.
        /// </remarks>
        public ICollection<SpotWeld> SpotWelds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return SpotWeldHelper.GetSpotWelds(Subject);
                });
            }
        }

        #endregion

        #region IHasVisibility Members

        IHasLayer IHasVisibility.Master
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Master; }
        }

        public bool? GetVisibility(IAppearanceContext context)
        {
            return RemoteObject.Result(RemoteObject.Access.Read,  RemoteObject.UseThread.Any, () =>
            {
                return VisibilityHelper.GetVisible(Subject, context);
            });
        }

        public void SetVisibility(IAppearanceContext context, bool? visible)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () =>
            {
                VisibilityHelper.SetVisible(Subject, context, visible);
            });
        }

        public bool IsVisible(IAppearanceContext context)
        {
            return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
            {
                return VisibilityHelper.IsVisible(Subject, context);
            });
        }
        #endregion

        #region Spot Weld Wrapper Creator
        [Extension(typeof(ISpotWeldOcc))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new SpotWeldJointGeneral((ISpotWeldOcc)subject);
            }
        }
        #endregion
    }
}
