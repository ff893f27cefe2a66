// Stand-in for the CAD application (host): sheet-metal forms - a form keeps its kind, shape, frame, parameters and the faces it was made of - and the helpers that make and read them.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;
using OblaLio.Modeler;

namespace OblaLio.SheetMetal
{
    public enum SheetMetalFormType
    {
        CutoutForm,
        CountersinkForm,
        KnockoutForm,
        ExtrusionForm,
        CupForm,
        RaisedCountersinkForm,
        ThreadPunchForm,
        BridgeForm,
        CardGuideForm,
        LouverForm,
        BossForm,
        CustomForm
    }

    // Circular and rectangular forms are drawn from their parameters; the others from an outline.
    public enum SheetMetalFormShape
    {
        Circular,
        Rectangle,
        NonCircularCutoutSolid
    }

    public enum SheetMetalFormParameterType
    {
        Height,
        InnerDiameter,
        OuterDiameter,
        Length,
        Width,
        Spacing,
        TopRadius,
        BottomRadius,
        Depth,
        TaperAngle
    }

    public interface ISheetMetalObjectParameterValue
    {
    }

    public class SheetMetalObjectLengthParameterValue : ISheetMetalObjectParameterValue
    {
        readonly double value;

        public SheetMetalObjectLengthParameterValue(double value)
        {
            this.value = value;
        }

        public double Value
        {
            get { return value; }
        }
    }

    public class SheetMetalObjectAngleParameterValue : ISheetMetalObjectParameterValue
    {
        readonly double value;

        public SheetMetalObjectAngleParameterValue(double value)
        {
            this.value = value;
        }

        public double Value
        {
            get { return value; }
        }
    }

    public class SheetMetalObjectStringParameterValue : ISheetMetalObjectParameterValue
    {
        readonly string value;

        public SheetMetalObjectStringParameterValue(string value)
        {
            this.value = value;
        }

        public string Value
        {
            get { return value; }
        }
    }

    public interface ISheetMetalForm : IEvaluation
    {
        SheetMetalFormType Type { get; }
        SheetMetalFormShape Shape { get; }
        IFrame Frame { get; set; }
        IDictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> Parameters { get; }
        // The faces of the part that the form was made of, the substrate face among them.
        ICollection<INominalFace> Faces { get; }
        bool TryGetParameter(SheetMetalFormParameterType type, out ISheetMetalObjectParameterValue value);
    }

    // A form as seen through a component.
    public interface ISheetMetalFormOcc : ISheetMetalForm, IOccurrence
    {
    }

    // A form of a part; its parent is the part of its faces.
    class SheetMetalFormObject : Evaluation, ISheetMetalForm
    {
        readonly SheetMetalFormType type;
        readonly SheetMetalFormShape shape;
        readonly Dictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> parameters;
        readonly List<INominalFace> faces;
        IFrame frame;

        internal SheetMetalFormObject(IPart part, SheetMetalFormType type, SheetMetalFormShape shape,
            IDictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> parameters, IFrame frame, ICollection<INominalFace> faces)
            : base(part)
        {
            this.type = type;
            this.shape = shape;
            this.parameters = new Dictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue>(parameters);
            this.frame = frame;
            this.faces = new List<INominalFace>(faces);
        }

        public SheetMetalFormType Type
        {
            get { return type; }
        }

        public SheetMetalFormShape Shape
        {
            get { return shape; }
        }

        public IFrame Frame
        {
            get { return frame; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                frame = value;
                Changed();
            }
        }

        public IDictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> Parameters
        {
            get { return new Dictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue>(parameters); }
        }

        public ICollection<INominalFace> Faces
        {
            get { return faces.ToArray(); }
        }

        public bool TryGetParameter(SheetMetalFormParameterType parameterType, out ISheetMetalObjectParameterValue value)
        {
            return parameters.TryGetValue(parameterType, out value);
        }
    }

    public static class SheetMetalFormHelper
    {
        // A form of a kind drawn from its parameters, made of the given faces.
        public static ISheetMetalForm CreateTypedFormObject(SheetMetalFormType type, SheetMetalFormShape shape,
            IDictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> parameters, IFrame frame, ICollection<INominalFace> faces)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");
            if (frame == null)
                throw new ArgumentNullException("frame");
            return new SheetMetalFormObject(PartOf(faces), type, shape, parameters, frame, faces);
        }

        // A form of a kind drawn from an outline: it has no parametric shape.
        public static ISheetMetalForm CreateTypedFormObject(SheetMetalFormType type,
            IDictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> parameters, IFrame frame, ICollection<INominalFace> faces)
        {
            return CreateTypedFormObject(type, SheetMetalFormShape.NonCircularCutoutSolid, parameters, frame, faces);
        }

        // A form the user drew: no parameters.
        public static ISheetMetalForm CreateUserDefinedFormObject(IFrame frame, ICollection<INominalFace> faces)
        {
            return CreateTypedFormObject(SheetMetalFormType.CustomForm, SheetMetalFormShape.NonCircularCutoutSolid,
                new Dictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue>(), frame, faces);
        }

