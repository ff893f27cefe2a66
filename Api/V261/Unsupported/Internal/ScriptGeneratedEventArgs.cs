using System;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    /// <summary>
    /// Event args for the ScriptGenerated event
    /// </summary>
    [Serializable]
    public class ScriptGeneratedEventArgs : EventArgs
    {
        private readonly string _script;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptGeneratedEventArgs"/> class
        /// </summary>
        /// <param name="script">The string base script that was just created</param>
        public ScriptGeneratedEventArgs(string script)
        {
            _script = script;
        }
        /// <summary>
        /// String base script that was just created
        /// </summary>
        public string Script
        {
            get { return _script; }
        }
    }
}
