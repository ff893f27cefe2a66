namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    /// <summary>
    /// A sketch command whose created or modified curves can be written as script.
    /// </summary>
    internal interface IGenerateCurveScript
    {
        /// <summary>
        /// The curves, each under the sketch curve it modifies (null for a new curve).
        /// </summary>
        OblaLio.Sketch.ModifiedCurveTable Table { get; }
    }
}
