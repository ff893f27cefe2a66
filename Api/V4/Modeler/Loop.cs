using System.Collections.Generic;

using OblaLio.Api.V4;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;
using OblaLio.Collections;
using IModelerFin = OblaLio.Modeler.IFin;
using IModelerLoop = OblaLio.Modeler.ILoop;
using ITopology = OblaLio.Modeler.ITopology;

namespace OblaLio.Api.V4.Modeler
{
    /// <summary>
    /// Represents a loop.  A loop is a collection of fins and edges.
    /// </summary>
    public class Loop : Topology
    {
        /// <summary>
        /// Wrappers are built through the Creator below, so callers obtain a Loop from Wrap rather
        /// than constructing one.
        /// </summary>
        internal Loop(IModelerLoop subject)
            : base(subject)
        {
        }

        /// <summary>
        /// Gets the internal subject
        /// </summary>
        internal new IModelerLoop RawSubject
        {
            get { return (IModelerLoop) base.RawSubject; }
        }

        IModelerLoop Subject
        {
            // Goes through Unwrap with the name "this", so an unwrap failure reports against the
            // instance rather than an argument.
            get { return Unwrap("this", this);}
        }

        internal static Loop Wrap(IModelerLoop subject)
        {
            // This is cast back from the shared Topology wrapper lookup, so the IModelerLoop
            // creator must produce a Loop.
            return (Loop) Wrap((ITopology) subject);
        }

        internal static ICollection<Loop> Wrap(ICollection<IModelerLoop> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static IList<Loop> Wrap(IList<IModelerLoop> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static IModelerLoop Unwrap(string argName, Loop wrapper)
        {
            return (IModelerLoop) Unwrap(argName, (Topology) wrapper);
        }

        internal static ICollection<IModelerLoop> Unwrap(string argName, ICollection<Loop> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<IModelerLoop> Unwrap(string argName, IList<Loop> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }
        /// <summary>
        /// Determines if the loop is an outer loop.
        /// </summary>
        /// <remarks>A loop is an outer loop when it is not an inner loop.</remarks>
        public bool IsOuter
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=>( Subject.IsOuter)); }
        }

        /// <summary>
        /// Gets the face associated with this loop.
        /// </summary>
        public Face Face
        {
            // The name is qualified with Modeler because, inside this class, Face refers to the
            // property rather than the type.
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=>Modeler.Face.Wrap(Subject.Face)); }
        }

        /// <summary>
        /// Returns the edges of this loop.
        /// </summary>
        public ICollection<Edge> Edges
        {
            // Edges and Fins are both read from the subject, so a caller that needs orientation
            // should use Fins, since the edge list carries none.
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=>Edge.Wrap(Subject.Edges)); }
        }

        /// <summary>
        /// Returns the fins of this loop.
        /// </summary>
        public ICollection<Fin> Fins
        {
            get { return RemoteObject.Result(Access.Read, UseThread.Any, ()=>Fin.Wrap(Subject.Fins)); }
        }

        /// <summary>
        /// The Extension attribute associates this creator with IModelerLoop, and the cast in
        /// Loop.Wrap depends on it.
        /// </summary>
        [Extension(typeof (IModelerLoop))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Loop((IModelerLoop) subject);
            }
        }
    }
}
