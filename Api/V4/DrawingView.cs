/*
 * Wraps a drawing view, which is an Instance placed on a drawing sheet, and converts between
 * wrappers and subjects in both directions. Parent, Content and Template narrow the base Instance
 * results by casting them to DrawingSheet, IPart and Part. The view acts as its own master: Master
 * returns this and Original returns null. The nested Creator produces this wrapper for the
 * concrete drawing view type.
 */
using System.Collections.Generic;
using OblaLio.Collections;

namespace OblaLio.Api.V4
{
    using OblaLio.Drawing;

    public class DrawingView : Instance, IDrawingView
    {
        internal DrawingView(OblaLio.Drawing.IDrawingView subject) : base(subject)
        { }

        #region internal Methods
        /// <summary>
        /// Resolves the wrapped view on every access through Unwrap, passing "this" as the argument
        /// name.
        /// </summary>
        OblaLio.Drawing.IDrawingView Subject
        {
            get { return Unwrap("this", this); }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// The cast assumes Instance.Wrap hands back a DrawingView for this subject. Any other
        /// wrapper type makes the cast throw.
        /// </summary>
        internal static DrawingView Wrap(OblaLio.Drawing.IDrawingView subject)
        {
            return (DrawingView) Instance.Wrap(subject);
        }
        internal static ICollection<DrawingView> Wrap(ICollection<OblaLio.Drawing.IDrawingView> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }
        internal static IList<DrawingView> Wrap(IList<OblaLio.Drawing.IDrawingView> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }
        internal static OblaLio.Drawing.IDrawingView Unwrap(string argName, DrawingView wrapper)
        {
            return (OblaLio.Drawing.IDrawingView) Instance.Unwrap(argName, wrapper);
        }
        internal static ICollection<OblaLio.Drawing.IDrawingView> Unwrap(string argName, ICollection<DrawingView> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate (DrawingView wrapper) { return Unwrap(argName, wrapper); });
        }
        internal static IList<OblaLio.Drawing.IDrawingView> Unwrap(string argName, IList<DrawingView> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate (DrawingView wrapper) { return Unwrap(argName, wrapper); });
        }
        #endregion

        #region IDrawingView Properties
        public Moniker<DrawingView> Moniker
        {
            get { return Moniker<DrawingView>.GetMoniker(Subject); }
        }

        Moniker<IDrawingView> IDrawingView.Moniker
        {
            get { return Moniker<IDrawingView>.GetMoniker(Subject); }
        }

        DrawingView IDrawingView.Master
        {
            get { return this; }
        }

        IDrawingView IDrawingView.Original
        {
            get { return null; }
        }
        #endregion

        #region IDrawingView Methods
        /// <summary>
        /// Each overload casts the base occurrence to IDrawingView, so a base result of another
        /// type throws InvalidCastException.
        /// </summary>
        public IDrawingView GetOccurrence(IList<Instance> instancePath)
        {
            return (IDrawingView) base.GetOccurrence(instancePath);
        }

        public IDrawingView GetOccurrence(Instance instance)
        {
            return (IDrawingView) base.GetOccurrence(instance);
        }

        public IDrawingView GetOccurrence(IDocObject companionOcc)
        {
            return (IDrawingView) base.GetOccurrence(companionOcc);
        }
        #endregion

        #region IDrawingView Members
        /// <summary>
        /// Casts the base parent to DrawingSheet. A null parent stays null, while any other wrapper
        /// type throws on the cast.
        /// </summary>
        public new DrawingSheet Parent
        {
            get { return (DrawingSheet) base.Parent; }
        }

        IDrawingSheet IDrawingView.Parent
        {
            get { return Parent; }
        }

        /// <summary>
        /// Hides the base Content with a typed version. The cast throws if the content is not an
        /// IPart.
        /// </summary>
        public new IPart Content
        {
            get { return (IPart) base.Content; }
        }

        /// <summary>
        /// Same pattern as Content: the base template must be a Part, or the cast throws.
        /// </summary>
        public new Part Template
        {
            get { return (Part) base.Template; }
        }
        #endregion

        /// <summary>
        /// Tied to the concrete drawing view type. CreateWrapper casts the subject to the view
        /// interface before wrapping it.
        /// </summary>
        [Extension(typeof (OblaLio.Drawing.DrawingView))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new DrawingView((OblaLio.Drawing.IDrawingView) subject);
            }
        }
    }
}
