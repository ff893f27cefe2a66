/*
 * Wraps a drawing sheet from the internal drawing model as a public API object and converts
 * between wrappers and subjects in both directions. Every read of live sheet data runs inside
 * RemoteObject.Result with read access. Every change runs inside RemoteObject.Execute with write
 * access, and unit and grid changes go through UserSetUnitsCommand on the main thread. The sheet
 * exposes its child views, notes and sketch curves, and it presents itself as a flat trimmed
 * surface on the XY plane. That surface is bounded by 0..Width and 0..Height, and the nested
 * TrimmedSurface adapter does that bounding.
 */
using System.Collections.Generic;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using OblaLio.Commands;

namespace OblaLio.Api.V4
{
    using OblaLio.Drawing;

    /// <summary>
    /// The sheet acts as its own master: Master returns this and Original returns null. Each sheet
    /// property looks up the underlying object again through Subject, so no sheet data is cached
    /// here except the surface adapter.
    /// </summary>
    public class DrawingSheet : DocObject, IDrawingSheet, IAnnotationSiteMaster
    {
        internal DrawingSheet(OblaLio.Drawing.IDrawingSheet subject) : base(subject)
        { }

        #region internal Methods
        /// <summary>
        /// Resolves the wrapped sheet on every access through the static Unwrap, passing "this" as
        /// the argument name.
        /// </summary>
        OblaLio.Drawing.IDrawingSheet Subject
        {
            get { return Unwrap("this", this); }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// The cast assumes DocObject.Wrap hands back a DrawingSheet for a drawing sheet subject.
        /// Any other wrapper type makes the cast throw InvalidCastException.
        /// </summary>
        internal static DrawingSheet Wrap(OblaLio.Drawing.IDrawingSheet subject)
        {
            return (DrawingSheet) DocObject.Wrap(subject);
        }
        /// <summary>
        /// Each element goes through the single-subject Wrap, so the same cast rule holds for every
        /// item.
        /// </summary>
        internal static ICollection<DrawingSheet> Wrap(ICollection<OblaLio.Drawing.IDrawingSheet> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }
        internal static IList<DrawingSheet> Wrap(IList<OblaLio.Drawing.IDrawingSheet> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }
        internal static OblaLio.Drawing.IDrawingSheet Unwrap(string argName, DrawingSheet wrapper)
        {
            return (OblaLio.Drawing.IDrawingSheet) DocObject.Unwrap(argName, wrapper);
        }
        internal static ICollection<OblaLio.Drawing.IDrawingSheet> Unwrap(string argName, ICollection<DrawingSheet> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate (DrawingSheet wrapper) { return Unwrap(argName, wrapper); });
        }
        internal static IList<OblaLio.Drawing.IDrawingSheet> Unwrap(string argName, IList<DrawingSheet> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate (DrawingSheet wrapper) { return Unwrap(argName, wrapper); });
        }
        #endregion

        #region IDrawingSheet Properties
        public Moniker<DrawingSheet> Moniker
        {
            get { return Moniker<DrawingSheet>.GetMoniker(Subject); }
        }

        Moniker<IDrawingSheet> IDrawingSheet.Moniker
        {
            get { return Moniker<IDrawingSheet>.GetMoniker(Subject); }
        }

        DrawingSheet IDrawingSheet.Master
        {
            get { return this; }
        }

        IDrawingSheet IDrawingSheet.Original
        {
            get { return null; }
        }
        #endregion

        #region IDrawingSheet Methods
        public IDrawingSheet GetOccurrence(IList<Instance> instancePath)
        {
            return (IDrawingSheet) base.GetOccurrence(instancePath);
        }

        public IDrawingSheet GetOccurrence(Instance instance)
        {
            return (IDrawingSheet) base.GetOccurrence(instance);
        }

        public IDrawingSheet GetOccurrence(IDocObject companionOcc)
        {
            return (IDrawingSheet) base.GetOccurrence(companionOcc);
        }
        #endregion

