namespace OblaLio.Api.V4
{
    using System.Collections.Generic;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Collections;
    using OblaLio.Commands;
    using OblaLio.Numeric;
    using OblaLio.TranslatorUtilities;
    using OblaLio.UserInterface;
    using IStoredSelectionTable = OblaLio.IStoredSelectionTable;

    /// <summary>
    /// Wraps an interaction window by its id rather than by reference, so the wrapper outlives the
    /// window and can report it as deleted instead of keeping it alive.
    /// </summary>
    internal class InnerWindow : RemoteObject, System.IEquatable<InnerWindow>, IDeletable
    {
        /// <summary>
        /// Equality and lookup go through this id; two wrappers made for the same window compare
        /// equal even though they are distinct objects.
        /// </summary>
        private readonly int subjectId;

        public void Add_SelectionChanged(EventHandlerShim<System.EventArgs> handler)
        {
            // Handlers are kept in a static table keyed by the unwrapped window, so subscribing on
            // a wrapper whose window is gone throws.
            selectionChangedTable.AddShim(Subject, handler);
        }

        public void Remove_SelectionChanged(EventHandlerShim<System.EventArgs> handler)
        {
            selectionChangedTable.RemoveShim(Subject, handler);
        }

        public void Add_PreselectionChanged(EventHandlerShim<System.EventArgs> handler)
        {
            preselectionChangedTable.AddShim(Subject, handler);
        }

        public void Remove_PreselectionChanged(EventHandlerShim<System.EventArgs> handler)
        {
            preselectionChangedTable.RemoveShim(Subject, handler);
        }

        public void Add_Closed(EventHandlerShim<System.EventArgs> handler)
        {
            closedTable.AddShim(Subject, handler);
        }

        public void Remove_Closed(EventHandlerShim<System.EventArgs> handler)
        {
            closedTable.RemoveShim(Subject, handler);
        }

        #region Event forwarding tables

        /// <summary>
        /// Static so that every wrapper of the same window shares one forwarder per event.
        /// </summary>
        private static readonly EventForwarderTable<IInteractionWindow, System.EventArgs, SelectionChangedForwarder> selectionChangedTable = new EventForwarderTable<IInteractionWindow, System.EventArgs, SelectionChangedForwarder>();

        private static readonly EventForwarderTable<IInteractionWindow, System.EventArgs, PreselectionChangedForwarder> preselectionChangedTable = new EventForwarderTable<IInteractionWindow, System.EventArgs, PreselectionChangedForwarder>();

        private static readonly EventForwarderTable<IInteractionWindow, System.EventArgs, ClosedForwarder> closedTable = new EventForwarderTable<IInteractionWindow, System.EventArgs, ClosedForwarder>();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="InnerWindow"/> class.
        /// </summary>
        private InnerWindow(IInteractionWindow subject)
        {
            this.subjectId = subject.Id;
        }

        /// <summary>
        /// Gets the subject with null awareness.
        /// </summary>
        private IInteractionWindow RawSubject
        {
            // Returns null once the window has been removed; Unwrap relies on this to detect
            // deletion.
            get { return GraphicsWindow.FromId(this.subjectId); }
        }

        /// <summary>
        /// Gets the subject.
        /// </summary>
        private IInteractionWindow Subject
        {
            // Throws through Unwrap when the window is gone, so every member using Subject fails
            // once the window is closed.
            get { return Unwrap("this", this); }
        }

        #region Support for wrapping and unwrapping objects

        /// <summary>
        /// Applies the wrapper creation operator to the subject.
        /// </summary>
        public static InnerWindow Wrap(IInteractionWindow subject)
        {
            // A null subject gives a null wrapper, so Wrap never throws on null.
            if (subject == null) return null;
            return new InnerWindow(subject);
        }

        /// <summary>
        /// Applies the wrapper creation operator to each subject.
        /// </summary>
        public static ICollection<InnerWindow> Wrap(ICollection<IInteractionWindow> subjects)
        {
            return CollectionHelper.ConvertAll<IInteractionWindow, InnerWindow>(subjects, Wrap);
        }

