// Stand-in for the CAD application (host): sheet-metal forms and spot-weld joints seen through a component - their faces, frames and weld points are those of the master moved by the component.
using System.Collections.Generic;
using OblaLio.Geometry;
using OblaLio.Modeler;
using OblaLio.SheetMetal;

namespace OblaLio
{
    public class SheetMetalFormOccurrence : OccurrenceBase, ISheetMetalFormOcc
    {
        internal SheetMetalFormOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        ISheetMetalForm Form
        {
            get { return (ISheetMetalForm)OriginalObject; }
        }

        public SheetMetalFormType Type
        {
            get { return Form.Type; }
        }

        public SheetMetalFormShape Shape
        {
            get { return Form.Shape; }
        }

        public IFrame Frame
        {
            get { return new Frame(Form.Frame, InstanceTransform); }
            set { Form.Frame = new Frame(value, InstanceTransform.Inverse); }
        }

        public IDictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> Parameters
        {
            get { return Form.Parameters; }
        }

        public ICollection<INominalFace> Faces
        {
            get { return MapAll(Form.Faces); }
        }

        public bool TryGetParameter(SheetMetalFormParameterType type, out ISheetMetalObjectParameterValue value)
        {
            return Form.TryGetParameter(type, out value);
        }
    }

    public class SpotWeldOccurrence : LayeredOccurrence, ISpotWeldOcc
    {
        internal SpotWeldOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        ISpotWeld Weld
        {
            get { return (ISpotWeld)OriginalObject; }
        }

        // The master's welds, each point on the occurrence of its face.
        public SpotWeldGeometry Geometry
        {
            get
            {
                var geometry = new SpotWeldGeometry();
                foreach (Collections.Pair<SpotWeldPoint, SpotWeldPoint[]> pair in Weld.Geometry.WeldPairs)
                {
                    SpotWeldPoint[] second = null;
                    if (pair.Second != null)
                    {
                        second = new SpotWeldPoint[pair.Second.Length];
                        for (int i = 0; i < second.Length; i++)
                            second[i] = MapPoint(pair.Second[i]);
                    }
                    geometry.WeldPairs.Add(new Collections.Pair<SpotWeldPoint, SpotWeldPoint[]>(MapPoint(pair.First), second));
                }
                return geometry;
            }
        }

        SpotWeldPoint MapPoint(SpotWeldPoint point)
        {
            return new SpotWeldPoint(Map(point.GetNominalFace(OriginalObject.Context)), point.UV,
                InstanceTransform * point.Location, InstanceTransform * point.SurfaceNormal);
        }

        public ICollection<INominalFace> BaseFaces
        {
            get { return MapAll(Weld.BaseFaces); }
        }

        public ICollection<INominalFace> MatingFaces
        {
            get { return MapAll(Weld.MatingFaces); }
        }
    }
}
