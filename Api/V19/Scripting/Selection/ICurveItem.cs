namespace OblaLio.Api.V19.Scripting.Selection
{
    /// <summary>
    /// A curve in a curve selection.
    /// </summary>
    public interface ICurveItem : ISelectionItemBase
    {
    }
}
