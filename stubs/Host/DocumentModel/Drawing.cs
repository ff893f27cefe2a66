// Stand-in for the CAD application (host): drawings of a design, their sheets (paper of a size, with units of their own when they override the document's) and the views placed on the sheets.
using System.Collections.Generic;
using OblaLio.Geometry;
using OblaLio.Sketch;

namespace OblaLio.Drawing
{
    public interface IDrawing : IEvaluation
    {
        ICollection<IDrawingSheet> Sheets { get; }
    }

    public interface IDrawingSheet : IEvaluation
    {
        double Width { get; }
        double Height { get; }
        void SetSize(double width, double height, bool scaleViews, bool scaleNotes);
    }

    public interface IDrawingView : IComponent
    {
    }

    public class Drawing : Evaluation, IDrawing
    {
        Drawing(IDesign design)
            : base(design)
        {
        }

        public static IDrawing Create(IDesign design)
        {
            return new Drawing(design);
        }

        // The design's first drawing, made when it has none.
        public static IDrawing DemandDrawing(IDesign design)
        {
            foreach (IDrawing drawing in ((IEvaluation)design).GetChildren<IDrawing>())
                return drawing;
            return Create(design);
        }

        public ICollection<IDrawingSheet> Sheets
        {
            get { return GetChildren<IDrawingSheet>(); }
        }
    }

    // A sheet of paper; its views, notes and curves are its children.
    public class DrawingSheet : Evaluation, IDrawingSheet, ISketchCurveContainer
    {
        readonly DocumentUnits units = new DocumentUnits();
        double width;
        double height;

        DrawingSheet(IDrawing drawing, double width, double height)
            : base(drawing)
        {
            this.width = width;
            this.height = height;
            IDocumentUnits documentUnits = DocumentUnitHelper.GetDocumentUnits(Context);
            units.Units = documentUnits.Units.CreateLocalCopy();
            units.AlternateUnits = documentUnits.AlternateUnits.CreateLocalCopy();
        }

        public static IDrawingSheet Create(IDrawing drawing, double width, double height)
        {
            return new DrawingSheet(drawing, width, height);
        }

        public double Width
        {
            get { return width; }
        }

        public double Height
        {
            get { return height; }
        }

        public ICollection<ISketchCurve> SketchCurves
        {
            get { return GetChildren<ISketchCurve>(); }
        }

        // The units of the sheet, used instead of the document's while it overrides them.
        public IDocumentUnits Units
        {
            get { return units; }
        }

        public bool OverridesDocumentUnits { get; set; }

        // New paper size; views and notes may keep their place relative to the paper.
        public void SetSize(double width, double height, bool scaleViews, bool scaleNotes)
        {
            double scaleX = width / this.width;
            double scaleY = height / this.height;
            if (scaleViews)
            {
                foreach (IDrawingView view in GetChildren<IDrawingView>())
                {
                    var placement = (ITransformInstance)view;
                    Vector shift = placement.Transform.Translation;
                    var moved = new Vector(shift.X * scaleX, shift.Y * scaleY, shift.Z);
                    placement.Transform = Matrix.CreateTranslation(moved - shift) * placement.Transform;
                }
            }
            if (scaleNotes)
            {
                foreach (Annotations.INote note in GetChildren<Annotations.INote>())
                    note.PlaneLocation = new ParamUV(note.PlaneLocation.U * scaleX, note.PlaneLocation.V * scaleY);
            }
            this.width = width;
            this.height = height;
            Changed();
        }
    }

    public static class DrawingSheetFactory
    {
        // A blank sheet of the given paper size.
        public static IDrawingSheet CreateSimpleDrawingSheet(IDrawing drawing, double width, double height)
        {
            return DrawingSheet.Create(drawing, width, height);
        }
    }

    // A view of a part placed on a sheet.
    public class DrawingView : Component, IDrawingView
    {
        DrawingView(IDrawingSheet sheet, IPart template, Matrix placement)
            : base(sheet, template, placement)
        {
        }

        public static IDrawingView Create(IDrawingSheet sheet, IPart template, Matrix placement)
        {
            return new DrawingView(sheet, Occurrence.GetMaster(template), placement);
        }
    }
}
