using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;
using Body = OblaLio.Api.V4.Modeler.Body;
using Plane = OblaLio.Api.V4.Geometry.Plane;
using Point = OblaLio.Api.V4.Geometry.Point;
using PointCurve = OblaLio.Api.V261.Geometry.PointCurve;

namespace OblaLio.Api.V261.Unsupported
{
    internal static class BodyMethodsHelper
    {
        public static ICollection<ITrimmedCurve> ProjectPlanarLines(ICollection<IFace> targetFaces, ICollection<ITrimmedCurve> trimmedCurves, Direction dir, double distance, Plane planeHint)
        {
            if (
                !CollectionHelper.TryGetCommonNonNullValue(targetFaces, o => o.Body,
                    out OblaLio.Modeler.IBodyWithFaces target))
                throw new ArgumentException("Faces are not of the same body.");

            if (!(target is OblaLio.Modeler.ISolidBody targetBody))
                throw new ArgumentException("Could not get parent body/");

            IPlane plane;
            if (planeHint != null)
            {
                plane = Plane.Unwrap("planeHint", planeHint);
                if (!dir.IsParallelTo(plane.DirZ))
                    throw new ArgumentException("Provided direction is not normal to provided plane");
                if (trimmedCurves.Any(c=> c.Geometry is PointCurve && plane.ContainsPoint(c.StartPoint) == false || !(c.Geometry is PointCurve) && plane.ContainsCurve(c) == false))
                    throw new ArgumentException("Provided plane does not contain all provided curves");
            }
            else if (!OblaLio.Geometry.TrimmedCurve.IsPlanarSet(trimmedCurves, out plane))
                throw new ArgumentException("Curves are not planar");


            var frontFaces = targetFaces;

            Direction frontDirection = dir;
            trimmedCurves = OblaLio.Commands.ProjectToSolidHelper.SeparatePolygonSubCurves(trimmedCurves);
            var toRet = new List<ITrimmedCurve>();
            using (var tempBody = targetBody.CopyFaces(frontFaces, null))
            {
                var outcome =
                    OblaLio.Modeler.DefaultModeler.Modeler.ProjectLinesOnBody(trimmedCurves, frontDirection, distance, tempBody);

                if (outcome == null)
                    return EmptyList<ITrimmedCurve>.Default;

                if (!outcome.Any())
                    return EmptyList<ITrimmedCurve>.Default;

                if (IncubatorOptions.SortProjection)
                {
                    foreach (var projected in outcome)
                    {
                        if (Accuracy.EqualLengths(projected.First.Length, 0))
                            continue;
                        toRet.Add(OblaLio.Geometry.TrimmedCurve.Create(projected.First, Matrix.Identity));
                    }
                    outcome.First().First.Body.Dispose();
                    return toRet;
                }

                foreach (var projected in outcome)
                {
                    if (Accuracy.EqualLengths(projected.First.Length, 0))
                        continue;
                    if (tempBody.Faces.Count > 1)
                    {
                        // check if curve/face combination correctly projected to face

                        var middle = projected.First.MidPoint;
                        var dirSrc = projected.Second.ProjectPoint(middle).Normal;
                        if (projected.Second.IsReversed)
                            dirSrc = -dirSrc;

                        if (dirSrc * dir < 0)
                            toRet.Add(OblaLio.Geometry.TrimmedCurve.Create(projected.First, Matrix.Identity));
                    }
                    else
                        toRet.Add(OblaLio.Geometry.TrimmedCurve.Create(projected.First, Matrix.Identity));
                }
                outcome.First().First.Body.Dispose();
            }

            return toRet;
        }
    }

    /// <summary>
    /// Options that control a loft profile operation.
    /// </summary>
    [Serializable]
    public class LoftProfileOptions
    {
        int _nProfiles;
        double _guideTolerance;
        bool _arcLengthSampling;
        int _nAppliedGuides;
        bool _repairInvalidResult;

        /// <summary>
        /// Creates a new set of loft profile options with default values.
        /// </summary>
        public static LoftProfileOptions Create()
        {
            return new LoftProfileOptions();
        }

        LoftProfileOptions()
        {
            _nProfiles = 3;
            _guideTolerance = 1e-5;
            _arcLengthSampling = true;
            _nAppliedGuides = 3;
            _repairInvalidResult = false;
        }

