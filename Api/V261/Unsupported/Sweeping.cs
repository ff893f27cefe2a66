namespace OblaLio.Api.V261.Unsupported
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Api.V4.Modeler;
    using Point = OblaLio.Api.V4.Geometry.Point;
    using System;

    /// <summary>
    /// Describes the results of a sweeping operation.
    /// </summary>
    [Serializable]
    public class SweepOutcome
    {
        /// <summary>
        /// Returns string representing the sweep outcome.
        /// </summary>
        public override string ToString()
        {
            return $"SweepOutcome Result={ResultBody}, Error={ErrorCode}, Warning={HasWarnings}";
        }

        /// <summary>
        /// Static method to wrap the modeler's SweepOutcome
        /// </summary>
        /// <param name="outcome">non-null modeler SweepOutcome object.</param>
        /// <returns>New instance of SweepOutcome</returns>
        public static SweepOutcome Wrap(OblaLio.Modeler.SweepOutcome outcome)
        {
            var result = new SweepOutcome();
            switch ((outcome.FailInfo as OblaLio.Modeler.SweepFailureInfo)?.ErrorCode)
            {
                case OblaLio.Modeler.SweepError.NoFailure:
                    result.ErrorCode = ErrorType.NoFailure;
                    break;
                case OblaLio.Modeler.SweepError.GeneralFailure:
                    result.ErrorCode = ErrorType.Failure;
                    break;
                case OblaLio.Modeler.SweepError.SelfIntersect:
                    result.ErrorCode = ErrorType.SelfIntersect;
                    break;
                case OblaLio.Modeler.SweepError.ProfileNotPlanar:
                    result.ErrorCode = ErrorType.ProfileNotPlanar;
                    break;
                case OblaLio.Modeler.SweepError.UnexpectedOrientation:
                    result.ErrorCode = ErrorType.BadOrientation;
                    break;
                case OblaLio.Modeler.SweepError.UnexpectedProfile:
                    result.ErrorCode = ErrorType.BadProfile;
                    break;
                case OblaLio.Modeler.SweepError.UnexpectedPath:
                    result.ErrorCode = ErrorType.BadPath;
                    break;
                case OblaLio.Modeler.SweepError.NotYetImplementedFailure:
                    result.ErrorCode = ErrorType.NotImplemented;
                    break;
                default:
                    result.ErrorCode = ErrorType.Failure;
                    break;
            }
            result.HasWarnings = outcome.HasWarnings;
            if (outcome.FailInfo != null)
            {
                if (outcome.FailInfo.Entities != null)
                {
                    result.ProblemEntities = new List<Topology>();
                    foreach (OblaLio.Modeler.ITopology o in outcome.FailInfo.Entities)
                    {
                        result.ProblemEntities.Add(Topology.Wrap(o));
                    }
                }
                if (outcome.FailInfo.ProblemPoints != null)
                {
                    result.ProblemPoints = new List<Point>();
                    foreach (OblaLio.Geometry.Point3D pt in outcome.FailInfo.ProblemPoints)
                    {
                        result.ProblemPoints.Add(Point.Wrap(pt));
                    }
                }
                result.Notes = outcome.FailInfo.Notes;
            }
            if (outcome.SweptBody != null)
            {
                result.ResultBody = Body.Wrap(outcome.SweptBody);
            }
            return result;
        }

        /// <summary>
        /// Result of the sweeping operation.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Float", Justification = "Kept for VB compatibility. Effort required to fix breaking change not worth it.")]
        public ErrorType ErrorCode { get; internal set; }

        /// <summary>
        /// Applies if the body was successfully created, but possibly with some issues.
        /// </summary>
        public bool HasWarnings { get; internal set; }

        /// <summary>
        /// Gets the points of the sweeping operation.
        /// </summary>
        public ICollection<Point> ProblemPoints { get; internal set; }

        /// <summary>
        /// Extra information.
        /// </summary>
        public string Notes { get; internal set; }

        /// <summary>
        /// Gets the problematic entities.
        /// </summary>
        public ICollection<Topology> ProblemEntities { get; internal set; }

        /// <summary>
        /// True if run without errors..
        /// </summary>
        public bool Success
        {
            get
            {
                return this.ErrorCode == ErrorType.NoFailure;
            }
        }

        /// <summary>
        /// Gets the Body created (or possibly consumed) by the SweepTo method. 
        /// May be <value>null</value> in the case of errors.
        /// </summary>
        public Body ResultBody { get; internal set; }

        /// <summary>
        /// Constant returned if the action was not run (for example an exception was thrown from a delegate).
        /// </summary>
        public static SweepOutcome NotExecuted
        {
            get { return new SweepOutcome() { ErrorCode = ErrorType.NotExecuted }; }
        }

        /// <summary>
        /// Constant returned if the action returned a non-value (for example an internal fault in .NET code).
        /// </summary>
        public static SweepOutcome GenericError
        {
            get { return new SweepOutcome() { ErrorCode = ErrorType.Failure }; }
        }

        /// <summary>
        /// The type of failure.
        /// </summary>
        public enum ErrorType
        {
            /// <summary>
            /// No error occurred.
            /// </summary>
            NoFailure,
            /// <summary>
            /// A error occurred.
            /// </summary>
            Failure,
            /// <summary>
            /// The operation yielded to a body which would exhibit self intersection.
            /// </summary>
            SelfIntersect,
            /// <summary>
            /// The profile was not planar.
            /// </summary>
            ProfileNotPlanar,
            /// <summary>
            /// The orientation alignment is bad according to the configured options. Consider a different orientation setting.
            /// </summary>
            BadOrientation,
            /// <summary>
            /// SweepTo was not executed.
            /// </summary>
            NotExecuted,
            /// <summary>
            /// The profile was incorrect according to the SweepTo options.
            /// </summary>
            BadProfile,
            /// <summary>
            /// The trajectory was incorrect according to the SweepTo options.
            /// </summary>
            BadPath,
            /// <summary>
            /// Some part of the implementation is not yet available.
            /// </summary>
            NotImplemented,
        }
    }

    /// <summary>
    /// Provides all configurable options for SweepTo.
    /// </summary>
    [Serializable]
    public class SweepOptions
    {
        /// <summary>
        /// Defines the method to determine an angle of rotation of the swept body along an orientation curve.
        /// </summary>
        public enum OrientationMethod
        {
            /// <summary>
            /// Parametric method of determination of an angle of rotation of the swept body along an orientation curve.
            /// </summary>
            Parametric,

            /// <summary>
            /// Projection method of determination of an angle of rotation of the swept body along an orientation curve.
            /// </summary>
            Projection
        }

        private int orientationGaussFactor;
        private ITrimmedCurve orientationCurve;
        private int numberOfOrientationSamples = 600;

        private SweepOptions()
        {
            this.Merge = true;
            this.PathTolerance = Accuracy.LinearResolution;
            this.FitTolerance = 0.00001;
            this.SweepNormalTrajectory = true;
            this.RepairSelfIntersections = true;
            this.GaussFactor = 0;
            this.SolidResult = false;
            this.TightTolerance = false;
            this.NumberOrientationSamples = 600;
            this.OrientationAngleMethod = OrientationMethod.Projection;
        }

        /// <summary>
        /// Creates a SweepOptions object with default values.
        /// </summary>
        public static SweepOptions Create()
        {
            return new SweepOptions();
        }
        
        ///<summary>
        /// After sweeping completes, the result is normally processed to combine neighbouring faces and remove
        /// unnecessary edges. This improves the result topology.
        ///</summary>
        public bool Merge { get; internal set; }

        ///<summary>
        /// Controls whether the path is sweeped following its normal or its tangent.
        /// If true, the path is sweeped following the normal.
        /// If false, the path is sweeped following the tangent.
        ///</summary>
        public bool SweepNormalTrajectory { get; set; }

        ///<summary>
        /// An option that is used to control how tight the tolerances are in the final blend.
        /// Loosening this value will reduce the computational cost of the sweeping operation
        /// at the expense of the precision of the resultant body.
        ///</summary>
        public double FitTolerance { get; set; }

        ///<summary>
        /// An option that is used to control how tight the tolerances are in the resulting path.
        /// </summary>
        public double PathTolerance { get; set; }

        ///<summary>
        /// For closed profiles, it is possible to create surfaces or solid bodies. If true, a solid body is created.
        /// Otherwise, a sheet body is created.
        ///</summary>
        public bool SolidResult { get; set; }

        ///<summary>
        /// To help create a body without self intersections, a repair operation is performed to remove
        /// all self intersections.
        ///</summary>
        public bool RepairSelfIntersections { get; set; }
        
         /// <summary>
        /// Convert from SweepOptions to the modeler's SweepOptions.
        /// </summary>
        public static OblaLio.Modeler.SweepOptions UnWrap(SweepOptions options)
        {
            OblaLio.Modeler.SweepOptions scoptions = new OblaLio.Modeler.SweepOptions();

            scoptions.Merge = options.Merge;
            scoptions.PathTolerance = options.PathTolerance;

            scoptions.FitTolerance = options.FitTolerance;
            if (options.TightTolerance)
                scoptions.FitTolerance *= 10;

            scoptions.GaussFactor = options.GaussFactor;
            scoptions.SolidResult = options.SolidResult;
            scoptions.RepairSelfIntersections = options.RepairSelfIntersections;
            scoptions.SweepNormalTrajectory = options.SweepNormalTrajectory;
            scoptions.NumberOfOrientationSamples = options.numberOfOrientationSamples;
            scoptions.OrientationCurve = TrimmedCurve.Unwrap("orientation", options.OrientationCurve);
            switch (options.OrientationAngleMethod)
            {
                case OrientationMethod.Parametric:
                    scoptions.OrientationAngleMethod = OblaLio.Modeler.SweepOptions.OrientationMethod.Parametric;
                    break;
                case OrientationMethod.Projection:
                    scoptions.OrientationAngleMethod = OblaLio.Modeler.SweepOptions.OrientationMethod.Projection;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
            scoptions.OrientationCurveIsPeriodic = options.OrientationCurveIsPeriodic;

            return scoptions;
        }

        /// <summary>
        /// Legacy version of FitTolerance. If set the FitTolerance is multiplied by 10.
        /// </summary>
        public bool TightTolerance { get; set; }

        /// <summary>
        /// For surface sweeps, a different number of Gauss points can be used when computing
        /// the texture mapping scale factor.
        /// </summary>
        public int GaussFactor
        {
            get { return orientationGaussFactor; }
            set
            {
                if (value < 0 || value > 9)
                {
                    throw new System.ArgumentOutOfRangeException("value must be 0-9");
                }
                orientationGaussFactor = value;
            }
        }

        /// <summary>
        /// Orientation entity which can be line, circle, ellipse or spline.
        /// </summary>
        public ITrimmedCurve OrientationCurve
        {
            get { return orientationCurve; }
            set { orientationCurve = value; }
        }

        /// <summary>
        /// Number of samples which will be used to determine the angle of rotation of swept body along the
        /// orientation curve. At least 10 samples are required for curve analyses.
        /// </summary>
        public int NumberOrientationSamples
        {
            get { return numberOfOrientationSamples; }
            set
            {
                if (value < 10)
                {
                    throw new System.ArgumentOutOfRangeException("value must be at least 10");
                }
                numberOfOrientationSamples = value;
            }
        }

        /// <summary>
        /// Method which will be used to determine the angle of rotation of swept body along the
        /// orientation curve.
        /// </summary>
        public OrientationMethod OrientationAngleMethod { get; set; }

        /// <summary>
        /// Determines whether orientation curve is periodic curve or not.
        /// </summary>
        public bool OrientationCurveIsPeriodic { get; set; }

        /// <summary>
        /// Converts this instance into a string representation.
        /// </summary>
        public override string ToString()
        {
            return $"SweepOptions Merge={Merge} SweepNormal={SweepNormalTrajectory} FitTol={FitTolerance} PathTol={PathTolerance} SolidResult={SolidResult} RepairSelfInt={RepairSelfIntersections} OrientationEntity {OrientationCurve} NumberOfSteps={NumberOrientationSamples} OrientationMethod={OrientationAngleMethod} ";
        }
    }
}
