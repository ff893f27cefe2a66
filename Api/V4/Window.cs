using System;
using System.Collections.Generic;
using OblaLio.Api.V4;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using OblaLio.UserInterface;

namespace OblaLio.Api.V4
{
	/// <summary>
	/// Public wrapper around one interaction window. Two wrappers are equal when their inner
	/// wrappers compare equal, so separate Wrap calls for the same window can match.
	/// </summary>
	[Serializable]
	public class Window : RemoteObject, IEquatable<Window>, IDeletable
	{
		/// <summary>
		/// Static events cover all windows, while instance events such as SelectionChanged concern
		/// this window only.
		/// </summary>
		public static event EventHandler<EventArgs> ActiveWindowChanged
		{
			// Each add or remove creates a new shim, so removing a handler depends on the
			// forwarder matching shims by the handler they carry rather than by reference.
			add	{ SingleCall.Add_ActiveWindowChanged(new EventHandlerShim<EventArgs>(value)); }
			remove	{ SingleCall.Remove_ActiveWindowChanged(new EventHandlerShim<EventArgs>(value)); }
		}
		public event EventHandler<EventArgs> SelectionChanged
		{
			add	{ InnerWrapper.Add_SelectionChanged(new EventHandlerShim<EventArgs>(value)); }
			remove	{ InnerWrapper.Remove_SelectionChanged(new EventHandlerShim<EventArgs>(value)); }
		}
		public static event EventHandler<SubjectEventArgs<Window>> WindowSelectionChanged
		{
			add	{ SingleCall.Add_WindowSelectionChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); }
			remove	{ SingleCall.Remove_WindowSelectionChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); }
		}
		public event EventHandler<EventArgs> PreselectionChanged
		{
			add	{ InnerWrapper.Add_PreselectionChanged(new EventHandlerShim<EventArgs>(value)); }
			remove	{ InnerWrapper.Remove_PreselectionChanged(new EventHandlerShim<EventArgs>(value)); }
		}
		public static event EventHandler<SubjectEventArgs<Window>> WindowPreselectionChanged
		{
			add	{ SingleCall.Add_WindowPreselectionChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); }
			remove	{ SingleCall.Remove_WindowPreselectionChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); }
		}
		public static event EventHandler<SubjectEventArgs<Window>> WindowAdded
		{
			add	{ SingleCall.Add_WindowAddedChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); }
			remove	{ SingleCall.Remove_WindowAddedChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); }
		}
		public static event EventHandler<SubjectEventArgs<Window>> WindowRemoved
		{
			add	{ SingleCall.Add_WindowRemovedChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); }
			remove	{ SingleCall.Remove_WindowRemovedChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); }
		}
		public event EventHandler<EventArgs> Closed
		{
			add	{ InnerWrapper.Add_Closed(new EventHandlerShim<EventArgs>(value)); }
			remove	{ InnerWrapper.Remove_Closed(new EventHandlerShim<EventArgs>(value)); }
		}
		private Window(InnerWindow innerWrapper)
		{
			this.innerWrapper = innerWrapper;
		}
		private InnerWindow InnerWrapper
		{
			get	{ return innerWrapper; }
		}
		/// <summary>
		/// Returns null when the inner wrap yields null, so a null subject passes through as null
		/// rather than throwing.
		/// </summary>
		internal static Window Wrap(IInteractionWindow subject)
		{
			var innerWrapper = InnerWindow.Wrap(subject);
			return innerWrapper != null ? new Window(innerWrapper) : null;
		}
		internal static ICollection<Window> Wrap(ICollection<IInteractionWindow> subjects)
		{
			return CollectionHelper.ConvertAll<IInteractionWindow, Window>(subjects, new Converter<IInteractionWindow, Window>(Wrap));
		}
		internal static IList<Window> Wrap(IList<IInteractionWindow> subjects)
		{
			return ListHelper.ConvertAll<IInteractionWindow, Window>(subjects, new Converter<IInteractionWindow, Window>(Wrap));
		}
		/// <summary>
		/// The wrapper is dereferenced without a check, so a null wrapper throws
		/// NullReferenceException; argName is passed on for the inner layer's error reporting.
		/// </summary>
		internal static IInteractionWindow Unwrap(string argName, Window wrapper)
		{
			return InnerWindow.Unwrap(argName, wrapper.InnerWrapper);
		}
		internal static ICollection<IInteractionWindow> Unwrap(string argName, ICollection<Window> wrappers)
		{
			return CollectionHelper.ConvertAll<Window, IInteractionWindow>(wrappers, wrapper => Unwrap(argName, wrapper));
		}
		internal static IList<IInteractionWindow> Unwrap(string argName, IList<Window> wrappers)
		{
			return ListHelper.ConvertAll<Window, IInteractionWindow>(wrappers, wrapper => Unwrap(argName, wrapper));
		}
		/// <summary>
		/// Two nulls are equal and a single null is not; otherwise the inner wrappers are compared
		/// with their own == operator.
		/// </summary>
		public static bool operator ==(Window a, Window b)
		{
			var anull = ReferenceEquals(a, null);
			var bnull = ReferenceEquals(b, null);
			if(anull && bnull)
				return true;
			return !(anull || bnull) && a.InnerWrapper == b.InnerWrapper;
		}
		public static bool operator !=(Window a, Window b)
		{
			return !(a == b);
		}
		public bool Equals(Window other)
		{
			return this == other;
		}
		public override bool Equals(object other)
		{
			// A non-Window argument becomes null through "as", so Equals returns false unless this
			// itself compares equal to null, which it never does.
			return this == other as Window;
		}
		public override int GetHashCode()
		{
			// Hashes the inner wrapper, consistent with equality being defined by the inner
			// wrapper.
			return InnerWrapper.GetHashCode();
		}
		private static WindowSingleCall SingleCall
		{
			// Each access creates a new instance; it holds no state of its own, and event
			// subscriptions live in its static forwarders.
			get	{ return new WindowSingleCall(); }
		}
		public static ICollection<Window> AllWindows
		{
			get	{ return SingleCall.AllWindows; }
		}
		public static ICollection<Window> GetWindows(Document doc)
		{
			return SingleCall.GetWindows(doc);
		}
		public static Window ActiveWindow
		{
			get	{ return SingleCall.ActiveWindow; }
			set	{ SingleCall.ActiveWindow = value; }
		}
		public Window Copy()
		{
			return InnerWrapper.Copy();
		}
		public void Close()
		{
			InnerWrapper.Close();
		}
		public Document Document
		{
			get	{ return InnerWrapper.Document; }
		}
		public DocObject SubjectMatter
		{
			get	{ return InnerWrapper.SubjectMatter; }
		}
		public void ZoomExtents()
		{
			InnerWrapper.ZoomExtents();
		}
		public void ZoomSelection()
		{
			InnerWrapper.ZoomSelection();
		}
		public Matrix Projection
		{
			get	{ return InnerWrapper.Projection; }
		}
		public void SetProjection(Matrix projection, bool zoomExtents, bool animate)
		{
			InnerWrapper.SetProjection(projection,zoomExtents,animate);
		}
		public Box SceneBox
		{
			get	{ return InnerWrapper.SceneBox; }
		}
		public IPart ActivePart
		{
			get	{ return InnerWrapper.ActivePart; }
		}
		public ICollection<IDocObject> Selection
		{
			get	{ return InnerWrapper.Selection; }
			set	{ InnerWrapper.Selection = value; }
		}
		public ICollection<TDocObject> GetSelection<TDocObject>() where TDocObject : class, IDocObject
		{
			return InnerWrapper.GetSelection<TDocObject>();
		}
		public IDocObject SingleSelection
		{
			get	{ return InnerWrapper.SingleSelection; }
			set	{ InnerWrapper.SingleSelection = value; }
		}
		public Point? GetSelectionPoint(IDocObject selectedObject)
		{
			return InnerWrapper.GetSelectionPoint(selectedObject);
		}
		public IDocObject Preselection
		{
			get	{ return InnerWrapper.Preselection; }
		}
		public Point? PreselectionPoint
		{
			get	{ return InnerWrapper.PreselectionPoint; }
		}
		public Layer ActiveLayer
		{
			get	{ return InnerWrapper.ActiveLayer; }
			set	{ InnerWrapper.ActiveLayer = value; }
		}
		public void DeleteLayers(string name)
		{
			InnerWrapper.DeleteLayers(name);
		}
		public void Export(WindowExportFormat format, string path)
		{
			InnerWrapper.Export(format,path);
		}
		/// <summary>
		/// Exports the part shown in the window to a file of the given format; the extension of
		/// the path is set to match the format.
		/// </summary>
		public void ExportPart(PartWindowExportFormat format, string path)
		{
			InnerWrapper.ExportPart(format, path);
		}
		public double LengthConversion
		{
			get	{ return InnerWrapper.LengthConversion; }
		}
		public string LengthSymbol
		{
			get	{ return InnerWrapper.LengthSymbol; }
		}
		public string FormatLength(double systemLength)
		{
			return InnerWrapper.FormatLength(systemLength);
		}
		public bool TryParseLength(string text, out double systemLength)
		{
			return InnerWrapper.TryParseLength(text, out systemLength);
		}
		public double AngleConversion
		{
			get	{ return InnerWrapper.AngleConversion; }
		}
		public string AngleSymbol
		{
			get	{ return InnerWrapper.AngleSymbol; }
		}
		public string FormatAngle(double systemAngle)
		{
			return InnerWrapper.FormatAngle(systemAngle);
		}
		public bool TryParseAngle(string text, out double systemAngle)
		{
			return InnerWrapper.TryParseAngle(text, out systemAngle);
		}
		/// <summary>
		/// Gets the units in which the window's document shows values; read again on each access.
		/// </summary>
		public OblaLio.Api.V261.Units Units
		{
			get	{ return InnerWrapper.DisplayUnits; }
		}
		public ICollection<Group> Groups
		{
			get	{ return InnerWrapper.Groups; }
		}
		/// <summary>
		/// Gets the add-in tool active in the window, or null when the window's tool is the
		/// application's own or one not set through <see cref="SetTool"/>.
		/// </summary>
		public OblaLio.Api.V261.Tool ActiveTool
		{
			get	{ return InnerWrapper.ActiveTool; }
		}
		/// <summary>
		/// Makes the add-in tool the window's active tool, so the window's mouse events go to it.
		/// </summary>
		public void SetTool(OblaLio.Api.V261.Tool tool)
		{
			InnerWrapper.SetTool(tool);
		}
		public void Delete()
		{
			InnerWrapper.Delete();
		}
		public bool IsDeleted
		{
			get	{ return InnerWrapper.IsDeleted; }
		}
		private readonly InnerWindow innerWrapper;
	}
}

