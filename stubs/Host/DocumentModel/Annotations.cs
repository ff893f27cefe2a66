// Stand-in for the CAD application (host): notes on a datum plane or a drawing sheet - formatted text placed at a point of the plane of their parent.
using System;
using System.Collections.Generic;
using System.Text;
using OblaLio.Geometry;

namespace OblaLio
{
    // Text with formatting. Positions count from 1: position p lies before character p - 1, and
    // a selection runs from its start position up to its end position.
    public interface IText
    {
        void InsertText(int position, string text);
        void SetSelection(int start, int end);
        void SelectAll();
        void ClearSelection();
        void DeleteSelected();
        void ChangeSelectionFontProperties(Annotations.FontProperties properties);
    }
}

namespace OblaLio.Annotations
{
    public enum CosmeticSpaceType
    {
        Model,
        Drafting
    }

    // The font settings to change; unset ones are left as they are.
    public class FontProperties
    {
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
        public bool? Underline { get; set; }
        public string FontName { get; set; }
        public double? FontSize { get; set; }
    }

    public interface INote : IHasLayer
    {
        IText NoteText { get; }
        ParamUV PlaneLocation { get; set; }
        IFrame Frame { get; set; }
        CosmeticSpaceType CosmeticSpace { get; set; }
    }

    // Where an annotation sits: a point of the plane of its parent.
    public interface IEvaluatedAnnotationFrame
    {
        ParamUV Location { get; }
        IFrame Frame { get; }
    }

    public static class AnnotationFrameFactory
    {
        // A frame at (u, v) of the parent's plane, with the plane's directions.
        public static IEvaluatedAnnotationFrame CreateFreeFrame(IEvaluation parent, double u, double v)
        {
            return new FreeFrame(new ParamUV(u, v), AnnotationPlane.FrameAt(AnnotationPlane.Get(parent), new ParamUV(u, v)));
        }

        class FreeFrame : IEvaluatedAnnotationFrame
        {
            public FreeFrame(ParamUV location, IFrame frame)
            {
                Location = location;
                Frame = frame;
            }

            public ParamUV Location { get; private set; }

            public IFrame Frame { get; private set; }
        }
    }

    // The plane annotations of a parent lie in: that of a datum plane, or the XY plane of a
    // drawing sheet.
    static class AnnotationPlane
    {
        public static IPlane Get(IEvaluation parent)
        {
            var planar = Occurrence.GetMaster(parent) as IPlanarEvaluation;
            if (planar != null)
                return planar.Plane;
            if (Occurrence.GetMaster(parent) is Drawing.IDrawingSheet)
                return new Plane(Point3D.Origin, Direction.DirX, Direction.DirY);
            throw new ArgumentException("Annotations can only be placed on a datum plane or a drawing sheet.", "parent");
        }

        public static IFrame FrameAt(IPlane plane, ParamUV location)
        {
            return new Frame(plane.Evaluate(location).Point, plane.DirX, plane.DirY);
        }
    }

    public static class DimensionHelper
    {
        public static bool TryGetParentFrame(INote note, out IFrame parentFrame)
        {
            var planar = Occurrence.GetMaster(note.Parent) as IPlanarEvaluation;
            if (planar != null)
            {
                parentFrame = planar.Plane;
                return true;
            }
            if (Occurrence.GetMaster(note.Parent) is Drawing.IDrawingSheet)
            {
                parentFrame = Geometry.Frame.World;
                return true;
            }
            parentFrame = null;
            return false;
        }
    }

    public static class TextHelper
    {
        public static string GetString(IText text)
        {
            return ((NoteText)text).Text;
        }
    }

    public class Note : LayeredEvaluation, INote
    {
        readonly NoteText noteText;
        IFrame frame;
        ParamUV planeLocation;
        CosmeticSpaceType cosmeticSpace;

        Note(IEvaluation parent, IEvaluatedAnnotationFrame annotationFrame)
            : base(parent, null)
        {
            noteText = new NoteText(this);
            frame = annotationFrame.Frame;
            planeLocation = annotationFrame.Location;
        }

        public static INote Create(IEvaluation parent, IEvaluatedAnnotationFrame annotationFrame)
        {
            return new Note(parent, annotationFrame);
        }

        public IText NoteText
        {
            get { return noteText; }
        }

        // Moving the note keeps the directions of its frame.
        public ParamUV PlaneLocation
        {
            get { return planeLocation; }
            set
            {
                planeLocation = value;
                frame = new Frame(AnnotationPlane.Get(Parent).Evaluate(value).Point, frame.DirX, frame.DirY);
                Changed();
            }
        }

        // A new frame also moves the note to where the frame's origin projects onto the plane.
        public IFrame Frame
        {
            get { return frame; }
            set
            {
                frame = value;
                planeLocation = AnnotationPlane.Get(Parent).ProjectPoint(value.Origin).Param;
                Changed();
            }
        }

        public CosmeticSpaceType CosmeticSpace
        {
            get { return cosmeticSpace; }
            set
            {
                cosmeticSpace = value;
                Changed();
            }
        }
    }

    // The text of a note, one format per character; inserted text takes the format of the
    // character before it.
    public class NoteText : IText
    {
        // The format text has when there is no character before it: a 3.5 mm drafting font.
        static readonly CharFormat DefaultFormat = new CharFormat("Arial", 0.0035, false, false, false);
        readonly Note owner;
        readonly StringBuilder text = new StringBuilder();
        readonly List<CharFormat> formats = new List<CharFormat>();
        int selectionStart;
        int selectionEnd;

        internal NoteText(Note owner)
        {
            this.owner = owner;
        }

        internal string Text
        {
            get { return text.ToString(); }
        }

        public void InsertText(int position, string value)
        {
            int index = Clamp(position - 1);
            CharFormat format = index > 0 ? formats[index - 1] : formats.Count > 0 ? formats[0] : DefaultFormat;
            text.Insert(index, value);
            for (int i = 0; i < value.Length; i++)
                formats.Insert(index, format);
            owner.Changed();
        }

        public void SetSelection(int start, int end)
        {
            selectionStart = Clamp(Math.Min(start, end) - 1);
            selectionEnd = Clamp(Math.Max(start, end) - 1);
        }

        public void SelectAll()
        {
            selectionStart = 0;
            selectionEnd = text.Length;
        }

        public void ClearSelection()
        {
            selectionStart = 0;
            selectionEnd = 0;
        }

        public void DeleteSelected()
        {
            int length = selectionEnd - selectionStart;
            text.Remove(selectionStart, length);
            formats.RemoveRange(selectionStart, length);
            selectionEnd = selectionStart;
            owner.Changed();
        }

        public void ChangeSelectionFontProperties(FontProperties properties)
        {
            for (int i = selectionStart; i < selectionEnd; i++)
                formats[i] = formats[i].With(properties);
            owner.Changed();
        }

        int Clamp(int index)
        {
            return Math.Max(0, Math.Min(index, text.Length));
        }

        class CharFormat
        {
            public CharFormat(string fontName, double fontSize, bool bold, bool italic, bool underline)
            {
                FontName = fontName;
                FontSize = fontSize;
                Bold = bold;
                Italic = italic;
                Underline = underline;
            }

            public string FontName { get; private set; }
            public double FontSize { get; private set; }
            public bool Bold { get; private set; }
            public bool Italic { get; private set; }
            public bool Underline { get; private set; }

            public CharFormat With(FontProperties change)
            {
                return new CharFormat(change.FontName ?? FontName, change.FontSize ?? FontSize,
                    change.Bold ?? Bold, change.Italic ?? Italic, change.Underline ?? Underline);
            }
        }
    }
}
