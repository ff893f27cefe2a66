// Stand-in for the CAD application: the kinds and ids of its modeler's check messages.
namespace OblaLio
{
    public enum CheckMessageType
    {
        Unknown,
        Information,
        Warning,
        Error
    }

    public enum CheckMessageID
    {
        Unknown,
        None,
        NoError,
        ErrorBodyTopology,
        ErrorFaceTopology,
        ErrorFaceSelfIntersectingTopology,
        ErrorFaceLoop,
        ErrorFaceIntersection,
        ErrorFaceGeometry,
        ErrorFaceEdgeGeometry,
        ErrorEdgeGeometry,
        ErrorEdgeNonmanifold,
        ErrorEdgeOffInexact,
        ErrorEdgeSelfIntersectingTopology,
        ErrorEdgeTopology,
        ErrorGeneralBody,
        ErrorInsideOutBody,
        ErrorVertex,
        ErrorVertexNonmanifold,
        ErrorMeshSelfIntersects,
        ErrorMeshInconsistentOrientation,
        WarningMeshHasFoldovers,
        WarningMultipleShells,
        WarningGeometryNonG1,
        WarningGeometrySelfIntersects,
        WarningGeometryCollapsed,
        WarningLoopIsNotClosedProperly,
        WarningCurveIsNotClosedProperly,
        WarningSurfaceIsNotClosedProperly,
        ErrorMeshIsOpen,
        ErrorMeshIsNonManifold,
        UnknowFaceError,
        UnknownEdgeError,
        InternalError,
        ErrorFaceDisplay,
        InfoSliverFace,
        InfoSliverEdge,
        ErrorMesh,
        ErrorNoGeometry,
        VertexOverlap,
        ErrorFaceFaceIntersection
    }
}
