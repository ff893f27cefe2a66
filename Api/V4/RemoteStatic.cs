namespace OblaLio.Api.V4
{
    /// <summary>
    /// Base for the objects behind the API's static facades: each facade keeps one instance and
    /// calls through it, so every call meets the same gate as any other remote object.
    /// </summary>
    internal abstract class RemoteStatic : RemoteObject
    {
    }

    /// <summary>
    /// Makes the single-call objects behind the static facades.
    /// </summary>
    internal static class SingleCall
    {
        /// <summary>
        /// Makes an object of the given type with <c>new</c>: a proxy to the application once a
        /// remoting client type is registered for it, a local object otherwise.
        /// </summary>
        public static T Create<T>() where T : new()
        {
            return new T();
        }
    }
}
