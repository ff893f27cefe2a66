// Stand-in for the CAD application (host): the attributes that describe script command parameters to the script editor, kept as given.
using System;

namespace OblaLio
{
    public enum ScriptValueType
    {
        length
    }
}

namespace OblaLio.Scripting
{
    // The resource name of a parameter's localized name.
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class LocalizedParameterAttribute : Attribute
    {
        public LocalizedParameterAttribute(string parameterName, string resourceName)
        {
            ParameterName = parameterName;
            ResourceName = resourceName;
        }

        public string ParameterName { get; private set; }

        public string ResourceName { get; private set; }
    }

    // A value parameter: its kind, its range and the resource name of its localized name.
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ValueParameterAttribute : Attribute
    {
        public ValueParameterAttribute(string parameterName, ScriptValueType type, double minimum, double maximum, bool inclusive, string resourceName)
        {
            ParameterName = parameterName;
            Type = type;
            Minimum = minimum;
            Maximum = maximum;
            Inclusive = inclusive;
            ResourceName = resourceName;
        }

        public string ParameterName { get; private set; }

        public ScriptValueType Type { get; private set; }

        public double Minimum { get; private set; }

        public double Maximum { get; private set; }

        public bool Inclusive { get; private set; }

        public string ResourceName { get; private set; }
    }
}
