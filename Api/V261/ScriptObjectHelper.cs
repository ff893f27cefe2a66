/*
 * Supplies a table pairing internal OblaLio interface types with the public V4 API interface types
 * that stand for them. Several internal types, among them IEvaluation, IDesign, IPatternBase, the
 * sketch curve folders and IStoredSelectionTable, map to the general IDocObject, and both the
 * sketch ICurvePoint and IEdgePoint map to ICurvePoint. Because of this, the table cannot be
 * inverted into a dictionary keyed by API type without losing entries.
 */
using OblaLio.Sketch;
using System;
using System.Collections.Generic;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    using IComponent = OblaLio.Api.V4.IComponent;
    using ICoordinateSystem = OblaLio.Api.V4.ICoordinateSystem;
    using IDesignEdge = OblaLio.Api.V4.IDesignEdge;
    using IDesignFace = OblaLio.Api.V4.IDesignFace;
    using IPart = OblaLio.Api.V4.IPart;
    using OblaLio;
    using UserInterface;

    internal static class ScriptObjectHelper
    {
        #region Type token map
        /// <summary>
        /// Builds a new dictionary on every call, so a caller may change its copy without affecting
        /// other callers; the collection initializer calls Add for each entry, so adding a key that
        /// is already listed makes this method throw ArgumentException.
        /// </summary>
        public static Dictionary<Type, Type> GetTypeMap()
        {
            // The IList keys are closed generic types, so a lookup matches only
            // IList<INominalEdge> or IList<INominalFace> exactly, not other collection types of
            // the same elements.
            return new Dictionary<Type, Type>
            {
                { typeof(OblaLio.IEvaluation), typeof(IDocObject) },
                { typeof(OblaLio.INominalBody), typeof(IDesignBody) },
                { typeof(OblaLio.INominalFace), typeof(IDesignFace) },
                { typeof(OblaLio.INominalEdge), typeof(IDesignEdge) },
                { typeof(OblaLio.Sketch.ISketchCurve), typeof(IDesignCurve) },
                { typeof(OblaLio.IPatternBase), typeof(IDocObject) },
                { typeof(OblaLio.IDatum), typeof(IDatumPlane) },
                { typeof(OblaLio.IDatumLine), typeof(IDatumLine) },
                { typeof(OblaLio.IDatumPoint), typeof(IDatumPoint) },
                { typeof(OblaLio.IMesh), typeof(IDesignMesh) },
                { typeof(OblaLio.IMeshPoint), typeof(IDesignMeshItem) },
                { typeof(OblaLio.Sketch.ICurvePoint), typeof(ICurvePoint) },
                { typeof(OblaLio.IComponent), typeof(IComponent) },
                { typeof(OblaLio.IBeam), typeof(IBeam) },
                { typeof(OblaLio.IPart), typeof(IPart) },
                { typeof(OblaLio.IDesign), typeof(IDocObject) },
                { typeof(OblaLio.IEdgePoint), typeof(ICurvePoint) },
                { typeof(OblaLio.INominalHole), typeof(IHole) },
                { typeof(OblaLio.IFacePoint), typeof(IFacePoint) },
                { typeof(OblaLio.Sketch.ISketchCurveContainer), typeof(IDocObject) },
                { typeof(OblaLio.ICoordinateSystem), typeof(ICoordinateSystem) },
                { typeof(OblaLio.ICoordinateSystemAxis), typeof(ICoordinateAxis) },
                { typeof(OblaLio.Annotations.IBarcodeLabel), typeof(IBarcode) },
                { typeof(IList<INominalEdge>), typeof(IList<IDesignEdge>) },
                { typeof(IList<INominalFace>), typeof(IList<IDesignFace>) },
                { typeof(OblaLio.Sketch.ICurveFolder), typeof(IDocObject) },
                { typeof(ISuperSketchCurveFolder), typeof(IDocObject) },
                { typeof(IDimension), typeof(IDocObject) },
                { typeof(ISketchConstraintProxy), typeof(IDocObject) },
                { typeof(OblaLio.ICustomObject), typeof(ICustomObject) },
                { typeof(OblaLio.IBlocking), typeof(IBlocking) },
                { typeof(OblaLio.IBlockVolume), typeof(IBlockVolume) },
                { typeof(OblaLio.IBlockFace), typeof(IBlockFace) },
                { typeof(OblaLio.IBlockMaterial), typeof(IBlockMaterial) },
                { typeof(OblaLio.IBlockEdge), typeof(IBlockEdge) },
                { typeof(OblaLio.IBlockVertex), typeof(IBlockVertex) },
                { typeof(OblaLio.IBlockEdgePoint), typeof(IBlockEdgePoint) },
                { typeof(OblaLio.IAnalysisMeshAspect), typeof(IBlockMeshAnalysis) },
                { typeof(OblaLio.INamedSelection), typeof(IGroup) },
                { typeof(OblaLio.IStoredSelectionTable), typeof(IDocObject) },
                { typeof(OblaLio.IBolt), typeof(IBolt) },
            };
        }
        #endregion Type token map
    }
}
