namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// The change state of a design body when it was read.
    /// </summary>
    public class ChangeStateToken
    {
        private readonly OblaLio.Modeler.ObjectId state;

        internal ChangeStateToken(OblaLio.Modeler.ObjectId state)
        {
            this.state = state;
        }
    }
}
