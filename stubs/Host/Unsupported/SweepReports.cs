// Stand-in for the CAD application: the modeler's sweep options and the outcome of a sweep with its failure report.
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    public enum SweepError
    {
        NoFailure,
        GeneralFailure,
        SelfIntersect,
        ProfileNotPlanar,
        UnexpectedOrientation,
        UnexpectedProfile,
        UnexpectedPath,
        NotYetImplementedFailure
    }

    public class FailureInfo
    {
        public ICollection<ITopology> Entities { get; set; }
        public ICollection<Point3D> ProblemPoints { get; set; }
        public string Notes { get; set; }
    }

    public class SweepFailureInfo : FailureInfo
    {
        public SweepError ErrorCode { get; set; }
    }

    public class SweepOutcome
    {
        public SweepOutcome(ISolidBody sweptBody, FailureInfo failInfo, bool hasWarnings)
        {
            SweptBody = sweptBody;
            FailInfo = failInfo;
            HasWarnings = hasWarnings;
        }

        public ISolidBody SweptBody { get; private set; }
        public FailureInfo FailInfo { get; private set; }
        public bool HasWarnings { get; private set; }
    }

    public class SweepOptions
    {
        public enum OrientationMethod
        {
            Parametric,
            Projection
        }

        public bool Merge { get; set; }
        public double PathTolerance { get; set; }
        public double FitTolerance { get; set; }
        public int GaussFactor { get; set; }
        public bool SolidResult { get; set; }
        public bool RepairSelfIntersections { get; set; }
        public bool SweepNormalTrajectory { get; set; }
        public int NumberOfOrientationSamples { get; set; }
        public ITrimmedCurve OrientationCurve { get; set; }
        public OrientationMethod OrientationAngleMethod { get; set; }
        public bool OrientationCurveIsPeriodic { get; set; }
    }
}