namespace OblaLio.Api.V4
{
	internal class WindowSingleCall : RemoteObject
	{
		public void Add_ActiveWindowChanged(EventHandlerShim<EventArgs> handler)
		{
			activeWindowChangedForwarder.AddShim(handler);
		}
		public void Remove_ActiveWindowChanged(EventHandlerShim<EventArgs> handler)
		{
			activeWindowChangedForwarder.RemoveShim(handler);
		}
		public void Add_WindowSelectionChanged(EventHandlerShim<SubjectEventArgs<Window>> handler)
		{
			windowSelectionChangedForwarder.AddShim(handler);
		}
		public void Remove_WindowSelectionChanged(EventHandlerShim<SubjectEventArgs<Window>> handler)
		{
			windowSelectionChangedForwarder.RemoveShim(handler);
		}
		public void Add_WindowPreselectionChanged(EventHandlerShim<SubjectEventArgs<Window>> handler)
		{
			windowPreselectionChangedForwarder.AddShim(handler);
		}
		public void Remove_WindowPreselectionChanged(EventHandlerShim<SubjectEventArgs<Window>> handler)
		{
			windowPreselectionChangedForwarder.RemoveShim(handler);
		}
		public void Add_WindowAddedChanged(EventHandlerShim<SubjectEventArgs<Window>> handler)
		{
			windowAddedForwarder.AddShim(handler);
		}
		public void Remove_WindowAddedChanged(EventHandlerShim<SubjectEventArgs<Window>> handler)
		{
			windowAddedForwarder.RemoveShim(handler);
		}
		public void Add_WindowRemovedChanged(EventHandlerShim<SubjectEventArgs<Window>> handler)
		{
			windowRemovedForwarder.AddShim(handler);
		}
		public void Remove_WindowRemovedChanged(EventHandlerShim<SubjectEventArgs<Window>> handler)
		{
			windowRemovedForwarder.RemoveShim(handler);
		}
		public ICollection<Window> AllWindows
		{
			// The graphics windows are turned into interaction windows first, so they can go
			// through the same Wrap path as the other queries.
			get	{ return Result(Access.Read, UseThread.Any, delegate { var subjects = CollectionHelper.ConvertAll<GraphicsWindow, IInteractionWindow>(GraphicsWindow.AllWindows); return Window.Wrap(subjects); }); }
		}
		public ICollection<Window> GetWindows(Document doc)
		{
			// The null check runs on the calling thread before the read is scheduled, so a bad
			// argument fails without waiting for access.
			Argument.ObjectIsNotNull("doc", doc);
			return Result(Access.Read, UseThread.Any, delegate { return Window.Wrap(InteractionWindow.GetDocumentWindows(Document.Unwrap("doc", doc))); });
		}
		public Window ActiveWindow
		{
			get	{ return Result(Access.Read, UseThread.Any, delegate { return Window.Wrap(InteractionWindow.ActiveWindow); }); }
			// Changing the active window is a write and runs on the main thread, while the reads
			// above may run on any thread.
			set	{ Argument.ObjectIsNotNull("value", value); Execute(Access.Write, UseThread.Main, delegate { InteractionWindow.ActiveWindow = Window.Unwrap("value", value); }); }
		}
		/// <summary>
		/// The forwarders are static, so every short-lived WindowSingleCall instance shares one set
		/// of subscriptions to the application events.
		/// </summary>
		private static readonly ActiveWindowChangedForwarder activeWindowChangedForwarder = new ActiveWindowChangedForwarder();
		private static readonly WindowSelectionChangedForwarder windowSelectionChangedForwarder = new WindowSelectionChangedForwarder();
		private static readonly WindowPreselectionChangedForwarder windowPreselectionChangedForwarder = new WindowPreselectionChangedForwarder();
		private static readonly WindowAddedForwarder windowAddedForwarder = new WindowAddedForwarder();
		private static readonly WindowRemovedForwarder windowRemovedForwarder = new WindowRemovedForwarder();
		private class ActiveWindowChangedForwarder : EventForwarder<IInteractionWindow, EventArgs>
		{
			protected override void AddHandler()
			{
				InteractionWindow.ActiveWindowChanged += HandleEvent;
			}
			protected override void RemoveHandler()
			{
				InteractionWindow.ActiveWindowChanged -= HandleEvent;
			}
			private void HandleEvent(object sender, ActiveWindowChangedEventArgs args)
			{
				// Only a change of which window is active is forwarded; other changes reported
				// through this event are dropped here.
				if(!args.WindowChanged)
					return;
				// Subscribers run outside the main thread's hold, which lets them call back into
				// the API from the handler.
				ExecuteReleasingMainThread(delegate
					{ ForwardEvent(typeof(Window), EventArgs.Empty); }
				);
			}
		}
		private class WindowSelectionChangedForwarder : EventForwarder<IInteractionWindow, SubjectEventArgs<Window>>
		{
			private WatchSelection watcher;
			protected override void AddHandler()
			{
				// Watching starts when this object is created and stops when it is disposed, so
				// the watcher lives only while the forwarder has a handler registered.
				watcher = new WatchSelection(HandleEvent);
			}
			protected override void RemoveHandler()
			{
				// RemoveHandler expects AddHandler to have run first; if it has not, the watcher
				// is null and Dispose throws.
				watcher.Dispose();
				watcher = null;
			}
			private void HandleEvent(object sender, EventArgs args)
			{
				// Selection changes are reported against the active window, and nothing is
				// forwarded while no window is active.
				var window = InteractionWindow.ActiveWindow;
				if(window == null)
					return;
				var activeWindow = Window.Wrap(window);
				ExecuteReleasingMainThread(delegate
					{ ForwardEvent(typeof(Window), new SubjectEventArgs<Window>(activeWindow)); }
				);
			}
		}
		private class WindowPreselectionChangedForwarder : EventForwarder<IInteractionWindow, SubjectEventArgs<Window>>
		{
			private WatchPreselection watcher;
			protected override void AddHandler()
			{
				watcher = new WatchPreselection(HandleEvent);
			}
			protected override void RemoveHandler()
			{
				watcher.Dispose();
				watcher = null;
			}
			private void HandleEvent(object sender, EventArgs args)
			{
				// Unlike the selection forwarder this does not return early, so a preselection
				// change with no active window is forwarded with a null subject when the wrap
				// yields null.
				var activeWindow = Window.Wrap(InteractionWindow.ActiveWindow);
				ExecuteReleasingMainThread(delegate
					{ ForwardEvent(typeof(Window), new SubjectEventArgs<Window>(activeWindow)); }
				);
			}
		}
		private class WindowAddedForwarder : EventForwarder<IInteractionWindow, SubjectEventArgs<Window>>
		{
			protected override void AddHandler()
			{
				GraphicsWindow.WindowAdded += HandleEvent;
			}
			protected override void RemoveHandler()
			{
				GraphicsWindow.WindowAdded -= HandleEvent;
			}
			private void HandleEvent(object sender, OblaLio.SubjectEventArgs<GraphicsWindow> e)
			{
				// The new window is wrapped on the raising thread, before the main thread is
				// released for forwarding.
				var windowCreated = Window.Wrap(e.Subject);
				ExecuteReleasingMainThread(delegate
					{ ForwardEvent(typeof(Window), new SubjectEventArgs<Window>(windowCreated)); }
				);
			}
		}
		private class WindowRemovedForwarder : EventForwarder<IInteractionWindow, SubjectEventArgs<Window>>
		{
			protected override void AddHandler()
			{
				GraphicsWindow.WindowRemoved += HandleEvent;
			}
			protected override void RemoveHandler()
			{
				GraphicsWindow.WindowRemoved -= HandleEvent;
			}
			private void HandleEvent(object sender, OblaLio.SubjectEventArgs<GraphicsWindow> e)
			{
				// The variable holds the removed window despite its name; it is wrapped before
				// forwarding so subscribers receive a public Window.
				var windowCreated = Window.Wrap(e.Subject);
				ExecuteReleasingMainThread(delegate
					{ ForwardEvent(typeof(Window), new SubjectEventArgs<Window>(windowCreated)); }
				);
			}
		}
	}
}
