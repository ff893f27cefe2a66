/*
 * Static helpers that walk the document object tree for wrapper types. They find the top-level
 * object under a design, drawing or presentation, the nearest ancestor of a given type, filtered
 * or typed children, and the occurrence of a wrapped object seen through instances. Each method
 * reads the wrapper's Subject, Parent, Children or Root. Where a method builds a result, it wraps
 * core objects through DocObject.Wrap or DocObjectGeneral.Wrap. The GetOccurrence overloads first
 * check how the instances relate to the wrapper's root, then ask Occurrence for the matching
 * occurrence.
 */
using System;
using System.Collections.Generic;

using OblaLio.Api.V4.Geometry;
using OblaLio.Geometry;

namespace OblaLio.Api.V4
{
    internal static class DocObjectHelper
    {
        public static DocObject GetRoot(IDocObjectWrapper wrapper)
        {
            // The walk starts at the root instance when the subject is an occurrence. It returns
            // the last object before a design, drawing or presentation parent: for a chain A, B,
            // design it returns B wrapped. If the parents run out without meeting one of these,
            // the result is null.
            OblaLio.IEvaluation root = wrapper.Subject;
            IOccurrence occ = root as IOccurrence;
            if (occ != null)
                root = occ.RootInstance;

            OblaLio.IEvaluation parent = root.Parent;
            while (parent != null)
            {
                if ((parent is IDesign) || (parent is OblaLio.Drawing.IDrawing) || (parent is IPresentation))
                    return DocObject.Wrap(root);
                root = parent;
                parent = root.Parent;
            }
            return null;
        }

        public static TDocObject GetParent<TDocObject>(IDocObjectWrapper wrapper) where TDocObject : class, IDocObject
        {
            // Starts at the wrapper's parent, so the wrapper itself is never returned even when it
            // is a TDocObject. The result is the nearest matching ancestor, or null at the top of
            // the chain.
            IDocObject subject = wrapper;
            IDocObject parent = subject.Parent;

            while (parent != null)
            {
                TDocObject result = parent as TDocObject;
                if (result != null)
                    return result;
                subject = parent;
                parent = subject.Parent;
            }
            return null;
        }

        /// <summary>
        /// The items that are of the given type.
        /// </summary>
        public static IDocObject[] Filter<T>(ICollection<T> items, Type type) where T : class, IDocObject
        {
            // Keeps input order, and an empty collection yields an empty array. The type is tested
            // against each item's runtime type, so instances of subclasses are kept too.
            var result = new List<IDocObject>();
            foreach (T item in items)
            {
                if (type.IsInstanceOfType(item))
                    result.Add(item);
            }
            return result.ToArray();
        }

        public static ICollection<TDocObject> GetChildren<TDocObject>(IDocObjectWrapper wrapper)
            where TDocObject : class, IDocObject
        {
            return OblaLio.Collections.CollectionHelper.Filter<IDocObject, TDocObject>(wrapper.Children);
        }

        public static IDocObject GetOccurrence(IDocObjectWrapper wrapper, IList<Instance> instancePath)
        {
            // With no path, the wrapper is its own occurrence.
            if (instancePath == null || instancePath.Count == 0)
                return wrapper;

            // For a path [I1, I2], I2.Root must equal I1.Template, and after the loop the
            // wrapper's Root must equal I2.Template. Otherwise an ArgumentException is raised.
            Instance prev = null;
            foreach (Instance instance in instancePath)
            {
                if (prev != null && instance.Root != prev.Template)
                    throw InvalidInstancePath;
                prev = instance;
            }
            if (wrapper.Root != prev.Template)
                throw InvalidInstancePath;

            IList<OblaLio.IInstance> path = OblaLio.Collections.ListHelper.ConvertAll<OblaLio.IComponent, OblaLio.IInstance>(
                Instance.Unwrap("instancePath", instancePath));
            return DocObjectGeneral.Wrap(
                Occurrence.GetEquivalentOccurrence<IEvaluation, OblaLio.IInstance>(path, wrapper.Subject));
        }

        /// <summary>
        /// Reading this property throws the ArgumentException itself, so each throw
        /// InvalidInstancePath statement raises it from inside the getter.
        /// </summary>
        private static ArgumentException InvalidInstancePath
        {
            get { throw new ArgumentException("Invalid instance path."); }
        }

        public static IDocObject GetOccurrence(IDocObjectWrapper wrapper, Instance instance)
        {
            Argument.ObjectIsNotNull("instance", instance);

            // This overload requires the instance's template to be the wrapper's root, a check the
            // companion overload does not make.
            if (wrapper.Root != instance.Template)
                throw new ArgumentException("Object root is not the template of the instance.");

            return DocObjectGeneral.Wrap(
                ((OblaLio.IInstance)Instance.Unwrap("instance", instance)).GetOccurrence<IEvaluation>(wrapper.Subject));
        }

        public static IDocObject GetOccurrence(IDocObjectWrapper wrapper, IDocObject companionOcc)
        {
            Argument.ObjectIsNotNull("companionOcc", companionOcc);

            // No root check is made here; relating the companion's context to the subject is left
            // entirely to Occurrence.GetEquivalentOccurrence.
            OblaLio.IEvaluation result = Occurrence.GetEquivalentOccurrence(
                DocObjectGeneral.Unwrap("companionOcc", companionOcc), wrapper.Subject);
            return DocObjectGeneral.Wrap(result);
        }
    }
}