        /// <summary>
        /// Gets or sets the guide tolerance.
        /// </summary>
        public double GuideTolerance
        {
            get { return _guideTolerance; }
            set { _guideTolerance = value; }
        }

        /// <summary>
        /// Gets or sets the number of profiles.
        /// </summary>
        public int NumberOfProfiles
        {
            get { return _nProfiles; }
            set
            {
                _nProfiles = value;
            }
        }

        /// <summary>
        /// Gets or sets whether an invalid result is repaired.
        /// </summary>
        public bool RepairInvalidResult
        {
            get { return _repairInvalidResult; }
            set { _repairInvalidResult = value; }
        }

        /// <summary>
        /// Gets or sets whether arc length sampling is used.
        /// </summary>
        bool ArcLengthSampling
        {
            get { return _arcLengthSampling; }
            set
            {
                _arcLengthSampling = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of guide curves to be applied to the profiles.
        /// </summary>
        public int NumberOfGuidesToApply
        {
            get
            {
                return _nAppliedGuides;
            }
            set
            {
                _nAppliedGuides = value;
            }
        }


        internal static MakeLoftedBodyOptions UnWrap(LoftProfileOptions options)
        {
            var mp = OblaLio.Modeler.MakeLoftedBodyOptions.Create();
            mp.GuideTolerance = options.GuideTolerance;
            mp.NumberOfProfiles = options.NumberOfProfiles;
            mp.NumberOfAppliedGuides = options.NumberOfGuidesToApply;
            mp.RepairInvalidResult = options.RepairInvalidResult;
            return mp;
        }

        /// <summary>
        /// A readable description of the given LoftProfileOptions object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("LoftProfileOptions: GuideTolerance {0}, NumberOfProfiles: {1}, NumberOfGuidesToApply: {2} RepairInvalidResult: {3}",
                    GuideTolerance, NumberOfProfiles, NumberOfGuidesToApply, RepairInvalidResult);
        }

    }

    /// <summary>
    /// Options that control a loft operation over several profiles.
    /// </summary>
    [Serializable]
    public class LoftProfilesOptions
    {

        /// <summary>
        /// Creates a new set of loft profiles options.
        /// </summary>
        public static LoftProfilesOptions Create()
        {
            return new LoftProfilesOptions();
        }

        LoftProfilesOptions()
        {
        }


        internal static MakeLoftedBodyOptions UnWrap(LoftProfilesOptions options)
        {
            var mp = OblaLio.Modeler.MakeLoftedBodyOptions.Create();
            return mp;
        }

        /// <summary>
        /// A readable description of the given LoftProfilesOptions object.
        /// </summary>
        public override string ToString()
        {
            return "LoftProfileOptions";
        }

    }

    /// <summary>
    /// Describes the failure, if any, of a loft profile operation.
    /// </summary>
    [Serializable]
    public class LoftProfileErrorInfo
    {
        /// <summary>
        /// Creates error information that reports no failure.
        /// </summary>
        public LoftProfileErrorInfo()
        {
            Error = ErrorType.NoFailure;
            Message = "";
            ProblemPoints = new List<Point>(); ;
        }

        /// <summary>
        /// An enum type for the failure types
        /// </summary>
        public enum ErrorType
        {
            /// <summary>No failure.</summary>
            NoFailure = 0,
            /// <summary>Generic failure.</summary>
            Failure = 1,
            /// <summary>The loft result is invalid.</summary>
            InvalidResult = 2,
            /// <summary>The loft profile is invalid.</summary>
            InvalidProfile = 3,
            /// <summary>The guide profile specifications are invalid. </summary>
            InvalidGuide = 4,
            /// <summary>The curves do not correctly orient.</summary>
            InvalidOrientation = 5
        }

        /// <summary>
        /// Gets or sets the result loft failure type.
        /// </summary>
        public ErrorType Error { get; internal set; }

        /// <summary>
        /// Gets or sets the message associated with the loft failure.
        /// </summary>
        public string Message { get; internal set; }

        /// <summary>
        /// Gets whether the outcome contains any warnings.
        /// </summary>
        public bool HasWarnings { get; internal set; }

        /// <summary>
        /// Gets or sets the problem points associated with the loft failure.
        /// </summary>
        public List<Point> ProblemPoints { get; internal set; }

