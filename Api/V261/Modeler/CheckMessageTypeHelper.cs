/*
 * Translates check-message categories and identifiers between the enums nested in CheckMessage and
 * the same-named CheckMessageType and CheckMessageID enums used here without qualification. Each
 * direction is an extension method that switches on the source value and returns the member with
 * the same name in the target enum. The two category conversions throw on any value without a
 * case. The two identifier conversions instead fall back to Unknown. No state is shared, so the
 * methods can be called in any order and from any thread.
 */
namespace OblaLio.Api.V261.Modeler
{
    using System;

    /// <summary>
    /// All four methods are extension methods; the two GetExternal and the two GetInternal
    /// overloads differ only by the enum type of the receiver, so the compiler picks one from the
    /// static type of the value it is called on.
    /// </summary>
    public static class CheckMessageTypeHelper
    {
        /// <summary>
        /// Convert <see cref="CheckMessageType"/> to <see cref="CheckMessage.CheckMessageType"/>
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static CheckMessage.CheckMessageType GetExternal(this CheckMessageType type)
        {
            // The switch matches members by name, so the result does not rely on the two enums
            // giving a member the same underlying number, as a plain cast would.
            switch (type)
            {
                // CheckMessage.CheckMessageType.Unknown is declared as 0, so this also gives the
                // default value of the nested enum.
                case CheckMessageType.Unknown:
                    return CheckMessage.CheckMessageType.Unknown;
                case CheckMessageType.Information:
                    return CheckMessage.CheckMessageType.Information;
                case CheckMessageType.Warning:
                    return CheckMessage.CheckMessageType.Warning;
                case CheckMessageType.Error:
                    return CheckMessage.CheckMessageType.Error;
                // Any value without a case, such as an integer cast to the enum that names no
                // member, throws here with the parameter name and the offending value attached. No
                // fallback to Unknown is made, unlike the identifier conversions below.
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Convert <see cref="CheckMessage.CheckMessageType"/> to <see cref="CheckMessageType"/>
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static CheckMessageType GetInternal(this CheckMessage.CheckMessageType type)
        {
            // This is the inverse of the method above. A nested value converted here and then back
            // through GetExternal returns the same member for each of the four named values.
            switch (type)
            {
                case CheckMessage.CheckMessageType.Unknown:
                    return CheckMessageType.Unknown;
                case CheckMessage.CheckMessageType.Information:
                    return CheckMessageType.Information;
                case CheckMessage.CheckMessageType.Warning:
                    return CheckMessageType.Warning;
                case CheckMessage.CheckMessageType.Error:
                    return CheckMessageType.Error;
                // Values outside the four named members, for example
                // (CheckMessage.CheckMessageType)9, reach this branch and throw rather than being
                // mapped.
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
            
        }

        /// <summary>
        /// Returns the nested CheckMessage.CheckMessageID whose name matches the given value. The
        /// cases below produce every member declared in the nested enum, so each nested identifier
        /// can come out of this method.
        /// </summary>
        public static CheckMessage.CheckMessageID GetExternal(this CheckMessageID type)
        {

            // The cases are not in the declaration order of the nested enum; order has no effect
            // on the result, because each case compares a single value.
            switch (type)
            {
                case CheckMessageID.Unknown:
                    return CheckMessage.CheckMessageID.Unknown;
                case CheckMessageID.None:
                    return CheckMessage.CheckMessageID.None;
                case CheckMessageID.NoError:
                    return CheckMessage.CheckMessageID.NoError;
                case CheckMessageID.ErrorBodyTopology:
                    return CheckMessage.CheckMessageID.ErrorBodyTopology;
                case CheckMessageID.ErrorFaceTopology:
                    return CheckMessage.CheckMessageID.ErrorFaceTopology;
                // The nested enum declares this member after ErrorFaceIntersection and other later
                // members, which is why matching by name rather than by position matters here.
                case CheckMessageID.ErrorFaceSelfIntersectingTopology:
                    return CheckMessage.CheckMessageID.ErrorFaceSelfIntersectingTopology;
                case CheckMessageID.ErrorFaceLoop:
                    return CheckMessage.CheckMessageID.ErrorFaceLoop;
                case CheckMessageID.ErrorFaceIntersection:
                    return CheckMessage.CheckMessageID.ErrorFaceIntersection;
                case CheckMessageID.ErrorFaceGeometry:
                    return CheckMessage.CheckMessageID.ErrorFaceGeometry;
                case CheckMessageID.ErrorFaceEdgeGeometry:
                    return CheckMessage.CheckMessageID.ErrorFaceEdgeGeometry;
                case CheckMessageID.ErrorEdgeGeometry:
                    return CheckMessage.CheckMessageID.ErrorEdgeGeometry;
                case CheckMessageID.ErrorEdgeNonmanifold:
                    return CheckMessage.CheckMessageID.ErrorEdgeNonmanifold;
                case CheckMessageID.ErrorEdgeOffInexact:
                    return CheckMessage.CheckMessageID.ErrorEdgeOffInexact;
                case CheckMessageID.ErrorEdgeSelfIntersectingTopology:
                    return CheckMessage.CheckMessageID.ErrorEdgeSelfIntersectingTopology;
                case CheckMessageID.ErrorEdgeTopology:
                    return CheckMessage.CheckMessageID.ErrorEdgeTopology;
                case CheckMessageID.ErrorGeneralBody:
                    return CheckMessage.CheckMessageID.ErrorGeneralBody;
                case CheckMessageID.ErrorInsideOutBody:
                    return CheckMessage.CheckMessageID.ErrorInsideOutBody;
                case CheckMessageID.ErrorVertex:
                    return CheckMessage.CheckMessageID.ErrorVertex;
                case CheckMessageID.ErrorVertexNonmanifold:
                    return CheckMessage.CheckMessageID.ErrorVertexNonmanifold;
                case CheckMessageID.ErrorMeshSelfIntersects:
                    return CheckMessage.CheckMessageID.ErrorMeshSelfIntersects;
                case CheckMessageID.ErrorMeshInconsistentOrientation:
                    return CheckMessage.CheckMessageID.ErrorMeshInconsistentOrientation;
                case CheckMessageID.WarningMeshHasFoldovers:
                    return CheckMessage.CheckMessageID.WarningMeshHasFoldovers;
                case CheckMessageID.WarningMultipleShells:
                    return CheckMessage.CheckMessageID.WarningMultipleShells;
                case CheckMessageID.WarningGeometryNonG1:
                    return CheckMessage.CheckMessageID.WarningGeometryNonG1;
                case CheckMessageID.WarningGeometrySelfIntersects:
                    return CheckMessage.CheckMessageID.WarningGeometrySelfIntersects;
                case CheckMessageID.WarningGeometryCollapsed:
                    return CheckMessage.CheckMessageID.WarningGeometryCollapsed;
                case CheckMessageID.WarningLoopIsNotClosedProperly:
                    return CheckMessage.CheckMessageID.WarningLoopIsNotClosedProperly;
                case CheckMessageID.WarningCurveIsNotClosedProperly:
                    return CheckMessage.CheckMessageID.WarningCurveIsNotClosedProperly;
                case CheckMessageID.WarningSurfaceIsNotClosedProperly:
                    return CheckMessage.CheckMessageID.WarningSurfaceIsNotClosedProperly;
                case CheckMessageID.ErrorMeshIsOpen:
                    return CheckMessage.CheckMessageID.ErrorMeshIsOpen;
                case CheckMessageID.ErrorMeshIsNonManifold:
                    return CheckMessage.CheckMessageID.ErrorMeshIsNonManifold;
                case CheckMessageID.UnknowFaceError:
                    return CheckMessage.CheckMessageID.UnknowFaceError;
                case CheckMessageID.UnknownEdgeError:
                    return CheckMessage.CheckMessageID.UnknownEdgeError;
                case CheckMessageID.InternalError:
                    return CheckMessage.CheckMessageID.InternalError;
                case CheckMessageID.ErrorFaceDisplay:
                    return CheckMessage.CheckMessageID.ErrorFaceDisplay;
                case CheckMessageID.InfoSliverFace:
                    return CheckMessage.CheckMessageID.InfoSliverFace;
                case CheckMessageID.InfoSliverEdge:
                    return CheckMessage.CheckMessageID.InfoSliverEdge;
                case CheckMessageID.ErrorMesh:
                    return CheckMessage.CheckMessageID.ErrorMesh;
                case CheckMessageID.ErrorNoGeometry:
                    return CheckMessage.CheckMessageID.ErrorNoGeometry;
                case CheckMessageID.VertexOverlap:
                    return CheckMessage.CheckMessageID.VertexOverlap;
                case CheckMessageID.ErrorFaceFaceIntersection:
                    return CheckMessage.CheckMessageID.ErrorFaceFaceIntersection;
                // Any source value without a case is reported as Unknown instead of throwing. A
                // caller therefore cannot tell an identifier that had no mapping from one that was
                // Unknown to begin with.
                default:
                    return CheckMessage.CheckMessageID.Unknown;
            }
        }

        /// <summary>
        /// Returns the unqualified CheckMessageID whose name matches the nested value. Every member
        /// of the nested enum has a case, so converting a named nested value here and then back
        /// through GetExternal yields the same value; for example, ErrorEdgeOffInexact goes to
        /// ErrorEdgeOffInexact and returns as ErrorEdgeOffInexact.
        /// </summary>
        public static CheckMessageID GetInternal(this CheckMessage.CheckMessageID type)
        {
            // As in GetExternal, each case maps a member to the member of the same name, so adding
            // a member to the nested enum needs a matching case here and in GetExternal, or it
            // will map to Unknown.
            switch (type)
            {
                case CheckMessage.CheckMessageID.Unknown:
                    return CheckMessageID.Unknown;
                case CheckMessage.CheckMessageID.None:
                    return CheckMessageID.None;
                case CheckMessage.CheckMessageID.NoError:
                    return CheckMessageID.NoError;
                case CheckMessage.CheckMessageID.ErrorBodyTopology:
                    return CheckMessageID.ErrorBodyTopology;
                case CheckMessage.CheckMessageID.ErrorFaceTopology:
                    return CheckMessageID.ErrorFaceTopology;
                case CheckMessage.CheckMessageID.ErrorFaceLoop:
                    return CheckMessageID.ErrorFaceLoop;
                case CheckMessage.CheckMessageID.ErrorFaceGeometry:
                    return CheckMessageID.ErrorFaceGeometry;
                case CheckMessage.CheckMessageID.ErrorFaceEdgeGeometry:
                    return CheckMessageID.ErrorFaceEdgeGeometry;
                case CheckMessage.CheckMessageID.ErrorEdgeGeometry:
                    return CheckMessageID.ErrorEdgeGeometry;
                case CheckMessage.CheckMessageID.ErrorEdgeNonmanifold:
                    return CheckMessageID.ErrorEdgeNonmanifold;
                case CheckMessage.CheckMessageID.ErrorEdgeTopology:
                    return CheckMessageID.ErrorEdgeTopology;
                case CheckMessage.CheckMessageID.ErrorGeneralBody:
                    return CheckMessageID.ErrorGeneralBody;
                case CheckMessage.CheckMessageID.ErrorInsideOutBody:
                    return CheckMessageID.ErrorInsideOutBody;
                case CheckMessage.CheckMessageID.ErrorVertex:
                    return CheckMessageID.ErrorVertex;
                case CheckMessage.CheckMessageID.ErrorVertexNonmanifold:
                    return CheckMessageID.ErrorVertexNonmanifold;
                case CheckMessage.CheckMessageID.ErrorMeshSelfIntersects:
                    return CheckMessageID.ErrorMeshSelfIntersects;
                case CheckMessage.CheckMessageID.WarningMultipleShells:
                    return CheckMessageID.WarningMultipleShells;
                case CheckMessage.CheckMessageID.ErrorMeshIsOpen:
                    return CheckMessageID.ErrorMeshIsOpen;
                case CheckMessage.CheckMessageID.ErrorMeshIsNonManifold:
                    return CheckMessageID.ErrorMeshIsNonManifold;
                case CheckMessage.CheckMessageID.UnknowFaceError:
                    return CheckMessageID.UnknowFaceError;
                case CheckMessage.CheckMessageID.UnknownEdgeError:
                    return CheckMessageID.UnknownEdgeError;
                case CheckMessage.CheckMessageID.InternalError:
                    return CheckMessageID.InternalError;
                case CheckMessage.CheckMessageID.ErrorFaceDisplay:
                    return CheckMessageID.ErrorFaceDisplay;
                case CheckMessage.CheckMessageID.ErrorFaceIntersection:
                    return CheckMessageID.ErrorFaceIntersection;
                case CheckMessage.CheckMessageID.ErrorEdgeSelfIntersectingTopology:
                    return CheckMessageID.ErrorEdgeSelfIntersectingTopology;
                // This case and the surrounding ones are listed in a different order from the
                // nested enum's declaration; the result is the same either way.
                case CheckMessage.CheckMessageID.ErrorFaceSelfIntersectingTopology:
                    return CheckMessageID.ErrorFaceSelfIntersectingTopology;
                case CheckMessage.CheckMessageID.ErrorEdgeOffInexact:
                    return CheckMessageID.ErrorEdgeOffInexact;
                case CheckMessage.CheckMessageID.ErrorMeshInconsistentOrientation:
                    return CheckMessageID.ErrorMeshInconsistentOrientation;
                case CheckMessage.CheckMessageID.WarningGeometryNonG1:
                    return CheckMessageID.WarningGeometryNonG1;
                case CheckMessage.CheckMessageID.WarningGeometrySelfIntersects:
                    return CheckMessageID.WarningGeometrySelfIntersects;
                case CheckMessage.CheckMessageID.WarningGeometryCollapsed:
                    return CheckMessageID.WarningGeometryCollapsed;
                case CheckMessage.CheckMessageID.WarningLoopIsNotClosedProperly:
                    return CheckMessageID.WarningLoopIsNotClosedProperly;
                case CheckMessage.CheckMessageID.InfoSliverFace:
                    return CheckMessageID.InfoSliverFace;
                case CheckMessage.CheckMessageID.InfoSliverEdge:
                    return CheckMessageID.InfoSliverEdge;
                case CheckMessage.CheckMessageID.WarningCurveIsNotClosedProperly:
                    return CheckMessageID.WarningCurveIsNotClosedProperly;
                case CheckMessage.CheckMessageID.WarningSurfaceIsNotClosedProperly:
                    return CheckMessageID.WarningSurfaceIsNotClosedProperly;
                case CheckMessage.CheckMessageID.WarningMeshHasFoldovers:
                    return CheckMessageID.WarningMeshHasFoldovers;
                case CheckMessage.CheckMessageID.ErrorMesh:
                    return CheckMessageID.ErrorMesh;
                case CheckMessage.CheckMessageID.ErrorNoGeometry:
                    return CheckMessageID.ErrorNoGeometry;
                case CheckMessage.CheckMessageID.VertexOverlap:
                    return CheckMessageID.VertexOverlap;
                case CheckMessage.CheckMessageID.ErrorFaceFaceIntersection:
                    return CheckMessageID.ErrorFaceFaceIntersection;
                // Only values that name no nested member, such as an out-of-range integer cast,
                // reach this branch; they map to Unknown rather than raising an exception.
                default:
                    return CheckMessageID.Unknown;
            }
        }
    }
}
