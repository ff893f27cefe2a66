/*
 * Turns a modeler boolean failure record into a serializable API object that carries wrapped
 * target and tool entities, wrapped problem points, the notes text and a translated failure type.
 * Wrap(info) builds an empty instance and fills it through the ref overload, which does all the
 * conversion work. Create returns an instance with no lists assigned, so its collections stay null
 * until Wrap fills them. Entities and ToString read the target and tool lists together, so they
 * depend on Wrap having run first.
 */
namespace OblaLio.Api.V261.Unsupported
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using OblaLio.Api.V261.Modeler;
    using OblaLio.Api.V4.Modeler;
    using Point = OblaLio.Api.V4.Geometry.Point;

    /// <summary>
    /// Includes additional information with a BooleanException error.
    /// </summary>
    [System.Serializable]
    public class BooleanFailureInfo
    {
        /// <summary>
        /// With no access modifier this constructor is private, so callers outside the class get
        /// instances only through Create or Wrap.
        /// </summary>
        BooleanFailureInfo()
        {
        }

        /// <summary>
        /// Static method to initialize a BooleanFailureInfo from a modeler BooleanFailureInfo.
        /// </summary>
        /// <param name="info">Modeler failure information to read from.</param>
        /// <param name="retval">Instance to initialize.</param>
        public static void Wrap(OblaLio.Modeler.BooleanFailureInfo info, ref BooleanFailureInfo retval)
        {
            // Each list is assigned a new instance rather than appended to, so wrapping into the
            // same object twice replaces the earlier entities instead of accumulating them.
            retval.TargetEntities = new List<Topology>();
            foreach (var obj in info.TargetEntities)
            {
                // Each modeler entity is wrapped through Topology.Wrap one by one, so the API list
                // keeps the modeler's order and count, including any duplicates.
                retval.TargetEntities.Add(Topology.Wrap(obj));
            }

            retval.ToolEntities = new List<Topology>();
            foreach (var obj in info.ToolEntities)
            {
                retval.ToolEntities.Add(Topology.Wrap(obj));
            }
            
            // Problem points go through Point.Wrap in the same way, one API point for each modeler
            // point.
            retval.ProblemPoints = new List<Point>();
            foreach (var pt in info.ProblemPoints)
            {
                retval.ProblemPoints.Add(Point.Wrap(pt));
            }
            // Notes is taken as is, so a null or empty modeler note stays null or empty here.
            retval.Notes = info.Notes;
            // Maps each modeler failure value to its API counterpart. Several names differ between
            // the two enums, for example VoidInSolid becomes SolidHasVoid and
            // ToolIsNeverNearTarget becomes NoInteraction.
            switch (info.ErrorType)
            {
                case OblaLio.Modeler.BooleanFailure.NoFailure:
                    retval.ErrorType = BooleanException.BooleanFailureType.NoFailure;
                    break;
                // GeneralFailure shares the Failure value with the default branch, so callers
                // cannot tell an explicit general failure from an unmapped code.
                case OblaLio.Modeler.BooleanFailure.GeneralFailure:
                    retval.ErrorType = BooleanException.BooleanFailureType.Failure;
                    break;
                case OblaLio.Modeler.BooleanFailure.OpposedSheets:
                    retval.ErrorType = BooleanException.BooleanFailureType.OpposedSheets;
                    break;
                case OblaLio.Modeler.BooleanFailure.VoidInSolid:
                    retval.ErrorType = BooleanException.BooleanFailureType.SolidHasVoid;
                    break;
                case OblaLio.Modeler.BooleanFailure.PartialCoincidence:
                    retval.ErrorType = BooleanException.BooleanFailureType.PartialCoincidence;
                    break;
                case OblaLio.Modeler.BooleanFailure.TSheet:
                    retval.ErrorType = BooleanException.BooleanFailureType.TSheet;
                    break;
                case OblaLio.Modeler.BooleanFailure.NonManifold:
                    retval.ErrorType = BooleanException.BooleanFailureType.NonManifold;
                    break;
                case OblaLio.Modeler.BooleanFailure.NonManifoldTarget:
                    retval.ErrorType = BooleanException.BooleanFailureType.NonManifoldTarget;
                    break;
                case OblaLio.Modeler.BooleanFailure.NonManifoldTool:
                    retval.ErrorType = BooleanException.BooleanFailureType.NonManifoldTool;
                    break;
                // The two non-manifold sub-steps are reported under separate names: imprinting
                // maps to ImprintingFailed and intersection maps to IntersectFailed.
                case OblaLio.Modeler.BooleanFailure.NonManifoldImprinting:
                    retval.ErrorType = BooleanException.BooleanFailureType.ImprintingFailed;
                    break;
                case OblaLio.Modeler.BooleanFailure.NonManifoldIntersection:
                    retval.ErrorType = BooleanException.BooleanFailureType.IntersectFailed;
                    break;
                case OblaLio.Modeler.BooleanFailure.InconsistentFaces:
                    retval.ErrorType = BooleanException.BooleanFailureType.InvalidFace;
                    break;
                case OblaLio.Modeler.BooleanFailure.InsideOutResult:
                    retval.ErrorType = BooleanException.BooleanFailureType.InsideOut;
                    break;
                case OblaLio.Modeler.BooleanFailure.ToolIsTarget:
                    retval.ErrorType = BooleanException.BooleanFailureType.SameToolAndTarget;
                    break;
                case OblaLio.Modeler.BooleanFailure.MissingGeometry:
                    retval.ErrorType = BooleanException.BooleanFailureType.MissingGeom;
                    break;
                case OblaLio.Modeler.BooleanFailure.DuplicateTools:
                    retval.ErrorType = BooleanException.BooleanFailureType.DuplicateTools;
                    break;
                case OblaLio.Modeler.BooleanFailure.InvalidTargetFace:
                    retval.ErrorType = BooleanException.BooleanFailureType.InvalidTarget;
                    break;
                case OblaLio.Modeler.BooleanFailure.InvalidToolFace:
                    retval.ErrorType = BooleanException.BooleanFailureType.InvalidTool;
                    break;
                // A cut that would leave only sheet bodies is reported as ResultNotSolid.
                case OblaLio.Modeler.BooleanFailure.CuttingYieldsSheetBodies:
                    retval.ErrorType = BooleanException.BooleanFailureType.ResultNotSolid;
                    break;
                case OblaLio.Modeler.BooleanFailure.ToolCannotCutTarget:
                    retval.ErrorType = BooleanException.BooleanFailureType.TargetConsumed;
                    break;
                case OblaLio.Modeler.BooleanFailure.ToolIsNeverNearTarget:
                    retval.ErrorType = BooleanException.BooleanFailureType.NoInteraction;
                    break;
                // Any modeler value not listed above falls back to Failure, so an unlisted code
                // still yields a usable failure type instead of throwing.
                default:
                    retval.ErrorType = BooleanException.BooleanFailureType.Failure;
                    break;
            }
        }

        /// <summary>
        /// Creates an instance of BooleanFailureInfo.
        /// </summary>
        /// <returns>New instance of BooleanFailureInfo.</returns>
        public static BooleanFailureInfo Create()
        {
            // The returned instance has default field values: no entity or point lists, null notes
            // and the enum's default ErrorType.
            return new BooleanFailureInfo();
        }

        /// <summary>
        /// Creates a new BooleanFailureInfo and initializes its state based on another.
        /// </summary>
        /// <param name="info">Modeler failure information to read from.</param>
        /// <returns>New instance of BooleanFailureInfo.</returns>
        public static BooleanFailureInfo Wrap(OblaLio.Modeler.BooleanFailureInfo info)
        {
            // ret is passed by ref, but the overload only sets its properties, so the same object
            // that was created here is the one returned.
            var ret = new BooleanFailureInfo();
            BooleanFailureInfo.Wrap(info, ref ret);
            return ret;
        }

        /// <summary>
        /// Creates a string representation of the current BooleanFailureInfo.
        /// </summary>
        public override string ToString()
        {
            // The Entities count is the target count plus the tool count; for example, 2 target
            // faces and 1 tool edge print as Entities 3.
            return $"BooleanFailureInfo : Error {ErrorType}  \"{Notes}\", Entities {Entities.Count}, Points {ProblemPoints.Count}";
        }

        /// <summary>
        /// The type of failure.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Float", Justification = "Kept for VB compatibility. Effort required to fix breaking change not worth it.")]
        public BooleanException.BooleanFailureType ErrorType { get; internal set; }

        /// <summary>
        /// The entities involved in the failure from the target body.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Float", Justification = "Kept for VB compatibility. Effort required to fix breaking change not worth it.")]
        public ICollection<Topology> TargetEntities { get; internal set; }

        /// <summary>
        /// The entities involved in the failure from the tool body.
        /// </summary>
        public ICollection<Topology> ToolEntities { get; internal set; }
        

        /// <summary>
        /// All failing entities.
        /// </summary>
        public ICollection<Topology> Entities
        {
            // The getter builds its list on every read, so it costs one copy of both lists each
            // time it is called.
            get
            {
                // Because a fresh list is returned, adding to or removing from it leaves
                // TargetEntities and ToolEntities unchanged.
                var ret = new List<Topology>();
                // Target entities come first and tool entities follow, so an index below
                // TargetEntities.Count always refers to a target entity.
                ret.AddRange(TargetEntities);
                ret.AddRange(ToolEntities);
                return ret;
            }
        }

        /// <summary>
        /// The failure points.
        /// </summary>
        public ICollection<Point> ProblemPoints { get; internal set; }

        /// <summary>
        /// Additional notes describing the failure.
        /// </summary>
        public string Notes { get; internal set; }
    }
}
