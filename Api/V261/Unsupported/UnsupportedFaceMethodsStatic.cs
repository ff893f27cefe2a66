/*
 * Forwards face queries and tag-attribute calls to the default modeler, unwrapping the public Face
 * first and wrapping the modeler's results back into public types. FindMinRadius and
 * FindFaceSampleGrid copy every returned item into new lists, so callers get public types only.
 * The three tag methods pass the modeler's boolean result straight through.
 */
using System.Collections.Generic;
using OblaLio.Api.V4;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;
using OblaLio.Collections;

namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// The single-call object behind <see cref="FaceMethods"/>.
    /// </summary>
    internal class UnsupportedFaceMethodsStatic : RemoteStatic
    {
        internal IList<Pair<double, PointUV>> FindMinRadius(Face face, bool searchInAllSurfaceDomain)
        {
            OblaLio.Modeler.IFace geomFace = Face.Unwrap("face", face);
            IList<Pair<double, PointUV>> radii = new List<Pair<double, PointUV>>();
            foreach (Pair<double, OblaLio.Geometry.ParamUV> found in OblaLio.Modeler.DefaultModeler.Modeler.FindMinRadius(geomFace, searchInAllSurfaceDomain))
            {
                // Each result keeps the radius as First and turns the surface parameter pair into
                // a PointUV with the same U and V.
                radii.Add(new Pair<double, PointUV>(found.First, PointUV.Create(found.Second.U, found.Second.V)));
            }

            return radii;
        }

        internal IList<IList<FaceEvaluation>> FindFaceSampleGrid(Face face, int nUDivision, int nVDivisions, double snapTol)
        {
            OblaLio.Modeler.IFace geomFace = Face.Unwrap("face", face);
            IList<IList<FaceEvaluation>> grid = new List<IList<FaceEvaluation>>();
            // Rows and their order come from the modeler unchanged, and each row becomes a new
            // list of wrapped samples.
            foreach (IList<OblaLio.Modeler.FaceEvaluation> row in OblaLio.Modeler.DefaultModeler.Modeler.FindFaceSampleGrid(geomFace, nUDivision, nVDivisions, snapTol))
            {
                IList<FaceEvaluation> samples = new List<FaceEvaluation>();
                foreach (OblaLio.Modeler.FaceEvaluation sample in row)
                {
                    samples.Add(FaceEvaluation.Wrap(sample));
                }

                grid.Add(samples);
            }

            return grid;
        }

        internal bool SetTagAttribute(Face face, string name)
        {
            return OblaLio.Modeler.DefaultModeler.Modeler.SetTagAttribute(Face.Unwrap("face", face), name);
        }

        internal bool GetTagAttribute(Face face, ref string name)
        {
            // name is passed by ref, so the modeler can write the found tag back into the caller's
            // variable.
            return OblaLio.Modeler.DefaultModeler.Modeler.GetTagAttribute(Face.Unwrap("face", face), ref name);
        }

        internal bool CleanTagAttribute(Face face)
        {
            return OblaLio.Modeler.DefaultModeler.Modeler.CleanTagAttribute(Face.Unwrap("face", face));
        }
    }
}
