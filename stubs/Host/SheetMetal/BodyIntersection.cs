// Stand-in for the CAD application (host): one piece of the intersection of two bodies - the curve and the topology of each body it lies on - kept as given.
using System;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    public interface IBodyIntersectionResult
    {
        ITrimmedCurve Intersection { get; }
        ITopology TargetContributor { get; }
        ITopology ToolContributor { get; }
    }

    public class BodyIntersectionResult : IBodyIntersectionResult
    {
        readonly ITrimmedCurve intersection;
        readonly ITopology targetContributor;
        readonly ITopology toolContributor;

        public BodyIntersectionResult(ITrimmedCurve intersection, ITopology targetContributor, ITopology toolContributor)
        {
            if (intersection == null)
                throw new ArgumentNullException("intersection");
            this.intersection = intersection;
            this.targetContributor = targetContributor;
            this.toolContributor = toolContributor;
        }

        public ITrimmedCurve Intersection
        {
            get { return intersection; }
        }

        public ITopology TargetContributor
        {
            get { return targetContributor; }
        }

        public ITopology ToolContributor
        {
            get { return toolContributor; }
        }
    }
}