        /// <summary>
        /// Applies the wrapper creation operator to each subject.
        /// </summary>
        public static IList<InnerWindow> Wrap(IList<IInteractionWindow> subjects)
        {
            return ListHelper.ConvertAll<IInteractionWindow, InnerWindow>(subjects, Wrap);
        }

        /// <summary>
        /// Reverses the application of the wrapper creation operator to the wrapper.
        /// </summary>
        public static IInteractionWindow Unwrap(string argName, InnerWindow wrapper)
        {
            // A null wrapper unwraps to null; only a wrapper whose window has gone throws, naming
            // argName in the exception.
            if (wrapper == null) return null;
            IInteractionWindow subject = wrapper.RawSubject;
            if (subject == null)
                throw Argument.ObjectIsNotDeletedViolation(argName);
            return subject;
        }

        /// <summary>
        /// Reverses the application of the wrapper creation operator to each wrapper.
        /// </summary>
        public static ICollection<IInteractionWindow> Unwrap(string argName, ICollection<InnerWindow> wrappers)
        {
            return CollectionHelper.ConvertAll<InnerWindow, IInteractionWindow>(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Reverses the application of the wrapper creation operator to each wrapper.
        /// </summary>
        public static IList<IInteractionWindow> Unwrap(string argName, IList<InnerWindow> wrappers)
        {
            return ListHelper.ConvertAll<InnerWindow, IInteractionWindow>(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        #endregion

        #region IEquatable<InnerWindow> Members

        public static bool operator ==(InnerWindow a, InnerWindow b)
        {
            bool aIsNull = object.ReferenceEquals(a, null);
            bool bIsNull = object.ReferenceEquals(b, null);
            if (aIsNull && bIsNull)
                return true;
            if (aIsNull || bIsNull)
                return false;
            // Compares ids only, so it holds even after the windows are closed.
            return a.IsSameSubjectAs(b);
        }

        private bool IsSameSubjectAs(InnerWindow other)
        {
            return this.subjectId == other.subjectId;
        }

        public static bool operator !=(InnerWindow a, InnerWindow b)
        {
            return !(a == b);
        }

        /// <summary> 
        /// <para>Returns true if the two wrappers have the same subject.</para>
        /// <para>This operation is the equivalent of the == operator.</para>
        /// </summary>
        public bool Equals(InnerWindow other)
        {
            return this == other;
        }

        #endregion

        /// <summary> 
        /// <para>Returns true if the wrapper is of the right type and it has the same subject.</para>
        /// <para>This operation is the equivalent of the == operator.</para>
        /// </summary>
        public override bool Equals(object other)
        {
            // A non-InnerWindow argument becomes null here and so compares unequal to this
            // non-null instance.
            return this == (other as InnerWindow);
        }

        public override int GetHashCode()
        {
            // Uses the id, like ==, so it still works on a wrapper of a closed window.
            return this.subjectId.GetHashCode();
        }

        public Window Copy()
        {
            return Result<Window>(Access.Write, UseThread.Main, delegate
            {
                var newSubject = ApplicationManager.Application.CopyWindow(this.Subject);
                return Window.Wrap(newSubject);
            });
        }

        public void Close()
        {
            Execute(Access.Write, UseThread.Main, delegate
            {
                ApplicationManager.Application.CloseWindow(this.Subject);
            });
        }

        public Document Document
        {
            get
            {
                return Result<Document>(Access.Read, UseThread.Any, delegate
                {
                    return OblaLio.Api.V4.Document.Wrap(this.Subject.Object.Context.Document);
                });
            }
        }

        public DocObject SubjectMatter
        {
            get
            {
                return Result<DocObject>(Access.Read, UseThread.Any, delegate
                {
                    return OblaLio.Api.V4.DocObject.Wrap(this.Subject.Object);
                });
            }
        }

        public void ZoomExtents()
        {
            Execute(Access.PermittedWrite, UseThread.Main, delegate
            {
                // Posted to the main form's message queue rather than run inline, so the zoom
                // happens after this call has returned.
                ApplicationHelper.MainForm.BeginInvoke(
                    new Task(delegate
                    {
                        // Same command as ZoomSelection except for the second flag, which
                        // ZoomSelection sets to true.
                        OblaLio.Commands.ZoomExtents.Execute(this.Subject, true, false, false);
                    })
                );
            });
        }

        public void ZoomSelection()
        {
            Execute(Access.PermittedWrite, UseThread.Main, delegate
            {
                OblaLio.Commands.ZoomExtents.Execute(this.Subject, true, true, false);
            });
        }

        public Matrix Projection
        {
            get
            {
                return Result<Matrix>(Access.Read, UseThread.Main, delegate
                {
                    return Matrix.Wrap(this.Subject.ActiveView.Projection);
                });
            }
        }

        public void SetProjection(Matrix projection, bool zoomExtents, bool animate)
        {
            Execute(Access.PermittedWrite, UseThread.Main, delegate
            {
                this.Subject.ActiveView.SetViewProjection(Matrix.Unwrap("projection", projection), zoomExtents, animate);
            });
        }

        public Box SceneBox
        {
            get
            {
                return Result<Box>(Access.Read, UseThread.Main, delegate
                {
                    return OblaLio.Api.V4.Geometry.Box.Wrap(this.Subject.ActiveView.SceneBox);
                });
            }
        }

        public IPart ActivePart
        {
            get
            {
                return Result<IPart>(Access.Read, UseThread.Any, delegate
                {
                    return PartGeneral.Wrap(CurrentPartHelper.GetCurrentPart(this.Subject));
                });
            }
        }

        public ICollection<IDocObject> Selection
        {
            get
            {
                return Result<ICollection<IDocObject>>(Access.Read, UseThread.Any, delegate
                {
                    var subjects = new Set<IEvaluation>();
                    // Edge points are replaced by their parent edge, and the set collapses
                    // duplicates when an edge and its point are both selected.
                    foreach (IEvaluation subject in this.Subject.RootContext.Selection)
                    {
                        IEdgePoint edgePoint = subject as IEdgePoint;
                        subjects.Add(edgePoint != null ? edgePoint.Parent : subject);
                    }
                    return DocObjectGeneral.Wrap(subjects);
                });
            }
            set
            {
                Execute(Access.Write, UseThread.Main, delegate
                {
                    ICollection<IEvaluation> subjects = DocObjectGeneral.Unwrap("value", value);
                    // Assigning null clears the selection rather than setting it to an empty
                    // collection.
                    if (subjects == null)
                    {
                        this.Subject.RootContext.ClearSelection();
                    }
                    else
                    {
                        this.Subject.RootContext.Selection = subjects;
                    }
                });
            }
        }

        public ICollection<TDocObject> GetSelection<TDocObject>() where TDocObject : class, IDocObject
        {
            // Keeps only the selected objects that are of type TDocObject.
            return CollectionHelper.Filter<IDocObject, TDocObject>(this.Selection);
        }

        public IDocObject SingleSelection
        {
            get
            {
                return Result<IDocObject>(Access.Read, UseThread.Any, delegate
                {
                    IEvaluation selection = this.Subject.RootContext.SingleSelection;
                    IEdgePoint edgePoint = selection as IEdgePoint;
                    if (edgePoint != null)
                    {
                        selection = edgePoint.Parent;
                    }
                    return DocObjectGeneral.Wrap(selection);
                });
            }
            set
            {
                Execute(Access.Write, UseThread.Main, delegate
                {
                    this.Subject.RootContext.SingleSelection = DocObjectGeneral.Unwrap("value", value);
                });
            }
        }

        public Point? GetSelectionPoint(IDocObject selectedObject)
        {
            Argument.ObjectIsNotNull("selectedObject", selectedObject);
            return Result<Point?>(Access.Read, UseThread.Any, delegate
            {
                IEvaluation evaluation = DocObjectGeneral.Unwrap("selectedObject", selectedObject);
                ICollection<SelectionPoint> selectionPoints = this.Subject.RootContext.SelectionPoints;
                // If the object itself has no selection point, the endpoints of an edge are tried
                // in turn and the first one found is used.
                SelectionPoint selectionPoint = SelectionPoint.FindInCollection(selectionPoints, evaluation);
                if (selectionPoint.IsEmpty)
                {
                    OblaLio.IDesignEdge designEdge = evaluation as OblaLio.IDesignEdge;
                    if (designEdge != null)
                    {
                        foreach (IEdgePoint endPoint in designEdge.GetEndPoints())
                        {
                            selectionPoint = SelectionPoint.FindInCollection(selectionPoints, endPoint);
                            if (!selectionPoint.IsEmpty)
                                break;
                        }
                    }
                }
                // Null both when no selection point was found and when the one found has no
                // approximate point.
                if (selectionPoint.IsEmpty)
                    return null;
                if (selectionPoint.ApproximatePoint.HasValue)
                {
                    return Point.Wrap(selectionPoint.ApproximatePoint.Value);
                }
                return null;
            });
        }

        public IDocObject Preselection
        {
            get
            {
                return Result<IDocObject>(Access.Read, UseThread.Any, delegate
                {
                    IEvaluation preselection = this.Subject.RootContext.Preselection;
                    IEdgePoint edgePoint = preselection as IEdgePoint;
                    if (edgePoint != null)
                    {
                        preselection = edgePoint.Parent;
                    }
                    return DocObjectGeneral.Wrap(preselection);
                });
            }
        }

        public Point? PreselectionPoint
        {
            get
            {
                return Result<Point?>(Access.Read, UseThread.Any, delegate
                {
                    // Null when there is no preselection point or it has no approximate point.
                    SelectionPoint selectionPoint = this.Subject.RootContext.PreselectionPoint;
                    if (selectionPoint.IsEmpty)
                        return null;
                    if (selectionPoint.ApproximatePoint.HasValue)
                    {
                        return OblaLio.Api.V4.Geometry.Point.Wrap(selectionPoint.ApproximatePoint.Value);
                    }
                    return null;
                });
            }
        }

        public Layer ActiveLayer
        {
            get
            {
                return Result<Layer>(Access.Read, UseThread.Any, delegate
                {
                    return Layer.Wrap(PresentationHelper.GetLayer(this.Subject.RootContext));
                });
            }
            set
            {
                // Checked before the write access is taken, so a null layer fails without touching
                // the document.
                Argument.ObjectIsNotNull("value", value);
                Execute(Access.Write, UseThread.Main, delegate
                {
                    IInteractionWindow subject = this.Subject;
                    OblaLio.ILayer layer = Layer.Unwrap("value", value);
                    // A layer from another document is rejected rather than set on this window.
                    if (subject.Object.Context != layer.Context)
                        throw new System.ArgumentException("The layer belongs to the wrong document.");
                    PresentationHelper.SetLayer(this.Subject.RootContext, layer);
                });
            }
        }

        public void DeleteLayers(string name)
        {
            // The name must be non-empty and carry no leading or trailing whitespace.
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            Execute(Access.Write, UseThread.Main, delegate
            {
                IInteractionWindow subject = this.Subject;
                string defaultLayerName = Presentation.GetPresentation(subject.Object).DefaultLayer.Name;
                // Only the document's default layer name is protected; any other name goes to the
                // delete command.
                if (name == defaultLayerName)
                    throw new System.ArgumentException("The default layer cannot be deleted.");
                OblaLio.Commands.DeleteLayerCommand.Execute(subject, name);
            });
        }

        public void Export(WindowExportFormat format, string path)
        {
            Argument.PathIsValid("path", path);

            Execute(Access.Write, UseThread.Main, delegate
            {
                // Mesh and scene formats need the window to show a part, so they are refused for
                // other windows.
                if (RequiresDesignWindow(format) && !this.IsDesignWindow)
                {
                    throw new System.InvalidOperationException("The specified export format can only be used with a design window.");
                }

                // Any extension in the given path is replaced by the one for the format, e.g.
                // "out.txt" with Stl becomes "out.stl".
                path = System.IO.Path.ChangeExtension(path, GetFileExtension(format));
                // Checked against the final path, after the extension has been replaced.
                License.CheckLicenseToExport(path);
                // Scenes are brought up to date first so the export reflects the current display.
                this.Subject.UpdateScenes(UpdateSceneType.All, true, false);
                ApplicationManager.Application.Export(this.Subject.Document, path, (AcisVersionEnum?)null);
            });
        }

        public void ExportPart(PartWindowExportFormat format, string path)
        {
            Argument.PathIsValid("path", path);

            Execute(Access.Write, UseThread.Main, delegate
            {
                if (!this.IsDesignWindow)
                {
                    throw new System.InvalidOperationException("The specified export format can only be used with a design window.");
                }

                path = System.IO.Path.ChangeExtension(path, GetFileExtension(format));
                License.CheckLicenseToExport(path);
                this.Subject.UpdateScenes(UpdateSceneType.All, true, false);
                ApplicationManager.Application.Export(this.Subject.Document, path, (AcisVersionEnum?)null);
            });
        }

        private static string GetFileExtension(PartWindowExportFormat format)
        {
            switch (format)
            {
                case PartWindowExportFormat.StlBinary:
                    return ".stl";
                default:
                    throw Error.UnexpectedCase("Unknown part export format.");
            }
        }

        private static bool RequiresDesignWindow(WindowExportFormat format)
        {
            switch (format)
            {
                case WindowExportFormat.Vrml:
                case WindowExportFormat.Xaml:
                case WindowExportFormat.Stl:
                case WindowExportFormat.Obj:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True only when the window shows a part.
        /// </summary>
        private bool IsDesignWindow
        {
            get { return this.Subject.Object is OblaLio.IPart; }
        }

        private static string GetFileExtension(WindowExportFormat format)
        {
            switch (format)
            {
                case WindowExportFormat.AutoCadDwg:
                    return ".dwg";
                case WindowExportFormat.AutoCadDxf:
                    return ".dxf";
                case WindowExportFormat.Vrml:
                    return ".wrl";
                case WindowExportFormat.Obj:
                    return ".obj";
                case WindowExportFormat.Xaml:
                    return ".xaml";
                case WindowExportFormat.Stl:
                    return ".stl";
                case WindowExportFormat.Png:
                    return ".png";
                case WindowExportFormat.Bmp:
                    return ".bmp";
                case WindowExportFormat.Jpeg:
                    return ".jpg";
                case WindowExportFormat.Gif:
                    return ".gif";
                case WindowExportFormat.Tiff:
                    return ".tif";
                default:
                    // Formats not listed fall back to the native OblaLio extension.
                    return FileExtensions.OblaLio;
            }
        }

        public double LengthConversion
        {
            get { return this.Units.LengthFactor; }
        }

        public string LengthSymbol
        {
            get { return this.Units.LengthProperties.Symbol; }
        }

        public string FormatLength(double systemLength)
        {
            return Length.Format(systemLength, this.Units);
        }

        public bool TryParseLength(string text, out double systemLength)
        {
            return Length.Parse(text, this.Units, out systemLength);
        }

        public double AngleConversion
        {
            get { return this.Units.AngleFactor; }
        }

        public string AngleSymbol
        {
            // Always degrees, whatever the document units; TryParseAngle likewise ignores the
            // units.
            get { return "°"; }
        }

        public string FormatAngle(double systemAngle)
        {
            return Angle.Format(systemAngle, this.Units);
        }

        public bool TryParseAngle(string text, out double systemAngle)
        {
            return OblaLio.Numeric.Angle.Parse(text, out systemAngle);
        }

        /// <summary>
        /// Read from the window's document object on each access, so unit changes apply at once.
        /// </summary>
        private IUnits Units
        {
            get { return DocumentUnitHelper.GetUnits(this.Subject.Object); }
        }

        public OblaLio.Api.V261.Units DisplayUnits
        {
            get { return new OblaLio.Api.V261.Units(this.Units); }
        }

        public ICollection<Group> Groups
        {
            get
            {
                return Result<ICollection<Group>>(Access.Read, UseThread.Any, delegate
                {
                    OblaLio.IPart part = this.Subject.Object as OblaLio.IPart;
                    if (part == null)
                        return EmptyCollection<Group>.Default;
                    IStoredSelectionTable table;
                    // Empty unless the part has exactly one stored selection table.
                    if (!CollectionHelper.TryGetSingleMember<IStoredSelectionTable>(part.GetChildren<IStoredSelectionTable>(), out table))
                        return EmptyCollection<Group>.Default;
                    return Group.Wrap(table.GetChildren<INamedSelection>());
                });
            }
        }

        /// <summary>
        /// The add-in tools set in windows through the API, by the application's side of each; the
        /// application knows only that side, so this gives the add-in's tool back.
        /// </summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IAddInTool, OblaLio.Api.V261.Tool> addInTools = new System.Runtime.CompilerServices.ConditionalWeakTable<IAddInTool, OblaLio.Api.V261.Tool>();

        public OblaLio.Api.V261.Tool ActiveTool
        {
            get
            {
                return Result<OblaLio.Api.V261.Tool>(Access.Read, UseThread.Any, delegate
                {
                    // Null while the application's own tool is active, or a tool that did not come
                    // through SetTool.
                    IAddInTool interactionTool = this.Subject.ActiveTool;
                    OblaLio.Api.V261.Tool tool;
                    if (interactionTool == null || !addInTools.TryGetValue(interactionTool, out tool))
                        return null;
                    return tool;
                });
            }
        }

        public void SetTool(OblaLio.Api.V261.Tool tool)
        {
            Argument.ObjectIsNotNull("tool", tool);
            // Changes what the window does with the mouse, not the document, like a change of view.
            Execute(Access.PermittedWrite, UseThread.Main, delegate
            {
                IInteractionWindow subject = this.Subject;
                Window window = Window.Wrap(subject);
                // A tool already set up in this window keeps its interaction tool; otherwise it is
                // set up for this window.
                if (tool.InnerTool == null || tool.InnerTool.Window != window)
                    tool.Initialize(window);
                IAddInTool interactionTool = tool.InnerTool.InteractionTool;
                addInTools.Remove(interactionTool);
                addInTools.Add(interactionTool, tool);
                subject.SetTool(interactionTool);
            });
        }

        #region IDeletable Members

        public void Delete()
        {
            // Deleting a window is the same as closing it.
            this.Close();
        }

        /// <summary>
        /// Gets a value indicating whether the subject has been deleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Result(Access.Read, UseThread.Any, delegate
                {
                    // True once the id no longer resolves to a window, which never throws, unlike
                    // Subject.
                    return this.RawSubject == null;
                });
            }
        }

        #endregion

        #region Support classes

        private class SelectionChangedForwarder : EventForwarder<IInteractionWindow, System.EventArgs>
        {
            protected override void AddHandler()
            {
                this.Subject.SelectionChanged += this.HandleEvent;
            }

            protected override void RemoveHandler()
            {
                this.Subject.SelectionChanged -= this.HandleEvent;
            }

            /// <summary>
            /// Runs the handlers while the main thread is released, so they can call back into the
            /// API.
            /// </summary>
            private void HandleEvent(object sender, SelectionEventArgs args)
            {
                RemoteObject.ExecuteReleasingMainThread(delegate
                {
                    this.ForwardEvent(Window.Wrap(this.Subject), System.EventArgs.Empty);
                });
            }
        }

        private class PreselectionChangedForwarder : EventForwarder<IInteractionWindow, System.EventArgs>
        {
            protected override void AddHandler()
            {
                this.Subject.PreselectionChanged += this.HandleEvent;
            }

            protected override void RemoveHandler()
            {
                this.Subject.PreselectionChanged -= this.HandleEvent;
            }

            private void HandleEvent(object sender, System.EventArgs args)
            {
                RemoteObject.ExecuteReleasingMainThread(delegate
                {
                    this.ForwardEvent(Window.Wrap(this.Subject), System.EventArgs.Empty);
                });
            }
        }

        private class ClosedForwarder : EventForwarder<IInteractionWindow, System.EventArgs>
        {
            protected override void AddHandler()
            {
                GraphicsWindow.WindowRemoved += this.HandleEvent;
            }

            protected override void RemoveHandler()
            {
                GraphicsWindow.WindowRemoved -= this.HandleEvent;
            }

            private void HandleEvent(object sender, OblaLio.SubjectEventArgs<GraphicsWindow> e)
            {
                // Reference comparison, because WindowRemoved fires for every window and only this
                // one's removal is forwarded.
                if ((object)e.Subject == (object)this.Subject)
                {
                    RemoteObject.ExecuteReleasingMainThread(delegate
                    {
                        this.ForwardEvent(Window.Wrap(this.Subject), System.EventArgs.Empty);
                    });
                }
            }
        }

        #endregion
    }
}
