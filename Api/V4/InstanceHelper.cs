/*
 * Applies a transformation given in an occurrence's space to the component's master, so that the
 * occurrence moves by that transformation.
 */
using IDocObject = OblaLio.Api.V4.IDocObject;
using ITransformInstance = OblaLio.ITransformInstance;
using ITransformOcc = OblaLio.ITransformOcc;
using Matrix = OblaLio.Api.V4.Geometry.Matrix;
using Occurrence = OblaLio.Occurrence;
using Object = System.Object;
using Point = OblaLio.Api.V4.Geometry.Point;
using OblaLio.Geometry;
using System;

namespace OblaLio.Api.V4
{
    internal static class InstanceHelper
    {
        public static void TransformComponent(OblaLio.IComponent component, OblaLio.Geometry.Matrix trans)
        {
            var internalTransformFromMaster = TransformOcc.GetTransformFromMaster((OblaLio.IEvaluation)component);
            // Conjugating by the transform from the master re-expresses trans in the master's
            // space. The result is then applied on top of the master's existing Transform. When
            // the transform from the master is the identity, this is just trans * Transform.
            var internalNewTransformation =
                internalTransformFromMaster.Inverse * trans * internalTransformFromMaster;
            var internalMasterComponent = Occurrence.GetMaster<OblaLio.IComponent>(component);
            ((ITransformInstance)internalMasterComponent).Transform =
                internalNewTransformation * ((ITransformInstance)internalMasterComponent).Transform;
        }
    }
}
