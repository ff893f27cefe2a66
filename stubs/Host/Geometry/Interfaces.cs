// Stand-in for the CAD application (host): the geometry interfaces that the API calls and that host curves, surfaces, faces and edges implement.
namespace OblaLio.Geometry
{
    public interface ISpatial
    {
        Point3D ProjectPoint(Point3D point);
        bool ContainsPoint(Point3D point);
    }

    public interface IBounded
    {
        Box GetBoundingBox(Matrix trans);
    }

    public interface ITransformable
    {
        void Transform(Matrix trans);
    }

    public interface IScalable
    {
        void Scale(NonUniformScale scale);
    }

    public interface IHasFrame
    {
        IFrame Frame { get; }
    }

    public interface IHasAxis
    {
        ILine Axis { get; }
    }

    public interface IHasDirection
    {
        Direction Direction { get; }
    }

    public interface IGeometry : ISpatial
    {
        IGeometry CreateTransformedCopy(Matrix trans);
    }

    public enum ParameterizationType
    {
        Bounded,
        Periodic,
        Unruled
    }

    public interface IParameterization
    {
        bool IsPeriodic { get; }
        ParameterizationType ParameterizationType { get; }
        Interval Range { get; }

        // The period of a periodic parameterization: the span of its range.
        double Period { get; }
    }

    public interface ICurveEvaluation
    {
        double Param { get; }
        Point3D Point { get; }
        Direction Tangent { get; }
    }

    public interface ISurfaceEvaluation
    {
        ParamUV Param { get; }
        Point3D Point { get; }
        Direction Normal { get; }
    }

    public interface ICurve : IGeometry
    {
        ICurveEvaluation Evaluate(double param);
        new ICurveEvaluation ProjectPoint(Point3D point);
        new ICurve CreateTransformedCopy(Matrix trans);
        double GetLength(Interval interval);
        IParameterization Parameterization { get; }
    }

    public interface ILine : ICurve, IHasDirection
    {
        Point3D Origin { get; }
        new ILine CreateTransformedCopy(Matrix trans);
    }

    public interface ICircle : ICurve, IHasFrame, IHasAxis
    {
        Point3D Origin { get; }
        Direction DirX { get; }
        Direction DirY { get; }
        double Radius { get; }
        IPlane Plane { get; }
        new ICircle CreateTransformedCopy(Matrix trans);
    }

    public interface IEllipse : ICurve, IHasFrame, IHasAxis
    {
        double MajorRadius { get; }
        double MinorRadius { get; }
        IPlane Plane { get; }
        new IEllipse CreateTransformedCopy(Matrix trans);
    }

    public interface ISpline : ICurve
    {
        BSplineData GetBSplineData();
        ICurve GetModelerCurve();
    }

    public interface INurbsCurve : ICurve
    {
    }

    public interface IProceduralCurve : ICurve
    {
    }

    public interface ISurface : IGeometry
    {
        ISurfaceEvaluation Evaluate(ParamUV param);
        new ISurfaceEvaluation ProjectPoint(Point3D point);
        new ISurface CreateTransformedCopy(Matrix trans);
        IParameterization ParameterizationU { get; }
        IParameterization ParameterizationV { get; }
    }

    public interface IPlane : ISurface, IHasFrame, IFrame
    {
        new IPlane CreateTransformedCopy(Matrix trans);
        bool ContainsCurve(ITrimmedCurve curve);
    }

    public interface ICylinder : ISurface, IHasFrame, IHasAxis
    {
        double Radius { get; }
        new ICylinder CreateTransformedCopy(Matrix trans);
    }

    public interface ICone : ISurface, IHasFrame, IHasAxis
    {
        double Radius { get; }
        double HalfAngle { get; }
        Point3D Apex { get; }
        new ICone CreateTransformedCopy(Matrix trans);
    }

    public interface ISphere : ISurface, IHasFrame
    {
        double Radius { get; }
        new ISphere CreateTransformedCopy(Matrix trans);
    }

    public interface ITorus : ISurface, IHasFrame, IHasAxis
    {
        double MajorRadius { get; }
        double MinorRadius { get; }
        ICircle Circle { get; }
        IPlane Plane { get; }
        new ITorus CreateTransformedCopy(Matrix trans);
    }

    public interface INurbsSurface : ISurface
    {
    }

    public interface IProceduralSurface : ISurface
    {
    }

    public interface IModelerSurface
    {
        NurbsSurfaceData GetNurbsData(bool approximate);
    }

    public interface IHasCurve
    {
        ICurve Curve { get; }
        ICurveEvaluation ProjectPoint(Point3D point);
    }

    public interface IHasSurface
    {
        ISurface Surface { get; }
        ISurfaceEvaluation ProjectPoint(Point3D point);
    }

    public interface ITrimmedCurve : IHasCurve, IBounded, ISpatial
    {
        new ICurveEvaluation ProjectPoint(Point3D point);
        Interval Interval { get; }
        double Length { get; }
        Point3D StartPoint { get; }
        Point3D EndPoint { get; }
        TCurve GetCurve<TCurve>() where TCurve : class, ICurve;
        ICurve Geometry { get; }
    }

    public interface ITrimmedSurface : IHasSurface, IBounded, ISpatial
    {
        new ISurfaceEvaluation ProjectPoint(Point3D point);
        BoxUV BoxUV { get; }
        double Area { get; }
        bool ContainsParam(ParamUV param);
        TSurface GetSurface<TSurface>() where TSurface : class, ISurface;
    }
}
