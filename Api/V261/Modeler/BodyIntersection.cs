namespace OblaLio.Api.V261.Modeler
{
    using OblaLio.Api.V261.Geometry;

    /// <summary>
    /// Represents one segment of intersection between two bodies.
    /// </summary>
    public class BodyIntersection : RemoteObject
    {
        #region private fields
        readonly OblaLio.Modeler.IBodyIntersectionResult result;
        #endregion

        internal BodyIntersection(OblaLio.Modeler.IBodyIntersectionResult result)
        {
            this.result = result;
        }
       
        #region public fields
        /// <summary>
        /// The segment represents the intersection of face A with face B.
        /// </summary>
        public ITrimmedCurve Segment
        {
            get
            {
                return RemoteObject.Result<ITrimmedCurve>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return TrimmedCurve.Wrap(result.Intersection); });
            }
        }

        /// <summary>
        /// The mate-to face of the intersection. This will be a Face in most cases,
        /// however, could be an Edge or Vertex where circuits of small faces are in
        /// contact with a large face. Also, could be the Body if all faces are in
        /// contact with the other body.
        /// </summary>
        public Topology ContributorA
        {
            get
            {
                return RemoteObject.Result<Topology>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return Topology.Wrap(result.TargetContributor); });
            }
        }

        /// <summary>
        /// The mate-to Body of the intersection. See ContributorA.
        /// </summary>
        public Topology ContributorB
        {
            get
            {
                return RemoteObject.Result<Topology>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return Topology.Wrap(result.ToolContributor); });
            }
        }
        #endregion
    }
}