        #region IDrawingSheet Members
        /// <summary>
        /// Builds a new collection on each call from the sheet's children of drawing view type.
        /// Changes to that collection do not touch the sheet.
        /// </summary>
        public ICollection<DrawingView> Views
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return DrawingView.Wrap(Subject.GetChildren<OblaLio.Drawing.IDrawingView>()); }); }
        }

        /// <summary>
        /// Uses the same child lookup as Views, then converts each DrawingView wrapper to its
        /// interface type.
        /// </summary>
        ICollection<IDrawingView> IDrawingSheet.Views
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return CollectionHelper.ConvertAll<DrawingView, IDrawingView>(DrawingView.Wrap(Subject.GetChildren<OblaLio.Drawing.IDrawingView>())); }); }
        }
        #endregion

        #region IHasPaperSize Members
        public double Width
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return Subject.Width; }); }
            // The value must pass LengthIsPositive before anything is written. Because of this, a
            // zero or negative width never reaches SetSize.
            set
            {
                Argument.LengthIsPositive("value", value);
                // Height is read inside the write delegate, so SetSize keeps whatever height the
                // sheet has at that moment and changes only the width.
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate () { Subject.SetSize(value, Subject.Height, true, true); });
            }
        }

        public double Height
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return Subject.Height; }); }
            set
            {
                Argument.LengthIsPositive("value", value);
                // Mirrors the Width setter: the current width is passed back unchanged, so only
                // the height moves.
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate () { Subject.SetSize(Subject.Width, value, true, true); });
            }
        }
        #endregion

        #region IHasUnits Members
        public bool OverridesDocumentUnits
        {
            // Reads the helper's result through .Value inside the read access.
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return DocumentUnitHelper.HasIndependentOverrideUnits(Subject).Value; }); }
            set
            {
                // Reading the current state first means nothing runs when the flag is already
                // equal to value.
                if (value == OverridesDocumentUnits)
                    return;

                // Current units and alternate units are passed back unchanged, so the command
                // changes only the override flag, which is the last argument.
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate ()
                    {
                        var subject = Subject;
                        var units = DocumentUnitHelper.GetUnits(subject);
                        var altUnits = DocumentUnitHelper.GetAlternateUnits(subject);
                        UserSetUnitsCommand.Execute(subject, units, altUnits, false, true, value);
                    });
            }
        }
        #endregion

        #region IAnnotationSite Members
        IAnnotationSiteMaster IAnnotationSite.Master
        {
            get { return this; }
        }

        /// <summary>
        /// Collects the sheet's note children and wraps them as Note objects. Like Views, a new
        /// collection is built per call.
        /// </summary>
        public ICollection<Note> Notes
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return Note.Wrap(Subject.GetChildren<OblaLio.Annotations.INote>()); }); }
        }

        ICollection<INote> IAnnotationSite.Notes
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return NoteGeneral.Wrap(Subject.GetChildren<OblaLio.Annotations.INote>()); }); }
        }
        #endregion

        #region IDesignCurveSite Members
        public ICollection<DesignCurve> DesignCurves
        {
            // Casts the sheet to ISketchCurveContainer and wraps its sketch curves. The cast
            // requires the sheet object to implement that container.
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return DesignCurve.Wrap(((OblaLio.Sketch.ISketchCurveContainer) Subject).SketchCurves); }); }
        }

        public IDesignCurveSiteMaster Master
        {
            get { return this; }
        }

        ICollection<IDesignCurve> IDesignCurveSite.DesignCurves
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return DesignCurveGeneral.Wrap(((OblaLio.Sketch.ISketchCurveContainer) Subject).SketchCurves); }); }
        }
        #endregion

        #region IHasTrimmedSurface Members
        /// <summary>
        /// Always the fixed XY plane, whatever the sheet's size. The sheet's extent is carried by
        /// Shape's BoxUV, not by this plane.
        /// </summary>
        public Plane Geometry
        {
            get { return Plane.PlaneXY; }
        }

        /// <summary>
        /// Uses as, so a TFilter that the XY plane is not an instance of yields null instead of
        /// throwing.
        /// </summary>
        public TFilter GetGeometry<TFilter>() where TFilter : Plane
        {
            return this.Geometry as TFilter;
        }

        Surface IHasGeometry<Surface>.Geometry
        {
            get { return Geometry; }
        }

        TFilter IHasGeometry<Surface>.GetGeometry<TFilter>()
        {
            return this.Geometry as TFilter;
        }

        Geometry.Geometry IHasGeometry.Geometry
        {
            get { return Geometry; }
        }

        TFilter IHasGeometry.GetGeometry<TFilter>()
        {
            return this.Geometry as TFilter;
        }

        public bool IsReversed
        {
            get { return false; }
        }

        /// <summary>
        /// Created on the first Shape access and reused after that. The adapter holds only a
        /// reference to this sheet, so it always reads the current size.
        /// </summary>
        private TrimmedSurface form;

        public ITrimmedSurface Shape
        {
            get { return form ?? (form = new TrimmedSurface(this)); }
        }

        public Box GetBoundingBox(Matrix trans)
        {
            // Subject is resolved before entering the read access; the delegate then reads Width
            // and Height from it.
            var drawing = Subject;

            // The box spans from the origin to (Width, Height, 0). For example, a 0.42 by 0.297
            // sheet gives a box from (0, 0, 0) to (0.42, 0.297, 0).
            var box = RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return new OblaLio.Geometry.Box(OblaLio.Geometry.Point3D.Origin, new OblaLio.Geometry.Point3D(drawing.Width, drawing.Height, 0)); });

            // The matrix is applied to the internal box after the read access has returned, and
            // only the result is wrapped.
            return Box.Wrap(Matrix.Unwrap("trans", trans) * box);
        }
        #endregion

        #region UnitSystem
        public UnitsSystem UnitsSystem
        {
            // Metric when the current units report IsMetric, otherwise Imperial.
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate ()
                    {
                        var units = DocumentUnitHelper.GetUnits(Subject);
                        return units.IsMetric
                                   ? UnitsSystem.Metric
                                   : UnitsSystem.Imperial;
                    });
            }
            set
            {
                // No command runs when the requested system already matches the current one.
                if (value == this.UnitsSystem)
                    return;

                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate ()
                                                                                                 {
                                                                                                     var piece = Subject;
                                                                                                     // Works on local copies of both unit sets. The
                                                                                                     // command receives the alternate copy as the primary
                                                                                                     // units and the primary copy as the alternate, so a
                                                                                                     // change is made by swapping the two.
                                                                                                     var units = DocumentUnitHelper.GetUnits(piece).CreateLocalCopy();
                                                                                                     var alternateUnits = DocumentUnitHelper.GetAlternateUnits(piece).CreateLocalCopy();
                                                                                                     UserSetUnitsCommand.Execute(piece, alternateUnits, units);
                                                                                                 });
            }
        }
        #endregion

        #region GridSettings
        public GridSettings GridSettings
        {
            get
            {
                // Grid spacing is derived from the length properties of the sheet's units: the
                // minor tick interval and how many minor ticks make up a major one.
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate ()
                                                                                                     {
                                                                                                         var units = DocumentUnitHelper.GetUnits(Subject);

                                                                                                         var lengthProperties = units.LengthProperties;

                                                                                                         return GridSettings.CreateFromMinorSize(lengthProperties.MinorTickInterval, lengthProperties.MinorsInMajor);
                                                                                                     });
            }
            set
            {
                // Compares against a freshly read GridSettings, so an unchanged value skips the
                // command.
                if (value == this.GridSettings)
                    return;

                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate ()
                                                                                                 {
                                                                                                     var piece = Subject;
                                                                                                     // A local copy of the units is edited, not the
                                                                                                     // sheet's own units, and only that copy is passed to
                                                                                                     // the command. Null is passed for the alternate
                                                                                                     // units.
                                                                                                     var units = DocumentUnitHelper.GetUnits(piece).CreateLocalCopy();
                                                                                                     var lengthProperties = units.LengthProperties;
                                                                                                     lengthProperties.MinorTickInterval = value.MinorGridSize;
                                                                                                     lengthProperties.MinorsInMajor = value.MinorsPerMajor;

                                                                                                     UserSetUnitsCommand.Execute(piece, units, null);
                                                                                                 });
            }
        }

        #endregion

        /// <summary>
        /// The Extension attribute ties this creator to the concrete drawing sheet type.
        /// CreateWrapper casts the incoming subject to the sheet interface, so any other subject
        /// throws on that cast.
        /// </summary>
        [Extension(typeof (OblaLio.Drawing.DrawingSheet))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new DrawingSheet((OblaLio.Drawing.IDrawingSheet) subject);
            }
        }

        /// <summary>
        /// Presents the sheet as a trimmed surface. Geometry, orientation and bounding box come
        /// from the owning sheet. Parameter bounds, area, projection and containment are computed
        /// from the sheet's current Width and Height.
        /// </summary>
        class TrimmedSurface : RemoteObject, ITrimmedSurface
        {
            private readonly DrawingSheet wrapper;

            public TrimmedSurface(DrawingSheet wrapper)
            {
                this.wrapper = wrapper;
            }

            SurfaceEvaluation ITrimmedSurface.ProjectPoint(Point point)
            {
                // Clamps the point onto the sheet rectangle first, then projects that clamped
                // point onto the plane to get the surface evaluation.
                var surface = wrapper.Geometry;
                return surface.ProjectPoint(ProjectPoint(point));
            }

            public BoxUV BoxUV
            {
                get
                {
                    // The U range is 0..Width and the V range is 0..Height, read fresh on each
                    // access.
                    return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate ()
                                                                                                          {
                                                                                                              var piece = wrapper.Subject;
                                                                                                              return BoxUV.Create(Interval.Create(0, piece.Width), Interval.Create(0, piece.Height));
                                                                                                          });
                }
            }

            public double Area
            {
                get
                {
                    // Area is the product of the two sides. For example, 0.42 by 0.297 gives
                    // 0.12474.
                    return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                                                                                                        {
                                                                                                            var piece = wrapper.Subject;
                                                                                                            return piece.Width*piece.Height;
                                                                                                        });

                }
            }

            public bool ContainsParam(PointUV param)
            {
                // Reads BoxUV once per call, so the bounds reflect the size at the moment of the
                // call.
                return BoxUV.ContainsParam(param);
            }

            public Surface Geometry
            {
                get { return wrapper.Geometry; }
            }

            public TFilter GetGeometry<TFilter>() where TFilter : Surface
            {
                return ((IHasGeometry<Surface>) wrapper).GetGeometry<TFilter>();
            }

            Geometry.Geometry IHasGeometry.Geometry
            {
                get { return wrapper.Geometry; }
            }

            TFilter IHasGeometry.GetGeometry<TFilter>()
            {
                return ((IHasGeometry) wrapper).GetGeometry<TFilter>();
            }

            public bool IsReversed
            {
                get { return wrapper.IsReversed; }
            }

            public Box GetBoundingBox(Matrix trans)
            {
                return wrapper.GetBoundingBox(trans);
            }

            /// <summary>
            /// Projects onto the unbounded plane, clamps U and V into BoxUV, then evaluates the
            /// plane at the clamped parameters. For example, with U 0..0.42 and V 0..0.297, a
            /// projected parameter of (0.5, -0.1) becomes (0.42, 0).
            /// </summary>
            public Point ProjectPoint(Point point)
            {
                var surface = wrapper.Geometry;
                var thisParam = surface.ProjectPoint(point).Param;

                // Read once so that both clamps use the same sheet size.
                var box = BoxUV;

                var u = thisParam.U;
                // Max against the range minimum followed by Min against the maximum keeps each
                // coordinate inside its range.
                u = System.Math.Max(box.RangeU.Min, u);
                u = System.Math.Min(box.RangeU.Max, u);

                var v = thisParam.V;
                v = System.Math.Max(box.RangeV.Min, v);
                v = System.Math.Min(box.RangeV.Max, v);

                return surface.Evaluate(PointUV.Create(u, v)).Point;
            }

            public bool ContainsPoint(Point point)
            {
                var surface = wrapper.Geometry;

                // A point off the plane is rejected before any parameter test.
                if (!surface.ContainsPoint(point))
                    return false;

                // For a point on the plane, it counts as contained only if its projected parameter
                // lies inside the sheet's UV rectangle.
                var thisParam = surface.ProjectPoint(point).Param;

                return BoxUV.ContainsParam(thisParam);
            }
        }
    }
}
