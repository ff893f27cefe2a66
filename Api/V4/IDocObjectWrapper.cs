namespace OblaLio.Api.V4
{
    /// <summary>
    /// A document object wrapper with internal access to the evaluation it wraps.
    /// </summary>
    internal interface IDocObjectWrapper : IDocObject, IRawWrapper_IEvaluation, IWrapper_IEvaluation
    {
    }
}
