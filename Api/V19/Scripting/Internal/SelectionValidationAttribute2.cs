using System;

namespace OblaLio.Api.V19.Scripting.Internal
{
    /// <summary>
    /// States what a script command's selection parameter must hold: the kind of object, and how
    /// many of them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    internal sealed class SelectionValidationAttribute2 : Attribute
    {
        public SelectionValidationAttribute2(string methodName, string parameterName, SelectionType type, int count, ValidationComparer comparer, string localizedName, string prompt, string errorMessage)
        {
            MethodName = methodName;
            ParameterName = parameterName;
            Type = type;
            Count = count;
            Comparer = comparer;
            LocalizedName = localizedName;
            Prompt = prompt;
            ErrorMessage = errorMessage;
        }

        public string MethodName { get; private set; }

        public string ParameterName { get; private set; }

        public SelectionType Type { get; private set; }

        public int Count { get; private set; }

        public ValidationComparer Comparer { get; private set; }

        /// <summary>
        /// The resource name of the parameter's localized name.
        /// </summary>
        public string LocalizedName { get; private set; }

        /// <summary>
        /// What the user is asked to select.
        /// </summary>
        public string Prompt { get; private set; }

        /// <summary>
        /// The message given when the selection breaks the rule.
        /// </summary>
        public string ErrorMessage { get; private set; }
    }
}
