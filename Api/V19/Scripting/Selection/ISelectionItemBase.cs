namespace OblaLio.Api.V19.Scripting.Selection
{
    /// <summary>
    /// An item of a typed selection.
    /// </summary>
    public interface ISelectionItemBase
    {
    }
}
