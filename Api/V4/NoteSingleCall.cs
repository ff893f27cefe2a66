using OblaLio.Annotations;
using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    internal class NoteSingleCall : RemoteObject
    {
        public Note Create(IAnnotationSiteMaster parent, PointUV location,
            double fontSize, string text)
        {
            // The arguments are checked before the remote write, so a bad call never opens a
            // write.
            Argument.ObjectIsNotNull("parent", parent);
            Argument.LengthIsPositive("fontSize", fontSize);
            Argument.StringIsNotEmpty("text", text);

            return Result(Access.Write, UseThread.Any,
                () =>
                    {
                        IEvaluation parentData = DocObject.Unwrap("parent", (DocObject) parent);
                        OblaLio.Geometry.ParamUV planeLocation = PointUV.Unwrap("location", location);
                        IEvaluatedAnnotationFrame annotationFrame = 
                            AnnotationFrameFactory.CreateFreeFrame(
                                parentData, planeLocation.U, planeLocation.V);

                        OblaLio.Annotations.INote note = OblaLio.Annotations.Note.Create(parentData, annotationFrame);
                        // The note is placed in drafting cosmetic space before any text is added.
                        note.CosmeticSpace = CosmeticSpaceType.Drafting;
                        IText noteText = note.NoteText;
                        // The first text goes in at IText position 1, which is character index 0
                        // in the public API.
                        noteText.InsertText(1, text);
                        // The font size is applied to all of the text, including any default
                        // formatting the insert used.
                        noteText.SelectAll();
                        noteText.ChangeSelectionFontProperties(
                            new FontProperties {FontSize = fontSize});
                        noteText.ClearSelection();

                        return Note.Wrap(note);
                    });
        }

        public INote Create(IAnnotationSite parent, PointUV location,
            double fontSize, string text)
        {
            Argument.ObjectIsNotNull("parent", parent);

            // The size is scaled into master units. For example, a transform factor of 2 and a
            // size of 10 create the master note with size 20, so it looks like size 10 at the
            // site.
            Note note = Create(parent.Master, location,
                parent.TransformToMaster*fontSize, text);
            return note.GetOccurrence(parent);
        }
    }
}
