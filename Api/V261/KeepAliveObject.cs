using System;

namespace OblaLio.Api.V261
{
    /// <summary>
    /// Base for the add-in objects that the application calls back, such as tool handlers and
    /// file-load resolvers; the API keeps them alive while the application holds them.
    /// </summary>
    public abstract class KeepAliveObject : MarshalByRefObject
    {
    }
}
