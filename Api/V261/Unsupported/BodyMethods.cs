using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using OblaLio.Api.V261.Geometry;
using OblaLio.Api.V261.Modeler;
using OblaLio.Api.V261.Unsupported;
using OblaLio.Collections;
using OblaLio.Commands;
using OblaLio.Modeler;

namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Api.V4.Modeler;
    using Geometry = OblaLio.Api.V4.Geometry;
    using CheckMessage = OblaLio.Modeler.CheckMessage;
    using AngleHelper = OblaLio.Geometry.AngleHelper;
    using Transaction = OblaLio.SessionCore.Transaction;
    /// <summary>
    /// Body-level modeler methods that are not currently officially supported
    /// </summary>
    public class BodyMethods
    {
        private static UnsupportedBodyMethodsStatic factory;

        private static UnsupportedBodyMethodsStatic Static
        {
            get { return factory ?? (factory = SingleCall.Create<UnsupportedBodyMethodsStatic>()); }
        }

        /// <summary>
        /// Projects the lines onto the given plane following the given direction across the target faces.
        /// </summary>
        /// <param name="targetFaces">The target faces.</param>
        /// <param name="trimmedCurves">The trimmed curves from the sketch plane.</param>
        /// <param name="dir">The direction to project the curves on.</param>
        /// <param name="distance">The distance from the sketch plane to project the curves on.</param>
        /// <param name="plane">The plane the curves belong.</param>
        /// <returns>The projected splines on the faces.</returns>
        public static ICollection<ITrimmedCurve> ProjectPlanarLines(ICollection<Face> targetFaces, ICollection<ITrimmedCurve> trimmedCurves, Direction dir, double distance, Plane plane = null)
        {
            return Static.ProjectPlanarLines(targetFaces, trimmedCurves, dir, distance, plane);
        }

        /// <summary>
        /// Projects the lines onto the given plane following the given direction across the target faces.
        /// </summary>
        /// <param name="targetFaces">The target faces.</param>
        /// <param name="trimmedCurves">The trimmed curves from the sketch plane.</param>
        /// <param name="dir">The direction to project the curves on.</param>
        /// <param name="plane">The plane the curves belong.</param>
        /// <returns>The projected splines on the faces. These are only valid until the model is changed</returns>
        public static ICollection<ITrimmedCurve> ProjectPlanarLines(ICollection<Face> targetFaces, ICollection<ITrimmedCurve> trimmedCurves, Direction dir, Plane plane = null)
        {
            // Create a box containing the faces to compute the projection distance
            var boundingBox = Geometry.Box.Empty;
            foreach (var target in targetFaces)
            {
                boundingBox |= target.GetBoundingBox(Geometry.Matrix.Identity);
            }

            var distance = 0.0;

            foreach (var boxPoint in boundingBox.Corners)
            {
                var origin = plane != null ? plane.Frame.Origin : trimmedCurves.First().StartPoint;
                var pointDistance = (origin - boxPoint).Magnitude;
                if (pointDistance > distance)
                {
                    distance = pointDistance;
                }
            }

            return Static.ProjectPlanarLines(targetFaces, trimmedCurves, dir, distance * 2.0, plane);
        }

        /// <summary>
        /// Create bodies from a list of facets. Facets are triangles defined by 3 3DPoints each. (i.e. every 3 points represents a triangle), therefore
        /// the count of the point list must be a multiple of 3.
        /// </summary>
        /// <param name="vertices">the input vertices.</param>
        /// <returns>The list of bodies. In most cases will return a list composed by a single body</returns>
        public static ICollection<Body> CreateFromFacets(IList<Point> vertices)
        {
            return Static.CreateFromFacets(vertices);
        }

        /// <summary>
        /// Stitch bodies together by joining edges with coincident vertices.
        /// </summary>
        /// <param name="iBodies">The bodies to sew.</param>
        /// <param name="iTolerance">The tolerance to consider for the sewing (maximum distance between vertices to join)</param>
        /// <param name="tracker">The tracker to use during the operation.</param>
        /// <returns>The sewed body, or if the given bodies can't be stitched, they are returned unchanged.</returns>
        public static ICollection<Body> StitchBodies(ICollection<Body> iBodies, double iTolerance, Tracker tracker)
        {
            var inBodies = Body.Unwrap("toolBodies", iBodies);
            var outBodies = new List<OblaLio.Modeler.ISolidBody>();
            Static.StitchBodies(inBodies, outBodies, iTolerance, tracker);

            var stitchedBodies = new List<Body>();
            foreach (var stitchedBody in outBodies)
            {
                stitchedBodies.Add(Body.Wrap(stitchedBody));
            }

            return stitchedBodies;
        }

        /// <summary>
        /// Computes the tessellation of the bodies targeted by the given options.
        /// </summary>
        /// <param name="tessOptions">This list can (but dont have to) contain one entry for each Target body.</param>
        /// <param name="tessellatedFacets">The resulting tessellation of each body.</param>
        public static void GetTessellation(ICollection<TessellationOptions2> tessOptions, out ICollection<BodyTessellation> tessellatedFacets)
        {
            tessellatedFacets = null;

            // Figure out which element of tessOptions are specified for which body.
            var bodyTess = new Dictionary<Body, Collections.Set<TessellationOptions2>>();
            foreach (var options in tessOptions)
            {
                var body = options.TargetBody;
                if (body == null)
                {
                    foreach (var pair in options.FaceOptions)
                    {
                        body = pair.Key.Body;
                        if (body != null)
                            break;
                    }
                }
                if (body == null)
                    continue;

                if (!bodyTess.ContainsKey(body))
                    bodyTess[body] = new Collections.Set<TessellationOptions2>();
                bodyTess[body].Add(options);
            }

            var bodiesWithOptions = new List<KeyValuePair<OblaLio.Modeler.ISolidBody, TessellationOptions2>>();
            foreach (var pair in bodyTess)
            {
                foreach (var opts in pair.Value)
                    bodiesWithOptions.Add(new KeyValuePair<OblaLio.Modeler.ISolidBody, TessellationOptions2>(pair.Key.Subject, opts));
            }

            Static.GetBodiesTessellation(bodiesWithOptions, out tessellatedFacets, null);
        }

        /// <summary>
        /// Finds the bad faces.
        /// </summary>
        /// <param name="body">The body.</param>
        /// <returns>The bad faces</returns>
        public static ICollection<Face> FindBadFaces(Body body)
        {
            return Static.FindBadFaces(body);
        }

        /// <summary>
        /// Offsets the body faces.
        /// </summary>
        /// <param name="body">The body to offset.</param>
        /// <param name="faces">The faces to be offseted</param>
        /// <param name="offsetDistance">The offset distance.</param>
        /// <param name="errorInfo">The error info if the operation fails.</param>
        /// <returns>true if succeeds;false otherwise</returns>
        public static bool OffsetBodyFaces(Body body, IList<Face> faces, double offsetDistance, out OffsetErrorInfo errorInfo)
        {
            return Static.OffsetBodyFaces(body, faces, offsetDistance, out errorInfo);
        }

        /// <summary>
        /// Offsets the body faces.
        /// </summary>
        /// <param name="body">The body to offset.</param>
        /// <param name="faces">The faces to be offseted</param>
        /// <param name="offsetDistance">The offset distance.</param>
        /// <param name="tolerance">The tolerance:  Must be larger value than the LinearResolution.  If this
        /// is small value, it may take a long time to process the command.</param>
        /// <param name="errorInfo">The error info if the operation fails.</param>
        /// <returns>true if succeeds;false otherwise</returns>
        public static bool OffsetBodyFaces(Body body, IList<Face> faces, double offsetDistance, double tolerance, out OffsetErrorInfo errorInfo)
        {
            return Static.OffsetBodyFaces(body, faces, offsetDistance, tolerance, out errorInfo);
        }

        /// <summary>
        /// Finds all simple gaps in a body as reported by Modeler
        /// </summary>
        /// <returns>A list of the edges that bound each gap</returns>
        public static IList<IList<Edge>> FindGaps(Body body, double angle = 10, double distance = 0.0001)
        {
            return Static.FindGaps(body, angle, distance);
        }

        /// <summary>
        /// Repair (close) all of the gaps in the given list
        /// </summary>
        /// <param name="body">Body - The body that contains the gaps.  This will be modified to close the gaps</param>
        /// <param name="gaps">A list of the edges that bound the gaps</param>
        /// <param name="angle">Edge Angle. - Tolerance to use for the slope match of the boundary sheets' tip edges</param>
        /// <param name="distance">Edge Distance. - Tolerance to use for the zip distance. This is the maximum distance between the gap edges to fix and therefore create a new patch</param>
        /// <returns>Return value of the operation.</returns>
        public static bool FixGaps(Body body, IList<IList<Edge>> gaps, double angle = 10, double distance = 0.0001)
        {
            return Static.FixGaps(body, gaps, angle, distance);
        }

        /// <summary>
        /// Find and fix all simple gaps in a body as reported by Modeler
        /// </summary>
        /// <param name="body">Body - The body.  </param>
        /// <param name="angle">Edge Angle. - Tolerance to use for the slope match of the boundary sheets' tip edges</param>
        /// <param name="distance">Edge Distance. - Tolerance to use for the zip distance. This is the maximum distance between the gap edges to fix and therefore create a new patch</param>
        /// <returns>Return value of the operation.</returns>
        public static bool FindAndFixGaps(Body body, double angle = 10, double distance = 0.0001)
        {
            return Static.FindAndFixGaps(body, angle, distance);
        }

        /// <summary>
        /// Finds all simple missing faces in a body as reported by Modeler
        /// </summary>
        /// <returns>A list of the edges that bound each missing faces</returns>
        public static IList<IList<Edge>> FindMissingFaces(Body body, double angle = 10, double distance = 0.0001)
        {
            return Static.FindMissingFaces(body, angle, distance);
        }

        /// <summary>
        /// Gets the curves of the intersection between the sheet bodies in the parameters.
        /// </summary>
        /// <param name="iTarget">The target sheet.</param>
        /// <param name="iBlank">The blank sheet.</param>
        /// <returns>The intersection curves between the two bodies.</returns>
        public static ICollection<ITrimmedCurve> GetIntersectionCurves(Body iTarget, Body iBlank)
        {
            return Static.GetIntersectionCurves(iTarget, iBlank);
        }

        /// <summary>
        /// DEPRECATED. Use ModelerOperations.SplitOpenBodywith option arguments.
        /// Splits the body with the tool bodies. To merge planar generated bodies, use the SplitOpenBody version with options argument
        /// </summary>
        /// <param name="sheet">The sheet to BeSubtracted.</param>
        /// <param name="solid">The solid tool.</param>
        /// <param name="splitbodies">The resulting body, beware that the subtracted sheet is included.</param>
        /// <param name="errInfo">The boolean failure (can be null) if the operation fails.</param>
        /// <returns>true if succeeds; otherwise false</returns>
        [Obsolete("Use ModelerOperations.SplitOpenBody")]
        public static bool SplitOpenBody(Body sheet, Body solid,
                                                   ref ICollection<Body> splitbodies, ref BooleanFailureInfo errInfo)
        {
            return Static.SplitOpenBody(sheet, solid, ref splitbodies, ref errInfo);
        }

        /// <summary>
        /// DEPRECATED. Use ModelerOperations.SplitOpenBody with option arguments.
        /// Splits the body with the tool bodies. To merge planar generated bodies, use the SplitOpenBody version with options argument
        /// </summary>
        /// <param name="sheet">The sheet to BeSubtracted.</param>
        /// <param name="solid">The solid tool.</param>
        /// <param name="splitbodies">The resulting body, beware that the subtracted sheet is included.</param>
        /// <returns>true if succeeds; otherwise false</returns>
        [Obsolete("Use ModelerOperations.SplitOpenBody")]
        public static bool SplitOpenBody(Body sheet, Body solid,
                                                  ref ICollection<Body> splitbodies)
        {
            BooleanFailureInfo errInfo = null;
            return Static.SplitOpenBody(sheet, solid, ref splitbodies, ref errInfo);
        }

        /// <summary>
        /// DEPRECATED. Use ModelerOperations.SplitOpenBody with option arguments.
        /// Splits the sheet body with the tool bodies. To merge planar generated bodies, use the SplitOpenBody version with options argument
        /// </summary>
        /// <param name="sheet">The sheet to BeSubtracted.</param>
        /// <param name="tools">The collection solid tools.</param>
        /// <param name="splitbodies">The resulting body, beware that the subtracted sheet is included.</param>
        /// <param name="errInfo">The boolean failure (can be null) if the operation fails.</param>
        /// <returns>true if succeeds; otherwise false</returns>
        [Obsolete("Use ModelerOperations.SplitOpenBody")]
        public static bool SplitOpenBody(Body sheet, ICollection<Body> tools,
                                                   ref ICollection<Body> splitbodies, ref BooleanFailureInfo errInfo)
        {
            return Static.SplitOpenBody(sheet, tools, ref splitbodies, ref errInfo);
        }

        /// <summary>
        /// DEPRECATED. Use ModelerOperations.SplitOpenBody with option arguments.
        /// Splits the sheet body with the tool bodies. To merge planar generated bodies, use the SplitOpenBody version with options argument
        /// </summary>
        /// <param name="sheet">The sheet to split.</param>
        /// <param name="tools">The collection of tools that split the body.</param>
        /// <param name="splitbodies">The initial collection of bodies to be returned, cache it if it contains more bodies that the splitted body.</param>
        /// <returns>true if succeeds; otherwise false</returns>
        [Obsolete("Use ModelerOperations.SplitOpenBody")]
        public static bool SplitOpenBody(Body sheet, ICollection<Body> tools,
                                                  ref ICollection<Body> splitbodies)
        {
            BooleanFailureInfo errInfo = null;
            return Static.SplitOpenBody(sheet, tools, ref splitbodies, ref errInfo);
        }

        /// <summary>
        /// Imprints a plane on a body.
        /// </summary>
        /// <param name="plane">  The plane to imprint on the body.  </param>
        /// <param name="body"> The body on which to imprint the plane.  </param>
        /// <param name="splitEdges"> An output array of split edges that were created.  </param>
        /// <returns> Whether the requested operation succeeded.  </returns>
        public static bool ImprintPlaneOnBody(Plane plane, Body body, ref ICollection<Edge> splitEdges)
        {
            return Static.ImprintPlaneOnBody(plane, body, ref splitEdges);
        }

        /// <summary>
        /// Combines bodies.
        /// </summary>
        /// <param name="bodies">The bodies to combine.</param>
        /// <returns>The combined body collection.</returns>
        /// <remarks>
        /// This function is provided as a caching mechanism over the modeler's boolean operation functions.
        /// </remarks>
        public static ICollection<Body> CombineSolidBodies(ICollection<Body> bodies)
        {
            return Static.CombineSolidBodies(bodies, false);
        }

        /// <summary>
        /// Combine bodies with options, return error info if fails
        /// </summary>
        /// <param name="bodies">The bodies to combine.</param>
        /// <param name="options">The options of the combine operation.</param>
        /// <param name="errorInfo">The boolean failure if the operation fails.</param>
        /// <returns>The combined body collection.</returns>
        public static ICollection<Body> CombineSolidBodies(ICollection<Body> bodies, MergeBodiesOptions options, out BooleanFailureInfo errorInfo)
        {
            return Static.CombineSolidBodies(bodies, options, out errorInfo);
        }

        /// <summary>
        /// Combines bodies.
        /// </summary>
        /// <param name="bodies">The bodies to combine.</param>
        /// <param name="merge">Whether to merge the input bodies. true to merge.</param>
        /// <returns>The combined body collection.</returns>
        /// <remarks>
        /// This legacy function forms the basis for all the UI-oriented boolean operations (i.e., unite,
        /// subtract, and intersect). Use of this function in your scripts or add-ins is supported, but you
        /// may find it more useful to work with the below modeler functions contained in <see
        /// cref="OblaLio.Api.V261.Modeler.ModelerOperations"/> instead:
        /// - <see cref="OblaLio.Api.V261.Modeler.ModelerOperations.SubtractMultiple"/> (to subtract sheets from one body)
        /// - <see cref="OblaLio.Api.V261.Modeler.ModelerOperations.SubtractMultiple"/> (to subtract solids from one body)
        /// - <see cref="OblaLio.Api.V261.Modeler.ModelerOperations.MultipleSolidUnite"/>
        /// - <see cref="OblaLio.Api.V261.Modeler.ModelerOperations.SolidIntersect"/>
        /// 
        /// These newer modeler functions provide better error reporting than this function.
        /// 
        /// This function works best with solids and sheets.
        /// 
        /// Currently, one can unite a capped cone and a flat disk face; however, one cannot subtract a flat
        /// disk from a capped cone. If you attempt to subtract a disk from a capped cone, OblaLio returns an
        /// error: B patch surface is not a cone. One workaround is to offset a flat disk slightly and form a
        /// sheet cone. Then unite the two sheet cones to produce a solid.
        /// </remarks>
        public static ICollection<Body> CombineSolidBodies(ICollection<Body> bodies, bool merge)
        {
            ICollection<Body> results = null;

            RemoteObject.Execute(
                RemoteObject.Access.Write,
                RemoteObject.UseThread.Any,
                delegate { Static.CombineSolidBodies(bodies, merge, out results); }
            );

            return results;
        }

        /// <summary>
        /// Knits the given bodies together
        /// </summary>
        /// <param name="bodies">Body[] input bodies to knit</param>
        /// <param name="opts">KnitOptions</param>
        /// <returns>bodies that are result of knitting (can include input)</returns>
        [Obsolete("Use ModelerOperations.KnitBodies", false)]
        public static ICollection<Body> KnitBodies(ICollection<Body> bodies, KnitOptions opts)
        {
            ICollection<Body> results = null;

            RemoteObject.Execute(
                RemoteObject.Access.Write,
                RemoteObject.UseThread.Any,
                delegate { results = ModelerOperations.KnitBodies(bodies, opts); }
            );

            return results;
        }


        /// <summary>
        /// Revolves the profile curves around an axis to create a body
        /// </summary>
        /// <param name="profileCurves">The profile curves.</param>
        /// <param name="axisOrigin">The axis origin.</param>
        /// <param name="axisDirection">The axis direction.</param>
        /// <param name="angleInDegrees">The angle in degrees.</param>
        /// <returns>The revolved body.</returns>
        public static Body RevolveTrimmedCurves(ICollection<ITrimmedCurve> profileCurves, Point axisOrigin,
                                                Direction axisDirection, double angleInDegrees)
        {
            return Static.RevolveTrimmedCurves(profileCurves, axisOrigin, axisDirection, angleInDegrees);
        }

        /// <summary>
        /// Replace face geometry
        /// </summary>
        public static void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry, ReplaceFaceOptions opts)
        {
            Static.ReplaceFaceGeometry(body, faceToGeometry, opts);
        }

        /// <summary>
        /// Replace the geometry of the given faces. Face tolerance is ignored, you have to set it manually after calling this function if necessary.
        /// </summary>
        /// <param name="body">the body to modify</param>
        /// <param name="faceToGeometry">a list of faces and the new geometries they should have</param>
        /// <param name="allowTopoChanges">whether apdate should allow topology changes of the body</param>
		/// <param name="tolerance">Tolerance to be used for this operation</param>
        /// <param name="allowNonManifold">indicate if body can become non-manifold after the operation</param>
        public static void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry, bool allowTopoChanges, double tolerance, bool allowNonManifold)
        {
            Static.ReplaceFaceGeometry(body, faceToGeometry, allowTopoChanges, tolerance, allowNonManifold);
        }


        /// <summary>
        /// Replace the geometry of the given faces. Face tolerance is ignored, you have to set it manually after calling this function if necessary.
        /// </summary>
        /// <param name="body">the body to modify</param>
        /// <param name="faceToGeometry">a list of faces and the new geometries they should have</param>
        /// <param name="allowTopoChanges">whether apdate should allow topology changes of the body</param>
        /// <param name="tolerance">Tolerance to use</param>
        public static void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry, bool allowTopoChanges, double tolerance)
        {
            Static.ReplaceFaceGeometry(body, faceToGeometry, allowTopoChanges, tolerance, false);
        }

        /// <summary>
        /// Replace the geometry of the given faces. Face tolerance is ignored, you have to set it manually after calling this function if necessary.
        /// </summary>
        /// <param name="body">the body to modify</param>
        /// <param name="faceToGeometry">a list of faces and the new geometries they should have</param>
        /// <param name="allowTopoChanges">whether apdate should allow topology changes of the body</param>
        public static void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry, bool allowTopoChanges)
        {
            Static.ReplaceFaceGeometry(body, faceToGeometry, allowTopoChanges, Accuracy.LinearResolution, false);
        }

        /// <summary>
        /// Replace the geometry of the given faces. Face tolerance is ignored, you have to set it manually after calling this function if necessary.
        /// </summary>
        /// <param name="body">the body to modify</param>
        /// <param name="faceToGeometry">a list of faces and the new geometries they should have</param>
        public static void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry)
        {
            Static.ReplaceFaceGeometry(body, faceToGeometry, true, Accuracy.LinearResolution, false);
        }

        /// <summary>
        /// Blend matching faces
        /// </summary>
        /// <deprecated> Use BlendFaces(body, leftSupport, rightSupport, double radius, Point helpPoint)</deprecated>
        /// <param name="body">the target body for the blending</param>
        /// <param name="leftSupports">the collection of the left faces to blend</param>
        /// <param name="rightSupports">the collection of the right faces to blend</param>
        /// <param name="radius">the radius and the order for the blending</param>
        public static List<Face> BlendFaces(Body body, ICollection<Face> leftSupports, ICollection<Face> rightSupports, double radius)
        {
            return Static.BlendFaces(body, leftSupports, rightSupports, radius, false, OblaLio.Api.V4.Geometry.Point.Create(0.0, 0.0, 0.0));
        }

        /// <summary>
        /// Blend matching faces, using a point to control the location of the blending vertex
        /// </summary>
        /// <param name="body">the target body for the blending</param>
        /// <param name="leftSupports">the collection of the left faces to blend</param>
        /// <param name="rightSupports">the collection of the right faces to blend</param>
        /// <param name="radius">the radius and the order for the blending</param>
        /// <param name="helpPoint">the point to control the location of blending vertex</param>
        public static List<Face> BlendFaces(Body body, ICollection<Face> leftSupports, ICollection<Face> rightSupports, double radius, Point helpPoint)
        {
            return Static.BlendFaces(body, leftSupports, rightSupports, radius, true, helpPoint);
        }

        /// <summary>
        /// Finds topological errors in bodies.
        /// </summary>
        /// <param name="entities">Individual bodies to check. This parameter can be null</param>
        /// <param name="options">Options object that specifies what kind of messages we are interested in and other properties that govern the process.</param>
        /// <returns> The list of defects that were found by the modeler's inspector function.  This object can be input to <see
        /// cref="OblaLio.Api.V261.Unsupported.EditOperations.RepairBody"/>
        /// </returns>
        public static InspectResult InspectModel(
            ICollection<OblaLio.Api.V4.Modeler.Topology> entities,
            InspectOptions options)
        {
            return Static.Inspect(entities, options);
        }

        /// <summary>
        /// Finds topological errors in bodies.
        /// </summary>
        /// <remarks>
        /// This function is much like <see
        /// cref="OblaLio.Api.V261.Unsupported.EditOperations.InspectModel(ICollection,
        /// InspectOptions)"/>,
        /// but can inspect a single body, too.
        /// </remarks>
        /// <param name="entity"> Individual body to check.  Can't be null  </param>
        /// <param name="options"> Options object that specifies what kind of messages we are interested
        /// in and other properties that govern the process.  </param>
        /// <returns> The list of defects that were found by the modeler's inspector function.  This object
        /// can be input to <see cref="OblaLio.Api.V261.Unsupported.EditOperations.RepairBody"/> </returns>
        public static InspectResult InspectModel(OblaLio.Api.V4.Modeler.Topology entity,
                                                 InspectOptions options)
        {
            return Static.Inspect(entity, options);
        }

        /// <summary>
        /// Correct the defects found by CheckModel function.
        /// </summary>
        /// <param name="defects"> The list of check errors returned by CheckModel function.  </param>
        public static void RepairBody(ICollection<OblaLio.Api.V261.Modeler.CheckMessage> defects)
        {
            Static.RepairBody(defects);
        }

        /// <summary>
        /// Upgrade the precision of edges, to obtain higher accuracy on edges with tolerant regions
        /// </summary>
        /// <param name="body">Solid to fix</param>
        /// <returns>True when the repair was sucessful</returns>
        public static bool FixInexactEdges(Body body)
        {
            return Static.FixInexactEdges(body);
        }

        /// <summary>
        /// Get Modeler body or entity id from body or entity
        /// </summary>
        /// <param name="entity"> The entity (body/edge/face and etc) to query value from  </param>
        /// <returns>An unique identifer of the entity</returns>
        public static int GetModelerId(Topology entity)
        {
            int val = -1;

            RemoteObject.Execute(
                RemoteObject.Access.Write,
                RemoteObject.UseThread.Any,
                delegate { val = Static.GetModelerId(entity); }
                );

            return val;
        }


        /// <summary>
        /// Saves the given body to the given path.
        /// </summary>
        /// <param name="bodies">The bodies to be saved</param>
        /// <param name="format">The format used to save the body</param>
        /// <param name="path">Destination path to save the body.</param>
        public static void SaveBodies(ICollection<Body> bodies, BodySaveFormat format, string path)
        {
            RemoteObject.Execute(
               RemoteObject.Access.Write,
               RemoteObject.UseThread.Any,
               delegate { Static.SaveBodies(bodies, format, path); }
               );
        }

        /// <summary>
        /// Executes a sweep or skin operation on the chain using the given path.
        /// </summary>
        /// <param name="chain">The profile to extrude. This can input for a sweep or a skin, although only one chain allowed for a sweep.</param>
        /// <param name="path">If not null, the path to extrude the profile along.  This is the normal case.  </param>
        /// <param name="options">Contains the options to use for the sweep operation.</param>
        /// <returns>A data structure containing the results of the sweep. This is not a public type, and is just passed into accessor functions.</returns>
        public static SweepOutcome SweepChain(ICollection<ITrimmedCurve> chain, ICollection<ITrimmedCurve> path,
                                              SweepOptions options)
        {
            return Static.SweepChain(chain, path, options);
        }

        /// <summary>
        /// Computes the volume of a solid body
        /// </summary>
        /// <param name="body">the solid body</param>
        /// <param name="precision">the tolerance. For instance .001 will include too small face</param>
        /// <param name="volume">the volume of the body.</param>
        /// <param name="center">the center of the volume.</param>
        /// <returns>true if the computation succeeds; otherwise false</returns>
        public static bool ComputeVolume(Body body, double precision, out double volume, out Point center)
        {
            center = Point.Origin;
            volume = 0.0;

            var vol = 0.0;
            var ctr = Point.Origin;
            var ok = false;

            RemoteObject.Execute(
             RemoteObject.Access.Write,
             RemoteObject.UseThread.Any,
             delegate { ok = (Static.ComputeVolume(body, precision, out vol, out ctr)); }
            );

            if (ok)
            {
                volume = vol;
                center = ctr;
            }

            return ok;
        }


        /// <summary>
        /// Creates a wire body from the given curve segment.
        /// The given segment must be contained in and unbroken (by selection).
        /// Returns null if a wire body cannot be created from the given segment.
        /// You may pass true if you want to create a wire body with discontinuities.
        /// </summary>
        public static Body CreateWireBody(ITrimmedCurve segment, bool allowDiscontinuities)
        {
            return Static.CreateWireBody(segment, allowDiscontinuities);
        }

        #region Recognition
        /// <summary>
        /// Recognition methods for the Body, such as logos.
        /// </summary>
        public class Recognition
        {
            /// <summary>
            /// Computes the holes of a sheet body
            /// </summary>
            /// <param name="body"> The body analyzed to explore its holes</param>
            /// <param name="fitError"> The error allowed to find the holes</param>
            /// <returns>List of holes represented by a circular list of edges, an emtpy list is returned if no holes are found</returns>
            public static List<List<Edge>> FindSheetHoles(Body body, double fitError)
            {
                List<List<Edge>> oHoles = new FastIndexList<List<Edge>>();

                Static.FindSheetHoles(body, fitError, ref oHoles);
                return oHoles;
            }

            /// <summary>
            /// Computes the bolt holes of a solid body
            /// </summary>
            /// <param name="body"> The body analyzed to explore its holes</param>
            /// <param name="maxRadiusCutoff"> The max radius of the outer cylinder of the hole to be allowed (helps to skip biiig holes regarding the model size) </param>
            /// <param name="fitError"> The error allowed to consider the geometries</param>
            /// <returns>List of holes represented by a circular list of edges, an emtpy list is returned if no holes are found</returns>
            public static List<List<Face>> FindBoltHoles(Body body, double maxRadiusCutoff, double fitError)
            {
                List<List<Face>> bolts = new FastIndexList<List<Face>>();

                Static.FindBoltHoles(body, maxRadiusCutoff, fitError, ref bolts);
                return bolts;
            }

            /// <summary>
            /// Computes the logos of a body
            /// </summary>
            /// <param name="body">The body </param>
            /// <param name="minHeight">the minimal height of the logo </param>
            /// <param name="maxHeight">the maximal height of the logo</param>
            /// <param name="maxFilletRadioAsSharp"> the maximum fillet/chamfer size of a sharp edge</param>
            /// <param name="fitError"> The error allowed to recognize</param>
            /// <returns>The collection of faces composing a logo.</returns>
            public static List<List<Face>> FindLogos(Body body, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError)
            {
                List<List<Face>> oLogos = new FastIndexList<List<Face>>();

                Static.FindLogos(body, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, ref oLogos);

                return oLogos;
            }

            /// <summary>
            /// Computes the logos based on the knowledge of a body's tessellation
            /// </summary>
            /// <param name="knownTess">the knowledge of the tessellation</param>
            /// <param name="minHeight">The minimum height for a logo.</param>
            /// <param name="maxHeight">The maximum height for a logo.</param>
            /// <param name="maxFilletRadioAsSharp">The maximum fillet radio for a logo.</param>
            /// <param name="fitError">The allowed error for finding a logo.</param>
            /// <returns>The collection of faces composing a logo.</returns>
            public static List<List<Face>> FindLogos(IDictionary<IFace, IFaceInfo> knownTess, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError)
            {
                var oLogos = new List<List<Face>>();

                Static.FindLogos(knownTess, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, ref oLogos);

                return oLogos;
            }

            /// <summary>
            /// Computes the logos based on the knowledge of a body faces
            /// </summary>
            /// <param name="faces">The faces to analyze</param>
            /// <param name="minHeight">The minimum height for a logo.</param>
            /// <param name="maxHeight">The maximum height for a logo.</param>
            /// <param name="maxFilletRadioAsSharp">The maximum fillet radio for a logo.</param>
            /// <param name="fitError">The allowed error for finding a logo.</param>
            /// <returns>The collection of faces composing a logo.</returns>
            public static List<List<Face>> FindLogos(ICollection<Face> faces, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError)
            {
                var oLogos = new List<List<Face>>();

                Static.FindLogos(faces, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, ref oLogos);

                return oLogos;
            }

            /// <summary>
            /// Computes the helixes (thread) of a body
            /// </summary>
            /// <param name="inTheseEdges">The faces to analyze</param>
            /// <param name="minRadius">The minimum radius for an helix to recognize.</param>
            /// <param name="maxRadius">The maximum radius for an helix to recognize.</param>
            /// <param name="fitRadiusError">The allowed error for finding an helix.</param>
            /// <returns>The recognized helix curves, each with the edges it was made from.</returns>
            public static List<Pair<ITrimmedCurve, ICollection<Edge>>> FindHelixes(ICollection<Edge> inTheseEdges,
                                   double minRadius, double maxRadius, double fitRadiusError)
            {
                var helixes = new List<Pair<ITrimmedCurve, ICollection<Edge>>>();

                // Convert edges to modeler edges
                var inModelerEdges = new List<OblaLio.Modeler.IEdge>();
                foreach (var edge in inTheseEdges)
                {
                    inModelerEdges.Add(edge.RawSubject);
                }

                ICollection<Pair<OblaLio.Geometry.IModelerHelixCurve, ICollection<OblaLio.Modeler.IEdge>>> helixesAndProgenitors = new List<Pair<OblaLio.Geometry.IModelerHelixCurve, ICollection<OblaLio.Modeler.IEdge>>>();

                Static.FindHelixes(inModelerEdges, minRadius, maxRadius, fitRadiusError, ref helixesAndProgenitors);

                foreach (Pair<OblaLio.Geometry.IModelerHelixCurve, ICollection<OblaLio.Modeler.IEdge>> pair in helixesAndProgenitors)
                {
                    ITrimmedCurve theCurve = null;
                    if (pair.First != null)
                    {
                        OblaLio.Geometry.IModelerHelixCurve modelerHelix = pair.First;
                        theCurve = TrimmedCurve.Wrap(OblaLio.Geometry.TrimmedCurve.Create(modelerHelix, modelerHelix.GetInterval()));
                    }

                    List<Edge> theEdges = new List<Edge>();
                    foreach (var edge in pair.Second)
                    {
                        theEdges.Add(Edge.Wrap(edge));
                    }

                    helixes.Add(new Pair<ITrimmedCurve, ICollection<Edge>>(theCurve, theEdges));
                }

                return helixes;
            }
        }
        #endregion

        #region Hidden-UnsupportedBodyMethods

        internal class UnsupportedBodyMethodsStatic : RemoteStatic
        {
            public ICollection<ITrimmedCurve> ProjectPlanarLines(ICollection<Face> targetFaces,
                                                                 ICollection<ITrimmedCurve> trimmedCurves,
                                                                 Direction dir,
                                                                 double distance, Plane plane)
            {
                Argument.ObjectIsNotNull("targetFaces", targetFaces);
                Argument.CollectionIsNotEmpty("targetFaces", targetFaces);
                Argument.ObjectIsNotNull("trimmedCurves", trimmedCurves);
                Argument.CollectionIsNotEmpty("trimmedCurves", trimmedCurves);
                Argument.DirectionIsNotZero("dir", dir);
                if (trimmedCurves.Any(c => (c.Geometry is PointCurve)))
                {
                    throw new ArgumentException("ProjectPlanarLines(): trimmedCurves cannot contain PointCurves");
                }

                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate
                    {
                        var targets = Face.Unwrap("targetFaces", targetFaces);
                        var curves = TrimmedCurve.Unwrap("trimmedCurves", trimmedCurves);
                        var direction = Direction.Unwrap("dir", dir);
                        ICollection<OblaLio.Geometry.ITrimmedCurve> retVal = BodyMethodsHelper.ProjectPlanarLines(targets, curves, direction, distance, plane);
                        return TrimmedCurve.Wrap(retVal);
                    }
                    );
            }

            /// <summary>
            /// Create bodies from a list of facets. Facets are triangles defined by 3 3DPoints each. (i.e. every 3 points represents a triangle), therefore
            /// the count of the point list must be a multiple of 3.
            /// </summary>
            /// <param name="vertices">the input vertices.</param>
            /// <returns>The list of bodies. In most cases will return a list composed by a single body</returns>
            public ICollection<Body> CreateFromFacets(IList<Point> vertices)
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate
                    {
                        var modelerVertices = Point.Unwrap("vertices", vertices);
                        OblaLio.Modeler.IBodyRendering[] faceTesses;
                        var bodies = OblaLio.Modeler.DefaultModeler.Modeler.CreateSolidFromFacets(modelerVertices.ToArray(), 1.0, true, null, out faceTesses);
                        return Body.Wrap(bodies);
                    }
                );
            }

            /// <summary>
            /// Finds the bad faces.
            /// </summary>
            /// <param name="body">The body.</param>
            /// <returns>The bad faces</returns>
            public ICollection<Face> FindBadFaces(Body body)
            {
                var nomBody = NominalBody.GetNominalBody(body.Subject);

                if (nomBody == null)
                    return null;

                return (ICollection<Face>)RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate
                    {
                        ICollection<Face> toRet = null;
                        ICollection<INominalFace> faces = null;
                        ICollection<INominalEdge> edges = null;
                        OblaLio.Commands.FindFixHelper.FindBadFaces(nomBody, out faces, out edges, null);
                        if (faces != null)
                        {
                            toRet = new List<Face>(faces.Count);
                            foreach (var face in faces)
                            {
                                toRet.Add(Face.Wrap(face.ModelerFace));
                            }
                        }
                        return toRet;
                    }
                );
            }

            /// <summary>
            /// Fix simple gaps on a body (system picks edges)
            /// </summary>
            /// <param name="body">The body on which to fix the gaps</param>
            /// <param name="angle">The tangent angle on the edges of the gaps</param>
            /// <param name="distance">The distance allowed between the gaps' edges</param>
            /// <return>Wether the fix was successful</return>
            public bool FindAndFixGaps(Body body, double angle, double distance)
            {
                bool ok = false;

                RemoteObject.Execute(
                       RemoteObject.Access.Write,
                       RemoteObject.UseThread.Any,
                       delegate
                       {
                           var theBody = Body.Unwrap("body", body);
                           var nomBody = NominalBody.GetNominalBody(theBody);
                           using (var transaction = new Transaction())
                           {
                               try
                               {
                                   var newEdges = FindHelper.FindGaps(theBody, AngleHelper.ToRadians(angle), distance);
                                   if (newEdges.Any())
                                   {
                                       if (nomBody != null)
                                       {
                                           BodyTracker tracker = new BodyTracker(nomBody);

                                           using (new BufferedTrackerBlock(tracker))
                                           {
                                               foreach (var gapEdges in newEdges)
                                               {
                                                   FillHelper.ZipEdges(theBody, gapEdges, AngleHelper.ToRadians(angle), distance, tracker);
                                               }
                                           }
                                       }
                                       else
                                       {
                                           foreach (var gapEdges in newEdges)
                                           {
                                               FillHelper.ZipEdges(theBody, gapEdges, AngleHelper.ToRadians(angle), distance);
                                           }
                                       }

                                       transaction.Commit();
                                   }
                                   ok = true;
                               }
                               catch
                               {
                                   ok = false;
                               }
                           }
                       }
                   );
                return ok;
            }

            /// <summary>
            /// Fix simple gaps on a body (user picks edges)
            /// </summary>
            /// <param name="body">The body on which to fix the gaps</param>
            /// <param name="gaps">The list of chosen-by-user gaps</param>
            /// <param name="angle">The tangent angle on the edges of the gaps</param>
            /// <param name="distance">The distance allowed between the gaps' edges</param>
            /// <return>Wether the fix was successful</return>
            public bool FixGaps(Body body, IList<IList<Edge>> gaps, double angle, double distance)
            {
                bool ok = false;

                RemoteObject.Execute(
                    RemoteObject.Access.Write,
                    RemoteObject.UseThread.Any,
                    delegate
                    {
                        var theBody = Body.Unwrap("body", body);
                        var nomBody = NominalBody.GetNominalBody(theBody);
                        using (var transaction = new Transaction())
                        {
                            try
                            {
                                if (gaps.Any())
                                {
                                    // unwrap the gaps
                                    var modelerEdgesToZip = new List<List<OblaLio.Modeler.IEdge>>();

                                    foreach (var gap in gaps)
                                    {
                                        var theEdges = new List<OblaLio.Modeler.IEdge>();

                                        foreach (var e in gap)
                                            theEdges.Add(Edge.Unwrap("edge", e));

                                        modelerEdgesToZip.Add(theEdges);
                                    }

                                    if (nomBody != null)
                                    {
                                        BodyTracker tracker = new BodyTracker(nomBody);

                                        using (new BufferedTrackerBlock(tracker))
                                        {
                                            foreach (var gapEdges in modelerEdgesToZip)
                                            {
                                                FillHelper.ZipEdges(theBody, gapEdges, AngleHelper.ToRadians(angle), distance, tracker);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (var gapEdges in modelerEdgesToZip)
                                        {
                                            FillHelper.ZipEdges(theBody, gapEdges, AngleHelper.ToRadians(angle), distance);
                                        }
                                    }

                                    transaction.Commit();
                                }
                                ok = true;
                            }
                            catch
                            {
                                ok = false;
                            }
                        }
                    }
                );
                return ok;
            }

            public bool FixInexactEdges(Body body)
            {
                bool ok = false;
                OblaLio.Modeler.ISolidBody theBody = Body.Unwrap("body", body);
                INominalBody nomBody = NominalBody.GetNominalBody(theBody);

                RemoteObject.Execute(
                    RemoteObject.Access.Write,
                    RemoteObject.UseThread.Any,
                    delegate
                    {
                        using (var transaction = new Transaction())
                        {
                            if (nomBody != null)
                            {
                                BodyTracker tracker = new BodyTracker(nomBody);

                                using (new BufferedTrackerBlock(tracker))
                                {
                                    ok = DefaultModeler.Modeler.OptimizeEdgesPrecision(theBody, tracker);
                                }
                            }
                            else
                            {
                                ok = DefaultModeler.Modeler.OptimizeEdgesPrecision(theBody);
                            }

                            if (ok)
                                transaction.Commit();
                        }
                    }
                );
                return ok;
            }

            /// <summary>
            /// Offsets the body faces.
            /// </summary>
            /// <param name="body">The body to offset.</param>
            /// <param name="faces">The faces to be offseted</param>
            /// <param name="offsetDistance">The offset distance.</param>
            /// <param name="errorInfo">The error info if the operation fails.</param>
            /// <returns>true if succeeds;false otherwise</returns>
            public bool OffsetBodyFaces(Body body, IList<Face> faces, double offsetDistance, out OffsetErrorInfo errorInfo)
            {
                return OffsetBodyFaces(body, faces, offsetDistance, Accuracy.LinearResolution, out errorInfo);
            }


            /// <summary>
            /// Offsets the body faces.
            /// </summary>
            /// <param name="body">The body to offset.</param>
            /// <param name="faces">The faces to be offseted</param>
            /// <param name="offsetDistance">The offset distance.</param>
            /// <param name="tolerance">The tolerance:  Must be larger value than the LinearResolution.  If this
            /// is small value, it may take a long time to process the command.</param>
            /// <param name="errorInfo">The error info if the operation fails.</param>
            /// <returns>true if succeeds;false otherwise</returns>
            public bool OffsetBodyFaces(Body body, IList<Face> faces, double offsetDistance, 
                double tolerance, out OffsetErrorInfo errorInfo)
            {
                var ok = false;
                errorInfo = null;
                var ei = (OblaLio.Modeler.OffsetErrorInfo)null;

                RemoteObject.Execute(
                    RemoteObject.Access.Write,
                    RemoteObject.UseThread.Any,
                    delegate
                    {
                        var theBody = Body.Unwrap("body", body);
                        var nomBody = NominalBody.GetNominalBody(theBody);

                        ICollection<OblaLio.Modeler.IFace> unwrappedFaces = null;
                        if (faces != null)
                            unwrappedFaces = Face.Unwrap("faces", faces);
                        else
                            unwrappedFaces = theBody.Faces;

                        ICollection<KeyValuePair<OblaLio.Modeler.IFace, double>> offsetModelerFaces =
                            new List<KeyValuePair<OblaLio.Modeler.IFace, double>>();

                        foreach (var face in unwrappedFaces)
                        {
                            offsetModelerFaces.Add(new KeyValuePair<OblaLio.Modeler.IFace, double>(face, offsetDistance));
                        }

                        try
                        {
                            var options = new OblaLio.Modeler.OffsetBodyFacesOptions();
                            options.Tolerance = tolerance;

                            if (nomBody != null)
                            {
                                BodyTracker tracker = new BodyTracker(nomBody);
                                using (var buffTracker = new OblaLio.Modeler.BufferedTrackerBlock(tracker))
                                    ok = DefaultModeler.Modeler.OffsetBodyFaces(theBody, offsetModelerFaces, options, out ei, tracker);
                            }
                            else
                            {
                                ok = DefaultModeler.Modeler.OffsetBodyFaces(theBody, offsetModelerFaces, options, out ei);
                            }
                        }
                        catch
                        {
                        }
                    });

                if (ei != null)
                {
                    errorInfo = OffsetErrorInfo.Wrap(ei);
                }

                return ok;
            }

            /// <summary>
            /// Finds all simple gaps in a body as reported by Modeler
            /// </summary>
            /// <returns>A list of the edges that bound each gap</returns>
            public IList<IList<Edge>> FindGaps(Body body, double angle, double distance)
            {
                var results = new List<IList<Edge>>();

                RemoteObject.Execute(
                    RemoteObject.Access.Write,
                    RemoteObject.UseThread.Any,
                    delegate
                    {
                        var theBody = Body.Unwrap("body", body);

                        try
                        {
                            var gaps = FindHelper.FindGaps(theBody, AngleHelper.ToRadians(angle), distance);
                            if (gaps.Any())
                            {
                                foreach (var gap in gaps)
                                {
                                    var gapEdges = new List<Edge>();
                                    foreach (var e in gap)
                                        gapEdges.Add(Edge.Wrap(e));

                                    results.Add(gapEdges);
                                }
                            }
                        }
                        catch
                        {
                            results.Clear();
                        }
                    }
                );

                return results;
            }

            /// <summary>
            /// Finds all simple missing faces in a body as reported by Modeler
            /// </summary>
            /// <returns>A list of the edges that bound each missing face</returns>
            public IList<IList<Edge>> FindMissingFaces(Body body, double angle, double distance)
            {
                var results = new List<IList<Edge>>();

                RemoteObject.Execute(
                    RemoteObject.Access.Write,
                    RemoteObject.UseThread.Any,
                    delegate
                    {
                        var theBody = Body.Unwrap("body", body);

                        try
                        {
                            var missingFaces = FindHelper.FindMissingFaces(theBody, AngleHelper.ToRadians(angle), distance);
                            if (missingFaces.Any())
                            {
                                foreach (var mFace in missingFaces)
                                {
                                    var mFaceEdges = new List<Edge>();
                                    foreach (var e in mFace)
                                        mFaceEdges.Add(Edge.Wrap(e));

                                    results.Add(mFaceEdges);
                                }
                            }
                        }
                        catch
                        {
                            results.Clear();
                        }
                    }
                );

                return results;
            }

            /// <summary>
            /// Stitches the bodies together.
            /// </summary>
            /// <param name="bodies">The bodies to stitch.</param>
            /// <param name="resultbodies">The collection receiving the stitched bodies.</param>
            /// <param name="tolerance">The stitching tolerance.</param>
            /// <param name="tracker">The tracker to use during the operation.</param>
            public void StitchBodies(ICollection<OblaLio.Modeler.ISolidBody> bodies,
                                              ICollection<OblaLio.Modeler.ISolidBody> resultbodies, double tolerance, Tracker tracker)
            {
                using (var modTracker = new BufferedTrackerBlock(tracker != null ? tracker.InternalTracker : null))
                {
                    using (var transaction = new Transaction())
                    {
                        ICollection<OblaLio.Modeler.ISolidBody> stitchedBodies = null;
                        DefaultModeler.Modeler.StitchBodies(bodies, out stitchedBodies, tolerance, modTracker.Tracker);
                        transaction.Commit();
                        modTracker.Commit();

                        foreach (var body in stitchedBodies)
                            resultbodies.Add(body);
                    }
                }
            }

            /// <summary>
            /// Gets the curves of the intersection between the sheet bodies in the parameters.
            /// </summary>
            /// <param name="iTarget">The target sheet.</param>
            /// <param name="iBlank">The blank sheet.</param>
            /// <returns>The intersection curves between the two bodies.</returns>
            public ICollection<ITrimmedCurve> GetIntersectionCurves(Body iTarget, Body iBlank)
            {
                var targetBody = iTarget.Subject;
                var blankBody = iBlank.Subject;

                ICollection<OblaLio.Geometry.ITrimmedCurve> intersections;
                DefaultModeler.Modeler.GetIntersectionCurves(targetBody, blankBody, out intersections);

                ICollection<ITrimmedCurve> result = null;

                if (intersections != null && intersections.Count > 0)
                {
                    result = new List<ITrimmedCurve>();
                    foreach (var cur in intersections)
                    {
                        var trimmedCurve = TrimmedCurve.Wrap(cur);
                        result.Add(trimmedCurve);

                        if (cur is IDisposable)
                            (cur as IDisposable).Dispose();
                    }
                }

                return result;
            }

            /// <summary>
            /// Gets the tessellation info of the given face list.
            /// </summary>
            /// <param name="bodies">The bodies list for the tessellations.</param>
            /// <param name="bodyTess">The output tessellation information.</param>
            public void GetBodiesTessellation(ICollection<KeyValuePair<OblaLio.Modeler.ISolidBody, TessellationOptions2>> bodies,
                                              out ICollection<BodyTessellation> bodyTess, Tracker tracker)
            {
                bodyTess = null;
                ICollection<BodyTessellation> bodyTessIn = null;
                RemoteObject.Execute(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    () => bodyTessIn = BodyTessInDelegate(bodies, tracker)
                );
                bodyTess = bodyTessIn;
            }

            private static ICollection<BodyTessellation> BodyTessInDelegate(
                ICollection<KeyValuePair<OblaLio.Modeler.ISolidBody, TessellationOptions2>> bodies,
                Tracker tracker)
            {
                ICollection<BodyTessellation> ret;

                var modTracker = tracker != null ? tracker.InternalTracker : null;
                using (var trackerBlock = tracker != null ? new BufferedTrackerBlock(modTracker) : null)
                {
                    using (var transaction = tracker != null ? new Transaction() : null)
                    {
                        var bodiesAndInfo = new List<Tuple<OblaLio.Modeler.ISolidBody, OblaLio.Geometry.TessellationInfo, ICollection<KeyValuePair<OblaLio.Modeler.IFace, OblaLio.Geometry.TessellationInfo>>>>();
                        foreach (var pair in bodies)
                        {
                            var body = pair.Key;
                            var options = pair.Value;

                            var facesAndInfo = new List<KeyValuePair<OblaLio.Modeler.IFace, OblaLio.Geometry.TessellationInfo>>();
                            OblaLio.Geometry.TessellationInfo opts = TessellationOptionsHelper.ToInternal(options.BodyOptions());
                            foreach (var or in options.FaceOptions)
                            {
                                var info = TessellationOptionsHelper.ToInternal(or.Value);
                                facesAndInfo.Add(new KeyValuePair<OblaLio.Modeler.IFace, OblaLio.Geometry.TessellationInfo>(or.Key.RawSubject, info));
                            }

                            if (facesAndInfo.Count == body.Faces.Count || options.IgnoreBody)
                                opts = null;
                            bodiesAndInfo.Add(new Tuple<OblaLio.Modeler.ISolidBody, OblaLio.Geometry.TessellationInfo, ICollection<KeyValuePair<OblaLio.Modeler.IFace, OblaLio.Geometry.TessellationInfo>>>(body, opts, facesAndInfo));
                        }
                        ICollection<OblaLio.Modeler.IBodyRendering> retMod;
                        DefaultModeler.Modeler.GetBodiesTessellation(bodiesAndInfo, out retMod);
                        if (transaction != null)
                            transaction.Commit();
                        if (trackerBlock != null)
                            trackerBlock.Commit();

                        ret = new List<BodyTessellation>();
                        for (int i = 0; i < retMod.Count; i++)
                        {
                            var targetBody = bodies.ElementAt(i).Value.TargetBody ?? Body.Wrap(bodies.ElementAt(i).Key);
                            var faceTess = new Dictionary<Face, FaceTessellation>();
                            var modRet = retMod.ElementAt(i);
                            if (modRet != null)
                            {
                                foreach (var or in modRet.FaceRendering)
                                {
                                    var face = new Face(or.Key);
                                    var tess = new FaceTessellation(or.Value);
                                    faceTess[face] = tess;
                                }
                                var br = new BodyTessellation(targetBody, faceTess);
                                ret.Add(br);
                            }
                        }
                    }
                }

                return ret;
            }

            /// <summary>
            /// Finds the holes of a sheet body
            /// </summary>
            /// <param name="body"> The body analyzed to explore its holes</param>
            /// <param name="fitError"> The error allowed to find the holes</param>
            /// <returns>List of holes represented by list of circular lists of edges, an emtpy list is returned if no holes are found</returns>
            internal void FindSheetHoles(Body body, double fitError, ref List<List<Edge>> oHoles)
            {
                var theBody = body.Subject;

                ICollection<ICollection<OblaLio.Modeler.IEdge>> holes = new List<ICollection<OblaLio.Modeler.IEdge>>();
                using (var transaction = new Transaction())
                {
                    var modelerStart = SwissClock.SecondsTick;

                    DefaultModeler.Modeler.FindSheetHoles(theBody, fitError, holes);

                    var modelerEnd = SwissClock.SecondsTick;
                    Trace.WriteLine(string.Format("FindLogo elapsed time : {0} sec (Modeler time, body version)", modelerEnd - modelerStart));


                    foreach (var hole in holes)
                    {
                        var holeList = new List<Edge>();
                        foreach (var e in hole)
                        {
                            var edge = Edge.Wrap(e);
                            holeList.Add(edge);
                        }
                        oHoles.Add(holeList);
                    }

                    transaction.Commit();
                }
            }


            /// <summary>
            /// Finds the bolt holes of a body
            /// </summary>
            /// <param name="body"> The body analyzed to explore its holes</param>
            /// <param name="maxRadiusCutoff"> The max radius of the cylindrical face of the holes </param>
            /// <param name="fitError"> The error allowed to find the holes</param>
            /// <returns>List of holes represented by list of circular lists of edges, an emtpy list is returned if no holes are found</returns>
            public void FindBoltHoles(Body body, double maxRadiusCutoff, double fitError, ref List<List<Face>> bolts)
            {
                var theBody = body.Subject;

                ICollection<ICollection<OblaLio.Modeler.IFace>> boltsOut = new List<ICollection<OblaLio.Modeler.IFace>>();
                using (var transaction = new Transaction())
                {
                    DefaultModeler.Modeler.FindBoltHoles(theBody, maxRadiusCutoff, fitError, boltsOut);

                    foreach (var bolt in boltsOut)
                    {
                        var boltFaces = new FastIndexList<Face>();
                        foreach (var f in bolt)
                        {
                            var face = Face.Wrap(f);
                            boltFaces.Add(face);
                        }
                        bolts.Add(boltFaces);
                    }

                    transaction.Commit();
                }
            }

            /// <summary>
            /// Computes the logos of a body
            /// </summary>
            /// <param name="body">The body </param>
            /// <param name="minHeight">the minimal height of the logo </param>
            /// <param name="maxHeight">the maximal height of the logo</param>
            /// <param name="maxFilletRadioAsSharp"> the maximum fillet/chamfer size of a sharp edge</param>
            /// <param name="fitError"> The error allowed to recognize</param>
            /// <returns>The collection of faces composing a logo.</returns>
            internal void FindLogos(Body body, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError, ref List<List<Face>> oLogos)
            {
                var theBody = body.Subject;

                ICollection<ICollection<OblaLio.Modeler.IFace>> logos = new List<ICollection<OblaLio.Modeler.IFace>>();
                using (var transaction = new Transaction())
                {
                    // measure FindLogo (in Modeler)
                    var modelerStart = SwissClock.SecondsTick;

                    // do the FindLogo (in Modeler)
                    DefaultModeler.Modeler.FindLogos(theBody, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, logos);

                    var modelerEnd = SwissClock.SecondsTick;
                    Trace.WriteLine(string.Format("FindLogo elapsed time : {0} sec (Modeler time, body version)", modelerEnd - modelerStart));

                    foreach (var logo in logos)
                    {
                        var logoList = new List<Face>();
                        foreach (var f in logo)
                        {
                            var face = Face.Wrap(f);
                            logoList.Add(face);
                        }
                        oLogos.Add(logoList);
                    }

                    transaction.Commit();
                }
            }

            /// <summary>
            /// Computes the logos of a face
            /// </summary>
            /// <param name="faces">The faces </param>
            /// <param name="minHeight">the minimal height of the logo </param>
            /// <param name="maxHeight">the maximal height of the logo</param>
            /// <param name="fitError"> The error allowed to consider the geometries</param>
            /// <returns>The collection of faces composing a logo.</returns>
            internal void FindLogos(ICollection<OblaLio.Api.V4.Modeler.Face> faces, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError, ref List<List<OblaLio.Api.V4.Modeler.Face>> oLogos)
            {
                ICollection<ICollection<OblaLio.Modeler.IFace>> logos = new List<ICollection<OblaLio.Modeler.IFace>>();
                using (var transaction = new Transaction())
                {
                    var modelerFaces = new List<OblaLio.Modeler.IFace>();
                    foreach (var face in faces)
                    {
                        modelerFaces.Add(face.RawSubject);
                    }

                    // measure FindLogo (in Modeler)
                    var modelerStart = SwissClock.SecondsTick;

                    // do the FindLogo (in Modeler)
                    DefaultModeler.Modeler.FindLogos(modelerFaces, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, logos);

                    var modelerEnd = SwissClock.SecondsTick;
                    Trace.WriteLine(string.Format("FindLogo elapsed time : {0} sec (modeler time faces version)", modelerEnd - modelerStart));

                    foreach (var logo in logos)
                    {
                        var logoList = new List<OblaLio.Api.V4.Modeler.Face>();
                        foreach (var f in logo)
                        {
                            var face = OblaLio.Api.V4.Modeler.Face.Wrap(f);
                            logoList.Add(face);
                        }
                        oLogos.Add(logoList);
                    }

                    transaction.Commit();
                }
            }

            /// <summary>
            /// Computes the logo based on the knowledge of the body's faces tesselation
            /// </summary>
            /// <param name="knownTess"> The knowledge of tesselation, the entry modeler faces and its faces informations.</param>
            /// <param name="minHeight">the minimal height of the logo </param>
            /// <param name="maxHeight">the maximal height of the logo</param>
            /// <param name="fitError"> The error allowed to consider the geometries</param>
            /// <returns>The collection of faces composing a logo.</returns>
            internal void FindLogos(IDictionary<OblaLio.Modeler.IFace, OblaLio.Modeler.IFaceInfo> knownTess, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError, ref List<List<OblaLio.Api.V4.Modeler.Face>> oLogos)
            {
                ICollection<ICollection<OblaLio.Modeler.IFace>> logos = new List<ICollection<OblaLio.Modeler.IFace>>();
                using (var transaction = new Transaction())
                {
                    // measure FindLogo (in Modeler)
                    var modelerStart = SwissClock.SecondsTick;

                    // do the FindLogo (in Modeler)
                    DefaultModeler.Modeler.FindLogos(knownTess, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, logos);

                    var modelerEnd = SwissClock.SecondsTick;
                    Trace.WriteLine(string.Format("FindLogo elapsed time : {0} sec (Modeler time tess version)", modelerEnd - modelerStart));

                    foreach (var logo in logos)
                    {
                        var logoList = new List<OblaLio.Api.V4.Modeler.Face>();
                        foreach (var f in logo)
                        {
                            var face = OblaLio.Api.V4.Modeler.Face.Wrap(f);
                            logoList.Add(face);
                        }
                        oLogos.Add(logoList);
                    }

                    transaction.Commit();
                }
            }

            /// <summary>
            /// Compute the helixes (threads) of a body
            /// </summary>
            /// <param name="inTheseEdges">The faces to analyze</param>
            /// <param name="minRadius">The minimum radius for an helix to recognize.</param>
            /// <param name="maxRadius">The maximum radius for an helix to recognize.</param>
            /// <param name="fitRadiusError">The allowed error for finding an helix.</param>
            internal void FindHelixes(ICollection<OblaLio.Modeler.IEdge> inTheseEdges, double minRadius, double maxRadius, double fitRadiusError, ref ICollection<Pair<OblaLio.Geometry.IModelerHelixCurve, ICollection<OblaLio.Modeler.IEdge>>> helixesAndProgenitors)
            {
                using (var transaction = new Transaction())
                {
                    DefaultModeler.Modeler.FindHelixes(inTheseEdges, minRadius, maxRadius, fitRadiusError, helixesAndProgenitors);

                    transaction.Commit();
                }
            }

            /// <summary>
            /// Imprints a plane on a body.
            /// </summary>
            /// <param name="plane">  The plane to imprint on the body.  </param>
            /// <param name="body"> The body on which to imprint the plane.  </param>
            /// <param name="splitEdges"> An output array of split edges that were created.  </param>
            /// <returns> Whether the requested operation succeeded.  </returns>
            public bool ImprintPlaneOnBody(Plane plane, Body body, ref ICollection<Edge> splitEdges)
            {
                splitEdges.Clear();
                var theBody = Body.Unwrap("body", body);
                var thePlane = Plane.Unwrap("plane", plane);
                IList<OblaLio.Modeler.IEdge> unwrappedEdges = new List<OblaLio.Modeler.IEdge>();
                try
                {
                    OblaLio.Modeler.ITracker bodyTracker = null;
                    if (DefaultModeler.Modeler.ImprintPlaneOnBody(theBody, thePlane, out unwrappedEdges, bodyTracker))
                    {
                        foreach (var splitEdge in unwrappedEdges)
                        {
                            splitEdges.Add(Edge.Wrap(splitEdge));
                        }
                    }
                }
                catch (Exception)
                {
                }

                return splitEdges.Count > 0;
            }

            /// <summary>
            /// Splits an open body
            /// </summary>
            /// <param name="sheet">The sheet to BeSubtracted.</param>
            /// <param name="tool">The solid tool.</param>
            /// <param name="splitbodies">The resulting body, beware that the subtracted sheet is included.</param>
            /// <param name="errInfo">The boolean failure if the operation fails.</param>
            /// <returns>true if succeeds; otherwise false</returns>
            public bool SplitOpenBody(Body sheet, Body tool,
                                               ref ICollection<Body> splitbodies, ref BooleanFailureInfo errInfo)
            {
                List<Body> tools = new List<Body>();
                tools.Add(tool);
                return SplitOpenBody(sheet, tools, ref splitbodies, ref errInfo);
            }

            /// <summary>
            /// Splits an open body using multiple tools.  To merge planar generated bodies, use the SplitOpenBody version with options argument
            /// </summary>
            /// <param name="sheet">The sheet to BeSubtracted.</param>
            /// <param name="tools">The solid tools.</param>
            /// <param name="splitbodies">The resulting body, beware that the subtracted sheet is included.</param>
            /// <param name="errInfo">The boolean failure if the operation fails.</param>
            /// <returns>true if succeeds; otherwise false</returns>
            public bool SplitOpenBody(Body sheet, ICollection<Body> tools,
                                                ref ICollection<Body> splitbodies, ref BooleanFailureInfo errInfo)
            {
                splitbodies.Clear();
                var theSheet = Body.Unwrap("sheet", sheet);

                List<INominalBody> bodiesToTrack = new List<INominalBody>();

                var nSheet = NominalBodyHelper.GetNominalBody(theSheet);
                if (nSheet != null)
                {
                    bodiesToTrack.Add(nSheet);
                }

                List<OblaLio.Modeler.ISolidBody> wrappedTools = new List<OblaLio.Modeler.ISolidBody>();
                foreach (var item in tools)
                {
                    OblaLio.Modeler.ISolidBody tool = Body.Unwrap("tool", item);
                    var nTool = NominalBodyHelper.GetNominalBody(tool);
                    if (nTool != null)
                    {
                        bodiesToTrack.Add(nTool);
                    }
                    wrappedTools.Add(tool);
                }

                BodyTracker tracker = null;
                if (bodiesToTrack.Count > 0)
                {
                    INominalBody sourceBody = null;
                    var tracked = new List<INominalBody>();
                    foreach (var item in bodiesToTrack)
                    {
                        if (sourceBody == null)
                            sourceBody = item;
                        else
                            tracked.Add(item);
                    }
                    tracker = new BodyTracker(sourceBody, tracked);
                }

                var errInfoWrapped = new OblaLio.Modeler.BooleanFailureInfo();

                IList<OblaLio.Modeler.ISolidBody> resultBodies = new List<OblaLio.Modeler.ISolidBody>();
                try
                {
                    using (tracker != null ? new BufferedTrackerBlock(tracker) : null)
                    {
                        DefaultModeler.Modeler.SplitOpenBody(theSheet, wrappedTools, ref resultBodies, ref errInfoWrapped, tracker);

                        foreach (var wrapped in resultBodies)
                        {
                            var body = OblaLio.Api.V4.Modeler.Body.Wrap(wrapped);
                            splitbodies.Add(body);

                            // body created by modeler for tracking, but hasn't been added into SC's Design tree
                            if (tracker != null && wrapped != theSheet)
                            {
                                DesignBody.Create(Part.Wrap(bodiesToTrack[0].Parent), CaptionHelper.GetName(bodiesToTrack[0], true), body);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                if (errInfo != null)
                    BooleanFailureInfo.Wrap(errInfoWrapped, ref errInfo);

                return (splitbodies.Count > 0);
            }


            /// <summary>
            /// Query the underlying modeler for the id associated with a body or two entities.
            /// </summary>
            /// <param name="entity">The body or entity.</param>
            /// <returns>The id value</returns>
            public int GetModelerId(Topology entity)
            {
                int value = (int)-1;

                if (entity is Body)
                {
                    OblaLio.Modeler.ISolidBody body = Body.Unwrap("entity", entity as Body);
                    if (body == null)
                        return value;
                    OblaLio.Modeler.IBody theBody = body.Body;
                    if (theBody == null)
                        return value;

                    value = ((OblaLio.Modeler.IModelerInternal)theBody).Key.Value;
                }
                else
                {
                    OblaLio.Modeler.ITopology theTopology = Topology.Unwrap("entity", entity);
                    if (theTopology == null)
                        return value;

                    value = ((OblaLio.Modeler.IModelerInternal)theTopology).Key.Value;
                }

                return value;
            }

            /// <summary>
            /// Saves a collection of bodies to a specified file.
            /// </summary>
            /// <param name="bodies">The bodies to be saved</param>
            /// <param name="format">The format used to save the body</param>
            /// <param name="path">Destination path to save the body.</param>
            public void SaveBodies(ICollection<Body> bodies, BodySaveFormat format, string path)
            {
                License.CheckLicenseToExport(path, ExportDataType.Standard);

                var modelerBodies = new List<OblaLio.Modeler.ISolidBody>();
                foreach (var body in bodies)
                    modelerBodies.Add(Body.Unwrap("body", body));

                bool bRet = DefaultModeler.Modeler.CreateModel().SaveBody(path, modelerBodies, new OblaLio.Modeler.ModelerFileSaveOptions(format == BodySaveFormat.Binary));
                if (!bRet)
                    throw Error.OperationFailed;
            }

            /// <summary>
            /// Executes a sweep or skin operation on the list of chains using the given path if given.
            /// </summary>
            /// <param name="chain">The profile to extrude. This can input for a sweep or a skin, although only one chain allowed for a sweep.</param>
            /// <param name="path">If not null, the path to extrude the profile along.  This is the normal case.  </param>
            /// <param name="options">Contains the options to use for the sweep operation.</param>
            /// <returns>A data structure containing the results of the sweep. This is not a public type, and is just passed into accessor functions. </returns>
            public SweepOutcome SweepChain(ICollection<ITrimmedCurve> chain, ICollection<ITrimmedCurve> path,
                                           SweepOptions options)
            {
                Argument.ObjectIsNotNull("chain", chain);
                Argument.CollectionIsNotEmpty("chain", chain);
                Argument.ObjectIsNotNull("path", path);
                Argument.CollectionIsNotEmpty("path", path);

                var toSweep = TrimmedCurve.Unwrap("chain", chain);
                var theSweepPath = TrimmedCurve.Unwrap("path", path);

                return SweepOutcome.Wrap(DefaultModeler.Modeler.CreateModel().ExtrudeSketch(theSweepPath,
                                                                                             toSweep, null,
                                                                                             SweepOptions.UnWrap(
                                                                                                 options), null));
            }

            /// <summary>
            /// Computes the volume of a solid body
            /// </summary>
            /// <param name="body">the solid body</param>
            /// <param name="precision">the tolerance of the computation</param>
            /// <param name="volume">the volume of the body.</param>
            /// <param name="center">the center of the volume.</param>
            /// <returns>true if the computation succeeds; otherwise false</returns>
            public bool ComputeVolume(Body body, double precision, out double volume, out Point center)
            {
                volume = 0.0;
                center = Point.Origin;

                var theBody = Body.Unwrap("body", body);
                double modelerVolume = 0.0;
                var modelerCenter = OblaLio.Geometry.Point3D.Origin;

                if (DefaultModeler.Modeler.ComputeVolume(theBody, precision, ref modelerVolume, ref modelerCenter))
                {
                    center = Point.Wrap(modelerCenter);
                    volume = modelerVolume;
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Combines bodies.
            /// </summary>
            /// <param name="bodies">The bodies to combine.</param>
            /// <returns>The combined body collection.</returns>
            /// <remarks>
            /// This function is provided as a caching mechanism over the modeler's boolean operation functions.
            /// </remarks>
            public ICollection<Body> CombineSolidBodies(ICollection<Body> bodies)
            {
                return CombineSolidBodies(bodies, false);
            }

            public ICollection<Body> CombineSolidBodies(ICollection<Body> bodies, MergeBodiesOptions options, out BooleanFailureInfo errorInfo)
            {
                return CombineSolidBodiesImpl(bodies, options, false, out errorInfo);
            }

            /// <summary>
            /// Combines bodies.
            /// </summary>
            /// <param name="bodies">The bodies to combine.</param>
            /// <param name="merge">true to merge.</param>
            /// <param name="results">The resulting body(s)</param>
            public void CombineSolidBodies(ICollection<Body> bodies, bool merge, out ICollection<Body> results)
            {
                results = CombineSolidBodies(bodies, merge);
            }

            /// <summary>
            /// Combines bodies.
            /// </summary>
            /// <param name="bodies">The bodies to combine.</param>
            /// <param name="merge">true to merge.</param>
            /// <returns>The combined body collection.</returns>
            /// <remarks>
            /// This legacy function forms the basis for all the UI-oriented boolean operations (i.e., unite,
            /// subtract, and intersect). Use of this function in your scripts or add-ins is supported, but you
            /// may find it more useful to work with the below modeler functions contained in <see
            /// cref="OblaLio.Api.V261.Modeler.ModelerOperations"/> instead:
            /// - <see cref="OblaLio.Api.V261.Modeler.ModelerOperations.SubtractMultiple"/> (to subtract sheets from one body)
            /// - <see cref="OblaLio.Api.V261.Modeler.ModelerOperations.SubtractMultiple"/> (to subtract solids from one body)
            /// - <see cref="OblaLio.Api.V261.Modeler.ModelerOperations.MultipleSolidUnite"/>
            /// - <see cref="OblaLio.Api.V261.Modeler.ModelerOperations.SolidIntersect"/>
            /// 
            /// These newer modeler functions provide better error reporting than this function.
            /// 
            /// This function works best with solids and sheets.
            /// 
            /// Currently, one can unite a capped cone and a flat disk face; however, one cannot subtract a flat
            /// disk from a capped cone. If you attempt to subtract a disk from a capped cone, OblaLio returns an
            /// error: B patch surface is not a cone. One workaround is to offset a flat disk slightly and form a
            /// sheet cone. Then unite the two sheet cones to produce a solid.
            /// </remarks>
            public ICollection<Body> CombineSolidBodies(ICollection<Body> bodies, bool merge)
            {
                MergeBodiesOptions mergeOpts = MergeBodiesOptions.Create();
                mergeOpts.Merge = merge;
                BooleanFailureInfo ignore = null;
                return CombineSolidBodiesImpl(bodies, mergeOpts, true, out ignore);
            }

            private ICollection<Body> CombineSolidBodiesImpl(ICollection<Body> bodies, MergeBodiesOptions iOptions, bool allowThrow, out BooleanFailureInfo errorInfo)
            {
                ICollection<Body> result = new FastIndexList<Body>();

                errorInfo = null;
                BodyTracker theBodyTracker = null;
                List<OblaLio.Modeler.ISolidBody> unwrappedToolBodies = new List<OblaLio.Modeler.ISolidBody>();
                OblaLio.Modeler.ISolidBody unwrappedTargetBody = null;
                INominalBody targetBody = null;
                List<INominalBody> toolBodies = new List<INominalBody>();

                foreach (var toBeSubtracted in bodies)
                {
                    OblaLio.Modeler.ISolidBody modelerBody = toBeSubtracted.Subject;

                    if (!modelerBody.IsManifold)
                    {
                        var badEdgeError = new OblaLio.Modeler.BooleanFailureInfo();
                        badEdgeError.ErrorType = OblaLio.Modeler.BooleanFailure.NonManifoldBody;

                        foreach (var edge in modelerBody.Edges)
                        {
                            if (edge.Faces.Count > 2)
                            {
                                badEdgeError.TargetEntities.Add(edge);
                                foreach (var face in edge.Faces)
                                {
                                    if (!badEdgeError.TargetEntities.Contains(face))
                                        badEdgeError.TargetEntities.Add(face);
                                }
                            }
                        }

                        if (allowThrow)
                        {
                            Modeler.BooleanException.Throw(badEdgeError);
                        }
                        else
                        {
                            errorInfo = BooleanFailureInfo.Wrap(badEdgeError);
                            return result;
                        }
                    }

                    var nomBody = NominalBodyHelper.GetNominalBody(modelerBody);
                    if (unwrappedTargetBody == null)
                    {
                        unwrappedTargetBody = modelerBody;
                        if (nomBody != null)
                        {
                            targetBody = nomBody;
                            new OblaLio.UserInterface.BodyAppearanceHelper(nomBody);
                        }
                    }
                    else
                    {
                        unwrappedToolBodies.Add(modelerBody);

                        if (nomBody != null)
                        {
                            toolBodies.Add(nomBody);
                        }
                    }
                }

                if ((targetBody == null) &&
                    unwrappedToolBodies.Any(tool => (NominalBodyHelper.GetNominalBody(tool) != null)))
                {
                    if (allowThrow)
                    {
                        throw OblaLio.Api.V4.Modeler.Body.InconsistentBodies;
                    }
                    else
                    {
                        var error = new OblaLio.Modeler.BooleanFailureInfo();
                        error.ErrorType = OblaLio.Modeler.BooleanFailure.InconsistentBodies;

                        errorInfo = BooleanFailureInfo.Wrap(error);
                        return result;
                    }
                }

                if (targetBody != null)
                {
                    theBodyTracker = new BodyTracker(targetBody, toolBodies);
                }

                var mergeOptions = MergeBodiesOptions.UnWrap(iOptions);

                using (var buffTracker = theBodyTracker != null ? new BufferedTrackerBlock(theBodyTracker) : null)
                {
                    try
                    {
                        using (var transaction = new Transaction())
                        {
                            var modelerStatus = new OblaLio.Modeler.ModelerStatus(true);
                            var boolErrorInfo = new OblaLio.Modeler.BooleanFailureInfo();
                            if (!OblaLio.Modeler.CombineMultipleBodies.ManifoldCombine(
                                unwrappedTargetBody,
                                unwrappedToolBodies,
                                mergeOptions,
                                theBodyTracker,
                                modelerStatus,
                                out boolErrorInfo))
                            {
                                if (allowThrow)
                                {
                                    BooleanException.Throw(boolErrorInfo);
                                }
                                else
                                {
                                    errorInfo = BooleanFailureInfo.Wrap(boolErrorInfo);
                                    return result;
                                }
                            }

                            if (!unwrappedTargetBody.IsDeleted)
                            {
                                if (!unwrappedTargetBody.IsManifold)
                                {
                                    boolErrorInfo.ErrorType =
                                        OblaLio.Modeler.BooleanFailure.ResultNonManifoldBody;

                                    foreach (var edge in unwrappedTargetBody.Edges)
                                    {
                                        if (edge.Faces.Count > 2)
                                        {
                                            boolErrorInfo.TargetEntities.Add(edge);
                                            foreach (var face in edge.Faces)
                                            {
                                                if (!boolErrorInfo.TargetEntities.Contains(face))
                                                    boolErrorInfo.TargetEntities.Add(face);
                                            }
                                        }
                                    }

                                    if (allowThrow)
                                    {
                                        BooleanException.Throw(boolErrorInfo);
                                    }
                                    else
                                    {
                                        errorInfo = BooleanFailureInfo.Wrap(boolErrorInfo);
                                        return result;
                                    }
                                }

                                if (iOptions.Merge)
                                {
                                    unwrappedTargetBody.DeleteMergeableEdges(
                                        unwrappedTargetBody.Edges, theBodyTracker);
                                    unwrappedTargetBody.DeleteMergeableVertices(
                                        unwrappedTargetBody.Vertices, theBodyTracker);
                                }

                                result.Add(Body.Wrap(unwrappedTargetBody));
                            }

                            foreach (var item in unwrappedToolBodies)
                            {
                                OblaLio.Modeler.ISolidBody body = item;

                                if (!body.IsDeleted)
                                {
                                    if (!body.IsManifold)
                                    {
                                        boolErrorInfo.ErrorType =
                                            OblaLio.Modeler.BooleanFailure.ResultNonManifoldBody;

                                        foreach (var edge in body.Edges)
                                        {
                                            if (edge.Faces.Count > 2)
                                            {
                                                boolErrorInfo.TargetEntities.Add(edge);
                                                foreach (var face in edge.Faces)
                                                {
                                                    if (!boolErrorInfo.TargetEntities.Contains(face))
                                                        boolErrorInfo.TargetEntities.Add(face);
                                                }
                                            }
                                        }

                                        if (allowThrow)
                                        {
                                            BooleanException.Throw(boolErrorInfo);
                                        }
                                        else
                                        {
                                            errorInfo = BooleanFailureInfo.Wrap(boolErrorInfo);
                                            return result;
                                        }
                                    }

                                    if (iOptions.Merge)
                                    {
                                        body.DeleteMergeableEdges(body.Edges, theBodyTracker);
                                        body.DeleteMergeableVertices(body.Vertices, theBodyTracker);
                                    }

                                    result.Add(Body.Wrap(item));
                                }
                            }

                            transaction.Commit();
                        }
                        if (buffTracker != null)
                            buffTracker.Commit();
                    }
                    catch (Exception e)
                    {
                        if (buffTracker != null)
                            buffTracker.Cancel();
                        throw e;
                    }
                }

                return result;
            }

            /// <summary>
            /// Replace the geometry of the given faces. Face tolerance is ignored, you have to set it manually after calling this function if necessary.
            /// </summary>
            /// <param name="body">the body to modify</param>
            /// <param name="faceToGeometry">a list of faces and the new geometries they should have</param>
            public void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry, ReplaceFaceOptions options)
            {
                if (faceToGeometry.Count == 0)
                    return;

                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () =>
                                                                                                {
                                                                                                    var theBody = Body.Unwrap("body", body);
                                                                                                    var facesWithGeometriesIn = new List<OblaLio.Modeler.IFaceGeometry>();

                                                                                                    // unwrap the pairs faces-geometries
                                                                                                    foreach (var item in faceToGeometry)
                                                                                                    {
                                                                                                        var face = Face.Unwrap("face", item.Key);
                                                                                                        if (face.Body != theBody)
                                                                                                        {
                                                                                                            throw Body.FacesFromWrongBody;
                                                                                                        }

                                                                                                        var surf = Surface.Unwrap("Surface", item.Value.Surface);
                                                                                                        facesWithGeometriesIn.Add(new OblaLio.Modeler.FaceGeometry(face, surf, item.Value.IsReversed));
                                                                                                    }

                                                                                                    var opts = new OblaLio.Modeler.RepairOptions();
                                                                                                    opts.Tolerance = options.Tolerance;
                                                                                                    opts.AllowNonManifold = options.AllowNonManifold;
                                                                                                    opts.AllowTopologyChanges = options.AllowTopologyChanges;
                                                                                                    opts.CheckRemoteFaceFaceIntersections = options.CheckFaceIntersections;
                                                                                                    opts.RepairSelfIntersections = false;
                                                                                                    opts.AllowLoopChanges = opts.AllowTopologyChanges;
                                                                                                    opts.ProjectModifiedSheetBoundaryEdges = false;
                                                                                                    opts.MergeWithAdjacentFaces = false;
                                                                                                    opts.ModifyAdjacentFaces = true;

                                                                                                    // replace face geometry... no tessellation check
                                                                                                    if (!theBody.ReplaceFaceGeometry(facesWithGeometriesIn, null, null, null, opts, Body.GetBodyTracker(theBody), null))
                                                                                                    {
                                                                                                        throw Error.OperationFailed;
                                                                                                    }
                                                                                                }
                    );
            }

            /// <summary>
            /// Replace the geometry of the given faces. Face tolerance is ignored, you have to set it manually after calling this function if necessary.
            /// </summary>
            /// <param name="body">the body to modify</param>
            /// <param name="faceToGeometry">a list of faces and the new geometries they should have</param>
            /// <param name="allowTopoChanges">whether apdate should allow topology changes of the body</param>
            /// <param name="tolerance">Tolerance to be used for this operation</param>
            /// <param name="allowNonManifold">indicate if body can become non-manifold after the operation</param>
            public void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry, bool allowTopoChanges, double tolerance, bool allowNonManifold)
            {
                var options = new ReplaceFaceOptions();
                options.Tolerance = tolerance;
                options.AllowNonManifold = allowNonManifold;
                options.AllowTopologyChanges = allowTopoChanges;
                ReplaceFaceGeometry(body, faceToGeometry, options);
            }

            /// <summary>
            /// Revolves a trimmed curve to create a solid body.
            /// </summary>
            /// <param name="profileCurves">The profile curves.</param>
            /// <param name="axisOrigin">The axis origin.</param>
            /// <param name="axisDirection">The axis direction.</param>
            /// <param name="angleInDegrees">The angle in degrees.</param>
            /// <returns>The revolved body.</returns>
            public Body RevolveTrimmedCurves(ICollection<ITrimmedCurve> profileCurves, Point axisOrigin, Direction axisDirection, double angleInDegrees)
            {
                var trimmedCurves = TrimmedCurve.Unwrap("profileCurves", profileCurves);
                var unwrappedDirection = new OblaLio.Geometry.Direction(axisDirection.X, axisDirection.Y, axisDirection.Z);
                var unwrappedOrigin = new OblaLio.Geometry.Point3D(axisOrigin.X, axisOrigin.Y, axisOrigin.Z);
                return Body.Wrap(DefaultModeler.Modeler.RevolveProfileCurves(trimmedCurves, unwrappedOrigin, unwrappedDirection, angleInDegrees) as OblaLio.Modeler.ISolidBody);
            }

            /// <summary>
            /// Blend matching faces
            /// </summary>
            /// <param name="body">the target body</param>
            /// <param name="leftSupports">the collection of the left faces to blend</param>
            /// <param name="rightSupports">the collection of the right faces to blend</param>
            /// <param name="radius">radius of blending</param>
            /// <param name="hasPoint">whether the helpPoint is known</param>
            /// <param name="helpPoint">a point to control the location of the blending vertex</param>
            public List<Face> BlendFaces(Body body, ICollection<Face> leftSupports, ICollection<Face> rightSupports, double radius, bool hasPoint, Point helpPoint)
            {
                var theBody = body.Subject;

                var left = new List<OblaLio.Modeler.IFace>();
                foreach (var quilt in leftSupports)
                {
                    left.Add(quilt.RawSubject);
                }

                var right = new List<OblaLio.Modeler.IFace>();
                foreach (var quilt in rightSupports)
                {
                    right.Add(quilt.RawSubject);
                }

                var theConvexity = OblaLio.Modeler.EdgeConvexity.None;
                OblaLio.Geometry.Point3D? thePoint = null;
                if (hasPoint)
                {
                    thePoint = new OblaLio.Geometry.Point3D(helpPoint.X, helpPoint.Y, helpPoint.Z);
                }

                ICollection<OblaLio.Modeler.IFace> blendFaces = null;

                var nBody = NominalBody.GetNominalBody(body.Subject);
                var blendFacesOut = new List<OblaLio.Api.V4.Modeler.Face>();
                if (nBody != null)
                {
                    BodyTracker tracker = new BodyTracker(nBody);
                    using (var buff = new BufferedTrackerBlock(tracker))
                    {
                        using (var transaction = new Transaction())
                        {
                            blendFaces = theBody.BlendFaces(left, right, radius, theConvexity, thePoint, tracker);
                            if (blendFaces != null && blendFaces.Count > 0)
                            {
                                transaction.Commit();
                                buff.Commit();
                            }
                        }
                    }
                }
                else
                {
                    blendFaces = theBody.BlendFaces(left, right, radius, theConvexity, thePoint);
                }

                if (blendFaces == null || blendFaces.Count == 0)
                {
                    throw new Exception("Could not blend");
                }

                foreach (var f in blendFaces)
                {
                    blendFacesOut.Add(Face.Wrap(f));
                }

                return blendFacesOut;
            }

            /// <summary>
            /// Finds topological errors in bodies.
            /// </summary>
            /// <param name="entities">Individual bodies to check. This parameter can be null</param>
            /// <param name="options">Options object that specifies what kind of messages we are interested in and other properties that govern the process.</param>
            /// <returns> The list of defects that were found by the modeler's inspector function.  This object can be input to <see
            /// cref="OblaLio.Api.V261.Unsupported.EditOperations.RepairBody"/></returns>
            public InspectResult Inspect(ICollection<OblaLio.Api.V4.Modeler.Topology> entities, InspectOptions options)
            {
                List<OblaLio.Modeler.ITopology> unwrappedEntities = new List<OblaLio.Modeler.ITopology>();
                foreach (var entity in entities)
                {
                    unwrappedEntities.Add(OblaLio.Api.V4.Modeler.Topology.Unwrap("entity", entity));
                }

                var unwrappedOptions = InspectOptions.UnWrap(options);
                OblaLio.InspectResult outResult = null;

                DefaultModeler.Modeler.Inspect(unwrappedEntities, unwrappedOptions, out outResult);

                if (outResult != null)
                {
                    return InspectResult.Wrap(outResult);
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Finds topological errors in bodies.
            /// </summary>
            /// <param name="entity"> Individual body to check.  Can't be null  </param>
            /// <param name="options"> Options object that specifies what kind of messages we are interested
            /// in and other properties that govern the process.  </param>
            /// <returns> The list of defects that were found by the modeler's inspector function.  This object
            /// can be input to <see cref="OblaLio.Api.V261.Unsupported.EditOperations.RepairBody"/> </returns>
            public InspectResult Inspect(OblaLio.Api.V4.Modeler.Topology entity, InspectOptions options)
            {
                List<OblaLio.Modeler.ITopology> unwrappedEntities = new List<OblaLio.Modeler.ITopology>();
                unwrappedEntities.Add(OblaLio.Api.V4.Modeler.Topology.Unwrap("entity", entity));
                var unwrappedOptions = InspectOptions.UnWrap(options);
                OblaLio.InspectResult outResult = null;

                DefaultModeler.Modeler.Inspect(unwrappedEntities, unwrappedOptions, out outResult);

                if (outResult != null)
                {
                    return InspectResult.Wrap(outResult);
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Correct the defects found by CheckModel function.
            /// </summary>
            /// <param name="defects">The defects.</param>
            public void RepairBody(ICollection<OblaLio.Api.V261.Modeler.CheckMessage> defects)
            {
                //repairing a defect may appear some other defect on another body
                //for this reason we cannot repair at the same time defects that
                //belongs to different bodies
                List<CheckMessage> stuffToRepairForOtherBodies = new List<CheckMessage>();
                Dictionary<INominalBody, List<CheckMessage>> stuffToRepairForTheseBodies = new Dictionary<INominalBody, List<CheckMessage>>();

                foreach (var defectSelection in defects)
                {
                    foreach (var entity in defectSelection.ModelerEntities)
                    {
                        List<OblaLio.Modeler.ITopology> toPassIn = new List<OblaLio.Modeler.ITopology>();

                        INominalBody bodyThatOwnsEntity = null;
                        if (entity is OblaLio.Api.V4.Modeler.Body)
                        {
                            bodyThatOwnsEntity = NominalBody.GetNominalBody((entity as OblaLio.Api.V4.Modeler.Body).Subject);
                        }
                        else
                        {
                            bodyThatOwnsEntity = NominalBody.GetNominalBody(entity.Body.Subject);
                        }

                        toPassIn.Add(OblaLio.Api.V4.Modeler.Topology.Unwrap("entity", entity));
                        CheckMessage checkMessage = new CheckMessage(toPassIn, CheckMessageTypeHelper.GetInternal(defectSelection.Type), CheckMessageTypeHelper.GetInternal(defectSelection.MessageId), defectSelection.ModelerMessage);
                        checkMessage.ScalarValue = defectSelection.ScalarValue;

                        if (bodyThatOwnsEntity != null)
                        {
                            if (!stuffToRepairForTheseBodies.ContainsKey(bodyThatOwnsEntity))
                                stuffToRepairForTheseBodies[bodyThatOwnsEntity] = new List<CheckMessage>();

                            stuffToRepairForTheseBodies[bodyThatOwnsEntity].Add(checkMessage);
                        }
                        else
                        {
                            stuffToRepairForOtherBodies.Add(checkMessage);
                        }
                    }
                }

                var repairOptions = new OblaLio.Modeler.RepairOptions();
                foreach (var treeToRepair in stuffToRepairForTheseBodies)
                {
                    BodyTracker theBodyTracker = new BodyTracker(treeToRepair.Key);
                    using (new BufferedTrackerBlock(theBodyTracker))
                    {
                        DefaultModeler.Modeler.RepairBody(treeToRepair.Value, repairOptions, theBodyTracker);
                    }
                }

                if (stuffToRepairForOtherBodies.Count > 0)
                {
                    DefaultModeler.Modeler.RepairBody(stuffToRepairForOtherBodies, repairOptions);
                }
            }

            /// <summary>
            /// Creates a wire body from the given curve segment.
            /// The given segment must be contained in and unbroken (by selection).
            /// Returns null if a wire body cannot be created from the given segment.
            /// You may pass true if you want to create a wire body with discontinuities.
            /// </summary>
            public Body CreateWireBody(ITrimmedCurve segment, bool allowDiscontinuities)
            {
                Argument.ObjectIsNotNull("segment", segment);
                return RemoteObject.Result(
                    RemoteObject.Access.Write,
                    RemoteObject.UseThread.Any,
                        delegate
                        {
                            var model = DefaultModeler.Modeler.CreateModel();
                            var checkContinuity = DefaultModeler.Modeler.Settings.CheckContinuity;
                            var checkSelfIntersection = DefaultModeler.Modeler.Settings.CheckSelfIntersection;
                            OblaLio.Modeler.ISolidBody food;
                            try
                            {
                                if (allowDiscontinuities)
                                {
                                    DefaultModeler.Modeler.Settings.CheckContinuity = false;
                                    DefaultModeler.Modeler.Settings.CheckSelfIntersection = false;
                                }
                                food = model.CreateCurve(TrimmedCurve.Unwrap("segment", segment));
                            }
                            finally
                            {
                                if (allowDiscontinuities)
                                {
                                    DefaultModeler.Modeler.Settings.CheckContinuity = checkContinuity;
                                    DefaultModeler.Modeler.Settings.CheckSelfIntersection = checkSelfIntersection;
                                }
                            }
                            if (food == null) return null;
                            NewBodies.Add(food);

                            return Body.Wrap(food);
                        });
            }
        }

        #endregion
    }
}
