/*
 * Exposes face queries and tag-attribute editing as static calls. Each call forwards to one
 * UnsupportedFaceMethodsStatic instance, created through SingleCall.Create on first use.
 */
using OblaLio.Api.V4;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;
using OblaLio.Collections;
using System.Collections.Generic;


namespace OblaLio.Api.V261.Unsupported
{
    using Modeler = OblaLio.Api.V4.Modeler;
    public class FaceMethods
    {
        static UnsupportedFaceMethodsStatic factory;
        static UnsupportedFaceMethodsStatic Static
        {
            get
            {
                return factory ?? (factory = SingleCall.Create<UnsupportedFaceMethodsStatic>());
            }
        }

        /// <summary>
        /// Searches with searchInAllSurfaceDomain set to false.
        /// </summary>
        public static IList<Pair<double, PointUV>> FindMinRadius(Face face)
        {
            return Static.FindMinRadius(face, false);
        }

        public static IList<Pair<double, PointUV>> FindMinRadius(Face face, bool searchInAllSurfaceDomain)
        {
            return Static.FindMinRadius(face, searchInAllSurfaceDomain);
        }

        /// <summary>
        /// snapTol defaults to 0.0001 and is passed through unchanged; the result is a list of
        /// lists of FaceEvaluation.
        /// </summary>
        public static IList<IList<FaceEvaluation>> FindFaceSampleGrid(Face face, int nUDivision, int nVDivisions, double snapTol = 0.0001)
        {
            return Static.FindFaceSampleGrid(face, nUDivision, nVDivisions, snapTol);
        }

        public static bool SetTagAttribute(Modeler.Face face, string name)
        {
            return Static.SetTagAttribute(face, name);
        }

        /// <summary>
        /// name is passed by ref so the helper can write the tag into it; the helper's bool result
        /// is returned as is.
        /// </summary>
        public static bool GetTagAttribute(Modeler.Face face, ref string name)
        {
            return Static.GetTagAttribute(face, ref name);
        }

        public static bool CleanTagAttribute(Modeler.Face face)
        {
            return Static.CleanTagAttribute(face);
        }
    }
}
