using System.Collections.Generic;

using OblaLio.Api.V4;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;
using OblaLio.Collections;
using IModelerFin = OblaLio.Modeler.IFin;
using ITopology = OblaLio.Modeler.ITopology;

namespace OblaLio.Api.V4.Modeler
{
    /// <summary>
    /// Represents a fin.
    /// A "fin" is an oriented "edge" within a loop.
    /// </summary>
    public class Fin : Topology
    {
        /// <summary>
        /// Wrappers are built through the Creator below, so callers obtain a Fin from Wrap rather
        /// than constructing one.
        /// </summary>
        internal Fin(IModelerFin subject)
            : base(subject)
        {
        }

        /// <summary>
        /// Gets the internal subject
        /// </summary>
        internal new IModelerFin RawSubject
        {
            get { return (IModelerFin) base.RawSubject; }
        }

        IModelerFin Subject
        {
            // Goes through Unwrap with the name "this", so an unwrap failure reports against the
            // instance rather than an argument.
            get { return Unwrap("this", this); }
        }

        internal static Fin Wrap(IModelerFin subject)
        {
            // This is cast back from the shared Topology wrapper lookup, so the IModelerFin
            // creator must produce a Fin.
            return (Fin) Wrap((ITopology) subject);
        }

        internal static ICollection<Fin> Wrap(ICollection<IModelerFin> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static IList<Fin> Wrap(IList<IModelerFin> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static IModelerFin Unwrap(string argName, Fin wrapper)
        {
            return (IModelerFin) Unwrap(argName, (Topology) wrapper);
        }

        internal static ICollection<IModelerFin> Unwrap(string argName, ICollection<Fin> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<IModelerFin> Unwrap(string argName, IList<Fin> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }
        /// <summary>
        /// Determines if the fin is reversed.
        /// </summary>
        public bool IsReversed
        {
            // This reads the fin's own orientation flag, which belongs to the fin and is separate
            // from the IsReversed of its edge.
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=>(Subject.IsReversed)); }
        }

        /// <summary>
        /// Returns the corresponding edge for this fin.
        /// </summary>
        public Edge Edge
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Edge.Wrap(Subject.Edge)); }
        }

        /// <summary>
        /// Returns the corresponding loop for this fin.
        /// </summary>
        public Loop Loop
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, () => Loop.Wrap(Subject.Loop)); }
        }

        /// <summary>
        /// The Extension attribute associates this creator with IModelerFin, and the cast in
        /// Fin.Wrap depends on it.
        /// </summary>
        [Extension(typeof (IModelerFin))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Fin((IModelerFin) subject);
            }
        }
    }
}
