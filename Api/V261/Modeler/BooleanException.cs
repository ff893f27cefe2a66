/*
 * Turns a modeler boolean failure report into a public exception carrying a failure type, a fixed
 * readable message, and the problem entities and points. Throw is the entry point: it returns at
 * once for NoFailure, otherwise maps the modeler's code to BooleanFailureType and a message, wraps
 * the target and tool topologies that are not deleted, copies each problem point, and throws. The
 * serialization constructor and GetObjectData store and restore the same four values under
 * matching keys.
 */
namespace OblaLio.Api.V261.Modeler
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using OblaLio.Api.V4.Modeler;
    using Geometry = OblaLio.Api.V4.Geometry;

    /// <summary>
    /// Thrown when a boolean operation fails.
    /// </summary>
    [Serializable]
    public class BooleanException : Exception
    {
        //
        // The string coming back from the engine is not so useful as it was not
        // really intended to be user-facing. We'll use our own messages that
        // give less implementation detail.
        //
        private const string defaultMessage = "Boolean Operation Failed.";

        #region constructors
        /// <summary>
        /// Private, so instances come only from Throw and deserialization; the lists start empty
        /// and Throw fills them after construction through the ICollection getters, which expose
        /// these List instances.
        /// </summary>
        private BooleanException(BooleanFailureType failType, string errorMsg)
            : base(errorMsg)
        {
            // FaultType has no setter, so only this constructor and the serialization constructor
            // can set it.
            this.FaultType = failType;
            this.ProblemEntitiesInTarget = new List<Topology>();
            this.ProblemEntitiesInTool = new List<Topology>();
            this.ProblemPoints = new List<Geometry.Point>();
        }

        /// <summary>
        /// A constructor used for serialization. Do not use.  
        /// </summary>
        /// <param name="info">For serialization.</param>
        /// <param name="context">For serialization.</param>
        protected BooleanException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // If the stored value cannot be parsed back to a name of the enum, FaultType keeps its
            // default, NoFailure.
            BooleanFailureType failureType;
            if (Enum.TryParse(info.GetString("FaultType"), out failureType))
                this.FaultType = failureType;
            // The casts expect the List types GetObjectData wrote; the properties are typed as
            // ICollection but hold Lists whenever this class built them.
            this.ProblemEntitiesInTarget = (List<Topology>)info.GetValue("ProblemEntitiesInTarget", typeof(List<Topology>));
            this.ProblemEntitiesInTool = (List<Topology>)info.GetValue("ProblemEntitiesInTool", typeof(List<Topology>));
            this.ProblemPoints = (List<Geometry.Point>)info.GetValue("ProblemPoints", typeof(List<Geometry.Point>));
        }

        /// <summary>
        /// The base call comes first so the message and stack data are kept; the four key names
        /// must match those the serialization constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FaultType", this.FaultType);
            info.AddValue("ProblemEntitiesInTarget", this.ProblemEntitiesInTarget);
            info.AddValue("ProblemEntitiesInTool", this.ProblemEntitiesInTool);
            info.AddValue("ProblemPoints", this.ProblemPoints);
        }
        #endregion

        /// <summary>
        /// Represents the type of failure, if any.  
        /// </summary>
        public enum BooleanFailureType
        {
            /// <summary>NoFailure</summary>
            NoFailure,
            /// <summary>Failure</summary>
            Failure,
            /// <summary>OpposedSheets</summary>
            OpposedSheets,
            /// <summary>SolidHasVoid</summary>
            SolidHasVoid,
            /// <summary>PartialCoincidence</summary>
            PartialCoincidence,
            /// <summary>TSheet</summary>
            TSheet,
            /// <summary>NonManifold</summary>
            NonManifold,
            /// <summary>NonManifoldTarget</summary>
            NonManifoldTarget,
            /// <summary>NonManifoldTool</summary>
            NonManifoldTool,
            /// <summary>ImprintingFailed</summary>
            ImprintingFailed,
            /// <summary>IntersectFailed</summary>
            IntersectFailed,
            /// <summary>InvalidFace</summary>
            InvalidFace,
            /// <summary>InsideOut</summary>
            InsideOut,
            /// <summary>SameToolAndTarget</summary>
            SameToolAndTarget,
            /// <summary>MissingGeom</summary>
            MissingGeom,
            /// <summary>DuplicateTools</summary>
            DuplicateTools,
            /// <summary>InvalidTarget</summary>
            InvalidTarget,
            /// <summary>InvalidTool</summary>
            InvalidTool,
            /// <summary>ResultNotSolid</summary>
            ResultNotSolid,
            /// <summary>TargetConsumed</summary>
            TargetConsumed,
            /// <summary>
            ///   The solids or sheets do not have any intersections. The 
            ///   operation cannot be completed.
            ///   This may be caused by small errors in the geometry 
            ///   accumulating when moving it far from the origin.
            /// </summary>
            NoInteraction
        }

        /// <summary>
        /// Returns normally for NoFailure, so callers can pass every result through it; for any
        /// other code it ends by throwing.
        /// </summary>
        internal static void Throw(OblaLio.Modeler.BooleanFailureInfo info)
        {
            // skip the no failure option
            if (info.ErrorType == OblaLio.Modeler.BooleanFailure.NoFailure)
                return;
            // failureType is assigned on every branch, including default, so it is set before use
            // below.
            BooleanFailureType failureType;
            // msg stays empty only for NoFailure, which the early return already excludes.
            string msg = string.Empty;

            // For example, the modeler's InvalidTool maps to BooleanFailureType.InvalidTool with
            // the message "Tool body is invalid."
            switch (info.ErrorType)
            {
                case OblaLio.Modeler.BooleanFailure.NoFailure:
                    failureType = BooleanFailureType.NoFailure;
                    break;
                case OblaLio.Modeler.BooleanFailure.Failure:
                    failureType = BooleanFailureType.Failure;
                    msg = "General Failure.";
                    break;
                case OblaLio.Modeler.BooleanFailure.OpposedSheets:
                    failureType = BooleanFailureType.OpposedSheets;
                    msg = "Trying to unite opposite sheets.";
                    break;
                case OblaLio.Modeler.BooleanFailure.SolidHasVoid:
                    failureType = BooleanFailureType.SolidHasVoid;
                    msg = "Solid has illegal void.";
                    break;
                case OblaLio.Modeler.BooleanFailure.PartialCoincidence:
                    failureType = BooleanFailureType.PartialCoincidence;
                    msg = "Partial Coincidence.";
                    break;
                // TSheet and NonManifold give the same message; only FaultType tells them apart.
                case OblaLio.Modeler.BooleanFailure.TSheet:
                    failureType = BooleanFailureType.TSheet;
                    msg = "Result may become non-manifold.";
                    break;
                case OblaLio.Modeler.BooleanFailure.NonManifold:
                    failureType = BooleanFailureType.NonManifold;
                    msg = "Result may become non-manifold.";
                    break;
                case OblaLio.Modeler.BooleanFailure.NonManifoldTarget:
                    failureType = BooleanFailureType.NonManifoldTarget;
                    msg = "Input target is non-manifold.";
                    break;
                case OblaLio.Modeler.BooleanFailure.NonManifoldTool:
                    failureType = BooleanFailureType.NonManifoldTool;
                    msg = "Input tool is non-manifold.";
                    break;
                case OblaLio.Modeler.BooleanFailure.ImprintingFailed:
                    failureType = BooleanFailureType.ImprintingFailed;
                    msg = "Imprinting failed.";
                    break;
                case OblaLio.Modeler.BooleanFailure.IntersectFailed:
                    failureType = BooleanFailureType.IntersectFailed;
                    msg = "Intersections failed.";
                    break;
                case OblaLio.Modeler.BooleanFailure.InvalidFace:
                    failureType = BooleanFailureType.InvalidFace;
                    msg = "Invalid faces detected.";
                    break;
                case OblaLio.Modeler.BooleanFailure.InsideOut:
                    failureType = BooleanFailureType.InsideOut;
                    msg = "Result will become inside out.";
                    break;
                case OblaLio.Modeler.BooleanFailure.SameToolAndTarget:
                    failureType = BooleanFailureType.SameToolAndTarget;
                    msg = "Input target and tool are the same.";
                    break;
                case OblaLio.Modeler.BooleanFailure.MissingGeom:
                    failureType = BooleanFailureType.MissingGeom;
                    msg = "Input is missing geometry.";
                    break;
                case OblaLio.Modeler.BooleanFailure.DuplicateTools:
                    failureType = BooleanFailureType.DuplicateTools;
                    msg = "Input tools contain duplicate bodies.";
                    break;
                case OblaLio.Modeler.BooleanFailure.InvalidTarget:
                    failureType = BooleanFailureType.InvalidTarget;
                    msg = "Target body is invalid.";
                    break;
                case OblaLio.Modeler.BooleanFailure.InvalidTool:
                    failureType = BooleanFailureType.InvalidTool;
                    msg = "Tool body is invalid.";
                    break;
                case OblaLio.Modeler.BooleanFailure.ResultNotSolid:
                    failureType = BooleanFailureType.ResultNotSolid;
                    msg = "Result could become not solid.";
                    break;
                case OblaLio.Modeler.BooleanFailure.TargetConsumed:
                    failureType = BooleanFailureType.TargetConsumed;
                    msg = "Target body has been consumed and now is deleted.";
                    break;
                case OblaLio.Modeler.BooleanFailure.NoInteraction:
                    failureType = BooleanFailureType.NoInteraction;
                    msg = "Inputs do not intersect.";
                    break;
                // Any modeler code not listed above becomes a general Failure with the general
                // message, so Throw still throws a BooleanException.
                default:
                    failureType = BooleanFailureType.Failure;
                    msg = "General Failure.";
                    break;

            }
            // Built with the mapped message, not the modeler's text, so Message is always one of
            // the fixed texts above.
            BooleanException ex = new BooleanException(failureType, msg);
            foreach (OblaLio.Modeler.ITopology topology in info.TargetEntities)
            {
                // Topologies already deleted are skipped, so only entities that still exist get
                // wrapped; the tool loop below does the same.
                if (topology.IsDeleted)
                    continue;
                ex.ProblemEntitiesInTarget.Add(Topology.Wrap(topology));
            }
            foreach (OblaLio.Modeler.ITopology topology in info.ToolEntities)
            {
                if (topology.IsDeleted)
                    continue;
                ex.ProblemEntitiesInTool.Add(Topology.Wrap(topology));
            }
            // Every reported point is copied by its coordinates into a new API point, with no
            // filtering.
            foreach (OblaLio.Geometry.Point3D point in info.ProblemPoints)
            {
                ex.ProblemPoints.Add(Geometry.Point.Create(point.X, point.Y, point.Z));
            }
            // Thrown from inside Throw, so the stack trace starts here rather than at the caller.
            throw ex;
        }


        /// <summary>
        /// Throw never produces NoFailure because it returns first; the value shows up only when
        /// deserialization could not read the stored type.
        /// </summary>
        public BooleanFailureType FaultType { get; }

        /// <summary>
        /// Target-side topologies named in the failure, without deleted ones; may be empty.
        /// </summary>
        public ICollection<Topology> ProblemEntitiesInTarget { get; }

        /// <summary>
        /// Tool-side topologies named in the failure, without deleted ones; may be empty.
        /// </summary>
        public ICollection<Topology> ProblemEntitiesInTool { get; }

        /// <summary>
        /// Locations the modeler flagged, as new API points; may be empty.
        /// </summary>
        public ICollection<Geometry.Point> ProblemPoints { get; }

        /// <summary>
        /// Lists tool entities before target entities; each collection is inserted through its own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format("BooleanException: Message = {0}, FaultType = {1}, ProblemEntitiesInTool = {2}, ProblemEntitiesInTarget = {3}, ProblemPoints = {4}",
                                 this.Message,
                                 this.FaultType,
                                 this.ProblemEntitiesInTool,
                                 this.ProblemEntitiesInTarget,
                                 this.ProblemPoints);
        }
    }
}