        static IPart PartOf(ICollection<INominalFace> faces)
        {
            if (faces == null)
                throw new ArgumentNullException("faces");
            foreach (INominalFace face in faces)
            {
                for (IEvaluation item = face; item != null; item = item.Parent)
                {
                    var part = item as IPart;
                    if (part != null)
                        return part;
                }
            }
            throw new ArgumentException("A form needs a face of a part.", "faces");
        }

        // The face of the form whose plane holds the form's frame, or null.
        public static INominalFace GetSubstrateFace(ISheetMetalForm form)
        {
            if (form == null)
                throw new ArgumentNullException("form");
            IFrame frame = form.Frame;
            foreach (INominalFace face in form.Faces)
            {
                IPlane plane = face.ModelerFace.GetSurface<IPlane>();
                if (plane != null && GeometryComparisonHelper.CoincidentForms(plane, frame))
                    return face;
            }
            return null;
        }

        public static bool IsCutout(ISheetMetalForm form)
        {
            if (form == null)
                throw new ArgumentNullException("form");
            return form.Type == SheetMetalFormType.CutoutForm;
        }

        // Where the form meets its substrate: the edges the substrate face shares with the form's
        // other faces, moved by trans when one is given; null without a substrate.
        public static ICollection<ITrimmedCurve> GetOutline(ISheetMetalForm form, Matrix trans)
        {
            INominalFace substrate = GetSubstrateFace(form);
            if (substrate == null)
                return null;
            var others = new HashSet<IEdge>();
            foreach (INominalFace face in form.Faces)
            {
                if (face != substrate)
                    others.UnionWith(face.ModelerFace.Edges);
            }
            var outline = new List<ITrimmedCurve>();
            foreach (IEdge edge in substrate.ModelerFace.Edges)
            {
                if (others.Contains(edge))
                    outline.Add(trans == null ? (ITrimmedCurve)edge : TrimmedCurve.Create(edge, trans));
            }
            return outline;
        }

        // A frame on the planar face at the centre of the curve when it is a circle, else at its
        // start; its Z axis is the face's normal.
        public static IFrame ComputeFrame(ITrimmedCurve curve, IFace face)
        {
            if (curve == null)
                throw new ArgumentNullException("curve");
            if (face == null)
                throw new ArgumentNullException("face");
            IPlane plane = face.GetSurface<IPlane>();
            if (plane == null)
                throw new ArgumentException("The face is not planar.", "face");
            var circle = curve.Curve as ICircle;
            Point3D point = circle != null ? circle.Origin : curve.Curve.Evaluate(curve.Interval.Start).Point;
            Point3D origin = plane.ProjectPoint(point).Point;
            if (face.IsReversed)
                return new Frame(origin, plane.DirY, plane.DirX);
            return new Frame(origin, plane.DirX, plane.DirY);
        }
    }

    public interface IFormLocation
    {
        INominalFace Face { get; }
        IFrame Frame { get; }
    }

    public static class FormHelper
    {
        public static double GetLengthParameter(SheetMetalFormParameterType type, ISheetMetalForm form)
        {
            if (form == null)
                throw new ArgumentNullException("form");
            ISheetMetalObjectParameterValue value;
            var length = form.TryGetParameter(type, out value) ? value as SheetMetalObjectLengthParameterValue : null;
            if (length == null)
                throw new ArgumentException(string.Format("The form has no length parameter {0}.", type), "type");
            return length.Value;
        }

        // Where a form goes: a frame lying on the planar substrate face.
        public static IFormLocation GetFormLocation(INominalFace face, IFrame frame)
        {
            if (face == null)
                throw new ArgumentNullException("face");
            if (frame == null)
                throw new ArgumentNullException("frame");
            IPlane plane = face.ModelerFace.GetSurface<IPlane>();
            if (plane == null)
                throw new ArgumentException("The face is not planar.", "face");
            if (!GeometryComparisonHelper.CoincidentForms(plane, frame))
                throw new ArgumentException("The frame does not lie on the face.", "frame");
            return new OblaLio.Commands.SheetMetal.CreateFormCommand.FormLocation { Face = face, Frame = frame };
        }
    }

    public interface ISheetMetalBehavior
    {
        double Thickness { get; }
    }

    // The sheet-metal data of the part that an object belongs to.
    public static class SheetMetalBehavior
    {
        public static ISheetMetalBehavior GetBehavior(IEvaluation subject)
        {
            for (IEvaluation item = subject; item != null; item = item.Parent)
            {
                var part = item as IPart;
                if (part != null)
                {
                    OblaLio.ISheetMetalBehavior behavior = OblaLio.SheetMetalBehavior.GetBehavior(part);
                    return behavior == null ? null : new PartBehavior(behavior);
                }
            }
            return null;
        }

        class PartBehavior : ISheetMetalBehavior
        {
            readonly OblaLio.ISheetMetalBehavior behavior;

            public PartBehavior(OblaLio.ISheetMetalBehavior behavior)
            {
                this.behavior = behavior;
            }

            public double Thickness
            {
                get { return behavior.Thickness; }
            }
        }
    }
}
