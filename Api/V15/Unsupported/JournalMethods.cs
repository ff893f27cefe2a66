namespace OblaLio.Api.V15.Unsupported
{
    using OblaLio.Api.V4;
    using OblaLio.UserInterface;

    /// <summary>
    /// Entries written to the application's journal.
    /// </summary>
    public static class JournalMethods
    {
        /// <summary>
        /// Records in the journal that the add-in of the manifest is loaded, so that a replay of
        /// the journal loads it again.
        /// </summary>
        /// <param name="name">The name the add-in is recorded under.</param>
        /// <param name="manifest">The manifest of the add-in.</param>
        public static void RecordAutoLoadAddIn(string name, string manifest)
        {
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotEmpty("manifest", manifest);
            // Allowed outside a command, as add-ins connect before any command runs.
            RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, delegate
            {
                Journal.Current.RecordAutoLoadAddIn(name, manifest);
            });
        }
    }
}
