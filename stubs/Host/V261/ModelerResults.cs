// Stand-in for the CAD application: boolean failure reports, imprint options and check-message kinds of its modeler.
using System.Collections.Generic;

namespace OblaLio.Modeler
{
    public enum BooleanFailure
    {
        NoFailure,
        Failure,
        OpposedSheets,
        SolidHasVoid,
        PartialCoincidence,
        TSheet,
        NonManifold,
        NonManifoldTarget,
        NonManifoldTool,
        ImprintingFailed,
        IntersectFailed,
        InvalidFace,
        InsideOut,
        SameToolAndTarget,
        MissingGeom,
        DuplicateTools,
        InvalidTarget,
        InvalidTool,
        ResultNotSolid,
        TargetConsumed,
        NoInteraction,
        GeneralFailure,
        VoidInSolid,
        NonManifoldImprinting,
        NonManifoldIntersection,
        InconsistentFaces,
        InsideOutResult,
        ToolIsTarget,
        MissingGeometry,
        InvalidTargetFace,
        InvalidToolFace,
        CuttingYieldsSheetBodies,
        ToolCannotCutTarget,
        ToolIsNeverNearTarget,
        DesignBodyNotSupported,
        DesignToolBodyNotSupported,
        NonManifoldBody,
        InconsistentBodies,
        ResultNonManifoldBody
    }

    public class BooleanFailureInfo
    {
        public BooleanFailureInfo()
            : this(BooleanFailure.NoFailure, new List<ITopology>(), new List<ITopology>(), new List<OblaLio.Geometry.Point3D>())
        {
        }

        public BooleanFailureInfo(BooleanFailure errorType, ICollection<ITopology> targetEntities, ICollection<ITopology> toolEntities, ICollection<OblaLio.Geometry.Point3D> problemPoints)
        {
            ErrorType = errorType;
            TargetEntities = targetEntities;
            ToolEntities = toolEntities;
            ProblemPoints = problemPoints;
        }

        public BooleanFailure ErrorType { get; set; }
        public ICollection<ITopology> TargetEntities { get; private set; }
        public ICollection<ITopology> ToolEntities { get; private set; }
        public ICollection<OblaLio.Geometry.Point3D> ProblemPoints { get; private set; }        public string Notes { get; set; }
    }

    public struct ImprintOptionsStruct
    {
        public ImprintOptionsStruct(bool allSurfaces, bool imprintOnly, bool keepTool, bool wrapCurves, bool extendCurves, double offset) : this()
        {
            AllSurfaces = allSurfaces;
            ImprintOnly = imprintOnly;
            KeepTool = keepTool;
            WrapCurves = wrapCurves;
            ExtendCurves = extendCurves;
            Offset = offset;
        }

        public bool AllSurfaces { get; private set; }
        public bool ImprintOnly { get; private set; }
        public bool KeepTool { get; private set; }
        public bool WrapCurves { get; private set; }
        public bool ExtendCurves { get; private set; }
        public double Offset { get; private set; }
        public bool Simplify { get; private set; }
        public double SimplifyTolerance { get; private set; }

        public void SetSimplify(bool simplify)
        {
            Simplify = simplify;
        }

        public void SetSimplifyTolerance(double tolerance)
        {
            SimplifyTolerance = tolerance;
        }
    }
}