        /// <summary>
        /// A readable description of the given LoftProfileErrorInfo object.
        /// </summary>
        public override string ToString()
        {
            string rm = string.Format("LoftProfileErrorInfo: Error: {0}, HasWarnings: {1} Message: {2}, ProblemPoints: {3}", 
                Error, HasWarnings, Message, ProblemPoints.Count);
            if (ProblemPoints.Count > 0)
            {
                foreach (var v in ProblemPoints)
                    rm += String.Format("({0}, {1}, {2} ) ", v.X, v.Y, v.Z);
            }
            return rm;
        }
    }

    /// <summary>
    /// Encapsulates the success/failure of a loft profile request, as well as any ProblemPoints associated with the result.
    /// </summary>
    [Serializable]
    public class LoftProfileResult
    {
        /// <summary>
        /// Gets whether the outcome was successful.
        /// </summary>
        public bool OK
        {
            get
            {
                return ErrorInfo.Error == LoftProfileErrorInfo.ErrorType.NoFailure;
            }
        }

 
        /// <summary>
        /// The body resulting from the loft operation.
        /// </summary>
        public Body Result { get; internal set; }

        /// <summary>
        /// Gets whether the operation completed with one or more warnings but otherwise succeeded.
        /// </summary>
        public bool HasWarnings { get { return ErrorInfo.HasWarnings; } }

        /// <summary>
        /// Gets details about the loft operation failure.
        /// </summary>
        public LoftProfileErrorInfo ErrorInfo { get; internal set; } 
    
        internal static LoftProfileResult Wrap(MakeLoftedBodyOutcome mresult)
        {
            var rm = new LoftProfileResult();
            rm.ErrorInfo = new LoftProfileErrorInfo();
            rm.ErrorInfo.Message = mresult.FailInfo.Notes;
            rm.ErrorInfo.HasWarnings = mresult.HasWarnings;
            switch (((OblaLio.Modeler.MakeLoftBodyFailureInfo)mresult.FailInfo).ErrorType)
            {
                case OblaLio.Modeler.MakeLoftBodyFailureInfo.LoftFailure.NoFailure:
                    rm.ErrorInfo.Error = LoftProfileErrorInfo.ErrorType.NoFailure;
                    break;
                case OblaLio.Modeler.MakeLoftBodyFailureInfo.LoftFailure.Failure:
                    rm.ErrorInfo.Error = LoftProfileErrorInfo.ErrorType.Failure;
                    break;
                case OblaLio.Modeler.MakeLoftBodyFailureInfo.LoftFailure.InvalidResult:
                    rm.ErrorInfo.Error = LoftProfileErrorInfo.ErrorType.InvalidResult;
                    break;
                case OblaLio.Modeler.MakeLoftBodyFailureInfo.LoftFailure.InvalidProfile:
                    rm.ErrorInfo.Error = LoftProfileErrorInfo.ErrorType.InvalidProfile;
                    break;
                case OblaLio.Modeler.MakeLoftBodyFailureInfo.LoftFailure.InvalidGuide:
                    rm.ErrorInfo.Error = LoftProfileErrorInfo.ErrorType.InvalidGuide;
                    break;
                case OblaLio.Modeler.MakeLoftBodyFailureInfo.LoftFailure.InvalidOrientation:
                    rm.ErrorInfo.Error = LoftProfileErrorInfo.ErrorType.InvalidOrientation;
                    break;
                default:
                    rm.ErrorInfo.Error = LoftProfileErrorInfo.ErrorType.Failure;
                    break;

            }
            rm.ErrorInfo.ProblemPoints = new List<Point>();
            if (mresult.FailInfo.ProblemPoints != null)
            {
                foreach (var pt in mresult.FailInfo.ProblemPoints)
                {
                    rm.ErrorInfo.ProblemPoints.Add(Point.Wrap(pt));
                }
            }

            if (mresult.Results != null)
            {
                foreach (var sc in mresult.Results)
                {
                    rm.Result = Body.Wrap(sc as OblaLio.Modeler.ISolidBody);
                    break;
                }
            }     
         
            return rm;
        }

        /// <summary>
        /// A readable description of the given LoftProfileResult object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("LoftProfileResult: OK: {0}, ErrorInfo: {1}", OK, ErrorInfo);
        }
    }
}
