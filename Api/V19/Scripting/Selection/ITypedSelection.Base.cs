namespace OblaLio.Api.V19.Scripting.Selection
{
    /// <summary>
    /// A selection whose items are all of one kind.
    /// </summary>
    public interface ITypedSelection : ISelection
    {
    }
}
