using System;

namespace OblaLio.Api.Scripting
{
    /// <summary>
    /// Turns a recorded host command, given by its initializer or scripter of type
    /// <typeparamref name="T"/>, into script text.
    /// </summary>
    /// <remarks>
    /// The host's script recorder finds a generator by its <typeparamref name="T"/>, makes one
    /// instance of it and calls <see cref="UpdatePreScript"/> before the command runs and
    /// <see cref="GenerateScript"/> after it, on that same instance.
    /// </remarks>
    /// <typeparam name="T">The host type whose commands this generator records.</typeparam>
    public abstract class ScriptGenerator<T> : OblaLio.UserInterface.IScriptGenerator
    {
        /// <summary>
        /// Creates a generator without a name.
        /// </summary>
        protected ScriptGenerator()
            : this(null)
        {
        }

        /// <summary>
        /// Creates a generator with a name.
        /// </summary>
        /// <param name="name">The name of the recorded command.</param>
        protected ScriptGenerator(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets the name of the recorded command, or null if the generator has none.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gives the script text for a recorded command.
        /// </summary>
        /// <param name="initializer">The command's initializer or scripter.</param>
        /// <returns>The script text.</returns>
        public abstract string GenerateScript(T initializer);

        /// <summary>
        /// Keeps what the script needs from the command before it runs. Does nothing unless a
        /// generator overrides it.
        /// </summary>
        /// <param name="initializer">The command's initializer or scripter.</param>
        public virtual void UpdatePreScript(T initializer)
        {
        }

        Type OblaLio.UserInterface.IScriptGenerator.ScripterType
        {
            get { return typeof(T); }
        }

        string OblaLio.UserInterface.IScriptGenerator.GenerateScript(object scripter)
        {
            return GenerateScript((T)scripter);
        }

        void OblaLio.UserInterface.IScriptGenerator.UpdatePreScript(object scripter)
        {
            UpdatePreScript((T)scripter);
        }
    }
}
