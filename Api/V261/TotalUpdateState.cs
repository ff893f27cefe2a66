namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// The update state of a document object and everything it depends on.
    /// </summary>
    public class TotalUpdateState
    {
        internal TotalUpdateState(OblaLio.Modeler.ObjectId updateState)
        {
            UpdateState = new UpdateState(updateState.VersionIndex, updateState.Value);
        }

        /// <summary>
        /// Changes each time the object or anything it depends on changes.
        /// </summary>
        public UpdateState UpdateState { get; }
    }
}
