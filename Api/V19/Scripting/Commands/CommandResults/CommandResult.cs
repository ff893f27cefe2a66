namespace OblaLio.Api.V19.Scripting.Commands.CommandResults
{
    /// <summary>
    /// The result of a script command.
    /// </summary>
    public class CommandResult
    {
        internal CommandResult(bool success)
        {
            Success = success;
        }

        /// <summary>
        /// Gets whether the command was executed.
        /// </summary>
        public bool Success { get; private set; }
    }
}
