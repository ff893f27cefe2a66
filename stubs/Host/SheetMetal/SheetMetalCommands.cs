// Stand-in for the CAD application (host): the sheet-metal form commands. Shapes are drawn and placed with real math; no sheet-metal modeler is rebuilt, so embossing and punching leave the geometry unchanged and answer the substrate face as the face they made or changed.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;
using OblaLio.SheetMetal;
using OblaLio.UserInterface;

namespace OblaLio.Commands.SheetMetal
{
    public static class CreateFormCommand
    {
        public class FormLocation : IFormLocation
        {
            public INominalFace Face { get; set; }
            public IFrame Frame { get; set; }
        }

        // The shape, drawn about the world origin in the XY plane, placed on the location's frame.
        public static IList<ITrimmedCurve> CreateTransformedTrimmedCurves(IFormLocation location, Func<ICollection<ITrimmedCurve>> createShape)
        {
            if (location == null)
                throw new ArgumentNullException("location");
            if (createShape == null)
                throw new ArgumentNullException("createShape");
            Matrix trans = Matrix.CreateTransformToFrame(location.Frame);
            var result = new List<ITrimmedCurve>();
            foreach (ITrimmedCurve curve in createShape())
                result.Add(TrimmedCurve.Create(curve, trans));
            return result;
        }
    }

    // The options of the form commands, keeping the values they are made with.
    public static class CreateFormCommandBase
    {
        public static EmbossSheetMetalCommand.EmbossOptions CreateCenterBossOptions(double height)
        {
            return new EmbossSheetMetalCommand.EmbossOptions { Height = height };
        }

        public static EmbossSheetMetalCommand.EmbossOptions CreateCardGuideOptions(double height, double topRadius, double bottomRadius, double thickness)
        {
            return new EmbossSheetMetalCommand.EmbossOptions { Height = height, TopRadius = topRadius, BottomRadius = bottomRadius, Thickness = thickness };
        }

        public static EmbossSheetMetalCommand.EmbossOptions CreateFormCountersinkOptions(double height)
        {
            return new EmbossSheetMetalCommand.EmbossOptions { Height = height };
        }

        public static EmbossSheetMetalCommand.EmbossOptions CreateCupOptions(double depth, double taperAngle, double topRadius, double bottomRadius, double thickness)
        {
            return new EmbossSheetMetalCommand.EmbossOptions { Height = depth, TaperAngle = taperAngle, TopRadius = topRadius, BottomRadius = bottomRadius, Thickness = thickness };
        }

        public static EmbossSheetMetalCommand.EmbossOptions CreateKnockoutOptions(double thickness)
        {
            return new EmbossSheetMetalCommand.EmbossOptions { Thickness = thickness };
        }

        public static EmbossSheetMetalCommand.EmbossOptions CreateExtrusionOptions(double height, double thickness)
        {
            return new EmbossSheetMetalCommand.EmbossOptions { Height = height, Thickness = thickness };
        }
    }

    public static class EmbossSheetMetalCommand
    {
        public enum TrimmedCurveType
        {
            None,
            Border,
            CenterLine,
            Inner,
            Outline,
            Vent
        }

        public class EmbossOptions
        {
            public double Height { get; set; }
            public double TaperAngle { get; set; }
            public double TopRadius { get; set; }
            public double BottomRadius { get; set; }
            public double Thickness { get; set; }
        }

        // No sheet-metal modeler here: the geometry is unchanged and the substrate stands as the
        // embossed face, given a substrate and at least one curve.
        public static bool Emboss(IInteractionWindow window, IDesignContext context, INominalFace substrate,
            IDictionary<ITrimmedCurve, TrimmedCurveType> curves, EmbossOptions options, out ICollection<INominalFace> embossedFaces)
        {
            return SubstrateAsFace(substrate, curves == null ? 0 : curves.Count, out embossedFaces);
        }

