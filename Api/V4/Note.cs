using System;
using System.Collections.Generic;
using OblaLio.Collections;
using System.Drawing;
using OblaLio.Annotations;
using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A note instance.
    /// </summary>
    /// <remarks>
    /// Notes are text annotations that provide additional drawing notation.
    /// They can be added to part documents anywhere space sketching or
    /// drawing capabilities are allowed.
    /// </remarks>
    public class Note : DocObject, INote, IHasLayer, IHasColor, IDocObject, IDeletable, IWrapper_IHasLayer
    {
        /// <summary>
        /// Internal so that only the wrapper factories in this assembly construct notes; the
        /// subject is held by the base class and read back through Unwrap.
        /// </summary>
        internal Note(OblaLio.Annotations.INote subject)
            : base(subject)
        {
        }

        private OblaLio.Annotations.INote Subject
        {
            // Goes through Unwrap so that every member reads the subject the same way the static
            // unwrap helpers do.
            get { return Unwrap("this", this); }
        }

        internal static new Note Wrap(OblaLio.Annotations.INote subject)
        {
            // The base Wrap picks the wrapper type from the subject, so the cast holds only for
            // subjects whose registered creator produces a Note, as the nested Creator does.
            return (Note) DocObject.Wrap(subject);
        }

        internal static new ICollection<Note> Wrap(
            ICollection<OblaLio.Annotations.INote> subjects)
        {
            // Converts each element with the single-subject Wrap, so one subject that does not
            // wrap as a Note makes the whole conversion fail.
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static new IList<Note> Wrap(
            IList<OblaLio.Annotations.INote> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static new OblaLio.Annotations.INote Unwrap(
            string argName, Note wrapper)
        {
            // The argument name is passed on so that any error raised by the base unwrap names the
            // caller's parameter.
            return (OblaLio.Annotations.INote) DocObject.Unwrap(argName, wrapper);
        }

        internal static new ICollection<OblaLio.Annotations.INote> Unwrap(
            string argName, ICollection<Note> wrappers)
        {
            // Each element is unwrapped with the same argument name, so an error raised for one
            // element does not say which element it was.
            return CollectionHelper.ConvertAll(
                wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static new IList<OblaLio.Annotations.INote> Unwrap(
            string argName, IList<Note> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Gets a moniker for this note instance.
        /// </summary>
        /// <value>A moniker for this note instance.</value>
        /// <remarks>
        /// A moniker can be used to restore access to this note instance across
        /// sessions.
        /// </remarks>
        public Moniker<Note> Moniker
        {
            get { return OblaLio.Api.V4.Moniker<Note>.GetMoniker(Subject); }
        }

        Moniker<INote> INote.Moniker
        {
            get { return OblaLio.Api.V4.Moniker<INote>.GetMoniker(Subject); }
        }

        /// <summary>
        /// A note seen through this wrapper is treated as its own master.
        /// </summary>
        Note INote.Master
        {
            get { return this; }
        }

        INote INote.Original
        {
            // Null means this wrapper is a master with no original, which matches Master returning
            // this.
            get { return null; }
        }

        /// <summary>
        /// Gets the exact instance of this note as seen a particular
        /// instance context.
        /// </summary>
        /// <param name="instancePath">The instance context in which this note's
        /// exact instance is sought.</param>
        /// <returns>The exact instance of this note as seen in the given instance
        /// context.</returns>
        /// <remarks>
        /// Instances are immutable. If this note's master lies in the content of
        /// one or more instances, its exact instance depends on the instance context
        /// in which it is viewed. A note's exact instance is an occurrence of the
        /// note. A note that has no instances is its own master and its exact
        /// instance will also be itself. For each master of this note, there is one
        /// exact instance in a given instance context.
        ///
        /// Causes a synchronization operation.
        /// </remarks>
        public new INote GetOccurrence(IList<Instance> instancePath)
        {
            return (INote) base.GetOccurrence(instancePath);
        }

        /// <summary>
        /// Gets the exact instance of this note as seen in the instance
        /// context of an instance.
        /// </summary>
        /// <param name="instance">The instance defining the instance context
        /// in which this note's exact instance is sought.</param>
        /// <returns>The exact instance of this note as seen in the given instance
        /// context.</returns>
        /// <remarks>
        /// Instances are immutable. If this note's master lies in the content of
        /// one or more instances, its exact instance depends on the instance context
        /// in which it is viewed. A note's exact instance is an occurrence of the
        /// note. A note that has no instances is its own master and its exact
        /// instance will also be itself. For each master of this note, there is one
        /// exact instance in a given instance context.
        ///
        /// Causes a synchronization operation.
        /// </remarks>
        public new INote GetOccurrence(Instance instance)
        {
            return (INote) base.GetOccurrence(instance);
        }

        /// <summary>
        /// Gets the exact instance of this note as seen in the context of
        /// another instance occurrence.
        /// </summary>
        /// <param name="companionOcc">The companion instance occurrence
        /// defining the instance context in which this note's exact
        /// instance is sought.</param>
        /// <returns>The exact instance of this note as seen in the given instance
        /// context.</returns>
        /// <remarks>
        /// Instances are immutable. If this note's master lies in the content of
        /// one or more instances, its exact instance depends on the instance context
        /// in which it is viewed. A note's exact instance is an occurrence of the
        /// note. A note that has no instances is its own master and its exact
        /// instance will also be itself. For each master of this note, there is one
        /// exact instance in a given instance context.
        ///
        /// Causes a synchronization operation.
        /// </remarks>
        public new INote GetOccurrence(IDocObject companionOcc)
        {
            return (INote) base.GetOccurrence(companionOcc);
        }

        private static NoteSingleCall SingleCall
        {
            // A new helper object is made on each access, so no state is carried between Create
            // calls.
            get { return new NoteSingleCall(); }
        }
        
        /// <summary>
        /// Creates a note instance.
        /// </summary>
        /// <param name="parent">
        /// The parent of the new note.
        /// </param>
        /// <param name="location">The initial location of the new note.</param>
        /// <param name="fontSize">The height of the characters in the new note.</param>
        /// <param name="text">The initial text of the new note.</param>
        /// <returns>
        /// A new note instance.
        /// </returns>
        /// <remarks>
        /// Notes may be added to part documents anywhere space sketching
        /// or drawing capabilities are allowed.
        /// </remarks>
        public static Note Create(IAnnotationSiteMaster parent, PointUV location,
            double fontSize, string text)
        {
            // Checking the arguments and creating the note both happen in NoteSingleCall, so this
            // overload and the occurrence overload share the same checks.
            return SingleCall.Create(parent, location, fontSize, text);
        }

        /// <summary>
        /// Creates a note instance.
        /// </summary>
        /// <param name="parent">
        /// The parent of the new note.
        /// </param>
        /// <param name="location">The initial location of the new note.</param>
        /// <param name="fontSize">The height of the characters in the new note.</param>
        /// <param name="text">The initial text of the new note.</param>
        /// <returns>
        /// A new note instance.
        /// </returns>
        /// <remarks>
        /// Notes may be added to part documents anywhere space sketching
        /// or drawing capabilities are allowed.
        /// </remarks>
        public static INote Create(IAnnotationSite parent, PointUV location,
            double fontSize, string text)
        {
            // The helper scales the font size by the site's transform to master before creating
            // the note on the master, and then returns the occurrence of that note as seen from
            // the given site.
            return SingleCall.Create(parent, location, fontSize, text);
        }

        /// <summary>
        /// Gets the parent of this note instance.
        /// </summary>
        /// <value>The parent of this note, or a null reference if this note has no parent.</value>
        /// <remarks>Causes a synchronization operation.</remarks>
        public new IAnnotationSiteMaster Parent
        {
            get { return (IAnnotationSiteMaster) base.Parent; }
        }

        IAnnotationSite INote.Parent
        {
            get { return Parent; }
        }

        /// <summary>
        /// Gets the text of this note.
        /// </summary>
        /// <value>The text of this note, or a null reference if this note is not in a part.</value>
        /// <remarks>Causes a synchronization operation.</remarks>
        public string Text
        {
            get
            {
                // The read runs through RemoteObject with read access so that it is marshalled
                // like every other property.
                return RemoteObject.Result(RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    () => OblaLio.Annotations.TextHelper.GetString(Subject.NoteText));
            }
        }

        /// <summary>
        /// Gets the upper left hand corner location of the note in its parent's local frame.
        /// </summary>
        /// <value>The upper left hand location of this note's text box.</value>
        /// <remarks>
        /// Notes may be added to part documents anywhere space sketching
        /// or drawing capabilities are allowed. The plane location is relative to the frame
        /// of its parent. This is nominally the UVFrame associated with a drawing view.
        /// All notes in a drawing view use the same frame.
        /// </remarks>
        public PointUV Location
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    () =>
                    {
                        OblaLio.Geometry.ParamUV param = Subject.PlaneLocation;
                        // V is read again from Subject.PlaneLocation instead of from param, so the
                        // property is fetched twice.
                        return PointUV.Create(param.U, Subject.PlaneLocation.V);
                    });
            }
            set
            {
                // PointUV.Unwrap is called inside the write so that an invalid value is reported
                // under the name "value".
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                    () => Subject.PlaneLocation = PointUV.Unwrap("value", value));
            }
        }

        /// <summary>
        /// Gets or sets the rotation of the note about it's upper left corner within
        /// the parent's parametric space.
        /// </summary>
        /// <value>The angle, in radians, of the note.</value>
        /// <remarks>
        /// This parameter is similar, but not identical to the Angle property of DimensionBase.
        /// Both Note and DimensionBase are subclasses of Text. The difference between the angle
        /// properties is in their interpretation. The note angle stores the rotation of the note without
        /// regard to text reflection or manipulation. For dimensions, the angle defines the plane of the
        /// text, creating different text alignments depending on the angle value.
        /// </remarks>
        public double Angle
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    () =>
                    {
                        OblaLio.Annotations.INote note = Subject;
                        OblaLio.Geometry.IFrame parentFrame;
                        // A note with no parent frame reports an angle of zero, so the angle is
                        // measured only against a parent.
                        if (!DimensionHelper.TryGetParentFrame(note, out parentFrame))
                        {
                            return 0.0;
                        }

                        OblaLio.Geometry.IFrame annotationFrame = note.Frame;
                        OblaLio.Geometry.Direction x = annotationFrame.DirX;
                        // The angle is atan2 of the note's X axis projected onto the parent's Y
                        // and X axes, in the range (-pi, pi]. For example, an X axis along the
                        // parent's Y gives atan2(1, 0), which is pi/2.
                        return Math.Atan2(OblaLio.Geometry.Vector.Dot(x, parentFrame.DirY),
                            OblaLio.Geometry.Vector.Dot(x, parentFrame.DirX));
                    });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                    () =>
                    {
                        OblaLio.Annotations.INote note = Subject;
                        OblaLio.Geometry.IFrame parentFrame;
                        if (!DimensionHelper.TryGetParentFrame(note, out parentFrame))
                        {
                            // Without a parent frame the set is silently ignored, which matches
                            // the getter returning zero.
                            return;
                        }

                        OblaLio.Geometry.IFrame annotationFrame = note.Frame;
                        // Both axes are rotated by the same angle about the parent's Z axis, so
                        // the new frame stays orthonormal and any earlier rotation is discarded
                        // instead of added to.
                        OblaLio.Geometry.Direction dirX = parentFrame.DirZ.RotateVector(parentFrame.DirX.UnitVector, value).Direction;
                        OblaLio.Geometry.Direction dirY = parentFrame.DirZ.RotateVector(parentFrame.DirY.UnitVector, value).Direction;
                        // The origin is kept, so the note turns about its frame origin and its
                        // location does not move.
                        Subject.Frame = new OblaLio.Geometry.Frame(
                                annotationFrame.Origin, dirX, dirY);
                    });
            }
        }

        /// <summary>
        /// Deletes a portion of the text.
        /// </summary>
        /// <param name="index">The zero-based index of the first character to be deleted.</param>
        /// <param name="length">The number of characters to delete.</param>
        /// <remarks>
        /// If the deletion range is entirely out of bounds of the text, nothing happens,
        /// regardless of the index and length requested.
        /// If the deletion range is partially out of bounds of the text, then the bounds
        /// are truncated to the actual range of text.
        /// If the length is zero, nothing happens.
        /// </remarks>
        public void DeleteText(int index, int length)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                () =>
                    {
                        IText noteText = Subject.NoteText;
                        // After clamping, index is within [0, text length] and length is zero or
                        // more, so the selection below never goes past the text.
                        ClampTextRange(noteText, ref index, ref length);
                        if (length == 0)
                        {
                            return;
                        }
                        // The public index is zero-based and IText positions here are one higher,
                        // so every call into IText adds one. For example, index 0 with length 3
                        // selects positions 1 to 4.
                        index++;
                        noteText.SetSelection(index, index + length);
                        noteText.DeleteSelected();
                        // The selection is cleared so that the next edit, or the user, does not
                        // inherit it.
                        noteText.ClearSelection();
                    });
        }

        /// <summary>
        /// Inserts text into the note.
        /// </summary>
        /// <param name="index">The zero-based index of the first character to be inserted.</param>
        /// <param name="text">The text to insert.</param>
        /// <remarks>
        /// If the requested index is less than zero, the text is inserted at the beginning.
        /// If the requested index is beyond the last character, the text is appended at
        /// the end.
        /// </remarks>
        public void InsertText(int index, string text)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                () =>
                    {
                        // No clamping is done here, so out-of-range indices are passed as they are
                        // and the insert relies on IText's own handling.
                        index++;
                        Subject.NoteText.InsertText(index, text);
                    });
        }

        /// <summary>
        /// Replaces a portion of the text.
        /// </summary>
        /// <param name="index">The zero-based index of the first character to be replaced.</param>
        /// <param name="length">The number of characters to replace.</param>
        /// <param name="text">The text used to replace characters in the deletion range.</param>
        /// <remarks>
        /// The result of this operation is not exactly the same as a Delete followed by an
        /// Insert. If the original text was formatted with a font, this operation may preserve
        /// the font formatting, whereas the Delete/Insert operation would not.
        ///
        /// The deletion range is adjusted to account for out-of-bounds indices.
        /// If the deletion range is entirely out of bounds of the text, the text is
        /// appended at the end.
        /// If the deletion range is partially out of bounds of the text, then the bounds
        /// are truncated to the actual range of text.
        /// If the length is zero, the text is inserted normally at the index.
        /// </remarks>
        public void ReplaceText(int index, int length, string text)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                () =>
                    {
                        IText noteText = Subject.NoteText;
                        ClampTextRange(noteText, ref index, ref length);
                        if (length == 0)
                        {
                            // With length zero, replacing is a plain insert at the clamped index.
                            noteText.InsertText(index + 1, text);
                            return;
                        }
                        index++;
                        // The new text is inserted before the old range is deleted, so the
                        // replaced span can take on the formatting around it.
                        noteText.InsertText(index, text);
                        // After the insert the old characters have moved right by text.Length. For
                        // example, index 2 (IText position 3), length 4 and text "ab" delete
                        // positions 5 to 9.
                        noteText.SetSelection(index + text.Length,
                            index + length + text.Length);
                        noteText.DeleteSelected();
                        noteText.ClearSelection();
                    });
        }

        /// <summary>
        /// Changes a non-formatted text box to bold and set the active formatting to bold.
        /// Changes text to reguler and sets the active formatting to normal if false.
        /// </summary>
        /// <param name="bold">Is text to be bold.</param>
        public void SetBold(bool bold)
        {
            // Passing int.MaxValue as the length lets ClampTextRange cut the range down to the end
            // of the text, so the whole note is changed.
            SetBold(bold, 0, int.MaxValue);
        }

        /// <summary>
        /// Changes a section of the text to bold.
        /// </summary>
        /// <param name="bold">Is text to be bold.</param>
        /// <param name="index">The zero-based index of the first character to be replaced.</param>
        /// <param name="length">The number of characters to replace.</param>
        public void SetBold(bool bold, int index, int length)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                () =>
                    {
                        IText noteText = Subject.NoteText;
                        ClampTextRange(noteText, ref index, ref length);
                        if (length == 0)
                        {
                            return;
                        }
                        index++;
                        noteText.SetSelection(index, index + length);
                        // Only Bold is set in FontProperties, so the other font attributes of the
                        // selection are expected to be left as they are.
                        noteText.ChangeSelectionFontProperties(
                            new FontProperties { Bold = bold });
                        noteText.ClearSelection();
                    });
        }

        /// <summary>
        /// Changes non-formatted text to italic and sets the active formatting to italic.
        /// Changes text to regular and sets the active formatting to normal if false.
        /// </summary>
        /// <param name="italic">Is text to be italic.</param>
        public void SetItalic(bool italic)
        {
            SetItalic(italic, 0, int.MaxValue);
        }

        /// <summary>
        /// Changes a section of the text to italic.
        /// </summary>
        /// <param name="italic">Is text to be italic.</param>
        /// <param name="index">The zero-based index of the first character to be replaced.</param>
        /// <param name="length">The number of characters to replace.</param>
        public void SetItalic(bool italic, int index, int length)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                () =>
                    {
                        IText noteText = Subject.NoteText;
                        ClampTextRange(noteText, ref index, ref length);
                        if (length == 0)
                        {
                            return;
                        }
                        index++;
                        noteText.SetSelection(index, index + length);
                        noteText.ChangeSelectionFontProperties(
                            new FontProperties { Italic = italic });
                        noteText.ClearSelection();
                    });
        }

        /// <summary>
        /// Underlines a non-formatted text and sets the active formatting to underline.
        /// Turns off underlining and sets active formatting to underline off if false.
        /// </summary>
        /// <param name="underlined">Is text to be underlined.</param>
        public void SetUnderlined(bool underlined)
        {
            SetUnderlined(underlined, 0, int.MaxValue);
        }

        /// <summary>
        /// Underlines a section of the text.
        /// </summary>
        /// <param name="underlined">Is text to be underlined.</param>
        /// <param name="index">The zero-based index of the first character to be replaced.</param>
        /// <param name="length">The number of characters to replace.</param>
        public void SetUnderlined(bool underlined, int index, int length)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                () =>
                    {
                        IText noteText = Subject.NoteText;
                        ClampTextRange(noteText, ref index, ref length);
                        if (length == 0)
                        {
                            return;
                        }
                        index++;
                        noteText.SetSelection(index, index + length);
                        noteText.ChangeSelectionFontProperties(
                            new FontProperties { Underline = underlined });
                        noteText.ClearSelection();
                    });
        }

        /// <summary>
        /// Set text font for non-formatted text and sets the active formatting to the font.
        /// </summary>
        /// <param name="fontName">The name of the font.</param>
        public void SetFontName(string fontName)
        {
            SetFontName(fontName, 0, int.MaxValue);
        }

        /// <summary>
        /// Changes the font for a section of the text.
        /// </summary>
        /// <param name="index">The starting character index of the text to have its font changed.</param>
        /// <param name="length">The number of characters to replace.</param>
        /// <param name="fontName">The name of the font.</param>
        public void SetFontName(string fontName, int index, int length)
        {
            // The font name is checked on the caller's thread before the remote write starts.
            Argument.StringIsNotEmpty("fontName", fontName);
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                () =>
                    {
                        IText noteText = Subject.NoteText;
                        ClampTextRange(noteText, ref index, ref length);
                        if (length == 0)
                        {
                            return;
                        }
                        index++;
                        noteText.SetSelection(index, index + length);
                        noteText.ChangeSelectionFontProperties(
                            new FontProperties { FontName = fontName });
                        noteText.ClearSelection();
                    });
        }

        /// <summary>
        /// Set text font height non-formatted text and sets the active formatting to the font size.
        /// </summary>
        /// <param name="fontSize">The height of the font.</param>
        /// <remarks>
        /// To convert font size to size of draft space drawing, divide the font size by the
        /// drawing scale attribute of the drafting options or the drawing scale attribute
        /// of drafting view.
        /// </remarks>
        public void SetFontSize(double fontSize)
        {
            SetFontSize(fontSize, 0, int.MaxValue);
        }

        /// <summary>
        /// Set the text font height for characters in range.
        /// </summary>
        /// <param name="fontSize">The height of the font.</param>
        /// <param name="index">The zero-based index of the first character to have its height changed.</param>
        /// <param name="length">The number of characters in range.</param>
        /// <remarks>
        /// To convert font size to size of draft space drawing, divide the font size by the
        /// drawing scale attribute of the drafting options or the drawing scale attribute
        /// of drafting view.
        /// </remarks>
        public void SetFontSize(double fontSize, int index, int length)
        {
            // The size has to be positive and is checked before any write begins.
            Argument.LengthIsPositive("fontSize", fontSize);
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                () =>
                    {
                        IText noteText = Subject.NoteText;
                        ClampTextRange(noteText, ref index, ref length);
                        if (length == 0)
                        {
                            return;
                        }
                        index++;
                        noteText.SetSelection(index, index + length);
                        noteText.ChangeSelectionFontProperties(
                            new FontProperties { FontSize = fontSize });
                        noteText.ClearSelection();
                    });
        }

        private static void ClampTextRange(IText noteText, ref int index, ref int length)
        {
            int textLength = TextHelper.GetString(noteText).Length;
            int start = Math.Min(Math.Max(index, 0), textLength);
            // Summed as long, so the int.MaxValue length of the whole-text overloads cannot
            // overflow.
            int end = (int)Math.Max(0, Math.Min((long)index + length, textLength));
            // When a negative length makes the end fall before the start, the two are swapped, so
            // a negative length selects backward from the index.
            if (end < start)
            {
                Variables.Swap(ref start, ref end);
            }
            index = start;
            // The result is an index that is zero or more and a length that is zero or more. For
            // example, index -2 and length 5 on "hello" become index 0 and length 3, and index 10
            // and length 2 become index 5 and length 0.
            length = end - start;
        }

        /// <summary>
        /// Gets or sets the layer of this note instance.
        /// </summary>
        /// <value>The layer of this note, or a null reference if this note is not in a part.
        /// If one of the ancestors of the note is on a non-default layer, the get property
        /// returns the non-default layer. To determine what layer the note is actually on
        /// use the IHasLayer property on the note instance.</value>
        /// <remarks>Causes a synchronization operation.</remarks>
        public Layer Layer
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    () => LayerHelper.GetLayer(this));
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                    () => LayerHelper.SetLayer(this, value));
            }
        }

        IHasLayer IHasColor.Master
        {
            // The note is the layer master that its colour logic uses.
            get { return this; }
        }
        
        /// <summary>
        /// Gets the effective color of this note.
        /// </summary>
        /// <param name="context">The context in which appearances are being computed.</param>
        /// <returns>The effective color of this note, or null if no color is set.</returns>
        public System.Nullable<Color> GetColor(IAppearanceContext context)
        {
            return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                () => ColorHelper.GetColor(this, context));
        }

        /// <summary>
        /// Sets the explicit color of this note.
        /// </summary>
        /// <param name="context">The occurrence context of the appearance state.</param>
        /// <param name="color">The explicit color to be set on this note.
        /// Use null to clear any explicit color setting.</param>
        public void SetColor(IAppearanceContext context, System.Nullable<Color> color)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                () => ColorHelper.SetColor(this, context, color));
        }

        OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get { return Subject; }
        }

        /// <summary>
        /// This attribute registers the creator that DocObject.Wrap uses, which makes the cast in
        /// Wrap valid for note subjects.
        /// </summary>
        [Extension(typeof(OblaLio.Annotations.Note))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new Note((OblaLio.Annotations.INote) subject);
            }
        }
    }
}
