namespace OblaLio.Api.V261.Unsupported
{
    using System.Collections.Generic;
    using OblaLio.Api.V4.Modeler;
    using Point = OblaLio.Api.V4.Geometry.Point;

    /// <summary>
    /// Additional information about a failed face offset.
    /// </summary>
    [System.Serializable]
    public class OffsetErrorInfo
    {
        private readonly ICollection<Topology> _entities;

        /// <summary>
        /// Gets a collection of problem entities.
        /// </summary>
        public ICollection<Topology> ProblemEntities
        {
            get { return _entities; }
        }

        /// <summary>
        /// Gets the type of failure that occurred during a face offset operation on a body.
        /// </summary>
        public ErrorType Error { get; internal set; }

        /// <summary>
        /// Gets a human readable message describing the failure.
        /// </summary>
        /// <remarks>This message is primarily for debugging purposes and is useful in generating bug reports.</remarks>
        public string Message { get; internal set; }

        /// <summary>
        /// Gets a collection of points representing an approximate location of the problem.
        /// </summary>
        public ICollection<Point> HintPoints { get; internal set; }

        internal OffsetErrorInfo()
        {
            _entities = new List<Topology>();
            HintPoints = new List<Point>();
            Error = ErrorType.NoError;
        }

        internal static OffsetErrorInfo Wrap(OblaLio.Modeler.OffsetErrorInfo scresult)
        {
            var ret = new OffsetErrorInfo();
            switch (scresult.Error)
            {
                case OblaLio.Modeler.OffsetErrorInfo.ErrorType.NoError:
                    ret.Error = OffsetErrorInfo.ErrorType.NoError;
                    break;
                case OblaLio.Modeler.OffsetErrorInfo.ErrorType.CannotOffset:
                    ret.Error = OffsetErrorInfo.ErrorType.CannotOffset;
                    break;
                case OblaLio.Modeler.OffsetErrorInfo.ErrorType.GeneralError:
                    ret.Error = OffsetErrorInfo.ErrorType.GeneralError;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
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
            return $"OffsetErrorInfo : Error {Error}, Entities {ProblemEntities.Count}";
        }

        /// <summary>
        /// Specifies the type of failure that occurred when a face of a body was offset.
        /// </summary>
        public enum ErrorType
        {
            /// <summary>
            /// No error occurred during offset.
            /// </summary>
            NoError,
            /// <summary>
            /// Entities cannot be offset.
            /// </summary>
            CannotOffset,
            /// <summary>
            /// Generic fail during the offset operation.
            /// </summary>
            GeneralError
        }
    }
}
