// Stand-in for the CAD application (host): monikers that find a document object again, and the plain XML field serializer that writes and reads them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace OblaLio
{
    // Names an object by the ids of the instances leading to it (outermost first) followed by the
    // id of its master.
    [Serializable]
    public class EvaluationMoniker : IMoniker, IEquatable<EvaluationMoniker>
    {
        readonly Guid[] path;

        public EvaluationMoniker(IEvaluation subject)
        {
            var ids = new List<Guid>();
            IEvaluation current = subject;
            var occurrence = current as IOccurrence;
            while (occurrence != null)
            {
                ids.Add(occurrence.RootInstance.Definition.Id);
                current = occurrence.Original;
                occurrence = current as IOccurrence;
            }
            ids.Add(current.Definition.Id);
            path = ids.ToArray();
        }

        public IEvaluation Resolve(IEvalContext context)
        {
            var evalContext = context as EvalContext;
            if (evalContext == null || path == null || path.Length == 0)
                return null;
            IEvaluation result = evalContext.Find(path[path.Length - 1]);
            for (int i = path.Length - 2; i >= 0 && result != null; i--)
            {
                var instance = evalContext.Find(path[i]) as IInstance;
                result = instance != null ? instance.GetOccurrence(result) : null;
            }
            return result;
        }

        public ICollection<IEvaluation> ResolveSurvivors(IEvalContext context)
        {
            var survivors = new List<IEvaluation>();
            IEvaluation resolved = Resolve(context);
            if (resolved != null)
                survivors.Add(resolved);
            return survivors;
        }

        public bool Equals(EvaluationMoniker other)
        {
            if (ReferenceEquals(other, null) || other.path.Length != path.Length)
                return false;
            for (int i = 0; i < path.Length; i++)
            {
                if (path[i] != other.path[i])
                    return false;
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as EvaluationMoniker);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (Guid id in path)
                hash = hash * 31 + id.GetHashCode();
            return hash;
        }
    }

    public class XmlSerializerException : Exception
    {
        public XmlSerializerException(string message)
            : base(message)
        {
        }
    }

    // Writes an object as one element named after the caller's choice, with the object's type as
    // an attribute and one child element per instance field; reads such an element back.
    // Fields may be strings, Guids, numbers, booleans or arrays of these.
    public class XmlFieldSerializer
    {
        const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public void SerializeSingleObject(object value, string elementName, XmlWriter writer)
        {
            if (value == null)
                throw new XmlSerializerException("A null object cannot be serialized.");
            writer.WriteStartElement(elementName);
            writer.WriteAttributeString("type", value.GetType().FullName);
            foreach (FieldInfo field in value.GetType().GetFields(FieldFlags))
            {
                object fieldValue = field.GetValue(value);
                writer.WriteStartElement(field.Name);
                var array = fieldValue as Array;
                if (array != null)
                {
                    foreach (object item in array)
                        writer.WriteElementString("item", FormatValue(item));
                }
                else if (fieldValue != null)
                {
                    writer.WriteString(FormatValue(fieldValue));
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public T CreateObject<T>(XmlElement element)
        {
            string typeName = element.GetAttribute("type");
            Type type = string.IsNullOrEmpty(typeName) ? null : typeof(XmlFieldSerializer).Assembly.GetType(typeName);
            if (type == null || !typeof(T).IsAssignableFrom(type))
                throw new XmlSerializerException("The element does not describe a " + typeof(T).Name + ".");
            object result = FormatterServices.GetUninitializedObject(type);
            foreach (FieldInfo field in type.GetFields(FieldFlags))
            {
                XmlElement fieldElement = element[field.Name];
                if (fieldElement == null)
                    throw new XmlSerializerException("The field " + field.Name + " is missing.");
                if (field.FieldType.IsArray)
                {
                    Type itemType = field.FieldType.GetElementType();
                    XmlNodeList items = fieldElement.GetElementsByTagName("item");
                    Array array = Array.CreateInstance(itemType, items.Count);
                    for (int i = 0; i < items.Count; i++)
                        array.SetValue(ParseValue(itemType, items[i].InnerText), i);
                    field.SetValue(result, array);
                }
                else
                {
                    field.SetValue(result, ParseValue(field.FieldType, fieldElement.InnerText));
                }
            }
            return (T)result;
        }

        static string FormatValue(object value)
        {
            if (value is string || value is Guid || value is bool || value is int || value is long)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is double)
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            throw new XmlSerializerException("Values of type " + value.GetType().Name + " cannot be serialized.");
        }

        static object ParseValue(Type type, string text)
        {
            try
            {
                if (type == typeof(string))
                    return text;
                if (type == typeof(Guid))
                    return new Guid(text);
                if (type == typeof(bool))
                    return bool.Parse(text);
                if (type == typeof(int))
                    return int.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(long))
                    return long.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(double))
                    return double.Parse(text, CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                throw new XmlSerializerException(e.Message);
            }
            throw new XmlSerializerException("Values of type " + type.Name + " cannot be read.");
        }
    }
}
