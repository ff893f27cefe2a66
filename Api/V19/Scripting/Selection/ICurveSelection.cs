namespace OblaLio.Api.V19.Scripting.Selection
{
    /// <summary>
    /// A selection of curves; its filters give another curve selection.
    /// </summary>
    public interface ICurveSelection : ITypedCurveSelection<ICurveItem, ICurveSelection>
    {
    }
}