        public static bool CreateSingleCardGuide(IDesignContext context, INominalFace substrate,
            IDictionary<ITrimmedCurve, TrimmedCurveType> curves, EmbossOptions options, out ICollection<INominalFace> embossedFaces)
        {
            return SubstrateAsFace(substrate, curves == null ? 0 : curves.Count, out embossedFaces);
        }

        internal static bool SubstrateAsFace(INominalFace substrate, int curveCount, out ICollection<INominalFace> faces)
        {
            faces = substrate != null && curveCount > 0 ? new[] { substrate } : new INominalFace[0];
            return faces.Count > 0;
        }
    }

    public static class PunchSheetMetalCommand
    {
        // No sheet-metal modeler here: the geometry is unchanged and the substrate stands as the
        // affected face, given a substrate and at least one curve.
        public static bool Punch(INominalFace substrate, IList<ITrimmedCurve> outline, bool countersink, double offset, double angle, double innerRadius, out ICollection<INominalFace> affectedFaces)
        {
            return EmbossSheetMetalCommand.SubstrateAsFace(substrate, outline == null ? 0 : outline.Count, out affectedFaces);
        }
    }

    // Outlines drawn about the world origin in the XY plane. The border multiplier widens the
    // border that a modeler embosses around an outline; the outlines themselves do not use it.
    public static class FormShapeFactory
    {
        public static IList<ITrimmedCurve> CreateCircle(double diameter)
        {
            return CreateCircle(diameter, 1);
        }

        public static IList<ITrimmedCurve> CreateCircle(double diameter, int borderThicknessMultiplier)
        {
            if (!Accuracy.LengthIsPositive(diameter))
                throw new ArgumentException("The diameter is not positive.", "diameter");
            return new[] { TrimmedCurve.Create(new Circle(Point3D.Origin, Direction.DirZ, diameter / 2)) };
        }

        // Two length by width rectangles side by side along Y, spacing apart.
        public static IEnumerable<ICollection<ITrimmedCurve>> CreateDoubleRectangle(double length, double width, double spacing, int borderThicknessMultiplier)
        {
            double offset = (spacing + width) / 2;
            return new[] { Rectangle(length, width, -offset), Rectangle(length, width, offset) };
        }

        public static ICollection<ITrimmedCurve> CreateShape(SheetMetalFormType type, SheetMetalFormShape shape,
            IDictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> parameters, int borderThicknessMultiplier)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");
            switch (shape)
            {
                case SheetMetalFormShape.Circular:
                    return CreateCircle(Length(parameters, SheetMetalFormParameterType.OuterDiameter), borderThicknessMultiplier);
                case SheetMetalFormShape.Rectangle:
                    return Rectangle(Length(parameters, SheetMetalFormParameterType.Length), Length(parameters, SheetMetalFormParameterType.Width), 0);
                default:
                    throw new ArgumentException(string.Format("A {0} shape is not drawn from parameters.", shape), "shape");
            }
        }

        static double Length(IDictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> parameters, SheetMetalFormParameterType type)
        {
            ISheetMetalObjectParameterValue value;
            var length = parameters.TryGetValue(type, out value) ? value as SheetMetalObjectLengthParameterValue : null;
            if (length == null)
                throw new ArgumentException(string.Format("The parameters hold no length {0}.", type), "parameters");
            return length.Value;
        }

        // A length (along X) by width (along Y) rectangle centred at (0, centreY).
        static ICollection<ITrimmedCurve> Rectangle(double length, double width, double centreY)
        {
            double x = length / 2, y0 = centreY - width / 2, y1 = centreY + width / 2;
            var c = new[] { new Point3D(-x, y0, 0), new Point3D(x, y0, 0), new Point3D(x, y1, 0), new Point3D(-x, y1, 0) };
            var result = new List<ITrimmedCurve>();
            for (int i = 0; i < 4; i++)
                result.Add(new LineSegment(c[i], c[(i + 1) % 4]));
            return result;
        }
    }
}
