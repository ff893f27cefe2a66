namespace OblaLio.Api.V261.Unsupported
{
    using System.Collections.Generic;
    using OblaLio.Api.V4.Modeler;
    using Point = OblaLio.Api.V4.Geometry.Point;

    /// <summary>
    /// Additional information about a failed thickening operation.
    /// </summary>
    [System.Serializable]
    public class ThickenErrorInfo
    {
        private readonly ICollection<Topology> _entities;

        /// <summary>
        /// A collection of problem entities.
        /// </summary>
        public ICollection<Topology> ProblemEntities
        {
            get { return _entities; }
        }

        /// <summary>
        /// Gets the type of failure that occurred during the thickening operation.
        /// </summary>
        public ErrorType Error { get; internal set; }

        /// <summary>
        /// A human readable message describing the failure.
        /// </summary>
        /// <remarks>This message is primarily for debugging purposes and is useful in generating bug reports.</remarks>
        public string Message { get; internal set; }

        /// <summary>
        /// Points indicating where the issue exists.
        /// </summary>
        public ICollection<Point> HintPoints { get; internal set; }

        internal ThickenErrorInfo()
        {
            _entities = new List<Topology>();
            HintPoints = new List<Point>();
            Error = ErrorType.NoError;
        }

        internal static ThickenErrorInfo Wrap(OblaLio.Modeler.ThickenErrorInfo scresult)
        {
            var ret = new ThickenErrorInfo();
            switch (scresult.Error)
            {
                case OblaLio.Modeler.ThickenErrorInfo.ErrorType.NoError:
                    ret.Error = ThickenErrorInfo.ErrorType.NoError;
                    break;
                case OblaLio.Modeler.ThickenErrorInfo.ErrorType.ThickenFailed:
                    ret.Error = ThickenErrorInfo.ErrorType.ThickenFailed;
                    break;
                case OblaLio.Modeler.ThickenErrorInfo.ErrorType.BadThickness:
                    ret.Error = ThickenErrorInfo.ErrorType.BadThickness;
                    break;
                case OblaLio.Modeler.ThickenErrorInfo.ErrorType.NoSheet:
                    ret.Error = ThickenErrorInfo.ErrorType.NoSheet;
                    break;
                case OblaLio.Modeler.ThickenErrorInfo.ErrorType.SmallTolerance:
                    ret.Error = ThickenErrorInfo.ErrorType.SmallTolerance;
                    break;
                case OblaLio.Modeler.ThickenErrorInfo.ErrorType.NoThickness:
                    ret.Error = ThickenErrorInfo.ErrorType.NoThickness;
                    break;
                case OblaLio.Modeler.ThickenErrorInfo.ErrorType.BadSense:
                    ret.Error = ThickenErrorInfo.ErrorType.BadSense;
                    break;
                case OblaLio.Modeler.ThickenErrorInfo.ErrorType.CannotOffset:
                    ret.Error = ThickenErrorInfo.ErrorType.CannotOffset;
                    break;
            }
            ret.Message = scresult.Message;
            foreach (OblaLio.Geometry.Point3D p in scresult.HintPoints)
                ret.HintPoints.Add(Point.Create(p.X, p.Y, p.Z));
            foreach (OblaLio.Modeler.ITopology topologyP in scresult.ProblemEntities)
                ret._entities.Add(Topology.Wrap(topologyP));
            return ret;
        }



        /// <summary>
        /// Creates a string representation of the current object state.
        /// </summary>
        public override string ToString()
        {
            return $"ThickenErrorInfo : Error {Error}, Entities {ProblemEntities.Count}";
        }

        /// <summary>
        /// Specifies the type of failure that occurred during the thickening operation.
        /// </summary>
        public enum ErrorType
        {
            /// <summary>
            /// No error occurred.
            /// </summary>
            NoError,
            /// <summary>
            /// Thickening failed.
            /// </summary>
            ThickenFailed,
            /// <summary>
            /// Bad thickness value specfied.
            /// </summary>
            BadThickness,
            /// <summary>
            /// No sheet bodies specified.
            /// </summary>
            NoSheet,
            /// <summary>
            /// The offset value is too tiny.
            /// </summary>
            SmallTolerance,
            /// <summary>
            /// No thickening value is specified.
            /// </summary>
            NoThickness,
            /// <summary>
            /// The sense provided is not supported.
            /// </summary>
            BadSense,
            /// <summary>
            /// Entities cannot be offset.
            /// </summary>
            CannotOffset,
        }
    }
}
