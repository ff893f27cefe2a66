using System;
using System.Collections.Generic;

namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4;
	public class ModelerOperations
	{
		private static UnsupportedModelerOperationsStatic factory;
		
		private static UnsupportedModelerOperationsStatic Static
		{
			get
			{
				return factory ?? (factory = SingleCall.Create<UnsupportedModelerOperationsStatic>());
			}
		}
		
		/// <summary>
		/// Gets the Id number used in modeler
		/// </summary>
		/// <param name="entity">A topology type entity of the Modeler library.</param>
		/// <returns>Combined index id with flags for Body, Region, Shell or Face</returns>
		public static int GetModelerId(OblaLio.Api.V4.Modeler.Topology entity)
		{
			int id = -1;
			RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate 
			        	{
			        		id = Static.GetModelerId(entity);
			        	});
			return id; 
		}
		
		/// <summary>
		///Gets the Id number used in modeler
		/// </summary>
		/// <param name="entity">A topology type entity of the Modeler library.</param>
		/// <returns>Combined index id with flags for Body, Region, Shell or Face</returns>
		public static int GetModelerId(DocObject entity)
		{
			int id = -1;
			RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate 
			        	{
			        		id = Static.GetModelerId(entity);
			        	});
			return id; 
		}
		
		public static event EventHandler<EventArgs> Interrupted
		{
			add 
			{ 
				Static.Add_ModelerInterrupted(new EventHandlerShim<EventArgs>(value));
			}
			remove 
			{ 
				Static.Remove_ModelerInterrupted(new EventHandlerShim<EventArgs>(value));
			}
		}
		
		/// <summary>
		/// This method will interrupt an active Modeler by signalling the active abort flag
		/// which is watched in many of the operations.
		/// </summary>
		public static void InterruptModeler()
		{
			Static.InterruptModeler();
		}
		
		/// <summary>
		/// This method will interrupt an active Modeler by signalling the active abort flag
		/// which is watched in many of the operations. It then waits for that modeler process to 
		/// end.
		/// </summary>
		public static void InterruptModelerAndWait()
		{
			Static.InterruptModelerAndWait();
		}
		
		/// <summary>
		/// Thicken makes a new sheet page offset from a input face using the specified distance.
		/// </summary>
		public static bool Thicken(OblaLio.Api.V4.Modeler.Body body, double distance, out ThickenErrorInfo errinfo)
		{
			return Static.Thicken(body, distance, false, 1e-05, out errinfo);
		}
		
		/// <summary>
		/// Thicken makes a new sheet page offset from a input face using the specified distance.
		/// </summary>
		public static bool Thicken(OblaLio.Api.V4.Modeler.Body body, double distance, bool bothsides, out ThickenErrorInfo errinfo)
		{
			return Static.Thicken(body, distance, bothsides, 1e-05, out errinfo);
		}
		
		/// <summary>
		///  Thicken makes a new sheet page offset from a input face using the specified distance.
		/// </summary>
		/// <param name="body">The sheet body</param>
		/// <param name="distance">distance to the thicken the sheet body. Can be both positive and negative depending on the surface normal of the picked surface.</param>
		/// <param name="bothsides">
		///  determines whether the offset is performed on both sides of the surface, i.e. if bothsides is false, the offset is performed only on the  left hand side of the surface, 
		///  and the sign of <paramref name="distance"/> determines whether it is on the surface normal side or the opposite side.
		/// </param>
		/// <param name="tolerance">user-defined sheet thickening tolerance</param>
		/// <param name="errinfo">outputs error information, if the thickening has failed</param>
		///  <returns></returns>
		public static bool Thicken(OblaLio.Api.V4.Modeler.Body body, double distance, bool bothsides, double tolerance, out ThickenErrorInfo errinfo)
		{
			return Static.Thicken(body, distance, bothsides, tolerance, out errinfo);
		}
		
		/// <summary>
		/// Knits a group of open bodies together. For a good description of what Knit does with your bodies, see "Autosew" in the on-line help.
		/// </summary>
		/// <param name="bodies">A list of bodies to attempt to knit together.</param>
		/// <param name="opts">Helps to provide the right options for the specific situation. Some of the options are highly specialized.</param>
		/// <returns>
		///A separate list of bodies that are knitted or fixed, introduced into the data structure which are part of the answer. Each one could also have multiple parts.
		///This allows a small edge to be removed by knitting, or a missing edge to be added and closed.
		///This is an "answer" collection, so the bodies will not be loaded into the model directly, but provided for addition by the calling client.
		///</returns>
		public static System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Body> KnitBodies(System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Body> bodies, KnitOptions opts)
		{
			System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Body> results = null;
			RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
			        	{
			        		Static.KnitBodies(bodies, opts, out results);
			        	});
			
			return results;
		}
		
		/// <summary>
		/// Uses the "Autosew" algorithm to sew boundary edges of a set of sheet bodies together.  
		/// For a good description of what Knit does with your bodies, see "Autosew" in the on-line help.
		/// </summary>
		/// <param name="edgePairs">A Selection of boundary edges in one or more sheets (open bodies), which are close to each other, possibly misaligned. Their Edges must come from the same part instance.</param>
		/// <param name="opts">Helps to provide the right options for the specific situation. Some of the options are highly specialized.</param>
		/// <returns>A list of new healed sheet bodies fusing each overlap area and enclosed edges, or an edge and a surface where an edge was not originally able to be knitted with another.</returns>
		public static System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Body> KnitBodies(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<OblaLio.Api.V4.Modeler.Edge, OblaLio.Api.V4.Modeler.Edge>> edgePairs, KnitOptions opts)
		{
			System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Body> results = null;
			RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
			        	{
			        		Static.KnitBodies(edgePairs, opts, out results);
			        	});
			
			return results;
		}
		
		/// <summary>
		/// Assembles a two-dimensional grid of sheet bodies as a set of matrix.
		/// For a good description of what AssembleBodyGrid does with your bodies, see "Assemble Body Grid" in the on-line help.
		/// </summary>
		/// <param name="bodygrid">A matrix of bodies to be assembled together. Its rows for each element contain a sequence of connected bodies.</param>
		/// <returns> A new sheet body assembled along start and end control points of edges from each sequence within bodygrid</returns>
		public static OblaLio.Api.V4.Modeler.Body AssembleBodyGrid(System.Collections.Generic.List<System.Collections.Generic.List<OblaLio.Api.V4.Modeler.Body>> bodygrid)
		{
			return Static.AssembleBodyGrid(bodygrid, 1e-05);
		}
		
		/// <summary>
		/// Assembles a two-dimensional grid of sheet bodies as a set of matrix.
		/// For a good description of what AssembleBodyGrid does with your bodies, see "Assemble Body Grid" in the on-line help.
		/// </summary>
		/// <param name="bodygrid">A matrix of bodies to be assembled together. Its rows for each element contain a sequence of connected bodies.</param>
		/// <param name="newEdgeTol">A new edge tolerance value specified by user to apply assembling a body grid. </param>
		/// <returns> A new sheet body assembled along start and end control points of edges from each sequence within bodygrid</returns>
		public static OblaLio.Api.V4.Modeler.Body AssembleBodyGrid(System.Collections.Generic.List<System.Collections.Generic.List<OblaLio.Api.V4.Modeler.Body>> bodygrid, double newEdgeTol)
		{
			return Static.AssembleBodyGrid(bodygrid, newEdgeTol);
		}
		
		/// <summary>
		/// Offsets an isolated boundary edge group to be linearly extruded from the edge group into a new position. 
		/// </summary>
		public static bool OffsetLaminarEdges(OblaLio.Api.V4.Modeler.Body body, System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Edge> specificEdges, double distance)
		{
			bool ok = false;
			RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
			        	{
			        		ok = Static.OffsetLaminarEdges(body, specificEdges, distance);
			        	});
			
			return ok;
		}
				
		//Feature Operations
		public static SweepOutcome Sweep(System.Collections.Generic.IList<OblaLio.Api.V4.Geometry.ITrimmedCurve> profile, OblaLio.Api.V4.Geometry.ITrimmedCurve path, OblaLio.Api.V4.Geometry.ITrimmedCurve guide, OblaLio.Api.V261.Unsupported.SweepOptions options)
		{
			return Static.Sweep(profile, path, guide, options);
		}
		
		
		public static SweepOutcome Sweep(System.Collections.Generic.List<OblaLio.Api.V4.Geometry.ITrimmedCurve> profile, System.Collections.Generic.List<OblaLio.Api.V4.Geometry.ITrimmedCurve> path, OblaLio.Api.V261.Unsupported.SweepOptions options)
		{
			return Static.Sweep((System.Collections.Generic.IList<OblaLio.Api.V4.Geometry.ITrimmedCurve>)profile, path, options);
		}
		
		public static SweepOutcome Sweep(System.Collections.Generic.List<OblaLio.Api.V4.Geometry.ITrimmedCurve> profile, OblaLio.Api.V4.Geometry.ITrimmedCurve path, OblaLio.Api.V261.Unsupported.SweepOptions options)
		{
			return Static.Sweep(profile, path, options);
		}
		
		
		public static SweepOutcome Sweep(OblaLio.Api.V4.Geometry.ITrimmedCurve profile, System.Collections.Generic.List<OblaLio.Api.V4.Geometry.ITrimmedCurve> path, OblaLio.Api.V261.Unsupported.SweepOptions options)
		{
			return Static.Sweep(profile, path, options);
		}
		
		public static SweepOutcome Sweep(OblaLio.Api.V4.Geometry.ITrimmedCurve profile, OblaLio.Api.V4.Geometry.ITrimmedCurve path, OblaLio.Api.V261.Unsupported.SweepOptions options)
		{
			return Static.Sweep(profile, path, options);
		}
		
		public static SweepOutcome Sweep(OblaLio.Api.V4.Modeler.Body profile, System.Collections.Generic.List<OblaLio.Api.V4.Geometry.ITrimmedCurve> path, OblaLio.Api.V261.Unsupported.SweepOptions options)
		{
			return Static.Sweep(profile, path, options);
		}
		
		public static SweepOutcome Sweep(OblaLio.Api.V4.Modeler.Body profile, OblaLio.Api.V4.Geometry.ITrimmedCurve path, OblaLio.Api.V261.Unsupported.SweepOptions options)
		{
			System.Collections.Generic.List<OblaLio.Api.V4.Geometry.ITrimmedCurve> pathsList = new System.Collections.Generic.List<OblaLio.Api.V4.Geometry.ITrimmedCurve>();
			pathsList.Add(path);

			return Static.Sweep(profile, pathsList, options);
		}
		
		/// <summary>
		/// Creates or Modifies bodies using an extrusion method in the given direction.
		/// </summary>
		/// <param name="profile">A Collection of ITrimmedCurves making one or more planar profiles. Alternatively, a Face or a Body can be used.</param>
		/// <param name="direction">The UCS Direction used to extrude the profile.</param>
		/// <param name="distance">The distance of the extrusion from the starting plane to another plane parallel to the first.</param>
		/// <param name="options">A class with the options and targeting information to produce the result bodies.</param>
		/// <returns>The result or failure of the function.</returns>
		public static SweepOutcome Extrude(System.Collections.Generic.List<OblaLio.Api.V4.Geometry.ITrimmedCurve> profile, OblaLio.Api.V4.Geometry.Direction direction, double distance, SweepOptions options)
		{
			return Static.Extrude(profile, direction, distance, options);
		}
		
		/// <summary>
		///  Creates or Modifies bodies using an extrusion method in the given direction.
		/// </summary>
		/// <param name="profile">A Collection of ITrimmedCurves making one or more planar profiles. Alternatively, a Face or a Body can be used.</param>
		/// <param name="direction">The UCS Direction used to extrude the profile.</param>
		/// <param name="distance">The distance of the extrusion from the starting plane to another plane parallel to the first.</param>
		/// <param name="options">A class with the options and targeting information to produce the result bodies.</param>
		/// <returns>The result or failure of the function.</returns>
		public static SweepOutcome Extrude(OblaLio.Api.V4.Modeler.Body profile, OblaLio.Api.V4.Geometry.Direction direction, double distance, SweepOptions options)
		{
			return Static.Extrude(profile, direction, distance, options);
		}
		
		/// <summary>
		/// Revolves an edgeList or body profile, it can optionally target another body for cut or join operations.
		///  The axis can be anywhere, and does not have to intersect the profile.
		///  To revolve a closed body around the axis centerline, pass a path with two equal defined endpoints exactly on the axis. A ruleList with all True, or null can be passed to make the entire body.
		///  There is a possible failure if the angle is greater than 2*pi, and the profile body defines a region (note Body profile has no direction, EdgeList has another overload).
		/// </summary>
		/// <param name="profile">An edgelist defining a plane, or a body.</param>
		/// <param name="axisPoint">A point to define an axis line</param>
		/// <param name="axisDirection">A direction to define the axis line</param>
		/// <param name="angle">The angle to extent the profile around the Revolve Path</param>
		/// <param name="options">A class with the options and targeting information to produce the result bodies.</param>
		/// <returns>The result or failure of the function.</returns>
		public static SweepOutcome Revolve(System.Collections.Generic.List<OblaLio.Api.V4.Geometry.ITrimmedCurve> profile, OblaLio.Api.V4.Geometry.Point axisPoint, OblaLio.Api.V4.Geometry.Direction axisDirection, double angle, SweepOptions options)
		{
			return Static.Revolve(profile, axisPoint, axisDirection, angle, options);
		}
		
		/// <summary>
		///  Revolves an edgeList or body profile, it can optionally target another body for cut or join operations.
		///  The axis can be anywhere, and does not have to intersect the profile.
		///  To revolve a closed body around the axis centerline, pass a path with two equal defined endpoints exactly on the axis. A ruleList with all True, or null can be passed to make the entire body.
		///  There is a possible failure if the angle is greater than 2*pi, and the profile body defines a region (note Body profile has no direction, EdgeList has another overload).
		/// </summary>
		/// <param name="profile">An edgelist defining a plane, or a body.</param>
		/// <param name="axisPoint">A point to define an axis line</param>
		/// <param name="axisDirection">A direction to define the axis line</param>
		/// <param name="angle">The angle to extent the profile around the Revolve Path</param>
		/// <param name="options">A class with the options and targeting information to produce the result bodies.</param>
		/// <returns>The result or failure of the function.</returns>
		public static SweepOutcome Revolve(OblaLio.Api.V4.Modeler.Body profile, OblaLio.Api.V4.Geometry.Point axisPoint, OblaLio.Api.V4.Geometry.Direction axisDirection, double angle, SweepOptions options)
		{
			return Static.Revolve(profile, axisPoint, axisDirection, angle, options);
		}
		
		/// <summary>
		/// Creates a new body as a loft along one (guide) or two or more selected profiles
		/// </summary>
		/// <param name="profile">New profile curves to make a body with. These must make an open body when passed to Sweep by themselves, as a closed body is not swept.</param>
		/// <param name="nprofiles">A number of profiles to make along the Guide curve</param>
		/// <param name="guide">One or more guide curves to follow along the lofted profile body.</param>
		/// <param name="orientationGuide">If present, this curve is used as a light-path to define the normal direction of the profiles.
		/// By default, creates a surface that is tangent along both sides of the Guide curve</param>
		/// <returns>A new loft body that follows the profiles along the guide curve, if this function succeeds.</returns>
		public static OblaLio.Api.V4.Modeler.Body LoftProfile(System.Collections.Generic.ICollection<OblaLio.Api.V4.Geometry.ITrimmedCurve> profile, int nprofiles, OblaLio.Api.V4.Geometry.ITrimmedCurve guide, OblaLio.Api.V4.Geometry.ITrimmedCurve orientationGuide, double guideTolerance = 1e-05)
		{
			return Static.LoftProfile(profile, nprofiles, guide, orientationGuide, guideTolerance);
		}
		
		/// <summary>
		/// Creates a new body as a loft along one (guide) or two or more selected profiles
		/// </summary>
		/// <param name="profile">New profile curves to make a body with. These must make an open body when passed to Sweep by themselves, as a closed body is not swept.</param>
		/// <param name="guide">A guide curve to pull the curve along.</param>
		/// <param name="orientationGuide">If present, this curve is used as a light-path to define the normal direction of the profile.</param>
		/// <param name="options">The options for the Loft.
		/// Options has other options.  If nProfiles is specified within options, it defines the number of profiles to make along the Guide curve.
		/// If no guide is specified in options, creates a surface that is tangent along both sides of the Guide curve.</param>
		/// <returns>A new loft body that follows the profiles along the guide curve, if this function succeeds.  If not, the LoftProfileResult describes the error</returns>
		public static OblaLio.Api.V261.Unsupported.LoftProfileResult LoftProfile(System.Collections.Generic.ICollection<OblaLio.Api.V4.Geometry.ITrimmedCurve> profile, OblaLio.Api.V4.Geometry.ITrimmedCurve guide, OblaLio.Api.V4.Geometry.ITrimmedCurve orientationGuide, LoftProfileOptions options)
		{
			return Static.LoftProfile(profile, guide, orientationGuide, options);
		}

		/// <summary>
		/// Creates a new body as a loft along one (guide) or two or more selected profiles
		/// </summary>
		/// <param name="listOfProfiles"> collection of profile curves to make a body with. Each profile curve in the collection must make an open body when passed to Sweep by themselves, as a closed body is not swept.</param>
		/// <param name="profileStartPoints"> collection of start points to indicate where lofting from respective profile must be started. 
		/// There must be one start point for each profile curve collection in listOfProfiles and must be in the same order</param>
		/// <param name="options">The options for the Loft.</param>
		/// <returns>A new loft body that follows the profiles along the guide curve, if this function succeeds.  If not, the LoftProfileResult describes the error</returns>
		public static OblaLio.Api.V261.Unsupported.LoftProfileResult LoftProfiles(System.Collections.Generic.ICollection<System.Collections.Generic.ICollection<OblaLio.Api.V4.Geometry.ITrimmedCurve>> listOfProfiles, System.Collections.Generic.ICollection<OblaLio.Api.V4.Geometry.Point> profileStartPoints, LoftProfilesOptions options)
		{
			return Static.LoftProfiles(listOfProfiles, profileStartPoints, options);
		}
		
		/// <summary>
		///Performs a boolean cut in one step on an open-bodied sheet, based on a single tool body which is closed.
		///splitbodies is an "answer" bodies collection, so the bodies will not be loaded into the model directly, but provided for addition by the calling client.
		///The resulting body(ies) are separate parts of the sheets.
		/// </summary>
		/// <param name="sheet">The open-body sheet to Split</param>
		/// <param name="tool">A closed body composite shape that define cuts onto the sheet. It MUST BE Closed! </param>
		/// <param name="splitbodies">Where to place the split sheets.</param>
		/// <param name="errInfo">If the attempt to split the sheet is un-succesful, this will contain information about the failure.</param>
		/// <returns>true if the split succeeded, false if it didn't.</returns>
		public static bool SplitOpenBody(OblaLio.Api.V4.Modeler.Body sheet, OblaLio.Api.V4.Modeler.Body tool, ref System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Body> splitbodies, ref BooleanFailureInfo errInfo)
		{
			return Static.SplitOpenBody(sheet, tool, ref splitbodies, ref errInfo);
		}
		
		public static bool SplitOpenBody(OblaLio.Api.V4.Modeler.Body sheet, System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Body> tools, ref System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Body> splitbodies, ref BooleanFailureInfo errInfo)
		{
			return Static.SplitOpenBody(sheet, tools, ref splitbodies, ref errInfo);
		}
		
		/// <summary>
		///The Modeler's ConvertToNurbs
		/// </summary>
		/// <param name="body">The body to convert to Nurbs</param>
		/// <returns>A converted body to Nurbs representation</returns>
		public static OblaLio.Api.V4.Modeler.Body ConvertToNurbs(OblaLio.Api.V4.Modeler.Body body)
		{
			return Static.ConvertToNurbs(body);
		}
		
		/// <summary>
		/// Copies the face and makes it into a separate copy to be independently edited
		/// </summary>
		/// <param name="face">A parasolid face retrieved from a body</param>
		/// <returns>A new body, not placed into the model</returns>
		public static OblaLio.Api.V4.Modeler.Body CopyFaceIntoNewBody( OblaLio.Api.V4.Modeler.Face face)
		{
			return Static.CopyFaceIntoNewBody(face);
		}
		
		/// <summary>
		///Perfoms the Flex Bend operation on a body, with specified parameters
		/// </summary>
		/// <param name="body">An input body</param>
		/// <param name="radius">The bend radius (Inside radius) </param>
		/// <param name="angle">The bend angle in degrees</param>
		/// <param name="axisStart">The center of a Line that defines the axis for the bend</param>
		/// <param name="axisEnd">The ending point of a Line that defines the axis for the bend</param>
		/// <param name="bendDirection">The Bend Direction</param> 
		/// <returns>A new body with the operation performed similar to a Nurbs Translation, not placed into the model</returns>	
		public static OblaLio.Api.V4.Modeler.Body FlexBend(OblaLio.Api.V4.Modeler.Body body, double radius, double angle, OblaLio.Api.V4.Geometry.Point axisStart, OblaLio.Api.V4.Geometry.Point axisEnd, OblaLio.Api.V4.Geometry.Direction bendDirection)
		{
			return Static.FlexBend(body, radius, angle, axisStart,  axisEnd, bendDirection);
		}
		
		public static bool MergeFaces(System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Face> facestoMerge, double tolerance, out System.Collections.Generic.ICollection<OblaLio.Api.V4.Modeler.Face> resultFaces)
		{
			return Static.MergeFaces(facestoMerge, tolerance, out resultFaces);
		}
		
		public static bool DeleteMergeableEdges(OblaLio.Api.V4.Modeler.Topology entity)
		{
			return Static.DeleteMergeableEdges(entity);
		}
				
		public static bool CoverPlanarSet(System.Collections.Generic.ICollection<OblaLio.Api.V4.Geometry.ITrimmedCurve> curves, double tolerance, out OblaLio.Api.V4.Modeler.Body sheet, out double deviation)
		{
			return Static.CoverPlanarSet(curves, tolerance, out sheet, out deviation);
		}
		
		public static bool SplitFaceAtParam(OblaLio.Api.V4.Modeler.Face face, double param, bool isu, bool ispercentage)
		{
			return Static.SplitFaceAtParam(face, param, isu, ispercentage);
		}
		
		public static bool FixInexactEdges(OblaLio.Api.V4.Modeler.Body body)
		{
			return Static.FixInexactEdges(body);
		}
		
		/// <summary>
		/// Locates all possible combinations of isolated edges to connect.
		/// </summary>
		/// <param name="body">The body to search for isolated edges, such as could have been unknitted or created using an offset/solidify operation.</param>
		public static System.Collections.Generic.List<System.Collections.Generic.List<OblaLio.Api.V4.Modeler.Edge>> FindGaps(OblaLio.Api.V4.Modeler.Body body, double angle, double distance)
		{
			return Static.FindGaps(body, angle, distance);
		}
		
		/// <summary>
		/// Inserts new curve(s) and changes neighboring curves to close gaps of a list of isolated Edges
		/// </summary>
		/// <param name="body">The body to modify with new edges and faces to close gaps</param>
		/// <param name="gaps">The list of gaps to the modeler for repair must be sorted and organized in the proper order,
		/// using the techniques exhibited in the OblaLio client application. Comes from the <see cref="FindGaps"/> method</param>
		/// <param name="angle">The angle to modify the curves to be continuous, also called G-Continuity. 
		/// If neighboring gaps are not sufficiently aligned, they will not be fixed, even if inside the distance used to search for gaps.</param>
		/// <param name="distance">When looking for possible other edges with which to close the gaps. 
		/// Used in combination with the angle, increases the opportunities to match with more distant edges than the default tolerance used for edge finding for fixing gaps.</param>
		public static bool FixGaps(OblaLio.Api.V4.Modeler.Body body, System.Collections.Generic.IList<System.Collections.Generic.IList<OblaLio.Api.V4.Modeler.Edge>> gaps, double angle, double distance)
		{
			return Static.FixGaps(body, gaps, angle, distance);
		}
		
		/// <summary>
		/// See: FindGaps and FixGaps overload
		/// Closes gaps between a list of isolated Edges
		/// </summary>
		/// <param name="body">The body to modify with new edges and faces to close gaps</param>
		/// <param name="angle">The angle to modify the curves to be continuous</param>
		/// <param name="distance">When looking for possible other edges with which to close the gaps</param>
		public static bool FindAndFixGaps(OblaLio.Api.V4.Modeler.Body body, double angle, double distance)
		{
			return Static.FindAndFixGaps(body, angle, distance);
		}
	}
}
