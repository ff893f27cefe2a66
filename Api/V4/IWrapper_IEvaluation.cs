namespace OblaLio.Api.V4
{
    /// <summary>
    /// Internal link to the evaluation wrapped inside.
    /// </summary>
    internal interface IWrapper_IEvaluation
    {
        IEvaluation Subject { get; }
    }
}
