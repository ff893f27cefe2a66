namespace OblaLio.Api.V4
{
    using System.Collections.Generic;
    using Linq = System.Linq;
    using AnnotationsApi = OblaLio.Annotations;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Collections;

    /// <summary>
    /// General wrapper for notes; every read and edit goes to Master, so occurrences of a copied
    /// note change the shared master.
    /// </summary>
    internal class NoteGeneral : DocObjectGeneral, INote
    {
        internal NoteGeneral(AnnotationsApi.INote subject) : base(subject) { }

        internal new AnnotationsApi.INote RawSubject
        {
            get { return (AnnotationsApi.INote)base.RawSubject; }
        }

        private AnnotationsApi.INote Subject
        {
            get { return Unwrap("this", this); }
        }

        internal static new INote Wrap(AnnotationsApi.INote subject)
        {
            // The cast holds only while the Creator below is registered for INote.
            return (INote)DocObjectGeneral.Wrap((OblaLio.IEvaluation)subject);
        }

        internal static ICollection<INote> Wrap(ICollection<AnnotationsApi.INote> subjects)
        {
            return CollectionHelper.ConvertAll<AnnotationsApi.INote, INote>(subjects, Wrap);
        }

        internal static IList<INote> Wrap(IList<AnnotationsApi.INote> subjects)
        {
            return ListHelper.ConvertAll<AnnotationsApi.INote, INote>(subjects, Wrap);
        }

        internal static AnnotationsApi.INote Unwrap(string argName, INote wrapper)
        {
            return (AnnotationsApi.INote)DocObjectGeneral.Unwrap(argName, (IDocObject)wrapper);
        }
        internal static ICollection<AnnotationsApi.INote> Unwrap(string argName, ICollection<INote> wrappers)
        {
            return CollectionHelper.ConvertAll<INote, AnnotationsApi.INote>(wrappers, delegate(INote wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<AnnotationsApi.INote> Unwrap(string argName, IList<INote> wrappers)
        {
            return ListHelper.ConvertAll<INote, AnnotationsApi.INote>(wrappers, delegate(INote wrapper) { return Unwrap(argName, wrapper); });
        }

        /// <summary>Gets the moniker of the object, which can be used to obtain the object or its associated survivors after modification of the document.</summary>
        public Moniker<INote> Moniker
        {
            get { return OblaLio.Api.V4.Moniker<INote>.GetMoniker(Subject); }
        }

        /// <summary>Gets the original object (from before any modifications).</summary>
        public new INote Original
        {
            // The base returns the object typed less narrowly, and this cast gives it back as
            // INote.
            get { return (INote)base.Original; }
        }

        /// <summary>Gets the master for the object.  For an object that was not copied, the master is itself.  For an object that was copied, either directly or indirectly via a component instance, the master is the object's original from which it was copied.</summary>
        public new Note Master
        {
            get { return (Note)base.Master; }
        }

        /// <summary>Gets the occurrence of the object (possibly itself) in the context of a specific path of instances.</summary>
        public new INote GetOccurrence(IList<Instance> instancePath)
        {
            return (INote)base.GetOccurrence(instancePath);
        }

        /// <summary>Gets the occurrence of the object (possibly itself) in the context of a specific instance.</summary>
        public new INote GetOccurrence(Instance instance)
        {
            return (INote)base.GetOccurrence(instance);
        }

        /// <summary>Gets the occurrence of the object (possibly itself) in the context of the instance associated with a companion object's occurrence.</summary>
        public new INote GetOccurrence(IDocObject companionOcc)
        {
            return (INote)base.GetOccurrence(companionOcc);
        }

        /// <summary>Gets the parent in the part hierarchy (which has a reference to the part that contains this annotation).</summary>
        public new IAnnotationSite Parent
        {
            get { return (IAnnotationSite)base.Parent; }
        }

        /// <summary>Gets the text of the note.</summary>
        public string Text
        {
            // The text comes from the master, so every occurrence of a copied note shows the same
            // text.
            get { return Master.Text; }
        }

        /// <summary>Gets or sets the location of the anchor on the drawing.</summary>
        public PointUV Location
        {
            get { return Master.Location; }
            // Setting the location on any occurrence moves the master, and so every occurrence.
            set { Master.Location = value; }
        }

        /// <summary>Gets or sets the angle for the text on the drawing.</summary>
        public double Angle
        {
            get { return Master.Angle; }
            set { Master.Angle = value; }
        }

        /// <summary>Deletes a portion of the note.</summary>
        public void DeleteText(int index, int length)
        {
            // Index and length are passed unchanged to the master, so they count characters of the
            // master text.
            Master.DeleteText(index, length);
        }

        /// <summary>Inserts text into the note.</summary>
        public void InsertText(int index, string text)
        {
            Master.InsertText(index, text);
        }

        /// <summary>Replaces a portion of the note.</summary>
        public void ReplaceText(int index, int length, string text)
        {
            Master.ReplaceText(index, length, text);
        }

        /// <summary>Sets the entire note to bold or non-bold.</summary>
        public void SetBold(bool bold)
        {
            Master.SetBold(bold);
        }

        /// <summary>Sets a portion of the note to bold or non-bold.</summary>
        public void SetBold(bool bold, int index, int length)
        {
            Master.SetBold(bold, index, length);
        }

        /// <summary>Sets the entire note to italic or non-italic.</summary>
        public void SetItalic(bool italic)
        {
            Master.SetItalic(italic);
        }

        /// <summary>Sets a portion of the note to italic or non-italic.</summary>
        public void SetItalic(bool italic, int index, int length)
        {
            Master.SetItalic(italic, index, length);
        }

        /// <summary>Sets the entire note to underlined or non-underlined.</summary>
        public void SetUnderlined(bool underlined)
        {
            Master.SetUnderlined(underlined);
        }

        /// <summary>Sets a portion of the note to underlined or non-underlined.</summary>
        public void SetUnderlined(bool underlined, int index, int length)
        {
            Master.SetUnderlined(underlined, index, length);
        }

        /// <summary>Sets the font name for the entire note.</summary>
        public void SetFontName(string fontName)
        {
            Master.SetFontName(fontName);
        }

        /// <summary>Sets the font name for a portion of the note.</summary>
        public void SetFontName(string fontName, int index, int length)
        {
            Master.SetFontName(fontName, index, length);
        }

        /// <summary>Sets the font size for the entire note.</summary>
        public void SetFontSize(double fontSize)
        {
            // The size is scaled by TransformToMaster so a size given in this occurrence's space
            // is stored in the master's space; with a factor of 2, a size of 5 is stored as 10.
            Master.SetFontSize(TransformToMaster * fontSize);
        }

        /// <summary>Sets the font size for a portion of the note.</summary>
        public void SetFontSize(double fontSize, int index, int length)
        {
            // Only the size is scaled; index and length pass through unchanged.
            Master.SetFontSize(TransformToMaster * fontSize, index, length);
        }
        
        /// <summary>
        /// The attribute links this creator to the annotation note interface so that wrapping a
        /// note subject yields NoteGeneral.
        /// </summary>
        [ExtensionAttribute(typeof(AnnotationsApi.INote))]
        internal class Creator : WrapperCreator<OblaLio.IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(OblaLio.IEvaluation subject)
            {
                return new NoteGeneral((AnnotationsApi.INote)subject);
            }
        }
    }
}
