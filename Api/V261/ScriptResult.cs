using System;
using System.Collections.Generic;

namespace OblaLio.Api.V261
{
    using InterpreterContracts;
    using InterpreterContracts.Results;
    using OblaLio;

    /// <summary>
    /// Results of script execution.
    /// </summary>
    public class ScriptResult
    {
        internal ScriptResult(bool hasError, string message)
        {
            HasError = hasError;
            ErrorMessage = message;
            StackTrace = new List<StackFrame>();
        }

        internal ScriptResult(IScriptResult result, object value)
        {
            HasError = result.HasError;
            Value = value;

            if (HasError)
            {
                ErrorMessage = result.Error.Message != null ? result.Error.Message.TrimEnd(Environment.NewLine.ToCharArray()) : string.Empty;

                StackTrace = new List<StackFrame>();
                foreach (var stackFrame in GetStackTrace(result))
                    StackTrace.Add(new StackFrame(stackFrame.Item1, stackFrame.Item2));
            }
            else
            {
                ErrorMessage = string.Empty;
                StackTrace = new List<StackFrame>();
            }
        }

        /// <summary>
        /// Gets a stack frame that captures the expression that threw an error (if one was thrown) along with the line number where the error occurred.
        /// </summary>
        public class StackFrame
        {
            internal StackFrame(string statement, int lineNumber)
            {
                Statement = statement;
                LineNumber = lineNumber;
            }

            /// <summary>
            /// Gets the statement the error was thrown in.
            /// </summary>
            public string Statement { get; }

            /// <summary>
            /// Gets the line number where the error was thrown in the script.
            /// </summary>
            public int LineNumber { get; }
        }


        /// <summary>
        /// The result has an error.
        /// </summary>
        public bool HasError { get; }

        /// <summary>
        /// The message that corresponds to the error.
        /// </summary>
        public string ErrorMessage { get; }

        /// <summary>
        /// The actual result. For example, the number returned for GetNumberResult.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// A list of <see cref="StackFrame"/>s representing the expression that threw an error (if one was thrown).
        /// </summary>
        public IList<StackFrame> StackTrace { get; }

        /// <summary>
        /// Obtains the statement that threw an error.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>Statement.Text-LineNumber tuples.</returns>
        static IList<Tuple<string, int>> GetStackTrace(IScriptResult result)
        {
            var trace = new List<Tuple<string, int>>();

            for (IStackTrace t = result.Error.Exception.Trace; t != null; t = t.Back)
            {
                trace.Add(new Tuple<string, int>(t.Frame.Statement.Text, t.Frame.LineNumber));
            }
            return trace.AsReadOnly();
        }

    }
}
