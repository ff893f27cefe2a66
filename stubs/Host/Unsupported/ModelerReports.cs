// Stand-in for the CAD application: the modeler's offset and thicken failure reports, merge options and face evaluations.
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    public class OffsetErrorInfo
    {
        public enum ErrorType
        {
            NoError,
            CannotOffset,
            GeneralError
        }

        public OffsetErrorInfo(ErrorType error, string message, ICollection<Point3D> hintPoints, ICollection<ITopology> problemEntities)
        {
            Error = error;
            Message = message;
            HintPoints = hintPoints;
            ProblemEntities = problemEntities;
        }

        public ErrorType Error { get; private set; }
        public string Message { get; private set; }
        public ICollection<Point3D> HintPoints { get; private set; }
        public ICollection<ITopology> ProblemEntities { get; private set; }
    }

    public class ThickenErrorInfo
    {
        public enum ErrorType
        {
            NoError,
            ThickenFailed,
            BadThickness,
            NoSheet,
            SmallTolerance,
            NoThickness,
            BadSense,
            CannotOffset
        }

        public ThickenErrorInfo(ErrorType error, string message, ICollection<Point3D> hintPoints, ICollection<ITopology> problemEntities)
        {
            Error = error;
            Message = message;
            HintPoints = hintPoints;
            ProblemEntities = problemEntities;
        }

        public ErrorType Error { get; private set; }
        public string Message { get; private set; }
        public ICollection<Point3D> HintPoints { get; private set; }
        public ICollection<ITopology> ProblemEntities { get; private set; }
    }

    public class MergeBodiesOptions
    {
        public bool Merge { get; set; }
        public double Tolerance { get; set; }
    }

    public class FaceEvaluation
    {
        public FaceEvaluation(IFace face, ParamUV pointUV, Point3D? point, Direction normal, ITopology secondaryTopology)
        {
            Face = face;
            PointUV = pointUV;
            Point = point;
            Normal = normal;
            SecondaryTopology = secondaryTopology;
        }

        public IFace Face { get; private set; }
        public ParamUV PointUV { get; private set; }
        public Point3D? Point { get; private set; }
        public Direction Normal { get; private set; }
        public ITopology SecondaryTopology { get; private set; }
    }
}
