/*
 * Bridges API wrapper objects (bodies, faces, edges, curves, points, directions and option
 * objects) to modeler operations. Each method unwraps its inputs into modeler objects, makes one
 * call on DefaultModeler.Modeler or a helper, and wraps the results back. Most operations run
 * inside RemoteObject.Execute with write access, and their results leave the delegate through
 * captured locals. Many operations throw when a body has a nominal (design) body behind it.
 * Failure shows up differently per method: a false return, a null result, a wrapped error-info
 * object or an exception. The interrupt methods share the finishedInteruption field with two event
 * handlers, and a lazily created static forwarder relays the modeler's interrupted event to shim
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;
using OblaLio.Api.V261;
using OblaLio.Collections;
using OblaLio.Modeler;
using AngleHelper = OblaLio.Geometry.AngleHelper;
using PatchErrorInfo = OblaLio.Commands.PatchHelper.PatchErrorInfo;
using threading=System.Threading;

namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4;
    using OblaLio.Api.V15;
    /// <exclude />
	internal class UnsupportedModelerOperationsStatic : RemoteStatic
	{
		/// <summary>
		/// Only the interrupt-and-wait path uses this flag. The ModelerInterrupted handler sets it
		/// to true and InterruptModelerAndWait polls it. It is cleared before the abort is
		/// signalled and again after the wait, so each wait starts from false.
		/// </summary>
		private bool finishedInteruption;

		#region IUnsupportedModelerOperationsFactory Members

		/// <summary>
		/// Returns the modeler key value of the entity, or -1 when unwrapping yields null. Bodies
		/// take their own path: the key comes from the IBody held inside the unwrapped ISolidBody,
		/// not from the solid body itself. Every other topology uses its own key directly.
		/// </summary>
		public int GetModelerId(OblaLio.Api.V4.Modeler.Topology entity)
		{
			int retVal = -1;
			if (entity is OblaLio.Api.V4.Modeler.Body)
			{
				OblaLio.Api.V4.Modeler.Body apiBody = entity as OblaLio.Api.V4.Modeler.Body;
				ISolidBody modelerBody = OblaLio.Api.V4.Modeler.Body.Unwrap("entity", apiBody);
				if(modelerBody == null)
					return retVal;
				// A solid body whose inner IBody is null also yields -1, just like a failed
				// unwrap.
				IBody body = modelerBody.Body;
				if(body == null)
					return retVal;
				retVal = body.Key.Value;
				return retVal;
			}
			else
			{
				ITopology topology = OblaLio.Api.V4.Modeler.Topology.Unwrap("entity", entity);
				if(topology == null)
					return retVal;
				retVal = topology.Key.Value;
				return retVal;
			}
		}

		/// <summary>
		/// Does the same key lookup for document objects. A DesignBody is read through its Shape
		/// body using the inner-IBody route, while a DesignFace or DesignEdge is read through its
		/// Shape topology. Any other DocObject type leaves the result at -1.
		/// </summary>
		public int GetModelerId(DocObject entity)
		{
			int retVal = -1;
			if (entity is DesignBody)
			{
				OblaLio.Api.V4.Modeler.Body apiBody = (entity as DesignBody).Shape;
				ISolidBody modelerBody = OblaLio.Api.V4.Modeler.Body.Unwrap("entity", apiBody);
				if (modelerBody == null)
					return retVal;
				IBody body = modelerBody.Body;
				if (body == null)
					return retVal;
				retVal = body.Key.Value;
				return retVal;
			}
			else
			{
				// A DocObject that is neither a face nor an edge skips both checks and falls
				// through to return -1.
				if(entity is DesignFace)
				{
                    ITopology topology = OblaLio.Api.V4.Modeler.Topology.Unwrap("entity", (entity as DesignFace).Shape);
					if(topology == null)
						return retVal;
					retVal = topology.Key.Value;
				}
				if(entity is DesignEdge)
				{
					ITopology topology = OblaLio.Api.V4.Modeler.Topology.Unwrap("entity", (entity as DesignEdge).Shape);
					if(topology == null)
						return retVal;
					retVal = topology.Key.Value;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Signals abort to both the default modeler and the mesh modeler. It returns at once,
		/// without waiting for either one to stop; InterruptModelerAndWait is the blocking form.
		/// </summary>
		public void InterruptModeler()
		{
			//interrupt the default modeler and mesh modeler.            
            (DefaultModeler.Modeler as IModelerBase).SignalAbort();
            DefaultModeler.MeshModeler.SignalAbort();
		}
		
		/// <summary>
		/// Blocking form of InterruptModeler. Both handlers are attached before abort is signalled,
		/// so an interrupted event raised straight after SignalAbort is not missed. The method then
		/// waits until ModelerInterrupted sets the flag.
		/// </summary>
		public void InterruptModelerAndWait()
		{
            // The try/finally detaches both handlers even when signalling throws, so repeated
            // calls do not leave extra subscriptions on ModelerEvents.
            try 
            {
				finishedInteruption = false;
				//now set events so the the test can wait until it is finished
				ModelerEvents.ModelerInterrupting += ModelerEvents_ModelerInterrupting;
                ModelerEvents.ModelerInterrupted += ModelerEvents_ModelerInterrupted;
				//interrupt the modeler
				(DefaultModeler.Modeler as IModelerBase).SignalAbort();
			    DefaultModeler.MeshModeler.SignalAbort();
			    // Polls every 10 ms and pumps the Windows Forms message queue with DoEvents, so
			    // queued messages keep being processed while this thread waits. There is no
			    // timeout: the loop ends only when ModelerInterrupted has set the flag.
			    while (!finishedInteruption)
			    {
				    threading.Thread.Sleep(10);
				    System.Windows.Forms.Application.DoEvents();
                }
            } 
            finally 
            {
				//remove events
                ModelerEvents.ModelerInterrupting -= ModelerEvents_ModelerInterrupting;
                ModelerEvents.ModelerInterrupted -= ModelerEvents_ModelerInterrupted;
				// Leaves the field false between calls, after both handlers are already detached.
				finishedInteruption = false;
            }
		}
		/// <summary>
		/// Setting the flag ends the polling loop in InterruptModelerAndWait on its next check.
		/// </summary>
		void ModelerEvents_ModelerInterrupted(object sender, EventArgs e)
		{
			finishedInteruption = true;
		}

		/// <summary>
		/// Fires when an interrupt begins. Clearing the flag here means the wait can end only on
		/// the later ModelerInterrupted event.
		/// </summary>
		void ModelerEvents_ModelerInterrupting(object sender, EventArgs e)
		{
			finishedInteruption = false;
		}

		/// <summary>
		/// Registers a shim handler on the single static forwarder, so every instance of this class
		/// adds to the same subscriber list. Remove_ModelerInterrupted below undoes this through
		/// the same forwarder.
		/// </summary>
		public void Add_ModelerInterrupted(EventHandlerShim<EventArgs> handler)
       {
           ModelerInterrupted.AddShim(handler);
       }
       public void Remove_ModelerInterrupted(EventHandlerShim<EventArgs> handler)
       {
           ModelerInterrupted.RemoveShim(handler);
       }

		/// <exclude />
		private class ModelerInterruptedForwarder : EventForwarder<IModeler, EventHandlerArgs<EventArgs>>
		{
			/// <summary>
			/// AddHandler and RemoveHandler attach and detach HandleEvent on the static
			/// ModelerEvents.ModelerInterrupted event, which links the forwarder to the modeler.
			/// </summary>
			protected override void AddHandler()
			{
				ModelerEvents.ModelerInterrupted += HandleEvent;
			}

			protected override void RemoveHandler()
			{
				ModelerEvents.ModelerInterrupted -= HandleEvent;
			}
			/// <summary>
			/// Ignores the incoming sender and args. It forwards a fresh EventArgs with
			/// DefaultModeler.Modeler as the sender, which matches the IModeler type argument of
			/// the forwarder.
			/// </summary>
			void HandleEvent(object sender, System.EventArgs args)
			{
				this.ForwardEvent(new EventHandlerArgs<System.EventArgs>(DefaultModeler.Modeler, new System.EventArgs()));
			}
		}
		static ModelerInterruptedForwarder modelerInterruptedForwarder;
		/// <summary>
		/// Created on first read; every later read returns the same instance, so additions and
		/// removals act on one forwarder.
		/// </summary>
		static ModelerInterruptedForwarder ModelerInterrupted
		{
			get
			{
				if (modelerInterruptedForwarder == null)
				{
					modelerInterruptedForwarder = new ModelerInterruptedForwarder();
				}
				return modelerInterruptedForwarder;
			}
		}

		/// <summary>
		/// Thickens a sheet body by distance, on one side or both, through ThickenSheetBody inside
		/// a write-access RemoteObject.Execute. The boolean result and the modeler error are
		/// captured out of the delegate. errorInfo stays null unless the modeler produced an error
		/// object, which is then wrapped for the API.
		/// </summary>
		public bool Thicken(OblaLio.Api.V4.Modeler.Body body,
				 double distance,
				 bool bothsides,
				 double tolerance,
				out ThickenErrorInfo errorInfo)
		{
			bool ok = false;
			errorInfo = null;

			ISolidBody mbody=OblaLio.Api.V4.Modeler.Body.Unwrap("body", body);
			// The modeler-side options carry only the side flag and the tolerance; distance
			// travels as a separate argument to ThickenSheetBody.
			OblaLio.Modeler.ThickenOptions options = new OblaLio.Modeler.ThickenOptions();
			options.BothSides = bothsides;
			options.Tolerance = tolerance;
			OblaLio.Modeler.ThickenErrorInfo err = null;

            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () =>
            {
                ok = DefaultModeler.Modeler.ThickenSheetBody(mbody, distance, options, out err, null);
            });

            // The error is checked whatever ok holds, so a call that returns true can still hand
            // back a non-null errorInfo if the modeler supplied one.
            if (err != null)
            {
                errorInfo = ThickenErrorInfo.Wrap(err);
            }
            return ok;
		}

		/// <summary>
		/// Knits the given bodies into one or more result bodies and throws Error.OperationFailed
		/// when none come back. When the inputs have nominal bodies, the first one becomes the
		/// tracking target and the rest are handed to a BodyTracker that is passed to the knit.
		/// Otherwise the knit runs with no tracker.
		/// </summary>
		public void KnitBodies(ICollection<OblaLio.Api.V4.Modeler.Body> iBodies, KnitOptions opts, out ICollection<OblaLio.Api.V4.Modeler.Body> resultBodies)
		{
			resultBodies = new List<OblaLio.Api.V4.Modeler.Body>();
			ICollection<ISolidBody> modelerBodies = OblaLio.Api.V4.Modeler.Body.Unwrap("bodies", iBodies);
			OblaLio.Modeler.KnitOptions options = KnitOptions.UnWrap(opts);

			ICollection<INominalBody> remainingNominalBodies = new List<INominalBody>();
			INominalBody resultNominalBody = null;
			// The first body that has a nominal body becomes the target and later ones are
			// collected. The loop stops at the first body that has none.
			foreach (OblaLio.Api.V4.Modeler.Body body in iBodies)
			{
				INominalBody nominalBody = NominalBody.GetNominalBody(body.Subject);
				if (nominalBody == null)
					break;
				else if (resultNominalBody == null)
					resultNominalBody = nominalBody;
				else
					remainingNominalBodies.Add(nominalBody);
			}
			BodyTracker nominalBodyTracker = null;
			// The counts match only if the loop reached the end without stopping early. Example:
			// three bodies that all have nominal bodies leave one target and two remaining, and 2
			// == 3 - 1 creates the tracker. If the second body has no nominal body, the loop stops
			// with 0 remaining and 0 != 2, so no tracker is created.
			if (remainingNominalBodies.Count == modelerBodies.Count - 1)
			{
				nominalBodyTracker = new BodyTracker(resultNominalBody, remainingNominalBodies, null);
			}

			// A using statement accepts a null resource. The BufferedTrackerBlock is therefore
			// created and disposed around the knit only when a tracker exists.
			using (nominalBodyTracker != null ? new BufferedTrackerBlock(nominalBodyTracker) : null)
			{
				ICollection<ISolidBody> knitResults;
				// knitResults may come back null or empty; both leave resultBodies empty and lead
				// to the throw at the end.
				DefaultModeler.Modeler.KnitBodies(modelerBodies, options, out knitResults, nominalBodyTracker);
				if (knitResults != null && knitResults.Count > 0)
				{
					foreach (ISolidBody body in knitResults)
					{
						resultBodies.Add(OblaLio.Api.V4.Modeler.Body.Wrap(body));
					}
				}
			}

			// An empty knit is reported by throwing Error.OperationFailed rather than by returning
			// an empty collection.
			if ((resultBodies == null) || (resultBodies.Count == 0))
					throw Error.OperationFailed;
		}

		/// <summary>
		/// Knits along explicit edge pairs, matching each Key edge with its Value edge, rather than
		/// along whole bodies. A pair whose Key edge lies on a design body throws. No tracker is
		/// passed, and as in the body overload an empty result throws Error.OperationFailed.
		/// </summary>
		public void KnitBodies(ICollection<KeyValuePair<OblaLio.Api.V4.Modeler.Edge, OblaLio.Api.V4.Modeler.Edge>> iEdgePairs, KnitOptions opts, out ICollection<OblaLio.Api.V4.Modeler.Body> resultBodies)
		{
			resultBodies = new List<OblaLio.Api.V4.Modeler.Body>();

			List<Pair<IEdge,IEdge>> edgePairs = new List<Pair<IEdge, IEdge>>();
			List<IBody> modelerBodies = new List<IBody>();
			foreach (KeyValuePair<OblaLio.Api.V4.Modeler.Edge, OblaLio.Api.V4.Modeler.Edge> apiEdgePair in iEdgePairs)
			{
                INominalBody nominalBody = NominalBody.GetNominalBody(apiEdgePair.Key.Body.Subject);
				if (nominalBody != null)
					throw Error.UnexpectedCase("Design objects not allowed");
				IEdge edge1 = OblaLio.Api.V4.Modeler.Edge.Unwrap("edge1", apiEdgePair.Key);
				IEdge edge2 = OblaLio.Api.V4.Modeler.Edge.Unwrap("edge2", apiEdgePair.Value);
				edgePairs.Add(new Pair<IEdge, IEdge>(edge1, edge2));
				if (!modelerBodies.Contains(edge1.Body))
					modelerBodies.Add(edge1.Body);
				if (!modelerBodies.Contains(edge2.Body))
					modelerBodies.Add(edge2.Body);
			}

			// The API options are converted only after every pair has been unwrapped, so an
			// invalid pair fails before the options are touched.
			OblaLio.Modeler.KnitOptions options = KnitOptions.UnWrap(opts);

			ICollection<ISolidBody> knitResults;
			DefaultModeler.Modeler.KnitBodies(edgePairs, options, out knitResults, null);
			if (knitResults != null && knitResults.Count > 0)
			{
				foreach (ISolidBody body in knitResults)
				{
					resultBodies.Add(OblaLio.Api.V4.Modeler.Body.Wrap(body));
				}
			}

			if ((resultBodies == null) || (resultBodies.Count == 0))
				throw Error.OperationFailed;
		}

        /// <summary>
        /// Offsets the given edges of a body that has no nominal body by distance and returns the
        /// modeler's boolean. This call goes straight to the modeler rather than through
        /// RemoteObject.Execute, and it passes a null tracker.
        /// </summary>
        public bool OffsetLaminarEdges(OblaLio.Api.V4.Modeler.Body body,
                               ICollection<OblaLio.Api.V4.Modeler.Edge> specificEdges,
                               double distance)
        {

            ISolidBody modelerBody = OblaLio.Api.V4.Modeler.Body.Unwrap("body", body);
            INominalBody nominalBody = NominalBody.GetNominalBody(modelerBody);
            if (nominalBody != null)
                throw Error.UnexpectedCase("Design objects not allowed");
            var modelerEdges = OblaLio.Api.V4.Modeler.Edge.Unwrap("edges", specificEdges);
            OblaLio.Modeler.ITracker tracker = null;            
                return DefaultModeler.Modeler.OffsetLaminarEdges(modelerBody, modelerEdges, distance, tracker);
        }		

        /// <summary>
        /// Sweeps the profile curves along one path curve while following a guide curve. It uses a
        /// freshly created model's ExtrudeSketch rather than Modeler.Sweep. Unlike the other sweep
        /// overloads it never returns null: a null modeler outcome becomes
        /// SweepOutcome.GenericError, so the NotExecuted start value is always replaced.
        /// </summary>
        public SweepOutcome Sweep(IList<ITrimmedCurve> profile, ITrimmedCurve path, ITrimmedCurve guide, SweepOptions options)
		{
			SweepOutcome retVal = SweepOutcome.NotExecuted;

			OblaLio.Modeler.SweepOptions opts = SweepOptions.UnWrap(options);
			ICollection<OblaLio.Geometry.ITrimmedCurve> profileCurves = TrimmedCurve.Unwrap("profile", profile);
			OblaLio.Geometry.ITrimmedCurve pathCurve = TrimmedCurve.Unwrap("path", path);
			OblaLio.Geometry.ITrimmedCurve guideCurve = TrimmedCurve.Unwrap("guide", guide);
			// ExtrudeSketch takes collections, so the single path is put in a one-item list, and
			// the guide is wrapped the same way with CollectionHelper.Create.
			List<OblaLio.Geometry.ITrimmedCurve> pathCurves = new List<OblaLio.Geometry.ITrimmedCurve>( );
			pathCurves.Add( pathCurve );
			OblaLio.Modeler.SweepOutcome outcome2 = null;
			
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate 
            { 
                outcome2 =  OblaLio.Modeler.DefaultModeler.Modeler.CreateModel().ExtrudeSketch(pathCurves, profileCurves, null, opts, CollectionHelper.Create(guideCurve)); 
            });

			if (outcome2 != null)
			{
                retVal = SweepOutcome.Wrap(outcome2);
			}
			else
			{
				retVal = SweepOutcome.GenericError;
			}
			return retVal;
		}

		/// <summary>
		/// Puts the single profile in a list and forwards it to the IList/List overload, which does
		/// the unwrapping and the Modeler.Sweep call.
		/// </summary>
		public SweepOutcome Sweep(ITrimmedCurve profile, List<ITrimmedCurve> path, SweepOptions options)
		{
			List<ITrimmedCurve> profileCurves = new List<ITrimmedCurve>( );
			profileCurves.Add( profile );
			return this.Sweep(profileCurves, path, options);
		}

		/// <summary>
		/// Wraps both single curves in one-item lists and forwards them to the IList/List overload.
		/// That way every guide-less curve sweep ends in the same Modeler.Sweep call.
		/// </summary>
		public SweepOutcome Sweep(ITrimmedCurve profile, ITrimmedCurve path, SweepOptions options)
		{
			List<ITrimmedCurve> profileCurves = new List<ITrimmedCurve>( );
			profileCurves.Add( profile );
			List<ITrimmedCurve> pathCurves = new List<ITrimmedCurve>( );
			pathCurves.Add( path );
			return this.Sweep(profileCurves, pathCurves, options);
		}
		
		/// <summary>
		/// Puts the single path in a list and forwards to the IList/List overload together with the
		/// caller's profile list.
		/// </summary>
		public SweepOutcome Sweep(List<ITrimmedCurve> profile, ITrimmedCurve path, SweepOptions options)
		{
			List<ITrimmedCurve> pathCurves = new List<ITrimmedCurve>( );
			pathCurves.Add( path );
			return this.Sweep(profile, pathCurves, options);
		}

		/// <summary>
		/// Unwraps profile, path and options inside the write-access block and calls Modeler.Sweep.
		/// A null outcome is returned as null rather than as an error outcome; the cast on the null
		/// branch gives the conditional expression its type.
		/// </summary>
		public SweepOutcome Sweep(IList<ITrimmedCurve> profile, List<ITrimmedCurve> path, SweepOptions options)
		{
			OblaLio.Modeler.SweepOutcome modelerOutcome = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                ICollection<OblaLio.Geometry.ITrimmedCurve> profileCurves = TrimmedCurve.Unwrap("profile", profile);
                ICollection<OblaLio.Geometry.ITrimmedCurve> pathCurves = TrimmedCurve.Unwrap("path", path);

                //add in the options
                OblaLio.Modeler.SweepOptions sweepOptions = SweepOptions.UnWrap(options);

                //sweep the model
                modelerOutcome = DefaultModeler.Modeler.Sweep(profileCurves, pathCurves, sweepOptions);
            });

            //return the outcome
            return modelerOutcome != null ? SweepOutcome.Wrap(modelerOutcome) : (SweepOutcome)null;
		}

		/// <summary>
		/// Sweeps a profile body instead of curves. The design-body check runs inside the delegate,
		/// so its exception is raised within RemoteObject.Execute. A null outcome is returned as
		/// null.
		/// </summary>
		public SweepOutcome Sweep(OblaLio.Api.V4.Modeler.Body profile, List<ITrimmedCurve> path, SweepOptions options)
		{
			OblaLio.Modeler.SweepOutcome modelerOutcome = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                ISolidBody profileBody = OblaLio.Api.V4.Modeler.Body.Unwrap("profile", profile);
                INominalBody nominalBody = NominalBody.GetNominalBody(profileBody);
                if (nominalBody != null)
                    throw Error.UnexpectedCase("Design objects not allowed");
                ICollection<OblaLio.Geometry.ITrimmedCurve> pathCurves = TrimmedCurve.Unwrap("path", path);

                //add in the options
                OblaLio.Modeler.SweepOptions sweepOptions = SweepOptions.UnWrap(options);

                //sweep the model
                modelerOutcome = DefaultModeler.Modeler.Sweep(profileBody, pathCurves, sweepOptions);
            });

            //return the outcome
            return modelerOutcome != null ? SweepOutcome.Wrap(modelerOutcome) : (SweepOutcome)null;
		}

		/// <summary>
		/// Extrudes the profile curves along dir by distance with the modeler's Extrude, after
		/// unwrapping everything inside the write-access block. A null outcome is returned as null.
		/// </summary>
		public SweepOutcome Extrude(List<ITrimmedCurve> profile, Direction dir, double distance, SweepOptions options)
		{
			OblaLio.Modeler.SweepOutcome modelerOutcome = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                //unwrap the profile curve and direction
                IList<OblaLio.Geometry.ITrimmedCurve> profileCurves = TrimmedCurve.Unwrap("profile", profile);
                OblaLio.Geometry.Direction modelerDir = OblaLio.Api.V4.Geometry.Direction.Unwrap("dir", dir);

                //add in the options
                OblaLio.Modeler.SweepOptions extOpts = SweepOptions.UnWrap(options);

                //extrude the model
                modelerOutcome = DefaultModeler.Modeler.Extrude(profileCurves, modelerDir, distance, extOpts);
            });
			
			//return the outcome
			return modelerOutcome != null ? SweepOutcome.Wrap(modelerOutcome) : (SweepOutcome)null;
		}

		/// <summary>
		/// Body variant of Extrude. It rejects a profile body that has a nominal body before
		/// unwrapping the direction, and it otherwise follows the curve overload.
		/// </summary>
		public SweepOutcome Extrude(OblaLio.Api.V4.Modeler.Body profile, Direction dir, double distance, SweepOptions options)
		{
			OblaLio.Modeler.SweepOutcome modelerOutcome = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                //unwrap the profile curve and direction
                ISolidBody profileBody = OblaLio.Api.V4.Modeler.Body.Unwrap("profile", profile);
                INominalBody nominalBody = NominalBody.GetNominalBody(profileBody);
                if (nominalBody != null)
                    throw Error.UnexpectedCase("Design objects not allowed");
                OblaLio.Geometry.Direction modelerDir = OblaLio.Api.V4.Geometry.Direction.Unwrap("dir", dir);

                //add in the options
                OblaLio.Modeler.SweepOptions extOpts = SweepOptions.UnWrap(options);

                //extrude the model
                modelerOutcome = DefaultModeler.Modeler.Extrude(profileBody, modelerDir, distance, extOpts);
            });

            //return the outcome
            return modelerOutcome != null ? SweepOutcome.Wrap(modelerOutcome) : (SweepOutcome)null;
		}

		/// <summary>
		/// Revolves the profile curves about the axis through axisPoint along axisDirection. The
		/// angle goes to the modeler unchanged, with no degree-to-radian conversion here, unlike
		/// the gap methods further down. A null outcome is returned as null.
		/// </summary>
		public SweepOutcome Revolve(List<ITrimmedCurve> profile, OblaLio.Api.V4.Geometry.Point axisPoint, Direction axisDirection, double angle, SweepOptions options)
		{
			OblaLio.Modeler.SweepOutcome modelerOutcome = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                //unwrap the profile curve, point and direction
                IList<OblaLio.Geometry.ITrimmedCurve> profileCurves = TrimmedCurve.Unwrap("profile", profile);
                OblaLio.Geometry.Point3D axisOrigin = OblaLio.Api.V4.Geometry.Point.Unwrap("orig", axisPoint);
                OblaLio.Geometry.Direction modelerDir = OblaLio.Api.V4.Geometry.Direction.Unwrap("dir", axisDirection);

                //add in the options
                OblaLio.Modeler.SweepOptions revOpts = SweepOptions.UnWrap(options);

                //revolve the model
                modelerOutcome = DefaultModeler.Modeler.Revolve(profileCurves, axisOrigin, modelerDir, angle, revOpts);
            });

            //return the outcome
            return modelerOutcome != null ? SweepOutcome.Wrap(modelerOutcome) : (SweepOutcome)null;

		}

		/// <summary>
		/// Body variant of Revolve. It rejects design bodies inside the delegate, then unwraps the
		/// axis and options exactly as the curve overload does.
		/// </summary>
		public SweepOutcome Revolve(OblaLio.Api.V4.Modeler.Body profile, OblaLio.Api.V4.Geometry.Point axisPoint, Direction axisDirection, double angle, SweepOptions options)
		{
			OblaLio.Modeler.SweepOutcome modelerOutcome = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                //unwrap the profile curve, point and direction
                ISolidBody profileBody = OblaLio.Api.V4.Modeler.Body.Unwrap("profile", profile);
                INominalBody nominalBody = NominalBody.GetNominalBody(profileBody);
                if (nominalBody != null)
                    throw Error.UnexpectedCase("Design objects not allowed");
                OblaLio.Geometry.Point3D axisOrigin = OblaLio.Api.V4.Geometry.Point.Unwrap("orig", axisPoint);
                OblaLio.Geometry.Direction modelerDir = OblaLio.Api.V4.Geometry.Direction.Unwrap("dir", axisDirection);

                //add in the options
                OblaLio.Modeler.SweepOptions revOpts = SweepOptions.UnWrap(options);

                //revolve the model
                modelerOutcome = DefaultModeler.Modeler.Revolve(profileBody, axisOrigin, modelerDir, angle, revOpts);
            });

            //return the outcome
            return modelerOutcome != null ? SweepOutcome.Wrap(modelerOutcome) : (SweepOutcome)null;
		}

		/// <summary>
		/// Puts the single tool in a list and delegates to the multi-tool overload, which also
		/// fills splitbodies and errInfo.
		/// </summary>
		public bool SplitOpenBody(OblaLio.Api.V4.Modeler.Body sheet, OblaLio.Api.V4.Modeler.Body tool, ref ICollection<OblaLio.Api.V4.Modeler.Body> splitbodies, ref BooleanFailureInfo errInfo)
		{
			var tools = new List<OblaLio.Api.V4.Modeler.Body>();
            tools.Add(tool);
            return SplitOpenBody(sheet, tools, ref splitbodies, ref errInfo);
		}


	    /// <summary>
	    /// Splits a sheet body with tool bodies, fills the caller's splitbodies collection and
	    /// returns true when at least one piece was produced. splitbodies is cleared first, so it
	    /// must not be null, and any earlier contents are lost. Design bodies throw
	    /// Error.InvalidArguments, yet the finally block still copies modelerInfo into errInfo when
	    /// the caller passed one, so that rejection also reports its failure type.
	    /// </summary>
	    public bool SplitOpenBody(OblaLio.Api.V4.Modeler.Body sheet, ICollection<OblaLio.Api.V4.Modeler.Body> tools, ref ICollection<OblaLio.Api.V4.Modeler.Body> splitbodies, ref BooleanFailureInfo errInfo)
		{
			//clear out the split bodies
			splitbodies.Clear( );

			//get the modeler info
			OblaLio.Modeler.BooleanFailureInfo modelerInfo = new OblaLio.Modeler.BooleanFailureInfo();
			try
			{
				ISolidBody modelerSheet = OblaLio.Api.V4.Modeler.Body.Unwrap("sheet", sheet);
				// The failure type is recorded only when errInfo was supplied, because modelerInfo
				// is copied back only in that case.
				if (NominalBodyHelper.GetNominalBody(modelerSheet) != null)
				{
					if (errInfo != null)
                        modelerInfo.ErrorType = OblaLio.Modeler.BooleanFailure.DesignBodyNotSupported;
					throw Error.InvalidArguments("Design objects not allowed");
				}

				List<ISolidBody> modelerTools = new List<ISolidBody>();
				foreach (OblaLio.Api.V4.Modeler.Body tool in tools)
				{
					ISolidBody modelerTool = OblaLio.Api.V4.Modeler.Body.Unwrap("tool", tool);
					if (NominalBodyHelper.GetNominalBody(modelerTool) != null)
					{
						if (errInfo != null)
                            modelerInfo.ErrorType = OblaLio.Modeler.BooleanFailure.DesignToolBodyNotSupported; 
						throw Error.InvalidArguments("Design objects not allowed");
					}
					modelerTools.Add(modelerTool);
				}


                IList<ISolidBody> modelerSplitBodies = new List<ISolidBody>();
                // Any exception from the split or from wrapping its pieces is caught and ignored.
                // The return value then depends on how many pieces reached splitbodies before the
                // exception; with none, the method returns false.
                try
                {
                    // The out argument replaces modelerInfo, so the instance created at the top
                    // survives only on the design-body paths that throw before this call.
                    DefaultModeler.Modeler.SplitSheetBody(modelerSheet, modelerTools, out modelerSplitBodies, out modelerInfo, null);
                    foreach (ISolidBody modelerBody in modelerSplitBodies)
                    {
                        OblaLio.Api.V4.Modeler.Body body = OblaLio.Api.V4.Modeler.Body.Wrap(modelerBody);
                        splitbodies.Add(body);
                    }
                }
                catch (Exception)
                {
                }
			}
			finally
			{
				if ( errInfo != null )
				{
                    BooleanFailureInfo.Wrap( modelerInfo, ref errInfo );
				}
			}
			return splitbodies.Count > 0;
		}

        /// <summary>
        /// Converts a grid of API bodies, row by row, into a grid of modeler bodies and has the
        /// modeler assemble it into one body using newEdgeTol. Null cells stay null in the modeler
        /// grid, so each body keeps its row and column position; for example, a 2x2 grid with one
        /// empty cell still passes two rows of two entries.
        /// </summary>
        public OblaLio.Api.V4.Modeler.Body AssembleBodyGrid(List<List<OblaLio.Api.V4.Modeler.Body>> bodygrid, double newEdgeTol)
        {
            OblaLio.Api.V4.Modeler.Body result = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                List<ICollection<ISolidBody>> modelerGrid = new List<ICollection<ISolidBody>>(bodygrid.Count);
                foreach (List<OblaLio.Api.V4.Modeler.Body> row in bodygrid)
                {
                    List<ISolidBody> modelerRow = new List<ISolidBody>(row.Count);
                    foreach (OblaLio.Api.V4.Modeler.Body body in row)
                    {
                        ISolidBody modelerBody = null;
                        if (body != null)
                            modelerBody = OblaLio.Api.V4.Modeler.Body.Unwrap("row", body);
                        modelerRow.Add(modelerBody);
                    }
                    modelerGrid.Add(modelerRow);
                }
                ISolidBody sheetBody = DefaultModeler.Modeler.AssembleBodyGrid(modelerGrid, newEdgeTol);
                result = OblaLio.Api.V4.Modeler.Body.Wrap(sheetBody);
            });

            return result;
        }

        //Given a body, convert it to Nurbs.
        public OblaLio.Api.V4.Modeler.Body ConvertToNurbs(OblaLio.Api.V4.Modeler.Body body)
        {
            // Stays null when ConvertToSpline returns null, so a failed conversion gives a null
            // body rather than an exception. Design bodies still throw.
            OblaLio.Api.V4.Modeler.Body result = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                ISolidBody modelerBody = OblaLio.Api.V4.Modeler.Body.Unwrap("body", body);
                INominalBody nominalBody = NominalBody.GetNominalBody(modelerBody);
                if (nominalBody != null)
                    throw Error.UnexpectedCase("Design objects not allowed");
                // ConvertToSpline is reached through the body's ISolidBodyInternal interface.
                ISolidBody nurbsBody = (modelerBody as ISolidBodyInternal).ConvertToSpline();
                if (nurbsBody != null)
                {
                    result = OblaLio.Api.V4.Modeler.Body.Wrap(nurbsBody);
                }
            });
            return result;
        }

        //Given a face, create new body from this face
        public OblaLio.Api.V4.Modeler.Body CopyFaceIntoNewBody(OblaLio.Api.V4.Modeler.Face face)
        {
            // Stays null unless the copy succeeds. The design-body check uses the face's owning
            // body, and the single face is passed to CopyFacesIntoNewBody as a one-item list.
            OblaLio.Api.V4.Modeler.Body result = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                OblaLio.Modeler.IFace modelerFace = OblaLio.Api.V4.Modeler.Face.Unwrap("face", face);
                OblaLio.Api.V4.Modeler.Body apiBody = face.Body;
                ISolidBody modelerBody = OblaLio.Api.V4.Modeler.Body.Unwrap("body", apiBody);
                INominalBody nominalBody = NominalBody.GetNominalBody(modelerBody);
                if (nominalBody != null)
                    throw Error.UnexpectedCase("Design objects not allowed");
                List<OblaLio.Modeler.IFace> targetFaces = new List<OblaLio.Modeler.IFace>();
                targetFaces.Add(modelerFace);
                ISolidBody newBody = (modelerBody as ISolidBodyInternal).CopyFacesIntoNewBody(targetFaces);
                if (newBody != null)
                {
                    result = OblaLio.Api.V4.Modeler.Body.Wrap(newBody);
                }
            });

            return result;
        }
		
        public OblaLio.Api.V4.Modeler.Body FlexBend(OblaLio.Api.V4.Modeler.Body body, double radius, double angle, Point axisStart, Point axisEnd, Direction bendDirection)
		{
			// Filled with the wrapped bent body. A non-null BendErrorInfo is turned into a plain
			// Exception carrying its message instead of being returned to the caller.
			OblaLio.Api.V4.Modeler.Body result = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                ISolidBody modelerBody = OblaLio.Api.V4.Modeler.Body.Unwrap("body", body);
                OblaLio.Geometry.Point3D modelerStartPt = OblaLio.Api.V4.Geometry.Point.Unwrap("start", axisStart);
                OblaLio.Geometry.Point3D modelerEndPt = OblaLio.Api.V4.Geometry.Point.Unwrap("end", axisEnd);
                OblaLio.Geometry.Direction modelerDir = OblaLio.Api.V4.Geometry.Direction.Unwrap("dir", bendDirection);
                // All bend parameters travel in BendOptions: the axis runs from the start point to
                // the end point, and radius, angle and direction are copied unchanged.
                BendOptions bendOpts = new BendOptions();
                bendOpts.Angle = angle;
                bendOpts.AxisEndPoint = modelerEndPt;
                bendOpts.AxisStartPoint = modelerStartPt;
                bendOpts.BendDirection = modelerDir;
                bendOpts.Radius = radius;
                BendErrorInfo errInfo;
                ISolidBody resBody = DefaultModeler.Modeler.BendBody(modelerBody, bendOpts, out errInfo, null);
                if (errInfo != null)
                    throw new Exception(errInfo.Message);
                result = OblaLio.Api.V4.Modeler.Body.Wrap(resBody);
            });

			return result;
		}

		/// <summary>
		/// Merges faces that must all belong to one body and returns the faces still alive
		/// afterwards. On failure resultFaces stays null and false is returned.
		/// </summary>
		public bool MergeFaces(ICollection<OblaLio.Api.V4.Modeler.Face> facestoMerge, double tolerance, out ICollection<OblaLio.Api.V4.Modeler.Face> resultFaces)
		{
			bool retStatus = false;
			resultFaces = null;
            List<OblaLio.Api.V4.Modeler.Face> surviving = new List<OblaLio.Api.V4.Modeler.Face>( );
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                ICollection<OblaLio.Modeler.IFace> modelerFaces = OblaLio.Api.V4.Modeler.Face.Unwrap("faces", facestoMerge);
                // Extract the body form the first modeler face, then make sure they all come from the same body
                OblaLio.Modeler.IBody body = null;
                // The body comes from the first face, and each later face is compared with it by
                // reference; the first mismatch throws before anything is merged.
                foreach (OblaLio.Modeler.IFace modelerFace in modelerFaces)
                {
                    if (body == null)
                        body = modelerFace.Body;
                    else if (body != modelerFace.Body)
                        throw Error.UnexpectedCase("Faces from different bodies.");
                }

                INominalBody nominalBody = NominalBody.GetNominalBody(body as OblaLio.Modeler.ISolidBody);
                if (nominalBody != null)
                    throw Error.UnexpectedCase("Design objects not allowed");
                retStatus = DefaultModeler.Modeler.MergeFaces(body, modelerFaces, tolerance, null);
                if (retStatus)
                {
                    // Only faces whose IsDeleted is false after the merge are returned. For
                    // example, if the merge deletes two of three input faces, resultFaces holds
                    // one entry.
                    foreach (OblaLio.Modeler.IFace modelerFace in modelerFaces)
                    {
                        if (!modelerFace.IsDeleted)
                            surviving.Add(OblaLio.Api.V4.Modeler.Face.Wrap(modelerFace));
                    }
                }
            });
            if (retStatus)
            {
                resultFaces = surviving;
            }
			return retStatus;
		}

		/// <summary>
		/// Lofts a body through several profiles and returns the wrapped outcome, successful or
		/// not.
		/// </summary>
		public LoftProfileResult LoftProfiles(ICollection<ICollection<ITrimmedCurve>> listOfProfiles, ICollection<Point> profileStartPoints, LoftProfilesOptions options)
		{
			LoftProfileResult result = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                List<ICollection<OblaLio.Geometry.ITrimmedCurve>> modelerProfiles = new List<ICollection<OblaLio.Geometry.ITrimmedCurve>>();
                ICollection<OblaLio.Geometry.Point3D> modelerStartPoints = null;
                // Caller-supplied start points are used as given. Otherwise they are built in the
                // loop below, one per profile and in profile order.
                if (profileStartPoints != null)
                {
                    modelerStartPoints = OblaLio.Api.V4.Geometry.Point.Unwrap("points", profileStartPoints);
                }
                foreach (ICollection<ITrimmedCurve> apiProfile in listOfProfiles)
                {
                    ICollection<OblaLio.Geometry.ITrimmedCurve> modelerProfile = TrimmedCurve.Unwrap("profile", apiProfile);
                    modelerProfiles.Add(modelerProfile);
                    // Without start points, each profile contributes the start point of its first
                    // curve; for example, three profiles give three points in the same order.
                    if (profileStartPoints == null)
                    {
                        if (modelerStartPoints == null)
                            modelerStartPoints = new List<OblaLio.Geometry.Point3D>();
                        modelerStartPoints.Add(modelerProfile.GetFirstMember().StartPoint);
                    }
                }
                OblaLio.Modeler.MakeLoftedBodyOptions modelerOptions = LoftProfilesOptions.UnWrap(options);

                OblaLio.Modeler.MakeLoftedBodyOutcome outcome = DefaultModeler.Modeler.MakeLoftedBody(modelerProfiles, modelerStartPoints, modelerOptions);
                result = LoftProfileResult.Wrap(outcome);
            });
			return result;
		}

		/// <summary>
		/// Lofts one profile along a guide curve with an orientation guide, using options converted
		/// by LoftProfileOptions.UnWrap. The outcome is wrapped and returned whether or not the
		/// loft succeeded.
		/// </summary>
		public LoftProfileResult LoftProfile(ICollection<ITrimmedCurve> profile, ITrimmedCurve guide, ITrimmedCurve orientationGuide, LoftProfileOptions options)
		{
			LoftProfileResult result = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                ICollection<OblaLio.Geometry.ITrimmedCurve> modelerProfiles = TrimmedCurve.Unwrap("profiles", profile);
                OblaLio.Geometry.ITrimmedCurve modelerGuide = TrimmedCurve.Unwrap("guide", guide);
                OblaLio.Geometry.ITrimmedCurve modelerOrientationGuide = TrimmedCurve.Unwrap("orientationGuide", orientationGuide);
                OblaLio.Modeler.MakeLoftedBodyOptions modelerOptions = LoftProfileOptions.UnWrap(options);

                OblaLio.Modeler.MakeLoftedBodyOutcome outcome = DefaultModeler.Modeler.MakeLoftedBody(modelerProfiles, modelerGuide, modelerOrientationGuide, modelerOptions);
                result = LoftProfileResult.Wrap(outcome);
            });
			return result;
		}

        /// <summary>
        /// Simpler loft overload. It builds the modeler options from just guideTolerance and
        /// nProfiles. On success it returns the first result body; on failure it throws a
        /// LockedException carrying the failure notes instead of returning an outcome.
        /// </summary>
        public OblaLio.Api.V4.Modeler.Body LoftProfile(ICollection<ITrimmedCurve> profile, int nProfiles, ITrimmedCurve guide, ITrimmedCurve orientationGuide, double guideTolerance)
        {
            OblaLio.Api.V4.Modeler.Body result = null;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                ICollection<OblaLio.Geometry.ITrimmedCurve> modelerProfiles = TrimmedCurve.Unwrap("profiles", profile);
                OblaLio.Geometry.ITrimmedCurve modelerGuide = TrimmedCurve.Unwrap("guide", guide);
                OblaLio.Geometry.ITrimmedCurve modelerOrientationGuide = TrimmedCurve.Unwrap("orientationGuide", orientationGuide);
                OblaLio.Modeler.MakeLoftedBodyOptions modelerOptions = OblaLio.Modeler.MakeLoftedBodyOptions.Create();
                modelerOptions.GuideTolerance = guideTolerance;
                modelerOptions.NumberOfProfiles = nProfiles;

                OblaLio.Modeler.MakeLoftedBodyOutcome outcome = DefaultModeler.Modeler.MakeLoftedBody(modelerProfiles, modelerGuide, modelerOrientationGuide, modelerOptions);
                if (outcome.Success == true)
                {
                    // Only the first result is used; the as cast gives null when that result is
                    // not an ISolidBody.
                    result = OblaLio.Api.V4.Modeler.Body.Wrap(outcome.Results.GetFirstMember() as OblaLio.Modeler.ISolidBody);
                    // This return leaves only the delegate, skipping the throw below; the method
                    // then returns result.
                    return;
                }

                // If the loft did not succeed, throw an exception so the caller knows about it.
                throw new LockedException(outcome.FailInfo.Notes);
            });
            return result;
        }

	    /// <summary>
	    /// Passes param and the isu and ispercentage flags straight to the modeler's
	    /// SplitFaceAtParam. Any exception from the split is turned into a false return.
	    /// </summary>
	    public bool SplitFaceAtParam(OblaLio.Api.V4.Modeler.Face face, double param, bool isu, bool ispercentage)
		{
            bool retval = false;
            OblaLio.Modeler.IFace mface = OblaLio.Api.V4.Modeler.Face.Unwrap("face", face);
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                try
                {
                    retval = OblaLio.Modeler.DefaultModeler.Modeler.SplitFaceAtParam(mface, param, isu, ispercentage, null);
                }
                catch(Exception)
                {
                    retval = false;
                }

            });

            return retval;
		}

        #endregion IUnsupportedModelerOperationsFactory Members

        #region Cover Set of Curves
        /// <summary>
        /// Builds a sheet covering a set of curves through PatchHelper.CreatePatchSheet. On success
        /// sheet holds the wrapped patch and the method returns true. Otherwise the failure becomes
        /// a LockedException chosen by info.Error, so the method never returns false. deviation
        /// receives the value the patch call reports and stays -1 if that call throws.
        /// </summary>
        public bool CoverPlanarSet(ICollection<ITrimmedCurve> curves, double tolerance, out OblaLio.Api.V4.Modeler.Body sheet, out double deviation )
        {
            bool retval = false;
            ICollection<OblaLio.Geometry.ITrimmedCurve> trimmedCurves = TrimmedCurve.Unwrap("curves", curves);
            sheet = null;
            deviation = -1;

            ISolidBody result = null;
            PatchErrorInfo info = null;
            double dev = -1;

            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                try
                {
                    result = OblaLio.Commands.PatchHelper.CreatePatchSheet(trimmedCurves, tolerance, out dev, out info);
                }
                catch (Exception)
                {
                    retval = false;
                }

            });
            deviation = dev;

            if ( result != null )
            {
                sheet = OblaLio.Api.V4.Modeler.Body.Wrap(result);
                retval = true;
            }
            else
            {
                // UnhandledError, BadParam and any other value all produce the same "Unhandled
                // error" message. Only open loops and non-planar loops get their own text.
                switch (info.Error)
                {
                    case PatchErrorInfo.PatchError.UnhandledError:
                        throw new LockedException("Unhandled error");
                    case PatchErrorInfo.PatchError.CurvesAreNotClosed:
				        throw new LockedException("Loop is not closed");
                    case PatchErrorInfo.PatchError.NotPlanar:
                        throw new LockedException("Loop is not a planar set within the tolerance");
                    case PatchErrorInfo.PatchError.BadParam:
                        throw new LockedException("Unhandled error");
                    default :
                        throw new LockedException ("Unhandled error");
                }  
            }

            return retval;
        }
        #endregion

        /// <summary>
        /// Asks the modeler to delete the mergeable edges of the given topology, which the
        /// signature allows to be any topology and not only a face. Any exception becomes a false
        /// return.
        /// </summary>
        public bool DeleteMergeableEdges(OblaLio.Api.V4.Modeler.Topology face)
        {
            bool retval = false;
            OblaLio.Modeler.ITopology topo = OblaLio.Api.V4.Modeler.Topology.Unwrap("topo", face);

            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                try
                {
                    retval = OblaLio.Modeler.DefaultModeler.Modeler.DeleteMergeableEdges(topo, null);
                }
                catch(Exception)
                {
                    retval = false;
                }

            });

            return retval;
        }

        #region Fix Gaps

        /// <summary>
        /// Finds edges in the body for which there exists a matching edge on another face such that
        /// the angle between the edge tangents and distance d overlap
        /// </summary>
        /// <param name="body">The body for which to find matching pairs of edges</param>
        /// <param name="angle">The tolerance angle to use when comparing edge tangents</param>
        /// <param name="distance">The distance between the edges</param>
        public List<List<OblaLio.Api.V4.Modeler.Edge>> FindGaps(OblaLio.Api.V4.Modeler.Body body, double angle, double distance)
        {
            // Each inner list holds the wrapped edges of one gap, as FindHelper.FindGaps groups
            // them.
            List<List<OblaLio.Api.V4.Modeler.Edge>> returnGaps = new List<List<OblaLio.Api.V4.Modeler.Edge>>();
            // The design-body check runs before the remote block, so a design body throws directly
            // to the caller.
            ISolidBody solidBody = OblaLio.Api.V4.Modeler.Body.Unwrap("body", body);
            INominalBody nominalBody = NominalBody.GetNominalBody(solidBody);
            if (nominalBody != null)
                throw Error.UnexpectedCase("Design objects not allowed");

            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                try
                {
                    // Find the matching pairs of edges, angle is passed in degress, must convert to radians
                    IEnumerable<ICollection<IEdge>> gaps = FindHelper.FindGaps(solidBody, AngleHelper.ToRadians(angle), distance, null);
                    foreach (ICollection<IEdge> gap in gaps)
                    {
                        List<OblaLio.Api.V4.Modeler.Edge> returnGap = new List<OblaLio.Api.V4.Modeler.Edge>();
                        foreach (IEdge edge in gap)
                        {
                            returnGap.Add(OblaLio.Api.V4.Modeler.Edge.Wrap(edge));
                        }
                        returnGaps.Add(returnGap);
                    }
                }
                catch
                {
                }
            });
            return returnGaps;
        }

        /// <summary>
        /// Fix the gaps in the passed in body using the passed in collection of collections of edges
        /// </summary>
        /// <param name="body">The body to fix gaps in</param>
        /// <param name="gaps">The matching gaps to fill</param>
        /// <param name="angle">The tolerance angle used when creating the matching pairs of edges</param>
        /// <param name="distance">the distance between the matching edges</param>
        public bool FixGaps(OblaLio.Api.V4.Modeler.Body body, IList<IList<OblaLio.Api.V4.Modeler.Edge>> gaps, double angle, double distance)
        {
            // Returns true only when gaps is non-empty and every gap was zipped without an
            // exception. An empty gaps list leaves ok false.
            bool ok = false;
            ISolidBody solidBody = OblaLio.Api.V4.Modeler.Body.Unwrap("body", body);
            INominalBody nominalBody = NominalBody.GetNominalBody(solidBody);
            if (nominalBody != null)
                throw Error.UnexpectedCase("Design objects not allowed");

            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                try
                {
                    // Check for any gaps
                    if (gaps.Any())
                    {
                        // Convert the API edges to modeler edges
                        List<List<IEdge>> modelerGaps = new List<List<IEdge>>();
                        // All edges are unwrapped before any gap is zipped, so an unwrapping error
                        // ends the method before the body is changed.
                        foreach (IList<OblaLio.Api.V4.Modeler.Edge> gap in gaps)
                        {
                            List<IEdge> modelerGap = new List<IEdge>();
                            foreach (OblaLio.Api.V4.Modeler.Edge edge in gap)
                            {
                                modelerGap.Add(OblaLio.Api.V4.Modeler.Edge.Unwrap("edge", edge));
                            }
                            modelerGaps.Add(modelerGap);
                        }

                        // Fix the gaps
                        foreach (List<IEdge> gap in modelerGaps)
                        {
                            // Angle is passed in degress, must convert to radians
                            FillHelper.ZipEdges(solidBody, gap, AngleHelper.ToRadians(angle), distance, null);
                        }
                        // Reached only after every gap has been zipped; an exception partway
                        // through leaves the gaps zipped so far in place and returns false.
                        ok = true;
                    }
                }
                catch
                {
                    ok = false;
                }
            });
            return ok;
        }

        /// <summary>
        /// Find the gaps between edges in the passed in body and fix them if possible
        /// </summary>
        /// <param name="body">The body to find and fix gaps in</param>
        /// <param name="angle">The tolerance angle to use when comparing edge tangents</param>
        /// <param name="distance">The distance between the gap</param>
        public bool FindAndFixGaps(OblaLio.Api.V4.Modeler.Body body, double angle, double distance)
        {
            // Finds the gaps itself and zips each one with the same radian angle. Unlike FixGaps,
            // finding no gaps counts as success, because ok is set after the if. A body without
            // gaps therefore returns true.
            bool ok = false;
            ISolidBody solidBody = OblaLio.Api.V4.Modeler.Body.Unwrap("body", body);
            INominalBody nominalBody = NominalBody.GetNominalBody(solidBody);
            if (nominalBody != null)
                throw Error.UnexpectedCase("Design objects not allowed");

            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                try
                {
                    // Find matching pairs of edges
                    IEnumerable<ICollection<IEdge>> gaps = FindHelper.FindGaps(solidBody, AngleHelper.ToRadians(angle), distance, null);

                    // Update any faces containing these edges, and update the edges so that they match perfectly
                    if (gaps.Any())
                    {
                        foreach (ICollection<IEdge> gap in gaps)
                        {
                            // Angle is passed in degress, must convert to radians
                            FillHelper.ZipEdges(solidBody, gap, AngleHelper.ToRadians(angle), distance, null);
                        }
                    }
                    ok = true;
                }
                catch
                {
                    ok = false;
                }
            });
            return ok;
        }

        #endregion

        #region Fix Inexact Edges

        /// <summary>
        /// Fix any inexact edges on a body
        /// </summary>
        /// <param name="body">The body to fix</param>
        /// <returns>Returns true if successful; false otherwise</returns>
        public bool FixInexactEdges(OblaLio.Api.V4.Modeler.Body body)
        {
            // Maps to the modeler's OptimizeEdgesPrecision with no tracker. Exceptions are not
            // caught in this method, unlike in the gap methods, and ok keeps the modeler's own
            // result.
            bool ok = false;
            ISolidBody solidBody = OblaLio.Api.V4.Modeler.Body.Unwrap("body", body);
            INominalBody nominalBody = NominalBody.GetNominalBody(solidBody);
            if (nominalBody != null)
                throw Error.UnexpectedCase("Design objects not allowed");

            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                ok = DefaultModeler.Modeler.OptimizeEdgesPrecision(solidBody, null);
            });
            return ok;
        }

        #endregion
    }
}
