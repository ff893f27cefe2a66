namespace OblaLio.Api.V4
{
    /// <summary>
    /// A document object that gives the context in which colour and visibility are read or
    /// overridden.
    /// </summary>
    public interface IAppearanceContext
    {
    }
}
