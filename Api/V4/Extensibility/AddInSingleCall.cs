namespace OblaLio.Api.V4.Extensibility
{
    /// <summary>
    /// Lets AddInBase reach the protected Execute machinery without being a RemoteObject itself.
    /// </summary>
    internal class AddInSingleCall : RemoteObject
    {
        public void Register(AddInBase addIn, string assemblyPath, string typeName)
        {
            // PermittedWrite skips the Command.Execute check, so registration works outside a
            // command, and it runs on the main thread.
            Execute(Access.PermittedWrite,
                    UseThread.Main,
                    delegate { ApplicationManager.Application.RegisterAddIn(addIn, assemblyPath, typeName); });
        }
    }
}
