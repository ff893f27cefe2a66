namespace OblaLio.Api.V261.Modeler
{
    using System;
    using System.Collections.Generic;
    using OblaLio.Api.V4.Modeler;

    /// <summary>
    /// Represents a check message from a Check(...) operation.
    /// </summary>
    [Serializable]
    public class CheckMessage
    {
        #region declarations
        public enum CheckMessageType
        {
            Unknown = 0,
            Information,
            Warning,
            Error
        }

        public enum CheckMessageID
        {
            /// <summary>
            /// The id of error message is unknown or not exported.
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// No error message
            /// </summary>
            None, 
            /// <summary>
            /// No error is found.
            /// </summary>
            NoError, 
            /// <summary>
            ///  Primary topologies are modified, shared, modified by history , etc.
            ///  </summary>
            ErrorBodyTopology, 
            /// <summary>
            ///  Inconsistent orientation of body.
            /// </summary>
            ErrorInsideOutBody, 
            /// <summary>
            ///  Error found in body, such as body degenerates to curve, etc.
            /// </summary>
            ErrorGeneralBody, 
            /// <summary>
            ///  Primary topologies are modified, shared ,modified by history, etc.
            /// </summary>
            ErrorFaceTopology, 
            /// <summary>
            ///  Secondary topologies are modified, shared, etc.
            /// </summary>
            ErrorFaceLoop, 
            /// <summary>
            ///  Primary geometries are replaced, modified, etc.
            /// </summary>
            ErrorFaceGeometry, 
            /// <summary>
            ///  Primary geometries are replaced, modified, trim curve is not on surface, etc.
            /// </summary>
            ErrorFaceEdgeGeometry, 
            ErrorEdgeGeometry, 
            ErrorEdgeNonmanifold, 
            ErrorEdgeTopology, 
            ErrorVertex, 
            ErrorVertexNonmanifold, 
            /// <summary>
            ///  Mesh self intersection.
            /// </summary>
            ErrorMeshSelfIntersects,        
            /// <summary>
            ///  Mesh is split into multiple shells, this may be result from disconnecting adjacent polygons by slivers.
            /// </summary>
            WarningMultipleShells,                 
            ErrorMeshIsOpen,          
            ErrorMeshIsNonManifold,          
            UnknowFaceError, 
            UnknownEdgeError,
            InternalError,
            ErrorFaceDisplay, 
            InfoSliverFace, 
            InfoSliverEdge,
            /// <summary>
            ///  Face intersection error exists between two neighbour faces, this is intrinsic to OCC model but not in parasolid model, this is used to identify bad face intersection error in parasolid model: photo flowered part, small gap between two faces, and slivers, etc.
            /// </summary>
            ErrorFaceIntersection,
            /// <summary>
            ///  Two or more faces self intersect topologically ,that is to say, the border of faces lie on the interiors of faces, this is a serious error, base on mathematical topology analysis.
            ///  </summary>
            ErrorFaceSelfIntersectingTopology,
            /// <summary>
            ///  Two or more faces intersect, that is to say, different faces share overlapped area ,this is a serious error, base on mathematical topology analysis.
            /// </summary>
            ErrorFaceFaceIntersection,
            /// <summary>
            ///  Parametric geometries are too coarsely to represent topology entities, e.g., vertex are too coarse to edge.Project error to CAD model is only possible in this case. it exists in old part and should be turn from error to warn in future release.
            /// </summary>
            ErrorEdgeOffInexact,
            /// <summary>
            ///  On an individual edge in wireplane selected, there is a loop that is self-intersection, error is highlighted and returned, but caller should figure out which is intersected bad edge by SelectionSet, selection set include parent and sub-parent entities of error geometry figured by the Checker.
            ///  This is intrinsic to CAD model.
            /// </summary>
            ErrorEdgeSelfIntersectingTopology,
            /// <summary>
            ///  Mesh faces have inconsistent orientation, the normals are not on outside or inside, always problematic.
            /// </summary>
            ErrorMeshInconsistentOrientation,
            /// <summary>
            ///  At a point on the joint edge between two neighborhood surfaces, the joint edge is not G1 continuity at the point.
            /// </summary>
            WarningGeometryNonG1,
            /// <summary>
            ///  The geometry is self-intersecting, self-advancing, or too large derivatives involved, etc, are bending over backwards.
            /// </summary>
            WarningGeometrySelfIntersects,
            /// <summary>
            ///  The geometry is collapsed, curves and surfaces are degenerated to points, singularities occur.
            /// </summary>
            WarningGeometryCollapsed,
            /// <summary>
            ///  On a selected loop, its real boundary is not properly closed.
            /// </summary>
            WarningLoopIsNotClosedProperly,
            /// <summary>
            ///  On a selected curve, its real boundary is not properly closed.
            /// </summary>
            WarningCurveIsNotClosedProperly,
            /// <summary>
            ///  On a selected surface, its real boundary is not properly closed.
            /// </summary>
            WarningSurfaceIsNotClosedProperly,
            /// <summary>
            ///  The mesh has foldovers.
            /// </summary>
            WarningMeshHasFoldovers,
            ErrorMesh,
            ErrorNoGeometry,
            VertexOverlap
        }
        #endregion

        /// <summary>
        /// Obtains where the error occurred in the target.
        /// </summary>
        public ICollection<Topology> ModelerEntities { get; }

        public CheckMessageType Type { get; }

        public CheckMessageID MessageId { get; }

        public string ModelerMessage { get; }

        public double ScalarValue { get; }

        public CheckMessage(CheckMessageType type, CheckMessageID messageId, ICollection<Topology> modelerEntities, string message, double scalar)
        {
            this.Type = type;
            this.MessageId = messageId;
            this.ModelerEntities = modelerEntities;
            this.ModelerMessage = message;
            this.ScalarValue = scalar;
        }

        public override string ToString()
        {
            string str = string.Format("CheckMessage: ID: {0}, Type {1}, ", MessageId, Type);
            int i = 0;
            foreach (Topology topology in ModelerEntities)
            {
                if (i == 0)
                {
                    str += "Entity: ";
                }
                else
                {
                    str += "SecondaryEntity: ";
                }
                string[] pathSegments = topology.ToString().Split('.');
                string typeName = pathSegments[pathSegments.Length - 1];
                str += string.Format("{0}, ({1}) ", typeName, topology.RawSubject.Key.Value);
                str += "\"" + ModelerMessage + "\" ";
                str += string.Format("\"({0})\" ", ScalarValue);
                ++i;
            }

            return str;
        }
    }
}
