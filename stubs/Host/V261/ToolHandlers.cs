// Stand-in for the CAD application: the barcode and move tools, which ask an add-in's handler (through the API's forwarders) what barcode to place and how to move the objects.
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Annotations
{
    public enum BarcodeType
    {
        Code39,
        Code128,
        DataMatrix
    }

    // The barcode the barcode tool places.
    public class Barcode
    {
        public BarcodeType Type { get; internal set; }
        public string Data { get; internal set; }
        public double ModuleWidth { get; internal set; }
        public double? Width { get; internal set; }
        public double? Height { get; internal set; }
        public double? FontSize { get; internal set; }
    }

    public static class BarcodeTool
    {
        // Asks the handler for the kind, data and module width of the barcode, then for its
        // size; a size the handler does not give is left open, and a module width it gives for
        // the size replaces the first one.
        public static Barcode Create(ICustomBarcodeToolHandler handler)
        {
            var barcode = new Barcode { Type = handler.Type, Data = handler.Data, ModuleWidth = handler.ModuleWidth };
            double? moduleWidth, width, height, fontSize;
            if (handler.TryGetSize(barcode.Type, out moduleWidth, out width, out height, out fontSize))
            {
                if (moduleWidth.HasValue)
                    barcode.ModuleWidth = moduleWidth.Value;
                barcode.Width = width;
                barcode.Height = height;
                barcode.FontSize = fontSize;
            }
            return barcode;
        }
    }
}

namespace OblaLio
{
    public interface ICustomBarcodeToolHandler
    {
        Annotations.BarcodeType Type { get; }
        string Data { get; }
        double ModuleWidth { get; }
        bool TryGetSize(Annotations.BarcodeType type, out double? moduleWidth, out double? width, out double? height, out double? fontSize);
    }

    public interface ICustomMoveToolHandler
    {
        Transformations GetOverrideTransformations(ICollection<IEvaluation> evals, Transformations transformations);
    }

    public static class MoveTool
    {
        // Moves the objects: the handler may replace the transformations; each object that can
        // be transformed is then transformed by them, in order.
        public static Transformations Move(ICustomMoveToolHandler handler, ICollection<IEvaluation> objects, Transformations transformations)
        {
            Transformations applied = handler != null ? handler.GetOverrideTransformations(objects, transformations) ?? transformations : transformations;
            foreach (IEvaluation subject in objects)
            {
                var transformable = subject as ITransformable;
                if (transformable == null)
                    continue;
                foreach (Matrix step in applied.Steps)
                    transformable.Transform(step);
            }
            return applied;
        }
    }
}

namespace OblaLio.Geometry
{
    // The transformations of a move, in the order they are applied.
    public class Transformations
    {
        readonly List<Matrix> steps;

        public Transformations(IEnumerable<Matrix> steps)
        {
            this.steps = new List<Matrix>(steps);
        }

        public IList<Matrix> Steps
        {
            get { return steps.AsReadOnly(); }
        }
    }
}
