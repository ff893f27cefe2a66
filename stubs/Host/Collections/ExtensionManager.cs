// Stand-in for the CAD application (host): finds, for a subject, the registered extension that handles its type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace OblaLio.Collections
{
    public class ExtensionManager<TSubject, TExtension>
        where TSubject : class
        where TExtension : class
    {
        private readonly List<KeyValuePair<Type, TExtension>> extensions = new List<KeyValuePair<Type, TExtension>>();
        private readonly Dictionary<Type, TExtension> found = new Dictionary<Type, TExtension>();
        private readonly object gate = new object();

        public void AddExtension(TExtension extension)
        {
            if (extension == null) throw new ArgumentNullException("extension");
            IList<Type> handledTypes = GetHandledTypes(extension.GetType());
            if (handledTypes.Count == 0)
                throw new ArgumentException(string.Format("{0} has no attribute naming the type it handles.", extension.GetType()), "extension");
            lock (this.gate)
            {
                foreach (Type handledType in handledTypes)
                    this.extensions.Add(new KeyValuePair<Type, TExtension>(handledType, extension));
                this.found.Clear();
            }
        }

        public TExtension GetExtension(TSubject subject)
        {
            if (subject == null) throw new ArgumentNullException("subject");
            Type subjectType = subject.GetType();
            lock (this.gate)
            {
                TExtension extension;
                if (!this.found.TryGetValue(subjectType, out extension))
                {
                    extension = FindExtension(subjectType);
                    this.found.Add(subjectType, extension);
                }
                return extension;
            }
        }

        // The types named by the attributes whose constructor takes a Type, on the extension's
        // class or, if it has none, on the nearest base class that has one.
        private static IList<Type> GetHandledTypes(Type extensionType)
        {
            var handledTypes = new List<Type>();
            for (Type type = extensionType; type != null && handledTypes.Count == 0; type = type.BaseType)
            {
                foreach (CustomAttributeData attribute in CustomAttributeData.GetCustomAttributes(type))
                {
                    IList<CustomAttributeTypedArgument> arguments = attribute.ConstructorArguments;
                    if (arguments.Count == 1 && arguments[0].ArgumentType == typeof(Type) && arguments[0].Value is Type)
                        handledTypes.Add((Type)arguments[0].Value);
                }
            }
            return handledTypes;
        }

        // Among the extensions whose handled type the subject is assignable to, the one whose
        // handled type is nearest to the subject's type; a later registration wins a tie.
        private TExtension FindExtension(Type subjectType)
        {
            Type bestType = null;
            TExtension best = null;
            foreach (KeyValuePair<Type, TExtension> entry in this.extensions)
            {
                if (!entry.Key.IsAssignableFrom(subjectType)) continue;
                if (bestType == null || !IsFarther(entry.Key, bestType, subjectType))
                {
                    bestType = entry.Key;
                    best = entry.Value;
                }
            }
            return best;
        }

        private static bool IsFarther(Type candidate, Type current, Type subjectType)
        {
            if (candidate == current) return false;
            if (current.IsAssignableFrom(candidate)) return false;
            if (candidate.IsAssignableFrom(current)) return true;
            int candidateDistance = Distance(candidate, subjectType);
            int currentDistance = Distance(current, subjectType);
            if (candidateDistance != currentDistance) return candidateDistance > currentDistance;
            return SupertypeCount(candidate) < SupertypeCount(current);
        }

        // Steps up the subject's class chain to the last class that is still assignable to the
        // handled type: a base class is reached there, an interface is brought in there.
        private static int Distance(Type handledType, Type subjectType)
        {
            int distance = 0;
            int steps = 0;
            for (Type type = subjectType; type != null; type = type.BaseType, steps++)
            {
                if (handledType.IsAssignableFrom(type)) distance = steps;
                else break;
            }
            return distance;
        }

        private static int SupertypeCount(Type type)
        {
            int count = type.GetInterfaces().Length;
            for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType) count++;
            return count;
        }
    }
}
