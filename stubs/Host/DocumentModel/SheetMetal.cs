// Stand-in for the CAD application (host): the sheet-metal data a part may carry, and small value helpers the document model uses.
namespace OblaLio
{
    public interface ISheetMetalBehavior
    {
        double Thickness { get; }
        double InnerRadius { get; }
        double KFactor { get; }
    }

    // The sheet-metal data of a part; a part has none until it is made a sheet-metal part.
    public class SheetMetalBehavior : ISheetMetalBehavior
    {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IEvaluation, SheetMetalBehavior> behaviors =
            new System.Runtime.CompilerServices.ConditionalWeakTable<IEvaluation, SheetMetalBehavior>();

        SheetMetalBehavior(double thickness, double innerRadius, double kFactor)
        {
            Thickness = thickness;
            InnerRadius = innerRadius;
            KFactor = kFactor;
        }

        public double Thickness { get; set; }

        public double InnerRadius { get; set; }

        public double KFactor { get; set; }

        public static ISheetMetalBehavior GetBehavior(IPart part)
        {
            SheetMetalBehavior behavior;
            return behaviors.TryGetValue(Occurrence.GetMaster(part), out behavior) ? behavior : null;
        }

        // Makes the part a sheet-metal part with these values.
        public static SheetMetalBehavior Create(IPart part, double thickness, double innerRadius, double kFactor)
        {
            var behavior = new SheetMetalBehavior(thickness, innerRadius, kFactor);
            IPart master = Occurrence.GetMaster(part);
            behaviors.Remove(master);
            behaviors.Add(master, behavior);
            return behavior;
        }
    }

    // A value given to a command.
    public struct ValueDefinition
    {
        readonly double value;

        public ValueDefinition(double value)
        {
            this.value = value;
        }

        public double Value
        {
            get { return value; }
        }
    }

    public static class Variables
    {
        public static void Swap<T>(ref T a, ref T b)
        {
            T temp = a;
            a = b;
            b = temp;
        }
    }
}
