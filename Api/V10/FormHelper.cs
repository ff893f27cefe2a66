using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V10.Geometry;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;

namespace OblaLio.Api.V10
{
    internal static class FormHelper
    {
        /// <summary>
        /// Gets the thickness of a body or a sheet metal form.
        /// </summary>
        /// <returns><c>true</c> if the thickness was able to be extracted.</returns>
        public static bool TryGetThickness(IEvaluation eval, out double thickness)
        {
            OblaLio.SheetMetal.ISheetMetalBehavior behavior = OblaLio.SheetMetal.SheetMetalBehavior.GetBehavior(eval);
            if (behavior == null)
                return
                    OblaLio.Api.V4.TryGetHelper.Failed(
                        out thickness);
            thickness = behavior.Thickness;
            return true;
        }

        public static double GetLengthParameter(OblaLio.SheetMetal.SheetMetalFormParameterType type, OblaLio.SheetMetal.ISheetMetalForm form)
        {
            // Get the value
            OblaLio.SheetMetal.ISheetMetalObjectParameterValue paramValue;
            if (form.TryGetParameter(type, out paramValue))
            {
                OblaLio.SheetMetal.SheetMetalObjectLengthParameterValue val = paramValue as OblaLio.SheetMetal.SheetMetalObjectLengthParameterValue;
                if (val != null)
                    return val.Value;
            }
            throw OblaLio.Api.V4.Error.UnexpectedCase(String.Format("Could not get length parameter '{0}'.", type));
        }

        public static double GetAngleParameter(OblaLio.SheetMetal.SheetMetalFormParameterType type, OblaLio.SheetMetal.ISheetMetalForm form)
        {
            // Get the value
            OblaLio.SheetMetal.ISheetMetalObjectParameterValue paramValue;
            if (form.TryGetParameter(type, out paramValue))
            {
                OblaLio.SheetMetal.SheetMetalObjectAngleParameterValue val = paramValue as OblaLio.SheetMetal.SheetMetalObjectAngleParameterValue;
                if (val != null)
                    return val.Value;
            }
            throw OblaLio.Api.V4.Error.UnexpectedCase(String.Format("Could not get angle parameter '{0}'.", type));
        }

        public static string GetStringParameter(OblaLio.SheetMetal.SheetMetalFormParameterType type, OblaLio.SheetMetal.ISheetMetalForm form)
        {
            // Get the value
            OblaLio.SheetMetal.ISheetMetalObjectParameterValue paramValue;
            if (form.TryGetParameter(type, out paramValue))
            {
                OblaLio.SheetMetal.SheetMetalObjectStringParameterValue val = paramValue as OblaLio.SheetMetal.SheetMetalObjectStringParameterValue;
                if (val != null)
                    return val.Value;
            }
            throw OblaLio.Api.V4.Error.UnexpectedCase(String.Format("Could not get string parameter '{0}'.", type));
        }

        public static OblaLio.Commands.SheetMetal.CreateFormCommand.FormLocation GetFormLocation(OblaLio.INominalFace nomFace, OblaLio.Geometry.IFrame frame)
        {
            // Check that it's planar
            OblaLio.Geometry.IPlane plane = nomFace.ModelerFace.GetSurface<OblaLio.Geometry.IPlane>();
            if (plane == null)
                throw OblaLio.Api.V4.Error.UnexpectedCase("The substrate face is not planar.");
            if (!GeometryComparisonHelper.CoincidentForms(plane.Frame, frame))
                throw OblaLio.Api.V4.Error.UnexpectedCase("The frame is not coincident with the substrate face.");
            return new OblaLio.Commands.SheetMetal.CreateFormCommand.FormLocation() { Face = nomFace, Frame = frame };
        }

        public static bool TryGetDefiningOutline(OblaLio.SheetMetal.ISheetMetalForm form, out ICollection<OblaLio.Geometry.ITrimmedCurve> outline)
        {
            outline = OblaLio.Collections.EmptyCollection<OblaLio.Geometry.ITrimmedCurve>.Default;
            // We need to fetch this and get the outline from the base face
            OblaLio.INominalFace baseNomFace;
            OblaLio.Commands.SheetMetal.CreateFormCommand.FormLocation formLoc; 
            switch (form.Type)
            {
                case OblaLio.SheetMetal.SheetMetalFormType.CutoutForm:
                case OblaLio.SheetMetal.SheetMetalFormType.KnockoutForm:
                case OblaLio.SheetMetal.SheetMetalFormType.ExtrusionForm:
                case OblaLio.SheetMetal.SheetMetalFormType.CupForm:
                    // Only these forms have defining outlines of the form face
                    if(form.Shape == OblaLio.SheetMetal.SheetMetalFormShape.NonCircularCutoutSolid)
                        return false; // Non circular forms do not contain trimmed curves
                    baseNomFace = OblaLio.SheetMetal.SheetMetalFormHelper.GetSubstrateFace(form);
                    if(baseNomFace == null)
                        return false;
                    formLoc = new OblaLio.Commands.SheetMetal.CreateFormCommand.FormLocation() { Face = baseNomFace, Frame = form.Frame };
                    outline = OblaLio.Commands.SheetMetal.CreateFormCommand.CreateTransformedTrimmedCurves(formLoc, () => OblaLio.Commands.SheetMetal.FormShapeFactory.CreateShape(form.Type, form.Shape, form.Parameters, 1));
                    return true;

                default:
                    return false;
            }
        }

        public static ICollection<OblaLio.Api.V4.Geometry.ITrimmedCurve> TransformTrimmedCurves(ICollection<OblaLio.Api.V4.Geometry.ITrimmedCurve> trimmedCurves, OblaLio.Api.V4.Geometry.Matrix trans)
        {
            // Fix up returned curves to take into account the returned curve's local if it was transformed by the defining command. The defining commands don't return
            // transformed curves, so Wrap() doesn't have enough information to create the right coordinate system for the curve.
            if (trimmedCurves != null)
            {
                if (!trans.IsIdentity)
                {
                    // copy the array so we don't set the inner array contents
                    var result = trimmedCurves.Select(trimmedCurve => new OblaLio.Api.V4.Geometry.CurveSegment(trimmedCurve, trans)).ToArray();
                    return result;
                }
                else
                {
                    return trimmedCurves;
                }
            }
            return null;
        }

    }
}
