namespace OblaLio.Api.V4
{
    /// <summary>
    /// Internal access to the evaluation a wrapper holds.
    /// </summary>
    internal interface IRawWrapper_IEvaluation
    {
        IEvaluation RawSubject { get; }
    }
}
