namespace OblaLio.Api.V261.Extensibility
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Base of an add-in's wrapper around a custom object of the document.
    /// </summary>
    public abstract class CustomWrapper : RemoteObject
    {
    }

    /// <summary>
    /// A custom wrapper that is updated once more after the command that changed it.
    /// </summary>
    public interface ICustomWrapperPostUpdate
    {
        /// <summary>
        /// Called after the command, inside a command of its own.
        /// </summary>
        void PostUpdate();
    }
}
